/*
 * Exercises the library acquisition pages through a Browser tied to the shared SiteFixture:
 * purchase orders generated from requisitions, the budget report, and the expense entry form. Page
 * methods are reached through browser.Ajax with a page path, a type name and arguments. The
 * expense page is driven by full postbacks that Post builds from the previous response's HTML, so
 * each step must start from the page the last step returned. Several tests write to the shared
 * database, and those that rename rows put the names back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Library.Tests
{
    /// <summary>
    /// Every class in the "site" collection shares one SiteFixture, and xUnit runs the tests of one
    /// collection one after another, which matters because these tests change the same database.
    /// </summary>
    [Collection("site")]
    public class AcquisitionTests
    {
        const string PoPage = "library/libpogenerate.aspx", PoType = "Library_libpogenerate";
        const string BudgetPage = "library/libbudgetreport.aspx", BudgetType = "Library_libbudgetreport";
        const string ExpPage = "library/libexpend.aspx";
        readonly SiteFixture site;
        readonly Browser browser;
        public AcquisitionTests(SiteFixture site) { this.site = site; browser = new Browser(site); }

        string Requisitions() => (string)browser.Ajax(PoPage, PoType, "ShowRequisitions");

        /// <summary>
        /// Sends a single order line built from the numbers given. The title text is "Title" plus
        /// the title id and the authors string is sent twice, so title 3 with authors "3," shows in
        /// the order as "Title3 ( 3, ; Publisher )" with quantity 7. The order date is fixed.
        /// </summary>
        string GeneratePO(string poNo, int requisition, int title, int publisher, string authors, int qty) =>
            (string)browser.Ajax(PoPage, PoType, "GeneratePO", poNo, "01/06/2024", "", 1, new[] { title }, new[] { publisher },
                new[] { authors }, new[] { qty }, new[] { "Title" + title }, new[] { authors }, new[] { "Publisher" }, requisition);

        [Fact]
        public void RequisitionBecomesPurchaseOrderAndLeavesThePendingList()
        {
            Assert.Contains(">Book Palace</option>", browser.Get(PoPage));
            Assert.Contains("Suresh Babu", Requisitions());        // requisition 2 (ECE)
            string order = GeneratePO("TST/PO/1", 2, 3, 3, "3,", 7);
            Assert.Contains("id='tblReport'", order);
            Assert.Contains("Title3 ( 3, ; Publisher )</td><td>7</td>", order);
            Assert.Contains("01-Jun-2024", order);
            // Read again after the order, so the list reflects the requisition that was just
            // turned into an order.
            string list = Requisitions();
            Assert.DoesNotContain("Suresh Babu", list);
            Assert.DoesNotContain("Mechanical", list);               // requisition 3 had its order already
        }

        [Fact]
        public void RequisitionDetailsGiveCopiesHeldAndTheBalanceToOrder()
        {
            string html = (string)browser.Ajax(PoPage, PoType, "ShowRequisitionDetails", 1);
            // The details table carries the requisition number asked for (1) in its title
            // attribute.
            Assert.Contains("id='tblDetails' cellspacing='0' class='popupTable' width='100%' title='1'", html);
            // Data Structures: 5 asked, 4 copies (1001-1004) -> 1; Computer Networks: 2 asked, 2 held -> nothing to order
            Assert.Contains("<td align='right'>5</td><td align='right'>4</td><td align='right'><input type='text' value='1'", html);
            // When nothing is left to order, the input starts with a style attribute instead of a
            // value, which separates this row from the one above.
            Assert.Contains("<td align='right'>2</td><td align='right'>2</td><td align='right'><input type='text' style", html);
            Assert.Contains("<td title='2,7,'>Abraham Silberschatz,Henry Korth,</td>", html);
        }

        [Fact]
        public void DepartmentAndTitleWithMarkupCharactersAreShownAsText()
        {
            // Names with angle brackets check that the pages encode text. The finally block
            // restores both rows so later tests in the collection see the usual names.
            site.Sql("UPDATE tblDepartments SET departmentname = 'Computer Science <CSE>' WHERE departmentid = 1;" +
                "UPDATE tblLibraryTitles SET title = 'Data Structures <Revised>' WHERE titleid = 1");
            try
            {
                Assert.Contains(">Computer Science &lt;CSE&gt;<", Requisitions());
                Assert.Contains(">Data Structures &lt;Revised&gt;<", (string)browser.Ajax(PoPage, PoType, "ShowRequisitionDetails", 1));
            }
            finally
            {
                site.Sql("UPDATE tblDepartments SET departmentname = 'Computer Science' WHERE departmentid = 1;" +
                    "UPDATE tblLibraryTitles SET title = 'Data Structures' WHERE titleid = 1");
            }
        }

        [Fact]
        public void PurchaseOrderWithATakenNumberGivesTheMessageAndKeepsTheRequisition()
        {
            // LIB/PO/001 is already taken, so no report table comes back and the answer names the
            // pono field instead; the requisition must stay pending.
            string answer = GeneratePO("LIB/PO/001", 1, 1, 1, "1,", 1);
            Assert.DoesNotContain("tblReport", answer);
            Assert.Contains("pono", answer);
            Assert.Contains("Ravi Shankar", Requisitions());        // requisition 1 still waits
        }

        /// <summary>
        /// Passes only the first letter of areaName, so "All" is sent as "A" and "Journals" as "J";
        /// an empty areaName would make Substring throw.
        /// </summary>
        string Report(string from, string to, int area, string areaName, string type) =>
            (string)browser.Ajax(BudgetPage, BudgetType, "ShowReport", from, to, area, areaName.Substring(0, 1), type);

        /// <summary>
        /// Builds the exact cell markup of an opening or closing balance row, so an assertion
        /// matches the label and the amount together.
        /// </summary>
        static string Balance(string which, string amount) => which + " Balance</td><td align='right'>" + amount + "</td>";

        [Fact]
        public void BudgetReportOfAllAreasGivesDailyTotalsAndRunningBalance()
        {
            Assert.Contains("<option value=\"202\">Journals</option>", browser.Get(BudgetPage));
            // from 50 days back: 100000 received before; then -12000, +40000 (two grants a day), -8000, -8500, +10000
            string html = Report(Browser.Day(-50), Browser.Day(-4), 0, "All", "D");
            Assert.Contains(Balance("Opening", "100000.00"), html);
            // Running balance: 100000 opening, less 12000 gives 88000, plus the day's 40000 gives
            // the 128000 shown here.
            Assert.Contains("<td align='right'>40000.00</td><td></td><td align='right'>128000.00</td>", html);
            // Continuing, 128000 less 8000 gives 120000, and less 8500 gives 111500.
            Assert.Contains("<td></td><td align='right'>8500.00</td><td align='right'>111500.00</td>", html);
            // Adding the last 10000 to 111500 gives the closing 121500.
            Assert.Contains(Balance("Closing", "121500.00"), html);
        }

        [Fact]
        public void BudgetReportOfAnAreaWithCompleteDetailsGivesEachEntry()
        {
            string html = Report(Browser.Day(-50), Browser.Day(-4), 202, "Journals", "C");
            // Journals had no entries before the range, so its opening balance prints as ".00".
            Assert.Contains(Balance("Opening", ".00"), html);
            Assert.Contains("<td align='right'>15000.00</td><td></td><td align='right'>15000.00</td>", html);
            Assert.Contains("<td></td><td align='right'>6000.00</td><td align='right'>9000.00</td>", html);
            // 15000 received, less 6000 gives 9000, less 2500 gives 6500, which is also the
            // closing balance.
            Assert.Contains("<td></td><td align='right'>2500.00</td><td align='right'>6500.00</td>", html);
            Assert.Contains(Balance("Closing", "6500.00"), html);
        }

        /// <summary>
        /// Builds a postback form where each key in fields is a short control id, swapped for the
        /// full form name that Browser.Name finds in html. A non-empty target becomes the
        /// placeholder-qualified control name used as the event target; an empty one posts with no
        /// target, as a button click does. __EVENTARGUMENT is always set and is empty by default.
        /// </summary>
        string Post(string html, Dictionary<string, string> fields, string target = "", string argument = "")
        {
            var form = new Dictionary<string, string> { ["__EVENTARGUMENT"] = argument };
            foreach (var f in fields)
                form[Browser.Name(html, f.Key)] = f.Value;
            return browser.PostBack(ExpPage, html, form, target == "" ? "" : "ctl00$CapPlaceHolder$" + target);
        }

        /// <summary>
        /// Reads the Magazines (area 203) closing balance for the test's own date range. The
        /// expense test expects it to move only with the entry that test adds. An empty string
        /// comes back if the closing pattern is not found.
        /// </summary>
        string ClosingOf2099() => Regex.Match(Report("14/06/2099", "16/06/2099", 203, "Magazines", "D"),
            "Closing Balance</td><td align='right'>([^<]*)<").Groups[1].Value;

        [Fact]
        public void ExpenseIsAddedEditedAndDeletedInTheListAndTheBudgetReport()
        {
            // Sent with every post so the list keeps showing that range; new(range) copies it,
            // leaving range itself unchanged.
            var range = new Dictionary<string, string> { ["txtFrom"] = "14/06/2099", ["txtTo"] = "16/06/2099" };
            string html = Post(browser.Get(ExpPage), new() { ["btnNew"] = "New" });
            Assert.Contains("divNew\" style=\"display:block", html);
            html = Post(html, new(range) { ["txtDate"] = "15/06/2099", ["txtAmount"] = "750.25", ["ddlArea"] = "203",
                ["Coverage"] = "radFor", ["txtRemarks"] = "Test magazine", ["btnSave"] = "Save" });
            Assert.Contains("Transaction completed successfully", html);
            Assert.Matches("15/06/2099</td><td[^>]*>750.25</td><td>\\s*Magazines", html);
            // One expense of 750.25 in the range gives a closing balance of -750.25.
            Assert.Equal("-750.25", ClosingOf2099());

            // Posts the grid's row command "E$0" for the first row, which opens that row for
            // editing with its stored values.
            html = Post(html, range, "gvResult", "E$0");
            Assert.Contains("value=\"750.25\"", html);
            Assert.Contains("value=\"Update\"", html);
            Assert.Matches("id=\"[^\"]*radFor\"[^>]*checked", html);     // stored with coverage F
            // A second Browser posts New between this Edit and its Update. The Update below must
            // still change the row being edited, so 1000.00 replaces 750.25.
            var other = new Browser(site);                                 // another user starts a new entry meanwhile
            string page = other.Get(ExpPage);
            other.PostBack(ExpPage, page, new Dictionary<string, string> { [Browser.Name(page, "btnNew")] = "New" });
            html = Post(html, new(range) { ["txtAmount"] = "1000", ["btnSave"] = "Update" });
            Assert.Contains(">1000.00</td>", html);
            Assert.DoesNotContain(">750.25</td>", html);
            // The amount is replaced, not added: the closing balance goes from -750.25 to
            // -1000.00.
            Assert.Equal("-1000.00", ClosingOf2099());

            // "D$0" deletes the first row; with nothing left in the range, the closing balance
            // returns to ".00".
            html = Post(html, range, "gvResult", "D$0");
            Assert.Contains("Expense entry deleted successfully", html);
            Assert.Contains("No expenses in these dates", html);
            Assert.Equal(".00", ClosingOf2099());
        }

        [Fact]
        public void EditShowsTheRowsOwnCoverageAfterAnotherRowsEdit()
        {
            // IEEE journals (F) and Indian journals (I): the browser posts the first edit's radio button with the second Edit
            var range = new Dictionary<string, string> { ["txtFrom"] = Browser.Day(-10), ["txtTo"] = Browser.Day(-10) };
            // Searching first fills the grid for that single day, so rows 0 and 1 exist for the
            // Edit commands below.
            string html = Post(browser.Get(ExpPage), new(range) { ["btnSearch"] = "Search" });
            html = Post(html, range, "gvResult", "E$0");
            Assert.Matches("id=\"[^\"]*radFor\"[^>]*checked", html);
            // Row 1 is stored with coverage I, so its radInd must be checked even though the post
            // still carries radFor from row 0's form.
            html = Post(html, new(range) { ["Coverage"] = "radFor" }, "gvResult", "E$1");
            Assert.Matches("id=\"[^\"]*radInd\"[^>]*checked", html);
            Assert.DoesNotMatch("id=\"[^\"]*radFor\"[^>]*checked", html);
        }

        [Theory]
        [InlineData("1", "trArea")]
        [InlineData("202", "trCoverage")]
        public void AreaChoiceShowsItsOptions(string area, string shown)
        {
            // Posting with ddlArea as the event target runs its change handler. Area 1 must show
            // trArea and hide trCoverage; area 202 does the reverse.
            string html = Post(browser.Get(ExpPage), new() { ["ddlArea"] = area }, "ddlArea");
            string hidden = shown == "trArea" ? "trCoverage" : "trArea";
            Assert.Matches(shown + "\" style=\"display:block", html);
            Assert.Matches(hidden + "\" style=\"display:none", html);
        }

        [Fact]
        public void CancelHidesTheNewForm()
        {
            string html = Post(browser.Get(ExpPage), new() { ["btnNew"] = "New" });
            Assert.Contains("divNew\" style=\"display:block", html);
            // Posted from the page where the form is open, so it is Cancel that closes it.
            html = Post(html, new() { ["btnCancel"] = "Cancel" });
            Assert.Contains("divNew\" style=\"display:none", html);
        }

        [Fact]
        public void SaveWithNoAmountIsStoppedByThePagesMessage()
        {
            // a browser that runs scripts gets the required-amount check of the Save button's group
            using var client = new HttpClient();
            // Sends a browser-like User-Agent so the page renders its client-side validation
            // script, which the checks below read.
            client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0 Safari/537.36");
            // .Result blocks until the page is read; the test only inspects the markup and never
            // clicks Save.
            string html = client.GetStringAsync(site.BaseUrl + ExpPage).Result;
            Assert.Contains(">Enter the amount</span>", html);
            Assert.Contains("reqAmount.controltovalidate = \"ctl00_CapPlaceHolder_txtAmount\"", html);
            Assert.Contains("reqAmount.validationGroup = \"New\"", html);
            // The Save button's onclick passes the validation group "New", which ties it to the
            // required-amount check above.
            Assert.Matches("name=\"[^\"]*btnSave\"[^>]*onclick=\"[^\"]*&quot;New&quot;", html);
        }
    }
}
