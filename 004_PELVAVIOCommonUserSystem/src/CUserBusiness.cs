/*
 * Manages user accounts: listing, reading, adding, changing, deleting and checking logins. It is
 * built on CUserDataAccess, with CRoleBusiness and COrganizeBusiness handling a user's role and
 * department links. Adding and changing encrypt the password with CUserEncrypt before it is
 * stored, and login encrypts the typed password the same way before comparing it with the stored
 * text. Lookups by login name load the whole user list with SelectUser(0) and filter it in memory
 * with DataTable.Select, escaping quotes through EscapeFilterValue. Several methods return either
 * a user ID or an enumUserSystemPrompt value converted to int, through the same return value.
 */
using System;
using System.Data;

// User Business Class
namespace PELVAVIO.Common.UserSystem
{
    #region CUserBusiness
    /// <summary>
    ///  Code generated for CUserBusiness.cs class
    /// </summary>
    public class CUserBusiness
    {
        #region Constructor
        /// <summary>
        /// Constructor for CUserBusiness
        /// </summary>
        public CUserBusiness()
        {
        }
        #endregion

        #region ReadUserList
        /// <summary>
        /// 读取所有用户清单
        /// </summary>
        /// <returns>用户数据表</returns>
        internal DataTable ReadUserList()
        {
            // Sends 0 as the user ID and returns the first table; the login checks below make the
            // same call.
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            return DataAccessObj.SelectUser(0).Tables[0];
        }
        #endregion

        #region ReadUserInfo
        /// <summary>
        /// 读取某个用户
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <returns>用户信息结构数据</returns>
        internal structUser ReadUserInfo(int nUserID)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            DataTable DataTableUser = DataAccessObj.SelectUser(nUserID).Tables[0];
            // When no row is found, the struct keeps its default field values and no error is
            // raised.
            structUser UserObj = new structUser();
            if (DataTableUser.Rows.Count != 0)
            {
                UserObj.UserID = nUserID;
                UserObj.LoginName = DataTableUser.Rows[0]["LoginName"].ToString();
                // LoginPassword is copied as stored, which after AddUser is the encrypted text,
                // not the typed password.
                UserObj.LoginPassword = DataTableUser.Rows[0]["LoginPassword"].ToString();
                UserObj.UserName = DataTableUser.Rows[0]["UserName"].ToString();
                UserObj.SubName = DataTableUser.Rows[0]["SubName"].ToString();
                UserObj.Email = DataTableUser.Rows[0]["Email"].ToString();
                UserObj.Mobile = DataTableUser.Rows[0]["Mobile"].ToString();
                UserObj.UserStatusID = Convert.ToInt32(DataTableUser.Rows[0]["UserStatusID"]);
                UserObj.UserStatusName = DataTableUser.Rows[0]["UserStatusName"].ToString();
            }
            return UserObj;
        }
        #endregion

        #region DeleteUser
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        internal void DeleteUser(int nUserID)
        {
            // Role links go first, then department links, then the user row. There is no try or
            // rollback here, so a step that throws leaves the earlier deletions in place.
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            CRoleBusiness RoleBusinessObj = new CRoleBusiness();
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            RoleBusinessObj.DeleteRoleDistributeOfUser(nUserID);
            OrganizeBusinessObj.DeleteUserFromOrganize(nUserID);
            DataAccessObj.DeleteUser(nUserID);
        }
        #endregion

