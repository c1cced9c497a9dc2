<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Table.TableList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>台位管理</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<script type="text/javascript" src="../showModalDialog.js"></script>
<script type="text/javascript">
function TableDetail()
{
	window.showModalDialog('TableDetail.aspx?ActionID=1&TableID=0',null,'dialogHeight: 240px; dialogWidth: 360px; center: Yes; help: no; resizable: no; status: no');
}
function Check()
{
	var nCount = parseInt(document.getElementById('hid_RowCount').value);
	for (var i = 0; i < document.forms[0].elements.length; i++)
	{
		var e = document.forms[0].elements[i];
		if (e.type == 'checkbox' && e.name.indexOf('ckb_Table') >= 0 && e.checked)
		{
			return confirm('您确定要删除所选台位吗？');
		}
	}
	alert('请选择要删除的台位！');
	return false;
}
</script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
<a href="../Main/MainForm.aspx">主菜单</a>
台位名称：<asp:TextBox id="txt_TableName" runat="server" />
<asp:RadioButtonList id="rdo_TableType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
<asp:ImageButton id="cmd_Search" runat="server" ImageUrl="../Image/blank.gif" AlternateText="查找" ToolTip="查找" /> <asp:ImageButton id="cmd_ShowAll" runat="server" ImageUrl="../Image/blank.gif" AlternateText="全部" ToolTip="全部" /> <asp:ImageButton id="cmd_AddTable" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加" ToolTip="增加" /> <asp:ImageButton id="cmd_DeleteAll" runat="server" ImageUrl="../Image/blank.gif" AlternateText="删除所选" ToolTip="删除所选" />
<div>总数：<asp:Label id="lbl_Total" runat="server" /> 空闲：<asp:Label id="lbl_Free" runat="server" /> 就餐：<asp:Label id="lbl_Busy" runat="server" /></div>
<asp:Label id="lbl_NoItem" runat="server" Text="没有台位" Visible="False" />
<asp:DataGrid id="dg_Table" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="TableID" OnDeleteCommand="dg_Table_Delete" OnEditCommand="dg_Table_Edit">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="TableID" HeaderText="编号" />
<asp:TemplateColumn HeaderText="台位名称"><ItemTemplate><asp:LinkButton id="cmd_TableCode" runat="server" CommandName="Edit" Text='<%# DataBinder.Eval(Container.DataItem, "TableName") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="TableTypeName" HeaderText="类型" />
<asp:BoundColumn DataField="PersonLimit" HeaderText="人数" />
<asp:BoundColumn DataField="AreaName" HeaderText="区域" />
<asp:BoundColumn DataField="TableStatusName" HeaderText="状态" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:ImageButton id="cmd_Delete" runat="server" ImageUrl="../Image/blank.gif" AlternateText="删除" ToolTip="删除" CommandName="Delete" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="ckb_Table" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="hidden" id="hid_RowCount" runat="server">
<table><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
