<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="crosscheck.aspx.cs"
    Inherits="Library_crosscheck" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script src="../javascript/jquery.pack.js" type="text/javascript"></script>

    <script language="javascript" type="text/javascript">   
        // Shows the copy of the acc no typed: on the shelf (its book and status) or out (its holder and their books).
        function _onCrossCheck() {
            var accNo = $.trim($('#txtAccNo').val());
            if (accNo == '') return;
            $('#divDet2').html(Library_crosscheck.ShowIssueDetails(accNo).value);
            $('#btnOK').focus();
        }
        function _onAccNoKeyPress(e) {
            if (e.keyCode == 13) { _onCrossCheck(); return false; }
        }
        // Clears the page for the next acc no.
        function _onOKClick() {
            $('#divDet2').html('');
            $('#txtAccNo').val('').focus();
        }
        function _onOKKeyPress() {
            if (window.event.keyCode == 13) _onOKClick();
        }
    </script>

    <table cellpadding="2" cellspacing="0" width="90%">
        <tr>
            <td style="height: 2px; background-color: #003399;">
            </td>
        </tr>

        <tr>
            <td class="gvTopText" align="right">
                <!--toolbar-->
                <table cellpadding="2" cellspacing="0" class="gridHeader">
                    <tr>
                        <td align="right" valign="middle">
                            Select Department :
                            <asp:DropDownList ID="ddlDeptAssets" runat="server" Height="16px" Width="200px" onchange="javascript:PopupSelectDept('ddl');">
                            </asp:DropDownList>
                            Upload Excel File :
                            <asp:FileUpload ID="fupCrossCheck" runat="server" ToolTip="Upload Excel file " />
                            <asp:ImageButton ID="imgbtnfupload" runat="server" Height="16px" ImageUrl="~/DataControl/image/Uploadimages/uploadbutton_Sm.png"
                                 OnClientClick="javascript:UploadCrossCheckExcels();return false;" Width="17px" />
                            <asp:Image ID="Image1" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:ImageButton ID="imgbtnSave" runat="server" Height="16px" ImageUrl="~/DataControl/image/toolbar/save.png"
                                OnClientClick="javascript:SaveCrossCheck();return false;" Width="17px" />
                            <asp:Image ID="Image2" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:ImageButton ID="imgbtnUpdate" runat="server" Height="16px" ImageUrl="~/DataControl/image/toolbar/move.png"
                                OnClientClick="javascript:onMovePreview();return false;" Width="17px" />
                            <asp:Image ID="Image3" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:ImageButton ID="imgbtnSetup" runat="server" CssClass="cursor" OnClientClick="javascript:GetCrossCheckReport();return false;"
                                Height="16px" ImageUrl="~/DataControl/image/RENRAVELIcon/report.png" Width="17" />
                                <asp:Image ID="Image4" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                             <asp:ImageButton ID="imgbtnExcel"  runat="server" CssClass="cursor" OnClientClick="javascript:GetCrossCheckExcelReport();return false;"
                                Height="16px" ImageUrl="~/DataControl/image/toolbar/excel.png" Width="17" />
                        </td>
                    </tr>
                    <tr>
                        <td>
                            <span id="spndpt" style="background-color: Red; color: White"></span><span id="spnListNo"
                                style="color: Red"></span>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td style="height: 2px; background-color: #003399;">
            </td>
        </tr>
    </table>
    <table cellpadding="2" cellspacing="0" width="100%">
        <tr>
            <td>
                Acc No :
                <input type="text" id="txtAccNo" onkeypress="return _onAccNoKeyPress(event)" />
                <input type="button" class="buttonStyle" value="Go..." onclick="_onCrossCheck()" />
            </td>
        </tr>
        <tr style="background-color: #003399;">
            <td style="height: 2px; background-color: #003399;">
            </td>
        </tr>
        <tr>
            <td>
                <div align="center" id="divDet2">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
