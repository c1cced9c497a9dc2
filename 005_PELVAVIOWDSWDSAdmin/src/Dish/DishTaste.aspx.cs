/*
 * Admin page for dish tastes, built the same way as the cooking-method page but over WDSManage's
 * taste calls. LoadData takes the taste list, hides rows with CannotBeModify set, binds the paged
 * grid and then updates the page labels and navigation buttons. Add, edit, cancel, update, delete
 * and the four paging buttons each change the grid's page or edit row, or write through WDSManage,
 * and then call LoadData to rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.WDSManage;
namespace PELVAVIO.WDS.WDSAdmin.Dish
{
	/// <summary>
	/// DishTaste 的摘要说明。
	/// </summary>
	public class DishTaste : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_DishTasteName;
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.DataGrid dg_Taste;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		/// <summary>
		/// Each request builds its own CWDSManage along with the page; all data access on this page
		/// uses it.
		/// </summary>
		CWDSManage WDSManage = new CWDSManage();
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_TasteName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An unauthenticated request is redirected to the login page, and the one-argument
			// Redirect stops the rest of processing.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Postbacks skip the initial bind and rely on view state; every handler that changes
			// data or position rebinds on its own.
			if (!Page.IsPostBack) 
			{
				LoadData();
			}
		}

		private void LoadData()
		{
			DataView dv = WDSManage.GetDishTasteList().DefaultView;
			// Tastes flagged CannotBeModify are filtered out before binding, so the grid's paging
			// and row indexes apply to the visible rows only.
			dv.RowFilter="CannotBeModify = 0";
			dg_Taste.DataSource = dv;
			dg_Taste.DataBind();
			ShowDataGridInformation();
		}

		// 显示关于DataGrid的信息
		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_Taste.PageCount.ToString();
			// Shown one-based, so index 1 of 4 pages reads as 2 of 4.
			lbl_NowPage.Text = Convert.ToString(dg_Taste.CurrentPageIndex + 1);

			if (dg_Taste.PageCount == 1)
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

			// This check and the last-page check come after the PageCount block and overwrite the
			// button states they set, so at index 0 of 4 pages First and Pre are disabled and Next
			// and Last are enabled.
			if (dg_Taste.CurrentPageIndex == 0)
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

			if (dg_Taste.CurrentPageIndex == dg_Taste.PageCount - 1)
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
			this.dg_Taste.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Taste_Cancel);
			this.dg_Taste.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Taste_Edit);
			this.dg_Taste.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Taste_Update);
			this.dg_Taste.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Taste_Delete);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stops when the required-field validator rejects an empty name; the trimmed name is
			// added otherwise.
			if(!Page.IsValid) return;
			WDSManage.AddDishTaste(txt_DishTasteName.Text.Trim());
			LoadData();
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Taste.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moves back only when not already on page 0; the Next handler likewise stops at
			// PageCount - 1.
			if (dg_Taste.CurrentPageIndex > 0)
			{
				dg_Taste.CurrentPageIndex -= 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_Taste.CurrentPageIndex < dg_Taste.PageCount - 1)
			{
				dg_Taste.CurrentPageIndex += 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Jumps straight to the last index; the rebind then shows that page and updates the
			// buttons.
			dg_Taste.CurrentPageIndex = dg_Taste.PageCount - 1;
			LoadData();
		}

		private void dg_Taste_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The chosen row shows its edit controls only after the rebind in LoadData.
			dg_Taste.EditItemIndex = Convert.ToInt32(e.Item.ItemIndex);
			LoadData();
		}

		private void dg_Taste_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dg_Taste.EditItemIndex = -1;
			LoadData();
		}

		/// <summary>
		/// 检查删除该口味后是否数据项为空
		/// </summary>
		private void CheckDelete()
		{
			// Runs on the items bound before the delete: one item left on a page other than the
			// first means that page empties, so the index moves back one, for example from 3 to 2.
			if (dg_Taste.Items.Count == 1 && dg_Taste.CurrentPageIndex != 0) dg_Taste.CurrentPageIndex -= 1;
		}
		private void dg_Taste_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Looks up the clicked row's key in DataKeys by its ItemIndex on the current page.
			int nID = Convert.ToInt32(dg_Taste.DataKeys[e.Item.ItemIndex]);
			WDSManage.DeleteDishTaste(nID);
			// Has to sit between the delete and the rebind so it sees the old item count.
			CheckDelete();
			LoadData();
		}

		private void dg_Taste_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int nID = Convert.ToInt32(dg_Taste.DataKeys[e.Item.ItemIndex]);
			// Expects cell 1 of the edited row to hold a TextBox as its first control; the value
			// is saved as typed, without trimming.
			String cTasteName = ((TextBox)e.Item.Cells[1].Controls[0]).Text;

			WDSManage.ModifyDishTaste(nID,cTasteName);
			// Clearing the edit row before LoadData returns the saved row to display mode.
			dg_Taste.EditItemIndex = -1;
			LoadData();
		}
		}
}
