/*
 * Adds or edits one user in a pop-up window, including the user's roles, organization and
 * organization grade. Page_Load reads UserID and ActionID from the query string and, on the first
 * load, binds the role checkboxes and both organization dropdowns. Modify mode shows the
 * change-password option and loads the existing user, while Add mode opens the password boxes and
 * turns off the compare validators. On OK, PrepareSubmit builds the user record, a role table and
 * an organization table in ViewState. A request with no roles is refused; otherwise AddUser or
 * ModifyUser is called, and Prmopt alerts on a duplicate login name or closes the window.
 */
#region Import System Namespace
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState; 
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using UserSystem = PELVAVIO.Common.UserSystem;
#endregion

namespace PELVAVIO.WDS.WDSAdmin.User
{
	public class UserDetail : System.Web.UI.Page
	{
		#region Add Web Form Designer controls
		protected System.Web.UI.WebControls.TextBox txt_LoginName;
		protected System.Web.UI.WebControls.ImageButton cmd_OK;
		protected System.Web.UI.WebControls.ImageButton cmd_Cancel;
		protected System.Web.UI.WebControls.TextBox txt_Password;
		protected System.Web.UI.WebControls.Label lbl_Password;
		protected System.Web.UI.WebControls.TextBox txt_PasswordAgain;
		protected System.Web.UI.WebControls.TextBox txt_UserName;
		protected System.Web.UI.WebControls.CheckBox ckb_ModifyPassword;
		protected System.Web.UI.WebControls.DropDownList drp_UserType;
		protected System.Web.UI.WebControls.CheckBoxList ckb_Role;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_UserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_LoginName;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_LoginName;
		protected System.Web.UI.WebControls.CompareValidator cv_Password;
		protected System.Web.UI.WebControls.CompareValidator cv_PasswordAgain;
		protected System.Web.UI.WebControls.ValidationSummary vs_All;
		protected System.Web.UI.HtmlControls.HtmlTableRow InputAgain;
		protected System.Web.UI.WebControls.DropDownList drp_Organize;
		protected System.Web.UI.WebControls.DropDownList drp_UserOrganizeGrade;
		protected System.Web.UI.WebControls.DropDownList drp_UserGrade;
		#endregion
		/// <summary>
		/// A single user-system object per page instance serves every user, role and organization
		/// call.
		/// </summary>
		UserSystem.CUserSystem UserManage = new UserSystem.CUserSystem(); 
		#region Define Event 
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Read on every request, so postbacks keep the mode and user from the dialog URL.
			ViewState["ModifyUserID"]	= Request.QueryString["UserID"];
			ViewState["Action"]			= Request.QueryString["ActionID"];
			if(!Page.IsPostBack)
			{
				IntialPage();
				if(Convert.ToInt32(ViewState["Action"]) == Convert.ToInt32(Common.enumAction.Modify))
				{
					ckb_ModifyPassword.Visible = true;
					LoadOldData();
					InputAgain.Visible = true;
					// In Modify mode the repeat-password row is shown and both compare validators
					// are on.
					cv_Password.Enabled = true;
					cv_PasswordAgain.Enabled = true;
				}
				else
				{
					ckb_ModifyPassword.Visible = false;
					txt_Password.Enabled = true;
					txt_PasswordAgain.Enabled = true;
					txt_Password.CssClass = "";
					txt_PasswordAgain.CssClass = "";
					// In Add mode the repeat-password row is hidden and the compare validators are
					// off.
					InputAgain.Visible = false;
					cv_Password.Enabled = false;
					cv_PasswordAgain.Enabled = false;
				}
				// The checkbox click runs the client function ChangePassword().
				ckb_ModifyPassword.Attributes.Add("onclick","ChangePassword();");
			}
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
		}	

		private void IntialPage()
		{
			PrepareRole();
			PrepareOrganize();
			PrepareOrganizeGrade();
		}

		private void PrepareRole()
		{
			ckb_Role.DataSource = UserManage.GetRoleList();
			ckb_Role.DataTextField = "RoleName";
			ckb_Role.DataValueField = "RoleID";
			ckb_Role.DataBind();
		}

		private void PrepareOrganize()
		{
			drp_Organize.DataSource = UserManage.GetOrganizeList();
			drp_Organize.DataTextField = "OrganizeName";
			drp_Organize.DataValueField = "OrganizeID";
			drp_Organize.DataBind();
		}

