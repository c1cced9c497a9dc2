/*
 * Department business rules built on COrganizeDataAccess. Each method creates its own data access
 * object, whose base constructor reads the ConnectionString app setting, so calls share no
 * connection state. Read methods take the first table of the returned DataSet and either hand it
 * back or map its first row into a structOrganize. Both AddUserToOrganize overloads fetch the
 * current membership through ReadOrganizeUserList and filter it in memory with DataTable.Select.
 * InsertOrganizeUser is called only for links that filter does not find.
 */
using System;
using System.Data;

// Organize Business Class
namespace PELVAVIO.Common.UserSystem
{
    #region COrganizeBusiness
    /// <summary>
    ///  Code generated for COrganizeBusiness.cs class
    /// </summary>
    public class COrganizeBusiness
    {
        #region Constructor
        /// <summary>
        /// Construstor for COrganizeBusiness
        /// </summary>
        public COrganizeBusiness()
        {
        }
        #endregion

        #region AddOrganize
        /// <summary>
        /// 增加部门
        /// </summary>
        /// <param name="OrganizeObj">自定义部门数据对象</param>
        /// <returns>部门ID</returns>
        internal int AddOrganize(structOrganize OrganizeObj)
        {
            // Returns the new department ID; a failed insert throws its prompt from the data layer.
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            return DataAccessObj.InsertOrganize(OrganizeObj);
        }
        #endregion

        #region ModifyOrganize
        /// <summary>
        /// 修改部门
        /// </summary>
        /// <param name="OrganizeObj">自定义部门数据对象</param>
        internal void ModifyOrganize(structOrganize OrganizeObj)
        {
            // OrganizeID, OrganizeName and ParentID are all passed on to U_OrganizeUpdate, so any
            // field the caller leaves unset is sent with its default value.
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            DataAccessObj.UpdateOrganize(OrganizeObj);
        }
        #endregion
        
        #region DeleteOrganize
        /// <summary>
        /// 删除部门
        /// </summary>
        /// <param name="nOrganizeID">部门ID</param>
        internal void DeleteOrganize(int nOrganizeID)
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            DataAccessObj.DeleteOrganize(nOrganizeID);
        }
        #endregion

