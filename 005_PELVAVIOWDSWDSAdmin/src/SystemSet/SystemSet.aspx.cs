/*
 * A system-settings shell page that shows one settings page at a time inside the iframe_Detail
 * element, with each image button only swapping that element's src to a different .aspx page. On
 * the first request it needs a UserID in session; it copies that ID and the login name from the
 * LogonInfo cookie into view state, then asks CUserSystem whether the user may modify the System
 * resource. A user without a session goes to the default page, and a denied user goes to the main
 * form. Otherwise the area list is the starting page and the user-IP button is hidden.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.Common.UserSystem;

namespace PELVAVIO.WDS.WDSAdmin.SystemSet
{
	public class SystemSet : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlGenericControl iframe_Detail;
		protected System.Web.UI.WebControls.ImageButton cmd_Area;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.WebControls.ImageButton cmd_CookType;
		protected System.Web.UI.WebControls.ImageButton cmd_Taste;
		protected System.Web.UI.WebControls.ImageButton cmd_PayMethod;
		protected System.Web.UI.WebControls.ImageButton cmd_SpecialPay;
		protected System.Web.UI.WebControls.ImageButton cmd_Organize;
		protected System.Web.UI.WebControls.ImageButton cmd_Annulus;
		protected System.Web.UI.WebControls.ImageButton cmd_DataBase;
		protected System.Web.UI.WebControls.ImageButton cmd_UserIPSet;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
	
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
			this.cmd_Area.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Area_Click);
			this.cmd_Print.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Print_Click);
			this.cmd_CookType.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_CookType_Click);
			this.cmd_Taste.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Taste_Click);
			this.cmd_Annulus.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Annulus_Click);
			this.cmd_UserIPSet.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_UserIPSet_Click);
			this.cmd_PayMethod.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_PayMethod_Click);
			this.cmd_SpecialPay.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_SpecialPay_Click);
			this.cmd_Organize.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Organize_Click);
			this.cmd_DataBase.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_DataBase_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Setup runs only on the first request; button postbacks rely on the view state saved
            // here and on the src already rendered.
            if (!this.Page.IsPostBack)
            {
                if (Session["UserID"] != null)
                {
                    // The ID is kept in view state because CheckPrivilege reads it from there, not
                    // from the session.
                    ViewState["UserID"] = Session["UserID"];
                    // The cookie indexers are applied directly, so the LogonInfo cookie is
                    // expected to exist whenever a session user does.
                    ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];
                    if (!CheckPrivilege(enumOperation.Modify, enumResource.System))
                    {
                        // Response.Redirect(string) ends the request, so the iframe setup below
                        // does not run for a denied or session-less user.
                        Response.Redirect("../Main/MainForm.aspx");
                    }
                }
                else
                {
                    Response.Redirect("../Default.aspx");
                }
                // The area list is the default detail page, the same one cmd_Area loads.
                iframe_Detail.Attributes["src"] = "AreaList.aspx";
                // Visible is kept in view state, so the button stays hidden on later postbacks as
                // well.
                cmd_UserIPSet.Visible = false;
            }
		}
        /// <summary>
        /// Returns true when CUserSystem grants Operation on the resource to the view-state user,
        /// and false otherwise. On denial it first writes an alert script into the response and
        /// leaves any redirect to the caller. A missing view-state ID converts to 0.
        /// </summary>
        private bool CheckPrivilege(enumOperation Operation, enumResource Reousrce)
        { 
             CUserSystem UserManage=new CUserSystem ();
             if (!UserManage.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]),Operation,Reousrce))
             {
                 Response.Write("<script>alert('没有权限！');</script>");
                 return false ;
             }
             return true ;
        }

		/// <summary>
		/// Each click handler changes only the src attribute. Adding a section therefore needs a
		/// button, its wiring in InitializeComponent, a handler like these, and the target page.
		/// </summary>
		private void cmd_Area_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "AreaList.aspx";
		}

		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "PrinterList.aspx";
		}

		private void cmd_CookType_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "DishCookType.aspx";
		}

		private void cmd_Taste_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "DishTaste.aspx";
		}

		private void cmd_PayMethod_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "PayMethod.aspx";
		}

		private void cmd_SpecialPay_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "SpecialPayList.aspx";
		}

		private void cmd_Organize_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "OrganizeList.aspx";
		}

		private void cmd_Annulus_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "AnnulusInfo.aspx";
		}

		private void cmd_DataBase_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "DataBaseBR.aspx";
		}
		private void cmd_UserIPSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			iframe_Detail.Attributes["src"] = "UserIPSet.aspx";
		}
	}
}
