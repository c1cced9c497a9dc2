/*
 * Shows one order's header and its detail lines, and lets staff serve or return those lines one at
 * a time. Page_Load checks that the session user holds the Add right on orders. On first load it
 * stores OrderID from the query string in ViewState and calls LoadData. LoadOrder fills the labels
 * and keeps OrderStatusID in ViewState. LoadOrderDetail then uses that ID to set up the per-row
 * buttons, so the two must run in that order. The serve and return handlers change one line,
 * reload, and mark the order complete once the waiting grid comes back empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.Common.UserSystem;

using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;

namespace PELVAVIO.WDS.WDSAdmin.Order
{
	/// <summary>
	/// ServingOrder 的摘要说明。
	/// </summary>
	public class ServingOrder : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_TableName;
		protected System.Web.UI.WebControls.Label lbl_OrderTime;
		protected System.Web.UI.WebControls.Label lbl_OrderStatus;
		protected System.Web.UI.WebControls.DataGrid dg_OrderDetailCompleted;
		protected System.Web.UI.WebControls.DataGrid dg_OrderDetailWait;
		protected System.Web.UI.WebControls.ImageButton cmd_Confirm;
		protected System.Web.UI.WebControls.Label lbl_OrderCode;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // ViewState keeps UserID so that CheckPrivilege can still read it on postbacks, which
            // arrive with no query string.
            if (Session["UserID"] != null)
            {
                //得到用户的ID和登陆名
                ViewState["UserID"] = Session["UserID"];
                ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];

                if (!this.CheckPrivilege(enumOperation.Add, enumResource.Order))
                {
                    Response.Redirect("../Main/MainForm.aspx");
                }
            }
            else
            {
                Response.Redirect("../Default.aspx");
            }

            // This runs on every request, postbacks included, so the browser always refetches the
            // page instead of showing a cached state.
            Page.Response.Cache.SetCacheability(HttpCacheability.NoCache);	// 禁止缓存


			if (!Page.IsPostBack)
			{
				// A missing OrderID converts to 0 rather than null, so the later ViewState null
				// checks still pass. A non-numeric value throws.
				ViewState["OrderID"] = Convert.ToInt32(Request.QueryString["OrderID"]);


				//加载数据
				LoadData();
			}
		}

		#region "加载数据"
		private PELVAVIO.WDS.WDSManage.CWDSManage WDSManage = new PELVAVIO.WDS.WDSManage.CWDSManage();

		/// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{
			LoadOrder();

			LoadOrderDetail();
		
		}

		
		private void LoadOrder()
		{
			if (ViewState["OrderID"] != null)
			{
				PELVAVIO.WDS.Common.structOrder Order = WDSManage.GetOrderDetailByOrderID(Convert.ToInt32(ViewState["OrderID"]));

				// An OrderID of 0 is treated as not found. The labels stay empty and OrderStatusID
				// is not stored, so later reads of it convert null to 0.
				if (Order.OrderID !=0)
				{
					this.lbl_TableName.Text = Order.TableName.Trim();
					this.lbl_OrderTime.Text = Order.OrderTime;
					this.lbl_OrderStatus.Text = Order.OrderStatus.OrderStatusName;
					this.lbl_OrderCode.Text = Order.OrderCode;

					ViewState["OrderStatusID"] = Order.OrderStatus.OrderStatusID;
				}
			}
		}
		
		/// <summary>
		/// 加载订单明细
		/// </summary>
		private void LoadOrderDetail()
		{
			if (ViewState["OrderID"] != null)
			{
				DataTable tempTable = WDSManage.GetOrderDetailList(Convert.ToInt32(ViewState["OrderID"]));
				// Both grids share this one view. The waiting grid builds its items at DataBind,
				// so changing RowFilter later affects only the completed grid.
				DataView tempView = tempTable.DefaultView;
				tempView.RowFilter = "OrderDetailStatusID = 3 OR OrderDetailStatusID = 4 OR OrderDetailStatusID = 5";
				this.dg_OrderDetailWait.DataSource = tempView;

				this.dg_OrderDetailWait.DataBind();
		
				//添加退菜确认代码
				for (int i = 0; i < this.dg_OrderDetailWait.Items.Count; i++)
				{
					// Each waiting row's template holds a cmd_Untread button, which gets its
					// client-side click script here.
					ImageButton tempButton = ((ImageButton)this.dg_OrderDetailWait.Items[i].FindControl("cmd_Untread"));

					if (Convert.ToInt32(ViewState["OrderStatusID"]) == Convert.ToInt32(enumOrderStatus.Billed))
					{
						// Returning false from onclick cancels the postback, so a billed order
						// can't be returned from the browser.
						tempButton.Attributes.Add("onclick","alert('已经结账！');return false;");
					}
					else
					{
						tempButton.Attributes.Add("onclick","return confirm('你确定要退菜吗？');");
					}
				}

				if (Convert.ToInt32(ViewState["OrderStatusID"]) == Convert.ToInt32(enumOrderStatus.Billed))
				{
					// Column 3 of the waiting grid is hidden whenever the order is billed.
					dg_OrderDetailWait.Columns[3].Visible = false;
				}


				tempView.RowFilter = "OrderDetailStatusID = 6";
				this.dg_OrderDetailCompleted.DataSource = tempView;
				this.dg_OrderDetailCompleted.DataBind();
			}

		
		}
		#endregion

		#region Web 窗体设计器生成的代码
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
			this.cmd_Confirm.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Confirm_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// DataKeys, indexed by the clicked row's ItemIndex, gives that row's detail ID. The return
		/// only happens when CheckPrivilege confirms the Delete right.
		/// </summary>
		public void dg_OrderDetailWait_Delete(object source, DataGridCommandEventArgs e)
		{
			//检查是否具有权限
			if (this.CheckPrivilege(enumOperation.Delete,enumResource.Order))
			{
				//取消上菜
				int OrderDetailID = Convert.ToInt32(dg_OrderDetailWait.DataKeys[e.Item.ItemIndex]);
				WDSManage.UntreadOrderDetail(OrderDetailID);

				// Reloading before the count check makes Items.Count reflect the lines still
				// waiting after this change.
				LoadData(); //重新载入

				#region 加载后检查对&情况进行完成与此订单有关的操作
				//加载后没有数据表示已经结束
				if (this.dg_OrderDetailWait.Items.Count == 0)
				{
					//修改订单为完成状态
					WDSManage.CompleteServing(Convert.ToInt32(ViewState["OrderID"])); 

					//自动关闭窗口
					Response.Write("<script>window.close();</script>");
				}
				#endregion

			}
		}

		public void dg_OrderDetailWait_Edit(object source, DataGridCommandEventArgs e)
		{
			// This serves the clicked line and then follows the same reload-and-complete steps as
			// the delete handler.
			int OrderDetailID = Convert.ToInt32(dg_OrderDetailWait.DataKeys[e.Item.ItemIndex]);
			WDSManage.ServingOrderDetail(OrderDetailID);
			LoadData(); //重新载入

			#region 加载后检查对&情况进行完成与此订单有关的操作
			//加载后没有数据表示已经结束
			if (this.dg_OrderDetailWait.Items.Count == 0)
			{
				//修改订单为完成状态
				WDSManage.CompleteServing(Convert.ToInt32(ViewState["OrderID"])); 

				//自动关闭窗口
				Response.Write("<script>window.close();</script>");
			}
			#endregion

		}

		private void cmd_Confirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Response.Write("<script>window.close();</script>");
		}

		#region 检查用户是否具有权限
		/// <summary>
		/// Returns the result of the user-system check for the ViewState user. On denial it also
		/// writes an alert script into the response.
		/// </summary>
		private bool CheckPrivilege(enumOperation Operation, enumResource Reousrce)
		{
			CUserSystem UserSystem = new CUserSystem();
			if ( !(UserSystem.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]), Operation, Reousrce)))
			{
				Response.Write( "<script>alert('没有权限！');</script>" );
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion


	}
}
