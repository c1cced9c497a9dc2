namespace PELVAVIO.Common.UserSystem
{
	/// <summary>
	///MT权限，资源
	/// </summary>
	public enum enumResource
	{
		/// <summary>
		/// Numbering starts at 1, so a zero value matches no resource.
		/// </summary>
		User = 1,      //后台用户管理
		DishClass = 2, //''酒类类型管理数据
		Dish	  = 3, //'酒类管理
		Table	  = 4, //'台位管理
		Order     = 5, //'点单管理
		Bill	  = 6, //'结帐管理
		System	  = 7, //'系统管理
		Report    = 8  //'報表管理
	}

	/// <summary>
	/// Passed together with an enumResource to CheckPrivilege.
	/// </summary>
	public enum enumOperation
	{
		Add    = 1,
		Modify = 2,
		Delete = 3,
		Read   = 4
	}
}
