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
		private readonly CookieContainer m_Cookies = new CookieContainer();
		internal string Url = "";
		internal string Html = "";

		internal string Get(string strPath)
		{
			return Send(strPath, null);
		}

		/// <summary>
		/// Posts the current page's form back to it: its hidden fields, the given fields and the
		/// image button pressed (name.x / name.y), or the postback target (__EVENTTARGET).
		/// </summary>
		internal string Post(NameValueCollection Fields, string strButton)
		{
			StringBuilder sbBody = new StringBuilder();
			foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
			{
				if (Fields[m.Groups[1].Value] == null)
				{
					Fields[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
				}
			}
			if (strButton != null)
			{
				Fields[strButton + ".x"] = "5";
				Fields[strButton + ".y"] = "5";
			}
			foreach (string strKey in Fields.AllKeys)
			{
				sbBody.Append(sbBody.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(strKey)).Append('=').Append(HttpUtility.UrlEncode(Fields[strKey]));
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
