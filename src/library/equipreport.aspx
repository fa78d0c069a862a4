<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Src="equipreport.aspx.cs"
    Inherits="Library_equipreport" Title="Equipment list" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script language="javascript" type="text/javascript">
function _showReport() {
    $("#divReport").html("Loading...");
    Library_equipreport.ShowReport(function (res) {
        $("#divReport").html(res.error ? res.error : (res.value == "" ? "Sorry, database error !" : res.value));
    });
}
</script>
<table width="100%" class="gvStyle">
<tr><td class="MainHead">Equipment List</td></tr>
<tr><td>&nbsp;</td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
