<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="LibCirculation.aspx.cs" Inherits="Library_LibCirculation" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<style type="text/css">
    .popupTable td, .popupTableSmall td { padding: 2px 4px; }
    .gvHeaderStyleSmall { background: #d8e4f0; font-weight: bold; }
    #tblIssue_Books td, #tblIssueList td { border-bottom: 1px solid #ddd; }
</style>
<script type="text/javascript">
    // The circulation desk: issue to a student or a staff member, return and renewal (several books or one), fines.
    var Desk = Library_LibCirculation;
    var issueList = [];     // the books to issue: {accNo, title, author, publisher, callNo, dueDate}
    var lastShow = null;    // the view of the borrower now shown (ShowBorrower or ShowStudentBooks), shown again after a change
    var currentAccNo = '';  // the acc no of the one book shown in divDetails
    var studentShown = true; // the borrower shown is a student (else staff)

    function InitializeControls() {
        $('#txtReturnDate').val($.datepicker.formatDate('dd/mm/yy', new Date()));
        _onBorrowerTypeClick();
        $('#txtCode').focus();
    }

    // Calls a method of the page; on an error shows it and answers null.
    function call(method) {
        var res = Desk[method].apply(Desk, Array.prototype.slice.call(arguments, 1));
        if (res.error) {
            showMessage(res.error);
            return null;
        }
        return res.value;
    }

    function showMessage(text) {
        $('#spnMessage').text(text);
    }

    function isStudent() {
        return $('#rdoStudent').prop('checked');
    }

    function _onBorrowerTypeClick() {
        $('#spnCodeLabel').text(isStudent() ? 'Roll No' : 'Staff Code');
        $('#btnBooksHeld').toggle(isStudent());
    }

    // Enter in a text box runs the action instead of posting the form.
    function _onEnter(e, action) {
        if (e.keyCode == 13) {
            e.preventDefault();
            action();
        }
    }

    function clearDesk() {
        issueList = [];
        $('#divPerson, #divIssueList, #divBooks, #divDetails').empty();
        showMessage('');
    }

    // The borrower (GetStudentNew or GetEmployee): details with the issue inputs, then (after '~') the books held.
    function ShowBorrower() {
        var code = $.trim($('#txtCode').val());
        if (code == '') { showMessage('Enter the ' + $('#spnCodeLabel').text()); return; }
        var html = isStudent() ? call('GetStudentNew', code) : call('GetEmployee', code);
        if (html == null) return;
        clearDesk();
        lastShow = ShowBorrower;
        studentShown = isStudent();
        showBorrowerHtml(html);
        _bindFineBoxes();
    }

    // The student with the books held one a row, each with its Return and Renewal links (GetStudent).
    function ShowStudentBooks() {
        var code = $.trim($('#txtCode').val());
        if (code == '') { showMessage('Enter the Roll No'); return; }
        var html = call('GetStudent', code);
        if (html == null) return;
        clearDesk();
        lastShow = ShowStudentBooks;
        studentShown = true;
        showBorrowerHtml(html);
    }

    function showBorrowerHtml(html) {
        var i = html.indexOf('~');
        $('#divPerson').html(i < 0 ? html : html.substring(0, i));
        $('#divBooks').html(i < 0 ? '' : html.substring(i + 1));
        $('#txtDate, #txtDueDate').filter(':not([readonly])').datepicker({ dateFormat: 'dd/mm/yy', changeMonth: true, changeYear: true });
        $('#txtAccNo').focus();
    }

    // Shows the last borrower again after a change (or clears the desk when none).
    function refreshDesk() {
        if (lastShow != null) lastShow(); else clearDesk();
    }

    function _onAccNoKeyPress() {
        _onEnter(window.event, LoadBookDetails);
    }

    // Adds the acc nos typed (comma separated) to the books to issue: GetBookDetailsNew checks the whole list
    // (type, status, one copy of a book) and gives each book its due date; refused copies are listed with the reason.
    function LoadBookDetails() {
        var typed = $.grep($('#txtAccNo').val().split(','), function (a) { return $.trim(a) != ''; });
        if (typed.length == 0) return;
        var messages = [], accNos = $.map(issueList, function (b) { return b.accNo; });
        $.each(typed, function (n, acc) {
            acc = $.trim(acc);
            if (call('GetBookDetails', acc) == 'Invalid acc no') messages.push('Acc.No. ' + acc + ': Invalid acc no');
            else accNos.push(acc);
        });
        // the books held: rows of tblIssue_Books (GetStudentNew) or of tblIssues below its two head rows (GetStudent)
        var held = $('#tblIssue_Books tr[title]').filter(function () { return this.title > 0; }).length + $('#tblIssues tr:gt(1)').length;
        var limit = parseInt($('#spnLimit').text(), 10);
        var answer = accNos.length > 0 ? call('GetBookDetailsNew', accNos, studentShown ? parseInt($('#hdnId').val(), 10) : 0,
            $('#txtDate').val(), studentShown ? 'S' : 'E', $('#txtDueDate').val()) : [];
        if (answer == null) return;
        issueList = [];
        $.each(answer, function (n, item) {
            var p = item.split('~');
            if (item == '-' || item == 'false') return;
            if (p.length < 11) messages.push(item);
            else if (p[11] == 'reference') messages.push('Acc.No. ' + p[10] + ': This is a reference book !');
            else if (held + issueList.length >= limit) messages.push('Acc.No. ' + p[10] + ': Books limit (' + limit + ') reached');
            else issueList.push({ accNo: p[10], title: p[0], author: p[1], publisher: p[2], callNo: p[3], dueDate: p[9] });
        });
        showIssueList(messages);
        $('#txtAccNo').val('').focus();
    }

    // The books to issue with their due dates (a book-bank student issuing general books: the general due date).
    function showIssueList(messages) {
        var general = $('#chkBB').length > 0 && !$('#chkBB').prop('checked');
        var html = '';
        $.each(messages || [], function (n, m) { html += "<div class='style24'>" + m + "</div>"; });
        if (issueList.length > 0) {
            html += "<table id='tblIssueList' class='popupTable' width='100%' cellspacing='0'><tr class='gvHeaderStyle'><td>Acc No</td>" +
                "<td>Title</td><td>Author</td><td>Publisher</td><td>Call No</td><td>Due Date</td></tr>";
            var text = function (s) { return $('<div/>').text(s).html(); };   // stored text shown as it is
            $.each(issueList, function (n, b) {
                if (general) b.dueDate = $('#txtDueDate').attr('name');
                html += '<tr><td>' + text(b.accNo) + '</td><td>' + text(b.title) + '</td><td>' + text(b.author) + '</td><td>' + text(b.publisher) + '</td><td>' +
                    text(b.callNo) + '</td><td>' + b.dueDate + '</td></tr>';
            });
            html += "</table><input type='button' class='buttonStyle' value='Issue' onclick='_onIssueClick()'/>";
        }
        $('#divIssueList').html(html);
    }

    // A book-bank student: issue through the book bank (its lending period) or as general books.
    function onChkBBClick() {
        var due = $('#txtDueDate');
        due.val($('#chkBB').prop('checked') ? due.attr('title') : due.attr('name'));
        if (issueList.length > 0) {
            $('#txtAccNo').val($.map(issueList, function (b) { return b.accNo; }).join(','));
            issueList = [];
            LoadBookDetails();
        }
    }

    function _onIssueClick() {
        // with no #chkBB (the Books Held view) a book-bank student's books go through the book bank, as they are dated
        var caste = $('#spnCaste').text(), bookBank = $('#chkBB').length > 0 ? $('#chkBB').prop('checked') : caste == 'Book Bank';
        var category = !studentShown ? 'E' : caste == 'Book Bank' ? 'B' : caste == 'Social Welfare' ? 'S' : 'G';
        var join = function (field) { return $.map(issueList, function (b) { return b[field] + '|'; }).join(''); };
        var msg = call('IssueBook', parseInt($('#hdnId').val(), 10), join('accNo'), category, studentShown ? 'S' : 'E', $('#txtDate').val(),
            $('#txtDueDate').val(), join('title'), join('author'), $.trim($('#txtCode').val()), join('dueDate'), bookBank ? 'B' : 'G');
        if (msg == null) return;
        if (msg != '') { showMessage(msg); return; }
        var n = issueList.length;
        refreshDesk();
        showMessage(n + ' book(s) issued');
    }

    // ---- several books: the table tblIssue_Books (books held, or the acc nos typed) with fines and paying amounts

    function ShowReturnBooks() {
        _showTypedAccNos('ShowIssueDetailsNew');
    }

    function ShowRenewalBooks() {
        _showTypedAccNos('ShowIssueDetailsForRenewal');
    }

    // The acc nos typed (comma separated) with their fines on the date chosen, to return or renew.
    function _showTypedAccNos(method) {
        var accNos = $.trim($('#txtReturnAccNos').val());
        if (accNos == '') { showMessage('Enter the acc no(s)'); return; }
        var html = call(method, accNos, $('#txtReturnDate').val());
        if (html == null) return;
        clearDesk();
        lastShow = null;
        $('#divBooks').html(html);
        _bindFineBoxes();
    }

    // The fine and paying boxes were written for onpropertychange (IE): the same on input here.
    function _bindFineBoxes() {
        $("#tblIssue_Books input[name='txtfine']").on('input', _onFineAmountClculation);
        $("#tblIssue_Books input[name='txtpaid']").on('input', _onPayingAmountCalculation);
        _onFineAmountClculation();
    }

    // Numbers only (digits and one point) in the fine and paying boxes.
    function validate(e) {
        var ch = String.fromCharCode(e.which || e.keyCode);
        if (e.which && !/[0-9.]/.test(ch) || ch == '.' && e.target.value.indexOf('.') >= 0)
            e.preventDefault();
    }

    // A row checked takes its fine again; unchecked, it is left out with no fine and nothing paid.
    function _setFineValues(k, chk) {
        var fine = $('#txtfine_' + k), paid = $('#txtpaid_' + k);
        fine.val(chk.checked ? parseFloat(fine.attr('title')).toFixed(2) : '0.00').prop('disabled', !chk.checked);
        if (!paid.is('[disabled]') || !chk.checked) paid.val('0');
        _onFineAmountClculation();
    }

    function _sum(name) {
        var total = 0;
        $("#tblIssue_Books input[name='" + name + "']").each(function () { total += parseFloat(this.value) || 0; });
        return total.toFixed(2);
    }

    // Total fine in the last row; where paying is not entered (renewal of typed acc nos), the fine is paid in full.
    function _onFineAmountClculation() {
        $("#tblIssue_Books input[name='txtpaid']:disabled").each(function () {
            this.value = $('#txtfine_' + this.id.split('_')[1]).val();
        });
        $("#tblIssue_Books tr[name='last'] td:eq(1)").text(_sum('txtfine'));
        _onPayingAmountCalculation();
    }

    function _onPayingAmountCalculation() {
        $("#tblIssue_Books tr[name='last'] td:eq(2)").text(_sum('txtpaid'));
    }

    // The checked rows of tblIssue_Books: issue id, acc no, dates, fine, paid, borrower type (S/E) and id.
    function _checkedBooks() {
        var books = [];
        $('#tblIssue_Books tr[title]').each(function () {
            var cells = $(this).children('td');
            if (this.title > 0 && cells.eq(1).find('input').prop('checked')) {
                var k = cells.eq(0).text();
                books.push({ issueId: parseInt(this.title, 10), accNo: cells.eq(2).text(), issueDate: cells.eq(5).text(),
                    fine: $('#txtfine_' + k).val() || '0', paid: $('#txtpaid_' + k).val() || '0',
                    type: cells.eq(10).attr('title'), id: parseInt(cells.eq(11).attr('title'), 10) });
            }
        });
        if (books.length == 0) showMessage('Select the books');
        $.each(books, function (n, b) {
            if (parseFloat(b.paid) > parseFloat(b.fine)) { showMessage('Acc.No. ' + b.accNo + ': paying more than the fine'); books = []; return false; }
        });
        return books;
    }

    function _field(books, name) {
        return $.map(books, function (b) { return b[name]; });
    }

    // inIssue: the books held by the borrower shown (returned today); else the acc nos typed, on the return date.
    function _onReturnClickNew(inIssue) {
        var books = _checkedBooks();
        if (books.length == 0) return;
        var msg = call('BulkBookReturn', _field(books, 'accNo'), _field(books, 'fine'), _field(books, 'paid'), _field(books, 'issueDate'),
            _field(books, 'issueId'), _field(books, 'type'), _field(books, 'id'), inIssue ? '' : $('#txtReturnDate').val());
        _afterChange(msg, books.length + ' book(s) returned', inIssue);
    }

    function _onReturnKeyPress(inIssue) {
        _onEnter(window.event, function () { _onReturnClickNew(inIssue); });
    }

    function _onRenewalClickNew(inIssue) {
        var books = _checkedBooks();
        if (books.length == 0) return;
        var msg = call('BulkBookRenewal', _field(books, 'issueId'), _field(books, 'fine'),
            $.map(books, function (b) { return b.type == 'S' ? b.id : 0; }), inIssue ? '' : $('#txtReturnDate').val(), _field(books, 'paid'));
        _afterChange(msg == 'SE' ? 'Session expires, please log out and log in' : msg, books.length + ' book(s) renewed', inIssue);
    }

    // After a return or renewal: the message, and the borrower shown again (or the typed acc nos cleared).
    function _afterChange(msg, done, showAgain) {
        if (msg == null) return;
        if (msg != '') { showMessage(msg); return; }
        if (showAgain) refreshDesk();
        else { clearDesk(); $('#txtReturnAccNos').val(''); }
        showMessage(done);
    }

    // ---- one book: from the list of GetStudent (Return and Renewal links)

    function _returnBook(accNo) {
        _showOneBook('ShowIssueDetails', accNo);
    }

    // One book held with its borrower, in place of the list.
    function _showOneBook(method, accNo) {
        var html = call(method, accNo, true);
        if (html == null) return;
        currentAccNo = accNo;
        $('#divPerson, #divIssueList, #divBooks').empty();
        $('#divDetails').html(html);
    }

    // The fine again for the return date chosen.
    function _fineCalculate_T() {
        var answer = call('FineCalculate', parseInt($('#spnId').text(), 10), $('#txtDate').val(), parseInt($('#spnIssueId').text(), 10));
        if (answer == null) return;
        var p = answer.split('|');
        if (p.length < 2) { showMessage(answer); return; }
        var fine = parseFloat(p[0]);
        $('#spnDays').text(p[1]);
        $('#spnFine').text(fine > 0 ? fine.toFixed(2) : '0');
        $('#txtFine').val(fine > 0 ? fine.toFixed(2) : '').prop('disabled', fine == 0);
    }

    function _onReturnClick_T() {
        var fine = parseFloat($('#spnFine').text()) || 0, paid = parseFloat($('#txtFine').val()) || 0;
        if (paid > fine) { showMessage('Paying more than the fine'); return; }
        var msg = call('BookReturn', parseInt($('#spnId').text(), 10), currentAccNo, Math.round(fine), Math.round(paid), $('#spnIssueDate').text(),
            parseInt($('#spnIssueId').text(), 10), $('#spnType').text() == 'true', $('#txtDate').val(), $('#spnCode').text(), $('#spnDueDate').text());
        _afterChange(msg, 'Acc.No. ' + currentAccNo + ' returned', true);
    }

    function _onCancelClick_T() {
        showMessage('');
        refreshDesk();
    }

    function _renewalBook(accNo) {
        _showOneBook('ShowIssueDetailsForReturn', accNo);
    }

    function _onRenewalClick() {
        var msg = call('BookRenewal', parseInt($('#spnIssueId').text(), 10), Math.round(parseFloat($('#spnFine').text()) || 0));
        _afterChange(msg, 'Acc.No. ' + currentAccNo + ' renewed', true);
    }

    function _onCancelClick() {
        _onCancelClick_T();
    }

    // One copy: its book, or why it can't be issued.
    function CheckBook() {
        var accNo = $.trim($('#txtCheckAccNo').val());
        var answer = accNo == '' ? null : call('GetBookDetails', accNo);
        if (answer == null) return;
        var p = answer.split('~');
        $('#spnBook').text(p.length < 5 ? answer : p[0] + ', ' + p[1] + ', ' + p[2] + ' (call no ' + p[3] + '): available');
    }
</script>
<div class="MainHead">Circulation Desk</div>
<table cellpadding="3" cellspacing="0">
    <tr>
        <td>
            <input type="radio" name="rdoBorrower" id="rdoStudent" checked="checked" onclick="_onBorrowerTypeClick()" /><label for="rdoStudent">Student</label>
            <input type="radio" name="rdoBorrower" id="rdoStaff" onclick="_onBorrowerTypeClick()" /><label for="rdoStaff">Staff</label>
        </td>
        <td align="right"><b><span id="spnCodeLabel">Roll No</span> :</b></td>
        <td>
            <input type="text" id="txtCode" onkeypress="_onEnter(event, ShowBorrower)" />
            <input type="button" class="buttonStyle" value="Show" onclick="ShowBorrower()" />
            <input type="button" class="buttonStyle" id="btnBooksHeld" value="Books Held" onclick="ShowStudentBooks()" />
        </td>
    </tr>
    <tr>
        <td><b>Return / Renewal</b></td>
        <td align="right"><b>Acc No(s) :</b></td>
        <td>
            <input type="text" id="txtReturnAccNos" title="Acc nos, separated by commas" onkeypress="_onEnter(event, ShowReturnBooks)" />
            <b>Date :</b> <input type="text" id="txtReturnDate" readonly="readonly" style="width:80px" />
            <a href="javascript:void(0)" onclick="OnDatePickerClick('txtReturnDate')"><img src="../DateTime/calbtn.gif" width="20" height="20" border="0" align="absmiddle" alt="" /></a>
            <input type="button" class="buttonStyle" value="Return" onclick="ShowReturnBooks()" />
            <input type="button" class="buttonStyle" value="Renewal" onclick="ShowRenewalBooks()" />
        </td>
    </tr>
    <tr>
        <td><b>Check a copy</b></td>
        <td align="right"><b>Acc No :</b></td>
        <td>
            <input type="text" id="txtCheckAccNo" onkeypress="_onEnter(event, CheckBook)" />
            <input type="button" class="buttonStyle" value="Check" onclick="CheckBook()" />
            <span id="spnBook"></span>
        </td>
    </tr>
</table>
<div><span id="spnMessage" class="style24"></span></div>
<div id="divPerson"></div>
<div id="divIssueList"></div>
<div id="divBooks"></div>
<div id="divDetails"></div>
</asp:Content>
