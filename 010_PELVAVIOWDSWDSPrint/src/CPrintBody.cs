/*
 * Builds the plain-text bodies for two slips from an order's dish table: a priced customer slip
 * and a slip that lists cooking details per dish. Both pad dish names so the quantity column lines
 * up when printed. Both also put the line break before each row rather than after it, so the
 * closing separator has to supply its own leading CRLF.
 */
using System;
using System.Data;
using System.Globalization;

namespace PELVAVIO.WDS.WDSPrint
{
    public class CPrintBody
    {
        public CPrintBody() { }

        internal string PrepareCustomerBody(string strTitle, string nOrderCode, string strTableName, int nPersonNumber, string strUserName, DataTable DataTableDish, decimal TotalPrice)
        {
            string strTemp = "欢迎惠顾\r\n";

            strTemp += "-----------------------------\r\n";
            strTemp += "单号：" + nOrderCode + "  点菜员：" + strUserName + "\r\n";
            strTemp += "桌号：" + strTableName + "       人数：" + nPersonNumber.ToString() + "\r\n";
            // InvariantInfo keeps the slashes and colon literal whatever the current culture is.
            strTemp += "时间：" + DateTime.Now.ToString("yy/MM/dd HH:mm", DateTimeFormatInfo.InvariantInfo) + "\r\n";
            strTemp += "菜品            数量   小计";
            strTemp += "\r\n";
            strTemp += "-----------------------------";
            strTemp += "\r\n";

            for (int i = 0; i < DataTableDish.Rows.Count; i++)
            {
                if (i > 0) strTemp += "\r\n";
                string strDish = DataTableDish.Rows[i]["DishName"].ToString();
                // Each character counts as two columns. Example: a 3-character name gives nLen 6,
                // so 10 spaces are appended, while names of 8 or more characters get no padding.
                int nLen = strDish.Length * 2;
                if (nLen < 16)
                {
                    for (int j = 0; j < 16 - nLen; j++)
                    {
                        strDish += " ";
                    }
                }
                strTemp += strDish;
                strTemp += " " + DataTableDish.Rows[i]["DishQuantity"].ToString();
                // The subtotal is the quantity converted to an int times the price, shown with two
                // decimals. Example: a quantity of 2 at 12.5 gives 25.00.
                strTemp += " \u3000  " + (Convert.ToInt32(DataTableDish.Rows[i]["DishQuantity"]) * Convert.ToDecimal(DataTableDish.Rows[i]["DishPrice"])).ToString("#.00");

            }

            strTemp += "\r\n-----------------------------\r\n";
            strTemp += "共" + DataTableDish.Rows.Count.ToString() + "道菜\r\n";
            // The total line is left out when TotalPrice is zero; otherwise a total of 1234.5
            // prints as 1,234.50.
            if (TotalPrice != 0) strTemp += "总金额：￥" + TotalPrice.ToString("#,##.00") + "元\r\n";
            strTemp += "示例科技www.menuprint.example";
            return strTemp;
        }

        internal string PrepareClassPrintBody(string strTitle, string nOrderCode, string strTableName, int nPersonNumber, string strUserName, DataTable DataTableDish, decimal TotalPrice)
        {
            string strTemp = strTitle + "\r\n";
            strTemp += "时间：" + DateTime.Now.ToString("yy/MM/dd HH:mm", DateTimeFormatInfo.InvariantInfo) + "\r\n";
            strTemp += "桌号：" + strTableName + "   人数：" + nPersonNumber.ToString() + "\r\n";
            strTemp += "菜品               数量";
            strTemp += "\r\n";
            strTemp += "-----------------------\r\n";

            for (int i = 0; i < DataTableDish.Rows.Count; i++)
            {
                if (i > 0) strTemp += "\r\n";
                string strDish = DataTableDish.Rows[i]["DishName"].ToString();
                int nLen = strDish.Length * 2;
                // Rows whose OrderDetailStatusID is "3" get the "(备)" prefix and are padded to 17
                // columns instead of 20, leaving room for the prefix. Example: a 3-character name
                // gets 11 spaces here, against 14 in the other branch.
                if (DataTableDish.Rows[i]["OrderDetailStatusID"].ToString() == "3")
                {
                    if (nLen < 17)
                    {
                        for (int j = 0; j < 17 - nLen; j++)
                        {
                            strDish += " ";
                        }
                    }
                    strTemp += "(备)" + strDish;
                }
                else
                {
                    if (nLen < 20)
                    {
                        for (int j = 0; j < 20 - nLen; j++)
                        {
                            strDish += " ";
                        }
                    }
                    strTemp += strDish;
                }
                strTemp += " " + DataTableDish.Rows[i]["DishQuantity"].ToString();
                // Null and DBNull are checked first because Convert.ToInt32 throws on DBNull. A
                // missing ID, or an ID of 1, adds no cooking line.
                if (DataTableDish.Rows[i]["DishCookTypeID"] != null && DataTableDish.Rows[i]["DishCookTypeID"] != DBNull.Value && (Convert.ToInt32(DataTableDish.Rows[i]["DishCookTypeID"]) != 1))
                {
                    strTemp += "\r\n    制作方法：" + DataTableDish.Rows[i]["DishCookTypeName"].ToString();
                }
                if (DataTableDish.Rows[i]["DishTasteID"] != null && DataTableDish.Rows[i]["DishTasteID"] != DBNull.Value && (Convert.ToInt32(DataTableDish.Rows[i]["DishTasteID"]) != 1))
                {
                    strTemp += "\r\n    口    味：" + DataTableDish.Rows[i]["DishTasteName"].ToString();
                }
                // A DBNull value turns into an empty string, so it is skipped along with empty
                // text.
                if (DataTableDish.Rows[i]["CustomerRequire"] != null && DataTableDish.Rows[i]["CustomerRequire"].ToString() != "")
                {
                    strTemp += "\r\n    客户要求：" + DataTableDish.Rows[i]["CustomerRequire"].ToString();
                }
               
            }
            strTemp += "\r\n-----------------------\r\n";
            strTemp += "共" + DataTableDish.Rows.Count.ToString() + "道菜\r\n";
            return strTemp;
        }

    }
}
