/*
 * Handles restaurant orders: it reads orders, their dish rows and the status list through
 * COrderDataAccess and maps rows into structOrder and structOrderDetail values, writes new, held
 * and changed orders with their dish rows, and sends slips to printers. The class has no fields,
 * and each method creates its own data-access and business objects, so no state is kept between
 * calls. A sent order goes through AddOrder (insert the order, set its code, occupy the table,
 * insert the dishes), then PrinterAreaOrder for the area printers and PrinterClassOrder for one
 * slip per printer. Some methods catch exceptions and log them through CErrorProcess, while others
 * let them reach the caller.
 */
using System;
using PELVAVIO.WDS.Common;
using System.Data;
using PELVAVIO.Common.ErrorSystem;
using PELVAVIO.Common.UserSystem;
using PELVAVIO.WDS.WDSPrint;

namespace PELVAVIO.WDS.WDSManage
{
    public class COrderBusiness
    {
        /// <summary>
        /// 读出所有订单列表
        /// </summary>
        internal DataTable ReadOrderList()
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            // UndefineNumber is passed for both the order and the table argument of SelectOrder.
            // The two ReadOrderDetailBy methods make the same call with one of those arguments
            // set. Only the first result table is returned.
            return objCOrderDataAccess.SelectOrder(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
        }

