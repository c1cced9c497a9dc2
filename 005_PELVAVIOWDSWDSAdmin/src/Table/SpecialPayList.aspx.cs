/*
 * Code-behind for an admin page that lists, adds, edits and deletes special-pay records, showing
 * them in a paged DataGrid. On the first non-postback load it fills the table and pay-type
 * drop-downs, then binds the grid. Every action after that (page buttons, grid edit, update,
 * cancel and delete, and the add button) changes grid state or calls the data layer, then calls
 * LoadData. LoadData re-reads the whole list, rebinds, and refreshes the page labels and button
 * states. The only shared state is the grid's CurrentPageIndex and EditItemIndex, which persist
 * across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage ;

namespace PELVAVIO.WDS.WDSAdmin.Table
{
	/// <summary>
	/// Data access goes only through the WDSManage field, which a new page instance creates for
	/// each request.
	/// </summary>
	public class SpecialPayList : Page
	{
        //定义WDSManage当前要使用的实例
        private CWDSManage WDSManage = new CWDSManage();	

        protected ImageButton cmd_First;
        protected ImageButton cmd_Pre;
        protected Label lbl_NowPage;
        protected Label lbl_TotalPage;
        protected ImageButton cmd_Next;
        protected ImageButton cmd_Last;
        protected DataGrid dg_SpecialPay;
        protected RequiredFieldValidator rfv_SpecialPayName;
        protected DropDownList drp_Table;
        protected ImageButton cmd_AddSpecialPay;
        protected TextBox txt_Present;
        protected CompareValidator CompareValidator1;
        protected CompareValidator cv_Price;
        protected TextBox txt_FreeLimit;
        protected CompareValidator cv_Limit;
        protected DropDownList drp_SpecialPayType;
        protected TextBox txt_Price;
        protected ValidationSummary vss_All;
      

      
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing session user is sent to the login default page before any data is bound.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			// The lists and grid are bound only on the first request; on postbacks the controls
			// keep their state and each event handler rebinds what it changes.
			if(!Page.IsPostBack)
			{
				PrepareLoad();
                LoadData();
			}	
		}

        /// <summary>
        /// 本页面加载需要的DropDownList
        /// </summary>
        private void PrepareLoad()
        {
            // The drop-down shows each table's name and posts back its TableID, which the add
            // handler converts with Convert.ToInt32.
            this.drp_Table.DataSource = GetTable();
            this.drp_Table.DataTextField = "TableName";
            this.drp_Table.DataValueField = "TableID";
            this.drp_Table.DataBind();

            this.drp_SpecialPayType.DataSource = GetSpecialPayType();
            this.drp_SpecialPayType.DataTextField = "SpecialPayTypeName";
            this.drp_SpecialPayType.DataValueField = "SpecialPayTypeID";
            this.drp_SpecialPayType.DataBind();
        }

        //加载Data和DataGrid
        private void LoadData()
        {
            // The full list is fetched on every call, and the DataGrid's own paging picks the rows
            // for CurrentPageIndex.
            this.dg_SpecialPay.DataSource = this.WDSManage.GetSpecialPayList();
            this.dg_SpecialPay.DataBind();

            //显示DataGrid的相关信息
            ShowDataGridInformation();
        }

        //显示DataGrid的相关信息
        private void ShowDataGridInformation()
        {
            // The page label is one-based. With PageCount 3 and CurrentPageIndex 0, the labels
            // read "1" and "3".
            this.lbl_TotalPage.Text = dg_SpecialPay.PageCount.ToString();
            this.lbl_NowPage.Text = Convert.ToString(dg_SpecialPay.CurrentPageIndex + 1);

            // Later checks override this block. In the PageCount 3, index 0 example, First and Pre
            // end disabled while Next and Last end enabled.
            if (dg_SpecialPay.PageCount == 1)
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

            //判断当前页是否是第一页
            if (dg_SpecialPay.CurrentPageIndex == 0)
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

            //判断当前页是否是最后一页
            if (dg_SpecialPay.CurrentPageIndex == dg_SpecialPay.PageCount - 1)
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

        /// <summary>
        /// 获取桌子部分的信息
        /// 红色是软，绿色是硬
        /// </summary>
        /// <returns></returns>
        public DataView GetTable()
        {
            // Both filter arguments are CCommonDeclare.UndefineNumber, and the returned
            // DataTable's DefaultView is narrowed in memory afterwards.
            DataView dvw = this.WDSManage.GetTableListByStatus( CCommonDeclare.UndefineNumber,  CCommonDeclare.UndefineNumber).DefaultView;
            //酒水菜单是红色的表
            dvw.RowFilter = "TableTypeID = " + Convert.ToInt32(enumTableType.Cabby);
            return dvw;
        }

        /// <summary>
        /// 获得自顶优惠的类型表
        /// </summary>
        /// <returns></returns>
        public DataTable GetSpecialPayType()
        {
            return this.WDSManage.GetSpecialPayTypeList();
        }

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the click handlers and Page_Load are
		/// attached before the page raises its Load event.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
            this.cmd_AddSpecialPay.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_AddSpecialPay_Click);
            this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
            this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
            this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
            this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
			
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// 将DataGrid移到第一页
        /// </summary>
        private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.dg_SpecialPay.CurrentPageIndex = 0;
            LoadData();
        }

        //将DataGrid向前移一页
        private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //判断是否在第一页
            if (dg_SpecialPay.CurrentPageIndex > 0)
            {
                // The guard above keeps the index from dropping below zero if the button is posted
                // while already on the first page.
                this.dg_SpecialPay.CurrentPageIndex = this.dg_SpecialPay.CurrentPageIndex - 1;
                LoadData();
            }
        }

        //将DataGrid移到下一页
        private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //判断是否在最后一页
            if (dg_SpecialPay.CurrentPageIndex < dg_SpecialPay.PageCount - 1)
            {
                dg_SpecialPay.CurrentPageIndex = dg_SpecialPay.CurrentPageIndex + 1;
                LoadData();
            }
        }

        //将DataGrid直接移到最后一页
        private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // This jumps to the last page using the PageCount left from the previous binding, then
            // rebinds.
            dg_SpecialPay.CurrentPageIndex = dg_SpecialPay.PageCount - 1;
            LoadData();
        }

        /// <summary>
        /// 如果最后页的最后一条检录被删除，DataGrid会显示前一页
        /// </summary>
        private void CheckDelete()
        {
            // Items.Count still reflects the page as it was before the delete. A single remaining
            // row on a page past the first means that page will be empty after deleting, so the
            // index steps back one. For example, index 2 with one row becomes index 1.
            if (this.dg_SpecialPay.Items.Count == 1 && this.dg_SpecialPay.CurrentPageIndex != 0)
            {
                this.dg_SpecialPay.CurrentPageIndex = this.dg_SpecialPay.CurrentPageIndex - 1;
            }
        }

        /// <summary>
        /// 当取消给DataGrid添加记录时触发的时间
        /// </summary>
        public void dg_SpecialPay_Cancel(object source,DataGridCommandEventArgs e) 
        {
            // Setting EditItemIndex to -1 renders every row in normal mode again on the next bind.
            dg_SpecialPay.EditItemIndex = -1;
            LoadData();
        }

        /// <summary>
        /// 当在DataGrid点击删除时引发的事件
        /// </summary>
        public void dg_SpecialPay_Delete(object source,DataGridCommandEventArgs e) 
        {
            // DataKeys is indexed by the row's position on the current page, which yields that
            // record's SpecialPayID.
            int iSpecialPayID = Convert.ToInt32(dg_SpecialPay.DataKeys[e.Item.ItemIndex]);

            this.WDSManage.DeleteSpecialPay(iSpecialPayID);

            //检录是位于DataGrid的最后一页的最后一条记录，那么删除记录后显示前一页。
            CheckDelete();
            LoadData();
        }

        /// <summary>
        /// 当在DataGrid中点击编辑时触发的事件
        /// </summary>
        public void dg_SpecialPay_Edit(object source,DataGridCommandEventArgs e) 
        {
            // The chosen row renders its edit controls only after the grid is rebound.
            dg_SpecialPay.EditItemIndex = Convert.ToInt32(e.Item.ItemIndex);
            LoadData();
        }

        //在DataGrid中点击更新的时触发的事件
        public void dg_SpecialPay_Update(object source,DataGridCommandEventArgs e) 
        {
            // Invalid input leaves the row in edit mode without saving.
            if(!Page.IsValid) return;
            structSpecialPay structSpecialPay = new structSpecialPay();
            //得到修改后的值，并进行修改
            structSpecialPay.SpecialPayID = Convert.ToInt32(dg_SpecialPay.DataKeys[e.Item.ItemIndex]);

            // Each edit control is found inside a fixed cell index (1 through 5). If a drop-down
            // is not found, its field keeps the value the new struct started with.
            DropDownList control = (DropDownList)e.Item.Cells[1].FindControl("drp_Table_DG");
            if (control != null)
            {
               structSpecialPay.TableID = Convert.ToInt32(control.SelectedValue);
            }

            control = (DropDownList)e.Item.Cells[3].FindControl("drp_SpecialPayType_DG");
            if (control != null)
            {
                structSpecialPay.SpecialPayTypeID = Convert.ToInt32(control.SelectedValue);
            }

            TextBox txt_Control = (TextBox)e.Item.Cells[2].FindControl("txt_SpecialPayPrice_DG");
            // The edit row's validators refuse blank or non-numeric text, on which Convert.ToDecimal
            // would throw.
            structSpecialPay.SpecialPayPrice = Convert.ToDecimal (txt_Control.Text);

            txt_Control = (TextBox)e.Item.Cells[4].FindControl("txt_FreeLimit_DG");
            structSpecialPay.FreeLimit = Convert.ToDecimal (txt_Control.Text); 

            txt_Control = (TextBox)e.Item.Cells[5].FindControl("txt_Present_DG");
            // Present is trimmed, but the numeric fields above are converted from the raw text.
            structSpecialPay.Present = txt_Control.Text.Trim();

            this.WDSManage.ModifySpecialPay(structSpecialPay);

            // After saving, edit mode is cleared so the rebind shows the updated row as read-only.
            dg_SpecialPay.EditItemIndex = -1;
            LoadData();
        }

        /// <summary>
        /// 为特殊付费增加新记录
        /// </summary>
        private void cmd_AddSpecialPay_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if(!Page.IsValid) return;
            structSpecialPay structSpecialPay = new structSpecialPay();
            // The new record takes its table and pay type from the drop-downs filled by
            // PrepareLoad.
            structSpecialPay.TableID = Convert.ToInt32(drp_Table.SelectedValue);
            structSpecialPay.SpecialPayTypeID = Convert.ToInt32(drp_SpecialPayType.SelectedValue);
            // The add row's validators refuse a blank or non-numeric price or allowance.
            structSpecialPay.SpecialPayPrice = Convert.ToDecimal (this.txt_Price.Text.Trim());
            structSpecialPay.Present = txt_Present.Text.Trim();
            structSpecialPay.FreeLimit = Convert.ToDecimal(this.txt_FreeLimit.Text.Trim());

            this.WDSManage.AddSpecialPay(structSpecialPay);

            // The grid is rebound on its current page, so the new record appears only if it falls
            // on that page.
            LoadData();
        }
	}
}
