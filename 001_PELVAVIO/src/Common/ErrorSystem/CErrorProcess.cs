using System;

namespace PELVAVIO.Common.ErrorSystem
{
    /// <summary>
    /// This class will process error message.
    /// </summary>
    public sealed class CErrorProcess
    {
        public CErrorProcess()
        {
        }

        /// <summary>
        /// Record messages and pass them on to the caller
        /// </summary>
        public static void WriteError(string strErrorMessage, string strClassName, string strPrompt)
        {
            try
            {
                // strPrompt is passed as the function name, so the logged text names the prompt,
                // or "Catch", where the function should be.
                CErrorProcess.WriteError(CErrorProcess.PrepareErrorMessage(strErrorMessage, strClassName, strPrompt));
            }
            catch (Exception ex)
            {
                // Wraps the inner failure a second time, so the message text repeats the "failed"
                // prefix.
                throw new Exception("Write error message into EventLog failed! Because: " + ex.Message);
            }
            // "Catch" suppresses both throws, so the call only logs. An empty prompt skips this
            // branch and the raw message is thrown next; any other prompt is thrown in its place.
            if (strPrompt != "" && strPrompt != "Catch")
            {
                throw new Exception(strPrompt);
            }
            if (strPrompt != "Catch")
            {
                throw new Exception(strErrorMessage);
            }
        }

        /// <summary>
        /// Write message into EventLog
        /// </summary>
        private static void WriteError(string strErrorMessage)
        {
            try
            {
                System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog("Application");
                // The event source must be registered on the machine for this write to succeed.
                eventLog.Source = m_strEventLogSource;
                // Write an informational entry to the event log.    
                eventLog.WriteEntry(strErrorMessage);
            }
            catch (Exception ex)
            {
                throw new Exception("Write error message into EventLog failed! Because: " + ex.Message);
            }
        }

        private static string PrepareErrorMessage(string strErrorMessage, string strClassName, string strFunctionName)
        {
            // For ("x", "C", "F") this yields: Error:"x" occured at Function(F) in C Class.
            return "Error:\"" + strErrorMessage + "\" occured at Function(" + strFunctionName + ") in " + strClassName + " Class";
        }

        /// <summary>
        /// Contains the source name to write them in the Windows EventLog.
        /// </summary>
        private static string m_strEventLogSource = "PELVAVIODish";
    }
}
