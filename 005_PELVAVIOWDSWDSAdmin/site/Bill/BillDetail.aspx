<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Bill.BillDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>结账</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
<script type="text/javascript">
function Tick()
{
	document.getElementById('txt_TickMoney').disabled = !document.getElementById('ckb_Tick').checked;
}
</script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>订单号：<asp:Label id="lbl_OrderCode" runat="server" /></td><td>台位：<asp:Label id="lbl_TableName" runat="server" /></td><td>人数：<asp:Label id="lbl_PersonCount" runat="server" /></td></tr>
<tr><td colspan="2">开台时间：<asp:Label id="lbl_OrderTime" runat="server" /></td><td>用时：<asp:Label id="lbl_PayTime" runat="server" />时<asp:Label id="lbl_Minute" runat="server" />分</td></tr>
</table>
<asp:DataGrid id="dg_OrderDetailWait" runat="server" AutoGenerateColumns="False" CssClass="Grid">
<Columns>
<asp:BoundColumn DataField="DishName" HeaderText="菜名" />
<asp:BoundColumn DataField="DishPrice" HeaderText="单价" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="DishQuantity" HeaderText="数量" />
<asp:BoundColumn DataField="DishTotalPrice" HeaderText="金额" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="DishCookTypeName" HeaderText="制作方法" />
<asp:BoundColumn HeaderText="打折" />
<asp:BoundColumn DataField="Abate" ItemStyle-CssClass="Hidden" HeaderStyle-CssClass="Hidden" />
<asp:TemplateColumn HeaderText="收费"><ItemTemplate><asp:CheckBox id="ckb_OrdeDetail" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="hidden" id="hid_RowCount" runat="server">
<table>
<tr><td>总额：<asp:Label id="lbl_TotalMoney" runat="server" /></td><td>免单：<asp:Label id="lbl_FreePayMoney" runat="server" /></td></tr>
<tr><td>付款方式：<asp:DropDownList id="drp_PayMethod" runat="server" AutoPostBack="True" /></td><td>折扣：<asp:Label id="lbl_Abate" runat="server" />%</td></tr>
<tr><td>特殊收费：<asp:Label id="lbl_SpecialPayPrice" runat="server" />/<asp:Label id="lbl_SpecialPayTypeName" runat="server" />
<asp:CheckBox id="ckb_Time" runat="server" Text="按场" Enabled="False" /></td><td><asp:TextBox id="txt_SpecialPayMoney" runat="server" Text="0" Columns="8" />
<asp:RequiredFieldValidator id="rfv_SpecialPayMoney" runat="server" ControlToValidate="txt_SpecialPayMoney" ErrorMessage="请输入特殊收费" Display="None" />
<asp:RegularExpressionValidator id="rev_SpecialPayMoney" runat="server" ControlToValidate="txt_SpecialPayMoney" ValidationExpression="\d*(\.\d+)?" ErrorMessage="特殊收费须为数字" Display="None" /></td></tr>
<tr><td>其他费用：</td><td><asp:TextBox id="txt_OtherMoney" runat="server" Text="0" Columns="8" />
<asp:RegularExpressionValidator id="rev_OtherMoney" runat="server" ControlToValidate="txt_OtherMoney" ValidationExpression="\d*(\.\d+)?" ErrorMessage="其他费用须为数字" Display="None" /></td></tr>
<tr><td>应付：<asp:Label id="lbl_ShouldPayMoney" runat="server" /></td><td>实付：<asp:TextBox id="txt_RealPayMoney" runat="server" Columns="8" />
<asp:RequiredFieldValidator id="rfv_RealPayMoney" runat="server" ControlToValidate="txt_RealPayMoney" ErrorMessage="请输入实付金额" Display="None" />
<asp:RegularExpressionValidator id="rev_RealPayMoney" runat="server" ControlToValidate="txt_RealPayMoney" ValidationExpression="\d*(\.\d+)?" ErrorMessage="实付金额须为数字" Display="None" /></td></tr>
<tr><td><asp:CheckBox id="ckb_Tick" runat="server" Text="签单" /><asp:TextBox id="txt_Tick" runat="server" Visible="False" /></td><td><asp:TextBox id="txt_TickMoney" runat="server" Text="0" Columns="8" />
<asp:RegularExpressionValidator id="rev_TickMoney" runat="server" ControlToValidate="txt_TickMoney" ValidationExpression="\d*(\.\d+)?" ErrorMessage="签单金额须为数字" Display="None" /></td></tr>
<tr><td>班次：<asp:DropDownList id="drp_Annulus" runat="server" /></td><td></td></tr>
</table>
<asp:ValidationSummary id="vss_All" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:ImageButton id="cmd_ReCaculate" runat="server" ImageUrl="../Image/blank.gif" AlternateText="重新计算" ToolTip="重新计算" /> <asp:ImageButton id="cmd_Bill" runat="server" ImageUrl="../Image/blank.gif" AlternateText="结账" ToolTip="结账" /> <asp:ImageButton id="cmd_Print" runat="server" ImageUrl="../Image/blank.gif" AlternateText="结账并打印" ToolTip="结账并打印" />
</form>
</body>
</html>
