/*
 * On the first request, checks that a user is logged in and holds the Add privilege on Bill. A
 * user without the privilege is redirected to the main form, and a user without a session is sent
 * to the login page. Postbacks skip these checks.
 */
using System;

namespace PELVAVIO.WDS.WDSAdmin.Bill
{
	/// <summary>
	/// BillList 的摘要说明。
	/// </summary>
	public class BillList : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack) 
			{
				if(Session["UserID"] != null )
				{
					// The id is stored before CheckPrivilege because that method reads it from
					// ViewState.
					this.ViewState["UserID"] = Session["UserID"];
					this.ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];
					if(!CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation.Add , PELVAVIO.Common.UserSystem.enumResource.Bill))
					{
						//返回
						Response.Redirect("../Main/MainForm.aspx");
						return;
					}
				}
				else
				{
					//跳转到登录界面
					Response.Redirect("../Default.aspx");
				}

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
			int userID = Convert.ToInt32(this.ViewState["UserID"]);
			// On failure, the alert script is written to the response and false is returned; the
			// caller then redirects.
			if(!UserSystem.CheckPrivilege(userID,Operation,Reousrce))
			{
				this.Response.Write("<script>alert('没有权限！');</script>");
				return false;
			}
			return true;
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
		private PELVAVIO.WDS.WDSManage.CWDSManage WDSManage = new PELVAVIO.WDS.WDSManage.CWDSManage();
	}
}
