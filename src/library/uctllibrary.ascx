<%@ Control Language="C#" AutoEventWireup="true" CodeFile="uctllibrary.ascx.cs" Inherits="Library_uctllibrary" %>

<link rel="stylesheet" type="text/css" href="../css/LibraryControl.css" />
<script src="../javascript/LibraryTab.js" type="text/javascript"></script>
<script language="javascript" type="text/javascript">
    $(document).ready(function() {
        $('#divEmpDept').hide();
        $('#txtsubject').focus(function() {
            $('#spanmsg').text("Hit Ctrl+Space for quick search");
            $('#ctl00_CapPlaceHolder_divctlLibTabContainer').css('height', '600px');
            $('#ddlsubjects').css('width', '100%');
            $('#ddlsubjects').css('height', '90%');
        });
        $('#ddlsubjects').focusout(function() {
            $('#ctl00_CapPlaceHolder_divctlLibTabContainer').css('height', '250px')
            $('#ddlsubjects').css('width', '500px');
            $('#ddlsubjects').css('height', '100%');
        });
        $('#txtsubject').focusout(function() {
            $('#spanmsg').text("");
        });
    });
</script>
<asp:ScriptManager ID="ScriptManager1" runat="server">
</asp:ScriptManager>
<table cellpadding="0" cellspacing="0" width="100%">
    <tr class="gvHeaderStyle">
        <td class="gvHeaderStyle">
            Library
        </td>
    </tr>
    <tr>
        <td valign="top">
            <div id="divctlLibTabContainer" style="width: 100%; height: 600px; overflow: auto;">
                <div class="tabber">
                    <div class="tabbertab">
                        <h2>
                            Subject
                        </h2>
                        <p>
                            <table width="100%">
                                <tr>
                                    <td colspan="2" style="font-size: 11px; font-weight: bold; color: Tomato; text-align: center;
                                        color: Blue">
                                        <div id="divsubjectreport" />
                                    </td>
                                </tr>
                                <tr>
                                    <td style="height: 1.5em important">
                                    </td>
                                    <td colspan="2" valign="top" class="gvTopText">
                                        <span >Subject :</span>      <input type="text" id="txtsubject" onkeyup="javascript:showquicksearch();" style="width: 800px" />
                                        Hit Ctrl+Space for quick search <span id="spanmsg" style="color: Red"></span>
                                    </td>
                                </tr>
                                <tr>
                                    <td style="height: 1.5em">
                                    </td>
                                    <td colspan="2" valign="top">
                                        <select id="ddlsubjects" size="15" onclick="javascript:loadsubjects()">
                                        </select>
                                    </td>
                                </tr>
                                <tr>
                                    <td colspan="2" align="center">
                                        <div id="divSubjectUtilityBtns1">
                                            <!--Utility Buttons-->
                                            <div id="divhelpid1">
                                                <table width="35%" cellpadding="0" cellspacing="0">
                                                    <tr>
                                                        <td>
                                                            <img id="img1" alt="" src="../DataControl/image/toolbar/printer.gif" border="0" width="16px"
                                                                height="16px" class="cursor" onclick="javascript:Print('divsubjectreport');" />
                                                        </td>
                                                        <td>
                                                            <div id='div1' class="divhelp" rel="2" onmouseover="ShowHelpCode(this);" onmouseout="HideHelpCode(this);">
                                                                ?
                                                            </div>
                                                        </td>
                                                    </tr>
                                                </table>
                                            </div>
                                        </div>
                                    </td>
                                </tr>
                            </table>
                        </p>
                    </div>
                    <div class="tabbertab">
                        <h2>
                            Employee
                        </h2>
                        <p>
                            <table width="100%" cellpadding="0" cellspacing="0">
                                <tr class="gvTopText">
                                    <td colspan="2">
                                        <input type="checkbox" name="Employees" />All Employees
                                    </td>
                                </tr>
                                <tr>
                                    <td style="height: 2px; background-color: #003399;" colspan="2">
                                    </td>
                                </tr>
                                <tr id="divEmpDept">
                                    <td>
                                        Departments:
                                    </td>
                                    <td style="height: 150px" valign="top">
                                        <asp:UpdatePanel ID="updtDepartments" runat="server">
                                            <ContentTemplate>
                                                <div id="updDepartments">
                                                </div>
                                            </ContentTemplate>
                                        </asp:UpdatePanel>
                                    </td>
                                </tr>
                                <tr style="text-align: center;">
                                    <td colspan="2" valign="baseline">
                                        <div align="left">
                                            <button type="button" onclick="javascript:ShowEmployeeDetails();">
                                                Fetch</button>
                                        </div>
                                    </td>
                                </tr>
                                <tr>
                                    <td colspan="2">
                                        <div id="tblfetch">
                                        </div>
                                    </td>
                                </tr>
                                <tr>
                                    <td colspan="2" align="center">
                                        <div id="divdetailsUp" style="display: none">
                                            <!--Utility Buttons-->
                                            <div id="divhelpup">
                                                <table width="35%" cellpadding="0" cellspacing="0">
                                                    <tr>
                                                        <td>
                                                            <img alt="" src="../DataControl/image/toolbar/printer.gif" border="0" width="16px"
                                                                height="16px" class="cursor" onclick="javascript:Print('tblReport');" />
                                                        </td>
                                                        <td>
                                                            <div id='div2' style="width: 15px; height: 100%; vertical-align: top; background-color: #FF9999;
                                                                font-weight: bold; font-family: Tahoma; font-size: Large; cursor: pointer; color: #000000;
                                                                border: #CC3300 5px double" align="center" rel="1" onmouseover="ShowHelpCode(this);"
                                                                onmouseout="HideHelpCode(this);">
                                                                ?
                                                            </div>
                                                        </td>
                                                    </tr>
                                                </table>
                                            </div>
                                        </div>
                                    </td>
                                </tr>
                            </table>
                        </p>
                    </div>
                </div>
            </div>
        </td>
    </tr>
</table>
<input type="hidden" id="hidID" runat="server" />
