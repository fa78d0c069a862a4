<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptbookslist.aspx.cs"
    EnableSessionState="True" Inherits="Library_rptbookslist" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

<script language="javascript" type="text/javascript">
var _ddlcourse,_ddldept,_divreport,_rtype;
function _onBodyLoad()
{
    _ddlcourse=$("#<%=ddlCourse.ClientID %>");
    _ddldept=$("#<%=ddlDept.ClientID %>");
    removeallitems(_ddldept);
    _ddlcourse.change(function(){_showReport();});
    _ddldept.change(function(){_showReport();});
    $("#<%=ddlSubject.ClientID %>").change(function(){_showReport();});
    $('.checkCategory').change(function(){ShowHide($(this))});
     _divreport=$('#divReport').get(0);
     _rtype=$('#hdnRType').get(0);
}

function removeallitems(ddl)
{ 
    ddl.options.length = 0;
    var option0 = document.createElement("option");
    option0.text = "-All-";
    option0.value ="0";
    ddl.add(option0);
}
function _showReport()
{   
    _divreport.innerHTML="";
    if(_validateControls())
    {
       _showMessage(_divreport,"",false,"images/process.gif");
        var o=Page.FillArrays();
        if(_rtype.value =="C")
        {
            Page.ShowListByCourse(parseInt(_ddlcourse.val()),_ddlcourse.children('option:selected').text(),o.arrDeptId,o.arrDeptName,$('.checkCategory:checked').val(),onRequestComplete);
        }
        else if(_rtype.value =="D")
        {
            Page.ShowListByDepartment(parseInt(_ddldept.val()),_ddldept.children('option:selected').text(),parseInt(_ddlcourse.val()),_ddlcourse.children('option:selected').text(),$('.checkCategory:checked').val(),onRequestComplete);
        }
        else
        {
            removeallitems(_ddldept);
            Page.ShowListBySubject(o.arrSubjectId,o.arrSubjectName,$('.checkCategory:checked').val(),onRequestComplete);
        }
        return false;
    }
}
</script>
<tr align="center">
<td colspan="2">
<span class="reportHead">BOOKS LIST</span></td></tr>
<tr align="center">
<td colspan="2">
    <input type="hidden" id="hdnRType" value="C" />
    <input type="radio" name="rblListType" value="C" checked="checked" onclick="ChangeListType()" />Course Basis
    <input type="radio" name="rblListType" value="D" onclick="ChangeListType()" />Department Basis
    <input type="radio" name="rblListType" value="J" onclick="ChangeListType()" />Subject Basis
</td></tr>
<tr align="center">
<td><asp:DropDownList ID="ddlCourse" runat="server">
</asp:DropDownList></td>
</tr>
<tr id="trDept">
    <td align="right">Department</td>
    <td><asp:DropDownList ID="ddlDept" runat="server">
    </asp:DropDownList></td>
</tr>
<tr id="trSubject" style="display:none">
    <td align="right">Subject</td>
    <td align="left">
        <asp:DropDownList ID="ddlSubject" runat="server">
        </asp:DropDownList></td></tr>
<tr align="center">
<td colspan="2">
    <input type="radio" name="rblCategory" class="checkCategory" value="0" checked="checked" />All
    <input type="radio" name="rblCategory" class="checkCategory" value="1" />Text Book
    <input type="radio" name="rblCategory" class="checkCategory" value="2" />Reference Book
</td></tr>
<tr><td colspan="2"><div id="divReport"></div></td></tr></asp:Content>
