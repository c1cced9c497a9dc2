/*
 * Builds a table of money totals for the twelve months of a chosen year from two report tables,
 * and shows it in a paged grid with an Excel export and a toggle to an embedded chart. On first
 * load the year list is filled and LoadData runs. The paging buttons (when the move is possible),
 * the year list and the print button change the grid's state and then rerun LoadData. LoadData
 * rebinds the grid and calls ShowDataGridInformation to update the pager. The chosen year is kept
 * in Session["Year"], which the chart page reads to compute the same months.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// MonthMoney 的摘要说明。
	/// </summary>
	public class MonthMoney : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Frame;
		protected System.Web.UI.WebControls.ImageButton cmd_Chart;
		protected System.Web.UI.WebControls.DropDownList drp_Year;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.WebControls.DataGrid dg_Money;
		protected System.Web.UI.WebControls.RadioButtonList rdo_Time;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with one argument ends the response, so nothing below runs for a
			// visitor without a UserID in session.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			//在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The placeholder's value "0" is what LoadData and cmd_Chart_Click test for "no
				// year chosen".
				drp_Year.Items.Add(new ListItem("-请选择-","0"));

				// Adds the current year Y and the years down to Y-29, newest first. Each item's
				// value equals its text, so SelectedValue is a four-digit year.
				for(int i = 0 ; i < 30 ; i ++)
				{
					drp_Year.Items.Add(new ListItem((DateTime.Now.Year - i).ToString()));
				}

				// This sits inside the not-postback branch, so the year list is filled once; on
				// postbacks only the event handlers call LoadData.
				this.LoadData();

				Frame.Visible = false;
			}
		}

		/// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{
			// For each month 1 to 12, sums one adjusted amount per matching row of
			// GetEveryDayMoney, then binds the twelve rows to the grid with the newest month
			// first.
			PELVAVIO.WDS.Report.CReport Report = new PELVAVIO.WDS.Report.CReport();

			DataTable Dt = new DataTable();

			// The typed columns make the later Sort on Month numeric rather than textual.
			Dt.Columns.Add("Month",Type.GetType("System.Int32"));
			Dt.Columns.Add("Money",Type.GetType("System.Decimal"));

			// Both views are refiltered inside the loops; each assignment to RowFilter replaces
			// the previous filter.
			DataView Dv1 = Report.GetEveryDayMoney().DefaultView;
			DataView Dv2 = Report.GetEveryDayOrderDetail().DefaultView;

			for(int i = 0 ; i < 12 ; i ++)
			{
				decimal DailyMoney = new decimal(0);

				string Month = "";
				
				// Zero-pads the month: i = 0 gives "01" and i = 9 gives "10".
				if(i < 9)
				{
					Month = "0" + (i + 1).ToString();
				}
				else
				{
					Month = (i + 1).ToString();
				}

				DateTime DtTemp = new DateTime();

				// When the placeholder is selected, the fixed year in the else branch is used and
				// Session["Year"] is left unchanged.
				if(drp_Year.SelectedValue != "0")
				{
					DtTemp = Convert.ToDateTime(drp_Year.SelectedValue.ToString() + "/" +  Month + "/01");
					
					// The chart page reads this to compute the same year.
					Session["Year"] = drp_Year.SelectedValue.ToString(); 
				}
				else
				{
					DtTemp = Convert.ToDateTime("2005/" + Month + "/01");
				}
			      

				// Half-open month range. For month 03 of year Y the filter is OrderDate >=
				// 'Y/03/01' AND OrderDate < 'Y/04/01', and for month 12 AddMonths rolls the bound
				// into the next year. Invariant formatting keeps the slashes whatever the server
				// culture is.
				string strTemp =	"OrderDate >= '" + DtTemp.ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'" + 
									" AND OrderDate < '" + DtTemp.AddMonths(1).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'";

				Dv1.RowFilter = strTemp;

				decimal DiscountMoney = new decimal(0);

				// DiscountMoney is reset for every row, so DailyMoney ends up as the sum of the
				// per-row amounts for the month.
				for(int j = 0 ; j < Dv1.Count ; j ++)
				{
					DiscountMoney = new decimal(0);

					// Looks up detail rows with the same OrderDate, first with BalanceID 2 and
					// then with any other BalanceID. Only the first row of each filter is read,
					// and a null TotalPrice or one whose integer value is 0 adds nothing.
					Dv2.RowFilter = "OrderDate = '" + Dv1[j]["OrderDate"].ToString() + "' AND BalanceID = 2";

					if(Dv2.Count != 0)
					{
						if(Dv2[0]["TotalPrice"] != System.DBNull.Value  && Convert.ToInt32(Dv2[0]["TotalPrice"]) != 0)
						{
							DiscountMoney = DiscountMoney + Convert.ToDecimal(Dv2[0]["TotalPrice"]);
						}
					}

					Dv2.RowFilter = "OrderDate = '" + Dv1[j]["OrderDate"].ToString() + "' AND BalanceID <> 2";

					if(Dv2.Count != 0)
					{
						if(Dv2[0]["TotalPrice"] != System.DBNull.Value  && Convert.ToInt32(Dv2[0]["TotalPrice"]) != 0)
						{
							DiscountMoney = DiscountMoney + Convert.ToDecimal(Dv2[0]["TotalPrice"]);
						}
					}

					// Null adjustment columns are written back as 0 so that the Convert.ToDecimal
					// calls below never receive DBNull.
					if(Dv1[j]["SpecialPayMoney"] == System.DBNull.Value)
					{
						Dv1[j]["SpecialPayMoney"] = 0;
					}

					if(Dv1[j]["AbateMoney"] == System.DBNull.Value)
					{
						Dv1[j]["AbateMoney"] = 0;
					}

					if(Dv1[j]["FreeMoney"] == System.DBNull.Value)
					{
						Dv1[j]["FreeMoney"] = 0;
					}

					if(Dv1[j]["TickMoney"] == System.DBNull.Value)
					{
						Dv1[j]["TickMoney"] = 0;
					}

					// The row amount is the TotalPrice parts plus SpecialPayMoney, minus
					// AbateMoney, FreeMoney and TickMoney. For example, totals 100 and 20,
					// SpecialPayMoney 5, AbateMoney 10, FreeMoney 0 and TickMoney 3 give 112.
					DiscountMoney = DiscountMoney + Convert.ToDecimal(Dv1[j]["SpecialPayMoney"]);
					DiscountMoney = DiscountMoney - Convert.ToDecimal(Dv1[j]["AbateMoney"]);
					DiscountMoney = DiscountMoney - Convert.ToDecimal(Dv1[j]["FreeMoney"]);
					DiscountMoney = DiscountMoney - Convert.ToDecimal(Dv1[j]["TickMoney"]);

					DailyMoney = DailyMoney + DiscountMoney;
				}

				// A month with no matching rows still gets a row, with Money 0.
				DataRow Row = Dt.NewRow();
				
				Row["Month"] = i + 1;
				Row["Money"] = DailyMoney;
				
				Dt.Rows.Add(Row);
			}

			DataView Dv = Dt.DefaultView;

			// Descending order puts December first in the grid.
			Dv.Sort = "Month DESC";

			// Binding uses the grid's current CurrentPageIndex, so the handlers set the index
			// before calling LoadData.
			dg_Money.DataSource = Dv;
			dg_Money.DataBind();

			// Runs after DataBind because PageCount is only known once the data is bound.
			this.ShowDataGridInformation();
		}

		#region 附加的代码: 改变页号
		/// <summary>
		/// Shows the 1-based page number and the page count, then sets the pager buttons. The three
		/// checks run in order, so the first-page and last-page checks override the CssClass and
		/// Enabled values set by the single-page check.
		/// </summary>
		private void ShowDataGridInformation()
		{
			lbl_TotalPage.Text    = dg_Money.PageCount.ToString();
			lbl_NowPage.Text      = Convert.ToString(dg_Money.CurrentPageIndex + 1);
            
			if (dg_Money.PageCount == 1)
			{
				cmd_First.CssClass    = "ImgDisable";
				cmd_First.Enabled     = false;
                
				cmd_Pre.CssClass    = "ImgDisable";
				cmd_Pre.Enabled     = false;
                
				cmd_Next.CssClass    = "ImgDisable";
				cmd_Next.Enabled     = false;
                
				cmd_Last.CssClass    = "ImgDisable";
				cmd_Last.Enabled     = false;
			}
			else
			{
				cmd_First.CssClass    = "";
				cmd_First.Enabled     = true;
                
				cmd_Pre.CssClass    = "";
				cmd_First.Enabled     = true;
                
				cmd_Next.CssClass    = "";
				cmd_First.Enabled     = true;

				cmd_Last.CssClass    = "";
				cmd_First.Enabled     = true;
			}
            
			// On the first page, first and previous are greyed out and disabled.
			if (dg_Money.CurrentPageIndex == 0)
			{
				cmd_First.CssClass    = "ImgDisable";
				cmd_First.Enabled     = false;
                
				cmd_Pre.CssClass    = "ImgDisable";
				cmd_Pre.Enabled     = false;
			}
			else
			{
                
				cmd_First.CssClass    = "";
				cmd_Pre.Enabled       = true;

				cmd_Pre.CssClass    = "";
				cmd_Pre.Enabled     = true;
			}
            
            
			// On the last page, next and last are greyed out and disabled.
			if (dg_Money.CurrentPageIndex == dg_Money.PageCount-1)
			{
				cmd_Next.CssClass    = "ImgDisable";
				cmd_Next.Enabled     = false;
                
				cmd_Last.CssClass    = "ImgDisable";
				cmd_Last.Enabled     = false;
			}
			else
			{
				cmd_Next.CssClass    = "";
				cmd_Next.Enabled       = true;

				cmd_Last.CssClass    = "";
				cmd_Last.Enabled     = true;
			}
		}
		#endregion

		#region Web Form Designer generated code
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
			this.drp_Year.SelectedIndexChanged += new System.EventHandler(this.drp_Year_SelectedIndexChanged);
			this.cmd_Chart.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Chart_Click);
			this.cmd_Print.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Print_Click);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.rdo_Time.SelectedIndexChanged += new System.EventHandler(this.rdo_Time_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Radio indexes 0, 1 and 2 redirect to the daily, daily-only and weekly money pages; any
		/// other index stays on this page.
		/// </summary>
		private void rdo_Time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.rdo_Time.SelectedIndex == 0)
			{
				Response.Redirect("DailyMoney.aspx");
			}
			
			if(this.rdo_Time.SelectedIndex == 1)
			{
				Response.Redirect("DailyMoneyOnly.aspx");
			}
		
			if(this.rdo_Time.SelectedIndex == 2)
			{
				Response.Redirect("WeekMoney.aspx");
			}
		}

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Money.CurrentPageIndex = 0;
			
			this.LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard keeps the index at 0 or above; on the first page nothing is rebound.
			if(this.dg_Money.CurrentPageIndex > 0)
			{
				this.dg_Money.CurrentPageIndex -= 1;
				this.LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard keeps the index within PageCount from the last binding.
			if(this.dg_Money.CurrentPageIndex < (this.dg_Money.PageCount - 1))
			{
				this.dg_Money.CurrentPageIndex += 1;
				this.LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Uses the PageCount from the previous binding.
			this.dg_Money.CurrentPageIndex = this.dg_Money.PageCount - 1;
			this.LoadData();
		}

		/// <summary>
		/// Toggles between the grid with its pager and print button and the chart frame. Before the
		/// chart is shown, a chosen year is copied to Session["Year"] so the chart draws that year.
		/// </summary>
		private void cmd_Chart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Frame.Visible)
            {
				if(drp_Year.SelectedValue != "0")
				{
					Session["Year"] = drp_Year.SelectedValue;
				}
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

		/// <summary>
		/// Switches paging off and rebinds so that all twelve months are in the grid, then sends
		/// the grid's HTML alone as an Excel content type in GB2312. Response.End stops the page,
		/// so no other markup is sent.
		/// </summary>
		private void cmd_Print_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//先去分页
			this.dg_Money.AllowPaging = false;

			LoadData();

			Response.ContentEncoding=System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType="application/vnd.ms-excel";
			Response.Charset="";
			EnableViewState = false;

			System.IO.StringWriter stringWrite = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

			// Renders only the grid into the string buffer, not the whole page.
			dg_Money.RenderControl(htmlWrite);

			Response.Write(stringWrite.ToString());
			Response.End();
      
			//输出完之后换回来
			this.dg_Money.AllowPaging = true;
		}

		/// <summary>
		/// Moves back to the first page before recomputing for the newly selected year.
		/// </summary>
		private void drp_Year_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.dg_Money.CurrentPageIndex = 0;
			this.LoadData();
		}

	}
}
