/*
 * Settles the bill for one table's order. On first load it works out which order to show from the
 * query string, binds the pay methods and shifts, shows the order header, and lists the order
 * items with a checkbox each. Caculate sums the items into total, payable, discounted and free
 * amounts, adds a table fee from CaculateSpecialPrcie, and saves the figures in ViewState.
 * PickInformation, the pay-method handler and the button handlers read those saved figures on
 * later postbacks. The bill and print buttons both call PickInformation and then save a bill
 * through WDSManage.AddBill.
 */
using System;
using System.Data;

namespace PELVAVIO.WDS.WDSAdmin.Bill
{
	/// <summary>
	/// BillDetail 的摘要说明。
	/// </summary>
	public class BillDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_OrderCode;
		protected System.Web.UI.WebControls.Label lbl_OrderTime;
		protected System.Web.UI.WebControls.Label lbl_TableName;
		protected System.Web.UI.WebControls.Label lbl_PersonCount;
		protected System.Web.UI.WebControls.DataGrid dg_OrderDetailWait;
		protected System.Web.UI.WebControls.Label lbl_Abate;
		protected System.Web.UI.WebControls.Label lbl_ShouldPayMoney;
		protected System.Web.UI.WebControls.TextBox txt_RealPayMoney;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_RealPayMoney;
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.DropDownList drp_PayMethod;
		protected System.Web.UI.WebControls.Label lbl_TotalMoney;
		protected System.Web.UI.WebControls.Label lbl_PayTime;
		protected System.Web.UI.WebControls.Label lbl_SpecialPayPrice;
		protected System.Web.UI.WebControls.TextBox txt_SpecialPayMoney;
		protected System.Web.UI.WebControls.Label lbl_SpecialPayTypeName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_RowCount;
		protected System.Web.UI.WebControls.ImageButton cmd_ReCaculate;
		protected System.Web.UI.WebControls.Label lbl_FreePayMoney;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.WebControls.TextBox txt_OtherMoney;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_OtherMoney;
		protected System.Web.UI.WebControls.Label lbl_Minute;
		protected System.Web.UI.WebControls.CheckBox ckb_Time;
		protected System.Web.UI.WebControls.CheckBox ckb_Tick;
		protected System.Web.UI.WebControls.TextBox txt_Tick;
		protected System.Web.UI.WebControls.TextBox txt_TickMoney;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_TickMoney;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_RealPayMoney;
		protected System.Web.UI.WebControls.DropDownList drp_Annulus;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_SpecialPayMoney;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_SpecialPayMoney;
		protected System.Web.UI.WebControls.ImageButton cmd_Bill;

