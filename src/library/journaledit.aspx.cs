/*
 * Lets a user enter the received issues of a department's periodicals through Ajax.NET calls from
 * the page's script. Page_Load fills the department list and, through FillPeriods, the periodicals
 * of the selected department; a department change posts back and refills them. BindVolume, Save
 * and ShowAccessions return string arrays of HTML fragments that the script places in its divs,
 * built from CAPEmpDAL's GetJournalIssues and GetJournalAccessions. Save enters an issue with
 * SaveJournalIssue, then reuses ShowAccessions to return that issue's accessions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class Library_journaledit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the AjaxMethod members on every request, postbacks included, so the page's
        // script can call them.
        Utility.RegisterTypeForAjax(typeof(Library_journaledit));
        ddlDept.AutoPostBack = true;
        // The handler is added in code, so it must be attached on every load for the postback from
        // the department list to reach it.
        ddlDept.SelectedIndexChanged += ddlDept_SelectedIndexChanged;
        if (!IsPostBack)
        {
            // Makes the master's body run the script's _onBodyLoad; the cast is used without a
            // check, so the master must have a MasterBody control.
            HtmlGenericControl masterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            masterBody.Attributes.Add("onload", "_onBodyLoad()");
            ddlPeriod.Attributes.Add("onchange", "onCancel()");
            new CAPAdminDAL().FillDepartments(ddlDept);
            FillPeriods();
        }
    }

    void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillPeriods();
    }

    // the periodicals the department takes
    void FillPeriods()
    {
        ddlPeriod.DataTextField = "JournalName";
        ddlPeriod.DataValueField = "PeriodicalId";
        // Needs a selected department: an empty SelectedValue makes int.Parse throw.
        ddlPeriod.DataSource = new CAPEmpDAL().GetDeptPeriodicals(int.Parse(ddlDept.SelectedValue));
        ddlPeriod.DataBind();
    }

    /// <summary>The volume to enter next (the latest one received), the issues received (divSummary) and their
    /// accessions (divSummaryAccs).</summary>
    [AjaxMethod]
    public string[] BindVolume(int periodicalId)
    {
        // Serial no 0 asks GetJournalIssues for every issue of the periodical, latest received
        // first.
        DataTable dtIssues = new CAPEmpDAL().GetJournalIssues(periodicalId, 0);
        if (dtIssues == null)
        {
            return new string[] { "", "<span class='style24'>Sorry, database error</span>", "" };
        }
        StringBuilder sb = new StringBuilder("<table width='100%' cellpadding='2' cellspacing='0' class='gvBorders'>");
        foreach (DataRow dr in dtIssues.Rows)
        {
            sb.Append("<tr><td class='cellBorder' style='width:16%'>" + HttpUtility.HtmlEncode(dr["Volume"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' style='width:14%'>" + dr["SerialNo"] + "</td>");
            sb.Append("<td class='cellBorder' style='width:40%'>" + HttpUtility.HtmlEncode(dr["JournalName"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' style='width:15%'>" + dr["ReceivedDate"] + "</td><td class='cellBorder' style='width:15%'>" + dr["StartDate"] + "</td></tr>");
        }
        sb.Append("</table>");
        // Rows come latest first, so row 0 gives the latest volume; a periodical with no issues
        // starts at volume 1.
        string volume = dtIssues.Rows.Count > 0 ? dtIssues.Rows[0]["Volume"].ToString() : "1";
        return new string[] { volume, sb.ToString(), SummaryAccs(dtIssues) };
    }

    /// <summary>Enters an issue: "" and its accessions (divaccessions), or the message to show.</summary>
    [AjaxMethod]
    public string[] Save(int periodicalId, string volume, string startDate, string receivedDate, int serialNo, int noOfAccs)
    {
        // DateConversion turns the page's dd/MM/yyyy into dd-MMM-yyyy, which SaveJournalIssue
        // parses with DateTime.TryParse; other text passes unchanged and may fail that parse.
        string message = new CAPEmpDAL().SaveJournalIssue(periodicalId, volume.Trim(), General.DateConversion(startDate),
            General.DateConversion(receivedDate), serialNo, noOfAccs);
        // Any non-empty string is a message to show: unreadable dates, a serial no already
        // entered, or a database error.
        if (message != "")
        {
            return new string[] { message, "" };
        }
        // Only the first element of ShowAccessions, the accession table, is sent back here.
        return new string[] { "", ShowAccessions(periodicalId, serialNo)[0] };
    }

    /// <summary>The accessions of the issue of a serial no (divaccessions) and the issue (divSummaryAccs).</summary>
    [AjaxMethod]
    public string[] ShowAccessions(int periodicalId, int serialNo)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        DataTable dtAccs = objEmp.GetJournalAccessions(periodicalId, serialNo);
        // Passing the serial no narrows GetJournalIssues to that one issue for the summary.
        DataTable dtIssues = objEmp.GetJournalIssues(periodicalId, serialNo);
        if (dtAccs == null || dtIssues == null)
        {
            return new string[] { "<span class='style24'>Sorry, database error</span>", "" };
        }
        // Also reached for a serial no that was never entered.
        if (dtAccs.Rows.Count == 0)
        {
            return new string[] { "<span class='style24'>No accessions for Serial No " + serialNo + "</span>", "" };
        }
        StringBuilder sb = new StringBuilder("<table width='100%' cellpadding='2' cellspacing='2' class='gvBorders'>");
        // sno numbers the rows from 1 in acc no order, as GetJournalAccessions sorts them.
        int sno = 1;
        foreach (DataRow dr in dtAccs.Rows)
        {
            sb.Append("<tr><td class='cellBorder' style='width:50px'>" + sno + "</td><td class='cellBorder' style='width:200px'>" + dr["AccNo"] + "</td>");
            sb.Append("<td class='cellBorder' style='width:50px'>" + dr["Hold"] + "</td></tr>");
            sno++;
        }
        sb.Append("</table>");
        return new string[] { sb.ToString(), SummaryAccs(dtIssues) };
    }

    /// <summary>
    /// One row per issue with the values GetJournalIssues derives: FYear starts in April, so an
    /// issue received in February of year Y falls, three months back, in Y-1 and reads as Y-1, a
    /// dash and Y's last two digits. StartAcc, NoOfAccs and EndAcc are the min, count and max acc
    /// no, and IssueAcc lists the acc nos whose hold is N.
    /// </summary>
    string SummaryAccs(DataTable dtIssues)
    {
        StringBuilder sb = new StringBuilder("<table width='100%' cellpadding='2' cellspacing='0' class='gvBorders'>");
        foreach (DataRow dr in dtIssues.Rows)
        {
            sb.Append("<tr><td class='cellBorder' style='width:20%'>" + HttpUtility.HtmlEncode(dr["DepartmentName"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' style='width:46%'>" + HttpUtility.HtmlEncode(dr["JournalName"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' style='width:10%'>" + dr["FYear"] + "</td><td class='cellBorder' style='width:10%'>" + HttpUtility.HtmlEncode(dr["Volume"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' style='width:16%'>" + dr["ReceivedDate"] + "</td><td class='cellBorder' style='width:16%'>" + dr["StartDate"] + "</td>");
            sb.Append("<td class='cellBorder' style='width:6%'>" + dr["SerialNo"] + "</td><td class='cellBorder' style='width:16%'>" + dr["StartAcc"] + "</td>");
            sb.Append("<td class='cellBorder' style='width:6%'>" + dr["NoOfAccs"] + "</td><td class='cellBorder' style='width:16%'>" + dr["EndAcc"] + "</td>");
            sb.Append("<td class='cellBorder' style='width:16%'>" + dr["IssueAcc"] + "</td></tr>");
        }
        sb.Append("</table>");
        return sb.ToString();
    }
}
