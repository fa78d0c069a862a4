using System;

/// <summary>Who holds a copy (BookSearch1's View): the cross-check lookup of the acc no.</summary>
public partial class Library_BookIssueDetails : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        divDetails.InnerHtml = new Library_crosscheck().ShowIssueDetails(Request.QueryString["AccNo"] ?? "");
    }
}
