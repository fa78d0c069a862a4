/*
 * Lists the library books issued to the staff member whose EmpCode is in session, binding the
 * second table from GetStaffBookIssues on first load only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;

public partial class Library_staffissuebooks : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {


        if (!IsPostBack && Session["EmpCode"]!=null)
        {
            CAPEmpDAL objEmp = new CAPEmpDAL();
            DataTable dt=objEmp.GetStaffBookIssues(Session["EmpCode"].ToString()).Tables[1];
            gvBooks.DataSource = dt.DefaultView;
            gvBooks.DataBind();
        }
    }
}
