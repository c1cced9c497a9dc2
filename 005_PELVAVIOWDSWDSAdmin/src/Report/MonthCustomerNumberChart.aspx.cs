/*
 * Draws the monthly customer counts as a ZedGraph chart when the control raises RenderGraph. It
 * reloads the same CReport data as the list page, applies the year filter saved in
 * Session["FilterYear"] and sorts by month ascending. PersonCount is plotted both as coloured bars
 * and as a filled line with circle markers on a text axis labelled from OrderDate.
 */
namespace PELVAVIO.WDS.WDSAdmin.Report
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ZedGraph;
	using PELVAVIO.WDS.Report;
	
	public class MonthCustomerNumberChart : System.Web.UI.Page
	{
		protected ZedGraph.ZedGraphWeb ZedGraphControl;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}

		private void ZedGraphWebControl_RenderGraph(System.Drawing.Graphics g, ZedGraph.GraphPane pane)
		{
			CReport r = new CReport();			
			DataView dv = r.EveryMonthCustomer().DefaultView;
			// Without a year saved in Session, every month is charted.
			if(Session["FilterYear"]!=null)
			{
				dv.RowFilter=Session["FilterYear"].ToString();
			}
			dv.Sort="OrderDate ASC";

			//客流数量
			double[] x = new double[dv.Count];
			double[] y5 = new double[dv.Count];
			for(int i = 0; i < dv.Count; i ++){
				y5[i] = Convert.ToDouble(dv[i]["PersonCount"]);
			}
			BarItem curve5 = null;
			curve5= pane.AddBar("客流量", x, y5, Color.Coral);
			curve5.Bar.Border.Color = Color.Gray;
			//添加X轴标记
			pane.XAxis.Type=AxisType.Text;
			string[] x1 = new string[dv.Count];
			for(int i = 0; i < x1.Length; i ++){
				// OrderDate gets "/01" appended so it parses as a date, then shows as month/day,
				// so a value of 2023/05 becomes 5/1.
				x1[i] = Convert.ToDateTime(dv[i]["OrderDate"].ToString() + "/01").ToString("M/d");
			}
			pane.XAxis.Scale.TextLabels=x1;

			//添加线条
			pane.Title.FontSpec.Size=18.0F; 
			// The line reuses the same PersonCount values as the bars, drawn in black with a
			// gradient fill beneath it.
			LineItem curve2 = pane.AddCurve("", null, y5, Color.Black, SymbolType.Circle);   
			curve2.Line.Fill = new Fill(Color.White, Color.LightSkyBlue, -45F);
			curve2.Symbol.Size = 8F;
			curve2.Symbol.Fill = new Fill(Color.White);
			curve2.Line.Width = 2f;
			
			//凡列表边框等的设置
			pane.Legend.IsVisible = true;
			pane.Legend.FontSpec.Size = 18.0F;
			pane.Legend.Border.IsVisible = false;
			pane.Legend.Position = ZedGraph.LegendPos.Bottom;
			pane.Legend.Fill.IsVisible=false;
			pane.Legend.FontSpec.Fill.IsVisible=false;
			pane.Fill = new Fill(Color.White, Color.WhiteSmoke, 0.0F);
			pane.Chart.Fill = new Fill(Color.FromArgb(255, 255, 245), Color.FromArgb(255, 255, 190), 90.0F);
			
			//设置横纵坐标的格网
			pane.XAxis.MajorGrid.IsVisible = false;
			pane.YAxis.MajorGrid.IsVisible = false;
			//设置横纵坐标的颜色
			pane.XAxis.Color=Color.LightGray;
			pane.YAxis.Color=Color.LightGray;

			//设置外框颜色
			pane.Border.Color = System.Drawing.Color.FromArgb(200, 200, 200);
			//绘图
			pane.AxisChange(g);
		}
	}
}
