<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="accessionregister.aspx.cs" Inherits="Library_accessionregister" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
var _columns = ['AccNo', 'Title', 'AuthorName', 'PublisherName', 'Edition', 'Volume', 'Year', 'Cost', 'NoOfPages', 'CallNo', 'InvoiceNo', 'SupplierName'];
var _headers = ['Acc.No', 'Title', 'Author', 'Publisher', 'Edition', 'Volume', 'Year', 'Cost', 'No.Of Pages', 'Call.No', 'Invoice.No', 'Supplier'];
function _category() { return $('#ddlCategory').val(); }
function _showRegister(res) { $('#divRegister').html(res.error != null ? res.error : res.value); }
//first page of the register of the chosen category
function _onBodyLoad() {
    $('#lnkExcel').attr('href', 'exportaccessionregister.aspx?category=' + _category());
    Library_accessionregister.ShowAccessionRegister(0, 0, _category(), _showRegister);
}
function _showAccessionRegister(ddl) {
    Library_accessionregister.ShowAccessionRegister(parseInt(ddl.value), ddl.options.length, _category(), _showRegister);
}
function onPrintClick() {
    var res = Library_accessionregister.PrintAccessionRegister(_category());
    $('#divPrint').html(res.error != null ? '' : res.value);
    PrintReport();
}
//writes the register to a PDF and links it
function onExportClick() {
    $('#spndownload').html('&nbsp;Please wait...');
    Library_accessionregister.ExportToPDF(_category(), function (res) {
        if (res.error != null || res.value == 'error')
            $('#spndownload').html('&nbsp;Sorry, the PDF could not be made');
        else
            $('#spndownload').html('&nbsp;<a id="lnkPdf" target="_blank" href="' + res.value + '">Download PDF</a>');
    });
}
function onExcelClick() {
    var res = Library_accessionregister.GetDataForExcel(_category());
    if (res.error != null) { Raiserror(res.error); return; }
    var table = $('<table border="1">'), head = $('<tr>').append($('<td>').text('Sl.No')).appendTo(table);
    $.each(_headers, function (i, h) { head.append($('<td>').text(h)); });
    $.each(JSON.parse(res.value), function (n, row) {
        var tr = $('<tr>').append($('<td>').text(n + 1)).appendTo(table);
        $.each(_columns, function (i, c) { tr.append($('<td>').text(row[c] == null ? '' : row[c])); });
    });
    $('#divExcel').empty().append(table);
    ExportToExcel('divExcel', 'AccessionRegister');
}
</script>
<table width="100%" class="gvStyle">
<tr><td class="MainHead">Accession Register</td></tr>
<tr><td>Category&nbsp;
    <select id="ddlCategory" onchange="_onBodyLoad()">
        <option value="">-All-</option>
        <option value="GE">General</option>
        <option value="BB">Book bank</option>
        <option value="SW">Social welfare</option>
    </select>&nbsp;
    <input type="button" class="buttonStyle" value="Print" onclick="onPrintClick()" />&nbsp;
    <input type="button" class="buttonStyle" value="Excel" onclick="onExcelClick()" />&nbsp;
    <a id="lnkExcel" href="exportaccessionregister.aspx?category=">Excel (download)</a></td></tr>
<tr><td align="center">
    <asp:Label ID="lblError" runat="server" CssClass="profileSubHead"></asp:Label>
</td></tr>
</table>
<div id="divRegister"></div>
<div id="divPrint"></div>
<div id="divExcel" style="display:none"></div>
</asp:Content>
