<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="projectslist.aspx.cs" Inherits="projectslist" Title="Projects List" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
    var _ddlcourse, _ddlbatch;
    function _onBodyLoad() {
        _ddlcourse = $("#<%= ddlCourse.ClientID %>");
        _ddlbatch = $("#<%= ddlYear.ClientID %>");
    }
    function CourseOnChange() {
        RefreshDiv();
        $('#divBranch').html(projectslist.FillBranches(parseInt(_ddlcourse.val())).value);
    }
    function RefreshDiv() {
        $('#divResults').html('');
    }
    function _showReport() {
        var branch = $('#ddlBranch');
        if (_ddlbatch.val() == '0' || _ddlcourse.val() == '0' || branch.length == 0 || branch.val() == '0') {
            alert('Select the year, course and branch');
            return;
        }
        RefreshDiv();
        projectslist.ShowReport(parseInt(_ddlcourse.val()), parseInt(_ddlbatch.val()), parseInt(branch.val()),
            branch.children('option:selected').text(), $('#ddlProjectType').val(), function (res) {
                $('#divResults').html(res.error != null ? res.error : res.value);
                ResizeIFrame();
            });
    }
</script>
<table>
            <tr>
                <td align="right">
                    </td>
                <td>
                    :</td>
                <td align="left">
                    <asp:DropDownList ID="ddlYear" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td align="right">
                    Course</td>
                <td>
                    :</td>
                <td align="left">
                    <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td align="right">Branch</td>
                <td>:</td>
                <td align="left"><div id="divBranch"></div></td>
            </tr>
            <tr>
                <td align="right">Project type</td>
                <td>:</td>
                <td align="left">
                    <select id="ddlProjectType" onchange="RefreshDiv()">
                        <option value="M">Main project</option>
                        <option value="N">Mini project</option>
                    </select>
                    <input type="button" value="Show" class="buttonStyle" onclick="_showReport()" /></td>
            </tr>
</table>
<div id="divResults"></div>
</asp:Content>
