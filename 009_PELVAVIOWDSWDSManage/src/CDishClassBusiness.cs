/*
 * Applies the business rules for dish categories on top of CDishClassDataAccess. Adding or saving
 * a category is rejected when a sibling under the same parent already has that name; otherwise the
 * category is written and its printer links are set through CPrinterBusiness. Deleting a category
 * also deletes each of its dishes through CDishBusiness. The read methods are thin wrappers that
 * take the first table of the data-access result, and AddDishClass and ModifyDishClass use
 * ReadDishClassListByParent for their sibling check. AddDishClass, ModifyDishClass,
 * DeleteDishClass and ReadDishClassDetail pass caught exceptions to CErrorProcess.WriteError,
 * while the other methods let exceptions reach the caller.
 */
using System;
using System.Data;
using PELVAVIO.Common;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    /// 菜品类别管理业务逻辑类
    /// </summary>
    public class CDishClassBusiness
    {
        #region 公共方法
        public CDishClassBusiness()
        {
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 添加菜品类别
        /// </summary>
        /// <param name="DishClassObj">包含菜品类别参数的成员</param>
        /// <param name="PrinterIDArray">整形数组，包含打印机编号</param>
        /// <returns>添加成功则返回菜品类别标识，失败则返回0</returns>
        internal int AddDishClass(structDishClass DishClassObj, int[] PrinterIDArray)
        {
            // Stays 0 if an exception is caught before the insert returns, which is the failure
            // value the summary describes.
            int nDishClassID = 0;
            try
            {
                // Only categories under the same parent are compared, so the same name may exist
                // under different parents. The stored name is compared as it is against the
                // trimmed input with case-sensitive string equality: "Soup " matches an existing
                // "Soup", but "soup" does not.
                DataTable dt = ReadDishClassListByParent(DishClassObj.ParentID);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["DishClassName"].ToString() == DishClassObj.DishClassName.Trim())
                    {
                        // A duplicate returns CCommonDeclare.SameObject instead of an ID, and
                        // nothing is inserted or linked, so callers have to tell this value apart
                        // from a real category ID.
                        return CCommonDeclare.SameObject;
                    }
                }
                CDishClassDataAccess dcda = new CDishClassDataAccess();
                nDishClassID = dcda.InsertDishClass(DishClassObj);
                //添加菜品类别打印机
                CPrinterBusiness pb = new CPrinterBusiness();
                // The printer links need the ID from the insert, so they are written only after
                // it, with the whole PrinterIDArray handed to CPrinterBusiness.
                pb.AddDishClassPrinter(nDishClassID, PrinterIDArray);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "AddDishClass");
            }
            return nDishClassID;
        }

        /// <summary>
        /// 修改菜品类别
        /// </summary>
        /// <param name="DishClassObj">包含菜品类别参数的成员</param>
        /// <param name="PrinterIDArray">整形数组，包含打印机编号</param>
        /// <returns>修改成功则返回菜品类别标识，失败则返回0</returns>
        internal int ModifyDishClass(structDishClass DishClassObj, int[] PrinterIDArray)
        {
            try
            {
                DataTable dt = ReadDishClassListByParent(DishClassObj.ParentID);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The ID test lets a category keep its own name. Editing category 5 "Soup"
                    // under parent 2 matches row 5 by name, but the IDs are equal, so the check
                    // passes; a different row 7 named "Soup" would return SameObject.
                    if (dt.Rows[i]["DishClassName"].ToString() == DishClassObj.DishClassName.Trim() && dt.Rows[i]["DishClassID"].ToString() != DishClassObj.DishClassID.ToString())
                    {
                        return CCommonDeclare.SameObject;
                    }
                }
                CDishClassDataAccess dcda = new CDishClassDataAccess();
                dcda.UpdateDishClass(DishClassObj);
                // The category's existing printer links are deleted first and the links in
                // PrinterIDArray are added after that, so the stored links follow the array rather
                // than adding to the old ones.
                CPrinterBusiness pb = new CPrinterBusiness();
                //删除指定菜品类别的打印机
                pb.DeleteDishClassPrinter(DishClassObj.DishClassID);
                //添加菜品类别打印机
                pb.AddDishClassPrinter(DishClassObj.DishClassID, PrinterIDArray);
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "ModifyDishClass");
            }
            // A failed update or printer step is thrown as its prompt by WriteError.
            return DishClassObj.DishClassID;
        }

        /// <summary>
        /// 删除菜品类别
        /// </summary>
        /// <param name="nDishClassID">菜品类别标识</param>
        internal void DeleteDishClass(int nDishClassID)
        {
            try
            {
                CDishClassDataAccess dcda = new CDishClassDataAccess();
                // The category ID goes in the first slot and UndefineNumber in the parent slot,
                // which is the reverse of DeleteDishClassByParentID.
                dcda.DeleteDishClass(nDishClassID, CCommonDeclare.UndefineNumber);
                //删除菜品
                CDishBusiness db = new CDishBusiness();
                DataTable dt = db.ReadDishByDishClass(nDishClassID);
                // Dishes are read by the same category ID after the category row is deleted, then
                // removed one DishID at a time through CDishBusiness. With an empty table, nothing
                // more happens.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    db.DeleteDish(Convert.ToInt32(dt.Rows[i]["DishID"]));
                }
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "DeleteDishClass");
            }
        }

        /// <summary>
        /// 删除菜品类别
        /// </summary>
        /// <param name="nParentID">上级类别标识</param>
        internal void DeleteDishClassByParentID(int nParentID)
        {
            // Unlike DeleteDishClass, this method has no catch and deletes no dishes or printer
            // links. It fills the class slot with UndefineNumber and passes the parent ID second.
            CDishClassDataAccess dcda = new CDishClassDataAccess();
            dcda.DeleteDishClass(CCommonDeclare.UndefineNumber, nParentID);
        }

        /// <summary>
        /// 查询某类别的下属菜品类别列表
        /// </summary>
        /// <param name="nParentID">上级菜品类别标识</param>
        /// <returns>数据表对象，包含下属菜品类别列表</returns>
        internal DataTable ReadDishClassListByParent(int nParentID)
        {
            CDishClassDataAccess dcda = new CDishClassDataAccess();
            // Tables[0] needs the DataSet to hold at least one table. SelectDishClass returns an
            // empty DataSet when its call fails and WriteError returns, and indexing that DataSet
            // throws.
            return dcda.SelectDishClass(CCommonDeclare.UndefineNumber, nParentID).Tables[0];
        }

        /// <summary>
        /// 查询顶级类别菜品类别列表
        /// </summary>
        /// <returns>数据表对象，包含下属菜品类别列表</returns>
        internal DataTable ReadTopClass()
        {
            // Uses CCommonDeclare.TopClass as the parent value.
            return this.ReadDishClassListByParent(CCommonDeclare.TopClass);
        }

        /// <summary>
        /// 查询所有菜品类别列表
        /// </summary>
        /// <returns>数据表对象，包含所有菜品类别</returns>
        internal DataTable ReadDishClassList()
        {
            CDishClassDataAccess dcda = new CDishClassDataAccess();
            // Both slots get UndefineNumber: the same query ReadDishClassListByParent runs, but
            // with no parent given.
            return dcda.SelectDishClass(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
        }

        /// <summary>
        /// 查询菜品类别详细信息
        /// </summary>
        /// <param name="nDishClassID">菜品类别标识</param>
        /// <returns>结构体对象，包含菜品类别详细信息</returns>
        internal structDishClass ReadDishClassDetail(int nDishClassID)
        {
            structDishClass structDishClass = new structDishClass();
            try
            {
                CDishClassDataAccess dcda = new CDishClassDataAccess();
                DataTable dt = dcda.SelectDishClass(nDishClassID, CCommonDeclare.UndefineNumber).Tables[0];
                // Only the first row is read. When no row matches, the value built at the start is
                // returned with no field taken from the table, and a DBNull in any of the four
                // integer columns makes Convert.ToInt32 throw into the catch.
                if (dt.Rows.Count != 0)
                {
                    structDishClass.DishClassID = Convert.ToInt32(dt.Rows[0]["DishClassID"]);
                    structDishClass.DishClassName = dt.Rows[0]["DishClassName"].ToString();
                    structDishClass.ParentID = Convert.ToInt32(dt.Rows[0]["ParentID"]);
                    structDishClass.Abate = Convert.ToInt32(dt.Rows[0]["Abate"]);
                    structDishClass.BalanceID = Convert.ToInt32(dt.Rows[0]["BalanceID"]);
                }
            }
            catch (Exception e)
            {
                CErrorProcess.WriteError(e.Message, this.GetType().ToString(), "ReadDishClassDetail");
            }
            return structDishClass;
        }

        /// <summary>
        /// 根据菜品类别名称查询菜品类别标识
        /// </summary>
        /// <param name="strDishClassName">菜品类别名称</param>
        /// <returns>菜品类别标识，0表示不存在该菜品项目</returns>
        internal int ReadDishClassIDByName(string strDishClassName)
        {
            DataTable dt = this.ReadDishClassList();
            // The name becomes a DataTable.Select literal: null is treated as an empty string and
            // each single quote is doubled, so Chef's becomes DishClassName = 'Chef''s'. Unlike
            // the == check in AddDishClass, Select ignores case unless the table's CaseSensitive
            // is set, and the search covers all parents.
            DataRow[] dr = dt.Select("DishClassName = '" + (strDishClassName ?? "").Replace("'", "''") + "'");
            if (dr.Length != 0)
            {
                // When the same name exists under several parents, only the first matching row's
                // ID is returned.
                return Convert.ToInt32(dr[0]["DishClassID"]);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 查询菜品结算类别列表
        /// </summary>
        /// <returns>数据表对象，包含菜品结算类别列表</returns>
        internal DataTable ReadBalanceList()
        {
            CDishClassDataAccess dcda = new CDishClassDataAccess();
            // Like the other readers, takes only the first table of the result.
            return dcda.SelectBalance().Tables[0];
        }
        #endregion
    }
}
