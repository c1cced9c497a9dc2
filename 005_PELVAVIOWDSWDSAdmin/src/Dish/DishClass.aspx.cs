/*
 * Edits a dish class in a dialog window: its name, whether the Abate flag is set, its balance
 * method and the printers it uses. The query string supplies DishClassID, ParentID and ActionID,
 * which are copied into view state on every request. On first load the printer and balance lists
 * are bound first, because the later steps select items in them. Modify mode then loads the stored
 * class, and add mode checks the parent and copies the parent's printers and Abate flag. On OK,
 * PrepareDishClass writes the form into ViewState["DishClass"], and AddClass or ModifyClass sends
 * it with the checked printer IDs. The result then either alerts about a duplicate or closes the
 * window.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.Common.UserSystem;

namespace PELVAVIO.WDS.WDSAdmin.Dish
{
    /// <summary>
    /// DishClass 的摘要说明。
    /// </summary>
    public class DishClass : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.TextBox txt_ClassName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfv_ClassName;
        protected System.Web.UI.WebControls.CheckBoxList ckb_Printer;
        protected System.Web.UI.WebControls.ImageButton cmd_Ok;
        protected System.Web.UI.WebControls.ValidationSummary vs_All;
        protected System.Web.UI.WebControls.CheckBox ckb_Abate;
        protected System.Web.UI.WebControls.DropDownList drp_Balance;
        protected System.Web.UI.WebControls.ImageButton cmd_Cancel;

        private CWDSManage WDSManage = new CWDSManage();

        private void Page_Load(object sender, System.EventArgs e)
        {
            if(Session["UserID"] == null)
            {
                Response.Redirect("../Default.aspx");
            }
            // These are re-read from the query string on each request, including postbacks, so the
            // values always follow the dialog's URL.
            this.ViewState["DishClassID"] = Request.QueryString["DishClassID"];
            this.ViewState["ParentID"] = Request.QueryString["ParentID"];
            this.ViewState["Action"] = Request.QueryString["ActionID"];

            if (!this.Page.IsPostBack)
            {
                this.InitialPage();
                
                // Any action other than Modify is handled as adding a new class under ParentID.
                if (Convert.ToInt32(this.ViewState["Action"]) == Convert.ToInt32(enumAction.Modify))
                {
                    this.LoadOldData();
                }
                else
                {
                    // CheckParent runs before SetPrinter, so an invalid parent has its close
                    // script written before the defaults are filled in.
                    this.CheckParent();

                    this.SetPrinter();
                }
            }

            // Turns off caching so that reopening the dialog fetches the current data.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
        }

        /// <summary>
        /// 为父菜类选择打印机
        /// </summary>
        private void SetPrinter()
        {
            // With no ParentID in the query string, no printers are pre-checked and the Abate box
            // keeps its default.
            if (this.ViewState["ParentID"] != null)
            {
                DataTable dt = WDSManage.GetPrinterOfDishClass(Convert.ToInt32(this.ViewState["ParentID"]));

                // Checks every printer that the parent class uses; a printer ID the list does not
                // contain is ignored.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < this.ckb_Printer.Items.Count; j++)
                    {
                        if (dt.Rows[i]["PrinterID"].ToString() == this.ckb_Printer.Items[j].Value)
                        {
                            this.ckb_Printer.Items[j].Selected = true;
                        }
                    }
                }

                structDishClass s = this.WDSManage.GetDishClassDetail(Convert.ToInt32(this.ViewState["ParentID"]));

                // A parent whose Abate equals UndefineNumber leaves the new class unchecked; any
                // other value checks the box.
                if (s.Abate == CCommonDeclare.UndefineNumber)
                {
                    this.ckb_Abate.Checked = false;
                }
                else
                {
                    this.ckb_Abate.Checked = true;
                }
            }
        }

        private void CheckParent()
        {
            // A null or missing ParentID converts to 0 before the comparison with TopClass.
            if (Convert.ToInt32(this.ViewState["ParentID"]) != CCommonDeclare.TopClass)
            {
                structDishClass s = this.WDSManage.GetDishClassDetail(Convert.ToInt32(this.ViewState["ParentID"]));

                // When the parent itself is not a top class, the dialog window is told to close,
                // so a new class can only sit at the top or directly under a top class.
                if (s.ParentID != CCommonDeclare.TopClass)
                {
                    Response.Write("<script>window.close()</script>");
                    return;
                }
            }
        }

        private void InitialPage()
        {
            this.PrepareIntialPrinter();

            //准备结算方式列表
            this.PrepareBalance();
        }

        private void PrepareBalance()
        {
            this.drp_Balance.DataSource = this.WDSManage.GetBalance();
            this.drp_Balance.DataTextField = "BalanceName";
            this.drp_Balance.DataValueField = "BalanceID";
            this.drp_Balance.DataBind();
        }

        private void PrepareIntialPrinter()
        {
            this.ckb_Printer.DataSource = this.WDSManage.GetPrinterList();
            this.ckb_Printer.DataTextField = "PrinterName";
            this.ckb_Printer.DataValueField = "PrinterID";
            this.ckb_Printer.DataBind();
        }

        private void LoadOldData()
        {
            // A missing or empty DishClassID leaves the form blank.
            if (this.ViewState["DishClassID"] != null && this.ViewState["DishClassID"].ToString() != "")
            {
                structDishClass Class = this.WDSManage.GetDishClassDetail(System.Convert.ToInt32(this.ViewState["DishClassID"]));

                this.txt_ClassName.Text = Class.DishClassName;

                if (Class.Abate == CCommonDeclare.UndefineNumber)
                {
                    this.ckb_Abate.Checked = false;
                }
                else
                {
                    this.ckb_Abate.Checked = true;
                }

                // The loaded class is kept in view state so that on submit PrepareDishClass starts
                // from it and keeps any fields the form does not edit.
                this.ViewState["DishClass"] = Class;

                DataTable dt = this.WDSManage.GetPrinterOfDishClass(Convert.ToInt32(this.ViewState["DishClassID"]));

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < this.ckb_Printer.Items.Count; j++)
                    {
                        if (dt.Rows[i]["PrinterID"].ToString() == this.ckb_Printer.Items[j].Value)
                        {
                            this.ckb_Printer.Items[j].Selected = true;
                        }
                    }
                }

                // Selects the first balance entry whose value matches the class's BalanceID. The
                // return only ends this loop, since it is the last step.
                for (int i = 0; i < this.drp_Balance.Items.Count; i++)
                {
                    if (this.drp_Balance.Items[i].Value == Class.BalanceID.ToString())
                    {
                        this.drp_Balance.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 准备要提交的修改信息
        /// </summary>
        private void PrepareSubmit()
        {
            this.PrepareDishClass();
        }

        /// <summary>
        /// 准备要提交的菜类信息
        /// </summary>
        private void PrepareDishClass()
        {
            // In add mode nothing is stored yet, so a new object is filled in. In modify mode the
            // stored one is updated.
            structDishClass Class = new structDishClass();

            if (this.ViewState["DishClass"] != null)
            {
                Class = (structDishClass)this.ViewState["DishClass"];
            }

            //新增菜品时的ID
            if (this.ViewState["ParentID"] != null)
            {
                // When ParentID is given, it overrides the parent stored with the loaded class.
                Class.ParentID = Convert.ToInt32(this.ViewState["ParentID"]);
            }

            Class.DishClassName = this.txt_ClassName.Text.Trim();

            // The checkbox maps to UseAbate or NoUeseAbate. This differs from loading, which only
            // tests the value against UndefineNumber.
            if (this.ckb_Abate.Checked)
            {
                Class.Abate = Convert.ToInt32(enumAbate.UseAbate);
            }
            else
            {
                Class.Abate = Convert.ToInt32(enumAbate.NoUeseAbate);
            }

            // The balance list is bound without a placeholder, so a balance is selected whenever
            // the list has items.
            Class.BalanceID = Convert.ToInt32(this.drp_Balance.SelectedValue);

            //菜品信息写入ViewState
            this.ViewState["DishClass"] = Class;
        }

        /// <summary>
        /// 准备打印机
        /// </summary>
        /// <returns></returns>
        private int[] PreparePrinter()
        {
            ArrayList PrinterCollection = new ArrayList();

            for (int i = 0; i < ckb_Printer.Items.Count; i++)
            {
                if (ckb_Printer.Items[i].Selected == true)
                {
                    PrinterCollection.Add(Convert.ToInt32(ckb_Printer.Items[i].Value));
                }
            }

            // The ArrayList holds boxed ints, and ToArray(typeof(int)) turns them into an int[].
            // With no printer checked, the result is an empty array.
            return (int[])PrinterCollection.ToArray(typeof(int));
        }

        /// <summary>
        /// 新增菜类
        /// </summary>
        private void AddClass()
        {
            // PrepareDishClass must have run first, because the class is read back from view
            // state.
            this.PromptMessage(this.WDSManage.AddDishClass((structDishClass)this.ViewState["DishClass"],this.PreparePrinter()));
        }

        private void ModifyClass()
        {
            this.PromptMessage(WDSManage.ModifyDishClass((structDishClass)this.ViewState["DishClass"],this.PreparePrinter()));
        }

        private  void PromptMessage(int nReturnNumber)
        {
            // Only SameObject keeps the dialog open with an alert; every other return value closes
            // the window.
            if (nReturnNumber == CCommonDeclare.SameObject)
            {
				Response.Write("<script>alert('存在相同的菜类名或菜类编号！');</script>");
            }
            else
            {
                Response.Write("<script>window.close();</script>");
            }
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
            this.cmd_Ok.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Ok_Click);
            this.cmd_Cancel.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Cancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        private void cmd_Ok_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // A failed validation, such as an empty class name, stops the submit before anything
            // is prepared.
            if(!Page.IsValid) return;
            this.PrepareSubmit();

            // Any action other than Add, including a missing one, leads to a modify call.
            if (Convert.ToInt32(this.ViewState["Action"]) != Convert.ToInt32(enumAction.Add))
            {
                this.ModifyClass();
            }
            else
            {
                this.AddClass();
            }
        }

        private void cmd_Cancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Write("<script>window.close();</script>");
        }
    }
}
