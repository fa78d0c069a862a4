using System.Data;

namespace NsCAPDAL
{
    /// <summary>Cross-check, lost books, student dues and the book-issue block.</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>A copy out: its issue as GetIssueBookDetails gives it (borrower, issue, the borrower's other books).
        /// A copy in: one table of its book (Title, authors, Publisher) and bookstatus (D: departmentname holds it);
        /// no row for an unknown acc no.</summary>
        public DataSet BookCrossCheck(string accNo)
        {
            string msg = "";
            DataSet ds = GetIssueBookDetails(accNo, ref msg);
            if (ds == null || msg == "")
                return ds;
            return Db.DataSet("SELECT t.title AS \"Title\", au.authorname AS authors, p.publishername AS \"Publisher\", " +
                "CASE a.booktype WHEN 'I' THEN 'Available' WHEN 'R' THEN 'Reference' WHEN 'D' THEN 'D' WHEN 'B' THEN 'Sent to binding' " +
                "WHEN 'M' THEN 'Damaged' WHEN 'L' THEN 'Lost' END AS bookstatus, d.departmentname " + BookJoins +
                "LEFT JOIN tblDepartments d ON d.departmentid = a.departmentid WHERE a.accno = @a", Db.P("a", accNo.Trim()));
        }

        /// <summary>The open issue of a lost book's copy: CallNo, Title, Author, Publisher, IssueDate, DueDate, Cost,
        /// FineAmount (days past the due date × fine per day, whole rupees) and ReplacementCharges (from the settings).</summary>
        public DataTable GetIssueBookDetails(string accNo)
        {
            return Db.Table("SELECT b.callno AS \"CallNo\", t.title AS \"Title\", au.authorname AS \"Author\", p.publishername AS \"Publisher\", " +
                "to_char(i.issuedate, 'DD/MM/YYYY') AS \"IssueDate\", to_char(i.duedate, 'DD/MM/YYYY') AS \"DueDate\", b.cost AS \"Cost\", " +
                "round(greatest(current_date - i.duedate, 0) * s.fineperday)::int AS \"FineAmount\", s.replacementcharges AS \"ReplacementCharges\" " +
                BookJoins + "JOIN tblLibraryIssues i ON i.accno = a.accno AND i.returndate IS NULL CROSS JOIN tblLibrarySettings s WHERE a.accno = @a",
                Db.P("a", accNo));
        }

        /// <summary>Closes the issue of a lost book, records what was due and paid, and marks the copy lost (booktype L)
        /// unless the borrower replaced it.</summary>
        public string InsertLostBook(int personId, int issueId, string accNo, bool replaced, int fineAmount, int replacementCharges,
            int amountPaid, bool isStudent)
        {
            return Db.Execute("UPDATE tblLibraryIssues SET returndate = current_date, fineamount = @f, finepaid = least(@paid, @f) " +
                "WHERE issueid = @i; " +
                "UPDATE tblLibraryAccNumbers SET issuestatus = 'N', booktype = CASE WHEN @r THEN booktype ELSE 'L' END WHERE accno = @a; " +
                "INSERT INTO tblLibraryLostBooks (issueid, accno, studentid, employeeid, replaced, fineamount, replacementcharges, amountpaid) " +
                "VALUES (@i, @a, CASE WHEN @s THEN @id END, CASE WHEN NOT @s THEN @id END, @r, @f, @c, @paid)",
                Db.P("i", issueId), Db.P("a", accNo), Db.P("r", replaced), Db.P("f", fineAmount), Db.P("c", replacementCharges),
                Db.P("paid", amountPaid), Db.P("s", isStudent), Db.P("id", personId));
        }

        /// <summary>The books students hold past their due date, with the days overdue (NoOfDays), longest first.</summary>
        public DataTable DueList()
        {
            return Db.Table("SELECT a.accno AS \"AccNo\", t.title AS \"Title\", st.rollno AS \"RollNo\", st.studentname AS \"StudentName\", " +
                "to_char(i.issuedate, 'DD/MM/YYYY') AS \"IssueDate\", to_char(i.duedate, 'DD/MM/YYYY') AS \"DueDate\", " +
                "current_date - i.duedate AS \"NoOfDays\" " + BookJoins +
                "JOIN tblLibraryIssues i ON i.accno = a.accno JOIN tblStudents st ON st.studentid = i.studentid " +
                "WHERE i.returndate IS NULL AND i.duedate < current_date ORDER BY i.duedate, a.accid");
        }

        /// <summary>Blocks book issue to the given students of the group and lifts the block from the others.</summary>
        public string BlockUnBlockBookIssue(int courseId, int branchId, int batch, int sectionId, int[] studentIds)
        {
            return Db.Execute("UPDATE tblStudents SET blockbookissue = (studentid = ANY(@ids)) " +
                "WHERE courseid = @c AND branchid = @b AND batch = @y AND sectionid = @s",
                Db.P("ids", studentIds), Db.P("c", courseId), Db.P("b", branchId), Db.P("y", batch), Db.P("s", sectionId));
        }
    }
}
