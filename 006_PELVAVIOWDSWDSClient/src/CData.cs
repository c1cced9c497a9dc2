/*
 * Keeps the client's shared session state in internal static fields, so any code in the assembly
 * reads and replaces them directly: the current order, table and dish records, plus DataTables for
 * areas, tables, dishes, dish classes, cook types, tastes and the order detail being edited.
 * InitialOrderDetail gives the detail table its columns. ClearData swaps in fresh order, table and
 * detail objects and reruns that setup. The Convert methods flatten the dish and area tables into
 * name arrays. CClientDeclare only exposes fixed panel counts and date format strings.
 */
using System.Data;

namespace PELVAVIO.WDS.WDSClient
{
	public class CData
	{
        internal static WDSWebService.structOrder OrderObj = new WDSWebService.structOrder();
		internal static DataTable DataTableArea=new DataTable();
		internal static WDSWebService.structTable TableObj = new WDSWebService.structTable();
		internal static DataTable DataTableOrderDetail=new DataTable();
		internal static WDSWebService.structDish DishObj = new WDSWebService.structDish();
		internal static DataTable DataTableTable=new DataTable();
		internal static int NowArea=0;
		internal static int UserID=0;
		internal static int TableAction=0;
		internal static string[] DishArray = new string[0];
		internal static string[] AreaArray = new string[0];
		internal static DataTable DataTableDishClass = new DataTable();
		internal static DataTable DataTableDish = new DataTable();
		internal static DataTable DataTableCookType = new DataTable();
		internal static DataTable DataTableTaste = new DataTable();
		public CData()
		{
		}
		/// <summary>
		/// Columns are added by name only, so each one is a string column. Adding the same names to
		/// a table that already has them throws, so this must run once per DataTable instance.
		/// </summary>
		internal static void InitialOrderDetail()
		{
			DataTableOrderDetail.Columns.Add("DishID");
			DataTableOrderDetail.Columns.Add("DishName");
			DataTableOrderDetail.Columns.Add("DishQuantity");
			DataTableOrderDetail.Columns.Add("DishPrice");
			DataTableOrderDetail.Columns.Add("DishTotalPrice");
			DataTableOrderDetail.Columns.Add("DishClassID");
			DataTableOrderDetail.Columns.Add("DishCookTypeID");
			DataTableOrderDetail.Columns.Add("DishCookTypeName");
			DataTableOrderDetail.Columns.Add("DishTasteID");
			DataTableOrderDetail.Columns.Add("DishTasteName");
			DataTableOrderDetail.Columns.Add("CustomerRequire");
			//经理可以退菜，需要状态
			DataTableOrderDetail.Columns.Add("OrderDetailStatusID");
			DataTableOrderDetail.Columns.Add("OrderDetailStatusCode");
			DataTableOrderDetail.Columns.Add("OrderDetailStatusName");
			//经理点菜需要菜品确定时间
			DataTableOrderDetail.Columns.Add("OrderDetailTime");
		}
		/// <summary>
		/// Rebuilds the array in row order, so DishArray[i] is the name from row i of
		/// DataTableDish, and an empty table gives an empty array. A table with no DishName column
		/// throws here.
		/// </summary>
		internal static void ConvertDish()
		{
			DishArray=new string[DataTableDish.Rows.Count];
			for (int i=0;i<DataTableDish.Rows.Count;i++)
				DishArray[i]=DataTableDish.Rows[i]["DishName"].ToString();
		}
		internal static void ConvertArea()
		{
			AreaArray=new string[DataTableArea.Rows.Count];
			for (int i=0;i<DataTableArea.Rows.Count;i++)
				AreaArray[i]=DataTableArea.Rows[i]["AreaName"].ToString();
		}
		/// <summary>
		/// The new DataTable is created before InitialOrderDetail so the columns go onto an empty
		/// table. The lookup tables, UserID and NowArea are left as they are.
		/// </summary>
		internal static void ClearData()
		{
			OrderObj = new WDSWebService.structOrder();
			TableObj = new WDSWebService.structTable();
			DataTableOrderDetail = new DataTable();
			InitialOrderDetail();
		}

	}
	public class CClientDeclare
	{
		private const int nDefaultPanelPoint = 5;
		private const int nDefaultPanelTableCount = 12;
		private const int nDefaultPanelClassCount = 20;
		private const string strLongDateFormat="yyyy/MM/dd HH:mm";
		private const string strShortDateFormat="yyyy/MM/dd";
		public static int ClassCount
		{
			get
			{
				return nDefaultPanelClassCount;
			}
		}
		public static string LongDateFormat
		{
			get
			{
				return strLongDateFormat;
			}
		}
		public static string ShortDateFormat
		{
			get
			{
				return strShortDateFormat;
			}
		}
		public static int TableCount
		{
			get
			{
				return nDefaultPanelTableCount;
			}
		}
		public static int DefaultPanelPoint
		{
			get
			{
				return nDefaultPanelPoint;
			}
		}
	}
}
