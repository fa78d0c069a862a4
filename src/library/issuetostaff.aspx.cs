/*
 * Serves a library page where a staff member is looked up and books are issued to them through
 * three Ajax methods called from browser script. Page_Load registers the class for Ajax on the
 * first request and sets the master body's onload handler. GetEmployee returns an HTML fragment
 * with the staff details and current loans. GetBookDetails returns either a tilde-joined book
 * record or a message for one accession number. IssueBook normalises a pipe-joined list of
 * accession numbers and passes it to the data layer.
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

public partial class issuetostaff : System.Web.UI.Page
{
    #region Variables

    /// <summary>
    /// Each Ajax method assigns a new instance here before using it.
    /// </summary>
    private CAPEmpDAL objEmp;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registration happens only on the first request, so browser script can call the
            // methods marked AjaxMethod.
            Utility.RegisterTypeForAjax(typeof(issuetostaff));
            // Finds the body element on the master page so that InitializeControls runs once the
            // page has loaded.
            HtmlGenericControl objBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            objBody.Attributes.Add("onload", "InitializeControls()");
        }
    }

    /**
     * Function to get the Staff details
     * @param {string} EmployeeCode
     * @return {string}
     */

    [AjaxMethod]
    public string GetEmployee(string EmployeeCode)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        DataSet ds = objEmp.GetStaffBookIssues(EmployeeCode);
        // A null DataSet is reported as a database error. An empty one is reported as an invalid
        // employee code.
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                // Table 0 holds the employee row and table 1 holds the books currently issued.
                // Only the first row of table 0 is read.
                DataRow dr = ds.Tables[0].Rows[0];
                sb.Append("<table><tr><td style='width:80%'><table width='95%' cellspacing='2' cellpadding='2' id='tblStaff'  class='innerTable'>");
                //first row
                sb.Append("<tr align='left'><td align='right' style='width:20%'><b>Name :</b></td><td style='width:35%'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                sb.Append("<td align='right' style='width:20%'><b>Designation :</b></td><td style='width:25%'>" + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td></tr>");
                //second row
                sb.Append("<tr align='left'><td align='right'><b>Department :</b></td><td>" + HttpUtility.HtmlEncode(dr["Department"].ToString()) + "</td></tr>");
                // The employee id is not encoded, unlike the text fields above.
                sb.Append("<tr><td colspan='4'><input type='hidden' id='hdnStaffId' value='" + dr["EmployeeId"].ToString() + "'/></td></tr>");
                int BooksLimit = int.Parse(dr["BooksLimit"].ToString());
                int IssueBooks = ds.Tables[1].Rows.Count;
                // With a limit of 3, two issued books still show the entry row, while three issued
                // books show "No issue tokens". The else-if is always true when it is reached.
                if (IssueBooks < BooksLimit)
                {
                    sb.Append("<tr ><td align='right'><b>Acc No :</b></td><td colspan='2'><div style='float:left'><input type='text' id='txtAccNo' onkeypress='_onAccNoKeyPress()'/></div>");
                    sb.Append("<div style='float:left'><input type='button' class='buttonStyle' value='Go...' onclick='LoadBookDetails()'/></div>");
                    // The hidden span passes the limit to client script.
                    sb.Append("<div style='float:left'><span id='spnBooksLimit' style='display:none'>" + BooksLimit + "</span></div></td></tr>");
                }
                else if (BooksLimit <= IssueBooks)
                {
                    sb.Append("<tr><td colspan='4' class='style24'>No issue tokens !</td></tr>");
                }
                sb.Append("</table></td>");
                // The photo path is built from the employee id as a .jpg name.
                sb.Append("<td style='width:20%'><img src='../EmployeePhotos/" + dr["EmployeeId"].ToString() + ".jpg' height='100' width='100' /></td></tr></table>");
                if (IssueBooks > 0)
                {
                    // A leading '~' separates the staff block from the loans table in the returned
                    // string. When no books are issued, neither the '~' nor the table is written.
                    sb.Append("~<table  width='100%' id='tblIssues' cellspacing='0' cellpadding='2' border='0' class='popupTable'>");
                    sb.Append("<tr><td colspan='4' align='left' style='color:blue'><b>List of books taken</b></td></tr>");
                    sb.Append("<tr align='left' class='gvHeaderStyle'><td style='width:25%'>Acc No</td><td  style='width:45%'>Title</td>");
                    sb.Append("<td style='width:15%'>Issue Date</td><td style='width:15%'>Due Date</td></tr>");
                    for (int i = 0; i < IssueBooks; i++)
                    {
                        dr = ds.Tables[1].Rows[i];
                        sb.Append("<tr align='left'><td>" + HttpUtility.HtmlEncode(dr["AccNo"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</td><td>" + dr["IssueDate"].ToString());
                        sb.Append("</td><td>" + dr["DueDate"].ToString() + "</td></tr>");
                    }
                    sb.Append("</table>");
                }
            }
            else
            {
                sb.Append("<span class='style24'>Invalid employee code...</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Database error...</span>");
        }
        return sb.ToString();
    }

    /**
     * Function to get the book details
     * @param {string} AccNo
     * @return {string}
     */

    [AjaxMethod]
    public string GetBookDetails(string AccNo)
    {
        StringBuilder sb = new StringBuilder();
        // Numeric accession numbers lose their leading zeros, so "007" becomes "7". IssueBook
        // applies the same rule.
        if (General.IsNumber(AccNo))
        {
            AccNo = Convert.ToString(int.Parse(AccNo));
        }
        objEmp = new CAPEmpDAL();
        // The data layer receives chvalid by reference. Only 'N' leads to the book details, and
        // any other value means the book is already issued.
        char chvalid = 'Y';
        DataTable dt = objEmp.GetBookDetails(AccNo, ref chvalid, true);
        if (dt.Rows.Count > 0)
        {
            // A row with just one column is treated as a reference book.
            if (dt.Columns.Count > 1)
            {
                if (chvalid == 'N')
                {
                    DataRow dr = dt.Rows[0];
                    // The result has the form "Title~Author~Publisher~CallNo", with "-" in place
                    // of an empty call number.
                    sb.Append(dr["Title"].ToString() + "~" + dr["Author"].ToString() + "~" + dr["Publisher"].ToString() + "~" + (dr["CallNo"].ToString() == "" ? "-" : dr["CallNo"].ToString()));
                }
                else
                {
                    sb.Append("This book already issued !");
                }
            }
            else
            {
                sb.Append("This is reference book !");
            }
        }
        else
        {
            sb.Append("Invalid Acc No !");
        }

        return sb.ToString();
    }

    /**
     * Function to issue a book
     * @param {int} EmployeeId
     * @param {string} AccNos
     * @return {string}
     */

    [AjaxMethod]
    public string IssueBook(int EmployeeId, string AccNos)
    {
        objEmp = new CAPEmpDAL();
        // For example, "007|A12||" is rebuilt as "7|A12|": empty entries are dropped and every
        // kept entry ends with a pipe.
        string[] arr = AccNos.Split('|');
        int i;
        AccNos = ""; int acc;
        for (i = 0; i < arr.Length; i++)
        {
            if (arr[i] != "")
            {
                acc = 0;
                if (General.IsNumber(arr[i]))
                {
                    acc = int.Parse(arr[i]);
                    AccNos += acc + "|";
                }
                else
                {
                    AccNos += arr[i] + "|";
                }
            }
        }
        // The string from BookIssue is returned unchanged to the caller.
        return objEmp.BookIssue(AccNos, 0, EmployeeId, ' ', "", "", 0, string.Empty);
    }
}
