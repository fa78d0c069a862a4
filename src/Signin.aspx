<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="Signin.aspx.cs" Inherits="Signin" Title="Sign in" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table class="gvStyle" cellpadding="4">
        <tr><td colspan="2" class="MainHead">Sign in</td></tr>
        <asp:PlaceHolder ID="phForm" runat="server">
        <tr><td align="right">Roll No / Staff Code</td><td><asp:TextBox ID="txtCode" runat="server" /></td></tr>
        <tr><td align="right">Password</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSignin" runat="server" Text="Sign in" CssClass="buttonStyle" OnClick="btnSignin_Click" /></td></tr>
        </asp:PlaceHolder>
        <tr><td colspan="2"><asp:Label ID="lblMsg" runat="server" ForeColor="Maroon" /></td></tr>
    </table>
</asp:Content>
