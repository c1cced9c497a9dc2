/*
 * Base for the report data-access classes: its constructor loads the connection string that every
 * derived query uses, and it also carries the two-argument weekly query R_GetWeek, which CReport
 * calls on a plain instance.
 */
using System;
using System.Data;
using System.Configuration;
using PELVAVIO.Common;
using PELVAVIO.Common.DataAccess;
using PELVAVIO.Common.ErrorSystem;

namespace PELVAVIO.WDS.Report
{
	/// <summary>
	///date:2003-09-02
	///introduce:数据访问基类．
	/// </summary>
	public class CDataAccessBase {
		protected string m_ConnectionString = "";
        
		//----------------------------构造类------------------------------------
		//构造函数
		//从appSettings中读取连接字符，放入m_ConnectionString 
		//--------------------------------------------------------------------------              	
		public CDataAccessBase(){
			// Runs on every construction, including each derived object created per report call;
			// NameValueCollection.Get yields null when the key is absent.
			m_ConnectionString = ConfigurationSettings.AppSettings.Get("ConnectionString");
		}

		#region 自动生成的部分方法

		//自动生成的方法R_GetWeek
		public DataSet R_GetWeek(string strBeginTime,string strEndTime){
			DataSet objResult = new DataSet();
			try{
				// Arguments are positional: the begin time goes first and the end time second, and
				// both strings are passed without parsing.
				object[] args = new object[2];
                
				args[0] = strBeginTime;
				args[1] = strEndTime;
                
				objResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "R_GetWeek", args);
			}catch(Exception e)
			{
				CErrorProcess.WriteError(e.Message,this.GetType().ToString(),"GetWeekList");
			}
			return objResult;
		}
		#endregion
	}
}
