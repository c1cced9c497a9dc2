<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Bill.BillPrinter" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>收款单</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table id="PrinterArea" runat="server">
<tr><td>示例无线餐饮 收款单</td></tr>
<tr><td>时间：<asp:Label id="lbl_NowTime" runat="server" /> 收银员：<asp:Label id="lbl_UserName" runat="server" /></td></tr>
<tr><td>实收金额：<asp:Label id="lbl_RealPayMoney" runat="server" /></td></tr>
<tr><td>小写：<asp:Label id="lbl_RealPayMoneySmall" runat="server" /></td></tr>
<tr><td>大写：<asp:Label id="lbl_RealPayMoneyLarge" runat="server" /></td></tr>
<tr><td>编号：<asp:Label id="lbl_Code" runat="server" /></td></tr>
<tr><td>存根编号：<asp:Label id="lbl_Code2" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
