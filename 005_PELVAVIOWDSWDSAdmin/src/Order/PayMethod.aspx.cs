/*
 * Lists payment methods in a paged DataGrid and lets a logged-in user add them and edit, update or
 * delete them in place, with all reads and writes going through CWDSManage. Each change and each
 * paging move ends in LoadData, which rebinds the grid from a fresh GetPayMethodList call;
 * ShowDataGridInformation then refreshes the page labels and the four navigation buttons. Grid
 * state that must survive postbacks, such as CurrentPageIndex and EditItemIndex, is held on the
 * DataGrid itself, so handlers set it before calling LoadData.
 */
namespace PELVAVIO.WDS.WDSAdmin.Order
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using System.Data.SqlClient;
	using PELVAVIO.WDS.WDSManage;

	public class PayMethod : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.CompareValidator cv_AbateRate;
		protected System.Web.UI.WebControls.TextBox txt_Abate;
		protected System.Web.UI.WebControls.TextBox txt_PayMethodName;
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.DataGrid dg_PayMethod;
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
	
		private CWDSManage WDSManage = new CWDSManage(); 
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a UserID in session the user is sent to Default.aspx, and
			// Response.Redirect(url) ends the response, so nothing below runs.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Only the first request binds here; on postbacks the event handlers rebind after they
			// change the grid's state.
			if( !Page.IsPostBack)
			{
				LoadData();
			}
		}

		/// <summary>
		/// Rebinds from the data source on every call, so the grid shows the current rows after
		/// adds, edits and deletes.
		/// </summary>
		private void LoadData()
		{
			CWDSManage myManage = new CWDSManage();

			dg_PayMethod.DataSource = myManage.GetPayMethodList();
			dg_PayMethod.DataBind();
	
			ShowDataGridInformation();
		}

		/// <summary>
		/// Shows the page number 1-based, so CurrentPageIndex 0 of 3 pages gives "1" and "3". Three
		/// checks run in order and later ones overwrite earlier ones: a single page disables all
		/// four buttons, the first page disables First and Previous, and the last page disables
		/// Next and Last.
		/// </summary>
		private void ShowDataGridInformation()
		{			lbl_TotalPage.Text = dg_PayMethod.PageCount.ToString();			lbl_NowPage.Text   = Convert.ToString (dg_PayMethod.CurrentPageIndex+1);	
			
			if (dg_PayMethod.PageCount == 1)			{				cmd_First.CssClass = "ImgDisable";				cmd_First.Enabled    = false;				cmd_Pre.CssClass = "ImgDisable";				cmd_Pre.Enabled    = false;				cmd_Next.CssClass = "ImgDisable";				cmd_Next.Enabled = false;				cmd_Last.CssClass = "ImgDisable";				cmd_Last.Enabled    = false;			}			else
			{				cmd_First.CssClass = "";				cmd_First.Enabled  = true;				cmd_Pre.CssClass = "";				cmd_First.Enabled  = true;				cmd_Next.CssClass = "";				cmd_First.Enabled  = true			;				cmd_Last.CssClass = "";				cmd_First.Enabled  = true		;			}						if  (dg_PayMethod.CurrentPageIndex == 0)			{				cmd_First.CssClass = "ImgDisable";				cmd_First.Enabled    = false;				cmd_Pre.CssClass = "ImgDisable";				cmd_Pre.Enabled    = false;			}			else			{				cmd_First.CssClass = "";				cmd_Pre.Enabled  = true;				cmd_Pre.CssClass = "";				cmd_Pre.Enabled  = true;			}			if  (dg_PayMethod.CurrentPageIndex  == dg_PayMethod.PageCount-1)			{				cmd_Next.CssClass = "ImgDisable";				cmd_Next.Enabled    = false;				cmd_Last.CssClass = "ImgDisable";				cmd_Last.Enabled    = false;			}			else			{				cmd_Next.CssClass = "";				cmd_Next.Enabled = true;			
				cmd_Last.CssClass = "";				cmd_Last.Enabled = true;
			}		}

		#region Web Form 設計工具產生的程式碼
		override protected void OnInit(EventArgs e)
		{
			//
			// 設計工具需要 ASP.NET Web Form 的呼叫。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
		

			this.cmd_Add.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Add_Click);

			this.dg_PayMethod.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_PayMethod_Cancel);
			this.dg_PayMethod.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_PayMethod_Edit);
			this.dg_PayMethod.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_PayMethod_Update);
			this.dg_PayMethod.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_PayMethod_Delete);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_PayMethod.CurrentPageIndex = 0;			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard keeps the index from going below 0.
			if  (dg_PayMethod.CurrentPageIndex > 0 )
			{
				dg_PayMethod.CurrentPageIndex = dg_PayMethod.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moves forward only while the index is below the last valid index, PageCount-1.
			if ( dg_PayMethod.CurrentPageIndex <dg_PayMethod.PageCount-1)						{
				dg_PayMethod.CurrentPageIndex = dg_PayMethod.CurrentPageIndex + 1;				LoadData();
			}			
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Jumps to the last valid index; with 4 pages this is index 3.
			dg_PayMethod.CurrentPageIndex = dg_PayMethod.PageCount-1;			LoadData();
		}

		/// <summary>
		/// cv_AbateRate refuses non-numeric discount text; Convert.ToInt32 throws FormatException on blank.
		/// </summary>
		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			if(!Page.IsValid) return;			WDSManage.AddPayMethod(txt_PayMethodName.Text.Trim(), Convert.ToInt32(txt_Abate.Text));			LoadData();		}

		private void dg_PayMethod_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// An EditItemIndex of -1 leaves edit mode without saving, and the rebind redraws the
			// row read-only.
			dg_PayMethod.EditItemIndex = -1;
			LoadData();
		}

		/// <summary>
		/// Steps back a page when the deleted row was the only one on a later page, so
		/// CurrentPageIndex stays within the new PageCount. With 10 rows per page: 11 rows, index 1
		/// shows 1 row; after the delete 10 rows fit on one page and the index drops to 0.
		/// </summary>
		private void CheckDelete()
		{
			// Items.Count still counts the rows shown before the delete, because the grid has not
			// been rebound yet.
			if  ( (dg_PayMethod.Items.Count == 1)  && (dg_PayMethod.CurrentPageIndex != 0) )
			{
				dg_PayMethod.CurrentPageIndex = dg_PayMethod.CurrentPageIndex - 1;
			}
		}

		private void dg_PayMethod_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page, which matches
			// e.Item.ItemIndex.
			int PayMethodID = Convert.ToInt32(dg_PayMethod.DataKeys[e.Item.ItemIndex]);
			WDSManage.DeletePayMethod(PayMethodID);
			// CheckDelete must run before LoadData, while Items still reflects the page as it was
			// before the delete.
			CheckDelete();			LoadData();
		}

		/// <summary>
		/// EditItemIndex is the row's position within the current page; the rebind renders that row
		/// with edit controls.
		/// </summary>
		private void dg_PayMethod_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			dg_PayMethod.EditItemIndex = Convert.ToInt32 (e.Item.ItemIndex);
			LoadData();		
		}

		/// <summary>
		/// Reads the edited values from the first control of cells 1 and 2, so it depends on the
		/// grid's column order and on those cells rendering TextBoxes in edit mode. It then saves,
		/// leaves edit mode and rebinds.
		/// </summary>
		private void dg_PayMethod_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			int PayMethodID = Convert.ToInt32(dg_PayMethod.DataKeys[e.Item.ItemIndex]);			string PossibleCard = ((TextBox)(e.Item.Cells[1].Controls[0])).Text;			int AbateRate = Convert.ToInt32(((TextBox)(e.Item.Cells[2].Controls[0])).Text);			WDSManage.ModifyPayMethod(PayMethodID, PossibleCard, AbateRate);			dg_PayMethod.EditItemIndex = -1;			LoadData();		}	}
}
