/*
 * Registers the page for Ajax calls and, on first load only, sets the master page body's onload to
 * a client function. ShowReport asks the data layer for a two-table DataSet filtered by entry
 * type, coverage and journal type. It turns that DataSet into an HTML fragment: a heading row for
 * each master row, then the numbered journal names from the detail table that share that row's
 * three keys. The client receives that table, a "No data found" notice or a database error notice,
 * always as one string.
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

public partial class Library_journalsearch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so ShowReport stays callable
        // from the page's script after any round trip.
        Utility.RegisterTypeForAjax(typeof(Library_journalsearch));

        if (!IsPostBack)
        {
            // If the master page has no control with this ID, FindControl yields null and the
            // onload hook is simply skipped.
            HtmlGenericControl _masBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (_masBody != null)
            {
                _masBody.Attributes.Add("onload", "onBodyLoad()");
            }
        }
    }

    [AjaxMethod]
    public string ShowReport(string entryType, string coverage, string jType)
    {
        StringBuilder _sb = new StringBuilder();
        CAPEmpDAL _objDAL = new CAPEmpDAL();
        // char.Parse throws unless the string is exactly one character, so coverage and jType must
        // each be a single character; entryType passes through unchanged.
        DataSet _dsJournals = _objDAL.JournalSearch(entryType, char.Parse(coverage), char.Parse(jType));
        //IndOrForeign ::= I -> Indian; F -> Foreign
        //GenOrTech ::= T -> Technical; G -> General
        if (_dsJournals != null)
        {
            DataTable _dtMaster = _dsJournals.Tables[0];
            DataTable _dtDetails = _dsJournals.Tables[1];
            if (_dtMaster.Rows.Count > 0)
            {
                String _head = "";
                // "-" gives the combined heading, "JL" the journals heading, and any other value
                // the magazines heading.
                if (entryType == "-")
                {
                    _head = "LIST OF JOURNALS AND MAGAZINES";
                }
                else if (entryType == "JL")
                {
                    _head = "LIST OF JOURNALS";
                }
                else
                {
                    _head = "LIST OF MAGAZINES";
                }
                _sb.Append("<div id='tblReport' style='background-color:White'>");
                _sb.Append(General.ReportHead(_head));
                _sb.Append("<table width='95%' cellspacing='0' cellpadding='2' class='reportTable'>");
                foreach (DataRow dr in _dtMaster.Rows)
                {
                    // The parameters are reused from here on and hold the current master row's
                    // keys, not the caller's filter.
                    entryType = dr["EntryType"].ToString();
                    coverage = dr["IndOrForeign"].ToString();
                    jType = dr["GenOrTech"].ToString();

                    StringBuilder sb = new StringBuilder();
                    // Example: EntryType "JL", IndOrForeign "I", GenOrTech "T" gives "NATIONAL
                    // TECHNICAL JOURNALS"; any coverage other than "I" reads as international, any
                    // type other than "G" as technical.
                    _head = (coverage == "I" ? "NATIONAL" : "INTERNATIONAL");
                    sb.Append(_head + " ");
                    _head = (jType == "G" ? "GENERAL" : "TECHNICAL");
                    sb.Append(_head + " ");
                    _head = (entryType == "JL" ? "JOURNALS" : "MAZAGINES");
                    sb.Append(_head);

                    _sb.Append("<tr class='reportHeading2WithBackground'><td colspan='2'>" + sb.ToString() + "</td>");
                    // Detail rows are matched on all three keys and sorted by JournalName; a group
                    // with no matching rows shows only its heading.
                    DataRow[] _Details = _dtDetails.Select("EntryType='" + entryType + "' And IndOrForeign='" + coverage + "' And GenOrTech='" + jType + "'", "JournalName");
                    if (_Details.Length > 0)
                    {
                        // Numbering restarts at 1 for each group.
                        int jCount = 1;
                        foreach (DataRow drJournals in _Details)
                        {
                            _sb.Append("<tr>");
                            _sb.Append("<td class='cellBorder'>" + jCount + "</td>");
                            // Names are upper-cased and then HTML-encoded, so markup characters in
                            // the data display as text.
                            _sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(drJournals["JournalName"].ToString().ToUpper()) + "</td>");
                            _sb.Append("</tr>");
                            jCount++;
                        }
                    }
                }
                _sb.Append("</table>");
                _sb.Append("</div>");
                _sb.Append("<br/>" + General.AppendUtilityButtons(true, ""));
            }
            else
            {
                _sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            // A null DataSet is reported as a database error, while an empty master table is
            // reported as no data.
            _sb.Append("<span class='style24'>Sorry, database error</span>");
        }
        return _sb.ToString();
    }
}
