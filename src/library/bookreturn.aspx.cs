/*
 * Ajax endpoints behind the library book-return page. ShowIssueDetails builds the HTML for one
 * issued copy: the borrower, the book, a return date picker, the fine and the borrower's other
 * issued books. It embeds values under fixed element ids such as spnId, spnIssueId and txtFine.
 * FineCalculate recomputes the fine for a chosen return date as a "fine|duration" string.
 * BookReturn records the return against the signed-in user. Page_Load only registers the Ajax type
 * and hooks _onBodyLoad onto the master page body.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPDAL;

public partial class Library_bookreturn : System.Web.UI.Page
{
    CAPEmpDAL objEmp;

    #region Event Handles
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_bookreturn));

        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                // The onload hook is added only on the first request, and only if the master page
                // has a MasterBody control.
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    #endregion

    #region Ajax Methods

    [Ajax.AjaxMethod()]
    public string ShowIssueDetails(string AccNo, bool AllowNew)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        string strErr = "";
        if (General.IsNumber(AccNo))
        {
            // A numeric acc no is normalised through Int32.Parse, so "0042" becomes "42" before
            // the lookup. BookReturn does the same.
            AccNo = Convert.ToString(Int32.Parse(AccNo));
        }
        // GetIssueBookDetails reports failure through strErr; the three tables are only read when
        // strErr is empty.
        DataSet ds = objEmp.GetIssueBookDetails(AccNo, ref strErr);
        if (strErr == "")
        {
            DataTable dtBooks = ds.Tables[0];
            DataTable dtIssues = ds.Tables[1];
            DataTable dt = ds.Tables[2];
            // Row 0 of each of the first two tables is read directly: the issue row supplies ids,
            // dates and fine, and the book row supplies the borrower's names and codes.
            DataRow drIssue = dtIssues.Rows[0];
            DataRow drBook = dtBooks.Rows[0];
            sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
            // A non-null StudentId selects the student layout. The hidden spnType reads "true"
            // here and "false" in the employee branch, with spnId holding the matching id.
            if (drIssue["StudentId"] != DBNull.Value)
            {
                sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Student Details</td></tr>");
                sb.Append("<tr style='display:none'>");
                sb.Append("<td style='width:20%' align='right'>Id</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><span id='spnId'>" + drIssue["StudentId"].ToString() + "</span><span id='spnType'>true</span></td>");
                sb.Append("</tr>");
                sb.Append("<tr><td align='right'>Roll.No</td><td>:</td><td align='left'><span id='spnCode'>" + drBook["RollNo"].ToString() + "</span></td></tr>");
                sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drBook["StudentName"].ToString()) + "</td></tr>");
                if (drBook["Branch"] != DBNull.Value)
                {
                    sb.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drBook["Branch"].ToString()) + "</td></tr>");
                }
                sb.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drBook["SemesterName"].ToString()) + "</td></tr>");

            }
            else
            {
                sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Employee Details</td></tr>");
                sb.Append("<tr style='display:none'>");
                sb.Append("<td style='width:20%' align='right'>Emp.Id</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><span id='spnId'>" + drIssue["EmployeeId"].ToString() + "</span><span id='spnType'>false</span></td>");
                sb.Append("</tr>");
                sb.Append("<tr><td align='right'>Emp.Code</td><td>:</td><td align='left'><span id='spnCode'>" + drBook["EmployeeCode"].ToString() + "</span></td></tr>");
                sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drBook["EmployeeName"].ToString()) + "</td></tr>");
                sb.Append("<tr><td align='right'>Department</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drBook["DepartmentName"].ToString()) + "</td></tr>");

            }

            sb.Append("</table><br/>");
            sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");

            sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Book Details</td></tr>");
            sb.Append("<tr style='display:none'>");
            sb.Append("<td style='width:20%' align='right'>issueId</td><td style='width:1%'>:</td>");
            sb.Append("<td align='left' ><span id='spnIssueId'>" + drIssue["IssueId"].ToString() + "</span></td>");
            sb.Append("</tr>");
            // The acc no shown is the normalised value.
            sb.Append("<tr><td align='right'>Acc.No</td><td>:</td><td align='left'>" + AccNo + "</td></tr>");
            sb.Append("<tr><td align='right'>Title</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drIssue["Title"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Call.No</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drIssue["CallNo"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Author</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drIssue["AuthorNames"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Publisher</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drIssue["Publisher"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Issue.Date</td><td>:</td><td align='left'><span id='spnIssueDate'>" + drIssue["IssueDate"].ToString() + "</span></td></tr>");
            sb.Append("<tr><td align='right'>Due.Date</td><td>:</td><td align='left'><span id='spnDueDate'>" + drIssue["DueDate"].ToString() + "</span></td></tr>");
            sb.Append("<tr><td align='right'>Return.Date</td><td>:</td><td align='left'>");
            // The return date defaults to today's date from ConvertUTCTimeToIndianTime in
            // dd/MM/yyyy format; the field is read-only and is changed through the date picker.
            sb.Append("<div style='float:left'><input type='text' id='txtDate'  style='width:25%' readonly='readonly' value='" + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "'/></div>" +
                "<div style='float:left'><a href='javascript:void(0)' onclick=\"OnDatePickerClick('txtDate')\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG' /></a></div>");
            sb.Append("<div style='float:left'><input type='button' value='Re-Calculate Fine' class='buttonStyle' onclick='_fineCalculate()'/></div>");
            sb.Append("</td></tr>");
            // Fine days are split into 30-day months: 75 days gives "2 month(s) and 15 day(s)" and
            // 30 days gives "1 month(s)". Zero days with a non-zero fine leaves spnDays empty.
            if (drIssue["FineAmount"].ToString() != "0")
            {

                double Fine = Convert.ToDouble(drIssue["FineAmount"]);
                int fineDays = Convert.ToInt16(drIssue["FineDays"]);
                int month = fineDays / 30;
                int day = fineDays % 30;
                sb.Append("<tr><td align='right'>Fine Days</td><td>:</td><td align='left'><span id='spnDays'>");
                if (month > 0)
                {
                    sb.Append(month + " month(s)");
                    if (day > 0)
                    {
                        sb.Append(" and " + day + " day(s)");
                    }
                }
                else if (day > 0)
                {
                    sb.Append(day + " day(s)");
                }
                sb.Append("</span></td></tr>");
                // The "#.00" format always shows two decimals but drops a zero integer part: 12.5
                // gives "12.50" and 0.5 gives ".50".
                sb.Append("<tr><td align='right'>Fine (Rs)</td><td>:</td><td align='left'><span id='spnFine'>" + Fine.ToString("#.00") + "</span></td></tr>");
                sb.Append("<tr><td align='right'>Being Paid</td><td>:</td><td align='left'><input type='text' id='txtFine' value='" + Fine.ToString("#.00") + "'/></td></tr>");
            }
            else
            {
                sb.Append("<tr><td align='right'>Fine Days</td><td>:</td><td align='left'><span id='spnDays'>0</span></td></tr>");
                sb.Append("<tr><td align='right'>Fine (Rs)</td><td>:</td><td align='left'><span id='spnFine'>0</span></td></tr>");
                // With no fine, the amount-being-paid field is disabled and empty.
                sb.Append("<tr><td align='right'>Being Paid</td><td>:</td><td align='left'><input type='text' id='txtFine' value='' disabled='disabled'/></td></tr>");
            }
            sb.Append("<tr><td colspan='3'>&nbsp;</td>");
            // The Return button is disabled unless AllowNew is true; Cancel is always enabled.
            sb.Append("<tr><td colspan='3' ><input type='button' value='Return' id='btnReturn' class='buttonStyle' onclick='_onReturnClick()' " + (AllowNew == true ? "" : "disabled='disabled'") + "/>&nbsp;");
            sb.Append("&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'></td></tr>");
            sb.Append("</table>");

            if (dt.Rows.Count > 0)
            {
                sb.Append("<br/><table width='75%' class='popupTable' cellpadding='2' cellspacing='0' id='tblIssues'>");
                sb.Append("<tr class='gvHeaderStyle'><td colspan='7'>Other Issued Books</td></tr>");
                sb.Append("<tr class='gvHeaderStyle'><td style='width:10%' align='left'>Acc.No</td>");
                sb.Append("<td style='width:30%' align='left'>Title</td><td style='width:15%' align='left'>Author</td>");
                sb.Append("<td align='left' style='width:10%'>Publisher</td><td>Issue.Date</td><td align='left'>Due.Date</td><td style='display:none'></td></tr>");
                foreach (DataRow dr in dt.Rows)
                {
                    // The hidden last column holds whole days elapsed since ActDueDate, measured
                    // in Indian time. ts.Days truncates, and the value is negative for books not
                    // yet due.
                    DateTime dtDueDate = Convert.ToDateTime(dr["ActDueDate"]);
                    TimeSpan ts = General.ConvertUTCTimeToIndianTime() - dtDueDate;
                    int fineDays = ts.Days;
                    sb.Append("<tr>");
                    sb.Append("<td align='left'>" + dr["AccNo"].ToString() + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["AuthorNames"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Publisher"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + dr["IssueDate"].ToString() + "</td>");
                    sb.Append("<td align='left'>" + dr["DueDate"].ToString() + "</td>");
                    sb.Append("<td style='display:none'>" + fineDays + "</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
            }
        }
        else
        {
            // The error text is returned in place of the details, so the caller receives HTML in
            // both cases.
            sb.Append("<span class='style24'>" + strErr + "</span>");
        }

        return sb.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string BookReturn(int PersonId, string Accno, int Fine, int BeingPaid, string IssueDate, int IssueId, bool IsStudent, string returnDate, string strCode, string dueDate)
    {
        // The session must hold both LevelId and UserId; otherwise a message is returned and
        // nothing is saved.
        if (Session["LevelId"] == null || Session["UserId"] == null)
            return "Session expires, please logout and login";
        objEmp = new CAPEmpDAL();
        if (General.IsNumber(Accno))
        {
            Accno = Convert.ToString(Int32.Parse(Accno));
        }
        // Both dates go through General.DateConversion. An empty return date is passed on
        // unchanged as "".
        IssueDate = General.DateConversion(IssueDate);
        if (returnDate != "")
        {
            returnDate = General.DateConversion(returnDate);
        }

        
        int UserId=0;

        // UserId has already been checked above, so this always sets the recording user from
        // session.
        if (System.Web.HttpContext.Current.Session["UserId"] != null)
        {
            UserId = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
        }
        

        // The DAL's result string is returned unchanged to the caller.
        return objEmp.BookReturn(PersonId, Accno, Fine, BeingPaid, IssueDate, IssueId, IsStudent, returnDate,UserId);
    }


    [Ajax.AjaxMethod()]
    public string FineCalculate(int studentId, string returnDate, int issueId)
    {
        objEmp = new CAPEmpDAL();
        double fine = 0;
        int fineDays = 0;
        returnDate = General.DateConversion(returnDate);
        // GetLibraryFine fills fine and fineDays by reference and returns an error string that is
        // empty on success.
        string strErr = objEmp.GetLibraryFine(studentId, issueId, returnDate, ref fine, ref fineDays);
        if (strErr == "")
        {
            // On success the result is "fine|duration": a fine of 25 over 40 days gives "25|1
            // month(s) and 10 day(s)". A positive fine with 0 days gives "25|".
            if (fine > 0)
            {
                int month = fineDays / 30;
                int day = fineDays % 30;
                if (month > 0)
                {
                    strErr = month + " month(s)";
                    if (day > 0)
                    {
                        strErr = strErr + " and " + day + " day(s)";
                    }
                }
                else if (day > 0)
                {
                    strErr = day + " day(s)";
                }

                strErr = fine.ToString() + "|" + strErr;
            }
            else
            {
                // No fine returns "0|0". On error the error text is returned without any "|"
                // separator.
                strErr = "0|0";
            }
        }
        return strErr;
    }
    
    #endregion
}
