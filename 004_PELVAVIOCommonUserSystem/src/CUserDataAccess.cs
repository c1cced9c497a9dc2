/*
 * Runs the user and user-IP database operations. Each method packs its arguments into an object
 * array and passes it to CSqlHelper with a stored-procedure name. The IP list is the exception and
 * sends SQL text instead. All calls use m_ConnectionString from CDataAccessBase, and no other
 * state is kept between them. Every catch block hands the message to
 * CUserErrorProcess.WriteIntoEventLog with the method name as the prompt. That method logs the
 * message and then throws a new Exception carrying the name, so failures still reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.Common.DataAccess;

namespace PELVAVIO.Common.UserSystem{
	/// <summary>
	/// 类名：CUserDataAccess
	/// 描述：操作用户SQL数据库
	/// 创建时间：2003-3-18
	/// 更新时间：2003-3-18
	/// </summary>
	public class CUserDataAccess:CDataAccessBase
	{
		/// <summary>
		/// 方法名：CUserDataAccess
		/// 描述：CUserDataAccess构造函数
		/// 创建时间：2003-3-18
		/// </summary>
		public CUserDataAccess()
		{
		}
		

		/// <summary>
		/// 方法名：InsertUser
		/// 描述：增加用户
		/// 参数：UserObj
		/// 返回值：int(登陆名已经存在：-8；增加成功：>0；exception:0)
		/// 创建时间：2003-3-18
		/// 更新时间：2003-4-22
		/// </summary>
		internal int InsertUser(structUser UserObj)
		{
			int nLastIdentity = 0;
			try
			{
				// The array carries no parameter names, so only the slot order tells the seven
				// values apart; password and status travel here but not in UpdateUser.
				object[] parameters = new object[7];
				parameters[0] = UserObj.LoginName;						//登陆名
				parameters[1] = UserObj.LoginPassword;					//登陆密码
				parameters[2] = UserObj.UserName;						//用户名称
				parameters[3] = UserObj.SubName;						//用户别名
				parameters[4] = UserObj.Email;							//电子邮件
				parameters[5] = UserObj.Mobile;							//手机号码
				parameters[6] = UserObj.UserStatusID;					//用户状态
                // Convert.ToInt32 turns a null scalar into 0 and converts any other numeric value,
                // so a boxed 17 becomes 17.
                nLastIdentity = Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString, "U_UserInsert", parameters));
			}
			catch(Exception e)
			{
				// The prompt "InsertUser" is not empty, so this call throws after logging and
				// control leaves here without returning nLastIdentity.
				CUserErrorProcess.WriteIntoEventLog(e.Message, this.GetType().ToString(), "InsertUser");
			}
			return nLastIdentity;
		}
 
		/// <summary>
		/// 方法名：UpdateUser
        /// 描述：修改用户
		/// 参数：UserObj
		/// 创建时间：2003-3-18
		/// </summary>
		internal void UpdateUser(structUser UserObj)
		{
			try
			{
				// The password and status are left out, since UpdatePassword and UpdateUserStatus
				// change those separately.
				object[] parameters = new object[6];
				parameters[0] = UserObj.UserID;							//用户ID
				parameters[1] = UserObj.LoginName;						//登陆名
				parameters[2] = UserObj.UserName;						//用户姓名
				parameters[3] = UserObj.SubName;						//用户别名
				// Mobile comes before Email in this array, the reverse of their order in
				// InsertUser.
				parameters[4] = UserObj.Mobile;							//手机号码
				parameters[5] = UserObj.Email;							//电子邮件
				CSqlHelper.ExecuteNonQuery(m_ConnectionString,"U_UserUpdate",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "UpdateUser");
			}
		}



		/// <summary>
		/// 方法名：DeleteUser
		/// 描述：删除用户
		/// 参数：nUserID 用户ID
		/// 创建时间：2003-3-18
		/// </summary>
		internal void DeleteUser(int nUserID)
		{
			try
			{
				object[] parameters = new object[1];
				parameters[0] = nUserID;												//用户ID
				CSqlHelper.ExecuteNonQuery(m_ConnectionString,"U_UserDelete",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "DeleteUser");
			}
		}




		/// <summary>
		/// 方法名：SelectUser
		/// 描述：查询用户
		/// 参数：nUserID 用户ID
		/// 返回值：DataSet
		/// 创建时间：2003-3-18
		/// </summary>
		internal DataSet SelectUser(int nUserID)
		{
			DataSet dataset = new DataSet();
			try
			{
				object[] parameters=new object[1];
				parameters[0]=nUserID;
				dataset= CSqlHelper.ExecuteDataset(m_ConnectionString,"U_UserSelect",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "SelectUser");
			}
			return dataset;
		}






		/// <summary>
		/// 方法名：UpdatePassword
		/// 描述：修改密码
		/// 参数：nUserID 用户ID
		/// strLoginPassword 密码
		/// 创建时间：2003-3-18
		/// </summary>
		internal void UpdatePassword(int nUserID, string strLoginPassword)
		{
			try
			{
				object[] parameters = new object[2];
				parameters[0] = nUserID;
				// The password is sent exactly as given; no hashing happens in this method.
				parameters[1] = strLoginPassword;
				CSqlHelper.ExecuteNonQuery(m_ConnectionString,"U_PasswordUpdate",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "UpdatePassword");
			}
		}

		/// <summary>
		/// 方法名：UpdateUserStatus
		/// 描述：修改用户状态
		/// 参数：nUserID 用户ID
		/// nStatusID 用户状态ID
		/// 创建时间：IT-2004-1-7
		/// </summary>
		internal void UpdateUserStatus(int nUserID,int nStatusID)
		{
			try
			{
				object[] parameters = new object[2];
				parameters[0] = nUserID;
				parameters[1] = nStatusID;
				CSqlHelper.ExecuteDataset(m_ConnectionString,"U_UserStatusUpdate",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "UpdateUserStatus");
			}
		}
        
        /// <summary>
		/// 方法名：SelectUserIP
		/// 描述：查询IP列表
		/// 参数：nLimit 返回的最大行数
		/// 返回值：DataSet
		/// </summary>
		internal DataSet SelectUserIP(int nLimit)
		{
		    DataSet DataSetIP = new DataSet();
			try
			{
			    // nLimit is an int, so it is written into the command text as plain digits; for
			    // example 10 gives "... LIMIT 10".
			    string strSQL = "SELECT * FROM U_UserIP LIMIT " + nLimit;
			    DataSetIP = CSqlHelper.ExecuteDataset(m_ConnectionString,CommandType.Text,strSQL);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "SelectUserIP");
			}
			return DataSetIP;
		}
		
		internal void InsertUserIP(string IP)
		{
		    try
			{
				object[] parameters = new object[2];
				parameters[0] = IP;
				// The second value comes from GetUserCountSet, which returns the fixed number 2.
				parameters[1] = this.GetUserCountSet();
				CSqlHelper.ExecuteDataset(m_ConnectionString,"U_UserIPInsert",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "InsertUserIP");
			}
		}
	
		internal void DeleteUserIP(int nUserIPID)
		{
		    try
			{
				object[] parameters = new object[1];
				parameters[0] = nUserIPID;
				CSqlHelper.ExecuteDataset(m_ConnectionString,"U_UserIPDelete",parameters);
			}
			catch(Exception ex)
			{
				CUserErrorProcess.WriteIntoEventLog(ex.Message, this.GetType().ToString(), "DeleteUserIP");
			}
		}
		
		private int GetUserCountSet()
		{
		    return 2;
		}
	}
}
