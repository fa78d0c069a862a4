/*
 * Runs the library circulation screen through Ajax methods the page script calls: look up a
 * student or employee, check books by accession number, issue them, and show, return or renew
 * issued books. Lookup methods query CAPEmpDAL and build HTML, or '~'-joined strings, for the
 * client to inject or split. GetStudentNew and GetEmployee join their borrower panel and the
 * issued-books grid with a '~', and build the grid with the private ShowIssueDetailsNew_InIssue.
 * The issue, return and renewal methods check session keys before calling the data layer. Methods
 * that reach the data layer put a new CAPEmpDAL into the shared objEmp field just before use.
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
using System.Collections.Generic;
using System.IO;
using NsCAPDAL;

public partial class Library_LibCirculation : System.Web.UI.Page
{
	public Library_LibCirculation()
	{
	}
    /// <summary>
    /// Shared data-access object for this page instance. Each method overwrites it before use, and
    /// ShowIssueDetailsNew_InIssue replaces it while GetStudentNew or GetEmployee is still running.
    /// A caller must not rely on its own instance after calling that helper.
    /// </summary>
    CAPEmpDAL objEmp;
    /// <summary>
    /// Ajax registration runs on every request, postbacks included. Only the first load wires
    /// InitializeControls to the body's onload.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Unconditional, so the script proxies for the [Ajax.AjaxMethod] members below are emitted
        // on postbacks as well.
        Ajax.Utility.RegisterTypeForAjax(typeof(Library_LibCirculation));
        // AjaxGeneral is registered too, so the page script can call that class's Ajax methods
        // alongside these.
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
           
            // The body tag lives on the master page. If the master has no MasterBody control, the
            // onload hook is skipped without error.
            HtmlGenericControl bodyControl = (HtmlGenericControl) Master.FindControl("MasterBody");
            if (bodyControl != null)
                bodyControl.Attributes.Add("onload", "InitializeControls()");
        }
    }
    /// <summary>
    /// Builds the student panel for a roll number. Two or more tables mean a student was found:
    /// table 0 row 0 holds the profile and table 1 lists the books currently issued. A single table
    /// carries a message in its first cell. The result is the profile table, followed by '~' and
    /// the issued-books table when any books are out. It is an empty string when the DataSet is
    /// null or has no tables.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetStudent(string RollNo)
    {
        StringBuilder sbStudent = new StringBuilder();
        objEmp = new CAPEmpDAL();
        // A hyphenated roll number is rebuilt as prefix + college code + suffix when the part
        // after the first hyphen is three or four characters. For example "AB-123" becomes "AB" +
        // code + "123". Other shapes, and input without a hyphen, go to the data layer as typed.
        string[] arr =RollNo.Split('-');
        if (arr.Length > 1)
        {
            
            string clgcode = General.CollegeCode;

            if (arr[1].Length == 3)
            {
                RollNo = arr[0] + clgcode + arr[1];
            }
            else if (arr[1].Length == 4)
            {
                RollNo=arr[0]  + clgcode + arr[1];
            }
            
        }
        // The number of tables returned decides which branch renders, not a status flag.
        DataSet ds = objEmp.GetStudentBookIssues(RollNo);
       
        if (ds != null)
        {
            int count = ds.Tables.Count;
            if (count > 1)
            {
                // Row 0 of table 0 is read without a count check, so a two-table result must have
                // a profile row.
                DataRow row = ds.Tables[0].Rows[0];
                sbStudent.Append("<table width='100%' cellspacing='0' cellpadding='2' id='tblStudent' class='popupTable'>");
                sbStudent.Append("<tr align='left'><td align='right' style='width:15%'><b>Name :</b></td><td style='width:25%'>"
                    + row["StudentName"].ToString() + "</td>");
                sbStudent.Append("<td align='right' style='width:15%'><b>Course :</b></td><td style='width:25%'>"
                    + row["Course"].ToString() + "</td><td rowspan='3'>");
                // The photo file is named after the rebuilt roll number. The same name is used for
                // the existence test and for the img src.
                string image = RollNo + ".jpg";
                // MapPath resolves the image name relative to the current request path. Replace
                // swaps every case-sensitive "ajax" in that physical path for "StudentPhotos"
                // before the file test. If the file is missing, a placeholder image is shown.
                if (File.Exists(HttpContext.Current.Server.MapPath(image).Replace("ajax", "StudentPhotos")))
                {
                    sbStudent.Append("<img src='../StudentPhotos/" + image + "' height='100' width='100'/>");
                }
                else
                {
                    sbStudent.Append("<img src='../images/imgna.gif' height='100' width='100'/>");
                }
                // int.Parse on BooksLimit throws for an empty (DBNull) or non-numeric value, so
                // the database must supply a number here.
                int limit = int.Parse(row["BooksLimit"].ToString());
                sbStudent.Append("</td></tr>");
                sbStudent.Append("<tr align='left'><td align='right'><b>Branch :</b></td><td>"
                    + row["Branch"].ToString() + "</td>");
                sbStudent.Append("<td align='right'><b>Semester :</b></td><td>"
                    + row["Semester"].ToString() + "</td></tr>");
                string strCaste = row["Caste"].ToString();
                // Only the exact codes "BK" and "SW" get their own labels. Any other value,
                // including empty, shows as General.
                if (strCaste == "BK") strCaste = "Book Bank";
                else if (strCaste == "SW") strCaste = "Social Welfare";
                else strCaste = "General";
                sbStudent.Append("<tr align='left'><td align='right'><b>Category :</b></td><td><span id='spnCaste'>"
                    + strCaste + "</span></td>");

                sbStudent.Append("<td align='right'><b>Books Limit :</b></td><td align='left'><span id='spnLimit'>"
                    + limit + "</span></td></tr>");
                // The hidden hdnId input carries StudentId, so the client can read the id back for
                // a later issue call.
                sbStudent.Append("<tr><td colspan='4'><input type='hidden' id='hdnId' value='"
                    + row["StudentId"].ToString() + "'/></td></tr>");
                // count2 is the number of books the student holds now. The issue form appears only
                // below the limit. With limit 3, two books out shows the form and three shows the
                // "Already you have taken 3 books" row.
                int count2 = ds.Tables[1].Rows.Count;
                if (count2 < limit)
                {
                    // The issue date defaults to today after the ConvertUTCTimeToIndianTime shift,
                    // written as dd/MM/yyyy in a read-only box that the date picker fills.
                    sbStudent.Append("<tr><td colspan='2' align='right'><b>Issue.Date :</b></td>");
                    ///first issue date
                    sbStudent.Append("<td><input type='text' id='txtDate'  style='width:45%' readonly='readonly' value='"
                        + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "'/><a href='javascript:void(0)' onclick=\"OnDatePickerClick('txtDate')\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG' /></a></td>");
                    sbStudent.Append("</tr>");

                    ///first due date
                    int period = (System.Convert.ToInt16(row["LendingPeriod"]));
                    // The default due date is today plus LendingPeriod days. A LendingPeriod of 14
                    // puts it 14 days ahead. Convert.ToInt16 throws if the column is DBNull.
                    DateTime dt = General.ConvertUTCTimeToIndianTime().AddDays(period);
                    sbStudent.Append("<tr><td colspan='2' align='right'><b>Due.Date :</b></td>");
                    sbStudent.Append("<td><input type='text' id='txtDueDate'  style='width:45%' readonly='readonly' value='"
                        + dt.ToString("dd/MM/yyyy") + "'/><a href='javascript:void(0)' onclick=\"OnDatePickerClick('txtDueDate')\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG' /></a></td>");
                    sbStudent.Append("</tr>");
                  
                    // Typing in txtAccNo and pressing Go hands the accession number to the
                    // client's LoadBookDetails.
                    sbStudent.Append("<tr align='left'><td align='right' colspan='2'><b>Acc No :</b></td><td><input type='text' id='txtAccNo' onkeypress='_onAccNoKeyPress()'/>&nbsp;" +
                        "<input type='button' class='buttonStyle' value='Go...' onclick='LoadBookDetails()'/>");
                    sbStudent.Append("</td></tr>");
                }
                else
                {
                    // Reached when count2 equals or exceeds the limit, so no Acc No box is
                    // rendered.
                    sbStudent.Append("<tr><td colspan='4' class='style24'>Already you have taken " + count2.ToString() + " books</td></tr>");
                }
                sbStudent.Append("</table>");

                // The '~' marks where the client splits the profile table from the issues table.
                // That is why '~' inside titles and authors is turned into '-' below.
                if (count2 > 0)
                {
                    sbStudent.Append("~<table  width='100%' id='tblIssues' cellspacing='0' cellpadding='2' class='popupTable'>");
                    sbStudent.Append("<tr><td colspan='5' align='left' class='subMainHead'><b>List of books taken by student</b></td></tr>");
                    sbStudent.Append("<tr align='left' class='gvHeaderStyle'>");
                    sbStudent.Append("<td style='width:10%'>Acc No</td>");
                    sbStudent.Append("<td  style='width:45%'>Title</td>");
                    sbStudent.Append("<td style='width:20%'>Author</td>");
                    sbStudent.Append("<td style='width:10%'>Issue Date</td>");
                    sbStudent.Append("<td style='width:10%'>Due Date</td>");
                    // This hidden column carries the days-overdue figure, so client script can use
                    // it without showing it.
                    sbStudent.Append("<td style='display:none'>fine days</td>");
                    sbStudent.Append("<td></td>");
                    sbStudent.Append("<td></td>");
                    sbStudent.Append("</tr>");
                    for (int i = 0; i < count2; i++)
                    {
                        row = ds.Tables[1].Rows[i];
                        DateTime dueDate = Convert.ToDateTime(row["ActDueDate"]);
                        // Overdue days are now minus ActDueDate as whole days, with TimeSpan.Days
                        // truncating toward zero. The value is negative while the due date is
                        // still ahead. A book due two and a half days ago gives 2.
                        TimeSpan tSpan = General.ConvertUTCTimeToIndianTime() - dueDate;
                        int days = tSpan.Days;
                        sbStudent.Append("<tr align='left'>");
                        sbStudent.Append("<td>" + row["AccNo"].ToString() + "</td>");
                        // The '~' to '-' swap happens before HTML encoding, so a title can never
                        // inject the separator the client splits on.
                        sbStudent.Append("<td>" + HttpUtility.HtmlEncode(row["Title"].ToString().Replace('~','-')) + "</td>");
                        sbStudent.Append("<td>" + HttpUtility.HtmlEncode(row["AuthorNames"].ToString().Replace('~', '-')) + "</td>");
                        sbStudent.Append("<td>" + row["IssueDate"].ToString() + "</td>");
                        sbStudent.Append("<td>" + row["DueDate"].ToString() + "</td>");
                        sbStudent.Append("<td style='display:none'>" + days + "</td>");
                        // Both links pass the raw AccNo to client functions, so the client picks
                        // the book to return or renew by accession number.
                        sbStudent.Append("<td ><span class='spanLink' onclick=\"_returnBook('" + row["AccNo"].ToString() 
                            + "')\" style='cursor:pointer;'>Return</span></td>");
                        sbStudent.Append("<td ><span class='spanLink' onclick=\"_renewalBook('" + row["AccNo"].ToString()
                            + "')\" style='cursor:pointer;'>Renewal</span></td>");
                        sbStudent.Append("</tr>");
                    }
                    sbStudent.Append("</table><br /><br />");
                }
            }
            else if(count==1)
                sbStudent.Append("<span class='subMainHead'>" + ds.Tables[0].Rows[0][0].ToString() + "</span>");
        }
        
        // Returns an empty string when nothing matched either branch, such as a null DataSet or
        // zero tables.
        return sbStudent.ToString();
    }

    /// <summary>
    /// Newer variant of GetStudent, with the same roll-number rebuild and the same table-count
    /// branching. It adds a red due-amount banner and a limit split into book-bank and general
    /// parts. It also adds a book-bank checkbox and a hidden due-date row with two candidate dates.
    /// The issued list is rendered by ShowIssueDetailsNew_InIssue, which adds per-book fine inputs
    /// and Return/Renewal buttons.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetStudentNew(string RollNo)
    {
        StringBuilder sbStudent = new StringBuilder();
        objEmp = new CAPEmpDAL();
        // Same hyphen rebuild as GetStudent: a three- or four-character suffix gets the college
        // code inserted after the prefix.
        string[] arr = RollNo.Split('-');
        if (arr.Length > 1)
        {

            string clgcode = General.CollegeCode;

            if (arr[1].Length == 3)
            {
                RollNo = arr[0] + clgcode + arr[1];
            }
            else if (arr[1].Length == 4)
            {
                RollNo = arr[0] + clgcode + arr[1];
            }

        }
        DataSet ds = objEmp.GetStudentBookIssues(RollNo);

        if (ds != null)
        {
            int count = ds.Tables.Count;
            if (count > 1)
            {
                General gen = new General();
                DataRow row = ds.Tables[0].Rows[0];

                // A DBNull dueamount counts as zero, and the banner appears only for a positive
                // amount. The "#.00" format shows 12.5 as "12.50" and 0.5 as ".50".
                double dueAmount = row["dueamount"] != System.DBNull.Value ? Convert.ToDouble(row["dueamount"]) : 0;
                if (dueAmount > 0)
                {
                    sbStudent.Append("<center><span style='font-family:Verdana;font-size:14px;color:Red' ><b>Due Amount:&nbsp;" +
                        dueAmount.ToString("#.00") + "</b></span></center>");
                }

                sbStudent.Append("<table width='100%' cellspacing='0' cellpadding='2' id='tblStudent' class='popupTable'>");
                sbStudent.Append("<tr align='left'><td align='right' style='width:15%'><b>Name :</b></td><td style='width:25%'>"
                    + row["StudentName"].ToString() + "</td>");
                sbStudent.Append("<td align='right' style='width:15%'><b>Course :</b></td><td style='width:25%'>"
                    + row["Course"].ToString() + "</td><td rowspan='4'>");
                // The photo URL comes from General.RetunStudentPhotoPath, using the rebuilt roll
                // number and the student id.
                sbStudent.Append("<img src='" + gen.RetunStudentPhotoPath(RollNo, row["studentid"].ToString()) + "' width='100' height='100'/>");
                // For "BK" the total limit is bookslimit plus generalbooks: 2 and 1 give 3. For
                // "GE" and "SW" only bookslimit counts, held in generalBL. Any other code leaves
                // the limit at 0, so the issue form never appears for it.
                int generalBL = 0, bookBL = 0, limit = 0;
                string strCaste = row["Caste"].ToString();
                if (strCaste == "BK")
                {
                    if (row["bookslimit"] != System.DBNull.Value)
                        bookBL = Convert.ToInt16(row["BooksLimit"]);
                    if (row["generalbooks"] != System.DBNull.Value)
                        generalBL = Convert.ToInt16(row["generalbooks"]);
                }
                else if (strCaste == "GE" || strCaste == "SW")
                {
                    if (row["bookslimit"] != System.DBNull.Value)
                        generalBL = Convert.ToInt16(row["bookslimit"]);
                }
                limit = generalBL + bookBL;
                sbStudent.Append("</td></tr>");
                sbStudent.Append("<tr align='left'><td align='right'><b>Branch :</b></td><td>"
                    + row["Branch"].ToString() + "</td>");
                sbStudent.Append("<td align='right'><b>Semester :</b></td><td>"
                    + row["Semester"].ToString() + "</td></tr>");

                sbStudent.Append("<tr align='left'><td align='right'><b>Category :</b></td><td><span id='spnCaste'>");
                if (strCaste == "BK")
                    sbStudent.Append("Book Bank");
                else if (strCaste == "SW")
                    sbStudent.Append("Social Welfare");
                else
                    sbStudent.Append("General");
                sbStudent.Append("</span></td>");
                // spnLimit shows the total limit, and its name attribute carries only the general
                // share. A BK student with 2 book-bank and 1 general shows 3 with name='1'.
                sbStudent.Append("<td align='right'><b>Books Limit :</b></td><td align='left'><span id='spnLimit' name='"
                    + generalBL + "'>" + limit + "</span></td></tr>");
                // The book-bank/general breakdown row appears only for BK students, under the
                // limit cell.
                if (strCaste == "BK")
                {
                    sbStudent.Append("<tr><td colspan='2' ></td>");
                    sbStudent.Append("<td colspan='2' align='right' nowrap='nowrap'>(Book Bank-" + bookBL + "&nbsp;;General-" + generalBL + ")</td>");
                    sbStudent.Append("</tr>");
                }
                sbStudent.Append("<tr><td colspan='4'><input type='hidden' id='hdnId' value='"
                    + row["StudentId"].ToString() + "'/></td></tr>");
                int count2 = ds.Tables[1].Rows.Count;
                // The form appears only while issued books are below the combined limit.
                if (count2 < limit)
                {
                    ///Issue through book bank
                    if (strCaste == "BK")
                    {
                        sbStudent.Append("<tr><td colspan='2'></td>");
                        sbStudent.Append("<td align='left'>");
                        sbStudent.Append("<input type='checkbox' id='chkBB' checked='checked' onclick='onChkBBClick()'/>Issue through book bank");
                        sbStudent.Append("</td>");
                        sbStudent.Append("</tr>");
                    }
                    // Today's shifted date is captured once and reused for the issue box and the
                    // default due date.
                    DateTime currDate = General.ConvertUTCTimeToIndianTime();
                    sbStudent.Append("<tr><td colspan='2' align='right'><b>Issue.Date :</b></td>");
                    ///first issue date
                    sbStudent.Append("<td align='left'><input type='text' id='txtDate'  value='"
                        + General.IndianDateFormat(currDate) + "'/></td>");
                    sbStudent.Append("</tr>");

                    ///first due date
                    int period = (System.Convert.ToInt16(row["LendingPeriod"]));
                    // dt is the due date from LendingPeriod. dt1 starts equal to it and changes
                    // only in the BK branch below.
                    DateTime dt = currDate.AddDays(period);
                    DateTime dt1 = dt;

                    // For BK students with a generallendingperiod, dt1 becomes today plus that
                    // period. With LendingPeriod 30 and general period 14, the value is 30 days
                    // out and the name attribute 14 days out.
                    if (strCaste == "BK" && row["generallendingperiod"] != System.DBNull.Value)
                    {
                        period = (System.Convert.ToInt16(row["generallendingperiod"]));
                        currDate = General.ConvertUTCTimeToIndianTime();
                        dt1 = currDate.AddDays(period);
                    }
                    // The due-date row is hidden. txtDueDate keeps the default due date in value
                    // and title and the alternative in name, so the client can swap them.
                    sbStudent.Append("<tr style='display:none'><td colspan='2' align='right'><b>Due.Date :</b></td>");

                    sbStudent.Append("<td align='left'><input type='text' id='txtDueDate' value='"
                        + General.IndianDateFormat(dt) + "' name='"
                        + General.IndianDateFormat(dt1) + "' title='" + General.IndianDateFormat(dt) + "'/></td>");
                    sbStudent.Append("</tr>");
                    sbStudent.Append("<tr><td align='right' colspan='2'><b>Acc No :</b></td><td><input type='text' id='txtAccNo' onkeypress='_onAccNoKeyPress()'/>&nbsp;" +
                        "<input type='button' class='buttonStyle' value='Go...' onclick='LoadBookDetails()'/>");
                    sbStudent.Append("</td></tr>");
                }
                else
                {
                    sbStudent.Append("<tr><td colspan='4' class='style24'>Already you have taken " + count2.ToString() + " books</td></tr>");
                }
                sbStudent.Append("</table>");

                // The accession numbers of the issued books are joined with commas, including a
                // trailing one (for example "101,102,"). The helper drops that empty last entry.
                if (count2 > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < count2; i++)
                    {
                        row = ds.Tables[1].Rows[i];
                        sb.Append(row["AccNo"].ToString() + ",");
                    }
                    sbStudent.Append("~");
                    // Today's shifted date is passed as the return date, so the fines shown are as
                    // of today.
                    sbStudent.Append(ShowIssueDetailsNew_InIssue(sb.ToString(), General.IndianDateFormat(General.ConvertUTCTimeToIndianTime())));
                }
            }
            else if (count == 1)
                sbStudent.Append("<span class='subMainHead'>" + ds.Tables[0].Rows[0][0].ToString() + "</span>");
        }

        return sbStudent.ToString();
    }

    /// <summary>
    /// Checks one accession number for issue. When the book is available it returns
    /// "Title~Author~Publisher~CallNo~Category". Otherwise it returns a status message, or "Invalid
    /// acc no" when no row comes back. A single-column result means the data layer returned only a
    /// book-type code.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetBookDetails(string AccNo)
    {
        StringBuilder sb = new StringBuilder();
        //odd book acc no is combined with 0 zero
        if (General.IsNumber(AccNo))
           AccNo = Convert.ToString(int.Parse(AccNo));
        // A numeric accession number is reparsed, so "007" is looked up as "7". A numeric string
        // too large for int makes int.Parse throw.
        objEmp = new CAPEmpDAL();
        // IsIssued starts as 'Y' and goes by ref. Unless the data layer sets it to 'N', the answer
        // is "Already issued !".
        char IsIssued = 'Y';
        DataTable dt = objEmp.GetBookDetails(AccNo,ref IsIssued,true);
        if (dt.Rows.Count > 0)
        {
            DataRow row = dt.Rows[0];
            // Full detail columns mean the book was found as a normal title, so only its issue
            // state decides the answer.
            if (dt.Columns.Count > 1)
            {
                if (IsIssued == 'N')
                    sb.Append(row["Title"].ToString() + "~" + row["Author"].ToString() + "~" + row["Publisher"].ToString() + "~"
                        + row["CallNo"].ToString() + "~" + row["Category"].ToString());
                else sb.Append("Already issued !");
            }
            else
            {
                // Convert.ToChar requires a one-character value. The codes R, D, B and M get
                // messages, and any other code returns an empty string.
                char type = Convert.ToChar(row[0]);
                if (type == 'R')
                    sb.Append("This is a reference book !");
                else if (type == 'D')
                    sb.Append("This book  issued to department !");
                else if (type == 'B')
                    sb.Append("This book send to binding !");
                else if (type == 'M')
                    sb.Append("This book damaged !");

            }
        }
        else
        {
            // Reached when the data table has no rows at all.
            sb.Append("Invalid acc no");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Validates a batch of accession numbers for issue and returns one slot per row of the data
    /// layer's book table, in table order. An issuable book gives eleven '~' fields: Title, Author,
    /// Publisher, CallNo, Category, titleid, authorid, publisherid, issue date, due date, accno. A
    /// reference book adds a twelfth field, "reference". Other slots hold a message, or "-" when
    /// the row was skipped. ["false"] comes back when there was nothing to look up or the data set
    /// was too small.
    /// </summary>
    [Ajax.AjaxMethod]
    public string[] GetBookDetailsNew(string[] arrAccNo,int studentId,string issuedate,string stafforstudent,string duedate)
    {
        string strAccNo = "";
        for (int i = 0; i < arrAccNo.Length; i++)
        {
            string bookAccNo = arrAccNo[i].Trim();
            if (General.IsNumber(bookAccNo))
                bookAccNo = Convert.ToString(int.Parse(bookAccNo));
            // Quotes are doubled before each number is wrapped in quotes, so O'Neil becomes
            // 'O''Neil' in the list.
            bookAccNo = bookAccNo.Replace("'", "''");
            // Builds a comma-separated quoted list. Input [" 007", "B1"] becomes "'7','B1'". An
            // empty input array leaves it empty and skips the lookup.
            if (strAccNo == "")
                strAccNo = "'" + bookAccNo + "'";
            else 
                strAccNo = strAccNo+ ",'"+ bookAccNo +"'";
        }
        string[] AccNos =null;
        if (strAccNo != "")
        {
            objEmp = new CAPEmpDAL();
            
            DataSet ds = objEmp.GetBooksForIssue(strAccNo,studentId );
            // Table 0 holds the requested books with a flag column. Table 1 is matched on title,
            // publisher and author, and a match reports the title as already issued. Table 2
            // supplies the lending periods.
            if (ds != null && ds.Tables.Count >= 2)
            {
                // A supplied issue date goes through General.DateConversion. An empty one becomes
                // today's shifted date as dd-MMM-yyyy.
                if (issuedate != string.Empty)
                    issuedate = General.DateConversion(issuedate);
                else
                    issuedate = (General.ConvertUTCTimeToIndianTime()).ToString("dd-MMM-yyyy");
                DataTable dtBooks = ds.Tables[0];
                DataTable dtRef = ds.Tables[1];
                DataTable dtLendingPeriods = ds.Tables[2];
                // Sized to the book table, so slot k lines up with row k whether or not that row
                // produces an answer.
                AccNos = new string[dtBooks.Rows.Count];
                // With no lending-period row, all three periods stay 0 (due date equals issue
                // date) and excludeSundays stays true.
                int k = 0, genPeriod=0,bbPeriod=0,swPeriod=0;
                bool excludeSundays=true;
                if (dtLendingPeriods.Rows.Count > 0)
                {
                    if (dtLendingPeriods.Rows[0]["gelending"] != System.DBNull.Value)
                        genPeriod = Convert.ToInt16(dtLendingPeriods.Rows[0]["gelending"]);
                    if (dtLendingPeriods.Rows[0]["bblending"] != System.DBNull.Value)
                        bbPeriod = Convert.ToInt16(dtLendingPeriods.Rows[0]["bblending"]);
                    if (dtLendingPeriods.Rows[0]["swlending"] != System.DBNull.Value)
                        swPeriod = Convert.ToInt16(dtLendingPeriods.Rows[0]["swlending"]);
                    // Convert.ToBoolean throws on a DBNull excludesundays, so that column must be
                    // filled whenever a lending row exists.
                    excludeSundays = Convert.ToBoolean(dtLendingPeriods.Rows[0]["excludesundays"]);
                }
                DateTime currDate = Convert.ToDateTime(issuedate);
                CAPAdminDAL objAdmin = new CAPAdminDAL();
               
                // Only rows flagged 'Y' are evaluated. Other rows leave their slot null, and it is
                // turned into "-" at the end.
                foreach (DataRow row in dtBooks.Rows)
                {
                    
                    if (row["flag"].ToString() == "Y")
                    {
                        // The filter is built by concatenating the three ids, so they must be
                        // plain numbers for the Select expression to parse.
                        DataRow[] rows = dtRef.Select("titleid=" + row["titleid"].ToString() + " and publisherid="
                            + row["publisherid"].ToString() + " and authorid=" + row["authorid"].ToString());
                        if (rows.Length == 0)
                        {
                            // Counts the flagged rows in this batch with the same title, publisher
                            // and author. Exactly one means this row is the only copy requested;
                            // more means the same title was asked for twice.
                            DataRow[] rows1 = dtBooks.Select("flag='Y' and titleid=" + row["titleid"].ToString() + " and publisherid="
                                + row["publisherid"].ToString() + " and authorid=" + row["authorid"].ToString());
                            if (rows1.Length == 1)
                            {

                                // Both columns must hold single characters, or Convert.ToChar
                                // throws.
                                char issueStatus = Convert.ToChar(row["IssueStatus"]);
                                char booktype = Convert.ToChar(row["BookType"]);
                                DateTime dueDate = new DateTime();
                                // For students ("S") the due date comes from the book's category.
                                // For example, a general book issued today with genPeriod 14 is
                                // due 14 days later. Other borrowers take the due date the client
                                // sent.
                                if (stafforstudent == "S")
                                {
                                    string category = row["category"].ToString().Trim().ToUpper();
                                    if (category == "SW") //social welfare
                                        dueDate = currDate.AddDays(swPeriod);
                                    else if (category == "BB")//book bank
                                        dueDate = currDate.AddDays(bbPeriod);
                                    else//general
                                        dueDate = currDate.AddDays(genPeriod);
                                    // When excludeSundays is false, the holidays CAPAdminDAL
                                    // counts between the issue and due dates are added once. Two
                                    // holidays push a 14-day loan to 16 days. The added days are
                                    // not counted again.
                                    if (!excludeSundays)
                                    {
                                        int holidays = objAdmin.GetNoOfHolidays(currDate.ToString("dd-MMM-yyyy"), dueDate.ToString("dd-MMM-yyyy"));
                                        dueDate = dueDate.AddDays(holidays);
                                    }
                                }
                                else
                                {
                                    dueDate = Convert.ToDateTime(General.DateConversion(duedate));
                                }
                                // Only an unissued ('N') book of type 'I' gets the plain
                                // eleven-field answer.
                                if (issueStatus == 'N' && booktype == 'I')
                                {
                                    AccNos[k] = row["Title"].ToString() + "~" + row["Author"].ToString() + "~" + row["Publisher"].ToString()
                                        + "~" + row["CallNo"].ToString() + "~" + row["Category"].ToString() + "~" +
                                        row["titleid"].ToString() + "~" + row["authorid"].ToString() + "~" + row["publisherid"].ToString()
                                        + "~" + General.IndianDateFormat(currDate) + "~" + General.IndianDateFormat(dueDate) + "~" + row["accno"].ToString();

                                }
                                else
                                {
                                    // An issued book first gets " is issued", but any of the types
                                    // R, D, B or M overwrites that text. A status other than 'Y'
                                    // with an unlisted type leaves the message ending after "This
                                    // book ".
                                    string bookStatus = "";
                                    if (issueStatus == 'Y')
                                        bookStatus = " is issued";
                                    if (booktype == 'R')
                                    {
                                        bookStatus = " is a reference book !";
                                    }
                                    else if (booktype == 'D')
                                    {
                                        bookStatus = " issued to department !";
                                    }
                                    else if (booktype == 'B')
                                    {
                                        bookStatus = " is send to binding !";
                                    }
                                    else if (booktype == 'M')
                                    {
                                        bookStatus = " is damaged !";
                                    }
                                    // Reference books still return full details, with the issue
                                    // and due dates and a trailing "~reference" field, so the
                                    // client can tell them apart. Every other unavailable type
                                    // gets a one-line message.
                                    if (booktype != 'R')
                                        AccNos[k] = "Acc.No. " + row["accno"].ToString() + ": This book " + bookStatus;
                                    else
                                    {
                                        AccNos[k] = row["Title"].ToString() + "~" + row["Author"].ToString()
                                           + "~" + row["Publisher"].ToString() + "~" + row["CallNo"].ToString() + "~" + row["Category"].ToString() + "~" +
                                           row["titleid"].ToString() + "~" + row["authorid"].ToString() + "~" + row["publisherid"].ToString()
                                           + "~" + General.IndianDateFormat(currDate) + "~" + General.IndianDateFormat(dueDate) + "~" + row["accno"].ToString()+"~reference";
                                    }
                                }
                            }
                            else
                            {
                                // Every flagged copy of the repeated title is set to 'N', so later
                                // rows of that title are skipped and show "-". Only the current
                                // slot gets the message. Asking for 7 and 8 of one title gives
                                // "Can't issue same book (7,8)" and "-".
                                string tmpAccNos = "";
                                foreach (DataRow row2 in rows1)
                                {
                                    tmpAccNos = tmpAccNos + row2["accno"].ToString() + ",";
                                    row2["flag"] = "N";
                                }
                                dtBooks.AcceptChanges();
                                AccNos[k] = "Can't issue same book (" + tmpAccNos.TrimEnd(',')+")";
                               
                            }
                        }
                        else
                            AccNos[k] = row["Title"].ToString() + ", " + row["Author"].ToString() + ", " + row["Publisher"].ToString() + " already issued";
                    }
                    // k advances for every row, evaluated or not, which keeps the answers aligned
                    // with the book table's row order.
                    k=k+1;
                }
            }
        }
        // Null here means no usable accession numbers, a null DataSet or fewer than two tables.
        // The client receives ["false"].
        if (AccNos == null)
        {
            AccNos = new string[1];
            AccNos[0] = "false";
        }
        else
        {
            // Skipped rows get "-" so that the returned array holds no nulls.
            for(int i=0;i<AccNos.Length;i++)
            {
                if (AccNos[i] == null)
                    AccNos[i] = "-";
            }
        }
        return AccNos;
    }

    /// <summary>
    /// Issues books after checking that both LevelId and UserId are in the session. The accession
    /// numbers and due dates arrive as parallel '|'-separated lists and are cleaned before use. The
    /// same id goes into the student or the employee slot of CAPEmpDAL.BookIssue depending on
    /// IssueTo. The data layer's message is returned, or an empty string when there is none.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string IssueBook(int Id, string AccNos, string category, string IssueTo, string _issueDate, string _dueDate
        ,string strTitles,string strAuthors,string strCode,string strduedate,string strIssueType)
    {
        if (Session["LevelId"] != null && Session["UserId"] != null)
        {
           
            // Empty dates are passed on empty; non-empty ones go through General.DateConversion.
            if (_issueDate != "")
            {
                _issueDate = General.DateConversion(_issueDate);
            }
            if (_dueDate != "")
                _dueDate = General.DateConversion(_dueDate);
            objEmp = new CAPEmpDAL();
            
            // The due dates are indexed with the same k as the accession numbers, so strduedate
            // needs at least as many entries as AccNos has.
            string[] arrAccNo = AccNos.Split('|');
            string[] arrTitles = strTitles.Split('|');
            string[] arrAuthors = strAuthors.Split('|');
            string[] arrDueDates = strduedate.Split('|');
            ///reset values
            AccNos = "";
            strduedate = string.Empty;
            // Empty entries, such as the one after a trailing '|', are dropped together with their
            // due date. Numeric accession numbers lose leading zeros. "007|B1|" with two dates
            // gives "7|B1|" and two converted dates, each list ending in '|'.
            for (int k = 0; k < arrAccNo.Length; k++)
            {
                if (arrAccNo[k] != "")
                {
                    int accno = 0;
                    if (General.IsNumber(arrAccNo[k]))
                    {
                        accno = int.Parse(arrAccNo[k]);
                        AccNos = AccNos + accno + "|";
                    }
                    else
                        AccNos = AccNos + arrAccNo[k] + "|";
                    strduedate = strduedate + General.DateConversion(arrDueDates[k]) + "|"; 
                }
            }
           
            string msg = "";
            int userId = Convert.ToInt32(Session["UserId"]);
            // "S" puts Id in the student argument and 0 in the employee argument; any other
            // IssueTo reverses them. Convert.ToChar throws unless category is exactly one
            // character.
            if(IssueTo=="S")
                msg = objEmp.BookIssue(AccNos, Id,0,Convert.ToChar(category), _issueDate, strduedate, userId,strIssueType);
            else
                msg = objEmp.BookIssue(AccNos, 0,Id, Convert.ToChar(category), _issueDate, strduedate, userId,strIssueType);
            StringBuilder sb = new StringBuilder();
            if (msg != "")
                sb.Append(msg);
            return sb.ToString();
        }
        else return "Session expires, please log out and log in";
    }
    /// <summary>
    /// Builds the staff panel for an employee code: name, designation, department and books limit
    /// on the left, photo on the right. While the employee is under the limit it adds issue and due
    /// dates and an Acc No box. It appends '~' plus the issued-books grid when books are out.
    /// Otherwise it returns an invalid-code or database-error message.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetEmployee(string EmployeeCode)
    {
        StringBuilder sbStaff = new StringBuilder();
        objEmp = new CAPEmpDAL();
        DataSet ds = objEmp.GetStaffBookIssues(EmployeeCode);
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                // Any table counts as a match, and row 0 of table 0 is read without a row check.
                DataRow row = ds.Tables[0].Rows[0];
                int limit = int.Parse(row["BooksLimit"].ToString());
                int count = ds.Tables[1].Rows.Count;
                sbStaff.Append("<table width='95%' cellpadding='2' cellspacing='0' class='popupTable'>");
                sbStaff.Append("<tr><td style='width:80%'><table width='100%' cellspacing='0' cellpadding='2' id='tblStaff'>");
                sbStaff.Append("<tr align='left'><td align='right' style='width:20%'><b>Name :</b></td><td style='width:35%'>" + HttpUtility.HtmlEncode(row["EmployeeName"].ToString()) + "</td>");
                sbStaff.Append("<td align='right' style='width:20%'><b>Designation :</b></td><td style='width:25%'>" + HttpUtility.HtmlEncode(row["Designation"].ToString()) + "</td></tr>");
                sbStaff.Append("<tr align='left'><td align='right'><b>Department :</b></td><td>" + HttpUtility.HtmlEncode(row["Department"].ToString()) + "</td>");
                sbStaff.Append("<td align='right'><b>Books Limit :</b></td><td align='left'>" + limit + "</td>");
                sbStaff.Append("</tr>");
                // The hidden hdnId here holds EmployeeId, with the same element id the student
                // panels use for StudentId.
                sbStaff.Append("<tr><td colspan='4'><input type='hidden' id='hdnId' value='" + row["EmployeeId"].ToString() + "'/></td></tr>");
                if (count < limit)
                {
                    sbStaff.Append("<tr><td colspan='2' align='right'><b>Issue.Date :</b></td>");
                    
                    sbStaff.Append("<td><input type='text' id='txtDate'  class='datePicker' value='"
                        + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()) + "'/></td>");
                    sbStaff.Append("</tr>");

                    ///first due date
                    int period = (System.Convert.ToInt16(row["LendingPeriod"]));
                    // Today plus the employee's LendingPeriod in days. Both date boxes use the
                    // datePicker class instead of a picker link.
                    DateTime dt = General.ConvertUTCTimeToIndianTime().AddDays(period);
                    sbStaff.Append("<tr><td colspan='2' align='right'><b>Due.Date :</b></td>");
                    sbStaff.Append("<td><input type='text' id='txtDueDate'  class='datePicker' value='"
                        + General.IndianDateFormat(dt) + "'/></td>");
                    sbStaff.Append("</tr>");
                    // spnLimit is rendered only inside the issue form, so once the limit is
                    // reached the page has no spnLimit element.
                    sbStaff.Append("<tr ><td align='right' colspan='2'><b>Acc No :</b></td><td colspan='2'><div style='float:left'><input type='text' id='txtAccNo' onkeypress='_onAccNoKeyPress()'/></div>" +
                        "<div style='float:left'><input type='button' class='buttonStyle' value='Go...' onclick='LoadBookDetails()'/></div>" +
                        "<div style='float:left'><span id='spnLimit' style='display:none'>" + limit + "</span></div></td></tr>");
                }
                else if(limit<=count)
                {
                    // Shown when the employee already holds the limit or more.
                    sbStaff.Append("<tr><td colspan='4' class='style24'>No issue tokens !</td></tr>");
                }
                sbStaff.Append("</table></td>");
                sbStaff.Append("<td>");
                General gen = new General();
                // The photo URL comes from General.RetunEmployeePhotoPath, using the typed code
                // and the employee id.
                sbStaff.Append("<img src='" + gen.RetunEmployeePhotoPath(EmployeeCode,row["employeeid"].ToString()) + "' width='100' height='100' alt=''/>");
                sbStaff.Append("</td></tr></table>");
                if (count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    // Same comma-joined list with a trailing comma as in GetStudentNew, rendered
                    // with fines as of today.
                    foreach (DataRow row3 in ds.Tables[1].Rows)
                    {
                        sb.Append(row3["accno"].ToString() + ",");
                    }
                    sbStaff.Append("~" +  ShowIssueDetailsNew_InIssue(sb.ToString(),
                       General.IndianDateFormat(General.ConvertUTCTimeToIndianTime())));
                }
                
            }
            else
                sbStaff.Append("<span class='style24'>Invalid employee code...</span>");
        }
        else
            sbStaff.Append("<span class='style24'>Database error...</span>");
        // The result starts with the staff table, or a message span when there is no match.
        return sbStaff.ToString();
    }
    /// <summary>
    /// Renders the return screen for one accession number. GetIssueBookDetails leaves msg empty on
    /// success. Table 0 holds the borrower (roll number or employee code), table 1 the issue record
    /// and table 2 the borrower's other books. Hidden spans (spnId, spnType, spnIssueId, spnCode)
    /// give the client the ids it needs to post a return. AllowNew false renders the Return button
    /// disabled.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowIssueDetails(string AccNo,bool AllowNew)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        string msg = "";
        // Leading zeros are dropped the same way as in GetBookDetails.
        if (General.IsNumber(AccNo))
            AccNo = Convert.ToString(int.Parse(AccNo));
        DataSet ds = objEmp.GetIssueBookDetails(AccNo, ref msg);
        if (msg == "")
        {
            DataTable dt = ds.Tables[0];
            DataTable dt1 = ds.Tables[1];
            DataTable tbl = ds.Tables[2];
            // row is the issue record from table 1 and row1 the borrower from table 0. The names
            // are crossed, so check which one a new field belongs to.
            DataRow row = dt1.Rows[0];
            DataRow row1 = dt.Rows[0];
            sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
            // A null StudentId on the issue record means the book is out to an employee. spnType
            // then holds "false" instead of "true".
            if (row["StudentId"] != System.DBNull.Value)
            {
                sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Student Details</td></tr>");
                sb.Append("<tr style='display:none'>");
                sb.Append("<td style='width:20%' align='right'>Id</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><span id='spnId'>" + row["StudentId"].ToString() + "</span>" +
                    "<span id='spnType'>true</span></td>");
                sb.Append("</tr>");
                sb.Append("<tr><td align='right'>Roll.No</td><td>:</td><td align='left'><span id='spnCode'>" + row1["RollNo"].ToString() + "</span></td></tr>");
                sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["StudentName"].ToString()) + "</td></tr>");
                if (row1["Branch"] != System.DBNull.Value)
                    sb.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["Branch"].ToString()) + "</td></tr>");
                sb.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["SemesterName"].ToString()) + "</td></tr>");
            }
            else
            {
                sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Employee Details</td></tr>");
                sb.Append("<tr style='display:none'>");
                sb.Append("<td style='width:20%' align='right'>Emp.Id</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><span id='spnId'>" + row["EmployeeId"].ToString() + "</span>" +
                    "<span id='spnType'>false</span></td>");
                sb.Append("</tr>");
                sb.Append("<tr><td align='right'>Emp.Code</td><td>:</td><td align='left'><span id='spnCode'>" + row1["EmployeeCode"].ToString() + "</span></td></tr>");
                sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["EmployeeName"].ToString()) + "</td></tr>");
                sb.Append("<tr><td align='right'>Department</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["DepartmentName"].ToString()) + "</td></tr>");
            }
            sb.Append("</table><br/>");

            sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
            sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Book Details</td></tr>");
            sb.Append("<tr style='display:none'>");
            sb.Append("<td style='width:20%' align='right'>issueId</td><td style='width:1%'>:</td>");
            sb.Append("<td align='left' ><span id='spnIssueId'>" + row["IssueId"].ToString() + "</span></td>");
            sb.Append("</tr>");
            sb.Append("<tr><td align='right'>Acc.No</td><td>:</td><td align='left'>" + AccNo + "</td></tr>");
            sb.Append("<tr><td align='right'>Title</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Call.No</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["CallNo"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Author</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["AuthorNames"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Publisher</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["Publisher"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Issue.Date</td><td>:</td><td align='left'><span id='spnIssueDate'>" + row["IssueDate"].ToString() + "</span></td></tr>");
            sb.Append("<tr><td align='right'>Due.Date</td><td>:</td><td align='left'><span id='spnDueDate'>" + row["DueDate"].ToString() + "</span></td></tr>");
            sb.Append("<tr><td align='right'>Return.Date</td><td>:</td><td align='left'>");
            // The return date defaults to today's shifted date, and the client's _fineCalculate_T
            // can recompute the fine for another date.
            sb.Append("<div style='float:left'><input type='text' id='txtDate'  style='width:25%' readonly='readonly' value='"
                + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "'/></div><div style='float:left'><a href='javascript:void(0)' onclick=\"OnDatePickerClick('txtDate')\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG' /></a></div>");
            sb.Append("<div style='float:left'><input type='button' value='Re-Calculate Fine' class='buttonStyle' onclick='_fineCalculate_T()'/></div>");
            sb.Append("</td></tr>");
            // The branch depends on the text of FineAmount: only a string exactly equal to "0"
            // shows zero fine with a disabled payment box.
            if (row["FineAmount"].ToString() != "0")
            {
                double fine = Convert.ToDouble(row["FineAmount"]);
                ///fine days
                int days = Convert.ToInt16(row["FineDays"]);
                // Months count as 30 days: 75 fine days show as "2 month(s) and 15 day(s)", 60 as
                // "2 month(s)", and 0 leaves the span empty.
                int months = days / 30;
                int day = days % 30;
                sb.Append("<tr><td align='right'>Fine Days</td><td>:</td><td align='left'><span id='spnDays'>");
                if (months > 0)
                {
                    sb.Append(months + " month(s)");
                    if(day>0)
                        sb.Append(" and " + day + " day(s)");
                }
                else if (day > 0)
                    sb.Append(day + " day(s)");
                sb.Append("</span></td></tr>");
                sb.Append("<tr><td align='right'>Fine (Rs)</td><td>:</td><td align='left'><span id='spnFine'>" + fine.ToString("#.00") + "</span></td></tr>");
                // The amount being paid starts at the full fine, formatted to two decimals.
                sb.Append("<tr><td align='right'>Being Paid</td><td>:</td><td align='left'><input type='text' id='txtFine' value='"+fine.ToString("#.00")+"'/></td></tr>");
            }
            else
            {
                sb.Append("<tr><td align='right'>Fine Days</td><td>:</td><td align='left'><span id='spnDays'>0</span></td></tr>");
                sb.Append("<tr><td align='right'>Fine (Rs)</td><td>:</td><td align='left'><span id='spnFine'>0</span></td></tr>");
                sb.Append("<tr><td align='right'>Being Paid</td><td>:</td><td align='left'><input type='text' id='txtFine' value='' disabled='disabled'/></td></tr>");
            }
            sb.Append("<tr><td colspan='3'>&nbsp;</td>");
            // AllowNew controls only whether Return is enabled. Cancel is always active.
            sb.Append("<tr><td colspan='3' ><input type='button' value='Return' id='btnReturn' class='buttonStyle' onclick='_onReturnClick_T()' "
                + (AllowNew ? "" : "disabled='disabled'") + "/>&nbsp;");
            sb.Append("&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick_T()'></td></tr>");
            sb.Append("</table><br/>");
            if (tbl.Rows.Count > 0)
            {
                sb.Append("<table width='75%' class='popupTable' cellpadding='2' cellspacing='0' id='tblIssues'>");
                sb.Append("<tr class='gvHeaderStyle'><td colspan='7'>Other Issued Books</td></tr>");
                sb.Append("<tr class='gvHeaderStyle'><td style='width:10%' align='left'>Acc.No</td>");
                sb.Append("<td style='width:30%' align='left'>Title</td><td style='width:15%' align='left'>Author</td>");
                sb.Append("<td align='left' style='width:10%'>Publisher</td><td>Issue.Date</td><td align='left'>Due.Date</td><td style='display:none'></td></tr>");
                foreach (DataRow row3 in tbl.Rows)
                {
                    // Same hidden overdue-days value as in GetStudent: whole days from ActDueDate
                    // to now, negative before the due date.
                    DateTime dueDate = Convert.ToDateTime(row3["ActDueDate"]);
                    TimeSpan tSpan = General.ConvertUTCTimeToIndianTime() - dueDate;
                    int days = tSpan.Days;
                    sb.Append("<tr>");
                    sb.Append("<td align='left'>" + row3["AccNo"].ToString() + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(row3["Title"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(row3["AuthorNames"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(row3["Publisher"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + row3["IssueDate"].ToString() + "</td>");
                    sb.Append("<td align='left'>" + row3["DueDate"].ToString() + "</td>");
                    sb.Append("<td style='display:none'>" + days + "</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table><br>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>" + msg + "</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Builds the multi-book return grid for a comma-separated list of accession numbers, with
    /// fines as of returnDate. GetIssueBooks returns one row per requested number. The grid is
    /// built only if at least one row is marked issued='Y', and then every row is shown. Rows with
    /// an issue id get a checked box and editable fine and paying inputs numbered by the serial k.
    /// A footer totals the fines.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowIssueDetailsNew(string strAccNo, string returnDate)
    {
        string[] arr = strAccNo.Split(',');
        if (returnDate != "")
            returnDate = General.DateConversion(returnDate);
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        StringBuilder accno = new StringBuilder();
        for (int i = 0; i < arr.Length; i++)
        {
            string acc = arr[i].Trim();
            if (General.IsNumber(acc))
                acc = Convert.ToString(int.Parse(acc));
            accno.Append(acc + ",");
        }
        DataTable dt =objEmp.GetIssueBooks(accno.ToString(),returnDate);
        if (dt != null)
        {
            // This only decides whether to build the grid at all. The loop below also renders rows
            // that are not issued.
            DataRow[] rows = dt.Select("issued='Y'");
            if (rows.Length > 0)
            {
                sb.Append("<div style='width:1000px;overflow-x:scroll'>");
                sb.Append("<table id='tblIssue_Books' width='98%' class='popupTable' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='gvHeaderStyle' align='left'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td></td>");
                sb.Append("<td>Acc.No</td>");
                sb.Append("<td>Title</td>");
                sb.Append("<td>Author(s)</td>");
                sb.Append("<td align='center'>Issued<br/>Date</td>");
                sb.Append("<td align='center'>Due<br/>Date</td>");
                sb.Append("<td align='right'>Fine<br/>Days</td>");
                sb.Append("<td align='right'>Fine<br/>Amount</td>");
                sb.Append("<td align='right'>Paying<br/>Amount</td>");
                sb.Append("<td>Roll.No\\<br/>E.Code</td>");
                sb.Append("<td>Name</td>");
                sb.Append("</tr>");
                // k is 1-based and ties each checkbox to its txtfine_k and txtpaid_k inputs
                // through _setFineValues(k).
                int k = 1;
                double totalFine = 0;
                bool enableButton=false;
                foreach (DataRow row in dt.Rows)
                {
                    int issueId = 0;
                    if (row["IssueId"] != System.DBNull.Value)
                        issueId = Convert.ToInt32(row["IssueId"]);
                    // The row's title attribute holds the issue id (0 when there is none) and its
                    // name holds the issue type, for the client to read on return.
                    sb.Append("<tr title='" + issueId + "' align='left' name='"+row["issuetype"].ToString()+"'>");
                    sb.Append("<td>" + k + "</td>");
                    sb.Append("<td>");
                    if (issueId > 0)
                    {
                        sb.Append("<input type='checkbox' checked='checked' onclick='_setFineValues(" + k + ",this)'/>");
                        enableButton = true;
                    }
                    sb.Append("</td>");
                    sb.Append("<td>" + row["AccNo"].ToString() + "</td>");
                    // A null title marks an unknown accession number. The row gets a single
                    // "Invalid acc.no" cell and adds nothing to the total.
                    if (row["Title"] == System.DBNull.Value)
                    {
                        sb.Append("<td colspan='9'>Invalid acc.no</td>");
                    }
                    else
                    {
                        char typeId = '-';
                        int id = 0;
                        // The RollNo cell's title gets 'S' for a student or 'E' for an employee,
                        // and the name cell's title gets the id. Both stay '-' and 0 when neither
                        // id is set.
                        if (row["StudentId"] != System.DBNull.Value)
                        {
                            typeId = 'S';
                            id = Convert.ToInt32(row["StudentId"]);
                        }
                        else if (row["EmployeeId"] != System.DBNull.Value)
                        {
                            typeId = 'E';
                            id = Convert.ToInt32(row["EmployeeId"]);
                        }
                        int fineDays = 0;
                        // A null finedays shows as 0.
                        if (row["finedays"] != System.DBNull.Value)
                            fineDays = Convert.ToInt16(row["finedays"]);
                        sb.Append("<td>" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</td>");
                        sb.Append("<td>" + HttpUtility.HtmlEncode(row["Author"].ToString()) + "</td>");
                        sb.Append("<td>" + row["IssueDate"].ToString() + "</td>");
                        sb.Append("<td>" + row["DueDate"].ToString() + "</td>");
                        sb.Append("<td align='right'>");
                        sb.Append(fineDays);
                        sb.Append("</td>");
                        double fine = Convert.ToDouble(row["FineAmount"]);
                        if (issueId > 0)
                        {
                            // The title keeps the original fine and the value shows it with two
                            // decimals, so the client can compare an edited fine with the computed
                            // one. The paying box starts at 0.
                            sb.Append("<td align='right'><input type='text' name='txtfine' id='txtfine_" + k + "' style='width:50px' title='" + (fine) + "' value='" +
                                string.Format("{0:0.00}", (fine)) + "' onkeypress='validate(event)' onpropertychange='_onFineAmountClculation()'/></td>");
                            ///paying amount
                            sb.Append("<td align='right'><input type='text' name='txtpaid' id='txtpaid_" + k + "' style='width:50px' title='" + (fine) + "' value='0' onkeypress='validate(event)' onpropertychange='_onPayingAmountCalculation()'/></td>");
                        }
                        else
                        {
                            sb.Append("<td>&nbsp;</td><td>&nbsp;</td>");
                        }
                        sb.Append("<td title='" + typeId + "'>" + row["RollNo"].ToString() + "</td>");
                        sb.Append("<td title='" + id + "'>" + HttpUtility.HtmlEncode(row["StudentName"].ToString()) + "</td>");
                        // The total includes the fine of every titled row, including rows without
                        // an issue id that have no inputs.
                        totalFine = totalFine + fine;
                    }
                    sb.Append("</tr>");
                    k++;
                }
                // The name='last' footer gives the fine total under the Fine column and a paying
                // total that starts at 0.00.
                sb.Append("<tr name='last'><td align='right' colspan='8'>Total Fine</td>");
                sb.Append("<td align='right'>" + String.Format("{0:0.00}", totalFine) + "</td>");
                sb.Append("<td align='right'>0.00</td>");
                sb.Append("</tr>");
                sb.Append("<tr><td colspan='12' align='center'>");
                // Return stays disabled unless at least one row had an issue id and therefore a
                // checkbox. This grid passes false to _onReturnClickNew; the in-issue grid passes
                // true.
                sb.Append("<input type='button' value='Return' class='buttonStyle' "
                    +(!enableButton?"disabled='disabled'":"") + " onclick='_onReturnClickNew(false)' onkeypress='_onReturnKeyPress(false)'/>&nbsp;");
                sb.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick_T()'/>");
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
            }
            else
            {
                sb.Append("Acc.no is  not issued");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Returns one book. It checks both session keys, normalises the accession number and dates,
    /// and passes everything with the logged-in user id to CAPEmpDAL.BookReturn. The data layer's
    /// message is returned as is.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string BookReturn(int PersonId, string Accno, int Fine, int BeingPaid, string IssueDate,
        int IssueId, bool IsStudent,string returnDate,string strCode,string dueDate)
    {
        if (Session["LevelId"] == null || Session["UserId"] == null)
            return "Session expires, please logout and login";
        objEmp = new CAPEmpDAL();
        if (General.IsNumber(Accno))
            Accno = Convert.ToString(int.Parse(Accno)); 
        // IssueDate is converted unconditionally, but returnDate only when non-empty. An empty
        // return date falls back to today as dd/MMM/yyyy.
        IssueDate = General.DateConversion(IssueDate);
        if (returnDate != "")
            returnDate = General.DateConversion(returnDate);
        else
            returnDate = General.ConvertUTCTimeToIndianTime().ToString("dd/MMM/yyyy");
        StringBuilder sb = new StringBuilder();
        int userId = 0;
        // The check at the top has already required UserId, so this always yields the session
        // user.
        if (HttpContext.Current.Session["UserId"] != null)
            userId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
        string msg = "";
        msg = objEmp.BookReturn(PersonId, Accno, Fine, BeingPaid, IssueDate, IssueId, IsStudent,returnDate,
            userId);
        sb.Append(msg);
        return sb.ToString();
    }
    /// <summary>
    /// Passes the parallel arrays from the return grid unchanged to SaveBulkBookReturn, with the
    /// return date converted or defaulted to today as dd/MMM/yyyy. The arrays must stay aligned by
    /// index: entry i of each describes the same book.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string BulkBookReturn(string[] arrAccNo,string[] arrfineAmount,string[] arrpaidAmount,string[] arrIssueDate,
        int[] arrIssueId,string[] arrIssueTo,int[] arrId,string returnDate)
    {
        if (Session["LevelId"] != null && Session["UserId"] != null)
        {
            if (returnDate != "")
                returnDate = General.DateConversion(returnDate);
            else
                returnDate = General.ConvertUTCTimeToIndianTime().ToString("dd/MMM/yyyy");
            int userId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
            objEmp = new CAPEmpDAL();
            return objEmp.SaveBulkBookReturn(arrAccNo, arrfineAmount, arrpaidAmount, arrIssueDate, arrIssueId, arrIssueTo, arrId,
                returnDate,userId);
        }
        else
            return "Session expires, please logout and login";
    }
    /// <summary>
    /// Returns "fine|period" for the client to split. A fine of 25 over 35 days gives "25|1
    /// month(s) and 5 day(s)". No fine gives "0|0", and a non-empty message from the data layer is
    /// returned unchanged.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FineCalculate(int studentId,string returnDate,int issueId)
    {
        objEmp = new CAPEmpDAL();
        double fine = 0;
        int fineDays = 0;
        returnDate = General.DateConversion(returnDate);
        // fine and fineDays are filled by ref. The returned string is empty on success.
        string msg=objEmp.GetLibraryFine(studentId,issueId,returnDate,ref fine,ref fineDays);
        if (msg == "")
        {
            if (fine > 0)
            {
                int months = fineDays / 30;
                int day = fineDays % 30;
                if (months > 0)
                {
                    msg = months + " month(s)";
                    if (day > 0)
                        msg = msg + " and " + day + " day(s)";
                }
                else if (day > 0)
                    msg = day + " day(s)";
                // fine.ToString() uses the default number format, so 12.5 is sent as "12.5", not
                // "12.50". A positive fine with zero days gives a blank period after the '|'.
                msg = fine.ToString() + "|" + msg;
            }
            else
                msg = "0|0";
        }
        return msg;
    }
    /// <summary>
    /// Despite its name, this renders the single-book renewal screen: borrower and book details
    /// with a Renewal button (disabled when AllowNew is false) and a Cancel button. Unlike
    /// ShowIssueDetails, it does not strip leading zeros from AccNo. It has no fine-days breakdown,
    /// payment box or list of other books.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowIssueDetailsForReturn(string AccNo, bool AllowNew)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        string msg = "";
        DataSet ds = objEmp.GetIssueBookDetails(AccNo, ref msg);
        if (msg == "")
        {
            DataTable dt = ds.Tables[0];
            DataTable dt1 = ds.Tables[1];
            // As in ShowIssueDetails, row is the issue record from table 1 and row1 the borrower
            // from table 0.
            DataRow row = dt1.Rows[0];
            DataRow row1 = dt.Rows[0];
            sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
            if (row["StudentId"] != System.DBNull.Value)
            {
                sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Student Details</td></tr>");
                sb.Append("<tr style='display:none'>");
                sb.Append("<td style='width:20%' align='right'>Id</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><span id='spnId'>" + row["StudentId"].ToString() + "</span>" +
                    "<span id='spnType'>true</span></td>");
                sb.Append("</tr>");
                // The roll number and employee code are plain text here, without the spnCode span.
                sb.Append("<tr><td align='right'>Roll.No</td><td>:</td><td align='left'>" + row1["RollNo"].ToString() + "</td></tr>");
                sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["StudentName"].ToString()) + "</td></tr>");
                if (row1["Branch"] != System.DBNull.Value)
                    sb.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["Branch"].ToString()) + "</td></tr>");
                sb.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["SemesterName"].ToString()) + "</td></tr>");
            }
            else
            {
                sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Employee Details</td></tr>");
                sb.Append("<tr style='display:none'>");
                sb.Append("<td style='width:20%' align='right'>Emp.Id</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><span id='spnId'>" + row["EmployeeId"].ToString() + "</span>" +
                    "<span id='spnType'>false</span></td>");
                sb.Append("</tr>");
                sb.Append("<tr><td align='right'>Emp.Code</td><td>:</td><td align='left'>" + row1["EmployeeCode"].ToString() + "</td></tr>");
                sb.Append("<tr><td align='right'>Name</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["EmployeeName"].ToString()) + "</td></tr>");
                sb.Append("<tr><td align='right'>Department</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row1["DepartmentName"].ToString()) + "</td></tr>");
            }
            sb.Append("</table><br/>");

            sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
            sb.Append("<tr class='gvHeaderStyle'><td colspan='3'>Book Details</td></tr>");
            sb.Append("<tr style='display:none'>");
            sb.Append("<td style='width:20%' align='right'>issueId</td><td style='width:1%'>:</td>");
            sb.Append("<td align='left' ><span id='spnIssueId'>" + row["IssueId"].ToString() + "</span></td>");
            sb.Append("</tr>");
            sb.Append("<tr><td align='right'>Title</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Call.No</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["CallNo"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Author</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["AuthorNames"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Publisher</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(row["Publisher"].ToString()) + "</td></tr>");
            sb.Append("<tr><td align='right'>Issue.Date</td><td>:</td><td align='left'><span id='spnIssueDate'>" + row["IssueDate"].ToString() + "</span></td></tr>");
            sb.Append("<tr><td align='right'>Due.Date</td><td>:</td><td align='left'><span id='spnDueDate'>" + row["DueDate"].ToString() + "</span></td></tr>");
            // The fine row appears only when FineAmount's text is not exactly "0". Otherwise no
            // fine line is shown.
            if (row["FineAmount"].ToString() != "0")
            {
                double fine = Convert.ToDouble(row["FineAmount"]);
                sb.Append("<tr><td align='right'>Fine (Rs)</td><td>:</td><td align='left'><span id='spnFine'>" + fine.ToString("#.00") + "</span></td></tr>");
            }
            sb.Append("<tr><td colspan='3'>&nbsp;</td>");
            sb.Append("</table><br>");
            sb.Append("<table>");
            sb.Append("<tr><td colspan='3' ><input type='button' value='Renewal' id='btnRenewal' class='buttonStyle' onclick='_onRenewalClick()' "
                + (AllowNew ? "" : "disabled='disabled'") + "/>&nbsp;");
            sb.Append("&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'></td></tr><tr><td colspan='3' >&nbsp;</td></tr>");
            sb.Append("</table>");
        }
        else
        {
            sb.Append("<span class='style24'>" + msg + "</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Renewal version of the multi-book grid, using the same GetIssueBooks lookup, issued='Y'
    /// gate, numbering and total as ShowIssueDetailsNew. It differs in a few ways. Rows carry no
    /// issue-type name, fine days show the raw column text, and the paying boxes are disabled. The
    /// button calls _onRenewalClickNew(false).
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowIssueDetailsForRenewal(string strAccNo, string returnDate)
    {
        string[] arr = strAccNo.Split(',');
        if (returnDate != "")
            returnDate = General.DateConversion(returnDate);
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        StringBuilder accno = new StringBuilder();
        for (int i = 0; i < arr.Length; i++)
        {
            string acc = arr[i].Trim();
            if (General.IsNumber(acc))
                acc = Convert.ToString(int.Parse(acc));
            accno.Append(acc + ",");
        }
        DataTable dt = objEmp.GetIssueBooks(accno.ToString(), returnDate);
        if (dt != null)
        {
            DataRow[] rows = dt.Select("issued='Y'");
            if (rows.Length > 0)
            {
                sb.Append("<div style='width:1000px;overflow-x:scroll'>");
                sb.Append("<table id='tblIssue_Books' width='98%' class='popupTable' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='gvHeaderStyle' align='left'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td></td>");
                sb.Append("<td>Acc.No</td>");
                sb.Append("<td>Title</td>");
                sb.Append("<td>Author(s)</td>");
                sb.Append("<td>Issued Date</td>");
                sb.Append("<td>Due Date</td>");
                sb.Append("<td align='right'>Fine Days</td>");
                sb.Append("<td align='right'>Fine Amount</td>");
                sb.Append("<td align='right'>Paying Amount</td>");
                sb.Append("<td>Roll.No\\<br/>E.Code</td>");
                sb.Append("<td>Name</td>");
                sb.Append("</tr>");
                int k = 1;
                double totalFine = 0;
                bool enableButton = false;
                foreach (DataRow row in dt.Rows)
                {
                    int issueId = 0;
                    if (row["IssueId"] != System.DBNull.Value)
                        issueId = Convert.ToInt32(row["IssueId"]);
                    // Only the issue id goes on the row here. There is no name attribute with the
                    // issue type as in the return grid.
                    sb.Append("<tr title='" + issueId + "' align='left'>");
                    sb.Append("<td>" + k + "</td>");
                    sb.Append("<td>");
                    if (issueId > 0)
                    {
                        sb.Append("<input type='checkbox' checked='checked' onclick='_setFineValues(" + k + ",this)'/>");
                        enableButton = true;
                    }
                    sb.Append("</td>");
                    sb.Append("<td>" + row["AccNo"].ToString() + "</td>");
                    if (row["Title"] == System.DBNull.Value)
                    {
                        sb.Append("<td colspan='9'>Invalid acc.no</td>");
                    }
                    else
                    {
                        char typeId = '-';
                        int id = 0;
                        if (row["StudentId"] != System.DBNull.Value)
                        {
                            typeId = 'S';
                            id = Convert.ToInt32(row["StudentId"]);
                        }
                        else if (row["EmployeeId"] != System.DBNull.Value)
                        {
                            typeId = 'E';
                            id = Convert.ToInt32(row["EmployeeId"]);
                        }
                        sb.Append("<td>" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</td>");
                        sb.Append("<td>" + HttpUtility.HtmlEncode(row["Author"].ToString()) + "</td>");
                        sb.Append("<td>" + row["IssueDate"].ToString() + "</td>");
                        sb.Append("<td>" + row["DueDate"].ToString() + "</td>");
                        // FineDays is printed as stored. A null shows as an empty cell instead of
                        // 0.
                        sb.Append("<td align='right'>" + row["FineDays"].ToString() + "</td>");
                        double fine = Convert.ToDouble(row["FineAmount"]);
                        if (issueId > 0)
                        {
                            sb.Append("<td align='right'><input type='text' name='txtfine' id='txtfine_" + k + "' style='width:50px' title='" + (fine) + "' value='" +
                                string.Format("{0:0.00}", (fine)) + "' onkeypress='validate(event)' onpropertychange='_onFineAmountClculation()'/></td>");
                            ///paying amount
                            sb.Append("<td align='right'><input type='text' disabled='disabled' name='txtpaid' id='txtpaid_" + k + "' style='width:50px' title='" + (fine) + "' value='0' onkeypress='validate(event)' onpropertychange='_onPayingAmountCalculation()'/></td>");
                        }
                        else
                        {
                            sb.Append("<td>&nbsp;</td><td>&nbsp;</td>");
                        }
                        sb.Append("<td title='" + typeId + "'>" + row["RollNo"].ToString() + "</td>");
                        sb.Append("<td title='" + id + "'>" + HttpUtility.HtmlEncode(row["StudentName"].ToString()) + "</td>");
                        totalFine = totalFine + fine;
                    }
                    sb.Append("</tr>");
                    k++;
                }
                sb.Append("<tr name='last'><td align='right' colspan='8'>Total Fine</td>");
                sb.Append("<td align='right'>" + String.Format("{0:0.00}", totalFine) + "</td>");
                // Formats the literal 0 as "0.00", the starting paying total.
                sb.Append("<td align='right'>" + String.Format("{0:0.00}", 0) + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr><td colspan='12' align='center'>");
                sb.Append("<input type='button' value='Renewal' class='buttonStyle' "
                    + (!enableButton ? "disabled='disabled'" : "") + " onclick='_onRenewalClickNew(false)'/>&nbsp;");
                sb.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
            }
            else
            {
                sb.Append("Acc.no is not issued");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Renews a single issue with the given fine after both session keys are checked. The session
    /// is only read, and the data layer's string is returned.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string BookRenewal(int IssueId, int Fine)
    {
        if (Session["LevelId"] == null || Session["UserId"] == null)
            return "Session expires, please logout and login";
        objEmp = new CAPEmpDAL();
        return objEmp.BookRenewal(IssueId, Fine);
    }
    /// <summary>
    /// Renews the grid's checked issues through SaveBulkBookRenewal. Only UserId is checked, and a
    /// missing session returns the short code "SE" instead of a sentence. An empty renewal date
    /// becomes today as dd-MMM-yyyy.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string BulkBookRenewal(int[] arrIssueId, string[] arrFine,int[] arrStudentId,
        string renewalDate,string[] arrFinePaid)
    {
        objEmp = new CAPEmpDAL();
        if (Session["UserId"] != null)
        {
            if (renewalDate != "")
                renewalDate = General.DateConversion(renewalDate);
            else
                renewalDate = General.ConvertUTCTimeToIndianTime().ToString("dd-MMM-yyyy");
             return objEmp.SaveBulkBookRenewal(arrIssueId, arrFine, arrStudentId, renewalDate,arrFinePaid,
                 Convert.ToInt32(Session["UserId"]));
         
        }
        return "SE";
    }
    /// <summary>
    /// Grid builder behind GetStudentNew and GetEmployee, not an Ajax method itself. It skips empty
    /// entries such as the trailing one in "101,102,". It has no issued='Y' gate, so it renders
    /// whenever the data layer returns a table. It uses smaller CSS classes and hides the
    /// roll-number and name columns, so each row keeps the twelve-column layout of the other grids.
    /// </summary>
    string ShowIssueDetailsNew_InIssue(string strAccNo,string returnDate)
    {
        string[] arr = strAccNo.Split(',');
        if (returnDate != "")
            returnDate = General.DateConversion(returnDate);
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        StringBuilder accno = new StringBuilder();
        for (int i = 0; i < arr.Length; i++)
        {
            string acc = arr[i].Trim();
            // Dropping empty entries handles the trailing comma the callers always add.
            if (acc != string.Empty)
            {
                if (General.IsNumber(acc))
                    acc = Convert.ToString(int.Parse(acc));
                accno.Append(acc + ",");
            }
        }
        DataTable dt = objEmp.GetIssueBooks(accno.ToString(), returnDate);
        // No issued='Y' check here: an empty table still gives a header, a 0.00 total and a
        // disabled Return button.
        if (dt != null)
        {
                sb.Append("<div style='width:1000px;overflow-x:scroll'>");
                sb.Append("<table id='tblIssue_Books' width='98%' class='popupTableSmall' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='gvHeaderStyleSmall' align='left'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td></td>");
                sb.Append("<td>Acc.No</td>");
                sb.Append("<td>Title</td>");
                sb.Append("<td>Author(s)</td>");
                sb.Append("<td align='center'>Issued<br/>Date</td>");
                sb.Append("<td align='center'>Due<br/>Date</td>");
                sb.Append("<td align='right'>Fine<br/>Days</td>");
                sb.Append("<td align='right'>Fine<br/>Amount</td>");
                sb.Append("<td align='right'>Paying<br/>Amount</td>");
                // These two columns are hidden but kept, so cell positions match the standalone
                // return and renewal grids.
                sb.Append("<td style='display:none'>Roll.No\\<br/>E.Code</td>");
                sb.Append("<td style='display:none'>Name</td>");
                sb.Append("</tr>");
                int k = 1;
                double totalFine = 0;
                bool enableButton = false;
                foreach (DataRow row in dt.Rows)
                {
                    int issueId = 0;
                    if (row["IssueId"] != System.DBNull.Value)
                        issueId = Convert.ToInt32(row["IssueId"]);
                    sb.Append("<tr title='" + issueId + "' align='left'>");
                    sb.Append("<td>" + k + "</td>");
                    sb.Append("<td>");
                    if (issueId > 0)
                    {
                        // Checkboxes are named chkissue so the client can collect them. Return is
                        // enabled only if one is rendered.
                        sb.Append("<input type='checkbox' name='chkissue' checked='checked' onclick='_setFineValues(" + k + ",this)'/>");
                        enableButton = true;
                    }
                    sb.Append("</td>");
                    sb.Append("<td >" + row["AccNo"].ToString() + "</td>");
                    if (row["Title"] == System.DBNull.Value)
                    {
                        sb.Append("<td colspan='9'>Invalid acc.no</td>");
                    }
                    else
                    {
                        char typeId = '-';
                        int id = 0;
                        if (row["StudentId"] != System.DBNull.Value)
                        {
                            typeId = 'S';
                            id = Convert.ToInt32(row["StudentId"]);
                        }
                        else if (row["EmployeeId"] != System.DBNull.Value)
                        {
                            typeId = 'E';
                            id = Convert.ToInt32(row["EmployeeId"]);
                        }
                        sb.Append("<td>" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</td>");
                        sb.Append("<td>" + HttpUtility.HtmlEncode(row["Author"].ToString()) + "</td>");
                        sb.Append("<td>" + row["IssueDate"].ToString() + "</td>");
                        sb.Append("<td>" + row["DueDate"].ToString() + "</td>");
                        sb.Append("<td align='right'>" + row["FineDays"].ToString() + "</td>");
                        double fine = Convert.ToDouble(row["FineAmount"]);
                        if (issueId > 0)
                        {
                            sb.Append("<td align='right'><input type='text' name='txtfine' id='txtfine_" + k + "' style='width:50px' title='" + (fine) + "' value='" +
                                string.Format("{0:0.00}", (fine)) + "' onkeypress='validate(event)' onpropertychange='_onFineAmountClculation()'/></td>");
                            ///paying amount
                            sb.Append("<td align='right'><input type='text' name='txtpaid' id='txtpaid_" + k + "' style='width:50px' title='" + (fine) + "' value='0' onkeypress='validate(event)' onpropertychange='_onPayingAmountCalculation()'/></td>");
                        }
                        else
                        {
                            sb.Append("<td>&nbsp;</td><td>&nbsp;</td>");
                        }
                        sb.Append("<td title='" + typeId + "' style='display:none'>" + row["RollNo"].ToString() + "</td>");
                        sb.Append("<td title='" + id + "' style='display:none'>" + HttpUtility.HtmlEncode(row["StudentName"].ToString()) + "</td>");
                        totalFine = totalFine + fine;
                    }
                    sb.Append("</tr>");
                    k++;
                }
                sb.Append("<tr name='last'><td align='right' colspan='8'>Total Fine</td>");
                sb.Append("<td align='right'>" + String.Format("{0:0.00}", totalFine) + "</td>");
                sb.Append("<td align='right'>0.00</td>");
                sb.Append("</tr>");
                sb.Append("<tr><td colspan='12' align='center'>");
                // Both buttons pass true to tell the client the grid sits inside the issue panel.
                // Renewal is rendered enabled whether or not any row has an issue id.
                sb.Append("<input type='button' value='Return' class='buttonStyle' "
                    + (!enableButton ? "disabled='disabled'" : "") + " onclick='_onReturnClickNew(true)'/>&nbsp;");
                sb.Append("<input type='button' value='Renewal' class='buttonStyle' onclick='_onRenewalClickNew(true)'/>");
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
}
