using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>Reservations, duplicate titles and publishers, the books lists and the library subjects.</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>'I' reserves the title and author for the student of roll number strCode (or, with no roll number,
        /// the staff member personId); 'U' keeps the remarks of reservation slNo; 'D' deletes it.</summary>
        public string SaveBookReservation(int slNo, int personId, string strCode, int titleId, int authorId, string remarks, char type)
        {
            // 'U' and 'D' use only slNo (and remarks for 'U'). They return before any person
            // lookup, so the roll number and personId play no part for them.
            if (type == 'U')
                return Db.Execute("UPDATE tblLibraryReservations SET remarks = @r WHERE slno = @n", Db.P("r", remarks), Db.P("n", slNo));
            if (type == 'D')
                return Db.Execute("DELETE FROM tblLibraryReservations WHERE slno = @n", Db.P("n", slNo));
            // A non-empty roll number always chooses the student column, even if personId is set.
            // The column name comes only from these two literals, which is why it can be joined
            // into the SQL text.
            string column = strCode != "" ? "studentid" : "employeeid";
            try
            {
                object id = strCode != "" ? Db.Scalar("SELECT studentid FROM tblStudents WHERE rollno = @c", Db.P("c", strCode))
                    : Db.Scalar("SELECT employeeid FROM tblEmployees WHERE employeeid = @p", Db.P("p", personId));
                // No student with that roll number, or no employee with that id: nothing is
                // inserted.
                if (id == null)
                    return "Sign in to reserve a book";
                // One reservation per person per title and author. The check and the insert run as
                // separate statements.
                if (Db.Scalar("SELECT 1 FROM tblLibraryReservations WHERE titleid = @t AND authorid = @a AND " + column + " = @id",
                    Db.P("t", titleId), Db.P("a", authorId), Db.P("id", id)) != null)
                    return "You have already reserved this book";
                return Db.Execute("INSERT INTO tblLibraryReservations (titleid, authorid, " + column + ", reservedate) VALUES (@t, @a, @id, @d)",
                    Db.P("t", titleId), Db.P("a", authorId), Db.P("id", id), Db.P("d", General.ConvertUTCTimeToIndianTime()));
            }
            catch (Exception ex)
            {
                // Errors come back as message text. Callers treat an empty string as success.
                return ex.Message;
            }
        }

        /// <summary>All reservations, oldest first; Type 0 for staff, 1 for students.</summary>
        public DataTable GetBookReservations()
        {
            // Type is 0 when studentid is null; the reservations page filters on Type=0 and
            // Type<>0. The person columns prefer the student row. The inner joins leave out
            // reservations whose title or author row is gone.
            return Db.Table("SELECT r.slno AS \"SlNo\", CASE WHEN r.studentid IS NULL THEN 0 ELSE 1 END AS \"Type\", " +
                "coalesce(s.rollno, e.empcode) AS \"PersonCode\", coalesce(s.studentname, e.employeename) AS \"PersonName\", " +
                "coalesce(s.mobile, e.mobile) AS \"Mobile\", t.title AS \"Title\", au.authorname AS \"Author\", " +
                "r.reservedate AS \"ReserveDate\", r.remarks AS \"Remarks\" FROM tblLibraryReservations r " +
                "JOIN tblLibraryTitles t ON t.titleid = r.titleid JOIN tblLibraryAuthors au ON au.authorid = r.authorid " +
                "LEFT JOIN tblStudents s ON s.studentid = r.studentid LEFT JOIN tblEmployees e ON e.employeeid = r.employeeid " +
                "ORDER BY r.reservedate, r.slno");
        }

        /// <summary>Titles ('T') or publishers ('P') containing the word: ItemId, ItemText.</summary>
        public DataTable GetBookTitlesAndPublishers(char searchBy, string searchWord)
        {
            // Any searchBy other than 'P' searches titles. ILIKE matches case-insensitively
            // anywhere in the text, so an empty word lists every row, and % or _ in the word act
            // as wildcards. Sorting by text then id puts same-named rows next to each other.
            return Db.Table(searchBy == 'P'
                ? "SELECT publisherid AS \"ItemId\", publishername AS \"ItemText\" FROM tblLibraryPublishers WHERE publishername ILIKE '%' || @w || '%' ORDER BY 2, 1"
                : "SELECT titleid AS \"ItemId\", title AS \"ItemText\" FROM tblLibraryTitles WHERE title ILIKE '%' || @w || '%' ORDER BY 2, 1",
                Db.P("w", searchWord.Trim()));
        }

        /// <summary>Merges the duplicate titles ('T') or publishers ('P') of duplicateIds ("3,4,0") into keepId:
        /// what refers to a duplicate (the books first) then refers to the kept one, and the duplicates are deleted.</summary>
        public string DeleteDuplicateTitles(char transType, int keepId, string duplicateIds)
        {
            // Any transType other than 'P' works on titles. keepId must not be in duplicateIds, or
            // the kept row is deleted along with the rest.
            string table = transType == 'P' ? "tblLibraryPublishers" : "tblLibraryTitles";
            // Every foreign key that points at the table is followed by its first column
            // (conkey[1]), so all referencing tables are repointed, not only the books. An empty
            // duplicateIds gives an empty array: nothing is updated or deleted.
            string key = transType == 'P' ? "publisherid" : "titleid";
            // the DO block takes no parameters: it reads them from settings of the transaction
            return Db.Execute("SELECT set_config('cap.keepid', @k::text, true), set_config('cap.duplicateids', @ids, true);" +
                "DO $$ DECLARE r record; keep int := current_setting('cap.keepid')::int; " +
                "ids int[] := string_to_array(current_setting('cap.duplicateids'), ',')::int[]; BEGIN " +
                "FOR r IN SELECT c.conrelid::regclass AS tab, a.attname AS col FROM pg_constraint c JOIN pg_attribute a " +
                "ON a.attrelid = c.conrelid AND a.attnum = c.conkey[1] WHERE c.contype = 'f' AND c.confrelid = '" + table + "'::regclass LOOP " +
                "EXECUTE format('UPDATE %s SET %I = $1 WHERE %I = ANY($2)', r.tab, r.col, r.col) USING keep, ids; END LOOP; " +
                "DELETE FROM " + table + " WHERE " + key + " = ANY(ids); END $$",
                Db.P("k", keepId), Db.P("ids", duplicateIds));
        }

        /// <summary>The copies of the books of a course ('C', course id) or a subject ('J', subject id, "0" every subject);
        /// category "1" text books, "2" reference books, else all.</summary>
        public DataTable BookSearch(char searchType, string searchId, string category)
        {
            // Any searchType other than 'C' means a subject. int.Parse throws on a non-numeric
            // searchId. For courses, 0 has no "every" meaning.
            return BooksList(searchType == 'C' ? "b.courseid = @id" : "(@id = 0 OR b.subjectid = @id)", category,
                Db.P("id", int.Parse(searchId)));
        }

        /// <summary>The copies of the books of a department ('D'), of one course when courseId > 0.</summary>
        public DataTable BookSearch(char searchType, int deptId, int courseId, string category)
        {
            // searchType is not read; the department is always the filter, and courseId 0 means
            // every course.
            return BooksList("b.departmentid = @id AND (@c = 0 OR b.courseid = @c)", category, Db.P("id", deptId), Db.P("c", courseId));
        }

        DataTable BooksList(string where, string category, params NpgsqlParameter[] parameters)
        {
            var all = new NpgsqlParameter[parameters.Length + 1];
            parameters.CopyTo(all, 0);
            // "1" becomes T and "2" becomes R; anything else becomes "", which the SQL reads as no
            // category filter.
            all[parameters.Length] = Db.P("cat", category == "1" ? "T" : category == "2" ? "R" : "");
            return Db.Table("SELECT a.accno AS \"AccNo\", t.title AS \"Title\", au.authorname AS \"Authors\", p.publishername AS \"Publisher\", " +
                "b.departmentid AS \"DepartmentId\", b.subjectid AS \"SubjectId\" " + BookJoins +
                "WHERE " + where + " AND (@cat = '' OR b.booktype = @cat) ORDER BY a.accid", all);
        }

        /// <summary>The library's subjects with their call numbers.</summary>
        public DataTable GetLibrarySubjects()
        {
            // Ordered by name only, so subjects with the same name come out in no fixed order.
            return Db.Table("SELECT subjectid AS \"SubjectId\", subjectname AS \"SubjectName\", callno AS \"CallNo\" " +
                "FROM tblLibrarySubjects ORDER BY subjectname");
        }
    }
}
