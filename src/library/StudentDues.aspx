<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="StudentDues.aspx.cs"
    Inherits="StudentDues" Title="Student Dues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var _page = 1, _pages = 1;
        // The overdue books, ten rows a page.
        function getStudentDuesTable() {
            $('#divDues').html(StudentDues.getStdDues().value);
            var rows = $('#tbl tr').length - 2;
            _pages = Math.max(1, Math.ceil(rows / 10));
            for (var i = 1; i <= _pages; i++)
                $('#ddlPages').append('<option value="' + i + '">Page ' + i + '</option>');
            showPage(1);
        }
        function showPage(page) {
            _page = page;
            $('#tbl tr').slice(1, -1).each(function (i) {
                this.style.display = Math.floor(i / 10) + 1 == page ? '' : 'none';
            });
            $('#prvButt').prop('disabled', page <= 1);
            $('#nxtButt').prop('disabled', page >= _pages);
            $('#ddlPages').val(page);
        }
        function OnPrevClick() { showPage(_page - 1); }
        function OnNextClick() { showPage(_page + 1); }
        function viewThisPage(ddl) { showPage(parseInt(ddl.value, 10)); }
    </script>
    <div class="MainHead">Books overdue with students</div>
    <div id="divDues"></div>
</asp:Content>
