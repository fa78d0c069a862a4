/*
 * Fills two year drop-downs and serves chart data over Ajax for a chosen report type.
 * ShowGraphDataByYears loads rows by year range, or by department for "DW", where the years are
 * ignored. It encodes each row as a data point, joins the points with "~", and picks an HTML
 * legend to match the report type. The result is a three-slot array: slot 0 holds the data, slot 1
 * a message and slot 2 the legend. The legend is built only when there is data.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class Library_rptbarchart : System.Web.UI.Page
{
    /// <summary>
    /// Created anew on each ShowGraphDataByYears call; Page_Load does not use it.
    /// </summary>
    private CAPEmpDAL objdal;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Library_rptbarchart));

        if (!IsPostBack)
        {
            // Both lists hold every year from 1997 through the current year from
            // General.ConvertUTCTimeToIndianTime; ddlTo is then set to its last year, while
            // ddlFrom stays on the first.
            int startYear = 1997;
           
            for (int year = startYear; year <= General.ConvertUTCTimeToIndianTime().Year; year++)
            {
                ddlFrom.Items.Add(year.ToString());
                ddlTo.Items.Add(year.ToString());
            }
            ddlTo.SelectedIndex = ddlTo.Items.Count - 1;
        }
    }
    [AjaxMethod]
    public string[] ShowGraphDataByYears(int fromyear, int toyear, string reporttype)
    {
        // Slots start empty so the client can test each one; for example, a query that returns no
        // rows yields ["", "No data found", ""].
        string[] result = new string[3];
        result[0] = string.Empty;
        result[1] = string.Empty;
        result[2] = string.Empty;
        StringBuilder _sb = new StringBuilder();
        objdal = new CAPEmpDAL();
        DataTable dtYearWiseData = null;
        if (reporttype != "DW")
        {
            dtYearWiseData = objdal.ShowYearwiseData_BarChart(fromyear, toyear, reporttype);
        }
        else
            dtYearWiseData = objdal.ShowDepartmentwisewiseData_BarChart();
        if (dtYearWiseData != null)
        {
            if (dtYearWiseData.Rows.Count > 0)
            {
                DataRow[] drYearRows = null;
                // For DW, IY, IM and JD, rows with zero titles are dropped; other types keep them.
                // Both branches sort by serialno.
                if (reporttype == "DW" || reporttype == "IY" || reporttype == "IM" || reporttype == "JD")
                {
                    drYearRows = dtYearWiseData.Select("nooftitles>0", "serialno");
                }
                else
                {
                    drYearRows = dtYearWiseData.Select("nooftitles>=0", "serialno");
                }
                foreach (DataRow row in drYearRows)
                {
                    // Example: 12 titles, 30 volumes and caption 2005 give [[12,30],'2005']~; the
                    // final "~" is trimmed below.
                    _sb.Append(@"[[" + row["nooftitles"].ToString() + "," + row["noofvolumes"].ToString() + "],'" + row["xaxiscaption"].ToString() + "']~");
                }
            }
            else
            {
                result[1] = "No data found";
            }
        }
        else
        {
            result[1] = "Error while getting data";
        }
        // If filtering removed every row, slot 0 is empty and no legend is built, while slot 1
        // also stays empty.
        result[0] = _sb.ToString().TrimEnd('~');

        if (result[0] != string.Empty)
        {
            _sb = new StringBuilder();
            // JW and JD get a Journals key, EY and ED an Amount key, IY and IM a Books key, and
            // every other type the two-colour Titles and Volumes key.
            if (reporttype != "JW" && reporttype != "EY" && reporttype != "ED" && reporttype != "JD")
            {
                if (reporttype != "IY" && reporttype != "IM")
                {
                    _sb.Append("<div style='background-color:Blue;width:20px;height:20px;float:left'></div>" + "<div style='float:left'>&nbsp;&nbsp;No.Of Titles&nbsp;&nbsp;&nbsp;</div>");
                    _sb.Append("<div style='background-color:#97D95C;width:20px;height:20px;float:left'></div>" + "<div style='float:left'>&nbsp;&nbsp;No.Of Volumes</div>");
                }
                else
                    _sb.Append("<div style='background-color:#97D95C;width:20px;height:20px;float:left'></div>" + "<div style='float:left'>&nbsp;&nbsp;No.Of Books&nbsp;&nbsp;&nbsp;</div>");

            }
            else if (reporttype == "JW" || reporttype == "JD")
            {
                _sb.Append("<div style='background-color:#97D95C;width:20px;height:20px;float:left'></div>" + "<div style='float:left'>&nbsp;&nbsp;No.Of Journals</div>");

            }
            else
            {
                _sb.Append("<div style='background-color:#97D95C;width:20px;height:20px;float:left'></div>" + "<div style='float:left'>&nbsp;&nbsp;Amount</div>");

            }
            result[2] = _sb.ToString();
        }
        return result;
    }
}
