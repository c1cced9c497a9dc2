<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Main.MainForm" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>主菜单</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<h3>示例无线餐饮管理平台</h3>
<ul>
<li><a href="../Table/TableList.aspx">台位管理</a></li>
<li><a href="../Dish/DishClassList.aspx">菜肴管理</a></li>
<li><a href="../Order/OrderList.aspx">点单管理</a></li>
<li><a href="../Bill/BillList.aspx">结账管理</a></li>
<li><a href="../Report/ReportList.aspx">报表管理</a></li>
<li><a href="../SystemSet/SystemSet.aspx">系统设置</a></li>
<li><a href="../Default.aspx">退出</a></li>
</ul>
</form>
</body>
</html>
