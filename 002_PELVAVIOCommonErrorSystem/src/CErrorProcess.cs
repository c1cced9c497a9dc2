/*
 * Logs a formatted error to the Windows Application event log, then returns or throws depending on
 * the prompt. The public WriteError builds the text with PrepareErrorMessage, writes it through
 * the private overload, and then picks its outcome.
 */
using System;
using System.Diagnostics;

namespace PELVAVIO.Common.ErrorSystem
{
	public sealed class CErrorProcess
	{
		public CErrorProcess()
		{
		}

		public static void WriteError(string strErrorMessage, string strClassName, string strPrompt)
		{
			try
			{
				WriteError(PrepareErrorMessage(strErrorMessage, strClassName, strPrompt));
			}
			catch(Exception ex)
			{
				throw new Exception("Write error message into EventLog failed! Because: " + ex.Message);
			}

			// Normal return happens only when the prompt is exactly "Catch". Any other non-empty
			// prompt becomes the thrown message, and an empty prompt rethrows the original error
			// text.
			if(strPrompt != "" && strPrompt != "Catch")
			{
				throw new Exception(strPrompt);
			}
			else if(strPrompt == "Catch")
			{
				return;
			}
			throw new Exception(strErrorMessage);
		}
		
		private static void WriteError(string strErrorMessage)
		{
			try
			{
				EventLog myEventLog = new EventLog("Application");
				myEventLog.Source = m_strEventLogSource;
				myEventLog.WriteEntry(strErrorMessage);
			}
			catch(Exception ex)
			{
				throw new Exception("Write error message into EventLog failed! Because: " + ex.Message);
			}

		}

		private static String PrepareErrorMessage(string strErrorMessage, string strClassName, string strFunctionName)
		{
			// The prompt fills the function slot, so ("timeout","CDb","Open") yields:
			// Error:"timeout" occured at Function(Open) in CDb Class.
			return "Error:\"" + strErrorMessage + "\" occured at Function(" + strFunctionName + ") in " + strClassName + " Class";
		}

		private static string m_strEventLogSource = "ExampleCorp";
	}
}
