/*
 * Integration tests that run user-system calls and database backup and restore against a live
 * database, checking each call's return code. Logins return a user ID on success and an
 * enumUserSystemPrompt value otherwise. Tests create their own users under random login names, so
 * they can share one database across runs. The assembly attribute turns off parallel runs, so
 * tests run one at a time; this matters because the restore test rolls the whole database back to
 * its backup.
 */
using System;
using System.Data;
using PELVAVIO.Common.UserSystem;
using PELVAVIO.WDS.WDSManage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WDS.Tests
{
	/// <summary>
	/// The user system (004) and the database backup (009) against the MariaDB loaded from WDS.sql.
	/// </summary>
	public class UserSystemTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so state carries between tests only
		/// through the database.
		/// </summary>
		private readonly CUserSystem m_UserSystem = new CUserSystem();

		/// <summary>
		/// A role of 0 leaves the role table empty, giving the user no roles; every user gets
		/// organize row (1, 2). The result is the new user's ID or a prompt code.
		/// </summary>
		private int AddUser(string strLoginName, string strPassword, int nRoleID)
		{
			structUser UserObj = new structUser();
			UserObj.LoginName = strLoginName;
			UserObj.LoginPassword = strPassword;
			UserObj.UserName = strLoginName;
			DataTable DataTableRole = new DataTable();
			DataTableRole.Columns.Add("RoleID");
			if (nRoleID != 0)
			{
				DataTableRole.Rows.Add(nRoleID);
			}
			DataTable DataTableOrganize = new DataTable();
			DataTableOrganize.Columns.Add("OrganizeID");
			DataTableOrganize.Columns.Add("UserOrganizeGradeID");
			DataTableOrganize.Rows.Add(1, 2);
			return m_UserSystem.AddUser(UserObj, DataTableRole, DataTableOrganize);
		}

		/// <summary>
		/// "u" plus 12 hex digits from a GUID gives a 13-character name that is unlikely to match
		/// an existing one.
		/// </summary>
		private static string NewLoginName()
		{
			return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		[Fact]
		public void LoginChecksNameStatusAndPassword()
		{
			Assert.Equal(1, m_UserSystem.LoginSystem("admin", "1234"));
			Assert.Equal((int)enumUserSystemPrompt.ErrorPassword, m_UserSystem.LoginSystem("admin", "nimda"));
			Assert.Equal((int)enumUserSystemPrompt.NotExits, m_UserSystem.LoginSystem(NewLoginName(), "admin"));

			string strLoginName = NewLoginName();
			int nUserID = AddUser(strLoginName, "1234", 0);
			Assert.Equal(nUserID, m_UserSystem.LoginSystem(strLoginName, "1234"));
			// After freezing, the correct password yields InActivity, so account status is checked
			// as well as the password.
			m_UserSystem.ModifyUserStatus(nUserID, enumUserStatus.Freezing);
			Assert.Equal((int)enumUserSystemPrompt.InActivity, m_UserSystem.LoginSystem(strLoginName, "1234"));
		}

		[Fact]
		public void PrivilegeComesFromTheUsersRoles()
		{
			Assert.True(m_UserSystem.CheckPrivilege(1, enumOperation.Modify, enumResource.System));
			// An empty password is accepted. A user with no roles is refused the privilege, and
			// role 1 grants it.
			int nUserID = AddUser(NewLoginName(), "", 0);
			Assert.False(m_UserSystem.CheckPrivilege(nUserID, enumOperation.Read, enumResource.Report));
			nUserID = AddUser(NewLoginName(), "", 1);
			Assert.True(m_UserSystem.CheckPrivilege(nUserID, enumOperation.Read, enumResource.Report));
		}

		[Fact]
		public void AddAndEditUserRefuseATakenLoginName()
		{
			string strFirst = NewLoginName();
			int nFirstID = AddUser(strFirst, "pw", 1);
			Assert.True(nFirstID > 1);
			Assert.Equal((int)enumUserSystemPrompt.SameLoginName, AddUser(strFirst, "other", 1));

			string strSecond = NewLoginName();
			int nSecondID = AddUser(strSecond, "pw", 1);
			structUser UserObj = m_UserSystem.GetUser(nSecondID);
			UserObj.LoginName = strFirst;
			// NOMODIFYPASSWORD keeps the stored password, so only the rename to the taken name is
			// tested.
			UserObj.LoginPassword = CUserDeclare.NOMODIFYPASSWORD;
			Assert.Equal((int)enumUserSystemPrompt.SameLoginName,
				m_UserSystem.ModifyUser(UserObj, m_UserSystem.GetUserRole(nSecondID), m_UserSystem.GetUserOrganize(nSecondID), ""));

			UserObj.LoginName = strSecond;
			UserObj.UserName = "张三";
			UserObj.LoginPassword = "new";
			// Keeping the user's own login name passes the duplicate check. The new password then
			// works, and the one role survives the edit.
			Assert.Equal(nSecondID, m_UserSystem.ModifyUser(UserObj, m_UserSystem.GetUserRole(nSecondID), m_UserSystem.GetUserOrganize(nSecondID), ""));
			Assert.Equal("张三", m_UserSystem.GetUser(nSecondID).UserName);
			Assert.Equal(nSecondID, m_UserSystem.LoginSystem(strSecond, "new"));
			Assert.Equal(1, m_UserSystem.GetUserRole(nSecondID).Rows.Count);
		}

		[Fact]
		public void BackupThenRestoreBringsTheDatabaseBack()
		{
			CWDSManage Manage = new CWDSManage();
			// The user added after the backup disappears on restore, while admin remains.
			Assert.True(Manage.BackupDB("localhost", "wds"));
			string strLoginName = NewLoginName();
			AddUser(strLoginName, "pw", 0);
			Assert.Equal((int)enumUserSystemPrompt.ErrorPassword, m_UserSystem.LoginSystem(strLoginName, "x"));
			Assert.True(Manage.RestoreDB("localhost", "wds"));
			Assert.Equal((int)enumUserSystemPrompt.NotExits, m_UserSystem.LoginSystem(strLoginName, "x"));
			Assert.Equal(1, m_UserSystem.LoginSystem("admin", "1234"));
			Assert.False(Manage.BackupDB("localhost", "wrong password"));
		}
	}
}
