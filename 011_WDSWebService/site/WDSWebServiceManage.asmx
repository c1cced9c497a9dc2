<%@ WebService Language="C#" Class="WDSWebService.WDSWebServiceManage" %>
