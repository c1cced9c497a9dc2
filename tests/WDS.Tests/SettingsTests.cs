/*
 * Covers the set-up data the programs keep: dish classes, dishes, tables, areas, printers, pay
 * methods, special charges and time periods. Each is created with a fresh name, read back through
 * its list and detail calls, edited and deleted. An Add call returns the new ID, or
 * CCommonDeclare.SameObject when the same object is added twice, and a detail call returns a zero
 * ID after deletion. NewName and FindID are shared with the order tests.
 */
using System;
using System.Data;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using Xunit;

namespace WDS.Tests
{
	/// <summary>
	/// Dishes, tables, areas, printers and pay settings through CWDSManage, as the programs call it.
	/// </summary>
	public class SettingsTests
	{
		private readonly CWDSManage m_Manage = new CWDSManage();

		/// <summary>
		/// A name of its own for each test row; it has no "f", whose ligatures (ff, fi) do not read
		/// back as text from a printed ticket.
		/// </summary>
		internal static string NewName()
		{
			// Takes ten hex digits from a new GUID without hyphens and replaces each f with 9, so
			// 3fa8c1 becomes 39a8c1.
			return Guid.NewGuid().ToString("N").Substring(0, 10).Replace('f', '9');
		}

		internal static int FindID(DataTable dt, string strNameColumn, string strName, string strIDColumn)
		{
			DataRow[] rows = dt.Select(strNameColumn + " = '" + strName + "'");
			// Returns 0 when no row matches; when several do, the first one's ID.
			return rows.Length == 0 ? 0 : Convert.ToInt32(rows[0][strIDColumn]);
		}

		private structDish NewDish(int nDishClassID)
		{
			structDish DishObj = new structDish();
			DishObj.DishCode = new Random().Next(100000, 999999);
			DishObj.DishName = NewName();
			DishObj.DishPY = "CS";
			DishObj.DishDescription = "";
			DishObj.DishPrice = 12.5m;
			DishObj.DishUnit.DishUnitID = 1;
			DishObj.DishClass.DishClassID = nDishClassID;
			DishObj.Abate = 1;
			return DishObj;
		}

		[Fact]
		public void DishClassWithSubClassAndDishIsEditedAndDeleted()
		{
			structDishClass TopObj = new structDishClass();
			TopObj.DishClassName = NewName();
			TopObj.ParentID = CCommonDeclare.TopClass;
			TopObj.BalanceID = (int)enumBalance.Kitchen;
			int nTopID = m_Manage.AddDishClass(TopObj, new int[0]);
			Assert.True(nTopID > 0);
			// Adding the identical class a second time is refused with SameObject.
			Assert.Equal(CCommonDeclare.SameObject, m_Manage.AddDishClass(TopObj, new int[0]));

			structDishClass SubObj = TopObj;
			SubObj.DishClassName = NewName();
			SubObj.ParentID = nTopID;
			int nSubID = m_Manage.AddDishClass(SubObj, new int[0]);
			Assert.Equal(1, m_Manage.GetDishClassByParentID(nTopID).Rows.Count);
			// Passes the ID column as the name column, so this only checks that the new class is
			// among the top classes.
			Assert.Equal(nTopID, FindID(m_Manage.GetTopDishClass(), "DishClassID", nTopID.ToString(), "DishClassID"));

			structDish DishObj = NewDish(nSubID);
			int nDishID = m_Manage.AddDish(DishObj);
			Assert.True(nDishID > 0);
			Assert.Equal(CCommonDeclare.SameObject, m_Manage.AddDish(DishObj));
			DishObj.DishID = nDishID;
			DishObj.DishPrice = 30m;
			DishObj.DishName = NewName();
			// ModifyDish returns the dish's ID when the change is stored.
			Assert.Equal(nDishID, m_Manage.ModifyDish(DishObj));
			structDish ReadObj = m_Manage.GetDishDetail(nDishID);
			Assert.Equal(30m, ReadObj.DishPrice);
			Assert.Equal(SubObj.DishClassName, ReadObj.DishClass.DishClassName);
			// The name overload of GetDishDetail finds the renamed dish.
			Assert.Equal(nDishID, m_Manage.GetDishDetail(DishObj.DishName).DishID);

			SubObj.DishClassID = nSubID;
			SubObj.DishClassName = "改" + SubObj.DishClassName;
			SubObj.Abate = 1;
			m_Manage.ModifyDishClass(SubObj, new int[0]);
			Assert.Equal(SubObj.DishClassName, m_Manage.GetDishClassDetail(nSubID).DishClassName);
			Assert.Equal(1, m_Manage.GetDishClassDetail(nSubID).Abate);

			// Deleting the top class is expected to remove its subclass and that subclass's dish
			// too, as the three zero IDs show.
			m_Manage.DeleteDishClass(nTopID);
			Assert.Equal(0, m_Manage.GetDishClassDetail(nTopID).DishClassID);
			Assert.Equal(0, m_Manage.GetDishClassDetail(nSubID).DishClassID);
			Assert.Equal(0, m_Manage.GetDishDetail(nDishID).DishID);
		}

