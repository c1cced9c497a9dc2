/*
 * Role assignment for users, built on CRoleDataAccess. Reads take the first table of the
 * U_RoleSelect or U_UserRoleSelect results, and assignment writes one U_UserRoleInsert per role
 * row. DeleteRoleDistributeOfUser removes a user's role links. CUserBusiness.ModifyUser calls it
 * before DistributeRoleToUser so the new table replaces the old roles.
 */
using System;
using System.Data;

//Role Business Class
namespace PELVAVIO.Common.UserSystem
{
    #region CRoleBusiness
    /// <summary>
    ///  Code generated for CRoleBusiness.cs class
    /// </summary>
    public class CRoleBusiness
    {
        #region Constructor
        /// <summary>
        /// Constructor for CRoleBusiness
        /// </summary>
        public CRoleBusiness()
        {
        }
        #endregion

        #region ReadRoleList
        /// <summary>
        /// 读取所有角色清单
        /// </summary>
        /// <returns>角色数据表</returns>
        internal DataTable ReadRoleList()
        {
            CRoleDataAccess DataAccessObj = new CRoleDataAccess();
            // Sends 0 as the role ID and returns the first table.
            return DataAccessObj.SelectRole(0).Tables[0];
        }
        #endregion

        #region ReadUserRole
        /// <summary>
        /// 读取某用户的角色
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <returns>某用户的角色</returns>
        internal DataTable ReadUserRole(int nUserID)
        {
            CRoleDataAccess DataAccessObj = new CRoleDataAccess();
            // The user ID goes first with 0 for the role, matching the user-then-role order of
            // SelectUserRole.
            return DataAccessObj.SelectUserRole(nUserID, 0).Tables[0];
        }
        #endregion

        #region ReadRoleUser
        /// <summary>
        /// 读取某角色的用户
        /// </summary>
        /// <param name="nRoleID">角色ID</param>
        /// <returns>某角色用户</returns>
        internal DataTable ReadRoleUser(int nRoleID)
        {
            CRoleDataAccess DataAccessObj = new CRoleDataAccess();
            // Same query as ReadUserRole with the arguments swapped: 0 for the user, then the role
            // ID.
            return DataAccessObj.SelectUserRole(0, nRoleID).Tables[0];
        }
        #endregion
     
        #region DistributeRoleOfUser
        /// <summary>
        /// 分配角色给用户
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="DataTableRole">角色列表</param>
        internal void DistributeRoleToUser(int nUserID, DataTable DataTableRole)
        {
            CRoleDataAccess DataAccessObj = new CRoleDataAccess();
            // Nothing is checked against the roles the user already has. Every RoleID row, repeats
            // included, is sent to InsertUserRole.
            for (int i = 0; i < DataTableRole.Rows.Count; i++)
            {
                DataAccessObj.InsertUserRole(nUserID, Convert.ToInt32(DataTableRole.Rows[i]["RoleID"]));
            }
        }
        #endregion

        #region DeleteRoleDistributeOfUser
        /// <summary>
        /// 删除用户的角色分配
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        internal void DeleteRoleDistributeOfUser(int nUserID)
        {
            CRoleDataAccess DataAccessObj = new CRoleDataAccess();
            // DeleteUserRole takes the role ID first, so here 0 is the role and nUserID the user.
            DataAccessObj.DeleteUserRole(0, nUserID);
        }
        #endregion
    }
    #endregion
}
