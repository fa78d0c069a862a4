/*
 * Builds HTML option elements for a department list from tblDepartments, limited to the
 * departments of one course's branches unless the course id is 0.
 */
using System.Data;
using System.Text;
using System.Web;

public partial class General
{
    /// <summary>The departments of the course's branches (courseId 0: every department) as the options of a list.</summary>
    public StringBuilder ShowDepartmentsByCourse(int courseId)
    {
        var options = new StringBuilder();
        DataTable dt = NsCAPDAL.Db.Table("SELECT departmentid, departmentname FROM tblDepartments WHERE @c = 0 OR departmentid IN " +
            "(SELECT departmentid FROM tblBranches WHERE courseid = @c) ORDER BY departmentname", NsCAPDAL.Db.P("c", courseId));
        // Db.Table returns null on a database error, so the list then comes back with no options.
        if (dt != null)
            foreach (DataRow dr in dt.Rows)
                options.Append("<option value='" + dr["departmentid"] + "'>" + HttpUtility.HtmlEncode(dr["departmentname"].ToString()) + "</option>");
        return options;
    }
}
