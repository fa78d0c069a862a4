/*
 * Builds the overdue-issues table for client script on request. Page_Load registers the page with
 * the Ajax library and sets the master page body's onload to call getStudentDuesTable. getStdDues
 * turns the rows from empDal.DueList into one HTML table string. Only the first ten rows are
 * visible, and paging is left to the page's script through the Prev/Next buttons and the page
 * dropdown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Text;

public partial class StudentDues : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
         
        // Exposes this page's [Ajax.AjaxMethod] members, such as getStdDues, to client script.
        Ajax.Utility.RegisterTypeForAjax(typeof(StudentDues)); //for registering the class
        // If the master page has no control with id MasterBody, FindControl yields null and the
        // Attributes call below throws.
        HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
        body.Attributes.Add("onload", "getStudentDuesTable()");
    }

    CAPEmpDAL empDal = new CAPEmpDAL();
    [Ajax.AjaxMethod]
    public string getStdDues()
    {
        StringBuilder sb = new StringBuilder();
        DataTable dt = empDal.DueList();
        sb.Append("<table cellpadding='2' id='tbl' cellspacing='2' width='60%'><tr class='gvHeaderStyle'><td>SNO</td><td>AccNo</td>");
        sb.Append("<td>Title</td><td>RollNo</td><td>Student Name</td><td>Issue Date</td><td>Due Date</td><td>No. of Days</td></tr>");
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Rows with index 0 to 9 are shown and later rows are hidden. For example, 25 rows
            // give 10 visible and 15 hidden rows for the client paging to reveal.
            string style = " style='display:none'";
            if (i < 10)
            {
                style = " style='display:block'";
            }
            // The SNO column is 1-based (i+1), while the visibility test uses the 0-based index.
            sb.Append("<tr " + style+"><td>"+(i+1)+"</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["AccNo"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["RollNo"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["StudentName"].ToString()) + "</td><td>" + dt.Rows[i]["IssueDate"].ToString() + "</td>");
            sb.Append("<td>" + dt.Rows[i]["DueDate"].ToString() + "</td><td>" + dt.Rows[i]["NoOfDays"].ToString() + "</td></tr>");
        }
        // The paging buttons start disabled and the dropdown starts empty, so client script must
        // enable and fill them. The 6+2 colspans match the eight header columns.
        sb.Append("<tr><td colspan='6' align='left'><input type='button' class='buttonStyle' id='prvButt' disabled='disabled' onclick='OnPrevClick()' value='Prev' />&nbsp;&nbsp;<input type='button' class='buttonStyle' id='nxtButt' disabled='disabled' onclick='OnNextClick()' value='Next' /></td>");
        sb.Append("<td colspan='2' align='right'><select id='ddlPages' onchange='viewThisPage(this)'></select></td></tr></table>");
        return sb.ToString();
    }
}
