<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="staffissuebooks.aspx.cs"
    Inherits="Library_staffissuebooks" Title="My Books" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div class="MainHead">Books taken by me</div>
    <asp:GridView ID="gvBooks" runat="server" AutoGenerateColumns="False" CssClass="gvStyle" CellPadding="2"
        EmptyDataText="No books are issued to you">
        <HeaderStyle CssClass="gvHeaderStyle" />
        <Columns>
            <asp:BoundField DataField="AccNo" HeaderText="Acc No" />
            <asp:BoundField DataField="Title" HeaderText="Title" />
            <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
            <asp:BoundField DataField="DueDate" HeaderText="Due Date" />
        </Columns>
    </asp:GridView>
</asp:Content>
