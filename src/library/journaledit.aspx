<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="journaledit.aspx.cs" Inherits="Library_journaledit" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
    var _ddldept,_ddlperiod,_slno=0;
    var _strdate,_volume,_serialno,_strrcvddate,_acces,_noofaccs;
    function _onBodyLoad()
    {
        _ddldept=$("#" + '<%=ddlDept.ClientID%>');
        _ddlperiod=$("#" + '<%= ddlPeriod.ClientID%>');
        BindVolume();
        _ddlperiod.focus();
    }
    </script>
    <table cellpadding="2" cellspacing="2">
        <tr>
            <td colspan="4" align="center">
                <img id="imgAdd" onclick="_onAdd()" src="../Images/Add.jpg" />
                <img id="imgSave" onclick="Save()" src="../Images/Save.jpg" style="display: none" />
                <img id="imgCancel" onclick="onCancel()" src="../Images/cancel.JPG" style="display: none" />
            </td>
        </tr>
        <tr>
            <td align="right" style="width: 44%">
                <table cellpadding="2" cellspacing="2">
                    <tr>
                        <td align="right" style="font-weight: bold; color: Blue;">
                            Department:
                        </td>
                        <td align="left" style="width: 440px">
                            <asp:DropDownList ID="ddlDept" runat="server">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td align="right" class="style24" style="font-weight: bold; color: Blue;">
                            Period:
                        </td>
                        <td align="left" class="style24" style="width: 440px">
                            <asp:DropDownList ID="ddlPeriod" runat="server">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td align="right" style="font-weight: bold; color: Blue;">
                            Volume:
                        </td>
                        <td align="left" style="width: 440px">
                            <input type="text" id="txtVolume" onfocus="BindVolume()" style="width: 100px" />
                            <span id="spnVolume" style="color: red; font-weight: bold;"></span>
                        </td>
                    </tr>
                    <tr>
                        <td align="right" style="font-weight: bold; color: Blue;">
                            Start Date:
                        </td>
                        <td align="left" style="width: 440px">
                            <input type="text" id="txtstartdate" />
                        </td>
                    </tr>
                    <tr>
                        <td align="right" style="font-weight: bold; color: Blue;">
                            Received Date:</td>
                        <td align="left" style="width: 440px">
                            <input type="text" id="txtrcvddate" />
                        </td>
                    </tr>
                    <tr>
                        <td align="right" style="font-weight: bold; color: Blue;">
                            Serial No:
                        </td>
                        <td align="left" style="width: 440px">
                            <input type="text" id="txtserialno" onkeypress="return NumericCheck(event)" style="width: 100px" />
                            <span style="width: 130px">&nbsp;</span><span style="font-weight: bold; color: Blue;">No
                                of Accs:</span>&nbsp;
                            <input type="text" id="txtnoofaccs" onkeypress="return NumericCheck(event)" style="width: 50px" />
                            <img id="imgSearch" onclick="return imgSearch_onclick()" src="../Images/view.png" />
                        </td>
                    </tr>
                </table>
            </td>
            <td id="tdSummary" align="left" colspan="3" 
                style="vertical-align:top;">
                <table width="100%" cellpadding="0" cellspacing="0" class="gvBorders">
                    <tr class="gvHeaderStyle">
                        <td style="width: 16%">
                            Volume
                        </td>
                        <td style="width: 14%">
                            Sl.No
                        </td>
                        <td style="width: 40%">
                            Journal
                        </td>
                        <td style="width: 15%">
                            Rcvd Date
                        </td>
                        <td style="width: 15%">
                            Start Date
                        </td>
                    </tr>
                </table>
                <div id="divSummary" style="overflow: scroll; width: 645px; height: 150px">
                </div>
            </td>
        </tr>
        <tr>
            <td colspan="2" align="left" style="width: 50%">
                <table width="100%" cellpadding="2" cellspacing="2" class="gvBorders">
                    <tr style="color: #465899">
                        <td>
                            <b>Accessions</b>
                        </td>
                    </tr>
                    <tr class="gvHeaderStyle">
                        <td style="width: 50px">
                            S.No.
                        </td>
                        <td style="width: 200px">
                            Acc No
                        </td>
                        <td style="width: 50px">
                            Hold
                        </td>
                    </tr>
                  </table>
                  <div id="divaccessions" style="height: 250px; overflow: scroll;">
                </div>
              
                
            </td>
            <td colspan="2" align="left" style="width:50%; vertical-align:top;">
               
                   
               
                <table width="100%" cellpadding="0" cellspacing="0" class="gvBorders">
                    <tr class="gvHeaderStyle">
                        <td style="width: 20%">
                            Department
                        </td>
                        <td style="width: 46%">
                            Period
                        </td>
                        <td style="width: 10%">
                            FYear
                        </td>
                        <td style="width: 10%">
                            Volume
                        </td>
                        <td style="width: 16%">
                            Rcvd Date
                        </td>
                        <td style="width: 16%">
                            Start Date
                        </td>
                        <td style="width: 6%">
                            Sno
                        </td>
                        <td style="width: 16%">
                            StartAcc
                        </td>
                        <td style="width: 6%">
                            #
                        </td>
                        <td style="width: 16%">
                            EndAcc
                        </td>
                        <td style="width: 16%">
                            IssueAcc
                        </td>
                    </tr>
                    </table>
                     <div id="divSummaryAccs" style="overflow: scroll; width: 695px; height: 250px">
                        
                    </div>
            </td>
        </tr>
    </table>
   
</asp:Content>
