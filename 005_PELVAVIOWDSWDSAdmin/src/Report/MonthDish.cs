/*
 * Shows a paged grid of dish counts for one chosen month, with a chart toggle and an Excel export.
 * The year and month drop-downs feed GetFilter, which writes a begin and end date into
 * Session["BeginTime"] and Session["EndTime"]. LoadData queries CReport.GetTimeSpanDish with those
 * strings and binds the grid, then ShowDataGridInformation updates the page labels and navigation
 * buttons. The chart page reads the same session keys, so GetFilter must run before any query or
 * chart display. Each paging or filter handler sets CurrentPageIndex first and then calls
 * LoadData, because the grid is rebound from a fresh query every time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// Summary description for MonthDish.
	/// </summary>
	public class MonthDish : System.Web.UI.Page
	{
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
		protected System.Web.UI.WebControls.DropDownList drp_Year;
		protected System.Web.UI.WebControls.DropDownList drp_Month;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A logged-in session is required. Response.Redirect ends the response here, so none
			// of the code below runs for anonymous requests.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if (!this.Page.IsPostBack)
			{
				Frame.Visible = false;
				// Placeholder item with value "0"; GetFilter treats "0" as no year chosen.
				drp_Year.Items.Add(new ListItem("-请选择-","0"));
				// Adds 30 years, from the current year down to 29 years earlier, each with text
				// equal to its value.
				for(int i=0;i<=29;i++)
				{
					drp_Year.Items.Add(new ListItem((DateTime.Now.Year-i).ToString()));
				}
				// On first load the drop-downs hold their default selections, so unless both have
				// a non-zero value this stores the fixed fallback range.
				GetFilter();
				LoadData();
			}
		}

		private void GetFilter()
		{
			// A one-month range is built only when both a year and a month are chosen; choosing
			// just one of them falls back to the wide fixed range.
			if(drp_Year.SelectedValue!="0" & drp_Month.SelectedValue!="0")
			{
				Session["BeginTime"] = Convert.ToDateTime(drp_Year.SelectedValue+"/"+drp_Month.SelectedValue+"/01").ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				// The end date is the first day of the following month, so year Y with month 12
				// gives a range from Y/12/01 to (Y+1)/01/01. Both dates use the invariant culture,
				// so the query receives yyyy/MM/dd regardless of server culture.
				Session["EndTime"] = (Convert.ToDateTime(drp_Year.SelectedValue+"/"+drp_Month.SelectedValue+"/01")).AddMonths(1).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo); 
			}
			else
			{
				Session["BeginTime"] = ("2005/08/01");
				Session["EndTime"] = ("2046/07/30");
			}			
		}

		private void LoadData()
		{
			PELVAVIO.WDS.Report.CReport ccom = new PELVAVIO.WDS.Report.CReport();
			// GetFilter must already have set the session values. The query is rerun on every
			// bind, including page changes.
			DataView dv = ccom.GetTimeSpanDish(Session["BeginTime"].ToString(),Session["EndTime"].ToString()).DefaultView;
			dg_Dish.DataSource = dv;
			dg_Dish.DataBind();
			ShowDataGridInformation();
		}

		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text = dg_Dish.PageCount.ToString();
			lbl_NowPage.Text = Convert.ToString(dg_Dish.CurrentPageIndex+1);
			// With a single page all four navigation buttons are disabled; the two checks that
			// follow then adjust first/previous and next/last from the current index.
			if (dg_Dish.PageCount==1)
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
			if(dg_Dish.CurrentPageIndex == 0)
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
			// On the last page, next and last are disabled; for example, with 3 pages this applies
			// at index 2.
			if(dg_Dish.CurrentPageIndex == dg_Dish.PageCount -1)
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

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Dish.CurrentPageIndex=0;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard keeps the index inside 0..PageCount-1 before rebinding.
			if (dg_Dish.CurrentPageIndex > 0)
			{
				dg_Dish.CurrentPageIndex -=1;
				LoadData();
			}		
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_Dish.CurrentPageIndex < dg_Dish.PageCount -1)
			{
				dg_Dish.CurrentPageIndex +=1;
				LoadData();
			}	
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Jumps to the final page index, PageCount - 1.
			dg_Dish.CurrentPageIndex = dg_Dish.PageCount-1;
			LoadData();
		}
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit, so they are attached
		/// before Load and postback events are raised.
		/// </summary>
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
			this.drp_Year.SelectedIndexChanged += new System.EventHandler(this.drp_Year_SelectedIndexChanged);
			this.drp_Month.SelectedIndexChanged += new System.EventHandler(this.drp_Month_SelectedIndexChanged);
			this.cmd_Chart.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Chart_Click);
			this.cmd_Excel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Excel_Click);
			this.rdo_Time.SelectedIndexChanged += new System.EventHandler(this.rdo_Time_SelectedIndexChanged);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Frame.Visible)
			{
				// Refreshes the session range from the drop-downs so the chart shown in Frame
				// reflects the current selection.
				GetFilter();

				cmd_Excel.Visible = false;
				Frame.Visible = true;
				ChangePage.Visible = false;
				dg_Dish.Visible = false;
			}
			else
			{
				cmd_Excel.Visible = true;
				Frame.Visible = false;
				ChangePage.Visible = true;
				dg_Dish.Visible = true;
			}
		}

		private void cmd_Excel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With paging off, the rebind renders every row into the exported HTML, not just the
			// current page.
			dg_Dish.AllowPaging = false;
			LoadData();
			// The grid's HTML is sent as GB2312 text with an Excel content type. Response.End
			// stops the rest of the page from rendering into the download.
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/vnd.ms-excel";
			Response.Charset = "";
			this.EnableViewState = false;
			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
			HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);
			dg_Dish.RenderControl(oHtmlTextWriter);
			Response.Write(oStringWriter.ToString());
			Response.End();
			dg_Dish.AllowPaging = true;
		}

		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 goes to DailyDish.aspx and index 2 to WeekDish.aspx; any other index leaves
			// this page in place.
			if(rdo_Time.SelectedIndex == 0)
			{
				Response.Redirect("DailyDish.aspx");
			}
			if(rdo_Time.SelectedIndex == 2)
			{
				Response.Redirect("WeekDish.aspx");
			}
		}

		private void drp_Year_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetFilter();
			// A new filter resets to the first page so the index cannot exceed the new page count.
			dg_Dish.CurrentPageIndex = 0;
			LoadData();
		}

		private void drp_Month_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetFilter();
			dg_Dish.CurrentPageIndex = 0;
			LoadData();		
		}
	}
}
