<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="libbudgetreport.aspx.cs" Inherits="Library_libbudgetreport" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

 <script type="text/javascript" language="javascript" src="../js/knowledgeutility.js"></script>
 <script language="javascript" type="text/javascript">
         function _showReport()
         {
            var _scrap=new Scrap();
            var b=document.getElementById('btnShow');
            b.disabled=true;
            var dt=document.getElementById('dtFrom').value;
            var dt2=document.getElementById('dtTo').value;
            if(dt=='' || dt2=='')
            { 
                alert('Enter From and To date');
                b.disabled=false;
                return;
            }
            var arr;
            arr=dt.split('/');
            if(arr.length<3)
            {
                alert("Enter From date in valid format(dd/MM/yyyy)");
                b.disabled=false;
                return;
            }
            arr=dt2.split('/');
            if(arr.length<3)
            {
                alert("Enter To date in valid format(dd/MM/yyyy)");
                b.disabled=false;
                return;
            }
            var ddlArea=document.getElementById('<%=ddlArea.ClientID%>');
            var _areaId=eval(ddlArea.value);
            var chkComplete=document.getElementById('chkComplete')
            var stype='D';
            if(chkComplete.checked)
               stype='C';
            var _report=_scrap.ShowReport(dt,dt2,_areaId,ddlArea[ddlArea.selectedIndex].text.charAt(0),stype).value;
            var divReport=document.getElementById('divReport');
            divReport.innerHTML=_report;
            b.disabled=false;
         }  
         // another area: the shown report is no longer that of the chosen area
         function _onAreaChange(ddl)
         {
            document.getElementById('divReport').innerHTML='';
         }
</script>   

 <table width="100%" class="gvStyle">
   <tr><td class="MainHead" align="left">Library Budget Report</td></tr>
   <tr><td>&nbsp;</td></tr>
   <tr>
    <td style="width:50%" align="right">
       From&nbsp;:&nbsp;<input type="text" id="dtFrom" style="width:70px" />
       <img src="../images/calendar.gif" id="imgfrom" onclick="displayDatePicker('dtFrom');" alt="" />
    </td>
    <td align="left">
       To&nbsp;:&nbsp;<input type="text" id="dtTo" style="width:70px" />
       <img src="../images/calendar.gif" id="img1" onclick="displayDatePicker('dtTo');" alt="" />
    </td>
    </tr>
    <tr>
    <td align="right">
      Department :
    </td><td>
    <asp:DropDownList runat="server" ID="ddlArea" >
  
       </asp:DropDownList>
    </td>
    </tr>
    <tr>
      <td align="right">Show Complete Details:</td><td><input type="checkbox" id="chkComplete" /></td>
    </tr>
    <tr>
    <td align="center" colspan="2" style="padding-top:10px">
       <img src='../Images/show_Report.png' id="btnShow" onclick="_showReport()" alt="" />
       <script type="text/javascript">document.getElementById('btnShow').disabled = "";</script>
    </td>
    </tr>
    <tr><td colspan="2" align="center">
     <div id='divReport'></div>
     </td></tr>
 </table>
</asp:Content>
