<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Bill.BillTable" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>台位</title>
<link href="../Style.css" rel="stylesheet" type="text/css">
<script type="text/javascript" src="../showModalDialog.js"></script>
</head>
<body>
<form id="MainForm" method="post" runat="server">
区域：<asp:DropDownList id="drp_Area" runat="server" AutoPostBack="True" /> 台位：<asp:TextBox id="txt_TableName" runat="server" Columns="8" /> <asp:ImageButton id="cmd_Search" runat="server" ImageUrl="../Image/blank.gif" AlternateText="查找" ToolTip="查找" /> <asp:ImageButton id="cmd_Reflash" runat="server" ImageUrl="../Image/blank.gif" AlternateText="刷新" ToolTip="刷新" />
<div id="div_DishClass" runat="server">
<asp:DataList id="dl_Table" runat="server" RepeatColumns="6" RepeatDirection="Horizontal" OnItemCommand="LoadTable">
<ItemTemplate>
<asp:ImageButton id="cmd_TableGraph" runat="server" ImageUrl="../Image/TableIcon/Hall.jpg" Width="48" Height="48" /><br>
<asp:LinkButton id="cmd_TableName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "TableName") %>' />
<asp:Label id="lbl_TableCode" runat="server" CssClass="Hidden" Text='<%# DataBinder.Eval(Container.DataItem, "TableCode") %>' />
<asp:Label id="lbl_TableTypeID" runat="server" CssClass="Hidden" Text='<%# DataBinder.Eval(Container.DataItem, "TableTypeID") %>' />
<asp:Label id="lbl_TableStatusID" runat="server" CssClass="Hidden" Text='<%# DataBinder.Eval(Container.DataItem, "TableStatusID") %>' />
</ItemTemplate>
</asp:DataList>
</div>
</form>
</body>
</html>
