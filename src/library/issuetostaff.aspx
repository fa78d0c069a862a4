<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="issuetostaff.aspx.cs" Inherits="issuetostaff" Title="Staff Issues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
</asp:Content>
