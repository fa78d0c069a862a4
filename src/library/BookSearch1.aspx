<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="BookSearch1.aspx.cs"
    Inherits="Library_BookSearch1" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script type="text/javascript">       
       function OpenBookDetails(titleId)
        {
            window.open("BookDetailsView.aspx?titleid="+titleId, null, "fullscreen ='yes',scrollbars='yes',toolbar='no', resizable='yes'");
            return true;
        }
        // Reserve of an acc no that is out: reserves its title for the signed-in person
        function onReserveClick(personId, strCode)
        {
            // the copy searched, as the result's View link names it (the search box may have changed since)
            var accNo = decodeURIComponent(/AccNo=([^"]*)"/.exec($('#hrview').attr('onclick'))[1].replace(/\+/g, ' '));
            var res = Library_BookSearch1.ReserveBook(personId, strCode, accNo);
            if (res.error == null && res.value == "")
                alert('Reserved Successfully');
            else
                Raiserror(res.error != null ? res.error : res.value);
        }
    </script>

    <style type="text/css">
        /* hidden until a search type is chosen: as a style attribute, Mono keeps the parsed value after a postback */
        #tblrblType tr[id], #<%= divResults.ClientID %>, #<%= divAccNo.ClientID %> { display: none; }
    </style>
    <div align="center">
        <table>
            <tr>
                <td>
                    <asp:RadioButtonList ID="rblType" runat="server" AutoPostBack="True" RepeatDirection="Horizontal"
                        CellPadding="5" CellSpacing="0" OnSelectedIndexChanged="rblType_SelectedIndexChanged">
                        <asp:ListItem Value="N">Acc No  </asp:ListItem>
                        <asp:ListItem Value="T">Title</asp:ListItem>
                        <asp:ListItem Value="A">Author </asp:ListItem>
                        <asp:ListItem Value="C">Call No </asp:ListItem>
                        <asp:ListItem Value="I">ISBN </asp:ListItem>
                        <asp:ListItem Value="U">Course</asp:ListItem>
                        <asp:ListItem Value="D">Department </asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
            <tr>
                <td colspan="4" align="center">
                    <asp:UpdatePanel ID="udpSearch" runat="server" UpdateMode="Conditional">
                        <Triggers>

                            <asp:AsyncPostBackTrigger ControlID="rblType" />
                        </Triggers>
                        <ContentTemplate>
                            <table id="tblrblType">
                                <tr id="trDept" runat="server">
                                    <td align="right">
                                        Deaprtment :
                                    </td>
                                    <td align="left">
                                        <asp:DropDownList ID="ddlDepartment" runat="server">
                                        </asp:DropDownList>
                                    </td>
                                </tr>
                                <tr id="trCourse" runat="server">
                                    <td align="right">
                                        Course :
                                    </td>
                                    <td align="left">
                                        <asp:DropDownList ID="ddlCourse" runat="server">
                                        </asp:DropDownList>
                                    </td>
                                </tr>
                                <tr id="trWord" runat="server">
                                    <td align="right">
                                        Search Word:
                                    </td>
                                    <td align="left">
                                        <asp:TextBox ID="txtSearch" runat="server">
                                        </asp:TextBox>
                                    </td>
                                </tr>
                                <tr id="trSearch" runat="server">
                                    <td align="right">
                                        &nbsp;
                                    </td>
                                    <td align="left">
                                        <asp:Button ID="btnSearch" runat="server" Text="Search" CssClass="buttonStyle" OnClick="btnSearch_Click" />
                                    </td>
                                </tr>
                                <tr>
                                    <td colspan="2" align="center">
                                        <asp:Label ID="lblMsg" runat="server" ForeColor="Maroon"></asp:Label>
                                    </td>
                                </tr>
                            </table>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </td>
            </tr>
            <tr>
                <td colspan="4" align="center">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
                        <Triggers>

                            <asp:AsyncPostBackTrigger ControlID="rblType" />
                            <asp:AsyncPostBackTrigger ControlID="btnSearch" />
                        </Triggers>
                        <ContentTemplate>
                            <div id="divResults" runat="server">
                                <asp:GridView ID="gvBooks" runat="server" AutoGenerateColumns="False" AllowPaging="True"
                                    CssClass="popupTable" GridLines="Both" OnRowCommand="gvBooks_RowCommand" OnRowDataBound="gvBooks_RowDataBound"
                                    ShowFooter="True" PageSize="20" OnPageIndexChanging="gvBooks_PageIndexChanging">
                                    <RowStyle HorizontalAlign="Left" />
                                    <Columns>
                                        <asp:BoundField DataField="SerialNo" HeaderText="Sl.No" />
                                        <asp:BoundField DataField="Title" HeaderText="Title">
                                            <HeaderStyle Width="45%" />
                                            <ItemStyle Width="45%" />
                                        </asp:BoundField>
                                        <asp:BoundField DataField="Author" HeaderText="Author">
                                            <HeaderStyle Width="35%" />
                                            <ItemStyle Width="35%" />
                                        </asp:BoundField>
                                        <asp:TemplateField HeaderText="Issues">
                                            <HeaderStyle Width="10%" HorizontalAlign="Right" />
                                            <ItemStyle Width="10%" HorizontalAlign="Right" />
                                            <FooterStyle HorizontalAlign="Right" />
                                            <ItemTemplate>
                                                <asp:Label ID="lblIssues" runat="server" Text='<%#Eval("Total") %>'></asp:Label>
                                            </ItemTemplate>
                                            <FooterTemplate>
                                                <asp:Label ID="lblTotalIssues" runat="server" Font-Bold="true"></asp:Label>
                                            </FooterTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="Reference">
                                            <HeaderStyle Width="15%" HorizontalAlign="Right" />
                                            <ItemStyle Width="15%" HorizontalAlign="Right" />
                                            <FooterStyle HorizontalAlign="Right" />
                                            <ItemTemplate>
                                                <asp:Label ID="lblRef" runat="server" Text='<%#Eval("RefCount") %>'></asp:Label>
                                            </ItemTemplate>
                                            <FooterTemplate>
                                                <asp:Label ID="lblTotalRef" runat="server" Font-Bold="true"></asp:Label>
                                            </FooterTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="Avail" HeaderStyle-HorizontalAlign="Right" ItemStyle-HorizontalAlign="Right"
                                            FooterStyle-HorizontalAlign="Right">
                                            <FooterTemplate>
                                                <asp:Label ID="lblTotalAvail" runat="server" Font-Bold="true"></asp:Label>
                                            </FooterTemplate>
                                            <ItemTemplate>
                                                <asp:Label ID="lblAvail" runat="server" Text='<%#Eval("Avail").ToString()=="0"? "" : Eval("Avail").ToString() %>'></asp:Label>
                                                <asp:LinkButton ID="lnReserve" runat="server" ForeColor="Blue" CommandName="Res"
                                                    CommandArgument='<%#Eval("TitleID").ToString()+","+Eval("AuthorId").ToString() %>'>Reserve </asp:LinkButton>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:BoundField DataField="RackAndSubRack" HeaderText="Rack - Subrack">
                                            <HeaderStyle Width="35%" />
                                            <ItemStyle Width="35%" />
                                        </asp:BoundField>
                                    </Columns>
                                    <HeaderStyle HorizontalAlign="Left" CssClass="gvHeaderStyle" />
                                </asp:GridView>
                                <i>page
                                    <%=gvBooks.PageIndex + 1 %>
                                    of
                                    <%= gvBooks.PageCount %>
                                </i>
                            </div>
                            <div id="divAccNo" runat="server">
                            </div>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
