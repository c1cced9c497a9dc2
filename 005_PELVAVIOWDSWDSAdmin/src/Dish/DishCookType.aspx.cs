/*
 * Admin page for the list of cooking methods. It shows the names from WDSManage in a paged
 * DataGrid and lets the user add, edit in place, rename and delete them. Only rows whose
 * CannotBeModify is 0 are shown. Every handler first changes grid state (page index or edit row)
 * or calls WDSManage, then calls LoadData. LoadData rebinds the grid and, through
 * ShowDataGridInformation, refreshes the page labels and the four paging buttons.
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
	/// DishCookType 的摘要说明。
	/// </summary>
	public class DishCookType : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_AreaName;
		protected System.Web.UI.WebControls.TextBox txt_DishCookTypeName;
		protected System.Web.UI.WebControls.DataGrid dg_CookType;
		/// <summary>
		/// A new CWDSManage is made with each page object, so each request has its own instance,
		/// and every read and write below goes through it.
		/// </summary>
		CWDSManage WDSManage = new CWDSManage();
		protected System.Web.UI.WebControls.ValidationSummary vss_All;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a UserID in the session the user is sent to the login page; the one-argument
			// Response.Redirect ends the response, so the bind below does not run.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Bind only on the first request; on postback the grid comes back from view state so
			// its command events can find the clicked row, and the handlers rebind after their
			// changes.
			if (!Page.IsPostBack) 
			{
				LoadData();
			}
		}

		private void LoadData()
		{
			DataView dv = WDSManage.GetDishCookTypeList().DefaultView;
			// Rows flagged CannotBeModify are hidden, so they can be neither edited nor deleted
			// here; paging and DataKeys count only the remaining rows.
			dv.RowFilter="CannotBeModify = 0";
			dg_CookType.DataSource = dv;
			dg_CookType.DataBind();
			ShowDataGridInformation();
		}

		// 显示关于DataGrid的信息
		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_CookType.PageCount.ToString();
			// The label is one-based: CurrentPageIndex 0 with PageCount 3 shows 1 of 3.
			lbl_NowPage.Text = Convert.ToString(dg_CookType.CurrentPageIndex + 1);

			if (dg_CookType.PageCount == 1)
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

			// This check and the next run after the PageCount block and overwrite the buttons they
			// touch. With 3 pages on index 0, First and Pre end disabled while Next and Last end
			// enabled.
			if (dg_CookType.CurrentPageIndex == 0)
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

			// With a single page, index 0 equals PageCount - 1, so this branch and the previous
			// one both disable their buttons.
			if (dg_CookType.CurrentPageIndex == dg_CookType.PageCount - 1)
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
			// InitializeComponent runs first so that Page_Load and the click and grid handlers are
			// attached before the Load and postback events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmd_Add.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Add_Click);
			this.dg_CookType.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_CookType_Cancel);
			this.dg_CookType.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_CookType_Edit);
			this.dg_CookType.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_CookType_Update);
			this.dg_CookType.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_CookType_Delete);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// IsValid is false when the required-field validator finds the name empty, and nothing
			// is added; the text box keeps its text after a successful add.
			if(!Page.IsValid) return;
			WDSManage.AddDishCookType(txt_DishCookTypeName.Text.Trim());
			LoadData();
		}

		private void dg_CookType_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// EditItemIndex only shows on the next DataBind, so LoadData follows; that row then
			// renders the edit controls that dg_CookType_Update reads.
			dg_CookType.EditItemIndex = Convert.ToInt32(e.Item.ItemIndex);
			LoadData();
		}

		private void dg_CookType_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dg_CookType.EditItemIndex = -1;
			LoadData();
		}

		/// <summary>
		/// 检查删除该做法后是否数据项为空
		/// </summary>
		private void CheckDelete()
		{
			// Items still holds the rows bound before the delete. If the deleted row was alone on
			// a later page, say page 3 of 3, the index steps back from 2 to 1 so the rebind does
			// not ask for a page that no longer exists.
			if (dg_CookType.Items.Count == 1 && dg_CookType.CurrentPageIndex != 0) dg_CookType.CurrentPageIndex -= 1;
		}
		private void dg_CookType_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys holds the keys of the rows on the current page, indexed by ItemIndex,
			// giving the ID of the clicked row.
			int nID = Convert.ToInt32(dg_CookType.DataKeys[e.Item.ItemIndex]);
			WDSManage.DeleteDishCookType(nID);
			// Must come after the delete and before LoadData, while Items still describes the old
			// page.
			CheckDelete();
			LoadData();
		}

		private void dg_CookType_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int nID = Convert.ToInt32(dg_CookType.DataKeys[e.Item.ItemIndex]);
			// The name is read from the first control of cell 1 as a TextBox and passed on
			// untrimmed; a different control there makes the cast throw.
			String cCookName = ((TextBox)e.Item.Cells[1].Controls[0]).Text;

			WDSManage.ModifyDishCookType(nID,cCookName);
			dg_CookType.EditItemIndex = -1;
			LoadData();
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_CookType.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_CookType.CurrentPageIndex > 0)
			{
				dg_CookType.CurrentPageIndex -= 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_CookType.CurrentPageIndex < dg_CookType.PageCount - 1)
			{
				dg_CookType.CurrentPageIndex += 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_CookType.CurrentPageIndex = dg_CookType.PageCount - 1;
			LoadData();		
		}
	}	
}
