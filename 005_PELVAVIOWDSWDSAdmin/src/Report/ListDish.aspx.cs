/*
 * Shows one order's time, table name and detail rows for the OrderID given in the query string.
 * Page_Load stores that ID in ViewState on the first request, and LoadOrderDetail reads it from
 * there to fetch the order header and its detail list through CWDSManage. Every response is marked
 * not cacheable.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using PELVAVIO.WDS.WDSManage;
	using PELVAVIO.WDS.Common;

	public class ListDish : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_OrderTime;
		protected System.Web.UI.WebControls.Label lbl_TableName;
		protected System.Web.UI.WebControls.DataGrid dg_OrderDetailWait;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if (! Page.IsPostBack)
			{
				// A missing OrderID converts to 0. Keeping the ID in ViewState lets postbacks
				// reuse it without the query string.
				ViewState["OrderID"] = Convert.ToInt32(Request.QueryString["OrderID"]);			
				LoadOrderDetail();
			}
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
		}
		
		private void LoadOrderDetail()
		{
			CWDSManage cWDSManage = new CWDSManage(); 
			
			if (ViewState["OrderID"]!=null)
			{
				structOrder oOrder = cWDSManage.GetOrderDetailByOrderID(Convert.ToInt32(ViewState["OrderID"]));
				// The header labels and OrderStatusID are set only when the lookup returns a
				// non-zero OrderID, while the detail grid below is bound either way.
				if(oOrder.OrderID !=0)
				{
					//装入桌位数据
					lbl_OrderTime.Text=oOrder.OrderTime;
					lbl_TableName.Text=oOrder.TableName;
					ViewState["OrderStatusID"] = oOrder.OrderStatus.OrderStatusID;
				}
			}

			if (ViewState["OrderID"]!=null)
			{
				//获取排队菜单数据
				DataTable dtOrderDetail=cWDSManage.GetOrderDetailList(Convert.ToInt32(ViewState["OrderID"]));
				DataView dvOrderDetail=dtOrderDetail.DefaultView;
				dg_OrderDetailWait.DataSource=dvOrderDetail;
				dg_OrderDetailWait.DataBind(); 
			}
		}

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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
