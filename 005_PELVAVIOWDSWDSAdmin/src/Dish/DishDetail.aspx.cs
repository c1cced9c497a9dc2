/*
 * Adds or edits one dish record in a pop-up form, driven by the DishID, ActionID and DishClassID
 * query string values. On first load the class and unit lists are filled. In modify mode the
 * stored dish is then loaded into the controls; otherwise the class is fixed from the query
 * string. On OK, PickInformation copies the controls into a structDish kept in ViewState["Dish"],
 * and AddDish or ModifyDish hands that struct to CWDSManage. The page then writes a script that
 * either alerts on a duplicate or closes the window. Keeping the loaded struct in ViewState lets a
 * modify start from the stored record rather than an empty one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;

namespace PELVAVIO.WDS.WDSAdmin.Dish
{
	/// <summary>
	/// DishDetail 的摘要说明。
	/// </summary>
	public class DishDetail : Page
	{
		protected System.Web.UI.WebControls.TextBox txt_DishName;
		protected System.Web.UI.WebControls.ImageButton cmd_Ok;
		protected System.Web.UI.WebControls.TextBox txt_DishCode;
		protected System.Web.UI.WebControls.DropDownList drp_DishClass;
		protected System.Web.UI.WebControls.TextBox txt_Price;
		protected System.Web.UI.WebControls.CheckBox ckb_Special;
		protected System.Web.UI.HtmlControls.HtmlForm MainForm;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_DishCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_DishName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_Price;
		protected System.Web.UI.WebControls.ValidationSummary vs_All;
		protected System.Web.UI.WebControls.TextBox txt_DishPY;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv_DishPY;
		protected System.Web.UI.WebControls.DropDownList drp_DishUnit;
		protected System.Web.UI.WebControls.Label lbl_DishClass;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_DishClassID;
		protected System.Web.UI.WebControls.CompareValidator cv_DishCode;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_PY;
		protected System.Web.UI.WebControls.CompareValidator cv_Price;
		protected System.Web.UI.WebControls.RegularExpressionValidator rev_Price;
		protected System.Web.UI.WebControls.CheckBox ckb_Abate;
		protected System.Web.UI.WebControls.ImageButton cmd_Cancel;
		
		/// <summary>
		/// One manager instance per request, shared by every lookup and save on this page.
		/// </summary>
		private CWDSManage WDSManage = new CWDSManage();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect(string) ends the response, so nothing below runs without a
			// logged-in session.
			if(Session["UserID"] == null)
			{
				Response.Redirect("../Default.aspx");
			}
			//此处放置初始化页的用户代码
			ViewState["DishID"] = Request.QueryString["DishID"];
			ViewState["Action"] = Request.QueryString["ActionID"];
			ViewState["DishClassID"] = Request.QueryString["DishClassID"];

			if( ! Page.IsPostBack)
			{
				IntialPage();
				// Convert.ToInt32 turns a missing ActionID (null) into 0 before it is compared
				// with the enum value.
				if( Convert.ToInt32(ViewState["Action"]) == Convert.ToInt32(enumAction.Modify))
				{
					// In modify mode the class drop-down is shown so the class can be changed; in
					// add mode only the label is shown and the class stays as given in the query
					// string.
					LoadOldDate();
					drp_DishClass.Visible = true;
					lbl_DishClass.Visible = false;
				}
				else
				{
					SetDishClass();
					drp_DishClass.Visible = false;
					lbl_DishClass.Visible = true;
				}
			}
			
			// Stops the browser from reusing a cached copy, so reopening the dialog re-reads the
			// data.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
		}

		#region 初始化页面的方法
		
		/// <summary>
		/// 初始化页面
		/// </summary>
		private void IntialPage()
		{
			//字段_菜式类别的初始化
			PrepareDishClass();
			//字段_菜式单位的初始化
			PrepareDishUnit();
		}

		/// <summary>
		/// 初始化菜式类别
		/// </summary>
		private void PrepareDishClass()
		{
			drp_DishClass.DataSource = WDSManage.GetDishClassList();
			drp_DishClass.DataTextField = "DishClassName";
			drp_DishClass.DataValueField = "DishClassID";
			drp_DishClass.DataBind();
		}
		
		/// <summary>
		/// 初始化菜式单位
		/// </summary>
		private void PrepareDishUnit()
		{
			drp_DishUnit.DataSource = WDSManage.GetDishUnitList();
			drp_DishUnit.DataTextField = "DishUnitName";
			drp_DishUnit.DataValueField = "DishUnitID";
			drp_DishUnit.DataBind();
		}
		
		#endregion

		#region 修改列表的方法

		/// <summary>
		/// 用原有的列表信息初始化页面
		/// </summary>
		private void LoadOldDate()
		{
			// Needs the lists already bound by IntialPage, because the loops below select items by
			// value.
			structDish wDish = WDSManage.GetDishDetail(Convert.ToInt32(ViewState["DishID"]));
			txt_DishCode.Text = wDish.DishCode.ToString();
			txt_DishName.Text = wDish.DishName;
			txt_DishPY.Text = wDish.DishPY;
			// "#.00" always prints two decimals but no leading zero: 12.5 gives "12.50", 0.5 gives
			// ".50" and 0 gives ".00".
			txt_Price.Text = wDish.DishPrice.ToString("#.00");

			// Matches by string value; if no item matches, the default selection stays and the
			// label and hidden field are left empty.
			for( int i = 0; i < drp_DishClass.Items.Count; i++)
			{
				if( drp_DishClass.Items[i].Value == wDish.DishClass.DishClassID.ToString())
				{
					drp_DishClass.SelectedIndex = i;
					lbl_DishClass.Text = drp_DishClass.SelectedItem.Text;
					hid_DishClassID.Value = drp_DishClass.SelectedValue;
					break;
				}
			}

			for( int i = 0; i < drp_DishUnit.Items.Count; i++)
			{
				if( drp_DishUnit.Items[i].Value == wDish.DishUnit.DishUnitID.ToString())
				{
					drp_DishUnit.SelectedIndex = i;
					break;
				}
			}

			// Only 1 checks the box; for Abate below, only 0 leaves it unchecked and any other
			// value checks it.
			if( wDish.Specification == 1)
				ckb_Special.Checked = true;
			else
				ckb_Special.Checked = false;


			if( wDish.Abate == 0)
				ckb_Abate.Checked = false;
			else
				ckb_Abate.Checked = true;

			// Kept so PickInformation overwrites only the fields the form shows and leaves the
			// record's other fields as loaded.
			ViewState["Dish"] = wDish;
		}

		/// <summary>
		/// 设置菜式类别的值
		/// </summary>
		private void SetDishClass()
		{
			for( int i = 0; i < drp_DishClass.Items.Count; i++)
			{
				// Add mode needs DishClassID in the query string; ToString on a missing value
				// would fail here.
				if( drp_DishClass.Items[i].Value == ViewState["DishClassID"].ToString())
				{
					drp_DishClass.SelectedIndex = i;
					lbl_DishClass.Text = drp_DishClass.SelectedItem.Text;
					hid_DishClassID.Value = drp_DishClass.SelectedValue;
					break;
				}
			}
			// A new dish takes its Abate setting from its class: unchecked when the class value
			// equals UndefineNumber, checked otherwise.
			if( WDSManage.GetDishClassDetail(Convert.ToInt32(ViewState["DishClassID"])).Abate == CCommonDeclare.UndefineNumber)
				ckb_Abate.Checked = false;
			else
				ckb_Abate.Checked = true;
		}

		#endregion

		#region 提交改动信息的方法

		/// <summary>
		/// 提交修改信息之前进行的准备工作
		/// </summary>
		private void PrepareSubmit()
		{
			PickInformation();
		}

		/// <summary>
		/// 提取界面上的输入的用户信息
		/// </summary>
		private void PickInformation()
		{
			// In add mode ViewState["Dish"] is empty and a new struct is used; in modify mode the
			// loaded record is reused.
			structDish wDish = new structDish();
			if( ViewState["Dish"] != null)
			{
				wDish = (structDish)ViewState["Dish"];
			}
			// Convert.ToInt32 throws on non-numeric text, so this relies on the validators that
			// cmd_Ok_Click checks through Page.IsValid.
			wDish.DishCode = Convert.ToInt32(txt_DishCode.Text);
			wDish.DishName = txt_DishName.Text;
			// The DishPY text is stored upper-cased whatever case was typed.
			wDish.DishPY = txt_DishPY.Text.ToUpper();
			// An empty price keeps the earlier value, either the loaded price or the new struct's
			// default.
			if( txt_Price.Text != "")
				wDish.DishPrice = Convert.ToDecimal(txt_Price.Text);
			wDish.DishUnit.DishUnitID = Convert.ToInt32(drp_DishUnit.SelectedValue);
			// Read from the drop-down even in add mode, where it is hidden but was set by
			// SetDishClass.
			wDish.DishClass.DishClassID = Convert.ToInt32(drp_DishClass.SelectedValue);
			if( ckb_Special.Checked)
				wDish.Specification = 1;
			else
				wDish.Specification = 0;

			if( ckb_Abate.Checked)
				wDish.Abate = 1;
			else 
				wDish.Abate = 0;
			// AddDish and ModifyDish read the struct back from here.
			ViewState["Dish"] = wDish;
		}

		#endregion

		#region 提交改动信息的方法

		/// <summary>
		/// 增加信息
		/// </summary>
		private void AddDish()
		{
			int rvl = WDSManage.AddDish((structDish)ViewState["Dish"]);
			// Only the SameObject result raises the duplicate alert; any other return value closes
			// the window.
			if( rvl == CCommonDeclare.SameObject)
				Response.Write("<script>alert('存在相同菜名或菜编号！');</script>");
			else
				Response.Write("<script>window.close();</script>");
		}

		/// <summary>
		/// 修改信息
		/// </summary>
		private void ModifyDish()
		{	
			int rvl = WDSManage.ModifyDish((structDish)ViewState["Dish"]);
			if( rvl == CCommonDeclare.SameObject)
				Response.Write("<script>alert('存在相同菜名或菜编号！');</script>");
			else
				Response.Write("<script>window.close();</script>");
		}

		#endregion
			
		#region Web 窗体设计程序生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计程序所必需的。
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
			this.cmd_Ok.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Ok_Click);
			this.cmd_Cancel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Cancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//提交信息
		private void cmd_Ok_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stops before any conversion if a validator failed.
			if(!Page.IsValid) return;
			PrepareSubmit();
			// Any Action value other than Add is handled as a modify of the dish in ViewState.
			if ( Convert.ToInt32(ViewState["Action"]) != Convert.ToInt32(enumAction.Add) )
				ModifyDish();
			else
				AddDish();
		}

		//退出
		private void cmd_Cancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closes the dialog without saving anything.
			Response.Write("<script>window.close()</script>");
		}
	}
}
