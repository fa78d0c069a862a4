<%@ WebService Language="C#" Class="WebService" %>

using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using NsCAPDAL;

/// <summary>Reports that library pages fetch with a jQuery GET (library/deptissuesreport.aspx).</summary>
[WebService(Namespace = "http://tempuri.org/")]
public class WebService : System.Web.Services.WebService
{
    /// <summary>The books issued to departments as report_type asks (ALL, ALL_DEPTROADNESS, ALL_CATEGORY, else the
    /// department deptid), as HTML. The page's plain GET (no JSON content type) reaches the HttpGet protocol of the
    /// service, so the answer {"d": html} is written here.</summary>
    [WebMethod]
    public void GetDepartmentIssues(string from_date, string to_date, string rtype, string deptid, string report_type, string author, string classno)
    {
        int deptId;
        int.TryParse(deptid, out deptId);
        DataTable dt = new CAPEmpDAL().GetDepartmentIssues(report_type, from_date, to_date, deptId);
        StringBuilder sb = new StringBuilder();
        if (dt == null)
            sb.Append("Sorry, database error !");
        else if (dt.Rows.Count == 0)
            sb.Append("No data found !");
        else
        {
            string title = "BOOKS ISSUED TO DEPARTMENTS";
            if (report_type == "ALL_CATEGORY")
                title += " BY CATEGORY";
            else if (report_type != "ALL")
                title += " FROM " + HttpUtility.HtmlEncode(from_date) + " TO " + HttpUtility.HtmlEncode(to_date);
            string group = report_type == "ALL_CATEGORY" ? "Category" : "DepartmentName", last = null;
            sb.Append("<center><div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='95%' cellspacing='0' cellpadding='2' class='reportTable'>");
            sb.Append("<tr><td colspan='7'>" + General.ReportHead(title) + "</td></tr>");
            sb.Append("<tr align='left' class='reportHeading2WithBackground'><td class='headcellBorder'>Sl.No</td>");
            sb.Append("<td class='headcellBorder'>Acc.No</td><td class='headcellBorder'>Title</td><td class='headcellBorder'>Author</td>");
            sb.Append("<td class='headcellBorder'>Publisher</td><td class='headcellBorder'>Call No</td><td class='headcellBorder'>Issue Date</td></tr>");
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[group].ToString() != last)
                {
                    last = dr[group].ToString();
                    sb.Append("<tr align='left' class='reportHeading2'><td class='cellBorder' colspan='7'>" + HttpUtility.HtmlEncode(last) + "</td></tr>");
                }
                sb.Append("<tr align='left'><td class='cellBorder'>" + i++ + "</td>");
                foreach (string col in new[] { "AccNo", "Title", "Author", "Publisher", "CallNo", "IssueDate" })
                    sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr[col].ToString()) + "</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table></div>" + General.AppendUtilityButtons(true, "") + "</center>");
        }
        Context.Response.ContentType = "application/json";
        Context.Response.Write(new JavaScriptSerializer().Serialize(new { d = sb.ToString() }));
        Context.Response.End();
    }
}
