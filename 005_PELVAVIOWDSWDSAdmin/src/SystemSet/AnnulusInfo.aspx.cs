/*
 * Edits up to four time slots, each made of a checkbox and begin/end dropdowns. On first load,
 * each slot whose AnnulusID (1 to 4) exists is checked, and its dropdowns are set to the stored
 * times. On Add, a checked slot is saved through ModifyAnnulus and an unchecked one is removed
 * through DeleteAnnulus. Slot 1 is read from AnnulusID 1 and saved as enumAnnulus.Morning, slot 2
 * as Noon, slot 3 as Evening and slot 4 as Night, so loading and saving are matched by slot
 * position.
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


namespace PELVAVIO.WDS.WDSAdmin.SystemSet
{
	public class AnnulusInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_Add;
		protected System.Web.UI.WebControls.DropDownList drp_BeginTime1;
		protected System.Web.UI.WebControls.DropDownList drp_EndTime1;
		protected System.Web.UI.WebControls.DropDownList drp_BeginTime3;
		protected System.Web.UI.WebControls.DropDownList drp_BeginTime2;
		protected System.Web.UI.WebControls.DropDownList drp_EndTime2;
		protected System.Web.UI.WebControls.DropDownList drp_BeginTime4;
		protected System.Web.UI.WebControls.DropDownList drp_EndTime4;
		protected System.Web.UI.WebControls.CheckBox ckb_Time1;
		protected System.Web.UI.WebControls.CheckBox ckb_Time2;
		protected System.Web.UI.WebControls.CheckBox ckb_Time4;
		protected System.Web.UI.WebControls.CheckBox ckb_Time3;
		protected System.Web.UI.WebControls.DropDownList drp_EndTime3;
	
		/// <summary>
		/// Created with each page instance, so every request uses a new manager.
		/// </summary>
		private CWDSManage WDSManage=new CWDSManage();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// Loading only on the first request keeps the user's postback choices from being
			// overwritten by the stored values.
			if(!Page.IsPostBack)
			{
				LoadData();
			}
		}

		/// <summary>
		/// Reuses one view and swaps its RowFilter per slot, reading only the first matching row. A
		/// dropdown keeps its default selection if no item's text exactly equals the stored time
		/// string.
		/// </summary>
		private void LoadData()
		{
			DataView dvAnnulus = WDSManage.GetAnnulusList().DefaultView;
			
			dvAnnulus.RowFilter = "AnnulusID = 1";
			if(dvAnnulus.Count != 0)
			{
				ckb_Time1.Checked = true;
				for(int i=0;i<drp_BeginTime1.Items.Count;i++)
				{
					// The match is by display Text, not Value, so the dropdown texts must use the
					// same format as the stored BeginTime and EndTime.
					if(drp_BeginTime1.Items[i].Text == dvAnnulus[0]["BeginTime"].ToString())
					{
						drp_BeginTime1.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<drp_EndTime1.Items.Count;i++)
				{
					if(drp_EndTime1.Items[i].Text == dvAnnulus[0]["EndTime"].ToString())
					{
						drp_EndTime1.SelectedIndex = i;
						break;
					}
				}
			}

			dvAnnulus.RowFilter = "AnnulusID = 2";
			if(dvAnnulus.Count != 0)
			{
				ckb_Time2.Checked = true;
				for(int i=0;i<drp_BeginTime2.Items.Count;i++)
				{
					if(drp_BeginTime2.Items[i].Text == dvAnnulus[0]["BeginTime"].ToString())
					{
						drp_BeginTime2.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<drp_EndTime2.Items.Count;i++)
				{
					if(drp_EndTime2.Items[i].Text == dvAnnulus[0]["EndTime"].ToString())
					{
						drp_EndTime2.SelectedIndex = i;
						break;
					}
				}
			}

			dvAnnulus.RowFilter = "AnnulusID = 3";
			if(dvAnnulus.Count != 0)
			{
				ckb_Time3.Checked = true;
				for(int i=0;i<drp_BeginTime3.Items.Count;i++)
				{
					if(drp_BeginTime3.Items[i].Text == dvAnnulus[0]["BeginTime"].ToString())
					{
						drp_BeginTime3.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<drp_EndTime3.Items.Count;i++)
				{
					if(drp_EndTime3.Items[i].Text == dvAnnulus[0]["EndTime"].ToString())
					{
						drp_EndTime3.SelectedIndex = i;
						break;
					}
				}
			}

			dvAnnulus.RowFilter = "AnnulusID = 4";
			if(dvAnnulus.Count != 0)
			{
				ckb_Time4.Checked = true;
				for(int i=0;i<drp_BeginTime4.Items.Count;i++)
				{
					if(drp_BeginTime4.Items[i].Text == dvAnnulus[0]["BeginTime"].ToString())
					{
						drp_BeginTime4.SelectedIndex = i;
						break;
					}
				}
				for(int i=0;i<drp_EndTime4.Items.Count;i++)
				{
					if(drp_EndTime4.Items[i].Text == dvAnnulus[0]["EndTime"].ToString())
					{
						drp_EndTime4.SelectedIndex = i;
						break;
					}
				}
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Handles all four slots in a single click, each independently. The selected texts are
		/// trimmed before they are passed on.
		/// </summary>
		private void cmd_Add_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ckb_Time1.Checked)
				WDSManage.ModifyAnnulus((int)enumAnnulus.Morning , drp_BeginTime1.SelectedItem.Text.Trim() , drp_EndTime1.SelectedItem.Text.Trim() );
			else
				WDSManage.DeleteAnnulus((int)enumAnnulus.Morning);

			if(ckb_Time2.Checked)
				WDSManage.ModifyAnnulus((int)enumAnnulus.Noon , drp_BeginTime2.SelectedItem.Text.Trim() , drp_EndTime2.SelectedItem.Text.Trim() );
			else
				WDSManage.DeleteAnnulus((int)enumAnnulus.Noon);

			if(ckb_Time3.Checked)
				WDSManage.ModifyAnnulus((int)enumAnnulus.Evening , drp_BeginTime3.SelectedItem.Text.Trim() , drp_EndTime3.SelectedItem.Text.Trim() );
			else
				WDSManage.DeleteAnnulus((int)enumAnnulus.Evening);

			if(ckb_Time4.Checked)
				WDSManage.ModifyAnnulus((int)enumAnnulus.Night , drp_BeginTime4.SelectedItem.Text.Trim() , drp_EndTime4.SelectedItem.Text.Trim() );
			else
				WDSManage.DeleteAnnulus((int)enumAnnulus.Night);

		}
	}
}
