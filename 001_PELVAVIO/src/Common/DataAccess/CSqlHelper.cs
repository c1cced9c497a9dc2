/*
 * Runs MariaDB stored procedures or raw command text for callers that hold only a connection
 * string. Each public method opens its own connection in a using block, builds the command, runs
 * it and disposes the connection before returning, so no state is kept between calls.
 * PrepareCommand turns a procedure name and positional values into a CALL statement. FillDataset
 * reads every result set into one DataSet, while ExecuteNonQuery and ExecuteScalar open the
 * connection themselves before executing.
 */
using System;
using System.Data;
using System.Text;
using MySqlConnector;

namespace PELVAVIO.Common.DataAccess
{
	/// <summary>
	/// CSqlHelper 数据库访问公共类：按名称调用存储过程，参数值按存储过程参数的顺序传入。
	/// MariaDB (MySqlConnector) 代替 SQL Server。
	/// </summary>
	public sealed class CSqlHelper
	{
		/// <summary>
		/// Private because every member is static, so the class is never instantiated.
		/// </summary>
		private CSqlHelper()
		{
		}

		#region ExecuteDataset
		/// <summary>
		/// 执行存储过程，返回全部结果表
		/// </summary>
		public static DataSet ExecuteDataset(string strConnectionString, string strSpName, params object[] parameterValues)
		{
			using (MySqlConnection conn = new MySqlConnection(strConnectionString))
			{
				// The connection is left closed here: the adapter's Fill opens a closed connection
				// and closes it again when done.
				return FillDataset(PrepareCommand(conn, strSpName, parameterValues));
			}
		}

		/// <summary>
		/// 执行SQL文本或存储过程名，返回全部结果表
		/// </summary>
		public static DataSet ExecuteDataset(string strConnectionString, CommandType commandType, string strCommandText)
		{
			using (MySqlConnection conn = new MySqlConnection(strConnectionString))
			{
				MySqlCommand cmd = new MySqlCommand(strCommandText, conn);
				// Text runs strCommandText as SQL; StoredProcedure treats it as a procedure name.
				// No parameters are added in either case.
				cmd.CommandType = commandType;
				return FillDataset(cmd);
			}
		}
		#endregion

		#region ExecuteNonQuery
		/// <summary>
		/// 执行存储过程，返回受影响的行数
		/// </summary>
		public static int ExecuteNonQuery(string strConnectionString, string strSpName, params object[] parameterValues)
		{
			using (MySqlConnection conn = new MySqlConnection(strConnectionString))
			{
				MySqlCommand cmd = PrepareCommand(conn, strSpName, parameterValues);
				// Must come before executing, because unlike Fill these commands need an open
				// connection.
				conn.Open();
				return cmd.ExecuteNonQuery();
			}
		}
		#endregion

		#region ExecuteScalar
		/// <summary>
		/// 执行存储过程，返回第一个结果表第一行第一列的值
		/// </summary>
		public static object ExecuteScalar(string strConnectionString, string strSpName, params object[] parameterValues)
		{
			using (MySqlConnection conn = new MySqlConnection(strConnectionString))
			{
				MySqlCommand cmd = PrepareCommand(conn, strSpName, parameterValues);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}
		#endregion

		#region 私有方法
		/// <summary>
		/// 生成 CALL 语句，参数值按位置对应存储过程的参数
		/// </summary>
		private static MySqlCommand PrepareCommand(MySqlConnection conn, string strSpName, object[] parameterValues)
		{
			MySqlCommand cmd = new MySqlCommand();
			cmd.Connection = conn;
			// The name is placed inside backticks as given. For "GetX" with values (5, null) the
			// result is CALL `GetX`(@p0, @p1), where @p0 = 5 and @p1 = DBNull; no values, or a
			// null array, gives CALL `GetX`().
			StringBuilder sbCall = new StringBuilder("CALL `" + strSpName + "`(");
			int nCount = (parameterValues == null) ? 0 : parameterValues.Length;
			for (int i = 0; i < nCount; i++)
			{
				sbCall.Append(i == 0 ? "@p" : ", @p").Append(i);
				object objValue = parameterValues[i];
				// A null value is sent as DBNull.Value so the procedure receives SQL NULL at that
				// position; each name matches the placeholder written just above.
				cmd.Parameters.AddWithValue("@p" + i, objValue == null ? DBNull.Value : objValue);
			}
			cmd.CommandText = sbCall.Append(")").ToString();
			return cmd;
		}

		private static DataSet FillDataset(MySqlCommand cmd)
		{
			DataSet ds = new DataSet();
			new MySqlDataAdapter(cmd).Fill(ds);
			return ds;
		}
		#endregion
	}
}
