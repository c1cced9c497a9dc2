/*
 * Shows one day's takings breakdown in the modal dialog opened from a DailyMoney grid link. The
 * date arrives in the Date query value, is kept in ViewState and drives every RowFilter in
 * LoadData. LoadData fills labels with order totals and adjustments from CReport, that day's bill
 * codes from CWDSManage, a table-type count and special-payment counts.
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

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// DailyMoneyDetail 的摘要描述。
	/// </summary>
	public class DailyMoneyDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_Bar;
		protected System.Web.UI.WebControls.Label lbl_Kitch;
		protected System.Web.UI.WebControls.Label lbl_SpecialPayMoney;
		protected System.Web.UI.WebControls.Label lbl_ShouldPayMoney;
		protected System.Web.UI.WebControls.Label lbl_AbateMoney;
		protected System.Web.UI.WebControls.Label lbl_FreeMoney;
		protected System.Web.UI.WebControls.Label lbl_RealPayMoney;
		protected System.Web.UI.WebControls.Label lbl_BillCode;
		protected System.Web.UI.WebControls.Label lbl_CustomerNumber;
		protected System.Web.UI.WebControls.Label lbl_TableType;
		protected System.Web.UI.WebControls.Label lbl_SpecailPay;
		protected System.Web.UI.WebControls.Label lbl_FreeLimit;
		protected System.Web.UI.WebControls.Label lbl_OrderDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Print;
		protected System.Web.UI.WebControls.Label lbl_TickMoney;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// The date is captured and the labels filled only on the first request; postbacks keep
			// the label text through view state.
			if(!this.Page.IsPostBack)
			{
				//取得查詢日期
				ViewState["DateTime"] = Request.QueryString["Date"];
				// The label text is HTML-encoded because it comes straight from the query string.
				lbl_OrderDate.Text = HttpUtility.HtmlEncode(ViewState["DateTime"].ToString());
				LoadData();

				cmd_Print.Attributes.Add("onclick" , "Print();");
			}
			// Set on every request, so each response is marked as not cacheable.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
		}

		private void LoadData()
		{
			string strSign = "￥#,##.00";
			string strIcon = "￥0.00";
			CReport vo	 = new CReport();
			// Quotes are doubled so the date stays inside the literal; this clause is reused by
			// every later filter on the order date.
			string strWhere = "OrderDate = '" + ViewState["DateTime"].ToString().Replace("'", "''") + "'";
			decimal decSumMoney = 0;
			

			//日營業額
			DataView dv = vo.EveryDayOrderDetail().DefaultView;
			dv.RowFilter = strWhere + " AND BalanceID = 2";
			if(dv.Count != 0 && dv[0]["TotalPrice"] != System.DBNull.Value)
			{
				// decSumMoney collects the BalanceID = 2 and BalanceID <> 2 totals and then
				// SpecialPayMoney, giving the amount due; a zero total is shown rather than
				// skipped, which adds nothing to the sum.
				decSumMoney = Convert.ToDecimal(dv[0]["TotalPrice"]);
				lbl_Bar.Text = Convert.ToDecimal(dv[0]["TotalPrice"]).ToString(strSign);
			}
			else
			{
				lbl_Bar.Text = strIcon;
			}

			//廚房
			dv.RowFilter = strWhere + " AND BalanceID <> 2";
			if(dv.Count != 0 && dv[0]["TotalPrice"] != System.DBNull.Value)
			{
				decSumMoney = decSumMoney + Convert.ToDecimal(dv[0]["TotalPrice"]);
				lbl_Kitch.Text = Convert.ToDecimal(dv[0]["TotalPrice"]).ToString(strSign);
			}
			else
			{
				lbl_Kitch.Text = strIcon;
			}

			DataView dv_Detail = vo.EveryDayMoney().DefaultView;
			dv_Detail.RowFilter = strWhere;
			//初始值
			lbl_SpecialPayMoney.Text = strIcon;
			lbl_ShouldPayMoney.Text = strIcon;
			lbl_AbateMoney.Text = strIcon;
			lbl_TickMoney.Text = strIcon;
			lbl_RealPayMoney.Text = strIcon;

			
			if(dv_Detail.Count != 0)
			{
				foreach(string strColumn in new string[] {"SpecialPayMoney", "AbateMoney", "FreeMoney", "TickMoney"})
				{
					if(dv_Detail[0][strColumn] == System.DBNull.Value)
					{
						// DBNull adjustments become 0 in the row so the conversions below succeed.
						dv_Detail[0][strColumn] = 0;
					}
				}
				decSumMoney = decSumMoney + Convert.ToDecimal(dv_Detail[0]["SpecialPayMoney"]);
				lbl_SpecialPayMoney.Text = Convert.ToDecimal(dv_Detail[0]["SpecialPayMoney"]).ToString(strSign);
				lbl_ShouldPayMoney.Text	= decSumMoney.ToString(strSign);
				lbl_AbateMoney.Text = Convert.ToDecimal(dv_Detail[0]["AbateMoney"]).ToString(strSign);
				lbl_FreeMoney.Text = Convert.ToDecimal(dv_Detail[0]["FreeMoney"]).ToString(strSign);
                lbl_TickMoney.Text = Convert.ToDecimal(dv_Detail[0]["TickMoney"]).ToString(strSign);
				lbl_CustomerNumber.Text = Convert.ToInt32(dv_Detail[0]["PersonCount"]).ToString();
                // Real pay is the amount due minus AbateMoney, FreeMoney and TickMoney, the same
                // figure as cell 7 of the DailyMoney grid. Example: totals 1000 and 500 plus
                // special 200 give ￥1,700.00 due; minus 50, 30 and 20 this leaves ￥1,600.00.
                lbl_RealPayMoney.Text = (decSumMoney - Convert.ToDecimal(dv_Detail[0]["AbateMoney"]) - Convert.ToDecimal(dv_Detail[0]["FreeMoney"]) - Convert.ToDecimal(dv_Detail[0]["TickMoney"])).ToString(strSign);
			}	
			
			CWDSManage voWMS	= new CWDSManage();
			DataView dvBill		= voWMS.GetBillList().DefaultView;
			dvBill.RowFilter	= "BillDate = '" + ViewState["DateTime"].ToString().Replace("'", "''") + "'";
			// Every bill for the date is appended with a "; " separator, so codes A and B show as
			// "A; B; "; with no bills the label is left unchanged.
			for(int i=0 ; i<dvBill.Count ;i++)
			{
				//帳單編號
				lbl_BillCode.Text = lbl_BillCode.Text + dvBill[i]["BillCode"].ToString() + "; ";
			}

			DataView dv_Type = vo.EveryDayTableTypeCount().DefaultView;
			// Counts tables of the enumTableType.Cabby type, matched by its integer value; no row
			// or a DBNull count shows 0.
			dv_Type.RowFilter = strWhere + " AND TableTypeID = " + Convert.ToInt32(PELVAVIO.WDS.Common.enumTableType.Cabby);
			if(dv_Type.Count != 0 && dv_Type[0]["TableCount"] != System.DBNull.Value)
			{
				lbl_TableType.Text = dv_Type[0]["TableCount"].ToString();
			}
			else
			{
				lbl_TableType.Text = "0";
			}

			DataView dv_SpailPay = vo.EveryDaySpecial().DefaultView;
			// The first count covers SpecialPayTypeID 2, and the second narrows that same type to
			// rows with FreeLimit = 1.
			dv_SpailPay.RowFilter = strWhere + " AND SpecialPayTypeID = 2";
			if(dv_SpailPay.Count != 0 && dv_SpailPay[0]["BillCount"] != System.DBNull.Value)
			{
				lbl_SpecailPay.Text = dv_SpailPay[0]["BillCount"].ToString();
			}
			else
			{
				lbl_SpecailPay.Text = "0";
			}
			dv_SpailPay.RowFilter = strWhere + " AND SpecialPayTypeID = 2 AND FreeLimit = 1";
			if(dv_SpailPay.Count != 0 && dv_SpailPay[0]["BillCount"] != System.DBNull.Value)
			{
				lbl_FreeLimit.Text = dv_SpailPay[0]["BillCount"].ToString();
			}
			else
			{
				lbl_FreeLimit.Text = "0";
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
