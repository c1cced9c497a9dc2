/*
 * Draws the weekly customer-count chart for the range that WeekCustomerNumber stores in session,
 * on a ZedGraph web control whose RenderGraph event runs ZedGraphWebControl_RenderGraph. The
 * handler widens the range to whole weeks and adds a PersonCount column to the week list. It fills
 * that column by summing the daily customer rows per week, then plots the counts as bars with a
 * line over them, each labelled by its week's first day.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using ZedGraph;
	using PELVAVIO.WDS.Report;

	/// <summary>
	/// WeekCustomerNumberChart 的摘要描述。
	/// </summary>
	public class WeekCustomerNumberChart : System.Web.UI.Page
	{
		/// <summary>
		/// Raises RenderGraph, wired in InitializeComponent, where all the drawing happens.
		/// </summary>
		protected ZedGraph.ZedGraphWeb ZedGraphControl;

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
			this.ZedGraphControl.RenderGraph += new ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Only checks the session user; Response.Redirect ends the request when there is none.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}

		/// <summary>
		/// Widens the range the same way as the report page: begin moves back to its Monday and end
		/// forward to its Sunday, so a Saturday begin moves back 5 days and a Tuesday end forward
		/// 5.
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

		private void ZedGraphWebControl_RenderGraph(System.Drawing.Graphics g, ZedGraph.GraphPane pane)
		{	
			CReport report = new CReport();
			// Fallback range used when a session key is missing or empty; session values go
			// through Convert.ToDateTime, which throws on text it can't parse, and are rewritten
			// as yyyy/MM/dd.
			string StrBeginDate = "2005/08/01";
			string StrEndDate = "2045/07/31";
			if(HttpContext.Current.Session["BeginTime"] != null  && HttpContext.Current.Session["BeginTime"].ToString() != "")
				StrBeginDate = System.Convert.ToDateTime(HttpContext.Current.Session["BeginTime"]).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			if(HttpContext.Current.Session["EndTime"] != null  && HttpContext.Current.Session["EndTime"].ToString() != "")
				StrEndDate = System.Convert.ToDateTime(HttpContext.Current.Session["EndTime"]).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			this.CheckDate(ref StrBeginDate,ref StrEndDate);
			DataTable DT = report.GetWeekList(StrBeginDate,StrEndDate);

			// The Int32 column is added before the loop fills it, so each week row carries a
			// number the plot can read.
			DT.Columns.Add("PersonCount",System.Type.GetType("System.Int32"));

			DataView CustomerDV = report.EveryDayCustomer().DefaultView;
			for(int i = 0;i < DT.Rows.Count;i++)
			{
				string BeginDate = System.Convert.ToDateTime(DT.Rows[i]["BeginDate"]).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				// The end is moved to the next day and used as an exclusive bound, so orders at
				// any time on the week's last day are counted.
				string EndDate = System.Convert.ToDateTime(DT.Rows[i]["EndDate"]).AddDays(1).ToString("yyyy/MM/dd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
				string Filter;
				Filter = "OrderDate >= '" + BeginDate + "' AND OrderDate < '" + EndDate + "'";
				CustomerDV.RowFilter = Filter;

				int PersonCount = 0;
				for(int j = 0;j < CustomerDV.Count;j++)
				{
					PersonCount = PersonCount + System.Convert.ToInt32(CustomerDV[j]["PersonCount"]);
				}
				// Weeks with no matching rows get 0.
				DT.Rows[i]["PersonCount"] = PersonCount;
			}

			DataView DV = DT.DefaultView;
			// Both the plotted values and the axis labels are read through this sorted view, so
			// each label stays with its bar.
			DV.Sort = "WeekName ASC";

			double[] Dates = new double[DV.Count];
			double[] ValueCol = new double[DV.Count];

			for( int i = 0; i < DV.Count; i++ )
			{
				ValueCol[i] = System.Convert.ToDouble(DV[i]["PersonCount"]);
			}

			BarItem myCurve = null;
			myCurve = pane.AddBar("客流量", Dates, ValueCol, Color.Coral);
			myCurve.Bar.Border.Color = Color.Gray;

			LineItem CurveValue;
			// The same counts are drawn again as a line with circle markers, filled by a
			// white-to-light-blue gradient, over the bars.
			CurveValue = pane.AddCurve("",null,ValueCol,System.Drawing.Color.Black, SymbolType.Circle);
			CurveValue.Line.Fill = new Fill(Color.White, Color.LightSkyBlue, -45F);
			CurveValue.Symbol.Size = 8;
			CurveValue.Symbol.Fill = new Fill(Color.White);
			CurveValue.Line.Width = 2;

			//指定 x 軸为文字型態
			pane.XAxis.Type = AxisType.Text;

			// text values for the X axis items
			string[] labels = new string[DV.Count];
			// Each label is the week's first day as month/day, in the same sorted order.
			for (int i=0; i<labels.Length; i++)
				labels[ i ] = System.Convert.ToDateTime(DV[i]["BeginDate"]).ToString("M/d");
			
			// set the labels for the category values
			pane.XAxis.Scale.TextLabels = labels;

			//共通文字大小
			pane.Title.FontSpec.Size = 18;

			//是否顯示圖例
			pane.Legend.IsVisible = true;

			//圖例文字大小
			pane.Legend.FontSpec.Size = 18;

			//是否顯示圖例的邊框
			pane.Legend.Border.IsVisible = false;

			//設定圖例的位置，下方
			pane.Legend.Position = LegendPos.Bottom;

			//排除圖例的填充色
			pane.Legend.Fill.IsVisible = false;

			//排除圖例於文字的填充色			
			pane.Legend.FontSpec.Fill.IsVisible = false;

			pane.Fill = new ZedGraph.Fill(Color.White, Color.WhiteSmoke, 0);
			pane.Chart.Fill = new ZedGraph.Fill( Color.FromArgb( 255, 255, 245 ),Color.FromArgb(255,255,190), 90f );
			pane.XAxis.MajorGrid.IsVisible = false;
			pane.YAxis.MajorGrid.IsVisible = false;
			pane.XAxis.Color = Color.LightGray;
			pane.YAxis.Color = Color.LightGray;
			pane.Border.Color = Color.FromArgb(200, 200, 200);

			// AxisChange recalculates the axis scales from the data just added, so it must come
			// after the curves and labels are set.
			pane.AxisChange(g);
		}
	}
}
