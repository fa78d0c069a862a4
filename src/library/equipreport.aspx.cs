/*
 * Builds an HTML list of library equipment and returns it as a string through an Ajax call.
 * Page_Load registers the page class for Ajax and, on first load only, sets the master page body's
 * onload to call a client function named _showReport. ShowReport reads the equipment rows from the
 * data layer and turns each into a table row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;


public class Library_equipreport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, including postbacks, so the Ajax method stays
        // callable after any postback.
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_equipreport));
        if (!IsPostBack)
        {
            HtmlGenericControl masterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            // If the master page has no control named MasterBody, no onload handler is added.
            if (masterBody != null)
            {
                masterBody.Attributes.Add("onload", "_showReport()");
            }
        }
    }

    /// <summary>
    /// Exposed through the Ajax attribute; it returns markup, not data, and keeps no state between
    /// calls.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowReport()
    {
        StringBuilder sb = new StringBuilder();
        NsCAPDAL.CAPEmpDAL objDAL = new NsCAPDAL.CAPEmpDAL();
        DataTable dtEquipments = objDAL.GetLibraryEquipments();

        if (dtEquipments != null)
        {
            sb.Append("<center><div id='tblReport' style='background-color:White'>");

            sb.Append("<table width='95%' cellspacing='0' cellpadding='2' class='reportTable'>");
            sb.Append("<tr><td colspan='6'>" + General.ReportHead("LIST OF EQUIPMENTS") + "</td></tr>");
            sb.Append("<tr align='left' class='reportHeading2WithBackground'>");
            sb.Append("<td class='headcellBorder'>Sl.No</td>");
            sb.Append("<td class='headcellBorder'>Description of Equipment</td>");
            sb.Append("<td class='headcellBorder'>Specification</td>");
            sb.Append("<td class='headcellBorder'>Supplier</td>");
            sb.Append("<td class='headcellBorder'>Supplier Sl.No</td>");
            sb.Append("<td class='headcellBorder'>Dept .Inventory No.</td>");
            sb.Append("</tr>");
            // Serves as the serial number and ends one past the row count, so three rows leave i
            // at 4.
            int i = 1;
            foreach (DataRow dr in dtEquipments.Rows)
            {
                sb.Append("<tr align='left'>");
                sb.Append("<td class='cellBorder'>" + i + "</td>");
                // Cell values are HTML-encoded, and a DBNull value converts to an empty string.
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EquipDescription"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Specification"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Supplier"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["SupplierNo"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["DeptInventryNo"].ToString()) + "</td>");
                sb.Append("</tr>");
                i++;
            }
            // The spacer row and the signature lines are added only when at least one equipment
            // row was written.
            if (i > 1)
            {
                sb.Append("<tr><td colspan='6' style='height:100px'>&nbsp;</td></tr>");
                sb.Append("<tr class='reportHeading2'>");
                sb.Append("<td align='left' colspan='3'>PREPARED BY</td>");
                sb.Append("<td align='right' colspan='3'>APPROVED BY </td></tr>");
            }
            sb.Append("</table>");

            sb.Append("</div>");
            if (i > 1)
            {
                sb.Append(General.AppendUtilityButtons(true, ""));
            }
            sb.Append("</center>");
        }
        // When the data layer returns null, the result is an empty string.
        return sb.ToString();
    }

}
