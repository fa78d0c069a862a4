using System.Data;

namespace NsCAPDAL
{
    /// <summary>The library's data access. One file an area: CAPEmpDAL.*.cs.</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>The acc nos missing from the numbered sequence of copies.</summary>
        public DataTable ShowMissingAccessions()
        {
            // Only all-digit acc nos take part, so '007' counts as 7 and other acc nos are
            // ignored. With none, min and max are null and no rows come back. A digit string
            // beyond int range makes the cast fail.
            return Db.Table("WITH n AS (SELECT accno::int AS no FROM tblLibraryAccNumbers WHERE accno ~ '^[0-9]+$') " +
                "SELECT g AS \"AccNo\" FROM generate_series((SELECT min(no) FROM n), (SELECT max(no) FROM n)) g " +
                "WHERE g NOT IN (SELECT no FROM n) ORDER BY g");
        }

        /// <summary>Copies by status: I issued (out now), R reference, D department, B binding, M damaged.</summary>
        public DataTable ShowBooksByStatus(char status)
        {
            // 'I' tests issuestatus (out now); every other letter compares booktype.
            return Db.Table("SELECT a.accno AS \"AccNo\", t.title AS \"Title\", au.authorname AS \"AuthorName\" " + BookJoins +
                "WHERE CASE WHEN @s = 'I' THEN a.issuestatus = 'Y' ELSE a.booktype = @s END ORDER BY a.accid",
                Db.P("s", status.ToString()));
        }

        /// <summary>Search by N acc no (one copy), or T title, A author, C call no, I ISBN, U course id, D department id
        /// (one row a title and author with its issue, reference and available copies).</summary>
        public DataTable BookSearchNew(char searchType, string searchText)
        {
            // One row per copy, matched exactly on the trimmed text.
            if (searchType == 'N')
                return Db.Table("SELECT t.title AS \"Title\", au.authorname AS \"Author\", p.publishername AS \"PublisherName\", " +
                    "a.booktype AS \"Type\", b.rackno AS \"RakNo\", b.subrackno AS \"SubRakNo\", a.issuestatus AS \"IssueStatus\", " +
                    "b.titleid AS \"TitleID\", b.authorid AS \"AuthorId\", a.accno AS \"AccNo\" " + BookJoins + "WHERE a.accno = @s",
                    Db.P("s", searchText.Trim()));
            string where;
            switch (searchType)
            {
                case 'T': where = "t.title ILIKE '%' || @s || '%'"; break;
                case 'A': where = "au.authorname ILIKE '%' || @s || '%'"; break;
                // Call numbers match as a prefix only.
                case 'C': where = "b.callno ILIKE @s || '%'"; break;
                // Hyphens are ignored on both sides.
                case 'I': where = "replace(b.isbn, '-', '') = replace(@s, '-', '')"; break;
                // Ids are compared as text, so non-numeric input matches nothing instead of
                // failing a cast.
                case 'U': where = "b.courseid::text = @s"; break;
                // Any letter not listed, not only D, searches by department.
                default: where = "b.departmentid::text = @s"; break;
            }
            return Db.Table("SELECT 0 AS \"SerialNo\", t.title AS \"Title\", au.authorname AS \"Author\", " +
                "b.titleid AS \"TitleID\", b.authorid AS \"AuthorId\", " +
                "count(*) FILTER (WHERE a.booktype = 'I') AS \"Total\", count(*) FILTER (WHERE a.booktype = 'R') AS \"RefCount\", " +
                "count(*) FILTER (WHERE a.booktype = 'I' AND a.issuestatus = 'N') AS \"Avail\", " +
                "CASE WHEN count(*) FILTER (WHERE a.booktype = 'I') > 0 THEN 'I' ELSE 'R' END AS \"BookType\", " +
                "string_agg(DISTINCT coalesce(b.rackno, '') || ' - ' || coalesce(b.subrackno, ''), ', ') AS \"RackAndSubRack\" " +
                BookJoins + "WHERE " + where + " GROUP BY t.title, au.authorname, b.titleid, b.authorid ORDER BY t.title",
                Db.P("s", searchText.Trim()));
        }

        /// <summary>FROM the copies joined to their book, title, author and publisher (aliases a, b, t, au, p).</summary>
        internal const string BookJoins = "FROM tblLibraryAccNumbers a JOIN tblLibraryBooks b ON b.slno = a.slno " +
            "JOIN tblLibraryTitles t ON t.titleid = b.titleid JOIN tblLibraryAuthors au ON au.authorid = b.authorid " +
            "JOIN tblLibraryPublishers p ON p.publisherid = b.publisherid ";
    }
}
