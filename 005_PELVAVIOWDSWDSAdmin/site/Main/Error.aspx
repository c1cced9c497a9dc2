<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Main.Error" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>错误</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<p>系统出错，请返回重试。</p><a href="../Default.aspx">重新登录</a>
</form>
</body>
</html>
