/*
 * Shows the signed-in user's name and code in the header, and shows sign-in or sign-out by whether
 * Session has UserCode.
 */
using System;
using System.Web;
using System.Web.UI;

public partial class CAPMaster : MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        bool signedIn = Session["UserCode"] != null;
        litUser.Text = signedIn ? HttpUtility.HtmlEncode(Session["UserName"] + " (" + Session["UserCode"] + ")") : "";
        lnkSignin.Visible = !signedIn;
        lnkSignout.Visible = signedIn;
    }
}
