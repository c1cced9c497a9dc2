using System.Data.SqlClient;
using System.Configuration;
using System.Security.Cryptography;

//UserSystem Data Access Layer
namespace PELVAVIO.Common.UserSystem
{
    #region CDataAccessBase
    /// <summary>
    ///  Code generated for CDataAccessBase.cs class
    /// </summary>
    public class CDataAccessBase
    {
        /// <summary>
        /// To get the connection
        /// </summary>
        protected string m_ConnectionString = "";

        /// <summary>
        /// Constructor for CDataAccessBase
        /// </summary>
        public CDataAccessBase()
        {
            // The connection string is read from the appSettings key "ConnectionString" each time
            // an access object is built. A missing key leaves it null.
            m_ConnectionString = ConfigurationSettings.AppSettings.Get("ConnectionString");
        }
    }
    #endregion
}
