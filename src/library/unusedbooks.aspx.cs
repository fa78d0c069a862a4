/*
 * Serves two library reports, chosen by the rtype query value kept in hdnReport: "U" for un-used
 * books and "R" for received books, with lblHead set to match. On first load Page_Load fills the
 * department dropdown, topped by "-All-" with id 0, and wires its change event to _showReport; on
 * every request it registers the class for Ajax. ShowUnUsedBooks returns the un-used list split
 * into client-side pages of 30 rows with navigation controls. ShowReceivedBooks returns books
 * received in a date range, grouped by the departments the client passes, with per-department and
 * overall copy totals. When the data layer returns null, each method returns a short message span
 * instead of a table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using System.Text;

public partial class Library_unusedbooks : System.Web.UI.Page
{
    /// <summary>
    /// Assigned in each Ajax method before use.
    /// </summary>
    CAPEmpDAL objEmp;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Library_unusedbooks));
        if (!IsPostBack)
        {
            // The query value is copied only when present; otherwise hdnReport keeps its markup
            // value, and any value other than "U" or "R" leaves lblHead unchanged.
            if (Request.QueryString["rtype"] != null)
            {
                hdnReport.Value = Request.QueryString["rtype"];
            }
            if (hdnReport.Value == "U")
            {
                lblHead.Text = "UN-USED BOOKS";
            }
            else if (hdnReport.Value == "R")
            {
                lblHead.Text = "RECEIVED BOOKS";
            }
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            DataTable dtDept = objAdmin.GetDepartments(0);
            // "-All-" with id 0 is inserted at index 0 so it is the default selection.
            DataRow dr = dtDept.NewRow();
            dr["DepartmentId"] = 0;
            dr["DepartmentName"] = "-All-";
            dtDept.Rows.InsertAt(dr, 0);
            ddlDept.DataTextField = "DepartmentName";
            ddlDept.DataValueField = "DepartmentId";
            ddlDept.DataSource = dtDept;
            ddlDept.DataBind();
            // Changing the department reruns the client-side report function straight away.
            ddlDept.Attributes.Add("onchange", "_showReport()");
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    /// <summary>
    /// Distinguishes three outcomes: a null table gives a database error message, zero rows give
    /// "No data found", and otherwise the paged table is returned.
    /// </summary>
    [AjaxMethod]
    public string ShowUnUsedBooks(int DeptId)
    {
        StringBuilder strHTML = new StringBuilder();
        objEmp = new CAPEmpDAL();
        DataTable dt = objEmp.ShowUnUsedBooks(DeptId);
        if (dt != null)
        {
            int rec = dt.Rows.Count;
            if (rec > 0)
            {
                int idx = 0;
                double rowsPerPage = 30;
                // The double divisor forces real division before rounding up. Example: 61 rows
                // gives ceil(2.033) = 3 pages.
                int totPages = Convert.ToInt16(Math.Ceiling(rec / rowsPerPage));
                strHTML.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                strHTML.Append("<table width='98%' cellpadding='2' cellspacing='0' class='reportTable'>");
                strHTML.Append("<tr><td>" +General.ReportHead("UN-USED BOOKS") + "</td></tr>");
                strHTML.Append("<tr><td>");
                strHTML.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                strHTML.Append("<tr><td colspan='3'>");
                // Each page sits in a div whose id is "div" plus the page number. Only div1 is
                // visible at first, so the client can switch pages by toggling these ids.
                for (int pg = 1; pg <= totPages; pg++)
                {
                    if (pg == 1)
                    {
                        strHTML.Append("<div id='div1'>");
                    }
                    else if (pg > 1)
                    {
                        strHTML.Append("<div id='div" + pg.ToString() + "' style='display:none'>");
                    }
                    strHTML.Append("<table width='100%' cellspacing='0' cellpadding='2'  >");
                    strHTML.Append("<tr align='left' class='reportHeading2WithBackground'><td>Sl.No</td>");                    
                    strHTML.Append("<td>Title</td><td>Call.No</td>");                    
                    strHTML.Append("<td>Author</td><td>Publisher</td><td>Total Books</td><td>Acc.Nos</td></tr>");
                    // The inner loop always runs 30 times. The idx < rec guard stops at the last
                    // row, so the final page is simply shorter: with 61 rows, page 3 holds only
                    // row 61.
                    for (int tbl = 0; tbl < rowsPerPage; tbl++)
                    {
                        if (idx < rec)
                        {
                            DataRow dr = dt.Rows[idx];
                            // idx is incremented before it is printed, so serial numbers are
                            // 1-based and continue across pages, with page 2 starting at 31.
                            idx++;
                            strHTML.Append("<tr align='left'><td class='cellBorder'>" + idx + "</td>");
                            strHTML.Append("<td style='text-transform:capitalize' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "&nbsp;</td>");
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["CallNo"].ToString()) + "&nbsp;</td>");
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AuthorName"].ToString()) + "&nbsp;</td>"); 
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["PublisherName"].ToString()) + "&nbsp;</td>");
                            // The TotalBooks value is written without HTML encoding, unlike the
                            // text columns.
                            strHTML.Append("<td class='cellBorder'>" + dr["TotalBooks"].ToString() + "</td>");
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AccNos"].ToString()) + "</td></tr>");
                        }
                    }
                    strHTML.Append("</table></div>");
                }
                strHTML.Append("</td></tr>");
                // Navigation is emitted only when there is more than one page. Previous starts
                // disabled because page 1 is shown first. The links and dropdown call
                // PageNavigation with 2, 1 and 0 respectively.
                if (totPages > 1)
                {
                    strHTML.Append("<tr><td style='width:10%'><a href='#' id='aPrv' class='spanLink' disabled='disabled'  onclick='PageNavigation(2,this)' >Previous</a></td>");
                    strHTML.Append("<td style='width:10%' ><a href='#' id='aNext' class='spanLink' onclick='PageNavigation(1,this)'>Next</a></td>");
                    strHTML.Append("<td align='right'><b>Page</b>&nbsp;&nbsp;<select id='ddlPages' style='width:15%' onchange='PageNavigation(0,this)'>");
                    // The dropdown has one option per page, whose value is the page number
                    // matching the div ids above.
                    for (int pg = 1; pg <= totPages; pg++)
                    {
                        strHTML.Append("<option value='" + pg.ToString() + "'>" + pg.ToString() + "</option>");
                    }
                    strHTML.Append("</select></td></tr>");
                }
                
                strHTML.Append("</table>");
                strHTML.Append("</td></tr></table></div>");
            }
            else
            {
                strHTML.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            strHTML.Append("<span class='style24'>Sorry, database error</span>");
        }
        return strHTML.ToString();

    }

    /// <summary>
    /// arrdeptid and arrdeptName are parallel. deptId goes to the query, while the arrays decide
    /// which departments appear and in what order.
    /// </summary>
    [AjaxMethod]
    public string ShowReceivedBooks(int deptId, string fromDate, string toDate, int[] arrdeptid, string[] arrdeptName)
    {
        StringBuilder strHTML = new StringBuilder();
        objEmp = new CAPEmpDAL();
        string strTopTitle;

        // The title is built before conversion, so the heading shows the dates as the client sent
        // them. Only the converted values go to the query.
        strTopTitle = " RECEIVED BOOKS REPORT FOR THE PERIOD OF " + fromDate + " To " + toDate;
        fromDate = General.DateConversion(fromDate);
        toDate = General.DateConversion(toDate);
        DataTable dt = objEmp.ShowReceivedBooks(deptId, fromDate, toDate);
        if (dt != null)
        {
            strHTML.Append("<center><div id='tblReport' style='background-color:White'>");
            strHTML.Append("<table width='95%'  class='reportTable'>");
            strHTML.Append("<tr><td>" + General.ReportHead(HttpUtility.HtmlEncode(strTopTitle)) + "</td></tr>");
            strHTML.Append("<tr><td><table width='100%' cellspacing='0'>");
            int totNoCopies = 0;
            strHTML.Append("<tr class='reportHeading2WithBackground' align='left'>");
            strHTML.Append("<td class='headcellBorder'>Sl.No</td>");
            strHTML.Append("<td class='headcellBorder'>Title</td>");
            strHTML.Append("<td class='headcellBorder'>Author(s)</td>");
            strHTML.Append("<td class='headcellBorder'>Publisher</td>");
            strHTML.Append("<td align='right' class='headcellBorder'>No.Of.Copies</td>");
            strHTML.Append("</tr>");
            // The column headers are written once, above every department section.
            for (int i = 0; i < arrdeptid.Length; i++)
            {
                DataRow[] drRow = dt.Select("departmentid=" + arrdeptid[i]);
                // A department with no rows gets neither a section nor a totals row.
                if (drRow.Length > 0)
                {
                    strHTML.Append("<tr>");
                    strHTML.Append("<td align='left' colspan='5' class='cellBorder'><b>" + HttpUtility.HtmlEncode(arrdeptName[i]) + "</b></td>");
                    strHTML.Append("</tr>");
                    int totPerDept = 0;
                    foreach (DataRow dr in drRow)
                    {
                        strHTML.Append("<tr align='left'>");
                        // The serial number comes from the SlNo column rather than being counted
                        // here.
                        strHTML.Append("<td class='cellBorder'>" + dr["SlNo"].ToString() + "</td>");
                        strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["BookTitle"].ToString()) + "</td>");
                        strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Author"].ToString()) + "</td>");
                        strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Publisher"].ToString()) + "</td>");
                        strHTML.Append("<td class='cellBorder' align='right'>" + dr["NoOfCopies"].ToString() + "</td>");
                        strHTML.Append("</tr>");
                        // Copies are summed per department, and the sum is then added to the grand
                        // total. Example: department A with 2 and 3 copies shows 5; adding
                        // department B with 4 gives a grand total of 9.
                        totPerDept = totPerDept + Convert.ToInt16(dr["NoOfCopies"]);
                    }
                    strHTML.Append("<tr>");
                    strHTML.Append("<td align='right' colspan='4' class='cellBorder'><b>" + HttpUtility.HtmlEncode(arrdeptName[i]) + " Totals</b></td>");
                    strHTML.Append("<td align='right' class='cellBorder'><b>" + totPerDept + "</b></td>");
                    strHTML.Append("</tr>");
                    totNoCopies = totNoCopies + totPerDept;
                }
            }
            // The grand-totals row is written even when no department matched, in which case it
            // shows 0.
            strHTML.Append("<tr class='reportHeading2WithBackground'>");
            strHTML.Append("<td align='right' colspan='4'>TOTALS</td>");
            strHTML.Append("<td align='right'>" + totNoCopies + "</td>");
            strHTML.Append("</tr>");
            strHTML.Append("</table>");
            strHTML.Append("</td></tr>");
            strHTML.Append("</table>");
            strHTML.Append("</div></center>");
            // The buttons' script empties _divreport through innerHTML, rather than clearing
            // #divReport with jQuery as the books-list reports do.
            strHTML.Append("</br>" + General.AppendUtilityButtons(true, "_divreport.innerHTML='';ResizeIFrame()"));
        }
        else
        {
            strHTML.Append("<span class='style24'>Sorry, database error </span>");
        }
        return strHTML.ToString();
    }
}
