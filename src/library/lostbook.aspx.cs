/*
 * Handles lost-book settlement for a student through Ajax calls. FillStudent looks up a roll
 * number and returns the student's details and current issues; each issue links to client script
 * that calls GetBookDetails. GetBookDetails renders the book's cost, fine and amount due, with
 * Replace and Cancel buttons. It also hides a '*'-joined record of issue id, accession number,
 * fine and replacement charges in the markup. bookReplace passes the final figures to the data
 * layer and returns its result string.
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
using Ajax;
using System.Text;


public partial class lostbook : System.Web.UI.Page
{
    private CAPEmpDAL objEmp;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(lostbook));

        HtmlGenericControl MasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
        // The onload attribute is set on every request, postbacks included.
        MasterBody.Attributes.Add("onload", "InitializeControls()");
    }

    [AjaxMethod()]
    public string FillStudent(string RollNo)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        
        // A roll number with a slash has the college code put in place of the slash; 'A/12' with
        // code 'X' becomes 'AX12'. Anything after a second slash is dropped.
        string[] parts = RollNo.Split('/');
        if (parts.Length > 1)
        {
            RollNo = parts[0] + General.CollegeCode + parts[1];
        }

        DataSet ds = objEmp.GetStudentBookIssues(RollNo);

        // Two or more tables mean the student was found, with Tables[0] holding the student row
        // and Tables[1] the current issues. Fewer tables give the 'Invalid roll number' message.
        if (ds.Tables.Count > 1)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            sb.Append("<table width='100%' cellpadding='2' cellspacing='2' id='tblStudent' class='innerTable'>");
            sb.Append("<tr align='left'><td style='width:15%'><b>Name</b></td><td style='width:2%'><b>:</b></td><td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td></tr>");
            sb.Append("<tr align='left'><td><b>Course</b><td style='width:2%'><b>:</b></td><td>" + HttpUtility.HtmlEncode(dr["Course"].ToString()) + "</td></tr>");
            sb.Append("<tr align='left'><td><b>Branch</b><td style='width:2%'><b>:</b></td><td>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</td></tr>");
            sb.Append("<tr align='left'><td><b>Semester</b><td style='width:2%'><b>:</b></td><td>" + HttpUtility.HtmlEncode(dr["Semester"].ToString()) + "</td></tr>");
            // Caste sits in a hidden span and StudentId in a span, both with fixed ids, so client
            // script can read them from the page.
            sb.Append("<tr><td style='display:none' colspan='3'><span id='spnCategory'>" + dr["Caste"].ToString() + "</span></td></tr>");
            sb.Append("<tr><td colspan='3'><span id='spnStudentId'>" + dr["StudentId"].ToString() + "</span></td></tr></table>");

            if (ds.Tables.Count > 1)
            {
                int row = ds.Tables[1].Rows.Count;
                if (row > 0)
                {
                    sb.Append("<table width='100%' cellpadding='2' cellspacing='2' id='tblIssues' class='innerTable'>");
                    sb.Append("<tr align='left' class='gvHeaderStyle'><td style='display:none'>Id</td><td style='width:25%'>Acc.No</td><td style='width:25%'>Call No</td><td>Title</td></tr>");

                    for (int i = 0; i < row; i++)
                    {
                        dr = ds.Tables[1].Rows[i];
                        // Title holds the title and the call number joined by '~'. For example,
                        // 'Optics~535 HEC' renders call number '535 HEC' and title 'Optics'. A
                        // value without '~' makes index 1 throw.
                        string[] titleAndCallNo = dr["Title"].ToString().Split('~');

                        // IssueId is written to a hidden cell and also passed, with the clicked
                        // link, to the GetBookDetails onclick call.
                        sb.Append("<tr align='left'><td style='display:none'>" + dr["IssueId"].ToString() + "</td><td><a href='#' onclick='GetBookDetails(" + dr["IssueId"].ToString() + ",this)' class='spanLink'>" + dr["AccNo"].ToString() + "</a></td>");
                        sb.Append("<td>" + titleAndCallNo[1] + "</td><td>" + titleAndCallNo[0] + "</td></tr>");
                    }

                    sb.Append("</table>");

                }
                else
                {
                    sb.Append("<br/><span class='style24'>No books are issued to this student</span>");
                }
            }
            
        }
        else
        {
            sb.Append("<span class='style24'>Invalid roll number</span>");
        }
        return sb.ToString();
    }

    [AjaxMethod()]
    public string GetBookDetails(int IssueId, string AccNo, string StudentCategory)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();

        if (StudentCategory != "")
            Char.Parse(StudentCategory);
        
        // Details are looked up by accession number alone, and only the first returned row is
        // used.
        DataTable dt = objEmp.GetIssueBookDetails(AccNo);



        sb.Append("<table widtth='100%' cellpadding='2' cellspacing='2' id='tblReturn' class='innerTable'>");
        DataRow drV = dt.Rows[0];

         sb.Append("<tr align='left'><td style='width:25%'><b>Call No</b><td style='width:2%'><b>:</b></td><td>" + HttpUtility.HtmlEncode(drV["CallNo"].ToString()) + "</td></tr>");
        
        sb.Append("<tr align='left'><td><b>Title</b></td><td><b>:</b></td><td>" + HttpUtility.HtmlEncode(drV["Title"].ToString()) + "</td></tr>");

        sb.Append("<tr align='left'><td><b>Author</b></td><td><b>:</b></td><td>" + HttpUtility.HtmlEncode(drV["Author"].ToString()) + "</td></tr>");
        
        sb.Append("<tr align='left'><td><b>Publisher</b></td><td><b>:</b></td><td>" + HttpUtility.HtmlEncode(drV["Publisher"].ToString()) + "</td></tr>");
        
        sb.Append("<tr align='left'><td><b>Issue Date</b></td><td><b>:</b></td><td>" + drV["IssueDate"].ToString() + "</td></tr>");
        
        sb.Append("<tr align='left'><td><b>Due Date</b></td><td><b>:</b></td><td>" + drV["DueDate"].ToString() + "</td></tr>");
        
        sb.Append("<tr align='left'><td><b>Book Cost</b></td><td><b>:</b></td><td><span id='spnCost'>" + drV["Cost"].ToString() + "</span></td></tr>");
        // FineAmount must parse as an integer, and the fine row appears only when it is above
        // zero.
        if (int.Parse(drV["FineAmount"].ToString()) > 0)
        {
            sb.Append("<tr><td><b>Fine</b></td><td style='width:2%'><b>:</b></td><td align='left'>" + String.Format("{0:d}", drV["FineAmount"].ToString()) + "</td></tr>");
        }
        
            // The amount being paid is prefilled with fine plus replacement charges; fine 20 and
            // charges 150 give 170. The same sum is also kept in the hidden spnRepCost span.
            int amt = int.Parse(drV["FineAmount"].ToString()) + int.Parse(drV["ReplacementCharges"].ToString());
            sb.Append("<tr><td><b>Being Paid</b></td><td style='width:2%'><b>:</b></td><td><input id='txtReplaceFine' style='width:18%;text-align:right' value='" + String.Format("{0:d}", amt) + "'/>");
            sb.Append("<span id='spnRepCost' style='display:none'>" + amt.ToString() + "</span></td></tr>");
        
        sb.Append("<tr><td><b>Replacement</b></td><td style='width:2%'><b>:</b></td><td><input type='radio' name='replacement' id='rad1' checked='true' onclick='OnRadioClick(1)'/>Yes &nbsp;&nbsp;<input type='radio' name='replacement' id='rad2' onclick='OnRadioClick(0)' />No </td></tr>");
        sb.Append("<tr><td colspan='3'><input type='button'  class='buttonStyle' value='Replace' onclick='OnReplaceClick()' />&nbsp;<input type='button'  class='buttonStyle' value='Cancel' onclick='OnCancel2Click()'/></td></tr>");
        // The hidden span joins issue id, accession number, fine and replacement charges with '*',
        // for example '57*A1023*20*150'. These match the bookReplace parameters of the same names.
        sb.Append("<tr><td colspan='3'><span id='spnIssueNaccno' style='display:none'>" + IssueId + "*" + AccNo + "*" + drV["FineAmount"].ToString() + "*" + drV["ReplacementCharges"].ToString() + "</span></td></tr>");

        sb.Append("</table>");
       
        return (sb.ToString());
    }

    [AjaxMethod()]
    public string bookReplace(int stdId, int issueId, string AccNo, bool replaceStat, int FineAmount, int replacementCharges, int AmtBeingPaid)
    {
        objEmp = new CAPEmpDAL();
        // InsertLostBook's result string is returned to the client unchanged.
        return objEmp.InsertLostBook(stdId, issueId, AccNo, replaceStat, FineAmount, replacementCharges, AmtBeingPaid, true);
    }
}
