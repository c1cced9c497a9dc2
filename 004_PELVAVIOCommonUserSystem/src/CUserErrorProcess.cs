/*
 * Builds a one-line error text, writes it to the Application event log under a fixed source, and
 * then throws. The exception carries strPrompt when that is not empty; callers in CUserDataAccess
 * always pass their method name there.
 */
using System;
using System.Diagnostics;

namespace PELVAVIO.Common.UserSystem{
	//************************************************************
	//类型名称：通用 - 异常信息处理类
	//创建日期：2003-3-18
	//************************************************************
	public class CUserErrorProcess
	{
		public CUserErrorProcess()
		{
		}
		//=================方法===================

		//-----------------------------------------
		// 方法名称：WriteIntoEventLog
		// 功能描述：将错误信息输入到系统日志中
		//			 然后如果strPrompt不为空
		//			 则将strPrompt作为异常信息抛出
		// 参数说明：strErrorMessage (系统原始错误信息)
		//			ClassName	   (产生错误的类名)
		//			strPrompt	   (作为异常抛出的提示信息)
		// 完成日期：2003-9-6 14:35
		//-----------------------------------------
		internal static void WriteIntoEventLog(string strErrorMessage, string ClassName, string strPrompt)
		{
			try
			{
				//构造错误信息
				string strError = "Error:\""+ strErrorMessage + "\" occured at "+
					ClassName + " Class!" + "Prompt:"+ strPrompt;

				//创建一个EventLog，日志目录为application（程序）
				EventLog log = new EventLog("Application");
				//设置源
				log.Source = "SampleVendorApp";
				//写入日志
				log.WriteEntry(strError);

			}
			catch(Exception ex)
			{
				// A failure to write the entry replaces the original error, and the prompt check
				// below is never reached.
				throw new Exception("Write error message into EventLog failed! Because: " + ex.Message);
			}
			// Only an empty prompt lets the method return normally after logging.
			if(strPrompt !="")
			{
				throw new Exception(strPrompt);
			}
		}
	}
}
