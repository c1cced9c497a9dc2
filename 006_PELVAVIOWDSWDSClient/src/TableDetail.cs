/*
 * Shows and edits the order for one restaurant table, using order state held in static CData
 * fields (TableObj, OrderObj, DataTableOrderDetail, TableAction) that this form both reads and
 * overwrites. On load it fills table facts from the cached table list. Depending on TableAction
 * and the table status, it then merges the carried-over dishes into the table's server order,
 * moves the order onto this table, starts a fresh order, or loads the server order. Each button
 * sends, clears, moves or hands off the order through Link.GetLink() service calls. Most buttons
 * end by refreshing the cached table list, opening TableList and closing this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace PELVAVIO.WDS.WDSClient
{
	public class TableDetail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_TableName;
		private System.Windows.Forms.Label lbl_TableNameValue;
		private System.Windows.Forms.Label lbl_Count;
		private System.Windows.Forms.ComboBox cb_Count;

		private System.Windows.Forms.PictureBox pic_Order;

		private System.Windows.Forms.Label lbl_Total;
		private System.Windows.Forms.Label lbl_DishCount;
		private System.Windows.Forms.Label lbl_Dish;
		private System.Windows.Forms.Label lbl_TotalPriceValue;
		private System.Windows.Forms.Label lbl_OrderStatus;
		private System.Windows.Forms.PictureBox pic_Tranlate;
		private System.Windows.Forms.PictureBox pic_Hasten;
		private System.Windows.Forms.PictureBox pic_Send;
		private System.Windows.Forms.PictureBox pic_Clear;
		private System.Windows.Forms.Label lbl_Yuan;

		private System.Windows.Forms.ListView listView_OrderDetail;
		private System.Windows.Forms.ColumnHeader Head_DishName;
		private System.Windows.Forms.ColumnHeader Head_DishPrice;
		private System.Windows.Forms.ColumnHeader Head_DishQuantity;
		private System.Windows.Forms.PictureBox pic_Delete;
		private System.Windows.Forms.PictureBox pic_Search;
		/// <summary>
		/// Every service call in this form goes through Link.GetLink(); the CLink instance is
		/// created with the form.
		/// </summary>
		private CLink Link=new CLink();
		private System.Windows.Forms.PictureBox pic_Delay;
		private System.Windows.Forms.PictureBox pic_Title;

		public TableDetail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Load
		private void TableDetail_Load(object sender, System.EventArgs e)
		{
			// A TableID of 0 skips all loading, so the form shows only its designer defaults.
			if(CData.TableObj.TableID!=0)
			{
				// Must run before the branches below, because it fills TableStatus and
				// CurrentOrderID from the cached table list, and those branches test them.
				InitialPage();

				#region 桌台类型为满台而且自动化成单
				// A move started by pic_Tranlate_Click onto a full table merges the carried order
				// into that table's order. TableAction is reset afterwards so that reopening a
				// table does not repeat the move.
				if(CData.TableAction==Convert.ToInt32(enumTableAction.Translate)&&
					Convert.ToInt32(CData.TableObj.TableStatus)==Convert.ToInt32(WDSWebService.enumTableStatus.Full))
				{
					CombineOrder();
					CData.TableAction=Convert.ToInt32(enumTableAction.Null);
					return;
				}					
					//桌台类型为非满台而且自动化成单
				else if(CData.TableAction==Convert.ToInt32(enumTableAction.Translate)
					&&Convert.ToInt32(CData.TableObj.TableStatus)==Convert.ToInt32(WDSWebService.enumTableStatus.Free))
				{
					// A move onto a free table gives the carried order to that table instead of
					// merging.
					TranslateOrder();
					CData.TableAction=Convert.ToInt32(enumTableAction.Null);

					return;
				}
				#endregion
				#region 桌台是空闲并且没有订单
				// A free table with no carried dishes starts a new order in Ordering status. It
				// returns before LoadOrderDetail, so the list stays empty and the total keeps the
				// "￥0" text set by InitialPage.
				if(Convert.ToInt32(CData.TableObj.TableStatus)==Convert.ToInt32(WDSWebService.enumTableStatus.Free)
					&&CData.DataTableOrderDetail.Rows.Count==0)
				{
					CData.OrderObj.OrderStatus = new WDSWebService.strucOrderStatus();
					CData.OrderObj.OrderStatus.OrderStatusID = Convert.ToInt32(WDSWebService.enumOrderStatus.Ordering);
					lbl_OrderStatus.Text="待点菜";
					return;
				}
				#endregion
				#region else
				else
				{
					// With no current order on the table, the locally held detail rows are shown
					// as they are.
					if(CData.TableObj.CurrentOrderID!=0)
					{
						LoadTableOrder();

						DataTable oTable;
						// The server detail is fetched only to compare row counts. Local rows are
						// replaced only when they are fewer, for example 2 local rows against 3 on
						// the server. If there are as many or more local rows, the local rows are
						// kept.
						oTable = Link.GetLink().GetOrderDetailList(CData.OrderObj.OrderID).Tables[0];

						//因为终端会在每次下单后立刻查询该桌台名下最后一个订单的信息
						//当前订单的详细将出现没有同步的出现
						//因此在这里加上了再次查询
						if(CData.DataTableOrderDetail.Rows.Count < oTable.Rows.Count)
						{
							CData.DataTableOrderDetail = Link.GetLink().GetOrderDetailList(CData.OrderObj.OrderID).Tables[0];
						}
					}
				}
				// LoadPersonCount reads OrderObj.PersonCount, which LoadTableOrder has just
				// refreshed when there is a current order.
				LoadOrderDetail();
				LoadPersonCount();
				#endregion
			}			
		}
		#endregion

		/// <summary>
		/// 自动化成单
		/// </summary>
		private void CombineOrder()
		{
			// The table is re-read from the server, and merging happens only if it has a current
			// order; otherwise nothing is redrawn.
			CData.TableObj = Link.GetLink().GetTableDetail( CData.TableObj.TableID );

			if( CData.TableObj.CurrentOrderID != 0 )
			{
				CData.OrderObj = Link.GetLink().GetOrderDetail(CData.TableObj.CurrentOrderID);
				#region 暂时备份当前桌台订单的详细
				DataTable oTempBackOrderDetail;
				// Clone copies only the schema. A DataRow belongs to one table, so each field is
				// copied into a NewRow before CData.DataTableOrderDetail is replaced below.
				oTempBackOrderDetail = CData.DataTableOrderDetail.Clone();
				for( int i = 0;i < CData.DataTableOrderDetail.Rows.Count;i++ )
				{
					DataRow tempDataRow = oTempBackOrderDetail.NewRow();
						
					tempDataRow["DishID"] = Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["DishID"]);
					tempDataRow["DishName"] = CData.DataTableOrderDetail.Rows[i]["DishName"].ToString();
					tempDataRow["DishPrice"]=Convert.ToDecimal(CData.DataTableOrderDetail.Rows[i]["DishPrice"]);
					tempDataRow["DishQuantity"]=Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["DishQuantity"]);
					tempDataRow["DishTotalPrice"]=Convert.ToDecimal(CData.DataTableOrderDetail.Rows[i]["DishTotalPrice"]);
					tempDataRow["DishCookTypeID"]=Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["DishCookTypeID"]);
					tempDataRow["DishTasteID"]=Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["DishTasteID"]);
					tempDataRow["OrderDetailStatusID"]=Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"]);
					tempDataRow["CustomerRequire"]=CData.DataTableOrderDetail.Rows[i]["CustomerRequire"].ToString();
					// The time is stored as invariant "yyyy/MM/dd HH:mm" text, so seconds are
					// dropped in the copy.
					tempDataRow["OrderDetailTime"]=Convert.ToDateTime(CData.DataTableOrderDetail.Rows[i]["OrderDetailTime"]).ToString("yyyy/MM/dd HH:mm",System.Globalization.DateTimeFormatInfo.InvariantInfo);
						
					oTempBackOrderDetail.Rows.Add(tempDataRow);
				}
				#endregion

				#region 当前订单的详细为服务器上存放的订单详细
				// The server rows become the base, and the backed-up local rows are appended after
				// them.
				CData.DataTableOrderDetail=Link.GetLink().GetOrderDetailList(CData.TableObj.CurrentOrderID).Tables[0];
				#endregion

				#region 合并处理
				// Rows are appended without matching by DishID, so a dish present both locally and
				// on the server appears twice; 3 server rows plus 2 local rows give 5. Columns not
				// set here keep the table's defaults in the new rows.
				for( int i = 0;i < oTempBackOrderDetail.Rows.Count;i++ )
				{
					DataRow tempDataRow = CData.DataTableOrderDetail.NewRow();
					
					tempDataRow["DishID"] = Convert.ToInt32(oTempBackOrderDetail.Rows[i]["DishID"]);
					tempDataRow["DishName"] = oTempBackOrderDetail.Rows[i]["DishName"].ToString();
					tempDataRow["DishPrice"]=Convert.ToDecimal(oTempBackOrderDetail.Rows[i]["DishPrice"]);
					tempDataRow["DishQuantity"]=Convert.ToInt32(oTempBackOrderDetail.Rows[i]["DishQuantity"]);
					tempDataRow["DishTotalPrice"]=Convert.ToDecimal(oTempBackOrderDetail.Rows[i]["DishTotalPrice"]);
					tempDataRow["DishCookTypeID"]=Convert.ToInt32(oTempBackOrderDetail.Rows[i]["DishCookTypeID"]);
					tempDataRow["DishTasteID"]=Convert.ToInt32(oTempBackOrderDetail.Rows[i]["DishTasteID"]);
					tempDataRow["OrderDetailStatusID"]=Convert.ToInt32(oTempBackOrderDetail.Rows[i]["OrderDetailStatusID"]);
					tempDataRow["CustomerRequire"]=oTempBackOrderDetail.Rows[i]["CustomerRequire"].ToString();
					tempDataRow["OrderDetailTime"]=Convert.ToDateTime(oTempBackOrderDetail.Rows[i]["OrderDetailTime"]).ToString("yyyy/MM/dd HH:mm",System.Globalization.DateTimeFormatInfo.InvariantInfo);
						
					CData.DataTableOrderDetail.Rows.Add(tempDataRow);
				}
				#endregion

				LoadOrderDetail();
				LoadPersonCount();
			}
		}

		/// <summary>
		/// 单子换台，也就是从一个空台成单并赋予其原来桌台的名下
		/// </summary>
		private void TranslateOrder()
		{
			#region 非满台设置满台
			// The table is marked full first, so the re-read below returns its new status.
			Link.GetLink().FullTable(CData.TableObj.TableID);
			#endregion

			#region 获取桌台的状态
			CData.TableObj = Link.GetLink().GetTableDetail(CData.TableObj.TableID);
			#endregion

			#region 设置订单下属的相关桌台为当前桌台
			// With OrderID 0 there is no saved order to attach, so only the table status changes.
			// Otherwise the order and the table are linked in both directions.
			if(CData.OrderObj.OrderID!=0)
			{				
				//把桌台设置到订单上
				Link.GetLink().SetOrderTable(CData.OrderObj.OrderID,CData.TableObj.TableID);

				//把订单设置到桌台上
				Link.GetLink().SetTableOrder(CData.TableObj.TableID,CData.OrderObj.OrderID);
			}
			#endregion

			LoadOrderDetail();
			LoadPersonCount();
		}

		#region 初始化页面
		private void InitialPage()
		{
			DataRow[] tempRow;

			// Indexing [0] requires the cached list to hold a row for this TableID; with no match
			// it throws.
			tempRow = CData.DataTableTable.Select("TableID ="+CData.TableObj.TableID);

			CData.TableObj.TableName = tempRow[0]["TableName"].ToString();
			CData.TableObj.PersonLimit = Convert.ToInt32(tempRow[0]["PersonLimit"]);
			CData.TableObj.TableStatus = (WDSWebService.enumTableStatus)Convert.ToInt32(tempRow[0]["TableStatusID"]);

			// A null CurrentOrderID leaves whatever value TableObj already had.
			if(tempRow[0]["CurrentOrderID"]!=System.DBNull.Value)
			{
				CData.TableObj.CurrentOrderID = Convert.ToInt32(tempRow[0]["CurrentOrderID"]);
			}

			lbl_TableNameValue.Text = CData.TableObj.TableName;

			SetTablePersonCount();

			lbl_TotalPriceValue.Text = "总计：￥0";
		}
		#endregion

		#region 设置每桌台的就餐人数
		private void SetTablePersonCount()
		{
			int i;

			// Convert.ToInt32 rounds to the nearest whole number, so a limit of 4 gives 5.6 → 6
			// choices (1 to 6), and a limit of 0 gives none. Items are appended without clearing,
			// and the only call is from InitialPage.
			int j = Convert.ToInt32((CData.TableObj.PersonLimit * 1.4));
			for (i = 0; i < j; i++)
			{
				cb_Count.Items.Add(i+1);
			}
		}
		#endregion

        // 根据订单的人数选择对应项
        private void LoadPersonCount()
		{
			int i;

			// Each item is selected in turn until its text equals PersonCount; a count of 3 stops
			// at index 2. If nothing matches, the last item stays selected. A count of 0 leaves
			// the selection untouched.
			if(CData.OrderObj.PersonCount!=0)
			{
				for (i = 0; i < cb_Count.Items.Count; i++)
				{
					cb_Count.SelectedIndex=i;
					if(Convert.ToInt32(cb_Count.Text)==CData.OrderObj.PersonCount)
						break;
				}
			}			
		}

		#region 如果有暂时订单，则显示
		/// <summary>
		/// 如果有暂时订单，则显示
		/// </summary>
		private bool LoadTableOrder()
		{
			if(CData.TableObj.CurrentOrderID==0)
			{
				return false;
			}
			// Replaces OrderObj with the server copy. The status label changes only when the
			// server gives a non-empty status name.
			CData.OrderObj=Link.GetLink().GetOrderDetail(CData.TableObj.CurrentOrderID);

			if(CData.OrderObj.OrderStatus.OrderStatusName!=null && CData.OrderObj.OrderStatus.OrderStatusName!="")
			{
				lbl_OrderStatus.Text = CData.OrderObj.OrderStatus.OrderStatusName;
			}

			return true;
		}
		#endregion

		#region 加载点菜单
		private void LoadOrderDetail()
		{
			decimal i=0;
			if(CData.DataTableOrderDetail.Rows.Count!=0)
			{
				ShowOrderDetail();
				lbl_DishCount.Text =CData.DataTableOrderDetail.Rows.Count.ToString();

				for (int j=0; j<CData.DataTableOrderDetail.Rows.Count;j++)
				{
					// The total is recomputed from price × quantity and not read from
					// DishTotalPrice. For example, 12.50×2 + 8×1 = 33 shows "总计：￥33.00". It is
					// also written back to OrderObj.TotalPrice.
					i += Convert.ToDecimal(CData.DataTableOrderDetail.Rows[j]["DishPrice"])
						*Convert.ToInt32(CData.DataTableOrderDetail.Rows[j]["DishQuantity"]);
				}

				// The zero case is handled apart because the "#,##.00" pattern would render 0 as
				// "￥.00".
				if(i!=0)
				{	
					lbl_TotalPriceValue.Text = "总计："+i.ToString("￥#,##.00");
				}
				else
				{
					lbl_TotalPriceValue.Text = "总计：￥0";
				}

				CData.OrderObj.TotalPrice = i;
			}
			else
			{
				listView_OrderDetail.Items.Clear();
				lbl_TotalPriceValue.Text = "总计：￥0";
			}
		}
		#endregion

		#region 显示订单详细
		private void ShowOrderDetail()
		{
			listView_OrderDetail.Items.Clear();
			// A checked item means the dish is still to be sent. Printed, Hastened and Completed
			// rows start unchecked so that pic_Send_Click does not resend them.
			listView_OrderDetail.CheckBoxes=true;
			for (int i=0;i<CData.DataTableOrderDetail.Rows.Count;i++)
			{
				ListViewItem lv = new ListViewItem();
				lv.Text = CData.DataTableOrderDetail.Rows[i]["DishName"].ToString();
				lv.SubItems.Add(Convert.ToDecimal(CData.DataTableOrderDetail.Rows[i]["DishPrice"]).ToString("￥#,##.00"));
				lv.SubItems.Add(CData.DataTableOrderDetail.Rows[i]["DishQuantity"].ToString());
				if(Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"])==Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Printed)
					||Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"])==Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Hastened)
					||Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"])==Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Completed))
				{
					lv.Checked =false;
				}
				else
				{
					lv.Checked =true;
				}
				// Items are added in row order, so item i matches DataTableOrderDetail row i. The
				// send and check logic relies on that index match.
				listView_OrderDetail.Items.Add(lv);
				if(Convert.ToInt32(CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"])==Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Completed))
				{
					// Completed dishes are wrapped in full-width parentheses after the checked
					// state is set.
					lv.Text = "（"+lv.Text+"）";
				}
			}
		}
		#endregion

		#region 桌台列表事件
		private void ShowTableList()
		{
			// The cached table list is refreshed before TableList opens, so the list reflects
			// status changes made here.
			GetTableList();
			TableList tablelist  =new TableList();
			tablelist.Show();
			this.Close();
		}
		#endregion

		#region 获VO信息
		private void PickInformation()
		{
			// Copies the chosen head count, user and table into OrderObj before it is sent; an
			// empty combo box gives a count of 0.
			CData.OrderObj.OrderTime = DateTime.Now.ToString(CClientDeclare.LongDateFormat);
			if(cb_Count.Text!="")
			{
				CData.OrderObj.PersonCount = Convert.ToInt32(cb_Count.Text);
			}
			else
			{
				CData.OrderObj.PersonCount = 0;
			}
			CData.OrderObj.UserID = CData.UserID;
			CData.OrderObj.TableID = CData.TableObj.TableID;
		}
		#endregion

		#region 检查任务订单的点菜
		private bool CheckDishDelay()
		{
			int tempSelectCount = 0;

			// Counts the unchecked items before the first checked one. A count equal to the item
			// total means none are checked, and an empty list (0 == 0) also fails.
			for (int i=0;i<listView_OrderDetail.Items.Count;i++)
			{
				if(listView_OrderDetail.Items[i].Checked)
				{
					break;					
				}
				else
				{
					tempSelectCount++;
				}
			}

			if(tempSelectCount==listView_OrderDetail.Items.Count)
			{
				MessageBox.Show("请选择一道菜品！","提示！",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
				return false;
			}
			return true;
		}
		#endregion

		#region Initialize
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TableDetail));
			this.pic_Title = new System.Windows.Forms.PictureBox();
			this.lbl_TableName = new System.Windows.Forms.Label();
			this.lbl_TableNameValue = new System.Windows.Forms.Label();
			this.lbl_Count = new System.Windows.Forms.Label();
			this.cb_Count = new System.Windows.Forms.ComboBox();
			this.pic_Order = new System.Windows.Forms.PictureBox();
			this.pic_Tranlate = new System.Windows.Forms.PictureBox();
			this.pic_Search = new System.Windows.Forms.PictureBox();
			this.pic_Hasten = new System.Windows.Forms.PictureBox();
			this.pic_Send = new System.Windows.Forms.PictureBox();
			this.pic_Clear = new System.Windows.Forms.PictureBox();
			this.pic_Delete = new System.Windows.Forms.PictureBox();
			this.lbl_Total = new System.Windows.Forms.Label();
			this.lbl_DishCount = new System.Windows.Forms.Label();
			this.lbl_Dish = new System.Windows.Forms.Label();
			this.lbl_TotalPriceValue = new System.Windows.Forms.Label();
			this.lbl_OrderStatus = new System.Windows.Forms.Label();
			this.lbl_Yuan = new System.Windows.Forms.Label();
			this.listView_OrderDetail = new System.Windows.Forms.ListView();
			this.Head_DishName = new System.Windows.Forms.ColumnHeader();
			this.Head_DishPrice = new System.Windows.Forms.ColumnHeader();
			this.Head_DishQuantity = new System.Windows.Forms.ColumnHeader();
			this.pic_Delay = new System.Windows.Forms.PictureBox();
			// 
			// pic_Title
			// 
			this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
			this.pic_Title.Size = new System.Drawing.Size(240, 10);
			// 
			// lbl_TableName
			// 
			this.lbl_TableName.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lbl_TableName.Location = new System.Drawing.Point(5, 20);
			this.lbl_TableName.Size = new System.Drawing.Size(45, 15);
			this.lbl_TableName.Text = "桌名：";
			// 
			// lbl_TableNameValue
			// 
			this.lbl_TableNameValue.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lbl_TableNameValue.Location = new System.Drawing.Point(40, 20);
			this.lbl_TableNameValue.Size = new System.Drawing.Size(70, 15);
			// 
			// lbl_Count
			// 
			this.lbl_Count.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lbl_Count.Location = new System.Drawing.Point(115, 20);
			this.lbl_Count.Size = new System.Drawing.Size(45, 15);
			this.lbl_Count.Text = "人数：";
			// 
			// cb_Count
			// 
			this.cb_Count.Location = new System.Drawing.Point(150, 15);
			this.cb_Count.Size = new System.Drawing.Size(40, 20);
			// 
			// pic_Order
			// 
			this.pic_Order.Image = ((System.Drawing.Image)(resources.GetObject("pic_Order.Image")));
			this.pic_Order.Location = new System.Drawing.Point(0, 40);
			this.pic_Order.Size = new System.Drawing.Size(40, 30);
			this.pic_Order.Click += new System.EventHandler(this.pic_Order_Click);
			// 
			// pic_Tranlate
			// 
			this.pic_Tranlate.Image = ((System.Drawing.Image)(resources.GetObject("pic_Tranlate.Image")));
			this.pic_Tranlate.Location = new System.Drawing.Point(40, 40);
			this.pic_Tranlate.Size = new System.Drawing.Size(40, 30);
			this.pic_Tranlate.Click += new System.EventHandler(this.pic_Tranlate_Click);
			// 
			// pic_Search
			// 
			this.pic_Search.Image = ((System.Drawing.Image)(resources.GetObject("pic_Search.Image")));
			this.pic_Search.Location = new System.Drawing.Point(80, 40);
			this.pic_Search.Size = new System.Drawing.Size(40, 30);
			this.pic_Search.Click += new System.EventHandler(this.pic_Search_Click);
			// 
			// pic_Hasten
			// 
			this.pic_Hasten.Image = ((System.Drawing.Image)(resources.GetObject("pic_Hasten.Image")));
			this.pic_Hasten.Location = new System.Drawing.Point(120, 40);
			this.pic_Hasten.Size = new System.Drawing.Size(40, 30);
			this.pic_Hasten.Click += new System.EventHandler(this.pic_Hasten_Click);
			// 
			// pic_Send
			// 
			this.pic_Send.Image = ((System.Drawing.Image)(resources.GetObject("pic_Send.Image")));
			this.pic_Send.Location = new System.Drawing.Point(160, 40);
			this.pic_Send.Size = new System.Drawing.Size(40, 30);
			this.pic_Send.Click += new System.EventHandler(this.pic_Send_Click);
			// 
			// pic_Clear
			// 
			this.pic_Clear.Image = ((System.Drawing.Image)(resources.GetObject("pic_Clear.Image")));
			this.pic_Clear.Location = new System.Drawing.Point(200, 40);
			this.pic_Clear.Size = new System.Drawing.Size(40, 30);
			this.pic_Clear.Click += new System.EventHandler(this.pic_Clear_Click);
			// 
			// pic_Delete
			// 
			this.pic_Delete.Image = ((System.Drawing.Image)(resources.GetObject("pic_Delete.Image")));
			this.pic_Delete.Location = new System.Drawing.Point(0, 275);
			this.pic_Delete.Size = new System.Drawing.Size(15, 15);
			this.pic_Delete.Click += new System.EventHandler(this.pic_Delete_Click);
			// 
			// lbl_Total
			// 
			this.lbl_Total.Location = new System.Drawing.Point(15, 275);
			this.lbl_Total.Size = new System.Drawing.Size(15, 15);
			this.lbl_Total.Text = "共";
			// 
			// lbl_DishCount
			// 
			this.lbl_DishCount.Location = new System.Drawing.Point(25, 275);
			this.lbl_DishCount.Size = new System.Drawing.Size(20, 15);
			this.lbl_DishCount.Text = "0";
			this.lbl_DishCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbl_Dish
			// 
			this.lbl_Dish.Location = new System.Drawing.Point(45, 275);
			this.lbl_Dish.Size = new System.Drawing.Size(15, 15);
			this.lbl_Dish.Text = "道";
			// 
			// lbl_TotalPriceValue
			// 
			this.lbl_TotalPriceValue.Location = new System.Drawing.Point(80, 275);
			this.lbl_TotalPriceValue.Size = new System.Drawing.Size(90, 15);
			this.lbl_TotalPriceValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbl_OrderStatus
			// 
			this.lbl_OrderStatus.Location = new System.Drawing.Point(195, 275);
			this.lbl_OrderStatus.Size = new System.Drawing.Size(45, 15);
			// 
			// lbl_Yuan
			// 
			this.lbl_Yuan.Location = new System.Drawing.Point(170, 275);
			this.lbl_Yuan.Size = new System.Drawing.Size(15, 15);
			this.lbl_Yuan.Text = "元";
			// 
			// listView_OrderDetail
			// 
			this.listView_OrderDetail.Columns.Add(this.Head_DishName);
			this.listView_OrderDetail.Columns.Add(this.Head_DishPrice);
			this.listView_OrderDetail.Columns.Add(this.Head_DishQuantity);
			this.listView_OrderDetail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_OrderDetail.Location = new System.Drawing.Point(0, 70);
			this.listView_OrderDetail.Size = new System.Drawing.Size(240, 195);
			this.listView_OrderDetail.View = System.Windows.Forms.View.Details;
			// 
			// Head_DishName
			// 
			this.Head_DishName.Text = "   菜    名   ";
			this.Head_DishName.Width = 120;
			// 
			// Head_DishPrice
			// 
			this.Head_DishPrice.Text = "单价";
			this.Head_DishPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Head_DishPrice.Width = 70;
			// 
			// Head_DishQuantity
			// 
			this.Head_DishQuantity.Text = "数量";
			this.Head_DishQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Head_DishQuantity.Width = 40;
			// 
			// pic_Delay
			// 
			this.pic_Delay.Image = ((System.Drawing.Image)(resources.GetObject("pic_Delay.Image")));
			this.pic_Delay.Location = new System.Drawing.Point(195, 10);
			this.pic_Delay.Size = new System.Drawing.Size(42, 27);
			this.pic_Delay.Click += new System.EventHandler(this.pic_Delay_Click);
			// 
			// TableDetail
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.ControlBox = false;
			this.Controls.Add(this.lbl_Total);
			this.Controls.Add(this.lbl_TotalPriceValue);
			this.Controls.Add(this.pic_Delay);
			this.Controls.Add(this.listView_OrderDetail);
			this.Controls.Add(this.pic_Delete);
			this.Controls.Add(this.lbl_Yuan);
			this.Controls.Add(this.lbl_OrderStatus);
			this.Controls.Add(this.lbl_Dish);
			this.Controls.Add(this.lbl_DishCount);
			this.Controls.Add(this.pic_Order);
			this.Controls.Add(this.cb_Count);
			this.Controls.Add(this.lbl_Count);
			this.Controls.Add(this.lbl_TableNameValue);
			this.Controls.Add(this.lbl_TableName);
			this.Controls.Add(this.pic_Title);
			this.Controls.Add(this.pic_Tranlate);
			this.Controls.Add(this.pic_Search);
			this.Controls.Add(this.pic_Hasten);
			this.Controls.Add(this.pic_Send);
			this.Controls.Add(this.pic_Clear);
			this.Text = "星禾无线餐饮";
			this.Load += new System.EventHandler(this.TableDetail_Load);

		}
		#endregion

		#region 点菜事件
		private void pic_Order_Click(object sender, System.EventArgs e)
		{
			// The head count is saved into OrderObj so that it survives the switch to
			// DishNameSelect.
			if(cb_Count.Text!="")
			{
				CData.OrderObj.PersonCount = Convert.ToInt32(cb_Count.Text);
			}

			DishNameSelect diahname = new DishNameSelect();
			diahname.Show();
			this.Close();
		}
		#endregion

		#region 上菜事件
		private void pic_Send_Click(object sender, System.EventArgs e)
		{
			PickInformation();

			if(!CheckDishDelay())
			{
				return;
			}

			DataSet tempDataSet;
			tempDataSet = new DataSet();

			// An OrderID of 0 means the order has not been saved yet. All rows are sent, with
			// checked rows marked Printed and unchecked rows marked Prepared.
			if(CData.OrderObj.OrderID==0)
			{
				#region  下订单
				//设置订单状态为正在等待
				CData.OrderObj.OrderStatus = new WDSWebService.strucOrderStatus();
				CData.OrderObj.OrderStatus.OrderStatusID = Convert.ToInt32(WDSWebService.enumOrderStatus.Waiting);

				for (int i=0;i<CData.DataTableOrderDetail.Rows.Count;i++)
				{
					if(listView_OrderDetail.Items[i].Checked)
					{
						CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"] = Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Printed);
					}
					else
					{
						CData.DataTableOrderDetail.Rows[i]["OrderDetailStatusID"] = Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Prepared);						
					}
				}

				// Tables.Add makes this new DataSet the owner of the shared CData detail table.
				tempDataSet.Tables.Add(CData.DataTableOrderDetail);

				Link.GetLink().AddNewOrder(CData.OrderObj,tempDataSet);
				#endregion
			}
			else
			{
				#region 发送已勾选的菜品
				// For an existing order, only the checked rows are copied into a schema clone,
				// marked Printed, and sent through DelayToPrint. Unchecked rows are not sent.
				DataTable tempOrderDetail=CData.DataTableOrderDetail.Clone();
				DataView Dview=CData.DataTableOrderDetail.DefaultView;
				// Dview[i] is read at the same index as Rows[i] and list item i.
				for (int i=0;i<CData.DataTableOrderDetail.Rows.Count;i++)
				{
					if(listView_OrderDetail.Items[i].Checked)
					{
						DataRow dr;
						dr=tempOrderDetail.NewRow();
						dr["DishID"]=Dview[i]["DishID"];
						dr["DishName"]=Dview[i]["DishName"];
						dr["DishQuantity"]=Dview[i]["DishQuantity"];
						dr["DishPrice"]=Dview[i]["DishPrice"];
						dr["DishTotalPrice"]=Dview[i]["DishTotalPrice"];
						dr["DishClassID"]=Dview[i]["DishClassID"];
						dr["DishCookTypeID"]=Dview[i]["DishCookTypeID"];
						dr["DishCookTypeName"]=Dview[i]["DishCookTypeName"];
						dr["DishTasteID"]=Dview[i]["DishTasteID"];
						dr["DishTasteName"]=Dview[i]["DishTasteName"];
						dr["OrderDetailStatusID"]=Convert.ToInt32(WDSWebService.enumOrderDetailStatus.Printed);
						dr["OrderDetailStatusCode"]=Dview[i]["OrderDetailStatusCode"];
						dr["OrderDetailStatusName"]=Dview[i]["OrderDetailStatusName"];
						dr["CustomerRequire"]=Dview[i]["CustomerRequire"];
						dr["OrderDetailTime"]=Dview[i]["OrderDetailTime"];
						tempOrderDetail.Rows.Add(dr);
					}
				}


				DataSet tempSet=new DataSet();
				tempSet.Tables.Add(tempOrderDetail);
				Link.GetLink().DelayToPrint(CData.OrderObj,tempSet);
				#endregion
			}
			//设置桌台为满台状态

			Link.GetLink().FullTable(CData.TableObj.TableID);

			MessageBox.Show("菜单发送成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);

			// Shared order state is cleared before returning to the table list, so the next table
			// starts empty.
			CData.ClearData();
			ShowTableList();
		}
		#endregion

		#region 清台事件
		private void pic_Clear_Click(object sender, System.EventArgs e)
		{
			// Clearing happens only after a Yes answer; it passes both the table ID and the
			// current order ID.
			if(MessageBox.Show("你确定要清台吗？","提示！",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1)==DialogResult.Yes)
			{
				Link.GetLink().ClearTable(CData.TableObj.TableID,CData.OrderObj.OrderID);

				CData.ClearData();
				ShowTableList();
			}
		}
		#endregion

		#region 查单事件
		private void pic_Search_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("试用版不支持查单！", "注意！", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}
		#endregion

		#region 催菜事件
		private void pic_Hasten_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("试用版不支持催菜！", "注意！" ,MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
		}
		#endregion

		#region 成单默认成为放台,手动成单
		private void pic_Tranlate_Click(object sender, System.EventArgs e)
		{
			// Unlike the other exits, CData is not cleared here. OrderObj and DataTableOrderDetail
			// therefore carry over, and the next TableDetail load sees Translate and runs
			// CombineOrder or TranslateOrder for the chosen table.
			CData.TableAction=Convert.ToInt32(enumTableAction.Translate);
			Link.GetLink().ClearTable(CData.TableObj.TableID,CData.OrderObj.OrderID);

			PickInformation();

			ShowTableList();
		}
		#endregion

		#region 删除事件
		private void pic_Delete_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("试用版不支持删除！", "注意！", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}
		#endregion

		#region 任务事件

		#region 大屏显示
		private void pic_Delay_Click(object sender, System.EventArgs e)
		{
			// The order is sent only when the list has items, but the state is cleared and the
			// table list shown in every case.
			if(listView_OrderDetail.Items.Count!=0)
			{
				this.PickInformation();
				// A DataTable can belong to only one DataSet. If it already has one, that DataSet
				// is passed as it is instead of adding the table to a new one.
				if(CData.DataTableOrderDetail.DataSet==null)
				{
					DataSet tempDataSet;
					tempDataSet = new DataSet();
					tempDataSet.Tables.Add(CData.DataTableOrderDetail);
					Link.GetLink().DelayOrder(CData.OrderObj,tempDataSet);
				}
				else
				{
					Link.GetLink().DelayOrder( CData.OrderObj , CData.DataTableOrderDetail.DataSet );
				}
			}

			CData.ClearData();
			ShowTableList();	
		}
		#endregion

		#endregion

		#region 获取桌台列表
		private void GetTableList()
		{
			WDSWebService.WDSWebServiceManage tempWebService = new WDSWebService.WDSWebServiceManage();
			// Replaces the cached table list that InitialPage reads; a new service proxy is
			// created on each call.
			CData.DataTableTable = tempWebService.GetTableListByStatus(0,0).Tables[0];
		}
		#endregion
	}
}
