/*
 * Admin page for organizations, read and written through CUserSystem. LoadData fills a parent
 * drop-down and a paged DataGrid from GetOrganizeList, then ShowDataGridInformation sets the page
 * labels and paging buttons. A new organization takes the typed name and the parent chosen in the
 * drop-down. An update reads the new name and a parent from a drop-down named drp_Organize inside
 * the edited row. As on the dish pages, handlers change grid state or call CUserSystem and then
 * rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PELVAVIO.Common.UserSystem;

namespace PELVAVIO.WDS.WDSAdmin.User
{
	/// <summary>
	/// OrganizeList 的摘要说明。
	/// </summary>
	public class OrganizeList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		/// <summary>
		/// Created with the page, so each request works through a fresh CUserSystem.
		/// </summary>
		CUserSystem UserManage = new CUserSystem();
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_OrganizeName;
		protected System.Web.UI.WebControls.TextBox txt_OrganizeName;
		protected System.Web.UI.WebControls.DataGrid dg_Organize;
		protected System.Web.UI.WebControls.DropDownList drp_ParentOrganize;
		protected System.Web.UI.WebControls.ValidationSummary vss_All;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Sessions without a UserID go back to the login page, and the one-argument Redirect
			// ends the response there.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Only the first request binds here; postbacks restore the grid from view state and
			// the handlers rebind themselves.
			if (!this.Page.IsPostBack)
			{
				LoadData();
			}
		}

		private void LoadData()
		{
			// The drop-down and the grid each call GetOrganizeList, so the list is fetched twice
			// per LoadData. Because LoadData runs after every add, edit and page change, the
			// parent choice resets to the placeholder each time.
			drp_ParentOrganize.DataSource = UserManage.GetOrganizeList();
			drp_ParentOrganize.DataTextField = "OrganizeName";
			drp_ParentOrganize.DataValueField = "OrganizeID";
			drp_ParentOrganize.DataBind();
			// The placeholder goes in after DataBind so the bind does not clear it; its value "0"
			// becomes ParentID 0 when left selected.
			drp_ParentOrganize.Items.Insert(0,new ListItem("-请选择-","0"));

			dg_Organize.DataSource = UserManage.GetOrganizeList();
			dg_Organize.DataBind();
			ShowDataGridInformation();
		}

		// 显示关于DataGrid的信息
		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_Organize.PageCount.ToString();
			// One-based display: index 0 of 2 pages shows 1 of 2.
			lbl_NowPage.Text = Convert.ToString(dg_Organize.CurrentPageIndex + 1);

			if (dg_Organize.PageCount == 1)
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

			// This check and the last-page check overwrite the PageCount block for the buttons
			// they touch; on index 1 of 2 pages, First and Pre end enabled and Next and Last
			// disabled.
			if (dg_Organize.CurrentPageIndex == 0)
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

			if (dg_Organize.CurrentPageIndex == dg_Organize.PageCount - 1)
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

		public DataTable ParentOrganize()
		{
			// Builds a fresh list with a placeholder row at position 0 whose OrganizeID is "0",
			// the same placeholder LoadData adds to drp_ParentOrganize.
			DataTable dtOrganize = UserManage.GetOrganizeList();
			DataRow drOrganize = dtOrganize.NewRow();
			drOrganize["OrganizeName"] = "-请选择-";
			drOrganize["OrganizeID"] = "0";
			dtOrganize.Rows.InsertAt(drOrganize,0);
			return dtOrganize;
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
			this.cmd_Add.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Add_Click);
			this.dg_Organize.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Organize_Cancel);
			this.dg_Organize.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Organize_Edit);
			this.dg_Organize.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Organize_Update);
			this.dg_Organize.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Organize_Delete);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Organize.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_Organize.CurrentPageIndex > 0)
			{
				dg_Organize.CurrentPageIndex -= 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_Organize.CurrentPageIndex < dg_Organize.PageCount - 1)
			{
				dg_Organize.CurrentPageIndex += 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Organize.CurrentPageIndex = dg_Organize.PageCount - 1;
			LoadData();
		}

		//添加新的组
		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns without adding when the required-field validator rejects an empty name.
			if(!Page.IsValid) return;
			structOrganize oOrganize = new structOrganize();
			oOrganize.OrganizeName = this.txt_OrganizeName.Text.Trim();
			// The placeholder's "0" converts to ParentID 0; choosing an organization with ID 7
			// gives ParentID 7.
			oOrganize.ParentID = Convert.ToInt32(this.drp_ParentOrganize.SelectedValue);
			UserManage.AddOrganize(oOrganize);
			LoadData();
		}

		private void dg_Organize_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dg_Organize.EditItemIndex = -1;
			LoadData();
		}

		private void CheckDelete()
		{
			// Uses the items bound before the delete: a lone item on page index 2 means that page
			// empties, so the index steps back to 1 before the rebind.
			if (dg_Organize.Items.Count == 1 && dg_Organize.CurrentPageIndex != 0) dg_Organize.CurrentPageIndex -= 1;
		}
		private void dg_Organize_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by ItemIndex within the current page and gives the clicked
			// organization's ID.
			int nID = Convert.ToInt32(dg_Organize.DataKeys[e.Item.ItemIndex]);
			UserManage.DeleteOrganize(nID);
			CheckDelete();
			LoadData();
		}

		private void dg_Organize_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dg_Organize.EditItemIndex = Convert.ToInt32(e.Item.ItemIndex);
			LoadData();
		}

		private void dg_Organize_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			structOrganize oOrganize = new structOrganize();
			oOrganize.OrganizeID = Convert.ToInt32(dg_Organize.DataKeys[e.Item.ItemIndex]);
			// The name comes from the first control of cell 1 as a TextBox and is passed
			// untrimmed.
			oOrganize.OrganizeName = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
			// The parent list for the edited row is found by the ID drp_Organize within cell 2.
			DropDownList drpParent = (DropDownList)e.Item.Cells[2].FindControl("drp_Organize");
			oOrganize.ParentID = Convert.ToInt32(drpParent.SelectedValue);

			// An organization cannot be saved as its own parent: editing ID 5 with parent 5
			// returns here, with nothing saved and the row still in edit mode.
			if (drpParent.SelectedValue == Convert.ToString(oOrganize.OrganizeID)) return;

			UserManage.ModifyOrganize(oOrganize);
			// Leaving edit mode before the rebind shows the saved row as plain text again.
			dg_Organize.EditItemIndex = -1;
			LoadData();
		}
	}
}
