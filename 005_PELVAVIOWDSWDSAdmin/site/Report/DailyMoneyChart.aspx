<%@ Page language="c#" AutoEventWireup="false" Inherits="PELVAVIO.WDS.WDSAdmin.Report.DailyMoneyChart" %>
<%@ Register TagPrefix="zgw" Namespace="ZedGraph" Assembly="ZedGraphWeb" %>
<zgw:ZedGraphWeb id="ZedGraphControl" runat="server" Width="600" Height="350" />
