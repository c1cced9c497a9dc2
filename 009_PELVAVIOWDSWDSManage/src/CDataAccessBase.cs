/*
 * Loads the ConnectionString app setting at construction into m_ConnectionString for derived
 * data-access classes such as CBillDataAccess.
 */
using System.Configuration;

namespace PELVAVIO.WDS.WDSManage
{
	public class CDataAccessBase
	{
		#region 变量
		protected string m_ConnectionString = "";		//连接字符串
		#endregion
		#region CDataAccessBase
		public CDataAccessBase()
		{
			m_ConnectionString = ConfigurationSettings.AppSettings.Get("ConnectionString");
		}
		#endregion
	}
}