        /// <summary>
        /// 根据订单ID，读取订单详细信息
        /// </summary>
        /// <param name="nOrderID">订单编号</param>
        internal structOrder ReadOrderDetailByOrderID(int nOrderID)
        {
            // Starts from a default struct. If an exception is caught, the fields filled before it
            // are returned. If the order is not found, the result comes back with OrderID 0.
            structOrder ObjOrderDetail = new structOrder();
            try
            {
                COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
                DataTable dataTable = objCOrderDataAccess.SelectOrder(nOrderID, CCommonDeclare.UndefineNumber).Tables[0];

                // Only the first row is mapped, and any further matching rows are ignored.
                if (dataTable.Rows.Count != 0)
                {
                    ObjOrderDetail.OrderID = Convert.ToInt32(dataTable.Rows[0]["OrderID"]);
                    ObjOrderDetail.OrderCode = dataTable.Rows[0]["OrderCode"].ToString();
                    // Times are written with LongDateFormat and the invariant culture, so the text
                    // does not depend on the machine's regional settings.
                    ObjOrderDetail.OrderTime = System.Convert.ToDateTime(dataTable.Rows[0]["OrderTime"])
                        .ToString(CCommonDeclare.LongDateFormat, 
                        System.Globalization.DateTimeFormatInfo.InvariantInfo);

                    // The DBNull test is needed because Convert.ToDateTime throws on DBNull. With
                    // no AccountTime the field keeps its default here, whereas
                    // ReadOrderDetailByTableID sets it to an empty string.
                    if (dataTable.Rows[0]["AccountTime"] != DBNull.Value)
                    {
                        ObjOrderDetail.AccountTime = System.Convert.ToDateTime(dataTable.Rows[0]["AccountTime"])
                        .ToString(CCommonDeclare.LongDateFormat,
                        System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    }

                    ObjOrderDetail.TableID = Convert.ToInt32(dataTable.Rows[0]["TableID"]);
                    ObjOrderDetail.TableName = dataTable.Rows[0]["TableName"].ToString();
                    ObjOrderDetail.OrderStatus.OrderStatusID = Convert.ToInt32(dataTable.Rows[0]["OrderStatusID"]);
                    ObjOrderDetail.OrderStatus.OrderStatusName = dataTable.Rows[0]["OrderStatusName"].ToString();
                    ObjOrderDetail.PersonCount = Convert.ToInt32(dataTable.Rows[0]["PersonCount"]);
                    ObjOrderDetail.UserID = Convert.ToInt32(dataTable.Rows[0]["UserID"]);
                    ObjOrderDetail.UserName = dataTable.Rows[0]["UserName"].ToString();
                    ObjOrderDetail.LastModifyUserID = Convert.ToInt32(dataTable.Rows[0]["LastModifyUserID"]);
                    ObjOrderDetail.LastModifyUserName = dataTable.Rows[0]["LastModifyUserName"].ToString();
                }
                else
                {
                    ObjOrderDetail.OrderID = 0;
                }
            }
            catch (Exception exp)
            {
                // The error is logged and not rethrown, so the caller gets the partly filled
                // struct.
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadOrderDetailByOrderID");
            }
            return ObjOrderDetail;
        }

        /// <summary>
        /// 根据桌台ID，读取订单详细信息
        /// </summary>
        /// <param name="nTableID">桌台ID</param>
        internal structOrder ReadOrderDetailByTableID(int nTableID)
        {
            structOrder ObjOrderDetail = new structOrder();
            try
            {
                COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
                // Same mapping as ReadOrderDetailByOrderID, but filtered by table. TableID and
                // TableName are not copied, so they stay at their defaults in the result.
                DataTable dataTable = objCOrderDataAccess.SelectOrder(CCommonDeclare.UndefineNumber, nTableID).Tables[0];

                if (dataTable.Rows.Count != 0)
                {
                    ObjOrderDetail.OrderID = Convert.ToInt32(dataTable.Rows[0]["OrderID"]);
                    ObjOrderDetail.OrderCode = dataTable.Rows[0]["OrderCode"].ToString();
                    ObjOrderDetail.OrderTime = System.Convert.ToDateTime(dataTable.Rows[0]["OrderTime"])
                        .ToString(CCommonDeclare.LongDateFormat,
                        System.Globalization.DateTimeFormatInfo.InvariantInfo);

                    if (dataTable.Rows[0]["AccountTime"] != DBNull.Value)
                    {
                        ObjOrderDetail.AccountTime = System.Convert.ToDateTime(dataTable.Rows[0]["AccountTime"])
                        .ToString(CCommonDeclare.LongDateFormat,
                        System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    }
                    else 
                    {
                        ObjOrderDetail.AccountTime = "";
                    }

                    ObjOrderDetail.OrderStatus.OrderStatusID = Convert.ToInt32(dataTable.Rows[0]["OrderStatusID"]);
                    ObjOrderDetail.OrderStatus.OrderStatusName = dataTable.Rows[0]["OrderStatusName"].ToString();
                    ObjOrderDetail.PersonCount = Convert.ToInt32(dataTable.Rows[0]["PersonCount"]);
                    ObjOrderDetail.UserID = Convert.ToInt32(dataTable.Rows[0]["UserID"]);
                    ObjOrderDetail.UserName = dataTable.Rows[0]["UserName"].ToString();
                    ObjOrderDetail.LastModifyUserID = Convert.ToInt32(dataTable.Rows[0]["LastModifyUserID"]);
                    ObjOrderDetail.LastModifyUserName = dataTable.Rows[0]["LastModifyUserName"].ToString();
                }
                else
                {
                    ObjOrderDetail.OrderID = 0;
                }
            }
            catch (Exception exp)
            {
                // Logged under the name ReadOrderDetail rather than this method's name.
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadOrderDetail");
            }
            return ObjOrderDetail;
        }
        /// <summary>
        /// 读出一个订单下菜名详细列表
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        internal DataTable ReadOrderDetailList(int nOrderID)
        {
            COrderDataAccess objOrderDataAccess = new COrderDataAccess();
            // Uses the two-argument SelectOrderDetail with UndefineNumber as the second argument,
            // while ReadOrderDetailClient calls the one-argument overload.
            return objOrderDataAccess.SelectOrderDetail(nOrderID,CCommonDeclare.UndefineNumber).Tables[0];
        }

        /// <summary>
        /// 读出点菜单的菜单记录
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        internal DataTable ReadOrderDetailClient(int nOrderID) 
        {
            COrderDataAccess objOrderDataAccess = new COrderDataAccess();
            return objOrderDataAccess.SelectOrderDetail(nOrderID).Tables[0];
        }

        /// <summary>
        /// 读出一个订单下菜名详细列表
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        internal structOrderDetail[] ReadOrderDetailAsObject(int nOrderID)
        {
            // The query runs outside the try, so a failure to read reaches the caller. Only
            // failures while mapping rows are logged.
            DataTable dataTable = ReadOrderDetailList(nOrderID);

            // One element per row, so zero rows give an empty array. If mapping throws, the
            // failing element and all later ones keep their default values.
            structOrderDetail[] ObjOrderDetail = new structOrderDetail[dataTable.Rows.Count];

            try
            {
                for(int i=0;i<dataTable.Rows.Count;i++)        
                {
                    // Convert.ToInt32 and Convert.ToDecimal throw on DBNull, so a null in any
                    // numeric column ends the loop at that row.
                    ObjOrderDetail[i].OrderDetailID = Convert.ToInt32(dataTable.Rows[i]["OrderDetailID"]);
                    ObjOrderDetail[i].OrderID = Convert.ToInt32(dataTable.Rows[i]["OrderID"]);
                    ObjOrderDetail[i].DishID = Convert.ToInt32(dataTable.Rows[i]["DishID"]);
                    ObjOrderDetail[i].DishQuantity = Convert.ToInt32(dataTable.Rows[i]["DishQuantity"]);
                    ObjOrderDetail[i].DishPrice = System.Convert.ToDecimal(dataTable.Rows[i]["DishPrice"]);
                    ObjOrderDetail[i].DishTotalPrice = System.Convert.ToDecimal(dataTable.Rows[i]["DishTotalPrice"]);
                    ObjOrderDetail[i].DishCookTypeID = Convert.ToInt32(dataTable.Rows[i]["DishCookTypeID"]);
                    ObjOrderDetail[i].CustomerRequire = dataTable.Rows[i]["CustomerRequire"].ToString();
                    ObjOrderDetail[i].OrderDetailTime = dataTable.Rows[i]["OrderDetailTime"].ToString();
                    if (dataTable.Rows[i]["CustomerRequire"] != null)
                    {
                        ObjOrderDetail[i].CustomerRequire = dataTable.Rows[i]["CustomerRequire"].ToString();
                    }
                    ObjOrderDetail[i].OrderDetailStatus.OrderDetailStatusID = Convert.ToInt32(dataTable.Rows[i]["OrderDetailStatusID"]);
                    ObjOrderDetail[i].OrderDetailStatus.OrderDetailStatusName = dataTable.Rows[i]["OrderDetailStatusName"].ToString();
                }
            }
            catch (Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadOrderDetailAsObject");
            }
            return ObjOrderDetail;
        }

        /// <summary>
        /// 添加一个订单
        /// </summary>
        internal int AddOrder(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            int nOrderID = 0;

            try
            {
                // The order time is stamped with the current local time in LongDateFormat. No
                // invariant culture is passed here, unlike the read methods.
                OrderObj.OrderTime = System.DateTime.Now.ToString(CCommonDeclare.LongDateFormat);
                // InsertOrder returns the new id. The order code, the table link and every dish
                // row depend on it, so it must come first.
                nOrderID = objCOrderDataAccess.InsertOrder(OrderObj);

                // Example: id 125 pads to 00000125, which gives OD00000125. PadLeft does not cut
                // longer ids. AddNewOrder rebuilds the code with the same rule.
                string sOrderCode = "OD" + nOrderID.ToString().PadLeft(8, '0');
                objCOrderDataAccess.UpdateOrderCode(nOrderID, sOrderCode);

                // Opening the table and linking it to the new order happen before any dish is
                // saved; on a failure in the dish loop, deleting the order (OrderDelete) frees the
                // table that holds it.
                CTableBusiness objCTableBusiness = new CTableBusiness();
                objCTableBusiness.ModifyTableStatus(OrderObj.TableID, enumTableStatus.Full);
                objCTableBusiness.SetTableOrder(OrderObj.TableID, nOrderID);

                // Each row must have every column read below, or the row throws and the cleanup in
                // the catch runs. An empty table stores an order with no dishes.
                for (int i = 0; i < DataTableOrderDetail.Rows.Count; i++)
                {
                    structOrderDetail structOrderDetail = new structOrderDetail();

                    structOrderDetail.DishID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishID"]);
                    structOrderDetail.DishPrice = Convert.ToDecimal(DataTableOrderDetail.Rows[i]["DishPrice"]);
                    structOrderDetail.DishQuantity = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishQuantity"]);
                    structOrderDetail.DishTotalPrice = Convert.ToDecimal(DataTableOrderDetail.Rows[i]["DishTotalPrice"]);
                    structOrderDetail.DishCookTypeID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishCookTypeID"]);
                    structOrderDetail.DishTasteID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishTasteID"]);
                    structOrderDetail.OrderDetailStatus.OrderDetailStatusID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["OrderDetailStatusID"]);
                    structOrderDetail.CustomerRequire = DataTableOrderDetail.Rows[i]["CustomerRequire"].ToString();
                    // The fixed pattern with InvariantInfo keeps '/' as the date separator
                    // whatever the current culture is. The time is kept only to the minute.
                    structOrderDetail.OrderDetailTime = Convert.ToDateTime(DataTableOrderDetail.Rows[i]["OrderDetailTime"])
                        .ToString("yyyy/MM/dd HH:mm",System.Globalization.DateTimeFormatInfo.InvariantInfo);

                    // Every dish row is tied to the id just assigned, not to any OrderID passed in
                    // OrderObj.
                    structOrderDetail.OrderID = nOrderID;

                    objCOrderDataAccess.InsertOrderDetail(structOrderDetail);
                }
            }
            catch (Exception exp)
            {
                // Dish rows are removed before the order row, and the error is logged but not
                // rethrown.
                objCOrderDataAccess.DeleteOrderDetail(nOrderID,CCommonDeclare.UndefineNumber);
                objCOrderDataAccess.DeleteOrder(nOrderID);

                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "AddOrder");
            }
            // Callers such as AddNewOrder use this id to build the printed order code.
            return nOrderID;
        }

