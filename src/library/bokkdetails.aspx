<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="bokkdetails.aspx.cs" Inherits="Library_bokkdetails" Title="Book details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript">
function _showBookDetails()
{
    var accNo = new RegExp('[?&]AccNo=([^&]*)', 'i').exec(location.search);
    var res = Library_bokkdetails.ShowBookDetails(accNo == null ? '' : decodeURIComponent(accNo[1]));
    document.getElementById('divBook').innerHTML = res.error != null ? res.error : res.value;
}
</script>
<table width="100%" class="gvStyle"><tr><td class="MainHead">Book Details</td></tr></table>
<div id="divBook"></div>
</asp:Content>
