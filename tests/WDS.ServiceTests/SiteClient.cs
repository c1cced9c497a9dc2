using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace WDS.Tests
{
	/// <summary>
	/// A browser's side of the admin site at http://localhost/WDSAdmin/: cookies kept, pages fetched,
	/// forms posted back with their view state.
	/// </summary>
	internal class SiteClient
	{
		internal readonly CookieContainer m_Cookies = new CookieContainer();
		internal string Url = "";
		internal string Html = "";

		internal string Get(string strPath)
		{
			return Send(strPath, null);
		}

		/// <summary>
		/// Posts the current page's form back to it as a browser does: its fields with their values
		/// (checked boxes only, the selected option of each list), the given fields in their place,
		/// and the image button pressed (name.x / name.y) or the postback target (__EVENTTARGET).
		/// </summary>
		internal string Post(NameValueCollection Fields, string strButton)
		{
			NameValueCollection Form = new NameValueCollection();
			foreach (Match Input in Regex.Matches(Html, "<input [^>]*>"))
			{
				NameValueCollection Attributes = new NameValueCollection();
				foreach (Match Attribute in Regex.Matches(Input.Value, "([\\w-]+)=\"([^\"]*)\""))
				{
					Attributes[Attribute.Groups[1].Value] = HttpUtility.HtmlDecode(Attribute.Groups[2].Value);
				}
				string strType = Attributes["type"] ?? "text";
				if (Attributes["name"] == null || strType == "image" || strType == "submit" || Attributes["disabled"] != null
					|| ((strType == "checkbox" || strType == "radio") && Attributes["checked"] == null))
				{
					continue;
				}
				Form[Attributes["name"]] = Attributes["value"] ?? (strType == "checkbox" || strType == "radio" ? "on" : "");
			}
			foreach (Match Select in Regex.Matches(Html, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
			{
				Match Option = Regex.Match(Select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
				if (!Option.Success)
				{
					Option = Regex.Match(Select.Groups[2].Value, "<option value=\"([^\"]*)\"");
				}
				Form[Select.Groups[1].Value] = HttpUtility.HtmlDecode(Option.Groups[1].Value);
			}
			foreach (string strKey in Fields.AllKeys)
			{
				Form[strKey] = Fields[strKey];
			}
			if (strButton != null)
			{
				Form[strButton + ".x"] = "5";
				Form[strButton + ".y"] = "5";
			}
			StringBuilder sbBody = new StringBuilder();
			foreach (string strKey in Form.AllKeys)
			{
				sbBody.Append(sbBody.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(strKey)).Append('=').Append(HttpUtility.UrlEncode(Form[strKey]));
			}
			return Send(Url, sbBody.ToString());
		}

		private string Send(string strPath, string strBody)
		{
			HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(Url == "" ? "http://localhost/WDSAdmin/" : Url), strPath));
			Request.CookieContainer = m_Cookies;
			if (strBody != null)
			{
				Request.Method = "POST";
				Request.ContentType = "application/x-www-form-urlencoded";
				byte[] Body = Encoding.UTF8.GetBytes(strBody);
				Request.GetRequestStream().Write(Body, 0, Body.Length);
			}
			try
			{
				using (HttpWebResponse Response = (HttpWebResponse)Request.GetResponse())
				using (StreamReader Reader = new StreamReader(Response.GetResponseStream(), Encoding.UTF8))
				{
					Url = Response.ResponseUri.ToString();
					Html = Reader.ReadToEnd();
				}
			}
			catch (WebException e)
			{
				// The server's error page says what went wrong.
				throw new Exception(Request.RequestUri + ": " + new StreamReader(e.Response.GetResponseStream()).ReadToEnd(), e);
			}
			return Html;
		}

		/// <summary>
		/// The name of the control whose id ends with the given one in the grid row that shows the text.
		/// </summary>
		internal string InRow(string strText, string strControl)
		{
			int nRow = Html.LastIndexOf("<tr", Html.IndexOf(">" + strText + "<"));
			Match m = new Regex("name=\"([^\"]*\\$" + strControl + ")\"").Match(Html, nRow);
			return m.Groups[1].Value;
		}
	}
}
