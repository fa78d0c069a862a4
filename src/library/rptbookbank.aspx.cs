/*
 * Renders the book bank students report for client script. One query fetches the students for the
 * chosen course, branch, semester and batch. The rows are then grouped in memory by batch and
 * branch, using parallel arrays sent by the client for the group headings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;
using Ajax;
using Newtonsoft.Json;

public partial class Library_rptbookbank : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postbacks included.
        Utility.RegisterTypeForAjax(typeof(Library_rptbookbank));
    }

    [AjaxMethod]
    public string BookBankStudentsReport(int courseId, int branchId, int semesterId, int batch, string course, int[] arrbatch,string[] arrsemester,int[] arrbranchid, string[] arrbranch)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL objEmp = new CAPEmpDAL();

        DataTable dtBookBankStudents = objEmp.ShowBookBankStudents(courseId, branchId, semesterId, batch);
        if (dtBookBankStudents != null)
        {
            //create report header
            sb.Append("<div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='80%' class='reportMainTable'>");
            sb.Append("<tr><td colspan='3'>" + General.ReportHead(HttpUtility.HtmlEncode(course) + " BOOK BANK STUDENTS") + "</td></tr>");
            sb.Append("<tr class='reportHeading2WithBackground'>");
            sb.Append("<td class='headcellBorder' style='width:5%' align='center'>Sl.No</td><td class='headcellBorder'>Roll.No</td><td class='headcellBorder'>Student.Name</td></tr>");


            int sno = 1;
            // Groups go batch by batch, and within a batch branch by branch, e.g. batches [b1, b2]
            // and branches [x, y] give (b1,x), (b1,y), (b2,x), (b2,y). arrsemester is read at
            // arrbatch's index and arrbranch at arrbranchid's index, so each must be at least as
            // long as its partner.
            for(int j=0;j< arrbatch.Length;j++)
            {
                DataRow[] drBookBank = null;
                for (int i = 0; i < arrbranchid.Length; i++)
                {
                    // Rows are filtered by branch and batch and sorted by roll number, and an
                    // empty group gets no heading.
                    drBookBank=dtBookBankStudents.Select("BranchId=" + arrbranchid[i] + " And acadamicbatch=" + arrbatch[j]+ " ","rollno");
                    if(drBookBank.Length > 0)
                    {
                        sb.Append("<tr class='reportHeading2WithBackground'>");
                        sb.Append("<td colspan='3' align='left'>" + HttpUtility.HtmlEncode(arrsemester[j]) + "(" + arrbatch[j]+ "), " + HttpUtility.HtmlEncode(arrbranch[i]) + "</td></tr>");

                        foreach(DataRow row in drBookBank)
                        {
                            sb.Append("<tr align='left'>");
                            sb.Append("<td class='cellBorder' align='center'>" + sno + "</td>");
                            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(row["RollNo"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(row["StudentName"].ToString()) + "</td>");
                            sb.Append("</tr>");
                            // sno is not reset per group, so numbering runs through the whole
                            // report.
                            sno++;
                        }
                    }                    
                }
            }
            sb.Append("</table>");
            sb.Append("</div>");
            // The buttons are added even when no group matched; their callback clears divReport.
            sb.Append("</br>" + General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error</span>");
        }
        return sb.ToString();
    }
}
