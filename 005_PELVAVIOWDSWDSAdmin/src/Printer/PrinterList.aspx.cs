/*
 * Manages printers and the areas each one serves: a paged grid lists printers with their area
 * names, and a form with a name box and area checkboxes both adds new printers and modifies the
 * one picked for editing. Edit loads a printer into ViewState["Printer"] and ticks its areas.
 * Confirm then runs PickInformation, which merges the form into that stored record and saves the
 * ticked AreaIDs as a DataTable in ViewState, and the record's PrinterID decides between
 * ModifyPrinter and AddPrinter. Adds, modifies, deletes and paging moves end in LoadData, which
 * rebuilds the list and refreshes the navigation buttons.
 */
namespace PELVAVIO.WDS.WDSAdmin.Printer
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using System.Data.SqlClient;	

	using PELVAVIO.WDS.WDSManage;
	using PELVAVIO.WDS.Common;

	public class PrinterList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.ValidationSummary vss_All;
		protected System.Web.UI.WebControls.TextBox txt_PrinterName;
		protected System.Web.UI.WebControls.ImageButton cmd_Confirm;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_PrinterName;
		protected System.Web.UI.WebControls.CheckBoxList ckb_Area;
		protected System.Web.UI.WebControls.DataGrid dg_Printer;
	
		private CWDSManage WDSManage = new CWDSManage();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a UserID in session the user is sent to Default.aspx, and
			// Response.Redirect(url) ends the response.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// The area checkboxes and the grid are filled only on the first request; postbacks
			// rely on the handlers below.
			if( !Page.IsPostBack)
			{
				IntailPage();
				LoadData();
			}
			
			//關閉瀏覽器cache
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
		}

		private void IntailPage()
		{
			PrepareArea();
			LoadData();
		}

		/// <summary>
		/// Binds AreaName as each checkbox's text and AreaID as its value; PickInformation and
		/// dg_Printer_Edit both rely on the values being AreaIDs.
		/// </summary>
		private void PrepareArea()
		{
			ckb_Area.DataSource = WDSManage.GetAreaList();
			ckb_Area.DataTextField = "AreaName";
			ckb_Area.DataValueField = "AreaID";
			ckb_Area.DataBind();
		}

		/// <summary>
		/// Adds a computed PrinterArea column to the printer table and fills it with one
		/// GetPrinterArea lookup per printer, so the grid can show each printer's areas in a single
		/// cell.
		/// </summary>
		private void LoadData()
		{
			//取出Printer基本資訊
			DataTable dtPrinter = WDSManage.GetPrinterList();
			dtPrinter.Columns.Add("PrinterArea");

			//針對每個Printer有哪些地區
			for(int i=0;i<dtPrinter.Rows.Count;i++)
			{
				int PrinterID = Convert.ToInt32(dtPrinter.Rows[i]["PrinterID"]);
				DataTable dtPrinterArea = WDSManage.GetPrinterArea(PrinterID);
				string PrinterArea = "";
				// Joins area names with ";" and puts no separator before the first, so North and
				// South give "North;South"; a printer with no areas gets an empty string.
				for(int j=0;j<dtPrinterArea.Rows.Count;j++)
				{
					if ( j == 0)
					{
						PrinterArea = PrinterArea + dtPrinterArea.Rows[j]["AreaName"].ToString();	
					}
					else
					{
						PrinterArea = PrinterArea + ";" + dtPrinterArea.Rows[j]["AreaName"].ToString();	
					}
				}
				dtPrinter.Rows[i]["PrinterArea"] = PrinterArea;
			}

			dg_Printer.DataSource = dtPrinter;
			dg_Printer.DataBind();
	
			ShowDataGridInformation();
		}

		/// <summary>
		/// Sets the 1-based page labels and the button states. Later checks overwrite earlier ones:
		/// a single page disables all four buttons, the first page disables First and Previous, and
		/// the last page disables Next and Last.
		/// </summary>
		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_Printer.PageCount.ToString();
			lbl_NowPage.Text   = Convert.ToString (dg_Printer.CurrentPageIndex+1);	
			
			if (dg_Printer.PageCount == 1)
			{
				cmd_First.CssClass = "ImgDisable";
				cmd_First.Enabled    = false;
				cmd_Pre.CssClass = "ImgDisable";
				cmd_Pre.Enabled    = false;
				cmd_Next.CssClass = "ImgDisable";
				cmd_Next.Enabled = false;
				cmd_Last.CssClass = "ImgDisable";
				cmd_Last.Enabled    = false;
			}
			else
			{
				cmd_First.CssClass = "";
				cmd_First.Enabled  = true;
				cmd_Pre.CssClass = "";
				cmd_First.Enabled  = true;
				cmd_Next.CssClass = "";
				cmd_First.Enabled  = true				;
				cmd_Last.CssClass = "";
				cmd_First.Enabled  = true			;
			}
			
			if  (dg_Printer.CurrentPageIndex == 0)
			{
				cmd_First.CssClass = "ImgDisable";
				cmd_First.Enabled    = false;
				cmd_Pre.CssClass = "ImgDisable";
				cmd_Pre.Enabled    = false;
			}
			else
			{
				cmd_First.CssClass = "";
				cmd_Pre.Enabled  = true;
				cmd_Pre.CssClass = "";
				cmd_Pre.Enabled  = true;
			}

			if  (dg_Printer.CurrentPageIndex  == dg_Printer.PageCount-1)
			{
				cmd_Next.CssClass = "ImgDisable";
				cmd_Next.Enabled    = false;
				cmd_Last.CssClass = "ImgDisable";
				cmd_Last.Enabled    = false;
			}
			else
			{
				cmd_Next.CssClass = "";
				cmd_Next.Enabled = true;			
				cmd_Last.CssClass = "";
				cmd_Last.Enabled = true;
			}	
		}

		/// <summary>
		/// Builds the record that Confirm saves. Starting from ViewState["Printer"] keeps the
		/// PrinterID loaded by an edit; with nothing stored, the record comes from a new
		/// structPrinter. The name comes from the textbox, and PrinterIP is always set to an empty
		/// string.
		/// </summary>
		private void PickInformation()
		{
			structPrinter PrinterInformation;
			PrinterInformation = new structPrinter();

			if ( ViewState["Printer"] != null )
			{
				PrinterInformation = (structPrinter)(ViewState["Printer"]);
			}

			PrinterInformation.PrinterName = txt_PrinterName.Text.Trim();
			PrinterInformation.PrinterIP = "";

			//Original
			ViewState["Printer"] = PrinterInformation;

			//偷chk的OPEN,只能暫時存area與printer的關係
			DataTable dtArea = new DataTable();
			// The ticked areas become a one-column table of AreaIDs, so ticking the items whose
			// values are 2 and 5 gives two rows; an empty table means no area was ticked.
			dtArea.Columns.Add("AreaID");
			for(int i=0;i<ckb_Area.Items.Count;i++)
			{
				if ( ckb_Area.Items[i].Selected == true )
				{
					DataRow drArea = dtArea.NewRow();
					drArea["AreaID"] =  Convert.ToInt32(ckb_Area.Items[i].Value);
					dtArea.Rows.Add(drArea);
				}
			}	
			
			ViewState["DataTableArea"] = dtArea;
		}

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

			this.cmd_Confirm.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Confirm_Click);

			this.dg_Printer.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Printer_Edit);
			this.dg_Printer.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Printer_Delete);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Printer.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard keeps the index from going below 0.
			if  (dg_Printer.CurrentPageIndex > 0 )
			{
				dg_Printer.CurrentPageIndex = dg_Printer.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moves forward only while the index is below PageCount-1.
			if ( dg_Printer.CurrentPageIndex < dg_Printer.PageCount-1)
			{
				dg_Printer.CurrentPageIndex = dg_Printer.CurrentPageIndex + 1;
				LoadData();
			}			
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Printer.CurrentPageIndex = dg_Printer.PageCount-1;
			LoadData();
		}

		private void cmd_Confirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// PickInformation must run first, because the record and the area table are read back
			// from ViewState right after it sets them.
			if(!Page.IsValid) return;
			PickInformation();
			structPrinter PrinterInformation = (structPrinter)ViewState["Printer"];

			// A nonzero PrinterID comes from a record loaded by dg_Printer_Edit, so that printer
			// is modified. Otherwise a new printer is added and the checkboxes are cleared for the
			// next entry. ViewState["Printer"] is left as it is in both branches.
			if ( PrinterInformation.PrinterID != 0)
			{
				//Modify information
				WDSManage.ModifyPrinter(PrinterInformation,(DataTable)ViewState["DataTableArea"]);
			}
			else
			{
				//Add information
				WDSManage.AddPrinter( PrinterInformation, (DataTable)ViewState["DataTableArea"]);

				//將checkbox的選擇項目清空
				for ( int i = 0;i<ckb_Area.Items.Count;i++)
					ckb_Area.Items[i].Selected = false;
			}
			LoadData();
		}

		/// <summary>
		/// Steps back a page when the deleted row was the only one on a later page; Items still
		/// holds the rows from before the delete because LoadData runs afterwards.
		/// </summary>
		private void CheckDelete()
		{
			if  ( (dg_Printer.Items.Count == 1)  && (dg_Printer.CurrentPageIndex != 0) )
			{
				dg_Printer.CurrentPageIndex = dg_Printer.CurrentPageIndex - 1;
			}
		}

		private void dg_Printer_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page, matching
			// e.Item.ItemIndex.
			int PrinterID = Convert.ToInt32(dg_Printer.DataKeys[e.Item.ItemIndex]);
			WDSManage.DeletePrinter(PrinterID);
			CheckDelete();
			LoadData();
		}

		/// <summary>
		/// Fills the form instead of using the grid's edit mode. It clears all area ticks, loads
		/// the printer's details and stores them in ViewState["Printer"] so the next Confirm
		/// modifies that printer, then ticks its areas. The grid is not rebound here.
		/// </summary>
		private void dg_Printer_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//先reset checkbox
			int i;
			for ( i = 0;i<ckb_Area.Items.Count;i++)
				ckb_Area.Items[i].Selected = false;


			int PrinterID = Convert.ToInt32(dg_Printer.DataKeys[e.Item.ItemIndex]);
			structPrinter PrinterInformation = WDSManage.GetPrinterDetail(PrinterID);

			ViewState["Printer"] = PrinterInformation;
			txt_PrinterName.Text = PrinterInformation.PrinterName;


			DataTable dtPrinterArea = WDSManage.GetPrinterArea( PrinterInformation.PrinterID );
			// Matches each of the printer's AreaIDs against checkbox values as strings and stops
			// at the first match; an AreaID with no checkbox is skipped.
			for ( i = 0;i < dtPrinterArea.Rows.Count;i++)
			{
				for(int j = 0;j<ckb_Area.Items.Count;j++)
				{
					if ( ckb_Area.Items[j].Value == dtPrinterArea.Rows[i]["AreaID"].ToString())
					{
						ckb_Area.Items[j].Selected = true;
						break;
					}
				}
			}
		}
	}
}
