/*
 * Backs up and restores one fixed SQL Server database through SQL-DMO. Both methods log in as sa
 * with SQL Server authentication, using the caller's server name and password, and both use the
 * same backup file path on drive C. Each disconnects in a finally block.
 */
namespace PELVAVIO.WDS.WDSManage
{
	using System;

	using PELVAVIO.Common.ErrorSystem;

	using SQLDMO;

	public class CDataBaseBusiness
	{
		public CDataBaseBusiness()
		{
		}

		#region 系统维护 - 数据库备份
		/// <summary>	
		/// 数据库备份
		/// </summary>
		/// <param name="strServerName">服务器名称</param>
		/// <param name="strPassword">服务器密码</param>
		public void DbBackup(string strServerName, string strPassword)
		{
			SQLDMO.Backup sqlBak = new SQLDMO.BackupClass();
			SQLDMO.SQLServer sqlServer = new SQLDMO.SQLServerClass();

			try
			{
				sqlServer.LoginSecure = false;
				sqlServer.Connect(strServerName, "sa", strPassword);
				sqlBak.Action = SQLDMO.SQLDMO_BACKUP_TYPE.SQLDMOBackup_Database;
				sqlBak.Database = "Lorlanix";
				sqlBak.Files = "c:\\WDS.bak";
				sqlBak.BackupSetName = "WDS";
				sqlBak.BackupSetDescription = "数据库备份";
				// Initialize overwrites any backup sets already in the file, so the file holds
				// only this backup; that is why DbRestore can read FileNumber 1.
				sqlBak.Initialize = true;
				sqlBak.SQLBackup(sqlServer);
			}
			catch(Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DbBackup"); 
			}
			finally
			{
				// DisConnect runs after success and after a caught failure alike.
				sqlServer.DisConnect();
			}
		}
		#endregion

		#region 系统维护 - 数据库恢复
		/// <summary>	
		/// 数据库恢复
		/// </summary>
		/// <param name="strServerName">服务器名称</param>
		/// <param name="strPassword">服务器密码</param>
		public void DbRestore(string strServerName, string strPassword)
		{
            SQLDMO.Restore sqlRes = new SQLDMO.RestoreClass();
            SQLDMO.SQLServer sqlServer = new SQLDMO.SQLServerClass();
			
			try
			{
				sqlServer.LoginSecure = false;
				sqlServer.Connect(strServerName, "sa", strPassword);
				sqlRes.Action = SQLDMO.SQLDMO_RESTORE_TYPE.SQLDMORestore_Database;
                sqlRes.Database = "Lorlanix";
                sqlRes.Files = "c:\\WDS.bak";
                // FileNumber 1 selects the first backup set in the file.
                sqlRes.FileNumber = 1; 
                // ReplaceDatabase overwrites the existing WDS database. Open connections to it can
                // make the restore fail; WriteError logs that failure and throws its prompt.
                sqlRes.ReplaceDatabase = true; 
				sqlRes.SQLRestore(sqlServer);            
			}
			catch(Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DbRestore"); 
			}
			finally
			{
				sqlServer.DisConnect();
			}
		}
		#endregion
	}
}
