using Newtonsoft.Json.Linq;
using Xunit;

namespace Library.Tests
{
    /// <summary>Library_rptbarchart.ShowGraphDataByYears: [series "[[titles,volumes],'caption']~...", message, legend],
    /// read by rptbarchart.aspx and jqbarchart.aspx.</summary>
    [Collection("site")]
    public class ChartTests
    {
        readonly Browser browser;
        public ChartTests(SiteFixture site) { browser = new Browser(site); }

        JToken Chart(string page, int fromYear, int toYear, string type) =>
            browser.Ajax(page, "Library_rptbarchart", "ShowGraphDataByYears", fromYear, toYear, type);

        [Fact]
        public void YearWiseTitlesAndVolumesReceived()
        {
            // 2004: Five Laws of Library Science, three copies (the charts' sample section)
            var data = Chart("library/rptbarchart.aspx", 2003, 2004, "YW");
            // Only 2004 holds a book, so the series is a single entry with no '~': one title,
            // three volumes, captioned with the year.
            Assert.Equal("[[1,3],'2004']", (string)data[0]);
            Assert.Equal("", (string)data[1]);
            Assert.Contains("No.Of Titles", (string)data[2]);
            Assert.Contains("No.Of Volumes", (string)data[2]);
        }

        [Fact]
        public void DepartmentWiseChartOfJqbarchart()
        {
            // the Library department has only the charts' sample book; the years do not apply
            string series = (string)Chart("library/jqbarchart.aspx", 1999, 2009, "DW")[0];
            // The series holds one '~'-separated entry per department, so the Library entry is
            // looked for among them.
            Assert.Contains("[[1,3],'Library']", series.Split('~'));
        }

        [Fact]
        public void YearsWithoutDataSayNoDataFound()
        {
            var data = Chart("library/rptbarchart.aspx", 1997, 1998, "IY");
            // With no rows, the series and the legend come back empty and only the message is set.
            Assert.Equal(new[] { "", "No data found", "" }, data.ToObject<string[]>());
        }
    }
}
