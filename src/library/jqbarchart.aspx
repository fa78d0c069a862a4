<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="jqbarchart.aspx.cs"
    Inherits="Library_jqbarchart" Title="" %>
<%@ Reference Page="~/library/rptbarchart.aspx" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script language="javascript" type="text/javascript" src="../Charting/Pack/JS/Core_Charting.js"></script>

    <script language="javascript" type="text/javascript" src="../javascript/jquery.pack.js"></script>

    <script language="javascript" type="text/javascript">
        window.onload = function() { Plot_Graph('DW') }
        /* Requests the Series Data for the given report type from the server */
        function getData(strType) {
            var _data = "";
            var _dataArray = new Array(3);
            var _returnData;
            var _yearVal;
            _data += "[["; _dataArray = Library_rptbarchart.ShowGraphDataByYears(1999, 2009, strType).value;
            _data += _dataArray[0]; _data += "]]";
            _returnData = _dataArray[0];
            _yearVal = _dataArray[1];
            return _returnData;
        }
        /* This Function Request's the Series Data Via a "Get" by way of a Data Source Function */
        var sarrCG; var strError;
        function Get_Series() {
            sarrCG = eval(getData()); if (strError != '') { alert(strError); return; } return sarrCG;
        }
        /* End Get_Series */
        /* This Function plots the graph based upon the Series Data returned from getData() */
        function Plot_Graph(strType) {
            strError = '';
            var _data = getData(strType);
            if (_data != '') {
                var sArr = eval('[' + _data.split('~').join(',') + ']'); var fData;
                fData = {}; fData['JSON'] = {}; var sD = fData['JSON']; sD['Series'] = sArr;
                /* Control Block - Wrapped in 2 {}'s - NOTE: Cylinder Width Cannot accept a Floating Point Value */
                sD['Control'] = {}; sD['Control']['Control'] = {}; var sC = sD['Control']['Control'];
                /* Primary Header Values */
                sC['Title'] = 'RENRAVEL Library';
                sC['Subtitle'] = '2003-2010';
                /* Optional Header / Date Values */
                sC['Datelble'] = {}; sC['Datelble']['Hide'] = '1';
                /* Optional Labels */
                sC['Labels'] = {}; sC['Labels']['Value'] = 'Over'; // 'Over' = Over Cylinders 'Inside' = Center of the Cylinders
                /* Optional Never Series Data -0 */
                sC['Series'] = {}; sC['Series']['Zero'] = {}; sC['Series']['Zero']['Cylinders'] = '1';
                /* Optional Cylinder width*/
                sC['Cylinder'] = {}; sC['Cylinder']['Width'] = '55';
                /* Add multiple additional handlers to the Control Sub-Data structure for Awesomechart
                sC['VALUE']['VALUE2']['VALUE3']['VALUE4']...= can be an unlimited number of chained
                handlers.
                */
                sD = JS2PHP_JSON(sD);
                Awesomechart(sD);
                return;
            }
            var s = 'Awesomechart Renderchart Failed\n' + 'CharMap Inc. API Error Code: <font color="#FF0000">' + strError + '</font>\n' + 'Please send repoort to CharMap Inc. of this ASYNTAX Error';
            //Overload Innerhtml with Error Message
            document.getElementById('ChartOutput').innerHTML = s;
        }
        /* End Plot_Graph */
        /* This Function builds a Text based Legend dynamically from the Series Data, using a function */
        function Dyamic_Legend(strType) {
            var sD = '';
            var _dataArray = new Array(3);
            var _returnData, _yearVal;
            _dataArray = Library_rptbarchart.ShowGraphDataByYears(1999, 2009, strType).value;

            _returnData = _dataArray[2];
            _yearVal = _dataArray[1];
            return _returnData;
        }

            
    </script>

    <table align="center" width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="center" colspan="2">
                <div id="ChartOutput">
                    <p>
                        ASYNTAX Error: Graph Chart Failed</p>
                </div>
            </td>
        </tr>
        <tr>
            <td colspan="2" class="style18">
                <table width="50%" align="center" cellpadding="2" cellspacing="0" border="0">
                    <tr align="center">
                        <td style="color: Gray; height: 10px; width: 100px;">
                            <b>No.Of Titles</b>
                        </td>
                        <td align="left">
                            <div style="width: 100px; background-color: Blue; border: 1px solid #000000;">
                                <div style="height: 15px;">
                                </div>
                            </div>
                            <div style="width: 100px;" class="style18">
                                Widths 0 - 400
                            </div>
                        </td>
                        <td style="color: Gray; height: 10px; width: 80px; align-content: center">
                            <b>No Of Volumes</b>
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
                    </tr>
                </table>
            </td>
        </tr>
    </table>
</asp:Content>