        #region ReadOrganizeList
        /// <summary>
        /// 显示部门清单
        /// </summary>
        /// <param name="nParentID">上级部门ID</param>
        /// <returns>部门清单数据表</returns>
        internal DataTable ReadOrganizeList(int nParentID)
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // Passes 0 as the department ID with the caller's parent ID, and returns only the
            // first result table.
            return DataAccessObj.SelectOrganize(0, nParentID).Tables[0];
        }
        #endregion
        
        #region ReadOrganizeList
        /// <summary>
        /// 显示所有部门清单
        /// </summary>
        /// <returns>部门清单数据集</returns>
        internal DataSet ReadOrganizeList()
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // Unlike the overload above, returns the whole DataSet from U_OrganizeSelect called
            // with 0 for both IDs.
            return DataAccessObj.SelectOrganize(0,0);
        }
        #endregion
        
        #region ReadOrganizeDetail
        /// <summary>
        /// 显示部门详细信息
        /// </summary>
        /// <param name="nOrganizeID">部门ID</param>
        /// <returns>部门信息结构数据</returns>
        internal structOrganize ReadOrganizeDetail(int nOrganizeID)
        {
            structOrganize OrganizeObj = new structOrganize();
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // The department ID is sent with 0 as the parent ID, and only the first row of the
            // first table is used.
            DataTable DataTableOrganize = DataAccessObj.SelectOrganize(nOrganizeID, 0).Tables[0];
            // With no row, the new struct is returned untouched, its fields at their defaults, and
            // no error is raised.
            if (DataTableOrganize.Rows.Count != 0)
            {
                // OrganizeID is copied from the argument, not read from the row.
                OrganizeObj.OrganizeID = nOrganizeID;
                OrganizeObj.OrganizeName = DataTableOrganize.Rows[0]["OrganizeName"].ToString();
                // Convert.ToInt32 throws InvalidCastException if ParentID is DBNull.
                OrganizeObj.ParentID = Convert.ToInt32(DataTableOrganize.Rows[0]["ParentID"]);
            }
            return OrganizeObj;
        }
        #endregion

        #region AddUserToOrganize
        /// <summary>
        /// 复制部门用户
        /// </summary>
        /// <param name="nOrganizeID">复制到部门ID</param>
        /// <param name="DataTableUser">要被复制的部门用户数据表</param>
        internal void AddUserToOrganize(int nOrganizeID, DataTable DataTableUser)
        {
            // Copies users into department nOrganizeID. DataTableUser needs UserID and
            // UserOrganizeGradeID columns, and the department list needs UserID and Visible.
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // The users passed in are checked against the department's current users.
            DataTable DataTableOrganizeUser = ReadOrganizeUserList(nOrganizeID);
            // The department list is read once before the loop, so two rows for the same user in
            // DataTableUser both get inserted. Example: user 7 listed twice and absent from the
            // department gives two InsertOrganizeUser calls.
            for (int i = 0; i < DataTableUser.Rows.Count; i++)
            {
                // A user is copied unless the department already has it with Visible=1.
                if (DataTableOrganizeUser.Select("UserID = " +
                    Convert.ToInt32(DataTableUser.Rows[i]["UserID"]) + " AND Visible=1").Length == 0)
                {
                    // A user whose existing row has Visible=0 does not match the filter, so that
                    // user is passed to InsertOrganizeUser again, with the grade from the input
                    // row.
                    DataAccessObj.InsertOrganizeUser(nOrganizeID, 
                        Convert.ToInt32(DataTableUser.Rows[i]["UserID"]),
                        Convert.ToInt32(DataTableUser.Rows[i]["UserOrganizeGradeID"]));
                }
            }
        }
        #endregion

        #region DistributeOrganizeToUser
        /// <summary>
        /// 分配用户到部门，先给用户管理的部门增加用户
        /// </summary>
        /// <param name="DataTableOrganize">用户的部门数据表</param>
        /// <param name="nUserID">用户ID</param>
        internal void AddUserToOrganize(DataTable DataTableOrganize, int nUserID)
        {
            // Links one user to each department row. DataTableOrganize needs OrganizeID and
            // UserOrganizeGradeID columns, and each row's grade is used for that department.
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            for (int i = 0; i < DataTableOrganize.Rows.Count; i++)
            {
                // The membership is re-read for each department inside the loop. A department
                // listed twice therefore finds the link made on the first pass, provided that
                // insert reached the table.
                DataTable DataTableOrganizeUser = 
                    ReadOrganizeUserList(Convert.ToInt32(DataTableOrganize.Rows[i]["OrganizeID"]));
                // Unlike the overload above, any existing row for the user counts, whatever its
                // Visible value.
                DataRow[] DataRowUserOrganize = DataTableOrganizeUser.Select("UserID = " + nUserID);
                if (DataRowUserOrganize.Length == 0)
                {
                    DataAccessObj.InsertOrganizeUser(
                        Convert.ToInt32(DataTableOrganize.Rows[i]["OrganizeID"]),
                        nUserID,
                        Convert.ToInt32(DataTableOrganize.Rows[i]["UserOrganizeGradeID"]));
                }
            }
        }
        #endregion
        
        #region ReadOrganizeUserList
        /// <summary>
        /// 读取部门用户列表
        /// </summary>
        /// <param name="nOrganizeID">部门ID</param>
        /// <returns>部门用户列表</returns>
        internal DataTable ReadOrganizeUserList(int nOrganizeID)
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // Sends user ID 0 with the department ID, in the user-then-department order of
            // SelectOrganizeUser.
            return DataAccessObj.SelectOrganizeUser(0, nOrganizeID).Tables[0];
        }
        #endregion
        
        #region ReadUserOrganizeList
        /// <summary>
        /// 读取用户部门列表
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <returns>用户部门列表</returns>
        internal DataTable ReadUserOrganizeList(int nUserID)
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // Same procedure as ReadOrganizeUserList with the arguments swapped: the user ID first
            // and 0 for the department.
            return DataAccessObj.SelectOrganizeUser(nUserID, 0).Tables[0];
        }
        #endregion
        
        #region DeleteUserFromOrganize
        /// <summary>
        /// 删除该用户的部门
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        internal void DeleteUserFromOrganize(int nUserID)
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // Sends the user ID with 0 as the department ID to U_OrganizeUserDelete. CUserBusiness
            // calls this before deleting a user, before relinking one, and in AddUser's cleanup.
            DataAccessObj.DeleteOrganizeUser(nUserID, 0);
        }
        #endregion
        
        #region ReadUserOrganizeGradeList
        /// <summary>
        /// 读取用户管理部门管理权限清单
        /// </summary>
        /// <returns>用户管理部门管理权限清单</returns>
        internal DataTable ReadUserOrganizeGradeList()
        {
            COrganizeDataAccess DataAccessObj = new COrganizeDataAccess();
            // Sends 0 as the grade ID and returns the first result table.
            return DataAccessObj.SelectUserOrganizeGrade(0).Tables[0];
        }
        #endregion
    }
    #endregion
}
