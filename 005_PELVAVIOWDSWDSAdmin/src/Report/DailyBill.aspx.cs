/*
 * Lists bills in a paged grid, filters them by a date range, and exports the filtered list as a
 * spreadsheet. On every load LoadData fetches the full bill list again and applies the ViewState
 * filter as a DataView RowFilter. It then binds the grid and refreshes the pager controls. The
 * search button rebuilds that filter, and the pager buttons move CurrentPageIndex before
 * reloading. The export reads the same list and filter but ignores paging.
 */
using System;
using System.Data;
using System.Globalization;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.IO;
using System.Text;

using PELVAVIO.WDS.WDSManage;
using PELVAVIO.Common.UserSystem;

namespace PELVAVIO.WDS.WDSAdmin.Report
{
	/// <summary>
	/// DailyBill 的摘要说明。
	/// </summary>
	public class DailyBill : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_NoItem;
		protected System.Web.UI.WebControls.ImageButton cmd_First;
		protected System.Web.UI.WebControls.ImageButton cmd_Pre;
		protected System.Web.UI.WebControls.Label lbl_NowPage;
		protected System.Web.UI.WebControls.Label lbl_TotalPage;
		protected System.Web.UI.WebControls.ImageButton cmd_Next;
		protected System.Web.UI.WebControls.ImageButton cmd_Last;
		protected System.Web.UI.WebControls.TextBox txt_BeginDate;
		protected System.Web.UI.WebControls.TextBox txt_EndDate;
		protected System.Web.UI.WebControls.ImageButton cmd_Search;
		protected System.Web.UI.WebControls.CompareValidator cv_BeginDate;
		protected System.Web.UI.WebControls.CompareValidator cv_EndDate;
		protected System.Web.UI.WebControls.DataGrid dg_Bill;
		protected System.Web.UI.WebControls.ImageButton cmd_Excel;
		protected System.Web.UI.HtmlControls.HtmlTable ChangePage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The session and privilege checks run only on the first request. Postbacks go
			// straight to their event handlers.
			if (!this.Page.IsPostBack)
			{
                if (Session["UserID"] != null)
                {
                    //得到用户的ID和登陆名
                    ViewState["UserID"] = Session["UserID"];
                    ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];

                    // 不具有添加权限就返回主页面
                    if (!this.CheckPrivilege(enumOperation.Add, enumResource.Order))
                    {
                        Response.Redirect("../Main/MainForm.aspx");
                    }
                }
                else
                {
                    Response.Redirect("../Default.aspx");
                }

