using System;

namespace PELVAVIO.WDS.Common
{
	#region 枚举结账方式
	/// <summary>
	/// 结账方式： 枚举类型
	/// </summary>
	[Serializable]
	public enum enumBalance
	{
		Bar=1,
		Kitchen=2
	}
	#endregion

	#region 枚举台位状态
	/// <summary>
	/// 台位状态： 枚举类型
	/// </summary>
	[Serializable]
	public enum enumTableStatus
	{
		/// <summary>
		/// All = 0 is a filter value for queries, not a real status to store on a table.
		/// </summary>
		All=0,
		Free=1,
		Book=2,
		Full=3
	}
	#endregion

	#region 枚举台位种类
	/// <summary>
	/// 台位种类： 枚举类型
	/// </summary>
	[Serializable]
	public enum enumTableType
	{
		All=0,
		Hall=1,
		Cabby=2
	}
	#endregion

	#region 枚举台位处理状态
	/// <summary>
	/// 台位处理状态： 枚举类型
	/// </summary>
	public enum enumTableAction
	{
		Null=0,
		Translate=1,
		Order=2
	}
	#endregion

	#region 枚举菜肴状态
	/// <summary>
	/// 菜肴状态： 枚举类型
	/// </summary>
	[Serializable]
	public enum enumDishStatus
	{
		All=0,
		Normal=1,
		Lack=2,
		Time=3
	}
	#endregion

	#region 枚举订单状态
	/// <summary>
	/// 订单状态： 枚举类型
	/// </summary>
	[Serializable]
	public enum enumOrderStatus
	{
		/// <summary>
		/// All = 0 only selects every order in searches; stored orders run from Booked (1) through
		/// Billed (8) in that order.
		/// </summary>
		All=0,
		Booked=1,
		Ordering=2,
		Sending=3,
		Ordered=4,
		Waiting=5,
		Hastened=6,
		Billing=7,
		Billed=8
	}
	#endregion

	#region 枚举订单菜肴状态
	/// <summary>
	/// 订单菜肴状态： 枚举类型
	/// </summary>
	[Serializable]
	public enum enumOrderDetailStatus
	{
		/// <summary>
		/// All = 0 is used for filtering only; Untreat (7) falls after Completed and does not
		/// continue the cooking sequence.
		/// </summary>
		All=0,
		Booked=1,
		Ordered=2,
		Prepared=3,
		Printed=4,
		Hastened=5,
		Completed=6,
		Untreat=7
	}
	#endregion

	#region 枚举时间回合
	/// <summary>
	/// 时间回合 枚举类型
	/// </summary>
	[Serializable]
	public enum enumAnnulus
	{
		Morning=1,
		Noon=2,
		Evening=3,
		Night=4
	}
	#endregion

	#region 枚举事件
	/// <summary>
	/// 记录架构图中的动作种类，主要用在新建和修改中 枚举类型
	/// </summary>
	public enum enumAction
	{
		Add=1,
		Modify=2
	}
	#endregion

	#region 枚举打折
	/// <summary>
	/// 菜肴类别是否打折 枚举类型
	/// </summary>
	public enum enumAbate
	{
		NoUeseAbate=0,
		UseAbate=1
	}
	#endregion

	#region 台位结构
	/// <summary>
	/// 台位结构
	/// </summary>
	[Serializable]
	public struct structTable
	{
		public int TableID;
		public string TableCode;
		public string TableName;
		public int PersonLimit;  //人数限制
		public enumTableStatus TableStatus;
		public enumTableType TableType;
		public structArea Area;
		/// <summary>
		/// Set while a table holds an order, so split and merge operations can find which order to
		/// move lines between.
		/// </summary>
		public int CurrentOrderID;  //当前的OrderID,执行分合台合单是使用
	}
	#endregion

	#region 菜肴结构
	/// <summary>
	/// 菜肴结构
	/// </summary>
	[Serializable]
	public struct structDish
	{
		public int DishID;
		public int DishCode;  //菜肴的编号，方便查找
		public string DishName;
		public string DishPY;   //拼音
		public decimal DishPrice;
		public string DishDescription;
		public structDishUnit DishUnit;
		public structDishClass DishClass;
		public structDishStatus DishStatus;
		/// <summary>
		/// Portion size is coded as 0 single, 1 double, 2 triple, 3 set, 4 free choice; values
		/// outside 0..4 have no meaning.
		/// </summary>
		public int Specification;  //0单份，1双份，2三份，3套装，4随意
		/// <summary>
		/// Zero means no discount; any other value is itself the discount value for that category.
		/// </summary>
		public int Abate;  //打折类别，0表示不打折，其他打折分类就是折扣值
	}
	#endregion

	#region 菜肴计价单位结构
	/// <summary>
	/// 菜肴计价单位结构
	/// </summary>
	[Serializable]
	public struct structDishUnit
	{
		public int DishUnitID;
		public string DishUnitName;
	}
	#endregion

	#region 菜肴控制大类结构
	/// <summary>
	/// 菜肴控制大类结构
	/// </summary>
	[Serializable]
	public struct structDishClass
	{
		public int DishClassID;
		public string DishClassName;
		public int ParentID;//父节点ID号
		public int Abate;//打折类别，0表示不打折，其他打折分类就是折扣值
		/// <summary>
		/// BalanceID holds the bill type ID, matching enumBalance values (1 bar, 2 kitchen).
		/// </summary>
		public int BalanceID; //BillTypeID
		public string BalanceName;
	}
	#endregion

	#region 菜肴供应情况结构
	/// <summary>
	/// 菜肴供应情况结构
	/// </summary>
	[Serializable]
	public struct structDishStatus
	{
		public int DishStatusID;
		public string DishStatusName;
	}
	#endregion

