/*
 * Serves the library accession register to client script through Ajax methods. Each method queries
 * CAPEmpDAL.ShowAccessionRegister and renders the rows in one of four forms: a paged HTML grid, a
 * hidden printable HTML table, a PDF written under the TempPhotos folder, or a JSON string. The
 * client drives the paged grid: the first call passes page 0 so the total row count and page count
 * are fetched. Later calls pass the chosen page number back together with the page count from that
 * first reply. All outputs use the same thirteen columns in the same order, and the only state
 * shared between calls is the constant page size.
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
using NsCAPDAL;
using System.IO;
using Ajax;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;


public partial class Library_accessionregister : System.Web.UI.Page
{
    /// <summary>
    /// Page size shared by the first-page query, the start and end index calculation and the serial
    /// numbers, so changing it moves every page boundary.
    /// </summary>
    private int _rowsPerPage = 15;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the Ajax methods below are registered for
        // the page's script each time.
        Utility.RegisterTypeForAjax(typeof(Library_accessionregister));
        if (!IsPostBack)
        {
            //set on batch onload event
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            // The onload hook is set only on the first load and only when the master page exposes
            // MasterBody, so a missing control does not throw here.
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    //method to show the accession register page by page
    [AjaxMethod]
    public string ShowAccessionRegister(int pageNo,int noOfPages,string category)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();
        double pageCount = 0;
        DataTable dtADetails = new DataTable();
        double rowCount;

        // Page 0 marks the first request: the overload taking the page size returns the first page
        // and fills rowCount with the total, e.g. 31 rows / 15 = 2.07, rounded up to 3 pages.
        // rowCount is a double so the division is not truncated, and pageNo becomes 1 so the
        // numbering and the selected option match the first page.
        if (pageNo == 0)
        {
            rowCount = 0;
            dtADetails = objEmp.ShowAccessionRegister(_rowsPerPage, ref rowCount, category);
            pageCount = Math.Ceiling(rowCount / _rowsPerPage);
            pageNo = 1;
        }
        else
        {
            // Later pages turn the page number into a row range with GetStartAndEndNo_Grid and
            // fetch only that range; the page count is not recomputed and stays whatever the
            // client sent back.
            int startindex = 1;
            int endindex = 0;
            General.GetStartAndEndNo_Grid(pageNo, _rowsPerPage, ref startindex, ref endindex);
            dtADetails = objEmp.ShowAccessionRegister(startindex, endindex, category);
            pageCount = noOfPages;
        }
        // Starts false, so the first row gets no class and every second row gets evenRow.
        bool isAlternate = false;
        sb.Append("<div style='width:1000px;overflow-x:scroll'>");
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2' class='gvStyle'>");
        sb.Append("<tr class='gvHeaderStyle' align='left'><td>Sl.No</td><td>Acc.No</td><td>Title</td><td>Author</td><td>Publisher</td><td>Edition</td><td>Volume</td>");
        sb.Append("<td>Year</td><td align='right'>Cost</td><td>No.Of</br>Pages</td><td>Call.No</td><td>Invoice.No</td><td>Supplier</td></tr>");
        // Serial numbers continue across pages: page 3 starts at (3 - 1) * 15 + 1 = 31.
        int count = (pageNo - 1) * _rowsPerPage + 1;
        foreach (DataRow dr in dtADetails.Rows)
        {
            string trColor = string.Empty;
            if (isAlternate)
            {
                trColor = "class='evenRow'";
                isAlternate = false;
            }
            else
            {
                isAlternate = true;
            }
            sb.Append("<tr " + trColor + " align='left'>");
            sb.Append("<td>" + count + "</td>");
            // Every database value is HTML-encoded before it goes into a cell; the column names
            // must match those the DAL query returns.
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["AuthorName"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["PublisherName"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Edition"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Volume"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Year"].ToString()) + "</td>");
            sb.Append("<td align='right'>" + HttpUtility.HtmlEncode(dr["Cost"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["NoOfPages"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["CallNo"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["InvoiceNo"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["SupplierName"].ToString()) + "</td>");
            sb.Append("</tr>");
            count++;
        }
        //add page
        sb.Append("<tr class='gvHeaderStyle'><td align='right' colspan='13'>Page.No:&nbsp;");
        // The footer spans all thirteen columns, and its dropdown lists pages 1 to pageCount and
        // calls _showAccessionRegister on change; with zero rows pageCount is 0 and the list is
        // empty.
        sb.Append("<select id='ddlPages' onchange='_showAccessionRegister(this)'>");
        for (int i = 1; i <= pageCount; i++)
        {
            sb.Append("<option value='" + i + "' " + (pageNo == i ? "selected='selected'" : "") + ">" + i + "</option>");
        }
        sb.Append("</select>");
        sb.Append("</td></tr>");
        sb.Append("</table>");
        sb.Append("</div>");
        sb.Append("</br>");
        // The Export button and the empty spndownload span are rendered with every page.
        sb.Append("<input type='button' class='buttonStyle' value='Export' onclick='onExportClick()'><span id='spndownload'></span>");
        return sb.ToString();
    }
    //method to print accession register
    [AjaxMethod]
    public string PrintAccessionRegister(string category)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();
        // Fetches the whole register for the category unpaged, so serial numbers run from 1 over
        // all rows.
        DataTable dtADetails = objEmp.ShowAccessionRegister(category);
        // A null or empty table yields an empty string, so the caller receives no report markup.
        if (dtADetails != null && dtADetails.Rows.Count > 0)
        {
            //create report table
            sb.Append("<div id='tblReport' style='background-color:White;display:none'>");
            // The outer div is hidden with display:none and has the id tblReport; the first row
            // holds the General.ReportHead heading and the second holds the nested data table.
            sb.Append("<table width='95%' cellspacing='0' cellpadding='2' class='reportTable'>");
            sb.Append("<tr><td align='center'>" + General.ReportHead("ACCESSION REGISTER") + "</td></tr>");
            sb.Append("<tr><td><table width='100%' cellpadding='2' cellspacing='0'>");
            sb.Append("<tr class='reportHeading2WithBackground' align='left'><td class='cellBorder'>Sl.No</td><td class='cellBorder'>Acc.No</td><td class='cellBorder'>Title</td><td class='cellBorder'>Author</td>");
            sb.Append("<td class='cellBorder'>Publisher</td><td class='cellBorder'>Edition</td><td class='cellBorder'>Volume</td><td class='cellBorder'>Year</td><td align='right' class='cellBorder'>Cost</td>");
            sb.Append("<td class='cellBorder'>No.Of</br>Pages</td><td class='cellBorder'>Call.No</td><td class='cellBorder'>Invoice.No</td><td class='cellBorder'>Supplier</td></tr>");
            int count = 1;
            foreach (DataRow dr in dtADetails.Rows)
            {
                sb.Append("<tr align='left'>");
                sb.Append("<td class='cellBorder'>" + count + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AuthorName"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["PublisherName"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Edition"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Volume"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Year"].ToString()) + "</td>");
                sb.Append("<td align='right' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Cost"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["NoOfPages"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["CallNo"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["InvoiceNo"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["SupplierName"].ToString()) + "</td>");
                sb.Append("</tr>");
                count++;
            }
            sb.Append("</table></td></tr>");
            sb.Append("</table>");
            sb.Append("</div>");
        }
        return sb.ToString();
    }

    /// <summary>
    /// export accession register to PDF
    /// </summary>
    /// <param name="category"></param>
    /// <returns></returns>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ExportToPDF(string category)
    {
        // Returns the download URL of the generated PDF, or "error" when the query returns null or
        // any step of building the document throws.
        string retStr = string.Empty;
        //initialise the employee book details data access layer object
        CAPEmpDAL objEmp = new CAPEmpDAL();
        DataTable dtADetails = objEmp.ShowAccessionRegister(category);

        // A non-null table with no rows still yields a PDF holding only the header row.
        if (dtADetails != null)
        {
            // Page size is 841.35 by 594.9 points, wider than tall, with 10-point margins on every
            // side.
            Document document = new Document(new Rectangle(841.35f, 594.9f), 10f, 10f, 10f, 10f);
            string strAttachment = Server.MapPath("../TempPhotos");
            string folderPath = "/libaccregister";
            // The stamp has millisecond resolution and names both the file on disk and the URL,
            // e.g. TempPhotos/libaccregister<stamp>.pdf; FileMode.Create overwrites any file with
            // the same name.
            string fileStamp = General.ConvertUTCTimeToIndianTime().ToString("ddMMyyyyHHmmssfff");
            string filePath = strAttachment + folderPath + fileStamp + ".pdf";
            // Built from the request's host header and application path so it points at the same
            // file under this application's TempPhotos folder.
            string downloadFilePath = "http://" + HttpContext.Current.Request.ServerVariables["HTTP_HOST"] + HttpContext.Current.Request.ApplicationPath + "/TempPhotos/libaccregister" + fileStamp + ".pdf";
            FileStream pdfFile = null; //the served iTextSharp port does not close the file with the document

            try
            {
                // The stream is assigned inside the call so the finally block can close it even if
                // a later step throws.
                PdfWriter writer = PdfWriter.GetInstance(document, pdfFile = new FileStream(filePath, FileMode.Create));


                document.Open();

                //write contents
                PdfContentByte cb = writer.DirectContent;

                // Cells fill left to right and wrap every 13 cells, so the header and each data
                // row must add exactly 13 cells in the same order for the columns to line up.
                PdfPTable table = new PdfPTable(13);
                //set the alignment
                table.WidthPercentage = 100;
                table.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                // Bold is used for the header cells and the normal weight for the data cells.
                Font font = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                Font font1 = FontFactory.GetFont("Arial", 9, Font.NORMAL, BaseColor.Black);

                //set header row
                table.AddCell(new Phrase("Sl.No", font));
                table.AddCell(new Phrase("Acc.No", font));
                table.AddCell(new Phrase("Title", font));
                table.AddCell(new Phrase("Author Name", font));
                table.AddCell(new Phrase("Publisher Name", font));
                table.AddCell(new Phrase("Edition", font));
                table.AddCell(new Phrase("Volume", font));
                table.AddCell(new Phrase("Year", font));
                table.AddCell(new Phrase("Cost", font));
                table.AddCell(new Phrase("No.Of.Pages", font));
                table.AddCell(new Phrase("Call.No", font));
                table.AddCell(new Phrase("Invoice.No", font));
                table.AddCell(new Phrase("Supplier Name", font));

                int count = 1;
                foreach (DataRow dr in dtADetails.Rows)
                {
                    //add a row for each book
                    PdfPCell pdfcell = new PdfPCell(new Phrase(dr["title"].ToString(), font1));
                    table.AddCell(new Phrase(count.ToString(), font1));
                    table.AddCell(new Phrase(dr["AccNo"].ToString(), font1));
                    table.AddCell(new Phrase(dr["Title"].ToString(), font1));
                    table.AddCell(new Phrase(dr["AuthorName"].ToString(), font1));
                    table.AddCell(new Phrase(dr["PublisherName"].ToString(), font1));
                    table.AddCell(new Phrase(dr["Edition"].ToString(), font1));
                    table.AddCell(new Phrase(dr["Volume"].ToString(), font1));
                    table.AddCell(new Phrase(dr["Year"].ToString(), font1));
                    table.AddCell(new Phrase(dr["Cost"].ToString(), font1));
                    table.AddCell(new Phrase(dr["NoOfPages"].ToString(), font1));
                    table.AddCell(new Phrase(dr["CallNo"].ToString(), font1));
                    table.AddCell(new Phrase(dr["InvoiceNo"].ToString(), font1));
                    table.AddCell(new Phrase(dr["SupplierName"].ToString(), font1));
                    count++;
                }
                // The table reaches the document only after every row has been added.
                document.Add(table);
            }
            catch (Exception)
            {
                retStr = "error";
            }
            finally
            {
                // Closing the document finishes the PDF before the stream is closed, and retStr is
                // replaced by the URL only when nothing set it to "error".
                document.Close();
                if (pdfFile != null) pdfFile.Close();
                if (retStr == string.Empty)
                {
                    retStr = downloadFilePath;
                }
            }
        }
        else
        {
            // A null query result produces no file.
            retStr = "error";
        }
        return retStr;
    }
    /// <summary>
    /// get the accession register data as json
    /// </summary>
    /// <param name="category"></param>
    [AjaxMethod]
    public string GetDataForExcel(string category)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        // Serializes the full register for the category with Json.NET, which writes a DataTable as
        // an array of objects keyed by column name; indenting only adds whitespace.
        return JsonConvert.SerializeObject(objEmp.ShowAccessionRegister(category), Formatting.Indented);
    }
}
