/*
 * Runs the library book search page for a signed-in user. Page_Load sends anyone without a session
 * user id to the sign-in page, and on first load it resets catalog-related session keys and hides
 * the search rows. The rblType radio list picks the search mode, and btnSearch_Click dispatches on
 * that value. An accession number opens BookDetailsView.aspx in a new window through session keys.
 * Title, author and call-number searches render an HTML table into divAccNo through ShowDetails.
 * ISBN, course and department searches bind gvBooks, whose row commands open details or insert a
 * reservation.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CAP_DAL;
using CapExceptionHandling;
using System.Web.Services;
public partial class Library_BookSearch1 : System.Web.UI.Page
{
    /// <summary>
    /// Trimmed session user id, filled on every load; MakeReservation reads Session["UserId"] again
    /// rather than this field.
    /// </summary>
    string user;

    /// <summary>
    /// Redirect with endResponse true ends the request, so nothing after it runs for an anonymous
    /// user; Session["divResults"] is cleared on every authenticated request, postbacks included.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        Session["FormName"] = "Book Search1.aspx";
        user = Convert.ToString(Session["UserId"]).Trim();

        if (user.Length < 1)
        {
            Response.Redirect("../Signin.aspx", true);
        }
        else
        {
            Session["divResults"] = "";
            if (!IsPostBack)
            {
                // These catalog-edit session keys are reset only on the first GET, so values left
                // by other pages are dropped before this page is used.
                Session["CatAccessionInst"] = 0;
                Session["CatEditionInst"] = 0;
                Session["CatOldEditionInst"] = 0;
                Session["HProviderId"] = -1;
                Session["publisherId"] = -1;
                Session["curriculumname"] = 0;
                Session["pricecurrency"] = "";
                InitControls();
            }
            if (!IsPostBack)
            {
                // A query string of LoginMessage=1 shows the expired-subscription alert; any other
                // value or a missing key shows nothing.
                if (Request.QueryString["LoginMessage"] != null)
                {
                    string strLoginMessage = Request.QueryString["LoginMessage"].ToString();
                    if (strLoginMessage == "1")
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg", "<script language='javascript'>window.alert('Sorry, Your e-Reference Subscription Period Has Expired. Please Contact Library');</script>", false);
                    }
                }
            }
           
        }
    }

    /// <summary>
    /// Clears the search word and shows the filter rows for the new mode: U shows only the course
    /// row, D shows department and course, and every other mode hides both; the word and search
    /// rows are shown for all modes.
    /// </summary>
    protected void rblType_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtSearch.Text = "";
        switch (rblType.SelectedValue)
        {
            case "U":
                trDept.Style.Add("display", "none");
                trCourse.Style.Add("display", "");
                PopulateCourses();
                break;
            case "D":
                trDept.Style.Add("display", "");
                trCourse.Style.Add("display", "");
                // Departments must be bound before courses, because PopulateCourses reads
                // ddlDepartment.SelectedValue, which after binding is the first department.
                PopulateDepartment();
                PopulateCourses();

                break;
            default:
                trDept.Style.Add("display", "none");
                trCourse.Style.Add("display", "none");
                break;
        }
        trWord.Style.Add("display", "");
        trSearch.Style.Add("display", "");
    }
    /// <summary>
    /// Binds the department list by column position, with column 1 as the visible text and column 0
    /// as the value, so a change in the DAL's column order changes what is shown.
    /// </summary>
    private void PopulateDepartment()
    {
        ddlDepartment.Items.Clear();

        DataSet ds = new Department().GetDepartment();

        ddlDepartment.DataSource = ds.Tables[0];
        ddlDepartment.DataTextField = ds.Tables[0].Columns[1].ColumnName.ToString();
        ddlDepartment.DataValueField = ds.Tables[0].Columns[0].ColumnName.ToString();
        ddlDepartment.DataBind();

    }

    /// <summary>
    /// Fills the course list, filtered by the selected department in mode D and unfiltered
    /// otherwise; column 2 is the text and column 0 the value.
    /// </summary>
    private void PopulateCourses()
    {
        ddlCourse.Items.Clear();
        DataSet curDS = new DataSet();
        if (rblType.SelectedValue == "D")
        {
            // The department value is narrowed through Convert.ToInt16 before being passed on as
            // an int.
            int deptId = Convert.ToInt16(ddlDepartment.SelectedValue);

            curDS = new Curriculum().GetCurriculumByDeptId(deptId);
        }
        else
        {
            curDS = new Curriculum().GetCurriculum();
        }
        ddlCourse.DataSource = curDS.Tables[0];
        ddlCourse.DataTextField = curDS.Tables[0].Columns[2].ColumnName.ToString();
        ddlCourse.DataValueField = curDS.Tables[0].Columns[0].ColumnName.ToString();
        ddlCourse.DataBind();
        // Clears the search word again so that a stale term is not paired with the newly bound
        // list.
        txtSearch.Text = "";
    }
    /// <summary>
    /// Catalog result set shared between btnSearch_Click and its finally block; only the title,
    /// author and call-number branches assign it.
    /// </summary>
    DataSet catDS;
    /// <summary>
    /// Resets the page to its first-load state, with mode index 0 selected and the department,
    /// course, word and search rows hidden.
    /// </summary>
    private void InitControls()
    { 
        try
        {
            divAccNo.InnerHtml = "";
            divResults.Style.Value = "display:none;";
            lblMsg.Visible = false;
            ddlCourse.Items.Clear();
            ddlDepartment.Items.Clear();
            rblType.SelectedIndex = 0;
            trDept.Style.Add("display", "none");
            trCourse.Style.Add("display", "none");
            trWord.Style.Add("display", "none");
            trSearch.Style.Add("display", "none");
            ddlDepartment.Items.Clear();
            ddlCourse.Items.Clear();
            btnSearch.CssClass = "buttonStyle";
            trDept.Style.Add("display", "none");
            trCourse.Style.Add("display", "none");
            trSearch.Style.Add("display", "none");
            trWord.Style.Add("display", "none");
        }
        catch (Exception ex)
        {

        }
        finally
        {
            // The finally block runs even if a reset step throws into the empty catch, so the
            // results area stays hidden and the grid is bound to nothing.
            lblMsg.Visible = false;
            divResults.Style.Value = "display:none;";
            catDS = null;
            gvBooks.DataSource = null;
            gvBooks.DataBind();
        }

    }

    /// <summary>
    /// Validates the search word for the selected mode and then queries by mode; an unselected mode
    /// falls to default and asks the user to pick one.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        divAccNo.InnerHtml = "";
        divResults.Style.Value = "display:none;";
        string codition = "";
        string columns = "";
        try
        {

            lblMsg.Visible = false;
            switch (rblType.SelectedValue)
            {
                // For an accession number, blank input alerts and returns; non-numeric input
                // throws in Convert.ToInt32 and is reported by the outer catch's alert.
                case "N":
                    //N - Acc No
                    if (txtSearch.Text.ToString().Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(),
                            "ScriptMsg", "<script language='javascript'>window.alert('Please Enter Search Word');</script>", false);
                        return;
                    }
                    else if (Convert.ToInt32(txtSearch.Text.ToString().Trim()) <= 0)
                    {

                        ScriptManager.RegisterStartupScript(Page, GetType(),
                            "ScriptMsg", "<script language='javascript'>window.alert('Please Enter Vaild Accession Number');</script>", false);
                        return;
                    }
                    else
                    {
                        // Column 1 of the first matching row is stored as the title id and column
                        // 2 as the author id, for the detail page opened below.
                        DataSet catSet = new Catalog().GetCatagoryByAccnNo(Convert.ToInt32(txtSearch.Text.ToString().Trim()));

                        if (catSet.Tables[0].Rows.Count > 0)
                        {
                            Session["AccNo"] = txtSearch.Text.Trim();
                            Session["titleid"] = catSet.Tables[0].Rows[0][1].ToString();
                            Session["authorid"] = catSet.Tables[0].Rows[0][2].ToString();
                            Session["All"] = "Y";
                            Session["BookSearch"] = "BS";
                            ScriptManager.RegisterStartupScript(Page,
                                GetType(), "ScriptMsg", "<script language='javascript'>window.open('BookDetailsView.aspx');</script>", false);
                        }
                        else
                        {
                            lblMsg.Visible = true;
                            lblMsg.Text = "No Record(s) Found";

                        }
                    }
                    break;
                case "T":
                    //T - Title
                    if (txtSearch.Text.ToString().Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(),
                             "ScriptMsg", "<script language='javascript'>window.alert('Please Enter Search Word');</script>", false);
                        return;
                    }

                    // On a match, ShowCode is registered through ClientScript and the rendered
                    // table goes into divAccNo; the grid area stays hidden in these table-based
                    // modes.
                    catDS = new Catalog().SearchCatalogByTitle(txtSearch.Text.ToString().Trim());
                    if (catDS.Tables[0].Rows.Count > 0)
                    {
                        ClientScript.RegisterStartupScript(
                            GetType(), "SHOW CODE", "<script language=javascript>ShowCode();</script>", false);
                        divAccNo.InnerHtml = ShowDetails(catDS);
                        lblMsg.Visible = false;
                        divResults.Style.Value = "display:none;";
                        break;
                    }
                    else
                    {
                        lblMsg.Visible = true;
                        lblMsg.Text = "No Record(s) Found";
                        break;
                    }
                case "A":
                    //A - Author

                    if (txtSearch.Text.ToString().Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript
                            (Page, GetType(), "ScriptMsg", "<script language='javascript'>window.alert('Please Enter Search Word');</script>", false);
                        return;
                    }
                  catDS = new Catalog().SearchCatalogByAuthor(txtSearch.Text.ToString().Trim());
                    if (catDS.Tables[0].Rows.Count > 0)
                    {
                        ClientScript.RegisterStartupScript
                            (GetType(), "SHOW CODE", "<script language=javascript>ShowCode();</script>", false);
                        divAccNo.InnerHtml = ShowDetails(catDS);
                        lblMsg.Visible = false;
                        divResults.Style.Value = "display:none;";
                        break;
                    }
                    else
                    {
                        lblMsg.Visible = true;
                        lblMsg.Text = "No Record(s) Found";
                        break;
                    }
                case "C":
                    //C - Call Number
                    if (txtSearch.Text.ToString().Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg",
                        "<script language='javascript'>window.alert('Please Enter Search Word');</script>", false);
                        return;
                    }
                  catDS = new Catalog().SearchCatalogByCallNumber(txtSearch.Text.ToString().Trim());
                    if (catDS.Tables[0].Rows.Count > 0)
                    {
                        ClientScript.RegisterStartupScript(GetType(), "SHOW CODE",
                        "<script language=javascript>ShowCode();</script>", false);
                        divAccNo.InnerHtml = ShowDetails(catDS);
                        lblMsg.Visible = false;
                        divResults.Style.Value = "display:none;";
                        break;
                    }
                    else
                    {
                        lblMsg.Visible = true;
                        lblMsg.Text = "No Record(s) Found";
                        break;
                    }
                case "I":
                //I - ISBN Code 
                case "U":
                //U - Course

                case "D":
                //D - Department
                    Session["Department"] = null;
                    Session["Curriculum"] = null;
                    Session["Title"] = null;
                    Session["ISBN"] = null;
                    Session["Author"] = null;
                    Session["CallNumber"] = null;
                    if (rblType.SelectedValue == "U")
                    {
                        Session["Curriculum"] = txtSearch.Text.ToString().Trim();
                        codition = "Curriculum";
                        columns = "CourseName";
                    }
                    else if (rblType.SelectedValue == "D")
                    {
                        Session["Department"] = txtSearch.Text.ToString().Trim();
                        codition = "Department";
                        columns = "DepartmentName";
                    }
                    else if (rblType.SelectedValue == "I")
                    {
                        Session["ISBN"] = txtSearch.Text.ToString().Trim();
                        codition = "ISBN";
                        columns = "ISBN";
                    }
                    // codition names the filter and columns the display column; for mode I, for
                    // example, both are "ISBN".
                    DataSet ds = new Search().FindBookList(codition, columns);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // A non-empty result shows the grid and its container, while an empty one
                        // unbinds and hides the grid and shows the no-records label.
                        gvBooks.DataSource = ds;
                        gvBooks.DataBind();
                        gvBooks.Visible = true;
                        lblMsg.Visible = false;
                        divResults.Style.Value = "";
                    }
                    else
                    {
                        gvBooks.DataSource = null;
                        gvBooks.DataBind();
                        lblMsg.Text = "No Record(s) Found";
                        lblMsg.Visible = true;
                        gvBooks.Visible = false;
                        divResults.Style.Value = "display:none;";
                    }
                    break;
                default:
                    lblMsg.Text = "Select By A Button";
                    lblMsg.Visible = true;
                    Session.Remove("All");
                    ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg",
                    "<script language='javascript'>window.alert('Select By A Button');</script>", false);
                    break;
            }
        }
        catch (Exception ex)
        {
            // The message of the innermost-level exception, its inner exception if present, is
            // JavaScript-string-encoded before it is placed inside the alert literal.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg",
            "<script language='javascript'>window.alert('" + HttpUtility.JavaScriptStringEncode((ex.InnerException ?? ex).Message) + "');</script>", false);
        }
        finally
        {
            // Disposal is wrapped in its own try, and this inner catch registers an alert only
            // when the caught exception carries an inner exception.
            try
            {
                catDS.Dispose();
                GC.Collect();
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg",
                    "<script language='javascript'>window.alert('" + ex.InnerException.Message.ToString() + "');</script>", false);
                }

            }
        }
    }

    /// <summary>
    /// Select opens the detail window for the title id in CommandArgument and marks the view as
    /// "B", with availability "N".
    /// </summary>
    protected void gvBooks_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        bool blnFound;
        if (e.CommandName == "Select")
        {
            Session["titleid"] = e.CommandArgument.ToString().Trim();
            Session["All"] = "B";
            Session["BookSearch"] = "BS";
            Session["Availability"] = "N";
              ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg", "<script language='javascript'>window.open('BookDetailsView.aspx');</script>", false);
            btnSearch.Focus();
        }
        else if (e.CommandName == "GetCopy")
        {
            // GetCopy expects a comma list of accession number, title id, author id and accession
            // id; for example, "12,5,7,34" stores AccNo 12, titleid 5, authorid 7 and reserves
            // accId 34.
            string[] strarr = e.CommandArgument.ToString().Split(new char[] { ',' });
            Session["AccNo"] = strarr[0].ToString();
            Session["titleid"] = strarr[1].ToString();
            Session["authorid"] = strarr[2].ToString();
            int accId = Convert.ToInt32(strarr[3].ToString());
            blnFound = MakeReservation(accId);
            // The alert text depends only on MakeReservation's result and not on any stock check
            // made in this code.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg",
                                "<script language='javascript'>alert('" + (blnFound == true ? "Reservation Completed Successfully" : "Sorry, No Books Available!!") + "');</script>", false);
        }

    }
    /// <summary>
    /// Returns true only when InsertResevation completes without throwing, and false after alerting
    /// the exception message.
    /// </summary>
    private bool MakeReservation(int accId)
    {
        bool blnFound = false;
        try
        {
            string studId = Session["UserId"].ToString();
            DateTime dt = System.DateTime.Now;
            // The reservation uses the server's local time and the session user id as the student
            // id.
            new Reservation().InsertResevation(accId, dt, studId);
            blnFound = true;
        }
        catch (Exception ex)
        {

            // This alert uses the same type and key as the caller's result alert, and since the
            // page keeps only one script per type and key, the first one registered wins.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg",
                                    "<script language='javascript'>alert('" + ex.Message.ToString()+ "');</script>", false);
        }
        return blnFound;
    }
    /// <summary>
    /// Cell positions are fixed: cell 7 supplies the argument for the client-side OpenBookDetails
    /// call, and cell 8 controls whether the reserve link shows.
    /// </summary>
    protected void gvBooks_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
           
                LinkButton lnkSelect = (LinkButton)(e.Row.FindControl("lnkSelect"));
                // Setting href to void(0) keeps the link from posting back, so the onclick script
                // handles the selection instead.
                lnkSelect.Attributes["href"] = "javascript:void(0);";
                lnkSelect.Attributes.Add("onclick", "javascript:OpenBookDetails('" + e.Row.Cells[7].Text.ToString() + "');");
                // An empty bound cell renders as "&nbsp;", so both that and "0" hide the reserve
                // link.
                if (e.Row.Cells[8].Text.ToString() == "0" || e.Row.Cells[8].Text.ToString() == "&nbsp;")
                {
                    LinkButton lnReserve = (LinkButton)(e.Row.FindControl("lnReserve"));
                    lnReserve.Visible = false;
                }
          
        }
    }

    /// <summary>
    /// The new page index is set before rebinding so that the grid shows the requested page of the
    /// refreshed data.
    /// </summary>
    protected void gvBooks_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataSet ds;
        string codition = "";
        string searchText = txtSearch.Text.ToString().Trim();
        gvBooks.PageIndex = e.NewPageIndex;
        // Course, department, title and ISBN map to a filter name, while author and call number
        // leave it empty.
        switch (rblType.SelectedValue)
        {
            case "U":
                //U - Course
                codition = "Curriculum";

                break;
            case "D":
                //D - Department
                codition = "Department";

                break;
            case "T":
                //T - Title
                codition = "Title";

                break;
            case "I":
                //I - ISBN Code 
                codition = "ISBN";

                break;
            case "A":
                //A - Author
                codition = "";

                break;
            case "C":
                //C - Call Number
                codition = "";
                break;
        }

        // When the filter name is empty, the grid is not rebound at all during this paging event.
        if (codition != "")
        {
            ds = new Catalog().GetCatalogSearchResult(codition, searchText.ToString().Trim());
            gvBooks.DataSource = ds;
            gvBooks.DataBind();
        }
    }
    /// <summary>
    /// Builds a table with Code, Title, ISBN and Author columns from the catalog rows, making one
    /// title lookup per row by TitleID; for example, two rows give a header plus two data rows.
    /// </summary>
    private string ShowDetails(DataSet catSet)
    {
        string html = "<table id=\"CodeTable\" class=\"popupTable\" " +
                        "width=\"100%\"><tr><th align=\"center\">Code</th>" +
                        "<th align=\"center\">Title</th>" +
                        "<th align=\"center\">ISBN</th>" +
                        "<th align=\"center\">Author</th>" +
                        "</tr>";
        if (catSet.Tables[0].Rows.Count > 0)
        {
            for (int i = 0; i < catSet.Tables[0].Rows.Count; i++)
            {
                DataSet ds = new Title().GetTitleDetailsByTitleId(convertor.ToInt(catSet.Tables[0].Rows[i]["TitleID"]));
                // Only the first row of each title lookup is used, and every cell value is
                // HTML-encoded before being appended.
                string title = ds.Tables[0].Rows[0]["Title"].ToString();
                html += "<tr><td>" + HttpUtility.HtmlEncode(catSet.Tables[0].Rows[i]["Code"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(title) + "</td>";
                html += "<td>" + HttpUtility.HtmlEncode(catSet.Tables[0].Rows[i]["ISBN"].ToString()) + "</td>";
                html += "<td>" + HttpUtility.HtmlEncode(catSet.Tables[0].Rows[i]["Author"].ToString()) + "</td></tr>";
                // The ViewResult call is registered once per row under the same key, so it runs
                // only once on the client.
                ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptMsg", "<script language='javascript'>ViewResult();</script>", false);

            }


        }
        return html;
    }

}
