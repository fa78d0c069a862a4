/*
 * Drives the catalogue pages: book search by each search type, and reservations made from the
 * search page or its page method, then edited or deleted on the reservations page. It also covers
 * merging duplicate titles and publishers, the books lists and the library control. Search and
 * RowCommand fetch a page and post back from the HTML they just got, because the postbacks need
 * that page's own form names. Other checks call page methods through browser.Ajax. Several tests
 * sign in first, and their results depend on who is signed in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Library.Tests
{
    /// <summary>Book search and reservations, duplicate correction, the books lists and the library control.</summary>
    [Collection("site")]
    public class CatalogueTests
    {
        const string Search1 = "library/BookSearch1.aspx", Reservations = "library/BookReservations.aspx";
        readonly SiteFixture site;
        readonly Browser browser;
        public CatalogueTests(SiteFixture site) { this.site = site; browser = new Browser(site); }

        /// <summary>Chooses the search type (its postback shows the input), then searches.</summary>
        string Search(string type, string word, string input = "txtSearch")
        {
            string html = browser.Get(Search1);
            // The first postback names rblType as its event target with the chosen type, so the
            // page answers with the input that type uses; input must name that control (txtSearch,
            // ddlCourse or ddlDepartment).
            html = browser.PostBack(Search1, html, new Dictionary<string, string> { [Browser.Name(html, "rblType")] = type },
                Browser.Name(html, "rblType"));
            // Form names are read from the page returned by the type postback, not from the first
            // page.
            return browser.PostBack(Search1, html, new Dictionary<string, string>
            {
                [Browser.Name(html, input)] = word,
                [Browser.Name(html, "btnSearch")] = "Search"
            });
        }

        [Theory]
        [InlineData("T", "txtSearch", "compiler", "Compiler Design")]
        [InlineData("A", "txtSearch", "mano", "Digital Electronics")]
        [InlineData("C", "txtSearch", "621.4", "Thermodynamics")]
        [InlineData("I", "txtSearch", "978-0073523323", "Database Systems")]
        [InlineData("U", "ddlCourse", "2", "Principles of Management")]
        [InlineData("D", "ddlDepartment", "3", "Thermodynamics")]
        public void SearchOfEachTypeFindsItsBooks(string type, string input, string word, string title)
        {
            // Each case also checks that Data Structures is absent, so a search that ignored its
            // word and listed everything would fail.
            string html = Search(type, word, input);
            Assert.Contains(">" + title + "<", html);
            Assert.DoesNotContain(">Data Structures<", html);
        }

        [Fact]
        public void TitleWithNoCopyInHasReserveAndTotals()
        {
            string html = Search("T", "compiler");
            Assert.Contains("lnReserve", html);
            // footer: 1 issue copy, 0 reference, 0 available
            Assert.Matches("lblTotalIssues[^>]*>1<.*lblTotalRef[^>]*>0<.*lblTotalAvail[^>]*>0<", Regex.Replace(html, "\\s+", " "));
            // A title with no match shows the empty-grid text instead of rows.
            Assert.Contains("There are no records", Search("T", "no such title"));
        }

        [Fact]
        public void AccNoOutShowsViewOfItsHolderAndReserve()
        {
            // Signed in as T101, the Reserve link of the copy that is out carries 2 as its first
            // argument; ReserveWithNoOneSignedInRaisesError shows 0 there when no one is signed
            // in.
            browser.SignIn("T101", "staff123");
            string html = Search("N", "CD01");
            // CD01 is out, so its availability shows NO and the row links to the page naming its
            // holder.
            Assert.Contains("NO&nbsp;", html);
            Assert.Contains("BookIssueDetails.aspx?AccNo=CD01", html);
            Assert.Contains("onReserveClick(2,'')", html);
            html = browser.Get("library/BookIssueDetails.aspx?AccNo=CD01");
            Assert.Contains("Farida Begum", html);
            Assert.Contains("09521A0201", html);
        }

        [Fact]
        public void ReserveOfAnAccNoReservesItsTitleOnce()
        {
            // Calls ReserveBook directly. personId is sent, but the replies below show that the
            // signed-in user is the one who reserves.
            string Reserve(int personId, string code, string accNo) =>
                (string)browser.Ajax(Search1, "Library_BookSearch1", "ReserveBook", personId, code, accNo);
            Assert.Equal("Sign in to reserve a book", Reserve(3, "", "CD01"));   // the person is the one signed in
            browser.SignIn("T102", "staff123");
            // After sign-in the same call succeeds with an empty reply. The next call, with
            // personId 0, still finds T102's reservation, so reserving the same title again is
            // refused.
            Assert.Equal("", Reserve(3, "", "CD01"));
            Assert.Equal("You have already reserved this book", Reserve(0, "", "CD01"));
            // An acc no that is not in the catalogue is rejected.
            Assert.Equal("Invalid acc.no", Reserve(3, "", "X999"));
            // The negative lookahead keeps the match inside one table row, so T102 and the title
            // must share a row.
            Assert.Matches("T102</td>((?!</tr>).)*Compiler Design", browser.Get(Reservations));
        }

        [Fact]
        public void StudentReservesTitleFromTheListAndSeesIt()
        {
            browser.SignIn("08521A0123", "stud123");
            string html = Search("T", "compiler");
            // Takes the postback target out of the first Reserve link's __doPostBack call, where
            // the quotes are HTML-encoded as &#39;.
            string link = Regex.Match(html, "__doPostBack\\(&#39;([^&]*lnReserve)&#39;").Groups[1].Value;
            string reserved = browser.PostBack(Search1, html, new Dictionary<string, string>(), link);
            Assert.Contains("alert('Reserved Successfully')", reserved);
            // Posting the same link again from the same search page is refused, because the title
            // is now reserved.
            Assert.Contains("Raiserror('You have already reserved this book')", browser.PostBack(Search1, html, new Dictionary<string, string>(), link));
            Assert.Matches("08521A0123</td>((?!</tr>).)*Compiler Design", browser.Get(Reservations));
        }

        [Fact]
        public void ReserveWithNoOneSignedInRaisesError()
        {
            string html = Search("T", "compiler");
            string link = Regex.Match(html, "__doPostBack\\(&#39;([^&]*lnReserve)&#39;").Groups[1].Value;
            // With no one signed in, the link's postback answers with a Raiserror script instead
            // of an alert.
            Assert.Contains("Raiserror(", browser.PostBack(Search1, html, new Dictionary<string, string>(), link));
            // an acc no that is out still shows; its Reserve sends no one (ReserveBook: "Sign in to reserve a book")
            Assert.Contains("onReserveClick(0,'')", Search("N", "CD01"));
        }

        /// <summary>Posts the Update or Delete link of the row of that person in the grid.</summary>
        string RowCommand(string grid, string code, string command, Dictionary<string, string> fields)
        {
            // Reads the reservations page fresh, so the grid reflects earlier changes.
            string html = browser.Get(Reservations);
            // Singleline lets '.' cross lines. The lazy parts take the first remarks box and the
            // first command argument (the command name, '$' and a row number) after the person's
            // code, so the row holding that code is the one acted on.
            var m = Regex.Match(html, code + "</td>.*?(ctl00\\$CapPlaceHolder\\$" + grid + "\\$ctl\\d+\\$txtRemarks).*?&#39;(" + command + "\\$\\d+)&#39;",
                RegexOptions.Singleline);
            Assert.True(m.Success, code + " not in " + grid);
            // fields is changed in place: the command argument is added, and a "remarks" key, if
            // given, is moved to the real name of that row's remarks box.
            fields["__EVENTARGUMENT"] = m.Groups[2].Value;
            if (fields.ContainsKey("remarks"))
            {
                fields[m.Groups[1].Value] = fields["remarks"];
                fields.Remove("remarks");
            }
            // The grid itself is the event target, so the row command runs for the argument found.
            return browser.PostBack(Reservations, html, fields, "ctl00$CapPlaceHolder$" + grid);
        }

        [Fact]
        public void ReservationRemarksAreUpdatedAndReservationDeleted()
        {
            string html = RowCommand("gvEmployees", "T102", "Upd", new Dictionary<string, string> { ["remarks"] = "Call when back" });
            Assert.Contains("Update Sucessfully", html);
            Assert.Contains("value=\"Call when back\"", browser.Get(Reservations));
            html = RowCommand("gvStudents", "08521A0102", "Del", new Dictionary<string, string>());
            Assert.Contains("Deleted  Sucessfully", html);
            Assert.DoesNotContain("Bhavani Rao", browser.Get(Reservations));
        }

        /// <summary>
        /// Turns each option with a numeric value into "value=text", for example "1=Computer
        /// Science".
        /// </summary>
        static string[] Options(string select) => Regex.Matches(select, "<option value='(\\d+)'>([^<]*)<").Select(m => m.Groups[1].Value + "=" + m.Groups[2].Value).ToArray();

        string[] Items(string searchBy, string word) =>
            Options((string)browser.Ajax("library/duplicatecorrection.aspx", "Library_duplicatecorrection", "FillItems", searchBy, word));

        /// <summary>
        /// Single throws unless exactly one item ends with "=" plus the text, so a missing or
        /// repeated name fails the test.
        /// </summary>
        int Id(string[] items, string text) => int.Parse(items.Single(i => i.EndsWith("=" + text)).Split('=')[0]);

        [Fact]
        public void DuplicateTitlesMergeAndTheirBooksStandUnderTheKeptOne()
        {
            string[] items = Items("T", "software eng");
            // Both spellings of the title must be found before the merge.
            Assert.Equal(2, items.Length);
            int keep = Id(items, "Software Engineering"), dup = Id(items, "Software Engg");
            // The kept id also sits in the list sent for deletion; the checks below expect it to
            // survive while the other title goes.
            Assert.Equal("", (string)browser.Ajax("library/duplicatecorrection.aspx", "Library_duplicatecorrection", "DeleteItems", "T", keep, new[] { dup, keep }));
            Assert.Equal(new[] { keep + "=Software Engineering" }, Items("T", "software eng"));
            // both copies now under the kept title: 2 issue copies, both in
            Assert.Matches(">Software Engineering<.*?lblIssues[^>]*>2<", Regex.Replace(Search("T", "software eng"), "\\s+", " "));
        }

        [Fact]
        public void DuplicatePublishersMerge()
        {
            string[] items = Items("P", "tata");
            int keep = Id(items, "Tata McGraw Hill"), dup = Id(items, "Tata McGrawHill");
            // Here the kept id comes first in the list, the reverse of the title test, and the
            // same outcome is expected.
            Assert.Equal("", (string)browser.Ajax("library/duplicatecorrection.aspx", "Library_duplicatecorrection", "DeleteItems", "P", keep, new[] { keep, dup }));
            Assert.Equal(new[] { keep + "=Tata McGraw Hill" }, Items("P", "tata"));
            // An empty title search returns no options.
            Assert.Empty(Items("T", ""));
        }

        /// <summary>
        /// Every books-list method is on the same page and type, so only the method name and its
        /// arguments vary.
        /// </summary>
        string List(string method, params object[] args) => (string)browser.Ajax("library/rptbookslist.aspx", "Library_rptbookslist", method, args);

        [Fact]
        public void BooksListOfEachBasis()
        {
            // Argument 1 gives the three academic departments; 0 gives a list that includes
            // Library.
            Assert.Equal(new[] { "1=Computer Science", "2=Electronics", "3=Mechanical" }, Options(List("FillDepartments", 1)));
            Assert.Contains("Library", List("FillDepartments", 0));
            // Department ids and names go as parallel arrays. The final "0" is the category; in
            // BooksListCategoryTextOrReference, "1" and "2" limit the list to text and reference
            // books.
            string html = List("ShowListByCourse", 1, "B.Tech", new[] { 0, 1, 2 }, new[] { "-All-", "Computer Science", "Electronics" }, "0");
            Assert.Contains("B.Tech BOOKS LIST", html);
            Assert.Contains(">Electronics<", html);
            Assert.Contains(">CD01<", html);
            // Only departments 0 to 2 were sent, so Mechanical's copy 1012 is left out.
            Assert.DoesNotContain(">1012<", html);   // Mechanical not chosen
            html = List("ShowListByDepartment", 2, "Electronics", 0, "", "0");
            Assert.Contains(">1009<", html);
            Assert.DoesNotContain(">1001<", html);
            html = List("ShowListBySubject", new[] { 4 }, new[] { "Mathematics" }, "0");
            Assert.Contains(">1018<", html);
            Assert.DoesNotContain(">1001<", html);
        }

        [Fact]
        public void BooksListCategoryTextOrReference()
        {
            // Category "2" keeps the reference copy 1016 and drops the text copy 1001; "1" does
            // the opposite.
            string all = List("ShowListBySubject", new[] { 1 }, new[] { "Computer Science" }, "2");
            Assert.Contains(">1016<", all);            // Computer Networks: a reference book
            Assert.DoesNotContain(">1001<", all);
            string text = List("ShowListBySubject", new[] { 1 }, new[] { "Computer Science" }, "1");
            Assert.Contains(">1001<", text);
            Assert.DoesNotContain(">1016<", text);
        }

        [Fact]
        public void TitleWithMarkupCharactersIsShownAsText()
        {
            // Each page below must encode the brackets of the changed title. The finally block
            // finds the row by the changed title to restore it.
            site.Sql("UPDATE tblLibraryTitles SET title = 'Thermodynamics <Revised>' WHERE title = 'Thermodynamics'");
            try
            {
                const string shown = ">Thermodynamics &lt;Revised&gt;";
                Assert.Contains(shown, Search("N", "1012"));
                Assert.Contains(shown, (string)browser.Ajax("library/bokkdetails.aspx", "Library_bokkdetails", "ShowBookDetails", "1012"));
                Assert.Contains(shown, List("ShowListByCourse", 1, "B.Tech", new[] { 3 }, new[] { "Mechanical" }, "0"));
                Assert.Contains(shown, List("ShowListByDepartment", 3, "Mechanical", 0, "", "0"));
                Assert.Contains(shown, List("ShowListBySubject", new[] { 3 }, new[] { "Mechanical" }, "0"));
                const string reports = "library/unusedbooks.aspx", type = "Library_unusedbooks";
                Assert.Contains(shown, (string)browser.Ajax(reports, type, "ShowUnUsedBooks", 3));
                Assert.Contains(shown, (string)browser.Ajax(reports, type, "ShowReceivedBooks", 3, "01/01/2026",
                    Browser.Day(), new[] { 3 }, new[] { "Mechanical" }));
            }
            finally
            {
                site.Sql("UPDATE tblLibraryTitles SET title = 'Thermodynamics' WHERE title = 'Thermodynamics <Revised>'");
            }
        }

        [Fact]
        public void LibraryControlListsSubjectsAndDepartments()
        {
            // The control page loads LibraryTab.js, and its list methods are reached under the
            // type Library_uctllibrary.
            Assert.Contains("LibraryTab.js", browser.Get("library/LibraryControl.aspx"));
            string subjects = (string)browser.Ajax("library/LibraryControl.aspx", "Library_uctllibrary", "FillLibrarySubjects");
            Assert.Contains("title='510'>Mathematics</option>", subjects);
            Assert.Contains(">Electronics</td>", (string)browser.Ajax("library/LibraryControl.aspx", "Library_uctllibrary", "FillDepartmentsList"));
        }
    }
}
