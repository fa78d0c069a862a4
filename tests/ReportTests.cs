/*
 * Checks the library's report pages (best users, book bank students, approved projects and the
 * journals list) and the journal-edit page's Ajax methods, all against the sample rows. Helper
 * methods wrap each page's Ajax call with its fixed arguments, so each test passes only what
 * varies. The journal-edit tests write rows: a saved issue is read back through BindVolume and
 * ShowAccessions, on a journal that no other test enters, so the expected counts do not depend on
 * the order the tests run in.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Library.Tests
{
    [Collection("site")]
    public class ReportTests
    {
        readonly Browser browser;
        public ReportTests(SiteFixture site) { browser = new Browser(site); }

        /// <summary>
        /// The type letter picks the report: B for most books taken, F for no fine.
        /// </summary>
        string BestUsers(string type) =>
            (string)browser.Ajax("library/libbestuser.aspx", "Library_libbestuser", "ShowNoReport", type);

        [Fact]
        public void BestUserOfMaxBooksIsTheTopStudentOfEachBranchAndSemester()
        {
            string html = BestUsers("B");
            Assert.Contains("BEST USER (Max.Books Taken)", html);
            Assert.Contains(">09521A0201<", html);   // the only MECH III student
            Assert.DoesNotContain(">08521A0104<", html); // took no book
        }

        [Fact]
        public void BestUsersWithNoFineLeaveOutFinedAndOverdueStudents()
        {
            string html = BestUsers("F");
            Assert.Contains("NO FINE", html);
            Assert.Contains(">08521A0102<", html);    // returned on time
            Assert.DoesNotContain(">08521A0103<", html); // paid a fine
            Assert.DoesNotContain(">08521A0101<", html); // a book overdue
            Assert.DoesNotContain(">08521A0104<", html); // took no book
        }

        /// <summary>
        /// The arguments are the course id 1, branch, semester and batch filters, the course name,
        /// parallel batch and semester arrays, and parallel branch ids and names.
        /// </summary>
        string BookBank(int branchId, int semesterId, int batch, int[] batches, string[] semesters) =>
            (string)browser.Ajax("library/rptbookbank.aspx", "Library_rptbookbank", "BookBankStudentsReport",
                1, branchId, semesterId, batch, "B.Tech", batches, semesters, new[] { 1, 2, 3 }, new[] { "CSE", "ECE", "MECH" });

        [Fact]
        public void BookBankStudentsByBatchAndBranch()
        {
            // With all three filters at 0, no filtering applies and both the MECH and CSE groups
            // appear; each heading reads semester(batch), branch.
            string html = BookBank(0, 0, 0, new[] { 2009, 2008 }, new[] { "III", "V" });
            Assert.Contains("B.Tech BOOK BANK STUDENTS", html);
            Assert.Contains("III(2009), MECH", html);
            Assert.Contains("V(2008), CSE", html);
            // The 2009 student is listed before the 2008 one.
            Assert.True(html.IndexOf("09521A0201") < html.IndexOf("08521A0102"));
            Assert.DoesNotContain("08521A0101", html); // general category
            // Semester 3 with batch 2009 keeps only that group.
            html = BookBank(0, 3, 2009, new[] { 2009 }, new[] { "III" });
            Assert.Contains("09521A0201", html);
            Assert.DoesNotContain("08521A0102", html);
        }

        [Fact]
        public void BookBankPageListsTheBranchesAndBatchesOfEachCourse()
        {
            string html = browser.Get("library/rptbookbank.aspx");
            // Each branch option carries a class naming its course number.
            Assert.Contains("<option class=\"c1\" value=\"1\">CSE</option>", html);
            Assert.Contains("<option class=\"c2\" value=\"4\">Finance</option>", html);
            // Batch options carry their semester id and semester name as data attributes.
            Assert.Matches("value=\"2008\" data-semesterid=\"5\"\\s+data-semester=\"V\">2008 - V<", html);
        }

        [Fact]
        public void ProjectsListShowsTheApprovedProjectsOfTheBatchBranchAndType()
        {
            Assert.Contains(">CSE</option>", (string)browser.Ajax("library/projectslist.aspx", "projectslist", "FillBranches", 1));
            int year = Browser.Today.Year;
            // The arguments are course 1, this year's batch, branch id 1 with its name, and type
            // "M".
            string html = (string)browser.Ajax("library/projectslist.aspx", "projectslist", "ShowReport", 1, year, 1, "CSE", "M");
            Assert.Contains("DEPARTMENT OF CSE<br/>APPROVED PROJECTS  Batch :" + year, html);
            // A project lists each member in its own div within one cell.
            Assert.Contains("<td class='cellBorder'>PR101</td><td align='left' class='cellBorder'><div>Anil Kumar</div><div>Bhavani Rao</div>", html);
            Assert.Contains("Online Examination System</td><td class='cellBorder'>Ravi Shankar", html);
            Assert.DoesNotContain("PR103", html);            // a mini project
            Assert.DoesNotContain("Smart Attendance", html); // not approved
            Assert.DoesNotContain("PR090", html);            // last year's
            Assert.DoesNotContain("PR104", html);            // ECE
        }

        string Journals(string entryType, string coverage, string category) =>
            (string)browser.Ajax("library/journalsearch.aspx", "Library_journalsearch", "ShowReport", entryType, coverage, category);

        [Fact]
        public void JournalsListGroupsJournalsAndMagazinesOfTheCoverageAndCategory()
        {
            // With "-" for the entry type, journals and magazines both appear, each heading
            // printed before its entries.
            string html = Journals("-", "I", "G");
            Assert.Contains("LIST OF JOURNALS AND MAGAZINES", html);
            Assert.True(html.IndexOf("NATIONAL GENERAL JOURNALS") < html.IndexOf("JOURNAL OF INDIAN MANAGEMENT"));
            Assert.True(html.IndexOf("NATIONAL GENERAL MAZAGINES") < html.IndexOf("FRONTLINE"));
            Assert.DoesNotContain("CSI", html);
            // JL keeps only journals, so no magazine heading appears.
            html = Journals("JL", "F", "T");
            Assert.Contains("IEEE TRANSACTIONS ON COMPUTERS", html);
            Assert.DoesNotContain("MAZAGINES", html);
            Assert.Contains("No data found", Journals("NP", "F", "T"));
        }

        const string JournalEdit = "library/journaledit.aspx";
        /// <summary>
        /// The journal-edit methods answer arrays of strings.
        /// </summary>
        string[] Call(string method, params object[] args) =>
            browser.Ajax(JournalEdit, "Library_journaledit", method, args).ToObject<string[]>();

        [Fact]
        public void JournalEditListsThePeriodicalsOfTheDepartmentChosen()
        {
            string html = browser.Get(JournalEdit);
            Assert.Contains(">CSI Communications</option>", html);
            // Posts back with ddlDept set to 3 and named as the event target; Browser.Name finds
            // the control's full name in the HTML.
            html = browser.PostBack(JournalEdit, html, new Dictionary<string, string> { [Browser.Name(html, "ddlDept")] = "3" },
                Browser.Name(html, "ddlDept"));
            Assert.Contains("<option value=\"4\">Indian Journal of Mechanical Engineering</option>", html);
            Assert.DoesNotContain("CSI Communications", html);
        }

        [Fact]
        public void BindVolumeGivesTheLatestVolumeAndTheIssuesReceived()
        {
            // The answer holds the latest volume, the volumes list with the newest first, and the
            // issues table.
            string[] result = Call("BindVolume", 1);
            Assert.Equal("76", result[0]);
            Assert.True(result[1].IndexOf(">76<") < result[1].IndexOf(">75<"));
            Assert.Matches(">76</td><td[^>]*>[0-9/]+</td><td[^>]*>[0-9/]+</td><td[^>]*>2</td><td[^>]*>3</td><td[^>]*>2</td><td[^>]*>4</td><td[^>]*>4</td>", result[2]);
            Assert.Equal("1", Call("BindVolume", 7)[0]); // nothing received yet, nor entered by a test
        }

        [Fact]
        public void JournalIssueIsEnteredWithItsAccessionsAndFoundBySerialNo()
        {
            // the Mechanical department's journal, which no other test enters
            string[] saved = Call("Save", 4, "12", "01/11/2025", "15/11/2025", 3, 3);
            Assert.Equal("", saved[0]);
            Assert.Matches("<td[^>]*>1</td><td[^>]*>(\\d+)</td><td[^>]*>Y</td>.*<td[^>]*>3</td><td[^>]*>\\d+</td><td[^>]*>N</td>", saved[1]);
            string[] bound = Call("BindVolume", 4);
            Assert.Equal("12", bound[0]);
            // BindVolume now reports volume 12 with 3, and the issue table shows the year span and
            // the second date.
            Assert.Contains(">12</td><td class='cellBorder' style='width:14%'>3</td>", bound[1]);
            Assert.Contains(">2025-26</td>", bound[2]);
            Assert.Contains(">15/11/2025</td>", bound[2]);
            // Searching journal 4 by serial no 3 returns the same two tables.
            string[] found = Call("ShowAccessions", 4, 3);
            Assert.Equal(saved[1], found[0]);
            Assert.Equal(bound[2], found[1]);
            // Saving the same serial no again is refused.
            Assert.Contains("already entered", Call("Save", 4, "12", "01/12/2025", "15/12/2025", 3, 1)[0]);
        }

        [Fact]
        public void JournalIssueNeedsValidDatesAndSearchSaysWhenNothingIsFound()
        {
            // 31/02/2025 is not a real date, so the save is refused.
            Assert.Equal("Enter the dates as dd/mm/yyyy", Call("Save", 2, "9", "31/02/2025", "15/11/2025", 1, 1)[0]);
            Assert.Contains("No accessions for Serial No 1", Call("ShowAccessions", 2, 1)[0]);
        }
    }
}
