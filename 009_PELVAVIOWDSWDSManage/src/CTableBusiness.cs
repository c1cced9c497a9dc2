/*
 * Business layer for dining tables and their areas. Each method creates a CTableDataAccess, calls
 * one of its procedures, and returns Tables[0] of the result or a value built from it. Detail
 * reads map the first row into a structTable; the code-based lookup loads the full list, finds the
 * row, and then reads it again by id. AddTable and ModifyTable scan the full list to reject a name
 * already held by another table before writing. OpenTable changes only the status, and the current
 * order is set separately through SetTableOrder.
 */
using System;
using System.Data;
using PELVAVIO.WDS.Common;


namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    /// 台位业务逻辑类
    /// 2004.11.15
    /// </summary>
    public class CTableBusiness
    {
        /// <summary>
        /// 类构造函数
        /// </summary>
        public CTableBusiness()
        {
        }
        /// <summary>
        /// 读取台位列表
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadTableList()
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // All three SelectTable filters are UndefineNumber; the other overloads fill the table
            // id, status or area position instead.
            return TableDataAccess.SelectTable(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
        }
        /// <summary>
        /// 读取台位列表 条件：状态 区域
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadTableList(int nTableStatusID, int nAreaID)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // Unlike the other list readers, this one calls the two-argument SelectTable with
            // status and area, not the three-argument form.
            return TableDataAccess.SelectTable(nTableStatusID, nAreaID).Tables[0];
        }
        /// <summary>
        /// 读取台位列表 条件：状态 区域
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadTableList(enumTableStatus TableStatus, int nAreaID)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // The enum is converted to its int value and sent in the status position, with no
            // table id; ReadTableList(int, int) does the same job through a different SelectTable
            // overload.
            return TableDataAccess.SelectTable(CCommonDeclare.UndefineNumber, Convert.ToInt32(TableStatus), nAreaID).Tables[0];
        }
        /// <summary>
        /// 读取台位列表 条件：区域
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadTableList(int AreaID)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            return TableDataAccess.SelectTable(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber, AreaID).Tables[0];
        }
        /// <summary>
        /// 读取台位状态列表
        /// </summary>
        internal DataTable ReadTableStateList()
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            return TableDataAccess.SelectTableStatus(CCommonDeclare.UndefineNumber).Tables[0];
        }
        /// <summary>
        /// 读取台位类型列表
        /// </summary>
        internal DataTable ReadTableTypeList()
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            return TableDataAccess.SelectTableType(CCommonDeclare.UndefineNumber).Tables[0];
        }
		/// <summary>
		/// 读取台位详细信息
		/// </summary>
		/// <param name="nTableID"></param>
        internal structTable ReadTableDetail(int nTableID)
        {
            structTable TableObj = new structTable();
            try
            {
                DataSet myDataSet = new DataSet();
                CTableDataAccess TableDataAccess = new CTableDataAccess();
                // Table id goes in the first position and the other two filters are left open;
                // only the first returned row is used.
                DataTable DataTableTable = TableDataAccess.SelectTable(nTableID, CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
                if (DataTableTable.Rows.Count != 0)
                {
                    // Fields are filled one by one. If a later column such as CurrentOrderID holds
                    // DBNull, Convert.ToInt32 throws, and the returned struct keeps the fields
                    // already set with defaults for the rest.
                    TableObj.TableID = Convert.ToInt32(DataTableTable.Rows[0]["TableID"]);
					TableObj.TableCode = DataTableTable.Rows[0]["TableCode"].ToString();
                    TableObj.TableName = Convert.ToString(DataTableTable.Rows[0]["TableName"]);
                    TableObj.Area.AreaID = Convert.ToInt32(DataTableTable.Rows[0]["AreaID"]);
                    TableObj.Area.AreaName = DataTableTable.Rows[0]["AreaName"].ToString();
                    TableObj.PersonLimit = Convert.ToInt32(DataTableTable.Rows[0]["PersonLimit"]);
                    // The stored ids are cast straight to the enums without a range check, so an
                    // id with no named member still yields that numeric enum value.
                    TableObj.TableType = (enumTableType)Convert.ToInt32(DataTableTable.Rows[0]["TableTypeID"]);
                    TableObj.TableStatus = (enumTableStatus)Convert.ToInt32(DataTableTable.Rows[0]["TableStatusID"]);
                    TableObj.CurrentOrderID = Convert.ToInt32(DataTableTable.Rows[0]["CurrentOrderID"]);
                }
            }
            catch (System.Exception exp)
            {
                 PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadTableDetail");
            }
            return TableObj;
        }
        /// <summary>
        /// 读取台位详细信息
        /// </summary>
        /// <param name="strTableCode"></param>
        internal structTable ReadTableDetail(string strTableCode)
        {
            structTable TableObj = new structTable();
            try
            {
                DataTable DT = ReadTableList();
                // Quotes are doubled so the code can sit inside a DataTable.Select filter: A'1
                // becomes TableCode = 'A''1'. A null code is treated as the empty string, and only
                // the first matching row is used.
                DataRow[] drs = DT.Select("TableCode = '" + (strTableCode ?? "").Replace("'", "''") + "'");
                if (drs.Length != 0)
                {
                    // The match yields only the TableID; the details are reread through
                    // ReadTableDetail(int), a second query.
                    TableObj = ReadTableDetail(Convert.ToInt32(drs[0]["TableID"]));
                }
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadTableDetail");
            }
            return TableObj;
        }
        /// <summary>
        /// 添加台位信息
        /// </summary>
        /// <param name="TableObj"></param>
        internal int AddTable(structTable TableObj)
        {
            try
            {
                // The duplicate check reads every table first; if this read fails, the error is
                // logged and the insert below still runs.
                DataTable DataTableTable = ReadTableList();
                for (int i = 0; i < DataTableTable.Rows.Count; i++)
                {
                    // Exact, case-sensitive comparison of the stored name with the trimmed new
                    // name; a stored name with surrounding spaces does not match.
                    if (DataTableTable.Rows[i]["TableName"].ToString() == TableObj.TableName.Trim())
                    {
                        // Returns CCommonDeclare.SameObject instead of an id, so callers must
                        // compare the result with it before treating it as a new table id.
                        return CCommonDeclare.SameObject;
                    }

                }
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddTable");
            }
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // The struct goes to InsertTable as given; the name is trimmed here only for the
            // comparison above.
            return TableDataAccess.InsertTable(TableObj);
        }
        /// <summary>
        /// 删除台位信息
        /// </summary>
        /// <param name="nTableID"></param>
        internal void DeleteTable(int nTableID)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            TableDataAccess.DeleteTable(nTableID);

        }
        /// <summary>
        /// 修改台位信息
        /// </summary>
        /// <param name="TableObj"></param>
        internal int ModifyTable(structTable TableObj)
        {
            try
            {
                DataTable DataTableTable = ReadTableList();
                for (int i = 0; i < DataTableTable.Rows.Count; i++)
                {
                    // The table's own row is skipped by comparing TableID, so saving a table under
                    // its current name is allowed.
                    if (DataTableTable.Rows[i]["TableName"].ToString() == TableObj.TableName.Trim() && Convert.ToInt32(DataTableTable.Rows[i]["TableID"]) != TableObj.TableID)
                    {
                        return CCommonDeclare.SameObject;
                    }
                }
                CTableDataAccess TableDataAccess = new CTableDataAccess();
                TableDataAccess.UpdateTable(TableObj);
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ModifyTable");
            }
            // Returned after a successful update and also after a logged failure, so the caller
            // cannot tell the two apart; only SameObject signals a clash.
            return TableObj.TableID;
        }
        /// <summary>
        /// 修改台位状态
        /// </summary>
        /// <param name="nTableID"></param>
        /// <param name="TableStatus"></param>
        internal void ModifyTableStatus(int nTableID, enumTableStatus TableStatus)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            TableDataAccess.UpdateTableStatus(nTableID, Convert.ToInt32(TableStatus));
        }
        /// <summary>
        /// 清台
        /// </summary>
        /// <param name="nTableID"></param>
        internal void ClearTable(int nTableID)
        {
            // Two separate writes with no transaction around them: status becomes Free, then the
            // current order is set to UndefineNumber.
            ModifyTableStatus(nTableID, enumTableStatus.Free);
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            TableDataAccess.SetTableOrder(nTableID, CCommonDeclare.UndefineNumber);

        }
        /// <summary>
        /// 改变台位订单号
        /// </summary>
        internal void SetTableOrder(int nTableID, int nOrderID)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            TableDataAccess.SetTableOrder(nTableID, nOrderID);
            
        }
        /// <summary>
        /// 开台
        /// </summary>
        /// <param name="nTableID"></param>
        internal void OpenTable(int nTableID)
        {
            // Only the status changes to Full; the order link is set separately through
            // SetTableOrder.
            ModifyTableStatus(nTableID, enumTableStatus.Full);

        }
        #region 台位区域
		/// <summary>
		/// 读取区域列表
		/// </summary>
		/// <returns></returns>
        internal DataTable ReadAreaList()
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            return TableDataAccess.SelectArea(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
        }
        /// <summary>
        /// 读取用户的区域列表
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadUserAreaList()
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // Differs from ReadAreaList only in sending 1 instead of UndefineNumber as the second
            // argument to SelectArea.
            return TableDataAccess.SelectArea(CCommonDeclare.UndefineNumber, 1).Tables[0];
        }
		/// <summary>
		/// 添加区域
		/// </summary>
		/// <param name="AreaObj"></param>
        internal void AddArea(structArea AreaObj)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // Unlike AddTable, no name check is made before inserting an area.
            TableDataAccess.InsertArea(AreaObj);
        }
		/// <summary>
		/// 修改区域
		/// </summary>
		/// <param name="AreaObj"></param>
        internal void ModifyArea(structArea AreaObj)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            TableDataAccess.UpdateArea(AreaObj);
        }
		/// <summary>
		/// 删除区域
		/// </summary>
		/// <param name="nAreaID"></param>
        internal int DeleteArea(int nAreaID)
        {
            CTableDataAccess TableDataAccess = new CTableDataAccess();
            // The method returns 0 whatever the delete did; it gives no result of its own.
            TableDataAccess.DeleteArea(nAreaID);
            return 0;
        }
        #endregion
    }
}
