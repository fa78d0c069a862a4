<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Src="deptissues.aspx.cs"
    Inherits="Library_deptissues" Title="Issue books to department" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script language="javascript" type="text/javascript">
var _ddldept;
function _onBodyLoad() {
    _ddldept = $("#<%= ddlDept.ClientID %>");
    setDatePicker();
    $("#txtIssueDate").val($.datepicker.formatDate("dd/mm/yy", new Date()));
    $("#txtAccNo").keypress(function (e) { if (e.which == 13) { _onAddClick(); return false; } }).focus();
}
// Adds a copy to the list when it can go to the department, else says why not.
function _addAccNo(accNo) {
    if (/^\d+$/.test(accNo)) accNo = String(parseInt(accNo, 10)); // as GetBookDetails reads it, so Save finds the copy
    if ($("#tblBooks tr[data-accno='" + accNo + "']").length > 0)
        return;
    var res = Library_deptissues.GetBookDetails(accNo);
    if (res.error != null) { sAlert(res.error, "error"); return; }
    var book = res.value.split("~");
    if (book.length < 4) { sAlert(accNo + " : " + res.value, "info"); return; }
    var row = $("<tr data-accno=''></tr>").attr("data-accno", accNo);
    $.each([accNo, book[0], book[1], book[2], book[3]], function (i, text) { row.append($("<td class='cellBorder'></td>").text(text)); });
    row.append("<td class='cellBorder'><span class='spanLink' onclick='$(this).closest(\"tr\").remove()'>Remove</span></td>");
    $("#tblBooks").append(row).show();
}
function _onAddClick() {
    var accNo = $.trim($("#txtAccNo").val());
    if (accNo == "") { sAlert("Enter acc no...", "info"); return; }
    _addAccNo(accNo);
    $("#txtAccNo").val("").focus();
}
// The copies of the chosen title, author and publisher, to pick from.
function _onShowAccNosClick() {
    var ids = $("#ddlBook").val().split("~");
    if (ids.length < 3) { sAlert("Select book...", "info"); return; }
    var res = Library_deptissues.ShowAccNos(parseInt(ids[0]), parseInt(ids[1]), parseInt(ids[2]));
    $("#divAccNos").html(res.error != null ? res.error : res.value).show();
}
function _onOKClick() {
    $("#tblAccNos tr:gt(0)").each(function () {
        if ($(this).find("input:checkbox:checked").length > 0)
            _addAccNo($.trim($(this).children().eq(1).text()));
    });
    _onCancelClick();
}
function _onCancelClick() {
    $("#divAccNos").empty().hide();
}
function _onSaveClick() {
    var accNos = "";
    $("#tblBooks tr[data-accno]").each(function () { accNos += $(this).attr("data-accno") + "~"; });
    if (_ddldept.val() == "0") { sAlert("Select department...", "info"); return; }
    if ($("#txtIssueDate").val() == "") { sAlert("Select date of issue...", "info"); return; }
    if (accNos == "") { sAlert("Add the books to issue...", "info"); return; }
    var res = Library_deptissues.SaveIssueToDepartment($("#txtIssueDate").val(), parseInt(_ddldept.val()), accNos);
    if (res.error != null || res.value != "") { sAlert(res.error != null ? res.error : res.value, "error"); return; }
    $("#tblBooks tr[data-accno]").remove();
    $("#tblBooks").hide();
    sAlert("Books issued to department successfully", "info");
}
</script>
<table width="100%" class="gvStyle">
<tr><td class="MainHead">Issue Books to Department</td></tr>
</table>
<table cellpadding="3">
<tr>
    <td align="right"><b>Department : </b></td>
    <td align="left"><asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></td>
</tr>
<tr>
    <td align="right"><b>Date of Issue : </b></td>
    <td align="left"><input id="txtIssueDate" type="text" readonly="readonly" style="width: 150px;" /></td>
</tr>
<tr>
    <td align="right"><b>Acc No : </b></td>
    <td align="left"><input id="txtAccNo" type="text" style="width: 150px;" />
        <input type="button" value="Add" class="buttonStyle" onclick="_onAddClick()" /></td>
</tr>
<tr>
    <td align="right"><b>Book : </b></td>
    <td align="left"><select id="ddlBook"><option value="0">-Select Book-</option>
        <% System.Data.DataTable dtBooks = new NsCAPDAL.CAPEmpDAL().GetTitlesAuthorsAndPublishers();
           if (dtBooks != null) foreach (System.Data.DataRow drw in dtBooks.Rows) { %>
        <option value="<%= drw["TitleId"] + "~" + drw["AuthorId"] + "~" + drw["PublisherId"] %>"><%= HttpUtility.HtmlEncode(drw["Title"] + " / " + drw["AuthorName"] + " / " + drw["PublisherName"]) %></option>
        <% } %></select>
        <input type="button" value="Copies" class="buttonStyle" onclick="_onShowAccNosClick()" /></td>
</tr>
</table>
<div id="divAccNos" style="display: none; width: 500px;"></div>
<table id="tblBooks" width="95%" cellspacing="0" cellpadding="2" style="display: none;">
<tr class="reportHeading2WithBackground"><td class="headcellBorder">Acc.No</td><td class="headcellBorder">Title</td>
    <td class="headcellBorder">Author</td><td class="headcellBorder">Publisher</td><td class="headcellBorder">Call No</td>
    <td class="headcellBorder"></td></tr>
</table>
<br />
<input type="button" value="Save" class="buttonStyle" onclick="_onSaveClick()" />
</asp:Content>
