/*
 * Builds a library books-list report page: on first load it fills the course, department and
 * subject dropdowns, each with a placeholder entry of value 0 at index 0, and registers the page
 * class so its [AjaxMethod] methods can be called from the browser. Each Ajax method fetches rows
 * through CAPEmpDAL.BookSearch with a one-letter mode ('C', 'D' or 'J') and a category. It returns
 * an HTML fragment: a report heading, a five-column table (serial number, accession number, title,
 * authors, publisher) and the utility buttons, whose script empties #divReport and calls
 * ResizeIFrame. The course and subject reports group rows by ids the client sends in parallel
 * id/name arrays, numbering rows from 1 within each group.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using System.Text;

public partial class Library_rptbookslist : System.Web.UI.Page
{
    /// <summary>
    /// Set afresh in Page_Load and in every Ajax method before use, so no value is carried from one
    /// call to the next.
    /// </summary>
    CAPEmpDAL objEmp;
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the IsPostBack check, so the type is registered on postbacks as well as on
        // first load.
        Utility.RegisterTypeForAjax(typeof(Library_rptbookslist));
        if (!IsPostBack)
        {
            // The master page may not expose a MasterBody control; the null check then skips the
            // onload hook instead of throwing.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
            objAdmin = new CAPAdminDAL();
            // GetCourses returns a collection whose first table holds the courses; the "-Select
            // Course-" row with id 0 is inserted at position 0 so it is the default selection.
            DataTable dtCourse = objAdmin.GetCourses(false)[0];
            DataRow dr = dtCourse.NewRow();
            dr["CourseId"] = 0;
            dr["CourseName"] = "-Select Course-";
            dtCourse.Rows.InsertAt(dr, 0);
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtCourse;
            ddlCourse.DataBind();
            // The dtCourse variable is reused for departments. Here the placeholder is added to
            // the bound Items after DataBind rather than as a table row, but it still ends up at
            // index 0 with value "0".
            dtCourse = objAdmin.GetDepartments(0);
            ddlDept.DataTextField = "DepartmentName";
            ddlDept.DataValueField = "DepartmentId";
            ddlDept.DataSource = dtCourse;
            ddlDept.DataBind();
            ddlDept.Items.Insert(0, new ListItem("-Select Department-","0"));
            objEmp = new CAPEmpDAL();
            // The subject placeholder is "-All-" with id 0, which ShowListBySubject handles by
            // searching with "0" and filtering locally.
            dtCourse = objEmp.GetLibrarySubjects();
            dr = dtCourse.NewRow();
            dr["SubjectId"] = 0;
            dr["SubjectName"] = "-All-";
            dtCourse.Rows.InsertAt(dr, 0);
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "SubjectId";
            ddlSubject.DataSource = dtCourse;
            ddlSubject.DataBind();
        }
    }

    [AjaxMethod]
    public string FillDepartments(int courseId)
    {
        // Returns, as a string, the department markup that General.ShowDepartmentsByCourse builds
        // for the given course.
        return new General().ShowDepartmentsByCourse(courseId).ToString();
    }

    /// <summary>
    /// arrDeptId and arrDeptName are parallel, so arrDeptName must be at least as long as
    /// arrDeptId. When BookSearch returns null, the result is an empty string with no heading or
    /// buttons.
    /// </summary>
    [AjaxMethod]
    public string ShowListByCourse(int courseId, string courseName, int[] arrDeptId, string[] arrDeptName,string category)
    {
        StringBuilder strHTML = new StringBuilder();
        objEmp = new CAPEmpDAL();
        // The 'C' mode takes the course id as a string, unlike the integer overload used for
        // departments.
        DataTable dt = objEmp.BookSearch('C', courseId.ToString(),category);
        if (dt != null)
        {
            strHTML.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            strHTML.Append(General.ReportHead(HttpUtility.HtmlEncode(courseName) + " BOOKS LIST"));
            strHTML.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
            for (int i = 0; i < arrDeptId.Length; i++)
            {
                // Ids of 0 or less, such as the "-Select Department-" placeholder, are skipped.
                if (arrDeptId[i] > 0)
                {
                    // The filter is built from an int, so it is a numeric comparison. Example: ids
                    // {0, 3, 5} with matching rows only for 5 give a single section, for
                    // department 5.
                    DataRow[] drDept = dt.Select("DepartmentId=" + arrDeptId[i]);
                    // A department with no matching rows gets no heading at all.
                    if (drDept.Length > 0)
                    {
                        strHTML.Append("<tr align='left' class='reportHeading2WithBackground'><td colspan='5'>" + HttpUtility.HtmlEncode(arrDeptName[i]) + "</td></tr>");
                        strHTML.Append("<tr class='reportHeading2WithBackground' align='left'>");
                        strHTML.Append("<td class='cellBorder'>Sl.No</td><td class='cellBorder'>Acc.No.</td><td class='cellBorder'>Title</td>");
                        strHTML.Append("<td class='cellBorder'>Author(s)</td><td class='cellBorder'>Publisher</td></tr>");
                        // Numbering restarts at 1 for each department section.
                        int sno = 1;
                        foreach (DataRow dr in drDept)
                        {
                            strHTML.Append("<tr align='left'>");
                            strHTML.Append("<td class='cellBorder'>" + sno + "</td>");
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td>");
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
                            // The trailing &nbsp; keeps the cell from being empty when the author
                            // or publisher value is blank.
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Authors"].ToString()) + "&nbsp;</td>");
                            strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Publisher"].ToString()) + "&nbsp;</td>");
                            strHTML.Append("</tr>");
                            sno++;
                        }
                    }
                }
            }
            strHTML.Append("</table>");
            strHTML.Append("</div>");

            // Appended inside the null check, so the buttons appear only when data was returned.
            strHTML.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
        }
        return strHTML.ToString();
    }

    /// <summary>
    /// Emits one flat table with no grouping. The heading includes the course name only when
    /// courseId &gt; 0. Example: courseId 2, "BSc", "Physics" gives "BSc, Physics BOOKS LIST".
    /// </summary>
    [AjaxMethod]
    public string ShowListByDepartment(int deptId, string deptName, int courseId, string courseName,string category)
    {
        StringBuilder strHTML = new StringBuilder();
        objEmp = new CAPEmpDAL();
        // The 'D' mode uses an overload taking both the department and course ids as integers.
        DataTable dt = objEmp.BookSearch('D', deptId, courseId,category);
        if (dt != null)
        {
            strHTML.Append("<div  style='background-color:White;width:1000px;overflow-x:scroll'>");
            if (courseId > 0)
            {
                strHTML.Append(General.ReportHead(HttpUtility.HtmlEncode(courseName + ", " + deptName) + " BOOKS LIST"));
            }
            else
            {
                strHTML.Append(General.ReportHead(HttpUtility.HtmlEncode(deptName) + " BOOKS LIST"));
            }
            // In this report the tblReport id sits on the table, whereas the other two reports put
            // it on the surrounding div.
            strHTML.Append("<table width='100%' cellspacing='0' cellpadding='2' id='tblReport'>");
            strHTML.Append("<tr align='left' class='reportHeading2WithBackground'>");
            strHTML.Append("<td class='cellBorder'>Sl.No</td><td class='cellBorder'>Acc.No.</td><td class='cellBorder'>Title</td>");
            strHTML.Append("<td class='cellBorder'>Author(s)</td><td class='cellBorder'>Publisher</td></tr>");
            // A running serial number across all rows, starting at 1.
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                strHTML.Append("<tr align='left'>");
                strHTML.Append("<td class='cellBorder'>" + i + "</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Authors"].ToString()) + "&nbsp;</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Publisher"].ToString()) + "&nbsp;</td>");
                strHTML.Append("</tr>");
                i++;
            }
            strHTML.Append("</table>");
            strHTML.Append("</div>");
            strHTML.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
        }
        return strHTML.ToString();
    }


    /// <summary>
    /// Builds one table with a heading row per subject, using the parallel arrSubjectId and
    /// arrSubjectName arrays.
    /// </summary>
    [AjaxMethod]
    public string ShowListBySubject(int[] arrSubjectId, string[] arrSubjectName, string category)
    {
        StringBuilder strHTML = new StringBuilder();
        objEmp = new CAPEmpDAL();
        // This empty table is always replaced by one of the two branches below.
        DataTable dt = new DataTable();
        // Exactly one positive id searches that subject alone. Any other input (several ids, or
        // just the 0 placeholder) searches with "0" and leaves the grouping to the local Select
        // below.
        if (arrSubjectId.Length == 1 && arrSubjectId[0] > 0)
        {
            dt = objEmp.BookSearch('J', arrSubjectId[0].ToString(), category);
        }
        else
        {
            dt = objEmp.BookSearch('J', "0", category);
        }
        strHTML.Append("<div id='tblReport' style='background-color:White;overflow-x:scroll;width:1000px'>");
        strHTML.Append(General.ReportHead( "BOOKS LIST"));
        strHTML.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        strHTML.Append("<tr align='left' class='reportHeading2WithBackground'>");
        strHTML.Append("<td class='cellBorder'>Sl.No</td><td class='cellBorder'>Acc.No.</td><td class='cellBorder'>Title</td>");
        strHTML.Append("<td class='cellBorder'>Author(s)</td><td class='cellBorder'>Publisher</td></tr>");
        for (int i = 0; i < arrSubjectId.Length; i++)
        {
            // Unlike the course report, a subject heading is written even when no rows match it.
            strHTML.Append("<tr><td align='left' class='reportHeading2WithBackground' colspan='5'>" + HttpUtility.HtmlEncode(arrSubjectName[i]) + "</td></tr>");
            DataRow[] drSubject = dt.Select("SubjectId=" + arrSubjectId[i]);
            // Numbering restarts at 1 under each subject heading.
            int sno = 1;
            foreach (DataRow dr in drSubject)
            {
                strHTML.Append("<tr align='left'>");
                strHTML.Append("<td class='cellBorder'>" + sno + "</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Authors"].ToString()) + "&nbsp;</td>");
                strHTML.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Publisher"].ToString()) + "&nbsp;</td>");
                strHTML.Append("</tr>");
                sno++;
            }
        }
        strHTML.Append("</table>");
        strHTML.Append("</div>");
        strHTML.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
        return strHTML.ToString();
    }
}
