<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="studentsbooks.aspx.cs"
    Inherits="Library_studentsbooks" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript" src="../Javascript/jquery.quickSearch2.0.js"></script>
    <script type="text/javascript" src="../javascript/jquery.watermark.js"></script>
    <script type="text/javascript">
        // The signed-in student's books: the due amount, the books held with their fines; not signed in: a sign-in link.
        $(function () {
            var res = Library_studentsbooks.ShowStudentBookIssues();
            $('#divBooks').html(res.value == 'SE' ? "<span class='style24'><a href='../Signin.aspx'>Sign in</a> to see your books</span>"
                : res.error || res.value);
        });
        // The page's subject and department search has no server side; loadDepartments,
        // called on load, does nothing so that the rest of the page loads.
        function loadDepartments() { }
    </script>

   <script language="javascript" type="text/javascript">
       $(document).ready(function() {
           $('#MasterBody').css("height", "100%");
           $('#tbllibrarytab').tabs();
               $('#txtsubject').quicksearch("#ddlsubjects option");
           loadDepartments();
           $('#txtsubject').watermark("Library Subject");
           $('#btnShow').click(function() {
               GetSelectedDepartments();
           });
       });
       
    </script>

   <div class="MainHead">My books</div>
   <div id="divBooks"></div>
   <br />
   <table align="center" style="width: 100%" cellpadding="2" cellspacing="0">
        <tr>
            <td style="height: 2px; background-color: #003399;">
                
            </td>
        </tr>
        <tr>
            <td>
            <div class="renravelTabCont">
                         <div id="subjectlibrarytab" style="width: 100%">
                    <table cellpadding="2" cellspacing="0">
                        <tr class="gvTopText">
                            <td>
                                Subject :
                            </td>
                            <td>
                                <input type="text" id="txtsubject" onkeyup="javascript:showquicksearch();" style="width: 600px" />
                            </td>
                        </tr>
                        <tr>
                            <td>
                            </td>
                            <td>
                                <span id="spanmsg" style="background-color:Red;color:White" ></span>
                            </td>
                        </tr>
                        <tr>
                            <td colspan="2">
                                <div id="divsubjectreport" />
                                <select id="ddlsubjects" size="15" onclick="javascript:loadsubjects()"/>
                            </td>
                        </tr>
                        <tr>
                            <td colspan="2" align="center">
                                <div id="divSubjectUtilityBtns" style="display: none">
                                    <!--Utility Buttons-->
                                    <div id="divhelpid">
                                        <table width="35%" cellpadding="0" cellspacing="0">
                                            <tr>
                                                <td>
                                                    <img id="imgPrint" src="../DataControl/image/toolbar/printer.gif" style="width: 35px;
                                                        height: 35px; vertical-align: top" alt="Print" onclick="javascript:Print('divsubjectreport');" />
                                                    <br />
                                                    Print
                                                </td>
                                                <td>
                                                    <div id='divhelp' style='width: 30PX; height: 100%; vertical-align: top; background-color: #FF9999;
                                                        font-weight: bold; font-family: Tahoma; font-size: Large; cursor: pointer; color: #000000;
                                                        border: #CC3300 5px double' align='center' rel="2" onmouseover="ShowHelpCode(this);"
                                                        onmouseout="HideHelpCode(this);">
                                                        ?</div>
                                                </td>
                                            </tr>
                                        </table>
                                    </div>
                                </div>
                            </td>
                        </tr>
                    </table>
                                </div>
                </div>
            </td>
            
        </tr>
        <tr>
            <td style="height: 2px; background-color: #003399;">
                
            </td>
        </tr>
    </table>
</asp:Content>
