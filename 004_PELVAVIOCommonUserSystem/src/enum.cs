using System;

namespace PELVAVIO.Common.UserSystem
{
	/// <summary>
	/// 功能：用户状态。
	/// </summary>
    [Serializable]
	public enum enumUserStatus
	{
		/// <summary>
		/// Numbering starts at 1, so a status ID of 0 matches no member.
		/// </summary>
		Activity = 1 ,       //'活动状态的用户
		Freezing = 2         //'冻结状态的用户
	} 

    public enum enumUserSystemPrompt
    {
        /// <summary>
        /// All values are negative, so they cannot be mistaken for a positive user ID returned on
        /// success.
        /// </summary>
        SameLoginName = -8,         //'存在相同的用户登录名
        ErrorPassword = -108,       //'错误的密码
        InActivity = -109,          //'非活动状态的用户
        NotExits = -99,             //'不存在用户名
        NoDog =-77                //'缺少加密程序
    } 
    /// <summary>
	/// 枚举类型定义：枚举实体类型
	/// 描述：枚举实体类型
	/// 创建时间：2003-9-18
	/// </summary>
	internal enum enumEntityType
	{
		/// <summary>
		/// This is the zero member, so default(enumEntityType) is Undefine.
		/// </summary>
		Undefine = 0,
		User = 1,
		Group = 2,
		Role = 3,
		Privilege = 4,
		Resource = 5,
		Operation = 6
	}

	public enum enumUserOrganizeGrade
	{
		Leader = 1,
		Employee = 2
	}
}
