/*
 * Draws a pie chart of dish sales for a date range with ZedGraph and returns the logged-in user to
 * the login page otherwise. The range comes from the BeginTime and EndTime session values, which
 * the weekly money page stores before it shows its chart. The RenderGraph handler loads the
 * per-dish rows and styles the pane. It then adds one slice for each of the first ten rows and one
 * grouped slice for the remainder. Each slice label is passed through SetPieLabelStyle.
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


	/// <summary>
	///		WeekDishChart 的摘要说明。
	/// </summary>
	public class WeekDishChart : System.Web.UI.Page
	{
		/// <summary>
		/// Chart control; its RenderGraph event is wired to ZedGraphWebControl_RenderGraph in
		/// InitializeComponent, so all drawing happens in that handler.
		/// </summary>
		protected ZedGraph.ZedGraphWeb ZedGraphControl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// No UserID in session means nobody is logged in, so the request is redirected before
			// any chart is drawn.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}


		/// <summary>
		///  用于设置饼图标签显示的样式
		/// </summary>
		/// <param name="item">单个饼图的信息</param>
		private void SetPieLabelStyle(PieItem item)
		{
			// Labels are drawn at 14 points with no background fill or border, so the text sits
			// directly on the chart area.
			item.LabelDetail.FontSpec.Size = 14;
			item.LabelDetail.FontSpec.Fill.IsVisible = false;
			item.LabelDetail.FontSpec.Border.IsVisible = false;
		}

		/// <summary>
		/// Runs when the control renders its image; g and pane are supplied by ZedGraph, and
		/// everything added to pane here becomes the chart.
		/// </summary>
		private void ZedGraphWebControl_RenderGraph(System.Drawing.Graphics g, GraphPane pane)
		{
			PELVAVIO.WDS.Report.CReport mReport = new PELVAVIO.WDS.Report.CReport();

			DataView dvDish = new DataView();

			//时间段从查询页面获得
			if(Session["BeginTime"] != null && Session["EndTime"] != null)
			{
				// Both session values must be present; they hold the date-box text exactly as
				// typed on the weekly money page, not the Monday-to-Sunday range used for its
				// grid.
				dvDish = mReport.GetTimeSpanDish(Session["BeginTime"].ToString(), Session["EndTime"].ToString()).DefaultView;
			}
			else
			{
				// If either session value is missing, a fixed wide range is queried instead.
				dvDish = mReport.GetTimeSpanDish("2005/08/01","2046/07/30").DefaultView;
			}

			pane.Title.Text = "销售排行";

			//设置填充方式
			pane.Fill = new Fill(Color.White, Color.WhiteSmoke, 0.0f);				
			//设置外围边界线
			pane.Border.Color = Color.FromArgb(200,200,200);
			//设置标题字体大小
			pane.Title.FontSpec.Size=16;
			//设置图表区
			pane.Chart.Border.IsVisible  = true;
			pane.Chart.Border.Color = Color.DarkGray;
			pane.Chart.Border.Width = 2;
			pane.Chart.Fill = new Fill(Color.FromArgb(255, 255, 245), Color.FromArgb(255, 255, 190), 90.0f );
			//设置图列
			pane.Legend.Position = LegendPos.Right;
			pane.Legend.Fill.IsVisible = false;
			pane.Legend.Border.IsVisible = false;
			pane.Legend.FontSpec.Fill.IsVisible = false;
		
			pane.Legend.FontSpec.Size = 14;

			/**********数据载入**********/			
			//统计总销售量
			int iTotalSale = 0;
			// Sums DishCount over every returned row, not just the ten drawn, so each percentage
			// is a share of all sales.
			for(int i = 0; i < dvDish.Count; i++)
			{
				iTotalSale += System.Convert.ToInt32(dvDish[i]["DishCount"]);
			}
                                  
			//获得已显示的销售量
			int iOwnSale = 0;

			// With no rows, the handler returns before adding slices or calling AxisChange,
			// leaving only the title and styling.
			if(dvDish.Count == 0)
			{
				return;
			}

			if(dvDish.Count > 0)
			{
				// Label is the dish name followed directly by its share; for counts 30, 20 and 50
				// the total is 100 and this label ends in "30.0%".
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[0]["DishCount"]), Color.Red, Color.White, 45f, 0, dvDish[0]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[0]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				// iOwnSale tracks the units already drawn so the grouped slice can take the rest.
				iOwnSale += System.Convert.ToInt32(dvDish[0]["DishCount"]);
			}
			// Each following block repeats the first for the next row with its own colour, up to
			// row index 9, so at most ten named slices appear.
			if(dvDish.Count > 1)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[1]["DishCount"]), Color.Orange, Color.White, 45f, 0, dvDish[1]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[1]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[1]["DishCount"]);
			}
			if(dvDish.Count > 2)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[2]["DishCount"]), Color.Yellow, Color.White, 45f, 0, dvDish[2]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[2]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[2]["DishCount"]);
			}
			if(dvDish.Count > 3)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[3]["DishCount"]), Color.Blue, Color.White, 45f, 0, dvDish[3]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[3]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[3]["DishCount"]);
			}
			if(dvDish.Count > 4)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[4]["DishCount"]), Color.Indigo, Color.White, 45f, 0, dvDish[4]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[4]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[4]["DishCount"]);
			}
			if(dvDish.Count > 5)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[5]["DishCount"]), Color.Purple, Color.White, 45f, 0, dvDish[5]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[5]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[5]["DishCount"]);
			}
			if(dvDish.Count > 6)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[6]["DishCount"]), Color.Gray, Color.White, 45f, 0, dvDish[6]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[6]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[6]["DishCount"]);
			}
			if(dvDish.Count > 7)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[7]["DishCount"]), Color.HotPink, Color.White, 45f, 0, dvDish[7]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[7]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[7]["DishCount"]);
			}
			if(dvDish.Count > 8)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[8]["DishCount"]), Color.Chocolate, Color.White, 45f, 0, dvDish[8]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[8]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[8]["DishCount"]);
			}
			if(dvDish.Count > 9)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(dvDish[9]["DishCount"]), Color.Gold, Color.White, 45f, 0, dvDish[9]["DishName"].ToString() + (System.Convert.ToDouble(dvDish[9]["DishCount"]) / iTotalSale * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
				iOwnSale += System.Convert.ToInt32(dvDish[9]["DishCount"]);
			}
            
			// With more than ten rows, every row after the tenth is merged into one "其它" slice
			// sized iTotalSale minus iOwnSale; for a total of 200 with 150 drawn, it shows 50 and
			// "25.0%".
			if(dvDish.Count > 10)
			{
				PieItem curve = pane.AddPieSlice( System.Convert.ToDouble(iTotalSale - iOwnSale), Color.Green, Color.White, 45f, 0, "其它" + ( System.Convert.ToDouble(iTotalSale - iOwnSale) / System.Convert.ToDouble(iTotalSale) * 100).ToString("#0.0") + "%");
				SetPieLabelStyle(curve);
			}

			// Recomputes axis and layout from the slices just added, after all data is in place.
			pane.AxisChange(g);
		}
	}
}
