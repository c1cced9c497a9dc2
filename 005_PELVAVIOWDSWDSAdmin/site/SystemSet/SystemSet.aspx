<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.SystemSet.SystemSet" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>系统设置</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<a href="../Main/MainForm.aspx">主菜单</a>
<div><asp:ImageButton id="cmd_Area" runat="server" ImageUrl="../Image/blank.gif" AlternateText="营业区域" ToolTip="营业区域" CausesValidation="False" /> <asp:ImageButton id="cmd_Print" runat="server" ImageUrl="../Image/blank.gif" AlternateText="打印机" ToolTip="打印机" CausesValidation="False" /> <asp:ImageButton id="cmd_CookType" runat="server" ImageUrl="../Image/blank.gif" AlternateText="制作方法" ToolTip="制作方法" CausesValidation="False" /> <asp:ImageButton id="cmd_Taste" runat="server" ImageUrl="../Image/blank.gif" AlternateText="口味" ToolTip="口味" CausesValidation="False" /> <asp:ImageButton id="cmd_PayMethod" runat="server" ImageUrl="../Image/blank.gif" AlternateText="付款方式" ToolTip="付款方式" CausesValidation="False" /> <asp:ImageButton id="cmd_SpecialPay" runat="server" ImageUrl="../Image/blank.gif" AlternateText="特殊收费" ToolTip="特殊收费" CausesValidation="False" /> <asp:ImageButton id="cmd_Organize" runat="server" ImageUrl="../Image/blank.gif" AlternateText="部门" ToolTip="部门" CausesValidation="False" /> <asp:ImageButton id="cmd_Annulus" runat="server" ImageUrl="../Image/blank.gif" AlternateText="班次" ToolTip="班次" CausesValidation="False" /> <asp:ImageButton id="cmd_DataBase" runat="server" ImageUrl="../Image/blank.gif" AlternateText="数据库备份" ToolTip="数据库备份" CausesValidation="False" /> <asp:ImageButton id="cmd_UserIPSet" runat="server" ImageUrl="../Image/blank.gif" AlternateText="终端IP" ToolTip="终端IP" CausesValidation="False" /></div>
<iframe id="iframe_Detail" runat="server" src="AreaList.aspx" width="760" height="460" frameborder="0"></iframe>
<table id="ChangePage" runat="server" visible="false"><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
