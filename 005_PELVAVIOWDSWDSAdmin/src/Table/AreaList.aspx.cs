/*
 * Lists areas in a paged DataGrid and supports add, inline edit, update and delete through
 * CWDSManage. Each action changes the grid state (page index or edit row) and then calls LoadData.
 * LoadData rebinds from a fresh GetAreaList and runs ShowDataGridInformation to refresh the page
 * labels and enable or disable the navigation buttons. The dining-area flag is read from cell 4 as
 * the text "True" and stored back as 1 or 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.WDS.Common;

namespace PELVAVIO.WDS.WDSAdmin.Table
{
	public class AreaList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.TextBox    txt_AreaName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_AreaName;
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.CheckBox ckb_UserArea;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.DataGrid dg_Area;

		private CWDSManage WDSManage = new CWDSManage();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Turns off caching, so the browser fetches a fresh list after edits instead of
			// showing a stale page.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
			if(!Page.IsPostBack)
			{
				LoadData();
			}
		}

		/// <summary>
		/// Always rebinds from the database, so the grid's CurrentPageIndex and EditItemIndex must
		/// be set before calling it.
		/// </summary>
		private void LoadData()
		{
			DataTable dtArea = WDSManage.GetAreaList();
			// Added to the bound table but left empty; the per-row Label text below is what gets
			// shown.
			dtArea.Columns.Add("UserAreaName");
			dg_Area.DataSource = dtArea;
			dg_Area.DataBind();
			ShowDataGridInformation();
			
			for(int i = 0 ; i < dg_Area.Items.Count ; i++)
			{
				Label lblUserArea = (Label)dg_Area.Items[i].FindControl("lbl_UserArea");
                if(lblUserArea != null)
				{
					// Cell 4 holds the bound flag rendered as "True" or "False"; anything else is
					// shown as the non-dining label.
					if(dg_Area.Items[i].Cells[4].Text == "True")
						lblUserArea.Text = "用餐区";
					else
						lblUserArea.Text = "非用餐区";
				}
				
			}
		}
		
		/// <summary>
		/// Reads PageCount and CurrentPageIndex after DataBind. The later blocks override the
		/// earlier one: with 3 pages on index 0, First and Pre end up disabled and Next and Last
		/// enabled. With 1 page, index 0 is also the last index, so all four stay disabled.
		/// </summary>
		private void ShowDataGridInformation()
		{
			//显示页数信息
			lbl_TotalPage.Text = dg_Area.PageCount.ToString();
			// The label is 1-based while the grid index is 0-based.
			lbl_NowPage.Text = Convert.ToString(dg_Area.CurrentPageIndex+1);

			//控制前进后退的图标
			if(dg_Area.PageCount == 1)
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

			if(dg_Area.CurrentPageIndex == 0)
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

			if(dg_Area.CurrentPageIndex == dg_Area.PageCount -1)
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
			this.dg_Area.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Area_Cancel);
			this.dg_Area.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Area_Edit);
			this.dg_Area.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Area_Update);
			this.dg_Area.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Area_Delete);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Area.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The bounds checks keep the index inside 0..PageCount−1.
			if(dg_Area.CurrentPageIndex > 0)
			{
				dg_Area.CurrentPageIndex -= 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dg_Area.CurrentPageIndex < dg_Area.PageCount-1)
			{
				dg_Area.CurrentPageIndex += 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Area.CurrentPageIndex = dg_Area.PageCount-1;
			LoadData();
		}

		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid) return;
			structArea Area = new structArea();
			Area.AreaName = txt_AreaName.Text.Trim();
			// The checkbox is stored as 1 or 0, the same mapping that dg_Area_Update applies to
			// the dropdown.
			if(ckb_UserArea.Checked)
				Area.UserArea = 1;
			else
				Area.UserArea = 0;
			WDSManage.AddArea(Area);
			LoadData();
		}

		private void dg_Area_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dg_Area.EditItemIndex = Convert.ToInt32(e.Item.ItemIndex);

			LoadData();

			// e.Item is the row clicked before the rebind; its cell 4 decides whether the edit
			// dropdown in the newly bound row is preset to "True".
			if(e.Item.Cells[4].Text == "True")
			{
				DropDownList drpUserArea = (DropDownList)dg_Area.Items[e.Item.ItemIndex].FindControl("drp_UserAreaItem");
				if(drpUserArea != null)
					drpUserArea.SelectedValue = "True";
			}
		}

		private void dg_Area_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dg_Area.EditItemIndex = -1;
			LoadData();
		}

		/// <summary>
		/// When the row being deleted is the only one on a page after the first, this steps back a
		/// page so the rebound grid does not sit past its last page. For example, deleting the sole
		/// row on index 2 of 3 pages moves to index 1.
		/// </summary>
		private void CheckDelete()
		{
			if(dg_Area.Items.Count == 1 && dg_Area.CurrentPageIndex != 0)
			{
				dg_Area.CurrentPageIndex -= 1;
			}
		}

		private void dg_Area_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The area ID comes from the grid's DataKeys at the clicked row's index.
			int SearchID = Convert.ToInt32(dg_Area.DataKeys[e.Item.ItemIndex]);
			WDSManage.DeleteArea(SearchID);
			CheckDelete();
			LoadData();
		}

		private void dg_Area_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			structArea Area=new structArea();
			Area.AreaID = Convert.ToInt32(dg_Area.DataKeys[e.Item.ItemIndex]);
			// Reads the edited name from the first control in cell 1 and the dining-area flag from
			// the dropdown in cell 2.
			Area.AreaName = ((TextBox)((TableCell)e.Item.Cells[1]).Controls[0]).Text;

			DropDownList drpUserArea = (DropDownList)((TableCell)e.Item.Cells[2]).FindControl("drp_UserAreaItem");
			if(drpUserArea.SelectedValue == "True")
				Area.UserArea = 1;
			else
				Area.UserArea = 0;

			WDSManage.ModifyArea(Area);
			// Editing mode is cleared before the rebind, so the grid shows the updated row in
			// read-only form.
			dg_Area.EditItemIndex = -1;
			LoadData();
		}
	}
}
