using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Library_deptissuesreport : System.Web.UI.Page
{
    /// <summary>The report type from the query string (type): ALL, ALL_DEPTROADNESS, ALL_CATEGORY, else department-wise;
    /// the page's script reads it from hdnType and fetches the report from WebService.asmx.</summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hdnType.Value = Request.QueryString["type"] ?? "";
            // only the department-wise report asks for a department
            ddlDept.Visible = false;
            switch (hdnType.Value)
            {
                case "ALL": spnHead.InnerText = "Books issued to all departments"; break;
                case "ALL_DEPTROADNESS": spnHead.InnerText = "Books issued to all departments between the dates"; break;
                case "ALL_CATEGORY": spnHead.InnerText = "Books issued to departments by category"; break;
                default: spnHead.InnerText = "Books issued to a department between the dates"; ddlDept.Visible = true; break;
            }
            spnHead.Attributes["class"] = "MainHead";
            new CAPAdminDAL().FillDepartments(ddlDept);
            ddlDept.Items.Insert(0, new ListItem("-Select Department-", "0"));
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
                body.Attributes.Add("onload", "_onBodyLoad()");
        }
    }
}
