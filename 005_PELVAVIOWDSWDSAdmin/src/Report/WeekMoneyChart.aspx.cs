/*
 * Builds a weekly revenue chart for the ZedGraph web control, redrawn each time the control raises
 * RenderGraph. The date range comes from the session values BeginTime and EndTime, or from
 * built-in defaults when they are missing, and CheckDate widens it to whole Monday–Sunday weeks.
 * For each week listed by CReport, the daily rows of that week are totalled into a new
 * RealPayMoney column. The weeks are then sorted by WeekName and drawn as bars plus a filled line,
 * labelled with each week's start day.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZedGraph;
using PELVAVIO.WDS.Report;
using System.Globalization;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	public class WeekMoneyChart : System.Web.UI.Page
	{
		/// <summary>
		/// Its RenderGraph event is bound to ZedGraphWebControl_RenderGraph in InitializeComponent,
		/// so every chart request goes through that handler.
		/// </summary>
		protected ZedGraph.ZedGraphWeb ZedGraphControl;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the response by default, so a visitor without a UserID in the
			// session never reaches the chart code.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}
		
		/// <summary>
		/// Widens the range to full weeks by moving BeginDate back to its Monday and EndDate
		/// forward to its Sunday, and writes both back as yyyy/MM/dd. For example, a Wednesday
		/// start moves back 2 days and a Thursday end moves forward 3 days. Both strings must parse
		/// with Convert.ToDateTime under the current culture, or it throws.
		/// </summary>
		private void CheckDate(ref string BeginDate , ref string EndDate)
		{
			DateTime NewDate;
			NewDate = Convert.ToDateTime(BeginDate);
			switch(NewDate.DayOfWeek)
			{
				case DayOfWeek.Monday:
					break;
				case DayOfWeek.Tuesday:
					NewDate=NewDate.AddDays(-1);
					break;
				case DayOfWeek.Wednesday:
					NewDate=NewDate.AddDays(-2);
					break;
				case DayOfWeek.Thursday:
					NewDate=NewDate.AddDays(-3);
					break;
				case DayOfWeek.Friday:
					NewDate=NewDate.AddDays(-4);
					break;
				case DayOfWeek.Saturday:
					NewDate=NewDate.AddDays(-5);
					break;
				case DayOfWeek.Sunday:
					NewDate=NewDate.AddDays(-6);
					break;
			}
			// The invariant format keeps the slash separator whatever the server culture, which
			// matters because these strings are later placed inside DataView filter text.
			BeginDate = NewDate.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
			NewDate = Convert.ToDateTime(EndDate);
			switch(NewDate.DayOfWeek)
			{
				case DayOfWeek.Monday:
					NewDate=NewDate.AddDays(6);
					break;
				case DayOfWeek.Tuesday:
					NewDate=NewDate.AddDays(5);
					break;
				case DayOfWeek.Wednesday:
					NewDate=NewDate.AddDays(4);
					break;
				case DayOfWeek.Thursday:
					NewDate=NewDate.AddDays(3);
					break;
				case DayOfWeek.Friday:
					NewDate=NewDate.AddDays(2);
					break;
				case DayOfWeek.Saturday:
					NewDate=NewDate.AddDays(1);
					break;
				case DayOfWeek.Sunday:
					break;
			}
			EndDate = NewDate.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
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
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on every render request and rebuilds all data from scratch; no state is kept
		/// between requests.
		/// </summary>
		private void ZedGraphWebControl_RenderGraph(System.Drawing.Graphics g, ZedGraph.GraphPane pane)
		{
			CReport Report = new CReport();
			string BeginDate="2005/08/01" , EndDate="2045/07/31";

			// An empty string is treated the same as a missing value, so the default stays in
			// place.
			if((Session["BeginTime"] != null) && (Session["BeginTime"].ToString() != "") )
			{
				DateTime NewDate = Convert.ToDateTime(Session["BeginTime"]);
				BeginDate = NewDate.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
			}
			if((Session["EndTime"] != null) && (Session["EndTime"].ToString() != "") )
			{
				DateTime NewDate = Convert.ToDateTime(Session["EndTime"]);
				EndDate = NewDate.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
			}
			// Runs after the session overrides, so user-chosen dates are also snapped to week
			// boundaries before the week list is fetched.
			this.CheckDate(ref BeginDate , ref EndDate);
			DataTable dtWeek = Report.GetWeekList(BeginDate , EndDate );
			// Added empty, then filled per week in the loop below; the chart reads it after
			// sorting.
			dtWeek.Columns.Add("RealPayMoney" , System.Type.GetType("System.Decimal"));

			DataView dvDayMoney = Report.GetEveryDayMoney().DefaultView;
			DataView dvDetial = Report.GetEveryDayOrderDetail().DefaultView;
			
			for(int i = 0 ; i<dtWeek.Rows.Count ; i++)
			{
				decimal WeekTotal = new decimal(0);

				DateTime BeginDateTime = Convert.ToDateTime(dtWeek.Rows[i]["BeginDate"]);
				string BeginWeekDate = BeginDateTime.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
				DateTime EndDateTime = Convert.ToDateTime(dtWeek.Rows[i]["EndDate"]);
				// The upper bound is the day after the week's EndDate, used with a strict "<" so
				// that every order on the last day falls inside the week.
				EndDateTime = EndDateTime.AddDays(1);
				string EndWeekDate = EndDateTime.ToString("yyyy/MM/dd" , DateTimeFormatInfo.InvariantInfo);
				
				dvDayMoney.RowFilter = "OrderDate >= '" + BeginWeekDate + "' AND OrderDate < '" + EndWeekDate + "'";
				for(int j=0;j<dvDayMoney.Count;j++)
				{
					decimal DayTotal = new decimal(0);
					
					// Only the first matching detail row is used, and a null or zero TotalPrice
					// adds nothing. The BalanceID = 2 and <> 2 filters together cover both groups
					// of rows for the day.
					dvDetial.RowFilter = "OrderDate = '" + dvDayMoney[j]["OrderDate"].ToString() + "' AND BalanceID = 2";
					if(dvDetial.Count!=0 && dvDetial[0]["TotalPrice"] != DBNull.Value && Convert.ToInt32(dvDetial[0]["TotalPrice"]) != 0)
					{
						DayTotal += Convert.ToDecimal(dvDetial[0]["TotalPrice"]);
					}

					dvDetial.RowFilter = "OrderDate = '" + dvDayMoney[j]["OrderDate"].ToString() + "' AND BalanceID <> 2";
					if(dvDetial.Count!=0 && dvDetial[0]["TotalPrice"] != DBNull.Value && Convert.ToInt32(dvDetial[0]["TotalPrice"]) != 0)
					{
						DayTotal += Convert.ToDecimal(dvDetial[0]["TotalPrice"]);
					}


					// Nulls are replaced by 0 in the view itself, so the arithmetic below never
					// meets DBNull.
					if(dvDayMoney[j]["SpecialPayMoney"] == DBNull.Value)
					{
						dvDayMoney[j]["SpecialPayMoney"] = 0;
					}
					if(dvDayMoney[j]["AbateMoney"] == DBNull.Value)
					{
						dvDayMoney[j]["AbateMoney"] = 0;
					}
					if(dvDayMoney[j]["FreeMoney"] == DBNull.Value)
					{
						dvDayMoney[j]["FreeMoney"] = 0;
					}
					if(dvDayMoney[j]["TickMoney"] == DBNull.Value)
					{
						dvDayMoney[j]["TickMoney"] = 0;
					}
					// Day total = detail totals + SpecialPayMoney − AbateMoney − FreeMoney −
					// TickMoney. For example, totals of 100 and 50, special 10, abate 5, free 0
					// and tick 3 give 152.
					DayTotal += Convert.ToDecimal(dvDayMoney[j]["SpecialPayMoney"]);
					DayTotal -= Convert.ToDecimal(dvDayMoney[j]["AbateMoney"]);
					DayTotal -= Convert.ToDecimal(dvDayMoney[j]["FreeMoney"]);
					DayTotal -= Convert.ToDecimal(dvDayMoney[j]["TickMoney"]);
					

					WeekTotal  += DayTotal;
				}
				dtWeek.Rows[i]["RealPayMoney"] = WeekTotal;
			}
			DataView dvWeek = dtWeek.DefaultView;
			// Sorting happens after the totals are stored, so the value order and the label order
			// below both follow WeekName.
			dvWeek.Sort = "WeekName ASC";

			double[] dValue1 = new double[dvWeek.Count];
			double[] dValue2 = new double[dvWeek.Count];
			for(int i=0 ; i<dvWeek.Count ; i++)
			{
				dValue2[i] = Convert.ToDouble(dvWeek[i]["RealPayMoney"]);
			}

			ZedGraph.BarItem bar = null;
			bar = pane.AddBar("实收金额", dValue1 , dValue2 , Color.Coral );
			bar.Bar.Border.Color = Color.Gray;

			// A second series over the same values draws a connecting line with circle markers on
			// top of the bars.
			LineItem curve = pane.AddCurve( "" , null , dValue2 ,Color.Black , ZedGraph.SymbolType.Circle );

			curve.Line.Fill = new Fill( Color.White , Color.LightSkyBlue , -45F );
			curve.Symbol.Size = 8.0F;
			curve.Symbol.Fill = new Fill( Color.White );
			curve.Line.Width = 2.0F;
			
			
			pane.XAxis.Type = AxisType.Text;
			string[] Text = new string[dvWeek.Count];
			for(int i=0 ; i<Text.Length ; i++)
			{
				// Labels are taken from the sorted view, so label i matches value i.
				Text[i] = Convert.ToDateTime(dvWeek[i]["BeginDate"]).ToString("M/d");
			}
			pane.XAxis.Scale.TextLabels = Text;

			pane.Title.FontSpec.Size = 18.0F;
			pane.Legend.IsVisible = true;
			pane.Legend.FontSpec.Size = 18.0F;
			pane.Legend.Border.IsVisible = false;
			pane.Legend.Position = ZedGraph.LegendPos.Right;
			pane.Legend.Fill.IsVisible = false;
			pane.Legend.FontSpec.Fill.IsVisible = false;
			pane.Fill = new Fill(Color.White, Color.WhiteSmoke, 0F);
			pane.Chart.Fill = new Fill(Color.FromArgb(255, 255, 245), Color.FromArgb(255,255,190), 90F);
			pane.XAxis.MajorGrid.IsVisible = false;
			pane.YAxis.MajorGrid.IsVisible = false;
			pane.XAxis.Color = Color.LightGray;
			pane.YAxis.Color = Color.LightGray;
			pane.Border.Color = Color.FromArgb(200, 200, 200);

			//改变坐标轴的比例，以适应修改后的数据。
			pane.AxisChange(g);

		}
	}
}
