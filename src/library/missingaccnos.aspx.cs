/*
 * On first load only, binds the list from ShowMissingAccessions to the rptNos repeater and shows
 * the print section when at least one item was bound.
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

public partial class Library_missingaccnos : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            CAPEmpDAL objEmp = new CAPEmpDAL();
            DataTable dtResult = objEmp.ShowMissingAccessions();
            // A null table leaves the repeater unbound and the print section hidden. An empty
            // table binds no items, so the section also stays hidden.
            if (dtResult != null)
            {
                rptNos.DataSource = dtResult;
                rptNos.DataBind();
                if (rptNos.Items.Count > 0)
                {
                    divPrint.Style.Add("display", "block");
                }
                
            }
        }
    }
}