        #region AddUser
        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="UserObj">自定义用户数据对象</param>
        /// <param name="DataTableRole">用户的角色数据表</param>
        /// <param name="DataTableOrganize">用户的部门数据表</param>
        /// <returns>用户ID</returns>
        internal int AddUser(structUser UserObj, DataTable DataTableRole, DataTable DataTableOrganize)
        {
            // A login name already present stops the add before anything is written, and the
            // SameLoginName prompt value is returned instead of an ID.
            if (CheckLoginName(UserObj.LoginName) > 0)
            {
                return Convert.ToInt32(enumUserSystemPrompt.SameLoginName);
            }
            // Stays 0 until InsertUser returns, which decides what the cleanup in the catch
            // deletes.
            int nUserID = 0;
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            CRoleBusiness RoleBusinessObj = new CRoleBusiness();
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            try
            {
                CUserEncrypt EncryptObj = new CUserEncrypt();
                
                // The typed password is replaced by CUserEncrypt output before InsertUser, so only
                // encrypted text goes to the database.
                UserObj.LoginPassword = EncryptObj.Encrypt(UserObj.LoginPassword);
                // Roles and departments are linked only after InsertUser returns the new ID they
                // need.
                nUserID = DataAccessObj.InsertUser(UserObj);
                RoleBusinessObj.DistributeRoleToUser(nUserID, DataTableRole);
                // Uses the overload that links one user to many departments, skipping any
                // department that already lists the user.
                OrganizeBusinessObj.AddUserToOrganize(DataTableOrganize, nUserID);
            }
            catch (Exception ex)
            {
                // Cleanup runs with whatever nUserID holds. If InsertUser itself threw, it is 0
                // and the three deletes are sent for user ID 0; otherwise the new user's links and
                // row are removed.
                RoleBusinessObj.DeleteRoleDistributeOfUser(nUserID);
                OrganizeBusinessObj.DeleteUserFromOrganize(nUserID);
                DataAccessObj.DeleteUser(nUserID);
                // Logged after the cleanup. If this call returns, the method goes on to return
                // nUserID.
                CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "AddUser");
            }
            // On success this is the new ID. After a cleanup that the logging call does not end,
            // it is whatever InsertUser returned, or 0.
            return nUserID;
        }
        #endregion

        #region ModifyUser
        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="UserObj">自定义用户数据对象</param>
        /// <param name="DataTableOrganize">用户的部门数据表</param>
        /// <param name="DataTableRole">用户的角色数据表</param>
        /// <param name="strOLDPassword">用户的旧密码</param>
        /// <returns>用户ID</returns>
        internal int ModifyUser(structUser UserObj, 
            DataTable DataTableOrganize, DataTable DataTableRole, string strOLDPassword)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            CRoleBusiness RoleBusinessObj = new CRoleBusiness();
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            try
            {
                // Another user with the same login name refuses the change.
                DataRow[] DataRowUserName = ReadUserList().Select("UserID <> " + UserObj.UserID +
                    " AND LoginName = '" + EscapeFilterValue(UserObj.LoginName) + "'");
                // The filter excludes this user's own row, so keeping the current login name
                // passes. Any other row with that name returns the SameLoginName prompt before
                // anything is changed.
                if (DataRowUserName.Length != 0)
                {
                    return Convert.ToInt32(enumUserSystemPrompt.SameLoginName);
                }
                // The literal NoModifyPassword means the current password is kept. Any other value
                // is encrypted and saved through UpdatePassword before the other fields.
                if (UserObj.LoginPassword != "NoModifyPassword")
                {
                    CUserEncrypt EncryptObj = new CUserEncrypt();
                    UserObj.LoginPassword = EncryptObj.Encrypt(UserObj.LoginPassword);
                    DataAccessObj.UpdatePassword(UserObj.UserID, UserObj.LoginPassword);
                }
                // UpdateUser gets the struct with LoginPassword holding either the encrypted text
                // or still NoModifyPassword.
                DataAccessObj.UpdateUser(UserObj);
                // Roles and departments are replaced, not merged. Each set is deleted and then
                // rebuilt from the tables passed in, so an empty table leaves the user with none.
                RoleBusinessObj.DeleteRoleDistributeOfUser(UserObj.UserID);
                RoleBusinessObj.DistributeRoleToUser(UserObj.UserID, DataTableRole);
                OrganizeBusinessObj.DeleteUserFromOrganize(UserObj.UserID);
                OrganizeBusinessObj.AddUserToOrganize(DataTableOrganize, UserObj.UserID);
            }
            catch (Exception ex)
            {
                // The error is logged and thrown as its prompt. Changes made before the failure
                // are not undone.
                CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "ModifyUser");
            }
            // Returns the ID from the struct whatever happened in the try, unless the logging call
            // ends the method.
            return UserObj.UserID;
        }
        #endregion

        #region UpdateUser
        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="UserObj">自定义用户数据对象</param>
        /// <returns>用户ID</returns>
        internal int ModifyUser(structUser UserObj)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            try
            {
                // Same password rule as the fuller overload, but roles and departments are left
                // alone and no login name check is made.
                if (UserObj.LoginPassword != "NoModifyPassword")
                {
                    CUserEncrypt EncryptObj = new CUserEncrypt();
                    UserObj.LoginPassword = EncryptObj.Encrypt(UserObj.LoginPassword);
                    DataAccessObj.UpdatePassword(UserObj.UserID, UserObj.LoginPassword);
                }
                DataAccessObj.UpdateUser(UserObj);
            }
            catch (Exception ex)
            {
                CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "ModifyUser");
            }
            // The ID comes straight from the argument.
            return UserObj.UserID;
        }
        #endregion

        #region UpdateUserStatus
        /// <summary>
        /// 修改用户系统使用状态
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="UserStatus">开通或者关闭</param>
        internal void ModifyUserStatus(int nUserID, enumUserStatus UserStatus)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            // The enum's integer value is sent as the status ID.
            DataAccessObj.UpdateUserStatus(nUserID, Convert.ToInt32(UserStatus));
        }
        #endregion
        
        #region LoginSystem
        /// <summary>
        /// 登录系统
        /// </summary>
        /// <param name="strLoginName">用户登录名</param>
        /// <param name="strPassword">用户登录密码</param>
        /// <returns>用户ID或者错误</returns>
        internal int LoginSystem(string strLoginName, string strPassword)
        {
            // The checks run in this order and stop at the first failure: unknown name, inactive
            // user, then wrong password. Only a full pass returns the user ID. Each check reloads
            // the whole user list.
            if (CheckLoginName(strLoginName) == 0)
            {
                return Convert.ToInt32(enumUserSystemPrompt.NotExits);
            }
            if (!CheckUserActivity(strLoginName))
            {
                return Convert.ToInt32(enumUserSystemPrompt.InActivity);
            }
            // A 0 from CheckPassword means no row matched both the name and the encrypted
            // password.
            int nUserID = CheckPassword(strLoginName, strPassword);
            if (nUserID == 0)
            {
                return Convert.ToInt32(enumUserSystemPrompt.ErrorPassword);
            }
            return nUserID;
        }
        #endregion

        #region CheckLoginName
        /// <summary>
        /// 检查用户登录名是否存在
        /// </summary>
        /// <param name="strLoginName">用户登录名</param>
        /// <returns>同名用户数</returns>
        private int CheckLoginName(string strLoginName)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            DataTable DataTableUser = DataAccessObj.SelectUser(0).Tables[0];
            // Returns a count, not a flag: AddUser tests for greater than 0 and LoginSystem for 0.
            // DataTable.Select compares strings by the table's CaseSensitive setting, false unless
            // set, so Admin and admin match.
            DataRow[] DataRowUser = DataTableUser.Select("LoginName = '" + EscapeFilterValue(strLoginName) + "'");
            return DataRowUser.Length;
        }
        #endregion

        #region CheckUserActivity
        /// <summary>
        /// 检查用户是否可用
        /// </summary>
        /// <param name="strLoginName">用户登录名</param>
        /// <returns>布尔型</returns>
        private bool CheckUserActivity(string strLoginName)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            DataTable DataTableUser = DataAccessObj.SelectUser(0).Tables[0];
            // A user passes only if the name matches and UserStatusID equals the integer value of
            // enumUserStatus.Activity.
            DataRow[] DataRowUser = DataTableUser.Select("LoginName = '" + EscapeFilterValue(strLoginName) +
                "' AND UserStatusID = " + Convert.ToInt32(enumUserStatus.Activity));
            if (DataRowUser.Length != 0)
            {
                return true;
            }
            return false;
        }
        #endregion
        
        #region CheckPassword
        /// <summary>
        /// 检查密码是否正确
        /// </summary>
        /// <param name="strLoginName">用户登录名</param>
        /// <param name="strPassword">用户密码</param>
        /// <returns>0表示不正确，具体值表示正确</returns>
        private int CheckPassword(string strLoginName, string strPassword)
        {
            CUserDataAccess DataAccessObj = new CUserDataAccess();
            CUserEncrypt EncryptObj = new CUserEncrypt();
            
            // Matching relies on Encrypt giving the same text for the same input each time, since
            // the stored encrypted password is compared as a string.
            strPassword = EncryptObj.Encrypt(strPassword);
            DataTable DataTableUser = DataAccessObj.SelectUser(0).Tables[0];
            DataRow[] DataRowUser = DataTableUser.Select("LoginName = '" + EscapeFilterValue(strLoginName) +
                "' AND LoginPassword = '" + EscapeFilterValue(strPassword) + "'");
            if (DataRowUser.Length != 0)
            {
                // If several rows match, the first one's UserID is returned.
                return Convert.ToInt32(DataRowUser[0]["UserID"]);
            }
            return 0;
        }
        #endregion

        #region EscapeFilterValue
        /// <summary>
        /// 转义筛选表达式中的字符串值
        /// </summary>
        /// <param name="strValue">字符串值</param>
        /// <returns>转义后的字符串</returns>
        private static string EscapeFilterValue(string strValue)
        {
            // Null passes through, and string concatenation in the callers then puts nothing
            // between the quotes.
            if (strValue == null)
            {
                return null;
            }
            // Doubling a single quote is how a DataTable filter literal holds one: it's becomes
            // it''s, so the quote cannot end the literal early.
            return strValue.Replace("'", "''");
        }
        #endregion
    }
    #endregion
}
