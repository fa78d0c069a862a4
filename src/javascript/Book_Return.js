// Script of library/bookreturn.aspx: the acc no typed in the Call No. box shows its issue (divDet2), which is returned
// with its fine, or its fine worked out again for another return date.
var _accNo = '';

function _onBodyLoad() {
    $('[id$=txtCallNo]').focus();
}

// Letters and digits only (Enter does not send the form).
function checkalphanumerics(e) {
    return /[0-9A-Za-z]/.test(String.fromCharCode(e.which || e.keyCode));
}

// The issue of the acc no in the Call No. box (upper case, as the box shows it).
function FillBookData() {
    var accNo = $.trim($('[id$=txtCallNo]').val()).toUpperCase();
    if (accNo == '' || accNo == _accNo) return;
    _accNo = accNo;
    $('#divDet2').html(Library_bookreturn.ShowIssueDetails(accNo, true).value);
    $('#btnReturn').focus();
}

function _onReturnClick() {
    var paid = parseInt($('#txtFine').val(), 10);
    var res = Library_bookreturn.BookReturn(parseInt($('#spnId').text(), 10), _accNo, parseInt($('#spnFine').text(), 10),
        isNaN(paid) ? 0 : paid, $('#spnIssueDate').text(), parseInt($('#spnIssueId').text(), 10), $('#spnType').text() == 'true',
        $('#txtDate').val(), $('#spnCode').text(), $('#spnDueDate').text());
    if (res.error == null && res.value == '') {
        var accNo = _accNo;
        _onCancelClick();
        $('#divDet2').html("<span class='style24'>Acc no " + accNo + " returned</span>");
    }
    else
        $('#divDet2').prepend("<span class='style24'>" + (res.error || res.value) + "</span><br/>");
}

// The fine if the book is returned on the date of the Return.Date box.
function _fineCalculate() {
    var res = Library_bookreturn.FineCalculate(parseInt($('#spnId').text(), 10), $('#txtDate').val(), parseInt($('#spnIssueId').text(), 10));
    var parts = (res.error || res.value).split('|');
    if (parts.length < 2) { alert(parts[0]); return; }
    var fine = parseFloat(parts[0]);
    $('#spnFine').text(fine > 0 ? fine.toFixed(2) : '0');
    $('#spnDays').text(parts[1]);
    $('#txtFine').val(fine > 0 ? fine.toFixed(2) : '').prop('disabled', !(fine > 0));
}

function _onCancelClick() {
    _accNo = '';
    $('#divDet2').html('');
    $('[id$=txtCallNo]').val('').focus();
}
