using System.Data;

namespace NsCAPDAL
{
    /// <summary>The data of the library bar charts (rptbarchart, jqbarchart): one row a bar group with
    /// serialno (the order), nooftitles, noofvolumes (the two values) and xaxiscaption.</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>Titles and volumes of the books of each department.</summary>
        public DataTable ShowDepartmentwisewiseData_BarChart()
        {
            return Db.Table("SELECT d.departmentid AS serialno, count(DISTINCT b.slno) AS nooftitles, count(a.accid) AS noofvolumes, " +
                "d.departmentname AS xaxiscaption FROM tblDepartments d LEFT JOIN tblLibraryBooks b ON b.departmentid = d.departmentid " +
                "LEFT JOIN tblLibraryAccNumbers a ON a.slno = b.slno GROUP BY d.departmentid, d.departmentname");
        }

        /// <summary>The chart of the years fromYear..toYear (by the date of the rows): IY issues a year and IM a month
        /// (titles and books issued), JW journals a year, JD a department and JN national and international (journals and
        /// volumes received), EY expenditure a year and ED an area (0 and the amount), anything else titles and volumes
        /// received a year.</summary>
        public DataTable ShowYearwiseData_BarChart(int fromYear, int toYear, string reportType)
        {
            // the rows, their date, the two values and, but for a chart a year, the bar group's key and caption
            string[] q;
            const string issues = "tblLibraryIssues i JOIN tblLibraryAccNumbers a ON a.accno = i.accno", journals = "tblLibraryJournalVolumes v " +
                "JOIN tblLibraryDeptPeriodicals p ON p.periodicalid = v.periodicalid JOIN tblLibraryJournals j ON j.journalid = p.journalid " +
                "JOIN tblDepartments d ON d.departmentid = p.departmentid", journalTitles = "count(DISTINCT p.journalid)",
                expenses = "tblLibraryExpenses e JOIN vwLibBudgetAreas ar ON ar.areaid = e.areaid";
            switch (reportType)
            {
                case "IY": q = new[] { issues, "i.issuedate", "count(DISTINCT a.slno)", "count(*)" }; break;
                case "IM": q = new[] { issues, "i.issuedate", "count(DISTINCT a.slno)", "count(*)",
                    "to_char(i.issuedate, 'YYYYMM')::int", "to_char(i.issuedate, 'Mon YYYY')" }; break;
                case "JW": q = new[] { journals, "v.receiveddate", journalTitles, "count(*)" }; break;
                case "JD": q = new[] { journals, "v.receiveddate", journalTitles, "count(*)", "d.departmentid", "d.departmentname" }; break;
                case "JN": q = new[] { journals, "v.receiveddate", journalTitles, "count(*)", "CASE j.indorforeign WHEN 'I' THEN 1 ELSE 2 END",
                    "CASE j.indorforeign WHEN 'I' THEN 'National' ELSE 'International' END" }; break;
                case "EY": q = new[] { expenses, "e.expensedate", "0", "sum(e.amount)" }; break;
                case "ED": q = new[] { expenses, "e.expensedate", "0", "sum(e.amount)", "e.areaid", "ar.areaname" }; break;
                default: q = new[] { "tblLibraryBooks b LEFT JOIN tblLibraryAccNumbers a ON a.slno = b.slno", "b.receiveddate",
                    "count(DISTINCT b.slno)", "count(a.accid)" }; break;
            }
            string year = "extract(year FROM " + q[1] + ")";
            return Db.Table(string.Format("SELECT {0} AS serialno, {1} AS nooftitles, {2} AS noofvolumes, {3} AS xaxiscaption " +
                "FROM {4} WHERE {5} BETWEEN @f AND @t GROUP BY 1, 4", q.Length > 4 ? q[4] : year + "::int", q[2], q[3],
                q.Length > 4 ? q[5] : year + "::text", q[0], year), Db.P("f", fromYear), Db.P("t", toYear));
        }
    }
}
