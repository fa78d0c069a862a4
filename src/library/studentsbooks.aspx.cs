/*
 * Returns HTML of the signed-in user's current book issues, with fines and any outstanding due
 * amount. ShowStudentBookIssues reads UserCode from session and calls GetStudentBookIssues. The
 * first table of the result supplies the due amount and the second the issued books. The result is
 * "SE" when no UserCode is in session, an error message when the DataSet is null or has fewer than
 * two tables, and "No issue books" when there are no issues.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using NsCAPDAL;
using System.Data.Common;

public partial class Library_studentsbooks : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_studentsbooks));
    }

    /// <summary>
    /// Declares read access to session state, which the UserCode check below depends on.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ShowStudentBookIssues()
    {
        StringBuilder sb = new StringBuilder("");

        if (Session["UserCode"] != null)
        {
            CAPEmpDAL objEmp = new CAPEmpDAL();
            DataSet dsBooks = objEmp.GetStudentBookIssues(Session["UserCode"].ToString());

            if (dsBooks != null && dsBooks.Tables.Count >= 2)
            {
                DataTable dtDues = dsBooks.Tables[0];
                DataTable dtIssues = dsBooks.Tables[1];
                double dueAmount = 0;

                if (dtDues.Rows.Count > 0)
                {
                    // A null due amount counts as 0, so neither the banner nor the Total Fine row
                    // appears.
                    dueAmount = dtDues.Rows[0]["dueamount"] != DBNull.Value
                                    ? Convert.ToDouble(dtDues.Rows[0]["dueamount"])
                                    : 0;

                    if (dueAmount > 0)
                    {
                        // "#.00" always gives two decimals but no leading zero: 12.5 becomes
                        // "12.50" and 0.5 becomes ".50".
                        sb.Append("<center><span style='font-family:Verdana;font-size:14px;color:Red'><b>Due Amount:&nbsp;"
                                  + dueAmount.ToString("#.00") + "</b></span></center>");
                    }
                }

                if (dtIssues.Rows.Count > 0)
                {
                    sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='popupTable' id='tblbooks'>");
                    sb.Append("<tr class='gvHeaderStyle'>");
                    sb.Append("<td align='center'>Sl.No</td>");
                    sb.Append("<td align='center'>Acc.No</td>");
                    sb.Append("<td align='left'>Title</td>");
                    sb.Append("<td align='left'>Author</td>");
                    sb.Append("<td align='center'>Issue<br/>Date</td>");
                    sb.Append("<td align='center'>Due<br/>Date</td>");
                    sb.Append("<td align='center'>Fine<br/>Days</td>");
                    sb.Append("<td align='center'>Fine<br/>Amount</td>");
                    sb.Append("</tr>");

                    int serialNo = 1;
                    double fineAmountTotal = 0;

                    foreach (DataRow drIssue in dtIssues.Rows)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td align='center'>" + serialNo + "</td>");
                        sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(drIssue["accno"].ToString()) + "</td>");
                        // "~" in titles is shown as "-", and the replacement happens before
                        // encoding.
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drIssue["title"].ToString().Replace('~', '-')) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drIssue["authorname"].ToString()) + "</td>");
                        sb.Append("<td align='center'>" + drIssue["issuedate"].ToString() + "</td>");
                        sb.Append("<td align='center'>" + drIssue["duedate"].ToString() + "</td>");
                        sb.Append("<td align='right'>" + drIssue["finedays"].ToString() + "</td>");
                        sb.Append("<td align='right'>" + String.Format("{0:0.00}", drIssue["fineamount"]) + "</td>");
                        sb.Append("</tr>");

                        // A null fine adds 0, so one missing amount does not stop the total.
                        fineAmountTotal += drIssue["fineamount"] != DBNull.Value
                                               ? Convert.ToDouble(drIssue["fineamount"])
                                               : 0;

                        serialNo++;
                    }

                    sb.Append("<tr>");
                    // The colspan of 7 places the total under the eighth column, Fine Amount.
                    sb.Append("<td align='right' colspan='7'><b>Total</b></td>");
                    sb.Append("<td align='right' ><b>" + String.Format("{0:0.00}", fineAmountTotal) + "</b></td>");
                    sb.Append("</tr>");

                    // This row adds the due amount to the fines. For example, fines of 10.00 and
                    // 5.00 with a due of 20 give a Total of 15.00 and a Total Fine of 35.00.
                    if (dueAmount > 0)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td align='right' colspan='7'><b>Total Fine</b></td>");
                        sb.Append("<td align='right' ><b>" + String.Format("{0:0.00}", fineAmountTotal + dueAmount) + "</b></td>");
                        sb.Append("</tr>");
                    }

                    sb.Append("</table>");
                }
                else
                {
                    sb.Append("<span class='style24'>No issue books</span>");
                }
            }
            else
            {
                sb.Append("<span class='style24'>Error while getting issue books</span>");
            }
        }
        else
        {
            // "SE" is returned bare, with no markup, so client script can tell a missing session
            // apart from normal HTML output.
            sb.Append("SE");
        }

        return sb.ToString();
    }
}
