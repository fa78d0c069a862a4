<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="journalsearch.aspx.cs"
    Inherits="Library_journalsearch" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

<script src="../javascript/jquery.pack.js" type="text/javascript"></script>

    <script language="javascript" type="text/javascript">
        function onBodyLoad() {
            $('#main').css("width", "100%"); 
            
        }

        function FillReport() {
            $('#divDownload').html('');
            var _entryType = $('#<%=rdoEntryType.ClientID %>  input[type=radio]:checked').val();
            var _coverage = $('#<%=rdoCoverage.ClientID %>  input[type=radio]:checked').val();
            var _jCategory = $('#<%=rdojCategory.ClientID %>  input[type=radio]:checked').val();
            _jCategory = _jCategory.substr(0, 1);
            _coverage = _coverage.substr(0, 1);
            Library_journalsearch.ShowReport(_entryType, _coverage, _jCategory, OnReportLoad);
        }
        function OnReportLoad(response) {
            if (response.error != null) {
                alert(response.error);
                return;
            }
            $('#divReport').html(response.value);
            if (response.value.indexOf('tblReport') > -1) {
                DownloadReportNew();
            }
            else {
                $('#<%=imgCopy.ClientID %>').hide();
                $('#<%=imgPrint.ClientID %>').hide();
            }
        }
        function DownloadReportNew() {
            var entryType = $('#<%=rdoEntryType.ClientID %>  input[type=radio]:checked').val();
            var _filename = 'Journals.pdf';
            var _headder = '';
            if (_filename.indexOf('Journals.pdf') > -1) {
                if (entryType == "JL") {
                    _headder = "JOURNALS";
                }
                else {
                    _headder = "MAGAZINES";
                }
                DoPDFConversionAndOperations(document.URL, _filename, OperationForJournal, 'LANDSCAPE', 'A4', _headder);
                //NOTE : TO LOAD FILES INTO THE IMAGE CONTROLS -------
                document.getElementById('<%=imgCopy.ClientID %>').src = "../DataControl/image/RENRAVELIcon/Print.gif";
                document.getElementById('<%=imgPrint.ClientID %>').src = "../DataControl/image/RENRAVELIcon/Print.gif";
                //-----------------------------------------------------
            }
        }
        /*--- NEW DOWNLOAD IMPLEMENTATION ENDS ---*/
    </script>

    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td style="vertical-align: middle; text-align: center;" class="style6">
                Type of Journal :
                <asp:RadioButtonList ID="rdoEntryType" runat="server" RepeatDirection="Horizontal"
                    CssClass="style7">
                    <asp:ListItem Text="All" Value="-" Selected="True"></asp:ListItem>
                    <asp:ListItem Text="Journal" Value="JL"></asp:ListItem>
                    <asp:ListItem Text="Magazine" Value="NP"></asp:ListItem>
                </asp:RadioButtonList>
                Coverage :
                <asp:RadioButtonList ID="rdoCoverage" runat="server" RepeatDirection="Horizontal"
                    CssClass="style7">
                    <asp:ListItem Text="National" Value="Indian" Selected="True"></asp:ListItem>
                    <asp:ListItem Text="International" Value="Foreign"></asp:ListItem>
                </asp:RadioButtonList>
                Category :
                <asp:RadioButtonList ID="rdojCategory" runat="server" RepeatDirection="Horizontal"
                    CssClass="style7">
                    <asp:ListItem Text="General" Value="General" Selected="True"></asp:ListItem>
                    <asp:ListItem Text="Technical" Value="Technical"></asp:ListItem>
                </asp:RadioButtonList>
                <br />
                <asp:Button ID="btnShow" runat="server" Text="Show" OnClientClick="FillReport();return false;" />
            </td>
        </tr>
        <tr>
            <td style="height: 15px;">
            </td>
        </tr>
        <tr>
            <td align="left">
                <div id="divReportHeader" align="left" style="width: 100%">
                    <table width="100%" border="0" cellpadding="0" cellspacing="1">
                        <tr>
                            <td>
                                <asp:ImageButton ID="imgbtnSearch" runat="server" Height="32px" ImageUrl="~/DataControl/image/toolbar/magnifier.gif"
                                    ToolTip="Search..." CssClass="cursor" Width="32px" OnClientClick="FillReport();return false" />
                                <asp:Image ID="Image1" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                    Height="31px" Width="2px" />
                                <asp:ImageButton ID="imgCopy" runat="server" Height="32px" ImageUrl="~/DataControl/image/toolbar/copy.gif"
                                    Width="32px" OnClientClick="ExcelCopy();return false;" />
                                <asp:Image ID="Image3" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                    Height="31px" Width="2px" />
                                <asp:ImageButton ID="imgPrint" runat="server" Height="32px" ImageUrl="~/DataControl/image/toolbar/printer.gif"
                                    Width="32px" OnClientClick="Print('divReport');return false" />
                            </td>
                            <td align="right">
                                <div id="divDownload">
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
            </td>
        </tr>
        <tr>
            <td>
                <div id="divReport">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