		private void PrepareOrganizeGrade()
		{
			drp_UserOrganizeGrade.DataSource = UserManage.GetUserOrganizeList();
			drp_UserOrganizeGrade.DataTextField = "UserOrganizeGradeName";
			drp_UserOrganizeGrade.DataValueField = "UserOrganizeGradeID";
			drp_UserOrganizeGrade.DataBind();
		}
		private void LoadOldData()
		{
			
			UserSystem.structUser User= UserManage.GetUser(Convert.ToInt32(ViewState["ModifyUserID"]));
			txt_UserName.Text = User.UserName;
			txt_LoginName.Text = User.LoginName;
			// The previous password is kept only in Session for ModifyUser. The record later saved
			// to ViewState has an empty password.
			Session["OldPassword"] = User.LoginPassword;
			User.LoginPassword = "";
			DataTable dtbUserRole = UserManage.GetUserRole(Convert.ToInt32(ViewState["ModifyUserID"]));
			// Every checkbox whose value equals one of the user's RoleID values is checked.
			for(int i=0;i<dtbUserRole.Rows.Count;i++)
			{
				for(int j=0;j<ckb_Role.Items.Count;j++)
				{
					if(dtbUserRole.Rows[i]["RoleID"].ToString() == ckb_Role.Items[j].Value)
					{
						ckb_Role.Items[j].Selected = true;
					}
				}
			}

			DataTable dtbUserOrganize = UserManage.GetUserOrganize(User.UserID);
			// Only the first organization row is used. With no rows, both dropdowns keep their
			// default selection.
			if(dtbUserOrganize.Rows.Count != 0)
			{
				for(int i=0;i<drp_Organize.Items.Count;i++)
				{
					if(drp_Organize.Items[i].Value == dtbUserOrganize.Rows[0]["OrganizeID"].ToString())
					{
						drp_Organize.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<drp_UserOrganizeGrade.Items.Count;i++)
				{
					if(drp_UserOrganizeGrade.Items[i].Value == dtbUserOrganize.Rows[0]["UserOrganizeGradeID"].ToString())
					{
						drp_UserOrganizeGrade.SelectedIndex = i;
						break;
					}
				}
			}
			
			ViewState["User"] = User;
		}


		private void PrepareSubmit()
		{
			LoadUser();
			LoadRole();
			LoadOrganize();
		}

		private void LoadUser()
		{
			UserSystem.structUser User	= new UserSystem.structUser();
			if(ViewState["User"] != null)
			{
				User = (UserSystem.structUser)ViewState["User"];
			}
			User.LoginName			= txt_LoginName.Text.Trim();
			// Add always takes the typed password. Modify takes it only when the checkbox is
			// ticked; otherwise it sends the fixed text "NoModifyPassword".
			if((Convert.ToInt32(ViewState["Action"]) != Convert.ToInt32(Common.enumAction.Modify))||(ckb_ModifyPassword.Checked == true))
			{
				User.LoginPassword	= txt_Password.Text.Trim();
			}
			else
			{
				User.LoginPassword	= "NoModifyPassword";
			}
			User.UserName			= txt_UserName.Text.Trim();
			ViewState["User"] = User;
		}

		private void LoadRole()
		{
			// Builds a one-column table of the selected role IDs. It is empty when no role is
			// ticked, which cmd_OK_Click refuses.
			DataTable dtbRole = new DataTable();
			dtbRole.Columns.Add("RoleID");
			for(int i=0;i<ckb_Role.Items.Count;i++)
			{
				if(ckb_Role.Items[i].Selected == true)
				{
					DataRow drwNew = dtbRole.NewRow();
					drwNew["RoleID"] = Convert.ToInt32(ckb_Role.Items[i].Value);
					dtbRole.Rows.Add(drwNew);
				}
			}
			ViewState["Role"] = dtbRole;
		}
		private void LoadOrganize()
		{
			// Always holds exactly one row, built from the two dropdown selections.
			DataTable dtbOrganize = new DataTable();
			dtbOrganize.Columns.Add("OrganizeID");
			dtbOrganize.Columns.Add("UserOrganizeGradeID");
			DataRow drwNew = dtbOrganize.NewRow();
			drwNew["OrganizeID"] = Convert.ToInt32(drp_Organize.SelectedValue);
			drwNew["UserOrganizeGradeID"] = Convert.ToInt32(drp_UserOrganizeGrade.SelectedValue);
		    dtbOrganize.Rows.Add(drwNew);
			ViewState["Organize"] = dtbOrganize;
		}

		private void ModifyUser()
		{
			// Relies on Session["OldPassword"], which LoadOldData set when this user was first
			// loaded in Modify mode.
			int nReturnNumber = UserManage.ModifyUser((UserSystem.structUser) ViewState["User"],(DataTable)ViewState["Role"], (DataTable)ViewState["Organize"],Session["OldPassword"].ToString());
			Prmopt(nReturnNumber);
		}

		private void AddUser()
		{
			int nReturnNumber = UserManage.AddUser((UserSystem.structUser) ViewState["User"],(DataTable)ViewState["Role"], (DataTable)ViewState["Organize"]);
			Prmopt(nReturnNumber);
		}


		private void Prmopt(int nReturnNumber)
		{
			// Only a SameLoginName result keeps the window open. Any other result closes it.
			if(nReturnNumber == Convert.ToInt32(UserSystem.enumUserSystemPrompt.SameLoginName))
			{
				Response.Write("<script>alert('存在相同的登录名！');</script>");
				return;
			}
			Response.Write("<script>window.close();</script>");	
		}

		#endregion


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmd_OK.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_OK_Click);
			this.cmd_Cancel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Cancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_OK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid) return;
			PrepareSubmit();
			DataTable dtbRole = (DataTable) ViewState["Role"];
			// At least one role is required. Returning here skips both save paths and leaves the
			// window open.
			if(dtbRole.Rows.Count == 0)
			{
				Response.Write("<script>alert('请选择相应的角色！');</script>");
				return;
			}
			// Any ActionID other than Add, including a missing one, goes to ModifyUser.
			if(Convert.ToInt32(ViewState["Action"]) != Convert.ToInt32(Common.enumAction.Add))
			{
				ModifyUser();
			}
			else
			{
				AddUser();
			}
		}

		private void cmd_Cancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closes the window without saving anything.
			Response.Write("<script>window.close();</script>");
		}


	}
}
