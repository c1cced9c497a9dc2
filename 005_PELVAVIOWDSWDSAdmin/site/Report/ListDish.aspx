<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.ListDish" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>账单菜肴</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
</head>
<body>
<form id="MainForm" method="post" runat="server">
台位：<asp:Label id="lbl_TableName" runat="server" /> 时间：<asp:Label id="lbl_OrderTime" runat="server" />
<asp:DataGrid id="dg_OrderDetailWait" runat="server" AutoGenerateColumns="False" CssClass="Grid">
<Columns>
<asp:BoundColumn DataField="DishName" HeaderText="菜名" />
<asp:BoundColumn DataField="DishPrice" HeaderText="单价" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="DishQuantity" HeaderText="数量" />
<asp:BoundColumn DataField="DishTotalPrice" HeaderText="金额" DataFormatString="{0:0.00}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
