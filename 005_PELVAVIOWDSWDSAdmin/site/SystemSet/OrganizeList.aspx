<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.User.OrganizeList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>部门</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
部门名称：<asp:TextBox id="txt_OrganizeName" runat="server" />
<asp:RequiredFieldValidator id="rfv_OrganizeName" runat="server" ValidationGroup="Add" ControlToValidate="txt_OrganizeName" ErrorMessage="请输入部门名称" Display="None" />
上级部门：<asp:DropDownList id="drp_ParentOrganize" runat="server" /> <asp:ImageButton id="cmd_Add" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加" ToolTip="增加" ValidationGroup="Add" />
<asp:ValidationSummary id="vss_All" runat="server" ValidationGroup="Add" ShowMessageBox="True" ShowSummary="False" />
<asp:DataGrid id="dg_Organize" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="OrganizeID">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="OrganizeID" HeaderText="编号" ReadOnly="True" />
<asp:BoundColumn DataField="OrganizeName" HeaderText="部门名称" />
<asp:TemplateColumn HeaderText="上级部门">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ParentID") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drp_Organize" runat="server" DataSource='<%# ParentOrganize() %>' DataTextField="OrganizeName" DataValueField="OrganizeID" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "ParentID") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn CausesValidation="False" EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" />
<asp:ButtonColumn CausesValidation="False" CommandName="Delete" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
