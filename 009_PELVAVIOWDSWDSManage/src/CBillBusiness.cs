/*
 * Billing rules that sit on CBillDataAccess: payment methods, bills, special charges and business
 * periods. The class has no fields, and each method creates its own CBillDataAccess, so no state
 * passes between calls. Most methods hand their arguments straight to the data layer. The list
 * readers pass CCommonDeclare.UndefineNumber where the single-record readers pass a real ID.
 * AddBill is the one multi-step flow: it stamps the times, inserts the bill, gives it a code and
 * writes one detail row per order. It then marks each order billed through COrderBusiness and
 * frees the order's table through CTableBusiness when that table still points at the order.
 */
namespace PELVAVIO.WDS.WDSManage
{
	using System;
	using System.Data;
	using System.Globalization;

	using PELVAVIO.Common.ErrorSystem;
	using PELVAVIO.WDS.Common;

	public class CBillBusiness
	{
		public CBillBusiness()
		{
		}

		#region 支付方式 - 读取支付方式列表
		/// <summary>
		/// 读取支付方式列表
		/// </summary>
		/// <returns>支付方式信息集合</returns>
		internal DataTable ReadPayMethodList()
		{
			CBillDataAccess BillDA = new CBillDataAccess();
			// Tables[0] expects the select to return at least one result table. If the data layer
			// caught an error and handed back its empty DataSet, this indexer throws instead of
			// returning an empty list.
			return BillDA.SelectPayMethod(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 支付方式 - 添加支付方式
		/// <summary>
		/// 添加支付方式
		/// </summary>
		/// <param name="strPayMethodName">支付方式名称</param>
		/// <param name="nAbate">是否打折</param>
		internal void AddPayMethod(string strPayMethodName, int nAbate)
		{
			//添加支付方式
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.InsertPayMethod(strPayMethodName, nAbate);
		}
		#endregion

		#region 支付方式 - 修改支付方式
		/// <summary>
		/// 修改支付方式
		/// </summary>
		/// <param name="nPayMethodID">支付方式编号</param>
		/// <param name="strPayMethodName">支付方式名称</param>
		/// <param name="nAbate">是否打折</param>
		internal void ModifyPayMethod(int nPayMethodID, string strPayMethodName, int nAbate)
		{
			//修改支付方式
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.UpdatePayMethod(nPayMethodID, strPayMethodName, nAbate);
		}
		#endregion

		#region 支付方式 - 删除支付方式
		/// <summary>
		/// 删除支付方式
		/// </summary>
		/// <param name="nPayMethodID">支付方式编号</param>
		internal void DeletePayMethod(int nPayMethodID)
		{
			//删除支付方式
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.DeletePayMethod(nPayMethodID);
		}
		#endregion

		#region 账单 - 添加账单
		/// <summary>
		/// 添加账单
		/// </summary>
		/// <param name="BillObj">账单结构</param>
		/// <param name="DataTableBillDetail">账单明细数据集合</param>
		/// <returns>账单编号</returns>
		internal int AddBill(structBill BillObj, DataTable DataTableBillDetail)
		{
			// The order of steps matters. The bill row must exist before its ID can feed the code
			// and the detail rows, and each detail is written before its order is marked billed
			// and its table released.
			CBillDataAccess BillDA = new CBillDataAccess();
			COrderBusiness OrderBusiness = new COrderBusiness();
			int nBillID = 0;
			try
			{
				// Bills made between midnight and 05:59 are dated to the previous day at 23:59.
				// Example: a bill closed at 02:30 on the 5th gets a BillTime of the 4th at 23:59,
				// in CCommonDeclare.LongDateFormat, while PayTime below still records 02:30 on the
				// 5th.
				if ((DateTime.Now.Hour >= 0) && (DateTime.Now.Hour < 6))
				{
					DateTime dtYesterday = DateTime.Now.AddDays(-1);
					// The date is first built as year/month/day text and parsed back by
					// Convert.ToDateTime, which uses the current culture. It is then reformatted
					// with the invariant culture, so both branches store BillTime in the same
					// layout.
					BillObj.BillTime = dtYesterday.Year + "/" + dtYesterday.Month + "/" + dtYesterday.Day + " 23:59";
					BillObj.BillTime = Convert.ToDateTime(BillObj.BillTime).ToString(CCommonDeclare.LongDateFormat, DateTimeFormatInfo.InvariantInfo);
				}
				else
					BillObj.BillTime = DateTime.Now.ToString(CCommonDeclare.LongDateFormat, DateTimeFormatInfo.InvariantInfo);		//账单时间
				BillObj.PayTime = DateTime.Now.ToString(CCommonDeclare.LongDateFormat, DateTimeFormatInfo.InvariantInfo);			//账单支付时间

				//添加账单
				nBillID = BillDA.InsertBill(BillObj);

				//更新账单编号
				string strBillCode = "BL" + nBillID.ToString().PadLeft(8, '0');
				// The code is BL plus the new ID left-padded with zeros to eight digits: ID 42
				// gives BL00000042. PadLeft never truncates, so ID 123456789 gives BL123456789.
				BillDA.UpdateBillCode(nBillID, strBillCode);

				//添加账单明细
				for (int i = 0; i < DataTableBillDetail.Rows.Count; i++)
				{
					structBillDetail BillDetailObj = new structBillDetail();
					BillDetailObj.BillID = nBillID;
					// Each detail row must carry OrderID and PayMoney columns. A DBNull or
					// non-numeric value makes Convert throw, which sends control to the catch
					// block.
					BillDetailObj.OrderID = Convert.ToInt32(DataTableBillDetail.Rows[i]["OrderID"]);
					BillDetailObj.PayMoney = Convert.ToDecimal(DataTableBillDetail.Rows[i]["PayMoney"]);
					// Every detail copies the bill's adjusted BillTime, so the details of a 02:30
					// bill are also dated 23:59 of the previous day.
					BillDetailObj.BillTime = BillObj.BillTime;
					BillDA.InsertBillDetail(BillDetailObj);

					//修改订单状态
					OrderBusiness.ModifyOrderStatus(BillDetailObj.OrderID, Convert.ToInt32(enumOrderStatus.Billed));

					//释放餐桌
					structOrder OrderObj = OrderBusiness.ReadOrderDetailByOrderID(BillDetailObj.OrderID);
					int nTableID = OrderObj.TableID;
					
					CTableBusiness TableBusiness = new CTableBusiness();
					structTable TableObj = TableBusiness.ReadTableDetail(nTableID);

					//判断餐桌当前订单
					if (TableObj.CurrentOrderID == BillDetailObj.OrderID)
					{
						// The order is read again after ModifyOrderStatus, so the release depends
						// on the status actually stored and not just on the call having been made.
						OrderObj = OrderBusiness.ReadOrderDetailByOrderID(BillDetailObj.OrderID);
						if (OrderObj.OrderStatus.OrderStatusID == Convert.ToInt32(enumOrderStatus.Billed))			//原订单已结帐
						{
							TableBusiness.ModifyTableStatus(nTableID, enumTableStatus.Free);			//表示可以释放
							TableBusiness.SetTableOrder(nTableID, CCommonDeclare.UndefineNumber);		//置空订单
						}
					}				
				}
			}
			catch(Exception exp)
			{
				// The delete uses whatever ID has been assigned so far. If InsertBill had not yet
				// returned, nBillID is still 0.
				BillDA.DeleteBill(nBillID);
				// WriteError logs the error and throws its prompt, so no bill ID is returned.
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddBill"); 
			}
			return nBillID;
		}
		#endregion

		#region 账单 - 删除账单
		/// <summary>
		/// 删除账单
		/// </summary>
		/// <param name="nBillID">账单编号</param>
		internal void DeleteBill(int nBillID)
		{
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.DeleteBill(nBillID);
		}
		#endregion

		#region 账单 - 读取账单列表
		/// <summary>
		/// 读取账单列表
		/// </summary>
		/// <returns>账单信息集合</returns>
		internal DataTable SelectBillList()
		{
			CBillDataAccess BillDA = new CBillDataAccess();
			return BillDA.SelectBill(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 账单 - 读取账单详情
		/// <summary>
		/// 读取账单详情
		/// </summary>
		/// <param name="nBillID">账单编号</param>
		/// <returns>账单结构</returns>
		internal structBill ReadBillDetail(int nBillID)
		{
			// Only the ID, the code, the three money totals and the two times are filled; the
			// other structBill fields keep their defaults. When no row matches, the whole struct
			// comes back at default values.
			CBillDataAccess BillDA = new CBillDataAccess();
			structBill BillObj = new structBill();
			try
			{
				DataTable dtBill = BillDA.SelectBill(nBillID).Tables[0];
				if (dtBill.Rows.Count != 0)
				{
					//账单编号
					BillObj.BillID = Convert.ToInt32(dtBill.Rows[0]["BillID"]);
					//账单编码
					BillObj.BillCode = dtBill.Rows[0]["BillCode"].ToString();
					//账单总金额
					BillObj.TotalMoney = Convert.ToDecimal(dtBill.Rows[0]["TotalMoney"]);
					//账单应支付金额
					BillObj.ShouldPayMoney = Convert.ToDecimal(dtBill.Rows[0]["ShouldPayMoney"]);
					//账单实际支付金额
					BillObj.RealPayMoney = Convert.ToDecimal(dtBill.Rows[0]["RealPayMoney"]);
					//账单时间
					BillObj.BillTime = Convert.ToDateTime(dtBill.Rows[0]["BillTime"]).ToString(CCommonDeclare.LongDateFormat, DateTimeFormatInfo.InvariantInfo);
					//账单支付时间
					if ((dtBill.Rows[0]["PayTime"] != System.DBNull.Value))
						BillObj.PayTime = Convert.ToDateTime(dtBill.Rows[0]["PayTime"]).ToString(CCommonDeclare.LongDateFormat, DateTimeFormatInfo.InvariantInfo);
				}
			}
			catch(Exception exp)
			{
				// If WriteError returns, the partly filled struct is returned, and fields set
				// before the failing column keep their values.
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadBillDetail"); 
			}
			return BillObj;
		}
		#endregion

		#region 特殊费用 - 读取特殊费用类型
		/// <summary>
		/// 读取特殊费用类型
		/// </summary>
		/// <returns>特殊费用类型信息集合</returns>
		internal DataTable ReadSpecialPayType()
		{
			CBillDataAccess BillDA = new CBillDataAccess();
			return BillDA.SelectSpecialPayType(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 特殊费用 - 读取特殊费用列表
		/// <summary>
		/// 读取特殊费用列表
		/// </summary>
		/// <returns>特殊费用信息集合</returns>
		internal DataTable ReadSpecialPayList()
		{
			CBillDataAccess BillDA = new CBillDataAccess();
			return BillDA.SelectSpecialPay(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 特殊费用 - 读取特殊费用详情
		/// <summary>
		/// 读取特殊费用详情
		/// </summary>
		/// <param name="nSpecialPayID">特殊费用编号</param>
		/// <returns>特殊费用结构</returns>
		internal structSpecialPay ReadSpecialPayDetail(int nSpecialPayID)
		{
			// TableID and TableName may be DBNull and are then left at their defaults. Every other
			// column is converted unconditionally, so a DBNull in any of them ends in the catch
			// block.
			structSpecialPay SpecialPayObj = new structSpecialPay();
			try
			{
				CBillDataAccess BillDA = new CBillDataAccess();
				DataTable dtSpecialPay = BillDA.SelectSpecialPay(nSpecialPayID).Tables[0];
				if (dtSpecialPay.Rows.Count != 0)
				{
					//特殊费用编号
					SpecialPayObj.SpecialPayID = Convert.ToInt32(dtSpecialPay.Rows[0]["SpecialPayID"]);
					//特殊费用价格
					SpecialPayObj.SpecialPayPrice = Convert.ToDecimal(dtSpecialPay.Rows[0]["SpecialPayPrice"]);
					//免费额度
					SpecialPayObj.FreeLimit = Convert.ToDecimal(dtSpecialPay.Rows[0]["FreeLimit"]);
					//特殊费用类型编号
					SpecialPayObj.SpecialPayTypeID = Convert.ToInt32(dtSpecialPay.Rows[0]["SpecialPayTypeID"]);
					//特殊费用类型名称
					SpecialPayObj.SpecialPayTypeName = dtSpecialPay.Rows[0]["SpecialPayTypeName"].ToString();
					//餐桌编号
					if ((dtSpecialPay.Rows[0]["TableID"] != System.DBNull.Value))
						SpecialPayObj.TableID = Convert.ToInt32(dtSpecialPay.Rows[0]["TableID"]);
					//餐桌名称
					if ((dtSpecialPay.Rows[0]["TableName"] != System.DBNull.Value))
						SpecialPayObj.TableName = dtSpecialPay.Rows[0]["TableName"].ToString();

					SpecialPayObj.Present = dtSpecialPay.Rows[0]["Present"].ToString();	//备注
				}
			}
			catch(Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadSpecialPayDetail"); 
			}
			return SpecialPayObj;
		}
		#endregion

		#region 特殊费用 - 添加特殊费用
		/// <summary>
		/// 添加特殊费用
		/// </summary>
		/// <param name="SpecailPayObj">特殊费用结构</param>
		internal void AddSpecialPay(structSpecialPay SpecailPayObj)
		{
			//添加特殊费用
			CBillDataAccess BillDA = new CBillDataAccess();
			// InsertSpecialPay returns the new ID, but this method discards it.
			BillDA.InsertSpecialPay(SpecailPayObj);
		}
		#endregion

		#region 特殊费用 - 修改特殊费用
		/// <summary>
		/// 修改特殊费用
		/// </summary>
		/// <param name="SpecailPayObj">特殊费用结构</param>
		internal void ModifySpecialPay(structSpecialPay SpecailPayObj)
		{
			//修改特殊费用
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.UpdateSpecialPay(SpecailPayObj);
		}
		#endregion

		#region 特殊费用 - 删除特殊费用
		/// <summary>
		/// 删除特殊费用
		/// </summary>
		/// <param name="nSpecailPay">特殊费用编号</param>
		internal void DeleteSpecialPay(int nSpecailPay)
		{
			//删除特殊费用
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.DeleteSpecialPay(nSpecailPay);
		}
		#endregion

		#region 营业周期 - 读取营业周期
		/// <summary>
		/// 读取营业周期
		/// </summary>
		/// <returns>营业周期信息集合</returns>
		internal DataTable ReadAnnulus()
		{
			CBillDataAccess BillDA = new CBillDataAccess();
			// SelectAnnulus takes no ID, unlike the other selects, so there is no single-period
			// read here.
			return BillDA.SelectAnnulus().Tables[0];
		}
		#endregion

		#region 营业周期 - 添加营业周期
		/// <summary>
		/// 添加营业周期
		/// </summary>
		/// <param name="strBeginTime">开始时间</param>
		/// <param name="strEndTime">结束时间</param>
		internal void AddAnnulus(string strBeginTime, string strEndTime)
		{
			//添加营业周期
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.InsertAnnulus(strBeginTime, strEndTime);
		}
		#endregion

		#region 营业周期 - 删除营业周期
		/// <summary>
		/// 删除营业周期
		/// </summary>
		/// <param name="nAnnulus">营业周期编号</param>
		internal void DeleteAnnulus(int nAnnulus)
		{
			//删除营业周期
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.DeleteAnnulus(nAnnulus);
		}
		#endregion

		#region 营业周期 - 修改营业周期
		/// <summary>
		/// 修改营业周期
		/// </summary>
		/// <param name="nAnnulus">营业周期编号</param>
		/// <param name="strBeginTime">开始时间</param>
		/// <param name="strEndTime">结束时间</param>
		internal void ModifyAnnulus(int nAnnulus, string strBeginTime, string strEndTime)
		{
			//修改营业周期
			CBillDataAccess BillDA = new CBillDataAccess();
			BillDA.UpdateAnnulus(nAnnulus, strBeginTime, strEndTime);
		}
		#endregion
	}
}
