/*
 * Draws a daily dish sales pie chart on a ZedGraph web control for signed-in users. Page_Load
 * sends the visitor to ../Default.aspx when the session has no UserID. OnInit hooks the
 * RenderGraph handler to the control. When the control renders, the handler loads dish sales from
 * CReport and narrows them with any filter held in the session. It then adds one slice for each of
 * the first ten rows, plus a "其它" slice that folds in the rest.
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

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	public class DailyDishChart : System.Web.UI.Page
	{
		#region 变量声明
		/// <summary>
		/// Is filled in from the page markup; InitializeComponent uses it to attach the render
		/// handler, so it must exist by OnInit.
		/// </summary>
		protected ZedGraph.ZedGraphWeb ZedGraphControl;
		#endregion

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				// Redirect(string) ends the response, so nothing after this runs for users without
				// a UserID.
				Response.Redirect("../Default.aspx");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired before base initialisation, so the Load and RenderGraph
			// subscriptions exist before either event can fire.
			base.OnInit(e);
		}//OnInit
			
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ZedGraphControl.RenderGraph +=new ZedGraphWebControlEventHandler(ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#endregion
		/// <summary>
		/// 绘制图表
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pane"></param>
		private void ZedGraphWebControl_RenderGraph(Graphics g, GraphPane pane)
		{
			CReport crptEvedayDish=new CReport();
			// Uses the table's default view, so the row order here decides which dishes get their
			// own slices.
			DataView dv=crptEvedayDish.EveryDayDish().DefaultView;
			//判断当前的过滤条件	
			if(Session["Filter"]!=null)
			{
				// The session string is used as a DataView row filter expression, so the total and
				// every slice count only the matching rows.
				dv.RowFilter=Session["Filter"].ToString();
			}
			pane.Title.Text="每日销售";
			pane.Fill = new Fill(Color.White, Color.WhiteSmoke, 0f);
			pane.Border.Color = Color.FromArgb(200, 200, 200);
			pane.Title.FontSpec.Size = 16;//文本
 
			// Set the Axis colors, and give the scales a gradient
			pane.Chart.Border.IsVisible = true;
			pane.Chart.Border.Color = Color.DarkGray;
			pane.Chart.Border.Width = 2;
			pane.Chart.Fill = new Fill( Color.FromArgb(255, 255, 245), Color.FromArgb(255, 255, 190), 90f );

			// Set the legend style & postion
			pane.Legend.Position = LegendPos.Right;
			pane.Legend.Fill.IsVisible=false;
			pane.Legend.Border.IsVisible=false;
			pane.Legend.FontSpec.Fill.IsVisible=false;
			pane.Legend.FontSpec.Size=14;

			// Sums DishCount over the filtered rows; each slice label shows its share of this
			// total.
			int tot = 0;
			for ( int i = 0; i < dv.Count; i++ )
				tot += Convert.ToInt32(dv[i]["DishCount"]);

			//统计已显示菜占总菜的比例
			int iItemSum=0;		
			// With no matching rows, no slices are added and AxisChange is skipped.
			if (dv.Count==0)
				return;
					
			//显示前10个菜，其余的合并为其他
			PieItem cakeSlice;
			
			//判断是否还有菜可供显示
			if(dv.Count>0)
			{
				// Each slice fills from its colour to white at 45°, with no offset. Its label is
				// the dish name followed by its percentage: counts 30, 20 and 50 give a total of
				// 100, so the first label ends in "30.0%".
				cakeSlice= pane.AddPieSlice(Convert.ToDouble(dv[0]["DishCount"]), Color.Red, Color.White, 45f, 0, dv[0]["DishName"].ToString()+(Convert.ToDouble(dv[0]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice);
				// Keeps a running sum of the counts already shown, which the "其它" slice subtracts
				// from the total.
				iItemSum+=Convert.ToInt32(dv[0]["DishCount"]);
			}

			PieItem cakeSlice1;
			if(dv.Count>1)
			{
				cakeSlice1= pane.AddPieSlice(Convert.ToDouble(dv[1]["DishCount"]), Color.Orange, Color.White, 45f, 0, dv[1]["DishName"].ToString()+(Convert.ToDouble(dv[1]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice1);
				iItemSum+=Convert.ToInt32(dv[1]["DishCount"]);
			}

			PieItem cakeSlice2;
			if(dv.Count>2)
			{
				cakeSlice2= pane.AddPieSlice(Convert.ToDouble(dv[2]["DishCount"]), Color.Yellow, Color.White, 45f, 0, dv[2]["DishName"].ToString()+(Convert.ToDouble(dv[2]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice2);
				iItemSum+=Convert.ToInt32(dv[2]["DishCount"]);
			}

			PieItem cakeSlice3;
			if(dv.Count>3)
			{
				cakeSlice3= pane.AddPieSlice(Convert.ToDouble(dv[3]["DishCount"]), Color.Blue, Color.White, 45f, 0, dv[3]["DishName"].ToString()+(Convert.ToDouble(dv[3]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice3);
				iItemSum+=Convert.ToInt32(dv[3]["DishCount"]);
			}

			PieItem cakeSlice4;
			if(dv.Count>4)
			{
				cakeSlice4= pane.AddPieSlice(Convert.ToDouble(dv[4]["DishCount"]), Color.Indigo, Color.White, 45f, 0, dv[4]["DishName"].ToString()+(Convert.ToDouble(dv[4]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice4);
				iItemSum+=Convert.ToInt32(dv[4]["DishCount"]);
			}

			PieItem cakeSlice5;
			if(dv.Count>5)
			{
				cakeSlice5= pane.AddPieSlice(Convert.ToDouble(dv[5]["DishCount"]), Color.Purple, Color.White, 45f, 0, dv[5]["DishName"].ToString()+(Convert.ToDouble(dv[5]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice5);
				iItemSum+=Convert.ToInt32(dv[5]["DishCount"]);
			}

			PieItem cakeSlice6;
			if(dv.Count>6)
			{
				cakeSlice6= pane.AddPieSlice(Convert.ToDouble(dv[6]["DishCount"]), Color.Gray, Color.White, 45f, 0, dv[6]["DishName"].ToString()+(Convert.ToDouble(dv[6]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice6);
				iItemSum+=Convert.ToInt32(dv[6]["DishCount"]);
			}

			PieItem cakeSlice7;
			if(dv.Count>7)
			{
				cakeSlice7= pane.AddPieSlice(Convert.ToDouble(dv[7]["DishCount"]), Color.HotPink, Color.White, 45f, 0, dv[7]["DishName"].ToString()+(Convert.ToDouble(dv[7]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice7);
				iItemSum+=Convert.ToInt32(dv[7]["DishCount"]);
			}

			PieItem cakeSlice8;
			if(dv.Count>8)
			{
				cakeSlice8= pane.AddPieSlice(Convert.ToDouble(dv[8]["DishCount"]), Color.Chocolate, Color.White, 45f, 0, dv[8]["DishName"].ToString()+(Convert.ToDouble(dv[8]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice8);
				iItemSum+=Convert.ToInt32(dv[8]["DishCount"]);
			}

			PieItem cakeSlice9;
			if(dv.Count>9)
			{
				cakeSlice9= pane.AddPieSlice(Convert.ToDouble(dv[9]["DishCount"]), Color.Gold, Color.White, 45f, 0, dv[9]["DishName"].ToString()+(Convert.ToDouble(dv[9]["DishCount"])/tot*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice9);
				iItemSum+=Convert.ToInt32(dv[9]["DishCount"]);
			}

			PieItem cakeSlice1x;
			if(dv.Count>10)
			{
				// Shown only when there are more than ten rows; it holds everything past the
				// tenth. Example: 12 rows totalling 200, with the first ten summing to 170, give a
				// slice of 30 labelled "其它15.0%".
				cakeSlice1x= pane.AddPieSlice(Convert.ToDouble(tot-iItemSum), Color.Green, Color.White, 45f, 0,"其它"+(Convert.ToDouble(tot-iItemSum)/Convert.ToDouble(tot)*100).ToString("#0.0")+"%");
				this.SetPieLabelStyle(cakeSlice1x);
			}
			// Recomputes the pane's scales and layout against the drawing surface after all the
			// slices are added.
			pane.AxisChange(g);
		}
		/// <summary>
		/// 设置图中的标签的风格
		/// </summary>
		/// <param name="item">图中的图块</param>
		private void SetPieLabelStyle(PieItem item)
		{
			// Sets slice labels to size 14 text with no background fill or border.
			item.LabelDetail.FontSpec.Size=14;
			item.LabelDetail.FontSpec.Fill.IsVisible=false;
			item.LabelDetail.FontSpec.Border.IsVisible=false;
		}
	}
}
