/*
 * Lists book reservations in two grids, employees and students, and lets a row's Upd or Del
 * command change its remarks or delete it. FillBookReservations loads every reservation through
 * CAPEmpDAL.GetBookReservations and splits them by the Type column: Type 0 goes to gvEmployees and
 * any other value to gvStudents. Its argument decides which grids are rebound. After a successful
 * command only the grid that raised it is refilled. When the DAL returns a message, Raiserror
 * shows it and nothing is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using System.Data.Sql;
using System.Data.SqlClient;

public class Library_BookReservations : System.Web.UI.Page
{
    private NsCAPDAL.CAPEmpDAL objEmp;
    protected GridView gvStudents;
    protected UpdatePanel udpReser;
    protected GridView gvEmployees;
    protected UpdatePanel UpdatePanel1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            FillBookReservations("Both");
        }
    }
    /// <summary>
    /// "Both" fills both grids, "Stu" skips the employee grid and "Emp" skips the student grid,
    /// because each test is a "not equal".
    /// </summary>
    private void FillBookReservations(string _from)
    {
        objEmp = new NsCAPDAL.CAPEmpDAL();
        DataTable dt = objEmp.GetBookReservations();
        DataView dv = dt.DefaultView;
        if (_from != "Stu")
        {
            dv.RowFilter = "Type=0";
            gvEmployees.DataSource = dv;
            gvEmployees.DataBind();
            
        }
        if (_from != "Emp")
        {
            // The same view is reused; the employee grid has already read its rows during
            // DataBind, so changing the filter here only affects the student grid.
            dv.RowFilter = "Type<>0";
            gvStudents.DataSource = dv;
            gvStudents.DataBind();
           
        }
    }

    protected void gvEmployeesBooks_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Upd" || e.CommandName == "Del")
        {
            objEmp = new NsCAPDAL.CAPEmpDAL();
            GridView gv = (GridView)sender;
            // CommandArgument is read as a row index, and DataKeys and Rows are indexed the same
            // way.
            int index = Convert.ToInt32(e.CommandArgument);
            int resId = Convert.ToInt32(gv.DataKeys[index].Value);
            string s = "";
            if (e.CommandName == "Upd")
            {
                GridViewRow row = gv.Rows[index];
                // 'U' sends only the id and the row's remarks; the other arguments are zero or
                // empty. A blank result means success.
                s= objEmp.SaveBookReservation(resId, 0, "", 0, 0,
                     ((TextBox)row.FindControl("txtRemarks")).Text, 'U');
                if (s.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, udpReser.GetType(), "Update", " alert('Update Sucessfully');", true);
                }
                else
                {
                     // JavaScriptStringEncode keeps the message valid inside the single-quoted
                     // script literal.
                     ScriptManager.RegisterStartupScript(this, udpReser.GetType(), "Update", "Raiserror('" + HttpUtility.JavaScriptStringEncode(s) + "'); ", true);
                     return;
                }       
            }
            else
            {
                s= objEmp.SaveBookReservation(resId, 0, "", 0, 0, "", 'D');
                if (s.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, udpReser.GetType(), "Update", " alert('Deleted  Sucessfully');", true);
                }
                else
                {
                     ScriptManager.RegisterStartupScript(this, udpReser.GetType(), "Update", "Raiserror('" + HttpUtility.JavaScriptStringEncode(s) + "'); ", true);
                     return;
                }       
            }
            // gvStudents rebinds "Stu"; any other grid ID rebinds "Emp".
            if (gv.ID == "gvStudents")
            {
                FillBookReservations("Stu");
            }
            else
            {
                FillBookReservations("Emp");
            }
            
        }
    }
}
