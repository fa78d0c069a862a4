<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="booksoffline.aspx.cs" Inherits="Library_booksoffline" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<table width="100%" class="gvStyle">
<tr><td align="left" class="MainHead" colspan="3">Books Entry(Offline)</td></tr>
<tr><td colspan="3">&nbsp;</td></tr>
<tr><td align="center" colspan="3"><asp:Label runat="server" ID="lblError" ></asp:Label></td></tr>
<tr><td align="right" style="width:35%">Excel File</td><td style="width:1%">:</td><td><div style="float:left"><asp:FileUpload ID="updFile" runat="server" />
</div>&nbsp;&nbsp;Excel Sheet Name<asp:TextBox ID="txtSheet" runat="server"></asp:TextBox></td>
</tr>
<tr><td align="center" colspan="3"><asp:Button runat="server" ID="btnImport" Text="Import" onclick="btnImport_Click" /></td></tr>
</table>

</asp:Content>
