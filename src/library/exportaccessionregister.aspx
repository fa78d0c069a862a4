<%@ Page Language="C#" AutoEventWireup="true" CodeFile="exportaccessionregister.aspx.cs"
    Inherits="Library_exportaccessionregister" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
    <asp:GridView ID="gvAccRegister" AllowPaging="false" CssClass="reportTable" runat="server">
            <HeaderStyle CssClass="reportHeading2WithBackground" />
            <Columns>
                <asp:BoundField HeaderText="Acc.No" DataField="AccNo" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Title" DataField="Title" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Author" DataField="AuthorName" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Publisher" DataField="PublisherName" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Edition" DataField="Edition" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Volume" DataField="Volume" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Year" DataField="Year" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Cost" DataField="Cost" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="No.Of Pages" DataField="NoOfPages" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Call.No" DataField="CallNo" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Invoice No" DataField="InvoiceNo" ItemStyle-CssClass="cellBorder" />
                <asp:BoundField HeaderText="Supplier Name" DataField="SupplierName" ItemStyle-CssClass="cellBorder" />
            </Columns>
        </asp:GridView>
    </div>
    </form>
</body>
</html>
