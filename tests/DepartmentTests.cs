/*
 * Checks issuing copies to a department and the reports that list them, through the deptissues
 * page's Ajax methods and a GET to WebService.asmx. SaveIssueToDepartment takes a date, a
 * department id and a '~'-terminated list of acc nos, and answers an empty string when it saves.
 * After a save, the circulation desk refuses those copies, and each report type lists them. Report
 * builds the same query string the report page's script sends and unwraps the "d" member of the
 * JSON answer.
 */
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Library.Tests
{
    /// <summary>Issue to departments (library/deptissues.aspx), the department issues report (deptissuesreport.aspx and
    /// WebService.asmx) and the equipment list, on the rows of the "departments" section of sample.sql.</summary>
    [Collection("site")]
    public class DepartmentTests
    {
        const string Page = "library/deptissues.aspx", Type = "Library_deptissues";
        readonly Browser browser;
        public DepartmentTests(SiteFixture site) { browser = new Browser(site); }

        /// <summary>
        /// Every method used here answers a string, so the token is cast directly.
        /// </summary>
        string Call(string method, params object[] args) => (string)browser.Ajax(Page, Type, method, args);

        /// <summary>The report as the page's script asks for it: a GET answering {"d": html}.</summary>
        string Report(string type, string from = "", string to = "", string deptId = "")
        {
            // The dates are URL-encoded because they contain '/'. The type is sent both as rtype
            // and as report_type, and author and classno are left empty.
            string html = browser.Get("WebService.asmx/GetDepartmentIssues?from_date=" + WebUtility.UrlEncode(from) + "&to_date="
                + WebUtility.UrlEncode(to) + "&rtype=" + type + "&deptid=" + deptId + "&report_type=" + type + "&author=&classno=&_=1");
            // JObject.Parse throws if the service answers anything other than JSON.
            return (string)JObject.Parse(html)["d"];
        }

        [Fact]
        public void ThreeCopiesIssuedToADepartmentLeaveTheDeskAndShowInEveryReport()
        {
            browser.SignIn("N001", "lib123");
            // Issues three copies to department 3, dated today.
            Assert.Equal("", Call("SaveIssueToDepartment", Browser.Day(), 3, "DP01~DP02~DP03~"));
            foreach (string acc in new[] { "DP01", "DP02", "DP03" })
                Assert.Equal("This book  issued to department !",
                    (string)browser.Ajax("library/LibCirculation.aspx", "Library_LibCirculation", "GetBookDetails", acc));
            // The four report variants are: all departments, by category, all departments between
            // yesterday and tomorrow, and department 3 alone in that same window. Each must show
            // the three copies and their title.
            foreach (string report in new[] { Report("ALL"), Report("ALL_CATEGORY"), Report("ALL_DEPTROADNESS", Browser.Day(-1), Browser.Day(1)),
                Report("", Browser.Day(-1), Browser.Day(1), "3") })
            {
                foreach (string acc in new[] { "DP01", "DP02", "DP03" })
                    Assert.Contains(">" + acc + "<", report);
                Assert.Contains(">Machine Design<", report);
            }
            Assert.Contains(">Mechanical<", Report("ALL"));
            Assert.Contains(">Text books<", Report("ALL_CATEGORY"));
        }

        [Fact]
        public void ACopyThatCannotGoStopsTheWholeSave()
        {
            browser.SignIn("N001", "lib123");
            // One copy in the list (1001) is already issued, so the save fails.
            Assert.Contains("can't be issued", Call("SaveIssueToDepartment", Browser.Day(), 1, "DP04~1001~"));
            // DP04 still gets an issuable answer, which shows that no part of the failed save was
            // stored.
            Assert.StartsWith("Machine Design~V B Bhandari~McGraw Hill~621.815 BHA", Call("GetBookDetails", "DP04"));
            // A save with no date is also refused.
            Assert.NotEqual("", Call("SaveIssueToDepartment", "", 1, "DP04~"));
        }

        [Theory]
        [InlineData("DP05", "Heat Transfer~J P Holman~McGraw Hill~621.402 HOL")]
        [InlineData("1001", "Already issued !")]
        [InlineData("DP07", "This is refrence book, you can't issue")]
        [InlineData("NOSUCH", "Invalid acc no")]
        public void BookDetailsOfAnAccNo(string accNo, string answer)
        {
            // This page's message for a reference copy differs from the circulation desk's.
            Assert.Equal(answer, Call("GetBookDetails", accNo));
        }

        [Fact]
        public void TheCopiesOfABookOfferedOnThePageAreItsIssueCopiesInTheLibrary()
        {
            browser.SignIn("N001", "lib123");
            string html = browser.Get(Page);
            Assert.Contains("ddlDept", html);
            // The option value holds three ids separated by '~', which ShowAccNos takes in the
            // same order.
            var ids = Regex.Match(html, "<option value=\"(\\d+)~(\\d+)~(\\d+)\">Heat Transfer / J P Holman / McGraw Hill</option>");
            Assert.True(ids.Success);
            string copies = Call("ShowAccNos", int.Parse(ids.Groups[1].Value), int.Parse(ids.Groups[2].Value), int.Parse(ids.Groups[3].Value));
            // Only the book's issue copies are offered; DP07 is the reference copy shown in the
            // theory above.
            Assert.Contains(">DP05<", copies);
            Assert.Contains(">DP06<", copies);
            Assert.DoesNotContain("DP07", copies);
            Assert.Contains("OnClickHeaderCheckBox('tblAccNos',0,this)", copies);
            // Ids of zero match no book.
            Assert.Equal("No data found !", Call("ShowAccNos", 0, 0, 0));
        }

        [Fact]
        public void ReportsKeepToTheirDepartmentAndDates()
        {
            // 1011 went to Electronics (2) sixty days ago
            Assert.Contains(">1011<", Report("", Browser.Day(-61), Browser.Day(), "2"));
            // The same window with department 1 has no rows.
            Assert.Equal("No data found !", Report("", Browser.Day(-61), Browser.Day(), "1"));
            // The window from 61 to 59 days ago takes in the 60-day-old issue; the later window
            // leaves it out.
            Assert.Contains(">1011<", Report("ALL_DEPTROADNESS", Browser.Day(-61), Browser.Day(-59)));
            Assert.DoesNotContain(">1011<", Report("ALL_DEPTROADNESS", Browser.Day(-30), Browser.Day(1)));
        }

        [Theory]
        [InlineData("", "Books issued to a department between the dates", true)]
        [InlineData("ALL", "Books issued to all departments", false)]
        [InlineData("ALL_DEPTROADNESS", "Books issued to all departments between the dates", false)]
        [InlineData("ALL_CATEGORY", "Books issued to departments by category", false)]
        public void ReportPageTakesItsTypeFromTheQueryString(string type, string head, bool asksDepartment)
        {
            browser.SignIn("N001", "lib123");
            string html = browser.Get("library/deptissuesreport.aspx?type=" + type);
            Assert.Contains(head + "</span>", html);
            // The value group is optional. When it does not match, Groups[1].Value is "", so the
            // empty type also compares equal.
            Assert.Equal(type, Regex.Match(html, "name=\"[^\"]*hdnType\"(?: value=\"([^\"]*)\")?").Groups[1].Value);
            // Only the single-department report offers the department list.
            Assert.Equal(asksDepartment, html.Contains("<option value=\"0\">-Select Department-</option>"));
        }

        [Fact]
        public void EquipmentListShowsTheLibrarysEquipment()
        {
            // Read without signing in.
            string html = (string)browser.Ajax("library/equipreport.aspx", "Library_equipreport", "ShowReport");
            Assert.Contains("LIST OF EQUIPMENTS", html);
            Assert.Contains(">Barcode scanner<", html);
            Assert.Contains(">LIB/EQ/003<", html);
            Assert.Contains("PrintReport()", html);
        }
    }
}
