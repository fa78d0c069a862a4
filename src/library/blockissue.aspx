<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="blockissue.aspx.cs"
    Inherits="Library_blockissue" Title="Block Book Issue" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var _branches;
        $(function () {
            _branches = $('#ddlBranch option').clone();
            OnCourseChange();
        });
        // The branches of the chosen course.
        function OnCourseChange() {
            $('#ddlBranch').empty().append(_branches.filter('.c' + $('#ddlCourse').val()).clone());
            onCancelClick();
        }
        function _group() {
            return [parseInt($('#ddlCourse').val(), 10), parseInt($('#ddlBranch').val(), 10), parseInt($('#ddlBatch').val(), 10),
                parseInt($('#ddlSection').val(), 10)];
        }
        // The students of the group, the blocked ones checked.
        function FillStudents() {
            var g = _group();
            if (isNaN(g[1])) { $('#divStudents').html("<span class='style24'>Choose a branch</span>"); return; }
            $('#divStudents').html(Library_blockissue.FillStudentsList(g[0], g[2], g[1], g[3]).value);
        }
        // Blocks the checked students of the group and lifts the block from the others.
        function onBlockIssueClick() {
            var g = _group(), ids = [];
            $('#tblstudents tr:gt(0) td:nth-child(2) input:checkbox:checked').each(function () { ids.push(parseInt(this.value, 10)); });
            var res = Library_blockissue.BlockUnBlock(g[0], g[1], g[2], g[3], ids);
            if (res.error == null && res.value == '') {
                FillStudents();
                $('#spnMessage').text('Saved: ' + ids.length + ' student(s) blocked');
            }
            else
                $('#spnMessage').text(res.error || res.value);
        }
        function onCancelClick() {
            $('#divStudents').html('');
            $('#spnMessage').text('');
        }
    </script>
    <% NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();
       System.Data.DataTable courses = admin.GetCourses(false)[0]; %>
    <div class="MainHead">Block book issue</div>
    <table cellpadding="2" cellspacing="0">
        <tr>
            <td>Course :</td>
            <td><select id="ddlCourse" onchange="OnCourseChange()">
                <% foreach (System.Data.DataRow r in courses.Rows) { %>
                <option value="<%= r["CourseId"] %>"><%= HttpUtility.HtmlEncode(r["CourseName"].ToString()) %></option>
                <% } %></select></td>
            <td>Batch :</td>
            <td><select id="ddlBatch" onchange="onCancelClick()">
                <% foreach (System.Data.DataRow r in admin.GetBatches().Rows) { %>
                <option><%= r["Batch"] %></option>
                <% } %></select></td>
            <td>Branch :</td>
            <td><select id="ddlBranch" onchange="onCancelClick()">
                <% foreach (System.Data.DataRow c in courses.Rows)
                       foreach (System.Data.DataRow r in admin.GetBranches((int)c["CourseId"]).Tables[0].Rows) { %>
                <option value="<%= r["BranchId"] %>" class="c<%= c["CourseId"] %>"><%= HttpUtility.HtmlEncode(r["BranchName"].ToString()) %></option>
                <% } %></select></td>
            <td>Section :</td>
            <td><select id="ddlSection" onchange="onCancelClick()">
                <% foreach (System.Data.DataRow r in admin.GetSections().Rows) { %>
                <option value="<%= r["SectionId"] %>"><%= HttpUtility.HtmlEncode(r["SectionName"].ToString()) %></option>
                <% } %></select></td>
            <td><input type="button" class="buttonStyle" value="Show" onclick="FillStudents()" /></td>
        </tr>
    </table>
    <span id="spnMessage" class="style24"></span>
    <div id="divStudents"></div>
</asp:Content>
