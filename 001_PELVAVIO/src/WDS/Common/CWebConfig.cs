using System.Configuration;

namespace PELVAVIO.WDS.Common
{
	/// <summary>
	/// CWebConfig 获得系统配置文件Web.config中的数据
	/// </summary>
	public class CWebConfig
	{
		public CWebConfig()
		{
		}

		/// <summary>
		/// Reads the "ConnectionString" key from appSettings; returns null when the key is absent,
		/// so callers must cope with a missing entry.
		/// </summary>
		public static string GetConnectionString()
		{
			return GetConfig("ConnectionString");
		}

		/// <summary>
		/// 根据键值来获取Web.config中的单个数值
		/// </summary>
		/// <param name="strKey">键值</param>
		/// <returns></returns>
		private static string GetConfig(string strKey)
		{
			// ConfigurationSettings.AppSettings is read-only here and is loaded from the host's
			// configuration file.
			return ConfigurationSettings.AppSettings.Get(strKey);
		}
	}
}
