/*
 * Holds two public constants for the namespace: the integer 0 and a fixed string.
 */
namespace PELVAVIO.Common.UserSystem
{
	/// <summary>
	/// 用户管理系统定义
	/// </summary>
	public class CUserDeclare
	{
		public const int NULLNUM = 0;
		public const string NOMODIFYPASSWORD = "NoModifyPassword";
	}
}
