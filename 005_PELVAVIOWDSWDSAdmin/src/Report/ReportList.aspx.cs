/*
 * Report menu page. After the login check and a Read privilege check on the Report resource, it
 * shows a report page in an iframe, DailyBill.aspx on first load. The four image buttons each
 * switch the iframe's source to another report page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// ReportList 的摘要说明。
	/// </summary>
	public class ReportList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_DailyBill;
		protected System.Web.UI.WebControls.ImageButton cmd_Customer;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton cmd_DailyMoney;
		protected System.Web.UI.WebControls.ImageButton cmd_Dish;
		protected System.Web.UI.HtmlControls.HtmlGenericControl iframe_Detail;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//检察登录状态和权限
			if(Session["UserID"]!=null)
			{
				// CheckPrivilege reads the user ID from ViewState, so it must be stored here
				// before the check is made.
				ViewState["UserID"]=Session["UserID"];
				// This expects the LogonInfo cookie to be present for a logged-in user.
				ViewState["LoginName"]=Request.Cookies["LogonInfo"]["LoginName"];

				// A refused check sends the user to the main form instead of the report menu.
				if(!CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation.Read, PELVAVIO.Common.UserSystem.enumResource.Report))
				{
					//没有权限
					Response.Redirect("../Main/MainForm.aspx");
				}			
			}
			else
			{
				//未登录
				Response.Redirect("../Default.aspx");
			}

			if(!Page.IsPostBack)
			{
				// Set only on first load; on postbacks the button handlers choose the source.
				iframe_Detail.Attributes["src"]="DailyBill.aspx";
			}
		}

		/// <summary>
		/// 判断权限
		/// </summary>
		/// <param name="Operation">操作</param>
		/// <param name="Reousrce">资源</param>
		/// <returns></returns>
		private bool CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation Operation, PELVAVIO.Common.UserSystem.enumResource Reousrce)
		{
			// Asks CUserSystem about the ViewState UserID. On refusal it writes an alert script
			// into the response and returns false.
			PELVAVIO.Common.UserSystem.CUserSystem objUserSys=new PELVAVIO.Common.UserSystem.CUserSystem();
			if(!objUserSys.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]), Operation, Reousrce))
			{
				Response.Write("<script>alert('没有权限！');</script>");
				return false;
			}
			return true;
		}

		#region Web Form Designer generated code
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
			this.cmd_DailyBill.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_DailyBill_Click);
			this.cmd_Customer.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Customer_Click);
			this.cmd_DailyMoney.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_DailyMoney_Click);
			this.cmd_Dish.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Dish_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Each button handler only swaps the iframe source to its report page.
		/// </summary>
		private void cmd_DailyBill_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"]="DailyBill.aspx";
		}

		private void cmd_Customer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"]="DailyCustomerNumber.aspx";
		}

		private void cmd_DailyMoney_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"]="DailyMoney.aspx";
		}

		private void cmd_Dish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"]="DailyDish.aspx";
		}

	}
}
