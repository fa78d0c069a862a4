<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptbookbank.aspx.cs" Inherits="Library_rptbookbank" Title="Book Bank Students" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript">
// the branches and batches of the chosen course, from the lists of all courses below
function _courseChange()
{
    var course = 'c' + $('#ddlCourse').val();
    $('#divReport').html('');
    $('#ddlBranch').html('<option value="0">-All-</option>').append($('#selBranches option.' + course).clone());
    $('#ddlBatch').html('<option value="0">-All-</option>').append($('#selBatches option.' + course).clone());
}
function _showReport()
{
    var courseId = parseInt($('#ddlCourse').val()), branchId = parseInt($('#ddlBranch').val()), batch = parseInt($('#ddlBatch').val());
    if (courseId == 0) { alert('Select the course'); return; }
    var branches = branchId == 0 ? $('#ddlBranch option:gt(0)') : $('#ddlBranch option:selected');
    var batches = batch == 0 ? $('#ddlBatch option:gt(0)') : $('#ddlBatch option:selected');
    var semesterId = batch == 0 ? 0 : parseInt(batches.attr('data-semesterid'));
    $('#divReport').html('');
    Library_rptbookbank.BookBankStudentsReport(courseId, branchId, semesterId, batch, $('#ddlCourse option:selected').text(),
        batches.map(function () { return parseInt(this.value); }).get(), batches.map(function () { return $(this).attr('data-semester'); }).get(),
        branches.map(function () { return parseInt(this.value); }).get(), branches.map(function () { return $(this).text(); }).get(),
        function (res) { $('#divReport').html(res.error != null ? res.error : res.value); ResizeIFrame(); });
}
</script>
<% NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL(); DataTable courses = admin.GetCourses(false)[0]; %>
<select id="selBranches" style="display:none">
<% foreach (DataRow c in courses.Rows) foreach (DataRow b in admin.GetBranches((int)c["CourseId"]).Tables[0].Rows) { %>
    <option class="c<%= c["CourseId"] %>" value="<%= b["BranchId"] %>"><%= HttpUtility.HtmlEncode(b["BranchName"].ToString()) %></option>
<% } %>
</select>
<select id="selBatches" style="display:none">
<% foreach (DataRow c in courses.Rows) foreach (DataRow b in admin.GetBatches((int)c["CourseId"]).Rows) { %>
    <option class="c<%= c["CourseId"] %>" value="<%= b["Batch"] %>" data-semesterid="<%= b["SemesterId"] %>"
        data-semester="<%= HttpUtility.HtmlEncode(b["SemesterName"].ToString()) %>"><%= b["Batch"] %> - <%= HttpUtility.HtmlEncode(b["SemesterName"].ToString()) %></option>
<% } %>
</select>
<table width="100%" class="gvStyle">
<tr><td colspan="2" class="MainHead">Book Bank Students</td></tr>
<tr><td align="right">Course</td><td>
    <select id="ddlCourse" onchange="_courseChange()"><option value="0">-Select-</option>
    <% foreach (DataRow c in courses.Rows) { %>
        <option value="<%= c["CourseId"] %>"><%= HttpUtility.HtmlEncode(c["CourseName"].ToString()) %></option>
    <% } %>
    </select></td></tr>
<tr><td align="right">Branch</td><td><select id="ddlBranch"><option value="0">-All-</option></select></td></tr>
<tr><td align="right">Batch</td><td><select id="ddlBatch"><option value="0">-All-</option></select>
    <input type="button" value="Show" class="buttonStyle" onclick="_showReport()" /></td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
