/*
 * Defines the value types that carry user data between CUserSystem, the business classes and
 * CUserDataAccess.
 */
using System;

namespace PELVAVIO.Common.UserSystem
{
    [Serializable]
	public struct structUser
	{
        public int UserID;                  
        public string UserCode;
        public string LoginName;
        public string LoginPassword;
        public string UserName;
        public string SubName;
        public string Mobile;
        public string Email;
		public int UserStatusID;
        /// <summary>
        /// None of the CUserDataAccess methods send UserCode or UserStatusName to the database.
        /// </summary>
        public string UserStatusName;
	}


	/// <summary>
	/// Links a user to a parent user with a numeric level.
	/// </summary>
	public struct structUserLevel
	{
        public int UserID;
        public int ParentID;
        public int UserLevel;
	}
}