	#region 客人点单主表结构
	/// <summary>
	/// 客人点单结构
	/// </summary>
	[Serializable]
	public struct structOrder
	{
		public int OrderID;
		public string OrderCode;  //订单编号
		public int TableID;
		public string TableName;
		public string OrderTime;
		public string AccountTime;   //账单打印时间
		public decimal TotalPrice;   //点单总价
		/// <summary>
		/// The status is carried twice, as a lookup row and as an enum; both must be set together
		/// or readers that use one will disagree with those using the other.
		/// </summary>
		public strucOrderStatus OrderStatus;
		public enumOrderStatus enumOrderStatusObj;

		public int PersonCount;  //用餐人数
		public int UserID;   //操作员ID
		public string UserName;   //操作员名字
		public int LastModifyUserID;   //最后修改操作员ID
		public string LastModifyUserName;  //最后修改员的名字
	}
	#endregion

	#region 客人点单详细表结构
	/// <summary>
	/// 客人点单详细表结构
	/// </summary>
	[Serializable]
	public struct structOrderDetail
	{
		public int OrderDetailID;   //详细点单编号
		public int OrderID;
		public int DishID;
		public int DishQuantity;   //菜肴数量
		public decimal DishPrice;   //菜肴单价
		/// <summary>
		/// Kept as a stored value rather than computed, so it must be updated with DishQuantity or
		/// DishPrice; e.g. 3 at 12.50 gives 37.50.
		/// </summary>
		public decimal DishTotalPrice;   //菜肴总价
		public int DishCookTypeID;
		public int DishTasteID;
		public string CustomerRequire;   //客人要求
		public structOrderDetailStatus OrderDetailStatus;
		/// <summary>
		/// As with orders, the status row and enum must agree.
		/// </summary>
		public enumOrderDetailStatus enumOrderDetailStatusObj;

		public string OrderDetailTime;   //点单时间
	}
	#endregion

	#region 点单菜肴状态结构
	/// <summary>
	/// 点单菜肴状态结构
	/// </summary>
	[Serializable]
	public struct structOrderDetailStatus
	{
		public int OrderDetailStatusID;
		public string OrderDetailStatusName;
	}
	#endregion

	#region 打印机结构
	/// <summary>
	/// 打印机结构
	/// </summary>
	[Serializable]
	public struct structPrinter
	{
		public int PrinterID;
		public string PrinterName;
		public string PrinterIP;//IP地址
	}
	#endregion

	#region 账单结构
	/// <summary>
	/// 账单结构
	/// </summary>
	[Serializable]
	public struct structBill
	{
		public int BillID;
		public string BillCode;//账单号
		public string BillTime;//账单时间
		public string PayTime;//结账时间
		public decimal TotalMoney;//账单总金额
		public decimal OtherMoney;//账单其他附加费
		public decimal ShouldPayMoney;//账单应付金额
		public decimal RealPayMoney;//账单实付金额

		#region splitBill
		/// <summary>
		/// Amount written off as a special payment; its type and details are described by
		/// structSpecialPay, linked through SpecialPayTypeID.
		/// </summary>
		public decimal SpecialPayMoney; //特殊抹数金额，使用时对应结构体 SpecialPay 已定义
		#endregion

		public decimal TickMoney;//账单小费
		public decimal FreeMoney;//账单免单金额
		public decimal AbateMoney;//账单打折金额
		public int PayMethodID;  // 枚举：买单、OK单、免单
		public int SpecialPayTypeID;//特殊消费类型 枚举，比如：赠送、借支等
		/// <summary>
		/// Integer here, but structSpecialPay.FreeLimit is decimal, so copying between them drops
		/// any fractional part.
		/// </summary>
		public int FreeLimit;// 免单条件，消费满多少元

		#region splitBill
		public int AnnulusID;
		#endregion

	}
	#endregion

	#region 账单详细结构
	/// <summary>
	/// 账单详细结构
	/// </summary>
	[Serializable]
	public struct structBillDetail
	{
		public int BillDetailID;
		public int BillID;
		//因为明细表就记录分单后的菜品信息
		public int OrderID;//菜肴的点单详细表编号
		public decimal PayMoney;//菜肴实付款
		public string BillTime;//菜单时间
	}
	#endregion

	#region 订单状态结构
	/// <summary>
	/// 订单状态结构
	/// </summary>
	[Serializable]
	public struct strucOrderStatus
	{
		public int OrderStatusID;
		public string OrderStatusName;
	}
	#endregion

	#region 营业区域结构
	/// <summary>
	/// 营业区域结构
	/// </summary>
	[Serializable]
	public struct structArea
	{
		public int AreaID;
		public string AreaName;
		public int UserArea;//此区域配置的操作员编号
	}
	#endregion

	#region 营业特殊抹数结构
	/// <summary>
	/// 营业特殊抹数结构
	/// </summary>
	public struct structSpecialPay
	{
		public int SpecialPayID;  //编号
		public decimal FreeLimit;    //免单限额
		public decimal SpecialPayPrice;      //特殊抹数金额
		public int TableID;                  //台位编号
		public string TableName;
		public string Present;    //备注
		/// <summary>
		/// Type IDs come from the codes 810001, 810002 and 810003, not from a small enum.
		/// </summary>
		public int SpecialPayTypeID;    //特殊消费单金额种类，即：赠送、借支、其他；810001 810002 810003
		public string SpecialPayTypeName;    //特殊消费单金额种类，即：赠送、借支、其他；810001 810002 810003
	}
	#endregion

}
