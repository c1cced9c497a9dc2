/*
 * Exercises ordering, serving, billing and reports directly through the manager and report
 * objects, without the web service. Each test makes tables of its own with NewTable and places
 * orders built from NewOrder and OrderLines. It then checks tables, orders, lines, tickets and
 * bills read back. OrderLines takes each dish's name, price and class from GetDishDetail at a
 * quantity of two, so every line total is twice the dish price. BillTable repeats the checkout
 * page's arithmetic and is shared as internal static.
 */
using System;
using System.Data;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.Report;
using PELVAVIO.WDS.WDSManage;
using Xunit;

namespace WDS.Tests
{
	/// <summary>
	/// Orders, kitchen tickets, serving, billing and reports through CWDSManage and CReport.
	/// The seed rows serve dish classes 2 and 4 and areas 1 and 2 on the CUPS printer "PDF".
	/// </summary>
	public class OrderTests
	{
		private readonly CWDSManage m_Manage = new CWDSManage();

		/// <summary>
		/// Adds a hall table for four guests with a fresh name and returns the ID that AddTable
		/// gives back. Other tests treat an ID above zero as an added row.
		/// </summary>
		private int NewTable(int nAreaID)
		{
			structTable TableObj = new structTable();
			TableObj.TableName = SettingsTests.NewName();
			TableObj.PersonLimit = 4;
			TableObj.TableType = enumTableType.Hall;
			TableObj.Area.AreaID = nAreaID;
			return m_Manage.AddTable(TableObj);
		}

		/// <summary>
		/// The PDA's order-line table (CData.InitialOrderDetail) with one line for each dish.
		/// </summary>
		internal static DataTable OrderLines(int nStatusID, params int[] DishIDs)
		{
			DataTable dt = new DataTable();
			// Same column names and order as the PDA's table, and so the same as what
			// GetClientOrderDetail returns later. Untyped columns store every value as text.
			foreach (string strColumn in new string[] { "DishID", "DishName", "DishQuantity", "DishPrice", "DishTotalPrice",
				"DishClassID", "DishCookTypeID", "DishCookTypeName", "DishTasteID", "DishTasteName", "CustomerRequire",
				"OrderDetailStatusID", "OrderDetailStatusCode", "OrderDetailStatusName", "OrderDetailTime" })
			{
				dt.Columns.Add(strColumn);
			}
			foreach (int nDishID in DishIDs)
			{
				structDish DishObj = new CWDSManage().GetDishDetail(nDishID);
				// The dish at 10 in the report test gives a line total of 20. Cook type 2 and its
				// name, and the customer requirement, are what the stored-line and kitchen-ticket
				// asserts look for.
				dt.Rows.Add(nDishID, DishObj.DishName, 2, DishObj.DishPrice, DishObj.DishPrice * 2, DishObj.DishClass.DishClassID,
					2, "清蒸", 1, "无", "少油", nStatusID, "", "", DateTime.Now.ToString("yyyy/MM/dd HH:mm"));
			}
			return dt;
		}

		private static structOrder NewOrder(int nTableID, decimal dTotalPrice)
		{
			structOrder OrderObj = new structOrder();
			OrderObj.TableID = nTableID;
			OrderObj.PersonCount = 3;
			OrderObj.UserID = 1;
			// The header total is whatever the caller passes; nothing here derives it from the
			// lines.
			OrderObj.TotalPrice = dTotalPrice;
			return OrderObj;
		}

