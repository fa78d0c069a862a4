<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BookIssueDetails.aspx.cs" Inherits="Library_BookIssueDetails" %>
<%@ Reference Page="~/library/crosscheck.aspx" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Issue Details</title>
    <link rel="stylesheet" type="text/css" href="../css/library.css" />
    <script type="text/javascript">
        // the O.K button of the issue details closes the window
        function _onOKClick() { window.close(); }
        function _onOKKeyPress() { window.close(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div align="center" id="divDetails" runat="server"></div>
    </form>
</body>
</html>
