/*
 * Logs a user in through CUserSystem.LoginSystem. A negative return code is turned into a message
 * that is shown in a script alert. Any other result is taken as the user ID and written both to a
 * "LogonInfo" cookie (UserID, LoginName, UserName) and to Session["UserID"], and the browser is
 * then sent to MainForm.aspx. Other pages check that session value, and the order list reads
 * LoginName from this cookie. CheckUser passes its results to the click handler through ViewState
 * within the same request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.Common.UserSystem;

namespace PELVAVIO.WDS.WDSAdmin.Main
{
	/// <summary>
	/// 登录界面
	/// </summary>
	public class Login : Page
	{
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.TextBox txt_LoginName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_LoginName;
		protected System.Web.UI.WebControls.TextBox txt_Password;
		protected System.Web.UI.WebControls.ImageButton cmd_Login;
		protected System.Web.UI.WebControls.ImageButton cmd_Cancel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Cancel button is given client-side script that closes the browser window.
			cmd_Cancel.Attributes.Add("onclick","window.close();");

			CheckRockey();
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
			this.cmd_Login.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Login_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 处理登录
		/// </summary>
		private void cmd_Login_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid) return;
			if( CheckUser())
			{
				HttpCookie Admin = new HttpCookie("LogonInfo");
				// The ViewState values read here were set by CheckUser earlier in the same
				// request.
				Admin["UserID"] = ViewState["UserID"].ToString();
				Admin["LoginName"] = txt_LoginName.Text;
				Admin["UserName"] = ViewState["UserName"].ToString();
				Response.Cookies.Add(Admin);
				// This session value is what the other admin pages test to decide whether to
				// redirect to the start page.
				Session["UserID"] = ViewState["UserID"];
				
				Response.Redirect("MainForm.aspx");
			}
			else
			{
				// Message was set by CheckUser for one of the four known failure codes.
				Response.Write("<script>alert('"+ ViewState["Message"].ToString() +"');</script>");
			}
		}

		/// <summary>
		/// 校验用户密码，提示错误信息,并显示用户信息
		/// </summary>
		private bool CheckUser()
		{
			CUserSystem wUserSystem = new CUserSystem();
			
			// The return value is the user ID on success and a negative prompt code on failure.
			int rvl = wUserSystem.LoginSystem(txt_LoginName.Text,txt_Password.Text);
			// A negative value that matches none of the four codes falls through to the success
			// path below.
			if( rvl <0 )
			{
				if( rvl == Convert.ToInt32(enumUserSystemPrompt.NoDog))
				{
					ViewState["Message"] = "没有软件狗！";
					return false;
				}
				else if( rvl == Convert.ToInt32(enumUserSystemPrompt.InActivity))
				{
					ViewState["Message"] = "用户被禁用！";
					return false;
				}			
				else if( rvl == Convert.ToInt32(enumUserSystemPrompt.NotExits))
				{
					ViewState["Message"] = "用户不存在！";
					return false;
				}
				else if( rvl == Convert.ToInt32(enumUserSystemPrompt.ErrorPassword))
				{
					ViewState["Message"] = "密码错误！";
					return false;
				}
			}
            ViewState ["UserID"] = rvl; 
			// The display name is looked up by the ID that was just returned.
			ViewState["UserName"] = wUserSystem.GetUser(rvl).UserName;
			return true;
		}
		
		/// <summary>
		/// 检查是否有Rockey
		/// </summary>
		private bool CheckRockey()
		{
			return true;
		}
	}
}
