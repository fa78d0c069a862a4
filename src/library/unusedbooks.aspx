<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="unusedbooks.aspx.cs"
    EnableSessionState="True" Inherits="Library_unusedbooks" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

<script language="javascript" type="text/javascript">
   
var _ddldept,_hdn;
var _divreport;
function _onBodyLoad() {
    setDatePicker();
    setFromAndToDate("txtFromDate","txtToDate");
    _ddldept=$("#<%=ddlDept.ClientID %>");
    _hdn=$("#<%=hdnReport.ClientID %>").get(0);
    _divreport=$('#divReport').get(0);
    if (_hdn.value != "R")
        $('#trDates').hide();
}
//from and to dates default to today; the from date stays before the to date
function setFromAndToDate(fromId, toId) {
    var from = $('#' + fromId), to = $('#' + toId), today = $.datepicker.formatDate('dd/mm/yy', new Date());
    if (from.val() == '') from.val(today);
    if (to.val() == '') to.val(today);
    from.datepicker('option', 'onSelect', function (d) { to.datepicker('option', 'minDate', d); });
    to.datepicker('option', 'onSelect', function (d) { from.datepicker('option', 'maxDate', d); });
}
function _showReport() {
    var deptId = parseInt(_ddldept.val()), show = function (res) {
        HideProgress();
        _divreport.innerHTML = res.error != null ? res.error : res.value;
    };
    ShowProgress();
    if (_hdn.value == "U") {
        Library_unusedbooks.ShowUnUsedBooks(deptId, show);
        return;
    }
    var ids = [], names = [];
    _ddldept.children('option').each(function () {
        if ((deptId == 0 && this.value != "0") || parseInt(this.value) == deptId) { ids.push(parseInt(this.value)); names.push($(this).text()); }
    });
    Library_unusedbooks.ShowReceivedBooks(deptId, $('#txtFromDate').val(), $('#txtToDate').val(), ids, names, show);
}
//shows a page of the report: 0 the page chosen, 1 the next, 2 the previous
function PageNavigation(mode, ctl) {
    var ddl = document.getElementById('ddlPages'), page = parseInt(ddl.value);
    if (mode == 1 && page < ddl.options.length) page++;
    else if (mode == 2 && page > 1) page--;
    ddl.value = page;
    for (var i = 1; i <= ddl.options.length; i++)
        $('#div' + i).toggle(i == page);
    $('#aPrv').attr('disabled', page == 1);
    $('#aNext').attr('disabled', page == ddl.options.length);
    return false;
}
</script>
<table width="100%">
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
    <tr id="trDates">
        <td align="left">From&nbsp;<input type="text" id="txtFromDate" />&nbsp;To&nbsp;<input type="text" id="txtToDate" /></td>
    </tr>
    <tr>
        <td align="left"><input type="button" class="buttonStyle" value="Show" onclick="_showReport()" /></td>
    </tr>
</table>
<asp:HiddenField ID="hdnReport" runat="server" />
   <div id="divprocess"></div>
<div id="divReport"></div>
</asp:Content>
