/*
 * Covers sign-in and sign-out, the error member of an Ajax answer, and several read-only library
 * pages, each test using a fresh Browser over the shared site.
 */
using System.Collections.Generic;
using Xunit;

namespace Library.Tests
{
    [Collection("site")]
    public class FoundationTests
    {
        readonly Browser browser;
        public FoundationTests(SiteFixture site) { browser = new Browser(site); }

        [Fact]
        public void StaffSignInShowsTheMenuAndSignOutEndsIt()
        {
            // SignIn returns the HTML of the page reached after signing in.
            string html = browser.SignIn("N001", "lib123");
            Assert.Contains("Signed in as Lakshmi Devi (N001)", html);
            Assert.Contains("library/LibCirculation.aspx", html);
            Assert.Contains("Sign out", html);
            html = browser.Get("Signin.aspx?signout=1");
            // After sign-out, the sign-in form with its txtCode field is shown again.
            Assert.Contains("txtCode", html);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.Contains("Invalid roll number / staff code or password", browser.SignIn("N001", "wrong"));
        }

        [Fact]
        public void AjaxErrorComesBackAsError()
        {
            // a bad status character makes the page's own char.Parse throw
            var answer = browser.AjaxAnswer("library/rptbookstatus.aspx", "Library_rptbookstatus", "ShowBooks", "", "x");
            // AjaxAnswer returns the whole JSON object, so the error member can be inspected
            // directly.
            Assert.NotEqual(Newtonsoft.Json.Linq.JTokenType.Null, answer["error"].Type);
        }

        [Fact]
        public void MissingAccessionsListsTheGapsInTheSequence()
        {
            string html = browser.Get("library/missingaccnos.aspx");
            // Each missing acc no is listed followed by a comma; 1009 exists, so it is not listed.
            Assert.Contains(">1008,<", html);
            Assert.Contains(">1015,<", html);
            Assert.DoesNotContain(">1009,<", html);
        }

        [Theory]
        [InlineData("I", "1001", "1014")]
        [InlineData("R", "1016", "1001")]
        [InlineData("M", "1014", "1016")]
        public void BooksByStatus(string status, string shown, string notShown)
        {
            // Each case names one acc no that must appear for the status and one that must not.
            string html = (string)browser.Ajax("library/rptbookstatus.aspx", "Library_rptbookstatus", "ShowBooks", status, "X");
            Assert.Contains(">" + shown + "<", html);
            Assert.DoesNotContain(">" + notShown + "<", html);
        }

        [Fact]
        public void BooksByStatusWithNoneSaysNoData()
        {
            // No copy has status L, so the page answers its no-data message.
            string html = (string)browser.Ajax("library/rptbookstatus.aspx", "Library_rptbookstatus", "ShowBooks", "L", "Lost");
            Assert.Contains("No data found !", html);
        }

        [Fact]
        public void BookDetailsOfAnAccNo()
        {
            // The acc no goes both in the query string and as the method's argument.
            string html = (string)browser.Ajax("library/bokkdetails.aspx?AccNo=1016", "Library_bokkdetails", "ShowBookDetails", "1016");
            Assert.Contains("Computer Networks", html);
            Assert.Contains("Andrew Tanenbaum", html);
            Assert.Contains("Reference", html);
            // An unknown acc no yields an empty string rather than a message.
            Assert.Equal("", (string)browser.Ajax("library/bokkdetails.aspx", "Library_bokkdetails", "ShowBookDetails", "99999"));
        }
    }
}
