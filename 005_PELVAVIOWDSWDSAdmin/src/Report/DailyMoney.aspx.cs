/*
 * Shows a paged grid of daily takings, one row per order date, which the user can narrow to a date
 * range, page through, export to Excel, open a per-day detail or chart dialog from, or leave for
 * another period report. Every path ends in LoadData, which rebinds the grid from
 * CReport.EveryDayMoney using the range kept in ViewState["Filter"] and then rewrites two money
 * cells per row from CReport.EveryDayOrderDetail and the row's adjustment columns. Search stores
 * the range and resets the page, paging handlers move CurrentPageIndex, and the export turns
 * paging off, each before calling LoadData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Text;
using System.Globalization;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.WDS.Report;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// DailyMoney 的摘要描述。
	/// </summary>
	public class DailyMoney : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.ImageButton cmd_Graph;
		protected System.Web.UI.WebControls.CompareValidator cv_EndDate;
		protected System.Web.UI.WebControls.CompareValidator cv_BeginDate;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.DataGrid dg_Money;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.ImageButton cmd_Excel;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing UserID sends the request to the login page, and Response.Redirect with one
			// argument ends the request, so nothing below runs.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// The boxes are prefilled with the past seven days, but no filter is stored yet, so
			// the first bind shows every date until Search is clicked; on postbacks only the event
			// handlers rebind the grid.
			if(!this.Page.IsPostBack)
			{
				//給初值
				txt_BeginDate.Text = System.DateTime.Now.AddDays(-7).ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
				txt_EndDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
				LoadData();
			}
			// The chart reads the range that Search keeps in Session["Filter"].
			cmd_Graph.Attributes.Add("onclick" , "window.showModalDialog('DailyMoneyChart.aspx' , null , 'dialogHeight: 370px; dialogWidth: 620px; center: Yes; help: no; resizable: no; status: no');");
		}

		/// <summary>
		/// Binds the filtered view newest first, then for each grid item on the current page wires
		/// its date link and recomputes two cells: cell 1 is the day's BalanceID = 2 total plus its
		/// BalanceID &lt;&gt; 2 total, and cell 7 continues from that sum, adding SpecialPayMoney
		/// and subtracting AbateMoney, FreeMoney and TickMoney. Example: totals 1000 and 500,
		/// special 200, abate 50, free 30 and tick 20 give ￥1,500.00 and ￥1,600.00.
		/// </summary>
		private void LoadData()
		{
			CReport vo = new CReport();
			DataView dv = vo.EveryDayMoney().DefaultView;
			if(ViewState["Filter"] != null)
			{
				dv.RowFilter = ViewState["Filter"].ToString();
			}
			// The sort must match the order the grid is bound in, because the loop below reaches
			// each item's row in dv by position.
			dv.Sort = "OrderDate DESC";
			dg_Money.DataSource = dv;
			dg_Money.DataBind();

			//實收金額 = 餐廳帳單+廚房帳單
			DataView dv_Detail = vo.EveryDayOrderDetail().DefaultView;
			// Grid items are numbered within the page; the view's rows from the page's first one.
			int offset = dg_Money.AllowPaging ? dg_Money.CurrentPageIndex * dg_Money.PageSize : 0;
			// Example: on page index 2 with PageSize 10 the offset is 20, so grid item 3 reads
			// dv[23]; with paging off, as in the export, the offset is 0.
			for(int i=0 ; i < dg_Money.Items.Count ; i++)
			{
				LinkButton cmd_Detail = (LinkButton)dg_Money.Items[i].Cells[0].FindControl("cmd_Detail");
				// The link text is the order date; it becomes the Date query value and the key for
				// the detail filters below.
				cmd_Detail.Attributes.Add("onclick" , "window.showModalDialog('DailyMoneyDetail.aspx?Date=" + cmd_Detail.Text + "' , null , 'dialogHeight: 300px; dialogWidth: 600px; center: Yes; help: no; resizable: no; status: no');");

				decimal decRealPayMoney = 0;
				// Only the first matching row is read; no match, a DBNull or a zero total adds
				// nothing.
				dv_Detail.RowFilter = "OrderDate = '" + cmd_Detail.Text + "' AND BalanceID = 2";
				if(dv_Detail.Count != 0 && dv_Detail[0]["TotalPrice"] != System.DBNull.Value && System.Convert.ToInt32(dv_Detail[0]["TotalPrice"]) != 0)
				{
					decRealPayMoney = decRealPayMoney + System.Convert.ToDecimal(dv_Detail[0]["TotalPrice"]);
				}
				
				dv_Detail.RowFilter = "OrderDate = '" + cmd_Detail.Text + "' AND BalanceID <> 2";
				if(dv_Detail.Count != 0 && dv_Detail[0]["TotalPrice"] != System.DBNull.Value && System.Convert.ToInt32(dv_Detail[0]["TotalPrice"]) != 0)
				{
					decRealPayMoney = decRealPayMoney + System.Convert.ToDecimal(dv_Detail[0]["TotalPrice"]);
				}

				// With the "#,##.00" pattern zero would print as "￥.00", so zero is written out
				// explicitly.
				if(decRealPayMoney != 0)
				{
					dg_Money.Items[i].Cells[1].Text = decRealPayMoney.ToString("￥#,##.00");
				}
				else
				{
					dg_Money.Items[i].Cells[1].Text = "￥0.00";
				}
                //2005-5-9----------------------start
                if (dv[offset + i]["SpecialPayMoney"] == System.DBNull.Value)
                {
                    // DBNull adjustments are replaced with 0 in the view's row so the conversions
                    // below cannot fail.
                    dv[offset + i]["SpecialPayMoney"] = 0;
                }
                if (dv[offset + i]["AbateMoney"] == System.DBNull.Value)
                {
                    dv[offset + i]["AbateMoney"] = 0;
                }
                if (dv[offset + i]["FreeMoney"] == System.DBNull.Value)
                {
                    dv[offset + i]["FreeMoney"] = 0;
                }
                if (dv[offset + i]["TickMoney"] == System.DBNull.Value)
                {
                    dv[offset + i]["TickMoney"] = 0;
                }
                decRealPayMoney = decRealPayMoney + System.Convert.ToDecimal(dv[offset + i]["SpecialPayMoney"]);
                decRealPayMoney = decRealPayMoney - System.Convert.ToDecimal(dv[offset + i]["AbateMoney"]);
                decRealPayMoney = decRealPayMoney - System.Convert.ToDecimal(dv[offset + i]["FreeMoney"]);
                decRealPayMoney = decRealPayMoney - System.Convert.ToDecimal(dv[offset + i]["TickMoney"]);
                //------------------------end-----------------------

				if( decRealPayMoney == 0)
				{
					dg_Money.Items[i].Cells[7].Text = "￥0.00";
				}
				else
				{
					dg_Money.Items[i].Cells[7].Text = decRealPayMoney.ToString("￥#,##.00");
				}
			}

			ShowDataGridInformation();
		}

		
		#region ShowDataGridInformation
		/// <summary>
		/// Fills the 1-based page labels, so CurrentPageIndex 0 shows as 1, and sets the paging
		/// buttons; the first-page and last-page checks run after the single-page block and
		/// override it for their buttons.
		/// </summary>
		private void ShowDataGridInformation()//顯示頁面資訊 :: 目前頁面 / 總頁數
		{
			lbl_TotalPage.Text = dg_Money.PageCount.ToString();
			lbl_NowPage.Text = Convert.ToString(dg_Money.CurrentPageIndex + 1);	
		

			if( dg_Money.PageCount == 1)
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

			if( dg_Money.CurrentPageIndex == 0 )
			{
				this.cmd_First.CssClass = "ImgDisable";
				this.cmd_First.Enabled = false;
				this.cmd_Pre.CssClass = "ImgDisable";
				this.cmd_Pre.Enabled = false;
			}
			else
			{
				cmd_First.CssClass = "";
				cmd_Pre.Enabled = true;
				cmd_Pre.CssClass = "";
				cmd_Pre.Enabled = true;
			}

			if( dg_Money.CurrentPageIndex == this.dg_Money.PageCount - 1)
			{
				this.cmd_Next.CssClass = "ImgDisable";
				this.cmd_Next.Enabled = false;
				this.cmd_Last.CssClass = "ImgDisable";
				this.cmd_Last.Enabled = false;
			}
			else
			{
				cmd_Next.CssClass = "";
				cmd_Next.Enabled = true;
				cmd_Last.CssClass = "";
				cmd_Last.Enabled = true;
			}
		}
		#endregion

		#region Web Form 設計工具產生的程式碼
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 此為 ASP.NET Web Form 設計工具所需的呼叫。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Search_Click);
            this.cmd_Excel.Click += new ImageClickEventHandler(cmd_Excel_Click);
			this.rdo_Time.SelectedIndexChanged += new EventHandler(rdo_Time_SelectedIndexChanged);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Event 區
		/// <summary>
		/// Each paging handler changes CurrentPageIndex and rebinds through LoadData, which
		/// reapplies the stored filter; Pre and Next check the bounds first and do nothing at
		/// either end.
		/// </summary>
		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Money.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dg_Money.CurrentPageIndex > 0)
			{
				this.dg_Money.CurrentPageIndex  = this.dg_Money.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dg_Money.CurrentPageIndex < this.dg_Money.PageCount - 1)
			{
				this.dg_Money.CurrentPageIndex  = this.dg_Money.CurrentPageIndex + 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Money.CurrentPageIndex  = this.dg_Money.PageCount - 1;
			LoadData();
		}

		/// <summary>
		/// IsValid reflects the CompareValidators on the date boxes; an invalid entry leaves the
		/// grid unchanged.
		/// </summary>
		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid) return;
			string strBeginDate = "2005/08/01";
			string strFinishDate = "2045/07/31";
			
			// An empty box keeps the fixed bound above; single quotes are doubled so the text
			// stays inside the quoted literal of the RowFilter expression.
			if(txt_BeginDate.Text != "")
				strBeginDate = txt_BeginDate.Text.Trim().Replace("'", "''");
			if(txt_EndDate.Text != "")
				strFinishDate = txt_EndDate.Text.Trim().Replace("'", "''");
								
			//依搜尋條件排序
			this.ViewState["Filter"] = "OrderDate >= '" + strBeginDate + "'AND OrderDate <= '" + strFinishDate + "'";
			// Also kept in Session under "Filter", where the daily takings chart reads it.
			Session["Filter"] = this.ViewState["Filter"];
			// Back to the first page, since the narrowed set may have fewer pages than the current
			// index.
			this.dg_Money.CurrentPageIndex = 0;
			this.LoadData();
		}

		/// <summary>
		/// Index 0 keeps this page, and indexes 1 to 3 redirect to the daily-only, weekly and
		/// monthly reports; each redirect ends the request.
		/// </summary>
		private void rdo_Time_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.rdo_Time.SelectedIndex == 1)
			{
				Response.Redirect("DailyMoneyOnly.aspx");
			}
			if(this.rdo_Time.SelectedIndex == 2)
			{
				Response.Redirect("WeekMoney.aspx");
			}
			if(rdo_Time.SelectedIndex == 3)
			{
				Response.Redirect("MonthMoney.aspx");
			}
		}
        /// <summary>
        /// With paging off, LoadData binds and fills every filtered row; the grid's HTML is then
        /// written as the whole response with an Excel content type in GB2312, and Response.End
        /// stops the request.
        /// </summary>
        private void cmd_Excel_Click(object sender, ImageClickEventArgs e)
        {
            this.dg_Money.AllowPaging = false;
            this.LoadData();
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");

            Response.ContentType = "application/vnd.ms-excel";
            Response.Charset = "";
            EnableViewState = false;
            System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
            this.dg_Money.RenderControl(oHtmlTextWriter);
            Response.Write(oStringWriter.ToString());
            Response.End();
            dg_Money.AllowPaging = true;
        }

        /// <summary>
        /// The export renders the grid, with its cmd_Detail links, on its own outside the form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
		#endregion
	}
}
