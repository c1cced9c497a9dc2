/*
 * Dish sales queries: a parameterless daily statistic and a statistic over a begin/end time span,
 * both sent through CSqlHelper.ExecuteDataset, with errors logged and an empty DataSet returned on
 * failure.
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
	///菜肴统计访问类。
	/// </summary>
	public class CDish : CDataAccessBase
	{
		public CDish()
		{
		}
		//读取菜肴日统计
		internal DataSet  R_DishSaleDayStat()
		{
			DataSet objResult = new DataSet();
			try
			{
				object[] args = new object[0];
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_DailyDishStat",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_DailyDishStat");
			}
			return objResult;
		}


		//读取菜肴时段统计
		internal DataSet  R_TimeSpanDishStat(string strBeginTime,string strEndTime)
		{
			DataSet objResult = new DataSet();
			try
			{
				// The arguments are positional, so the begin time must stay at index 0 and the end
				// time at index 1; the strings go through without parsing.
				object[] args = new object[2];

				args[0] = strBeginTime;
				args[1] = strEndTime;

				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString,"R_TimeSpanDishStat",args);
			}
			catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"R_TimeSpanDishStat");
			}
			return objResult;
		}
	}
}
