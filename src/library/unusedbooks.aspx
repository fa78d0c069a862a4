<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="unusedbooks.aspx.cs"
    EnableSessionState="True" Inherits="Library_unusedbooks" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

<script language="javascript" type="text/javascript">
   
var _ddldept,_hdn;
function _onBodyLoad() {
    setDatePicker();
    setFromAndToDate("txtFromDate","txtToDate");
    _ddldept=$("#<%=ddlDept.ClientID %>");
    _hdn=$("#<%=hdnReport.ClientID %>").get(0);
}
</script>
<tr>
        <td align="center">
            <asp:Label ID="lblHead" runat="server"></asp:Label>  
        </td>  
    </tr>
    <tr> 
        <td align="left">
            <asp:DropDownList ID="ddlDept" runat="server">
            </asp:DropDownList>
        </td>  
    </tr>
<asp:HiddenField ID="hdnReport" runat="server" />
   <div id="divprocess"></div>
</asp:Content>
