/*
 * Drives the running site through Browser and HttpClient and checks the library pages. The tests
 * cover accession register paging and its category filter. They check that the printed register,
 * the Excel JSON, the Excel download and the PDF all list the same accession numbers. They also
 * cover the error shown by the books import, and the unused and received books reports. The Ajax
 * calls pass each page's type name, and the tests match fragments of the returned HTML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Library.Tests
{
    [Collection("site")]
    public class AccessionTests
    {
        /// <summary>
        /// Each page path is paired with the type name whose Ajax methods browser.Ajax calls.
        /// </summary>
        const string Register = "library/accessionregister.aspx", RegisterType = "Library_accessionregister";
        const string Reports = "library/unusedbooks.aspx", ReportsType = "Library_unusedbooks";
        readonly SiteFixture site;
        readonly Browser browser;
        public AccessionTests(SiteFixture site) { this.site = site; browser = new Browser(site); }

        /// <summary>
        /// The arguments are page number, page count and category; the first request passes 0, 0
        /// and later requests pass the page count read back from the HTML.
        /// </summary>
        string Show(int page, int pages, string category) =>
            (string)browser.Ajax(Register, RegisterType, "ShowAccessionRegister", page, pages, category);

        /// <summary>
        /// Regex.Escape makes the tag text match literally, so the result is a plain count of
        /// occurrences.
        /// </summary>
        static int Rows(string html, string rowStart) => Regex.Matches(html, Regex.Escape(rowStart)).Count;

        [Fact]
        public void RegisterPagesThroughTheBooks()
        {
            string first = Show(0, 0, "");
            // Odd rows open with a double space and even rows with the evenRow class, so both
            // forms are counted to reach 15 rows.
            Assert.Equal(15, Rows(first, "<tr  align='left'>") + Rows(first, "<tr class='evenRow' align='left'>"));
            Assert.Contains("<td>1001</td><td>Data Structures</td><td>Seymour Lipschutz</td>", first);
            // The page count is the number of option elements in the pager.
            int pages = Regex.Matches(first, "<option value='").Count;
            Assert.True(pages >= 2);
            string second = Show(2, pages, "");
            Assert.Contains("<td>1018</td>", second);
            Assert.DoesNotContain("<td>1001</td>", second);
            Assert.Contains("<option value='2' selected='selected'>", second);
        }

        [Fact]
        public void CategoryChoosesTheBooks()
        {
            string html = Show(0, 0, "BB");
            Assert.Contains("<td>ED01</td><td>Engineering Drawing</td><td>N D Bhatt</td><td>Khanna Publishers</td><td>50th</td><td>I</td>", html);
            Assert.Contains("<td>INV-2031</td><td>Vidya Distributors</td>", html);
            Assert.DoesNotContain("<td>1001</td>", html);
            // A category with no books renders no pager options at all.
            Assert.DoesNotContain("<option", Show(0, 0, "SW"));
        }

        [Fact]
        public async Task PrintPdfAndExcelHoldTheSameRows()
        {
            string print = (string)browser.Ajax(Register, RegisterType, "PrintAccessionRegister", "");
            var json = JArray.Parse((string)browser.Ajax(Register, RegisterType, "GetDataForExcel", ""));
            using var client = new HttpClient { BaseAddress = new Uri(site.BaseUrl) };
            var excel = await client.GetAsync("library/exportaccessionregister.aspx?category=");
            Assert.Equal("application/vnd.ms-excel", excel.Content.Headers.ContentType.MediaType);
            Assert.Contains("attachment", excel.Content.Headers.GetValues("Content-Disposition").First());
            string grid = await excel.Content.ReadAsStringAsync();
            Assert.Contains("<td class=\"cellBorder\">1001</td><td class=\"cellBorder\">Data Structures</td>", grid);
            // The print view opens its rows with a single space, unlike the paged register.
            int rows = Rows(print, "<tr align='left'>");
            Assert.Equal(rows, json.Count);
            Assert.Equal(rows, Rows(grid, "<tr>"));
            // The first cell of each Excel row must equal the AccNo values of the JSON in the same
            // order.
            Assert.Equal(json.Select(r => (string)r["AccNo"]), Regex.Matches(grid, "<tr>\\s*<td class=\"cellBorder\">([^<]*)<").Select(m => m.Groups[1].Value));

            string url = (string)browser.Ajax(Register, RegisterType, "ExportToPDF", "");
            // The URL is expected with a double slash before TempPhotos, exactly as the page
            // builds it.
            Assert.StartsWith(site.BaseUrl.TrimEnd('/') + "//TempPhotos/libaccregister", url);
            byte[] pdf = await client.GetByteArrayAsync(url);
            // A PDF file begins with the bytes %PDF.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            string text = PdfText(pdf);
            // Each accession number must appear as a parenthesised PDF string in some decompressed
            // stream.
            Assert.All(json, r => Assert.Contains("(" + (string)r["AccNo"] + ")", text));
        }

        /// <summary>The decompressed content streams of a PDF.</summary>
        static string PdfText(byte[] pdf)
        {
            // Latin1 maps each byte to one character and back, so the stream bytes survive the
            // round trip in ZLibStream.
            string raw = Encoding.Latin1.GetString(pdf);
            var text = new StringBuilder();
            // Singleline lets the dot cross line breaks; the lazy match stops at the first
            // endstream.
            foreach (Match m in Regex.Matches(raw, "stream\r?\n(.*?)endstream", RegexOptions.Singleline))
            {
                try
                {
                    using var z = new ZLibStream(new MemoryStream(Encoding.Latin1.GetBytes(m.Groups[1].Value)), CompressionMode.Decompress);
                    text.Append(new StreamReader(z, Encoding.Latin1).ReadToEnd());
                }
                catch (InvalidDataException) { }
            }
            return text.ToString();
        }

        [Fact]
        public async Task BooksImportReportsTheExcelProviderError()
        {
            // the page reads the sheet through Microsoft.Jet.OLEDB; Mono has no OleDb, and the page's catch shows that
            const string path = "library/booksoffline.aspx";
            using var client = new HttpClient { BaseAddress = new Uri(site.BaseUrl) };
            string html = await client.GetStringAsync(path);
            var form = new MultipartFormDataContent();
            // The hidden fields of the GET, such as the view state, are copied and HTML-decoded so
            // the postback is accepted.
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
            form.Add(new StringContent("Sheet1"), Browser.Name(html, "txtSheet"));
            form.Add(new StringContent("Import"), Browser.Name(html, "btnImport"));
            // These bytes are not a sheet; the field name comes from the page through
            // Browser.Name.
            form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("not a sheet")), Browser.Name(html, "updFile"), "books.xls");
            var response = await client.PostAsync(path, form);
            string result = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, result);
            // Whitespace is collapsed to single spaces so the message matches however the page
            // wraps it.
            Assert.Contains("No title/from.accno in any row( RowNo:1, :OleDb is not implemented.)", Regex.Replace(result, "\\s+", " "));
        }

        [Theory]
        [InlineData("U", "UN-USED BOOKS")]
        [InlineData("R", "RECEIVED BOOKS")]
        public void ReportPageHeadsItsType(string rtype, string head)
        {
            Assert.Contains(">" + head + "<", browser.Get(Reports + "?rtype=" + rtype));
        }

        [Fact]
        public void UnusedBooksAreThoseNeverIssued()
        {
            // Department 0 asks for all departments and 3 for Mechanical; an unknown id such as
            // 999 gives "No data found".
            string all = (string)browser.Ajax(Reports, ReportsType, "ShowUnUsedBooks", 0);
            Assert.Contains(">1016, 1017</td>", all);   // Computer Networks: reference copies
            Assert.Contains(">ED01, ED02</td>", all);
            Assert.DoesNotContain(">1001, 1002, 1003, 1004</td>", all);   // Data Structures: 1001 is out
            string mechanical = (string)browser.Ajax(Reports, ReportsType, "ShowUnUsedBooks", 3);
            Assert.Contains("Engineering Drawing", mechanical);
            Assert.DoesNotContain("1016", mechanical);
            Assert.Contains("No data found", (string)browser.Ajax(Reports, ReportsType, "ShowUnUsedBooks", 999));
        }

        [Fact]
        public void ReceivedBooksByDepartmentWithTotals()
        {
            // Browser.Day takes an offset in days from today.
            string today = Browser.Day(), weekAgo = Browser.Day(-7);
            int[] ids = { 1, 2, 3, 4 };
            string[] names = { "Computer Science", "Electronics", "Mechanical", "Library" };
            // The arguments are department id, from date, to date, and the ids and names of the
            // departments.
            string all = (string)browser.Ajax(Reports, ReportsType, "ShowReceivedBooks", 0, weekAgo, today, ids, names);
            Assert.Contains("FOR THE PERIOD OF " + weekAgo + " To " + today, all);
            Assert.Contains("<b>Mechanical</b>", all);
            Assert.Contains("<td class='cellBorder'>1</td><td class='cellBorder'>Engineering Drawing</td><td class='cellBorder'>N D Bhatt</td>" +
                "<td class='cellBorder'>Khanna Publishers</td><td class='cellBorder' align='right'>2</td>", all);
            Assert.Contains("<b>Mechanical Totals</b></td><td align='right' class='cellBorder'><b>2</b>", all);
            Assert.DoesNotContain("Data Structures", all);   // received long ago
            string one = (string)browser.Ajax(Reports, ReportsType, "ShowReceivedBooks", 3, weekAgo, today, new[] { 3 }, new[] { "Mechanical" });
            Assert.Contains("Engineering Drawing", one);
            Assert.DoesNotContain("Computer Science", one);
            // An unreadable from date makes the query fail, and the page answers with its database
            // error text.
            Assert.Contains("Sorry, database error", (string)browser.Ajax(Reports, ReportsType, "ShowReceivedBooks", 0, "x", today, ids, names));
        }
    }
}
