using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPEmpDAL
    {
        /// <summary>The first page of the accession register of a category ("" all, GE, BB, SW): rowsPerPage
        /// copies, and in totalRows the number of copies in the whole register.</summary>
        public DataTable ShowAccessionRegister(int rowsPerPage, ref double totalRows, string category)
        {
            DataTable dt = ShowAccessionRegister(1, rowsPerPage, category);
            if (dt != null)
                totalRows = dt.Rows.Count > 0 ? Convert.ToDouble(dt.Rows[0]["totalrows"]) : 0;
            return dt;
        }

        /// <summary>The copies startIndex to endIndex (from 1) of the accession register, in the order they were entered.</summary>
        public DataTable ShowAccessionRegister(int startIndex, int endIndex, string category)
        {
            return Db.Table("SELECT * FROM (SELECT row_number() OVER (ORDER BY a.accid) AS rowno, count(*) OVER () AS totalrows, " +
                "a.accno AS \"AccNo\", t.title AS \"Title\", au.authorname AS \"AuthorName\", p.publishername AS \"PublisherName\", " +
                "b.edition AS \"Edition\", b.volume AS \"Volume\", b.pubyear AS \"Year\", b.cost AS \"Cost\", b.pages AS \"NoOfPages\", " +
                "b.callno AS \"CallNo\", b.billno AS \"InvoiceNo\", s.suppliername AS \"SupplierName\" " + BookJoins +
                "LEFT JOIN tblLibrarySuppliers s ON s.supplierid = b.supplierid WHERE @c = '' OR b.category = @c) r " +
                "WHERE rowno BETWEEN @s AND @e ORDER BY rowno",
                Db.P("c", category ?? ""), Db.P("s", startIndex), Db.P("e", endIndex));
        }

        /// <summary>The whole accession register of a category.</summary>
        public DataTable ShowAccessionRegister(string category)
        {
            return ShowAccessionRegister(1, int.MaxValue, category);
        }

        /// <summary>Enters a book of the import sheet: its title, author, publisher, subject, course and supplier
        /// (made when new), the book with the departments of deptIds ("1,2,"), and its copies from fromAccNo on
        /// (issueBooks issue copies, then refBooks reference copies; the prefix goes after the number when suffix).
        /// slno is the new book's. discount and status are not kept here.</summary>
        public string ImportBooks(string callNo, string title, string edition, string volume, int year, string publisher,
            string isbn, string cost, string rackNo, string subRackNo, string category, string remarks, string invoiceNo,
            string invoiceDate, string noOfPages, int discount, string bookSize, int status, string prefix, string bookType,
            string encloseType, int encloseItems, string currency, string ddc, string author, string course, string subject,
            string departments, string supplier, ref int slno, int issueBooks, int refBooks, int fromAccNo, bool suffix,
            int allocatedToId, string publisherPlace, string deptIds)
        {
            try
            {
                using (var con = Db.Open())
                using (var tx = con.BeginTransaction())
                {
                    var cmd = new NpgsqlCommand("INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, " +
                        "supplierid, departmentid, callno, isbn, edition, volume, pubyear, pages, cost, rackno, subrackno, category, " +
                        "remarks, billno, invoicedate, booksize, booktype, enclosetype, encloseitems, currency, publisherplace) VALUES " +
                        "(@ti, @au, @pu, @su, @co, @sp, nullif(@dep, 0), @cn, @isbn, @ed, @vol, nullif(@yr, 0), nullif(@pg, '')::int, " +
                        "coalesce(nullif(@cost, '')::numeric, 0), @rk, @srk, @cat, @rem, @inv, nullif(@invdt, '')::date, @bs, " +
                        "coalesce(upper(left(nullif(@bt, ''), 1)), 'T'), @et, @ei, @cur, @pp) RETURNING slno", con);
                    cmd.Parameters.AddRange(new[] {
                        Db.P("ti", NameId(con, "tblLibraryTitles", "titleid", "title", title)),
                        Db.P("au", NameId(con, "tblLibraryAuthors", "authorid", "authorname", author.TrimEnd(',', ' '))),
                        Db.P("pu", NameId(con, "tblLibraryPublishers", "publisherid", "publishername", publisher)),
                        Db.P("su", NameId(con, "tblLibrarySubjects", "subjectid", "subjectname", subject)),
                        Db.P("co", NameId(con, "tblCourses", "courseid", "coursename", course)),
                        Db.P("sp", NameId(con, "tblLibrarySuppliers", "supplierid", "suppliername", supplier)),
                        Db.P("dep", allocatedToId), Db.P("cn", callNo), Db.P("isbn", isbn), Db.P("ed", edition), Db.P("vol", volume),
                        Db.P("yr", year), Db.P("pg", noOfPages.Trim()), Db.P("cost", cost.Trim()), Db.P("rk", rackNo),
                        Db.P("srk", subRackNo), Db.P("cat", category), Db.P("rem", remarks), Db.P("inv", invoiceNo),
                        Db.P("invdt", invoiceDate), Db.P("bs", bookSize), Db.P("bt", bookType), Db.P("et", encloseType),
                        Db.P("ei", encloseItems), Db.P("cur", currency), Db.P("pp", publisherPlace) });
                    int newSlno = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd = new NpgsqlCommand("INSERT INTO tblLibraryBookDepartments (slno, departmentid) " +
                        "SELECT DISTINCT @sl, d::int FROM unnest(string_to_array(trim(both ',' from @ids), ',')) d WHERE d <> ''; " +
                        "INSERT INTO tblLibraryAccNumbers (slno, accno, booktype) SELECT @sl, " +
                        "CASE WHEN @sfx THEN n || @pre ELSE @pre || n END, CASE WHEN n - @from < @iss THEN 'I' ELSE 'R' END " +
                        "FROM generate_series(@from, @from + @iss + @ref - 1) n ORDER BY n", con);
                    cmd.Parameters.AddRange(new[] { Db.P("sl", newSlno), Db.P("ids", deptIds), Db.P("sfx", suffix),
                        Db.P("pre", prefix), Db.P("from", fromAccNo), Db.P("iss", issueBooks), Db.P("ref", refBooks) });
                    cmd.ExecuteNonQuery();
                    tx.Commit();
                    slno = newSlno;
                    return "";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>The id of the row of that name (case aside), made when there is none; null for no name.</summary>
        static object NameId(NpgsqlConnection con, string table, string id, string column, string name)
        {
            if (name == null || name.Trim() == "")
                return null;
            string sql = string.Format("WITH f AS (SELECT {1} FROM {0} WHERE lower({2}) = lower(@n) ORDER BY {1} LIMIT 1), " +
                "i AS (INSERT INTO {0} ({2}) SELECT @n WHERE NOT EXISTS (SELECT 1 FROM f) RETURNING {1}) " +
                "SELECT {1} FROM f UNION ALL SELECT {1} FROM i", table, id, column);
            using (var cmd = new NpgsqlCommand(sql, con))
            {
                cmd.Parameters.Add(Db.P("n", name.Trim()));
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Runs the DELETEs of the books and copies of an import that stopped half way.</summary>
        public string DeleteLibraryBooksAndAccNos(string sqls)
        {
            return Db.Execute(sqls);
        }

        /// <summary>The books (of a department, or all for 0) none of whose copies was ever issued, with their acc nos.</summary>
        public DataTable ShowUnUsedBooks(int deptId)
        {
            return Db.Table("SELECT t.title AS \"Title\", b.callno AS \"CallNo\", au.authorname AS \"AuthorName\", " +
                "p.publishername AS \"PublisherName\", count(*) AS \"TotalBooks\", string_agg(a.accno, ', ' ORDER BY a.accid) AS \"AccNos\" " +
                BookJoins + "WHERE (@d = 0 OR b.departmentid = @d) AND NOT EXISTS (SELECT 1 FROM tblLibraryAccNumbers x " +
                "JOIN tblLibraryIssues i ON i.accno = x.accno WHERE x.slno = b.slno) " +
                "GROUP BY b.slno, t.title, au.authorname, p.publishername ORDER BY t.title, b.slno", Db.P("d", deptId));
        }

        /// <summary>The books received from fromDate to toDate (dd-MMM-yyyy), of a department or all (0), with their
        /// copies; SlNo counts within each department.</summary>
        public DataTable ShowReceivedBooks(int deptId, string fromDate, string toDate)
        {
            return Db.Table("SELECT b.departmentid, row_number() OVER (PARTITION BY b.departmentid ORDER BY t.title, b.slno) AS \"SlNo\", " +
                "t.title AS \"BookTitle\", au.authorname AS \"Author\", p.publishername AS \"Publisher\", count(*) AS \"NoOfCopies\" " +
                BookJoins + "WHERE b.receiveddate BETWEEN CAST(@f AS date) AND CAST(@t AS date) AND (@d = 0 OR b.departmentid = @d) " +
                "GROUP BY b.slno, b.departmentid, t.title, au.authorname, p.publishername ORDER BY b.departmentid, \"SlNo\"",
                Db.P("d", deptId), Db.P("f", fromDate), Db.P("t", toDate));
        }
    }
}
