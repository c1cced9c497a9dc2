/*
 * Runs the role and user-role stored procedures through CSqlHelper, using the connection string
 * CDataAccessBase reads from app settings. The select methods start from an empty DataSet and
 * return it if the helper throws and CUserErrorProcess.WriteIntoEventLog returns. The insert and
 * delete methods return nothing. The method names sent to the log are literals, so SelectUserRole
 * logs as SelectRORelation and InsertUserRole as InsertRoleUser.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.Common.DataAccess;

//角色相关的数据访问层
namespace PELVAVIO.Common.UserSystem
{
    #region CRoleDataAccess
    /// <summary>
    ///  Code generated for CRoleDataAccess.cs class
    /// </summary>
    public class CRoleDataAccess : CDataAccessBase
    {
        #region Constructor
        /// <summary>
        /// Constructor for CRoleDataAccess
        /// </summary>
        public CRoleDataAccess()
        {
        }
        #endregion

        #region -- SelectRole --
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// </summary>
        /// <param name="nRoleID">角色ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectRole(int nRoleID)
        {
            DataSet DataSetResult = new DataSet();
            try
            {
                // CRoleBusiness.ReadRoleList passes 0 here.
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "U_RoleSelect",
                                                            nRoleID);
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(),
                                                                "SelectRole");
            }
            return DataSetResult;
        }
        #endregion

        #region SelectUserRole
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// 根据角色ID，查找拥有该角色的用户；或者根据用户ID，查找该用户拥有的角色
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="nRoleID">角色ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectUserRole(int nUserID, int nRoleID)
        {
            DataSet DataSetResult = new DataSet();
            try
            {
                // User ID first, role ID second. Callers fill one and pass 0 for the other.
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "U_UserRoleSelect",
                                                            nUserID, nRoleID);
            }
            catch (Exception e)
            {
                // The literal SelectRORelation is what the log records for this method.
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), 
                                                                "SelectRORelation");
            }
            return DataSetResult;
        }
        #endregion

        #region InsertUserRole
        /// <summary>
        /// 添加角色用户
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="nRoleID">角色ID</param>
        internal void InsertUserRole(int nUserID, int nRoleID)
        {
            try
            {
                // User ID first, role ID second, the same order as the method's parameters.
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "U_UserRoleInsert",
                    nUserID, nRoleID);
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "InsertRoleUser");
            }
        }
        #endregion

        #region DeleteUserRole
        /// <summary>
        /// 删除角色用户
        /// </summary>
        /// <param name="nRoleID">角色ID</param>
        /// <param name="nUserID">用户ID</param>
        internal void DeleteUserRole(int nRoleID, int nUserID)
        {
            try
            {
                // The parameters arrive as (role, user) but go to the procedure as (user, role).
                // Example: DeleteRoleDistributeOfUser calls DeleteUserRole(0, 42), so
                // U_UserRoleDelete receives 42 and then 0.
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "U_UserRoleDelete",
                    nUserID, nRoleID);
            }
            catch (Exception e)
            {
                // The log uses the name "DeleteRoleUser", which is also thrown as the prompt.
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "DeleteRoleUser");
            }
        }
        #endregion
    }
    #endregion
}