		[Fact]
		public void DishIsSoldOutAndAvailableAgain()
		{
			int nDishID = m_Manage.AddDish(NewDish(2));
			m_Manage.LackDish(nDishID);
			Assert.Equal((int)enumDishStatus.Lack, m_Manage.GetDishDetail(nDishID).DishStatus.DishStatusID);
			// After LackDish, the client dish list shows the dish with DishStatusID 2.
			Assert.Single(m_Manage.GetClientDish().Tables[0].Select("DishID = " + nDishID + " AND DishStatusID = 2"));
			m_Manage.FullDish(nDishID);
			Assert.Equal((int)enumDishStatus.Normal, m_Manage.GetDishDetail(nDishID).DishStatus.DishStatusID);
		}

		[Fact]
		public void TableIsListedOpenedAndCleared()
		{
			structTable TableObj = new structTable();
			TableObj.TableName = NewName();
			TableObj.PersonLimit = 6;
			TableObj.TableType = enumTableType.Cabby;
			TableObj.Area.AreaID = 2;
			int nTableID = m_Manage.AddTable(TableObj);
			Assert.True(nTableID > 0);
			Assert.Equal(CCommonDeclare.SameObject, m_Manage.AddTable(TableObj));

			// GetClientTable filters by status and area, so the new area-2 table shows up only
			// under area 2.
			DataTable dtFree = m_Manage.GetClientTable((int)enumTableStatus.Free, 2);
			Assert.Single(dtFree.Select("TableID = " + nTableID));
			Assert.Empty(m_Manage.GetClientTable((int)enumTableStatus.Free, 1).Select("TableID = " + nTableID));

			m_Manage.OpenTable(nTableID);
			// Any order ID can be linked this way; 77 is only read back through the string
			// overload of GetTableDetail.
			m_Manage.SetTableOrder(nTableID, 77);
			structTable ReadObj = m_Manage.GetTableDetail(nTableID.ToString());
			Assert.Equal(enumTableStatus.Full, ReadObj.TableStatus);
			Assert.Equal(77, ReadObj.CurrentOrderID);
			Assert.Equal("包厢区", ReadObj.Area.AreaName);
			Assert.Single(m_Manage.GetClientTable((int)enumTableStatus.Full, 2).Select("TableID = " + nTableID));

			m_Manage.ClearTable(nTableID);
			ReadObj = m_Manage.GetTableDetail(nTableID);
			Assert.Equal(enumTableStatus.Free, ReadObj.TableStatus);
			Assert.Equal(0, ReadObj.CurrentOrderID);

			TableObj.TableID = nTableID;
			TableObj.TableName = "101";
			// Renaming to a name another table already uses is refused with SameObject.
			Assert.Equal(CCommonDeclare.SameObject, m_Manage.ModifyTable(TableObj));
			m_Manage.DeleteTable(nTableID);
			Assert.Equal(0, m_Manage.GetTableDetail(nTableID).TableID);
		}

