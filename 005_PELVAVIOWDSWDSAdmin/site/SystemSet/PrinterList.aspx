<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Printer.PrinterList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>打印机</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
打印机名称：<asp:TextBox id="txt_PrinterName" runat="server" />
<asp:RequiredFieldValidator id="rfv_PrinterName" runat="server" ValidationGroup="Printer" ControlToValidate="txt_PrinterName" ErrorMessage="请输入打印机名称" Display="None" />
区域：<asp:CheckBoxList id="ckb_Area" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /> <asp:ImageButton id="cmd_Confirm" runat="server" ImageUrl="../Image/blank.gif" AlternateText="确定" ToolTip="确定" ValidationGroup="Printer" />
<asp:ValidationSummary id="vss_All" runat="server" ValidationGroup="Printer" ShowMessageBox="True" ShowSummary="False" />
<asp:DataGrid id="dg_Printer" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="PrinterID">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="PrinterID" HeaderText="编号" />
<asp:BoundColumn DataField="PrinterName" HeaderText="打印机名称" />
<asp:BoundColumn DataField="PrinterArea" HeaderText="打印区域" />
<asp:ButtonColumn CommandName="Edit" Text="修改" HeaderText="修改" CausesValidation="False" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" CausesValidation="False" />
</Columns>
</asp:DataGrid>
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
