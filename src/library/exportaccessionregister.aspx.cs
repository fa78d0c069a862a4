using System;
using System.IO;
using System.Web.UI;
using NsCAPDAL;

public partial class Library_exportaccessionregister : System.Web.UI.Page
{
    //sends the accession register of the category in the query string as an Excel download
    protected void Page_Load(object sender, EventArgs e)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        gvAccRegister.AutoGenerateColumns = false;
        gvAccRegister.DataSource = objEmp.ShowAccessionRegister(Request.QueryString["category"] ?? "");
        gvAccRegister.DataBind();
        StringWriter sw = new StringWriter();
        gvAccRegister.RenderControl(new HtmlTextWriter(sw));
        Response.Clear();
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment;filename=AccessionRegister.xls");
        Response.Write(sw.ToString());
        Response.End();
    }

    //the grid is rendered outside the form
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
}