		[Fact]
		public void PrinterServesItsAreasAndDishClasses()
		{
			structArea AreaObj = new structArea();
			AreaObj.AreaName = NewName();
			AreaObj.UserArea = 0;
			// AddArea's result is not used; the new ID is found by name. UserArea 0 keeps the area
			// out of the user area list.
			m_Manage.AddArea(AreaObj);
			int nAreaID = FindID(m_Manage.GetAreaList(), "AreaName", AreaObj.AreaName, "AreaID");
			Assert.True(nAreaID > 0);
			Assert.Equal(0, FindID(m_Manage.GetUserAreaList(), "AreaName", AreaObj.AreaName, "AreaID"));

			structPrinter PrinterObj = new structPrinter();
			PrinterObj.PrinterName = NewName();
			DataTable dtArea = new DataTable();
			dtArea.Columns.Add("AreaID");
			dtArea.Rows.Add(1);
			dtArea.Rows.Add(nAreaID);
			// The area table links the printer to area 1 and the new area, giving the two rows
			// asserted.
			m_Manage.AddPrinter(PrinterObj, dtArea);
			int nPrinterID = FindID(m_Manage.GetPrinterList(), "PrinterName", PrinterObj.PrinterName, "PrinterID");
			Assert.Equal(2, m_Manage.GetPrinterArea(nPrinterID).Rows.Count);

			structDishClass ClassObj = new structDishClass();
			ClassObj.DishClassName = NewName();
			ClassObj.ParentID = CCommonDeclare.TopClass;
			ClassObj.BalanceID = 1;
			int nClassID = m_Manage.AddDishClass(ClassObj, new int[] { nPrinterID });
			Assert.Equal(nPrinterID, Convert.ToInt32(m_Manage.GetPrinterOfDishClass(nClassID).Rows[0]["PrinterID"]));

			// Deleting the area drops its printer link and leaves only area 1's row.
			m_Manage.DeleteArea(nAreaID);
			Assert.Equal("大厅", m_Manage.GetPrinterArea(nPrinterID).Rows[0]["AreaName"]);
			PrinterObj.PrinterID = nPrinterID;
			PrinterObj.PrinterIP = "127.0.0.1";
			dtArea.Rows.Clear();
			dtArea.Rows.Add(2);
			// ModifyPrinter replaces the printer's areas with those in dtArea, now only area 2.
			m_Manage.ModifyPrinter(PrinterObj, dtArea);
			Assert.Equal("127.0.0.1", m_Manage.GetPrinterDetail(nPrinterID).PrinterIP);
			Assert.Equal("包厢区", m_Manage.GetPrinterArea(nPrinterID).Rows[0]["AreaName"]);

			m_Manage.DeletePrinter(nPrinterID);
			// Deleting the printer also removes its link to the dish class.
			Assert.Equal(0, m_Manage.GetPrinterOfDishClass(nClassID).Rows.Count);
			Assert.Equal(0, m_Manage.GetPrinterDetail(nPrinterID).PrinterID);
		}

		[Fact]
		public void PayMethodAndSpecialChargeAreKept()
		{
			string strName = NewName();
			m_Manage.AddPayMethod(strName, 90);
			int nPayMethodID = FindID(m_Manage.GetPayMethodList(), "PayMethodName", strName, "PayMethodID");
			m_Manage.ModifyPayMethod(nPayMethodID, strName, 85);
			Assert.Equal(85, Convert.ToInt32(m_Manage.GetPayMethodList().Select("PayMethodID = " + nPayMethodID)[0]["Abate"]));
			m_Manage.DeletePayMethod(nPayMethodID);
			Assert.Equal(0, FindID(m_Manage.GetPayMethodList(), "PayMethodName", strName, "PayMethodID"));

			structSpecialPay SpecialPayObj = new structSpecialPay();
			SpecialPayObj.SpecialPayPrice = 50m;
			SpecialPayObj.FreeLimit = 500m;
			SpecialPayObj.SpecialPayTypeID = 1;
			// Table 5 is a seed table, whose name the listing joins in below.
			SpecialPayObj.TableID = 5;
			SpecialPayObj.Present = NewName();
			m_Manage.AddSpecialPay(SpecialPayObj);
			DataRow row = m_Manage.GetSpecialPayList().Select("Present = '" + SpecialPayObj.Present + "'")[0];
			Assert.Equal("牡丹厅", row["TableName"]);
			Assert.Equal("按时收费", row["SpecialPayTypeName"]);
			SpecialPayObj.SpecialPayID = Convert.ToInt32(row["SpecialPayID"]);
			SpecialPayObj.SpecialPayTypeID = 2;
			m_Manage.ModifySpecialPay(SpecialPayObj);
			Assert.Equal(2, Convert.ToInt32(m_Manage.GetSpecialPayList().Select("SpecialPayID = " + SpecialPayObj.SpecialPayID)[0]["SpecialPayTypeID"]));
			m_Manage.DeleteSpecialPay(SpecialPayObj.SpecialPayID);
			Assert.Empty(m_Manage.GetSpecialPayList().Select("SpecialPayID = " + SpecialPayObj.SpecialPayID));

			// Time period 4 is edited, deleted and edited again. The final assert expects the row
			// and its name to be there after the delete, and it ends with the 22:00 to 2:00 times.
			m_Manage.ModifyAnnulus(4, "21:00", "3:00");
			Assert.Equal("21:00", m_Manage.GetAnnulusList().Select("AnnulusID = 4")[0]["BeginTime"]);
			m_Manage.DeleteAnnulus(4);
			m_Manage.ModifyAnnulus(4, "22:00", "2:00");
			Assert.Equal("夜宵", m_Manage.GetAnnulusList().Select("AnnulusID = 4")[0]["AnnulusName"]);
		}
	}
}
