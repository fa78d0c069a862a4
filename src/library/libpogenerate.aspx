<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="libpogenerate.aspx.cs" Inherits="Library_libpogenerate" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

<script language="javascript" type="text/javascript">
var _ddlsupplier;
function _onBodyLoad() {
    setDatePicker();
    _ddlsupplier=$("#" + '<%= ddlSupplier.ClientID %>');
    _showRequisitions();
}
// the requisitions still waiting for a purchase order
function _showRequisitions() {
    $('#divRequisitions').html(Library_libpogenerate.ShowRequisitions().value);
}
function _viewDetails(serialNo) {
    var res = Library_libpogenerate.ShowRequisitionDetails(serialNo);
    $('#divDetails').html(res.error != null ? res.error : res.value);
    $('#divReport').html('');
    $('#divPO').show();
}
// the titles with a balance to order (title, author and publisher ids from the cells' titles) go to GeneratePO
function _generatePO() {
    var tbl = document.getElementById('tblDetails');
    var arrTitle = [], arrPub = [], arrAuthors = [], arrQty = [], arrTitleNames = [], arrAuthorNames = [], arrPubNames = [];
    for (var i = 1; i < tbl.rows.length; i++) {
        var cells = tbl.rows[i].cells;
        var qty = parseInt($(cells[6]).find('input').val(), 10);
        if (isNaN(qty) || qty <= 0) continue;
        arrTitle.push(parseInt(cells[1].title, 10)); arrTitleNames.push($(cells[1]).text());
        arrAuthors.push(cells[2].title); arrAuthorNames.push($(cells[2]).text());
        arrPub.push(parseInt(cells[3].title, 10)); arrPubNames.push($(cells[3]).text());
        arrQty.push(qty);
    }
    var poNo = $.trim($('#txtPONo').val()), poDate = $.trim($('#txtPODate').val());
    if (_ddlsupplier.val() == '0') { alert('Select the supplier'); return; }
    if (poNo == '' || poDate == '') { alert('Enter the PO number and date'); return; }
    if (arrTitle.length == 0) { alert('Enter the quantity of at least one title'); return; }
    var res = Library_libpogenerate.GeneratePO(poNo, poDate, $('#txtPORemarks').val(), parseInt(_ddlsupplier.val(), 10), arrTitle, arrPub,
        arrAuthors, arrQty, arrTitleNames, arrAuthorNames, arrPubNames, parseInt(tbl.title, 10));
    if (res.error != null || res.value.indexOf('tblReport') < 0) {
        alert(res.error != null ? res.error : res.value);
        return;
    }
    $('#divPO').hide();
    $('#divReport').html(res.value + "<input type='button' class='buttonStyle' value='Print' onclick='PrintReport()'/>");
    _showRequisitions();
}
</script>
<table width="100%" class="gvStyle">
<tr><td class="MainHead" align="left">Purchase Order from Requisitions</td></tr>
<tr><td align="center"><div id="divRequisitions"></div></td></tr>
</table>
<style type="text/css">.viewimage { width: 16px; height: 16px; cursor: pointer; background: url(../images/view.png); }</style>
<div id="divPO" style="display:none">
<div id="divDetails"></div>
<table width="100%">
<tr><td align="right">Supplier :</td><td align="left">
<asp:DropDownList ID="ddlSupplier" runat="server"></asp:DropDownList>
</td>
<td align="right">PO No :</td><td align="left"><input type="text" id="txtPONo" /></td>
<td align="right">Date :</td><td align="left"><input type="text" id="txtPODate" style="width:80px" /></td></tr>
<tr><td align="right">Remarks :</td><td align="left" colspan="5"><textarea id="txtPORemarks" rows="2" cols="60"></textarea></td></tr>
<tr><td colspan="6" align="center">
<input type="button" class="buttonStyle" value="Generate PO" onclick="_generatePO()" />
<input type="button" class="buttonStyle" value="Cancel" onclick="$('#divPO').hide()" /></td></tr>
</table>
</div>
<div id="divReport"></div>

</asp:Content>
