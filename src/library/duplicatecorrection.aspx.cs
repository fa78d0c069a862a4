/*
 * Supports merging duplicate library entries. FillItems returns an HTML list box of matches for a
 * search, and DeleteItems sends one id to keep plus the other ids to the data layer. Each AJAX
 * method assigns a new object to objEmp before using it, so nothing carries over between calls.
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

public partial class Library_duplicatecorrection : System.Web.UI.Page
{
   NsCAPDAL.CAPEmpDAL objEmp;
   protected void Page_Load(object sender, EventArgs e)
   {
      Ajax.Utility.RegisterTypeForAjax(typeof(Library_duplicatecorrection));

      // On first load only, the master page body's onload is set to call _onBodyLoad; this is
      // skipped if the master has no MasterBody control.
      if (!IsPostBack)
      {
         HtmlGenericControl masterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
         if (masterBody != null)
         {
            masterBody.Attributes.Add("onload", "_onBodyLoad()");
         }
      }
   }

   [Ajax.AjaxMethod()]
   public string FillItems(string searchBy, string searchWord)
   {
      StringBuilder strSearchResult = new StringBuilder();
      strSearchResult.Append("<select id='ddlItems' size='10' style='width:90%'>");
      // An empty search word returns an empty select without querying.
      if (searchWord != "")
      {
         objEmp = new NsCAPDAL.CAPEmpDAL();
         // char.Parse throws unless searchBy is exactly one character.
         DataTable dt = objEmp.GetBookTitlesAndPublishers(char.Parse(searchBy), searchWord);
         if (dt != null)
         {
            foreach (DataRow dr in dt.Rows)
            {
               strSearchResult.Append("<option value='" + HttpUtility.HtmlEncode(dr["ItemId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["ItemText"].ToString()) + "</option>");
            }
         }
      }
      strSearchResult.Append("</select>");
      return strSearchResult.ToString();
   }

   [Ajax.AjaxMethod()]
   public string DeleteItems(string transType, int primaryKeyId, int[] arrId)
   {
      objEmp = new NsCAPDAL.CAPEmpDAL();
      StringBuilder duplicateIds = new StringBuilder();
      for (int s = 0; s < arrId.Length; s++)
      {
         // The kept id is left out of its own duplicate list; e.g. primaryKeyId 5 with arrId {5,
         // 8, 9} gives "8,9,0".
         if (primaryKeyId != arrId[s])
            duplicateIds.Append(arrId[s] + ",");
      }
      // The trailing 0 means the list never ends in a comma and is never empty; arrId {5} with
      // primaryKeyId 5 yields just "0".
      duplicateIds.Append("0");
      return objEmp.DeleteDuplicateTitles(char.Parse(transType), primaryKeyId, duplicateIds.ToString());
   }
}
