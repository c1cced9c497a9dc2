/*
 * Shows the dish report for a chosen date range in a paged DataGrid, with a toggle to a chart
 * frame and an Excel export of the full grid. GetFilter turns the text boxes into the session keys
 * BeginTime and EndTime, and LoadData passes those keys to CReport.GetTimeSpanDish. GetFilter
 * therefore has to run before the first LoadData and again whenever the range should change.
 * Paging handlers only move CurrentPageIndex and rebind, so they keep using the range from the
 * last search.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ZedGraph;
	using PELVAVIO.WDS.Report;
	using System.IO;

	/// <summary>
	/// WeekDish 的摘要描述。
	/// </summary>
	public class WeekDish : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.ImageButton cmd_Excel;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.DataGrid dg_Dish;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;

		private void Page_Load(object sender, System.EventArgs e) 
		{
			// Response.Redirect with only a URL ends the request when no user id is in session.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if(!this.Page.IsPostBack)
			{
				// On first load the range is the last 7 days up to today; GetFilter runs before
				// LoadData because LoadData reads the session keys with ToString, and a missing
				// key would fail.
				this.txt_BeginDate.Text = System.DateTime.Now.AddDays(-7).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				this.txt_EndDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				this.GetFilter();
				this.LoadData();
				this.Frame.Visible = false;
			}

		}
		/// <summary>
		/// The fallback dates apply only when a box is empty, and in that case the matching session
		/// key keeps its earlier value; Convert.ToDateTime throws on end text it can't parse.
		/// </summary>
		private void GetFilter()
		{
			string StrBeginDate="2005/08/01",StrEndDate="2045/07/31";
			if(this.txt_BeginDate.Text != "")
			{
				StrBeginDate = this.txt_BeginDate.Text.Trim();
				this.Session["BeginTime"] = StrBeginDate;
			}
			if(this.txt_EndDate.Text != "")
			{
				StrEndDate = this.txt_EndDate.Text.Trim();
				// The span ends before its last argument, so the end day is passed as the day after it.
				this.Session["EndTime"] = System.Convert.ToDateTime(StrEndDate).AddDays(1).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			}

			// Stores a filter with the same exclusive upper bound, so an end date on a Friday
			// gives OrderDate before the following Saturday.
			this.ViewState["Filter"] = "OrderDate >= '" + StrBeginDate + "' AND OrderDate < '" + System.Convert.ToDateTime(StrEndDate).AddDays(1).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo) + "'";
		}
		private void LoadData()
		{
			CReport report = new CReport();
			
			// The begin key holds the date as typed and the end key holds the day after the chosen
			// end.
			DataView DV = report.GetTimeSpanDish(this.Session["BeginTime"].ToString(),this.Session["EndTime"].ToString()).DefaultView;
			this.dg_Dish.DataSource = DV;
			// Binding the whole view with paging on lets the grid pick the rows for
			// CurrentPageIndex.
			this.dg_Dish.DataBind();
			this.ShowDataGridInformation();
		}

		/// <summary>
		/// Same button logic as the weekly customer page: a 1-based page label, then First and
		/// Previous follow the first page and Next and Last the last one, overriding the
		/// single-page block.
		/// </summary>
		private void ShowDataGridInformation()
		{
			this.lbl_TotalPage.Text = this.dg_Dish.PageCount.ToString();
			this.lbl_NowPage.Text = System.Convert.ToString(this.dg_Dish.CurrentPageIndex+1);
			if(this.dg_Dish.PageCount==1)
			{
				this.cmd_First.CssClass = "ImgDisable";
				this.cmd_First.Enabled = false;
				this.cmd_Pre.CssClass = "ImgDisable";
				this.cmd_Pre.Enabled = false;
				this.cmd_Next.CssClass = "ImgDisable";
				this.cmd_Next.Enabled = false;
				this.cmd_Last.CssClass = "ImgDisable";
				this.cmd_Last.Enabled = false;
			}
			else
			{
				this.cmd_First.CssClass = "";
				this.cmd_First.Enabled = true;
				this.cmd_Pre.CssClass = "";
				this.cmd_First.Enabled = true;
				this.cmd_Next.CssClass = "";
				this.cmd_First.Enabled = true;
				this.cmd_Last.CssClass = "";
				this.cmd_First.Enabled = true;
			}
			if(this.dg_Dish.CurrentPageIndex==0)			
			{
				this.cmd_First.CssClass = "ImgDisable";
				this.cmd_First.Enabled = false;
				this.cmd_Pre.CssClass = "ImgDisable";
				this.cmd_Pre.Enabled = false;
			}
			else
			{
				this.cmd_First.CssClass = "";
				this.cmd_Pre.Enabled = true;
				this.cmd_Pre.CssClass = "";
				this.cmd_Pre.Enabled = true;
			}
			if(this.dg_Dish.CurrentPageIndex==this.dg_Dish.PageCount-1)
			{
				this.cmd_Next.CssClass = "ImgDisable";
				this.cmd_Next.Enabled = false;
				this.cmd_Last.CssClass = "ImgDisable";
				this.cmd_Last.Enabled = false;
			}
			else
			{
				this.cmd_Next.CssClass = "";
				this.cmd_Next.Enabled = true;
				this.cmd_Last.CssClass = "";
				this.cmd_Last.Enabled = true;
			}
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Dish.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guards keep the index between 0 and PageCount - 1, where PageCount comes from
			// the previous bind.
			if(this.dg_Dish.CurrentPageIndex > 0)
			{
				this.dg_Dish.CurrentPageIndex = this.dg_Dish.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dg_Dish.CurrentPageIndex < (this.dg_Dish.PageCount - 1))
			{
				this.dg_Dish.CurrentPageIndex = this.dg_Dish.CurrentPageIndex + 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Goes to the last page counted at the previous bind.
			this.dg_Dish.CurrentPageIndex = this.dg_Dish.PageCount - 1;
			LoadData();
		}


		#region Web 表單設計工具產生的程式碼
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 此為 ASP.NET Web 表單設計工具所需的呼叫。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		///		這個方法的內容。
		/// </summary>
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

		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// GetFilter refreshes the session range only when the chart is being shown, and the
			// Excel button and paging bar hide with the grid.
			if (!this.Frame.Visible )
			{
				this.GetFilter();
				this.cmd_Excel.Visible = false;
				this.Frame.Visible = true;
				this.ChangePage.Visible = false;
				this.dg_Dish.Visible = false;
			}
			else
			{
				this.cmd_Excel.Visible = true;
				this.Frame.Visible = false;
				this.ChangePage.Visible = true;
				this.dg_Dish.Visible = true;
			}
		}

		private void cmd_Excel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Paging is off while binding so every row is exported; the grid's HTML is then sent
			// as an Excel download in GB2312 encoding, and Response.End stops the page after it.
			this.dg_Dish.AllowPaging = false;
			LoadData();
			this.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			this.Response.ContentType = "application/vnd.ms-excel";
			this.Response.Charset="";

			this.EnableViewState = false;

			System.IO.StringWriter objStringWriter = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter objHtmlTextWriter = new System.Web.UI.HtmlTextWriter(objStringWriter);
			this.dg_Dish.RenderControl(objHtmlTextWriter);

			this.Response.Write(objStringWriter.ToString());
			this.Response.End();
			this.dg_Dish.AllowPaging = true;
		}

		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// Index 0 goes to the daily dish page and index 1 to the monthly one; other selections
			// stay here.
			if(this.rdo_Time.SelectedIndex==0)
				this.Response.Redirect("DailyDish.aspx");
			if(this.rdo_Time.SelectedIndex==1)
				this.Response.Redirect("MonthDish.aspx");
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The new range is stored first, then the page index resets to 0, since the new result
			// may have fewer pages.
			this.GetFilter();
			this.dg_Dish.CurrentPageIndex = 0;
			this.LoadData();

		}
	}
}
