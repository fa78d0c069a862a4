using System.Data;

namespace NsCAPDAL
{
    /// <summary>The student groups that library/blockissue.aspx chooses from.</summary>
    public partial class CAPAdminDAL
    {
        public DataTable GetSections()
        {
            return Db.Table("SELECT sectionid AS \"SectionId\", sectionname AS \"SectionName\" FROM tblSections ORDER BY sectionname");
        }

        /// <summary>The batches (years of joining) of the students, latest first.</summary>
        public DataTable GetBatches()
        {
            return Db.Table("SELECT DISTINCT batch AS \"Batch\" FROM tblStudents ORDER BY 1 DESC");
        }
    }
}
