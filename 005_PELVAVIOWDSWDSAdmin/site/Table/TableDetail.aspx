<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Table.TableDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>台位</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>台位名称：</td><td><asp:TextBox id="txt_TableName" runat="server" />
<asp:RequiredFieldValidator id="rfv_TableName" runat="server" ControlToValidate="txt_TableName" ErrorMessage="请输入台位名称" Display="None" /></td></tr>
<tr><td>人数：</td><td><asp:TextBox id="txt_Number" runat="server" />
<asp:RequiredFieldValidator id="rfv_Number" runat="server" ControlToValidate="txt_Number" ErrorMessage="请输入人数" Display="None" />
<asp:RangeValidator id="rv_Number" runat="server" ControlToValidate="txt_Number" Type="Integer" MinimumValue="1" MaximumValue="100" ErrorMessage="人数须为1至100" Display="None" /></td></tr>
<tr><td>类型：</td><td><asp:DropDownList id="drp_TableType" runat="server" /></td></tr>
<tr><td>区域：</td><td><asp:DropDownList id="drp_Area" runat="server" /></td></tr>
<tr><td colspan="2"><asp:ImageButton id="cmd_OK" runat="server" ImageUrl="../Image/blank.gif" AlternateText="确定" ToolTip="确定" /> <asp:ImageButton id="cmd_Cancel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="取消" ToolTip="取消" CausesValidation="False" /></td></tr>
</table>
<asp:ValidationSummary id="vs_All" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body>
</html>
