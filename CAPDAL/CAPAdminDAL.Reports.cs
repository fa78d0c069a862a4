using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        /// <summary>The batches of a course, latest first, with the semester their students are in (Batch, SemesterId, SemesterName).</summary>
        public DataTable GetBatches(int courseId)
        {
            return Db.Table("SELECT DISTINCT s.batch AS \"Batch\", s.semesterid AS \"SemesterId\", m.semestername AS \"SemesterName\" " +
                "FROM tblStudents s JOIN tblSemesters m ON m.semesterid = s.semesterid WHERE s.courseid = @c ORDER BY 1 DESC",
                Db.P("c", courseId));
        }
    }
}
