<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="libbestuser.aspx.cs" Inherits="Library_libbestuser" Title="Best Users" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript">
var _divreport;
function _onBodyLoad()
{
    _divreport = document.getElementById('divReport');
}
function _showReport()
{
    _divreport.innerHTML = '';
    Library_libbestuser.ShowNoReport($('input[name=rblReportType]:checked').val(), function (res) {
        _divreport.innerHTML = res.error != null ? res.error : res.value;
        ResizeIFrame();
    });
}
</script>
<table width="100%" class="gvStyle">
<tr><td class="MainHead">Best Users</td></tr>
<tr><td>
    <input type="radio" name="rblReportType" value="B" checked="checked" />Max. books taken
    <input type="radio" name="rblReportType" value="F" />No fine
    <input type="button" value="Show" class="buttonStyle" onclick="_showReport()" />
</td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
