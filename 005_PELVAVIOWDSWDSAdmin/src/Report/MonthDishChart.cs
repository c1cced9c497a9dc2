/*
 * Draws a pie chart of dish counts for the date range that the month report stores in the session.
 * Page_Load only checks the login. The drawing happens in the ZedGraph RenderGraph handler wired
 * in InitializeComponent, which queries CReport.GetTimeSpanDish, styles the pane, sums DishCount
 * over all rows and adds one slice for each of the first ten rows in view order. When more than
 * ten rows come back, a final slice holds the remainder, so whenever rows exist the slices
 * together cover the whole total. Each slice label is the dish name followed directly by its
 * percentage of that total.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ZedGraph;
using PELVAVIO.WDS.Report;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// Summary description for MonthDishChart.
	/// </summary>
	public class MonthDishChart : System.Web.UI.Page
	{
		/// <summary>
		/// Chart control whose RenderGraph event supplies the Graphics and GraphPane that the
		/// handler fills.
		/// </summary>
		protected ZedGraph.ZedGraphWeb ZedGraphControl;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Same login check as the report page; Response.Redirect ends the response for
			// anonymous requests.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}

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
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Applied to every slice: 14-point label text with no background fill and no border box.
		/// </summary>
		private void SetPieLabelStyle( PieItem item )
		{
			item.LabelDetail.FontSpec.Size = 14f;
			
			item.LabelDetail.FontSpec.Fill.IsVisible = false;
			item.LabelDetail.FontSpec.Border.IsVisible = false;
		}

		/// <summary>
		/// Uses the range stored by the report page, or a fixed all-dates range if none is stored.
		/// </summary>
		private void ZedGraphWebControl_RenderGraph(System.Drawing.Graphics g, ZedGraph.GraphPane pane)
		{
			PELVAVIO.WDS.Report.CReport miscomm = new PELVAVIO.WDS.Report.CReport();
			DataView micds = new DataView();
			// Both keys must be present to use the stored range; otherwise the query uses the
			// fixed fallback range, matching the report page's default.
			if(Session["BeginTime"]!=null&Session["EndTime"]!=null)
			{
				micds = miscomm.GetTimeSpanDish(Session["BeginTime"].ToString(),Session["EndTime"].ToString()).DefaultView;
			}
			else
			{
				micds = miscomm.GetTimeSpanDish("2005/08/01","2046/07/30").DefaultView;
			}

			pane.Title.Text = "销售排行";
			// The pane background is a horizontal white-to-WhiteSmoke gradient. The chart area
			// below uses a vertical pale-yellow gradient (angle 90).
			pane.Fill = new Fill( Color.White, Color.WhiteSmoke, 0F);
			pane.Border.Color = Color.FromArgb( 200, 200, 200 );
			pane.Title.FontSpec.Size = 16f;

			pane.Chart.Border.IsVisible = true;
			pane.Chart.Border.Color = Color.DarkGray;
			pane.Chart.Border.Width = 2F;
			pane.Chart.Fill = new Fill( Color.FromArgb( 255, 255, 245 ),
				Color.FromArgb( 255, 255, 190 ), 90F );

			// The legend sits to the right with no fill or border, so its entries appear on the
			// plain background.
			pane.Legend.Position = LegendPos.Right;
			pane.Legend.Fill.IsVisible = false;
			pane.Legend.Border.IsVisible = false;
			pane.Legend.FontSpec.Fill.IsVisible = false;
			pane.Legend.FontSpec.Size = 14f;
			
			int total=0;
			// The total is taken over every row, not only the ten drawn individually, so the
			// percentages refer to the whole range.
			for(int i=0;i<micds.Count;i++)
			{
				total+=Convert.ToInt32(micds[i]["DishCount"]);
			}

			int subtotal=0;
			// An empty result leaves the pane with only its styling, and AxisChange is skipped.
			if(micds.Count==0)
			{
				return;
			}
			if(micds.Count>0)
			{
				// Each slice takes DishCount as its value and a gradient from its own color to
				// white at 45 degrees. A displacement of 0 means no slice is pulled out. The
				// percentage divides a double by the int total; for example, counts 30, 20 and 50
				// give a total of 100 and a first label of the name followed by "30.0%".
				PieItem di1 = pane.AddPieSlice( Convert.ToDouble(micds[0]["DishCount"]), Color.Red, Color.White,45f, 0, micds[0]["DishName"].ToString() + (Convert.ToDouble(micds[0]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di1 );
				subtotal+=Convert.ToInt32(micds[0]["DishCount"]);
			}
			if(micds.Count>1)
			{
				PieItem di2 = pane.AddPieSlice( Convert.ToDouble(micds[1]["DishCount"]), Color.Orange, Color.White,45f, 0, micds[1]["DishName"].ToString() + (Convert.ToDouble(micds[1]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di2 );	
				subtotal+=Convert.ToInt32(micds[1]["DishCount"]);				
			}
			if(micds.Count>2)
			{
				PieItem di3 = pane.AddPieSlice( Convert.ToDouble(micds[2]["DishCount"]), Color.Yellow, Color.White,45f, 0, micds[2]["DishName"].ToString() + (Convert.ToDouble(micds[2]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di3 );		
				subtotal+=Convert.ToInt32(micds[2]["DishCount"]);		
			}
			if(micds.Count>3)
			{
				PieItem di4 = pane.AddPieSlice( Convert.ToDouble(micds[3]["DishCount"]), Color.Blue, Color.White,45f, 0, micds[3]["DishName"].ToString() + (Convert.ToDouble(micds[3]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di4 );		
				subtotal+=Convert.ToInt32(micds[3]["DishCount"]);		
			}
			if(micds.Count>4)
			{
				PieItem di5 = pane.AddPieSlice( Convert.ToDouble(micds[4]["DishCount"]), Color.Indigo, Color.White,45f, 0, micds[4]["DishName"].ToString() + (Convert.ToDouble(micds[4]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di5 );		
				subtotal+=Convert.ToInt32(micds[4]["DishCount"]);		
			}
			if(micds.Count>5)
			{
				PieItem di6 = pane.AddPieSlice( Convert.ToDouble(micds[5]["DishCount"]), Color.Purple, Color.White,45f, 0, micds[5]["DishName"].ToString() + (Convert.ToDouble(micds[5]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di6 );		
				subtotal+=Convert.ToInt32(micds[5]["DishCount"]);		
			}
			if(micds.Count>6)
			{
				PieItem di7 = pane.AddPieSlice( Convert.ToDouble(micds[6]["DishCount"]), Color.Gray, Color.White,45f, 0, micds[6]["DishName"].ToString() + (Convert.ToDouble(micds[6]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di7 );		
				subtotal+=Convert.ToInt32(micds[6]["DishCount"]);		
			}
			if(micds.Count>7)
			{
				PieItem di8 = pane.AddPieSlice( Convert.ToDouble(micds[7]["DishCount"]), Color.HotPink, Color.White,45f, 0, micds[7]["DishName"].ToString() + (Convert.ToDouble(micds[7]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di8 );		
				subtotal+=Convert.ToInt32(micds[7]["DishCount"]);		
			}
			if(micds.Count>8)
			{
				PieItem di9 = pane.AddPieSlice( Convert.ToDouble(micds[8]["DishCount"]), Color.Chocolate, Color.White,45f, 0, micds[8]["DishName"].ToString() + (Convert.ToDouble(micds[8]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di9 );		
				subtotal+=Convert.ToInt32(micds[8]["DishCount"]);		
			}
			if(micds.Count>9)
			{
				PieItem di10 = pane.AddPieSlice( Convert.ToDouble(micds[9]["DishCount"]), Color.Gold, Color.White,45f, 0, micds[9]["DishName"].ToString() + (Convert.ToDouble(micds[9]["DishCount"])/total*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di10 );		
				subtotal+=Convert.ToInt32(micds[9]["DishCount"]);		
			}
			// Rows beyond the tenth are merged. For example, 12 rows with a total of 200 whose
			// first ten sum to 170 give a remainder slice of 30, labelled with its fixed text and
			// "15.0%".
			if(micds.Count>10)
			{
				PieItem di11 = pane.AddPieSlice( Convert.ToDouble(total-subtotal), Color.Green, Color.White,45f, 0, "其它" + (Convert.ToDouble(total-subtotal)/Convert.ToDouble(total)*100).ToString("#0.0")+"%" );
				SetPieLabelStyle( di11 );
			}
			// ZedGraph recomputes the pane layout from the added items before the control renders.
			pane.AxisChange( g );
		}
	}
}
