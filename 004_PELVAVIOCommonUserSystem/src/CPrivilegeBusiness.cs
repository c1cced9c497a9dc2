/*
 * Answers whether a user holds the privilege for an operation and resource pair. The public
 * CheckPrivilege turns both enums into ints, and ReadPrivilegeID looks the pair up in the full
 * privilege list. The private CheckPrivilege then asks U_UserPrivilegeSelect whether the user has
 * that privilege ID. Each step builds its own CPrivilegeDataAccess, so one check costs two
 * queries.
 */
using System;
using System.Data;

// Privilege Business Class
namespace PELVAVIO.Common.UserSystem
{
    #region CPrivilegeBusiness
    /// <summary>
    ///  Code generated for CPrivilegeBusiness.cs class
    /// </summary>
    public class CPrivilegeBusiness
    {
        #region Constructor
        /// <summary>
        /// Construstor for CPrivilegeBusiness
        /// </summary>
        public CPrivilegeBusiness()
        {
        }
        #endregion

        #region ReadPrivilegeID
        /// <summary>
        /// 通过操作对象ID与资源对象ID，读取权限ID
        /// </summary>
        /// <param name="nOperationID">操作对象ID</param>
        /// <param name="nResourceID">资源对象ID</param>
        /// <returns>权限ID</returns>
        private int ReadPrivilegeID(int nOperationID, int nResourceID)
        {
            CPrivilegeDataAccess DataAccessObj = new CPrivilegeDataAccess();
            // Loads the list with privilege ID 0 and filters it in memory. Both IDs are ints, so
            // the filter text needs no quoting.
            DataTable DataTablePrivilege = DataAccessObj.SelectPrivilege(0).Tables[0];
            DataRow[] DataRowPrivilege = DataTablePrivilege.Select("OperationID = " + nOperationID +
                " AND ResourceID = " + nResourceID);
            if (DataRowPrivilege.Length != 0)
            {
                // If the pair appears more than once, only the first match is used.
                return Convert.ToInt32(DataRowPrivilege[0]["PrivilegeID"]);
            }
            // No match yields 0, and that 0 is still sent on to the user check.
            return 0;
        }
        #endregion

        #region CheckPrivilegeByPrivilegeID
        /// <summary>
        /// 检测用户是否具有权限
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="nPrivilegeID">权限ID</param>
        /// <returns>布尔型</returns>
        private bool CheckPrivilege(int nUserID, int nPrivilegeID)
        {
            CPrivilegeDataAccess DataAccessObj = new CPrivilegeDataAccess();
            DataTable DataTableUserPrivilege = DataAccessObj.SelectPrivilege(nUserID, nPrivilegeID).Tables[0];
            // Any row at all counts as holding the privilege; its contents are not read.
            if (DataTableUserPrivilege.Rows.Count != 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region CheckPrivilegeByOperationIDAndResourceID
        /// <summary>
        /// 检测用户是否具有权限
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="enumOperationObj">操作对象枚举Enum</param>
        /// <param name="enumResourceObj">资源对象枚举Enum</param>
        /// <returns>布尔型</returns>
        internal bool CheckPrivilege(int nUserID, enumOperation enumOperationObj, enumResource enumResourceObj)
        {
            // Each enum is passed as its underlying integer, so the enum values must equal the
            // OperationID and ResourceID values in the privilege table.
            int nPrivilegeID = ReadPrivilegeID(Convert.ToInt32(enumOperationObj), 
                Convert.ToInt32(enumResourceObj));
            return CheckPrivilege(nUserID, nPrivilegeID);
        }
        #endregion
    }
    #endregion
}
