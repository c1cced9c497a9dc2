/*
 * Report-facing facade: each public method builds a new data-access object (CCustomer, CDish,
 * CBill or CDataAccessBase), calls one query and returns its first table. No state is shared
 * between calls, and each object reads the connection string again in its constructor.
 */
using System.Data;
using PELVAVIO.Common.ErrorSystem;

namespace PELVAVIO.WDS.Report
{
	/// <summary>
	/// 打印报表生成类。
	/// </summary>
	public class CReport
	{
		public CReport()
		{
		}

		/// <summary>
		/// 读取每日客流量－－返回每日登临客户数和就餐客户数。
		/// </summary>
		/// <returns>每天的登临客户和就餐客户</returns>
		public DataTable EveryDayCustomer()
		{
			//新建一个数据库访问对象
			CCustomer objCustomer = new CCustomer();

			// When the query failed and was only logged, the DataSet has no tables, so Tables[0]
			// throws IndexOutOfRangeException here instead of returning null or an empty table.
			return objCustomer.R_PersonCountStat().Tables[0];
		}
	
		/// <summary>
		//计算最近12个月的月客流量就餐人数和登临人数
		/// </summary>
		public DataTable  EveryMonthCustomer()
		{
			//新建一个数据库访问对象
			CCustomer objCustomer = new CCustomer();

			return objCustomer.R_PersonCountMonthStat().Tables[0];
		}

		/// <summary>
		//读取菜肴日统计
		/// </summary>
		public DataTable  EveryDayDish()
		{
			//新建一个数据库访问对象
			CDish objDish = new CDish();

			// The same table-0 edge case applies to every method in this class.
			return objDish.R_DishSaleDayStat().Tables[0];
		}
		
		/*================================================================
		 * 读取每日营业额－－返回每日总营业额统计。
		 * 返回DataTable
		 * SQL函数名：R_DailyMoneyStat
		 * **************************************************************/ 
		public DataTable  EveryDayMoney()
		{
			//新建一个数据库访问对象
			CBill objBill = new CBill();

			return objBill.R_DailyMoneyStat().Tables[0];
		}

		//一个月内每日的销售额、赠送额、消费人数统计,只返回表1
		public DataTable GetEveryDayMoney()
		{
			//新建一个数据库访问对象
			CBill objBill = new CBill();

			// Only table 0 is returned; any further tables in the result are dropped.
			return objBill.R_DailyMoneyStatOnly().Tables[0];
		}

		//返回包厢类型统计
		public DataTable EveryDayTableTypeCount()
		{
			//新建一个数据库访问对象
			CBill objBill = new CBill();

			return objBill.R_TableTypeState().Tables[0];
		}

		//返回订单信息统计
		public DataTable EveryDayOrderDetail()
		{
			//新建一个数据库访问对象
			CBill objBill = new CBill();

			return objBill.R_OrderDetailState().Tables[0];
		}

		//返回订单信息统计,只返回表１
		public DataTable GetEveryDayOrderDetail()
		{
			//新建一个数据库访问对象
			CBill objBill = new CBill();

			return objBill.R_OrderDetailStateOnly().Tables[0];
		}

		//返回订单特别费用统计
		public DataTable EveryDaySpecial()
		{
			//新建一个数据库访问对象
			CBill objBill = new CBill();

			return objBill.R_SpecialPaySate().Tables[0];
		}

		/// <summary>
		//返回每周生意统计报表 
		/// </summary>
		/// <param name="strBeginTime"></param>
		/// <param name="strEndTime"></param>
		/// <returns></returns>
		public DataTable  GetWeekList(string strBeginTime ,string strEndTime )
		{
			//新建一个数据库访问对象
			CDataAccessBase objTable = new CDataAccessBase();
			//调用数据库接口，返回统计数据
			return objTable.R_GetWeek( strBeginTime , strEndTime).Tables[0];
		}

		/// <summary>
		//按日期时间段读取菜肴时段统计
		/// </summary>
		public DataTable  GetTimeSpanDish(string strBeginTime ,string strEndTime )
		{
			//新建一个数据库访问对象
			CDish objDish = new CDish();

			// The begin and end strings are forwarded unchanged and in that order; nothing is
			// validated or parsed before the database call.
			return objDish.R_TimeSpanDishStat(strBeginTime , strEndTime).Tables[0];
		}
	}
}
