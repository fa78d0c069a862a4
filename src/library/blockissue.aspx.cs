/*
 * Renders, for client script, an HTML table of the students in one course, batch, branch and
 * section, with a checkbox per student showing whether book issue is blocked, and passes a set of
 * student ids to the data layer to block or unblock. Page_Load registers the class so the two
 * AjaxMethod members can be called from the page. FillStudentsList builds the markup and
 * BlockUnBlock takes the same four filters plus an id array. The methods share no state, and each
 * call creates its own data-access object.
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

public partial class Library_blockissue : System.Web.UI.Page
{
   protected void Page_Load(object sender, EventArgs e)
   {
      Ajax.Utility.RegisterTypeForAjax(typeof(Library_blockissue));
   }

   [Ajax.AjaxMethod()]
   public string FillStudentsList(int courseid, int batch, int branchid, int sectionid)
   {
      StringBuilder strDiv = new StringBuilder();
      NsCAPDAL.CAPAdminDAL objComnDAL = new NsCAPDAL.CAPAdminDAL();
      // Note the argument order: branchid comes before batch here, unlike this method's own
      // parameter order. A null table and an empty table are reported with different messages
      // below.
      DataTable dtStudentNames = objComnDAL.GetParentsAddress(courseid, branchid, batch, sectionid);
      if (dtStudentNames != null)
      {
         if (dtStudentNames.Rows.Count > 0)
         {
            strDiv.Append("<table width='80%' cellpadding='2' cellspacing='0' class='popupTable' id='tblstudents'>");
            strDiv.Append("<tr class='gvHeaderStyle'>");
            strDiv.Append("<td align='center'>Sl.No</td>");
            // The header checkbox passes column index 1, the Block column, to the client handler.
            strDiv.Append("<td align='center'>Block<br/><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblstudents',1,this,null)\"></td>");
            strDiv.Append("<td align='center'>Roll.No</td>");
            strDiv.Append("<td align='left'>Student Name</td>");
            strDiv.Append("</tr>");
            int slno = 1;
            string buttonName = "Block";
            foreach (DataRow dr in dtStudentNames.Rows)
            {
               strDiv.Append("<tr>");
               strDiv.Append("<td align='center'>" + slno + "</td>");
               // Each checkbox's value is the student id, and it starts checked when
               // blockbookissue is true, so the rendered state mirrors the stored flag.
               strDiv.Append("<td align='center'><input type='checkbox' value='" + HttpUtility.HtmlEncode(dr["studentid"].ToString()) +
                  "' " + (Convert.ToBoolean(dr["blockbookissue"]) ? "checked='checked'" : "") +
                  " onclick=\"OnClickRowCheckBox('tblstudents', 1, null)\"/></td>");
               strDiv.Append("<td align='center'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
               strDiv.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
               strDiv.Append("</tr>");
               slno++;
               // If any student is already blocked the button reads "Block/Un-Block", otherwise
               // "Block"; e.g. three students with one blocked gives "Block/Un-Block".
               if (Convert.ToBoolean(dr["blockbookissue"]))
               {
                  buttonName = "Block/Un-Block";
               }
            }
            strDiv.Append("<tr>");
            // The colspan of 3 plus the Cancel cell gives four cells, matching the four header
            // columns.
            strDiv.Append("<td colspan='3' align='right'><input type='button' id='btnblock' class='buttonStyle' value='" + buttonName + "' onclick='onBlockIssueClick()'/></td>");
            strDiv.Append("<td align='left'><input type='button' value='Cancel' class='buttonStyle' onclick='onCancelClick()'/></td>");
            strDiv.Append("</tr>");
            strDiv.Append("</table>");
         }
         else
         {
            strDiv.Append("<span class='style24'>No students</span>");
         }
      }
      else
      {
         strDiv.Append("<span class='style24'>Error while getting students list</span>");
      }
      return strDiv.ToString();
   }

   [Ajax.AjaxMethod()]
   public string BlockUnBlock(int courseid, int branchid, int batch, int sectionid, int[] arrstudentid)
   {
      NsCAPDAL.CAPEmpDAL objEmpDAL = new NsCAPDAL.CAPEmpDAL();
      // The data layer's result string is returned to the caller unchanged.
      return objEmpDAL.BlockUnBlockBookIssue(courseid, branchid, batch, sectionid, arrstudentid);
   }
}
