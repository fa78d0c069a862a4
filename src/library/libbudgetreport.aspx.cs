/*
 * Shows library budget against expenses for a chosen area and date range. On first load the page
 * fills ddlArea from General.GetLibBudgetArea. ShowReport, called from script, gets an opening
 * balance and two tables from GetLibBudgetAndExpenses. It walks the range one day at a time: each
 * budget entry adds to a running balance and each expense subtracts from it. The result is an HTML
 * ledger ending with the closing balance.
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
using Ajax;
using NsCAPDAL;

public partial class Library_libbudgetreport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration is unconditional, so the script proxy for ShowReport exists on postbacks
        // too.
        Utility.RegisterTypeForAjax(typeof(Library_libbudgetreport));
        if (!IsPostBack)
        {
            General _gen = new General();
            ddlArea.DataTextField = "DepartmentName";
            ddlArea.DataValueField = "DepartmentId";
            ddlArea.DataSource = _gen.GetLibBudgetArea();
            ddlArea.DataBind();
            // Changing the area calls the client's _onAreaChange with the dropdown.
            ddlArea.Attributes.Add("onchange", "_onAreaChange(this)");
        }
    }
    [AjaxMethod]
    public string ShowReport(string FromDate, string ToDate, int DeptId, string DeptType,string Coverage)
    {
        StringBuilder _sb = new StringBuilder();
        CAPEmpDAL _empDal=new CAPEmpDAL();
        FromDate=General.DateConversion(FromDate);
        ToDate=General.DateConversion(ToDate);
        double opningBal = 0;
    
        // opningBal is filled by ref and then used as the running balance. DeptType and Coverage
        // must be one character each, or Convert.ToChar throws.
        DataSet _ds = _empDal.GetLibBudgetAndExpenses(FromDate, ToDate, ref opningBal, DeptId,Convert.ToChar(DeptType),Convert.ToChar(Coverage));
        if (_ds != null)
        {
            DataTable dtBudget = _ds.Tables[0];
            DataTable dtExpenses = _ds.Tables[1];

            _sb.Append("<div id='tblReport' style='background-color:White'>");
            _sb.Append(General.ReportHead("Library Budget & Expenses Report For Date Range " + FromDate + " And " + ToDate  ));
            _sb.Append("<table width='85%' cellspacing='1' cellpading='2' style='background-color:Gray'>");
            _sb.Append("<tr style='background-color:White' class='reportHeading1'><td colspan='4' align='right'>Opening Balance</td><td align='right'>" + opningBal.ToString("#.00") + "</td></tr>");
            _sb.Append("<tr style='background-color:White' class='reportHeading1'><td style='width:5%'>Sl.No</td><td style='width:20%'>Date</td>");
            _sb.Append("<td style='width:20%' align='right'>Income</td><td style='width:20%' align='right'>Expenditure</td><td align='right'>Closing Balance</td>");
            _sb.Append("</tr>");
            
            // The converted dates are parsed back with DateTime.Parse, so General.DateConversion
            // must produce a format the server culture can read.
            DateTime fromdt=DateTime.Parse(FromDate);
            DateTime todt=DateTime.Parse(ToDate);
            int i = 1;
            // Both ends are included. Each day lists its budget rows before its expense rows, so
            // same-day income is added first. An opening 1000 with income 500 and expense 200
            // shows 1500, then 1300.
            for (; fromdt <= todt; fromdt = fromdt.AddDays(1))
            {
                double amt = 0;
                // Rows are matched by their BD text in dd/MM/yyyy, so the data layer must return
                // that column in exactly this format. ED below works the same way.
                DataRow[] rows = dtBudget.Select("BD='" + fromdt.ToString("dd/MM/yyyy") + "'");
                foreach (DataRow row in rows)
                {                     
                    amt = Convert.ToDouble(row["BudgetAmount"]);
                    opningBal = opningBal + amt;
                    _sb.Append("<tr style='background-color:White' class='reportData1'><td>" + i + "</td><td>" + fromdt.ToString("dd/MM/yyyy") + "</td>");                    
                    _sb.Append("<td align='right'>" + amt.ToString("#.00") + "</td><td></td>");
                    _sb.Append("<td align='right'>" + opningBal.ToString("#.00") + "</td></tr>");
                    i += 1;
                }

                rows = dtExpenses.Select("ED='" + fromdt.ToString("dd/MM/yyyy") + "'");
                foreach (DataRow row in rows)
                {
                    amt = Convert.ToDouble(row["ExpAmount"]);
                    opningBal = opningBal - amt;
                    _sb.Append("<tr style='background-color:White'><td>" + i + "</td><td>" + fromdt.ToString("dd/MM/yyyy") + "</td>");
                    _sb.Append("<td></td><td align='right'>" + amt.ToString("#.00") + "</td>");
                    _sb.Append("<td align='right'>" + opningBal.ToString("#.00") + "</td></tr>");
                    i += 1;
                }
   
            }
            // After the last day, the running balance is the closing balance.
            _sb.Append("<tr style='background-color:White' class='reportHeading1'><td colspan='4' align='right'>Closing Balance</td><td align='right'>" + opningBal.ToString("#.00") + "</td></tr>");

            _sb.Append("</table>");
            _sb.Append("</div>");
            _sb.Append(General.AppendUtilityButtons(true,""));
        }
        else
        {
            // A null DataSet gives only this message, with no utility buttons.
            _sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return _sb.ToString();
    }
}
