/*
 * Business layer for printers. Each method sends its request to a fresh CPrinterDataAccess and
 * shapes the result, returning lists as Tables[0] and building a structPrinter from the first row.
 * It also keeps a printer's area links in step with a DataTable of areas. Adding or modifying a
 * printer writes the printer row first and then its area links, so the printer id exists before
 * AddPrinterArea or ModifyPrinterArea runs. CCommonDeclare.UndefineNumber is passed in the id
 * position a query is not narrowed by. Some methods log and swallow exceptions, while the list
 * readers let them reach the caller.
 */
using System;
using System.Data;
using PELVAVIO.WDS.Common;


namespace PELVAVIO.WDS.WDSManage
{
    /// <summary>
    /// 打印机业务处理类
    /// 2005-2-2
    /// </summary>
    public class CPrinterBusiness
    {
        /// <summary>
        /// 类构造函数
        /// </summary>
        public CPrinterBusiness()
        {
        }
        /// <summary>
        /// 读取打印机列表
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadPrinterList()
        {
            // UndefineNumber goes in as the printer id, as the other list readers here do where no
            // single id applies. If the select fails, the DataSet has no tables and Tables[0]
            // throws to the caller.
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            return PrinterDataAccess.SelectPrinter(CCommonDeclare.UndefineNumber).Tables[0];
        }
        /// <summary>
        /// 读取打印机详细信息
        /// </summary>
        /// <param name="nPrinterID"></param>
        /// <returns></returns>
        internal structPrinter ReadPrinterDetail(int nPrinterID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            // Returned unchanged when no row matches or the read fails, so PrinterID stays 0 and
            // PrinterName null; callers can test PrinterID for 0.
            structPrinter PrinterObj = new structPrinter();
            try
            {
                DataTable DataTablePrinter = PrinterDataAccess.SelectPrinter(nPrinterID).Tables[0];
                // Only the first row is used; with no rows the struct keeps its defaults.
                if (DataTablePrinter.Rows.Count != 0)
                {
                    PrinterObj.PrinterID = Convert.ToInt32(DataTablePrinter.Rows[0]["PrinterID"]);
                    PrinterObj.PrinterName = DataTablePrinter.Rows[0]["PrinterName"].ToString();
                    // A DBNull IP becomes an empty string, so PrinterIP is never null once a row
                    // was found.
                    if (DataTablePrinter.Rows[0]["PrinterIP"] != System.DBNull.Value)
                    {
                        PrinterObj.PrinterIP = DataTablePrinter.Rows[0]["PrinterIP"].ToString();
                    }
                    else
                    {
                        PrinterObj.PrinterIP = "";
                    }
                }
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddPrinter");
            }
            return PrinterObj;
        }
        /// <summary>
        /// 添加打印机信息
        /// </summary>
        internal void AddPrinter(structPrinter PrinterObj, DataTable DataTableArea)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            // Stays 0 until InsertPrinter returns, so 0 is what the cleanup below receives if no
            // id was obtained.
            int nPrinterID = 0;
            try
            {
                // The new printer's id from InsertPrinter feeds AddPrinterArea. InsertPrinter logs
                // its own errors and returns 0, and in that case the area links are written under
                // id 0.
                nPrinterID = PrinterDataAccess.InsertPrinter(PrinterObj);
                AddPrinterArea(nPrinterID, DataTableArea);
            }
            catch (System.Exception exp)
            {
                // When an exception reaches this catch, the printer row is deleted again by the id
                // captured so far, and then the error is logged.
                PrinterDataAccess.DeletePrinter(nPrinterID);
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddPrinter");
            }
        }
        /// <summary>
        /// 修改打印机信息
        /// </summary>
        /// <param name="PrinterObj"></param>
        internal void ModifyPrinter(structPrinter PrinterObj, DataTable DataTableArea)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            try
            {
                // The printer row is updated before its areas; both calls use the same PrinterID
                // from the struct.
                PrinterDataAccess.UpdatePrinter(PrinterObj); 
                ModifyPrinterArea(PrinterObj.PrinterID, DataTableArea);
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ModifyPrinter");
            }
        }
        /// <summary>
        /// 删除打印机信息
        /// </summary>
        /// <param name="nPrinterID"></param>
        internal void DeletePrinter(int nPrinterID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            // Only PrinterDelete runs here; this method removes no area or dish-class links
            // itself.
            PrinterDataAccess.DeletePrinter(nPrinterID);
        }
        /// <summary>
        /// 添加菜式小类打印机
        /// </summary>
        /// <param name="nDishClassID"></param>
        /// <param name="PrinterIDArray"></param>
        internal void AddDishClassPrinter(int nDishClassID, int[] PrinterIDArray)
        {
            try
            {
                // Adds one link per id in PrinterIDArray, and duplicate ids are sent as they come.
                // An empty array adds nothing, and a null array throws a NullReferenceException
                // that the catch logs. Existing links are not cleared first;
                // DeleteDishClassPrinter does that separately.
                for (int i = 0; i < PrinterIDArray.Length; i++)
                {
                    CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
                    PrinterDataAccess.InsertDishClassPrinter(nDishClassID, PrinterIDArray[i]);
                }
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddDishClassPrinter");
            }
        }
        /// <summary>
        /// 删除菜式小类打印机
        /// </summary>
        /// <param name="nDishClassID"></param>
        internal void DeleteDishClassPrinter(int nDishClassID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            // Sends UndefineNumber as the printer id, so the delete is keyed by the dish class id
            // alone.
            PrinterDataAccess.DeleteDishClassPrinter(nDishClassID, CCommonDeclare.UndefineNumber);
        }
        /// <summary>
        /// 读取菜式小类打印机信息
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadDishClassPrinter(int nDishClassID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            // ReadDishClassPrinter and ReadPrinterDishClass call the same procedure with the ids
            // swapped: this one fills the dish-class position, the next fills the printer
            // position, and ReadDishClassPrinterList fills neither.
            return PrinterDataAccess.SelectDishClassPrinter(nDishClassID, CCommonDeclare.UndefineNumber).Tables[0];
        }
        /// <summary>
        /// 读取打印机小类菜式信息
        /// </summary>
        /// <returns></returns>
        internal DataTable ReadPrinterDishClass(int nPrinterID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            return PrinterDataAccess.SelectDishClassPrinter(CCommonDeclare.UndefineNumber, nPrinterID).Tables[0];
        }
		/// <summary>
		/// 读取菜式小类打印机信息
		/// </summary>
		/// <returns></returns>
        internal DataTable ReadDishClassPrinterList()
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            return PrinterDataAccess.SelectDishClassPrinter(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
        }
        /// <summary>
        /// 添加打印机打印区域信息
        /// </summary>
        internal void AddPrinterArea(int nPrinterID,DataTable DataTableArea)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            try
            {
                // Each row of DataTableArea needs an AreaID column convertible to int; a missing
                // column or a bad value throws out of the loop into the catch.
                for (int i = 0; i < (DataTableArea.Rows.Count); i++)
                {
                    PrinterDataAccess.InsertPrinterArea(nPrinterID, Convert.ToInt32(DataTableArea.Rows[i]["AreaID"]));
                }
            }
            catch (System.Exception exp)
            {
                // On such a failure the printer's area links are deleted with UndefineNumber as
                // the area id, the same call ModifyPrinterArea uses to clear them before
                // reinserting.
                PrinterDataAccess.DeletePrinterArea(nPrinterID, CCommonDeclare.UndefineNumber);
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddOrder");
            }
        }
        /// <summary>
        /// 更改打印机打印区域
        /// </summary>
        /// <param name="nPrinterID"></param>
        /// <param name="DataTableArea"></param>
        internal void ModifyPrinterArea(int nPrinterID,DataTable DataTableArea)
        {            
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            try
            {
                // Replaces rather than merges: old links are deleted first and every row is
                // reinserted, so an empty DataTableArea leaves the printer with no areas. If an
                // AreaID conversion throws midway, the rows before it stay inserted and the rest
                // are skipped.
                PrinterDataAccess.DeletePrinterArea(nPrinterID, CCommonDeclare.UndefineNumber);
                for (int i = 0; i < (DataTableArea.Rows.Count); i++)
                {
                    PrinterDataAccess.InsertPrinterArea(nPrinterID, Convert.ToInt32(DataTableArea.Rows[i]["AreaID"]));
                }
            }
            catch (System.Exception exp)
            {
                PELVAVIO.Common.ErrorSystem.CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ModifyPrinterArea");
            }
        }
        /// <summary>
        /// 读取打印区域打印机信息
        /// </summary>
        /// <param name="nAreaID"></param>
        /// <returns></returns>
        internal DataTable ReadAreaPrinter(int nAreaID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            // Area-first lookup: the printer id is left as UndefineNumber and the area id is
            // given, the reverse of ReadPrinterArea below.
            return PrinterDataAccess.SelectPrinterArea(CCommonDeclare.UndefineNumber, nAreaID).Tables[0];
        }
        /// <summary>
        /// 读取打印机打印区域信息
        /// </summary>
        internal DataTable ReadPrinterArea(int nPrinterID)
        {
            CPrinterDataAccess PrinterDataAccess = new CPrinterDataAccess();
            return PrinterDataAccess.SelectPrinterArea(nPrinterID, CCommonDeclare.UndefineNumber).Tables[0];
        }
    }
}
