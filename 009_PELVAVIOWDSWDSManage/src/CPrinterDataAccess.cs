/*
 * Data layer for printers, their print areas and their dish-class links. Every method turns its
 * arguments into a positional object array, runs one stored procedure through CSqlHelper on the
 * inherited m_ConnectionString, and catches and logs any exception via CErrorProcess. Select
 * methods return the DataSet, or an empty one with no tables on failure; InsertPrinter returns the
 * new id or 0; the rest return nothing. The link procedures take a pair of ids, and
 * CPrinterBusiness passes CCommonDeclare.UndefineNumber in whichever position a call leaves open.
 */
using System;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.Common.DataAccess;
using System.Data;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    /// 打印机数据层
    /// 2005-2-2
    /// </summary>
    public class CPrinterDataAccess:CDataAccessBase
    {
        /// <summary>
        /// 类构造函数
        /// </summary>
        public CPrinterDataAccess()
            : base()
        {
        }
        /// <summary>
        /// 添加打印机信息
        /// </summary>
        /// <param name="PrinterObj"></param>
        internal int InsertPrinter(structPrinter PrinterObj)
        {
            int PrinterID = 0;
            try
            {
                // Sends name and IP only, since the id comes back from the procedure. PrinterIP is
                // sent as given, including the empty string ReadPrinterDetail sets in place of
                // DBNull.
                object[] prams = {	PrinterObj.PrinterName,
									PrinterObj.PrinterIP	};	//参数

                // The scalar result is the new id. Null converts to 0 and DBNull throws, which the
                // catch turns into a 0 return, the value AddPrinter then hands on to
                // AddPrinterArea.
                PrinterID = Convert.ToInt32(CSqlHelper.ExecuteScalar(this.m_ConnectionString, "PrinterInsert", prams));
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "InsertPrinter");
            }
            return PrinterID;
        }
        /// <summary>
        /// 修改打印机信息
        /// </summary>
        /// <param name="PrinterObj"></param>
        internal void UpdatePrinter(structPrinter PrinterObj)
        {
            try
            {
                // The id comes first to pick the row, followed by the same two values
                // InsertPrinter sends, in the same order.
                object[] prams = {	PrinterObj.PrinterID,
									PrinterObj.PrinterName,
									PrinterObj.PrinterIP	};	//参数

                CSqlHelper.ExecuteNonQuery(this.m_ConnectionString, "PrinterUpdate", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "UpdatePrinter");
            }
        }
        /// <summary>
        /// 查询打印机信息
        /// </summary>
        /// <param name="nPrinterID"></param>
        internal System.Data.DataSet SelectPrinter(int nPrinterID)
        {
            // Left with no tables if PrinterSelect throws; callers that read Tables[0] outside a
            // try then throw.
            DataSet myDataSet = new DataSet();
            try
            {
                object[] prams = {	nPrinterID	};	//参数

                myDataSet = CSqlHelper.ExecuteDataset(this.m_ConnectionString, "PrinterSelect", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectPrinter");
            }
            return myDataSet;
        }
        /// <summary>
        /// 删除打印机信息
        /// </summary>
        /// <param name="nPrinterID"></param>
        internal void DeletePrinter(int nPrinterID)
        {
            try
            {
                object[] prams = {	nPrinterID	};	//参数

                // Errors are logged here, so CPrinterBusiness.DeletePrinter and the cleanup in
                // AddPrinter never see them.
                CSqlHelper.ExecuteNonQuery(this.m_ConnectionString, "PrinterDelete", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DeletePrinter");
            }
        }
        /// <summary>
        /// 添加菜式打印机
        /// </summary>
        /// <param name="nDishClassID"></param>
        /// <param name="nPrinterID"></param>
        internal void InsertDishClassPrinter(int nDishClassID, int nPrinterID)
        {
            try
            {
                // Dish class id first, printer id second; the Select and Delete methods below use
                // the same order.
                object[] prams = {  nDishClassID,
                                    nPrinterID}; //参数

                // The caller learns nothing of the outcome: the method is void, and any error,
                // including a failed Convert.ToInt32 of the scalar result, is logged here.
                nPrinterID = Convert.ToInt32(CSqlHelper.ExecuteScalar(this.m_ConnectionString, "Printer_DishClassInsert", prams));
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "InsertDishClassPrinter");
            }
        }
        /// <summary>
        /// 删除菜式打印机
        /// </summary>
        /// <param name="nDishClassID"></param>
        /// <param name="nPrinterID"></param>
        internal void DeleteDishClassPrinter(int nDishClassID, int nPrinterID)
        {
            try
            {
                object[] prams = {  nDishClassID,
                                    nPrinterID}; //参数

                nPrinterID = Convert.ToInt32(CSqlHelper.ExecuteScalar(this.m_ConnectionString, "Printer_DishClassDelete", prams));
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DeleteDishClassPrinter");
            }
        }
        /// <summary>
        /// 查询菜式打印机信息
        /// </summary>
        /// <param name="nDishClassID"></param>
        internal System.Data.DataSet SelectDishClassPrinter(int nDishClassID, int nPrinterID)
        {
            DataSet myDataSet = new DataSet();
            try
            {
                // Either id may be UndefineNumber, as CPrinterBusiness sends for its list,
                // per-class and per-printer reads.
                object[] prams = { nDishClassID, nPrinterID }; //参数

                myDataSet = CSqlHelper.ExecuteDataset(this.m_ConnectionString, "Printer_DishClassSelect", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectDishClassPrinter");
            }
            return myDataSet;
        }
        /// <summary>
        /// 添加打印机区域
        /// </summary>
        /// <param name="nPrinterID"></param>
        /// <param name="nAreaID"></param>
        internal void InsertPrinterArea(int nPrinterID, int nAreaID)
        {
            try
            {
                // Printer id first and area id second, matching DeletePrinterArea and
                // SelectPrinterArea; AddPrinterArea and ModifyPrinterArea call this once per area
                // row.
                object[] prams = {	nPrinterID, 
									nAreaID}; //参数

                nPrinterID = Convert.ToInt32(CSqlHelper.ExecuteScalar(this.m_ConnectionString, "Printer_AreaInsert", prams));
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "InsertPrinterArea");
            }
        }
        /// <summary>
        /// 删除打印机区域
        /// </summary>
        /// <param name="nPrinterID"></param>
        /// <param name="nAreaID"></param>
        internal void DeletePrinterArea(int nPrinterID, int nAreaID)
        {
            try
            {
                object[] prams = {	nPrinterID, 
									nAreaID}; //参数

                // Because errors are swallowed here, ModifyPrinterArea goes on to reinsert even
                // when clearing the old links failed.
                CSqlHelper.ExecuteNonQuery(this.m_ConnectionString, "Printer_AreaDelete", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DeletePrinterArea");
            }
        }
        /// <summary>
        /// 查询打印机区域信息
        /// </summary>
        /// <param name="nPrinterID"></param>
        internal System.Data.DataSet SelectPrinterArea(int nPrinterID, int nAreaID)
        {
            DataSet myDataSet = new DataSet();
            try
            {
                // Same id order as the insert and delete; CPrinterBusiness fills one side with
                // UndefineNumber to read by printer or by area.
                object[] prams = {	nPrinterID,
									nAreaID}; //参数

                myDataSet = CSqlHelper.ExecuteDataset(this.m_ConnectionString, "Printer_AreaSelect", prams);
            }
            catch (System.Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "SelectPrinterArea");
            }
            return myDataSet;
        }
    }
}
