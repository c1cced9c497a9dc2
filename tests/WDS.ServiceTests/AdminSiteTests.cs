/*
 * Drives the admin site end to end through SiteClient. LogIn posts the admin credentials and
 * returns a client left on Main/MainForm.aspx, which is why later paths begin with ../ and resolve
 * against the page last fetched. Each test creates its own rows under NewName or a random code and
 * checks the rendered HTML with string and regex matches. Tests on orders and bills also set up
 * and cross-check state through the web service.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text.RegularExpressions;
using Xunit;
using WS = PELVAVIO.WDS.WDSClient.WDSWebService;

namespace WDS.Tests
{
	/// <summary>
	/// The admin site (005) served at http://localhost/WDSAdmin/ (scripts/start.sh), driven as a
	/// browser does: pages fetched, forms posted back with their view state. Its dialogs are opened
	/// by their URLs, as showModalDialog does.
	/// </summary>
	public class AdminSiteTests
	{
		private static string NewName()
		{
			// Nine characters, "T" plus the first 8 hex digits of a new GUID. Rows left by earlier
			// runs don't clash, and a search by name finds only this test's row.
			return "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>
		/// Internal so ReportSiteTests can reuse the logged-in client.
		/// </summary>
		internal static SiteClient LogIn()
		{
			SiteClient Site = new SiteClient();
			Site.Get("Main/Login.aspx");
			Site.Post(new NameValueCollection { { "txt_LoginName", "admin" }, { "txt_Password", "1234" } }, "cmd_Login");
			return Site;
		}

		[Fact]
		public void LoginMenuAndLogOut()
		{
			// A fresh client with no session, so the first protected page must redirect.
			SiteClient Site = new SiteClient();
			// A logon cookie written by the client itself is no logon.
			Site.m_Cookies.Add(new Uri("http://localhost/WDSAdmin/"), new System.Net.Cookie("LogonInfo", "UserID=1&LoginName=admin"));
			// A protected page answers by sending the client to the login page.
			Site.Get("Table/TableList.aspx");
			Assert.EndsWith("/WDSAdmin/Main/Login.aspx", Site.Url);
			// The two alerts tell a wrong password apart from an unknown login name.
			Site.Post(new NameValueCollection { { "txt_LoginName", "admin" }, { "txt_Password", "9" } }, "cmd_Login");
			Assert.Contains("alert('密码错误！')", Site.Html);
			Site.Post(new NameValueCollection { { "txt_LoginName", "nobody" }, { "txt_Password", "9" } }, "cmd_Login");
			Assert.Contains("alert('用户不存在！')", Site.Html);
			Site.Post(new NameValueCollection { { "txt_LoginName", "admin" }, { "txt_Password", "1234" } }, "cmd_Login");
			Assert.EndsWith("/Main/MainForm.aspx", Site.Url);
			// Each menu page must be linked from the main form and open without the 没有权限 (no
			// permission) text. Going back to MainForm keeps the ../ paths valid for the next
			// link.
			foreach (string strPage in new string[] { "../Table/TableList.aspx", "../Dish/DishClassList.aspx", "../SystemSet/SystemSet.aspx" })
			{
				Assert.Contains(strPage, Site.Html);
				Site.Get(strPage);
				Assert.DoesNotContain("没有权限", Site.Html);
				Site.Get("../Main/MainForm.aspx");
			}
			// Visiting Default.aspx ends the session: afterwards the list page, a dialog URL and
			// the bill printer all land on Login.aspx.
			Site.Get("../Default.aspx");
			foreach (string strPage in new string[] { "../Table/TableList.aspx", "../Table/TableDetail.aspx?ActionID=1&TableID=0", "../Bill/BillPrinter.aspx?BillID=1" })
			{
				Site.Get(strPage);
				Assert.EndsWith("/WDSAdmin/Main/Login.aspx", Site.Url);
			}
		}

		[Fact]
		public void TableIsAddedEditedAndDeleted()
		{
			SiteClient Site = LogIn();
			string strName = NewName();
			// ActionID=1 opens the dialog for a new table; ActionID=2 below opens an existing one
			// by TableID.
			Site.Get("../Table/TableDetail.aspx?ActionID=1&TableID=0");
			Site.Post(new NameValueCollection { { "txt_TableName", strName }, { "txt_Number", "4" }, { "drp_TableType", "1" }, { "drp_Area", "1" } }, "cmd_OK");
			// A saved dialog answers with script that closes its window. Other tests read the
			// absence of that script as a refused entry.
			Assert.Contains("window.close()", Site.Html);

			Site.Get("TableList.aspx");
			Site.Post(new NameValueCollection { { "txt_TableName", strName } }, "cmd_Search");
			// The ID is the cell just before the cell holding the name's link in the search
			// results; an empty match means the row wasn't listed.
			string strTableID = Regex.Match(Site.Html, "<td>(\\d+)</td><td>\\s*<a [^>]*>" + strName + "</a>").Groups[1].Value;
			Assert.NotEqual("", strTableID);

			Site.Get("TableDetail.aspx?ActionID=2&TableID=" + strTableID);
			Assert.Contains("value=\"" + strName + "\"", Site.Html);
			// Type 2 and area 2 come back as 包厢 and 包厢区, with 8 seats, in the row checked below.
			Site.Post(new NameValueCollection { { "txt_TableName", strName + "X" }, { "txt_Number", "8" }, { "drp_TableType", "2" }, { "drp_Area", "2" } }, "cmd_OK");
			Site.Get("TableList.aspx");
			Site.Post(new NameValueCollection { { "txt_TableName", strName + "X" } }, "cmd_Search");
			Assert.Contains(">" + strName + "X</a></td><td>包厢</td><td>8</td><td>包厢区</td>", Site.Html);

			// InRow picks the delete button in the row holding the renamed table.
			Site.Post(new NameValueCollection { { "txt_TableName", strName + "X" } }, Site.InRow(strName + "X", "cmd_Delete"));
			Site.Get("TableList.aspx");
			// Checking the base name also covers the renamed table, whose name starts with it.
			Assert.DoesNotContain(strName, Site.Html);
		}

		[Fact]
		public void EmptyOrMalformedEntriesAreRefused()
		{
			WS.WDSWebServiceManage Service = new WS.WDSWebServiceManage();
			// Table count taken through the service before the post, to prove the empty name added
			// no row.
			int nTables = Service.GetTableListByStatus(0, 0).Tables[0].Rows.Count;
			SiteClient Site = LogIn();
			Site.Get("../Table/TableDetail.aspx?ActionID=1&TableID=0");
			Site.Post(new NameValueCollection { { "txt_TableName", "" }, { "txt_Number", "4" } }, "cmd_OK");
			Assert.DoesNotContain("window.close()", Site.Html);
			Assert.Equal(nTables, Service.GetTableListByStatus(0, 0).Tables[0].Rows.Count);

			// Next's upper bound is exclusive, so codes run from 10000 to 99998. They are always
			// five digits, which lets the DataTable filter below compare DishCode without quotes.
			string strCode = new Random().Next(10000, 99999).ToString();
			Site.Get("../Dish/DishDetail.aspx?ActionID=1&DishClassID=2");
			Site.Post(new NameValueCollection { { "txt_DishCode", strCode }, { "txt_DishName", NewName() }, { "txt_DishPY", "C1" }, { "txt_Price", "18.5" } }, "cmd_Ok");
			// The dish post must be refused: no closing script, and no dish listed under its code.
			Assert.DoesNotContain("window.close()", Site.Html);
			Assert.Empty(Service.GetDishList().Tables[0].Select("DishCode = " + strCode));
		}

		[Fact]
		public void AreaAndPrinterWithItsAreas()
		{
			SiteClient Site = LogIn();
			string strArea = NewName();
			Site.Get("../SystemSet/AreaList.aspx");
			Site.Post(new NameValueCollection { { "txt_AreaName", strArea }, { "ckb_UserArea", "on" } }, "cmd_Add");
			Assert.Contains(strArea, Site.Html);
			// The area's ID is the cell just before its name in the list.
			string strAreaID = Regex.Match(Site.Html, "<td>(\\d+)</td><td>" + strArea + "</td>").Groups[1].Value;

			string strPrinter = NewName();
			Site.Get("PrinterList.aspx");
			NameValueCollection Fields = new NameValueCollection { { "txt_PrinterName", strPrinter } };
			// Checkbox names follow ckb_Area$n and their values are area IDs. Only area 1 and the
			// new area are copied into the post, which ticks them.
			foreach (Match m in Regex.Matches(Site.Html, "name=\"(ckb_Area\\$\\d+)\" value=\"(1|" + strAreaID + ")\""))
			{
				Fields[m.Groups[1].Value] = m.Groups[2].Value;
			}
			// One field is the printer name, so exactly two area boxes must have been found.
			Assert.Equal(2, Fields.Count - 1);
			Site.Post(Fields, "cmd_Confirm");
			// Area 1 shows as 大厅, and a printer's areas are joined with ';'.
			Assert.Contains("<td>" + strPrinter + "</td><td>大厅;" + strArea + "</td>", Site.Html);
		}

		[Fact]
		public void DishClassAndDishAreAddedAndTheDishSoldOut()
		{
			SiteClient Site = LogIn();
			string strClass = NewName();
			// ParentID=1 creates the class under class 1.
			Site.Get("../Dish/DishClass.aspx?ActionID=1&ParentID=1");
			Site.Post(new NameValueCollection { { "txt_ClassName", strClass }, { "drp_Balance", "2" } }, "cmd_Ok");
			Assert.Contains("window.close()", Site.Html);

			Site.Get("DishClassList.aspx");
			// Child classes appear in the dropdown with a "--" prefix, which is how the new ID is
			// read back.
			string strClassID = Regex.Match(Site.Html, "<option value=\"(\\d+)\">--" + strClass + "</option>").Groups[1].Value;
			Assert.NotEqual("", strClassID);

			string strDish = NewName();
			string strCode = new Random().Next(10000, 99999).ToString();
			Site.Get("DishDetail.aspx?ActionID=1&DishClassID=" + strClassID);
			Site.Post(new NameValueCollection { { "txt_DishCode", strCode }, { "txt_DishName", strDish }, { "txt_DishPY", "CS" },
				{ "txt_Price", "18.5" }, { "drp_DishUnit", "1" }, { "drp_DishClass", strClassID }, { "ckb_Abate", "on" } }, "cmd_Ok");
			Assert.Contains("window.close()", Site.Html);

			Site.Get("DishClassList.aspx");
			// Posting __EVENTTARGET with no button fires the dropdown's change postback, which
			// lists the chosen class's dishes.
			Site.Post(new NameValueCollection { { "drp_DishClass", strClassID }, { "__EVENTTARGET", "drp_DishClass" } }, null);
			Assert.Contains("<td>" + strDish + "</td><td>CS</td><td>18.50</td>", Site.Html);
			Site.Post(new NameValueCollection(), Site.InRow(strDish, "cmd_Lack"));
			// cmd_Lack shows the dish as 沽清 (sold out) and cmd_Full below shows it as 正常 again.
			// Price 18.5 shows as 18.50 and unit 1 as 份.
			Assert.Contains("<td>" + strDish + "</td><td>CS</td><td>18.50</td><td>份</td><td>沽清</td>", Site.Html);
			Site.Post(new NameValueCollection(), Site.InRow(strDish, "cmd_Full"));
			Assert.Contains("<td>" + strDish + "</td><td>CS</td><td>18.50</td><td>份</td><td>正常</td>", Site.Html);
		}

		[Fact]
		public void UserIsAddedAndLogsIn()
		{
			SiteClient Site = LogIn();
			string strLogin = NewName();
			Site.Get("../User/UserDetail.aspx?ActionID=1&UserID=0");
			Site.Post(new NameValueCollection { { "txt_LoginName", strLogin }, { "txt_UserName", "张三" }, { "txt_Password", "4321" },
				{ "txt_PasswordAgain", "4321" }, { "ckb_Role$0", "1" }, { "drp_Organize", "1" }, { "drp_UserOrganizeGrade", "2" } }, "cmd_OK");
			Assert.Contains("window.close()", Site.Html);

			// A separate client with its own cookies, so the new login is tested apart from the
			// admin session.
			SiteClient NewUser = new SiteClient();
			NewUser.Get("Main/Login.aspx");
			NewUser.Post(new NameValueCollection { { "txt_LoginName", strLogin }, { "txt_Password", "4321" } }, "cmd_Login");
			Assert.EndsWith("/Main/MainForm.aspx", NewUser.Url);
		}

		[Fact]
		public void DatabaseIsBackedUp()
		{
			SiteClient Site = LogIn();
			Site.Get("../SystemSet/DataBaseBR.aspx");
			Site.Post(new NameValueCollection { { "txt_ServerName", "localhost" }, { "txt_Password", "wds" } }, "cmd_Backup");
			Assert.Contains("alert('备份成功！')", Site.Html);
		}

		[Fact]
		public void OrderFromThePdaIsServedReturnedAndCompleted()
		{
			WS.WDSWebServiceManage Service = new WS.WDSWebServiceManage();
			// The order is placed on table 2 through the service; its ID is then read from the
			// table's CurrentOrderID.
			Service.AddNewOrder(ServiceTests.NewOrder(2), ServiceTests.Lines(Service, (int)WS.enumOrderDetailStatus.Printed, 1, 3));
			WS.structOrder OrderObj = Service.GetOrderDetail(Service.GetTableDetail(2).CurrentOrderID);

			SiteClient Site = LogIn();
			Site.Get("../Order/OrderList.aspx");
			// Status filter 4 must list the new order, and filter 8 must not.
			Site.Post(new NameValueCollection { { "drp_OrderStatus", "4" }, { "drp_Area", "0" }, { "drp_Table", "2" } }, "cmd_Search");
			Assert.Contains(">" + OrderObj.OrderCode + "</a>", Site.Html);
			Site.Post(new NameValueCollection { { "drp_OrderStatus", "8" }, { "drp_Area", "0" }, { "drp_Table", "2" } }, "cmd_Search");
			Assert.DoesNotContain(">" + OrderObj.OrderCode + "</a>", Site.Html);

			Site.Get("ServingOrder.aspx?OrderID=" + OrderObj.OrderID);
			Assert.Contains(OrderObj.OrderCode, Site.Html);
			// The 上菜 (serve) link posts back through __doPostBack. The regex takes its control ID
			// from the first match in the waiting grid, with the quotes HTML-escaped as &#39;.
			string strServe = Regex.Match(Site.Html, "__doPostBack\\(&#39;(dg_OrderDetailWait\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">上菜").Groups[1].Value;
			Site.Post(new NameValueCollection { { "__EVENTTARGET", strServe } }, null);
			// 青岛啤酒 is returned with cmd_Untread, after which the dialog closes.
			Site.Post(new NameValueCollection(), Site.InRow("青岛啤酒", "cmd_Untread"));
			Assert.Contains("window.close()", Site.Html);

			OrderObj = Service.GetOrderDetail(OrderObj.OrderID);
			// After one line is served and the other returned, the order is in Billing and keeps a
			// single line, marked Completed.
			Assert.Equal((int)WS.enumOrderStatus.Billing, OrderObj.OrderStatus.OrderStatusID);
			DataTable dtLines = Service.GetOrderDetailList(OrderObj.OrderID).Tables[0];
			Assert.Equal(1, dtLines.Rows.Count);
			Assert.Equal((int)WS.enumOrderDetailStatus.Completed, Convert.ToInt32(dtLines.Rows[0]["OrderDetailStatusID"]));
			// Frees table 2 so later runs can order on it again.
			Service.ClearTable(2, OrderObj.OrderID);
		}

		[Fact]
		public void TableIsBilledWithADiscountAndItsReceiptPrinted()
		{
			WS.WDSWebServiceManage Service = new WS.WDSWebServiceManage();
			Service.AddNewOrder(ServiceTests.NewOrder(3), ServiceTests.Lines(Service, (int)WS.enumOrderDetailStatus.Printed, 1, 3));
			int nOrderID = Service.GetTableDetail(3).CurrentOrderID;

			SiteClient Site = LogIn();
			string strPayMethod = NewName();
			Site.Get("../SystemSet/PayMethod.aspx");
			// Adds a pay method with an abate of 90; it feeds the 66.40 check below.
			Site.Post(new NameValueCollection { { "txt_PayMethodName", strPayMethod }, { "txt_Abate", "90" } }, "cmd_Add");

			Site.Get("../Bill/BillTable.aspx");
			Assert.Contains("BillDetail.aspx?TableID=3&#39;", Site.Html);
			Site.Get("BillDetail.aspx?TableID=3");
			// Before a pay method is chosen, the total is the full 72.00 (56.00 + 16.00).
			Assert.Contains("<span id=\"lbl_TotalMoney\">￥72.00</span>", Site.Html);
			string strPayMethodID = Regex.Match(Site.Html, "<option value=\"(\\d+)\">" + strPayMethod + "</option>").Groups[1].Value;
			// The dropdown's change postback recalculates the payable amount for the chosen
			// method.
			Site.Post(new NameValueCollection { { "drp_PayMethod", strPayMethodID }, { "__EVENTTARGET", "drp_PayMethod" } }, null);
			// 宫保鸡丁 56.00 takes the discount, 青岛啤酒 16.00 does not: 56 × 90% + 16 = 66.40.
			Assert.Contains("<span id=\"lbl_ShouldPayMoney\">66.40</span>", Site.Html);
			Site.Post(new NameValueCollection(), "cmd_Print");
			// Printing bills the order; the response links BillPrinter with the new bill's ID.
			string strBillID = Regex.Match(Site.Html, "BillPrinter.aspx\\?BillID=(\\d+)").Groups[1].Value;

			WS.structOrder OrderObj = Service.GetOrderDetail(nOrderID);
			Assert.Equal((int)WS.enumOrderStatus.Billed, OrderObj.OrderStatus.OrderStatusID);
			// Billing also sets table 3 back to Free.
			Assert.Equal(WS.enumTableStatus.Free, Service.GetTableDetail(3).TableStatus);
			Site.Get("BillPrinter.aspx?BillID=" + strBillID);
			// The printed capital-character amount is asserted as whole yuan, 陆拾陆元整, though the
			// payable amount shown earlier was 66.40.
			Assert.Contains("<span id=\"lbl_RealPayMoneyLarge\">陆拾陆元整</span>", Site.Html);
		}
	}
}
