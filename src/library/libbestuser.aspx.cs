/*
 * Builds two HTML "best user" reports from one data-layer call that returns four tables: courses,
 * branches, semesters and students. ShowNoReport picks the max-books report for "B" and the
 * no-fine report for any other value. Both reports walk the courses, then the branches of each
 * course found with DataTable.Select, then semesters, and filter the student table by branch and
 * semester. A course with no branches falls back to filtering students by semester alone. The
 * no-fine report lists every matching student under heading rows, while the max-books report lists
 * one top student per branch and semester pair.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Library_libbestuser : System.Web.UI.Page
{
   protected void Page_Load(object sender, EventArgs e)
   {
      Ajax.Utility.RegisterTypeForAjax(typeof(Library_libbestuser));

      // On first load only, the body's onload is wired to _onBodyLoad, when the master page
      // exposes MasterBody.
      if (!IsPostBack)
      {
         HtmlGenericControl masterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
         if (masterBody != null)
         {
            masterBody.Attributes.Add("onload", "_onBodyLoad()");
         }
      }
   }

   [Ajax.AjaxMethod()]
   public string ShowNoReport(string reportType)
   {
      if (reportType == "B")
      {
         return ShowMaxBooksStudentsReport();
      }
      else
      {
         return ShowNoFineStudentsReport();
      }
   }

   private string ShowNoFineStudentsReport()
   {
      StringBuilder strDiv = new StringBuilder();
      NsCAPDAL.CAPEmpDAL objEmpDAL = new NsCAPDAL.CAPEmpDAL();
      // 'F' requests the no-fine data set. A null result or fewer than four tables falls to the
      // database-error message.
      DataSet dsStudentLibList = objEmpDAL.GetLibraryBestUser('F');
      // The tables are read by position, so the data set must come back in the order course,
      // branch, semester, students.
      if (dsStudentLibList != null && dsStudentLibList.Tables.Count >= 4)
      {
         DataTable dtCourse = dsStudentLibList.Tables[0];
         DataTable dtBranch = dsStudentLibList.Tables[1];
         DataTable dtSemester = dsStudentLibList.Tables[2];
         DataTable dtStudents = dsStudentLibList.Tables[3];
         strDiv.Append("<div id='tblReport' style='background-color:White'>");
         strDiv.Append("<table with='95%' cellpadding='2' cellspacing='0'>");
         strDiv.Append("<tr><td>");
         strDiv.Append(General.ReportHead("BEST USER (NO FINE STUDENS)"));
         strDiv.Append("</td></tr>");
         strDiv.Append("<tr><td valign='top'>");
         strDiv.Append("<table width='100%' cellspacing='0' cellpadding='2' >");
         strDiv.Append("<tr class='reportHeading2WithBackground' align='left'>");
         strDiv.Append("<td>Sl.No</td><td>Roll.No.</td><td>Student Name</td></tr>");
         foreach (DataRow drc in dtCourse.Rows)
         {
            int slno = 0;
            // The filter is built by concatenating the CourseId value, so it relies on that value
            // being a literal Select can compare, such as a number.
            DataRow[] drcBranch = dtBranch.Select("CourseId=" + drc["CourseId"].ToString());
            DataRow[] drcStudents = null;
            if (drcBranch.Length > 0)
            {
               slno = 0;
               // A course heading row is written only when the course has branches.
               strDiv.Append("<tr align='left' class='reportHeading2WithBackground'>");
               strDiv.Append("<td colspan='3'>" + HttpUtility.HtmlEncode(drc["CourseName"].ToString()) + "</td></tr>");
               foreach (DataRow dr in drcBranch)
               {
                  // All semester rows are walked here, not just those of this course, unlike the
                  // max-books report, which selects semesters by courseid.
                  foreach (DataRow drsm in dtSemester.Rows)
                  {
                     drcStudents = dtStudents.Select("BranchId=" + dr["BranchId"].ToString() + " And SemesterId=" + drsm["SemesterId"].ToString());
                     // A branch and semester pair with no students produces no heading row.
                     if (drcStudents.Length > 0)
                     {
                        // Numbering restarts at 1 for each group; e.g. groups of three and two
                        // students are numbered 1,2,3 then 1,2.
                        slno = 1;
                        strDiv.Append("<tr align='left' class='reportHeading2WithBackground'><td colspan='3' >" + HttpUtility.HtmlEncode(dr["Branch"].ToString())
                           + ", " + HttpUtility.HtmlEncode(drsm["SemesterName"].ToString()) + "</td></tr>");
                        foreach (DataRow drst in drcStudents)
                        {
                           strDiv.Append("<tr align='left'>");
                           strDiv.Append("<td class='cellBorder'>" + slno + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drst["RollNo"].ToString()) + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drst["StudentName"].ToString()) + "</td>");
                           strDiv.Append("</tr>");
                           slno++;
                        }
                     }
                  }
               }
            }
            else
            {
               // Without branches, students are matched on SemesterId only, with no branch or
               // course condition, and no course heading is written.
               foreach (DataRow drsm in dtSemester.Rows)
               {
                  drcStudents = dtStudents.Select("SemesterId=" + drsm["SemesterId"].ToString());
                  if (drcStudents.Length > 0)
                  {
                     slno = 1;
                     strDiv.Append("<tr align='left' class='reportHeading2WithBackground'><td colspan='3'>" + HttpUtility.HtmlEncode(drsm["SemesterName"].ToString()) + "</td></tr>");
                     foreach (DataRow drst in drcStudents)
                     {
                        strDiv.Append("<tr align='left'>");
                        strDiv.Append("<td class='cellBorder'>" + slno + "</td>");
                        strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drst["RollNo"].ToString()) + "</td>");
                        strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drst["StudentName"].ToString()) + "</td>");
                        strDiv.Append("</tr>");
                        slno++;
                     }
                  }
               }
            }
         }
         strDiv.Append("</table>");
         strDiv.Append("</td></tr>");
         strDiv.Append("</table>");
         strDiv.Append("</div>");
         // The utility buttons get a script that empties _divreport and calls ResizeIFrame.
         strDiv.Append("<br/>" + General.AppendUtilityButtons(true, "_divreport.innerHTML='';ResizeIFrame();"));
      }
      else
      {
         strDiv.Append("<span class='style24'>Sorry, database error !</span>");
      }
      return strDiv.ToString();
   }

   private string ShowMaxBooksStudentsReport()
   {
      StringBuilder strDiv = new StringBuilder();
      NsCAPDAL.CAPEmpDAL objEmpDAL = new NsCAPDAL.CAPEmpDAL();
      // 'B' requests the max-books data set, which passes through the same four-table check as the
      // no-fine report.
      DataSet dsStudentLibList = objEmpDAL.GetLibraryBestUser('B');
      if (dsStudentLibList != null && dsStudentLibList.Tables.Count >= 4)
      {
         DataTable dtCourse = dsStudentLibList.Tables[0];
         DataTable dtBranch = dsStudentLibList.Tables[1];
         DataTable dtSemester = dsStudentLibList.Tables[2];
         DataTable dtStudents = dsStudentLibList.Tables[3];
         strDiv.Append("<div id='tblReport' style='background-color:White'>");
         strDiv.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
         strDiv.Append("<tr><td>");
         strDiv.Append(General.ReportHead("BEST USER (Max.Books Taken)"));
         strDiv.Append("</td></tr>");
         strDiv.Append("<tr><td valign='top'>");
         strDiv.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
         strDiv.Append("<tr class='reportHeading2WithBackground' align='left'>");
         strDiv.Append("<td>Sl.No</td><td>Roll.No.</td><td>Student Name</td>");
         strDiv.Append("<td>Branch</td><td>Semester</td><td>No.Of.Books</td></tr>");
         foreach (DataRow drc in dtCourse.Rows)
         {
            // slno starts at 1 for each course and rises once per listed student, so numbering
            // runs across all branch and semester pairs of a course instead of restarting per
            // group.
            int slno = 1;
            DataRow[] drcStudents = null;
            DataRow[] drcBranch = dtBranch.Select("CourseId=" + drc["CourseId"].ToString());
            // Unlike the no-fine report, the course heading row is always written, even when no
            // student rows follow it.
            strDiv.Append("<tr align='left'><td colspan='6' class='reportHeading2WithBackground'>" + HttpUtility.HtmlEncode(drc["CourseName"].ToString()) + "</td></tr>");
            // Semesters are restricted to this course here, and both the branch and the fallback
            // loops use this subset.
            DataRow[] drsemstr = dtSemester.Select("courseid=" + drc["courseid"].ToString());
            if (drcBranch.Length > 0)
            {
               foreach (DataRow dr in drcBranch)
               {
                  foreach (DataRow drstr in drsemstr)
                  {
                     // Rows are sorted by NoOfBooks descending and only the first is shown, so
                     // among students with equal top counts only one appears.
                     drcStudents = dtStudents.Select("BranchId=" + dr["BranchId"].ToString() + " And SemesterId=" + drstr["SemesterId"].ToString(), "NoOfBooks Desc");
                     if (drcStudents.Length > 0)
                     {
                        // A pair whose highest count is 0 gets no row; e.g. a top count of 0
                        // writes nothing, while 4 writes one row showing 4.
                        int outbooks = Convert.ToInt16(drcStudents[0]["NoOfBooks"]);
                        if (outbooks > 0)
                        {
                           strDiv.Append("<tr align='left'><td class='cellBorder'>" + slno + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drcStudents[0]["RollNo"].ToString()) + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drcStudents[0]["StudentName"].ToString()) + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drstr["SemesterName"].ToString()) + "</td>");
                           strDiv.Append("<td class='cellBorder'>" + outbooks + "</td>");
                           strDiv.Append("</tr>");
                           slno++;
                        }
                     }
                  }
               }
            }
            else
            {
               foreach (DataRow drstr in drsemstr)
               {
                  // In the fallback, students are filtered by semester only, and the Branch column
                  // shows "-".
                  drcStudents = dtStudents.Select("SemesterId=" + drstr["SemesterId"].ToString(), "NoOfBooks Desc");
                  if (drcStudents.Length > 0)
                  {
                     int outbooks = Convert.ToInt16(drcStudents[0]["NoOfBooks"]);
                     if (outbooks > 0)
                     {
                        strDiv.Append("<tr align='left'><td class='cellBorder'>" + slno + "</td>");
                        strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drcStudents[0]["RollNo"].ToString()) + "</td>");
                        strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drcStudents[0]["StudentName"].ToString()) + "</td>");
                        // The dash keeps the six columns aligned with the header when there is no
                        // branch.
                        strDiv.Append("<td class='cellBorder'>-</td>");
                        strDiv.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drstr["SemesterName"].ToString()) + "</td>");
                        strDiv.Append("<td class='cellBorder'>" + outbooks + "</td>");
                        strDiv.Append("</tr>");
                        slno++;
                     }
                  }
               }
            }
         }
         strDiv.Append("</table>");
         strDiv.Append("</td></tr>");
         strDiv.Append("</table>");
         strDiv.Append("</div>");
         // The same utility buttons are appended as in the no-fine report, with the same clearing
         // script.
         strDiv.Append("<br/>" + General.AppendUtilityButtons(true, "_divreport.innerHTML='';ResizeIFrame();"));
      }
      else
      {
         strDiv.Append("<span class='style24'>Sorry, database error !</span>");
      }
      return strDiv.ToString();
   }
}
