using System;
using System.Data;

namespace NsCAPDAL
{
    /// <summary>Reports: best users, book-bank students, projects, journals and the issues of periodicals received.</summary>
    public partial class CAPEmpDAL
    {
        /// <summary>Courses, branches (Branch), semesters and students. B: every student with NoOfBooks taken (semesters
        /// by CourseId); F: the students who took books and never paid a fine nor kept one past its due date.</summary>
        public DataSet GetLibraryBestUser(char reportType)
        {
            string sql = "SELECT courseid AS \"CourseId\", coursename AS \"CourseName\" FROM tblCourses ORDER BY courseid;" +
                "SELECT courseid AS \"CourseId\", branchid AS \"BranchId\", branchname AS \"Branch\" FROM tblBranches ORDER BY courseid, branchname;";
            if (reportType == 'B')
                return Db.DataSet(sql + "SELECT DISTINCT s.courseid AS \"CourseId\", s.semesterid AS \"SemesterId\", m.semestername AS \"SemesterName\" " +
                    "FROM tblStudents s JOIN tblSemesters m ON m.semesterid = s.semesterid ORDER BY 1, 2;" +
                    "SELECT s.rollno AS \"RollNo\", s.studentname AS \"StudentName\", s.branchid AS \"BranchId\", s.semesterid AS \"SemesterId\", " +
                    "count(i.issueid)::int AS \"NoOfBooks\" FROM tblStudents s LEFT JOIN tblLibraryIssues i ON i.studentid = s.studentid " +
                    "GROUP BY s.studentid ORDER BY s.rollno");
            return Db.DataSet(sql + "SELECT semesterid AS \"SemesterId\", semestername AS \"SemesterName\" FROM tblSemesters ORDER BY semesterid;" +
                "SELECT s.rollno AS \"RollNo\", s.studentname AS \"StudentName\", s.branchid AS \"BranchId\", s.semesterid AS \"SemesterId\" " +
                "FROM tblStudents s WHERE EXISTS (SELECT 1 FROM tblLibraryIssues i WHERE i.studentid = s.studentid) " +
                "AND NOT EXISTS (SELECT 1 FROM tblLibraryIssues i WHERE i.studentid = s.studentid " +
                "AND (i.fineamount > 0 OR coalesce(i.returndate, current_date) > i.duedate)) ORDER BY s.rollno");
        }

        /// <summary>The book-bank (BK) students of a course; branch, semester and batch 0 mean all.</summary>
        public DataTable ShowBookBankStudents(int courseId, int branchId, int semesterId, int batch)
        {
            return Db.Table("SELECT rollno AS \"RollNo\", studentname AS \"StudentName\", branchid AS \"BranchId\", batch AS acadamicbatch " +
                "FROM tblStudents WHERE caste = 'BK' AND courseid = @c AND (@b = 0 OR branchid = @b) " +
                "AND (@s = 0 OR semesterid = @s) AND (@y = 0 OR batch = @y) ORDER BY rollno",
                Db.P("c", courseId), Db.P("b", branchId), Db.P("s", semesterId), Db.P("y", batch));
        }

        /// <summary>The approved projects of a batch of a branch (ProjectId, accno, ProjectName, EmployeeName: the guide)
        /// and their students (ProjectId, StudentName, RollNo).</summary>
        public DataSet GetProjectsList(int courseId, int batch, int branchId, char projectType)
        {
            const string projects = "FROM tblLibraryProjects p WHERE p.approved AND p.courseid = @c AND p.batch = @y " +
                "AND p.branchid = @b AND p.projecttype = @t ";
            return Db.DataSet("SELECT p.projectid AS \"ProjectId\", p.accno, p.projectname AS \"ProjectName\", " +
                "coalesce((SELECT employeename FROM tblEmployees WHERE employeeid = p.guideid), '') AS \"EmployeeName\" " +
                projects + "ORDER BY p.accno;" +
                "SELECT ps.projectid AS \"ProjectId\", s.studentname AS \"StudentName\", s.rollno AS \"RollNo\" " +
                "FROM tblLibraryProjectStudents ps JOIN tblStudents s ON s.studentid = ps.studentid " +
                "WHERE ps.projectid IN (SELECT p.projectid " + projects + ") ORDER BY s.rollno",
                Db.P("c", courseId), Db.P("y", batch), Db.P("b", branchId), Db.P("t", projectType.ToString()));
        }

        /// <summary>Journals (JL) or magazines (NP), or both ("-"), of a coverage (I/F) and category (G/T):
        /// their groups (EntryType, IndOrForeign, GenOrTech), then the journals of the groups with JournalName.</summary>
        public DataSet JournalSearch(string entryType, char coverage, char jType)
        {
            const string where = "FROM tblLibraryJournals WHERE (@e = '-' OR entrytype = @e) AND indorforeign = @c AND genortech = @g ";
            const string group = "entrytype AS \"EntryType\", indorforeign AS \"IndOrForeign\", genortech AS \"GenOrTech\"";
            return Db.DataSet("SELECT DISTINCT " + group + " " + where + "ORDER BY 1;" +
                "SELECT " + group + ", journalname AS \"JournalName\" " + where + "ORDER BY journalname",
                Db.P("e", entryType), Db.P("c", coverage.ToString()), Db.P("g", jType.ToString()));
        }

