<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="libexpend.aspx.cs" Inherits="Library_libexpend" Title="Library Expenses" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<table width="100%" class="gvStyle">
<tr><td class="MainHead" align="left">Library Expenses</td></tr>
</table>
<asp:UpdatePanel ID="updSearch" runat="server" UpdateMode="Conditional">
<ContentTemplate>
<table>
<tr><td>From :</td><td><input type="text" id="txtFrom" runat="server" style="width:80px" />
    <img src="../images/calendar.gif" alt="" onclick="OnDatePickerClick('<%= txtFrom.ClientID %>')" /></td>
<td>To :</td><td><input type="text" id="txtTo" runat="server" style="width:80px" />
    <img src="../images/calendar.gif" alt="" onclick="OnDatePickerClick('<%= txtTo.ClientID %>')" /></td>
<td><asp:Button ID="btnSearch" runat="server" Text="Search" CssClass="buttonStyle" CausesValidation="false" OnClick="btnSearch_Click" /></td></tr>
</table>
<asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="False" DataKeyNames="SerialNo" CssClass="gvStyle" Width="90%"
    CellPadding="2" EmptyDataText="No expenses in these dates" OnRowCommand="gvResult_RowCommand">
<HeaderStyle CssClass="gvHeaderStyle" HorizontalAlign="Left" />
<Columns>
    <asp:ButtonField CommandName="E" Text="Edit" />
    <asp:BoundField DataField="ExpDate" HeaderText="Date" />
    <asp:BoundField DataField="Amount" HeaderText="Amount" ItemStyle-HorizontalAlign="Right" />
    <asp:TemplateField HeaderText="Area">
        <ItemTemplate>
            <%# Eval("DepartmentName") %>
            <asp:Label ID="lblDept" runat="server" Text='<%# Eval("DepartmentId") %>' style="display:none" />
            <asp:Label ID="lblDeptType" runat="server" Text='<%# Eval("DeptType") %>' style="display:none" />
            <asp:Label ID="lblCoverage" runat="server" Text='<%# Eval("Coverage") %>' style="display:none" />
        </ItemTemplate>
    </asp:TemplateField>
    <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
    <asp:ButtonField CommandName="D" Text="Delete" />
</Columns>
</asp:GridView>
</ContentTemplate>
</asp:UpdatePanel>
<%-- hidden until the code shows them: under Mono a style set in the markup wins over a later Style.Add of the same value --%>
<style type="text/css">#<%= divNew.ClientID %>, #<%= trArea.ClientID %>, #<%= trCoverage.ClientID %> { display:none; }</style>
<asp:UpdatePanel ID="updNew" runat="server">
<ContentTemplate>
<asp:Button ID="btnNew" runat="server" Text="New" CssClass="buttonStyle" CausesValidation="false" OnClick="btnNew_Click" />
<div id="divNew" runat="server">
<table>
<tr><td>Date :</td><td><input type="text" id="txtDate" runat="server" style="width:80px" />
    <img src="../images/calendar.gif" alt="" onclick="OnDatePickerClick('<%= txtDate.ClientID %>')" /></td></tr>
<tr><td>Amount :</td><td><asp:TextBox ID="txtAmount" runat="server" Width="80px" />
    <asp:RequiredFieldValidator ID="reqAmount" runat="server" ControlToValidate="txtAmount" ValidationGroup="New"
        ErrorMessage="Enter the amount" CssClass="style24" Display="Dynamic" /></td></tr>
<tr><td>Area :</td><td><asp:DropDownList ID="ddlArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlArea_SelectedIndexChanged" /></td></tr>
<tr id="trArea" runat="server"><td></td><td>
    <asp:RadioButton ID="radDept" runat="server" GroupName="DeptType" Text="Department" Checked="true" />
    <asp:RadioButton ID="radMain" runat="server" GroupName="DeptType" Text="Main library" /></td></tr>
<tr id="trCoverage" runat="server"><td></td><td>
    <asp:RadioButton ID="radInd" runat="server" GroupName="Coverage" Text="Indian" Checked="true" />
    <asp:RadioButton ID="radFor" runat="server" GroupName="Coverage" Text="Foreign" /></td></tr>
<tr><td>Remarks :</td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" Rows="2" Columns="40" /></td></tr>
<tr><td colspan="2" align="center">
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="buttonStyle" ValidationGroup="New" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" CssClass="buttonStyle" CausesValidation="false" OnClick="btnCancel_Click" /></td></tr>
</table>
</div>
</ContentTemplate>
</asp:UpdatePanel>
</asp:Content>
