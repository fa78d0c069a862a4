using System.Data;
using NsCAPDAL;

public partial class General
{
    /// <summary>The budget areas (DepartmentId, DepartmentName): first All (0), then the departments (ids below 200)
    /// and the library's own areas.</summary>
    public DataTable GetLibBudgetArea()
    {
        return Db.Table("SELECT 0 AS \"DepartmentId\", 'All' AS \"DepartmentName\" UNION ALL " +
            "(SELECT areaid, areaname FROM vwLibBudgetAreas ORDER BY areaid)");
    }
}
