/*
 * Data layer for bills, payment methods, special charges and business periods. Each data method
 * packs its arguments into an object array and runs one named stored procedure through CSqlHelper,
 * using the m_ConnectionString inherited from CDataAccessBase. Selects return a DataSet, inserts
 * of bills and special charges return the new ID from ExecuteScalar, and the rest return nothing.
 * Each method catches any exception and passes its message, the type name and the method name to
 * CErrorProcess.WriteError. If that call returns, selects yield an empty DataSet with no tables
 * and the ID-returning inserts yield 0.
 */
namespace PELVAVIO.WDS.WDSManage
{
	using System;
	using System.Data;

	using PELVAVIO.Common.DataAccess;
	using PELVAVIO.Common.ErrorSystem;
	using PELVAVIO.WDS.Common;
	
	/// <summary>
	/// Derives from CDataAccessBase to get m_ConnectionString, which the base constructor loads
	/// before any method here runs.
	/// </summary>
	public class CBillDataAccess:CDataAccessBase
	{
		#region CBillDataAccess
		public CBillDataAccess()
		{
		}
		#endregion

		#region 支付方式 - 读取支付方式
		/// <summary>
		/// 读取支付方式
		/// </summary>
		/// <param name="nPayMethodID">支付方式编号</param>
		/// <returns>支付方式信息集合</returns>
		internal DataSet SelectPayMethod(int nPayMethodID)
		{
			// The DataSet starts empty, so a caught failure still returns a non-null object. It
			// holds no tables, though, so callers that read Tables[0] throw.
			DataSet ds = new DataSet();
			try
			{
				// The values are positional: their order must match the stored procedure's
				// parameter order. Adding or reordering a parameter means changing this array and
				// the procedure together.
				object [] objs = {
					 nPayMethodID
				 };

				ds =  CSqlHelper.ExecuteDataset(m_ConnectionString, "PayMethodSelect", objs);
			}
			catch (Exception exp)
			{
				// WriteError receives only the message text, not the exception, so the stack trace
				// and inner exception are not passed on.
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "SelectPayMethod"); 
			}
			return ds;
		}
		#endregion

		#region 支付方式 - 添加支付方式
		/// <summary>
		/// 添加支付方式
		/// </summary>
		/// <param name="strPayMethodName">支付方式名称</param>
		/// <param name="nAbate">是否打折</param>
		internal void InsertPayMethod(string strPayMethodName, int nAbate)
		{
			try
			{
				// nAbate goes to the procedure as a plain int flag; nothing here limits its value.
				object [] objs = {
					 strPayMethodName,
					 nAbate
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "PayMethodInsert", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "InsertPayMethod"); 
			}
		}
		#endregion

		#region 支付方式 - 修改支付方式
		/// <summary>
		/// 修改支付方式
		/// </summary>
		/// <param name="nPayMethodID">支付方式编号</param>
		/// <param name="strPayMethodName">支付方式名称</param>
		/// <param name="nAbate">是否打折</param>
		internal void UpdatePayMethod(int nPayMethodID, string strPayMethodName, int nAbate)
		{
			try
			{
				object [] objs = {
					 nPayMethodID,
					 strPayMethodName,
					 nAbate
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "PayMethodUpdate", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "UpdatePayMethod"); 
			}
		}
		#endregion

		#region 支付方式 - 删除支付方式
		/// <summary>
		/// 删除支付方式
		/// </summary>
		/// <param name="nPayMethodID">支付方式编号</param>
		internal void DeletePayMethod(int nPayMethodID)
		{
			try
			{
				object [] objs = {
					 nPayMethodID
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "PayMethodDelete", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "DeletePayMethod"); 
			}
		}
		#endregion