		[Fact]
		public void NewOrderIsStoredFillsTheTableAndPrintsTickets()
		{
			DateTime dtStart = DateTime.Now.AddSeconds(-1);
			int nTableID = NewTable(1);
			m_Manage.AddNewOrder(NewOrder(nTableID, 112m), OrderLines((int)enumOrderDetailStatus.Printed, 1, 3));

			structTable TableObj = m_Manage.GetTableDetail(nTableID);
			Assert.Equal(enumTableStatus.Full, TableObj.TableStatus);
			structOrder OrderObj = m_Manage.GetOrderDetailByOrderID(TableObj.CurrentOrderID);
			// The order code is OD followed by the order ID padded to eight digits, so order 42
			// becomes OD00000042.
			Assert.Equal("OD" + TableObj.CurrentOrderID.ToString().PadLeft(8, '0'), OrderObj.OrderCode);
			Assert.Equal((int)enumOrderStatus.Ordered, OrderObj.OrderStatus.OrderStatusID);
			Assert.Equal("系统管理员", OrderObj.UserName);
			DataTable dtLines = m_Manage.GetOrderDetailList(OrderObj.OrderID);
			Assert.Equal(2, dtLines.Rows.Count);
			// Rows[0] is taken as dish 1's line, so this relies on the list returning lines in the
			// order they were added.
			Assert.Equal("宫保鸡丁", dtLines.Rows[0]["DishName"]);
			Assert.Equal(56m, Convert.ToDecimal(dtLines.Rows[0]["DishTotalPrice"]));
			Assert.Equal("少油", dtLines.Rows[0]["CustomerRequire"]);

			Assert.True(PrintedPdf.Wait(dtStart, OrderObj.OrderCode, TableObj.TableName), "customer ticket");
			// The kitchen ticket must hold the table, the dish name and the cook type name that
			// OrderLines sets.
			Assert.True(PrintedPdf.Wait(dtStart, "上菜", TableObj.TableName, "宫保鸡丁", "清蒸"), "kitchen ticket");

			// An order whose line can't be stored is refused and leaves its table free.
			int nBadTableID = NewTable(1);
			DataTable dtBad = OrderLines((int)enumOrderDetailStatus.Printed, 1);
			// A text price that can't be converted makes storing the line fail. The asserts then
			// expect no trace on the table: it stays free and has no current order.
			dtBad.Rows[0]["DishPrice"] = "x";
			Assert.ThrowsAny<Exception>(() => m_Manage.AddNewOrder(NewOrder(nBadTableID, 28m), dtBad));
			Assert.Equal(enumTableStatus.Free, m_Manage.GetTableDetail(nBadTableID).TableStatus);
			Assert.Equal(0, m_Manage.GetTableDetail(nBadTableID).CurrentOrderID);
		}

		[Fact]
		public void HeldOrderIsSentLaterOnce()
		{
			DateTime dtStart = DateTime.Now.AddSeconds(-1);
			int nTableID = NewTable(2);
			m_Manage.DelayOrder(NewOrder(nTableID, 112m), OrderLines((int)enumOrderDetailStatus.Ordered, 1, 3));
			int nOrderID = m_Manage.GetTableDetail(nTableID).CurrentOrderID;
			structOrder OrderObj = m_Manage.GetOrderDetailByOrderID(nOrderID);
			// Held orders stay in Ordering until their lines are sent.
			Assert.Equal((int)enumOrderStatus.Ordering, OrderObj.OrderStatus.OrderStatusID);

			// As the PDA sends it: the order's lines read back, the held ones marked printed.
			DataTable dtLines = m_Manage.GetClientOrderDetail(nOrderID);
			// The client read-back has the same fifteen columns as OrderLines, so it can be sent
			// back as it stands.
			Assert.Equal(15, dtLines.Columns.Count);
			foreach (DataRow row in dtLines.Rows)
			{
				row["OrderDetailStatusID"] = (int)enumOrderDetailStatus.Printed;
			}
			// Sending the lines as Printed moves the order to Ordered and prints the kitchen
			// ticket; both lines stay, with none duplicated.
			m_Manage.DelayToPrint(OrderObj, dtLines);

			dtLines = m_Manage.GetOrderDetailList(nOrderID);
			Assert.Equal(2, dtLines.Rows.Count);
			Assert.Equal(2, dtLines.Select("OrderDetailStatusID = 4").Length);
			Assert.Equal((int)enumOrderStatus.Ordered, m_Manage.GetOrderDetailByOrderID(nOrderID).OrderStatus.OrderStatusID);
			Assert.True(PrintedPdf.Wait(dtStart, "青岛啤酒"), "kitchen ticket");

			// Hurrying the sent order keeps its two lines.
			m_Manage.Hasten(m_Manage.GetOrderDetailByOrderID(nOrderID), m_Manage.GetClientOrderDetail(nOrderID));
			Assert.Equal(2, m_Manage.GetOrderDetailList(nOrderID).Rows.Count);
			Assert.Equal((int)enumOrderStatus.Hastened, m_Manage.GetOrderDetailByOrderID(nOrderID).OrderStatus.OrderStatusID);
		}

