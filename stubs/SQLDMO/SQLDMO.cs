// Stand-in for SQL-DMO (SQL Server's management library), which has no package here.
// Only the members that 009's CDataBaseBusiness calls; the backup and restore are done for
// real by MariaDB's own clients, mariadb-dump and mysql, on the database that is named.
using System;
using System.Diagnostics;
using System.IO;

namespace SQLDMO
{
	public enum SQLDMO_BACKUP_TYPE
	{
		SQLDMOBackup_Database = 0
	}

	public enum SQLDMO_RESTORE_TYPE
	{
		SQLDMORestore_Database = 0
	}

	/// <summary>
	/// The server a backup or restore runs on: the login is checked at Connect.
	/// </summary>
	public class SQLServer
	{
		public bool LoginSecure;
		private string m_strServer, m_strLogin, m_strPassword;

		public void Connect(object ServerName, object Login, object Password)
		{
			m_strServer = Convert.ToString(ServerName);
			m_strLogin = Convert.ToString(Login);
			m_strPassword = Convert.ToString(Password);
			Run("mysql", "-e \"SELECT 1\"", null, null);
		}

		public void DisConnect()
		{
			m_strServer = null;
		}

		/// <summary>
		/// Runs a MariaDB client as the connected login; its standard input and output are
		/// read from and written to the given files.
		/// </summary>
		internal void Run(string strProgram, string strArguments, string strInputFile, string strOutputFile)
		{
			if (m_strServer == null)
			{
				throw new InvalidOperationException("Not connected to a server.");
			}
			ProcessStartInfo info = new ProcessStartInfo(strProgram,
				"-h \"" + m_strServer + "\" -u \"" + m_strLogin + "\" " + strArguments);
			info.EnvironmentVariables["MYSQL_PWD"] = m_strPassword;
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			using (Process process = Process.Start(info))
			{
				System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
				if (strInputFile != null)
				{
					using (FileStream input = File.OpenRead(strInputFile))
					{
						input.CopyTo(process.StandardInput.BaseStream);
					}
				}
				process.StandardInput.Close();
				if (strOutputFile != null)
				{
					using (FileStream output = File.Create(strOutputFile))
					{
						process.StandardOutput.BaseStream.CopyTo(output);
					}
				}
				else
				{
					process.StandardOutput.ReadToEnd();
				}
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new Exception(strProgram + " failed: " + error.Result);
				}
			}
		}
	}

	public class SQLServerClass : SQLServer
	{
	}

	public class Backup
	{
		public SQLDMO_BACKUP_TYPE Action;
		public string Database;
		public string Files;
		public string BackupSetName;
		public string BackupSetDescription;
		public bool Initialize;

		/// <summary>
		/// Writes the whole database, its tables, rows and procedures, to the file (its folder made
		/// when missing, as the server's drive would have it).
		/// </summary>
		public void SQLBackup(SQLServer Server)
		{
			string strFolder = Path.GetDirectoryName(Files);
			if (strFolder != "")
			{
				Directory.CreateDirectory(strFolder);
			}
			Server.Run("mariadb-dump", "--routines --single-transaction \"" + Database + "\"", null, Files);
		}
	}

	public class BackupClass : Backup
	{
	}

	public class Restore
	{
		public SQLDMO_RESTORE_TYPE Action;
		public string Database;
		public string Files;
		public int FileNumber;
		public bool ReplaceDatabase;

		/// <summary>
		/// Loads the file written by SQLBackup into the database, replacing it when asked; a file
		/// that can't be read leaves the database as it is.
		/// </summary>
		public void SQLRestore(SQLServer Server)
		{
			File.OpenRead(Files).Close();
			if (ReplaceDatabase)
			{
				Server.Run("mysql", "-e \"DROP DATABASE IF EXISTS `" + Database + "`; CREATE DATABASE `" + Database + "`\"", null, null);
			}
			Server.Run("mysql", "\"" + Database + "\"", Files, null);
		}
	}

	public class RestoreClass : Restore
	{
	}
}
