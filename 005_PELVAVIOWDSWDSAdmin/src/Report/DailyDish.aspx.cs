/*
 * Shows per-dish daily statistics from CReport in a paged DataGrid, filtered to a single
 * OrderDate. The first load uses today's date, and later searches use the date from the text box.
 * The filter string lives in ViewState and is copied to Session["Filter"] on each load. LoadData
 * is the one path that queries, filters and binds, and the paging, search and export handlers each
 * set state before calling it. A radio list redirects to the weekly or monthly pages. The chart
 * button toggles between the grid and a frame, and the Excel button streams the unpaged grid as an
 * HTML spreadsheet.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using PELVAVIO.WDS.Report;
using PELVAVIO.WDS.Common;
using System.Globalization;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	///Description:					每日菜品统计
	/// </summary>
	public class DailyDish : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.DataGrid dg_Dish;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.TextBox txt_Date;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.ImageButton cmd_Excel;
		protected System.Web.UI.WebControls.CompareValidator cv_BeginDate;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.WebControls.ValidationSummary vs_All;
		/// <summary>
		/// Container shown in place of the grid when chart mode is toggled on; it is hidden on
		/// first load.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;

		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// Invariant formatting gives yyyy/MM/dd with slashes on any server culture, the
				// same form used in the equality filter below.
				txt_Date.Text=DateTime.Now.ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo);
				this.ViewState["Filter"]="OrderDate = '" + txt_Date.Text + "'";
				this.LoadData();
                Frame.Visible = false;
			}
		}
		#endregion
		
		/// <summary>
		/// Fetches the full dish table on every call and filters it in memory. Callers must set
		/// CurrentPageIndex before calling, so that DataBind shows the intended page.
		/// </summary>
		private void LoadData()
		{
			CReport rpt=new CReport();
			DataView dv=rpt.EveryDayDish().DefaultView;
			if(this.ViewState["Filter"]!=null)
			{
				
				dv.RowFilter=this.ViewState["Filter"].ToString();
				// The session copy is refreshed on every filtered load, so it always follows the
				// latest search.
				Session["Filter"]= this.ViewState["Filter"].ToString();

			}
			this.dg_Dish.DataSource=dv;
			this.dg_Dish.DataBind();
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Dish.CurrentPageIndex=0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// This guard and the one in cmd_Next keep the index within 0..PageCount-1. At either
			// end the click does nothing and the grid is not rebound.
			if(this.dg_Dish.CurrentPageIndex>0)
			{
				this.dg_Dish.CurrentPageIndex=this.dg_Dish.CurrentPageIndex-1;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dg_Dish.CurrentPageIndex<this.dg_Dish.PageCount-1)
			{
				this.dg_Dish.CurrentPageIndex=this.dg_Dish.CurrentPageIndex+1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Dish.CurrentPageIndex=this.dg_Dish.PageCount-1;
			LoadData();
		}
		
		#region Web Form 设计器生成的代码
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
			this.cmd_Excel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Excel_Click);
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
			// Returns early when any validator on the page fails, such as the date
			// CompareValidator.
			if(!Page.IsValid) return;
			string TheTime=DateTime.Now.ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo);
			if(txt_Date.Text!="")
			{
				// Single quotes are doubled so that a quote typed into the box stays inside the
				// filter's string literal.
				TheTime=txt_Date.Text.Trim().Replace("'","''");
			}
			this.ViewState["Filter"]="OrderDate = '"+ TheTime +"'";
			// Goes back to the first page, since the new result set may have fewer pages than the
			// current index.
			dg_Dish.CurrentPageIndex = 0;
			LoadData();
		}

		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 2 goes to the weekly page and index 1 to the monthly page. Response.Redirect
			// ends the request, so the second check only runs when the first did not redirect. Any
			// other index leaves the page as it is.
			if(rdo_Time.SelectedIndex==2)
			{
				Response.Redirect("WeekDish.aspx");
			}
			if(rdo_Time.SelectedIndex==1)
			{
				Response.Redirect("MonthDish.aspx");
			}
		}

		private void cmd_Excel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//如果页面要进行打印预览的话，该函数会报错
			this.dg_Dish.AllowPaging=false;
			LoadData();
			// GB2312 encoding with an Excel content type makes the browser hand the HTML table to
			// a spreadsheet application.
			Response.ContentEncoding =System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/vnd.ms-excel";
			Response.Charset="";
			this.EnableViewState=false;
			System.IO.StringWriter stringWrite = new System.IO.StringWriter();
			HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
			// Only the grid is rendered into the string, not the whole page.
			dg_Dish.RenderControl(htmlWrite);	
			Response.Write (stringWrite.ToString()	);
			// Response.End stops the request here, so none of the page's normal output is added
			// after the table.
			Response.End();
			this.dg_Dish.AllowPaging=true;
		}

		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles on the frame's current visibility. Chart mode refreshes Session["Filter"]
			// from ViewState and hides the grid, the pager table and the Excel button. The other
			// branch restores all of them.
			if(!Frame.Visible)
			{
				
				Session["Filter"]= this.ViewState["Filter"].ToString();
				this.cmd_Excel.Visible=false;
				this.Frame.Visible=true;
				this.ChangePage.Visible=false;
				this.dg_Dish.Visible=false;
			}
			else
			{
				this.cmd_Excel.Visible=true;
				this.Frame.Visible=false;
				this.ChangePage.Visible=true;
				this.dg_Dish.Visible=true;
				
			}
			
           
		}
	}
}
