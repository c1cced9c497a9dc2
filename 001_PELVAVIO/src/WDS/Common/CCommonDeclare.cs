/*
 * Holds fixed values behind static read-only properties that are backed by private constants.
 * These are two date-format patterns, an empty string, and integer markers 0, -99, -1 and -47. No
 * state changes and no call order matters.
 */
namespace PELVAVIO.WDS.Common
{
	/// <summary>
	/// CCommonDefine 通用常量公共类
	/// </summary>
	public class CCommonDeclare
	{
		/// <summary>
		/// 缺省的合法可填充数字/字符串常量数值,判断是否在合法区域
		/// </summary>
		private const int  nUndefineNumber=0;
		private const string strUndefineString="";
		private const int nSameObject=-99;
		private const int nTopClass=-1;
		private const int nHaveChild=-47;
		/// <summary>
		/// nSpecialArea and nTopClass are both -1, so a value equal to one property also equals the
		/// other.
		/// </summary>
		private const int nSpecialArea=-1;

		//特别区域ID

		/// <summary>
		/// 常用固定日期格式常数
		/// </summary>
		private const string strLongDateFormat="yyyy/MM/dd HH:mm";
		/// <summary>
		/// Same pattern as the long format, without the hour and minute part.
		/// </summary>
		private const string strShortDateFormat="yyyy/MM/dd";
		

		/// <summary>
		/// Every member is static, so callers never need an instance.
		/// </summary>
		public CCommonDeclare()
		{
		}

		public static string LongDateFormat
		{
			get
			{
				return strLongDateFormat;
			}
		}
		public static string ShortDateFormat
		{
			get
			{
				return strShortDateFormat;
			}
		}
		public static int HaveChild
		{
			get
			{
				return nHaveChild;
			}
		}
		public static int SpecialArea
		{
			get
			{
				return nSpecialArea;
			}
		}
		public static int UndefineNumber
		{
			get
			{
				return nUndefineNumber;
			}
		}
		public static string UndefineString
		{
			get
			{
				return strUndefineString;
			}
		}
		public static int SameObject
		{
			get
			{
				return nSameObject;
			}
		}
		public static int TopClass
		{
			get
			{
				return nTopClass;
			}
		}
	}
	
}
