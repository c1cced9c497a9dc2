/*
 * Draws a ZedGraph chart of monthly money for the year in Session["Year"], using the same
 * per-month calculation as the grid page. Page_Load only checks the login; the ZedGraphWeb control
 * raises RenderGraph, and that handler does all the work. It builds the twelve month totals, adds
 * a bar series and a line series over the same values, styles the pane and recalculates the axes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZedGraph;
using System.Globalization;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// MonthMoneyChart 的摘要说明。
	/// </summary>
	public class MonthMoneyChart : System.Web.UI.Page
	{
		protected ZedGraph.ZedGraphWeb ZedGraphControl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A one-argument redirect ends the response for visitors who are not logged in.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}

		#region 图形1 ****************************************************************/

		/// <summary>
		/// The month loop repeats MonthMoney.LoadData, so a change to the formula there needs the
		/// same change here to keep the grid and the chart in step.
		/// </summary>
		private void ZedGraphControl_RenderGraph(System.Drawing.Graphics g, GraphPane pane)
		{
			PELVAVIO.WDS.Report.CReport Report = new PELVAVIO.WDS.Report.CReport();

			DataTable Dt = new DataTable();

			Dt.Columns.Add("Month",Type.GetType("System.Int32"));
			Dt.Columns.Add("Money",Type.GetType("System.Decimal"));

			DataView Dv1 = Report.GetEveryDayMoney().DefaultView;
			DataView Dv2 = Report.GetEveryDayOrderDetail().DefaultView;

			for(int i = 0 ; i < 12 ; i ++)
			{
				decimal DailyMoney = new decimal(0);

				string Month = "";
				
				if(i < 9)
				{
					Month = "0" + (i + 1).ToString();
				}
				else
				{
					Month = (i + 1).ToString();
				}

				DateTime DtTemp = new DateTime();

				// Session["Year"] is set by the grid page once a year is chosen; without it the
				// fixed year in the else branch is used.
				if(Session["Year"] != null)
				{
					DtTemp = Convert.ToDateTime(Session["Year"].ToString() + "/" + Month + "/01");
				}
				else
				{
					DtTemp = Convert.ToDateTime("2005/" + Month + "/01");
				}

				string strTemp =	"OrderDate >= '" + DtTemp.ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'" + 
									" AND OrderDate < '" + DtTemp.AddMonths(1).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'";

				Dv1.RowFilter = strTemp;

				decimal DiscountMoney = new decimal(0);

				for(int j = 0 ; j < Dv1.Count ; j ++)
				{
					DiscountMoney = new decimal(0);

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

					DiscountMoney = DiscountMoney + Convert.ToDecimal(Dv1[j]["SpecialPayMoney"]);
					DiscountMoney = DiscountMoney - Convert.ToDecimal(Dv1[j]["AbateMoney"]);
					DiscountMoney = DiscountMoney - Convert.ToDecimal(Dv1[j]["FreeMoney"]);
					DiscountMoney = DiscountMoney - Convert.ToDecimal(Dv1[j]["TickMoney"]);

					DailyMoney = DailyMoney + DiscountMoney;
				}

				DataRow Row = Dt.NewRow();
				
				Row["Month"] = i + 1;
				Row["Money"] = DailyMoney;
				
				Dt.Rows.Add(Row);
			}
			
			DataView dv = Dt.DefaultView;
			// Ascending order puts January at index 0, matching the axis labels built below.
			dv.Sort = "Month ASC";

			//创建散列数据			
			double[] x = new double[dv.Count];
			double[] y2 = new double[dv.Count];

			// Copies each month's Money into y2 in January-to-December order.
			for(int i = 0; i < dv.Count ; i ++)
			{
				y2[i] = Convert.ToDouble(dv[i]["Money"]);
			}

			//bar1设置
			BarItem bar1 = null;
			
			// The bar series carries the only legend label; the line added later has an empty
			// label.
			bar1 = pane.AddBar("销售收入",x,y2, Color.Coral );
			bar1.Bar.Border.Color = Color.Gray;
			
			//设置横坐标类型为文本
			pane.XAxis.Type = AxisType.Text;
			
			//自定义横坐标显示文本
			string[] categories1= new string[dv.Count];
            
			for(int i	= 0; i < categories1.Length; i ++)
			{
				// Month 3 becomes "3/01", which Convert.ToDateTime parses under the server
				// culture, and "M/d" then formats it as a short label such as "3/1".
				categories1 [i] = Convert.ToDateTime(dv[i]["Month"].ToString() + "/01").ToString("M/d");
			}

			//定义横坐标属性
			pane.XAxis.Scale.TextLabels = categories1;


			//设置刻度文本大小
			pane.Title.FontSpec.Size = 18;

			// Draws a line with circle markers over the same y2 values, on top of the bars.
			LineItem myCurve   = pane.AddCurve( "", null, y2, Color.Black, SymbolType.Circle);
    
			// Gradient fill at a -45 degree angle under the line.
			myCurve.Line.Fill = new Fill(Color.White, Color.LightSkyBlue, -45F);
			
			myCurve.Symbol.Size = 8;
			myCurve.Symbol.Fill = new Fill(Color.White);
			
			myCurve.Line.Width = 2.0F;	
		

			//定义图形显示格式
			pane.Legend.IsVisible = true;
			pane.Legend.FontSpec.Size = 18;
			pane.Legend.Border.IsVisible = false;

			pane.Legend.Position = LegendPos.Bottom;

			pane.Legend.Fill.IsVisible = false;
			pane.Legend.FontSpec.Fill.IsVisible = false;
			
			pane.Fill = new Fill( Color.White, Color.WhiteSmoke, 0F);
			pane.Chart.Fill = new Fill( Color.FromArgb(255, 255, 245), Color.FromArgb(255, 255, 190), 90F );

			pane.XAxis.MajorGrid.IsVisible = false;
			pane.YAxis.MajorGrid.IsVisible = false;
			
			pane.XAxis.Color = Color.LightGray;
			pane.YAxis.Color = Color.LightGray;

			pane.Border.Color = Color.FromArgb(200,200,200);
			
			// AxisChange recalculates the scales from the data just added, so it must come after
			// all series are added.
			pane.AxisChange(g);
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
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
