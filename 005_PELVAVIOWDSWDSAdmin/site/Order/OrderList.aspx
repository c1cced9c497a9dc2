<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Order.OrderList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>点单管理</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<script type="text/javascript" src="../showModalDialog.js"></script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
<a href="../Main/MainForm.aspx">主菜单</a>
状态：<asp:DropDownList id="drp_OrderStatus" runat="server" /> 区域：<asp:DropDownList id="drp_Area" runat="server" AutoPostBack="True" />
台位：<asp:DropDownList id="drp_Table" runat="server" /> 日期：<asp:TextBox id="txt_Time" runat="server" Columns="10" /> <asp:ImageButton id="cmd_Search" runat="server" ImageUrl="../Image/blank.gif" AlternateText="查找" ToolTip="查找" />
<div>订单数：<asp:Label id="lbl_OrderCount" runat="server" /></div>
<asp:Label id="lbl_NoItem" runat="server" Text="没有订单" Visible="False" />
<asp:DataGrid id="dg_Order" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="OrderID" OnDeleteCommand="dg_Order_Delete" OnEditCommand="dg_Order_Edit" OnUpdateCommand="dg_Order_Update">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="OrderID" HeaderText="编号" />
<asp:TemplateColumn HeaderText="订单号"><ItemTemplate><asp:LinkButton id="cmd_OrderDetail" runat="server" CommandName="Update" Text='<%# DataBinder.Eval(Container.DataItem, "OrderCode") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="TableName" HeaderText="台位" />
<asp:BoundColumn DataField="OrderTime" HeaderText="时间" DataFormatString="{0:yyyy/MM/dd HH:mm}" />
<asp:BoundColumn DataField="PersonCount" HeaderText="人数" />
<asp:BoundColumn DataField="TotalPrice" HeaderText="金额" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="OrderStatusName" HeaderText="状态" />
<asp:BoundColumn DataField="UserName" HeaderText="点菜员" />
<asp:TemplateColumn HeaderText="结账"><ItemTemplate><asp:ImageButton id="cmd_Edit" runat="server" ImageUrl="../Image/blank.gif" AlternateText="结账" ToolTip="结账" CommandName="Edit" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:ImageButton id="cmd_Delete" runat="server" ImageUrl="../Image/blank.gif" AlternateText="删除" ToolTip="删除" CommandName="Delete" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="ChangePage" runat="server"><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
