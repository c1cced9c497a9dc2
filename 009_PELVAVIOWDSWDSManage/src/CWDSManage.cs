/*
 * Exposes management operations for areas, tables, dish classes, dishes, orders, printers,
 * payments and database backup through one public class. Each method creates a fresh business
 * object (CTableBusiness, CDishClassBusiness, CDishBusiness, COrderBusiness, CPrinterBusiness,
 * CBillBusiness or CDataBaseBusiness), passes its arguments on unchanged and returns that object's
 * result as is. The class has no fields, so nothing is cached or shared between calls. Some
 * methods go straight to CDishDataAccess, skipping the business layer, and the backup and restore
 * methods turn exceptions into a false result.
 */
using System.Data;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSManage
{
	/// <summary>
	/// CWDSManage ©╩╧Щ╤╣╨╥╛ы╠сыЙ
	/// </summary>
	public class CWDSManage
	{
		/// <summary>
		/// Holds no state, so a single kept instance behaves the same as a new one per call.
		/// </summary>
		public CWDSManage()
		{
		}

        #region ╠Мо╛╥╟сха

        /// <summary>
        ///  ©╡╤з╛╥╟от╧╥Й
        /// </summary>
        /// <param name="AreaObj">╛╥╟от╧╥Й</param>
        public void AddArea( structArea AreaObj )
        {
            // A new CTableBusiness is built on each call, as every table and area method here
            // does, so no lower-layer state carries over between calls.
            CTableBusiness TableBiz = new CTableBusiness();
            // Returns void, so no new area ID reaches the caller through this method.
            TableBiz.AddArea(AreaObj);
        }

        /// <summary>
        /// И╙╚Б╛╥╟от╧╥Ь╕
        /// </summary>
        /// <returns></returns>
        public DataTable GetAreaList()
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // The DataTable is handed back exactly as CTableBusiness returns it. This class keeps
            // no copy.
            return TableBiz.ReadAreaList();
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щкп╛╥╟от╧╥Ь╕
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserAreaList()
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // A separate read from GetAreaList; which rows it includes is decided in
            // CTableBusiness.ReadUserAreaList.
            return TableBiz.ReadUserAreaList();
        }

        /// <summary>
        /// ©чнГ╛╥╟от╧╥Й
        /// </summary>
        /// <param name="nAreaID">╛╥╟от╧╥ID</param>
        /// <returns></returns>
        public void ModifyArea(structArea AreaObj)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // AreaObj is forwarded as given, with no check here on its ID or name.
            TableBiz.ModifyArea(AreaObj);
        }

        /// <summary>
        /// ©чнГ╛╥╟от╧╥Й
        /// </summary>
        /// <param name="nAreaID">╛╥╟от╧╥ID</param>
        /// <returns></returns>
        public void DeleteArea(int nAreaID)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // This layer does not check whether the area exists or is still in use by tables; any
            // such rule lives below this class.
            TableBiz.DeleteArea(nAreaID);
        }

        #endregion

        #region ╠Мо©

        #region ╠Мох©Л

        /// <summary>
        /// ╩ЗкьОП©ф╤Б╠Мо╦Ь╕
        /// </summary>
        public DataTable GetAllTableList()
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // Calls the parameterless ReadTableList. The two methods below call overloads that
            // take a status and an area filter.
            return TableBiz.ReadTableList();
        }

        /// <summary>
        /// ╩ЗкьОП©ф╤Б╠Мо╦Ь╕
        /// </summary>
        public DataTable GetClientTable(int nTableStatusID, int nAreaID)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // nTableStatusID is passed as a plain int, so this binds to a different ReadTableList
            // overload from GetTableListByStatus, which casts the status to enumTableStatus first.
            return TableBiz.ReadTableList(nTableStatusID, nAreaID);
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щкп╖╟©ь╖Ы╗щ╠Мо╦Ь╕
        /// </summary>
        public DataTable GetAllTableStatusList()
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // Returns the table status rows from ReadTableStateList; the method names differ, but
            // nothing else is done here.
            return TableBiz.ReadTableStateList();
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щкп╖╟©ь╖Ы╗щ╠Мо╕Б©╥╦Ь╕
        /// </summary>
        public DataTable GetAllTableTypeList()
        {
            CTableBusiness TableBiz = new CTableBusiness();
            return TableBiz.ReadTableTypeList();
        }

        /// <summary>
        /// И╙╚Б╡ъ╕Ы╠Мо╫┤╠м╪ЛкЄ╠╬р╮оЭ╚╓╦Ь╕
        /// </summary>
        public DataTable GetTableListByStatus(int nTableStatusID, int nAreaID)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // Casting an int to enumTableStatus never fails in C#, even for a value that names no
            // member. For example, 99 becomes (enumTableStatus)99 and is passed on unchecked.
            return TableBiz.ReadTableList((enumTableStatus)nTableStatusID, nAreaID);
        }
		
		/// <summary>
		/// И╙╚Б╠Мо©ю╦Ь╕
		/// </summary>
		/// <param name="nTableID">ы╚Мо ID</param>
		/// <returns></returns>
		public structTable GetTableDetail(int nTableID)
		{
			CTableBusiness TableBiz = new CTableBusiness();
			// Looks up by numeric ID. The overload below looks up by string code, and C# picks
			// between the two by the argument's type.
			return TableBiz.ReadTableDetail(nTableID);
        }

        /// <summary>
        /// И╙╚Б╠Мо©ю╦Ь╕
        /// </summary>
        /// <param name="strTableCode">ы╚Мо╗р╠╓</param>
        /// <returns></returns>
        public structTable GetTableDetail(string strTableCode)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // A null argument binds to this string overload, since null cannot convert to int.
            return TableBiz.ReadTableDetail(strTableCode);
        }

		/// <summary>
		/// ©╡╤з╠М╦Ь╕
		/// </summary>
		/// <param name="TableObj">©ий©</param>
		/// <returns>╠Мо</returns>
		public int AddTable( structTable TableObj )
		{
			CTableBusiness TableBiz = new CTableBusiness();
			// Returns the int from CTableBusiness.AddTable unchanged; what 0 or any other value
			// means is set there.
			return TableBiz.AddTable(TableObj);
		}

		/// <summary>
		/// ©чнГ╠Мо║н╨х
		/// </summary>
		/// <param name="TableObj">ы╚Мо╦Ь╕ий©</param>
		/// <returns>╠Мо╗тў╞╖╡╗пкЄ╖Э╠╬╫╙╤Х</returns>
		public int ModifyTable(structTable TableObj)
		{
			CTableBusiness TableBiz = new CTableBusiness();
			// Unlike ModifyArea, this returns an int, taken straight from
			// CTableBusiness.ModifyTable.
			return TableBiz.ModifyTable(TableObj);
        }

        /// <summary>
        /// ©чнГ╠Мо╫┤╠м╪Л
        /// </summary>
        /// <param name="nTableID">ы╚Мо ID</param>
        /// <param name="TableStatus">╫┤╠м╪ЛКw</param>
        /// <returns>╠Мо╗тў╞╖╡╗пкЄ╖Э╠╬╫╙╤Х</returns>
        public void ModifyTableStatus(int nTableID, enumTableStatus TableStatus)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // Takes the typed enum, unlike GetClientTable, so a caller holding an int status ID
            // must cast it before calling.
            TableBiz.ModifyTableStatus(nTableID, TableStatus);
        }

		/// <summary>
		/// ©чнГ╠Мо©╨й╠Мох©Л
		/// </summary>
		/// <param name="nTableID">╠Мо ID</param>
		/// <returns></returns>
		public void DeleteTable(int nTableID)
		{
			CTableBusiness TableBiz = new CTableBusiness();
			// Only the ID is passed. No related orders or status changes are handled in this class
			// before the delete.
			TableBiz.DeleteTable(nTableID);
		}

		/// <summary>
		/// ©ф╤ЭКНе╤╠Мох©Л
		/// </summary>
		/// <param name="nTableID">╠Мо ID</param>
		/// <returns></returns>
		public void ClearTable(int nTableID)
		{
			CTableBusiness TableBiz = new CTableBusiness();
			// Takes only the table ID; the status or order changes this causes are decided in
			// CTableBusiness.ClearTable.
			TableBiz.ClearTable(nTableID);
        }

        /// <summary>
        /// ©ф╤ЭКНе╤╠Мох©Л
        /// </summary>
        /// <param name="nTableID">╠Мо ID</param>
        /// <returns></returns>
        public void OpenTable(int nTableID)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // The counterpart of ClearTable, also keyed only by table ID, with its effect defined
            // in CTableBusiness.OpenTable.
            TableBiz.OpenTable(nTableID);
        }

		#endregion

		#region ╠Мо╫┤╠м╪Л
		#endregion

		#region ╠Мо╕Б©╥

		#endregion
		
		#endregion

		#region ыУ╚Э

		#region Од╚Э╡╝хь

		/// <summary>
		/// И╙╚Б©ь╖Ы╗щкп©ь╖Ы╗щОПОпы╚ЬфЄ╦Ь╕
		/// </summary>
		/// <returns>©ь╖Ы╗щОПОпы╚ЬфЄ╦Ь╕</returns>
		public DataTable GetDishClassList()
		{
			CDishClassBusiness DishClassBiz = new CDishClassBusiness();
			// Dish-class reads and writes go through CDishClassBusiness, which is separate from
			// the CDishBusiness used for individual dishes.
			return DishClassBiz.ReadDishClassList();
        }

        /// <summary>
        /// И╙╚Б©╡ВБ╦╫╕Опу
        /// </summary>
        /// <returns>©╡ВБ╦╫╕Опу</returns>
        public DataTable GetTopDishClass()
        {
            CDishClassBusiness DishClassBiz = new CDishClassBusiness();
            // Pairs with GetDishClassByParentID below, which reads the classes under a given
            // parent ID.
            return DishClassBiz.ReadTopClass();
        }

		/// <summary>
		/// И╙╚Б©ь╖Ы╗щОПОпы╚Ь©ий©
		/// </summary>
		/// <param name="nDishClassID">©ь╖Ы╗щОПОпы╚Ь ID</param>
		/// <returns></returns>
		public structDishClass GetDishClassDetail(int nDishClassID)
		{
			CDishClassBusiness DishClassBiz = new CDishClassBusiness();
			return DishClassBiz.ReadDishClassDetail(nDishClassID);
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щОПОпы╚ЬюЛрр╝пы╚Ь
        /// </summary>
        /// <returns>©ь╖Ы╗щОПОпы╚ЬюЛрр╝пы╚Ь©ий©</returns>
        public DataTable GetDishClassByParentID(int nParentID)
        {
            CDishClassBusiness DishClassBiz = new CDishClassBusiness();
            return DishClassBiz.ReadDishClassListByParent(nParentID);
        }

		/// <summary>
		/// ©чнГ©ь╖Ы╗щОПОпы╚Й
		/// </summary>
		/// <param name="DishClassObj">©ь╖Ы╗щОПОпы╚Ль©ий©</param>
		/// <returns>©ь╖Ы╗щОПОпы╚Ь ID</returns>
		public int AddDishClass( structDishClass DishClassObj, int[] PrinterIDArray )
		{
			CDishClassBusiness DishClassBiz = new CDishClassBusiness();
			// PrinterIDArray is forwarded as given. A null or empty array is not checked here, so
			// how it is handled depends on CDishClassBusiness.
			return DishClassBiz.AddDishClass(DishClassObj, PrinterIDArray);
        }

        /// <summary>
        /// ©чнГ©ь╖Ы╗щОПОпы╚Й
        /// </summary>
        /// <param name="DishClassObj">©ь╖Ы╗щОПОпы╚Ль©ий©</param>
        /// <returns>©ь╖Ы╗щОПОпы╚Ь ID</returns>
        public int ModifyDishClass(structDishClass DishClassObj, int[] PrinterIDArray)
        {
            CDishClassBusiness DishClassBiz = new CDishClassBusiness();
            // Takes the same arguments as AddDishClass and returns the int from ModifyDishClass
            // unchanged.
            return DishClassBiz.ModifyDishClass(DishClassObj, PrinterIDArray);
        }

		/// <summary>
		/// ©чнГ©ь╖Ы╗щОПОпы╚Й
		/// </summary>
		/// <param name="nDishClassID">©ь╖Ы╗щОПОпы╚Ь ID</param>
		/// <returns></returns>
		public void DeleteDishClass(int nDishClassID)
		{
			CDishClassBusiness DishClassBiz = new CDishClassBusiness();
			// This class does no cascading to dishes or printer links before the delete.
			DishClassBiz.DeleteDishClass(nDishClassID);
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щОПОпы╚ЬпЯ
        /// </summary>
        /// <returns>©ь╖Ы╗щОПОпы╚ЬпЯ©ий©</returns>
        public int GetDishClassIDByName(string strDishClassName)
        {
            CDishClassBusiness DishClassBiz = new CDishClassBusiness();
            // A lookup by name, so the result for a name that matches no class, or more than one,
            // depends on ReadDishClassIDByName.
            return DishClassBiz.ReadDishClassIDByName(strDishClassName);
        }

		#endregion

		#region ыУ╚Э╨Х╦╫╕Опу

		/// <summary>
		/// И╙╚ББЦ╨Х╦╫╕Опу
		/// </summary>
		/// <returns>ББЦ╨Х╦╫╕Опу╦Ь╕</returns>
		public DataTable GetBalance()
		{
			CDishClassBusiness DishClassBiz = new CDishClassBusiness();
			// The balance list is read through CDishClassBusiness, not through CBillBusiness.
			return DishClassBiz.ReadBalanceList();
		}
		#endregion

		#region ыУ╚Э╦Ь╕

		/// <summary>
		/// И╙╚Б©ь╖Ы╗щОПы╚ЬY©с©ий©╦Ь╕
		/// </summary>
		/// <param name="nDishClassID">©ь╖Ы╗щОПы╚Ь ID</param>
		/// <returns>©ь╖Ы╗щОПы╚ЬY©с©ий©╦Ь╕з╛сы╚Ь╖ГЄ╓</returns>
		public DataTable GetDishListByDishClass(int nDishClassID)
		{
			CDishBusiness DishBiz = new CDishBusiness();
			// Returns the dishes for a single class ID as a DataTable.
			return DishBiz.ReadDishByDishClass(nDishClassID);
        }

        /// <summary>
        /// И╙╚Б╠мй╪ыУ╚Э╦Ь╕ф╤Б
        /// </summary>
        /// <returns>э╔ЬГ╦Ь╕</returns>
        public DataTable GetDishList()
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // Returns a DataTable through CDishBusiness. Compare GetClientDish below, which
            // returns a DataSet.
            return DishBiz.ReadDishList();
        }

        /// <summary>
        /// И╙╚Б╠мй╪ыУ╚Э╦Ь╕ф╤Б
        /// </summary>
        /// <returns>э╔ЬГ╦Ь╕</returns>
        public DataSet GetClientDish()
        {
            CDishDataAccess DishAccess = new CDishDataAccess();
            // Skips CDishBusiness and returns the DataSet from CDishDataAccess.SelectDish
            // directly, so any business-layer handling that ReadDishList applies is not applied
            // here.
            return DishAccess.SelectDish();
        }

		/// <summary>
		/// ©чнГыУ╚Э©ий©
		/// </summary>
		/// <param name="nDishID">ыУ╚Э</param>
		/// <returns>э╔Ьг╦Ь╕</returns>
		public void DeleteDish(int nDishID)
		{
			CDishBusiness DishBiz = new CDishBusiness();
			// Only the dish ID is sent; whether order details that refer to the dish block the
			// delete is left to the lower layers.
			DishBiz.DeleteDish(nDishID);
		}

		/// <summary>
		/// ©╡╤зыУ╚Э
		/// </summary>
		/// <param name="DishObj">ыУ╚Э©ий©</param>
		/// <returns>э╔ЬГID</returns>
		public int AddDish(structDish DishObj)
		{
			CDishBusiness DishBiz = new CDishBusiness();
			// Returns the int from CDishBusiness.AddDish unchanged.
			return DishBiz.AddDish(DishObj);
        }

        /// <summary>
        /// ©чнГ©ь╖Ы╗щОПОпы╚Й
        /// </summary>
        /// <param name="DishObj">ыУ╚Э©ий©</param>
        /// <returns>э╔ЬГ©ий©</returns>
        public int ModifyDish(structDish DishObj)
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // Returns the int from CDishBusiness.ModifyDish unchanged, as ModifyDishClass does.
            return DishBiz.ModifyDish(DishObj);
        }

		/// <summary>
		/// И╙╚Б╠мй╪ыУ╚Э╦╫╕Опу
		/// </summary>
		/// <returns>э╔Ь╦╫╕Опу╦Ь╕</returns>
		public DataTable GetDishUnitList()
		{
			CDishBusiness DishBiz = new CDishBusiness();
			return DishBiz.ReadAllDishUnit();
        }

        /// <summary>
        /// И╙╚Бы╚Г©
        /// </summary>
        /// <param name="nDishID">э╔ЬГID</param>
        /// <returns>э╔ЬГ©ий©</returns>
        public structDish GetDishDetail(int nDishID)
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // Looks up by ID. The string overload below looks up by dish name, and a null argument
            // binds to that overload.
            return DishBiz.ReadDishDetail(nDishID);
        }

        /// <summary>
        /// И╙╚Бы╚Г©
        /// </summary>
        /// <param name="nDishID">э╔ЬГ©ий©</param>
        /// <returns>э╔ЬГ©ий©</returns>
        public structDish GetDishDetail(string strDishName)
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // How a name that matches no dish, or several dishes, is handled is up to
            // CDishBusiness.ReadDishDetail.
            return DishBiz.ReadDishDetail(strDishName);
        }

		/// <summary>
		/// э╔ЬГ╟щ╨в
		/// </summary>
		/// <param name="nDishID">э╔ЬГID</param>
		/// <returns>э╔Ь©ий©</returns>
		public void LackDish(int nDishID)
		{
			CDishBusiness DishBiz = new CDishBusiness();
			// LackDish and FullDish below form a pair. Each takes only the dish ID and leaves the
			// change it makes to CDishBusiness.
			DishBiz.LackDish(nDishID);
        }

        /// <summary>
        /// э╔ЬГ╟щ╫у
        /// </summary>
        /// <param name="nDishID">э╔ЬГID</param>
        /// <returns>э╔Ь©ий©</returns>
        public void FullDish(int nDishID)
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // The counterpart of LackDish, forwarded the same way.
            DishBiz.FullDish(nDishID);
        }
		#endregion

		#region ыУ╚Э│Щопи╩╦Ь╕

        /// <summary>
        /// И╙╚Бы╚Г╟Й¤╗Ф╦Ь╕
        /// </summary>
        /// <returns>ы╚Г╟Й¤╗Ф╦Ь╕</returns>
        public DataTable GetDishCookTypeList()
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // Cook types are read through CDishBusiness, but the add, delete and modify methods
            // that follow write through CDishDataAccess directly.
            return DishBiz.ReadCookTypeList();
        }

        /// <summary>
        /// ©╡╤зыУ╚Э│Щопи╩
        /// </summary>
        /// <param name="strDishCookTypeName">ыУ╚Г╟Й¤╗Ф╦Ь╕</param>
        public void AddDishCookType(string strDishCookTypeName)
        {
            CDishDataAccess DishAccess = new CDishDataAccess();
            // The name is not checked here for null, empty or duplicate values before it reaches
            // InsertCookType.
            DishAccess.InsertCookType(strDishCookTypeName);
        }

        /// <summary>
        /// ©чнГыУ╚Э│Щопи╩
        /// </summary>
        /// <param name="nDishCookTypeID">ыУ╚Э│Щопи╩ID</param>
        /// <param name="strDishCookTypeName">ыУ╚Э│Щопи╩╦Ь╕</param>
        public void DeleteDishCookType(int nDishCookTypeID)
        {
            CDishDataAccess DishAccess = new CDishDataAccess();
            // Goes straight to the data-access layer, with no check here that the cook type is
            // unused.
            DishAccess.DeleteCookType(nDishCookTypeID);
        }

        /// <summary>
        /// ©чнГыУ╚Э│Щопи╩
        /// </summary>
        /// <param name="nDishCookTypeID">ыУ╚Э│Щопи╩ID</param>
        /// <param name="strDishCookTypeName">ыУ╚Э│Щопи╩╦Ь╕</param>
        public void ModifyDishCookType(int nDishCookTypeID, string strDishCookTypeName)
        {
            CDishDataAccess DishAccess = new CDishDataAccess();
            // The ID selects the row and the string is the new name; both are passed on unchanged.
            DishAccess.UpdateCookType(nDishCookTypeID, strDishCookTypeName);
        }

        /// <summary>
        /// И╙╚Б╠м╦╛гЕи╩╦Ь╕
        /// </summary>
        /// <returns>╠ь©ий©╦Ь╕</returns>
        public DataTable GetDishTasteList()
        {
            CDishBusiness DishBiz = new CDishBusiness();
            // Tastes follow the same split as cook types: reads go through CDishBusiness, writes
            // through CDishDataAccess.
            return DishBiz.ReadTasteList();
        }

		/// <summary>
		/// ©╡╤з╦╛гЕи╩
		/// </summary>
		/// <param name="strTasteName">╦╛гЕи╩╦Ь╕</param>
		/// <returns></returns>
		public void AddDishTaste(string strTasteName)
		{
			CDishDataAccess DishAccess = new CDishDataAccess();
			// As with AddDishCookType, the name is passed on without validation.
			DishAccess.InsertTaste(strTasteName);
        }

        /// <summary>
        /// ©чнГ╦╛гЕи╩
        /// </summary>
        /// <param name="nTasteID">╦╛гЕи╩ ID</param>
        /// <param name="strTasteName">╦╛гЕи╩╦Ь╕</param>
        /// <returns></returns>
        public void ModifyDishTaste(int nTasteID, string strTasteName)
        {
            CDishDataAccess DishAccess = new CDishDataAccess();
            // The ID selects the taste and the string becomes its new name.
            DishAccess.UpdateTaste(nTasteID, strTasteName);
        }

        /// <summary>
        /// ©чнГ╦╛гЕи╩
        /// </summary>
        /// <param name="nTasteID">╦╛гЕи╩ ID</param>
        /// <returns></returns>
        public void DeleteDishTaste(int nTasteID)
        {
            CDishDataAccess DishAccess = new CDishDataAccess();
            // A direct data-access delete, keyed only by taste ID.
            DishAccess.DeleteTaste(nTasteID);
        }
        #endregion

        #endregion

        #region ╠╬р╮

        /// <summary>
        ///  И╙╚Б©ь╖Ы╗щОП╠╬р╮©ий©
        /// </summary>
        /// <param name="nTableID">╠Мо</param>
        /// <returns>╠╬р╮©ий©</returns>
        public structOrder GetOrderDetailByTableID(int nTableID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Finds the order by the table it is on. GetOrderDetailByOrderID below finds it by its
            // own ID, and both return a structOrder.
            return OrderBiz.ReadOrderDetailByTableID(nTableID);
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щОП╠╬р╮©ий©
        /// </summary>
        /// <param name="nOrderID">╠╬р╮</param>
        /// <returns>╠╬р╮©ий©</returns>
        public structOrder GetOrderDetailByOrderID(int nOrderID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            return OrderBiz.ReadOrderDetailByOrderID(nOrderID);
        }

        /// <summary>
        /// И╙╚Б©ь╖Ы╗щОП╠╬р╮ыУ╚ЫЖ╦Ь╕
        /// </summary>
        /// <param name="nOrderID">╠╬р╮ OrderID</param>
        /// <returns>©ь╖Ы╗щОП╠╬р╮ыУ╚ЫЖ╦Ь╕</returns>
        public DataTable GetOrderDetailList(int nOrderID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Returns the order's detail rows as a DataTable, whereas the two methods above return
            // a single structOrder.
            return OrderBiz.ReadOrderDetailList(nOrderID);
        }

        /// <summary>
        /// И╙╚БзВим╚Х╠╬р╮╦Ь╕
        /// </summary>
        /// <returns>╠╬р╮╦Ь╕</returns>
        public DataTable GetOrderList()
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            return OrderBiz.ReadOrderList();
        }

        /// <summary>
        /// ©ф╨╦╗щы╚╠╬р╮
        /// </summary>
        /// <param name="nOrderID">╠╬р╮IDЦЯ</param>
        /// <returns></returns>
        public void BillOrder(int nOrderID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Works on a whole order by order ID. The two methods below work on single detail rows
            // instead.
            OrderBiz.BillOrder(nOrderID);
        }

        /// <summary>
        /// ©ф╨╦╗щы╚╠╬р╮
        /// </summary>
        /// <param name="nOrderDetailID">╠╬р╮IDЦЯ</param>
        /// <returns></returns>
        public void ServingOrderDetail(int nOrderDetailID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Forwards to COrderBusiness.ServingOrder, whose name differs from this method's. The
            // argument is an order detail ID, not an order ID.
            OrderBiz.ServingOrder(nOrderDetailID);
        }

        /// <summary>
        /// ©ф╨╦╗щы╚╠╬р╮
        /// </summary>
        /// <param name="nOrderDetailID">╠╬р╮IDЦЯ</param>
        /// <returns></returns>
        public void UntreadOrderDetail(int nOrderDetailID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Also keyed by one order detail ID, so each call affects one detail row.
            OrderBiz.UntreadOrderDetail(nOrderDetailID);
        }

        /// <summary>
        /// И╙╚Б╠╬р╮╫┤╠м╦Ь╕
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderStatusList()
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            return OrderBiz.ReadOrderStatusList();
        }

        /// <summary>
        /// ©ф╨╦╗щ╠╬р╮
        /// </summary>
        /// <param name="nOrderID">╠╬р╮IDЦЯ</param>
        /// <returns></returns>
        public void CompleteServing(int nOrderID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Marking serving complete is only a status change to enumOrderStatus.Billing, stored
            // as its int value.
            OrderBiz.ModifyOrderStatus(nOrderID, (int)enumOrderStatus.Billing);
        }

        /// <summary>
        /// ©чнГ╠╬р╮
        /// </summary>
        /// <param name="nOrderID">╠╬р╮ IDЦЯ</param>
        /// <returns></returns>
        public void DeleteOrder(int nOrderID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // No table is unlinked here before the delete; any such step belongs to
            // COrderBusiness.
            OrderBiz.DeleteOrder(nOrderID);
        }

        /// <summary>
        /// ©чнГ╠мо╠╬р╮
        /// </summary>
        /// <param name="nTableID">╠Мо IDЦЯ</param>
        /// <param name="nOrderID">╠╬р╮ IDЦЯ</param>
        public void SetTableOrder(int nTableID, int nOrderID)
        {
            CTableBusiness TableBiz = new CTableBusiness();
            // Goes through CTableBusiness. SetOrderTable below goes through COrderBusiness with
            // the arguments in the opposite order, and neither method calls the other.
            TableBiz.SetTableOrder(nTableID, nOrderID);
        }

        /// <summary>
        /// ©чнГ╠╬р╮╖Б╛╫╠Мо
        /// </summary>
        /// <param name="nOrderID">╠╬р╮ IDЦЯ</param>
        /// <param name="nTableID">╠Мо IDЦЯ</param>
        public void SetOrderTable(int nOrderID, int nTableID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Note the argument order: order ID first, then table ID, the reverse of
            // SetTableOrder.
            OrderBiz.SetOrderTable(nOrderID, nTableID);
        }

        /// <summary>
        /// И╙╚Б╠╬р╮явии╦Ь╕
        /// </summary>
        /// <param name="nOrderID">╠╬р╮IDЦЯ</param>
        /// <returns>╠╬р╮явии╦Ь╕</returns>
        public DataTable GetClientOrderDetail(int nOrderID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // A separate read from GetOrderDetailList, served by ReadOrderDetailClient.
            return OrderBiz.ReadOrderDetailClient(nOrderID);
        }

        /// <summary>
        /// ©чнГ©Ь©╟╠╬р╮
        /// </summary>
        /// <param name="nTableID">╠МоID</param>
        public void ModifyOrderTime(int nTableID)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Takes a table ID rather than an order ID and passes it on unchanged.
            OrderBiz.ModifyOrderTime(nTableID);
        }

        /// <summary>
        /// ©╡╤з╠╬р╮╦Ь╕
        /// </summary>
        /// <param name="OrderObj">╠╬р╮©ий©</param>
        /// <param name="DataTableOrderDetail">╠╬р╮явии©щ╚</param>
        public void AddNewOrder(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // AddNewOrder, DelayOrder, DelayToPrint and Hasten share one shape: an order struct
            // plus a DataTable of detail rows, forwarded together without inspection.
            OrderBiz.AddNewOrder(OrderObj, DataTableOrderDetail);
        }

        /// <summary>
        /// ©чнЭы╚╠╬р╮
        /// </summary>
        /// <param name="OrderObj">╠╬р╮©ий©</param>
        /// <param name="DataTableOrderDetail">╠╬р╮явии©щ╚</param>
        public void DelayOrder(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Same arguments as AddNewOrder; the rows in DataTableOrderDetail are not checked
            // here.
            OrderBiz.DelayOrder(OrderObj, DataTableOrderDetail);
        }

        /// <summary>
        /// э╟шй
        /// </summary>
        /// <param name="OrderObj">╠╬р╮©ий©</param>
        /// <param name="DataTableOrderDetail">╠╬р╮явии©щ╚</param>
        public void DelayToPrint(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Also forwards the order and its detail rows as one call.
            OrderBiz.DelayToPrint(OrderObj, DataTableOrderDetail);
        }

        /// <summary>
        /// Од╚Й
        /// </summary>
        /// <param name="OrderObj">╠╬р╮©ий©</param>
        /// <param name="DataTableOrderDetail">╠╬р╮явии©щ╚</param>
        public void Hasten(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            COrderBusiness OrderBiz = new COrderBusiness();
            // Uses the same struct-plus-rows shape as the three methods above.
            OrderBiz.Hasten(OrderObj, DataTableOrderDetail);
        }

        #endregion

        #region ыУ╚Э╟Х
        /// <summary>
        /// И╙╚Б©ь╖Ы╗щОП╦Х
        /// </summary>
        /// <param name="nDishClassID">ы╚ЬфЄID</param>
        /// <returns></returns>
        public DataTable GetPrinterOfDishClass(int nDishClassID)
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            // Reads the printers linked to one dish class, the same links that AddDishClass and
            // ModifyDishClass pass in as PrinterIDArray.
            return PrinterBiz.ReadDishClassPrinter(nDishClassID);
        }

        /// <summary>
        /// И╙╚Б ЩЬ╦Х
        /// </summary>
        /// <returns>ы╚Г╟Й¤╗Ф╦Ь╕</returns>
        public DataTable GetPrinterList()
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            return PrinterBiz.ReadPrinterList();
        }

        /// <summary>
        /// И╙╚БыТ╦Х╖╡╗╫╙╨ы╚Е╬╧╥Ь╕
        /// </summary>
        /// <returns>©ь╖Ы╗щОПы╚Г╟Й¤╗Ф╦Ь╕</returns>
        public DataTable GetPrinterArea(int nPrinterID)
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            // Reads the area rows linked to one printer. AddPrinter and ModifyPrinter supply these
            // as a DataTable.
            return PrinterBiz.ReadPrinterArea(nPrinterID);
        }

        /// <summary>
        /// ©╡╤з╦╫╕Опу╦Х
        /// </summary>
        /// <param name="PrinterObj">╦╫╕Опу©ий©</param>
        public void AddPrinter(structPrinter PrinterObj, DataTable DataTableArea)
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            // The printer struct and its area rows go down together in one call, so the caller
            // builds both before calling.
            PrinterBiz.AddPrinter(PrinterObj, DataTableArea);
        }

        /// <summary>
        /// ©чнГ╦╫╕Опу╦Х
        /// </summary>
        /// <param name="PrinterObj">╦╫╕Опу©ий©</param>
        public void ModifyPrinter(structPrinter PrinterObj, DataTable DataTableArea)
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            // Same two arguments as AddPrinter, forwarded unchanged.
            PrinterBiz.ModifyPrinter(PrinterObj, DataTableArea);
        }

        /// <summary>
        /// ©чнГ╦╫╕Опу╦Х
        /// </summary>
        /// <param name="nPrinterID">╦Х ID</param>
        public void DeletePrinter(int nPrinterID)
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            // Only the printer ID is sent; removing its area or dish-class links is not done in
            // this class.
            PrinterBiz.DeletePrinter(nPrinterID);
        }

        /// <summary>
        /// И╙╚Бы╚Г╦Х©
        /// </summary>
        /// <param name="nPrinterID">╦Х ID</param>
        /// <returns>╦Х©ий©</returns>
        public structPrinter GetPrinterDetail(int nPrinterID)
        {
            CPrinterBusiness PrinterBiz = new CPrinterBusiness();
            // Returns a structPrinter from CPrinterBusiness with no check here for an unknown ID.
            return PrinterBiz.ReadPrinterDetail(nPrinterID);
        }
        #endregion

        #region ╯Ф©ь

        /// <summary>
        /// И╙╚Б╯Ф©ь╫╤╦Ь╕
        /// </summary>
        /// <returns>╯Ф©ь╫╤╦Ь╕</returns>
        public DataTable GetPayMethodList()
        {
            CBillBusiness BillBiz = new CBillBusiness();
            return BillBiz.ReadPayMethodList();
        }

        /// <summary>
        /// ©╡╤з╯Ф©ь╫кбш
        /// </summary>
        /// <param name="strPayMethodName">╯Ф©ь╫кбш</param>
        public void AddPayMethod(string strPayMethodName, int Abate)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Abate is an int passed on as is; no range or unit is checked at this level.
            BillBiz.AddPayMethod(strPayMethodName, Abate);
        }

        /// <summary>
        /// ©чнГ╯Ф©ь╫кбш
        /// </summary>
        /// <param name="strPayMethodName">╯Ф©ь╫кбш</param>
        public void ModifyPayMethod(int nPayMethodID, string strPayMethodName, int Abate)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // The ID selects the payment method; the name and Abate replace the stored values.
            BillBiz.ModifyPayMethod(nPayMethodID, strPayMethodName, Abate);
        }

        /// <summary>
        /// ©чнГ╯Ф©ь╫кбш
        /// </summary>
        /// <param name="strPayMethodName">╯Ф©ь╫кбш</param>
        public void DeletePayMethod(int nPayMethodID)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            BillBiz.DeletePayMethod(nPayMethodID);
        }

        /// <summary>
        /// ©╡╤з╯Ф©ь╦Ь╕
        /// </summary>
        /// <param name="BillObj">╯Ф©ь©ий©</param>
        /// <param name="DataTableBillDetail">╯Ф©ь╬ь╪╬И╙©щ╚</param>
        /// <returns>╯Ф©ь IDЦЯ</returns>
        public int AddBill(structBill BillObj, DataTable DataTableBillDetail)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Returns the int from CBillBusiness.AddBill. It is the only write in the payment
            // methods here that returns a value.
            return BillBiz.AddBill(BillObj, DataTableBillDetail);
        }

        /// <summary>
        ///  И╙╚Б╯Ф©ь╦Ь╕
        /// </summary>
        /// <returns>╯Ф©ь╦Ь╕</returns>
        public DataTable GetBillList()
        {
            CBillBusiness BillBiz = new CBillBusiness();
            return BillBiz.SelectBillList();
        }

        /// <summary>
        ///  И╙╚Б╯Ф©ь©ий©
        /// </summary>
        /// <returns>╯Ф©ь©ий©</returns>
        public structBill GetBillDetail(int nBillID)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Returns a structBill by ID from CBillBusiness.ReadBillDetail.
            return BillBiz.ReadBillDetail(nBillID);
        }

        /// <summary>
        /// И╙╚Б╠к≤╦Из╬пЧ╦Ь╕
        /// </summary>
        /// <returns>╠к≤╦Из╬пЧ╦Ь╕</returns>
        public DataTable GetSpecialPayTypeList()
        {
            CBillBusiness BillBiz = new CBillBusiness();
            return BillBiz.ReadSpecialPayType();
        }

        /// <summary>
        /// И╙╚Б╠к≤╦Ь╕
        /// </summary>
        /// <returns>╠к≤╦Ь╕</returns>
        public DataTable GetSpecialPayList()
        {
            CBillBusiness BillBiz = new CBillBusiness();
            return BillBiz.ReadSpecialPayList();
        }

        /// <summary>
        /// ©╡╤з╠к≤
        /// </summary>
        /// <param name="SpecialPayObj">╠к≤©ий©</param>
        public void AddSpecialPay(structSpecialPay SpecialPayObj)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // The whole structSpecialPay is forwarded; the modify method below takes the same
            // struct.
            BillBiz.AddSpecialPay(SpecialPayObj);
        }

        /// <summary>
        /// ©чнГ╠к≤
        /// </summary>
        /// <param name="SpecialPayObj">╠к≤©ий©</param>
        public void ModifySpecialPay(structSpecialPay SpecialPayObj)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            BillBiz.ModifySpecialPay(SpecialPayObj);
        }

        /// <summary>
        /// ©чнГ╠к≤
        /// </summary>
        /// <param name="nSpecialPayID">╠к≤ ID</param>
        public void DeleteSpecialPay(int nSpecialPayID)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Delete is keyed only by the special pay ID.
            BillBiz.DeleteSpecialPay(nSpecialPayID);
        }

        /// <summary>
        /// ©╡╤з╛з╠к
        /// </summary>
        /// <param name="strBeginTime">╛з╠ккп╩Ф╪Ы</param>
        /// <param name="strEndTime">╛з╠ккп╩Ф╪Ы</param>
        public void AddAnnulus(string strBeginTime, string strEndTime)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Begin and end times are passed as strings, with no parsing or ordering check here. A
            // begin time later than the end time goes through unchanged.
            BillBiz.AddAnnulus(strBeginTime, strEndTime);
        }

        /// <summary>
        /// ©чнГ╛з╠к
        /// </summary>
        /// <param name="strBeginTime">╛з╠ккп╩Ф╪Ы</param>
        /// <param name="strEndTime">╛з╠ккп╩Ф╪Ы</param>
        public void ModifyAnnulus(int nAnnulusID, string strBeginTime, string strEndTime)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Takes the same string times as AddAnnulus, plus the ID of the row to change.
            BillBiz.ModifyAnnulus(nAnnulusID, strBeginTime, strEndTime);
        }

        /// <summary>
        /// ©чнГ╛з╠к
        /// </summary>
        /// <param name="strBeginTime">╛з╠кID</param>
        public void DeleteAnnulus(int nAnnulusID)
        {
            CBillBusiness BillBiz = new CBillBusiness();
            BillBiz.DeleteAnnulus(nAnnulusID);
        }

        /// <summary>
        /// И╙╚Б╛з╠к╦Ь╕
        /// </summary>
        /// <returns>╛з╠к╦Ь╕</returns>
        public DataTable GetAnnulusList()
        {
            CBillBusiness BillBiz = new CBillBusiness();
            // Returns the rows from CBillBusiness.ReadAnnulus unchanged.
            return BillBiz.ReadAnnulus();
        }
        #endregion

		#region нЖ╬о©Ж╗Ф╬осё╖Э

		/// <summary>
		/// ©Ф╬о©Ж╗Ф
		/// </summary>
		/// <param name="ServerName">гАОсх ╥</param>
		/// <returns>ф╧гЕ╛</returns>
		public bool BackupDB(string strServerName,string strPassword)
		{
			// Created before the try, so only the DbBackup call itself is covered by the catch; an
			// exception from this constructor reaches the caller.
			CDataBaseBusiness DBBiz = new CDataBaseBusiness();
            try
            {
            	// Any exception from the backup, of any type, is caught by the bare catch below
            	// and reported only as false. Its message is not kept.
            	DBBiz.DbBackup(strServerName, strPassword);
            }
            catch
            {
                return false;
            }
            // True means only that DbBackup returned without throwing.
            return true;
		}
		/// <summary>
		/// ©Ф╬о╗Ф╬о
		/// </summary>
		/// <param name="ServerName">гАОсх ╥</param>
		/// <returns>ф╧гЕ╛</returns>
		public bool RestoreDB( string strServerName ,string strPassword)
        {
            // As in BackupDB, construction sits outside the try and is not converted to a false
            // result.
            CDataBaseBusiness DBBiz = new CDataBaseBusiness();
            try
            {
                // Every exception from the restore is turned into false, with no message or type
                // passed back.
                DBBiz.DbRestore(strServerName, strPassword);
            }
            catch
            {
                return false;
            }
            // True means only that DbRestore returned without throwing.
            return true;
		}

		#endregion
	}
}
