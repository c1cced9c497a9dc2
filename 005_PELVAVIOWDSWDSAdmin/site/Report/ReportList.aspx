<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.ReportList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>报表</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<a href="../Main/MainForm.aspx">主菜单</a>
<asp:Image id="Image1" runat="server" ImageUrl="../Image/blank.gif" />
<div><asp:ImageButton id="cmd_DailyBill" runat="server" ImageUrl="../Image/blank.gif" AlternateText="每日账单" ToolTip="每日账单" /> <asp:ImageButton id="cmd_Customer" runat="server" ImageUrl="../Image/blank.gif" AlternateText="客流量" ToolTip="客流量" /> <asp:ImageButton id="cmd_DailyMoney" runat="server" ImageUrl="../Image/blank.gif" AlternateText="营业额" ToolTip="营业额" /> <asp:ImageButton id="cmd_Dish" runat="server" ImageUrl="../Image/blank.gif" AlternateText="菜肴销售" ToolTip="菜肴销售" /></div>
<iframe id="iframe_Detail" runat="server" src="DailyBill.aspx" width="760" height="560" frameborder="0"></iframe>
</form>
</body>
</html>
