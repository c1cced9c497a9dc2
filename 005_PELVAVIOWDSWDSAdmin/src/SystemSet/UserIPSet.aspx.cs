/*
 * Manages a list of allowed IP addresses whose size is capped by a user count read through a
 * KeyServerClass object. Page_Load sends a user without a session back to the default page and
 * binds the grid on the first request. LoadData fetches the list from CUserSystem, hides the Add
 * button and shows the limit label once the rows reach the cap, then refreshes the pager. The
 * pager, delete and add handlers each change the data or CurrentPageIndex first and then call
 * LoadData to rebind.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.Common;
using PELVAVIO.Common.UserSystem;
using WINCDCOMLib;

namespace PELVAVIO.WDS.WDSAdmin.SystemSet
{
	public class UserIPSet : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_IP1;
		protected System.Web.UI.WebControls.TextBox txt_IP2;
		protected System.Web.UI.WebControls.TextBox txt_IP3;
		protected System.Web.UI.WebControls.TextBox txt_IP4;
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.DataGrid dg_IP;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_IP1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_IP2;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_IP3;
		protected System.Web.UI.WebControls.RangeValidator rv_IP1;
		protected System.Web.UI.WebControls.RangeValidator rv_IP2;
		protected System.Web.UI.WebControls.RangeValidator rv_IP3;
		protected System.Web.UI.WebControls.RangeValidator rv_IP4;
		protected System.Web.UI.WebControls.Label lbl_Limit;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lbl_Tip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_IP4;
	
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
			this.cmd_Add.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Add_Click);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// One CUserSystem instance per request, shared by the load, add and delete paths.
		/// </summary>
		CUserSystem UserManage=new CUserSystem ();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This check runs on postbacks too, so every handler below can assume a session user.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if (!this.Page.IsPostBack)
			{
				LoadData();
			}
		}

		private void LoadData()
		{
			// The cap is passed to GetIPList; what that method does with it is decided inside
			// CUserSystem.
			dg_IP.DataSource =UserManage.GetIPList(GetUserCountSet());
			dg_IP.DataBind();
			// Items.Count counts the rows bound on the current page. With a cap of 5 and 5 rows
			// shown, Add is hidden and lbl_Limit is shown.
			if (dg_IP.Items.Count >= GetUserCountSet())
			{
				cmd_Add.Visible=false;

				lbl_Limit.Visible=true;

			}
			else
			{
				cmd_Add.Visible=true;
				lbl_Limit.Visible=false;

			}

			ShowDataGridInformation();
		}

		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text=dg_IP.PageCount.ToString();
			// The label is 1-based, so CurrentPageIndex 0 shows "1".
			lbl_NowPage.Text = Convert.ToString(dg_IP.CurrentPageIndex+1);
			if (dg_IP.PageCount==1)
			{
				cmd_First.CssClass="ImgDisable";
				cmd_First.Enabled=false;
				cmd_Pre.CssClass="ImgDisable";
				cmd_Pre.Enabled=false;
				cmd_Next.CssClass="ImgDisable";
				cmd_Next.Enabled=false;
				cmd_Last.CssClass="ImgDisable";
				cmd_Last.Enabled=false;
			}
			else
			{
				cmd_First.CssClass="";
				cmd_First.Enabled=true;
				cmd_Pre.CssClass="";
				cmd_First.Enabled=true;
				cmd_Next.CssClass="";
				cmd_First.Enabled=true;
				cmd_Last.CssClass="";
				cmd_First.Enabled=true;

			}
			// These first/last-page checks run after the single-page block and override it. On
			// page index 0 of 3, First and Previous end up disabled while Next and Last are
			// enabled.
			if (dg_IP.CurrentPageIndex==0)
			{
				cmd_First.CssClass="ImgDisable";
				cmd_First.Enabled=false;
				cmd_Pre.CssClass="ImgDisable";
				cmd_Pre.Enabled=false;
			}
			else
			{
				cmd_First.CssClass="";
				cmd_Pre.Enabled=true;
				cmd_Pre.CssClass="";
				cmd_Pre.Enabled=true;
			}
			if (dg_IP.CurrentPageIndex == (dg_IP.PageCount -1))
			{
				cmd_Next.CssClass="ImgDisable";
				cmd_Next.Enabled=false;
				cmd_Last.CssClass="ImgDisable";
				cmd_Last.Enabled=false;
			}
			else
			{
				cmd_Next.CssClass="";
				cmd_Next.Enabled=true;
				cmd_Last.CssClass="";
				cmd_Last.Enabled=true;
			}
		}
		/// <summary>
		/// UserCount starts at 0 and is read only when CheckRockey reports a nonzero KeyRightCount.
		/// Otherwise the method returns 0, and LoadData then hides Add even for an empty list,
		/// since 0 &gt;= 0.
		/// </summary>
		private int GetUserCountSet()
		{
			uint UserCount=0;
			KeyServerClass KeyServer=new KeyServerClass ();
			int KeyRightCount=0;
			KeyServer.CheckRockey(2005168,out KeyRightCount);
			if (KeyRightCount!=0)
			{
				KeyServer.GetUserNumber(out UserCount);
			}
			// Convert.ToInt32 on a uint throws OverflowException for values above int.MaxValue.
			return Convert.ToInt32(UserCount);
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_IP.CurrentPageIndex=0;
		
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// These guards keep the index within 0..PageCount-1 before rebinding.
			if (dg_IP.CurrentPageIndex>0)
			{
				dg_IP.CurrentPageIndex=dg_IP.CurrentPageIndex-1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_IP.CurrentPageIndex < dg_IP.PageCount-1)
			{
				dg_IP.CurrentPageIndex=dg_IP.CurrentPageIndex+1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_IP.CurrentPageIndex=dg_IP.PageCount-1;
			LoadData();
		}

		/// <summary>
		/// Takes the row key from DataKeys at the clicked item's index, deletes that entry, steps
		/// back a page if needed, and rebinds.
		/// </summary>
		public void dg_UserIP_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int ID=Convert.ToInt32(dg_IP.DataKeys[e.Item.ItemIndex]);
			UserManage.DeleteIP(ID);
			CheckDelete();
			LoadData();
		}

		private void CheckDelete()
		{
			// Items.Count still reflects the bind from before the delete, so 1 means the deleted
			// row was alone on its page. Deleting the only row on index 2 moves the grid to index
			// 1 before LoadData runs.
			if ((dg_IP.Items.Count== 1)&&(dg_IP.CurrentPageIndex!=0))
			{
				dg_IP.CurrentPageIndex=dg_IP.CurrentPageIndex-1; 
			}
		}

		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stops if any required or range validator on the four octet boxes has failed.
			if(!Page.IsValid) return;
			string IP=txt_IP1.Text +"." +txt_IP2.Text +"."+txt_IP3.Text +"."+txt_IP4.Text ;
			UserManage.AddIP(IP);
			LoadData();
		}
	}
}
