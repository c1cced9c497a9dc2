/*
 * Backup page that sends a server name and password to CWDSManage.BackupDB and reports the result
 * through a JavaScript alert written into the response. A browser confirm prompt runs before the
 * backup postback.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.WDSManage;


namespace PELVAVIO.WDS.WDSAdmin.SystemSet
{
	public class DataBaseBR : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_ServerName;
		protected System.Web.UI.WebControls.ImageButton cmd_Backup;
		protected System.Web.UI.WebControls.TextBox txt_Password;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_ServerName;
	
		private CWDSManage WDSManage=new CWDSManage();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// The inline handler returns the confirm result, so choosing cancel stops the postback
			// and no backup is attempted.
			cmd_Backup.Attributes.Add("onclick" , "return confirm('您确定要备份数据库吗？');");
		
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
			this.cmd_Backup.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Backup_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_Backup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Relies on rfv_ServerName, so an empty server name never reaches BackupDB.
			if(!Page.IsValid) return;
			// The server name is trimmed but the password is passed exactly as typed.
			if(WDSManage.BackupDB(txt_ServerName.Text.Trim() , txt_Password.Text))
				Response.Write("<script>alert('备份成功！');</script>");
			else
				Response.Write("<script>alert('备份失败！');</script>");
		}

		/// <summary>
		/// Calls RestoreDB with the same two inputs and reports the boolean outcome as an alert.
		/// </summary>
		private void cmd_Restore_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(WDSManage.RestoreDB(txt_ServerName.Text.Trim() , txt_Password.Text))
				Response.Write("<script>alert('恢复成功！');</script>");
			else
				Response.Write("<script>alert('恢复失败！');</script>");
		}
	}
}
