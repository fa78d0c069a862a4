/*
 * Produces an HTML report of library books filtered by a one-character status code, for client
 * script. ShowBooks asks the data layer for the books, then writes a heading built from the
 * caller's status label and a numbered table of accession number, title and author. A null result
 * and an empty result each return a short message instead.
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

public partial class Library_rptbookstatus : System.Web.UI.Page
{
   protected void Page_Load(object sender, EventArgs e)
   {
      Ajax.Utility.RegisterTypeForAjax(typeof(Library_rptbookstatus));
   }

   [Ajax.AjaxMethod()]
   public string ShowBooks(string bookStatus, string statusFullName)
   {
      StringBuilder strBooksDiv = new StringBuilder();
      NsCAPDAL.CAPEmpDAL objEmpDAL = new NsCAPDAL.CAPEmpDAL();
      // char.Parse throws unless bookStatus is exactly one character, and throws on null, before
      // any query runs.
      DataTable dtBooks = objEmpDAL.ShowBooksByStatus(char.Parse(bookStatus));
      
      if (dtBooks != null)
      {
          if (dtBooks.Rows.Count > 0)
          {
              strBooksDiv.Append("<div id='tblReport' style='background-color:White'>");

              // The label is HTML-encoded before " BOOKS" is appended and the text is passed to
              // ReportHead; e.g. "Lost" becomes "Lost BOOKS".
              strBooksDiv.Append(General.ReportHead(HttpUtility.HtmlEncode(statusFullName) + " BOOKS"));

              // Unlike the cell-border styling alone, border='1' also draws table borders in the
              // markup.
              strBooksDiv.Append("<table width='98%' border='1' cellspacing='0' cellpadding='2'>");
              strBooksDiv.Append("<tr class='reportHeading2WithBackground' align='left'>");
              strBooksDiv.Append("<td class='headcellBorder'>S.No</td>");
              strBooksDiv.Append("<td class='headcellBorder'>Acc.No</td>");
              strBooksDiv.Append("<td class='headcellBorder'>Title</td>");
              strBooksDiv.Append("<td class='headcellBorder'>Author</td></tr>");
              // Serial numbers start at 1 and follow the row order the data layer returns, with no
              // sorting here.
              int sno = 1;
              foreach (DataRow dr in dtBooks.Rows)
              {
                  strBooksDiv.Append("<tr align='left'>");
                  strBooksDiv.Append("<td class='cellBorder'>" + sno + "</td>");
                  strBooksDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td>");
                  strBooksDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
                  strBooksDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AuthorName"].ToString()) + "</td>");
                  strBooksDiv.Append("</tr>");
                  sno++;
              }
              strBooksDiv.Append("</table>");
              strBooksDiv.Append("</div>");
          }
          else
          {
              // An empty result set is distinguished from a failed query, which returns null and
              // is handled below.
              strBooksDiv.Append(@"<span class='style24'>No data found !</span>");
          }
      }
      else
      {
          // A null table from the data layer produces this message instead of a report.
          strBooksDiv.Append(@"<span class='style24'>Sorry, database error !</span>");
      }
      
      return strBooksDiv.ToString();
   }
}
