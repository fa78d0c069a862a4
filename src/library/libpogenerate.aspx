<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="libpogenerate.aspx.cs" Inherits="Library_libpogenerate" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

<script language="javascript" type="text/javascript">
var _ddlsupplier;
function _onBodyLoad() {
    setDatePicker();
    _ddlsupplier=$("#" + '<%= ddlSupplier.ClientID %>');
}
</script>
<asp:DropDownList ID="ddlSupplier" runat="server"></asp:DropDownList>

</asp:Content>
