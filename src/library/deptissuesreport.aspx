<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="deptissuesreport.aspx.cs" Inherits="Library_deptissuesreport" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
    var _rtype,_ddldept;
    function _onBodyLoad() {
        GetPermissions();
        setDatePicker();
        _rtype = $("#" + '<%=hdnType.ClientID%>').val();
        _ddldept = $("#" + '<%=ddlDept.ClientID%>');
        if (_ddldept.val() == "0") {
            sAlert("Select department...", "info");
            _ddldept.focus();
            return false;
        }
    }
    function _showReport() {
        var from_date="";
        var to_date="";
        var rtype = _rtype;
        var deptid="";
        var Type="";
        var author= "";
        var classno = "";
        if (_rtype == "ALL") 
        {
            Type="ALL";
        }
        else if (_rtype == "ALL_DEPTROADNESS") {
            Type = "ALL_DEPTROADNESS";
            if (!_checkDates())
                return false;
            from_date = document.getElementById("txtFromDate").value;
            to_date = document.getElementById("txtToDate").value;
        }
        else if (_rtype == "ALL_CATEGORY") 
        {
            Type="ALL_CATEGORY";
        }
        else
        {
            if (!_checkDates())
                return false;
            from_date = document.getElementById("txtFromDate").value;
            to_date = document.getElementById("txtToDate").value;
            deptid = _ddldept.val();
        }
        var divReport = $("#divReport");
        ShowProgress();
        $.ajax({
            url: "../WebService.asmx/GetDepartmentIssues",
            cache: false,
            dataType: "json",
            data: { from_date: from_date, to_date: to_date, rtype: rtype, deptid: deptid, report_type: Type, author: author, classno: classno },
            error: function(data) { alert("Error: " + $('p', data.responseText)); },
            success: function(data) {
                divReport.html(unescape(data.d)).toggle(true);
                $(".Borderrows").parent().parent().css("background-color", "rgb(249, 243, 230)");
                $(".PageBorders").parent().parent().css("background-color", "rgb(249, 243, 230)");
            },
            complete: function() {
                HideProgress();
            }
        });
        return false;
    }
    </script>
<center>
<table>
<tr>
    <td align="center" colspan="2"><span id="spnHead" runat="server"></span></td>
</tr>
<tr>
    <td align="right"><b id="spnFrom">From Date : </b></td>
    <td align="left"><input id="txtFromDate" style="width: 150px;" readonly="readonly" type="text" /></td>
</tr>
<tr>
    <td align="right"><b id="spnEnd">To Date : </b></td>
    <td align="left"><input id="txtToDate" style="width: 150px;" readonly="readonly" type="text" /></td>
</tr>
<tr>
    <td align="right"><b>Entry Department : </b></td>
    <td align="left"><asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></td></tr>
<tr>
    <td align="right"></td>
    <td align="left"><input type="button" value="Report" class="buttonStyle" onclick="_showReport()"  /></td>
</tr>
<tr><td colspan="2">&nbsp;</td></tr>
</table>
<div id="divReport"></div>

</center>
<asp:HiddenField ID="hdnType" runat="server" />
<div id="divprocess"></div>
</asp:Content>
