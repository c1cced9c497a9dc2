/*
 * Adds or edits one table record from a pop-up window, using query-string values and page view
 * state. Page_Load copies TableID and ActionID into ViewState on every request. On the first load
 * it binds the table-type and area dropdowns, and in Modify mode it fills the form from the stored
 * record. On OK, PickInformation writes the form values onto the record kept in
 * ViewState["Table"]. AddTable or ModifyTable then sends that record to CWDSManage, and
 * HandleInformation turns the result into a script that shows an alert or closes the window.
 */
#region Import System Namespace
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState; 
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion

namespace PELVAVIO.WDS.WDSAdmin.Table
{
	public class TableDetail : System.Web.UI.Page
	{
		#region Add Web Form Designer controls

		protected System.Web.UI.WebControls.TextBox txt_TableName;
		protected System.Web.UI.WebControls.ImageButton cmd_OK;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_TableName;
		protected System.Web.UI.WebControls.ValidationSummary vs_All;
		protected System.Web.UI.WebControls.TextBox txt_Number;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_Number;
		protected System.Web.UI.WebControls.RangeValidator rv_Number;
		protected System.Web.UI.WebControls.DropDownList drp_TableType;
		protected System.Web.UI.WebControls.DropDownList drp_Area;
		protected System.Web.UI.WebControls.ImageButton cmd_Cancel;
 
		#endregion
		/// <summary>
		/// A single service object per page instance serves every data call the page makes.
		/// </summary>
		WDSManage.CWDSManage WDSManage = new WDSManage.CWDSManage();

		#region Define Event 			
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with one argument ends the request, so only requests that have a
			// session user reach the code below.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// These values are read again on each postback, so the page mode comes from the URL
			// the dialog was opened with, such as TableDetail.aspx?ActionID=2&TableID=5 from the
			// list page.
			ViewState["TableID"] = Request.QueryString["TableID"];
			ViewState["Action"] = Request.QueryString["ActionID"];
			if(!Page.IsPostBack)
			{
				// Both dropdowns are bound before LoadOldDate because LoadTableType and LoadArea
				// search their items to set the selection.
				IntialPage();
				if(Convert.ToInt32(ViewState["Action"]) == Convert.ToInt32(Common.enumAction.Modify))
				{
					LoadOldDate();
				}
			}
			// Marks the response as not cacheable, so reopening the dialog requests the page
			// again.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
		}	

		private void IntialPage()
		{
			//餐桌类型
			PrepareTableType();
			//区域
			PrepareAreaList();
		}

		private void PrepareAreaList()
		{
			drp_Area.DataSource = WDSManage.GetUserAreaList();
			drp_Area.DataTextField = "AreaName";
			drp_Area.DataValueField = "AreaID";
			drp_Area.DataBind();
		}

		private void PrepareTableType()
		{
			drp_TableType.DataSource = WDSManage.GetAllTableTypeList();
			drp_TableType.DataTextField = "TableTypeName";
			drp_TableType.DataValueField = "TableTypeID";
			drp_TableType.DataBind();
		}
		private void LoadOldDate()
		{
			// If TableID is missing or "0", the form stays empty and ViewState["Table"] is never
			// set, so a later submit starts from a new record.
			if((ViewState["TableID"] != null)&&(ViewState["TableID"].ToString() != "0"))
			{
				Common.structTable Table= WDSManage.GetTableDetail(Convert.ToInt32(ViewState["TableID"]));
				txt_TableName.Text = Table.TableName.Trim();
				txt_Number.Text = Table.PersonLimit.ToString();
				LoadTableType(Convert.ToInt32(Table.TableType));
				LoadArea(Table.Area.AreaID);
				// The whole record is stored, so fields that the form does not show go back
				// unchanged through ModifyTable.
				ViewState["Table"] = Table;
			}

		}

		/// <summary>
		/// Compares item values as strings, so TableType 3 matches the item whose value is "3". If
		/// nothing matches, the current selection is kept.
		/// </summary>
		private void LoadTableType(int nTableTypeID)
		{
			int i;
			for(i=0;i<drp_TableType.Items.Count;i++)
			{
				if(drp_TableType.Items[i].Value == nTableTypeID.ToString())
				{
					drp_TableType.SelectedIndex = i;
					break;
				}
			}
		}

		private void LoadArea(int nAreaID)
		{
			int i;
			for(i=0;i<drp_Area.Items.Count;i++)
			{
				if(drp_Area.Items[i].Value == nAreaID.ToString())
				{
					drp_Area.SelectedIndex = i;
					break;
				}
			}
		}


		private void PrepareSubmit()
		{
			PickInformation();
		}

		private void PickInformation()
		{
			// On edit this is replaced by the stored record, and only the four fields below are
			// overwritten.
			Common.structTable	Table	= new Common.structTable();
			if(ViewState["Table"] != null)
			{
				Table = (Common.structTable)ViewState["Table"];
			}
			Table.TableName		= txt_TableName.Text.Trim();
			// cmd_OK_Click returns early unless Page.IsValid, so the required and range validators
			// on txt_Number have run before this parse.
			Table.PersonLimit	= Convert.ToInt32(txt_Number.Text.Trim());
			Table.TableType		= (Common.enumTableType)Convert.ToInt32(drp_TableType.SelectedValue);
			Table.Area.AreaID	= Convert.ToInt32(drp_Area.SelectedValue);
			
			ViewState["Table"] = Table;
		}

		private void AddTable()
		{
			int nReturnNumber;
			
			nReturnNumber = WDSManage.AddTable((Common.structTable)ViewState["Table"]);
			HandleInformation(nReturnNumber);
		}

		private void ModifyTable()
		{
			int nReturnNumber;
			
			nReturnNumber = WDSManage.ModifyTable((Common.structTable)ViewState["Table"]);
			HandleInformation(nReturnNumber);
		}

		private void HandleInformation(int nReturnNumber)
		{
			
			// On a SameObject result the window stays open with an alert so the name can be
			// changed. Any other result closes the window.
			if(nReturnNumber == Common.CCommonDeclare.SameObject)
			{
				Response.Write("<script>alert('存在相同的餐位名！');</script>");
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

		private void cmd_Cancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}

		private void cmd_OK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid) return;
			PrepareSubmit();
			// Any ActionID other than Add, including a missing one, is sent to ModifyTable.
			if(Convert.ToInt32(ViewState["Action"]) != Convert.ToInt32(Common.enumAction.Add))
			{
				ModifyTable();
			}
			else
			{
				AddTable();

			}
		}

	}
}
