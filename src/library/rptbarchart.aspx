<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptbarchart.aspx.cs"
    Inherits="Library_rptbarchart" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

<script language="javascript" type="text/javascript">
    var _ddlfrom, _ddlto, _rtype;
    $(document).ready(function() {
        _ddlfrom = $("#<%=ddlFrom.ClientID %>");
        _ddlto = $("#<%=ddlTo.ClientID %>");
        var _data = {};
        _data = GetBarChartData('DW');
        Graph(_data);
    });
    function DisplayReport(repType) {
        $('#divtoolbar li').removeClass('ui-state-focus');
        switch (repType) {
            case "JW":
                $('#trJw').show();
                $('#trJd').hide();
                break;
            case "JD":
                $('#trJw').hide();
                $('#trJd').show();
                break;
            case "JN":
            case "DW":
                $('#trJw').hide();
                $('#trJd').hide();
                break;
            default:
                $('#trJw').show();
                $('#trJd').hide();
                break;
        }
        _data = GetBarChartData(repType);
        Graph(_data);
    }
    
</script>
<script language="javascript" type="text/javascript">
    $(document).ready(function() {
        GraphYears(_ddlfrom.val(), _ddlto.val(), 'query_type2', 'DW');
        
    });
    function GetBarChartData(repType) {
        var _data = {};
        _data = GraphYears(_ddlfrom.val(), _ddlto.val(), 'query_type2', repType);
        return _data;
    }
    /* Graph Years Function (Request Data in JSON, callback() will pass JSON structured Series and Control to Awesomechart. */
    function GraphYears($strSYear, $strEYear, $strQueryType, $strQueryType2) {
        var sData = {}; var sValidate = '';
        sValidate = sValidateData(_ddlfrom.val(), _ddlto.val());
        if (sValidate != '') {
            return sFormatData('', sValidate, '');
        }
        DataArray = new Array(3);
        DataArray = Library_rptbarchart.ShowGraphDataByYears($strSYear, $strEYear, $strQueryType2).value;

        sData = sFormatData(DataArray[0], DataArray[1], DataArray[2]);
        return sData;
    }
    /* End Graph Years Function */
    function sValidateData($strSYear, $strEYear) {
        var sValidate = ''; var iSYear = parseInt($strSYear, 10); var iEYear = parseInt($strEYear, 10);
        //Validation goes here. Return error message if fails validation...
        if (iSYear > iEYear) { sValidate = 'Start Year Is Greater Than End Year'; }
        return sValidate;
    }
    /* sFormatData (Build & Return a JSON Data Structure) */
    function sFormatData(sSeries, sError, sSubTitle) {
        var sData = {};
        sData['Series'] = eval('[' + sSeries.split('~').join(',') + ']');
        sData['Control'] = {}; sData['Control']['Control'] = {}; var sControl = sData['Control']['Control'];
        /* Primary Title Handler */
        sControl['Title'] = 'RENRAVEL Library';
        /* Secondary Title Handler */
        sControl['SubTitle'] = sSubTitle;
        /* Optional Date Handler */
        sControl['Datelble'] = {}; sControl['Datelble']['Hide'] = '1';
        sControl['Datelble']['X'] = '225'; sControl['Datelble']['Y'] = '0';
        /* Optional Bars Handler */
        sControl['Bars'] = {}; sControl['Bars']['Value'] = 'None';
        /* Optional Labels Handler */
        sControl['Labels'] = {}; sControl['Labels']['Value'] = 'Over'; sControl['Labels']['Position'] = 'Global';
        /* Optional Gridlines Handler */
        sControl['Grid'] = {}; sControl['Grid']['Horizontal'] = '10';
        /* Optional Draw Handler */
        sControl['Draw'] = {}; sControl['Draw']['Extended'] = {}; sControl['Draw']['Extended']['Type'] = 'Left';
        /* Optional Font Handler */
        sControl['Font'] = {}; sControl['Font']['Family'] = 'Trebuchet MS'; sControl['Font']['Size'] = '11';
        /* Optional Cylinder Handler */
        sControl['Cylinder'] = {}; sControl['Cylinder']['Width'] = '55';
        /* Optional Legend Handler */
        sControl['Legend'] = {};
        if (sError != '') {
            sControl['Legend']['Data'] = escape(sError);
        }
        else {
            sControl['Legend']['Data'] = escape('<div></div>');
        }
        /* Optional Additional Handlers... */
        /* sData['Control']['Control']['VALUE']['VALUE2']['VALUE3']... can be managed with little effort.
        */
        //Return the data structure...
        return sData;
    }
    /* End sFormatData */