				//加载数据
				LoadData();
			}
		}

		#region "检查权限"
		/// <summary>
		/// 检查用户是否具有权限
		/// </summary>
		/// <param name="Operation">权限类型</param>
		/// <param name="Reousrce">资源</param>
		private bool CheckPrivilege(enumOperation Operation, enumResource Reousrce)
		{
			CUserSystem UserSystem = new CUserSystem();
			if ( !(UserSystem.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]), Operation, Reousrce)))
			{
				Response.Write( "<script>alert('没有权限！');</script>" );
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion


		#region "加载数据"
		private PELVAVIO.WDS.WDSManage.CWDSManage WDSManage = new PELVAVIO.WDS.WDSManage.CWDSManage();

		private void LoadData()
		{
			// Each load starts from a fresh full list, so the filter saved in ViewState is the
			// only state carried between requests.
			DataView tempView = WDSManage.GetBillList().DefaultView;

			if (ViewState["Filter"] != null)
			{
				tempView.RowFilter = ViewState["Filter"].ToString();
			}

			// Steps the page index back while it points past the last row, treating 15 as the rows
			// per page. For example, 30 rows on index 2: 30 <= 30 moves it to 1, and 30 <= 15 is
			// false, so it stops there.
			while (tempView.Count <= 15*this.dg_Bill.CurrentPageIndex && this.dg_Bill.CurrentPageIndex > 0)
			{
				this.dg_Bill.CurrentPageIndex--;
			}

			this.dg_Bill.DataSource = tempView;
			this.dg_Bill.DataBind();

			//账单明细
			for (int i = 0; i< this.dg_Bill.Items.Count; i++)
			{
				// Each row's cmd_Detail link gets a script that opens ListDish.aspx in a modal
				// dialog. The OrderID it passes is the parsed text of cell 11.
				LinkButton tempButton = ((LinkButton)this.dg_Bill.Items[i].FindControl("cmd_Detail"));
				tempButton.Attributes.Add("onclick","window.showModalDialog('ListDish.aspx?OrderID=" + Convert.ToInt32(this.dg_Bill.Items[i].Cells[11].Text) + "' , null , 'dialogHeight: 200px; dialogWidth: 400px; center: Yes; help: no; resizable: no; status: no');");
			}

			// This runs after DataBind, when PageCount and CurrentPageIndex match the bound data.
			ShowDataGridInformation();
		}

		#endregion

		#region "分页控制"
		// 显示分页控件的具体信息
		private void ShowDataGridInformation()
		{
			// The labels show 1-based numbering, so index 0 is shown as page 1.
			this.lbl_TotalPage.Text = this.dg_Bill.PageCount.ToString();
			this.lbl_NowPage.Text = Convert.ToString(this.dg_Bill.CurrentPageIndex + 1);

			if (this.dg_Bill.PageCount == 1)
			{
				this.cmd_First.CssClass = "ImgDisable";
				this.cmd_First.Enabled = false;
				this.cmd_Pre.CssClass = "ImgDisable";
				this.cmd_Pre.Enabled = false;
				this.cmd_Next.CssClass = "ImgDisable";
				this.cmd_Next.Enabled = false;
				this.cmd_Last.CssClass = "ImgDisable";
				this.cmd_Last.Enabled = false;
			}
			else
			{
				this.cmd_First.CssClass = "";
				this.cmd_First.Enabled = true;
				this.cmd_Pre.CssClass = "";
				this.cmd_First.Enabled = true;
				this.cmd_Next.CssClass = "";
				this.cmd_First.Enabled = true;
				this.cmd_Last.CssClass = "";
				this.cmd_First.Enabled = true;
			}

			// These checks override the settings above. First and Previous are disabled on the
			// first page.
			if (this.dg_Bill.CurrentPageIndex == 0)
			{
				this.cmd_First.CssClass = "ImgDisable";
				this.cmd_First.Enabled = false;
				this.cmd_Pre.CssClass = "ImgDisable";
				this.cmd_Pre.Enabled = false;
			}
			else
			{
				this.cmd_First.CssClass = "";
				this.cmd_Pre.Enabled = true;
				this.cmd_Pre.CssClass = "";
				this.cmd_Pre.Enabled = true;
			}

			// Next and Last are disabled on the last page, index PageCount - 1. For example, with
			// 3 pages that is index 2.
			if (this.dg_Bill.CurrentPageIndex == this.dg_Bill.PageCount - 1)
			{
				this.cmd_Next.CssClass = "ImgDisable";
				this.cmd_Next.Enabled = false;
				this.cmd_Last.CssClass = "ImgDisable";
				this.cmd_Last.Enabled = false;
			}
			else
			{
				this.cmd_Next.CssClass = "";
				this.cmd_Next.Enabled = true;
				this.cmd_Last.CssClass = "";
				this.cmd_Last.Enabled = true;
			}
		}
		#endregion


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
			this.cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Search_Click);
			this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
			this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
			this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
			this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			this.cmd_Excel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Excel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dg_Bill.CurrentPageIndex = 0;

			//载入数据
			LoadData();
		}

		private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The guard stops the index from dropping below 0 on a stale click.
			if (this.dg_Bill.CurrentPageIndex > 0)
			{
				this.dg_Bill.CurrentPageIndex--;

				//载入数据
				LoadData();
			}
		}

		private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.dg_Bill.CurrentPageIndex < this.dg_Bill.PageCount-1)
			{
				this.dg_Bill.CurrentPageIndex++;
				//载入数据
				LoadData();
			}
		}

		private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// PageCount comes from the previous binding, so this targets the last page as it was
			// last rendered.
			this.dg_Bill.CurrentPageIndex = this.dg_Bill.PageCount-1;
			//载入数据
			LoadData();
		}

		private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The date CompareValidators must pass, or no filter is built.
			if(!Page.IsValid) return;
			// These fallback bounds apply only when a date box is left empty.
			string BeginDate = "2005/08/01";
			string EndDate = "2045/07/31";
			
			if (this.txt_BeginDate.Text != "")
			{
				BeginDate = this.txt_BeginDate.Text.Trim();
			}
			
			if (this.txt_EndDate.Text != "")
			{
				EndDate = this.txt_EndDate.Text.Trim();
			}
			

			// The start bound is midnight of the begin date. The end bound is midnight of the day
			// after the end date, used with <, so the whole end day is included. Invariant
			// formatting keeps the strings in yyyy/MM/dd form whatever the server culture.
			ViewState["Filter"] = "BillDate >= '" + Convert.ToDateTime(BeginDate).ToString("yyyy/MM/dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo) + "' AND BillDate < '" + Convert.ToDateTime(EndDate).AddDays(1).ToString("yyyy/MM/dd",DateTimeFormatInfo.InvariantInfo) + "'";

			//载入数据
			LoadData();
		}

		private void cmd_Excel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//Write To Excel
			DataView tempView = WDSManage.GetBillList().DefaultView;
			if (ViewState["Filter"] != null)
			{
				tempView.RowFilter = ViewState["Filter"].ToString() ;
			}

			System.IO.StringWriter tw = new System.IO.StringWriter();
			// The header row is tab-separated, matching the column order written for each row
			// below.
			tw.WriteLine("编号\t桌名\t菜单总额\t免单\t折扣\t包间\t其它\t签单\t实付\t结账时间\t班次");

			for (int i=0;i<tempView.Count;i++)
			{
				tw.WriteLine(tempView[i]["BillCode"] + "\t"  
					+ tempView[i]["TableName"] + "\t"
					+ tempView[i]["TotalMoney"] + "\t"
					+ tempView[i]["FreeMoney"] + "\t"
					+ tempView[i]["AbateMoney"] + "\t"
					+ tempView[i]["SpecialPayMoney"] + "\t"
					+ tempView[i]["OtherMoney"] + "\t"
					+ tempView[i]["TickMoney"] + "\t"
					+ tempView[i]["RealPayMoney"] + "\t"
					+ tempView[i]["BillTime"] + "\t"
					+ tempView[i]["AnnulusName"] + "\t");
			}

			// The text is sent as GB2312 with the Excel content type, so the browser hands the
			// tab-separated rows to a spreadsheet program.
			Response.ContentEncoding = Encoding.GetEncoding("GB2312");             //设置输出流为简体中文
			Response.ContentType = "application/vnd.ms-excel";                    //设置输出文件类型为excel文件。 
			Response.Charset = "";
			this.EnableViewState = false;
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.Write(tw);
			// Response.End stops page processing here, so the normal page HTML is not appended to
			// the export.
			Response.End();

		}
	}
}
