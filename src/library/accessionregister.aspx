<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="accessionregister.aspx.cs" Inherits="Library_accessionregister" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <asp:Label ID="lblError" runat="server" CssClass="profileSubHead"></asp:Label>
</asp:Content>
