<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Src="BookReservations.aspx.cs"
    Inherits="Library_BookReservations" Title="Book Reservations" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
        <div align="center">
            <table width="100%" cellpadding="2" cellspacing="0">
                <tr><td class="MainHead">Book Reservations</td></tr>
                <tr><td class="gvHeaderStyle"> <b> Students </b></td> </tr>
                <tr>
                    <td>
                        <asp:UpdatePanel ID="udpReser" runat="server" UpdateMode="Conditional">
                            <ContentTemplate>
                                <asp:GridView ID="gvStudents" runat="server" CssClass="popupTable" DataKeyNames="SlNo" AutoGenerateColumns="False"
                                    GridLines="None" EmptyDataText="No reservations" OnRowCommand="gvEmployeesBooks_RowCommand">
                                    <EmptyDataRowStyle CssClass="profileSubHead" BorderWidth="0px" />
                                    <HeaderStyle CssClass="gvHeaderStyle" HorizontalAlign="Left" />
                                    <RowStyle HorizontalAlign="Left" />
                                    <Columns>
                                        <asp:BoundField DataField="PersonCode" HeaderText="Roll No" HeaderStyle-Width="10%" ItemStyle-Width="10%" />
                                        <asp:BoundField DataField="PersonName" HeaderText="Name" HeaderStyle-Width="13%" ItemStyle-Width="13%" />
                                        <asp:BoundField DataField="Mobile" HeaderText="Mobile" HeaderStyle-Width="10%" ItemStyle-Width="10%" />
                                        <asp:BoundField DataField="Title" HeaderText="Title" HeaderStyle-Width="15%" ItemStyle-Width="15%" />
                                        <asp:BoundField DataField="Author" HeaderText="Author" HeaderStyle-Width="15%" ItemStyle-Width="15%" />
                                        <asp:BoundField DataField="ReserveDate" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy hh:mm tt}"
                                            HeaderStyle-Width="14%" ItemStyle-Width="14%" />
                                        <asp:TemplateField HeaderText="Remarks" HeaderStyle-Width="15%" ItemStyle-Width="13%">
                                            <ItemTemplate>
                                                <asp:TextBox ID="txtRemarks" runat="server" Text='<%# Eval("Remarks") %>'></asp:TextBox>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:ButtonField ButtonType="Link" HeaderText="Update" Text="Update" CommandName="Upd" ControlStyle-ForeColor="Blue"
                                            HeaderStyle-Width="5%" ItemStyle-Width="5%" />
                                        <asp:ButtonField ButtonType="Link" HeaderText="Delete" Text="Delete" CommandName="Del" ControlStyle-ForeColor="Blue"
                                            HeaderStyle-Width="5%" ItemStyle-Width="5%" />
                                    </Columns>
                                </asp:GridView>
                            </ContentTemplate>
                        </asp:UpdatePanel>
                    </td>
                </tr>
                <tr><td class="gvHeaderStyle"> <b> Employees </b></td> </tr>
                <tr>
                    <td>
                        <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
                            <ContentTemplate>
                                <asp:GridView ID="gvEmployees" runat="server" CssClass="popupTable" DataKeyNames="SlNo" AutoGenerateColumns="False"
                                    GridLines="None" EmptyDataText="No reservations" OnRowCommand="gvEmployeesBooks_RowCommand">
                                    <EmptyDataRowStyle CssClass="profileSubHead" BorderWidth="0px" />
                                    <HeaderStyle CssClass="gvHeaderStyle" HorizontalAlign="Left" />
                                    <RowStyle HorizontalAlign="Left" />
                                    <Columns>
                                        <asp:BoundField DataField="PersonCode" HeaderText="Code" HeaderStyle-Width="10%" ItemStyle-Width="10%" />
                                        <asp:BoundField DataField="PersonName" HeaderText="Name" HeaderStyle-Width="13%" ItemStyle-Width="13%" />
                                        <asp:BoundField DataField="Mobile" HeaderText="Mobile" HeaderStyle-Width="10%" ItemStyle-Width="10%" />
                                        <asp:BoundField DataField="Title" HeaderText="Title" HeaderStyle-Width="15%" ItemStyle-Width="15%" />
                                        <asp:BoundField DataField="Author" HeaderText="Author" HeaderStyle-Width="15%" ItemStyle-Width="15%" />
                                        <asp:BoundField DataField="ReserveDate" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy hh:mm tt}"
                                            HeaderStyle-Width="14%" ItemStyle-Width="14%" />
                                        <asp:TemplateField HeaderText="Remarks" HeaderStyle-Width="15%" ItemStyle-Width="13%">
                                            <ItemTemplate>
                                                <asp:TextBox ID="txtRemarks" runat="server" Text='<%# Eval("Remarks") %>'></asp:TextBox>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:ButtonField ButtonType="Link" HeaderText="Update" Text="Update" CommandName="Upd" ControlStyle-ForeColor="Blue"
                                            HeaderStyle-Width="5%" ItemStyle-Width="5%" />
                                        <asp:ButtonField ButtonType="Link" HeaderText="Delete" Text="Delete" CommandName="Del" ControlStyle-ForeColor="Blue"
                                            HeaderStyle-Width="5%" ItemStyle-Width="5%" />
                                    </Columns>
                                </asp:GridView>
                            </ContentTemplate>
                        </asp:UpdatePanel>
                    </td>
                </tr>
            </table>
        </div>
</asp:Content>
