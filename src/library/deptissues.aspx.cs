/*
 * Supports issuing library books to a department. On the first request it fills the department
 * drop-down. Three Ajax methods serve the page's script: ShowAccNos renders a checkbox table of
 * accession numbers, GetBookDetails checks one accession number and returns details or a message,
 * and SaveIssueToDepartment stores the chosen numbers against a department and date. Each Ajax
 * method creates its own data-access object before using it.
 */
using System;
using System.Data;
using Ajax;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;

public class Library_deptissues : System.Web.UI.Page
{
    protected DropDownList ddlDept;
    /// <summary>
    /// Assigned fresh in each Ajax method before use, so no value carries over between calls.
    /// </summary>
    private CAPEmpDAL objEmp;

    #region Protected Methods
    protected void Page_Load(object sender, EventArgs e)
    {
        #region Ajax
        // Runs on every request, postbacks included, so the Ajax client proxies are registered
        // whenever the page renders.
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_deptissues));
        #endregion

        if (!IsPostBack)
        {
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            DataTable dtDepts = objAdmin.GetDepartments(0);
            // Adds a placeholder row with value 0 at index 0, so the list opens on the prompt text
            // rather than on a real department.
            DataRow drw = dtDepts.NewRow();
            drw["DepartmentId"] = 0;
            drw["DepartmentName"] = "-Select Department-";
            dtDepts.Rows.InsertAt(drw, 0);
            ddlDept.DataTextField = "DepartmentName";
            ddlDept.DataValueField = "DepartmentId";
            ddlDept.DataSource = dtDepts;
            ddlDept.DataBind();
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            // Without a MasterBody control on the master page, the body onload hook is skipped.
            if (body != null)
                body.Attributes.Add("onload", "_onBodyLoad()");
        }
    }
    #endregion

    #region Ajax Methods
    /// <summary>
    /// This method will return Acc Nos by TitleId,AuthorId, PublisherId
    /// </summary>
    [AjaxMethod()]
    public string ShowAccNos(int TitleId, int AuthorId, int PublisherId)
    {
        StringBuilder strHTML = new StringBuilder();
        objEmp = new CAPEmpDAL();
        DataTable dataTable = objEmp.GetAccNos(TitleId, AuthorId, PublisherId);
        // Returns plain text instead of markup in two cases: a null table gives the database
        // error, and an empty table gives "No data found !".
        if (dataTable != null)
        {
            if (dataTable.Rows.Count > 0)
            {
                strHTML.Append("<table width='94%'  cellspacing='0' cellpadding='2' class='popupTable' id='tblAccNos'>");
                strHTML.Append("<tr class='gvHeaderStyle'><td ><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblAccNos',0,this)\"/></td><td>Acc.No</td>");
                // The header has five cells. Each data row gives the publisher colspan 2, so rows
                // span the same width.
                strHTML.Append("<td>Author</td><td>Publisher</td><td style='cursor:hand;font-size:14px;color:Yellow' onclick='_onCancelClick()'><b>X</b></td></tr>");
                foreach (DataRow drw in dataTable.Rows)
                {
                    // Database values are HTML-encoded before being placed into the markup.
                    strHTML.Append("<tr><td><input type='checkbox' onclick=\"OnClickRowCheckBox('tblAccNos',0)\"/></td><td>" + HttpUtility.HtmlEncode(drw["AccNo"].ToString()));
                    strHTML.Append("</td><td>" + HttpUtility.HtmlEncode(drw["AuthorName"].ToString()) + "</td>");
                    strHTML.Append("<td colspan='2'>" + HttpUtility.HtmlEncode(drw["PublisherName"].ToString()) + "</td>");
                    strHTML.Append("</tr>");
                }
                strHTML.Append("<tr><td colspan='2' align='right'><input type='button' value='O.K' class='buttonStyle' onclick='_onOKClick()'></td>");
                strHTML.Append("<td align='left'><input type='button' value='Close' class='buttonStyle' onclick='_onCancelClick()'></td></tr>");
                strHTML.Append("</table>");
            }
            else
            {
                strHTML.Append("No data found !");
            }
        }
        else
            strHTML.Append("Sorry, database error !");
        return strHTML.ToString();
    }

    [AjaxMethod()]
    public string SaveIssueToDepartment(string DOI, int DeptId, string AccNos)
    {
        DOI = General.DateConversion(DOI);
        DataTable dtAccNos = new DataTable();
        dtAccNos.Columns.Add("IssueId", System.Type.GetType("System.Int32"));
        dtAccNos.Columns.Add("AccNo", System.Type.GetType("System.String"));
        // For example, "101~102~" splits into "101", "102" and "", and the empty piece is skipped,
        // giving two rows. IssueId stays unset in every row.
        string[] strValues = AccNos.Split(new Char[] { '~' });
        for (int i = 0; i < strValues.Length; i++)
        {
            if (strValues[i] != "")
            {
                DataRow drw = dtAccNos.NewRow();
                drw["AccNo"] = strValues[i];
                dtAccNos.Rows.Add(drw);
            }
        }
        objEmp = new CAPEmpDAL();
        return objEmp.SaveDepartmentIssues(DeptId, DOI, dtAccNos);
    }

    [AjaxMethod()]
    public string GetBookDetails(string AccNo)
    {
        StringBuilder strHTML = new StringBuilder();
        // Numeric input is normalised through int parsing, so "007" becomes "7" before the lookup.
        if (General.IsNumber(AccNo))
            AccNo = Convert.ToString(int.Parse(AccNo));
        objEmp = new CAPEmpDAL();
        char cRef = 'Y';
        DataTable dataTable = objEmp.GetBookDetails(AccNo,ref cRef, true);
        // An empty table means the accession number was not found.
        if (dataTable.Rows.Count > 0)
        {
             // A table with only one column is reported as a reference book.
             if (dataTable.Columns.Count > 1)
             {
                 // The lookup reports status through cRef. Only 'N' returns details; any other
                 // value is reported as already issued.
                 if (cRef == 'N')
                 {
                     DataRow drw = dataTable.Rows[0];
                     // Returns Title, AuthorNames, Publisher and CallNo in that order, joined by
                     // '~'.
                     strHTML.Append(drw["Title"].ToString() + "~" + drw["AuthorNames"].ToString() + "~" + drw["Publisher"].ToString() + "~" + drw["CallNo"].ToString());
                 }
                 else
                     strHTML.Append("Already issued !");
             }
             else
                 strHTML.Append("This is refrence book, you can't issue");
        }
        else
            strHTML.Append("Invalid acc no");
        return strHTML.ToString();
    }
    #endregion
}