        /// <summary>
        /// 修改订单
        /// </summary>
        internal void ModifyOrder(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            try
            {
                COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
                // The order row is updated before the dishes. If a dish insert fails, the order
                // and the earlier dishes stay saved, and the error is thrown as its prompt.
                objCOrderDataAccess.UpdateOrder(OrderObj);

                // Rows are only added under OrderObj.OrderID, and none are deleted first, unlike
                // the held-order branch of DelayOrder.
                for (int i = 0; i < DataTableOrderDetail.Rows.Count; i++)
                {
                    structOrderDetail structOrderDetail = new structOrderDetail();

                    structOrderDetail.DishID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishID"]);
                    structOrderDetail.DishPrice = Convert.ToDecimal(DataTableOrderDetail.Rows[i]["DishPrice"]);
                    structOrderDetail.DishQuantity = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishQuantity"]);
                    structOrderDetail.DishTotalPrice = Convert.ToDecimal(DataTableOrderDetail.Rows[i]["DishTotalPrice"]);
                    structOrderDetail.DishCookTypeID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishCookTypeID"]);
                    structOrderDetail.DishTasteID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishTasteID"]);
                    structOrderDetail.OrderDetailStatus.OrderDetailStatusID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["OrderDetailStatusID"]);
                    structOrderDetail.CustomerRequire = DataTableOrderDetail.Rows[i]["CustomerRequire"].ToString();
                    structOrderDetail.OrderDetailTime = Convert.ToDateTime(DataTableOrderDetail.Rows[i]["OrderDetailTime"])
                        .ToString("yyyy/MM/dd HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                    structOrderDetail.OrderID = OrderObj.OrderID;

                    objCOrderDataAccess.InsertOrderDetail(structOrderDetail);
                }
            }
            catch (Exception exp)
            {
                // A failure is logged here and the method returns normally.
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ModifyOrder");
            }
        }

