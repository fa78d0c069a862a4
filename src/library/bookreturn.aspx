<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="bookreturn.aspx.cs"
    Inherits="Library_bookreturn" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script src="../javascript/jquery.pack.js" type="text/javascript"></script>
    <script src="../javascript/Book_Return.js" type="text/javascript"></script>
    <table cellpadding="2" cellspacing="0">
        <tr class="gridHeader">
            <td>
                <!--toolbar-->
                <table cellpadding="2" cellspacing="0" class="gridHeader">
                    <tr>
                        <td align="right" valign="middle">
                            Department :
                            <asp:DropDownList ID="ddldeptlistdata" runat="server" Height="16px" Width="150px"
                                onchange=" CheckID();javascript:PopupSelect('ddldeptlistdata');">
                            </asp:DropDownList>
                            Student :
                            <asp:DropDownList ID="ddlstudlistdata" runat="server" Height="16px" Width="150px"
                                onchange=" GetMember_Details();javascript:PopupSelect('ddlstudlistdata');">
                            </asp:DropDownList>
                            Call No.:
                            <asp:TextBox ID="txtCallNo" runat="server" Width="120px" Style="text-transform: uppercase"
                                onkeypress="return checkalphanumerics(event);" onblur="javascript:FillBookData();"></asp:TextBox>
                            RegisterNo:
                            <asp:Label ID="lblRegNo" runat="server"></asp:Label>
                            <asp:TextBox ID="txtDate" runat="server" MaxLength="12" unselectable="on" Columns="2"
                                onkeypress="return IsNumbers(event);" Style="text-align: center" DInputName="dInput_imgdate"
                                DMonthName="monthName_imgdate" DDayName="dayName_imgdate" DYearName="yearName_imgdate"
                                DNoTextBox="" DSeparator="/" BackColor="Transparent" BorderWidth="1px" BorderStyle="inset"
                                BorderColor="#CC3300" ToolTip="Enter Date Or Click Select Date." onblur="ValidateDateNew(this);SetHeaderDate();FilDateDetails();javascript:dateValidationNew('txtDate',true);"
                                ForeColor="Black" Height="18px" Width="116px"></asp:TextBox>
                            <!--Brd div id is binded for dDate ; Jp div to store journal names -->
                            <div id="Brd" style="display: none; font-size: 15px; text-align: center; border: .1em #800000 solid;
                                background: #FFFFCC">
                                <table align="center">
                                    <tr>
                                        <td colspan="4" align="left">
                                            <asp:Label Text="Issue From Date" runat="server" ID="Label1" CssClass="style5"></asp:Label>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td colspan="4" align="left">
                                            <div id="dInput" style="font-size: 15px">
                                                <input id="dInput_dd" type="TEXT" size="2" maxlength="2" tabindex="630" style="border: 2px inset; 
			height: 2; width:2" name="dInput_imgdate" onkeypress="return IsNumbers(event);" />
                                                /<span id="dInput_ms"><select id="dInput_mm" tabindex="630" name="monthName_imgdate"
                                                    style="font-size: 12px; font-family: Times New Roman; height: 21; cursor: pointer">
                                                    <option value="0">Jan</option>
                                                    <option value="1">Feb</option>
                                                    <option value="2">Mar</option>
                                                    <option value="3">Apr</option>
                                                    <option value="4">May</option>
                                                    <option value="5">Jun</option>
                                                    <option value="6">Jul</option>
                                                    <option value="7">Aug</option>
                                                    <option value="8">Sep</option>
                                                    <option value="9">Oct</option>
                                                    <option value="10">Nov</option>
                                                    <option value="11">Dec</option>
                                                </select></span>/<input type="text" tabindex="630" id="dInput_yy" size="4" maxlength="4"
                                                    name="yearName_imgdate" style="border: 2px inset" onkeypress="return IsNumbers(event);" />-
                                                <div id="Jp" style="display: none">
                                                    <span><b>Number Of Journals :
                                                        <asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" AutoPostBack="False" /></b></span>
                                                </div>
                                            </div>
                                        </td>
                                    </tr>
                                </table>
                            </div>
                            <img src="../DataControl/image/toolbar/plus.gif" alt="Add" title="Add Book" border="0"
                                class="cursor" onclick="javascript:FillReturnBookData();" width="16px" height="16px" />
                            <img src="../DataControl/image/RENRAVELIcon/cancel.png" alt="Cancel" title="Remove Book"
                                border="0" class="cursor" onclick="javascript:RemoveReturnBook();" width="16px"
                                height="16px" />
                            <img src="../DataControl/image/toolbar/excel.png" alt="Journals" title="Journals Only"
                                border="0" class="cursor" onclick="javascript:ShowExcelUpload();" width="16px"
                                height="16px" />
                            <asp:Image ID="Image1" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:ImageButton ID="imgbtnSave" runat="server" Height="16px" ImageUrl="~/DataControl/image/toolbar/save.png"
                                OnClientClick="javascript:SaveReturnData();return false;" Width="17px" />
                            <asp:Image ID="Image2" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:Image ID="Image3" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:ImageButton ID="imgbtnmoveup" runat="server" Height="16px" ImageUrl="~/DataControl/image/toolbar/move.png"
                                OnClientClick="javascript:onMovePreview();return false;" Width="17px" />
                            <asp:Image ID="Image4" runat="server" ImageUrl="~/DataControl/images/toolbar/VertLin.gif"
                                Height="31px" Width="2px" />
                            <asp:ImageButton ID="imgbtnSetup" runat="server" CssClass="cursor" OnClientClick="javascript:Print('divReport');return false;"
                                Height="16px" ImageUrl="~/DataControl/image/toolbar/printer.gif" Width="17" />
                        </td>
                        <td align="center">
                            <input type="button" id="btnsearch" onclick="javascript:GetSSReport();" value="View Report"
                                style="display: none" />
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
    </table>
    <!--Excel Dialog -->
    <table cellpadding="2" cellspacing="0" width="100%">
        <tr>
            <td>
                <div id="excelUpload" style="display: none">
                    <div class="titleHeader">
                        Upload Excel file
                    </div>
                    <br />
                    <table cellpadding="0" cellspacing="0" width="100%">
                        <tr>
                            <td style="height: 25px; background-color: #003399;">
                            </td>
                        </tr>
                        <tr>
                            <td>
                                <asp:FileUpload ID="FileUpload3" runat="server" />
                                <asp:ImageButton ID="ImageButton1" runat="server" Height="16px" ImageUrl="~/DataControl/image/Uploadimages/uploadbutton_Sm.png"
                                    OnClientClick="javascript:UploadExcels();return false;" Width="17px" />
                               <span id="spnMessage" Class="cssexcelupload"></span> 
                            </td>
                        </tr>
                        <tr>
                            <td style="height: 25px; background-color: #003399;">
                            </td>
                        </tr>
                    </table>
                </div>
            </td>
        </tr>
        <tr>
            <td>
                <!--Excel Dialog Ends -->
                <div align="center" id="divDet2">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
