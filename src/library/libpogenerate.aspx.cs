/*
 * Drives purchase-order generation from library requisitions through Ajax calls. On first load,
 * Page_Load fills the supplier dropdown and sets the body onload script. ShowRequisitions lists
 * the requisitions whose GeneratePO flag is false, and each row's details icon passes its SerialNo
 * to client script. ShowRequisitionDetails renders an editable quantity table for one requisition.
 * GeneratePO takes parallel arrays of line data, saves the order through the data layer and
 * returns either a printable order letter or the data layer's error text.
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

public partial class Library_libpogenerate : System.Web.UI.Page
{
    /// <summary>
    /// Each method that uses this field assigns a new instance first, so no data-layer state
    /// carries over between calls.
    /// </summary>
    private CAPEmpDAL objEmp;
	protected void Page_Load(object sender, EventArgs e)
	{
		Ajax.Utility.RegisterTypeForAjax(typeof(Library_libpogenerate));
        // AjaxGeneral is registered as well, so the page's client script can call its methods too.
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!Page.IsPostBack)
        {
            HtmlGenericControl MasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
            objEmp = new CAPEmpDAL();
            this.ddlSupplier.DataTextField = "SupplierName";
            this.ddlSupplier.DataValueField = "SupplierId";
            DataTable dt = objEmp.GetBooksSuppliersList();
            // A placeholder row with SupplierId 0 is inserted at index 0, so the dropdown opens on
            // '-Select-' ahead of the real suppliers.
            DataRow row = dt.NewRow();
            row["SupplierId"] = 0;
            row["SupplierName"] = "-Select-";
            dt.Rows.InsertAt(row, 0);
            this.ddlSupplier.DataSource = dt;
            this.ddlSupplier.DataBind();
        }
    }

    [AjaxMethod()]
    public string ShowRequisitions()
    {
        objEmp = new CAPEmpDAL();
        StringBuilder strHtml = new StringBuilder();
        DataTable dt = objEmp.ShowLibraryRequisitions();
        if (dt != null)
        {
            // This filter decides between a table and the 'No requisitions' message. A table whose
            // rows have all been turned into orders still gives that message. A null table gives
            // the error message instead.
            if (dt.Select("GeneratePO = false").Length > 0)
            {
                strHtml.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2' id='tblrequisitions'>");
                strHtml.Append("<tr class='gvHeaderStyle'><td colspan='5'>REQUISITIONS</td></tr>");
                strHtml.Append("<tr align='left' class='gvHeaderStyle'><td style='width:5%'>Sl.No</td><td style='width:20%'>Date</td>");
                strHtml.Append("<td style='width:30%'>Department</td>");
                strHtml.Append("<td style='width:30%'>Posted.By</td><td style='width:15%'>Details</td></tr>");
                // cnt numbers only the rows that are shown, so serial numbers stay consecutive
                // when rows with GeneratePO true are skipped.
                int cnt = 1;
                bool generatePO;
                foreach (DataRow dr in dt.Rows)
                {
                    generatePO = System.Convert.ToBoolean(dr["GeneratePO"]);
                    if (!generatePO)
                    {
                        strHtml.Append("<tr align='left'>");
                        strHtml.Append("<td>" + cnt + "</td>");
                        strHtml.Append("<td>" + dr["ReqDate"].ToString() + "</td>");
                        strHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["DepartmentName"].ToString()) + "</td>");
                        strHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                        // SerialNo is written unquoted into the onclick call, so it reaches the
                        // client function as a numeric argument.
                        strHtml.Append("<td><div class='viewimage' onclick='_viewDetails(" + dr["SerialNo"].ToString() + ")'></div></td>");
                        strHtml.Append("</tr>");
                        cnt++;
                    }
                }
                strHtml.Append("</table>");
            }
            else
            {
                strHtml.Append("<span class='style24'>No requisitions !</span>");
            }
        }
        else
        {
            strHtml.Append("<span class='style24'>Error while getting requisitions !</span>");
        }
        return strHtml.ToString();
    }

    [AjaxMethod()]
    public string ShowRequisitionDetails(int serialNo)
    {
        StringBuilder strHtml = new StringBuilder();
        objEmp = new CAPEmpDAL();
        // Tables[0] holds the title lines and Tables[1] the author rows, which are linked to their
        // line by TitleId and SequenceNo.
        DataSet ds = objEmp.ShowLibraryRequisitionDetails(serialNo,true);
        if (ds != null)
        {
            DataTable dt = ds.Tables[0];
            DataTable dtAuthors = ds.Tables[1];
            // The requisition serial number is kept in the table's title attribute. Each row's
            // title carries its SequenceNo, and the cell titles hold TitleId, the author ids and
            // PublisherId, so the ids travel with the rendered table.
            strHtml.Append("<table id='tblDetails' cellspacing='0' class='popupTable' width='100%' title='" + serialNo + "'>");
            strHtml.Append("<tr class='gvHeaderStyle' align='left'>");
            strHtml.Append("<td style='width: 5%'>Sl.No</td>");
            strHtml.Append("<td style='width: 25%'>Title</td>");
            strHtml.Append("<td style='width: 20%'>Author</td>");
            strHtml.Append("<td style='width: 20%'>Publisher</td>");
            strHtml.Append("<td style='width:10%' align='right'>Reqd.Qty</td><td style='width:10%' align='right'>Avail.Qty</td><td align='right'>Balance</td></tr>");
            int cnt = 1;
            int reqQty, availableQty;
            foreach (DataRow dr in dt.Rows)
            {
                strHtml.Append("<tr align='left' title='"+ dr["SequenceNo"].ToString() +"'>");
                strHtml.Append("<td>" + cnt + "</td>");
                strHtml.Append("<td title='" + dr["TitleId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["Title"].ToString().Replace("'", "")) + "</td>");
                // Authors are matched per title and sequence number, and both ids and names are
                // joined into comma lists with a trailing comma. For example, ids 4 and 9 give
                // '4,9,', the format GeneratePO splits.
                DataRow[] drAuthors = dtAuthors.Select("TitleId=" + dr["TitleId"].ToString() + " And SequenceNo=" + dr["SequenceNo"].ToString());
                string authorNames = "";
                string authorIds = "";
                foreach (DataRow drr in drAuthors)
                {
                    authorIds += drr["AuthorId"].ToString() + ",";
                    authorNames += drr["AuthorName"].ToString() + ",";
                }
                strHtml.Append("<td title='" + authorIds + "'>" + HttpUtility.HtmlEncode(authorNames) + "</td>");
                strHtml.Append("<td title='" + dr["PublisherId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["PublisherName"].ToString()) + "</td>");
                // Convert.ToInt16 limits both quantities to the Int16 range; a larger value throws
                // OverflowException.
                reqQty = System.Convert.ToInt16(dr["ReqQty"]);
                availableQty = System.Convert.ToInt16(dr["AvailQty"]);
                strHtml.Append("<td align='right'>" + reqQty + "</td>");
                strHtml.Append("<td align='right'>" + availableQty + "</td>");
                // The balance box is prefilled only when stock is short. Required 10 with
                // available 4 prefills 6, while available 10 or more leaves the box empty.
                if (availableQty < reqQty)
                {
                    strHtml.Append("<td align='right'><input type='text' value='" + (reqQty-availableQty) + "' style='width:90%;text-align:right'/></td>");
                }
                else
                {
                    strHtml.Append("<td align='right'><input type='text' style='width:90%;text-align:right'/></td>");
                }
                strHtml.Append("</tr>");
                cnt++;
            }
            strHtml.Append("</table>");
        }
        else
        {
            strHtml.Append("Sorry, database error !");
        }
        return strHtml.ToString();
    }

    /// <summary>
    /// Lines are matched by index. arrPub, arrAuthors and arrQty need at least as many entries as
    /// arrTitle. The report loop also reads arrAuthorNames, arrPublisherNames and arrQty at each
    /// index of arrTitleNames.
    /// </summary>
    [AjaxMethod()]
    public string GeneratePO(string poNumber, string poDate, string remarks, int suppId, int[] arrTitle, int[] arrPub, string[] arrAuthors, int[] arrQty, string[] arrTitleNames, string[] arrAuthorNames, string[] arrPublisherNames, int requisitionId)
    {
        // These columns give the shape of the order lines passed to InsertLibraryPurchaseOrder.
        // Text columns get '-', only the ids, quantity and sequence carry data, and UnitRate stays
        // null.
        DataTable dt = new DataTable();
        dt.Columns.Add("CallNo", typeof(string));
        dt.Columns.Add("Title", typeof(string));
        dt.Columns.Add("TitleId", typeof(long));
        dt.Columns.Add("Author", typeof(string));
        dt.Columns.Add("AuthorId", typeof(long));
        dt.Columns.Add("Publisher", typeof(string));
        dt.Columns.Add("PublisherId", typeof(long));
        dt.Columns.Add("Volume", typeof(string));
        dt.Columns.Add("ReqQty", typeof(long));
        dt.Columns.Add("UnitRate", typeof(long));
        dt.Columns.Add("SequenceNo", typeof(byte));
        StringBuilder strHtml = new StringBuilder();
        for (int i = 0; i < arrTitle.Length; i++)
        {
            string[] authors = arrAuthors[i].Split(',');
            // The loop stops one short of the split length because the author list ends with a
            // comma. '4,9,' splits into '4', '9' and '', giving two rows, each repeating the
            // title, publisher and quantity. An empty list gives no rows for that line.
            for (int a = 0; a < authors.Length - 1; a++)
            {
                DataRow dr = dt.NewRow();
                dr["CallNo"] = "-";
                dr["Title"] = "-";
                dr["TitleId"] = arrTitle[i];
                dr["Author"] = "-";
                dr["AuthorId"] = int.Parse(authors[a]);
                dr["Publisher"] = "-";
                dr["PublisherId"] = arrPub[i];
                dr["Volume"] = "-";
                dr["ReqQty"] = arrQty[i];
                // SequenceNo is the 1-based line position, stored in a byte column; it ties the
                // author rows of one line together.
                dr["SequenceNo"] = i + 1;
                dt.Rows.Add(dr);
            }
        }
        // The converted date is both saved and printed in the letter.
        poDate = General.DateConversion(poDate);
        objEmp = new CAPEmpDAL();
        string strResult = objEmp.InsertLibraryPurchaseOrder(poNumber, poDate, remarks, dt, suppId, 0, requisitionId);
        // An empty result from the data layer means success; any other string is returned
        // unchanged in place of the report.
        if (strResult == "")
        {
            strHtml.Append("<div id='tblReport' style='background-color:White'>");
            strHtml.Append(General.ReportHead(""));
            strHtml.Append("<table width='95%' cellspacing='0' cellpadding='2'>");
            strHtml.Append("<tr><td style='width:15%' align='right' class='reportHeading1'>S.No</td><td style='width:1%'>:</td><td style='width:34%' align='left'>" + poNumber + "</td>");
            strHtml.Append("<td style='width:15%' align='right'>Date</td><td style='width:1%'>:</td><td align='left'>" + poDate + "</td></tr>");
            strHtml.Append("<tr class='reportData1'><td>Sir,</td><td><td colspan='5'>&nbsp;</td></tr>");
            strHtml.Append("<tr class='reportData1'><td></td><td colspan='6'>Please supply/arrange to procure the following books for the department of Library as per the details given below  </td></tr>");
            strHtml.Append("<tr class='reportData1'><td></td><td colspan='6'>The indent is placed after oral & written negotiations with you and this must be scrupulously adhered to.</td></tr>");
            strHtml.Append("</table><br/>");
            strHtml.Append("<table class='reportTable' border='1' cellspacing='0' width='95%'>");
            strHtml.Append("<tr class='reportHeading1' align='left'><td style='width:5%'>Sl.No</td><td style='width:50%'>Description of the book in detail</td><td style='width:10%'>Req.Qty</td><td>Remarks</td></tr>");
            // Report rows follow the name arrays, one per line, not the per-author rows built
            // above.
            for (int k = 0; k < arrTitleNames.Length; k++)
            {
                strHtml.Append("<tr class='reportData1'><td>" + (k + 1) + "</td>");
                strHtml.Append("<td align='left'>" + HttpUtility.HtmlEncode(arrTitleNames[k] + " ( " + arrAuthorNames[k] + " ; " + arrPublisherNames[k] + " )") + "</td>");
                strHtml.Append("<td>" + arrQty[k] + "</td>");
                strHtml.Append("<td align='left'></td></tr>");
            }
            strHtml.Append("</table>");
            strHtml.Append("</div>");
            return strHtml.ToString();
        }
        else
        {
            return strResult;
        }
    }
}
