/*
 * Provides two Ajax methods that return HTML fragments for pickers on the client. One returns a
 * scrollable table of departments with checkboxes, the other a ten-row list box of library
 * subjects. Each call creates its own data-layer object. When the query returns null or no rows,
 * the method returns an empty string, so a failed query and an empty list look the same to the
 * caller.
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

public partial class Library_uctllibrary : System.Web.UI.UserControl
{
    /// <summary>
    /// Assigned fresh inside FillDepartmentsList on each call.
    /// </summary>
    private CAPAdminDAL objadmin;
    /// <summary>
    /// Assigned fresh inside FillLibrarySubjects on each call.
    /// </summary>
    private CAPEmpDAL objemp;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Library_uctllibrary));
    }
    [AjaxMethod]
    public string FillDepartmentsList()
    {
        StringBuilder _sb = new StringBuilder();
        objadmin = new CAPAdminDAL();
        DataTable dtDepartments = objadmin.GetDepartments(0);
        if (dtDepartments != null && dtDepartments.Rows.Count > 0)
        {
            _sb.Append("<div style='height:150px;overflow-y:scroll;overflow-x:hidden'>");
            _sb.Append("<table width='100%' cellpadding='2' cellspacing='0' class='popupTable' id='tbldepartments'>");
            _sb.Append("<tr class='gvHeaderStyle'><td colspan='2' align='left'>Department</td></tr>");
            foreach (DataRow drDepartments in dtDepartments.Rows)
            {
                _sb.Append("<tr>");
                // Each checkbox's value is the encoded department id; the boxes have no id or name
                // of their own, so the tbldepartments table id is the only handle for finding
                // them.
                _sb.Append("<td><input type='checkbox' value='" + HttpUtility.HtmlEncode(drDepartments["Departmentid"].ToString()) + "'/></td>");
                _sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drDepartments["departmentname"].ToString()) + "</td>");
                _sb.Append("</tr>");
            }
            _sb.Append("</table>");
            _sb.Append("</div>");
        }
        return _sb.ToString();
    }
    [AjaxMethod]
    public string FillLibrarySubjects()
    {
        StringBuilder _sb = new StringBuilder();
        objemp = new CAPEmpDAL();
        DataTable dtLibSubjects = objemp.GetLibrarySubjects();
        if (dtLibSubjects != null && dtLibSubjects.Rows.Count > 0)
        {
            _sb.Append("<table width='100%'>");
            _sb.Append("<tr class='gvHeaderStyle'><td align='left'>Subject</td></tr>");
            _sb.Append("<tr><td valign='top' align='left'>");
            _sb.Append("<select id='ddlsubjects' size='10'>");
            foreach (DataRow drSubject in dtLibSubjects.Rows)
            {
                // The option value is the subject id and the title tooltip is the CallNo column;
                // all three fields are HTML-encoded, so quotes in the data cannot break out of the
                // attributes.
                _sb.Append("<option value='" + HttpUtility.HtmlEncode(drSubject["subjectid"].ToString()) + "' title='" + HttpUtility.HtmlEncode(drSubject["CallNo"].ToString()) + "'>" + HttpUtility.HtmlEncode(drSubject["subjectname"].ToString()) + "</option>");
            }
            _sb.Append("</select>");
            _sb.Append("</td></tr>");
            _sb.Append("</table>");
        }
        return _sb.ToString();
    }
}
