<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="duplicatecorrection.aspx.cs"
    Inherits="Library_duplicatecorrection" Title="Duplicate correction" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript">
function _onBodyLoad()
{
    $('#txtWord').keypress(function(e){ if (e.which == 13) { _fillItems(); return false; } }).focus();
}
function _searchBy()
{
    return $('input[name=rblSearchBy]:checked').val();
}
// the titles or publishers holding the word
function _fillItems()
{
    var res = Library_duplicatecorrection.FillItems(_searchBy(), $.trim($('#txtWord').val()));
    $('#divItems').html(res.error != null ? res.error : res.value);
    $('#ddlItems').attr('multiple', 'multiple').change(_fillKeep);
    _fillKeep();
}
// the chosen items: the one kept is chosen among them
function _fillKeep()
{
    $('#ddlKeep').html($('#ddlItems option:selected').clone());
}
function _deleteItems()
{
    var ids = $('#ddlItems').val() || [];
    if (ids.length < 2)
    {
        alert('Choose the item to keep and its duplicates');
        return;
    }
    var res = Library_duplicatecorrection.DeleteItems(_searchBy(), parseInt($('#ddlKeep').val()), $.map(ids, function(id){ return parseInt(id); }));
    $('#spnResult').text(res.error != null ? res.error : res.value == "" ? "The duplicates are corrected" : res.value);
    if (res.error == null && res.value == "")
        _fillItems();
}
</script>
<table width="100%" cellpadding="2" cellspacing="0">
    <tr><td colspan="2" class="MainHead">Duplicate Correction</td></tr>
    <tr>
        <td colspan="2">
            <input type="radio" name="rblSearchBy" value="T" checked="checked" />Titles
            <input type="radio" name="rblSearchBy" value="P" />Publishers
            &nbsp; Word : <input type="text" id="txtWord" />
            <input type="button" class="buttonStyle" value="Search" onclick="_fillItems()" />
        </td>
    </tr>
    <tr>
        <td style="width:60%" valign="top">Choose the item to keep and its duplicates (Ctrl+click):<div id="divItems"></div></td>
        <td valign="top">
            Keep : <select id="ddlKeep"></select><br /><br />
            <input type="button" class="buttonStyle" value="Correct duplicates" onclick="_deleteItems()" /><br /><br />
            <span id="spnResult" class="style24"></span>
        </td>
    </tr>
</table>
</asp:Content>
