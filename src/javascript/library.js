// Shared helpers of the Library pages, loaded by the master page after jQuery and jQuery UI.

// The report's HTML: the contents of a div, or the table itself (rptbookslist's department basis puts the id on it).
function _reportHtml(report) {
    return report.tagName == 'TABLE' ? report.outerHTML : report.innerHTML;
}

// Prints the report (the element with id tblReport, or the given id) in a window of its own.
function PrintReport(id) {
    var report = document.getElementById(id || 'tblReport');
    if (report == null) return;
    var w = window.open('', '_blank');
    w.document.write('<html><head><title>' + document.title + '</title></head><body>' + _reportHtml(report) + '</body></html>');
    w.document.close();
    w.focus();
    w.print();
}

// Sends the report (tblReport, or the given id) to the user as an Excel (.xls) download.
function ExportToExcel(id, fileName) {
    var report = document.getElementById(id || 'tblReport');
    if (report == null) return;
    var html = '<html><head><meta charset="utf-8"/></head><body>' + _reportHtml(report) + '</body></html>';
    var blob = new Blob([html], { type: 'application/vnd.ms-excel' });
    var a = document.createElement('a');
    a.href = URL.createObjectURL(blob);
    a.download = (fileName || 'report') + '.xls';
    document.body.appendChild(a);
    a.click();
    document.body.removeChild(a);
}

// Opens a date picker (dd/mm/yy) on the text box of that id.
function OnDatePickerClick(id) {
    var box = $('#' + id);
    if (!box.hasClass('hasDatepicker'))
        box.datepicker({ dateFormat: 'dd/mm/yy', changeMonth: true, changeYear: true });
    box.datepicker('show');
}

// The pages were made to sit in an iframe of the ERP: fit that frame to the page, if there is one.
function ResizeIFrame() {
    if (window.frameElement != null)
        window.frameElement.style.height = document.body.scrollHeight + 'px';
}

// Shows an error message sent by the server.
function Raiserror(message) {
    alert(message);
}

// Puts a date picker (dd/mm/yy) on the page's date boxes: the text boxes whose id holds "Date".
function setDatePicker() {
    $("input[type='text'][id*='Date']").datepicker({ dateFormat: 'dd/mm/yy', changeMonth: true, changeYear: true });
}

// Makes a PDF of the lines of the report (tblReport) under the header, A4, LANDSCAPE or portrait,
// and hands its address and file name to operation (url: the page's address).
function DoPDFConversionAndOperations(url, fileName, operation, orientation, pageSize, header) {
    var report = document.getElementById('tblReport');
    if (report == null) return;
    var lines = [header].concat($(report).find('tr').map(function () {
        return $(this).children('td').map(function () { return $.trim($(this).text()); }).get().join('    ');
    }).get());
    var w = 595, h = 842, objects = [], kids = [];
    if (orientation == 'LANDSCAPE') { w = 842; h = 595; }
    var perPage = Math.floor((h - 72) / 14);
    for (var i = 0; i < lines.length; i += perPage) {
        var text = 'BT /F1 10 Tf 36 ' + (h - 36) + ' Td 14 TL';
        $.each(lines.slice(i, i + perPage), function (n, line) {
            text += ' (' + line.replace(/[^\x20-\x7e]/g, ' ').replace(/([\\()])/g, '\\$1') + ") '";
        });
        text += ' ET';
        kids.push((objects.length + 4) + ' 0 R');
        objects.push('<< /Type /Page /Parent 2 0 R /MediaBox [0 0 ' + w + ' ' + h + '] /Resources << /Font << /F1 3 0 R >> >> /Contents ' + (objects.length + 5) + ' 0 R >>');
        objects.push('<< /Length ' + text.length + ' >>\nstream\n' + text + '\nendstream');
    }
    objects = ['<< /Type /Catalog /Pages 2 0 R >>', '<< /Type /Pages /Kids [' + kids.join(' ') + '] /Count ' + kids.length + ' >>',
        '<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>'].concat(objects);
    var pdf = '%PDF-1.4\n', offsets = [];
    $.each(objects, function (n, o) { offsets.push(pdf.length); pdf += (n + 1) + ' 0 obj\n' + o + '\nendobj\n'; });
    var xref = pdf.length;
    pdf += 'xref\n0 ' + (objects.length + 1) + '\n0000000000 65535 f \n';
    $.each(offsets, function (n, o) { pdf += ('000000000' + o).slice(-10) + ' 00000 n \n'; });
    pdf += 'trailer\n<< /Size ' + (objects.length + 1) + ' /Root 1 0 R >>\nstartxref\n' + xref + '\n%%EOF';
    operation(URL.createObjectURL(new Blob([pdf], { type: 'application/pdf' })), fileName);
}

// Offers the journals list's PDF for download (divDownload) and shows its copy and print buttons.
function OperationForJournal(pdfUrl, fileName) {
    $('#divDownload').html('<a href="' + pdfUrl + '" download="' + fileName + '">' + fileName + '</a>');
    $('[id$=imgCopy],[id$=imgPrint]').show();
}

// Copies the report (tblReport, or the given id) to the clipboard, to paste into Excel.
function ExcelCopy(id) {
    var report = document.getElementById(id || 'tblReport');
    if (report == null) return;
    var range = document.createRange();
    range.selectNodeContents(report);
    var selection = window.getSelection();
    selection.removeAllRanges();
    selection.addRange(range);
    document.execCommand('copy');
    selection.removeAllRanges();
}

// Prints the element of that id.
function Print(id) {
    PrintReport(id);
}

// The ERP fetched the user's rights on the page from its security module, which this site has not:
// every signed-in user may use the library pages, so there is nothing to fetch.
function GetPermissions() {
}

// Shows a message in a dialog (type: info, error, ...), without stopping the page as alert does.
function sAlert(message, type) {
    $('<div></div>').text(message).dialog({ title: type == 'error' ? 'Error' : 'Information', modal: true,
        buttons: { OK: function () { $(this).dialog('close'); } }, close: function () { $(this).remove(); } });
}

// Checks the page's dates txtFromDate and txtToDate (dd/mm/yyyy): both given, the first not after the second.
function _checkDates() {
    var from = $('#txtFromDate').val(), to = $('#txtToDate').val();
    if (from == '' || to == '') {
        sAlert('Select from date and to date...', 'info');
        return false;
    }
    if ($.datepicker.parseDate('dd/mm/yy', from) > $.datepicker.parseDate('dd/mm/yy', to)) {
        sAlert('From date must not be after to date', 'info');
        return false;
    }
    return true;
}

// Shows and hides a "Please wait" note in the page's divprocess while a report loads.
function ShowProgress() {
    $('#divprocess').html('<b>Please wait...</b>').show();
}

function HideProgress() {
    $('#divprocess').empty().hide();
}

// Check boxes in column col of the rows of a table under its header row: the header's box checks or clears them all,
// and a row's box checks the header's when every row is checked.
function OnClickHeaderCheckBox(tableId, col, header) {
    $('#' + tableId + ' tr:gt(0)').children(':nth-child(' + (col + 1) + ')').find('input:checkbox').prop('checked', header.checked);
}
function OnClickRowCheckBox(tableId, col) {
    var boxes = $('#' + tableId + ' tr:gt(0)').children(':nth-child(' + (col + 1) + ')').find('input:checkbox');
    $('#' + tableId + ' tr:first').children().eq(col).find('input:checkbox')
        .prop('checked', boxes.length > 0 && boxes.length == boxes.filter(':checked').length);
}
