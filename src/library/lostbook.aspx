<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="lostbook.aspx.cs"
    Inherits="lostbook" Title="Lost Books" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function InitializeControls() {
            $('#txtRollNo').focus();
        }
        function _onRollNoKeyPress(e) {
            if (e.keyCode == 13) { FillStudent(); return false; }
        }
        // The student of the roll number (or its short form yy/nnn) and the books held.
        function FillStudent() {
            var rollNo = $.trim($('#txtRollNo').val());
            if (rollNo == '') return;
            $('#divBook').html('');
            $('#divStudent').html(lostbook.FillStudent(rollNo).value);
        }
        // The lost book's cost, fine and charges, from the acc no link of the books held.
        function GetBookDetails(issueId, link) {
            $('#spnMessage').text('');
            $('#divBook').html(lostbook.GetBookDetails(issueId, $(link).text(), $('#spnCategory').text().charAt(0)).value);
        }
        // Replaced: the fine and charges; not replaced: the book's cost besides.
        function OnRadioClick(replaced) {
            var amount = parseFloat($('#spnRepCost').text());
            if (replaced == 0) amount += parseFloat($('#spnCost').text());
            $('#txtReplaceFine').val(Math.round(amount));
        }
        function OnReplaceClick() {
            var issue = $('#spnIssueNaccno').text().split('*'), paid = parseInt($('#txtReplaceFine').val(), 10);
            var replaced = $('#rad1').prop('checked');
            if (isNaN(paid)) { $('#spnMessage').text('Enter the amount being paid'); return; }
            var res = lostbook.bookReplace(parseInt($('#spnStudentId').text(), 10), parseInt(issue[0], 10), issue[1],
                replaced, parseInt(issue[2], 10), parseInt(issue[3], 10), paid);
            if (res.error == null && res.value == '') {
                FillStudent();
                $('#spnMessage').text('Acc no ' + issue[1] + (replaced ? ' replaced' : ' recorded as lost'));
            }
            else
                $('#spnMessage').text(res.error || res.value);
        }
        function OnCancel2Click() {
            $('#divBook').html('');
        }
    </script>
    <div class="MainHead">Lost books</div>
    Roll No :
    <input type="text" id="txtRollNo" onkeypress="return _onRollNoKeyPress(event)" />
    <input type="button" class="buttonStyle" value="Go..." onclick="FillStudent()" />
    <span id="spnMessage" class="style24"></span>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td valign="top" style="width: 50%"><div id="divStudent"></div></td>
            <td valign="top"><div id="divBook"></div></td>
        </tr>
    </table>
</asp:Content>