		/// <summary>
		/// Requires a logged-in session; the user id is copied into ViewState before the privilege
		/// check because CheckPrivilege reads it from there.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Session["UserID"] != null )
			{	
                this.ViewState["UserID"] = Session["UserID"];
				this.ViewState["LoginName"]  = Request.Cookies["LogonInfo"]["LoginName"];
				// A user without the Add privilege on Bill gets the alert written by
				// CheckPrivilege, a script that closes the window, and an ended response.
				if(!CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation.Add , PELVAVIO.Common.UserSystem.enumResource.Bill))
				{
					Response.Write("<script>window.close();</script>");
					Response.End();
				}
			}
			else
			{
				//跳转到登录界面
				Response.Redirect("../Default.aspx");
			}
			
			//首次进入页面时，加载页面数据
			if(!this.Page.IsPostBack)
			{
				// Convert.ToInt32 turns a missing query value into 0, so the stored values are
				// never null and the check below effectively tests for a nonzero TableID.
				this.ViewState["TableCode"] = Convert.ToInt32(Request.QueryString["TableID"]);
				this.ViewState["OrderID"] = Convert.ToInt32(Request.QueryString["OrderID"]);

				if(this.ViewState["TableCode"] != null && this.ViewState["TableCode"].ToString() != "" && this.ViewState["TableCode"].ToString() != "0")
				{
					// When a table is given, that table's current order replaces any OrderID
					// passed in the query string.
					this.ViewState["OrderID"] = WDSManage.GetTableDetail(this.ViewState["TableCode"].ToString()).CurrentOrderID;
		
					if(this.ViewState["OrderID"] == null || this.ViewState["OrderID"].ToString() == "0")
					{
						//查询订单
						DataView dv = WDSManage.GetOrderList().DefaultView;
						// With no current order, the newest order for the table is used, matched
						// by TableCode and sorted newest OrderTime first.
						dv.RowFilter = "TableCode = '" + this.ViewState["TableCode"] + "'";
						dv.Sort = "OrderTime DESC";

						if(dv.Count != 0)
						{
							this.ViewState["OrderID"] = Convert.ToInt32(dv[0]["OrderID"]);
						}
						else
						{
							// With no order at all, a close-window script is written, but the rest
							// of the load still runs with OrderID 0.
							Response.Write("<script>window.close();</script>");
						}
					}
				}
				InitialPage();
				LoadData();
				// Set only after the first LoadData, so the checkbox set-up in LoadOrderDetail,
				// which tests for this key being absent, runs during that first load.
				this.ViewState["Loaded"] = "1";
				
				ckb_Tick.Attributes.Add("onclick","Tick();");
			}
			// The page is marked uncacheable, so every visit rebuilds the figures from current
			// data.
			Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
		}

		/// <summary>
		/// 初始化页面
		/// </summary>
		private void InitialPage()
		{
			//初始化支付类型
			DataTable DataTablePayMethod = WDSManage.GetPayMethodList();
			drp_PayMethod.DataSource = DataTablePayMethod;
			drp_PayMethod.DataTextField = "PayMethodName";
			drp_PayMethod.DataValueField = "PayMethodID";
			drp_PayMethod.DataBind();
			// "100" means 100 percent of the price, so no discount applies until a pay method sets
			// another rate.
			lbl_Abate.Text = "100";
			// The pay-method table is kept so drp_PayMethod_SelectedIndexChanged can look up the
			// chosen method's Abate rate without fetching the list again.
			this.ViewState["DataTablePayMethod"] = DataTablePayMethod;

			//初始化班次信息
			DataTable DataTableAnnulus = WDSManage.GetAnnulusList();
			drp_Annulus.DataSource = DataTableAnnulus;
			drp_Annulus.DataTextField = "AnnulusName";
			drp_Annulus.DataValueField = "AnnulusID";
			drp_Annulus.DataBind();
		}

		/// <summary>
		/// 总体加载数据
		/// </summary>
		private void LoadData()
		{
			//加载订单
			LoadOrder();

			//加载订单详细
			LoadOrderDetail();
		}

		/// <summary>
		/// 加载订单
		/// </summary>
		private void LoadOrder()
		{

			if(this.ViewState["OrderID"] != null)
			{
				// An OrderID of 0 in the returned struct means no order was found, and the labels
				// are then left empty.
				PELVAVIO.WDS.Common.structOrder StruOrderDetail = WDSManage.GetOrderDetailByOrderID(Convert.ToInt32(this.ViewState["OrderID"]));
				if(StruOrderDetail.OrderID != 0)
				{
					if(StruOrderDetail.OrderStatus.OrderStatusID == Convert.ToInt32(PELVAVIO.WDS.Common.enumOrderStatus.Billed))
					{
						cmd_Print.Visible = false;
						cmd_Bill.Visible = false;
					}
					else
					{
						cmd_Print.Visible = true;
						cmd_Bill.Visible = true;
					}
					lbl_TableName.Text = StruOrderDetail.TableName.Trim();
					lbl_OrderTime.Text = StruOrderDetail.OrderTime;
					this.ViewState["TableID"] = StruOrderDetail.TableID;
					lbl_PersonCount.Text = StruOrderDetail.PersonCount.ToString();
					lbl_OrderCode.Text = StruOrderDetail.OrderCode;
					lbl_Abate.Text = "100";
					if(StruOrderDetail.OrderStatus.OrderStatusID == Convert.ToInt32(PELVAVIO.WDS.Common.enumOrderStatus.Billed))
					{
						Response.Write("<script>window.close();</script>");
					}

					//计算时间
					TimeSpan Time = DateTime.Now - Convert.ToDateTime(StruOrderDetail.OrderTime);
					//快餐时间不需要显示打印时间
					PELVAVIO.WDS.Common.structTable StruTable = WDSManage.GetTableDetail(Convert.ToInt32(this.ViewState["TableID"]));
					// Only Hall tables show the elapsed hours and minutes; any other table type
					// shows " / ".
					if(StruTable.TableType == PELVAVIO.WDS.Common.enumTableType.Hall)
					{
						lbl_PayTime.Text = Time.Hours.ToString();
						lbl_Minute.Text = Time.Minutes.ToString();
					}
					else
					{
						lbl_PayTime.Text = " / ";
						lbl_Minute.Text = " / ";
					}
					//小于1小时按1小时计算. 多20分钟则取整后再加0.5, 多40分钟则取整后再加1
					if(Time.Hours < 1)
					{
						this.ViewState["PayTime"] = 1;
					}
					else if(Time.Minutes < 20)
					{
						this.ViewState["PayTime"] = Time.Hours;
					}
					else if(Time.Minutes >= 20 && Time.Minutes < 40)
					{
						this.ViewState["PayTime"] = Time.Hours + 0.5;
					}
					else
					{
						this.ViewState["PayTime"] = Time.Hours + 1;
					}

					//查拉班次起始时间，初始化下拉，时间以23：59做线，前为前班类，后为后班次
					DataTable DataTableAnnulus = WDSManage.GetAnnulusList();
					// The 11-character date part and the space are cut off, leaving "HH:mm".
					// Parsing that gives today's date at the current minute, which can then be
					// compared with the time-only shift bounds.
					String strTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm" , System.Globalization.DateTimeFormatInfo.InvariantInfo).Substring(11);
					DateTime curDateTime = Convert.ToDateTime(strTime) ;
					//时间小于6点，则按23:58计
					if(DateTime.Compare(curDateTime, Convert.ToDateTime("6:00")) == -1 )
					{
						curDateTime = Convert.ToDateTime("23:58");
					}
					for(int i=0; i<DataTableAnnulus.Rows.Count; i++)
					{
						// A shift that ends before 6:00 runs past midnight, so its end is moved to
						// 23:59 to keep both bounds on the same day.
						if(DateTime.Compare(Convert.ToDateTime(DataTableAnnulus.Rows[i]["EndTime"]), Convert.ToDateTime("6:00")) == -1 )
						{
							DataTableAnnulus.Rows[i]["EndTime"] = Convert.ToDateTime("23:59");
						}
						int itime1 = DateTime.Compare(Convert.ToDateTime(DataTableAnnulus.Rows[i]["BeginTime"]), curDateTime);
						int itime2 = DateTime.Compare(Convert.ToDateTime(DataTableAnnulus.Rows[i]["EndTime"]), curDateTime);
						// The first shift with begin < now < end is selected, and the return ends
						// LoadOrder because this is its last step. If nothing matches, the
						// dropdown keeps its default selection. Row index i is used as the
						// dropdown index, so this assumes GetAnnulusList returns rows in the same
						// order that InitialPage bound them. Example: 01:30 becomes 23:58, and a
						// shift from 18:00 to 02:00 becomes 18:00 to 23:59, so that shift matches.
						if(itime1 < 0 && itime2 > 0)
						{
							drp_Annulus.SelectedIndex = i;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// 加载订单详细
		/// </summary>
		private void LoadOrderDetail()
		{
			if( this.ViewState["OrderID"] != null )
			{
				DataView DataViewOrderDetail = WDSManage.GetOrderDetailList(Convert.ToInt32(this.ViewState["OrderID"])).DefaultView;

				// The item count goes into a hidden input, so it is posted back with the form.
				hid_RowCount.Value = DataViewOrderDetail.Count.ToString();
				dg_OrderDetailWait.DataSource = DataViewOrderDetail;
				dg_OrderDetailWait.DataBind();

				//设置打印复选框
				if(this.ViewState["Loaded"] == null)
				{
					// On first load every item is checked, which means it is charged. Column 5
					// shows "否" (no) when the text in column 6 is "False", and "是" (yes)
					// otherwise.
					for( int i=0 ; i < dg_OrderDetailWait.Items.Count ; i++ )
					{
						System.Web.UI.WebControls.CheckBox ckb_OrdeDetail = (System.Web.UI.WebControls.CheckBox)dg_OrderDetailWait.Items[i].FindControl("ckb_OrdeDetail");
						ckb_OrdeDetail.Checked = true;
						if(dg_OrderDetailWait.Items[i].Cells[6].Text == "False")
						{
							dg_OrderDetailWait.Items[i].Cells[5].Text = "否";
						}
						else
						{
							dg_OrderDetailWait.Items[i].Cells[5].Text = "是";
						}
					}
				}

				// Totals are computed after binding, because Caculate reads each grid row's
				// checkbox.
				Caculate(DataViewOrderDetail);
			}
		}
		/// <summary>
		/// 计算实付款额
		/// </summary>
		/// <param name="DataViewOrderDetail">订单细目</param>
		private void Caculate(DataView DataViewOrderDetail)
		{
			decimal ShouldPayMoney = 0;
			decimal TotalMoney = 0;
			decimal FreeMoney = 0 ;
			decimal AbateMoney = 0;
			// Row i of the view is paired with grid item i, so the view passed in must have the
			// same rows in the same order as the bound grid. The handlers fetch a fresh detail
			// list on each postback and rely on this.
			for(int i=0 ; i < DataViewOrderDetail.Count; i++)
			{
				TotalMoney = TotalMoney + Convert.ToDecimal(DataViewOrderDetail[i]["DishTotalPrice"]);
				System.Web.UI.WebControls.CheckBox ckb_OrdeDetail = (System.Web.UI.WebControls.CheckBox)dg_OrderDetailWait.Items[i].FindControl("ckb_OrdeDetail");
				// A checked, discountable dish (Abate == 1) is charged at the lbl_Abate
				// percentage. A checked, non-discountable dish is charged in full. An unchecked
				// dish counts as free. Example at 90 percent with items of 100 (discountable), 50
				// (not discountable) and 30 (unchecked): Total 180, ShouldPay 140, AbateMoney 10,
				// FreeMoney 30.
				if(ckb_OrdeDetail.Checked)
				{
					//判断是否参与折扣,计算总额
					if(WDSManage.GetDishDetail(Convert.ToInt32(DataViewOrderDetail[i]["DishID"])).Abate == 1)
					{
						ShouldPayMoney = ShouldPayMoney + Convert.ToDecimal(DataViewOrderDetail[i]["DishTotalPrice"]) * Convert.ToInt32(lbl_Abate.Text) / 100;
						AbateMoney = AbateMoney + Convert.ToDecimal(DataViewOrderDetail[i]["DishTotalPrice"]) * (100 - Convert.ToInt32(lbl_Abate.Text)) / 100;
					}
					else
					{
						ShouldPayMoney = ShouldPayMoney + Convert.ToDecimal(DataViewOrderDetail[i]["DishTotalPrice"]) ;
					}
				}
				else
				{
					FreeMoney = FreeMoney + Convert.ToDecimal(DataViewOrderDetail[i]["DishTotalPrice"]);
				}
			}
			// These ViewState figures are read by CaculateSpecialPrcie and PickInformation, so
			// they must be saved before the special fee is computed.
			ViewState["AbateMoney"] = AbateMoney;
			ViewState["TotalMoney"] = TotalMoney;
			ViewState["ShouldPayMoney"] = ShouldPayMoney;
			ViewState["FreeMoney"] = FreeMoney;
			lbl_TotalMoney.Text = TotalMoney.ToString("￥#,##.00");
			// Empty extra money is written back as "0" before parsing.
			if(txt_OtherMoney.Text.Trim() == "")
			{
				txt_OtherMoney.Text = "0";
			}
			decimal PayMoney = Convert.ToDecimal(txt_OtherMoney.Text.Trim());
			decimal SpecialPayMoney = CaculateSpecialPrcie(); 

			lbl_ShouldPayMoney.Text = (ShouldPayMoney + SpecialPayMoney).ToString("#.00");
			lbl_FreePayMoney.Text = FreeMoney.ToString("￥#,##.00");
			// The real-pay box shows the sum with no decimals, so 160.40 shows as "160", while
			// ViewState keeps the exact sum.
			txt_RealPayMoney.Text = (ShouldPayMoney + SpecialPayMoney + PayMoney).ToString("#");
			ViewState["RealPayMoney"] = ShouldPayMoney + SpecialPayMoney + PayMoney;
		}

		/// <summary>
		/// 特殊费用
		/// </summary>
		private decimal CaculateSpecialPrcie()
		{
			decimal SpecialPayPrice = 0;

			//查询规定,结果集:1-一规定的小时，2-一个场次收费
			DataTable dt = WDSManage.GetSpecialPayList();
			// Fee rules are looked up for this page's TableID. SpecialPayTypeID 1 is charged per
			// hour and 2 per session.
			System.Data.DataRow[] rows = dt.Select("TableID = " + Convert.ToInt32(ViewState["TableID"]));
			//设定场收费为能否操作项
			for(int i=0 ; i < rows.Length; i++)
			{
				// The per-session checkbox is enabled here when the table has a type-2 rule;
				// nothing in this method disables it.
				if(Convert.ToInt32(rows[i]["SpecialPayTypeID"]) == 2)				//场收费
				{
					ckb_Time.Enabled = true;	
				}
			}

			if(rows.Length != 0)
			{
				decimal FreeLimit = 0 ;
				//计算时间收取特殊人员的费用
				if(!ckb_Time.Checked)
				{
					// The first type-1 rule gives the hourly price and the spending limit. Without
					// such a rule, both stay 0 and the fee works out to 0.
					for(int i=0 ; i < rows.Length; i++)
					{
						//计算时间收取
						if(Convert.ToInt32(rows[i]["SpecialPayTypeID"]) == 1)				//时间收费
						{
							SpecialPayPrice = Convert.ToDecimal(rows[i]["SpecialPayPrice"]);
							FreeLimit = Convert.ToDecimal(rows[i]["FreeLimit"]);
							lbl_SpecialPayPrice.Text = SpecialPayPrice.ToString("￥#,##");
							break;
						}
					}
					lbl_SpecialPayTypeName.Text = "小时";
					// Example: a price of 20 and a PayTime of 2.5 give 50. With Total 180 and Free
					// 30 the spend is 150, so a FreeLimit of 200 keeps the fee at 50, while a
					// FreeLimit of 100 waives it.
					SpecialPayPrice = Convert.ToDecimal(ViewState["PayTime"]) * SpecialPayPrice;
					//当超过限额时免收，不超过时收取
					if(Convert.ToDecimal(ViewState["TotalMoney"])- Convert.ToDecimal(ViewState["FreeMoney"]) >=  FreeLimit)
					{
						SpecialPayPrice = 0;
					}
				}
				else
				{
					//按次数收取
					for(int i=0 ; i < rows.Length; i++)
					{
						if(Convert.ToInt32(rows[i]["SpecialPayTypeID"]) == 2)
						{
							SpecialPayPrice = Convert.ToDecimal(rows[i]["SpecialPayPrice"]);
							FreeLimit = Convert.ToDecimal(rows[i]["FreeLimit"]);
							lbl_SpecialPayPrice.Text = SpecialPayPrice.ToString("￥#,##");
							break;
						}
					}
					lbl_SpecialPayTypeName.Text = "场";

					if(Convert.ToDecimal(ViewState["TotalMoney"])- Convert.ToDecimal(ViewState["FreeMoney"]) >=  FreeLimit)
					{
						SpecialPayPrice = 0;
					}
				}

				//如果金额为0或支付方式发生改变 则置初始化值
				if(Convert.ToDecimal(txt_SpecialPayMoney.Text) == 0 || SpecialPayPrice != Convert.ToDecimal(ViewState["SpecialPayPrice"]) ||
					(bool)ViewState["SpecialPayType"] != ckb_Time.Checked)
				{
					txt_SpecialPayMoney.Text = SpecialPayPrice.ToString("#.00");
				}
				else
				{
					SpecialPayPrice = Convert.ToDecimal(txt_SpecialPayMoney.Text);
				}
				// The fee and mode are saved so the next postback can tell whether to keep the
				// cashier's edit.
				ViewState["SpecialPayPrice"] = SpecialPayPrice;
				ViewState["SpecialPayType"] = ckb_Time.Checked;
			}
			else
			{
				// A table with no fee rules shows 0 and adds nothing.
				lbl_SpecialPayPrice.Text = "0";
				txt_SpecialPayMoney.Text = "0";
			}
			return SpecialPayPrice;
		}




		/// <summary>
		/// 拾取账单信息至ViewState
		/// </summary>
		private void PickInformation()
		{
			PELVAVIO.WDS.Common.structBill StruBill = new PELVAVIO.WDS.Common.structBill();
			// Blank boxes are set to "0" so that the decimal conversions below never receive empty
			// text.
			if(txt_SpecialPayMoney.Text.Trim() == "")
			{
				txt_SpecialPayMoney.Text = "0";
			}
			if(txt_RealPayMoney.Text.Trim() == "")
			{
				txt_RealPayMoney.Text = "0";
			}
			if(txt_TickMoney.Text.Trim() == "")
			{
				txt_TickMoney.Text = "0";
			}

			if(txt_OtherMoney.Text.Trim() == "")
			{
				txt_OtherMoney.Text = "0";
			}
			StruBill.PayMethodID = Convert.ToInt32(drp_PayMethod.SelectedValue);
			StruBill.TotalMoney = Convert.ToDecimal(ViewState["TotalMoney"]);
			StruBill.ShouldPayMoney = Convert.ToDecimal(ViewState["ShouldPayMoney"]);
			// Real pay is taken from the editable text box, not from the figure Caculate saved.
			StruBill.RealPayMoney = Convert.ToDecimal(txt_RealPayMoney.Text.Trim());
			StruBill.SpecialPayMoney = Convert.ToDecimal(txt_SpecialPayMoney.Text.Trim());
			StruBill.FreeMoney = Convert.ToDecimal(ViewState["FreeMoney"]);
            // 计算实际抹零金额=TotalMoney+SpecialPayMoney-FreeMoney-RealPayMoney-TickMoney
			StruBill.AbateMoney = Convert.ToDecimal(ViewState["TotalMoney"]) + Convert.ToDecimal(txt_SpecialPayMoney.Text.Trim()) - Convert.ToDecimal(ViewState["FreeMoney"]) 
                                 - Convert.ToDecimal(txt_RealPayMoney.Text.Trim()) - Convert.ToDecimal(txt_TickMoney.Text.Trim());
			StruBill.OtherMoney = Convert.ToDecimal(txt_OtherMoney.Text.Trim());
			// When ckb_Tick is checked, the TickMoney amount is recorded and RealPayMoney is set
			// to 0.
			if(ckb_Tick.Checked)
			{
				StruBill.TickMoney = Convert.ToDecimal(txt_TickMoney.Text);
				StruBill.RealPayMoney = 0;
			}
			else
			{
				StruBill.TickMoney = 0;
			}

			if(ckb_Time.Checked)
			{
				// SpecialPayTypeID uses the same 1/2 codes as the fee rules in
				// CaculateSpecialPrcie.
				StruBill.SpecialPayTypeID = 2;
				//如果设置价格是0则作为免台费
				if(Convert.ToDecimal(txt_SpecialPayMoney.Text) == 0)
				{
					StruBill.FreeLimit = 1;
				}
				else
				{
					StruBill.FreeLimit = 0;
				}
			}
			else
			{
				StruBill.SpecialPayTypeID = 1;
				StruBill.FreeLimit = 0;
			}

			StruBill.AnnulusID = Convert.ToInt32(drp_Annulus.SelectedValue) ;
			// The button handlers read the bill back from ViewState right after this call.
			ViewState["BillObj"] = StruBill;

			// A single detail row links this order to the bill with TotalMoney as its PayMoney.
			// The columns have no declared type, so they default to string.
			DataTable DataTableBillDetail = new DataTable();
			DataTableBillDetail.Columns.Add("OrderID");
			DataTableBillDetail.Columns.Add("PayMoney");
			DataRow DataRowBillDetail = DataTableBillDetail.NewRow();
			DataRowBillDetail["OrderID"] = Convert.ToInt32(ViewState["OrderID"]);
			DataRowBillDetail["PayMoney"] = Convert.ToDecimal(ViewState["TotalMoney"]);
			DataTableBillDetail.Rows.Add(DataRowBillDetail);
			ViewState["DataTableBillDetail"] = DataTableBillDetail;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and button handlers are
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drp_PayMethod.SelectedIndexChanged += new System.EventHandler(this.drp_PayMethod_SelectedIndexChanged);
			this.cmd_ReCaculate.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_ReCaculate_Click);
			this.cmd_Bill.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Bill_Click);
			this.cmd_Print.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Print_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// A new instance is created with each page object, so each request uses its own instance
		/// for all data access on this page.
		/// </summary>
		private PELVAVIO.WDS.WDSManage.CWDSManage WDSManage = new PELVAVIO.WDS.WDSManage.CWDSManage();

		/// <summary>
		/// 付款方式发生改变时
		/// </summary>
		private void drp_PayMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The new method's Abate rate is read from the cached table into lbl_Abate, and the
			// totals are then recomputed from a freshly fetched detail list.
			DataTable DataTablePayMethod = (DataTable)ViewState["DataTablePayMethod"];
			DataRow[] rows = DataTablePayMethod.Select("PayMethodID = " + Convert.ToInt32(drp_PayMethod.SelectedValue));
			if(rows.Length != 0)
			{
				lbl_Abate.Text = rows[0]["Abate"].ToString(); 
				if(lbl_Abate.Text == "100")
				{
					lbl_Abate.Text = "100"; 
				}
			}

			Caculate(WDSManage.GetOrderDetailList(Convert.ToInt32(this.ViewState["OrderID"])).DefaultView);
		}


		/// <summary>
		/// 结账
		/// </summary>
		private void cmd_Bill_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is saved unless the validators pass. The bill is then saved and the window
			// is closed.
			if(!Page.IsValid) return;
			//结账
			PickInformation();
			if(ViewState["BillObj"] != null && ViewState["DataTableBillDetail"] != null)
			{
				WDSManage.AddBill((PELVAVIO.WDS.Common.structBill)ViewState["BillObj"] , (DataTable)ViewState["DataTableBillDetail"]);
			}
			Response.Write("<script>window.close();</script>");
		}

		/// <summary>
		/// 重新计算实付款额
		/// </summary>
		private void cmd_ReCaculate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid) return;
			Caculate(WDSManage.GetOrderDetailList(Convert.ToInt32(this.ViewState["OrderID"])).DefaultView);
		}

		/// <summary>
		/// 打印清单
		/// </summary>
		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Printing also saves the bill. The id returned by AddBill is passed as BillID to
			// BillPrinter in a new window, and this window closes.
			if(!Page.IsValid) return;
			PickInformation();
			if(ViewState["BillObj"] != null && ViewState["DataTableBillDetail"] != null)
			{
				int intBill = WDSManage.AddBill((PELVAVIO.WDS.Common.structBill)ViewState["BillObj"] , (DataTable)ViewState["DataTableBillDetail"]);
				Response.Write("<script>window.open('BillPrinter.aspx?BillID=" + intBill + "' , null , 'width:320;height:200;top:100;left:200;toolbar=no;menubar:0;scrollbars:0;resizable:no;location:no;status:no');window.close();</script>");
			}
		}

		/// <summary>
		/// 检查登录用户的权限，如果没有给出相应的提示消息
		/// </summary>
		/// <param name="Operation">操作类型</param>
		/// <param name="Reousrce">资源类型</param>
		/// <returns></returns>
		private bool CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation Operation ,PELVAVIO.Common.UserSystem.enumResource Reousrce)
		{
			//检查权限
			PELVAVIO.Common.UserSystem.CUserSystem UserSystem = new  PELVAVIO.Common.UserSystem.CUserSystem();
			// The user id is read from ViewState, so callers must store it there first. On
			// failure, an alert script is written and false is returned.
			int userID = Convert.ToInt32(this.ViewState["UserID"]);
			if(!UserSystem.CheckPrivilege(userID,Operation,Reousrce))
			{
				this.Response.Write("<script>alert('没有权限！');</script>");
				return false;
			}
			return true;
		}
	}
}
