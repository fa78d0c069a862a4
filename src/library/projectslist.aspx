<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="projectslist.aspx.cs" Inherits="projectslist" Title="Projects List" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
    var _ddlcourse, _ddlbatch;
    function _onBodyLoad() {
        _ddlcourse = $("#<%= ddlCourse.ClientID %>");
        _ddlbatch = $("#<%= ddlYear.ClientID %>");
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
</table>
</asp:Content>
