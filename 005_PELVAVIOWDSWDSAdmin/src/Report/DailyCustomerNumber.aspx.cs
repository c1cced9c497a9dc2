/*
 * Reports daily customer numbers in a paged grid filtered by a date range, with a chart view and
 * an export. GetFilter turns the two date boxes into a RowFilter saved in ViewState, and LoadData
 * applies it after fetching the report table. GetFilter also copies non-empty dates into
 * Session["BeginTime"] and Session["EndTime"]. The chart button swaps the grid and pager for the
 * Frame control. The radio list redirects to the week or month pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Globalization;
using System.IO;
using System.Text;

using PELVAVIO.Common.UserSystem;
using PELVAVIO.WDS.Report;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// DailyCustomerNumber 的摘要说明。
	/// </summary>
	public class DailyCustomerNumber : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.DataGrid dg_Customer;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The redirect fires on every request without a session user, postbacks included.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if (!this.Page.IsPostBack)
			{
				// The boxes default to seven days ago through today, in the invariant yyyy/MM/dd
				// form that GetFilter parses back.
				this.txt_BeginDate.Text = DateTime.Now.AddDays(-7).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo);
				this.txt_EndDate.Text = DateTime.Now.ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo);


				//得到过滤器信息
				GetFilter();

				//加载数据
				LoadData();

				// The chart frame starts hidden, and cmd_Chart toggles it.
				this.Frame.Visible = false;

			}
		}

		#region "加载数据"
		/// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{
			CReport Report = new CReport();
			// A new report object is created on every load, and each call returns the full table
			// before filtering.
			DataView tempView = Report.EveryDayCustomer().DefaultView;

			// 当有过滤器的时候进行设置
			if (ViewState["Filter"] != null)
			{
				tempView.RowFilter = ViewState["Filter"].ToString();
			}

			// Unlike the page-index handlers, binding here does not clamp CurrentPageIndex.
			// Callers that change the filter reset it themselves.
			this.dg_Customer.DataSource = tempView;
			this.dg_Customer.DataBind();


			//显示DataGrid的分页信息
			ShowDataGridInformation();
		}

		#endregion

		#region "分页控制"
		// 显示分页控件的具体信息
		private void ShowDataGridInformation()
		{
			this.lbl_TotalPage.Text = this.dg_Customer.PageCount.ToString();
			this.lbl_NowPage.Text = Convert.ToString(this.dg_Customer.CurrentPageIndex + 1);

			if (this.dg_Customer.PageCount == 1)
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

			if (this.dg_Customer.CurrentPageIndex == 0)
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

			if (this.dg_Customer.CurrentPageIndex == this.dg_Customer.PageCount - 1)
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

		#endregion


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

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//得到过滤器，必须在加载数据之前
			GetFilter();

			//加载数据
			dg_Customer.CurrentPageIndex = 0;
			LoadData();
		}

		/// <summary>
		/// The Session entries are written only when a box is non-empty, so clearing a box leaves
		/// the earlier session value in place.
		/// </summary>
		private void GetFilter()
		{
			string BeginDate = "2005/08/01";
			string EndDate = "2045/07/31";
			if (this.txt_BeginDate.Text != "")
			{
				BeginDate = this.txt_BeginDate.Text.Trim();
				Session["BeginTime"] = BeginDate;
			}
			if (this.txt_EndDate.Text != "")
			{
				EndDate = this.txt_EndDate.Text.Trim();
				Session["EndTime"] = EndDate;
			}
			// The end bound is exclusive at midnight after the end date, so the whole end day is
			// counted. For example, a one-day range matches only rows dated that day.
			ViewState["Filter"] = "OrderDate >= '" + Convert.ToDateTime(BeginDate).ToString("yyyy/MM/dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo) + "' AND OrderDate < '" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'";
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Customer.CurrentPageIndex = 0;

			//载入数据
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.dg_Customer.CurrentPageIndex > 0)
			{
				this.dg_Customer.CurrentPageIndex--;

				//载入数据
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.dg_Customer.CurrentPageIndex < this.dg_Customer.PageCount-1)
			{
				this.dg_Customer.CurrentPageIndex++;
				//载入数据
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Customer.CurrentPageIndex = this.dg_Customer.PageCount-1;
			//载入数据
			LoadData();
		}

		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Showing the chart refreshes the filter and session dates from the boxes, but it does
			// not rebind the grid. Hiding the chart restores the grid, pager and print button.
			if (!this.Frame.Visible)
			{
				//得到过滤器
				this.GetFilter();

				this.cmd_Print.Visible = false;
				this.Frame.Visible = true;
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

		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 stays on this daily page. Indexes 1 and 2 redirect to the weekly and monthly
			// pages.
			if (this.rdo_Time.SelectedIndex == 1)
			{
				Response.Redirect("WeekCustomerNumber.aspx");
			}
			if (this.rdo_Time.SelectedIndex == 2)
			{
				Response.Redirect("MonthCustomerNumber.aspx");
			}

		}

		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With paging off, LoadData binds every filtered row. The grid is then rendered to an
			// HTML string and sent with the Excel content type.
			this.dg_Customer.AllowPaging = false;
			LoadData();

			Response.ContentEncoding = Encoding.GetEncoding("GB2312");             //设置输出流为简体中文
			Response.ContentType = "application/vnd.ms-excel";                    //设置输出文件类型为excel文件。 
			Response.Charset = "";
			this.EnableViewState = false;
			StringWriter tw = new StringWriter();
			HtmlTextWriter hw = new HtmlTextWriter(tw);
			this.dg_Customer.RenderControl(hw);
			Response.Write(tw.ToString());
			// Response.End stops page processing here, so the page's own HTML is not appended to
			// the export.
			Response.End();
		
			this.dg_Customer.AllowPaging = true;
		}

	}
}
