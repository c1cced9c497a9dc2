/*
 * Lists tables in a paged DataGrid, shows total, free and full counts, and supports searching plus
 * single and bulk deletion. Page_Load needs a session user with Read privilege on the Table
 * resource. Every action ends in LoadData, which fetches the whole list again. BindDataGrid then
 * applies the filter text kept in ViewState["Fiter"], binds the grid, attaches client scripts to
 * each row and sets the pager buttons. Paging and delete handlers change CurrentPageIndex before
 * calling LoadData, so the rebind shows the intended page.
 */
#region Import System Namespace
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState; 
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using UserSystem = PELVAVIO.Common.UserSystem;
#endregion

namespace PELVAVIO.WDS.WDSAdmin.Table
{
	public class TableList : System.Web.UI.Page
	{
		#region Add Web Form Designer controls
		protected System.Web.UI.WebControls.TextBox txt_TableName;
		protected System.Web.UI.WebControls.RadioButtonList rdo_TableType;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.Label lbl_Total;
		protected System.Web.UI.WebControls.Label lbl_Busy;
		protected System.Web.UI.WebControls.Label lbl_Free;
		protected System.Web.UI.WebControls.ImageButton cmd_ShowAll;
		protected System.Web.UI.WebControls.DataGrid dg_Table;
		protected System.Web.UI.WebControls.Label lbl_NoItem;
		protected System.Web.UI.WebControls.ImageButton cmd_DeleteAll;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.ImageButton cmd_AddTable;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_RowCount;
		#endregion
		WDSManage.CWDSManage WDSManage = new WDSManage.CWDSManage();

