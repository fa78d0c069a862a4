/*
 * Builds the approved-projects report page. On first load it fills the course dropdown from
 * CAPAdminDAL and a year dropdown; client script then calls FillBranches when the course changes
 * and ShowReport to render the report. FillBranches returns a ready-made branch select whose
 * change handler is RefreshDiv, the same handler the year list uses. ShowReport expects
 * GetProjectsList to return two tables, projects and their students, and joins them by ProjectId
 * while writing the HTML.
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

public partial class projectslist : System.Web.UI.Page
{
    /// <summary>
    /// Created anew in Page_Load and in FillBranches; nothing relies on it surviving between
    /// requests.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The Ajax registration and dropdown setup run only on the first load, not on postbacks.
        if (!IsPostBack)
        {
            // Register the page to allow calls from Ajax clien
            Utility.RegisterTypeForAjax(typeof(projectslist));
            objAdmin = new CAPAdminDAL();
            DataTable dtCourses = objAdmin.GetCourses(false)[0];
            // A placeholder row with CourseId 0 is inserted at index 0, so "-Select-" is the
            // default choice and 0 means no course.
            DataRow dr = dtCourses.NewRow();
            dr["CourseId"] = 0;
            dr["CourseName"] = "-Select-";
            dtCourses.Rows.InsertAt(dr, 0);
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtCourses;
            ddlCourse.DataBind();
            //set on batch onload event
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "_onBodyLoad()");
            //add on change event
            ddlCourse.Attributes.Add("onchange", "CourseOnChange()");
            // The year list holds "-Select-" with value 0, then ten years counting down from the
            // current year, e.g. Y, Y-1, ... Y-9; each item's text and value are both the year.
            int year = General.ConvertUTCTimeToIndianTime().Year;
            ddlYear.Items.Add(new ListItem("-Select-", "0"));
            for (int i = 1; i <= 10; i++ )
            {
                ddlYear.Items.Add(year.ToString());
                year = year - 1;
            }
            ddlYear.Attributes.Add("onchange", "RefreshDiv()");
        }
    }
    /// <summary>
    /// Gets the branches for a specific course id
    /// </summary>
    /// <param name="CourseId"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string FillBranches(int CourseId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Options start with "-Select-" at value 0, followed by one option per row of the first
        // table, with id and name HTML-encoded.
        DataSet dsBranches = objAdmin.GetBranches(CourseId);
        sb.Append("<select style='width:96%' id='ddlBranch' onchange='RefreshDiv()'><option value='0'>-Select-</option>");
        foreach (DataRow dr in dsBranches.Tables[0].Rows)
        {
            sb.Append("<option value='" + HttpUtility.HtmlEncode(dr["BranchId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["BranchName"].ToString()) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }
    //method to get projectslist
    [AjaxMethod]
    public string ShowReport(int courseId, int batchId, int branchId, string branchName, string projecttype)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();
        // char.Parse needs projecttype to be exactly one character; anything else throws before
        // the query runs.
        DataSet dsList = objEmp.GetProjectsList(courseId, batchId, branchId, char.Parse(projecttype));
        // Any result other than exactly two tables is reported as a database error.
        if (dsList != null && dsList.Tables.Count == 2)
        {
            //create report header
            DataTable dtProjects = dsList.Tables[0];
            DataTable dtProjectsStudents = dsList.Tables[1];
            sb.Append("<div id='tblReport' style='background-color:White'>");
            // Only the branch name is encoded here, since batchId is an int.
            string reportHead = "DEPARTMENT OF " + HttpUtility.HtmlEncode(branchName.ToUpper()) + "<br/>APPROVED PROJECTS  Batch :" + batchId;
            sb.Append(General.ReportHead(reportHead));
            //add content
            sb.Append("<table   cellspacing='0' cellpadding='2' class='reportTable'>");
            sb.Append("<tr class='reportHeading2WithBackground'>");
            sb.Append("<td style='width:5%' class='headcellBorder'>Sl.No</td>");
            sb.Append("<td style='width:5%' class='headcellBorder'>Acc.No</td>");
            sb.Append("<td style='width:30%' align='left' class='headcellBorder'>Name of the student</td>");
            sb.Append("<td style='width:10%' class='headcellBorder'>Regd.No</td>");
            sb.Append("<td style='width:30%' class='headcellBorder'>Project Title</td>");
            sb.Append("<td class='headcellBorder'>Internal Guide</td>");
            sb.Append("</tr>");
            int sno = 1;
            foreach (DataRow dr in dtProjects.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td class='cellBorder'>" + sno + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["accno"].ToString()) + "</td>");
                sb.Append("<td align='left' class='cellBorder'>");

                StringBuilder sbrollno = new StringBuilder();
                // Students of the current project are picked by ProjectId. Names go into this cell
                // and roll numbers into sbrollno, one div each, so the nth name lines up with the
                // nth roll number in the next cell.
                DataRow[] drProjectStudents = dtProjectsStudents.Select("ProjectId=" + dr["ProjectId"].ToString());
                foreach (DataRow drs in drProjectStudents)
                {
                    sb.Append("<div>" + HttpUtility.HtmlEncode(drs["StudentName"].ToString()) + "</div>");
                    sbrollno.Append("<div>" + HttpUtility.HtmlEncode(drs["RollNo"].ToString()) + "</div>");
                }
                sb.Append("</td>");
                sb.Append("<td class='cellBorder'>");
                sb.Append(sbrollno.ToString());
                sb.Append("</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["ProjectName"].ToString()) + "</td>");
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                sb.Append("</tr>");
                sno++;
            }
            sb.Append("</table>");
            sb.Append("</div>");
            // sno is still 1 when there were no projects, so the utility buttons appear only for a
            // non-empty report; their callback clears divResults and calls ResizeIFrame.
            if (sno > 1)
            {
                sb.Append("<br/>" + General.AppendUtilityButtons(true, "$('#divResults').html('');ResizeIFrame();"));
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }   
}
