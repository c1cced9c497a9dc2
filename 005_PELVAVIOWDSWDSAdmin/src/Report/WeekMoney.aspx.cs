/*
 * Shows income per Monday-to-Sunday week for a user-chosen date range in a paged grid, with chart
 * and Excel views. LoadData widens the typed dates to whole weeks with CheckDate and binds the
 * week list to the grid. It then fills each visible row's money cell from day-level data. Paging
 * buttons change the page index and call LoadData again. The chart button copies the typed dates
 * into session for the chart page and swaps the grid for the frame. The print button renders the
 * full grid as an Excel download.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Globalization;

	/// <summary>
	///		WeekMoney 的摘要说明。
	/// </summary>
	public class WeekMoney : System.Web.UI.Page
	{
		/// <summary>
		/// Start and end date boxes; their text feeds both LoadData and, through GetFilter, the
		/// session.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		/// <summary>
		/// Pager row, hidden while the chart frame is shown.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.DataGrid dg_Money;
		/// <summary>
		/// Frame container toggled by cmd_Chart_Click; hidden on first load.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a UserID in session the user is sent to the login page.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if(!Page.IsPostBack)
			{
				// On first load the range defaults to the last 84 days, twelve weeks, ending
				// today, in invariant yyyy/MM/dd form.
				txt_BeginDate.Text = DateTime.Now.AddDays(-84).ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
				txt_EndDate.Text = DateTime.Now.ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);	
				LoadData();
				Frame.Visible = false;
			}
		}

		/// <summary>
		/// Rebuilds the grid from scratch, so every paging or search handler sets CurrentPageIndex
		/// first and then calls this.
		/// </summary>
		private void LoadData()
		{
			PELVAVIO.WDS.Report.CReport mReport = new PELVAVIO.WDS.Report.CReport();

			string BeginTime = txt_BeginDate.Text.Trim(), EndTime = txt_EndDate.Text.Trim();

			//检验Excel筛选条件的输入
			CheckDate(ref BeginTime, ref EndTime);
			
			// Dates are widened to full weeks first, so the week list covers whole weeks.
			DataTable dt = mReport.GetWeekList(BeginTime, EndTime);
			
			// Day-level totals and order details are loaded once, then narrowed with RowFilter for
			// each week and day.
			DataView dvDaily = mReport.GetEveryDayMoney().DefaultView;
            DataView dvList =  mReport.GetEveryDayOrderDetail().DefaultView;

			dg_Money.DataSource = dt;
			dg_Money.DataBind();

			// dg_Money.Items holds only the rows on the current page, so totals are computed just
			// for the visible weeks.
			for(int i = 0; i < dg_Money.Items.Count; i ++)
			{
				decimal totalMoney = new decimal(0);

				// Cells 1 and 2 are read as the week's begin and end dates.
				string begindate = dg_Money.Items[i].Cells[1].Text.Trim();
				string enddate = dg_Money.Items[i].Cells[2].Text.Trim();

				// Filter is begin inclusive to the day after end exclusive, so the whole end day
				// counts; week 2024/01/01–2024/01/07 filters OrderDate < '2024/01/08'.
				dvDaily.RowFilter = "OrderDate >= '" + begindate + "' AND OrderDate < '" + Convert.ToDateTime(enddate).AddDays(1).ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo) + "'";

				for(int j = 0; j < dvDaily.Count; j++)
				{
					decimal dayMoney = new decimal(0);

					// Adds the first detail row with BalanceID 2 and then, below, the first with
					// any other BalanceID; null or zero TotalPrice is skipped.
					dvList.RowFilter = "OrderDate = '" + dvDaily[j]["OrderDate"].ToString() + "' AND BalanceID = 2";
					if(dvList.Count != 0 && dvList[0]["TotalPrice"] != System.DBNull.Value && System.Convert.ToInt32(dvList[0]["TotalPrice"]) != 0)
					{
						dayMoney += Convert.ToDecimal(dvList[0]["TotalPrice"]);
					}

					dvList.RowFilter = "OrderDate = '" + dvDaily[j]["OrderDate"].ToString() + "' AND BalanceID <> 2";
					if(dvList.Count != 0 && dvList[0]["TotalPrice"] != System.DBNull.Value && System.Convert.ToInt32(dvList[0]["TotalPrice"]) != 0)
					{
						dayMoney += Convert.ToDecimal(dvList[0]["TotalPrice"]);
					}

					// Null adjustment columns are written as 0 into the day view's rows so the
					// Convert.ToDecimal calls below get a number.
					if(dvDaily[j]["SpecialPayMoney"] == System.DBNull.Value)
					{
						dvDaily[j]["SpecialPayMoney"] = 0;
					}
					if(dvDaily[j]["AbateMoney"] == System.DBNull.Value)
					{
						dvDaily[j]["AbateMoney"] = 0;
					}
					if(dvDaily[j]["FreeMoney"] == System.DBNull.Value)
					{
						dvDaily[j]["FreeMoney"] = 0;
					}
					if(dvDaily[j]["TickMoney"] == System.DBNull.Value)
					{
						dvDaily[j]["TickMoney"] = 0;
					}

					// Day income = detail totals + SpecialPayMoney − AbateMoney − FreeMoney −
					// TickMoney; e.g. 500 + 300 + 20 − 10 − 5 − 0 = 805.
					dayMoney += Convert.ToDecimal(dvDaily[j]["SpecialPayMoney"]);
					dayMoney -= Convert.ToDecimal(dvDaily[j]["AbateMoney"]);
					dayMoney -= Convert.ToDecimal(dvDaily[j]["FreeMoney"]);
					dayMoney -= Convert.ToDecimal(dvDaily[j]["TickMoney"]);

					totalMoney += dayMoney;			
				}
					// Week sum replaces cell 3; 1234.5 prints as "￥1,234.50".
					dg_Money.Items[i].Cells[3].Text = totalMoney.ToString("￥#,##.00");
			}
			ShowDataGridInformation();
		}

		/// <summary>
		/// Updates page labels and enables or disables the pager buttons; the first-page and
		/// last-page checks run after the single-page check and override it.
		/// </summary>
		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_Money.PageCount.ToString();
			lbl_NowPage.Text = Convert.ToString(dg_Money.CurrentPageIndex + 1);

			if(dg_Money.PageCount == 1)
			{
				cmd_First.CssClass = "ImgDisable";
				cmd_First.Enabled = false;
				cmd_Pre.CssClass="ImgDisable";
				cmd_Pre.Enabled = false;
				cmd_Next.CssClass="ImgDisable";
				cmd_Next.Enabled = false;
				cmd_Last.CssClass="ImgDisable";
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

			if(dg_Money.CurrentPageIndex == 0)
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
			if(dg_Money.CurrentPageIndex == dg_Money.PageCount -1)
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

		/// <summary>
		/// Moves BeginDate back to its Monday and EndDate forward to its Sunday and returns both as
		/// yyyy/MM/dd; a Wednesday start goes back 2 days and a Thursday end goes forward 3. Text
		/// that Convert.ToDateTime cannot parse throws here.
		/// </summary>
		private void CheckDate(ref string BeginDate, ref string EndDate)
		{
			DateTime tBeginDate = Convert.ToDateTime(BeginDate);
			switch (tBeginDate.DayOfWeek)
			{
				case DayOfWeek.Monday:
					break;
				case DayOfWeek.Tuesday:
					tBeginDate = tBeginDate.AddDays(-1);
					break;
				case DayOfWeek.Wednesday:
					tBeginDate = tBeginDate.AddDays(-2);
					break;
				case DayOfWeek.Thursday:
					tBeginDate = tBeginDate.AddDays(-3);
					break;
				case DayOfWeek.Friday:
					tBeginDate = tBeginDate.AddDays(-4);
					break;
				case DayOfWeek.Saturday:
					tBeginDate = tBeginDate.AddDays(-5);
					break;
				case DayOfWeek.Sunday:
					tBeginDate = tBeginDate.AddDays(-6);
					break;
			}
            BeginDate = tBeginDate.ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);

			DateTime tEndDate = Convert.ToDateTime(EndDate);
			switch (tEndDate.DayOfWeek)
			{
				case DayOfWeek.Monday:
					tEndDate = tEndDate.AddDays(6);
					break;
				case DayOfWeek.Tuesday:
					tEndDate = tEndDate.AddDays(5);
					break;
				case DayOfWeek.Wednesday:
					tEndDate = tEndDate.AddDays(4);
					break;
				case DayOfWeek.Thursday:
					tEndDate = tEndDate.AddDays(3);
					break;
				case DayOfWeek.Friday:
					tEndDate = tEndDate.AddDays(2);
					break;
				case DayOfWeek.Saturday:
					tEndDate = tEndDate.AddDays(1);
					break;
				case DayOfWeek.Sunday:
					break;
			}
			EndDate = tEndDate.ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
		}

		private DateTime ConvertDayOfWeek(DateTime DateTimeObj)
		{
			DateTime result = DateTimeObj;
			return result;
		}

		private void GetFilter()
		{
			// Empty boxes leave any earlier session value in place; the stored text is as typed,
			// not widened to whole weeks.
			if(txt_BeginDate.Text != "")
			{
				Session["BeginTime"] = txt_BeginDate.Text;
			}
			if(txt_EndDate.Text != "")
			{
				Session["EndTime"] = txt_EndDate.Text;			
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
			this.cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Search_Click);
			this.cmd_Chart.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Chart_Click);
			this.cmd_Print.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Print_Click);
			this.rdo_Time.SelectedIndexChanged += new System.EventHandler(this.rdo_Time_SelectedIndexChanged);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Indexes 0, 1 and 3 redirect to the daily, daily-only and monthly pages; index 2 leaves
		/// this page in place.
		/// </summary>
		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(rdo_Time.SelectedIndex == 0)
			{
				Response.Redirect("DailyMoney.aspx");
			}
			if(rdo_Time.SelectedIndex == 1)
			{
				Response.Redirect("DailyMoneyOnly.aspx");
			}
			if(rdo_Time.SelectedIndex == 3)
			{
				Response.Redirect("MonthMoney.aspx");
			}
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Resets to the first page because a new range can have fewer pages than the current
			// index.
			dg_Money.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Money.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Pre and Next check bounds before moving; First and Last set the index directly.
			if(dg_Money.CurrentPageIndex > 0)
			{
				dg_Money.CurrentPageIndex --;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dg_Money.CurrentPageIndex < dg_Money.PageCount - 1)
			{
				dg_Money.CurrentPageIndex ++;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Money.CurrentPageIndex = dg_Money.PageCount - 1;
			LoadData();
		}

		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Acts as a toggle: the first click stores the filter and shows the frame instead of
			// the grid, print button and pager, and the next click restores them.
			if(Frame.Visible == false)
			{
				GetFilter();

				Frame.Visible = true;
				cmd_Print.Visible = false;
				ChangePage.Visible = false;
				dg_Money.Visible = false;
			}
			else
			{
				cmd_Print.Visible = true;
				Frame.Visible = false;
				ChangePage.Visible = true;
				dg_Money.Visible = true;
			}
		}

		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Paging is turned off so LoadData binds and totals every week, not one page.
			dg_Money.AllowPaging = false;

			LoadData();

			// Output is sent as GB2312 with an Excel content type, and the grid's HTML is the
			// whole response body.
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/vnd.ms-excel";
			Response.Charset = "";
			this.EnableViewState = false;

			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
			dg_Money.RenderControl(oHtmlTextWriter);
			Response.Write(oStringWriter.ToString());
			Response.End();

			dg_Money.AllowPaging = true;
		}
	}
}
