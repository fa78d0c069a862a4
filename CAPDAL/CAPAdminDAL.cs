using System;
using System.Data;
using System.Web.UI.WebControls;

namespace NsCAPDAL
{
    /// <summary>The administration data the library pages read: departments, courses, branches, students, holidays.</summary>
    public partial class CAPAdminDAL
    {
        /// <summary>All departments (departmentId 0), or the one department.</summary>
        public DataTable GetDepartments(int departmentId)
        {
            return Db.Table("SELECT departmentid AS \"DepartmentId\", departmentname AS \"DepartmentName\", departmentcode " +
                "FROM tblDepartments WHERE @id = 0 OR departmentid = @id ORDER BY departmentname", Db.P("id", departmentId));
        }

        public void FillDepartments(DropDownList ddl)
        {
            ddl.DataTextField = "DepartmentName";
            ddl.DataValueField = "DepartmentId";
            ddl.DataSource = GetDepartments(0);
            ddl.DataBind();
        }

        /// <summary>The courses (CourseId, CourseName) as the first table; null on a database error.</summary>
        public DataTableCollection GetCourses(bool withBranches)
        {
            DataSet ds = Db.DataSet("SELECT courseid AS \"CourseId\", coursename AS \"CourseName\", duration FROM tblCourses ORDER BY courseid");
            return ds == null ? null : ds.Tables;
        }

        public DataSet GetBranches(int courseId)
        {
            return Db.DataSet("SELECT branchid AS \"BranchId\", branchname AS \"BranchName\" FROM tblBranches " +
                "WHERE courseid = @c ORDER BY branchname", Db.P("c", courseId));
        }

        /// <summary>The students of a group with their book-issue block flag.</summary>
        public DataTable GetParentsAddress(int courseId, int branchId, int batch, int sectionId)
        {
            return Db.Table("SELECT studentid, rollno, studentname, blockbookissue FROM tblStudents " +
                "WHERE courseid = @c AND branchid = @b AND batch = @y AND sectionid = @s ORDER BY rollno",
                Db.P("c", courseId), Db.P("b", branchId), Db.P("y", batch), Db.P("s", sectionId));
        }

        /// <summary>The Sundays and holidays after fromDate up to toDate (dates as dd-MMM-yyyy).</summary>
        public int GetNoOfHolidays(string fromDate, string toDate)
        {
            object n = Db.Scalar("SELECT count(*) FROM generate_series(@f::date + 1, @t::date, '1 day') d " +
                "WHERE extract(dow FROM d) = 0 OR d::date IN (SELECT holidaydate FROM tblHolidays)",
                Db.P("f", DateTime.Parse(fromDate)), Db.P("t", DateTime.Parse(toDate)));
            return Convert.ToInt32(n);
        }
    }
}

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        /// <summary>The account of a code and password: userid (employee id for staff, student id for students),
        /// usercode, username, levelid (null for students). No row when they do not match.</summary>
        public DataTable GetLoginUser(string userCode, string password)
        {
            return Db.Table("SELECT coalesce(u.employeeid, u.studentid) AS userid, u.usercode, u.levelid, " +
                "coalesce(e.employeename, s.studentname) AS username FROM tblUsers u " +
                "LEFT JOIN tblEmployees e ON e.employeeid = u.employeeid LEFT JOIN tblStudents s ON s.studentid = u.studentid " +
                "WHERE upper(u.usercode) = upper(@c) AND u.password = @p", Db.P("c", userCode), Db.P("p", password));
        }
    }
}
