/*
 * Shows orders in a paged DataGrid with filters for status, area, table and day. The first request
 * checks the session and the Read privilege, fills the filter drop-downs and stores a match-all
 * filter. LoadData fetches the whole order table on every call and applies ViewState["Filter"] as
 * a DataView RowFilter. It then binds the grid, adds client scripts to each row's buttons and
 * updates the pager controls. The pager buttons change CurrentPageIndex and call LoadData again.
 * Search rebuilds the filter and returns to the first page. The delete handler checks the Delete
 * privilege before calling the manager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.Common.UserSystem;


namespace PELVAVIO.WDS.WDSAdmin.Order
{
	/// <summary>
	/// Order 的摘要说明。
	/// </summary>
	public class OrderList : Page
	{
		protected System.Web.UI.WebControls.DataGrid dg_Order;
		protected System.Web.UI.WebControls.Label lbl_NoItem;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.WebControls.Label lbl_OrderCount;
		protected System.Web.UI.WebControls.DropDownList drp_OrderStatus;
		protected System.Web.UI.WebControls.DropDownList drp_Area;
		protected System.Web.UI.WebControls.DropDownList drp_Table;
		protected System.Web.UI.WebControls.TextBox txt_Time;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		/// <summary>
		/// One manager instance per request, used for the lists, the order table and deletes.
		/// </summary>
		private CWDSManage WDSManage = new CWDSManage();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于初始化页面的用户代码
			if ( !Page.IsPostBack )
			{
				//检查合法性
				if  ( Session["UserID"] != null )
				{
					// CheckPrivilege reads the user ID from ViewState. The LoginName line needs
					// the LogonInfo cookie that the login page writes.
					ViewState["UserID"] = Session["UserID"]; 
					ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];

					if( !CheckPrivilege(enumOperation.Read , enumResource.Order ) )
					{
						Response.Redirect("../Main/MainForm.aspx");
					}
				}
				else
				{
					Response.Redirect("../Default.aspx");
				}

				//赋初值
				InitialPage();
				// An always-true expression, so every later condition can be appended as " AND
				// ...".
				ViewState["Filter"] = " 2>1 ";
				LoadData();
			}

		}

		#region 权限操作方法
		
		/// <summary>
		/// 根据传来的操作及资源类型判断权限
		/// </summary>
		/// <param name="Operation"></param>
		/// <param name="Reousrce"></param>
		/// <returns></returns>
		private bool CheckPrivilege( enumOperation Operation , enumResource Reousrce )
		{
			// On failure an alert script is written to the response before false is returned.
			CUserSystem wUserSystem = new CUserSystem();
			if( !wUserSystem.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]) , 
				Operation , Reousrce))
			{
				Response.Write("<script>alert('没有权限！');</script>");
				return false;
			}
			else
				return true;
		}

		#endregion

		/// <summary>
		/// 初始化界面
		/// </summary>
		private void InitialPage()
		{
			drp_OrderStatus.DataSource = WDSManage.GetOrderStatusList();
			drp_OrderStatus.DataTextField = "OrderStatusName";
			drp_OrderStatus.DataValueField = "OrderStatusID";
			drp_OrderStatus.DataBind();
			// The "0" item means no choice; cmd_Search_Click skips any filter whose value is "0".
			drp_OrderStatus.Items.Insert( 0 , new ListItem("-请选择-" , "0"));

			drp_Area.DataSource = WDSManage.GetUserAreaList();
			drp_Area.DataTextField = "AreaName";
			drp_Area.DataValueField = "AreaID";
			drp_Area.DataBind();
			drp_Area.Items.Insert( 0 , new ListItem("-请选择-" , "0"));

			// Both arguments are UndefineNumber here. drp_Area_SelectedIndexChanged passes an area
			// ID as the second argument to narrow the list.
			drp_Table.DataSource = WDSManage.GetTableListByStatus(
				CCommonDeclare.UndefineNumber , CCommonDeclare.UndefineNumber);
			drp_Table.DataTextField = "TableName";
			drp_Table.DataValueField = "TableID";
			drp_Table.DataBind();
			drp_Table.Items.Insert( 0 , new ListItem("-请选择-" , "0"));
		}

		/// <summary>
		/// 设置并进行数据的载入
		/// </summary>
		private void LoadData()
		{
			// The count label is set before the filter is applied, so it shows the number of all
			// orders, not the filtered ones.
			DataTable wOrderList = WDSManage.GetOrderList();
			DataView wDataView = wOrderList.DefaultView;
			lbl_OrderCount.Text = wDataView.Count.ToString();

			if( ViewState["Filter"] != null)
			{
				wDataView.RowFilter = ViewState["Filter"].ToString();
			}

			dg_Order.DataSource = wDataView;
			// DefineDataGrid and ShowDataGridInformation read the grid's items and page count, so
			// they must run after this bind.
			dg_Order.DataBind();
			DefineDataGrid();
			ShowDataGridInformation();
		}

		/// <summary>
		/// 设置编辑、修改操作，绑定事件等
		/// </summary>
		private void DefineDataGrid()
		{
			// Items.Count is the number of rows on the current page only.
			if( dg_Order.Items.Count == 0)
			{
				dg_Order.Visible = false;
				lbl_NoItem.Visible = true;
			}
			else
			{
				dg_Order.Visible = true;
				lbl_NoItem.Visible = false;

				for( int i = 0; i < dg_Order.Items.Count; i++)
				{
					ImageButton wImageButton;
					// Cells[0].Text is used as the OrderID in both dialog URLs below.
					wImageButton = (ImageButton)dg_Order.Items[i].FindControl("cmd_Delete");
					// When confirm returns false, the click does not post back, so no delete runs.
					wImageButton.Attributes.Add("onclick","return confirm('您确定要删除吗？');");
					wImageButton = (ImageButton)dg_Order.Items[i].FindControl("cmd_Edit");
					wImageButton.Attributes.Add("onclick","window.showModalDialog('../Bill/BillDetail.aspx?OrderID="
						+ dg_Order.Items[i].Cells[0].Text 
						+"' , null , 'dialogHeight: 400px; dialogWidth: 400px; center: Yes; help: no; resizable: no; status: no');");

					LinkButton wLinkButton;
					wLinkButton = (LinkButton)dg_Order.Items[i].FindControl("cmd_OrderDetail");
					wLinkButton.Attributes.Add("onclick","window.showModalDialog('ServingOrder.aspx?OrderID="
						+ dg_Order.Items[i].Cells[0].Text 
						+"' , null , 'dialogHeight: 400px; dialogWidth: 400px; center: Yes; help: no; resizable: no; status: no');");
				}
			}
		}

		/// <summary>
		/// 变换页面显示信息
		/// </summary>
		private void ShowDataGridInformation()
		{	
			lbl_TotalPage.Text = dg_Order.PageCount.ToString();
			// CurrentPageIndex is zero-based, so index 0 is shown as page 1.
			lbl_NowPage.Text = Convert.ToString (dg_Order.CurrentPageIndex + 1);

			// A single-page result disables all four buttons first; the two checks below then set
			// each end's buttons again by position.
			if (dg_Order.PageCount == 1)
			{
				cmd_First.CssClass = "ImgDisable";
				cmd_First.Enabled = false;
				cmd_Pre.CssClass = "ImgDisable";
				cmd_Pre.Enabled = false;
				cmd_Next.CssClass = "ImgDisable";
				cmd_Next.Enabled = false;
				cmd_Last.CssClass = "ImgDisable";
				cmd_Last.Enabled = false;
			}
			else
			{
				cmd_First.CssClass = "";
				cmd_First.Enabled = true;
				cmd_Pre.CssClass = "";
				cmd_First.Enabled = true;
				cmd_Next.CssClass = "";
				cmd_First.Enabled = true;
				cmd_Last.CssClass = "";
				cmd_First.Enabled = true;
			}

			// On the first page, the First and Previous buttons are disabled.
			if( dg_Order.CurrentPageIndex == 0 )
			{
				cmd_First.CssClass = "ImgDisable";
				cmd_First.Enabled = false;
				cmd_Pre.CssClass = "ImgDisable";
				cmd_Pre.Enabled = false;
			}
			else
			{
				cmd_First.CssClass = "";
				cmd_Pre.Enabled = true;
				cmd_Pre.CssClass = "";
				cmd_Pre.Enabled = true;
			}

			// With PageCount 3 and index 2, the Next and Last buttons are disabled.
			if( dg_Order.CurrentPageIndex == dg_Order.PageCount - 1 )
			{
				cmd_Next.CssClass = "ImgDisable";
				cmd_Next.Enabled = false;
				cmd_Last.CssClass = "ImgDisable";
				cmd_Last.Enabled = false;
			}
			else
			{
				cmd_Next.CssClass = "";
				cmd_Next.Enabled = true;
				cmd_Last.CssClass = "";
				cmd_Last.Enabled = true;
			}

		}

		/// <summary>
		/// 检查删除是否会造成页面为空
		/// </summary>
		private void CheckDelete()
		{
			// Deleting the only row of a later page would leave it empty. For example, one row on
			// page 3 moves the index from 2 to 1.
			if( dg_Order.Items.Count == 1 && dg_Order.CurrentPageIndex != 0)
			{
				dg_Order.CurrentPageIndex -= 1;
			}
		}

		#region Web 窗体设计程序生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计程序所必需的。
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
			drp_Area.SelectedIndexChanged += new System.EventHandler(drp_Area_SelectedIndexChanged);
			cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(cmd_Search_Click);
			cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Each pager handler sets CurrentPageIndex and then re-binds through LoadData.
			dg_Order.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( dg_Order.CurrentPageIndex > 0)
			{
				dg_Order.CurrentPageIndex -= 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( dg_Order.CurrentPageIndex < dg_Order.PageCount - 1 )
			{
				dg_Order.CurrentPageIndex += 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Uses the PageCount from the grid's state on this postback.
			dg_Order.CurrentPageIndex = dg_Order.PageCount - 1;
			LoadData();
		}

		private void drp_Area_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing the "0" item leaves the table list as it was.
			if( drp_Area.SelectedValue != "0")
			{
				drp_Table.DataSource = WDSManage.GetTableListByStatus(CCommonDeclare.UndefineNumber , 
					Convert.ToInt32(drp_Area.SelectedValue));
				drp_Table.DataTextField = "TableName";
				drp_Table.DataValueField = "TableID";
				drp_Table.DataBind();
				drp_Table.Items.Insert( 0 , new ListItem("-请选择-" , "0"));

			}
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The filter is rebuilt from scratch on each search rather than added to the previous
			// one.
			ViewState["Filter"] = "2>1";
			if( drp_OrderStatus.SelectedValue != "0")
			{
				// Convert.ToInt32 keeps only a number in the appended expression.
				ViewState["Filter"] = ViewState["Filter"] + 
					" AND OrderStatusID = " + Convert.ToInt32(drp_OrderStatus.SelectedValue);
			}
			if( drp_Area.SelectedValue != "0")
			{
				ViewState["Filter"] = ViewState["Filter"] + 
					" AND AreaID = " + Convert.ToInt32(drp_Area.SelectedValue);
			}
			if( drp_Table.SelectedValue != "0")
			{
				ViewState["Filter"] = ViewState["Filter"] + 
					" AND TableID = " + Convert.ToInt32(drp_Table.SelectedValue);
			}
			if( txt_Time.Text.Trim() != "")
			{
				// Doubling single quotes keeps the text inside the quoted literal. An input x
				// gives "OrderTime > 'x 00:00' AND OrderTime < 'x 23:59'".
				string wTime = txt_Time.Text.Trim().Replace("'", "''");
				ViewState["Filter"] = ViewState["Filter"] + 
					" AND OrderTime > '" + wTime + " 00:00' AND OrderTime < '" 
					+ wTime + " 23:59'";
			}
			// The filtered result may have fewer pages, so the grid returns to the first page.
			dg_Order.CurrentPageIndex = 0;
			LoadData();
		}

		#region 改变列表的方法

		// 订单修改响应函数
		public void dg_Order_Edit(Object source, DataGridCommandEventArgs e)
		{
			
			// The Edit and Update handlers only re-bind the grid.
			LoadData();
		}

		/// <summary>
		/// 删除订单
		/// </summary>
		public void dg_Order_Delete(Object source, DataGridCommandEventArgs e)
		{
			if( CheckPrivilege(enumOperation.Delete , enumResource.Order ) )
			{
				// The order ID is taken from the grid's DataKeys for the clicked row.
				WDSManage.DeleteOrder(
					Convert.ToInt32(dg_Order.DataKeys[e.Item.ItemIndex]));
			}
			// Runs whether or not the privilege check passed.
			CheckDelete();
			LoadData();
		}

		// 订单更新响应函数
		public void dg_Order_Update(Object source, DataGridCommandEventArgs e)
		{
			LoadData();
		}

		#endregion
	}
}
