using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using Xunit;
using WS = PELVAVIO.WDS.WDSClient.WDSWebService;

namespace WDS.Tests
{
	/// <summary>
	/// The database installer (008) as its users run it: its exe under the test's X display with
	/// MONO_IOMAP=all, MariaDB's sa login, osql.exe on the PATH as the stand-in stubs/osql, and the sites'
	/// Web.Config files below a folder of the test's own (the installer's current folder); the form is
	/// driven with xdotool.
	/// </summary>
	public class InstallerTests
	{
		private static string Run(string strProgram, string strArguments)
		{
			Process process = Process.Start(new ProcessStartInfo(strProgram, strArguments)
				{ UseShellExecute = false, RedirectStandardOutput = true });
			string strOutput = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return strOutput.Trim();
		}

		private static string Xdotool(string strArguments)
		{
			return Run("xdotool", strArguments);
		}

		/// <summary>
		/// The first shown window whose title is one of the names, as "title window"; "" if none shows.
		/// </summary>
		private static string WaitWindow(params string[] Names)
		{
			for (int nTry = 0; nTry < 150; nTry++)
			{
				string strWindows = Run("sh", "-c 'for w in $(xdotool search --onlyvisible --name .); do echo \"$w $(xdotool getwindowname $w)\"; done'");
				foreach (string strLine in strWindows.Split('\n'))
				{
					string[] Window = strLine.Split(new char[] { ' ' }, 2);
					if (Window.Length == 2 && Array.IndexOf(Names, Window[1]) >= 0)
					{
						return Window[1] + " " + Window[0];
					}
				}
				Thread.Sleep(200);
			}
			return "";
		}

		/// <summary>
		/// Starts the installer, types the server name and password, presses 确定 (Enter) and
		/// returns the title of the message box it shows.
		/// </summary>
		private static string Install(string strRoot, string strServerName, string strPassword)
		{
			ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WDSDataBaseInstall.exe") + "\"");
			Info.UseShellExecute = false;
			Info.WorkingDirectory = strRoot;
			Info.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process Installer = Process.Start(Info);
			try
			{
				string strWindow = WaitWindow("示例无线餐饮管理平台数据库安装向导").Split(' ')[1];
				Thread.Sleep(1000);
				string[] Geometry = Xdotool("getwindowgeometry --shell " + strWindow).Split('\n');
				int nX = Convert.ToInt32(Geometry[1].Substring(2)), nY = Convert.ToInt32(Geometry[2].Substring(2));
				Xdotool("mousemove " + (nX + 340) + " " + (nY + 180) + " click 1");
				Thread.Sleep(300);
				if (strServerName != "")
				{
					Xdotool("type --delay 50 " + strServerName);
				}
				Xdotool("mousemove " + (nX + 340) + " " + (nY + 215) + " click 1");
				Thread.Sleep(300);
				Xdotool("type --delay 50 " + strPassword);
				Xdotool("key Return");
				string strMessage = WaitWindow("成功！", "失败！", "示例无线餐饮管理平台数据安装向导");
				Xdotool("key Return");
				return strMessage.Split(' ')[0];
			}
			finally
			{
				Thread.Sleep(500);
				Installer.Kill();
			}
		}

		[Fact]
		public void InstallerRecreatesTheDatabaseAndWritesBothConnectionStrings()
		{
			WS.WDSWebServiceManage Service = new WS.WDSWebServiceManage();
			string strRoot = Path.Combine(Path.GetTempPath(), "wds-install-" + Guid.NewGuid().ToString("N"));
			string[] Sites = { "WDSAdmin", "WDSWebService" };
			foreach (string strSite in Sites)
			{
				Directory.CreateDirectory(Path.Combine(strRoot, "C:/Inetpub/wwwroot/" + strSite));
				File.WriteAllText(Path.Combine(strRoot, "C:/Inetpub/wwwroot/" + strSite + "/Web.Config"),
					"<configuration><appSettings><add key=\"ConnectionString\" value=\"\" /></appSettings></configuration>");
			}
			// A table taken before the install shows which database the install replaced.
			WS.structOrder OrderObj = new WS.structOrder();
			OrderObj.TableID = 5;
			OrderObj.OrderTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
			OrderObj.OrderStatus = new WS.strucOrderStatus();
			DataSet DataSetLines = new DataSet();
			DataSetLines.Tables.Add().Columns.Add("DishID");
			Service.DelayOrder(OrderObj, DataSetLines);
			Assert.True(Service.GetTableDetail(5).CurrentOrderID != 0, "table taken");

			Assert.Equal("示例无线餐饮管理平台数据安装向导", Install(strRoot, "", "wds"));
			Assert.True(Service.GetTableDetail(5).CurrentOrderID != 0, "nothing installed");
			// Without its table script the install is reported as failed.
			string strScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WDS.sql");
			File.Move(strScript, strScript + ".away");
			try
			{
				Assert.Equal("示例无线餐饮管理平台数据安装向导", Install(strRoot, "localhost", "wds"));
			}
			finally
			{
				File.Move(strScript + ".away", strScript);
			}
			Assert.Equal("成功！", Install(strRoot, "localhost", "wds"));

			Assert.Equal(0, Service.GetTableDetail(5).CurrentOrderID);
			Assert.Equal(1, Service.CheckUser("admin", "1234"));
			Service.LogOut();
			foreach (string strSite in Sites)
			{
				XmlDocument Doc = new XmlDocument();
				Doc.Load(Path.Combine(strRoot, "C:/Inetpub/wwwroot/" + strSite + "/Web.Config"));
				Assert.Equal("server=localhost; user id='sa';password='wds';database=Lorlanix",
					((XmlElement)Doc.SelectSingleNode("//appSettings/add[@key='ConnectionString']")).GetAttribute("value"));
			}
			Directory.Delete(strRoot, true);
		}
	}
}
