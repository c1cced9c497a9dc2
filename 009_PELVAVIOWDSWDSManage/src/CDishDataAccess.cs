/*
 * Sends dish requests to stored procedures through CSqlHelper, using the inherited
 * m_ConnectionString. It covers the dishes themselves plus the lookup lists for cooking methods,
 * tastes and units. Each method packs positional values into an object array and names one
 * procedure: selects return a DataSet, InsertDish returns the new ID from ExecuteScalar, and the
 * rest return nothing. Each method except the constructor passes caught exceptions to
 * CErrorProcess.WriteError, so if that returns, callers get 0 or an empty DataSet rather than an
 * exception. The class declares no fields, so no state carries between calls.
 */
using System;
using System.Data;
using PELVAVIO.Common;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.Common.DataAccess;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    ///  菜品信息数据访问层
    /// </summary>
    public class CDishDataAccess : CDataAccessBase
    {
        public CDishDataAccess()
        {
        }

        /// <summary>
        /// 查询菜品列表
        /// </summary>
        /// <param name="nDishID">菜品标识</param>
        /// <param name="nDishClassID">菜品类别标识</param>
        /// <returns>数据集对象，包含菜品信息列表</returns>
        internal DataSet SelectDish(int nDishID, int nDishClassID)
        {
            DataSet dataSet = new DataSet();
            try
            {
                // Same two-key shape as SelectDishClass: a dish ID and a category ID go to
                // DishSelect in that order.
                object[] param = { nDishID, nDishClassID };
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "DishSelect", param);
            }
            catch (Exception ex)
            {
                CErrorProcess.WriteError(ex.Message, this.GetType().ToString(), "SelectDish");
            }
            return dataSet;
        }

        /// <summary>
        /// 添加菜品
        /// </summary>
        /// <param name="DishObj">菜品信息结构体对象</param>
        /// <returns>添加成功后则返回菜品标识，失败则返回0</returns>
        internal int InsertDish(structDish DishObj)
        {
            int nDishID = 0;
            try
            {
                // The name, the description and the DishPY field are trimmed, so a null in any of
                // them throws NullReferenceException before the procedure runs, and the catch
                // leaves the result at 0. Unit and category are sent as their nested IDs,
                // DishUnit.DishUnitID and DishClass.DishClassID.
                object[] param = { DishObj.DishCode, DishObj.DishName.Trim(), DishObj.DishDescription.Trim(), DishObj.DishPY.Trim(), DishObj.DishPrice, DishObj.DishUnit.DishUnitID, DishObj.DishClass.DishClassID, DishObj.Specification, DishObj.Abate };
                // The new ID comes back as the scalar, and a null scalar also yields 0.
                nDishID = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "DishInsert", param));
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "InsertDish");
            }
            return nDishID;
        }

        /// <summary>
        /// 修改菜品
        /// </summary>
        /// <param name="DishObj">菜品信息结构体对象</param>
        internal void  UpdateDish(structDish DishObj)
        {
            try
            {
                // Same values, order and trimming as InsertDish, with DishID in front, so a dish
                // saved through either method stores its three text fields without surrounding
                // spaces.
                object[] param = { DishObj.DishID, DishObj.DishCode, DishObj.DishName.Trim(), DishObj.DishDescription.Trim(), DishObj.DishPY.Trim(), DishObj.DishPrice, DishObj.DishUnit.DishUnitID, DishObj.DishClass.DishClassID, DishObj.Specification, DishObj.Abate };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishUpdate", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "UpdateDish");
            }
        }

        /// <summary>
        /// 删除菜品
        /// </summary>
        /// <param name="nDishID">菜品标识</param>
        internal void DeleteDish(int nDishID)
        {
            try
            {
                object[] param = { nDishID };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishDelete", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "DeleteDish");
            }
        }

        /// <summary>
        /// 更新菜品状态
        /// </summary>
        /// <param name="nDishID">菜品标识</param>
        /// <param name="nDishStatusID">菜品状态标识</param>
        internal void UpdateDishStatus(int nDishID, int nDishStatusID)
        {
            try
            {
                // Status has its own call because UpdateDish carries no status value, so changing
                // a status does not resend the whole dish.
                object[] param = { nDishID, nDishStatusID };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishStatusUpdate", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "UpdateDishStatus");
            }
        }

        /// <summary>
        /// 菜品查询，无参数查询所有菜品
        /// </summary>
        /// <returns>数据集对象，包含菜品信息列表</returns>
        internal DataSet SelectDish()
        {
            DataSet dataSet = new DataSet();
            try
            {
                // This parameterless overload runs DishClientSelect with no arguments, a different
                // procedure from the one the two-key overload uses.
                object[] param = { };
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "DishClientSelect", param);
            }
            catch (Exception ex)
            {
                CErrorProcess.WriteError(ex.Message, this.GetType().ToString(), "SelectDish");
            }
            return dataSet;
        }

        /// <summary>
        /// 菜品做法
        /// </summary>
        /// <param name="nCookTypeID">做法标识</param>
        internal DataSet SelectCookType(int nCookTypeID)
        {
            // Cook types, tastes and units share one pattern: select by a single ID, insert by
            // name, update by ID and name, and delete by ID.
            DataSet dataSet = new DataSet();
            try
            {
                object[] param = { nCookTypeID };
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "DishCookTypeSelect", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "SelectCookType");
            }
            return dataSet;
        }

        /// <summary>
        /// 添加菜品做法
        /// </summary>
        /// <param name="strCookTypeName">做法名称</param>
        internal void InsertCookType(string strCookTypeName)
        {
            try
            {
                // Unlike the dish text fields, cook-type and taste names are passed without Trim,
                // so any surrounding spaces reach the procedure as typed.
                object[] param = { strCookTypeName };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishCookTypeInsert", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "InsertCookType");
            }
        }

        /// <summary>
        /// 修改菜品做法
        /// </summary>
        /// <param name="nCookTypeID">做法标识</param>
        /// <param name="strCookTypeName">做法名称</param>
        internal void UpdateCookType(int nCookTypeID, string strCookTypeName)
        {
            try
            {
                // ID before name, the order in which DishCookTypeUpdate receives them.
                object[] param = { nCookTypeID, strCookTypeName };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishCookTypeUpdate", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "UpdateCookType");
            }
        }

        /// <summary>
        /// 删除菜品做法
        /// </summary>
        /// <param name="nCookTypeID">做法标识</param>
        internal void DeleteCookType(int nCookTypeID)
        {
            try
            {
                // Only the ID is sent, matching the single-ID select.
                object[] param = { nCookTypeID };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishCookTypeDelete", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "DeleteCookType");
            }
        }

        /// <summary>
        /// 菜品口味
        /// </summary>
        /// <param name="nTasteID">口味标识</param>
        internal DataSet SelectTaste(int nTasteID)
        {
            DataSet dataSet = new DataSet();
            try
            {
                // Mirrors SelectCookType for tastes, with the same single-ID argument.
                object[] param = { nTasteID };
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "DishTasteSelect", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "SelectTaste");
            }
            return dataSet;
        }

        /// <summary>
        /// 添加菜品口味
        /// </summary>
        /// <param name="strTasteName">口味名称</param>
        internal void InsertTaste(string strTasteName)
        {
            try
            {
                object[] param = { strTasteName };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishTasteInsert", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "InsertTaste");
            }
        }

        /// <summary>
        /// 修改菜品口味
        /// </summary>
        /// <param name="nTasteID">口味标识</param>
        /// <param name="strTasteName">口味名称</param>
        internal void UpdateTaste(int nTasteID, string strTasteName)
        {
            try
            {
                // ID before name, as in UpdateCookType.
                object[] param = { nTasteID, strTasteName };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishTasteUpdate", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "UpdateTaste");
            }
        }

        /// <summary>
        /// 删除菜品口味
        /// </summary>
        /// <param name="nTasteID">口味标识</param>
        internal void DeleteTaste(int nTasteID)
        {
            try
            {
                object[] param = { nTasteID };
                CSqlHelper.ExecuteNonQuery(m_ConnectionString, "DishTasteDelete", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "DeleteTaste");
            }
        }

        /// <summary>
        /// 菜品计量单位
        /// </summary>
        /// <param name="nUnitID">计量单位标识</param>
        internal DataSet SelectDishUnit(int nUnitID)
        {
            DataSet dataSet = new DataSet();
            try
            {
                // Units have only a select here; the unit chosen for a dish reaches the database
                // as DishUnit.DishUnitID through InsertDish and UpdateDish.
                object[] param = { nUnitID };
                dataSet = CSqlHelper.ExecuteDataset(m_ConnectionString, "DishUnitSelect", param);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "SelectDishUnit");
            }
            return dataSet;
        }
    }
}
