<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.DailyDish" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>每日菜肴销售</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
日期：<asp:TextBox id="txt_Date" runat="server" Columns="10" /><asp:CompareValidator id="cv_BeginDate" runat="server" ValidationGroup="Search" ControlToValidate="txt_Date" Type="Date" Operator="DataTypeCheck" ErrorMessage="日期格式错误" Display="None" /><asp:ValidationSummary id="vs_All" runat="server" ValidationGroup="Search" ShowMessageBox="True" ShowSummary="False" /> <asp:ImageButton id="cmd_Search" runat="server" ImageUrl="../Image/blank.gif" AlternateText="查询" ToolTip="查询" ValidationGroup="Search" /> <asp:ImageButton id="cmd_Chart" runat="server" ImageUrl="../Image/blank.gif" AlternateText="图表" ToolTip="图表" /> <asp:ImageButton id="cmd_Excel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="导出Excel" ToolTip="导出Excel" /> 
<div><asp:RadioButtonList id="rdo_Time" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">日</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">周</asp:ListItem></asp:RadioButtonList></div>
<asp:DataGrid id="dg_Dish" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="DishName" HeaderText="菜名" />
<asp:BoundColumn DataField="DishCount" HeaderText="数量" />
</Columns>
</asp:DataGrid>
<table id="ChangePage" runat="server"><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
<iframe id="Frame" runat="server" src="DailyDishChart.aspx" width="620" height="370" frameborder="0"></iframe>
</form>
</body>
</html>
