<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptbookstatus.aspx.cs" Inherits="Library_rptbookstatus" Title="Books by status" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript">
function _showBooks()
{
    var ddl = document.getElementById('ddlStatus');
    if (ddl.value == '') { $('#divReport').html(''); return; }
    Library_rptbookstatus.ShowBooks(ddl.value, ddl.options[ddl.selectedIndex].text, function (res) {
        $('#divReport').html(res.error != null ? res.error : res.value);
    });
}
</script>
<table width="100%" class="gvStyle">
<tr><td class="MainHead">Books by Status</td></tr>
<tr><td>Status&nbsp;
    <select id="ddlStatus" onchange="_showBooks()">
        <option value="">-Select-</option>
        <option value="I">Issued</option>
        <option value="R">Reference</option>
        <option value="D">Department</option>
        <option value="B">Binding</option>
        <option value="M">Damaged</option>
    </select></td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
