<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Order.PayMethod" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>付款方式</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
付款方式：<asp:TextBox id="txt_PayMethodName" runat="server" /> 折扣(%)：<asp:TextBox id="txt_Abate" runat="server" Text="100" />
<asp:CompareValidator id="cv_AbateRate" runat="server" ValidationGroup="Add" ControlToValidate="txt_Abate" Type="Integer" Operator="DataTypeCheck" ErrorMessage="折扣须为整数" Display="None" /> <asp:ImageButton id="cmd_Add" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加" ToolTip="增加" ValidationGroup="Add" />
<asp:ValidationSummary id="vss_All" runat="server" ValidationGroup="Add" ShowMessageBox="True" ShowSummary="False" />
<asp:DataGrid id="dg_PayMethod" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="PayMethodID">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="PayMethodID" HeaderText="编号" ReadOnly="True" />
<asp:BoundColumn DataField="PayMethodName" HeaderText="付款方式" />
<asp:BoundColumn DataField="Abate" HeaderText="折扣(%)" />
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" CausesValidation="False" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" CausesValidation="False" />
</Columns>
</asp:DataGrid>
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
