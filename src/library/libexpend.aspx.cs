/*
 * Records, edits, deletes and lists library expense entries by date range. The first load fills
 * default dates and binds the area dropdown. New sets _serialNo to 0, a grid Edit command loads a
 * row's values and key into _serialNo, and Save passes _serialNo to SaveLibraryExpense. Save and
 * Delete treat an empty result string as success and show any other text in an alert. The area id
 * decides which radio row (department type or coverage) is shown and which type flags are saved.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;

public partial class Library_libexpend : System.Web.UI.Page
{
    CAPEmpDAL objEmp;
    // the entry being edited (0 for a new one), kept with the user's own page
    int _serialNo
    {
        // A missing ViewState entry reads as 0. The setter stores a boxed int, so the cast in the
        // getter matches.
        get { return ViewState["SerialNo"] == null ? 0 : (int)ViewState["SerialNo"]; }
        set { ViewState["SerialNo"] = value; }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            DateTime dt = General.ConvertUTCTimeToIndianTime();
            // "01" is literal text, so From always starts on the first of the month. On the 15th
            // of March, From gets 01/03 of that year and To gets 15/03.
            txtFrom.Value = dt.ToString("01/MM/yyyy");
            txtTo.Value = dt.ToString("dd/MM/yyyy");
            txtDate.Value = dt.ToString("dd/MM/yyyy");

            General objGen = new General();
            ddlArea.DataTextField = "DepartmentName";
            ddlArea.DataValueField = "DepartmentId";
            // DepartmentName is shown and DepartmentId is used as the value, which later code
            // reads as the area id.
            ddlArea.DataSource = objGen.GetLibBudgetArea();
            ddlArea.DataBind();
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindData();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        objEmp = new CAPEmpDAL();

        string recDate = General.DateConversion(txtDate.Value);
        // The id decides the type flags below. The selected value must parse as a 16-bit integer,
        // or the conversion throws.
        int deptId = Convert.ToInt16(ddlArea.SelectedValue);

        // Both flags default to a space, which is what gets saved for ids that fall in neither
        // range.
        char deptType = ' ';
        char coverageType = ' ';

        // Ids below 200 get deptType 'D', or 'M' when radMain is checked. Ids 202 and 203 get
        // coverageType 'I', or 'F' when radFor is checked. For example, id 202 with radFor checked
        // sends deptType ' ' and coverageType 'F'.
        if (deptId < 200)
        {
            deptType = 'D';

            if (radMain.Checked)
                deptType = 'M';
        }
        else if (deptId == 202 || deptId == 203)
        {
            coverageType = 'I';
            if (radFor.Checked)
                coverageType = 'F';
        }
        // The amount must parse as a float in the server's culture, or Convert.ToSingle throws
        // before anything is saved.
        string res = objEmp.SaveLibraryExpense(_serialNo, Convert.ToSingle(txtAmount.Text), recDate,
                                     txtRemarks.Text, deptId, deptType, coverageType);
        // An empty string from SaveLibraryExpense means success. Any other text is shown to the
        // user as is.
        if (res == "")
        {
            txtDate.Value = "";
            txtAmount.Text = "";
            txtRemarks.Text = "";
            divNew.Style.Add("display", "none");
            trArea.Style.Add("display", "none");
            trCoverage.Style.Add("display", "none");
            btnNew.Enabled = true;
            // The grid lives in the updSearch panel, so after rebinding it must be refreshed
            // explicitly for the partial postback to show the change.
            BindData();
            updSearch.Update();
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Success", "alert('Transaction completed successfully !')", true);
        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, updNew.GetType(), "Error", "alert('" + res + "')", true);
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        divNew.Style.Add("display", "none");
        trArea.Style.Add("display", "none");
        trCoverage.Style.Add("display", "none");
        btnNew.Text = "New";
        btnNew.Enabled = true;
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Resize",
                                                              "ResizeIFrame();", true);
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        divNew.Style.Add("display", "block");
        btnNew.Enabled = false;
        _serialNo = 0;
        btnSave.Text = "Save";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Resize",
                                                              "ResizeIFrame();", true);
    }
    protected void gvResult_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument is the row index. It selects both the grid row and its data key, and
        // _serialNo is set for Edit and Delete alike.
        int rowId = Convert.ToInt32(e.CommandArgument);
        GridViewRow gvRow = gvResult.Rows[rowId];
        _serialNo = Convert.ToInt32(gvResult.DataKeys[rowId].Value);
        trArea.Style.Add("display", "none");
        trCoverage.Style.Add("display", "none");
        if (e.CommandName == "E")
        {
            
            // Cell order is 1 date, 2 amount, 3 the label cell, 4 remarks. Cell text is
            // HTML-encoded, so it is decoded before it goes back into the inputs.
            txtDate.Value = Server.HtmlDecode(gvRow.Cells[1].Text);
            txtAmount.Text = Server.HtmlDecode(gvRow.Cells[2].Text);
            Label lblDept = (Label)gvRow.Cells[3].FindControl("lblDept");
            Label lblDeptType = (Label)gvRow.Cells[3].FindControl("lblDeptType");
            Label lblCoverage = (Label)gvRow.Cells[3].FindControl("lblCoverage");
            txtRemarks.Text = Server.HtmlDecode(gvRow.Cells[4].Text);

            ddlArea.SelectedIndex = ddlArea.Items.IndexOf(ddlArea.Items.FindByValue(lblDept.Text));
            // "-" marks an absent value. The department type is checked before coverage, and only
            // the matching radio row is shown.
            if (lblDeptType.Text != "-")
            {
                trArea.Style.Add("display", "block");
                if (lblDeptType.Text == "D")
                {
                    radDept.Checked = true;
                    radMain.Checked = false;
                }
                else
                {
                    radMain.Checked = true;
                    radDept.Checked = false;
                }
            }
            else if (lblCoverage.Text != "-")
            {
                trCoverage.Style.Add("display", "block");
                if (lblCoverage.Text == "I")
                {
                    radInd.Checked = true;
                    radFor.Checked = false;
                }
                else
                {
                    radFor.Checked = true;
                    radInd.Checked = false;
                }
            }
            btnSave.Text = "Update";
            divNew.Style.Add("display", "block");
            
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Resize",
                                                              "ResizeIFrame();", true);
        }
        else if (e.CommandName == "D")
        {
            objEmp = new CAPEmpDAL();
            // Uses the key just stored in _serialNo from this row's DataKeys.
            string res = objEmp.DeleteLibraryExpense(_serialNo);
            if (res == "")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Success", "alert('Expense entry deleted successfully !')", true);
                BindData();
                updSearch.Update();
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, updNew.GetType(), "Error", "alert('" + res + "')", true);
            }
        }
    }
    /// <summary>
    /// Reads the From/To boxes each time it is called, so Search, Save and Delete all list the
    /// range currently entered.
    /// </summary>
    private void BindData()
    {
        objEmp = new CAPEmpDAL();
        string fromDate = General.DateConversion(txtFrom.Value);
        string toDate = General.DateConversion(txtTo.Value);
        gvResult.DataSource = objEmp.GetLibraryExpenses(fromDate, toDate);
        gvResult.DataBind();
    }
    protected void ddlArea_SelectedIndexChanged(object sender, EventArgs e)
    {
        trArea.Style.Add("display", "none");
        trCoverage.Style.Add("display", "none");
        // Index 0 is treated as no selection, so both radio rows stay hidden for it.
        if (ddlArea.SelectedIndex > 0)
        {

            int value = Convert.ToInt16(ddlArea.SelectedValue);
            if (value < 200)
            {
                trArea.Style.Add("display", "block");
            }
            else if (value == 202 || value == 203)
            {
                trCoverage.Style.Add("display", "block");
            }
        }
        
    }
}
