/*
 * Wraps order and order-detail stored procedures for the management layer. Each method packs its
 * arguments into an object array, runs the named procedure through CSqlHelper on the connection
 * string inherited from CDataAccessBase, and returns what the procedure gives back. No method lets
 * an exception out: each catches it and writes the message, the class name and a method label
 * through CErrorProcess.WriteError. It then returns a default, so readers get a DataSet with no
 * tables, InsertOrder gets 0, and the void methods give the caller no sign of failure. The class
 * declares no fields of its own, so a fresh instance per call is enough.
 */
using System;
using System.Data.SqlClient;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.Common.DataAccess;
using System.Data;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    /// 订单数据逻辑层 
    /// 2004.11.11
    /// </summary>
    public class COrderDataAccess : CDataAccessBase
    {
        /// <summary>
        /// 类构造函数
        /// </summary>
        public COrderDataAccess()
            : base()
        {
        }

        /// <summary>
        /// 查询订单信息
        /// </summary>
        /// <param name="nOrderID"></param>
        internal System.Data.DataSet SelectOrder(int nOrderID, int nTableID)
        {
            // Starts as an empty DataSet with no tables and stays that way if the procedure
            // throws, so a caller reading Tables[0] on it gets an IndexOutOfRangeException rather
            // than an empty table.
            DataSet myDataSet = new DataSet();
            try
            {
                // The values carry no names, only positions, so their order here is what pairs
                // each one with a parameter of OrderListSelect; keep it in step with the procedure
                // when either changes.
                object[] prams = { nOrderID, nTableID };	//参数
                myDataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "OrderListSelect", prams);

            }
            catch (System.Exception exp)
            {
                // The exception is swallowed after logging; the caller sees only the empty DataSet
                // created above.
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectOrder");
            }
            return myDataSet;
        }

        /// <summary>
        /// 添加订单信息
        /// </summary>
        /// <param name="OrderObj"></param>
        internal int InsertOrder(structOrder OrderObj)
        {
            // 0 is both the failure result and what a null scalar converts to, so callers can only
            // treat a positive value as a created order.
            int nReInt = 0;
            try
            {
                // A null OrderTime throws on Trim here, is caught below, and InsertOrder returns 0
                // without running the procedure. OrderStatus is sent as its numeric OrderStatusID,
                // not as the whole object.
                object[] prams = {	OrderObj.TableID,
									OrderObj.OrderTime.Trim(),
									OrderObj.TotalPrice,
									OrderObj.OrderStatus.OrderStatusID,
									OrderObj.PersonCount,
                                    OrderObj.UserID}; //参数

                // The first-row, first-column value of OrderInsert is taken as the new order's id.
                // Convert.ToInt32 turns a null result into 0 and throws on DBNull, which the catch
                // also turns into a 0 return. For example, a scalar of 57 returns 57.
                nReInt = System.Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "OrderInsert", prams));


            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "InsertOrder");
            }
            return nReInt;
        }
        /// <summary>
        /// 修改订单编码
        /// </summary>
        /// <param name="nOrderID"></param>
        /// <param name="strOrderCode"></param>
        internal void UpdateOrderCode(int nOrderID, string strOrderCode)
        {
            try
            {
                // The code is trimmed before it is sent; a null strOrderCode throws a
                // NullReferenceException that the catch logs, so nothing is written.
                object[] prams = {	nOrderID,
									strOrderCode.Trim()	}; //参数

                nOrderID = System.Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "OrderCodeUpdate", prams));


            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UpdateOrderCode");
            }
        }
        /// <summary>
        /// 修改订单信息
        /// </summary>
        /// <param name="OrderObj"></param>
        internal void UpdateOrder(structOrder OrderObj)
        {
            try
            {
                // Unlike InsertOrder, this leads with OrderID to pick the row and sends
                // LastModifyUserID where the insert sends UserID; the other five values keep the
                // insert's order.
                object[] prams = {	OrderObj.OrderID,
									OrderObj.TableID,
									OrderObj.OrderTime.Trim(),
									OrderObj.TotalPrice,
									OrderObj.OrderStatus.OrderStatusID,
									OrderObj.PersonCount,
                                    OrderObj.LastModifyUserID}; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderUpdate", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "InsertOrder");
            }
        }
        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="nOrderID"></param>
        internal void DeleteOrder(int nOrderID)
        {
            try
            {
                // Only the order id goes to OrderDelete; this method does nothing separately about
                // the order's detail rows.
                object[] prams = { nOrderID }; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderDelete", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DeleteOrder");
            }
        }
        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="nOrderID"></param>
        /// <param name="nOrderStatusID"></param>
        internal void UpdateOrderStatus(int nOrderID, int nOrderStatusID)
        {
            try
            {
                // The status is passed as a bare id; no check on the value is made in this code.
                object[] prams = { nOrderID, 
                                   nOrderStatusID }; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderStatusUpdate", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UpdateOrderStatus");
            }
        }
        /// <summary>
        /// 修改订单台位
        /// </summary>
        /// <param name="nOrderID"></param>
        /// <param name="nTablesID"></param>
        internal void SetOrderTable(int nOrderID, int nTablesID)
        {
            try
            {
                // Links the order to another table by id only; this method changes no table
                // status.
                object[] prams = { nOrderID,
                                   nTablesID }; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "SetOrderTable", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UpdateOrderStatus");
            }
        }
        /// <summary>
        /// 修改订单时间
        /// </summary>
        /// <param name="nOrderID"></param>
        /// <param name="strOrderTime"></param>
        internal void UpdateOrderTime(int nOrderID, string strOrderTime)
        {
            try
            {
                // Unlike InsertOrder and UpdateOrder, the time string goes out untrimmed.
                object[] prams = { nOrderID, 
                                   strOrderTime }; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderTimeUpdate", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UpdateOrderTime");
            }
        }
        /// <summary>
        /// 查询订单明细
        /// </summary>
        /// <param name="nOrderID"></param>
        internal System.Data.DataSet SelectOrderDetail(int nOrderID, int nOrderDetailID)
        {
            DataSet myDataSet = new DataSet();
            try
            {
                // Takes both ids and calls OrderDetailSelect; the one-argument overload below
                // calls a different procedure, OrderDetailClientSelect, so the two overloads are
                // not interchangeable.
                object[] prams = { nOrderID, nOrderDetailID };	//参数
                myDataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "OrderDetailSelect", prams);

            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectOrderDetail");
            }
            return myDataSet;
        }

        /// <summary>
        /// 查询订单明细
        /// </summary>
        /// <param name="nOrderID"></param>
        internal System.Data.DataSet SelectOrderDetail(int nOrderID)
        {
            DataSet myDataSet = new DataSet();
            try
            {
                // Same failure rule as the overload above: the error is logged and an empty
                // DataSet without tables is returned.
                object[] prams = { nOrderID };	//参数
                myDataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "OrderDetailClientSelect", prams);

            }
            catch(System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectOrderDetail");
            }
            return myDataSet;
        }
		/// <summary>
		/// 添加订单明细
		/// </summary>
		/// <param name="OrderDetail"></param>
        internal void InsertOrderDetail(structOrderDetail OrderDetail)
        {
            try
            {
                // Ten positional values for OrderDetailInsert. The status is reduced to its
                // OrderDetailStatusID, and CustomerRequire is sent as is, neither trimmed nor
                // checked. Unlike InsertOrder, no id of the new detail row comes back.
                object[] prams = {	
									 OrderDetail.OrderID,
									 OrderDetail.DishID,
									 OrderDetail.DishPrice,
									 OrderDetail.DishQuantity,
									 OrderDetail.DishTotalPrice,
									 OrderDetail.DishCookTypeID,
									 OrderDetail.DishTasteID,
									 OrderDetail.CustomerRequire,
									 OrderDetail.OrderDetailStatus.OrderDetailStatusID,
                                     OrderDetail.OrderDetailTime}; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderDetailInsert", prams);
            }
            catch(System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "InsertOrderDetail");
            }
        }
        /// <summary>
        /// Deletes one detail row identified by both its order id and its detail id through
        /// OrderDetailDelete; errors are logged and not rethrown.
        /// </summary>
        internal void DeleteOrderDetail(int nOrderID,int nOrderDetailID)
        {
            try
            {
                object[] prams = {  nOrderID,
                                    nOrderDetailID}; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderDetailDelete", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DeleteOrderDetail");
            }
        }
		/// <summary>
		/// 更改订单明细状态
		/// </summary>
		/// <param name="nOrderDetailID"></param>
        internal void UpdateOrderDetailStatus(int nOrderDetailID, int nOrderDetailStatusID)
        {
            try
            {
                // Status change for a single detail row; the detail id alone picks the row, and no
                // order id is sent.
                object[] prams = { nOrderDetailID, 
                                   nOrderDetailStatusID }; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "OrderDetailStatusUpdate", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UpdateOrderDetailStatus");
            }
        }

        /// <summary>
        /// 退菜
        /// </summary>
        /// <param name="nOrderDetailID"></param>
        internal void UntreadOrderDetail(int nOrderDetailID)
        {
            try
            {
                // Calls UntreadOrderDetail with just the detail id; this code changes no status or
                // totals itself.
                object[] prams = { nOrderDetailID }; //参数

                CSqlHelper.ExecuteNonQuery(m_ConnectionString,"UntreadOrderDetail",prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UntreadOrderDetail");
            }
        }

		/// <summary>
		/// 读取订单状态信息
		/// </summary>
		/// <param name="nOrderStatusID"></param>
        internal DataSet SelectOrderStatus(int nOrderStatusID)
        {
			DataSet DS = new DataSet();
			try
			{
				object[] prams = {nOrderStatusID };	//参数
				// Same pattern for order statuses: one id is sent, and a failed read returns the
				// empty DataSet above.
				DS = CSqlHelper.ExecuteDataset(this.m_ConnectionString, "OrderStatusSelect", prams);
			}
            catch(System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectOrderStatus");
            }
			return DS;
        }
    }
}
