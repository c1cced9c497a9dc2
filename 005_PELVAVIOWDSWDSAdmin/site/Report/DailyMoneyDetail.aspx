<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.DailyMoneyDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>营业额明细</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
<script type="text/javascript">
function Print()
{
	window.print();
	return false;
}
</script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>日期：</td><td><asp:Label id="lbl_OrderDate" runat="server" /></td><td>人数：</td><td><asp:Label id="lbl_CustomerNumber" runat="server" /></td></tr>
<tr><td>酒水：</td><td><asp:Label id="lbl_Bar" runat="server" /></td><td>厨房：</td><td><asp:Label id="lbl_Kitch" runat="server" /></td></tr>
<tr><td>特殊收费：</td><td><asp:Label id="lbl_SpecialPayMoney" runat="server" /></td><td>应收：</td><td><asp:Label id="lbl_ShouldPayMoney" runat="server" /></td></tr>
<tr><td>折扣：</td><td><asp:Label id="lbl_AbateMoney" runat="server" /></td><td>免单：</td><td><asp:Label id="lbl_FreeMoney" runat="server" /></td></tr>
<tr><td>签单：</td><td><asp:Label id="lbl_TickMoney" runat="server" /></td><td>实收：</td><td><asp:Label id="lbl_RealPayMoney" runat="server" /></td></tr>
<tr><td>包厢：</td><td><asp:Label id="lbl_TableType" runat="server" /></td><td>按场收费：</td><td><asp:Label id="lbl_SpecailPay" runat="server" />（免收 <asp:Label id="lbl_FreeLimit" runat="server" />）</td></tr>
<tr><td>账单：</td><td colspan="3"><asp:Label id="lbl_BillCode" runat="server" /></td></tr>
</table>
<asp:ImageButton id="cmd_Print" runat="server" ImageUrl="../Image/blank.gif" AlternateText="打印" ToolTip="打印" />
</form>
</body>
</html>
