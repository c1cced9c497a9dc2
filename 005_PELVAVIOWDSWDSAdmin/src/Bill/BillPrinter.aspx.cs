/*
 * Builds a printable receipt for the bill whose id arrives as BillID in the query string. It shows
 * the real amount paid in figures and as text from Rmb.CmycurD, along with a receipt code made
 * from the current time. A request without a login session is redirected to the login page.
 */
using System;

namespace PELVAVIO.WDS.WDSAdmin.Bill
{
	/// <summary>
	/// BillPrinter 的摘要说明。
	/// </summary>
	public class BillPrinter : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_NowTime;
		protected System.Web.UI.WebControls.Label lbl_UserName;
		protected System.Web.UI.WebControls.Label lbl_RealPayMoney;
		protected System.Web.UI.WebControls.Label lbl_RealPayMoneySmall;
		protected System.Web.UI.WebControls.Label lbl_RealPayMoneyLarge;
		protected System.Web.UI.WebControls.Label lbl_Code;
		protected System.Web.UI.WebControls.Label lbl_Code2;
		protected System.Web.UI.HtmlControls.HtmlTable PrinterArea;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// 在此处放置用户代码以初始化页面
			if( !this.Page.IsPostBack )
			{
				// The id is kept as the raw query string, so a missing BillID leaves ViewState
				// null and LoadData shows nothing.
				this.ViewState["BillID"] = Request.QueryString["BillID"];
				LoadData();
			}
		}

		/// <summary>
		/// 加载打印账单
		/// </summary>
		private void LoadData()
		{			
			if(this.ViewState["BillID"] != null && this.ViewState["BillID"].ToString() != "")
			{
				// The printed time and code use the current clock when the page is rendered, not
				// the bill's own time.
				PELVAVIO.WDS.Common.structBill StruBill = WDSManage.GetBillDetail(Convert.ToInt32(this.ViewState["BillID"]));
				lbl_NowTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
				lbl_UserName.Text = "收银员";
				lbl_RealPayMoney.Text = StruBill.RealPayMoney.ToString("￥#,##.00");
				lbl_RealPayMoneySmall.Text = StruBill.RealPayMoney.ToString("￥#,##.00");
				lbl_RealPayMoneyLarge.Text = Rmb.CmycurD(StruBill.RealPayMoney);
				// Each part is padded to two digits by AddZero; the year is already four digits.
				// For example, 9:05:03 contributes "090503".
				lbl_Code.Text = AddZero(DateTime.Now.Year) + AddZero(DateTime.Now.Month) + AddZero(DateTime.Now.Day) + AddZero(DateTime.Now.Hour) + AddZero(DateTime.Now.Minute) + AddZero(DateTime.Now.Second);
				lbl_Code2.Text = lbl_Code.Text;
			}
		}

		/// <summary>
		/// 补充0方法
		/// </summary>
		private string AddZero(int nCode)
		{
			// Adds a leading zero to values below 10, so 7 becomes "07" and 12 stays "12".
			string strCode = "";
			if(nCode < 10)
			{
				strCode = "0" + nCode.ToString();
			}
			else
			{
				strCode = nCode.ToString();
			}
			return strCode;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private PELVAVIO.WDS.WDSManage.CWDSManage WDSManage = new PELVAVIO.WDS.WDSManage.CWDSManage();

		private void cmd_Printer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
		}
	}
}
