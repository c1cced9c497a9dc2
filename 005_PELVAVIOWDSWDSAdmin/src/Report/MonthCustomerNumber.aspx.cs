/*
 * Lists customer counts per month from CReport in a paged grid, optionally limited to one year
 * chosen in a dropdown. The year handler writes a RowFilter into ViewState for LoadData and copies
 * it into Session["FilterYear"] for the chart page. Pager buttons change the page index and call
 * LoadData, which refreshes the pager labels and buttons. The print button exports the unpaged
 * grid as an Excel file, and the chart button swaps the grid for a frame.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using PELVAVIO.WDS.Report;
	
	public class MonthCustomerNumber : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.WebControls.DataGrid dg_Customer;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
		protected System.Web.UI.WebControls.DropDownList drp_Year;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;

		#region Web 窗体设计器生成的代码
		
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.drp_Year.SelectedIndexChanged += new System.EventHandler(this.drp_Year_SelectedIndexChanged);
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			if (!Page.IsPostBack)
			{
				//装入报表数据
				LoadData();
				Frame.Visible = false;

				//绑定下拉年代列表框
				drp_Year.Items.Add(new ListItem("-请选择-", "0"));
				// Lists the current year and the 29 years before it, newest first, after a
				// placeholder whose value 0 means no year filter.
				for(int i = 0; i < 30; i ++)
				{
					drp_Year.Items.Add(new ListItem((DateTime.Now.Year - i).ToString()));					
				}
			}
		}
		
		private void LoadData()
		{
			CReport r = new CReport();			
			DataView dv = r.EveryMonthCustomer().DefaultView;
			if(ViewState["Filter"]!=null)
			{
				dv.RowFilter=ViewState["Filter"].ToString();
			}
			dg_Customer.DataSource=dv;
			dg_Customer.DataBind(); 
			
			//分页
			ShowDataGridInformation();
		}

		/// <summary>
		/// Works in three passes, with later checks overriding earlier ones. A single page leaves
		/// all four buttons disabled, and page 0 of 3 leaves only Next and Last enabled.
		/// </summary>
		private void ShowDataGridInformation() 
		{
			lbl_TotalPage.Text = dg_Customer.PageCount.ToString() ;
			lbl_NowPage.Text = Convert.ToString((dg_Customer.CurrentPageIndex + 1)) ;
			if (dg_Customer.PageCount == 1 )
			{
				cmd_First.CssClass="ImgDisable";
				cmd_First.Enabled =false;
				cmd_Pre.CssClass="ImgDisable";
				cmd_Pre.Enabled =false;
				cmd_Next.CssClass="ImgDisable";
				cmd_Next.Enabled =false;
				cmd_Last.CssClass="ImgDisable";
				cmd_Last.Enabled =false;
			}
			else 
			{
				cmd_First.CssClass="";
				cmd_First.Enabled =true;
				cmd_Pre.CssClass="";
				cmd_First.Enabled =true;
				cmd_Next.CssClass="";
				cmd_First.Enabled =true;
				cmd_Last.CssClass="";
				cmd_First.Enabled =true;
			}
			if (dg_Customer.CurrentPageIndex == 0 )
			{
				cmd_First.CssClass="ImgDisable";
				cmd_First.Enabled =false;
				cmd_Pre.CssClass="ImgDisable";
				cmd_Pre.Enabled =false;
			}
			else 
			{	
				cmd_First.CssClass="";
				cmd_Pre.Enabled =true;
				cmd_Pre.CssClass="";
				cmd_Pre.Enabled =true;
			}
			if (dg_Customer.CurrentPageIndex == (dg_Customer.PageCount - 1) )
			{
				cmd_Next.CssClass="ImgDisable";
				cmd_Next.Enabled =false;
				cmd_Last.CssClass="ImgDisable";
				cmd_Last.Enabled =false;
			}
			else
			{
				cmd_Next.CssClass="";
				cmd_Next.Enabled =true;
				cmd_Last.CssClass="";
				cmd_Last.Enabled =true;
			}
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Customer.CurrentPageIndex = 0 ;
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dg_Customer.CurrentPageIndex > 0) 
			{
				dg_Customer.CurrentPageIndex = dg_Customer.CurrentPageIndex - 1 ;
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dg_Customer.CurrentPageIndex < (dg_Customer.PageCount - 1))
			{
				dg_Customer.CurrentPageIndex =dg_Customer.CurrentPageIndex+1;
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dg_Customer.CurrentPageIndex = dg_Customer.PageCount - 1 ;
			LoadData();
		}

		private void drp_Year_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any year change restarts at the first page because the filtered row count changes.
			dg_Customer.CurrentPageIndex = 0;
			if(drp_Year.SelectedValue != "0")
			{
				// The bounds compare as text. For 2023, the range from '2023/00' to below
				// '2023/13' takes in values 2023/01 through 2023/12, the year/month form the chart
				// page parses.
				ViewState["Filter"] = "OrderDate >= '" + drp_Year.SelectedItem.Text 
					+ "/00' AND OrderDate < '" + drp_Year.SelectedItem.Text + "/13'" ;					  
				LoadData();
			}
			else
			{
				// An empty RowFilter removes the filter, so the placeholder shows every month.
				ViewState["Filter"] ="";
				LoadData();
			}		
			// The chart page reads this value.
			Session["FilterYear"] = ViewState["Filter"];
		}
		
		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only indexes 0 and 1 redirect, so any other index stays on this page.
			if(rdo_Time.SelectedIndex==1)
			{
				Response.Redirect("WeekCustomerNumber.aspx");
			}
			if(rdo_Time.SelectedIndex==0)
			{
				Response.Redirect("DailyCustomerNumber.aspx");
			}
		}

		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			//关闭分页，显示所有报表数据
			dg_Customer.AllowPaging = false;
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
			dg_Customer.RenderControl(oHtmlTextWriter); 
			Response.Write(oStringWriter.ToString()); 
			Response.End(); 
			//当已经导出到Excel后，再把dg_Customer的分页重新设为自动，否则再装入不能分页
			dg_Customer.AllowPaging = true;		
		}

		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is stored here, so the chart uses whatever year filter the dropdown last put
			// in Session.
			if(!Frame.Visible)
			{
				cmd_Print.Visible =false;
				Frame.Visible = true;
				ChangePage.Visible = false;
				dg_Customer.Visible = false;
			}
			else
			{
				cmd_Print.Visible =true;
				Frame.Visible = false;
				ChangePage.Visible = true;
				dg_Customer.Visible = true;
			}
		}
	}
}
