<%@ Page language="c#" %>
<%
	// 未登录或退出：清除登录信息，转到登录页
	HttpCookie LogonInfo = new HttpCookie("LogonInfo");
	LogonInfo.Expires = DateTime.Now.AddDays(-1);
	Response.Cookies.Add(LogonInfo);
	Session.Abandon();
	Response.Redirect("Main/Login.aspx");
%>