        /// <summary>The periodicals a department takes (PeriodicalId, JournalName).</summary>
        public DataTable GetDeptPeriodicals(int departmentId)
        {
            return Db.Table("SELECT d.periodicalid AS \"PeriodicalId\", j.journalname AS \"JournalName\" FROM tblLibraryDeptPeriodicals d " +
                "JOIN tblLibraryJournals j ON j.journalid = d.journalid WHERE d.departmentid = @d ORDER BY j.journalname",
                Db.P("d", departmentId));
        }

        /// <summary>The issues received of a periodical, latest first (serialNo 0), or the one of that serial no: with
        /// the financial year, dates as dd/MM/yyyy, the first and last acc no, and the acc nos that may be issued.</summary>
        public DataTable GetJournalIssues(int periodicalId, int serialNo)
        {
            return Db.Table("SELECT dp.departmentname AS \"DepartmentName\", j.journalname AS \"JournalName\", " +
                "fy || '-' || right((fy + 1)::text, 2) AS \"FYear\", v.volume AS \"Volume\", v.serialno AS \"SerialNo\", " +
                "to_char(v.receiveddate, 'DD/MM/YYYY') AS \"ReceivedDate\", to_char(v.startdate, 'DD/MM/YYYY') AS \"StartDate\", " +
                "min(a.accno) AS \"StartAcc\", count(a.accno) AS \"NoOfAccs\", max(a.accno) AS \"EndAcc\", " +
                "coalesce(string_agg(a.accno::text, ', ' ORDER BY a.accno) FILTER (WHERE a.hold = 'N'), '') AS \"IssueAcc\" " +
                "FROM tblLibraryJournalVolumes v JOIN tblLibraryDeptPeriodicals d ON d.periodicalid = v.periodicalid " +
                "JOIN tblDepartments dp ON dp.departmentid = d.departmentid JOIN tblLibraryJournals j ON j.journalid = d.journalid " +
                "LEFT JOIN tblLibraryJournalAccessions a ON a.volumeid = v.volumeid " +
                "CROSS JOIN LATERAL (SELECT extract(year FROM v.receiveddate - interval '3 months')::int AS fy) f " +
                "WHERE v.periodicalid = @p AND (@s = 0 OR v.serialno = @s) " +
                "GROUP BY v.volumeid, dp.departmentname, j.journalname, fy ORDER BY v.receiveddate DESC, v.serialno DESC",
                Db.P("p", periodicalId), Db.P("s", serialNo));
        }

        /// <summary>The accessions (AccNo, Hold) of the issue of that serial no of a periodical.</summary>
        public DataTable GetJournalAccessions(int periodicalId, int serialNo)
        {
            return Db.Table("SELECT a.accno AS \"AccNo\", a.hold AS \"Hold\" FROM tblLibraryJournalAccessions a " +
                "JOIN tblLibraryJournalVolumes v ON v.volumeid = a.volumeid WHERE v.periodicalid = @p AND v.serialno = @s ORDER BY a.accno",
                Db.P("p", periodicalId), Db.P("s", serialNo));
        }

        /// <summary>Enters an issue of a periodical (dates as dd-MMM-yyyy) and gives it the next noOfAccs acc nos of the
        /// journals; the first is held in the library.</summary>
        public string SaveJournalIssue(int periodicalId, string volume, string startDate, string receivedDate, int serialNo, int noOfAccs)
        {
            DateTime start, received;
            if (!DateTime.TryParse(startDate, out start) || !DateTime.TryParse(receivedDate, out received))
                return "Enter the dates as dd/mm/yyyy";
            if (Convert.ToInt32(Db.Scalar("SELECT count(*) FROM tblLibraryJournalVolumes WHERE periodicalid = @p AND serialno = @s",
                Db.P("p", periodicalId), Db.P("s", serialNo))) > 0)
                return "Serial No " + serialNo + " of this periodical is already entered";
            return Db.Execute("LOCK TABLE tblLibraryJournalAccessions IN EXCLUSIVE MODE;" +
                "INSERT INTO tblLibraryJournalVolumes (periodicalid, volume, serialno, startdate, receiveddate, noofaccs) " +
                "VALUES (@p, @v, @s, @sd, @rd, @n);" +
                "INSERT INTO tblLibraryJournalAccessions (accno, volumeid, hold) SELECT " +
                "(SELECT coalesce(max(accno), 0) FROM tblLibraryJournalAccessions) + g, currval('tbllibraryjournalvolumes_volumeid_seq'), " +
                "CASE WHEN g = 1 THEN 'Y' ELSE 'N' END FROM generate_series(1, @n) g",
                Db.P("p", periodicalId), Db.P("v", volume), Db.P("s", serialNo), Db.P("sd", start), Db.P("rd", received), Db.P("n", noOfAccs));
        }
    }
}
