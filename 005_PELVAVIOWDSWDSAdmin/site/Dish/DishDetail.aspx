<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Dish.DishDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>菜肴</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>菜号：</td><td><asp:TextBox id="txt_DishCode" runat="server" />
<asp:RequiredFieldValidator id="rfv_DishCode" runat="server" ControlToValidate="txt_DishCode" ErrorMessage="请输入菜号" Display="None" />
<asp:CompareValidator id="cv_DishCode" runat="server" ControlToValidate="txt_DishCode" Type="Integer" Operator="DataTypeCheck" ErrorMessage="菜号须为整数" Display="None" /></td></tr>
<tr><td>菜名：</td><td><asp:TextBox id="txt_DishName" runat="server" />
<asp:RequiredFieldValidator id="rfv_DishName" runat="server" ControlToValidate="txt_DishName" ErrorMessage="请输入菜名" Display="None" /></td></tr>
<tr><td>拼音：</td><td><asp:TextBox id="txt_DishPY" runat="server" />
<asp:RequiredFieldValidator id="rfv_DishPY" runat="server" ControlToValidate="txt_DishPY" ErrorMessage="请输入拼音" Display="None" />
<asp:RegularExpressionValidator id="rev_PY" runat="server" ControlToValidate="txt_DishPY" ValidationExpression="[A-Za-z]+" ErrorMessage="拼音须为字母" Display="None" /></td></tr>
<tr><td>价格：</td><td><asp:TextBox id="txt_Price" runat="server" />
<asp:RequiredFieldValidator id="rfv_Price" runat="server" ControlToValidate="txt_Price" ErrorMessage="请输入价格" Display="None" />
<asp:CompareValidator id="cv_Price" runat="server" ControlToValidate="txt_Price" Type="Double" Operator="DataTypeCheck" ErrorMessage="价格须为数字" Display="None" />
<asp:RegularExpressionValidator id="rev_Price" runat="server" ControlToValidate="txt_Price" ValidationExpression="\d*(\.\d{1,2})?" ErrorMessage="价格最多两位小数" Display="None" /></td></tr>
<tr><td>单位：</td><td><asp:DropDownList id="drp_DishUnit" runat="server" /></td></tr>
<tr><td>类别：</td><td><asp:DropDownList id="drp_DishClass" runat="server" /><asp:Label id="lbl_DishClass" runat="server" /><input type="hidden" id="hid_DishClassID" runat="server"></td></tr>
<tr><td colspan="2"><asp:CheckBox id="ckb_Special" runat="server" Text="招牌菜" /> <asp:CheckBox id="ckb_Abate" runat="server" Text="打折" Checked="True" /></td></tr>
<tr><td colspan="2"><asp:ImageButton id="cmd_Ok" runat="server" ImageUrl="../Image/blank.gif" AlternateText="确定" ToolTip="确定" /> <asp:ImageButton id="cmd_Cancel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="取消" ToolTip="取消" CausesValidation="False" /></td></tr>
</table>
<asp:ValidationSummary id="vs_All" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body>
</html>
