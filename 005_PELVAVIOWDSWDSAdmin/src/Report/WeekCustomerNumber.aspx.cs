/*
 * Shows a weekly customer-count report for a date range typed by the user, paged in a DataGrid,
 * with a toggle to a chart frame and an export of the whole grid as an Excel download. LoadData
 * first widens the range to whole Monday-to-Sunday weeks with CheckDate and binds the week rows
 * from CReport.GetWeekList. It then fills each bound row's count by summing PersonCount over the
 * CReport.EveryDayCustomer rows whose OrderDate falls in that week. Every search and paging
 * handler sets CurrentPageIndex and then calls LoadData, which ends by refreshing the page labels
 * and navigation buttons. GetFilter copies the typed dates into the session keys that
 * WeekCustomerNumberChart reads.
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
	/// WeekCustomerNumber 的摘要描述。
	/// </summary>
	public class WeekCustomerNumber : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.DataGrid dg_Customer;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with only a URL ends the request, so nothing below runs when no
			// user id is in session.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if(!this.Page.IsPostBack)
			{
				// On the first request the range defaults to the last 84 days (twelve weeks) up to
				// today, in an invariant yyyy/MM/dd form, and the chart frame starts hidden.
				this.txt_BeginDate.Text = System.DateTime.Now.AddDays(-84).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				this.txt_EndDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				this.LoadData();
				this.Frame.Visible = false;
			}
		}

		/// <summary>
		/// Rebuilds the grid on each call and reads the dates straight from the text boxes, not
		/// from session; Convert.ToDateTime in CheckDate throws on text it can't parse.
		/// </summary>
		private void LoadData()
		{
			CReport report = new CReport();
			string StrBeginDate = this.txt_BeginDate.Text.Trim();
			string StrEndDate = this.txt_EndDate.Text.Trim();
			// CheckDate rewrites both strings in place, so the week list starts on a Monday and
			// ends on a Sunday.
			this.CheckDate(ref StrBeginDate,ref StrEndDate);
			DataTable DT = report.GetWeekList(StrBeginDate,StrEndDate);
			// One view over the daily customer rows is reused, with its RowFilter replaced for
			// each week.
			DataView DV = report.EveryDayCustomer().DefaultView;
			this.dg_Customer.DataSource = DT;
			// DataBind must come before the loop, which reads the bound Items; with paging on,
			// Items holds only the current page, so only those rows get a count.
			this.dg_Customer.DataBind();

			for(int i = 0;i < this.dg_Customer.Items.Count;i++)
			{
				// The code reads cell 1 as the week's begin date and cell 2 as its end date, and
				// writes the sum into cell 3.
				string BeginDate = this.dg_Customer.Items[i].Cells[1].Text.Trim();
				string EndDate = this.dg_Customer.Items[i].Cells[2].Text.Trim();
				string Filter;
				// The upper bound is the day after the week's last day and is exclusive, so an
				// order at any time on the closing day still counts; a Monday-to-Sunday week
				// filters from that Monday inclusive to the next Monday exclusive.
				Filter = "OrderDate >= '" + BeginDate + "' AND OrderDate < '" + System.Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo) + "'";
				DV.RowFilter = Filter;

				int PersonCount = 0;
				// A week with no matching rows keeps a count of zero.
				for(int j = 0;j < DV.Count;j++)
				{
					PersonCount = PersonCount + System.Convert.ToInt32(DV[j]["PersonCount"]);
				}
				this.dg_Customer.Items[i].Cells[3].Text = PersonCount.ToString();
			}
			this.ShowDataGridInformation();
		}

		/// <summary>
		/// Shows a 1-based page number, then sets the four navigation buttons: all off for a single
		/// page, then First and Previous follow whether this is the first page and Next and Last
		/// whether it is the last, with the later checks overriding the first block.
		/// </summary>
		private void ShowDataGridInformation()
		{
			this.lbl_TotalPage.Text = this.dg_Customer.PageCount.ToString();
			this.lbl_NowPage.Text = System.Convert.ToString(this.dg_Customer.CurrentPageIndex+1);
			if(this.dg_Customer.PageCount==1)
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
			if(this.dg_Customer.CurrentPageIndex==0)			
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
			if(this.dg_Customer.CurrentPageIndex==this.dg_Customer.PageCount-1)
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

		/// <summary>
		/// Widens the range to whole weeks: the begin date moves back to its Monday and the end
		/// date forward to its Sunday, both written back as yyyy/MM/dd. A Wednesday begin moves
		/// back 2 days and a Thursday end moves forward 3; a Monday begin has no case and a Sunday
		/// end adds nothing, so both stay as they are.
		/// </summary>
		private void CheckDate(ref string BeginDate,ref string EndDate)
		{
			DateTime BeginDateTime = System.Convert.ToDateTime(BeginDate);
			switch(BeginDateTime.DayOfWeek)
			{
				case DayOfWeek.Tuesday:
					BeginDateTime = BeginDateTime.AddDays(-1);
					break;
				case DayOfWeek.Wednesday:
					BeginDateTime = BeginDateTime.AddDays(-2);
					break;
				case DayOfWeek.Thursday:
					BeginDateTime = BeginDateTime.AddDays(-3);
					break;
				case DayOfWeek.Friday:
					BeginDateTime = BeginDateTime.AddDays(-4);
					break;
				case DayOfWeek.Saturday:
					BeginDateTime = BeginDateTime.AddDays(-5);
					break;
				case DayOfWeek.Sunday:
					BeginDateTime = BeginDateTime.AddDays(-6);
					break;
			}
			BeginDate = BeginDateTime.ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			DateTime EndDateTime = System.Convert.ToDateTime(EndDate);
			switch(EndDateTime.DayOfWeek)
			{
				case DayOfWeek.Monday:
					EndDateTime = EndDateTime.AddDays(6);
					break;
				case DayOfWeek.Tuesday:
					EndDateTime = EndDateTime.AddDays(5);
					break;
				case DayOfWeek.Wednesday:
					EndDateTime = EndDateTime.AddDays(4);
					break;
				case DayOfWeek.Thursday:
					EndDateTime = EndDateTime.AddDays(3);
					break;
				case DayOfWeek.Friday:
					EndDateTime = EndDateTime.AddDays(2);
					break;
				case DayOfWeek.Saturday:
					EndDateTime = EndDateTime.AddDays(1);
					break;
				case DayOfWeek.Sunday:
					break;
			}
			EndDate = EndDateTime.ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);

		}

		private DateTime ConvertDayOfWeek(DateTime DateTimeObj)
		{
			return DateTimeObj;
		}

		
		#region Web 表單设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 設計器支援所需的方法 - 不要使用程式碼編輯器修改
		/// 這個方法的內容。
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
		/// Index 0 goes to the daily report and index 2 to the monthly one; any other selection
		/// stays on this page.
		/// </summary>
		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.rdo_Time.SelectedIndex==0)
				this.Response.Redirect("DailyCustomerNumber.aspx");
			if(this.rdo_Time.SelectedIndex==2)
				this.Response.Redirect("MonthCustomerNumber.aspx");
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the first page, since a new range may give fewer pages than the index
			// left from before.
			this.dg_Customer.CurrentPageIndex = 0;
			this.LoadData();
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Customer.CurrentPageIndex = 0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard keeps the index at or above 0; PageCount in the next handler comes from
			// the previous bind.
			if(this.dg_Customer.CurrentPageIndex > 0)
			{
				this.dg_Customer.CurrentPageIndex = this.dg_Customer.CurrentPageIndex - 1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dg_Customer.CurrentPageIndex < (this.dg_Customer.PageCount - 1))
			{
				this.dg_Customer.CurrentPageIndex = this.dg_Customer.CurrentPageIndex + 1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moves to the last page counted at the previous bind, then rebinds on it.
			this.dg_Customer.CurrentPageIndex = this.dg_Customer.PageCount - 1;
			LoadData();
		}
		/// <summary>
		/// Stores the typed dates unchanged for the chart page, which parses and widens them
		/// itself; an empty box leaves the earlier session value in place.
		/// </summary>
		private void GetFilter()
		{
			if(this.txt_BeginDate.Text!="")
				this.Session["BeginTime"] = this.txt_BeginDate.Text;
			if(this.txt_EndDate.Text!="")
				this.Session["EndTime"] = this.txt_EndDate.Text;
		}

		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles between the chart frame and the grid; the session dates are refreshed only
			// when the chart is being shown, and the print button and paging bar hide along with
			// the grid.
			if (!this.Frame.Visible )
			{
				this.GetFilter();
				this.Frame.Visible = true;
				this.cmd_Print.Visible = false;
				this.ChangePage.Visible = false;
				this.dg_Customer.Visible = false;
			}
			else
			{
				this.cmd_Print.Visible = true;
				this.Frame.Visible = false;
				this.ChangePage.Visible = true;
				this.dg_Customer.Visible = true;
			}

		}
	

		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Paging is turned off before LoadData so every week is bound and gets its count, not
			// just the current page's weeks.
			this.dg_Customer.AllowPaging = false;
			LoadData();

			// The grid's HTML is sent under an Excel content type in GB2312 encoding, with view
			// state turned off for this response.
			this.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			this.Response.ContentType = "application/vnd.ms-excel";
			this.Response.Charset="";

			this.EnableViewState = false;

			System.IO.StringWriter objStringWriter = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter objHtmlTextWriter = new System.Web.UI.HtmlTextWriter(objStringWriter);
			// Only the grid is rendered into the string, and Response.End stops the page so
			// nothing else is written after it.
			this.dg_Customer.RenderControl(objHtmlTextWriter);

			this.Response.Write(objStringWriter.ToString());
			this.Response.End();
			dg_Customer.AllowPaging = true;
		}
	}
}
