<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.User.UserDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>用户</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
<script type="text/javascript">
function ChangePassword()
{
	var bModify = document.getElementById('ckb_ModifyPassword').checked;
	document.getElementById('txt_Password').disabled = !bModify;
	document.getElementById('txt_PasswordAgain').disabled = !bModify;
}
</script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>登录名：</td><td><asp:TextBox id="txt_LoginName" runat="server" />
<asp:RequiredFieldValidator id="rfv_LoginName" runat="server" ControlToValidate="txt_LoginName" ErrorMessage="请输入登录名" Display="None" />
<asp:RegularExpressionValidator id="rev_LoginName" runat="server" ControlToValidate="txt_LoginName" ValidationExpression="[A-Za-z0-9_]+" ErrorMessage="登录名须为字母、数字或下划线" Display="None" /></td></tr>
<tr><td>姓名：</td><td><asp:TextBox id="txt_UserName" runat="server" />
<asp:RequiredFieldValidator id="rfv_UserName" runat="server" ControlToValidate="txt_UserName" ErrorMessage="请输入姓名" Display="None" /></td></tr>
<tr><td><asp:CheckBox id="ckb_ModifyPassword" runat="server" Text="修改密码" /></td><td></td></tr>
<tr><td><asp:Label id="lbl_Password" runat="server" Text="密码：" /></td><td><asp:TextBox id="txt_Password" runat="server" TextMode="Password" />
<asp:CompareValidator id="cv_Password" runat="server" ControlToValidate="txt_Password" ControlToCompare="txt_PasswordAgain" ErrorMessage="两次输入的密码不同" Display="None" /></td></tr>
<tr id="InputAgain" runat="server"><td>确认密码：</td><td><asp:TextBox id="txt_PasswordAgain" runat="server" TextMode="Password" />
<asp:CompareValidator id="cv_PasswordAgain" runat="server" ControlToValidate="txt_PasswordAgain" ControlToCompare="txt_Password" ErrorMessage="两次输入的密码不同" Display="None" /></td></tr>
<tr><td>角色：</td><td><asp:CheckBoxList id="ckb_Role" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>部门：</td><td><asp:DropDownList id="drp_Organize" runat="server" /> <asp:DropDownList id="drp_UserOrganizeGrade" runat="server" /><asp:DropDownList id="drp_UserGrade" runat="server" Visible="False" /><asp:DropDownList id="drp_UserType" runat="server" Visible="False" /></td></tr>
<tr><td colspan="2"><asp:ImageButton id="cmd_OK" runat="server" ImageUrl="../Image/blank.gif" AlternateText="确定" ToolTip="确定" /> <asp:ImageButton id="cmd_Cancel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="取消" ToolTip="取消" CausesValidation="False" /></td></tr>
</table>
<asp:ValidationSummary id="vs_All" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body>
</html>
