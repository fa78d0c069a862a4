/*
 * Looks up one book by accession number and returns an HTML fragment for a popup. ShowIssueDetails
 * normalises a numeric number, asks BookCrossCheck for a DataSet and picks a layout by its table
 * count. One table gives the book's title, author, publisher and status. Three or more tables give
 * the borrower, either a student with photo or an employee, followed by every book that borrower
 * holds. A null DataSet gives an error message. A DataSet with exactly two tables, or none,
 * matches neither branch and returns an empty string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using NsCAPDAL;

public partial class Library_crosscheck : System.Web.UI.Page
{
    /// <summary>
    /// Reassigned on each call, so it carries no state between calls.
    /// </summary>
    private CAPEmpDAL objEmp;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_crosscheck));
    }

    [Ajax.AjaxMethod]
    public string ShowIssueDetails(string AccNo)
    {
        StringBuilder sb = new StringBuilder("");
        objEmp = new CAPEmpDAL();

        // When General.IsNumber accepts the text, it is reparsed as an int to drop leading zeros:
        // "0042" becomes "42". Later lines show this normalised value, not the raw input.
        if (General.IsNumber(AccNo)) AccNo = Convert.ToString(int.Parse(AccNo));

        DataSet dsInfo = objEmp.BookCrossCheck(AccNo);


        if (dsInfo != null)
        {
            if (dsInfo.Tables.Count == 1)
            {
                //If book not reported
                DataTable dtInfo = dsInfo.Tables[0];
                // An empty first table means the number matched no book, so "Invalid acc.no" is
                // returned instead of details.
                if (dtInfo.Rows.Count > 0)
                {
                    DataRow drInfo = dtInfo.Rows[0];
                    sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
                    sb.Append("<tr>");
                    sb.Append("<td align='left'>Title</td>");
                    sb.Append("<td>:</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drInfo["Title"].ToString()) + "</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td align='left'>Author</td>");
                    sb.Append("<td>:</td>");
                    // Surrounding whitespace is trimmed first, then leading semicolons. For
                    // example, " ;;Smith; Lee " becomes "Smith; Lee".
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drInfo["authors"].ToString().Trim().TrimStart(';')) + "</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td align='left'>Publisher</td>");
                    sb.Append("<td>:</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drInfo["Publisher"].ToString()) + "</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td align='left'>Book status</td>");
                    sb.Append("<td>:</td>");
                    // A status of "D" is replaced by "Issued to department" plus the encoded
                    // department name. Any other status value is written as stored.
                    sb.Append("<td align='left'>" + (drInfo["bookstatus"].ToString()=="D"?"Issued to department "+HttpUtility.HtmlEncode(drInfo["departmentname"].ToString()):drInfo["bookstatus"].ToString()) + "</td>");
                    sb.Append("</tr>");
                    sb.Append("</table>");

                    // The OK button relies on the popup's _onOKClick and _onOKKeyPress client
                    // handlers.
                    sb.Append("<br/><input type='button' value='O.K' class='buttonStyle' id='btnOK' onclick='_onOKClick()' onkeypress='_onOKKeyPress()'>");
                }
                else
                {
                    sb.Append("<span class='style24'>Invalid acc.no</span>");
                }
            }
            else if (dsInfo.Tables.Count >= 3)
            {
                //If book is issued
                DataTable dtStudent = dsInfo.Tables[0];
                // The second table holds the issue row for the looked-up book, and the third holds
                // the same borrower's other issues.
                DataTable dtStudIssues = dsInfo.Tables[1];
                DataTable dtOtherIssues = dsInfo.Tables[2];

                // Rows[0] is read before any count check, so this branch needs at least one row in
                // the second table.
                DataRow drStudIssue = dtStudIssues.Rows[0];

                // Despite its name, this table supplies the borrower row for both students and
                // employees. Which columns are read depends on the StudentId test below.
                if (dtStudent.Rows.Count > 0)
                {
                    DataRow drStudent = dtStudent.Rows[0];
                    sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");

                    // A null StudentId on the issue row selects the employee layout, which reads
                    // EmployeeId from that same row.
                    if (drStudIssue["StudentId"] != DBNull.Value)
                    {
                        sb.Append("<tr class='gvHeaderStyle'><td colspan='4'>Student Details</td></tr>");
                        // This hidden row carries the borrower id in spnId and a type flag in
                        // spnType ("true" for a student, "false" for an employee) for client
                        // script to read.
                        sb.Append("<tr style='display:none'>");
                        sb.Append("<td style='width:20%' align='right'>Id</td><td style='width:1%'>:</td>");
                        sb.Append("<td align='left' style='width:60%'><span id='spnId'>" + drStudIssue["StudentId"].ToString() + "</span><span id='spnType'>true</span></td><td></td>");
                        sb.Append("</tr>");
                        string rollNo = drStudent["RollNo"].ToString();
                        sb.Append("<tr><td align='right'>Roll.No</td><td>:</td><td align='left'>" + rollNo + "</td>");


                        // Two paths for the same file name: photoPath is the relative URL the
                        // browser loads, and phyPath is the disk path checked for existence. Both
                        // are named by roll number.
                        string photoPath = "../StudentPhotos/" + rollNo + ".jpg";
                        string phyPath = Server.MapPath("../StudentPhotos") + "/" + rollNo + ".jpg";
                        // The photo cell spans four rows: Roll.No, Name, Branch and Semester. When
                        // Branch is null, only three of those rows are emitted.
                        sb.Append("<td valign='top' rowspan='4' align='right'>");

                        if (System.IO.File.Exists(phyPath))
                        {
                            sb.Append("<img border='0' src='" + photoPath + "' width='100' height='100'/>");
                        }
                        else
                        {
                            // Stands in for a missing photo so the cell is never empty.
                            sb.Append("<img border='0' src='../Images/imgna.gif'/>");
                        }

                        sb.Append("</td>");

                        sb.Append("</tr>");
                        sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td></tr>");
                        if(drStudent["Branch"] != DBNull.Value)
                            sb.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["Branch"].ToString()) + "</td></tr>");
                        sb.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["SemesterName"].ToString()) + "</td></tr>");
                    }
                    else
                    {
                        // The employee table has no photo column, so its header spans three
                        // columns rather than four.
                        sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Employee Details</td></tr>");
                        sb.Append("<tr style='display:none'>");
                        sb.Append("<td style='width:20%' align='right'>Emp.Id</td><td style='width:1%'>:</td>");
                        sb.Append("<td align='left'><span id='spnId'>" + drStudIssue["EmployeeId"].ToString() + "</span><span id='spnType'>false</span></td>");
                        sb.Append("</tr>");
                        sb.Append("<tr><td align='right'>Emp.Code</td><td>:</td><td align='left'>" + drStudent["EmployeeCode"].ToString() + "</td></tr>");
                        sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["EmployeeName"].ToString()) + "</td></tr>");
                        sb.Append("<tr><td align='right'>Department</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["DepartmentName"].ToString()) + "</td></tr>");
                    }
                    sb.Append("</table><br/>");

                    sb.Append("<table width='75%' class='popupTable' cellpadding='2' cellspacing='0' id='tblIssues'>");
                    sb.Append("<tr class='gvHeaderStyle'><td colspan='7'>Issued Books</td></tr>");
                    sb.Append("<tr class='gvHeaderStyle'><td style='width:10%' align='left'>Acc.No</td>");
                    sb.Append("<td style='width:30%' align='left'>Title</td><td style='width:15%' align='left'>Author</td>");
                    sb.Append("<td align='left' style='width:10%'>Publisher</td><td>Issue.Date</td></tr>");

                    sb.Append("<tr>");
                    // The looked-up book is listed first, in bold blue, using the normalised AccNo
                    // rather than a value from the row.
                    sb.Append("<td align='left' style='color:Blue'><b>" + AccNo + "</b></td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drStudIssue["Title"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drStudIssue["AuthorNames"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drStudIssue["Publisher"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + drStudIssue["IssueDate"].ToString() + "</td>");
                    sb.Append("</tr>");

                    // Lists the borrower's other current issues from the third table. Each row
                    // repeats the five columns of the first row.
                    foreach (DataRow drOtherIssue in dtOtherIssues.Rows)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td align='left'>" + drOtherIssue["AccNo"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drOtherIssue["Title"].ToString()) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drOtherIssue["AuthorNames"].ToString()) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drOtherIssue["Publisher"].ToString()) + "</td>");
                        sb.Append("<td align='left'>" + drOtherIssue["IssueDate"].ToString() + "</td>");
                        sb.Append("</tr>");
                    }

                    sb.Append("</table>");

                    sb.Append("<br/><input type='button' value='O.K' class='buttonStyle' id='btnOK' onclick='_onOKClick()' onkeypress='_onOKKeyPress()'>");
                }
                else
                {
                    // Reached when the borrower table is empty even though an issue row exists.
                    sb.Append("<span class='style24'>Student details are not available</span>");
                }
            }
        }
        else
        {
            // A null DataSet from BookCrossCheck is the only case that reports a lookup error.
            sb.Append("<span class='style24'>Error while getting book details</span>");
        }

        return sb.ToString();
    }

}
