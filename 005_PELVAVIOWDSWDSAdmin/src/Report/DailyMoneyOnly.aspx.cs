/*
 * Builds a paged daily money report. LoadData pulls every day's totals from CReport and narrows
 * them by the date range that GetFilter saved in ViewState. For each visible grid row, it then
 * rewrites two columns using a second order-detail table and that day's adjustment fields. Search,
 * the four pager buttons and Excel export all set the paging state first and then call LoadData,
 * which ends by refreshing the pager through ShowDataGridInformation. The chart button swaps the
 * grid and pager for a frame after saving the same range into Session.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using PELVAVIO.WDS.Report;
		
	public class DailyMoneyOnly : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.ImageButton cmd_Excel;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.DataGrid dg_Money;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;

		#region Web 窗体设计器生成的代码
		
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Search_Click);
			this.cmd_Chart.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Chart_Click);
			this.cmd_Excel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Excel_Click);
			this.rdo_Time.SelectedIndexChanged += new System.EventHandler(this.rdo_Time_SelectedIndexChanged);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if (! Page.IsPostBack)
			{
				Frame.Visible = false;
                // Both boxes use the invariant format, giving a four-digit year and two-digit
                // month and day that compare in date order as text. They are only defaults: this
                // first LoadData runs without a filter, so every date is listed until Search
                // builds one.
                txt_BeginDate.Text = DateTime.Now.AddDays(-7).ToString("yyyy/MM/dd",   System.Globalization.DateTimeFormatInfo.InvariantInfo);
                txt_EndDate.Text = DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
				LoadData();
			}
		}
		
		private void LoadData()
		{
			PELVAVIO.WDS.Report.CReport r = new PELVAVIO.WDS.Report.CReport();
			DataView dv = r.GetEveryDayMoney().DefaultView;
			if(ViewState["Filter"]!=null)
			{
				dv.RowFilter=ViewState["Filter"].ToString();
			}
			dv.Sort="OrderDate DESC";
			dg_Money.DataSource = dv;
			dg_Money.DataBind(); 
			
			DataView dv_OrderDetail = r.GetEveryDayOrderDetail().DefaultView;
			// Grid items hold only the current page, while dv holds every filtered row, so offset
			// maps item i to its view row. Page index 2 with page size 10 gives offset 20, so item
			// 0 reads dv[20]. With paging off for export, the items cover all rows and offset is
			// 0.
			int offset = dg_Money.AllowPaging ? dg_Money.CurrentPageIndex * dg_Money.PageSize : 0;
			//计算消费合计
			for(int i=0;i<dg_Money.Items.Count;i++)
			{
				decimal price = 0;
				//以自定义和系统的金额求和
				dv_OrderDetail.RowFilter = "OrderDate = '" + dg_Money.Items[i].Cells[0].Text + "' AND BalanceID = 2";
				if (dv_OrderDetail.Count > 0 && dv_OrderDetail[0]["TotalPrice"] != System.DBNull.Value && Convert.ToInt32(dv_OrderDetail[0]["TotalPrice"]) != 0)
				{
					price = price + Convert.ToDecimal(dv_OrderDetail[0]["TotalPrice"]);
				}
				dv_OrderDetail.RowFilter = "OrderDate = '" + dg_Money.Items[i].Cells[0].Text + "' AND BalanceID <> 2";
				if (dv_OrderDetail.Count > 0 && dv_OrderDetail[0]["TotalPrice"] != System.DBNull.Value && Convert.ToInt32(dv_OrderDetail[0]["TotalPrice"]) != 0)
				{
					price = price + Convert.ToDecimal(dv_OrderDetail[0]["TotalPrice"]);
				}
				// Column 1 shows the detail sum, so 1234.5 is written as ￥1,234.50. Zero gets its
				// own literal text because the custom format on 0 would give the symbol followed
				// by only .00.
				if (price != 0)
				{
					dg_Money.Items[i].Cells[1].Text = price.ToString("￥#,##.00");
				}
				else
				{
					dg_Money.Items[i].Cells[1].Text = "￥0.00";
				}
				//会员存储的钱不计算到消费合计里
				//会员卡的计算会造成重复计算，因为统计出的消费合计已经是将会员卡的钱除去计算的.
				if (dv[offset + i]["SpecialPayMoney"] == System.DBNull.Value) dv[offset + i]["SpecialPayMoney"] = 0;
				if (dv[offset + i]["AbateMoney"] == System.DBNull.Value) dv[offset + i]["AbateMoney"] = 0;
				if (dv[offset + i]["FreeMoney"] == System.DBNull.Value) dv[offset + i]["FreeMoney"] = 0;
				if (dv[offset + i]["TickMoney"] == System.DBNull.Value) dv[offset + i]["TickMoney"] = 0;
			
				// Column 7 is the detail sum plus SpecialPayMoney minus AbateMoney, FreeMoney and
				// TickMoney. For example, details of 100 and 50 with adjustments of 20, 10, 5 and
				// 0 give 155.
				price = price + Convert.ToDecimal(dv[offset + i]["SpecialPayMoney"]);
				price = price - Convert.ToDecimal(dv[offset + i]["AbateMoney"]);
				price = price - Convert.ToDecimal(dv[offset + i]["FreeMoney"]);
				price = price - Convert.ToDecimal(dv[offset + i]["TickMoney"]);

				if (price == 0)
				{
					dg_Money.Items[i].Cells[7].Text = "￥0.00";
				}
				else
				{
					dg_Money.Items[i].Cells[7].Text = price.ToString("￥#,##.00");
				}
			}
			//分页
			ShowDataGridInformation();
		}

		/// <summary>
		/// Shows a one-based page number and sets the pager buttons in three passes, with later
		/// passes overriding earlier ones for the same buttons. On page 0 of 3, First and Pre end
		/// disabled while Next and Last end enabled. With one page, all four end disabled.
		/// </summary>
		private void ShowDataGridInformation() 
		{
			lbl_TotalPage.Text = dg_Money.PageCount.ToString();
			lbl_NowPage.Text = Convert.ToString(dg_Money.CurrentPageIndex + 1);
			if (dg_Money.PageCount == 1) 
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
			if (dg_Money.CurrentPageIndex == 0) 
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
			if (dg_Money.CurrentPageIndex == (dg_Money.PageCount - 1)) 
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
		
		private void GetFilter()
		{
			// Empty boxes fall back to these bounds, so the filter always has both ends. Entered
			// text is trimmed and its single quotes are doubled so it stays inside the quoted
			// RowFilter literal, where it is compared as text against OrderDate.
			string strbegin="2005/08/01";
			string strend="2045/07/31";
			if (txt_BeginDate.Text !="")
			{
				strbegin=txt_BeginDate.Text.Trim();
			}
			if (txt_EndDate.Text !="")
			{
				strend=txt_EndDate.Text.Trim();
			}
			ViewState["Filter"] ="OrderDate >= '" + strbegin.Replace("'", "''") +
						  "'AND OrderDate <= '" + strend.Replace("'", "''") +
						  "'";					  
			// Copies the filter into Session so it is kept beyond this page's view state.
			Session["Filter"] = ViewState["Filter"];
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Money.CurrentPageIndex=0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Pre and Next check the bounds before moving, while First and Last set the index
			// directly.
			if (dg_Money.CurrentPageIndex > 0)
			{
				dg_Money.CurrentPageIndex = dg_Money.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_Money.CurrentPageIndex < (dg_Money.PageCount - 1))
			{
				dg_Money.CurrentPageIndex =dg_Money.CurrentPageIndex+1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Money.CurrentPageIndex=dg_Money.PageCount-1;
			LoadData();
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			GetFilter();
			// A new range can have fewer pages, so paging restarts at the first page before
			// reloading.
			dg_Money.CurrentPageIndex = 0;
			LoadData();
		}

		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 1 is not handled, so choosing it keeps this page.
			if(rdo_Time.SelectedIndex==0)
			{
				Response.Redirect("DailyMoney.aspx");
			}
			if(rdo_Time.SelectedIndex==2)
			{
				Response.Redirect("WeekMoney.aspx");
			}
			if(rdo_Time.SelectedIndex==3)
			{
				Response.Redirect("MonthMoney.aspx");
			}
		}

		private void cmd_Excel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			//关闭分页，显示所有报表数据
			dg_Money.AllowPaging = false;
			//重新装入数据
			LoadData();		
			// Paging was turned off and the data reloaded so the grid renders every row. Its HTML
			// is then sent as GB2312 text with an Excel content type and view state off, and
			// Response.End finishes the request.
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312"); ;  //设置输出流为简体中文
			Response.ContentType = "application/vnd.ms-excel";    //设置输出文件类型为excel文件。 
			Response.Charset="";
			this.EnableViewState = false; 
			
			System.IO.StringWriter oStringWriter = new System.IO.StringWriter(); 
			System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter); 
			dg_Money.RenderControl(oHtmlTextWriter); 
			Response.Write(oStringWriter.ToString()); 
			Response.End(); 
			//当已经导出到Excel后，再把dg_Money的分页重新设为自动，否则再装入不能分页
			dg_Money.AllowPaging = true;		
		}
		
		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles between the grid and the chart frame. On the way to the chart, GetFilter
			// stores the current range in Session, and the grid, pager and export button are
			// hidden.
			if(!Frame.Visible)
			{
				GetFilter();
				cmd_Excel.Visible = false;
				Frame.Visible = true;
				ChangePage.Visible = false;
				dg_Money.Visible = false;
			}
			else
			{
				cmd_Excel.Visible = true;
				Frame.Visible = false;
				ChangePage.Visible = true;
				dg_Money.Visible = true;
			}
		}
	}
}
