<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Table.SpecialPayList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>特殊收费</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
</head>
<body>
<form id="MainForm" method="post" runat="server">
包厢：<asp:DropDownList id="drp_Table" runat="server" /> 收费方式：<asp:DropDownList id="drp_SpecialPayType" runat="server" />
金额：<asp:TextBox id="txt_Price" runat="server" Columns="6" /> 免单额：<asp:TextBox id="txt_FreeLimit" runat="server" Columns="6" Text="0" />
<asp:RequiredFieldValidator id="rfv_SpecialPayName" runat="server" ControlToValidate="txt_Price" ValidationGroup="Add" ErrorMessage="请输入金额" Display="None" />
<asp:CompareValidator id="cv_Price" runat="server" ControlToValidate="txt_Price" ValidationGroup="Add" Type="Currency" Operator="DataTypeCheck" ErrorMessage="金额须为数字" Display="None" />
<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txt_Price" ValidationGroup="Add" Type="Currency" Operator="GreaterThanEqual" ValueToCompare="0" ErrorMessage="金额不能为负" Display="None" />
<asp:RequiredFieldValidator id="rfv_FreeLimit" runat="server" ControlToValidate="txt_FreeLimit" ValidationGroup="Add" ErrorMessage="请输入免单额" Display="None" />
<asp:CompareValidator id="cv_Limit" runat="server" ControlToValidate="txt_FreeLimit" ValidationGroup="Add" Type="Currency" Operator="DataTypeCheck" ErrorMessage="免单额须为数字" Display="None" />
备注：<asp:TextBox id="txt_Present" runat="server" /> <asp:ImageButton id="cmd_AddSpecialPay" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加" ToolTip="增加" ValidationGroup="Add" />
<asp:ValidationSummary id="vss_All" runat="server" ShowMessageBox="True" ShowSummary="False" ValidationGroup="Add" />
<asp:ValidationSummary id="vss_Edit" runat="server" ShowMessageBox="True" ShowSummary="False" ValidationGroup="Edit" />
<asp:DataGrid id="dg_SpecialPay" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="SpecialPayID" OnEditCommand="dg_SpecialPay_Edit" OnUpdateCommand="dg_SpecialPay_Update" OnCancelCommand="dg_SpecialPay_Cancel" OnDeleteCommand="dg_SpecialPay_Delete">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="SpecialPayID" HeaderText="编号" ReadOnly="True" />
<asp:TemplateColumn HeaderText="包厢">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "TableName") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drp_Table_DG" runat="server" DataSource='<%# GetTable() %>' DataTextField="TableName" DataValueField="TableID" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "TableID") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="金额">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "SpecialPayPrice", "{0:0.00}") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txt_SpecialPayPrice_DG" runat="server" Columns="6" Text='<%# DataBinder.Eval(Container.DataItem, "SpecialPayPrice", "{0:0.00}") %>' /><asp:RequiredFieldValidator id="rfv_Price_DG" runat="server" ControlToValidate="txt_SpecialPayPrice_DG" ValidationGroup="Edit" ErrorMessage="请输入金额" Display="None" /><asp:CompareValidator id="cv_Price_DG" runat="server" ControlToValidate="txt_SpecialPayPrice_DG" ValidationGroup="Edit" Type="Currency" Operator="DataTypeCheck" ErrorMessage="金额须为数字" Display="None" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收费方式">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "SpecialPayTypeName") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drp_SpecialPayType_DG" runat="server" DataSource='<%# GetSpecialPayType() %>' DataTextField="SpecialPayTypeName" DataValueField="SpecialPayTypeID" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "SpecialPayTypeID") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="免单额">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "FreeLimit", "{0:0.00}") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txt_FreeLimit_DG" runat="server" Columns="6" Text='<%# DataBinder.Eval(Container.DataItem, "FreeLimit", "{0:0.00}") %>' /><asp:RequiredFieldValidator id="rfv_FreeLimit_DG" runat="server" ControlToValidate="txt_FreeLimit_DG" ValidationGroup="Edit" ErrorMessage="请输入免单额" Display="None" /><asp:CompareValidator id="cv_FreeLimit_DG" runat="server" ControlToValidate="txt_FreeLimit_DG" ValidationGroup="Edit" Type="Currency" Operator="DataTypeCheck" ErrorMessage="免单额须为数字" Display="None" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Present") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txt_Present_DG" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Present") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="编辑" ValidationGroup="Edit" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
