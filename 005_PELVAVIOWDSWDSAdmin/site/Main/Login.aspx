<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Main.Login" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>登录</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<h3>示例无线餐饮管理平台</h3>
<table>
<tr><td>用户名：</td><td><asp:TextBox id="txt_LoginName" runat="server" />
<asp:RequiredFieldValidator id="rfv_LoginName" runat="server" ControlToValidate="txt_LoginName" ErrorMessage="请输入用户名" Display="None" /></td></tr>
<tr><td>密　码：</td><td><asp:TextBox id="txt_Password" runat="server" TextMode="Password" /></td></tr>
<tr><td colspan="2"><asp:ImageButton id="cmd_Login" runat="server" ImageUrl="../Image/blank.gif" AlternateText="登录" ToolTip="登录" /> <asp:ImageButton id="cmd_Cancel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="取消" ToolTip="取消" CausesValidation="False" /></td></tr>
</table>
<asp:ValidationSummary id="vss_All" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body>
</html>
