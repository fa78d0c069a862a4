// Shared helpers of the Library pages, loaded by the master page after jQuery and jQuery UI.

// Prints the report (the element with id tblReport, or the given id) in a window of its own.
function PrintReport(id) {
    var report = document.getElementById(id || 'tblReport');
    if (report == null) return;
    var w = window.open('', '_blank');
    w.document.write('<html><head><title>' + document.title + '</title></head><body>' + report.innerHTML + '</body></html>');
    w.document.close();
    w.focus();
    w.print();
}

// Sends the report (tblReport, or the given id) to the user as an Excel (.xls) download.
function ExportToExcel(id, fileName) {
    var report = document.getElementById(id || 'tblReport');
    if (report == null) return;
    var html = '<html><head><meta charset="utf-8"/></head><body>' + report.innerHTML + '</body></html>';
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
