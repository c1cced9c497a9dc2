/*
 * Hashes passwords with SHA1 through FormsAuthentication, except for the empty string, which is
 * passed through unchanged.
 */
using System.Web.Security;

namespace PELVAVIO.Common.UserSystem
{
	/// <summary>
    /// 用户信息加密类
	/// </summary>
	public class CUserEncrypt
	{
		public CUserEncrypt()
		{
		}

		/// <summary>
		/// 方法名：Encrypt
		/// 描述：对密码进行加密
		/// 参数：strOriginalString(string:原始密码)
		/// 返回值：strNewString(string:已经加密过的密码)
		/// 创建时间：2003-3-16
		/// </summary>
        internal string Encrypt(string strOriginalString)
        {
            // An empty password returns "" instead of a 40-character hex digest.
            if(strOriginalString == "")
            {
                return "";
            }
            return FormsAuthentication.HashPasswordForStoringInConfigFile(strOriginalString, "SHA1");
        }
	}
}
