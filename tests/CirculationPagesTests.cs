/*
 * Drives the circulation pages: issue to staff, book return with fines, cross-check of a copy,
 * lost books, the books a signed-in student or staff member holds, the dues list and the issue
 * block. Each test works through Call, which sends a page-method request for a page under
 * library/. Find pulls ids out of the returned HTML so they can be passed to later calls. Issuing,
 * returning and replacing change the shared database, so steps within a test depend on the earlier
 * ones. Signing in as the librarian is needed for the return and the block.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Library.Tests
{
    /// <summary>Issue to staff, book return, cross-check, lost books, own books, dues and the issue block
    /// (sample rows of the "circulation pages" section: MBA Finance 2010 students, copies FA01-FA10 and BS01-BS10).</summary>
    [Collection("site")]
    public class CirculationPagesTests
    {
        /// <summary>
        /// site is used only for Sql in the markup test.
        /// </summary>
        readonly SiteFixture site;
        readonly Browser browser;
        public CirculationPagesTests(SiteFixture site) { this.site = site; browser = new Browser(site); }

        /// <summary>
        /// Prefixes "library/" to the page and returns the reply as a string.
        /// </summary>
        string Call(string page, string type, string method, params object[] args) =>
            (string)browser.Ajax("library/" + page, type, method, args);

        /// <summary>
        /// Returns the first capture group of the pattern. The assertion message carries the
        /// pattern and the whole HTML, so a failed lookup shows what came back.
        /// </summary>
        static string Find(string html, string pattern)
        {
            var m = Regex.Match(html, pattern);
            Assert.True(m.Success, pattern + " in " + html);
            return m.Groups[1].Value;
        }

        [Fact]
        public void BookIssuedToStaff()
        {
            // The lower-case code still finds the employee.
            string staff = Call("issuetostaff.aspx", "issuetostaff", "GetEmployee", "t102");
            Assert.Contains("Suresh Babu", staff);
            // The books limit travels in a hidden span.
            Assert.Contains("spnBooksLimit' style='display:none'>5<", staff);
            // Book details come back as title, author, publisher and call number, joined by '~'.
            Assert.Equal("Business Statistics~S P Gupta~Khanna Publishers~519.5 GUP", Call("issuetostaff.aspx", "issuetostaff", "GetBookDetails", "BS09"));
            Assert.Equal("This is reference book !", Call("issuetostaff.aspx", "issuetostaff", "GetBookDetails", "1016"));
            // The staff id is taken from the hidden field, and acc nos are sent ending in '|'. An
            // empty reply means the issue went through; the next check finds BS09 in T102's list.
            Assert.Equal("", Call("issuetostaff.aspx", "issuetostaff", "IssueBook", int.Parse(Find(staff, "hdnStaffId' value='(\\d+)'")), "BS09|"));
            Assert.Matches("<td>BS09</td><td>Business Statistics</td>", Call("issuetostaff.aspx", "issuetostaff", "GetEmployee", "T102"));
            Assert.Contains("Invalid employee code", Call("issuetostaff.aspx", "issuetostaff", "GetEmployee", "X999"));
        }

        [Fact]
        public void BookReturnedWithItsFine()
        {
            // BS03 is nine days past its due date: fine 9 × 1.00
            string details = Call("bookreturn.aspx", "Library_bookreturn", "ShowIssueDetails", "BS03", true);
            Assert.Contains("Imran Khan", details);
            Assert.Contains("<span id='spnDays'>9 day(s)</span>", details);
            Assert.Contains(">FA03<", details);   // the other book held
            // The ids read from the details are passed back to the fine and return calls.
            int studentId = int.Parse(Find(details, "spnId'>(\\d+)<")), issueId = int.Parse(Find(details, "spnIssueId'>(\\d+)<"));
            string due = Find(details, "spnDueDate'>([^<]+)<");
            // Moves the due date three days later, in the page's dd/MM/yyyy form, so the fine is 3
            // × 1.00 and the reply reads "3|3 day(s)": amount and days split by '|'.
            string threeDaysLate = System.DateTime.ParseExact(due, "dd/MM/yyyy", null).AddDays(3).ToString("dd/MM/yyyy");
            Assert.Equal("3|3 day(s)", Call("bookreturn.aspx", "Library_bookreturn", "FineCalculate", studentId, threeDaysLate, issueId));
            // The return is refused until someone signs in; the identical call after signing in as
            // N001 succeeds.
            Assert.Equal("Session expires, please logout and login", Call("bookreturn.aspx", "Library_bookreturn", "BookReturn", studentId, "BS03", 9, 5,
                Find(details, "spnIssueDate'>([^<]+)<"), issueId, true, "", "10521A0403", due));
            browser.SignIn("N001", "lib123");
            Assert.Equal("", Call("bookreturn.aspx", "Library_bookreturn", "BookReturn", studentId, "BS03", 9, 5,
                Find(details, "spnIssueDate'>([^<]+)<"), issueId, true, "", "10521A0403", due));
            // Once returned, BS03 has no open issue.
            Assert.Contains("This book is not issued", Call("bookreturn.aspx", "Library_bookreturn", "ShowIssueDetails", "BS03", true));
        }

        [Fact]
        public void CrossCheckShowsTheShelfStatusOrTheHolder()
        {
            string Check(string acc) => Call("crosscheck.aspx", "Library_crosscheck", "ShowIssueDetails", acc);
            Assert.Contains("<td align='left'>Available</td>", Check("1002"));
            Assert.Contains("Issued to department Electronics", Check("1011"));
            string student = Check("FA04");
            Assert.Contains("Jyothi Swaroop", student);
            Assert.Contains(">BS04<", student);
            Assert.Contains("Suresh Babu", Check("FA08"));
            Assert.Contains("Invalid acc.no", Check("99999"));
        }

        [Fact]
        public void LostBookReplacedAndNotReplaced()
        {
            // The student id and the ids of both issued copies are read from this page for the
            // later calls.
            string student = Call("lostbook.aspx", "lostbook", "FillStudent", "10/407");
            Assert.Contains("Mohan Das", student);
            int studentId = int.Parse(Find(student, "spnStudentId'>(\\d+)<"));
            int fa07 = int.Parse(Find(student, "GetBookDetails\\((\\d+),this\\)' class='spanLink'>FA07<"));
            int bs07 = int.Parse(Find(student, "GetBookDetails\\((\\d+),this\\)' class='spanLink'>BS07<"));

            // FA07 is four days overdue: fine 4, replacement charges 50
            string book = Call("lostbook.aspx", "lostbook", "GetBookDetails", fa07, "FA07", "G");
            Assert.Contains("<span id='spnCost'>450.00</span>", book);
            // The reply carries id, acc no, days of fine and replacement charges, split by '*'.
            // BS07 is not overdue, so its fine part is 0.
            Assert.Contains(fa07 + "*FA07*4*50<", book);
            Assert.Contains(bs07 + "*BS07*0*50<", Call("lostbook.aspx", "lostbook", "GetBookDetails", bs07, "BS07", "G"));

            // FA07 is replaced (true) with fine 4 and charges 50, totalling 54; BS07 is then
            // closed as not replaced (false).
            Assert.Equal("", Call("lostbook.aspx", "lostbook", "bookReplace", studentId, fa07, "FA07", true, 4, 50, 54));
            Assert.Equal("", Call("lostbook.aspx", "lostbook", "bookReplace", studentId, bs07, "BS07", false, 0, 50, 430));
            // Both books are closed out, so the student holds none.
            Assert.Contains("No books are issued to this student", Call("lostbook.aspx", "lostbook", "FillStudent", "10521A0407"));
            // The replaced copy is back on the shelf, while the copy that was not replaced is
            // marked Lost.
            Assert.Contains("Book status</td><td>:</td><td align='left'>Available", Call("crosscheck.aspx", "Library_crosscheck", "ShowIssueDetails", "FA07"));
            Assert.Contains("Book status</td><td>:</td><td align='left'>Lost", Call("crosscheck.aspx", "Library_crosscheck", "ShowIssueDetails", "BS07"));
            Assert.Contains("Invalid roll number", Call("lostbook.aspx", "lostbook", "FillStudent", "10/499"));
        }

        [Fact]
        public void StudentSeesOwnBooksWithFinesAndDues()
        {
            // With no one signed in, the method answers "SE" instead of a list.
            Assert.Equal("SE", Call("studentsbooks.aspx", "Library_studentsbooks", "ShowStudentBookIssues"));
            browser.SignIn("10521A0401", "stud123");
            // The list is for the signed-in student.
            string books = Call("studentsbooks.aspx", "Library_studentsbooks", "ShowStudentBookIssues");
            Assert.Contains("Due Amount:&nbsp;25.00", books);
            Assert.Contains("Financial Accounting-657 MAH", books);
            // FA01 and BS01 due 7 days ago: fines 7.00 each, with the due amount 39.00
            Assert.Contains("<b>Total Fine</b></td><td align='right' ><b>39.00</b>", books);
        }

        [Fact]
        public void StaffSeesOwnBooks()
        {
            browser.SignIn("T102", "staff123");
            // staffissuebooks shows the issues of the signed-in staff member.
            Assert.Matches("<td>FA08</td><td>Financial Accounting</td>", browser.Get("library/staffissuebooks.aspx"));
        }

        [Fact]
        public void TitleWithMarkupCharactersIsShownAsText()
        {
            // Every circulation view below must encode the brackets. The finally block restores
            // the title by matching the changed one.
            site.Sql("UPDATE tblLibraryTitles SET title = 'Financial Accounting <Revised>' WHERE title = 'Financial Accounting'");
            try
            {
                const string shown = ">Financial Accounting &lt;Revised&gt;";
                Assert.Contains(shown, Call("StudentDues.aspx", "StudentDues", "getStdDues"));
                Assert.Contains(shown, Call("issuetostaff.aspx", "issuetostaff", "GetEmployee", "T102"));
                Assert.Contains(shown, Call("crosscheck.aspx", "Library_crosscheck", "ShowIssueDetails", "FA10"));
                Assert.Contains(shown, Call("bookreturn.aspx", "Library_bookreturn", "ShowIssueDetails", "FA04", true));
                Assert.Contains(shown, Call("LibCirculation.aspx", "Library_LibCirculation", "ShowIssueDetails", "FA05", true));
                // Signs in only before the own-books view, since the views above answer without a
                // sign-in.
                browser.SignIn("10521A0401", "stud123");
                Assert.Contains(shown, Call("studentsbooks.aspx", "Library_studentsbooks", "ShowStudentBookIssues"));
            }
            finally
            {
                site.Sql("UPDATE tblLibraryTitles SET title = 'Financial Accounting' WHERE title = 'Financial Accounting <Revised>'");
            }
        }

        [Fact]
        public void DuesListShowsTenRowsAPage()
        {
            string dues = Call("StudentDues.aspx", "StudentDues", "getStdDues");
            // Exactly ten rows are shown and the rest are hidden, so more than ten overdue issues
            // exist.
            Assert.Equal(10, Regex.Matches(dues, "display:block").Count);
            Assert.True(Regex.Matches(dues, "display:none").Count > 0);
            // the longest overdue first: FA06, due 12 days ago, before FA01, due 7 days ago
            Assert.True(dues.IndexOf("<td>FA06</td>") < dues.IndexOf("<td>FA01</td>"));
            // FA06's row ends with 12, the days it is overdue.
            Assert.Matches("<td>FA06</td>((?!</tr>).)*<td>12</td></tr>", dues);
        }

        [Fact]
        public void BlockedStudentIsRefusedAtIssueUntilUnblocked()
        {
            // Lists the students the block page shows for its fixed arguments.
            string Students() => Call("blockissue.aspx", "Library_blockissue", "FillStudentsList", 2, 2010, 4, 1);
            // The student's id is the value of the checkbox in her roll number's row.
            int nirmala = int.Parse(Find(Students(), "value='(\\d+)'  onclick=[^>]*/></td><td align='center'>10521A0408<"));
            string today = Browser.Day();
            // ZZ99 is not a valid acc no. While the student is blocked, the refusal must come from
            // the block check; after unblocking, the same call fails on the acc no instead.
            string Desk() => Call("LibCirculation.aspx", "Library_LibCirculation", "IssueBook", nirmala, "ZZ99|", "G", "S", today, "", "", "",
                "10521A0408", today + "|", "G");
            browser.SignIn("N001", "lib123");
            try
            {
                // Blocks only this student, after which her checkbox shows checked.
                Assert.Equal("", Call("blockissue.aspx", "Library_blockissue", "BlockUnBlock", 2, 4, 2010, 1, new[] { nirmala }));
                Assert.Contains("value='" + nirmala + "' checked='checked'", Students());
                Assert.Equal("Book issue is blocked for this student", Desk());
            }
            finally
            {
                // Posting an empty list unblocks her. It runs in finally, so the block is lifted
                // even if a check above fails.
                Assert.Equal("", Call("blockissue.aspx", "Library_blockissue", "BlockUnBlock", 2, 4, 2010, 1, new int[0]));
            }
            Assert.DoesNotContain("checked='checked'", Students());
            Assert.Equal("Acc.No. ZZ99: Invalid acc no", Desk());
        }
    }
}
