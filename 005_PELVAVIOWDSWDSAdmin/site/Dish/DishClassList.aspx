<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Dish.DishClassList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>菜肴管理</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<script type="text/javascript" src="../showModalDialog.js"></script>
<script type="text/javascript">
function AddDish()
{
	window.showModalDialog('DishDetail.aspx?ActionID=1&DishClassID=' + document.getElementById('hid_Rd').value,null,'dialogHeight: 240px; dialogWidth: 360px; center: Yes; help: no; resizable: no; status: no');
}
function AddClass()
{
	window.showModalDialog('DishClass.aspx?ActionID=1&ParentID=' + document.getElementById('hid_Rd').value,null,'dialogHeight: 240px; dialogWidth: 360px; center: Yes; help: no; resizable: no; status: no');
}
function ModifyClass()
{
	window.showModalDialog('DishClass.aspx?ActionID=2&DishClassID=' + document.getElementById('hid_Rd').value,null,'dialogHeight: 240px; dialogWidth: 360px; center: Yes; help: no; resizable: no; status: no');
}
function Check()
{
	for (var i = 0; i < document.forms[0].elements.length; i++)
	{
		var e = document.forms[0].elements[i];
		if (e.type == 'checkbox' && e.name.indexOf('ckb_Dish') >= 0 && e.checked)
		{
			return confirm('您确定要删除所选菜肴吗？');
		}
	}
	alert('请选择要删除的菜肴！');
	return false;
}
</script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
<a href="../Main/MainForm.aspx">主菜单</a>
<asp:Image id="img_Logo" runat="server" ImageUrl="../Image/blank.gif" />
菜名：<asp:TextBox id="txt_DishName" runat="server" /> <asp:ImageButton id="cmd_Search" runat="server" ImageUrl="../Image/blank.gif" AlternateText="查找" ToolTip="查找" />
类别：<asp:DropDownList id="drp_DishClass" runat="server" AutoPostBack="True" />
<asp:ImageButton id="cmd_AddClass" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加类别" ToolTip="增加类别" /> <asp:ImageButton id="cmd_EditClass" runat="server" ImageUrl="../Image/blank.gif" AlternateText="修改类别" ToolTip="修改类别" /> <asp:ImageButton id="cmd_DeleteClass" runat="server" ImageUrl="../Image/blank.gif" AlternateText="删除类别" ToolTip="删除类别" /> <asp:ImageButton id="cmd_AddDish" runat="server" ImageUrl="../Image/blank.gif" AlternateText="增加菜肴" ToolTip="增加菜肴" />
<div>当前位置：<asp:LinkButton id="cmd_RootClass" runat="server" Text="全部类别" /> &gt; <asp:LinkButton id="cmd_MainClass" runat="server" /><asp:Label id="lbl_MainClass" runat="server" /> &gt; <asp:Label id="lbl_ChildClass" runat="server" /></div>
<div>大类：<asp:Label id="lbl_TopClassNumber" runat="server" /> 小类：<asp:Label id="lbl_ChildClassNumber" runat="server" /> 菜肴：<asp:Label id="lbl_TotalDishNumber" runat="server" /></div>
<div id="div_DishClass" runat="server" style="overflow:auto">
<asp:DataList id="dl_DishClass" runat="server" DataKeyField="DishClassID" RepeatColumns="6" RepeatDirection="Horizontal">
<ItemTemplate><input type="radio" name="rd_DishClass" onclick="document.getElementById('hid_Rd').value='<%# DataBinder.Eval(Container.DataItem, "DishClassID") %>'"><asp:LinkButton id="cmd_DishClass" runat="server" CommandName="Edit" Text='<%# DataBinder.Eval(Container.DataItem, "DishClassName") %>' /></ItemTemplate>
</asp:DataList>
</div>
<input type="hidden" id="hid_Rd" runat="server"><input type="hidden" id="hid_DlRowCount" runat="server"><input type="hidden" id="hid_RowCount" runat="server">
<asp:Label id="lbl_NoItem" runat="server" Text="没有菜肴" Visible="False" />
<asp:DataGrid id="dg_Dish" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" CssClass="Grid" DataKeyField="DishID" OnDeleteCommand="dg_Dish_Delete" OnCancelCommand="dg_Dish_Cancel" OnUpdateCommand="dg_Dish_Update" OnEditCommand="dg_Dish_Edit">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="DishID" HeaderText="编号" ItemStyle-CssClass="Hidden" HeaderStyle-CssClass="Hidden" />
<asp:TemplateColumn HeaderText="菜号"><ItemTemplate><asp:LinkButton id="cmd_DishCode" runat="server" CommandName="Edit" Text='<%# DataBinder.Eval(Container.DataItem, "DishCode") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="DishName" HeaderText="菜名" />
<asp:BoundColumn DataField="DishPY" HeaderText="拼音" />
<asp:BoundColumn DataField="DishPrice" HeaderText="价格" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="DishUnitName" HeaderText="单位" />
<asp:BoundColumn DataField="DishStatusName" HeaderText="状态" />
<asp:BoundColumn HeaderText="招牌菜" />
<asp:BoundColumn HeaderText="打折" />
<asp:TemplateColumn HeaderText="供应"><ItemTemplate><asp:ImageButton id="cmd_Full" runat="server" ImageUrl="../Image/blank.gif" AlternateText="恢复供应" ToolTip="恢复供应" CommandName="Update" /> <asp:ImageButton id="cmd_Lack" runat="server" ImageUrl="../Image/blank.gif" AlternateText="沽清" ToolTip="沽清" CommandName="Cancel" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="DishStatusID" ItemStyle-CssClass="Hidden" HeaderStyle-CssClass="Hidden" />
<asp:BoundColumn DataField="Specification" ItemStyle-CssClass="Hidden" HeaderStyle-CssClass="Hidden" />
<asp:BoundColumn DataField="Abate" ItemStyle-CssClass="Hidden" HeaderStyle-CssClass="Hidden" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="ckb_Dish" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmd_DeleteAll" runat="server" ImageUrl="../Image/blank.gif" AlternateText="删除所选" ToolTip="删除所选" />
<table id="ChangePage" runat="server"><tr><td>
<asp:ImageButton id="cmd_First" runat="server" ImageUrl="../Image/blank.gif" AlternateText="首页" ToolTip="首页" /> <asp:ImageButton id="cmd_Pre" runat="server" ImageUrl="../Image/blank.gif" AlternateText="上页" ToolTip="上页" /> 第<asp:Label id="lbl_NowPage" runat="server" />页/共<asp:Label id="lbl_TotalPage" runat="server" />页 <asp:ImageButton id="cmd_Next" runat="server" ImageUrl="../Image/blank.gif" AlternateText="下页" ToolTip="下页" /> <asp:ImageButton id="cmd_Last" runat="server" ImageUrl="../Image/blank.gif" AlternateText="末页" ToolTip="末页" />
</td></tr></table>
</form>
</body>
</html>
