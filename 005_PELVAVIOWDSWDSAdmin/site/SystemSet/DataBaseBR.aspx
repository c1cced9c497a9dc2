<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.SystemSet.DataBaseBR" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>数据库备份</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
服务器名称：<asp:TextBox id="txt_ServerName" runat="server" />
<asp:RequiredFieldValidator id="rfv_ServerName" runat="server" ControlToValidate="txt_ServerName" ErrorMessage="请输入服务器名称" />
sa密码：<asp:TextBox id="txt_Password" runat="server" TextMode="Password" /> <asp:ImageButton id="cmd_Backup" runat="server" ImageUrl="../Image/blank.gif" AlternateText="备份" ToolTip="备份" />
</form>
</body>
</html>
