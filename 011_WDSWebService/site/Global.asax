<%@ Application Inherits="WDSWebService.Global" %>