		#region Define Event
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] != null)
			{
				// CheckPrivilege reads the user ID from ViewState, so it is copied there before
				// the check.
				ViewState["UserID"]		= Session["UserID"];
				ViewState["LoginName"]	= Request.Cookies["LogonInfo"]["LoginName"]; 
				// A user without Read privilege gets the alert written by CheckPrivilege and is
				// then redirected to the main form.
				if(CheckPrivilege(UserSystem.enumOperation.Read, UserSystem.enumResource.Table) == false)
				{
					Response.Redirect("../Main/MainForm.aspx");
				}
			}
			else 
			{
				Response.Redirect("../Default.aspx");
			}
			
			if(!Page.IsPostBack)
			{
				InitailPage();
				LoadData();
				cmd_AddTable.Attributes.Add("onclick","TableDetail();");
				// The client function Check() can return false and stop the bulk-delete postback.
				cmd_DeleteAll.Attributes.Add("onclick","if(!Check()){return false;}");			
			}
		}
		private void InitailPage()
		{
			PrepareTableType();
		}

		private void PrepareTableType()
		{
			rdo_TableType.DataSource = WDSManage.GetAllTableTypeList();
			rdo_TableType.DataTextField = "TableTypeName";
			rdo_TableType.DataValueField = "TableTypeID";
			rdo_TableType.DataBind();
		}

		private void LoadData()
		{
			// Filtering happens in memory on this DataTable, so each search, page change or delete
			// reloads the whole list.
			DataTable dtbTable = WDSManage.GetAllTableList();
			BindDataGrid(dtbTable);
		}

		private void BindDataGrid(DataTable DataTableTable)
		{
			DataView dvTable = DataTableTable.DefaultView;		
			// Counts are taken before the search filter, so the labels describe every table.
			// ShowTableStatusCount resets RowFilter to empty, so the search filter has to be
			// applied after it.
			ShowTableStatusCount(dvTable);
			if(ViewState["Fiter"] != null)
			{
				// A filter built by cmd_Search_Click looks like "2>1 and TableName like '*A*' and
				// TableTypeID = 3".
				dvTable.RowFilter = ViewState["Fiter"].ToString();
			}
			dg_Table.DataSource = dvTable;
			dg_Table.DataBind();

			// Items holds only the rows of the current page, so this checks the page being shown,
			// not the total number of tables.
			if(dg_Table.Items.Count > 8)
			{
				cmd_AddTable.Visible = false;
			}
			else
			{
				cmd_AddTable.Visible = true;
			}
			// Passes the current page's row count to the page's client script through a hidden
			// field.
			hid_RowCount.Value = dg_Table.Items.Count.ToString();
			DefineDataGrid();
			ShowDataGridInformation();
		}


		private void DefineDataGrid()
		{
			if(dg_Table.Items.Count == 0)
			{
				dg_Table.Visible = false;
				lbl_NoItem.Visible = true;	
			}
			else
			{
				dg_Table.Visible = true;
				lbl_NoItem.Visible = false;	
				for(int i=0;i<dg_Table.Items.Count;i++)
				{
					LinkButton lkb_TableType;
					lkb_TableType = (LinkButton)dg_Table.Items[i].FindControl("cmd_TableCode");
					// Each row's link opens TableDetail as a modal dialog, taking the row's first
					// cell text as the TableID.
					lkb_TableType.Attributes.Add("onclick","window.showModalDialog('TableDetail.aspx?ActionID=2&TableID="+ dg_Table.Items[i].Cells[0].Text  +"',null,'dialogHeight: 180px; dialogWidth: 350px; center: Yes; help: no; resizable: no; status: no');");
					ImageButton cmd_DeleteTableType;
					cmd_DeleteTableType = (ImageButton)dg_Table.Items[i].FindControl("cmd_Delete");
					// A confirm box that returns false cancels the delete postback.
					cmd_DeleteTableType.Attributes.Add("onclick","return confirm('您确定要删除吗？');");
				}
			}
		}


		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_Table.PageCount.ToString();
			// CurrentPageIndex starts at zero, so 1 is added for display.
			lbl_NowPage.Text = Convert.ToString(dg_Table.CurrentPageIndex+1);
			if(dg_Table.PageCount == 1)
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
			// The position checks below run after the one-page check. On page 0 of 3, First and
			// Pre end up disabled while Next and Last stay enabled.
			if(dg_Table.CurrentPageIndex == 0)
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
			if(dg_Table.CurrentPageIndex == dg_Table.PageCount-1)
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


		private void ShowTableStatusCount(DataView DataViewTable)
		{
			lbl_Total.Text = DataViewTable.Count.ToString();
			// The filters use the integer enum values. Tables in any other status are counted only
			// in the total.
			DataViewTable.RowFilter = "TableStatusID = " + Convert.ToInt32(Common.enumTableStatus.Free);
			lbl_Free.Text = DataViewTable.Count.ToString();
			DataViewTable.RowFilter = "TableStatusID = " + Convert.ToInt32(Common.enumTableStatus.Full);
			lbl_Busy.Text = DataViewTable.Count.ToString();
			DataViewTable.RowFilter = "";
		}


		private void CheckDelete()
		{
			// Deleting the only row of a page other than the first moves back one page, for
			// example from index 2 to 1, so the rebind does not land on an empty page.
			if((dg_Table.Items.Count == 1)&&(dg_Table.CurrentPageIndex != 0))
			{
				dg_Table.CurrentPageIndex--;
			}
		}
		/// <summary>
		/// On failure this writes an alert script and returns false. Each caller decides whether to
		/// redirect or just stop.
		/// </summary>
		private bool CheckPrivilege(UserSystem.enumOperation Operation, UserSystem.enumResource Reousrce)
		{
			UserSystem.CUserSystem User = new UserSystem.CUserSystem();
			if(!User.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]),Operation, Reousrce))
			{
				Response.Write("<script>alert('没有权限！');</script>");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Escapes text for a DataView LIKE pattern by doubling quotes and bracketing wildcards and
		/// brackets. For example, 50%'s becomes 50[%]''s.
		/// </summary>
		private string EscapeFilterValue(string strValue)
		{
			StringBuilder sbValue = new StringBuilder();
			foreach(char chValue in strValue)
			{
				if(chValue == '\'')
				{
					sbValue.Append("''");
				}
				else if((chValue == '*')||(chValue == '%')||(chValue == '[')||(chValue == ']'))
				{
					sbValue.Append("[").Append(chValue).Append("]");
				}
				else
				{
					sbValue.Append(chValue);
				}
			}
			return sbValue.ToString();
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
			this.cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Search_Click);
			this.cmd_AddTable.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_AddTable_Click);
			this.cmd_ShowAll.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_ShowAll_Click);
			this.cmd_DeleteAll.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_DeleteAll_Click);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public void dg_Table_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(!CheckPrivilege(UserSystem.enumOperation.Delete, UserSystem.enumResource.Table))
			{
				return;
			}
			int nDele_TableID;
			// The deleted ID comes from the clicked row's data key. Bulk delete uses the first
			// cell text instead.
			nDele_TableID = Convert.ToInt32(dg_Table.DataKeys[e.Item.ItemIndex]);
			WDSManage.DeleteTable(nDele_TableID);
			CheckDelete();
			LoadData();
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The always-true "2>1" seed lets each condition be appended with " and " without
			// checking whether one came before.
			ViewState["Fiter"] = "2>1";
			if(txt_TableName.Text.Trim() != "")
			{
				ViewState["Fiter"] = ViewState["Fiter"] + " and TableName like '*" + EscapeFilterValue(txt_TableName.Text.Trim()) + "*'";
			}
			int i;
			// A RadioButtonList allows only one selection, so at most one type condition is added.
			for(i=0;i<rdo_TableType.Items.Count;i++)
			{
				if(rdo_TableType.Items[i].Selected == true)
				{
					ViewState["Fiter"] = ViewState["Fiter"] + " and TableTypeID = " + Convert.ToInt32(rdo_TableType.Items[i].Value);
				}
			} 
			// The page index returns to zero because the filtered result may have fewer pages than
			// the current index.
			dg_Table.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			dg_Table.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			if(dg_Table.CurrentPageIndex > 0)
			{
				dg_Table.CurrentPageIndex = dg_Table.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dg_Table.CurrentPageIndex < dg_Table.PageCount-1)
			{
				dg_Table.CurrentPageIndex = dg_Table.CurrentPageIndex + 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Table.CurrentPageIndex = dg_Table.PageCount-1;
			LoadData();
		}


		private void cmd_ShowAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty filter still reaches BindDataGrid, where it sets RowFilter to "" and shows
			// every row.
			ViewState["Fiter"] = "";
			LoadData();
		}

		private void cmd_AddTable_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clicking Add also opens the client-side TableDetail() dialog. The rebind here picks
			// up whatever that dialog saved.
			LoadData();
		}
	
		public void dg_Table_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LoadData();
		}
		private void cmd_DeleteAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!CheckPrivilege(UserSystem.enumOperation.Delete, UserSystem.enumResource.Table))
			{
				return;
			}
			int nDeleted = 0;
			// Each checked row's ID is read from its first cell, and the table is deleted one ID
			// at a time.
			for(int i=0;i<dg_Table.Items.Count;i++)
			{
				CheckBox ckb_Delete;
				ckb_Delete = (CheckBox)dg_Table.Items[i].FindControl("ckb_Table");
				if(ckb_Delete.Checked == true)
				{
					int nDele_TableID;
					nDele_TableID = Convert.ToInt32(dg_Table.Items[i].Cells[0].Text);
					WDSManage.DeleteTable(nDele_TableID);
					nDeleted++;
				}
			}
			// If every row on a page other than the first was deleted, for example all 5 rows on
			// index 3, the grid moves back to index 2 before rebinding.
			if((nDeleted == dg_Table.Items.Count)&&(dg_Table.CurrentPageIndex != 0))
			{
				dg_Table.CurrentPageIndex--;
			}
			LoadData();
		}
	}
}
