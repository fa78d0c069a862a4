using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>Circulation: issue to students and staff, return, renewal and fines (rules in tblLibrarySettings).</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>The student (limits and lending period of the category, dueamount) and the books held, Title as
        /// "title~callno". An invalid roll number: one table with the message (a blocked student is refused by BookIssue).</summary>
        public DataSet GetStudentBookIssues(string rollNo)
        {
            // Two result sets: the student with the settings, then the open issues. The CROSS JOIN
            // repeats the student once per settings row, so one settings row is assumed. Roll
            // numbers match trimmed and case-insensitively. BK students get bblimit/bblending, SW
            // students swlending, all others the general values.
            DataSet ds = Db.DataSet("SELECT s.studentid AS \"StudentId\", s.studentname AS \"StudentName\", c.coursename AS \"Course\", " +
                "br.branchname AS \"Branch\", se.semestername AS \"Semester\", s.caste AS \"Caste\", s.dueamount, " +
                "CASE s.caste WHEN 'BK' THEN g.bblimit ELSE g.bookslimit END AS \"BooksLimit\", g.generalbooks, " +
                "CASE s.caste WHEN 'BK' THEN g.bblending WHEN 'SW' THEN g.swlending ELSE g.gelending END AS \"LendingPeriod\", " +
                "g.gelending AS generallendingperiod FROM tblStudents s JOIN tblCourses c ON c.courseid = s.courseid " +
                "LEFT JOIN tblBranches br ON br.branchid = s.branchid LEFT JOIN tblSemesters se ON se.semesterid = s.semesterid " +
                "CROSS JOIN tblLibrarySettings g WHERE upper(s.rollno) = upper(@r);" +
                IssueRows("t.title || '~' || coalesce(b.callno, '')") +
                "WHERE i.studentid = (SELECT studentid FROM tblStudents WHERE upper(rollno) = upper(@r)) ORDER BY i.issuedate, i.accno",
                Db.P("r", rollNo.Trim()));
            // A null from Db.DataSet is passed on as null.
            if (ds == null)
                return null;
            // Callers tell the message apart from a student by its single Message column.
            if (ds.Tables[0].Rows.Count == 0)
                return Message("Invalid roll number");
            return ds;
        }

        /// <summary>The staff member (BooksLimit, LendingPeriod) and the books held; an invalid code: no tables.</summary>
        public DataSet GetStaffBookIssues(string employeeCode)
        {
            DataSet ds = Db.DataSet("SELECT e.employeeid AS \"EmployeeId\", e.employeename AS \"EmployeeName\", e.designation AS \"Designation\", " +
                "d.departmentname AS \"Department\", g.stafflimit AS \"BooksLimit\", g.stafflending AS \"LendingPeriod\" " +
                "FROM tblEmployees e LEFT JOIN tblDepartments d ON d.departmentid = e.departmentid CROSS JOIN tblLibrarySettings g " +
                "WHERE upper(e.empcode) = upper(@c);" + IssueRows("t.title") +
                "WHERE i.employeeid = (SELECT employeeid FROM tblEmployees WHERE upper(empcode) = upper(@c)) ORDER BY i.issuedate, i.accno",
                Db.P("c", employeeCode.Trim()));
            // Unlike the student lookup, an unknown code gives an empty DataSet with no message.
            if (ds != null && ds.Tables[0].Rows.Count == 0)
                return new DataSet();
            return ds;
        }

        /// <summary>The copy's book (isIssued: its issue status). A copy that is not of the issue type: one column, its type.</summary>
        public DataTable GetBookDetails(string accNo, ref char isIssued, bool checkType)
        {
            // No such copy: dt is returned as it is and isIssued is left unchanged.
            DataTable dt = Db.Table("SELECT a.booktype, a.issuestatus, t.title AS \"Title\", au.authorname AS \"Author\", " +
                "au.authorname AS \"AuthorNames\", p.publishername AS \"Publisher\", b.callno AS \"CallNo\", b.booktype AS \"Category\" " +
                BookJoins + "WHERE a.accno = @a", Db.P("a", accNo.Trim()));
            if (dt == null || dt.Rows.Count == 0)
                return dt;
            string type = dt.Rows[0]["booktype"].ToString();
            // checkType refuses any copy whose type is not I; isIssued is then not set.
            if (checkType && type != "I")
            {
                var refused = new DataTable();
                refused.Columns.Add("BookType");
                refused.Rows.Add(type);
                return refused;
            }
            // Only the first character of issuestatus is used ('Y' or 'N'); an empty status would
            // throw here.
            isIssued = dt.Rows[0]["issuestatus"].ToString()[0];
            return dt;
        }

        /// <summary>The copies of the quoted IN-list (flag 'Y', category of the student: GE, BB, SW, or E), the books the
        /// student holds (titleid, authorid, publisherid), and the lending periods.</summary>
        public DataSet GetBooksForIssue(string accNos, int studentId)
        {
            // Takes the values between single quotes and undoes doubled quotes: "'101','10''2'"
            // gives 101 and 10'2. Text outside quotes is ignored, and the values go in as an array
            // parameter.
            string[] accs = Regex.Matches(accNos, "'((?:[^']|'')*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("''", "'")).ToArray();
            // array_position keeps the caller's order. A caste of BK reports as BB; no student, or
            // a null caste, reports as E.
            return Db.DataSet("SELECT a.accno, t.title AS \"Title\", au.authorname AS \"Author\", p.publishername AS \"Publisher\", " +
                "b.callno AS \"CallNo\", coalesce(CASE s.caste WHEN 'BK' THEN 'BB' ELSE s.caste END, 'E') AS category, " +
                "b.titleid, b.authorid, b.publisherid, a.issuestatus AS \"IssueStatus\", a.booktype AS \"BookType\", 'Y' AS flag " +
                BookJoins + "LEFT JOIN tblStudents s ON s.studentid = @s WHERE a.accno = ANY(@accs) " +
                "ORDER BY array_position(@accs, a.accno::text);" +
                "SELECT b.titleid, b.authorid, b.publisherid FROM tblLibraryIssues i JOIN tblLibraryAccNumbers a ON a.accno = i.accno " +
                "JOIN tblLibraryBooks b ON b.slno = a.slno WHERE i.studentid = @s AND i.returndate IS NULL;" +
                "SELECT gelending, bblending, swlending, excludesundays FROM tblLibrarySettings", Db.P("s", studentId), Db.P("accs", accs));
        }

        /// <summary>Issues the copies "acc|acc|" to a student or an employee, with the due dates "d|d|" (empty: the
        /// lending period of the category). category ' ': the borrower's own; issueType B book bank, G general.</summary>
        public string BookIssue(string accNos, int studentId, int employeeId, char category, string issueDate, string dueDates,
            int userId, string issueType)
        {
            // Empty acc entries are dropped but empty due entries are kept, so dues[k] lines up
            // with accs[k] only when accNos has no empty items between entries. dueDates "" gives
            // one empty entry, so every copy takes the lending period.
            string[] accs = accNos.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] dues = dueDates.Split('|');
            // Any issueType other than "B" is a general issue.
            string type = issueType == "B" ? "B" : "G";
            // tokens = limit minus open issues. Staff use stafflimit and non-BK students
            // bookslimit. BK students use bblimit for B and generalbooks for G, counting only open
            // issues of the same type. Example: limit 4 with 3 out gives 1, so issuing 2 is
            // refused.
            DataTable dt = Db.Table("SELECT s.blockbookissue, CASE WHEN @e > 0 THEN 'E' WHEN s.caste = 'BK' THEN 'B' " +
                "WHEN s.caste = 'SW' THEN 'S' ELSE 'G' END AS category, " +
                "CASE WHEN @e > 0 THEN g.stafflimit WHEN s.caste <> 'BK' THEN g.bookslimit WHEN @t = 'B' THEN g.bblimit ELSE g.generalbooks END " +
                "- (SELECT count(*) FROM tblLibraryIssues i WHERE i.returndate IS NULL AND (i.studentid = @s OR i.employeeid = @e) " +
                "AND (s.caste IS DISTINCT FROM 'BK' OR i.issuetype = @t)) AS tokens " +
                "FROM tblLibrarySettings g LEFT JOIN tblStudents s ON s.studentid = @s", Db.P("s", studentId), Db.P("e", employeeId), Db.P("t", type));
            if (dt == null)
                return "Sorry, database error !";
            DataRow row = dt.Rows[0];
            // A null flag (staff, or no such student) does not block.
            if (row["blockbookissue"] is bool && (bool)row["blockbookissue"])
                return "Book issue is blocked for this student";
            // tokens goes negative once a borrower is already over the limit, hence the floor of 0
            // in the message.
            if (Convert.ToInt32(row["tokens"]) < accs.Length)
                return "Books limit exceeded: " + Math.Max(0, Convert.ToInt32(row["tokens"])) + " more book(s) can be issued";
            // ' ' takes the derived E, B, S or G; any other character is stored as given.
            string cat = category == ' ' ? row["category"].ToString() : category.ToString();
            // One statement per copy, all in one transaction. A copy is issued only if its type is
            // I, its status is N and the borrower holds no open copy of the same title, author and
            // publisher. Postgres runs the UPDATE and INSERT in WITH even though the final SELECT
            // reads only ok. Copies issued earlier in the same call count as held, so two copies
            // of one book in one call stop at the second, and nothing is kept.
            return Each(accs.Length, "WITH c AS (SELECT a.accno, a.booktype, a.issuestatus, EXISTS (SELECT 1 FROM tblLibraryIssues i " +
                "JOIN tblLibraryAccNumbers a2 ON a2.accno = i.accno JOIN tblLibraryBooks b2 ON b2.slno = a2.slno WHERE i.returndate IS NULL " +
                "AND (i.studentid = @s OR i.employeeid = @e) AND b2.titleid = b.titleid AND b2.authorid = b.authorid " +
                "AND b2.publisherid = b.publisherid) AS held FROM tblLibraryAccNumbers a JOIN tblLibraryBooks b ON b.slno = a.slno WHERE a.accno = @a), " +
                "ok AS (UPDATE tblLibraryAccNumbers SET issuestatus = 'Y' WHERE accno IN " +
                "(SELECT accno FROM c WHERE booktype = 'I' AND issuestatus = 'N' AND NOT held) RETURNING accno), " +
                "ins AS (INSERT INTO tblLibraryIssues (accno, studentid, employeeid, category, issuetype, issuedate, duedate, issuedby) " +
                "SELECT ok.accno, nullif(@s, 0), nullif(@e, 0), @c, @t, @d::date, " +
                "coalesce(@due::date, " + DueDate("@d::date", Period("@c", "@t")) + "), nullif(@u, 0) FROM ok, tblLibrarySettings g) " +
                "SELECT CASE WHEN EXISTS (SELECT 1 FROM ok) THEN '' ELSE 'Acc.No. ' || @a || ': ' || coalesce((SELECT CASE booktype " +
                "WHEN 'R' THEN 'This is a reference book !' WHEN 'D' THEN 'This book issued to department !' " +
                "WHEN 'B' THEN 'This book send to binding !' WHEN 'M' THEN 'This book damaged !' " +
                "WHEN 'I' THEN CASE WHEN issuestatus = 'Y' THEN 'Already issued !' ELSE 'The same book is already issued' END " +
                "ELSE 'This book can''t be issued' END FROM c), 'Invalid acc no') END",
                k => new[] { Db.P("a", accs[k]), Db.P("s", studentId), Db.P("e", employeeId), Db.P("c", cat), Db.P("t", type),
                    Db.P("d", Day(issueDate)), Db.P("due", k < dues.Length && dues[k] != "" ? dues[k] : null), Db.P("u", userId) });
        }

        /// <summary>The open issue of a copy: the borrower, the issue with its fine to date, the borrower's other books
        /// (and the count of copies with that acc no); msg "" or why there is none.</summary>
        public DataSet GetIssueBookDetails(string accNo, ref string msg)
        {
            // Tables: 0 the borrower, 1 this copy's open issue, 2 the borrower's other open books,
            // 3 the count of copies with this acc no.
            DataSet ds = Db.DataSet("SELECT s.rollno AS \"RollNo\", s.studentname AS \"StudentName\", br.branchname AS \"Branch\", " +
                "se.semestername AS \"SemesterName\", e.empcode AS \"EmployeeCode\", e.employeename AS \"EmployeeName\", " +
                "d.departmentname AS \"DepartmentName\" FROM tblLibraryIssues i LEFT JOIN tblStudents s ON s.studentid = i.studentid " +
                "LEFT JOIN tblBranches br ON br.branchid = s.branchid LEFT JOIN tblSemesters se ON se.semesterid = s.semesterid " +
                "LEFT JOIN tblEmployees e ON e.employeeid = i.employeeid LEFT JOIN tblDepartments d ON d.departmentid = e.departmentid " +
                "WHERE i.accno = @a AND i.returndate IS NULL;" + IssueRows("t.title") + "WHERE a.accno = @a;" + IssueRows("t.title") +
                "WHERE a.accno <> @a AND EXISTS (SELECT 1 FROM tblLibraryIssues o WHERE o.accno = @a AND o.returndate IS NULL " +
                "AND (o.studentid = i.studentid OR o.employeeid = i.employeeid)) ORDER BY i.issuedate;" +
                "SELECT count(*) FROM tblLibraryAccNumbers WHERE accno = @a", Db.P("a", accNo.Trim()));
            // On success msg keeps whatever the caller passed in.
            if (ds == null)
                msg = "Sorry, database error !";
            else if (ds.Tables[1].Rows.Count == 0)
                msg = Convert.ToInt32(ds.Tables[3].Rows[0][0]) > 0 ? "This book is not issued" : "Invalid acc no";
            return ds;
        }

        /// <summary>One row an acc no of "acc,acc," in that order: the book (Title null: no such copy), and while it is
        /// out (issued 'Y') the issue, its fine at the return date and the borrower (RollNo is the staff code for staff).</summary>
        public DataTable GetIssueBooks(string accNos, string returnDate)
        {
            // WITH ORDINALITY keeps the list order. Blank items, such as after a trailing comma,
            // are dropped, and items are trimmed before matching. An unknown acc no still gives a
            // row, with Title null. issued comes from an open issue existing, not from
            // issuestatus.
            return Db.Table("SELECT x.acc AS \"AccNo\", t.title AS \"Title\", au.authorname AS \"Author\", i.issueid AS \"IssueId\", " +
                "CASE WHEN i.issueid IS NULL THEN 'N' ELSE 'Y' END AS issued, i.issuetype, to_char(i.issuedate, 'DD/MM/YYYY') AS \"IssueDate\", " +
                "to_char(i.duedate, 'DD/MM/YYYY') AS \"DueDate\", " + Fine("@r::date") + ", i.studentid AS \"StudentId\", " +
                "i.employeeid AS \"EmployeeId\", coalesce(s.rollno, e.empcode) AS \"RollNo\", coalesce(s.studentname, e.employeename) AS \"StudentName\" " +
                "FROM unnest(string_to_array(@l, ',')) WITH ORDINALITY x(acc, n) LEFT JOIN tblLibraryAccNumbers a ON a.accno = trim(x.acc) " +
                "LEFT JOIN tblLibraryBooks b ON b.slno = a.slno LEFT JOIN tblLibraryTitles t ON t.titleid = b.titleid " +
                "LEFT JOIN tblLibraryAuthors au ON au.authorid = b.authorid " +
                "LEFT JOIN tblLibraryIssues i ON i.accno = a.accno AND i.returndate IS NULL LEFT JOIN tblStudents s ON s.studentid = i.studentid " +
                "LEFT JOIN tblEmployees e ON e.employeeid = i.employeeid CROSS JOIN tblLibrarySettings g WHERE trim(x.acc) <> '' ORDER BY x.n",
                Db.P("l", accNos), Db.P("r", Day(returnDate)));
        }

        /// <summary>Returns a copy: closes the issue with the fine and the amount paid; the unpaid part stays due on the student.</summary>
        public string BookReturn(int personId, string accNo, int fine, int beingPaid, string issueDate, int issueId, bool isStudent,
            string returnDate, int userId)
        {
            // The issue is found by issueId alone; accNo only appears in the not-issued message.
            return Each(1, ReturnSql, k => new[] { Db.P("a", accNo), Db.P("i", issueId), Db.P("r", Day(returnDate)),
                Db.P("f", (decimal)fine), Db.P("p", (decimal)beingPaid) });
        }

        /// <summary>Returns the copies of the arrays (one index a copy) in one transaction, as BookReturn.</summary>
        public string SaveBulkBookReturn(string[] accNos, string[] fines, string[] paid, string[] issueDates, int[] issueIds,
            string[] issueTo, int[] ids, string returnDate, int userId)
        {
            // Every array must be at least as long as issueIds. A shorter one throws inside Each,
            // and the message comes back with nothing committed. Unreadable amounts count as 0.
            return Each(issueIds.Length, ReturnSql, k => new[] { Db.P("a", accNos[k]), Db.P("i", issueIds[k]),
                Db.P("r", Day(returnDate)), Db.P("f", Amount(fines[k])), Db.P("p", Amount(paid[k])) });
        }

        /// <summary>The fine of an issue if returned on returnDate: days past the due date × fine per day.</summary>
        public string GetLibraryFine(int studentId, int issueId, string returnDate, ref double fine, ref int fineDays)
        {
            // Fine ends with a space, so FROM can follow directly.
            DataTable dt = Db.Table("SELECT " + Fine("@r::date") + "FROM tblLibraryIssues i CROSS JOIN tblLibrarySettings g WHERE i.issueid = @i",
                Db.P("i", issueId), Db.P("r", Day(returnDate)));
            if (dt == null)
                return "Sorry, database error !";
            // No such issue. Already returned issues are still found and priced.
            if (dt.Rows.Count == 0)
                return "Invalid issue";
            fineDays = Convert.ToInt32(dt.Rows[0]["FineDays"]);
            fine = Convert.ToDouble(dt.Rows[0]["FineAmount"]);
            return "";
        }

        /// <summary>Renews an issue today, the fine paid.</summary>
        public string BookRenewal(int issueId, int fine)
        {
            // Today, with the fine charged and paid in full, so the student's due amount is
            // unchanged.
            return Each(1, RenewalSql, k => new[] { Db.P("i", issueId), Db.P("r", Day("")), Db.P("f", (decimal)fine), Db.P("p", (decimal)fine) });
        }

        /// <summary>Renews the issues on renewalDate: the new due date from that day, the fine and the amount paid
        /// recorded, the unpaid part due on the student.</summary>
        public string SaveBulkBookRenewal(int[] issueIds, string[] fines, int[] studentIds, string renewalDate, string[] finePaid, int userId)
        {
            return Each(issueIds.Length, RenewalSql, k => new[] { Db.P("i", issueIds[k]), Db.P("r", Day(renewalDate)),
                Db.P("f", Amount(fines[k])), Db.P("p", Amount(finePaid[k])) });
        }

        /// <summary>
        /// Only an open issue is closed, and fines add to what the issue already holds. The copy
        /// goes back to N only through r, so a closed issue leaves it alone. The message stops and
        /// rolls back the whole batch.
        /// </summary>
        const string ReturnSql = "WITH r AS (UPDATE tblLibraryIssues SET returndate = @r::date, fineamount = fineamount + @f, " +
            "finepaid = finepaid + @p WHERE issueid = @i AND returndate IS NULL RETURNING accno, studentid), " +
            "c AS (UPDATE tblLibraryAccNumbers SET issuestatus = 'N' WHERE accno IN (SELECT accno FROM r)), " + Due +
            "SELECT CASE WHEN EXISTS (SELECT 1 FROM r) THEN '' ELSE 'Acc.No. ' || @a || ' is not issued' END";

        static readonly string RenewalSql = "WITH r AS (UPDATE tblLibraryIssues i SET duedate = " +
            DueDate("@r::date", Period("i.category", "i.issuetype")) + ", fineamount = fineamount + @f, finepaid = finepaid + @p, " +
            "renewals = renewals + 1 FROM tblLibrarySettings g WHERE i.issueid = @i AND i.returndate IS NULL RETURNING i.studentid), " + Due +
            "SELECT CASE WHEN EXISTS (SELECT 1 FROM r) THEN '' ELSE 'Issue ' || @i || ' is not out' END";

        /// <summary>The unpaid part of the fine (@f - @p) added to the due amount of the student of r.</summary>
        const string Due = "s AS (UPDATE tblStudents SET dueamount = dueamount + @f - @p WHERE studentid IN (SELECT studentid FROM r) AND @f > @p) ";

        /// <summary>The open issues (alias i) with their books and fine to date; title: the SQL of the Title column.</summary>
        static string IssueRows(string title)
        {
            // Ends with a space; the caller appends WHERE, and ORDER BY if wanted.
            return "SELECT i.issueid AS \"IssueId\", i.studentid AS \"StudentId\", i.employeeid AS \"EmployeeId\", i.accno AS \"AccNo\", " +
                title + " AS \"Title\", b.callno AS \"CallNo\", au.authorname AS \"AuthorNames\", au.authorname, p.publishername AS \"Publisher\", " +
                "to_char(i.issuedate, 'DD/MM/YYYY') AS \"IssueDate\", to_char(i.duedate, 'DD/MM/YYYY') AS \"DueDate\", i.duedate AS \"ActDueDate\", " +
                Fine("current_date") + BookJoins + "JOIN tblLibraryIssues i ON i.accno = a.accno AND i.returndate IS NULL " +
                "CROSS JOIN tblLibrarySettings g ";
        }

        /// <summary>FineDays and FineAmount of issue i (settings g) on the day.</summary>
        static string Fine(string day)
        {
            // Date minus date gives whole days in Postgres, and early returns give 0. Example: due
            // on the 10th, returned on the 13th, fineperday 2 gives FineDays 3 and FineAmount 6. A
            // null fineperday gives amount 0 but still counts the days.
            return "greatest(" + day + " - i.duedate, 0) AS \"FineDays\", " +
                "coalesce(greatest(" + day + " - i.duedate, 0) * g.fineperday, 0)::float8 AS \"FineAmount\" ";
        }

        /// <summary>The lending period (settings g) of a category (E staff, S social welfare) and issue type (B book bank).</summary>
        static string Period(string category, string issueType)
        {
            // The order matters: staff first, then the book-bank type, then S. So an S student's
            // book-bank issue takes bblending.
            return "CASE WHEN " + category + " = 'E' THEN g.stafflending WHEN " + issueType + " = 'B' THEN g.bblending " +
                "WHEN " + category + " = 'S' THEN g.swlending ELSE g.gelending END";
        }

        /// <summary>day + period, and the Sundays and holidays in it when the settings (g) do not exclude Sundays.</summary>
        static string DueDate(string day, string period)
        {
            // Example: period 14 with two Sundays and one holiday among day+1..day+14 gives
            // day+17. A holiday on a Sunday counts once. The added days are not checked again, so
            // the due date may itself be a Sunday.
            return "(" + day + " + " + period + " + CASE WHEN g.excludesundays THEN 0 ELSE (SELECT count(*)::int FROM generate_series(" +
                day + " + 1, " + day + " + " + period + ", interval '1 day') h WHERE extract(dow FROM h) = 0 " +
                "OR h::date IN (SELECT holidaydate FROM tblHolidays)) END)";
        }

        /// <summary>Runs the statement once an index in one transaction; it answers "" or the message that stops it all.</summary>
        static string Each(int count, string sql, Func<int, NpgsqlParameter[]> parameters)
        {
            // Any exception becomes the returned message, with nothing committed.
            try
            {
                using (var con = Db.Open())
                using (var tx = con.BeginTransaction())
                {
                    // count 0 commits an empty transaction and returns "".
                    for (int k = 0; k < count; k++)
                        using (var cmd = new NpgsqlCommand(sql, con, tx))
                        {
                            cmd.Parameters.AddRange(parameters(k));
                            string msg = Convert.ToString(cmd.ExecuteScalar());
                            // Returning before Commit disposes the transaction uncommitted, which
                            // undoes the earlier rows. A null scalar reads as "", that is,
                            // success.
                            if (msg != "")
                                return msg;
                        }
                    tx.Commit();
                    return "";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        static DataSet Message(string text)
        {
            var ds = new DataSet();
            ds.Tables.Add().Columns.Add("Message");
            ds.Tables[0].Rows.Add(text);
            return ds;
        }

        /// <summary>A date as the pages send it to the DAL (dd-MMM-yyyy), today when empty.</summary>
        static string Day(string date)
        {
            // The text reaches SQL as a string cast to date, so any non-empty date must be a form
            // Postgres reads. The invariant culture keeps English month names.
            return string.IsNullOrEmpty(date) ? General.ConvertUTCTimeToIndianTime().ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) : date;
        }

        /// <summary>
        /// Empty or unreadable text gives 0. NumberStyles.Any also accepts currency signs and
        /// thousands separators.
        /// </summary>
        static decimal Amount(string text)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