        /// <summary>
        /// 删除一个订单
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        internal void DeleteOrder(int nOrderID)
        {
            try
            {
                COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
                // Only the order row is deleted here. AddOrder's cleanup deletes the dish rows
                // itself before calling DeleteOrder on the data layer.
                objCOrderDataAccess.DeleteOrder(nOrderID);
            }
            catch (Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "DeleteOrder");
            }
        }

        internal void BillOrder(int nOrderID)
        {
            // A new instance gives the same result as calling ModifyOrderStatus on this one, since
            // the class has no fields.
            COrderBusiness objCOrderBusiness = new COrderBusiness();
            objCOrderBusiness.ModifyOrderStatus(nOrderID,Convert.ToInt32(enumOrderStatus.Billed));
        }

        /// <summary>
        /// 修改订单的桌台
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        /// <param name="nTableID">桌台ID</param>
        internal void SetOrderTable(int nOrderID, int nTableID)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            // The order is linked to the new table first. The table is then read, and for a Cabby
            // table the order time is reset to now through ModifyOrderTime.
            objCOrderDataAccess.SetOrderTable(nOrderID, nTableID);

            CTableBusiness objCTableBussiness = new CTableBusiness();

            if (objCTableBussiness.ReadTableDetail(nTableID).
                TableType == enumTableType.Cabby)
            {
                ModifyOrderTime(nOrderID);
            }
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        /// <param name="nOrderStatusID">状态ID</param>
        internal void ModifyOrderStatus(int nOrderID, int nOrderStatusID)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            objCOrderDataAccess.UpdateOrderStatus(nOrderID, nOrderStatusID);
        }

        /// <summary>
        /// 修改一个菜名的状态
        /// </summary>
        /// <param name="nOrderDetailID">菜名ID</param>
        /// <param name="nOrderDetailStatusID">菜名状态ID</param>
        internal void ModifyOrderDetailStatus(int nOrderDetailID, int nOrderDetailStatusID)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            objCOrderDataAccess.UpdateOrderDetailStatus(nOrderDetailID, nOrderDetailStatusID);
        }

        /// <summary>
        /// 修改一个菜名的状态为上菜完毕
        /// </summary>
        /// <param name="nOrderDetailID">菜名ID</param>
        internal void ServingOrder(int nOrderDetailID)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            // Marks one dish row Completed. The order status is not touched.
            objCOrderDataAccess.UpdateOrderDetailStatus(nOrderDetailID, Convert.ToInt32(enumOrderDetailStatus.Completed));
        }

        /// <summary>
        /// 修改一个菜名状态为退菜
        /// </summary>
        /// <param name="nOrderDetailID">菜名ID</param>
        internal void UntreadOrderDetail(int nOrderDetailID)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            // The status is set to Untreat before the data layer's UntreadOrderDetail is called
            // for the same row.
            objCOrderDataAccess.UpdateOrderDetailStatus(nOrderDetailID,Convert.ToInt32(enumOrderDetailStatus.Untreat));
            objCOrderDataAccess.UntreadOrderDetail(nOrderDetailID);
        }

        /// <summary>
        /// 读出订单状态列表
        /// </summary>
        internal DataTable ReadOrderStatusList()
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            // Passes UndefineNumber as the single argument and returns the first result table.
            return objCOrderDataAccess.SelectOrderStatus(CCommonDeclare.UndefineNumber).Tables[0];
        }


        /// <summary>
        /// 按桌台所在区域的打印机打印订单
        /// </summary>
        /// <param name="DataTableDish">要打印的菜名</param>
        private void PrinterAreaOrder(string strOrderCode, int nTableID, int nPersonCount, int nUserID,
            decimal dTotalPrice, DataTable DataTableDish)
        {
            CPrinterBusiness objCPrinterBusiness = new CPrinterBusiness();
            CTableBusiness objCTableBusiness = new CTableBusiness();
            CDishClassBusiness objCDishClassBusiness = new CDishClassBusiness();
            CDishBusiness objCDishBusiness = new CDishBusiness();
            CWDSPrint objCWDSPrint = new CWDSPrint();

            DataTable printerTable = new DataTable();
            string[] sPrinterName = new string[0];

            // The table lookup is outside the try, so a failure there reaches the caller instead
            // of being logged.
            structTable structOrderTable = objCTableBusiness.ReadTableDetail(nTableID);

            string sTableName = structOrderTable.TableName;

            try
            {
                printerTable = objCPrinterBusiness.ReadAreaPrinter(structOrderTable.Area.AreaID);

                // Collects the name of every printer in the table's area. PrintCustomer receives
                // all of them in one call.
                sPrinterName = new string[printerTable.Rows.Count];

                for (int i = 0; i < sPrinterName.Length; i++)
                {
                    sPrinterName[i] = printerTable.Rows[i]["PrinterName"].ToString();
                }

                // With no printer in the area nothing is printed, and the user lookup is skipped.
                if (sPrinterName.Length != 0)
                {
                    CUserSystem objCUserSystem = new CUserSystem();
                    string sUserName = objCUserSystem.GetUser(nUserID).UserName;

                    // The slip title is the area name followed by a fixed suffix. Dish prices and
                    // dTotalPrice are passed through as given.
                    objCWDSPrint.PrintCustomer(structOrderTable.Area.AreaName+"打印机", strOrderCode, sTableName, nPersonCount, sUserName, DataTableDish, dTotalPrice, sPrinterName);
                }
            }
            catch (Exception exp)
            {
                // Logged under the method name "Catch", the same name PrinterClassOrder uses.
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "Catch");
            }
        }

        /// <summary>
        /// 厨师打印
        /// </summary>
        internal void PrinterClassOrder(string strTitle, string strOrderCode, int nTableID, int nPersonCount, int nUserID,
            decimal dTotalPrice, DataTable DataTableDish)
        {
            CPrinterBusiness objCPrinterBusiness = new CPrinterBusiness();
            CTableBusiness objCTableBusiness = new CTableBusiness();
            CDishClassBusiness objCDishClassBusiness = new CDishClassBusiness();
            CWDSPrint objCWDSPrint = new CWDSPrint();
            try
            {
                string[] sPrinterName = new string[0];
                // Every printer is visited, and each one prints only the dishes whose class is
                // assigned to it.
                DataTable liPrinter = objCPrinterBusiness.ReadPrinterList();

                for (int j = 0; j < liPrinter.Rows.Count; j++)
                {
                    // Clone copies the columns but no rows, so each printer starts with an empty
                    // table that has the dish table's schema.
                    DataTable printDateTable = DataTableDish.Clone();
                    // The dish classes assigned to this printer. A printer with none prints
                    // nothing.
                    DataTable printClassTable = objCPrinterBusiness.ReadPrinterDishClass(Convert.ToInt32(
                        liPrinter.Rows[j]["PrinterID"]));

                    for (int k = 0; k < printClassTable.Rows.Count; k++)
                    {
                        // Each RowFilter replaces the one before it on the dish table's
                        // DefaultView. Example: the filter "DishClassID = 4" shows only class-4
                        // dishes. A class assigned to two printers prints on both, and a class
                        // assigned to none prints nowhere.
                        DataView printClassDataView = DataTableDish.DefaultView;
                        printClassDataView.RowFilter = "DishClassID = " 
                            + Convert.ToInt32(printClassTable.Rows[k]["DishClassID"]);

                        for (int q = 0; q < printClassDataView.Count; q++)
                        {
                            DataRow printDataRow = printDateTable.NewRow();
                                        printDataRow["DishID"] = printClassDataView[q]["DishID"];
                                        printDataRow["DishName"] = printClassDataView[q]["DishName"];
                                        printDataRow["DishQuantity"] = printClassDataView[q]["DishQuantity"];
                                        // Prices are written as 0, so slips from this method carry
                                        // no prices.
                                        printDataRow["DishPrice"] = 0;
                                        printDataRow["DishTotalPrice"] = 0;
                                        printDataRow["DishClassID"] = printClassDataView[q]["DishClassID"];
                                        printDataRow["DishCookTypeID"] = printClassDataView[q]["DishCookTypeID"];
                                        printDataRow["DishCookTypeName"] = printClassDataView[q]["DishCookTypeName"];
                                        printDataRow["DishTasteID"] = printClassDataView[q]["DishTasteID"];
                                        printDataRow["DishTasteName"] = printClassDataView[q]["DishTasteName"];
                                        printDataRow["OrderDetailStatusID"] = printClassDataView[q]["OrderDetailStatusID"];
                                        printDataRow["OrderDetailStatusCode"] = printClassDataView[q]["OrderDetailStatusCode"];
                                        printDataRow["OrderDetailStatusName"] = printClassDataView[q]["OrderDetailStatusName"];
                                        printDataRow["CustomerRequire"] = printClassDataView[q]["CustomerRequire"];
                            printDateTable.Rows.Add(printDataRow);
                        }
                    }

                    // A printer whose classes match no dish gets no slip.
                    if (printDateTable.Rows.Count != 0)
                    {
                        sPrinterName = new string[1];
                        sPrinterName[0] = liPrinter.Rows[j]["PrinterName"].ToString();

                        // The total passed in is ignored, and the slip shows 0.
                        dTotalPrice = 0;

                        CUserSystem objCUserSystem = new CUserSystem();
                        string sUserName = objCUserSystem.GetUser(nUserID).UserName;

                        int nOrderDetailStatus = 0;
                        // Counts the rows in Prepared status. Example: 3 rows, all Prepared, give
                        // 3 == 3 and the 备菜 title. If 2 of 3 are Prepared, strTitle is kept.
                        for (int q = 0; q < printDateTable.Rows.Count; q++)
                        {
                            if (Convert.ToInt32(printDateTable.Rows[q]["OrderDetailStatusID"]) ==
                                Convert.ToInt32(enumOrderDetailStatus.Prepared))
                            {
                                nOrderDetailStatus++;
                            }
                        }

                        if (nOrderDetailStatus == printDateTable.Rows.Count)
                        {
                            strTitle = "备菜";
                        }
                        
                        // One call per printer, with only that printer's name. The table name is
                        // read again for each slip.
                        objCWDSPrint.PrintClass(strTitle, strOrderCode,objCTableBusiness.ReadTableDetail(nTableID).TableName, nPersonCount,sUserName, printDateTable, dTotalPrice, sPrinterName);
                    }
                }
            }
            catch (Exception exp)
            {
                CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "Catch");
            }
        }
        /// <summary>
        /// 点菜单点菜
        /// </summary>
        internal bool AddNewOrder(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            // The status is set to Ordered before AddOrder saves the order.
            OrderObj.OrderStatus.OrderStatusID = Convert.ToInt32(enumOrderStatus.Ordered);

            int nOrderID = AddOrder(OrderObj, DataTableOrderDetail);
            // The code is rebuilt with AddOrder's rule instead of being read back, so the printed
            // code matches the stored one.
            string sOrderCode = "OD" + nOrderID.ToString().PadLeft(8, '0');
            // The area slip prints before the slips per printer. True is returned in every case
            // that does not throw, because AddOrder and both print methods log their own errors.
            PrinterAreaOrder(sOrderCode,OrderObj.TableID, OrderObj.PersonCount, OrderObj.UserID, OrderObj.TotalPrice, DataTableOrderDetail);
            PrinterClassOrder("上菜",sOrderCode, OrderObj.TableID, OrderObj.PersonCount, OrderObj.UserID, OrderObj.TotalPrice, DataTableOrderDetail);
            return true;
        }

        /// <summary>
        /// 点击暂存按钮(开台菜单暂存)
        /// </summary>
        internal bool DelayOrder(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            // OrderID 0 marks an order that is not yet stored. ReadOrderDetailBy... also returns 0
            // when no order is found.
            if (OrderObj.OrderID == 0)
            {
                OrderObj.OrderStatus.OrderStatusID = Convert.ToInt32(enumOrderStatus.Ordering);
   
                // The new order is saved as Ordering, and AddOrder also occupies the table. The
                // returned id is not used here.
                AddOrder(OrderObj, DataTableOrderDetail);
            }
            else
            {
                // For a stored order, the order row is updated, all its dish rows are deleted, and
                // the rows passed in are inserted again. The stored dishes then match
                // DataTableOrderDetail. There is no try, so if an insert throws, only the rows
                // inserted so far remain and the exception reaches the caller.
                COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
                objCOrderDataAccess.UpdateOrder(OrderObj);
                objCOrderDataAccess.DeleteOrderDetail(OrderObj.OrderID, CCommonDeclare.UndefineNumber);

                for (int i = 0; i < DataTableOrderDetail.Rows.Count; i++)
                {
                    structOrderDetail structOrderDetail = new structOrderDetail();

                    structOrderDetail.DishID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishID"]);
                    structOrderDetail.DishPrice = Convert.ToDecimal(DataTableOrderDetail.Rows[i]["DishPrice"]);
                    structOrderDetail.DishQuantity = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishQuantity"]);
                    structOrderDetail.DishTotalPrice = Convert.ToDecimal(DataTableOrderDetail.Rows[i]["DishTotalPrice"]);
                    structOrderDetail.DishCookTypeID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishCookTypeID"]);
                    structOrderDetail.DishTasteID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["DishTasteID"]);
                    structOrderDetail.OrderDetailStatus.OrderDetailStatusID = Convert.ToInt32(DataTableOrderDetail.Rows[i]["OrderDetailStatusID"]);
                    structOrderDetail.CustomerRequire = DataTableOrderDetail.Rows[i]["CustomerRequire"].ToString();
                    structOrderDetail.OrderDetailTime = Convert.ToDateTime(DataTableOrderDetail.Rows[i]["OrderDetailTime"])
                        .ToString("yyyy/MM/dd HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    structOrderDetail.OrderID = OrderObj.OrderID;

                    objCOrderDataAccess.InsertOrderDetail(structOrderDetail);
                }
            }

            return true;
        }

        internal bool DelayToPrint(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            // The status is set to Ordered, so a held order becomes a sent one when it is saved.
            OrderObj.OrderStatus.OrderStatusID = Convert.ToInt32(enumOrderStatus.Ordered);

            // ModifyOrder only inserts dish rows; a held row that is sent again is replaced by the
            // sent one (OrderDetailInsert), other stored rows are kept.
            ModifyOrder(OrderObj, DataTableOrderDetail);

            // The area slip is printed with a total of 0. The slips per printer zero the total in
            // any case.
            OrderObj.TotalPrice = 0;

            // Only the rows passed in are printed, under the OrderCode the caller supplied.
            PrinterAreaOrder(OrderObj.OrderCode, OrderObj.TableID, OrderObj.PersonCount, OrderObj.UserID,
                OrderObj.TotalPrice, DataTableOrderDetail);
            PrinterClassOrder("上菜", OrderObj.OrderCode, OrderObj.TableID, OrderObj.PersonCount, OrderObj.UserID,
                OrderObj.TotalPrice, DataTableOrderDetail);

            return true;
        }

        /// <summary>
        /// 催菜
        /// </summary>
        /// <param name="OrderObj">订单对像</param>
        /// <param name="DataTableOrderDetail">订单菜单对像</param>
        /// <returns>是否成功</returns>
        internal bool Hasten(structOrder OrderObj, DataTable DataTableOrderDetail)
        {
            // Hurrying saves the order with the hurry status (its stored dishes stay as they are)
            // and prints kitchen slips only; no customer slip is printed.
            OrderObj.OrderStatus.OrderStatusID = Convert.ToInt32(enumOrderStatus.Hastened);

            // The update runs outside any try, so a failure reaches the caller before anything is
            // printed.
            new COrderDataAccess().UpdateOrder(OrderObj);

            // The 催菜 title is passed, but PrinterClassOrder swaps in its own title when every row
            // on a slip is Prepared.
            PrinterClassOrder("催菜", OrderObj.OrderCode, OrderObj.TableID, OrderObj.PersonCount, OrderObj.UserID,
                OrderObj.TotalPrice, DataTableOrderDetail);

            return true;
        }
        /// <summary>
        /// 修改订单时间为当前时间
        /// </summary>
        /// <param name="nOrderID">订单ID</param>
        internal void ModifyOrderTime(int nOrderID)
        {
            COrderDataAccess objCOrderDataAccess = new COrderDataAccess();
            // Stores the current local time in LongDateFormat with the current culture.
            // SetOrderTable calls this when an order moves to a Cabby table.
            objCOrderDataAccess.UpdateOrderTime(nOrderID,System.DateTime.Now.ToString(CCommonDeclare.LongDateFormat));
        }
    }
}
