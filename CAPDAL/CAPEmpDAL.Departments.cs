using System;
using System.Data;
using System.Linq;

namespace NsCAPDAL
{
    /// <summary>Books issued to departments, their report, and the library's equipment.</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>The titles, authors and publishers that have copies to go to a department (deptissues.aspx offers them
        /// for GetAccNos): TitleId, AuthorId, PublisherId, Title, AuthorName, PublisherName.</summary>
        public DataTable GetTitlesAuthorsAndPublishers()
        {
            return Db.Table("SELECT DISTINCT b.titleid AS \"TitleId\", b.authorid AS \"AuthorId\", b.publisherid AS \"PublisherId\", " +
                "t.title AS \"Title\", au.authorname AS \"AuthorName\", p.publishername AS \"PublisherName\" " + BookJoins +
                "WHERE a.booktype = 'I' AND a.issuestatus = 'N' ORDER BY 4, 5, 6");
        }

        /// <summary>The copies of a title, author and publisher that can go to a department (issue copies in the library).</summary>
        public DataTable GetAccNos(int titleId, int authorId, int publisherId)
        {
            return Db.Table("SELECT a.accno AS \"AccNo\", au.authorname AS \"AuthorName\", p.publishername AS \"PublisherName\" " +
                BookJoins + "WHERE b.titleid = @t AND b.authorid = @a AND b.publisherid = @p AND a.booktype = 'I' AND a.issuestatus = 'N' " +
                "ORDER BY a.accid", Db.P("t", titleId), Db.P("a", authorId), Db.P("p", publisherId));
        }

        /// <summary>Issues the copies (column AccNo) to the department on doi (dd-MMM-yyyy): they become department books.
        /// All or none: a copy that is not an issue copy in the library stops the save.</summary>
        public string SaveDepartmentIssues(int deptId, string doi, DataTable dtAccNos)
        {
            string[] accNos = dtAccNos.Rows.Cast<DataRow>().Select(r => r["AccNo"].ToString()).ToArray();
            try
            {
                using (var con = Db.Open())
                using (var tx = con.BeginTransaction())
                using (var cmd = new Npgsql.NpgsqlCommand("WITH u AS (UPDATE tblLibraryAccNumbers SET booktype = 'D', departmentid = @d " +
                    "WHERE accno = ANY(@a) AND booktype = 'I' AND issuestatus = 'N' RETURNING accno) " +
                    "INSERT INTO tblLibraryDeptIssues (accno, departmentid, issuedate) SELECT accno, @d, @doi FROM u", con, tx))
                {
                    cmd.Parameters.Add(Db.P("d", deptId));
                    cmd.Parameters.Add(Db.P("a", accNos));
                    cmd.Parameters.Add(Db.P("doi", DateTime.Parse(doi)));
                    if (accNos.Length == 0 || cmd.ExecuteNonQuery() != accNos.Length)
                        return "These books can't be issued to the department: " + string.Join(", ", accNos);
                    tx.Commit();
                    return "";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>The books issued to departments: ALL, ALL_DEPTROADNESS (all departments, issued between the dates),
        /// ALL_CATEGORY (all, by the book's category), else the department's between the dates (dd/MM/yyyy).</summary>
        public DataTable GetDepartmentIssues(string reportType, string fromDate, string toDate, int deptId)
        {
            bool dated = reportType != "ALL" && reportType != "ALL_CATEGORY";
            bool oneDept = dated && reportType != "ALL_DEPTROADNESS";
            return Db.Table("SELECT a.accno AS \"AccNo\", t.title AS \"Title\", au.authorname AS \"Author\", p.publishername AS \"Publisher\", " +
                "b.callno AS \"CallNo\", d.departmentname AS \"DepartmentName\", to_char(di.issuedate, 'DD/MM/YYYY') AS \"IssueDate\", " +
                "CASE b.booktype WHEN 'R' THEN 'Reference books' ELSE 'Text books' END AS \"Category\" " + BookJoins +
                "JOIN tblLibraryDeptIssues di ON di.accno = a.accno JOIN tblDepartments d ON d.departmentid = di.departmentid " +
                "WHERE (NOT @dated OR di.issuedate BETWEEN to_date(@f, 'DD/MM/YYYY') AND to_date(@to, 'DD/MM/YYYY')) " +
                "AND (NOT @one OR di.departmentid = @d) ORDER BY " + (reportType == "ALL_CATEGORY" ? "8" : "6") + ", di.issuedate, a.accid",
                Db.P("dated", dated), Db.P("f", fromDate), Db.P("to", toDate), Db.P("one", oneDept), Db.P("d", deptId));
        }

        /// <summary>The library's equipment.</summary>
        public DataTable GetLibraryEquipments()
        {
            return Db.Table("SELECT equipdescription AS \"EquipDescription\", specification AS \"Specification\", supplier AS \"Supplier\", " +
                "supplierno AS \"SupplierNo\", deptinventryno AS \"DeptInventryNo\" FROM tblLibraryEquipments ORDER BY equipid");
        }
    }
}