		[Fact]
		public void LinesAreServedOrReturnedThenTheOrderIsComplete()
		{
			int nTableID = NewTable(1);
			m_Manage.AddNewOrder(NewOrder(nTableID, 112m), OrderLines((int)enumOrderDetailStatus.Printed, 1, 3));
			int nOrderID = m_Manage.GetTableDetail(nTableID).CurrentOrderID;
			DataTable dtLines = m_Manage.GetOrderDetailList(nOrderID);

			m_Manage.ServingOrderDetail(Convert.ToInt32(dtLines.Rows[0]["OrderDetailID"]));
			// Returning the second line removes it from the list and takes its total off the
			// order. Only the served line remains, at 56, and it is marked Completed.
			m_Manage.UntreadOrderDetail(Convert.ToInt32(dtLines.Rows[1]["OrderDetailID"]));
			dtLines = m_Manage.GetOrderDetailList(nOrderID);
			Assert.Equal(1, dtLines.Rows.Count);
			Assert.Equal((int)enumOrderDetailStatus.Completed, Convert.ToInt32(dtLines.Rows[0]["OrderDetailStatusID"]));
			Assert.Equal(56m, Convert.ToDecimal(m_Manage.GetOrderList().Select("OrderID = " + nOrderID)[0]["TotalPrice"]));

			// Once no line is left waiting, CompleteServing moves the order to Billing.
			m_Manage.CompleteServing(nOrderID);
			Assert.Equal((int)enumOrderStatus.Billing, m_Manage.GetOrderDetailByOrderID(nOrderID).OrderStatus.OrderStatusID);
		}

		[Fact]
		public void OrderMovesToAnotherTable()
		{
			int nFromID = NewTable(1);
			int nToID = NewTable(1);
			m_Manage.AddNewOrder(NewOrder(nFromID, 56m), OrderLines((int)enumOrderDetailStatus.Printed, 1));
			int nOrderID = m_Manage.GetTableDetail(nFromID).CurrentOrderID;

			// As the PDA moves it: the old table cleared, the new one filled and linked both ways.
			m_Manage.ClearTable(nFromID);
			m_Manage.OpenTable(nToID);
			m_Manage.SetOrderTable(nOrderID, nToID);
			m_Manage.SetTableOrder(nToID, nOrderID);

			Assert.Equal(nToID, m_Manage.GetOrderDetailByOrderID(nOrderID).TableID);
			Assert.Equal(enumTableStatus.Free, m_Manage.GetTableDetail(nFromID).TableStatus);
			Assert.Equal(0, m_Manage.GetTableDetail(nFromID).CurrentOrderID);
			Assert.Equal(nOrderID, m_Manage.GetTableDetail(nToID).CurrentOrderID);
			// TableCode is compared as text with the numeric table ID.
			Assert.Single(m_Manage.GetOrderList().Select("TableCode = '" + nToID + "' AND OrderID = " + nOrderID));
		}

