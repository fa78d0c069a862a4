/*
 * Serves a book-details popup. On first load the page sets the master page body's onload to a
 * client script. The Ajax-registered ShowBookDetails method then returns an HTML table of the
 * book's details for that script to display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.Text;

public partial class Library_bokkdetails : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_bokkdetails));
        if (!Page.IsPostBack)
        {
            HtmlGenericControl MasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_showBookDetails()");
            }
        }
    }
    [AjaxMethod()]
    public string ShowBookDetails(string AccNo)
    {
        StringBuilder strHtml = new StringBuilder();
        CAPEmpDAL objBook = new CAPEmpDAL();
        // BookSearchNew is called with 'N' and the accession number, and only the first returned
        // row is rendered. When nothing matches, an empty string is returned.
        DataTable dt = objBook.BookSearchNew('N', AccNo);
        if (dt.Rows.Count > 0)
        {
            DataRow dr = dt.Rows[0];
            strHtml.Append("<table width='100%' cellspacing='0' cellpadding='2' class='popupTable'>");
            strHtml.Append("<tr><td style='width:15%' align='right'>Title</td><td style='width:1%'>:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td></tr>");
            strHtml.Append("<tr><td align='right'>Author</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["Author"].ToString()) + "</td></tr>");
            strHtml.Append("<tr><td align='right'>Publisher</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["PublisherName"].ToString()) + "</td></tr>"); 
            // Type code 'I' shows as Issue; any other value, including an empty one, shows as
            // Reference.
            strHtml.Append("<tr><td align='right'>Type</td><td>:</td><td align='left'>"+ (dr["Type"].ToString()=="I"?"Issue":"Reference") +"</td></tr>");
            strHtml.Append("</table>");
        }
        return strHtml.ToString();
    }
}