		#region 账单 - 添加账单
		/// <summary>
		/// 添加账单
		/// </summary>
		/// <param name="BillObj">账单结构</param>
		/// <returns>账单编号</returns>
		internal int InsertBill(structBill BillObj)
		{
			// nBillID stays 0 if the insert fails and WriteError returns. Convert.ToInt32 also
			// gives 0 when ExecuteScalar returns null.
			int nBillID = 0;
			try
			{
				// Fourteen values in this fixed order. BillTime and PayTime are strings already
				// formatted by AddBill, and the money fields and IDs go in as the struct holds
				// them.
				object [] objs = {
					 BillObj.BillTime,
					 BillObj.PayTime, 
					 BillObj.TotalMoney, 
					 BillObj.ShouldPayMoney, 
					 BillObj.RealPayMoney, 
					 BillObj.PayMethodID, 
					 BillObj.OtherMoney,
					 BillObj.SpecialPayMoney,
					 BillObj.TickMoney,
					 BillObj.FreeMoney,
					 BillObj.AbateMoney,
					 BillObj.SpecialPayTypeID,
					 BillObj.FreeLimit,
					 BillObj.AnnulusID
				 };

				// BillInsert runs through ExecuteScalar, so the new ID must come back as the first
				// column of the first row. A DBNull there makes Convert.ToInt32 throw, and the
				// catch block runs.
				nBillID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "BillInsert", objs));
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "InsertBill"); 
			}

			return nBillID;
		}
		#endregion

		#region 账单 - 修改账单编码
		/// <summary>
		/// 修改账单编码
		/// </summary>
		/// <param name="nBillID">账单编号</param>
		/// <param name="strBillCode">账单编码</param>
		internal void UpdateBillCode(int nBillID, string strBillCode)
		{
			try
			{
				object [] objs = {
					 nBillID, 
					 strBillCode
				 };

				// BillCodeUpdate is called right after InsertBill, because the code is built from
				// the ID that the insert returned.
				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "BillCodeUpdate", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "UpdateBillCode"); 
			}
		}
		#endregion

		#region 账单 - 添加账单明细
		/// <summary>
		/// 添加账单明细
		/// </summary>
		/// <param name="BillDetailObj">账单明细结构</param>
		internal void InsertBillDetail(structBillDetail BillDetailObj)
		{
			try
			{
				// BillTime here is the bill's adjusted time, not the moment the detail row is
				// written.
				object [] objs = {
					 BillDetailObj.BillID, 
					 BillDetailObj.OrderID, 
					 BillDetailObj.PayMoney,
					 BillDetailObj.BillTime
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "BillDetailInsert", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "InsertBillDetail"); 
			}
		}
		#endregion

		#region 账单 - 读取账单
		/// <summary>
		/// 读取账单
		/// </summary>
		/// <param name="nBillID">账单编号</param>
		/// <returns>账单信息集合</returns>
		internal DataSet SelectBill(int nBillID)
		{
			DataSet ds = new DataSet();
			try
			{
				object [] objs = {
					 nBillID
				 };

				// BillSelect serves both ReadBillDetail, with a real ID, and SelectBillList, with
				// CCommonDeclare.UndefineNumber.
				ds =  CSqlHelper.ExecuteDataset(m_ConnectionString, "BillSelect", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "SelectBill"); 
			}
			return ds;
		}
		#endregion

		#region 账单 - 删除账单
		/// <summary>
		/// 删除账单
		/// </summary>
		/// <param name="nBillID">账单编号</param>
		internal void DeleteBill(int nBillID)
		{
			try
			{
				object [] objs = {
					 nBillID
				 };

				// BillDelete is also the cleanup step AddBill runs when a later step of creating a
				// bill throws.
				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "BillDelete", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "DeleteBill"); 
			}
		}
		#endregion

		#region 特殊费用 - 读取特殊费用类型
		/// <summary>
		/// 读取特殊费用类型
		/// </summary>
		/// <param name="nSpecialPayTypeID">特殊费用类型编号</param>
		/// <returns>特殊费用类型信息集合</returns>
		internal DataSet SelectSpecialPayType(int nSpecialPayTypeID)
		{
			DataSet ds = new DataSet();
			try
			{
				object [] objs = {
					 nSpecialPayTypeID
				 };

				ds =  CSqlHelper.ExecuteDataset(m_ConnectionString, "SpecialPayTypeSelect", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "SelectSpecialPayType"); 
			}
			return ds;
		}
		#endregion

		#region 特殊费用 - 添加特殊费用
		/// <summary>
		/// 添加特殊费用
		/// </summary>
		/// <param name="SpecialPayObj">特殊费用结构</param>
		internal int InsertSpecialPay(structSpecialPay SpecialPayObj)
		{
			int nSpecialPayID = 0;
			try
			{
				// SpecialPayInsert takes these five values and no ID; SpecialPayUpdate below takes
				// the same five with SpecialPayID in front.
				object [] objs = {
					 SpecialPayObj.SpecialPayPrice, 
					 SpecialPayObj.FreeLimit, 
					 SpecialPayObj.SpecialPayTypeID,
					 SpecialPayObj.TableID,
					 SpecialPayObj.Present
				 };

				// The returned ID is ignored by CBillBusiness.AddSpecialPay.
				nSpecialPayID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "SpecialPayInsert", objs));
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "InsertSpecialPay"); 
			}
			return nSpecialPayID;
		}
		#endregion

		#region 特殊费用 - 修改特殊费用
		/// <summary>
		/// 修改特殊费用
		/// </summary>
		/// <param name="SpecialPayObj">特殊费用结构</param>
		internal void UpdateSpecialPay(structSpecialPay SpecialPayObj)
		{
			try
			{
				object [] objs = {
					 SpecialPayObj.SpecialPayID, 
					 SpecialPayObj.SpecialPayPrice, 
					 SpecialPayObj.FreeLimit, 
					 SpecialPayObj.SpecialPayTypeID, 
					 SpecialPayObj.TableID, 
					 SpecialPayObj.Present
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "SpecialPayUpdate", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "UpdateSpecialPay"); 
			}
		}
		#endregion

		#region 特殊费用 - 删除特殊费用
		/// <summary>
		/// 删除特殊费用
		/// </summary>
		/// <param name="nSpecialPayID">特殊费用编号</param>
		internal void DeleteSpecialPay(int nSpecialPayID)
		{
			try
			{
				object [] objs = {
					 nSpecialPayID
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "SpecialPayDelete", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "DeleteSpecialPay"); 
			}
		}
		#endregion

		#region 特殊费用 - 读取特殊费用
		/// <summary>
		/// 读取特殊费用
		/// </summary>
		/// <param name="nSpecialPayID">特殊费用编号</param>
		/// <returns>特殊费用信息集合</returns>
		internal DataSet SelectSpecialPay(int nSpecialPayID)
		{
			DataSet ds = new DataSet();
			try
			{
				object [] objs = {
					 nSpecialPayID
				 };

				// ReadSpecialPayDetail reads the type name and table name columns from this
				// result, and treats the table columns as possibly DBNull.
				ds =  CSqlHelper.ExecuteDataset(m_ConnectionString, "SpecialPaySelect", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "SelectSpecialPay"); 
			}
			return ds;
		}
		#endregion

		#region 营业周期 - 添加营业周期
		/// <summary>
		/// 添加营业周期
		/// </summary>
		/// <param name="strBeginTime">开始时间</param>
		/// <param name="strEndTime">结束时间</param>
		internal void InsertAnnulus(string strBeginTime, string strEndTime)
		{
			try
			{
				// Begin and end times go in as strings exactly as the caller passed them; no
				// parsing or range check is done here.
				object [] objs = {
					 strBeginTime,
					 strEndTime
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "AnnulusInsert", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "InsertAnnulus"); 
			}
		}
		#endregion

		#region 营业周期 - 修改营业周期
		/// <summary>
		/// 修改营业周期
		/// </summary>
		/// <param name="nAnnulusID">营业周期编号</param>
		/// <param name="strBeginTime">开始时间</param>
		/// <param name="strEndTime">结束时间</param>
		internal void UpdateAnnulus(int nAnnulusID, string strBeginTime, string strEndTime)
		{
			try
			{
				object [] objs = {
					 nAnnulusID,
					 strBeginTime,
					 strEndTime
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "AnnulusUpdate", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "UpdateAnnulus"); 
			}
		}
		#endregion

		#region 营业周期 - 删除营业周期
		/// <summary>
		/// 删除营业周期
		/// </summary>
		/// <param name="nAnnulusID">营业周期编号</param>
		internal void DeleteAnnulus(int nAnnulusID)
		{
			try
			{
				object [] objs = {
					 nAnnulusID
				 };

				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "AnnulusDelete", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "DeleteAnnulus"); 
			}
		}
		#endregion

		#region 营业周期 - 读取营业周期
		/// <summary>
		/// 读取营业周期
		/// </summary>
		/// <returns>营业周期信息集合</returns>
		internal DataSet SelectAnnulus()
		{
			DataSet ds = new DataSet();
			try
			{
				// An empty array, because AnnulusSelect is called with no parameters, unlike the
				// other selects.
				object [] objs = {};

				ds =  CSqlHelper.ExecuteDataset(m_ConnectionString, "AnnulusSelect", objs);
			}
			catch (Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(),  "SelectAnnulus"); 
			}
			return ds;
		}
		#endregion
	}
}