		/// <summary>
		/// Bills the table's current order as the checkout page does, with the pay method's discount.
		/// </summary>
		internal static int BillTable(CWDSManage Manage, int nTableID, int nPayMethodID, decimal dTick)
		{
			// Bills whichever order the table holds now, so the order must already be linked to
			// the table.
			int nOrderID = Manage.GetTableDetail(nTableID).CurrentOrderID;
			decimal dTotal = 0;
			// The total is the sum of the stored line totals, not the header's TotalPrice.
			foreach (DataRow row in Manage.GetOrderDetailList(nOrderID).Rows)
			{
				dTotal += Convert.ToDecimal(row["DishTotalPrice"]);
			}
			// Abate is the percentage to pay, so 80 means 80 percent. An unknown pay method ID
			// leaves Select empty and [0] throws.
			int nAbate = Convert.ToInt32(Manage.GetPayMethodList().Select("PayMethodID = " + nPayMethodID)[0]["Abate"]);
			structBill BillObj = new structBill();
			BillObj.TotalMoney = dTotal;
			// Multiplying before dividing keeps the decimal exact. A total of 72 with Abate 80
			// gives 57.6 to pay and 14.4 off; a tick of 10 makes the real payment 67.6.
			BillObj.ShouldPayMoney = dTotal * nAbate / 100;
			BillObj.AbateMoney = dTotal - BillObj.ShouldPayMoney;
			BillObj.TickMoney = dTick;
			BillObj.RealPayMoney = BillObj.ShouldPayMoney + dTick;
			BillObj.PayMethodID = nPayMethodID;
			BillObj.AnnulusID = 2;
			// One detail row pays the undiscounted total against the single order.
			DataTable dtDetail = new DataTable();
			dtDetail.Columns.Add("OrderID");
			dtDetail.Columns.Add("PayMoney");
			dtDetail.Rows.Add(nOrderID, dTotal);
			return Manage.AddBill(BillObj, dtDetail);
		}

		[Fact]
		public void BillingMarksTheOrderBilledAndFreesTheTable()
		{
			string strPayMethod = SettingsTests.NewName();
			m_Manage.AddPayMethod(strPayMethod, 80);
			int nPayMethodID = SettingsTests.FindID(m_Manage.GetPayMethodList(), "PayMethodName", strPayMethod, "PayMethodID");
			int nTableID = NewTable(1);
			m_Manage.AddNewOrder(NewOrder(nTableID, 112m), OrderLines((int)enumOrderDetailStatus.Printed, 1, 3));
			int nOrderID = m_Manage.GetTableDetail(nTableID).CurrentOrderID;

			int nBillID = BillTable(m_Manage, nTableID, nPayMethodID, 10m);
			structBill BillObj = m_Manage.GetBillDetail(nBillID);
			// Bill codes follow the order code rule with BL in front.
			Assert.Equal("BL" + nBillID.ToString().PadLeft(8, '0'), BillObj.BillCode);
			Assert.Equal(72m, BillObj.TotalMoney);
			Assert.Equal(57.6m, BillObj.ShouldPayMoney);
			Assert.Equal(67.6m, BillObj.RealPayMoney);

			structOrder OrderObj = m_Manage.GetOrderDetailByOrderID(nOrderID);
			Assert.Equal((int)enumOrderStatus.Billed, OrderObj.OrderStatus.OrderStatusID);
			Assert.NotNull(OrderObj.AccountTime);
			Assert.Equal(enumTableStatus.Free, m_Manage.GetTableDetail(nTableID).TableStatus);
			Assert.Equal(0, m_Manage.GetTableDetail(nTableID).CurrentOrderID);

			// An old order billed later leaves the table's new order alone.
			int nNextTableID = NewTable(1);
			m_Manage.AddNewOrder(NewOrder(nNextTableID, 56m), OrderLines((int)enumOrderDetailStatus.Printed, 1));
			int nOldOrderID = m_Manage.GetTableDetail(nNextTableID).CurrentOrderID;
			// A second order on the same table takes over CurrentOrderID; the first stays
			// unbilled.
			m_Manage.AddNewOrder(NewOrder(nNextTableID, 56m), OrderLines((int)enumOrderDetailStatus.Printed, 1));
			int nNewOrderID = m_Manage.GetTableDetail(nNextTableID).CurrentOrderID;
			// The bill's money fields are left at their defaults. Only the detail row ties it to
			// the old order.
			structBill OldBill = new structBill();
			DataTable dtDetail = new DataTable();
			dtDetail.Columns.Add("OrderID");
			dtDetail.Columns.Add("PayMoney");
			dtDetail.Rows.Add(nOldOrderID, 56m);
			m_Manage.AddBill(OldBill, dtDetail);
			// Billing an order that is no longer the table's current one must not free the table
			// or unlink the newer order.
			Assert.Equal(nNewOrderID, m_Manage.GetTableDetail(nNextTableID).CurrentOrderID);
			Assert.Equal(enumTableStatus.Full, m_Manage.GetTableDetail(nNextTableID).TableStatus);
		}

