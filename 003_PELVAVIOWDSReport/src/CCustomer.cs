/*
 * Two parameterless report queries on visitor counts, one per day and one per month, each run
 * through CSqlHelper.ExecuteDataset with the inherited connection string; a failure is logged and
 * yields an empty DataSet.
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
	/// 客流量访问类。
	/// 受影响的系统模块：查询、汇总
	/// </summary>
	public class CCustomer : CDataAccessBase
	{
		public CCustomer()
		{
		}
		/*================================================================
		 * 读取每日客流量－－返回每日登临客户数和就餐客户数。
		 * SQL函数名：R_PersonCountDayStat
		 * **************************************************************/ 
		internal DataSet  R_PersonCountStat()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				// The command name differs from the method name, so a search for the method name
				// will not find the database routine.
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_PersonCountDayStat",args);
			}
			catch(Exception e)
			{
				// The runtime type name is passed as the source, so an instance of a subclass
				// would log under its own name.
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_PersonCountStat");
			}
			return objResult;
		}
		
		/*================================================================
		 * 读取每个月的客流量－－计算最近12个月的月客流量就餐人数和登临人数
		 * SQL函数名：R_PersonCountMonthStat
		 * **************************************************************/ 
		internal DataSet  R_PersonCountMonthStat()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_PersonCountMonthStat",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"ReadEveryMonthCustomer");
			}
			return objResult;
		}
	}
}
