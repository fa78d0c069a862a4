<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptbookslist.aspx.cs"
    EnableSessionState="True" Inherits="Library_rptbookslist" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

<script language="javascript" type="text/javascript">
var _ddlcourse,_ddldept,_divreport,_rtype;
function _onBodyLoad()
{
    _ddlcourse=$("#<%=ddlCourse.ClientID %>");
    _ddldept=$("#<%=ddlDept.ClientID %>");
    removeallitems(_ddldept[0]);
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
            removeallitems(_ddldept[0]);
            Page.ShowListBySubject(o.arrSubjectId,o.arrSubjectName,$('.checkCategory:checked').val(),onRequestComplete);
        }
        return false;
    }
}
var _deptCourse = null;   // the course whose departments _ddldept holds
function ChangeListType()
{
    _rtype.value = $('input[name=rblListType]:checked').val();
    _divreport.innerHTML = "";
    $('#trDept').toggle(_rtype.value != "J");
    $('#trSubject').toggle(_rtype.value == "J");
    _ddlcourse.toggle(_rtype.value != "J");
    if (_rtype.value != "J")
        FillDepartments();
}
// the departments of the chosen course (every department when none is chosen)
function FillDepartments()
{
    _deptCourse = _ddlcourse.val();
    removeallitems(_ddldept[0]);
    var res = Page.FillDepartments(parseInt(_deptCourse));
    if (res.error == null)
        _ddldept.append(res.value);
}
// the chosen department or subject, or all of them when -All- is chosen
Page.FillArrays = function()
{
    var o = { arrDeptId: [], arrDeptName: [], arrSubjectId: [], arrSubjectName: [] };
    if (_rtype.value == "C" && _ddlcourse.val() != _deptCourse)
        FillDepartments();
    var ddl = _rtype.value == "J" ? $("#<%=ddlSubject.ClientID %>") : _ddldept;
    var ids = _rtype.value == "J" ? o.arrSubjectId : o.arrDeptId, names = _rtype.value == "J" ? o.arrSubjectName : o.arrDeptName;
    ddl.children(ddl.val() > 0 ? 'option:selected' : 'option[value!="0"]').each(function() {
        ids.push(parseInt(this.value));
        names.push($(this).text());
    });
    return o;
}
function _validateControls()
{
    if (_rtype.value == "C" && !(_ddlcourse.val() > 0))
        _showMessage(_divreport, "Select a course", true);
    else if (_rtype.value == "D" && !(_ddldept.val() > 0))
        _showMessage(_divreport, "Select a department", true);
    else
        return true;
    return false;
}
// a message in the element, an error in red, with an image (a path from the site's root) when given
function _showMessage(element, message, isError, image)
{
    element.innerHTML = (image ? "<img src='../" + image + "' alt='' /> " : "") + "<span class='" + (isError ? "style24" : "") + "'>" + message + "</span>";
}
function onRequestComplete(res)
{
    if (res.error != null)
        _showMessage(_divreport, res.error, true);
    else
        _divreport.innerHTML = res.value;
    ResizeIFrame();
}
// another category chosen: the list shown gives way to that category's
function ShowHide(rb)
{
    if (_divreport.innerHTML != "")
        _showReport();
}
</script>
<table width="100%">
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
<tr><td colspan="2"><div id="divReport"></div></td></tr>
</table></asp:Content>
