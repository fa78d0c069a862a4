<%@ Page Language="C#" Title="Library control" %>
<%@ Register Src="~/library/uctllibrary.ascx" TagName="uctllibrary" TagPrefix="uc1" %>

<%-- An example page of the library control; no master page: the control brings its own ScriptManager. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Library control</title>
    <link rel="stylesheet" type="text/css" href="../css/library.css" />
    <script type="text/javascript" src="../javascript/jquery.pack.js"></script>
    <script type="text/javascript" src="../javascript/library.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:uctllibrary ID="ctlLibrary" runat="server" />
    </form>
</body>
</html>
