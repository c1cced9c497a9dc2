/*
 * Drives the PDA client's web service proxy end to end. Each order test builds an order header
 * with NewOrder and its lines with Lines, sends them with AddNewOrder or DelayOrder, and reads the
 * table and order back through the table's CurrentOrderID. Each order test then clears its table.
 * Lines takes names, prices and classes from the downloaded menu, so every dish ID passed must be
 * on it. The last test saves server names through the config tool's own form by reflection and
 * restores localhost in a finally block. Test parallelization is disabled for the assembly, so the
 * tests run one at a time.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using WS = PELVAVIO.WDS.WDSClient.WDSWebService;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WDS.Tests
{
	/// <summary>
	/// The PDA client's proxy against the web service served at WDSWebService/WDSWebServiceManage.asmx
	/// (scripts/start.sh), with the address from \Program Files\WDSClient\Config.xml (MONO_IOMAP=all).
	/// Each job takes seed tables of its own (1 to 6) and leaves them free.
	/// </summary>
	public class ServiceTests
	{
		/// <summary>
		/// xUnit creates a new class instance for each test, so each test gets its own proxy.
		/// </summary>
		private readonly WS.WDSWebServiceManage m_Service = new WS.WDSWebServiceManage();

		/// <summary>
		/// The PDA's order-line table (CData.InitialOrderDetail) with one line of two for each dish,
		/// filled from the menu the PDA downloads.
		/// </summary>
		internal static DataSet Lines(WS.WDSWebServiceManage Service, int nStatusID, params int[] DishIDs)
		{
			DataTable dtMenu = Service.GetDishList().Tables[0];
			DataTable dt = new DataTable();
			// The fifteen names and their order must match the positional values in Rows.Add
			// below. Columns added by name alone hold strings, so every value is stored as text.
			foreach (string strColumn in new string[] { "DishID", "DishName", "DishQuantity", "DishPrice", "DishTotalPrice",
				"DishClassID", "DishCookTypeID", "DishCookTypeName", "DishTasteID", "DishTasteName", "CustomerRequire",
				"OrderDetailStatusID", "OrderDetailStatusCode", "OrderDetailStatusName", "OrderDetailTime" })
			{
				dt.Columns.Add(strColumn);
			}
			foreach (int nDishID in DishIDs)
			{
				// Select returns an empty array for a dish not on the menu, and [0] then throws;
				// if a DishID appears twice, the first row is used.
				DataRow Dish = dtMenu.Select("DishID = " + nDishID)[0];
				// Quantity is fixed at 2, so the line total is twice the menu price: a price of 28
				// gives 56. Status code and name stay empty; only the status ID comes from the
				// caller.
				dt.Rows.Add(nDishID, Dish["DishName"], 2, Dish["DishPrice"], Convert.ToDecimal(Dish["DishPrice"]) * 2, Dish["DishClassID"],
					1, "无", 1, "无", "", nStatusID, "", "", DateTime.Now.ToString("yyyy/MM/dd HH:mm"));
			}
			// The proxy's order calls take their lines as a DataSet, so the table is wrapped in
			// one.
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			return ds;
		}

		/// <summary>
		/// The header carries two guests, user 1, the time to the minute and status Waiting.
		/// OrderID and OrderCode are left unset here.
		/// </summary>
		internal static WS.structOrder NewOrder(int nTableID)
		{
			WS.structOrder OrderObj = new WS.structOrder();
			OrderObj.TableID = nTableID;
			OrderObj.PersonCount = 2;
			OrderObj.UserID = 1;
			OrderObj.OrderTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
			OrderObj.OrderStatus = new WS.strucOrderStatus();
			OrderObj.OrderStatus.OrderStatusID = (int)WS.enumOrderStatus.Waiting;
			return OrderObj;
		}

		[Fact]
		public void LoginChecksThePasswordAndTheLoginLimit()
		{
			Assert.Single(m_Service.GetUserList().Tables[0].Select("LoginName = 'admin'"));
			Assert.Equal(2, m_Service.CheckUser("admin", "9999"));

			int nLoggedIn = 0;
			int nResult = 0;
			// Logs in up to four times and stops at the first answer of 3, counting each answer of
			// 1. With a limit of two logins, the answers run 1, 1, 3 and nLoggedIn ends at 2.
			for (int i = 0; i < 4 && nResult != 3; i++)
			{
				nResult = m_Service.CheckUser("admin", "1234");
				if (nResult == 1)
				{
					nLoggedIn++;
				}
			}
			// Logs out once for each counted login, before the asserts, so a failed assert leaves
			// no sessions counted against the limit.
			for (int i = 0; i < nLoggedIn; i++)
			{
				m_Service.LogOut();
			}
			Assert.True(nLoggedIn >= 1);
			Assert.Equal(3, nResult);
		}

		[Fact]
		public void TablesAreListedByAreaAndStatus()
		{
			int nTableID = 6;
			DataTable dtTables = m_Service.GetTableListByStatus(0, 0).Tables[0];
			DataView dvFree = dtTables.DefaultView;
			// RowFilter only changes the view. ToTable copies the filtered rows, so Select
			// searches only the free tables of area 2.
			dvFree.RowFilter = "AreaID=2 AND TableStatusID=" + (int)WS.enumTableStatus.Free;
			Assert.Single(dvFree.ToTable().Select("TableID = " + nTableID));
			Assert.Equal("大厅", m_Service.GetUserAreaList().Tables[0].Rows[0]["AreaName"]);
			Assert.Equal(WS.enumTableStatus.Free, m_Service.GetTableDetail(nTableID).TableStatus);
			Assert.True(m_Service.GetDishList().Tables[0].Rows.Count >= 3);
		}

		[Fact]
		public void NewOrderSentFromThePdaIsStoredAndPrinted()
		{
			// Set one second back so a ticket written in the same second as the order still counts
			// as newer in PrintedPdf.Wait.
			DateTime dtStart = DateTime.Now.AddSeconds(-1);
			int nTableID = 1;
			m_Service.AddNewOrder(NewOrder(nTableID), Lines(m_Service, (int)WS.enumOrderDetailStatus.Printed, 1, 3));
			m_Service.FullTable(nTableID);

			WS.structTable TableObj = m_Service.GetTableDetail(nTableID);
			Assert.Equal(WS.enumTableStatus.Full, TableObj.TableStatus);
			// Reaches the order through the table, so this relies on AddNewOrder having linked the
			// order to table 1.
			WS.structOrder OrderObj = m_Service.GetOrderDetail(TableObj.CurrentOrderID);
			Assert.Equal("已下单", OrderObj.OrderStatus.OrderStatusName);
			Assert.Equal(2, m_Service.GetOrderDetailList(OrderObj.OrderID).Tables[0].Rows.Count);
			Assert.True(PrintedPdf.Wait(dtStart, OrderObj.OrderCode, TableObj.TableName));
			m_Service.ClearTable(nTableID, OrderObj.OrderID);
		}

		[Fact]
		public void HeldOrderIsSentLater()
		{
			int nTableID = 2;
			m_Service.DelayOrder(NewOrder(nTableID), Lines(m_Service, (int)WS.enumOrderDetailStatus.Ordered, 1));
			int nOrderID = m_Service.GetTableDetail(nTableID).CurrentOrderID;

			DataSet dsLines = m_Service.GetOrderDetailList(nOrderID);
			dsLines.Tables[0].Rows[0]["OrderDetailStatusID"] = (int)WS.enumOrderDetailStatus.Printed;
			// DelayToPrint gets the header read back from the service and the edited lines. The
			// count check below expects the held line to be updated, not added a second time.
			m_Service.DelayToPrint(m_Service.GetOrderDetail(nOrderID), dsLines);

			DataTable dtLines = m_Service.GetOrderDetailList(nOrderID).Tables[0];
			Assert.Equal(1, dtLines.Rows.Count);
			Assert.Equal((int)WS.enumOrderDetailStatus.Printed, Convert.ToInt32(dtLines.Rows[0]["OrderDetailStatusID"]));
			m_Service.ClearTable(nTableID, nOrderID);
		}

		[Fact]
		public void OrderMovesToAFreeTableOrMergesIntoAnOccupiedOne()
		{
			int nFromID = 3;
			int nToID = 4;
			m_Service.AddNewOrder(NewOrder(nFromID), Lines(m_Service, (int)WS.enumOrderDetailStatus.Printed, 1));
			int nOrderID = m_Service.GetTableDetail(nFromID).CurrentOrderID;

			// Moved as the PDA does it: the old table cleared, the free one filled and both linked.
			m_Service.ClearTable(nFromID, nOrderID);
			// The PDA's move sets both links: the order's table and the table's current order. The
			// asserts check each direction.
			m_Service.FullTable(nToID);
			m_Service.SetOrderTable(nOrderID, nToID);
			m_Service.SetTableOrder(nToID, nOrderID);
			Assert.Equal(WS.enumTableStatus.Free, m_Service.GetTableDetail(nFromID).TableStatus);
			Assert.Equal(nOrderID, m_Service.GetTableDetail(nToID).CurrentOrderID);
			Assert.Equal(nToID, m_Service.GetOrderDetail(nOrderID).TableID);

			// Merged as the PDA does it: the carried lines are sent into the occupied table's order.
			int nOtherID = 5;
			// Table 5's held order is cleared at once, so only dish 3 remains to carry over.
			m_Service.DelayOrder(NewOrder(nOtherID), Lines(m_Service, (int)WS.enumOrderDetailStatus.Ordered, 3));
			m_Service.ClearTable(nOtherID, m_Service.GetTableDetail(nOtherID).CurrentOrderID);
			// The merge sends one Printed line for dish 3 into the moved order, which already
			// holds dish 1, giving the two lines asserted.
			m_Service.DelayToPrint(m_Service.GetOrderDetail(nOrderID), Lines(m_Service, (int)WS.enumOrderDetailStatus.Printed, 3));
			Assert.Equal(2, m_Service.GetOrderDetailList(nOrderID).Tables[0].Rows.Count);
			Assert.Equal(WS.enumTableStatus.Free, m_Service.GetTableDetail(nOtherID).TableStatus);
			m_Service.ClearTable(nToID, nOrderID);
		}

		[Fact]
		public void ClearedTableIsFree()
		{
			int nTableID = 6;
			m_Service.AddNewOrder(NewOrder(nTableID), Lines(m_Service, (int)WS.enumOrderDetailStatus.Printed, 1));
			WS.structTable TableObj = m_Service.GetTableDetail(nTableID);
			m_Service.ClearTable(nTableID, TableObj.CurrentOrderID);
			TableObj = m_Service.GetTableDetail(nTableID);
			Assert.Equal(WS.enumTableStatus.Free, TableObj.TableStatus);
			Assert.Equal(0, TableObj.CurrentOrderID);
		}

		/// <summary>
		/// Saves a server name with the config tool's own form (its OK message closed by a timer).
		/// </summary>
		private static void SaveServerName(string strServerName)
		{
			WDSClientConfig.MainForm Form = new WDSClientConfig.MainForm();
			// MainForm_Load, pic_OK_Click and txt_ServerName are private instance members, so
			// reflection needs both Instance and NonPublic.
			BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic;
			// The form is never shown, so its load handler is invoked directly to fill its fields
			// before the name is set.
			typeof(WDSClientConfig.MainForm).GetMethod("MainForm_Load", Flags).Invoke(Form, new object[] { Form, EventArgs.Empty });
			((TextBox)typeof(WDSClientConfig.MainForm).GetField("txt_ServerName", Flags).GetValue(Form)).Text = strServerName;
			// This Windows Forms timer ticks through the UI message loop. Every 200 ms it scans
			// the open forms for the message by its caption and closes it, so the click below can
			// return.
			Timer CloseMessage = new Timer();
			CloseMessage.Interval = 200;
			CloseMessage.Tick += delegate
			{
				foreach (Form Open in Application.OpenForms)
				{
					if (Open.Text == "提示")
					{
						// Stopped before closing so the timer cannot tick again on a closed form;
						// return ends the scan.
						CloseMessage.Stop();
						Open.Close();
						return;
					}
				}
			};
			CloseMessage.Start();
			typeof(WDSClientConfig.MainForm).GetMethod("pic_OK_Click", Flags).Invoke(Form, new object[] { Form, EventArgs.Empty });
		}

		[Fact]
		public void ConfigToolSetsTheServerTheClientTalksTo()
		{
			// The finally puts localhost back even when an assert fails, so the other tests keep
			// reaching the local service.
			try
			{
				SaveServerName(Environment.MachineName);
				WS.WDSWebServiceManage Service = new WS.WDSWebServiceManage();
				// A proxy created after saving picks up the saved name inside the fixed service
				// path.
				Assert.Equal("http://" + Environment.MachineName + "/WDSWebService/WDSWebServiceManage.asmx", Service.Url);
				Assert.NotEmpty(Service.HelloServer());
			}
			finally
			{
				SaveServerName("localhost");
			}
			Assert.Equal("http://localhost/WDSWebService/WDSWebServiceManage.asmx", new WS.WDSWebServiceManage().Url);
		}
	}
}
