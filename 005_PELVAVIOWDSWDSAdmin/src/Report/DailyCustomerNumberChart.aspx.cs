/*
 * Draws a bar chart of daily customer counts through a ZedGraph web control. When the control
 * raises its render event, the handler loads per-day customer rows from CReport and narrows them
 * to the BeginTime/EndTime range held in session. It then sorts the rows by date and adds one bar
 * per row, labelled with month/day. GetFilter builds the range as a DataView row-filter string and
 * stores it in ViewState, and the handler reads it back from there. A request with no UserID in
 * session is redirected to the default page.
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
using PELVAVIO.WDS.Common;
using System.Globalization;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	public class DailyCustomerNumberChart : System.Web.UI.Page
	{
		
		/// <summary>
		/// The chart control whose RenderGraph event is wired in InitializeComponent; all drawing
		/// happens in that handler.
		/// </summary>
		protected ZedGraph.ZedGraphWeb ZedGraphControl;

		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A request with no logged-in UserID is sent back to the site's default page before
			// anything else.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// 在此处放置用户代码以初始化页面
		}
		#endregion
		/// <summary>
		/// Builds a date-range row filter from session BeginTime/EndTime and stores it in ViewState
		/// for the render handler. Either bound falls back to a fixed default when its session
		/// value is missing or empty.
		/// </summary>
		private void GetFilter()
		{
			string Begin="2005/08/01";
			string End="2045/07/31";

			if(Session["BeginTime"]!=null && Session["BeginTime"].ToString()!="")
			{
				// Invariant-culture formatting keeps the yyyy/MM/dd slash form on any server
				// culture, so the filter literal is written the same way everywhere.
				Begin=Convert.ToDateTime(Session["BeginTime"]).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo);
			}

			if(Session["EndTime"]!=null && Session["EndTime"].ToString()!="")
			{
				End=Convert.ToDateTime(Session["EndTime"]).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo);
			}

			// The end bound is moved one day forward and compared with <, so the whole end day is
			// included even when OrderDate carries a time. For example, an EndTime on day D gives
			// OrderDate < 'D+1'.
			this.ViewState["Filter"]="OrderDate >= '" + Begin + "' AND OrderDate < '" + Convert.ToDateTime(End).AddDays(1).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'";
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
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// ZedGraph calls this when drawing. GetFilter must run before the RowFilter assignment,
		/// because it writes the ViewState value that line reads.
		/// </summary>
		private void ZedGraphWebControl_RenderGraph( System.Drawing.Graphics g, GraphPane pane )
		{
			CReport rpt = new CReport();
			DataView dv=rpt.EveryDayCustomer().DefaultView;
			GetFilter();
			dv.RowFilter=this.ViewState["Filter"].ToString();
			// Ascending sort keeps bars and date labels in step, because both are filled by index
			// from this same view.
			dv.Sort="OrderDate ASC";
			double[] x = new double[dv.Count];
			double[] y = new double[dv.Count];
			
			for(int i=0;i<dv.Count;i++)
			{
				y[i] = Convert.ToDouble(dv[i]["PersonCount"]);
			}

			// Add a coral bar for the daily customer count
			BarItem myBar = null;
			myBar = pane.AddBar( "客流量", x, y, Color.Coral );

			// Outline the bars in gray
			myBar.Bar.Border.Color = Color.Gray;

			// Set the XAxis to the TextScale type so that only the text labels
			// are displayed.
			((XAxis)pane.XAxis).Type = AxisType.Text;
			// Label i comes from row i of the sorted view, so each label sits under its bar on the
			// text axis.
			string[] Labels = new String[dv.Count];
			for(int i=0;i<Labels.Length;i++)
			{
				Labels[i]=Convert.ToDateTime(dv[i]["OrderDate"]).ToString("M/d");
			}
			((XAxis)pane.XAxis).Scale.TextLabels = Labels;
			pane.Title.FontSpec.Size=18;
			
			//设置图例
			pane.Legend.IsVisible=true;
			pane.Legend.FontSpec.Size=18;
			pane.Legend.Border.IsVisible=false;
			pane.Legend.Position=LegendPos.Bottom;
			pane.Legend.Fill.IsVisible=false;
			pane.Legend.FontSpec.Fill.IsVisible=false;
			pane.Fill = new Fill( Color.White, Color.WhiteSmoke, 0.0F );
			pane.Chart.Fill = new Fill( Color.FromArgb(255, 255, 245), Color.FromArgb(255, 255, 190), 90F );
			((Axis)pane.XAxis).MajorGrid.IsVisible = false;
			((Axis)pane.YAxis).MajorGrid.IsVisible = false;
			((Axis)pane.XAxis).Color=Color.LightGray;
			((Axis)pane.YAxis).Color=Color.LightGray;
			pane.Border.Color=Color.FromArgb(200,200,200); 
			// AxisChange recalculates the axis ranges from the added bar data, so it has to come
			// after the bars and labels are set.
			pane.AxisChange(g);
		}

	}
}
