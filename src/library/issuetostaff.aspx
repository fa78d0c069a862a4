<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="issuetostaff.aspx.cs" Inherits="issuetostaff" Title="Staff Issues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var _accNos = [];
        function InitializeControls() {
            $('#txtStaffCode').focus();
        }
        function _onCodeKeyPress(e) {
            if (e.keyCode == 13) { GetEmployee(); return false; }
        }
        // The staff member of the code with the books held (after the ~).
        function GetEmployee() {
            var code = $.trim($('#txtStaffCode').val());
            if (code == '') return;
            var parts = issuetostaff.GetEmployee(code).value.split('~');
            $('#divStaff').html(parts[0]);
            $('#divIssues').html(parts.length > 1 ? parts[1] : '');
            _accNos = [];
            $('#tblBooks tr:gt(0)').remove();
            $('#divBooks').hide();
            $('#txtAccNo').focus();
        }
        function _onAccNoKeyPress() {
            if (window.event.keyCode == 13) { LoadBookDetails(); return false; }
        }
        // Adds the copy of the acc no to the list to issue, while the books limit holds.
        function LoadBookDetails() {
            var accNo = $.trim($('#txtAccNo').val());
            $('#spnMessage').text('');
            if (accNo == '') return;
            if ($.inArray(accNo, _accNos) >= 0) { $('#spnMessage').text('This book is in the list !'); return; }
            var held = Math.max($('#tblIssues tr').length - 2, 0);
            if (held + _accNos.length >= parseInt($('#spnBooksLimit').text(), 10)) {
                $('#spnMessage').text('Books limit (' + $('#spnBooksLimit').text() + ') reached !');
                return;
            }
            var book = issuetostaff.GetBookDetails(accNo).value;
            if (book.indexOf('~') < 0) { $('#spnMessage').text(book); return; }
            _accNos.push(accNo);
            var row = $('<tr align="left"><td></td><td></td><td></td><td></td><td></td></tr>');
            $.each([accNo].concat(book.split('~')), function (i, text) { row.children().eq(i).text(text); });
            $('#tblBooks').append(row);
            $('#divBooks').show();
            $('#txtAccNo').val('').focus();
        }
        // Issues the books of the list to the staff member.
        function IssueBook() {
            var res = issuetostaff.IssueBook(parseInt($('#hdnStaffId').val(), 10), _accNos.join('|') + '|');
            if (res.error == null && res.value == '') {
                var issued = _accNos.join(', ');
                GetEmployee();
                $('#spnMessage').text('Issued: ' + issued);
            }
            else
                $('#spnMessage').text(res.error || res.value);
        }
    </script>
    <div class="MainHead">Issue books to staff</div>
    Staff Code :
    <input type="text" id="txtStaffCode" style="text-transform: uppercase" onkeypress="return _onCodeKeyPress(event)" />
    <input type="button" class="buttonStyle" value="Go..." onclick="GetEmployee()" />
    <span id="spnMessage" class="style24"></span>
    <div id="divStaff"></div>
    <div id="divBooks" style="display: none">
        <table width="100%" id="tblBooks" cellspacing="0" cellpadding="2" class="popupTable">
            <tr align="left" class="gvHeaderStyle">
                <td>Acc No</td><td>Title</td><td>Author</td><td>Publisher</td><td>Call No</td>
            </tr>
        </table>
        <input type="button" class="buttonStyle" value="Issue" onclick="IssueBook()" />
    </div>
    <br />
    <div id="divIssues"></div>
</asp:Content>
