<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="missingaccnos.aspx.cs" Inherits="Library_missingaccnos" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

<table width="100%" class="gvStyle">
<tr><td class="MainHead">Missing Accessions</td></tr>
<tr><td>&nbsp;</td></tr>
</table>
<div id="tblReport" style="background-color:White ">
    <asp:Repeater ID="rptNos" runat="server">
    <ItemTemplate>
    <asp:Label ID="lblNo" runat="server" Text='<%#Eval("AccNo").ToString() + "," %>'></asp:Label>
    </ItemTemplate>
    </asp:Repeater>

</div>
<div id="divPrint" runat="server" style="display:none">
<input type="button" id="btnPrint" value="Print" onclick="PrintReport()" class="buttonStyle" />
<input type="button" id="btnExport" value="Export" onclick="ExportToExcel()" class="buttonStyle" />
</div>
</asp:Content>
