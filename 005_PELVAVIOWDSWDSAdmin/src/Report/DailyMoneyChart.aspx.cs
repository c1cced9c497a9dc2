/*
 * Draws the daily takings bar chart for the dialog opened from DailyMoney. When ZedGraphWeb raises
 * RenderGraph, the handler computes each day's real takings with the same formula as the
 * DailyMoney grid's cell 7 and stores it in the RealPayMoney column. It then filters the rows by
 * the range DailyMoney's Search put in Session["Filter"] and plots one bar per remaining row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.WDS.Report;

//ZedGraph Imports
using ZedGraph;
using System.Drawing;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// DailyMoneyChart 的摘要描述。
	/// </summary>
	public class DailyMoneyChart : System.Web.UI.Page
	{
		#region Variable 宣告區
		protected ZedGraph.ZedGraphWeb ZedGraphControl;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
		}

		#region Web Form 設計工具產生的程式碼
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ZedGraphControl.RenderGraph += new ZedGraph.ZedGraphWebControlEventHandler(this.ZedGraphWebControl_RenderGraph);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Totals are computed for every row of GetEveryDayMoney first, because the date filter is
		/// applied afterwards to the same table's default view.
		/// </summary>
		private void ZedGraphWebControl_RenderGraph(Graphics g, GraphPane pane)
		{
			CReport vo = new CReport();
			DataTable dt = vo.GetEveryDayMoney();
			DataView dv_Detail = vo.GetEveryDayOrderDetail().DefaultView;

			for(int i=0; i<dt.Rows.Count ;i++)
			{
				decimal decRealPayMoney = 0;
				// First-match, DBNull and zero handling follow DailyMoney.LoadData; a date with no
				// detail rows is charted from its adjustment columns alone.
				dv_Detail.RowFilter = "OrderDate = '" + dt.Rows[i]["OrderDate"].ToString() + "' AND BalanceID = 2";
				if(dv_Detail.Count != 0 && dv_Detail[0]["TotalPrice"] != System.DBNull.Value && System.Convert.ToInt32(dv_Detail[0]["TotalPrice"]) != 0)
				{
					decRealPayMoney = decRealPayMoney + System.Convert.ToDecimal(dv_Detail[0]["TotalPrice"]);
				}
				dv_Detail.RowFilter = "OrderDate = '" + dt.Rows[i]["OrderDate"].ToString() + "' AND BalanceID <> 2";
				if(dv_Detail.Count != 0 && dv_Detail[0]["TotalPrice"] != System.DBNull.Value && System.Convert.ToInt32(dv_Detail[0]["TotalPrice"]) != 0)
				{
					decRealPayMoney = decRealPayMoney + System.Convert.ToDecimal(dv_Detail[0]["TotalPrice"]);
				}
                //2005-5-9----------------------start
                if (dt.Rows[i]["SpecialPayMoney"] == System.DBNull.Value)
                {
                    dt.Rows[i]["SpecialPayMoney"] = 0;
                }
                if (dt.Rows[i]["AbateMoney"] == System.DBNull.Value)
                {
                    dt.Rows[i]["AbateMoney"] = 0;
                }
                if (dt.Rows[i]["FreeMoney"] == System.DBNull.Value)
                {
                    dt.Rows[i]["FreeMoney"] = 0;
                }
                if (dt.Rows[i]["TickMoney"] == System.DBNull.Value)
                {
                    dt.Rows[i]["TickMoney"] = 0;
                }
                decRealPayMoney = decRealPayMoney + System.Convert.ToDecimal(dt.Rows[i]["SpecialPayMoney"]);
                decRealPayMoney = decRealPayMoney - System.Convert.ToDecimal(dt.Rows[i]["AbateMoney"]);
                decRealPayMoney = decRealPayMoney - System.Convert.ToDecimal(dt.Rows[i]["FreeMoney"]);
                decRealPayMoney = decRealPayMoney - System.Convert.ToDecimal(dt.Rows[i]["TickMoney"]);
                //------------------------end-----------------------
                dt.Rows[i]["RealPayMoney"] = decRealPayMoney;
			}

			// Without a stored filter, as before any Search in this session, every row is charted;
			// the view is not sorted here, so the bars follow the table's row order.
			DataView dv = dt.DefaultView;
			if(Session["Filter"] != null)
			{
				dv.RowFilter = Session["Filter"].ToString();
			}

			// dblPrift stays all zeros; with a text X axis the bars are placed by index and
			// labelled from aDate, so only the Y values in dblPriftRate set the bar heights.
			double[] dblPrift = new double[dv.Count];
			double[] dblPriftRate = new double[dv.Count];
			for(int i=0 ; i < dv.Count; i++)
			{
				dblPriftRate[i] = System.Convert.ToDouble(dv[i]["RealPayMoney"]);
			}

			BarItem myBar = null;
			myBar = pane.AddBar("金额", dblPrift, dblPriftRate, Color.Coral);
			myBar.Bar.Border.Color= Color.Gray; 
			
			pane.XAxis.Type = AxisType.Text;//坐標軸字串列舉
			
			//一一將坐標軸值轉成字串
			string[] aDate = new string[dv.Count];
			for(int j=0 ; j<aDate.Length ; j++)
			{
				// Labels are month/day without leading zeros, one per bar in the same view order.
				aDate[j] = System.Convert.ToDateTime(dv[j]["OrderDate"]).ToString("M/d");
			}
			pane.XAxis.Scale.TextLabels = aDate;

			pane.Title.FontSpec.Size = 18f;
			pane.Legend.IsVisible = true;
			pane.Legend.FontSpec.Size = 18f;
			pane.Legend.Border.IsVisible = false;
			pane.Legend.Position = LegendPos.Bottom;
			pane.Legend.Fill.IsVisible = false;
			pane.Legend.FontSpec.Fill.IsVisible = false;

			//Fill the pane background and axis background
			pane.Fill = new Fill( Color.White, Color.WhiteSmoke, 0F );
			pane.Chart.Fill = new Fill( Color.FromArgb(255, 255, 245), Color.FromArgb(255, 255, 190), 90F);
			pane.XAxis.MajorGrid.IsVisible = false;
			pane.YAxis.MajorGrid.IsVisible = false;

			//改Ａｘｉｓ的顏色
			pane.XAxis.Color = Color.LightGray;
			// AxisChange, called last, recomputes the scales from the data and settings above.
			pane.YAxis.Color = Color.LightGray;
			
			// 改BORDER的顏色
			pane.Border.Color = Color.FromArgb( 200, 200, 200 );
			
			//以上設定完成，重設自動尺標
			pane.AxisChange( g );
		}



	}
}
