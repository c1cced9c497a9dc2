<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Order.ServingOrder" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>上菜</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<base target="_self">
</head>
<body>
<form id="MainForm" method="post" runat="server">
<table>
<tr><td>订单号：<asp:Label id="lbl_OrderCode" runat="server" /></td><td>台位：<asp:Label id="lbl_TableName" runat="server" /></td></tr>
<tr><td>时间：<asp:Label id="lbl_OrderTime" runat="server" /></td><td>状态：<asp:Label id="lbl_OrderStatus" runat="server" /></td></tr>
</table>
等待上菜：
<asp:DataGrid id="dg_OrderDetailWait" runat="server" AutoGenerateColumns="False" CssClass="Grid" DataKeyField="OrderDetailID" OnDeleteCommand="dg_OrderDetailWait_Delete" OnEditCommand="dg_OrderDetailWait_Edit">
<Columns>
<asp:BoundColumn DataField="DishName" HeaderText="菜名" />
<asp:BoundColumn DataField="DishQuantity" HeaderText="数量" />
<asp:ButtonColumn CommandName="Edit" Text="上菜" HeaderText="上菜" />
<asp:TemplateColumn HeaderText="退菜"><ItemTemplate><asp:ImageButton id="cmd_Untread" runat="server" ImageUrl="../Image/blank.gif" AlternateText="退菜" ToolTip="退菜" CommandName="Delete" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
已上菜：
<asp:DataGrid id="dg_OrderDetailCompleted" runat="server" AutoGenerateColumns="False" CssClass="Grid">
<Columns>
<asp:BoundColumn DataField="DishName" HeaderText="菜名" />
<asp:BoundColumn DataField="DishQuantity" HeaderText="数量" />
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmd_Confirm" runat="server" ImageUrl="../Image/blank.gif" AlternateText="确定" ToolTip="确定" />
</form>
</body>
</html>
