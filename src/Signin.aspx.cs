/*
 * Signs a user in by checking the code and password through CAPAdminDAL.GetLoginUser and keeping
 * the first matching row in Session. The master page and this page read UserCode and UserName from
 * there to decide what to show.
 */
using System;
using System.Data;
using System.Web;
using NsCAPDAL;

/// <summary>Sign-in of staff (employee code) and students (roll number); ?signout=1 signs out.</summary>
public partial class Signin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["signout"] != null && !IsPostBack)
        {
            Session.Abandon();
            Response.Redirect("~/Signin.aspx");
        }
        ShowSignedIn();
    }

    protected void btnSignin_Click(object sender, EventArgs e)
    {
        DataTable dt = new CAPAdminDAL().GetLoginUser(txtCode.Text.Trim(), txtPassword.Text);
        if (dt == null)
        {
            lblMsg.Text = "Sorry, database error !";
            return;
        }
        // No row means the code and password matched no user.
        if (dt.Rows.Count == 0)
        {
            lblMsg.Text = "Invalid roll number / staff code or password";
            return;
        }
        DataRow row = dt.Rows[0];
        Session["UserId"] = row["userid"];
        Session["UserCode"] = row["usercode"].ToString();
        Session["UserName"] = row["username"].ToString();
        // Only rows with a non-null levelid also put LevelId and EmpCode in Session.
        if (row["levelid"] != DBNull.Value)
        {
            Session["LevelId"] = row["levelid"];
            Session["EmpCode"] = row["usercode"].ToString();
        }
        // Redirecting after sign-in reloads the page as a GET, where ShowSignedIn hides the form
        // and greets the user.
        Response.Redirect("~/Signin.aspx");
    }

    void ShowSignedIn()
    {
        if (Session["UserCode"] == null)
            return;
        phForm.Visible = false;
        lblMsg.Text = "Signed in as " + HttpUtility.HtmlEncode(Session["UserName"] + " (" + Session["UserCode"] + ")")
            + ". Choose a page from the menu.";
    }
}
