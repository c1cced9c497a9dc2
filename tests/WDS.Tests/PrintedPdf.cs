using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace WDS.Tests
{
	/// <summary>
	/// The tickets printed on the CUPS printer "PDF" (cups-pdf writes them to ~/PDF).
	/// </summary>
	internal static class PrintedPdf
	{
		/// <summary>
		/// Waits for cups-pdf to write a PDF newer than dtSince whose text holds every string.
		/// </summary>
		internal static bool Wait(DateTime dtSince, params string[] Texts)
		{
			string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			for (int nTry = 0; nTry < 60; nTry++)
			{
				if (Directory.Exists(strFolder))
				{
					foreach (string strFile in Directory.GetFiles(strFolder, "*.pdf"))
					{
						if (File.GetLastWriteTime(strFile) < dtSince)
						{
							continue;
						}
						Process process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + strFile + "\" -")
							{ UseShellExecute = false, RedirectStandardOutput = true });
						string strText = process.StandardOutput.ReadToEnd();
						process.WaitForExit();
						if (Array.TrueForAll(Texts, s => strText.Contains(s)))
						{
							return true;
						}
					}
				}
				Thread.Sleep(500);
			}
			return false;
		}
	}
}
