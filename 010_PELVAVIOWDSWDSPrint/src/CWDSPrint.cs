/*
 * Turns an order into printed slips. Each call formats the text with CPrintBody, loads it into a
 * CPrintAction and sends it to the printer.
 */
using System;
using System.Data;

namespace PELVAVIO.WDS.WDSPrint
{
    public class CWDSPrint
    {
        public CWDSPrint() { }

        public void PrintCustomer(string strTitle, string nOrderCode, string strTableName, int nPersonNumber, string strUserName, DataTable DataTableDish, decimal TotalPrice, string[] PrinterNameArray)
        {
            CPrintAction tct = new CPrintAction();
            CPrintBody tcb = new CPrintBody();
            string strDocument = tcb.PrepareCustomerBody(strTitle, nOrderCode, strTableName, nPersonNumber, strUserName, DataTableDish, TotalPrice);
            tct.SaveFile(strDocument);

            // Only the first printer name is used, so the array must hold at least one entry.
            tct.PrintCustomerDocument(PrinterNameArray[0].Trim());
        }
        public void PrintClass(string strTitle, string nOrderCode, string strTableName, int nPersonNumber, string strUserName, DataTable DataTableDish, decimal TotalPrice, string[] PrinterNameArray)
        {
            for (int i = 0; i < PrinterNameArray.Length; i++)
            {
                // Each printer needs a new CPrintAction because printing uses up its reader. An
                // empty array prints nothing.
                CPrintAction tct = new CPrintAction();
                CPrintBody tcb = new CPrintBody();
                string strDocument = tcb.PrepareClassPrintBody(strTitle, nOrderCode, strTableName, nPersonNumber, strUserName, DataTableDish, TotalPrice);
                tct.SaveFile(strDocument);

                tct.PrintClassDocument(PrinterNameArray[i].Trim());

            }
        }
    }
}