		[Fact]
		public void ReportsAddUpTheBills()
		{
			// A dish of its own, so its sales are this test's alone.
			structDish DishObj = new structDish();
			DishObj.DishCode = new Random().Next(100000, 999999);
			DishObj.DishName = SettingsTests.NewName();
			DishObj.DishPY = "BB";
			DishObj.DishDescription = "";
			DishObj.DishPrice = 10m;
			DishObj.DishUnit.DishUnitID = 1;
			DishObj.DishClass.DishClassID = 4;
			// A new dish in class 4 means its counts in the dish reports come from this test's
			// order alone.
			int nDishID = m_Manage.AddDish(DishObj);
			int nTableID = NewTable(1);
			m_Manage.AddNewOrder(NewOrder(nTableID, 20m), OrderLines((int)enumOrderDetailStatus.Printed, nDishID));
			int nBillID = BillTable(m_Manage, nTableID, 1, 5m);
			// Uses the bill's own recorded day, so the report rows and the filters below agree
			// even across midnight.
			DateTime dtDay = Convert.ToDateTime(m_Manage.GetBillDetail(nBillID).BillTime).Date;
			string strDay = dtDay.ToString("yyyy/MM/dd");

			CReport Report = new CReport();
			DataView dvBills = m_Manage.GetBillList().DefaultView;
			// BillDate is compared as text, so the list must format it as yyyy/MM/dd to match.
			dvBills.RowFilter = "BillDate = '" + strDay + "'";
			decimal dTick = 0, dReal = 0;
			// Sums every bill of that day, other tests' bills included, because the report totals
			// all of them.
			foreach (DataRowView row in dvBills)
			{
				dTick += Convert.ToDecimal(row["TickMoney"]);
				dReal += Convert.ToDecimal(row["RealPayMoney"]);
			}
			DataRow[] Money = Report.EveryDayMoney().Select("OrderDate = '" + strDay + "'");
			Assert.Equal(dTick, Convert.ToDecimal(Money[0]["TickMoney"]));
			Assert.Equal(dReal, Convert.ToDecimal(Report.GetEveryDayMoney().Select("OrderDate = '" + strDay + "'")[0]["RealPayMoney"]));
			// At least 20, since other orders on the same day add to the same row.
			Assert.True(Convert.ToDecimal(Report.GetEveryDayOrderDetail().Select("OrderDate = '" + strDay + "' AND BalanceID = 1")[0]["TotalPrice"]) >= 20m);

			// The dish's single line of quantity 2 gives the count of 2. The range runs from the
			// bill day to the next day.
			Assert.Equal(2, Convert.ToInt32(Report.GetTimeSpanDish(strDay, dtDay.AddDays(1).ToString("yyyy/MM/dd"))
				.Select("DishName = '" + DishObj.DishName + "'")[0]["DishCount"]));
			Assert.Equal(2, Convert.ToInt32(Report.EveryDayDish().Select("OrderDate = '" + strDay + "' AND DishName = '" + DishObj.DishName + "'")[0]["DishCount"]));
			Assert.True(Convert.ToInt32(Report.EveryDayCustomer().Select("OrderDate = '" + strDay + "'")[0]["PersonCount"]) >= 3);
			Assert.Single(Report.EveryMonthCustomer().Select("OrderDate = '" + dtDay.ToString("yyyy/MM") + "'"));
			Assert.True(Convert.ToInt32(Report.EveryDayTableTypeCount().Select("OrderDate = '" + strDay + "' AND TableTypeID = 1")[0]["TableCount"]) >= 1);

			// A fourteen-day span is expected as two week rows, with the second ending on the
			// range's last day.
			DataTable dtWeeks = Report.GetWeekList("2026/11/30", "2026/12/13");
			Assert.Equal(2, dtWeeks.Rows.Count);
			Assert.Equal("2026/12/07", dtWeeks.Rows[1]["BeginDate"]);
			Assert.Equal("2026/12/13", dtWeeks.Rows[1]["EndDate"]);
		}
	}
}
