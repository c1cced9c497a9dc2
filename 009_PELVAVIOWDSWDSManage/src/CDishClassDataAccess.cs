/*
 * Sends dish-category and balance-category requests to stored procedures through CSqlHelper, using
 * the m_ConnectionString inherited from CDataAccessBase. Each method packs its arguments into a
 * positional object array and names the procedure to run: InsertDishClass returns a scalar ID, the
 * selects return a DataSet, and the rest return nothing. Each method other than the constructor
 * passes caught exceptions to CErrorProcess.WriteError; if that returns, the method falls back to
 * its starting value, 0 for InsertDishClass and an empty DataSet for the selects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.Common;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.Common.DataAccess;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    /// 菜品类别数据访问类
    /// </summary>
    public class CDishClassDataAccess : CDataAccessBase
    {
        #region 公共方法
        public CDishClassDataAccess()
        {
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 添加菜品类别
        /// </summary>
        /// <param name="DishClassObj">菜品类别结构体对象</param>
        /// <returns>添加成功则返回菜品类别标识，失败则返回0</returns>
        internal int InsertDishClass(structDishClass DishClassObj)
        {
            int nDishClassID = 0;
            try
            {
                // The name is trimmed before the insert, which is why AddDishClass compares stored
                // names against the trimmed input. The array order is the order in which the
                // values reach DishClassInsert.
                object[] param = { DishClassObj.DishClassName.Trim(), DishClassObj.ParentID, DishClassObj.Abate, DishClassObj.BalanceID};
                // Convert.ToInt32 gives 0 for a null scalar, which matches the failure value, but
                // throws on DBNull, and the catch handles that.
                nDishClassID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "DishClassInsert", param));
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "InsertDishClass");
            }
            return nDishClassID;
        }

        /// <summary>
        /// 修改菜品类别
        /// </summary>
        /// <param name="DishClassObj">包含菜品类别参数的成员</param>
        internal void UpdateDishClass(structDishClass DishClassObj)
        {
            try
            {
                // DishClassID leads, followed by the same four values in the same order as in
                // InsertDishClass.
                object[] param = { DishClassObj.DishClassID, DishClassObj.DishClassName, DishClassObj.ParentID, DishClassObj.Abate, DishClassObj.BalanceID };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishClassUpdate", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "UpdateDishClass");
            }
        }

        /// <summary>
        /// 查询菜品类别
        /// </summary>
        /// <param name="nDishClassID">菜品类别标识</param>
        /// <param name="nParentID">上级类别标识</param>
        internal DataSet SelectDishClass(int nDishClassID, int nParentID)
        {
            // Callers index Tables[0] of the result, so the empty DataSet left after a caught
            // failure has no table for them to read.
            DataSet dataSet = new DataSet();
            try
            {
                // The business layer sets either slot to CCommonDeclare.UndefineNumber to query by
                // parent, by ID or with neither given.
                object[] param = { nDishClassID, nParentID };
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "DishClassSelect", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "SelectDishClass");
            }
            return dataSet;
        }

        /// <summary>
        /// 删除菜品类别
        /// </summary>
        /// <param name="nDishClassID">菜品类别标识</param>
        /// <param name="nParentID">上级类别标识</param>
        internal void DeleteDishClass(int nDishClassID, int nParentID)
        {
            try
            {
                // Takes the same ID and parent pair as SelectDishClass; the business layer fills
                // one of the two slots with UndefineNumber.
                object[] param = { nDishClassID, nParentID };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishClassDelete", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "DeleteDishClass");
            }
        }

        /// <summary>
        /// 查询营业结算类别
        /// </summary>
        /// <returns>数据集对象，包含菜品结算类别列表</returns>
        internal DataSet SelectBalance()
        {
            DataSet dataSet = new DataSet();
            try
            {
                // BalanceSelect takes no arguments, so an empty array is passed.
                object[] param = {};
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "BalanceSelect", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "SelectBalance");
            }
            return dataSet;
        }
        #endregion
    }
}
