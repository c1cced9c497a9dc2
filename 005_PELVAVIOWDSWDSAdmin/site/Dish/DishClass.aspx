<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Dish.DishClass" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>菜肴类别</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>类别名称：</td><td><asp:TextBox id="txt_ClassName" runat="server" />
<asp:RequiredFieldValidator id="rfv_ClassName" runat="server" ControlToValidate="txt_ClassName" ErrorMessage="请输入类别名称" Display="None" /></td></tr>
<tr><td>打折：</td><td><asp:CheckBox id="ckb_Abate" runat="server" /></td></tr>
<tr><td>结算类别：</td><td><asp:DropDownList id="drp_Balance" runat="server" /></td></tr>
<tr><td>打印机：</td><td><asp:CheckBoxList id="ckb_Printer" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td colspan="2"><asp:ImageButton id="cmd_Ok" runat="server" ImageUrl="../Image/blank.gif" AlternateText="确定" ToolTip="确定" /> <asp:ImageButton id="cmd_Cancel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="取消" ToolTip="取消" CausesValidation="False" /></td></tr>
</table>
<asp:ValidationSummary id="vs_All" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body>
</html>
