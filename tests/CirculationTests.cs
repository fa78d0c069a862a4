/*
 * Drives the circulation desk through its server-side Ajax methods, the way the page's script
 * calls them, and checks the HTML or tilde-separated text each one returns against known sample
 * rows. Call returns the raw JSON token and Desk casts it to a string. Find and Id pull one regex
 * group out of returned HTML, so an id shown by one call can be fed to the next, such as a
 * member's hdnId passed into IssueBook. Tests that change data sign in first through SignedIn.
 * Tests that skip it either read data that needs no session or, in InvalidInputAndNoSession,
 * expect the session-expired answers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Library.Tests
{
    /// <summary>The circulation desk (library/LibCirculation.aspx) on the rows of the "circulation" section of sample.sql.</summary>
    [Collection("site")]
    public class CirculationTests
    {
        /// <summary>
        /// Page is the URL that browser.Ajax calls and Type is the Ajax type name; the first test
        /// checks that the page references a handler with the same name as Type.
        /// </summary>
        const string Page = "library/LibCirculation.aspx", Type = "Library_LibCirculation";
        readonly Browser browser;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own Browser
        /// over the fixture shared by the "site" collection.
        /// </summary>
        public CirculationTests(SiteFixture site) { browser = new Browser(site); }

        /// <summary>
        /// Call is used for methods that answer with a JSON array, such as GetBookDetailsNew, which
        /// is read back with ToObject&lt;string[]&gt;.
        /// </summary>
        JToken Call(string method, params object[] args) => browser.Ajax(Page, Type, method, args);
        /// <summary>
        /// The cast only works when the answer is a JSON string, so Desk suits the methods that
        /// return HTML or a message.
        /// </summary>
        string Desk(string method, params object[] args) => (string)Call(method, args);

        static string Find(string html, string pattern)
        {
            // Singleline lets '.' match newlines, so a pattern can span rows of the returned HTML.
            var m = Regex.Match(html, pattern, RegexOptions.Singleline);
            // On a miss, the failure message prints both the pattern and the whole HTML.
            Assert.True(m.Success, pattern + " not in\n" + html);
            // Only the first capture group is returned, so every pattern passed in puts the wanted
            // value in its first group.
            return m.Groups[1].Value;
        }

        /// <summary>
        /// int.Parse throws if the group is not a number, which is why the patterns capture (\d+).
        /// </summary>
        static int Id(string html, string pattern) => int.Parse(Find(html, pattern));

        string SignedIn()
        {
            // Signs in with staff code N001 and then loads the desk, so the later Ajax calls carry
            // that session; only the first test looks at the returned page.
            browser.SignIn("N001", "lib123");
            return browser.Get(Page);
        }

        // ---- the jobs of the desk

        [Fact]
        public void IssueTwoBooksToAStudent()
        {
            string page = SignedIn();
            Assert.Contains("InitializeControls", page);
            Assert.Contains("ajax/Library_LibCirculation.ashx", page);
            // The member is looked up by the short form 11-501, and the same member is later found
            // by the full roll number 11521A0501.
            string student = Desk("GetStudentNew", "11-501");
            Assert.Contains("Usha Rani", student);
            int id = Id(student, "id='hdnId' value='(\\d+)'");
            // Each answer is a '~'-separated record, where field 10 holds the acc no and field 9
            // the due date; for this member the due date is 14 days after today.
            string[] books = Call("GetBookDetailsNew", new[] { "CT01", "CT07" }, id, Browser.Day(), "S", "").ToObject<string[]>();
            Assert.Equal(new[] { "CT01", "CT07" }, books.Select(b => b.Split('~')[10]));
            Assert.All(books, b => Assert.Equal(Browser.Day(14), b.Split('~')[9]));
            // The '|'-terminated lists run in parallel, so CT01 goes with Fluid Mechanics and the
            // first Day(14), and CT07 with the second entry of each list. An empty answer means
            // the issue succeeded.
            Assert.Equal("", Desk("IssueBook", id, "CT01|CT07|", "G", "S", Browser.Day(), "", "Fluid Mechanics|Control Systems|", "", "11521A0501",
                Browser.Day(14) + "|" + Browser.Day(14) + "|", "G"));
            // Reads the member again to see both copies now listed as held.
            student = Desk("GetStudentNew", "11521A0501");
            Assert.Contains(">CT01<", student);
            Assert.Contains(">CT07<", student);
        }

        [Fact]
        public void IssueABookToStaff()
        {
            SignedIn();
            string staff = Desk("GetEmployee", "T120");
            Assert.Contains("Prakash Rao", staff);
            int id = Id(staff, "id='hdnId' value='(\\d+)'");
            // For staff, the member type is "E" and the 60-day due date is passed both on its own
            // and in the per-copy due list.
            Assert.Equal("", Desk("IssueBook", id, "CT02|", "E", "E", Browser.Day(), Browser.Day(60), "", "", "T120", Browser.Day(60) + "|", "G"));
            // The pattern needs the CT02 cell followed later by the due-date cell; Regex.Escape
            // keeps the date text literal.
            Assert.Matches(">CT02<.*>" + Regex.Escape(Browser.Day(60)) + "<", Desk("GetEmployee", "T120"));
        }

        [Fact]
        public void ReturnAnOverdueBookWithPartOfTheFinePaid()
        {
            SignedIn();
            // The student's listing offers a return link for CT05, which shows it is out with
            // them.
            Assert.Contains("_returnBook('CT05')", Desk("GetStudent", "11-502"));
            string details = Desk("ShowIssueDetails", "CT05", true);
            Assert.Contains("8 day(s)", details);
            Assert.Contains("id='spnFine'>8.00<", details);
            // The arguments are the record id, the acc no, the fine of 8, the amount paid of 3,
            // the issue date and issue id read back from the details, the return date and the roll
            // number. The unpaid 8 - 3 = 5 becomes the due amount checked below.
            Assert.Equal("", Desk("BookReturn", Id(details, "spnId'>(\\d+)<"), "CT05", 8, 3, Find(details, "spnIssueDate'>([^<]+)<"),
                Id(details, "spnIssueId'>(\\d+)<"), true, Browser.Day(), "11521A0502", ""));
            string student = Desk("GetStudentNew", "11521A0502");
            Assert.Contains("Due Amount:&nbsp;5.00", student);
            Assert.DoesNotContain(">CT05<", student);
            // Once returned, the same acc no no longer has an issue to show.
            Assert.Contains("This book is not issued", Desk("ShowIssueDetails", "CT05", true));
        }

        [Fact]
        public void RenewABookWithItsFinePartlyPaid()
        {
            SignedIn();
            // The renewal list shows the current fine as 2.00 and carries the issue id in the
            // row's title and the student id in the title of the cell before the name.
            string list = Desk("ShowIssueDetailsForRenewal", "CT08", Browser.Day());
            Assert.Contains("value='2.00'", list);
            int issueId = Id(list, "<tr title='(\\d+)'"), studentId = Id(list, "<td title='(\\d+)'>Yamini");
            // The arrays are parallel, one entry per issue. With a fine of 2 and "1" in the last
            // array, the student is left owing 1.00, as checked below.
            Assert.Equal("", Desk("BulkBookRenewal", new[] { issueId }, new[] { "2" }, new[] { studentId }, "", new[] { "1" }));
            list = Desk("ShowIssueDetailsNew", "CT08", "");
            Assert.Contains("<td>" + Browser.Day(30) + "</td><td align='right'>0</td>", list);   // due in the SW period from today, no fine
            Assert.Contains("Due Amount:&nbsp;1.00", Desk("GetStudentNew", "11521A0504"));
        }

        [Fact]
        public void RenewOneBookPayingItsFine()
        {
            SignedIn();
            // Looks up acc no 1007 by its number; its fine is 5.00.
            string details = Desk("ShowIssueDetailsForReturn", "1007", true);
            Assert.Contains("id='spnFine'>5.00<", details);
            // Renews using the issue id and the full fine of 5.
            Assert.Equal("", Desk("BookRenewal", Id(details, "spnIssueId'>(\\d+)<"), 5));
            Assert.Matches(">1007<.*>" + Regex.Escape(Browser.Day(60)) + "<", Desk("GetEmployee", "T101"));   // the staff period from today
        }

        [Fact]
        public void ReturnSeveralBooksAtOnce()
        {
            SignedIn();
            // The acc nos are given as a comma list with a space, and both are found.
            string list = Desk("ShowIssueDetailsNew", "CT09, CT10", "");
            // Each match captures, per issued row, the issue id from the row's title, a
            // one-character code and a numeric id, in the order BulkBookReturn expects them.
            var rows = Regex.Matches(list, "<tr title='(\\d+)'.*?<td title='(\\w)'[^>]*>[^<]*</td><td title='(\\d+)'", RegexOptions.Singleline);
            Assert.Equal(2, rows.Count);
            // BulkBookReturn takes parallel arrays with one entry per copy: the acc nos, two
            // arrays of zero amounts, empty text, and then the three values captured from each
            // row.
            Assert.Equal("", Desk("BulkBookReturn", new[] { "CT09", "CT10" }, new[] { "0", "0" }, new[] { "0", "0" }, new[] { "", "" },
                rows.Select(r => int.Parse(r.Groups[1].Value)).ToArray(), rows.Select(r => r.Groups[2].Value).ToArray(),
                rows.Select(r => int.Parse(r.Groups[3].Value)).ToArray(), ""));
            // The same message comes back whenever none of the listed numbers is out on issue,
            // with or without spaces after the commas.
            Assert.Equal("Acc.no is  not issued", Desk("ShowIssueDetailsNew", "CT09,CT10", ""));
        }

        // ---- the rules

        [Theory]
        [InlineData("CT03", "This is a reference book !")]
        [InlineData("CT11", "This book  issued to department !")]
        [InlineData("CT12", "This book send to binding !")]
        [InlineData("CT13", "This book damaged !")]
        [InlineData("CT04", "Already issued !")]
        [InlineData("ZZ99", "Invalid acc no")]
        [InlineData("CT06", "Strength of Materials~R K Bansal~Laxmi Publications~620.1 BAN~T")]
        public void OneCopyChecked(string accNo, string answer)
        {
            // A copy that can be issued answers title~author~publisher~class no~T; every other
            // case answers a fixed message.
            Assert.Equal(answer, Desk("GetBookDetails", accNo));
        }

        [Fact]
        public void OnlyFreeIssueCopiesAndOneCopyOfABookAreIssued()
        {
            SignedIn();
            // Id of the student with roll number 11521A0503, used for the requests that are meant
            // to be refused.
            int wahida = Id(Desk("GetStudentNew", "11521A0503"), "id='hdnId' value='(\\d+)'");
            // With no member (id 0) and no date, each acc no gets its own answer: a reference copy
            // gives a record ending in "~CT03~reference", and an issued copy gives a message.
            string[] answer = Call("GetBookDetailsNew", new[] { "CT03", "CT04" }, 0, "", "S", "").ToObject<string[]>();
            Assert.EndsWith("~CT03~reference", answer[0]);
            Assert.Equal("Acc.No. CT04: This book  is issued", answer[1]);
            // CT06 is refused for this student because the student already holds a copy of that
            // book.
            Assert.Equal(new[] { "Strength of Materials, R K Bansal, Laxmi Publications already issued" },
                Call("GetBookDetailsNew", new[] { "CT06" }, wahida, "", "S", "").ToObject<string[]>());
            // Two copies of the same book in one request: the first entry names both, and the
            // second is "-".
            answer = Call("GetBookDetailsNew", new[] { "CT01", "CT02" }, 0, "", "S", "").ToObject<string[]>();
            Assert.Equal(new[] { "Can't issue same book (CT01,CT02)", "-" }, answer);
            // IssueBook puts "Acc.No. X: " in front of the reason for the copy that failed.
            Assert.Equal("Acc.No. CT06: The same book is already issued", Desk("IssueBook", wahida, "CT06|", "B", "S", "", "", "", "", "", "|", "B"));
            Assert.Equal("Acc.No. CT03: This is a reference book !", Desk("IssueBook", wahida, "CT03|", "B", "S", "", "", "", "", "", "|", "G"));
            Assert.Contains("id='spnFine'>0<", Desk("ShowIssueDetails", "CT04", true));   // still out with Wahida, nothing issued
        }

        [Fact]
        public void BooksLimitPerCategory()
        {
            SignedIn();
            string student = Desk("GetStudentNew", "11521A0503");
            // The student's limits are shown per category and in total: Book Bank 4 and General 2
            // make 6.
            Assert.Contains("(Book Bank-4&nbsp;;General-2)", student);
            Assert.Contains(">6</span>", student);
            int wahida = Id(student, "id='hdnId' value='(\\d+)'");
            // The last argument selects the category. Under B, four copies are asked for against
            // the 3 that may still be issued, so the request is refused.
            Assert.Equal("Books limit exceeded: 3 more book(s) can be issued",
                Desk("IssueBook", wahida, "CT01|CT02|CT06|CT07|", "B", "S", "", "", "", "", "", "||||", "B"));
            // Under G, three copies are asked for against 2 remaining.
            Assert.Equal("Books limit exceeded: 2 more book(s) can be issued",
                Desk("IssueBook", wahida, "CT01|CT06|CT07|", "B", "S", "", "", "", "", "", "|||", "G"));
            int usha = Id(Desk("GetStudentNew", "11521A0501"), "id='hdnId' value='(\\d+)'");
            // Only the start of the message is checked for the other student.
            Assert.StartsWith("Books limit exceeded", Desk("IssueBook", usha, "CT02|CT06|CT11|CT12|", "G", "S", "", "", "", "", "", "||||", "G"));
        }

        [Fact]
        public void FineIsDaysPastTheDueDateTimesFinePerDay()
        {
            // Reads the open issue of CT04 without signing in, to get its issue id and due date.
            string details = Desk("ShowIssueDetails", "CT04", true);
            int issueId = Id(details, "spnIssueId'>(\\d+)<");
            DateTime due = DateTime.ParseExact(Find(details, "spnDueDate'>([^<]+)<"), "dd/MM/yyyy", CultureInfo.InvariantCulture);
            // On(n) gives the date n days after the due date, in the page's dd/MM/yyyy form.
            string On(int days) => due.AddDays(days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Each answer is "fine|period". On the due date it is 0|0; 3 days late gives a fine of
            // 3, so the fine runs at 1 per day.
            Assert.Equal("0|0", Desk("FineCalculate", 0, On(0), issueId));
            Assert.Equal("3|3 day(s)", Desk("FineCalculate", 0, On(3), issueId));
            // 40 days late gives a fine of 40, and the period is expected as 1 month and 10 days.
            Assert.Equal("40|1 month(s) and 10 day(s)", Desk("FineCalculate", 0, On(40), issueId));
            // Issue id 0 matches no issue.
            Assert.Equal("Invalid issue", Desk("FineCalculate", 0, On(1), 0));
        }

        [Fact]
        public void BlockedStudentGetsNoBookButIsShownWithTheBooksHeld()
        {
            // Signs in as the blocked student and checks that the student's own page lists a held
            // copy.
            browser.SignIn("11521A0505", "stud123");
            Assert.Contains(">BS08<", (string)browser.Ajax("library/studentsbooks.aspx", "Library_studentsbooks", "ShowStudentBookIssues"));
            // Signs out before the staff sign-in so the desk runs under a staff session.
            browser.Get("Signin.aspx?signout=1");
            SignedIn();
            Assert.Contains(">FA09<", Desk("GetStudent", "11521A0505"));
            int id = Id(Desk("GetStudentNew", "11521A0505"), "id='hdnId' value='(\\d+)'");
            // The issue is refused even though a due date and title are supplied for the copy.
            Assert.Equal("Book issue is blocked for this student", Desk("IssueBook", id, "CT02|", "G", "S", Browser.Day(), "", "Fluid Mechanics|", "",
                "11521A0505", Browser.Day(14) + "|", "G"));
        }

        [Fact]
        public void InvalidInputAndNoSession()
        {
            // The lookups below give their answers without any session.
            Assert.Contains("Invalid roll number", Desk("GetStudentNew", "ZZ"));
            Assert.Contains("Invalid employee code", Desk("GetEmployee", "T999"));
            Assert.Contains("Invalid acc no", Desk("ShowIssueDetails", "ZZ99", true));
            Assert.Contains("This book is not issued", Desk("ShowIssueDetailsForReturn", "CT06", true));
            Assert.Equal("Acc.no is  not issued", Desk("ShowIssueDetailsNew", "CT06,ZZ99", ""));
            // Each write is refused for want of a session, and the wording differs between
            // methods, down to the bare "SE" from BulkBookRenewal.
            Assert.Equal("Session expires, please log out and log in", Desk("IssueBook", 1, "CT06|", "G", "S", "", "", "", "", "", "|", "G"));
            Assert.Equal("Session expires, please logout and login",
                Desk("BulkBookReturn", new[] { "CT04" }, new[] { "0" }, new[] { "0" }, new[] { "" }, new[] { 1 }, new[] { "S" }, new[] { 1 }, ""));
            Assert.Equal("SE", Desk("BulkBookRenewal", new[] { 1 }, new[] { "0" }, new[] { 0 }, "", new[] { "0" }));
            // Real ids for CT04 are read first, so the return and renewal below are refused only
            // for the session.
            string details = Desk("ShowIssueDetails", "CT04", true);
            Assert.Equal("Session expires, please logout and login", Desk("BookReturn", Id(details, "spnId'>(\\d+)<"), "CT04", 0, 0,
                Find(details, "spnIssueDate'>([^<]+)<"), Id(details, "spnIssueId'>(\\d+)<"), true, Browser.Day(), "", ""));
            Assert.Equal("Session expires, please logout and login", Desk("BookRenewal", Id(details, "spnIssueId'>(\\d+)<"), 0));
            Assert.Contains(">CT04<", Desk("ShowIssueDetailsNew", "CT04", ""));   // still issued
        }
    }
}
