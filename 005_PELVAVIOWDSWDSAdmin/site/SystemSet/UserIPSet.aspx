<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.SystemSet.UserIPSet" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>终端IP</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<asp:Label id="Label1" runat="server" Text="IP：" /><asp:TextBox id="txt_IP1" runat="server" Columns="3" />.<asp:TextBox id="txt_IP2" runat="server" Columns="3" />.<asp:TextBox id="txt_IP3" runat="server" Columns="3" />.<asp:TextBox id="txt_IP4" runat="server" Columns="3" />
<asp:RequiredFieldValidator id="rfv_IP1" runat="server" ControlToValidate="txt_IP1" ValidationGroup="Add" ErrorMessage="请输入IP的第1段" Display="None" />
<asp:RangeValidator id="rv_IP1" runat="server" ControlToValidate="txt_IP1" ValidationGroup="Add" Type="Integer" MinimumValue="0" MaximumValue="255" ErrorMessage="IP的第1段须为0至255" Display="None" />
<asp:RequiredFieldValidator id="rfv_IP2" runat="server" ControlToValidate="txt_IP2" ValidationGroup="Add" ErrorMessage="请输入IP的第2段" Display="None" />
<asp:RangeValidator id="rv_IP2" runat="server" ControlToValidate="txt_IP2" ValidationGroup="Add" Type="Integer" MinimumValue="0" MaximumValue="255" ErrorMessage="IP的第2段须为0至255" Display="None" />
<asp:RequiredFieldValidator id="rfv_IP3" runat="server" ControlToValidate="txt_IP3" ValidationGroup="Add" ErrorMessage="请输入IP的第3段" Display="None" />
<asp:RangeValidator id="rv_IP3" runat="server" ControlToValidate="txt_IP3" ValidationGroup="Add" Type="Integer" MinimumValue="0" MaximumValue="255" ErrorMessage="IP的第3段须为0至255" Display="None" />
<asp:RequiredFieldValidator id="rfv_IP4" runat="server" ControlToValidate="txt_IP4" ValidationGroup="Add" ErrorMessage="请输入IP的第4段" Display="None" />
<asp:RangeValidator id="rv_IP4" runat="server" ControlToValidate="txt_IP4" ValidationGroup="Add" Type="Integer" MinimumValue="0" MaximumValue="255" ErrorMessage="IP的第4段须为0至255" Display="None" />
<asp:ImageButton id="cmd_Add" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加" ToolTip="增加" ValidationGroup="Add" /> <asp:Label id="lbl_Limit" runat="server" Text="终端数已达上限" />
<asp:ValidationSummary id="vss_All" runat="server" ShowMessageBox="True" ShowSummary="False" ValidationGroup="Add" />
<div><asp:Label id="lbl_Tip" runat="server" Text="请输入终端的IP地址" /></div>
<asp:DataGrid id="dg_IP" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="UserIPID" OnDeleteCommand="dg_UserIP_Delete">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="UserIPID" HeaderText="编号" />
<asp:BoundColumn DataField="IP" HeaderText="IP" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
