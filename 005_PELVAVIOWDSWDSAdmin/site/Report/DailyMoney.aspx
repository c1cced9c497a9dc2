<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.DailyMoney" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>每日营业额</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<script type="text/javascript" src="../showModalDialog.js"></script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
开始：<asp:TextBox id="txt_BeginDate" runat="server" Columns="10" /> 结束：<asp:TextBox id="txt_EndDate" runat="server" Columns="10" /> <asp:ImageButton id="cmd_Search" runat="server" ImageUrl="../Image/blank.gif" AlternateText="查询" ToolTip="查询" ValidationGroup="Search" /> <asp:ImageButton id="cmd_Graph" runat="server" ImageUrl="../Image/blank.gif" AlternateText="图表" ToolTip="图表" /> <asp:ImageButton id="cmd_Excel" runat="server" ImageUrl="../Image/blank.gif" AlternateText="导出Excel" ToolTip="导出Excel" /> 
<asp:CompareValidator id="cv_BeginDate" runat="server" ValidationGroup="Search" ControlToValidate="txt_BeginDate" Type="Date" Operator="DataTypeCheck" ErrorMessage="日期格式错误" Display="Dynamic" />
<asp:CompareValidator id="cv_EndDate" runat="server" ValidationGroup="Search" ControlToValidate="txt_EndDate" Type="Date" Operator="DataTypeCheck" ErrorMessage="日期格式错误" Display="Dynamic" />
<div><asp:RadioButtonList id="rdo_Time" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">日</asp:ListItem><asp:ListItem Value="1">日(不含明细)</asp:ListItem><asp:ListItem Value="2">周</asp:ListItem><asp:ListItem Value="3">月</asp:ListItem></asp:RadioButtonList></div>
<asp:DataGrid id="dg_Money" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="日期"><ItemTemplate><asp:LinkButton id="cmd_Detail" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "OrderDate", "{0:yyyy/MM/dd}") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="菜品金额" />
<asp:BoundColumn DataField="SpecialPayMoney" HeaderText="特殊收费" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="AbateMoney" HeaderText="折扣" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="FreeMoney" HeaderText="免单" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="TickMoney" HeaderText="签单" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="PersonCount" HeaderText="人数" />
<asp:BoundColumn HeaderText="实收" />
</Columns>
</asp:DataGrid>
<table id="ChangePage" runat="server"><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
