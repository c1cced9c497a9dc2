/*
 * Spells a yuan amount in Chinese capital characters. The value is rounded to whole fen and
 * written as a digit string. The string is read left to right, and each digit's unit comes from
 * its distance to the last digit. A run of zeros collapses into a single 零.
 */
using System;
using System.Text;

namespace PELVAVIO.WDS.WDSAdmin.Bill
{
	/// <summary>
	/// Rmb 人民币金额转换为中文大写
	/// </summary>
	public class Rmb
	{
		/// <summary>
		/// 金额转换为中文大写，例如 123.45 为“壹佰贰拾叁元肆角伍分”，100 为“壹佰元整”
		/// </summary>
		public static string CmycurD(decimal num)
		{
			const string strDigit = "零壹贰叁肆伍陆柒捌玖";
			// 自分起的各位单位
			const string strUnit = "分角元拾佰仟万拾佰仟亿拾佰仟万";
			// Half a fen rounds away from zero, so 0.005 becomes "1"; the sign is dropped here and
			// added back as 负.
			string strValue = Math.Round(Math.Abs(num) * 100, 0, MidpointRounding.AwayFromZero).ToString("0");
			if (strValue == "0")
			{
				return "零元整";
			}
			StringBuilder sbResult = new StringBuilder(num < 0 ? "负" : "");
			bool bZero = false;
			for (int i = 0; i < strValue.Length; i++)
			{
				int nDigit = strValue[i] - '0';
				// For 10001 yuan the string is "1000100". The 1 at i=0 takes unit index 6 (万). The
				// zeros after it set bZero, so the later 1 is preceded by 零, giving 壹万零壹元整.
				int nUnit = strValue.Length - 1 - i;
				if (nDigit != 0)
				{
					if (bZero)
					{
						sbResult.Append('零');
					}
					sbResult.Append(strDigit[nDigit]).Append(strUnit[nUnit]);
					bZero = false;
				}
				else if ((nUnit == 2 && strValue.Length > 2) || (nUnit == 6 && strValue.Substring(Math.Max(0, i - 3), Math.Min(i, 3) + 1).Trim('0') != ""))
				{
					// 元、万位为零时仍写出单位（万位只在本组有数字时）
					sbResult.Append(strUnit[nUnit]);
					bZero = nUnit == 6;
				}
				else
				{
					bZero = true;
				}
			}
			// A zero in the fen place, including amounts with no jiao or fen at all, closes the
			// text with 整.
			if (strValue.EndsWith("0"))
			{
				sbResult.Append('整');
			}
			return sbResult.ToString();
		}
	}
}
