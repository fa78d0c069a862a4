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
    function _periodicalId()
    {
        return parseInt(_ddlperiod.val()) || 0;
    }
    // the volume to enter next and the issues received of the periodical
    function BindVolume()
    {
        var res = Library_journaledit.BindVolume(_periodicalId());
        if (res.error != null) { alert(res.error); return; }
        if ($('#txtVolume').val() == '') $('#txtVolume').val(res.value[0]);
        $('#divSummary').html(res.value[1]);
        $('#divSummaryAccs').html(res.value[2]);
    }
    function _onAdd()
    {
        onCancel();
        $('#imgAdd').hide();
        $('#imgSave,#imgCancel').show();
        $('#txtVolume').focus();
    }
    function onCancel()
    {
        $('#txtVolume,#txtstartdate,#txtrcvddate,#txtserialno,#txtnoofaccs').val('');
        $('#spnVolume,#divaccessions').html('');
        $('#imgSave,#imgCancel').hide();
        $('#imgAdd').show();
        BindVolume();
    }
    function Save()
    {
        var date = /^\d{1,2}\/\d{1,2}\/\d{4}$/;
        _volume = $.trim($('#txtVolume').val());
        _strdate = $.trim($('#txtstartdate').val());
        _strrcvddate = $.trim($('#txtrcvddate').val());
        _serialno = parseInt($('#txtserialno').val());
        _noofaccs = parseInt($('#txtnoofaccs').val());
        $('#spnVolume').html(_volume == '' ? 'Enter the volume' : '');
        if (_volume == '') return;
        if (!date.test(_strdate) || !date.test(_strrcvddate)) { alert('Enter the start and received dates as dd/mm/yyyy'); return; }
        if (isNaN(_serialno) || isNaN(_noofaccs) || _noofaccs < 1) { alert('Enter the serial no and the number of accessions'); return; }
        var res = Library_journaledit.Save(_periodicalId(), _volume, _strdate, _strrcvddate, _serialno, _noofaccs);
        if (res.error != null) { alert(res.error); return; }
        if (res.value[0] != '') { alert(res.value[0]); return; }
        onCancel();
        _acces = res.value[1];
        $('#divaccessions').html(_acces);
    }
    // the accessions of the serial no
    function imgSearch_onclick()
    {
        _serialno = parseInt($('#txtserialno').val());
        if (isNaN(_serialno)) { alert('Enter the serial no'); return false; }
        var res = Library_journaledit.ShowAccessions(_periodicalId(), _serialno);
        if (res.error != null) { alert(res.error); return false; }
        $('#divaccessions').html(res.value[0]);
        $('#divSummaryAccs').html(res.value[1]);
        return false;
    }
    function NumericCheck(e)
    {
        var key = e.which || e.keyCode;
        return key < 32 || (key >= 48 && key <= 57);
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
