<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.MonthMoney" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>每月营业额</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
年份：<asp:DropDownList id="drp_Year" runat="server" AutoPostBack="True" />  <asp:ImageButton id="cmd_Chart" runat="server" ImageUrl="../Image/blank.gif" AlternateText="图表" ToolTip="图表" /> <asp:ImageButton id="cmd_Print" runat="server" ImageUrl="../Image/blank.gif" AlternateText="导出Excel" ToolTip="导出Excel" /> 
<div><asp:RadioButtonList id="rdo_Time" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">日</asp:ListItem><asp:ListItem Value="1">日(不含明细)</asp:ListItem><asp:ListItem Value="2">周</asp:ListItem><asp:ListItem Value="3" Selected="True">月</asp:ListItem></asp:RadioButtonList></div>
<asp:DataGrid id="dg_Money" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="Month" HeaderText="月份" />
<asp:BoundColumn DataField="Money" HeaderText="营业额" DataFormatString="{0:0.00}" />
</Columns>
</asp:DataGrid>
<table id="ChangePage" runat="server"><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
<iframe id="Frame" runat="server" src="MonthMoneyChart.aspx" width="620" height="370" frameborder="0"></iframe>
</form>
</body>
</html>
