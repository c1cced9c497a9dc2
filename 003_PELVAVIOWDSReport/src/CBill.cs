/*
 * Each method runs one parameterless database report command by name through
 * CSqlHelper.ExecuteDataset, using the connection string that the base constructor loads, and
 * returns the resulting DataSet. Any exception is logged through CErrorProcess.WriteError with the
 * runtime type name and a label, then swallowed, so callers get an empty DataSet with no tables
 * instead of an exception. CReport creates a fresh instance for each call and reads table 0 of the
 * result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.Common.DataAccess;
namespace PELVAVIO.WDS.Report
{
	/// <summary>
	/// 2002年3月12日
	/// 账单访问类。
	/// 受影响的系统模块：查询、汇总
	/// </summary>
	public class CBill : CDataAccessBase
	{
		/// <summary>
		/// Relies on the implicit base constructor to load m_ConnectionString from configuration
		/// before any query runs.
		/// </summary>
		public CBill()
		{
		}
				
		//订单日期查询接口
		internal DataSet  R_DailyMoneyStat()
		{
			DataSet objResult = new DataSet();
			try
			{
				// An empty argument array means the command is invoked with no parameters.
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_DailyMoneyStat",args);
			}
			catch(Exception e)
			{
				// If ExecuteDataset throws, objResult still holds the empty DataSet created above,
				// and that is what gets returned.
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_DailyMoneyState");
			}
			return objResult;
		}

		//一个月内每日的销售额、赠送额、消费人数统计,只返回表1
		internal DataSet  R_DailyMoneyStatOnly()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_DailyMoneyStatOnly",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_DailyMoneyStatOnly");
			}
			return objResult;
		}

		//返回包厢类型的统计
		internal DataSet  R_TableTypeState()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_TableTypeState",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_DailyMoneyState");
			}
			return objResult;
		}

		//返回订单信息统计
		internal DataSet  R_OrderDetailState()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_OrderDetailState",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_OrderDetailState");
			}
			return objResult;
		}

		//只返回订单信息统计
		internal DataSet  R_OrderDetailStateOnly()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_OrderDetailStateOnly",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_OrderDetailStateOnly");
			}
			return objResult;
		}

		//返回订单特别费用统计
		internal DataSet  R_SpecialPaySate()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_SpecialPaySate",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_SpecialPaySate");
			}
			return objResult;
		}
	}
}
