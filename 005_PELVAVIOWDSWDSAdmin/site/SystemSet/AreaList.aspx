<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Table.AreaList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>营业区域</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
区域名称：<asp:TextBox id="txt_AreaName" runat="server" />
<asp:RequiredFieldValidator id="rfv_AreaName" runat="server" ValidationGroup="Add" ControlToValidate="txt_AreaName" ErrorMessage="请输入区域名称" Display="None" />
<asp:CheckBox id="ckb_UserArea" runat="server" Text="用餐区" Checked="True" /> <asp:ImageButton id="cmd_Add" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加" ToolTip="增加" ValidationGroup="Add" />
<asp:ValidationSummary id="vss_All" runat="server" ValidationGroup="Add" ShowMessageBox="True" ShowSummary="False" />
<asp:DataGrid id="dg_Area" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="AreaID">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="AreaID" HeaderText="编号" ReadOnly="True" />
<asp:BoundColumn DataField="AreaName" HeaderText="区域名称" />
<asp:TemplateColumn HeaderText="类型">
<ItemTemplate><asp:Label id="lbl_UserArea" runat="server" /></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drp_UserAreaItem" runat="server"><asp:ListItem Value="False">非用餐区</asp:ListItem><asp:ListItem Value="True">用餐区</asp:ListItem></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" />
<asp:BoundColumn DataField="UserArea" ReadOnly="True" ItemStyle-CssClass="Hidden" HeaderStyle-CssClass="Hidden" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
