using System;
using System.Collections.Specialized;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using WS = PELVAVIO.WDS.WDSClient.WDSWebService;

namespace WDS.Tests
{
	/// <summary>
	/// The admin site's reports (005 Report/) over the bills of the day: each figure grows by what a
	/// known bill adds to it.
	/// </summary>
	public class ReportSiteTests
	{
		// Bills between midnight and 6:00 count for the day before (CBillBusiness.AddBill).
		private static readonly string m_strDay = (DateTime.Now.Hour < 6 ? DateTime.Today.AddDays(-1) : DateTime.Today).ToString("yyyy/MM/dd");

		/// <summary>
		/// The text of the cells of the grid row whose first cells hold the key (0 if there is none).
		/// </summary>
		private static string Cell(SiteClient Site, string strGrid, string strKey, int nCell)
		{
			string strTable = Site.Html.Substring(Site.Html.IndexOf("id=\"" + strGrid + "\""));
			strTable = strTable.Substring(0, strTable.IndexOf("</table>"));
			foreach (Match Row in Regex.Matches(strTable, "<tr>(.*?)</tr>", RegexOptions.Singleline))
			{
				MatchCollection Cells = Regex.Matches(Row.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline);
				if (Regex.Replace(Row.Groups[1].Value, "<[^>]+>", "|").Contains("|" + strKey + "|"))
				{
					return Regex.Replace(Cells[nCell].Groups[1].Value, "<[^>]+>", "");
				}
			}
			return "0";
		}

		private static decimal Money(string strText)
		{
			return Convert.ToDecimal(strText.Replace("￥", "").Replace(",", "") == ".00" ? "0" : strText.Replace("￥", "").Replace(",", ""));
		}

		/// <summary>
		/// Takings, guests and dishes of the day and of its week and month, as the report pages show them.
		/// </summary>
		private static decimal[] Figures(SiteClient Site)
		{
			NameValueCollection Day = new NameValueCollection { { "txt_BeginDate", m_strDay }, { "txt_EndDate", m_strDay } };
			Site.Get("../Report/DailyMoney.aspx");
			Site.Post(Day, "cmd_Search");
			decimal dDayMoney = Money(Cell(Site, "dg_Money", m_strDay, 7));
			decimal dDayDishes = Money(Cell(Site, "dg_Money", m_strDay, 1));
			Site.Get("WeekMoney.aspx");
			Site.Post(Day, "cmd_Search");
			DateTime dtDay = Convert.ToDateTime(m_strDay);
			string strMonday = dtDay.AddDays(-(((int)dtDay.DayOfWeek + 6) % 7)).ToString("yyyy/MM/dd");
			decimal dWeekMoney = Money(Cell(Site, "dg_Money", strMonday, 3));
			Site.Get("MonthMoney.aspx");
			Site.Post(new NameValueCollection { { "drp_Year", m_strDay.Substring(0, 4) }, { "__EVENTTARGET", "drp_Year" } }, null);
			decimal dMonthMoney = Money(Cell(Site, "dg_Money", Convert.ToInt32(m_strDay.Substring(5, 2)).ToString(), 1));
			Site.Get("DailyCustomerNumber.aspx");
			Site.Post(Day, "cmd_Search");
			decimal dGuests = Money(Cell(Site, "dg_Customer", m_strDay, 1));
			Site.Get("DailyDish.aspx");
			Site.Post(new NameValueCollection { { "txt_Date", m_strDay } }, "cmd_Search");
			decimal dDishCount = Money(Cell(Site, "dg_Dish", "宫保鸡丁", 1));
			Site.Get("WeekDish.aspx");
			Site.Post(Day, "cmd_Search");
			decimal dSpanDishCount = Money(Cell(Site, "dg_Dish", "宫保鸡丁", 1));
			return new decimal[] { dDayMoney, dDayDishes, dWeekMoney, dMonthMoney, dGuests, dDishCount, dSpanDishCount };
		}

		[Fact]
		public void ReportsAddUpANewBill()
		{
			SiteClient Site = AdminSiteTests.LogIn();
			decimal[] Before = Figures(Site);

			// 宫保鸡丁 ×2 (56.00) and 青岛啤酒 ×2 (16.00) for 2 guests, billed in cash.
			WS.WDSWebServiceManage Service = new WS.WDSWebServiceManage();
			Service.AddNewOrder(ServiceTests.NewOrder(4), ServiceTests.Lines(Service, (int)WS.enumOrderDetailStatus.Printed, 1, 3));
			Site.Get("../Bill/BillDetail.aspx?TableID=4");
			Site.Post(new NameValueCollection { { "drp_PayMethod", "1" } }, "cmd_Bill");

			decimal[] After = Figures(Site);
			Site.Get("DailyBill.aspx");
			Site.Post(new NameValueCollection(), "cmd_Excel");
			Assert.Contains("\t104\t72.0000\t", Site.Html);
			Assert.DoesNotContain("__VIEWSTATE", Site.Html);
			Assert.Equal(new decimal[] { 72m, 72m, 72m, 72m, 2m, 2m, 2m },
				new decimal[] { After[0] - Before[0], After[1] - Before[1], After[2] - Before[2], After[3] - Before[3], After[4] - Before[4], After[5] - Before[5], After[6] - Before[6] });
		}

		[Fact]
		public void ChartIsAPngAndTheExportTheGrid()
		{
			SiteClient Site = AdminSiteTests.LogIn();
			Site.Get("../Report/DailyCustomerNumber.aspx");
			Site.Post(new NameValueCollection { { "txt_BeginDate", m_strDay }, { "txt_EndDate", m_strDay } }, "cmd_Search");
			// The chart is drawn in the user's session, which stays logged in after it.
			HttpWebRequest Request = (HttpWebRequest)WebRequest.Create("http://localhost/WDSAdmin/Report/DailyCustomerNumberChart.aspx");
			Request.CookieContainer = Site.m_Cookies;
			using (WebResponse Response = Request.GetResponse())
			{
				Assert.Equal("image/png", Response.ContentType);
				byte[] Head = new byte[4];
				Response.GetResponseStream().Read(Head, 0, 4);
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Head);
			}
			Site.Post(new NameValueCollection { { "txt_BeginDate", m_strDay }, { "txt_EndDate", m_strDay } }, "cmd_Print");
			Assert.StartsWith("<table", Site.Html);
			Assert.Contains("<td>" + m_strDay + "</td>", Site.Html);
		}
	}
}