</script>

<script src="../Charting/Pack/JS/Core_Charting.js" type="text/javascript"></script>

<script src="../javascript/jquery.pack.js" type="text/javascript"></script>

<table width="100%" align="center" cellpadding="2" cellspacing="0" class="gridHeader">
    <tr class="gridHeader">
        <td align="right" valign="middle" class="gridHeader" colspan="11">
            From
            <asp:DropDownList ID="ddlFrom" runat="server" Width="80px">
            </asp:DropDownList>
            To
            <asp:DropDownList ID="ddlTo" runat="server" Width="80px">
            </asp:DropDownList>
           
        </td>
        </tr>
        <tr>
            <td class="gridHeader" colspan="11">
                <style type="text/css">#divtoolbar li { display: inline-block; padding: 2px 8px; margin: 2px; cursor: pointer; }</style>
                <div id="divtoolbar">
                    <ul style="list-style: none; margin: 0; padding: 0">
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('DW')">Department-wise Titles &amp; Volumes</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('YW')">Year-wise Titles &amp; Volumes</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('IY')">Issues by Year</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('IM')">Issues by Month</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('JW')">Journals Year-wise</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('JD')">Journals Department-wise</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('JN')">Journals National &amp; International</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('EY')">Expenditure Year-wise</li>
                        <li class="ui-state-default ui-corner-all" onclick="DisplayReport('ED')">Expenditure Department-wise</li>
                    </ul>
                </div>
            </td>
        </tr>
    </div>
</table>

<table width="100%" align="center" cellpadding="2" cellspacing="0">
    <tr>
        <td align="center" colspan="2" style="height: 535px; width: 735px">
            <div id="ChartOutput">
                <p>
                    ASYNTAX Error: Graph Chart Failed</p>
            </div>
             <div id="20" style="width:735px;vertical-align:middle;margin:auto">
             </div>
        </td>
    </tr>
    <tr id="trJw">
        <td colspan="2"  align="center">
            <table width="50%" align="center" cellpadding="2" cellspacing="0" border="0">
                <tr align="center">
                    <td style="color: Gray; height: 10px; width: 100px;">
                        <b>Jounals</b>
                    </td>
                    <td align="left">
                        <div style="width: 100px; background-color: #f28b50; border: 1px solid #000000;">
                            <div style="height: 15px;">
                            </div>
                        </div>
                        <div style="width: 100px;" class="style18">
                            Widths 0 - 400
                        </div>
                    </td>
                    <td style="color: Gray; height: 10px; width: 80px; align-content: center" rowspan="2">
                        <b>Volumes</b>
                    </td>
                    <td>
                        <div style="width: 100px; background-color: #97D95C; border: 1px solid #000000;">
                            <div style="height: 15px">
                            </div>
                        </div>
                        <div style="width: 100px;" class="style18">
                            Radians 0 - 400
                        </div>
                    </td>
                    <td style="color: Gray; height: 10px; width: 100px" rowspan="2">
                        <b>Value</b>
                    </td>
                    <td>
                        <div style="width: 100px; background-color: #55DAF2; border: 1px solid #000000;">
                            <div style="height: 15px">
                            </div>
                        </div>
                        <div style="width: 100px; white-align: center" class="style18">
                            Values 0 - 100
                        </div>
                    </td>
                </tr>
            </table>
            <div class="style18">
                This is a simple HTML/Javascript Bar Chart demo using ASYNTAX Awesome Chart
                technology. Chose a year range, preferably 6 years of data and then click the Render
                Chart box.
            </div>
        </td>
    </tr>
</table>
</asp:Content>
