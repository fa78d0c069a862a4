/*
 * A library book-search page where the user picks a search type in rblType, runs the search
 * through CAPEmpDAL.BookSearchNew and can then reserve a title. Page_Load fills the department and
 * course lists once. rblType_SelectedIndexChanged shows only the input row that fits the chosen
 * type. btnSearch_Click renders either one copy as hand-built HTML in divAccNo or a paged grid
 * with totals in gvBooks, and paging re-runs that same search. Reservations come from the grid's
 * row command or from the client script calling the Ajax method ReserveBook, and both identify the
 * person from session values.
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

public partial class Library_BookSearch1 : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    CAPEmpDAL objEmp;
    #region event handlers
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering on every request, postbacks included, keeps the Ajax proxy for ReserveBook
        // present in each rendered page.
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_BookSearch1));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            objAdmin.FillDepartments(ddlDepartment);
            // Only the first table returned by GetCourses is bound; if it is null the course list
            // stays empty.
            DataTable dt = objAdmin.GetCourses(false)[0];
            if (dt != null)
            {
                ddlCourse.DataTextField = "CourseName";
                ddlCourse.DataValueField = "CourseId";
                ddlCourse.DataSource = dt;
                ddlCourse.DataBind();
            }
        }

    }
    protected void rblType_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtSearch.Text = "";
        lblMsg.Text = "";
        // Every row is hidden first and then one is shown, so the previous type's row and results
        // never remain visible.
        trSearch.Style.Add("display", "block");
        divAccNo.Style.Add("display", "none");
        divResults.Style.Add("display", "none");
        trDept.Style.Add("display", "none");
        trWord.Style.Add("display", "none");
        trCourse.Style.Add("display", "none");
        if (rblType.SelectedValue == "D")
        {
            trDept.Style.Add("display", "block");
        }
        else if (rblType.SelectedValue == "U")
        {
            trCourse.Style.Add("display", "block");
        }
        else
        {
            trWord.Style.Add("display", "block");
        }
        // The iframe is resized after each layout change; the same key "Resize1" is used in every
        // handler.
        ScriptManager.RegisterStartupScript(this, btnSearch.GetType(), "Resize1", "<script language='javascript'> ResizeIFrame();</script> ", false);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        objEmp = new CAPEmpDAL();
        // For "D" and "U" the typed text is replaced by the selected dropdown value, so the text
        // box only matters for the other types.
        string strSearch = txtSearch.Text;
        if (rblType.SelectedValue == "D")
        {
            strSearch = ddlDepartment.SelectedValue;
        }
        else if (rblType.SelectedValue == "U")
        {
            strSearch = ddlCourse.SelectedValue;
        }
        lblMsg.Text = "";
        // char.Parse needs the selected value to be exactly one character, otherwise it throws.
        DataTable dtBooks = objEmp.BookSearchNew(char.Parse(rblType.SelectedValue), strSearch);
        if (dtBooks != null)
        {
            if (dtBooks.Rows.Count == 0)
            {
                divResults.Style.Add("display", "none");
                divAccNo.Style.Add("display", "none");
                lblMsg.Text = "There are no records";
                ScriptManager.RegisterStartupScript(this, btnSearch.GetType(), "Resize1", "<script language='javascript'> ResizeIFrame(); </script> ", false);
                return;
            }

            // The layout is chosen by position rather than value: the first option gets the
            // single-copy detail view, and only row 0 of the result is shown.
            if (rblType.SelectedIndex == 0)
            {
                divResults.Style.Add("display", "none");
                divAccNo.Style.Add("display", "block");
                DataRow drBook = dtBooks.Rows[0];
                StringBuilder sbBook = new StringBuilder();
                sbBook.Append("<table width='100%' cellspacing='0' cellpadding='2' class='gvStyle'>");
                sbBook.Append("<tr align='left' class='gvHeaderStyle'>");
                sbBook.Append("<td>Title</td><td>Author</td><td>Book Type</td>");
                sbBook.Append("<td>Rack.No</td><td>Sub.Rack.No</td>");
                // The availability column is added to the header only for issue ("I") copies,
                // matching the extra cell added to the data row below.
                if (drBook["Type"].ToString() == "I")
                {
                    sbBook.Append(" <td>Availble</td>");
                }
                sbBook.Append("</tr>");
                sbBook.Append("<tr align='left'><td style='text-transform:capitalize'>" + HttpUtility.HtmlEncode(drBook["Title"].ToString()) + "</td>");
                sbBook.Append("<td>" + HttpUtility.HtmlEncode(drBook["Author"].ToString()) + "</td>");
                sbBook.Append("<td>" + (drBook["Type"].ToString() == "I" ? "Issue" : "Reference") + "</td>");
                sbBook.Append("<td>" + HttpUtility.HtmlEncode(drBook["RakNo"].ToString()) + "</td>");
                sbBook.Append("<td>" + HttpUtility.HtmlEncode(drBook["SubRakNo"].ToString()) + "</td>");

                if (drBook["Type"].ToString() == "I")
                {
                    sbBook.Append("<td>");
                    // IssueStatus "N" is shown as available; any other value shows NO with a link
                    // to the issue details for the searched acc no and a Reserve action.
                    if (drBook["IssueStatus"].ToString() == "N")
                    {
                        sbBook.Append("YES");
                    }
                    else 
                    {
                        sbBook.Append("<div style='float:left'>NO&nbsp;</div>");
                        sbBook.Append("<div style='float:left'><span class='spanLink' onclick='window.open (\"BookIssueDetails.aspx?AccNo=" + HttpUtility.UrlEncode(txtSearch.Text) + "\",\"Issue\",\"status=1,toolbar=1,width=650,height=250\");'   target ='_blank' id='hrview' style='color:Blue;'  >View</span>&nbsp;</div>");
                        int personId = 0;
                        string strCode = string.Empty;
                        // Without LevelId in session the user is identified by UserCode with
                        // personId 0; otherwise personId comes from UserId and the code stays
                        // empty. ReserveBook uses the same rule.
                        if (Session["LevelId"] == null)
                        {
                            strCode = Convert.ToString(Session["UserCode"]);
                            
                        }
                        else
                        {
                            if (Session["UserId"] != null)
                            {
                                personId = Convert.ToInt32(Session["UserId"]);

                            }

                        }
                        // strCode is placed inside a single-quoted JavaScript argument without
                        // encoding.
                        sbBook.Append("<div style='float:left' class='spanLink' onclick=\"onReserveClick(" + personId + ",'" + strCode + "')\">Reserve</div>");
                    }
                    sbBook.Append("</td>");
                }
                sbBook.Append("</tr> </table>");
                divAccNo.InnerHtml = sbBook.ToString();
            }
            else
            {
                int i = 1;
                object intTotal, intRefTotal, intAvail;
                // Issue totals and availability are summed only over rows with BookType 'I', while
                // reference counts are summed over all rows. Compute returns DBNull when nothing
                // matches, which is why each label is checked before it is filled.
                intTotal = dtBooks.Compute("Sum(Total)", "BookType='I'");
                intRefTotal = dtBooks.Compute("Sum(RefCount)", "");
                intAvail = dtBooks.Compute("Sum(Avail)", "BookType='I'");
                // SerialNo is numbered across the whole table before binding, so numbering
                // continues across grid pages: the first row of page 2 with 10 rows per page shows
                // 11.
                foreach (DataRow dr in dtBooks.Rows)
                {
                    dr["SerialNo"] = i;
                    i++;
                }
                divResults.Style.Add("display", "block");
                divAccNo.Style.Add("display", "none");
                gvBooks.DataSource = dtBooks;
                gvBooks.DataBind();
                // The footer row is only available after DataBind, so the totals are written here
                // instead of being bound.
                GridViewRow footerRow = gvBooks.FooterRow;
                Label lbIssues = (Label)footerRow.FindControl("lblTotalIssues");
                Label lbRefs = (Label)footerRow.FindControl("lblTotalRef");
                Label lbAvail = (Label)footerRow.FindControl("lblTotalAvail");
                if (lbIssues != null && intTotal != DBNull.Value )
                {
                    lbIssues.Text = Convert.ToInt32(intTotal).ToString();
                }
                if (lbRefs != null && intRefTotal != DBNull.Value )
                {
                    lbRefs.Text = Convert.ToInt32(intRefTotal).ToString();
                }
                if (lbAvail != null && intAvail != DBNull.Value )
                {
                    lbAvail.Text = Convert.ToInt32(intAvail).ToString();
                }
            }
        }
        else
        {
            // A null table is treated as a data-access failure; this text replaces whatever
            // divResults held.
            divResults.InnerHtml = "<span class='style24'>Sorry, database error !</span>";
            divResults.Style.Add("display", "block");
        }
        ScriptManager.RegisterStartupScript(this, btnSearch.GetType(), "Resize1", "<script language='javascript'>  ResizeIFrame(); </script> ", false);
    }

    protected void gvBooks_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // DataItem is read before the row type is checked; it is only used for data rows.
        DataRowView drV = (DataRowView)e.Row.DataItem;

        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // The reserve link in cell 4 is shown only when no copy is available, meaning Avail is
            // exactly "0".
            if (drV["Avail"].ToString() == "0")
            {
                e.Row.Cells[4].FindControl("lnReserve").Visible = true;
            }
            else
            {
                e.Row.Cells[4].FindControl("lnReserve").Visible = false;
            }
            // Cell 6's bound text is HTML-decoded so that entities in it render as the characters
            // they stand for.
            e.Row.Cells[6].Text = Server.HtmlDecode(e.Row.Cells[6].Text);
            
        }
    }
    protected void gvBooks_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvBooks.PageIndex = e.NewPageIndex;
        // The handlers ignore sender and e, so passing nulls re-runs the current search and binds
        // the new page.
        btnSearch_Click(null, null);
    }
    protected void gvBooks_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument holds two comma-separated integers, which are passed to
        // SaveBookReservation in the same positions as TitleID and AuthorId in ReserveBook.
        if (e.CommandName == "Res" && e.CommandArgument.ToString() != "")
        {
            try
            {
                string strCode = Session["UserCode"].ToString();
                int personId = 0;
                // Codes starting with "N" or "T" reserve by UserId with an empty code; any other
                // code reserves by code with personId 0. A missing UserCode throws here, and the
                // catch below reports it.
                if (Session["UserCode"].ToString().StartsWith("N") || Session["UserCode"].ToString().StartsWith("T"))
                {
                    strCode = "";
                    personId = Convert.ToInt32(Session["UserId"]);
                }
                string strArg = e.CommandArgument.ToString();
                string[] args = strArg.Split(',');
                objEmp = new CAPEmpDAL();
                string ErrMsg = objEmp.SaveBookReservation(0, personId, strCode, int.Parse(args[0].Trim()), int.Parse(args[1].Trim()), "", 'I');
                // An empty message from SaveBookReservation means success; any other text is shown
                // through Raiserror after JavaScript string encoding.
                if (ErrMsg.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(gvBooks, gvBooks.GetType(), "Reserved", "<script language='javascript'>  alert('Reserved Successfully'); </script> ", false);
                }
                else
                    ScriptManager.RegisterStartupScript(gvBooks, gvBooks.GetType(), "Error", "<script language='javascript'>  Raiserror('" + HttpUtility.JavaScriptStringEncode(ErrMsg) + "'); </script> ", false);
                
            }
            catch (Exception ex)
            {

                ScriptManager.RegisterStartupScript(gvBooks, gvBooks.GetType(), "Error", "<script language='javascript'>  Raiserror('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "'); </script> ", false);
            }
        }
        
    }
    #endregion

    /// <summary>Reserve of an acc no that is out (onReserveClick): reserves the title of the copy for the signed-in person.</summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ReserveBook(int personId, string strCode, string accNo)
    {
        // The person is always taken from session and not from the arguments, using the same
        // LevelId rule as the Reserve link markup.
        personId = Session["LevelId"] == null ? 0 : Convert.ToInt32(Session["UserId"]);
        strCode = Session["LevelId"] == null ? Convert.ToString(Session["UserCode"]) : "";
        objEmp = new CAPEmpDAL();
        // The acc no is looked up with type 'N' to get the copy's TitleID and AuthorId, because a
        // reservation is made against the title and not the single copy.
        DataTable dtBook = objEmp.BookSearchNew('N', accNo);
        if (dtBook == null || dtBook.Rows.Count == 0)
            return "Invalid acc.no";
        return objEmp.SaveBookReservation(0, personId, strCode, Convert.ToInt32(dtBook.Rows[0]["TitleID"]), Convert.ToInt32(dtBook.Rows[0]["AuthorId"]), "", 'I');
    }
}
