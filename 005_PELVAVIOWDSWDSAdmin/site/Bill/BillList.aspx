<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Bill.BillList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>结账管理</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<a href="../Main/MainForm.aspx">主菜单</a>
<iframe src="BillTable.aspx" width="760" height="520" frameborder="0"></iframe>
</form>
</body>
</html>
