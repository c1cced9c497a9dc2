/*
 * Runs the two privilege queries through CSqlHelper with the inherited connection string. One
 * returns privilege rows for a privilege ID, and the other returns the rows linking a user to a
 * privilege. A caught exception goes to CUserErrorProcess.WriteIntoEventLog. If that returns, the
 * caller gets the empty DataSet made before the try.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.Common.DataAccess;
using System.Security.Cryptography;

//权限相关的数据访问层
namespace PELVAVIO.Common.UserSystem
{
    #region CPrivilegeDataAccess
    /// <summary>
    ///  Code generated for CPrivilegeDataAccess.cs class
    /// </summary>
    public class CPrivilegeDataAccess : CDataAccessBase
    {
        #region Constructor
        /// <summary>
        /// Constructor for CPrivilegeDataAccess
        /// </summary>
        public CPrivilegeDataAccess()
        {
        }
        #endregion

        #region -- SelectPrivilege (By PrivilegeID)--
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// </summary>
        /// <param name="nPrivilegeID">权限ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectPrivilege(int nPrivilegeID)
        {
            DataSet DataSetResult = new DataSet();
            try
            {
                // CPrivilegeBusiness calls this with 0 and filters the returned table itself.
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, 
                    "U_PrivilegeSelect", nPrivilegeID);
            }
            catch (Exception e)
			{
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "SelectPrivilege");
            }
            return DataSetResult;
        }
        #endregion

        #region -- SelectPrivilege (By UserID and PrivilegeID)--
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="nPrivilegeID">权限ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectPrivilege(int nUserID, int nPrivilegeID)
        {
            DataSet DataSetResult = new DataSet();
            try
            {
                // User ID first, privilege ID second.
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "U_UserPrivilegeSelect",
                    nUserID, nPrivilegeID);
            }
            catch (Exception e)
            {
                // Both overloads log under the name SelectPrivilege, so the log alone does not say
                // which one failed.
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "SelectPrivilege");
            }
            return DataSetResult;
        }
        #endregion
    }
    #endregion
}
