/*
 * Wraps the department and department-user stored procedures. Each call goes through CSqlHelper
 * with the connection string that CDataAccessBase loads in its constructor, and the argument
 * values in the order each procedure receives them. Every method catches any exception and passes
 * its message, the runtime type name and a method name to CUserErrorProcess.WriteIntoEventLog. If
 * that call returns, the select methods hand back the empty DataSet created before the try, and
 * InsertOrganize hands back 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.Common.DataAccess;
using System.Security.Cryptography;

//组织相关的数据访问层
namespace PELVAVIO.Common.UserSystem
{
    #region COrganizeDataAccess
    /// <summary>
    ///  Code generated for COrganizeDataAccess.cs class.
    /// </summary>
    public class COrganizeDataAccess : CDataAccessBase
    {
        #region Constructor
        /// <summary>
        /// Constructor for COrganizeDataAccess
        /// </summary>
        public COrganizeDataAccess()
        {
        }
        #endregion

        #region -- SelectOrganize --
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// </summary>
        /// <param name="nOrganizeID">部门ID</param>
        /// <param name="nParentID">上级部门ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectOrganize(int nOrganizeID, int nParentID)
        {
            // Created up front so that a failed query still returns a DataSet object rather than
            // null, as long as the logging call returns.
            DataSet DataSetResult = new DataSet();
            try
            {
                // Department ID first, then parent ID. ReadOrganizeDetail passes (id, 0), and
                // ReadOrganizeList passes (0, parent) or (0, 0).
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "U_OrganizeSelect",
                    nOrganizeID, nParentID);
            }
             catch (Exception e)
			{
                // Only e.Message is passed on, so the stack trace and any inner exception are not
                // part of what is logged here.
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "SelectOrganize");
            }
            return DataSetResult;
        }
        #endregion

        #region -- InsertOrganize --
        /// <summary>
        /// 返回插入之后的组织ID
        /// </summary>
        /// <param name="OrganizeObj">组织信息结构数据</param>
        /// <returns>组织ID</returns>
        internal int InsertOrganize(structOrganize OrganizeObj)
        {
            // Stays 0 unless the scalar converts, so 0 is what comes back after a failure that the
            // logging call does not end.
            int nOrganizeID = 0;
            try
            {
                // The scalar result is taken as the new ID. Convert.ToInt32 turns a null result
                // into 0 and throws InvalidCastException on DBNull, which lands in the catch.
                nOrganizeID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "U_OrganizeInsert",
                    OrganizeObj.OrganizeName, OrganizeObj.ParentID));
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "InsertOrganize");
            }
            // A failed insert is logged, then WriteIntoEventLog throws its prompt.
            return nOrganizeID;
        }
        #endregion

        #region -- UpdateOrganize
        /// <summary>
        /// 修改组织
        /// </summary>
        /// <param name="OrganizeObj">组织信息结构数据</param>
        internal void UpdateOrganize(structOrganize OrganizeObj)
        {
            try
            {
                // All three struct fields are sent: the ID first, then the name and the parent ID.
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "U_OrganizeUpdate",
                    OrganizeObj.OrganizeID, OrganizeObj.OrganizeName, OrganizeObj.ParentID);
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "UpdateOrganize");
            }
        }
        #endregion

        #region -- DeleteOrganize --
        /// <summary>
        /// 删除组织
        /// </summary>
        /// <param name="nOrganizeID">组织ID</param>
        internal void DeleteOrganize(int nOrganizeID)
        {
            try
            {
                // Runs through ExecuteScalar, and the converted result goes only into the
                // parameter, so callers get nothing back. A DBNull result throws
                // InvalidCastException into the catch.
                nOrganizeID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "U_OrganizeDelete",
                    nOrganizeID));
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "DeleteOrganize");
            }
        }
        #endregion

        #region SelectOrganizeUser
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="nOrganizeID">部门ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectOrganizeUser(int nUserID, int nOrganizeID)
        {
            DataSet DataSetResult = new DataSet();
            try
            {
                // User ID first, department ID second. The business layer fills one of them and
                // sends 0 for the other.
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "U_OrganizeUserSelect",
                                                            nUserID, nOrganizeID);
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), 
                                                                    "SelectOrganizeUser");
            }
            return DataSetResult;
        }
        #endregion

        #region InsertOrganizeUser
        /// <summary>
        /// 添加组织用户
        /// </summary>
        /// <param name="nOrganizeID">组织ID</param>
        /// <param name="nUserID">用户ID</param>
        /// <param name="UserOrganizeGradeID">用户管理部门级别ID</param>
        internal void InsertOrganizeUser(int nOrganizeID, int nUserID, int UserOrganizeGradeID)
        {
            try
            {
                // A failure is logged and thrown as its prompt, which stops a caller's loop.
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "U_OrganizeUserInsert",
                                                                    nOrganizeID, nUserID, UserOrganizeGradeID);
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "InsertOrganizeUser");
            }
        }
        #endregion

        #region DeleteOrganizeUser
        /// <summary>
        /// 删除组织用户
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="nOrganizeID">组织ID</param>
        internal void DeleteOrganizeUser(int nUserID, int nOrganizeID)
        {
            try
            {
                // Same ExecuteScalar pattern as DeleteOrganize. DeleteUserFromOrganize calls this
                // with a user ID and 0 for the department.
                nOrganizeID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "U_OrganizeUserDelete",
                    nUserID, nOrganizeID));
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "DeleteOrganizeUser");
            }
        }
        #endregion

        #region SelectUserOrganizeGrade
        /// <summary>
        /// 根据输入参数返回相应查询结果
        /// </summary>
        /// <param name="nUserOrganizeGrade">用户管理部门级别ID</param>
        /// <returns>DataSet</returns>
        internal DataSet SelectUserOrganizeGrade(int nUserOrganizeGrade)
        {
            DataSet DataSetResult = new DataSet();
            try
            {
                // The grade ID is the only argument, and ReadUserOrganizeGradeList passes 0.
                DataSetResult = CSqlHelper.ExecuteDataset(m_ConnectionString, "U_UserOrganizeGradeSelect",
                    nUserOrganizeGrade);
            }
            catch (Exception e)
            {
                CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "SelectUserOrganizeGrade");
            }
            return DataSetResult;
        }
        #endregion
    }
    #endregion
}
