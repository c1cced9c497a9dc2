/*
 * Runs the admin page that browses dish classes in a two-level hierarchy and lists the dishes of
 * the chosen class, with paging, name search, bulk delete and stock-status toggles. The class
 * being shown is kept in ViewState["NowClassID"]. Handlers set it and then call LoadDishClass,
 * which refreshes the child-class list, the breadcrumb and hid_Rd, followed by LoadDish, which
 * refreshes the dish grid and the paging bar. Paging is held in dg_Dish.CurrentPageIndex, which
 * handlers adjust before rebinding through LoadDish. Only the first request checks the session and
 * the privilege, fills the class dropdown and attaches the client scripts.
 */
namespace PELVAVIO.WDS.WDSAdmin.Dish
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using PELVAVIO.WDS.WDSManage;

    /// <summary>
    /// DishClassList 的摘要说明。
    /// </summary>
    public class DishClassList : System.Web.UI.Page
    {
        #region 控件变量
        protected System.Web.UI.WebControls.TextBox txt_DishName;
        protected System.Web.UI.WebControls.ImageButton cmd_Search;
        protected System.Web.UI.WebControls.DropDownList drp_DishClass;
        protected System.Web.UI.WebControls.ImageButton cmd_AddClass;
        protected System.Web.UI.WebControls.ImageButton cmd_EditClass;
        protected System.Web.UI.WebControls.ImageButton cmd_AddDish;
        protected System.Web.UI.WebControls.LinkButton cmd_RootClass;
        protected System.Web.UI.WebControls.LinkButton cmd_MainClass;
        protected System.Web.UI.WebControls.Label lbl_MainClass;
        protected System.Web.UI.WebControls.Label lbl_ChildClass;
        protected System.Web.UI.WebControls.DataList dl_DishClass;
        protected System.Web.UI.WebControls.DataGrid dg_Dish;
        protected System.Web.UI.WebControls.Label lbl_NoItem;
        protected System.Web.UI.WebControls.ImageButton cmd_DeleteAll;
        protected System.Web.UI.WebControls.ImageButton cmd_First;
        protected System.Web.UI.WebControls.ImageButton cmd_Pre;
        protected System.Web.UI.WebControls.Label lbl_NowPage;
        protected System.Web.UI.WebControls.Label lbl_TotalPage;
        protected System.Web.UI.WebControls.ImageButton cmd_Next;
        protected System.Web.UI.WebControls.ImageButton cmd_Last;
        /// <summary>
        /// Set after each grid bind to the number of dish rows on the current page, so the value
        /// travels to the browser with the page.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hid_RowCount;
        protected System.Web.UI.HtmlControls.HtmlTable ChangePage;
        protected System.Web.UI.WebControls.Image img_Logo;
        protected System.Web.UI.WebControls.ImageButton cmd_DeleteClass;
        /// <summary>
        /// Holds the id of the class being shown, or the top-class value at the root;
        /// cmd_DeleteClass_Click deletes the class whose id is held here.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Rd;
        protected System.Web.UI.WebControls.Label lbl_TopClassNumber;
        protected System.Web.UI.WebControls.Label lbl_ChildClassNumber;
        protected System.Web.UI.WebControls.Label lbl_TotalDishNumber;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_DishClass;
        /// <summary>
        /// Number of child-class items bound into dl_DishClass, or "0" when the current class has
        /// none.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hid_DlRowCount;
        #endregion

        /// <summary>
        /// Every read, delete and status change on this page goes through this one instance,
        /// created anew on each request.
        /// </summary>
        private CWDSManage WDSManage = new CWDSManage();

        /// <summary>
        /// All setup here runs only on the first GET; postbacks rely on ViewState and on the event
        /// handlers wired in InitializeComponent.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //获取当前用户
                if (Session["UserID"] != null)
                {
                    // The user id is copied into ViewState because CheckPrivilege reads it from
                    // there rather than from Session.
                    ViewState["UserID"] = Session["UserID"];
                    ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];
                    // Without Modify rights on the Dish resource, the user is sent to the main
                    // form; CheckPrivilege has already written an alert script by then.
                    if (!CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation.Modify, PELVAVIO.Common.UserSystem.enumResource.Dish))
                    {
                        Response.Redirect("../Main/MainForm.aspx");
                    }
                }
                else
                {
                    // Without a session user id the request is redirected to the site's default
                    // page.
                    Response.Redirect("../Default.aspx");
                }

                // On the first load NowClassID is still null. LoadDishClass therefore lists the
                // top-level classes and LoadDish hides the grid and the paging bar.
                IntialPage();
                LoadDishClass();
                LoadDish();

                // These handlers call script functions on the page itself. For cmd_DeleteAll the
                // postback is cancelled when Check() returns false, and for cmd_DeleteClass it is
                // cancelled when the confirm dialog is dismissed.
                cmd_AddDish.Attributes.Add("onclick", "AddDish();");
                cmd_AddClass.Attributes.Add("onclick", "AddClass();");
                cmd_DeleteAll.Attributes.Add("onclick", "if(!Check()){return false;}");
                cmd_EditClass.Attributes.Add("onclick", "ModifyClass();");
                cmd_DeleteClass.Attributes.Add("onclick", "return confirm('你确定要删除吗？');");
            }
        }

        /// <summary>
        /// Asks CUserSystem whether the user id in ViewState may perform the operation on the
        /// resource; on refusal it writes an alert script into the response and returns false.
        /// </summary>
        private bool CheckPrivilege(PELVAVIO.Common.UserSystem.enumOperation Operation, PELVAVIO.Common.UserSystem.enumResource Reousrce)
        {
            PELVAVIO.Common.UserSystem.CUserSystem UserSystem = new PELVAVIO.Common.UserSystem.CUserSystem();

            if (!UserSystem.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]), Operation, Reousrce))
            {
                Response.Write("<script>alert('没有权限！');</script>");
                return false;
            }
            return true;
        }

        private void IntialPage()
        {
            PrepareCategory();
        }

        /// <summary>
        /// 载入菜品的类型列表
        /// </summary>
        private void PrepareCategory()
        {
            // Builds a flat dropdown list in which each top-level class is followed by its direct
            // children prefixed with "--". With classes A (top), B (child of A) and C (top), the
            // list is A, --B, C and the counts are 2 and 1. Classes nested deeper than the second
            // level are not included.
            int TopClassNumber = 0;
            int ChildClassNumber = 0;

            System.Data.DataTable DishClassList = WDSManage.GetDishClassList();
            // Clone copies only the schema, so the navigation table starts empty but has the
            // DishClassID and DishClassName columns the rows below fill.
            System.Data.DataTable DishClassNavigate = DishClassList.Clone();

            for (int i = 0; i < DishClassList.Rows.Count; i++)
            {
                if (Convert.ToInt32(DishClassList.Rows[i]["ParentID"]) == PELVAVIO.WDS.Common.CCommonDeclare.TopClass)
                {
                    //添加列头
                    System.Data.DataRow MainClassRow;
                    MainClassRow = DishClassNavigate.NewRow();
                    int MainClassID = Convert.ToInt32(DishClassList.Rows[i]["DishClassID"]);
                    MainClassRow["DishClassID"] = MainClassID;
                    MainClassRow["DishClassName"] = DishClassList.Rows[i]["DishClassName"].ToString();
                    TopClassNumber += 1;
                    DishClassNavigate.Rows.Add(MainClassRow);

                    //添加二级菜名
                    for (int j = 0; j < DishClassList.Rows.Count; j++)
                    {
                        // For each top-level class the whole table is rescanned to collect its
                        // children, so children keep their source order under their parent.
                        if (Convert.ToInt32(DishClassList.Rows[j]["ParentID"]) == MainClassID)
                        {
                            System.Data.DataRow ChildClassRow = DishClassNavigate.NewRow();
                            ChildClassRow["DishClassID"] = Convert.ToInt32(DishClassList.Rows[j]["DishClassID"]);
                            ChildClassRow["DishClassName"] = "--" + DishClassList.Rows[j]["DishClassName"].ToString();
                            DishClassNavigate.Rows.Add(ChildClassRow);
                            ChildClassNumber += 1;
                        }
                    }
                }
            }

            drp_DishClass.DataSource = DishClassNavigate;
            drp_DishClass.DataTextField = "DishClassName";
            drp_DishClass.DataValueField = "DishClassID";
            drp_DishClass.DataBind();

            // The placeholder is inserted after DataBind so it sits first; its value "0" is mapped
            // back to the top class in drp_DishClass_SelectedIndexChanged.
            drp_DishClass.Items.Insert(0, new ListItem("-请选择-", "0"));
            lbl_TopClassNumber.Text = TopClassNumber.ToString();
            lbl_ChildClassNumber.Text = ChildClassNumber.ToString();
        }

        /// <summary>
        /// Treats both a null NowClassID and the top-class value as the root. At the root, hid_Rd
        /// gets the top-class value and Add Dish is hidden. When SetDataGrid runs later in the same
        /// request, it sets cmd_AddDish again and its choice is the one rendered.
        /// </summary>
        private void LoadDishClass()
        {
            if (ViewState["NowClassID"] != null && Convert.ToInt32(ViewState["NowClassID"]) != PELVAVIO.WDS.Common.CCommonDeclare.TopClass)
            {
                hid_Rd.Value = ViewState["NowClassID"].ToString();
                cmd_AddDish.Visible = true;
            }
            else
            {
                hid_Rd.Value = PELVAVIO.WDS.Common.CCommonDeclare.TopClass.ToString();
                cmd_AddDish.Visible = false;
            }
            SetDataList();
            SetDishClassNavigate();
        }

        /// <summary>
        /// Binds the children of the current class, or of the top class when none is chosen, and
        /// sizes the scrolling div in three steps: fewer than 7 items gives 100px, 7 to 12 gives
        /// 190px, and 13 or more gives 290px. For example, 10 children give 190px.
        /// </summary>
        private void SetDataList()
        {
            System.Data.DataTable DishClassTable = new System.Data.DataTable();
            if (ViewState["NowClassID"] != null)
            {
                DishClassTable = WDSManage.GetDishClassByParentID(Convert.ToInt32(ViewState["NowClassID"]));
            }
            else
            {
                DishClassTable = WDSManage.GetDishClassByParentID(PELVAVIO.WDS.Common.CCommonDeclare.TopClass);
            }
            if (DishClassTable.Rows.Count > 0)
            {
                div_DishClass.Visible = true;
                dl_DishClass.Visible = true;
                dl_DishClass.DataSource = DishClassTable;
                dl_DishClass.DataBind();
                if (dl_DishClass.Items.Count < 7)
                {
                    div_DishClass.Style["HEIGHT"] = "100px";
                }
                else if (dl_DishClass.Items.Count < 13)
                {
                    div_DishClass.Style["HEIGHT"] = "190px";
                }
                else
                {
                    div_DishClass.Style["HEIGHT"] = "290px";
                }
                hid_DlRowCount.Value = dl_DishClass.Items.Count.ToString();
                cmd_DeleteClass.Visible = true;
                cmd_EditClass.Visible = true;
            }
            else
            {
                // When the class has no children, the list and the edit and delete class buttons
                // are hidden. The DeleteAll and paging visibility set here can be changed again by
                // a later LoadDish.
                div_DishClass.Visible = false;
                dl_DishClass.Visible = false;
                cmd_DeleteClass.Visible = false;
                cmd_EditClass.Visible = false;
                hid_DlRowCount.Value = "0";
                cmd_DeleteAll.Visible = true;
                ChangePage.Visible = false;
            }
        }

        /// <summary>
        /// Builds the breadcrumb after the root link. It changes nothing while NowClassID is null,
        /// so the markup defaults stay in place.
        /// </summary>
        private void SetDishClassNavigate()
        {
            if (ViewState["NowClassID"] != null)
            {
                if (Convert.ToInt32(ViewState["NowClassID"]) == PELVAVIO.WDS.Common.CCommonDeclare.TopClass)
                {
                    cmd_MainClass.Visible = false;
                    lbl_MainClass.Visible = false;
                    lbl_ChildClass.Visible = false;
                    cmd_AddClass.Visible = true;
                }
                else
                {
                    //在此，获得现在列表的类型。
                    PELVAVIO.WDS.Common.structDishClass structDishClass = WDSManage.GetDishClassDetail(Convert.ToInt32(ViewState["NowClassID"]));
                    // A second-level class stores its parent id for cmd_MainClass_Click and shows
                    // the parent as a clickable link. Add Class is hidden at this level, so new
                    // classes can only be added at the top or first level from here.
                    if (structDishClass.ParentID != -1) //不为 -1 时候，查看是否为二级
                    {
                        ViewState["ParentID"] = structDishClass.ParentID;
                        // A second detail lookup on the parent id supplies the parent's name for
                        // the link text.
                        cmd_MainClass.Text = "＞＞" + WDSManage.GetDishClassDetail(structDishClass.ParentID).DishClassName;
                        cmd_MainClass.Visible = true;
                        lbl_MainClass.Visible = false;
                        lbl_ChildClass.Text = "＞＞" + structDishClass.DishClassName;
                        lbl_ChildClass.Visible = true;
                        cmd_AddClass.Visible = false;
                    }
                    else//-1 为一级
                    {
                        lbl_MainClass.Text = "＞＞" + structDishClass.DishClassName;
                        cmd_MainClass.Visible = false;
                        lbl_MainClass.Visible = true;
                        lbl_ChildClass.Visible = false;
                        cmd_AddClass.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// The grid is shown only when a class other than the top class is current. The string
        /// comparison here matches the integer comparison used elsewhere because both sides are
        /// plain integer text.
        /// </summary>
        private void LoadDish()
        {
            if (ViewState["NowClassID"] != null)
            {
                if (ViewState["NowClassID"].ToString() != PELVAVIO.WDS.Common.CCommonDeclare.TopClass.ToString())
                {
                    ChangePage.Visible = true;
                    cmd_DeleteAll.Visible = true;
                    SetDataGrid();
                }
                else
                {
                    ChangePage.Visible = false;
                    cmd_DeleteAll.Visible = false;
                    dg_Dish.Visible = false;
                }
            }
            else
            {
                ChangePage.Visible = false;
                cmd_DeleteAll.Visible = false;
                dg_Dish.Visible = false;
            }
        }

        /// <summary>
        /// Rebinds the grid for the current class and pulls the page index back to 0 when it points
        /// past the last page. With PageSize 10 and 25 rows, the last valid index is (25-1)/10 = 2,
        /// so index 3 resets to 0. With 0 rows, integer division gives (0-1)/10 = 0, so any index
        /// above 0 resets.
        /// </summary>
        private void SetDataGrid()
        {
            if (ViewState["NowClassID"] != null)
            {
                if (Convert.ToInt32(ViewState["NowClassID"]) != PELVAVIO.WDS.Common.CCommonDeclare.TopClass)
                {
                    System.Data.DataTable DataGridDataTable = WDSManage.GetDishListByDishClass(Convert.ToInt32(ViewState["NowClassID"]));
                    dg_Dish.DataSource = DataGridDataTable;
                    if (dg_Dish.CurrentPageIndex > (DataGridDataTable.Rows.Count - 1) / dg_Dish.PageSize)
                    {
                        dg_Dish.CurrentPageIndex = 0;
                    }
                    dg_Dish.DataBind();
                    hid_RowCount.Value = dg_Dish.Items.Count.ToString();
                    dg_Dish.Visible = true;
                    cmd_AddDish.Visible = true;
                    // Formatting of the rows needs the bound Items, so it runs only after
                    // DataBind.
                    DefineDataGrid();
                }
                else
                {
                    dg_Dish.Visible = false;
                    cmd_AddDish.Visible = false;
                }
            }
            else
            {
                dg_Dish.Visible = false;
                cmd_AddDish.Visible = false;
            }

            // The total counts all dishes, not only those of the current class. Add Dish is shown
            // only while that total is 20 or fewer: 20 dishes keep it visible and 21 hide it,
            // whichever branch ran above.
            lbl_TotalDishNumber.Text = WDSManage.GetDishList().Rows.Count.ToString();

            //设置新增按钮的显示
            if (Convert.ToInt32(lbl_TotalDishNumber.Text) > 20)
            {
                cmd_AddDish.Visible = false;
            }
            else
            {
                cmd_AddDish.Visible = true;
            }
        }

        /// <summary>
        /// 重新定义DataGrid的格式(当没有任何菜品可以显示的时候显示提示)
        /// </summary>
        private void DefineDataGrid()
        {
            // Rewrites the display cells of each bound row from hidden source cells. Cell 0
            // supplies the dish id, cell 11 the flag shown in cell 7, cell 10 the status that
            // picks a button in cell 9, and cell 12 the flag shown in cell 8. When there are no
            // rows, the no-items label replaces the grid and the paging bar.
            if (dg_Dish.Items.Count != 0)
            {
                dg_Dish.Visible = true;
                lbl_NoItem.Visible = false;

                for (int i = 0; i < dg_Dish.Items.Count; i++)
                {
                    //菜品名称的连结
                    System.Web.UI.WebControls.LinkButton DetailLinkButtonTemp = (System.Web.UI.WebControls.LinkButton)dg_Dish.Items[i].FindControl("cmd_DishCode");
                    // The dish link opens DishDetail.aspx as a modal dialog with ActionID=2 and
                    // the row's dish id taken from cell 0.
                    DetailLinkButtonTemp.Attributes.Add("onclick", "window.showModalDialog('DishDetail.aspx?ActionID=2&DishID=" + dg_Dish.Items[i].Cells[0].Text + "',null,'dialogHeight: 200px; dialogWidth: 350px; center: Yes; help: no; resizable: no; status: no');");

                    //是否为主打菜
                    if (dg_Dish.Items[i].Cells[11].Text == "True")
                    {
                        dg_Dish.Items[i].Cells[7].Text = "招牌菜";
                    }
                    else
                    {
                        dg_Dish.Items[i].Cells[7].Text = "";
                    }

                    //全清按钮的显示
                    System.Web.UI.WebControls.ImageButton FullTemp = (System.Web.UI.WebControls.ImageButton)dg_Dish.Items[i].Cells[9].FindControl("cmd_Full");
                    System.Web.UI.WebControls.ImageButton LackTemp = (System.Web.UI.WebControls.ImageButton)dg_Dish.Items[i].Cells[9].FindControl("cmd_Lack");
                    LackTemp.Attributes.Add("onclick", "return confirm('你确定要沽清吗？');");

                    // The status text is compared with the integer values of the enum. A status
                    // that is neither Lack nor Normal leaves both buttons as the markup sets them.
                    if (dg_Dish.Items[i].Cells[10].Text == Convert.ToInt32(PELVAVIO.WDS.Common.enumDishStatus.Lack).ToString())
                    {
                        FullTemp.Visible = true;
                        LackTemp.Visible = false;
                    }
                    if (dg_Dish.Items[i].Cells[10].Text == Convert.ToInt32(PELVAVIO.WDS.Common.enumDishStatus.Normal).ToString())
                    {
                        FullTemp.Visible = false;
                        LackTemp.Visible = true;
                    }

                    //是否收取服务费
                    if (dg_Dish.Items[i].Cells[12].Text == new Boolean().ToString())
                    {
                        // new Boolean().ToString() yields "False", so only the text "False" in
                        // cell 12 gives 否. Any other text, including an empty cell, gives 是.
                        dg_Dish.Items[i].Cells[8].Text = "否";
                    }
                    else
                    {
                        dg_Dish.Items[i].Cells[8].Text = "是";
                    }
                }
                // Runs only after binding, when PageCount and CurrentPageIndex reflect the data
                // just loaded.
                ShowDataGridInformation();
                ChangePage.Visible = true;
                cmd_DeleteAll.Visible = true;
            }
            else
            {
                dg_Dish.Visible = false;
                lbl_NoItem.Visible = true;
                ChangePage.Visible = false;
                cmd_DeleteAll.Visible = false;
            }
        }

        /// <summary>
        /// Sets the page labels, then the enabled state and the ImgDisable style of the four paging
        /// buttons. A first pass handles single versus multiple pages, and later checks on the
        /// first and last page override it. For 3 pages at index 0, First and Pre end up disabled
        /// and Next and Last enabled.
        /// </summary>
        private void ShowDataGridInformation()
        {
            if (dg_Dish.Visible)
            {
                lbl_TotalPage.Text = dg_Dish.PageCount.ToString();
                // The label is 1-based, while CurrentPageIndex starts at 0.
                lbl_NowPage.Text = Convert.ToString(dg_Dish.CurrentPageIndex + 1);


                if (dg_Dish.PageCount == 1)
                {
                    //按钮控制---首页
                    this.cmd_First.CssClass = "ImgDisable";
                    this.cmd_First.Enabled = false;
                    //按钮控制---上页
                    this.cmd_Pre.CssClass = "ImgDisable";
                    this.cmd_Pre.Enabled = false;
                    //按钮控制---下页
                    this.cmd_Next.CssClass = "ImgDisable";
                    this.cmd_Next.Enabled = false;
                    //按钮控制---尾页
                    this.cmd_Last.CssClass = "ImgDisable";
                    this.cmd_Last.Enabled = false;
                }
                else
                {
                    //按钮控制---首页
                    this.cmd_First.CssClass = "";
                    this.cmd_First.Enabled = true;
                    //按钮控制---上页
                    this.cmd_Pre.CssClass = "";
                    this.cmd_First.Enabled = true;
                    //按钮控制---下页
                    this.cmd_Next.CssClass = "";
                    this.cmd_First.Enabled = true;
                    //按钮控制---尾页
                    this.cmd_Last.CssClass = "";
                    this.cmd_First.Enabled = true;
                }

                if (dg_Dish.CurrentPageIndex == 0)
                {
                    //按钮控制---首页
                    this.cmd_First.CssClass = "ImgDisable";
                    this.cmd_First.Enabled = false;
                    //按钮控制---上页
                    this.cmd_Pre.CssClass = "ImgDisable";
                    this.cmd_Pre.Enabled = false;
                }
                else
                {
                    //按钮控制---首页
                    this.cmd_First.CssClass = "";
                    this.cmd_Pre.Enabled = true;
                    //按钮控制---上页
                    this.cmd_Pre.CssClass = "";
                    this.cmd_Pre.Enabled = true;
                }
                if (dg_Dish.CurrentPageIndex == dg_Dish.PageCount - 1)
                {
                    //按钮控制---下页
                    this.cmd_Next.CssClass = "ImgDisable";
                    this.cmd_Next.Enabled = false;
                    //按钮控制---尾页
                    this.cmd_Last.CssClass = "ImgDisable";
                    this.cmd_Last.Enabled = false;
                }
                else
                {
                    //按钮控制---下页
                    this.cmd_Next.CssClass = "";
                    this.cmd_Next.Enabled = true;
                    //按钮控制---尾页
                    this.cmd_Last.CssClass = "";
                    this.cmd_Last.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Run before rebinding after a delete. If the current page held exactly one row and is not
        /// the first page, it steps back one page. For example, with 11 dishes and a page size of
        /// 10, deleting the only row on page index 1 moves the grid to index 0.
        /// </summary>
        private void CheckDelete()
        {
            if (dg_Dish.Items.Count == 1 && dg_Dish.CurrentPageIndex != 0)
            {
                dg_Dish.CurrentPageIndex -= 1;
            }
        }

        #region dg_Dish的按钮处理

        /// <summary>
        /// Takes the dish id for the clicked row from DataKeys, deletes it, and corrects the page
        /// index before rebinding.
        /// </summary>
        public void dg_Dish_Delete(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int DishID = Convert.ToInt32(dg_Dish.DataKeys[e.Item.ItemIndex]);
            WDSManage.DeleteDish(DishID);
            CheckDelete();
            LoadDish();
        }
        /// <summary>
        /// Marks the row's dish as lacking through LackDish and rebinds so the row shows the other
        /// status button.
        /// </summary>
        public void dg_Dish_Cancel(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int DishID = Convert.ToInt32(dg_Dish.DataKeys[e.Item.ItemIndex]);
            WDSManage.LackDish(DishID);
            LoadDish();
        }
        /// <summary>
        /// Only rebinds the grid; no data is changed.
        /// </summary>
        public void dg_Dish_Edit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            LoadDish();
        }
        /// <summary>
        /// Restores the row's dish through FullDish and rebinds, which flips the status button
        /// back.
        /// </summary>
        public void dg_Dish_Update(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int DishID = Convert.ToInt32(dg_Dish.DataKeys[e.Item.ItemIndex]);
            WDSManage.FullDish(DishID);
            LoadDish();
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the handlers, Page_Load among them,
        /// are attached before the page raises its events.
        /// </summary>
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
            this.drp_DishClass.SelectedIndexChanged += new System.EventHandler(this.drp_DishClass_SelectedIndexChanged);
            this.cmd_AddClass.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_AddClass_Click);
            this.cmd_EditClass.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_EditClass_Click);
            this.cmd_AddDish.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_AddDish_Click);
            this.cmd_DeleteClass.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_DeleteClass_Click);
            this.cmd_RootClass.Click += new System.EventHandler(this.cmd_RootClass_Click);
            this.cmd_MainClass.Click += new System.EventHandler(this.cmd_MainClass_Click);
            this.dl_DishClass.EditCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(this.dl_DishClass_Edit);
            this.cmd_DeleteAll.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_DeleteAll_Click);
            this.cmd_First.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_First_Click);
            this.cmd_Pre.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Pre_Click);
            this.cmd_Next.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Next_Click);
            this.cmd_Last.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Last_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 二级连接菜单处理

        /// <summary>
        /// 点击菜品类型列表的详细按钮后发生的相应动作
        /// </summary>
        private void dl_DishClass_Edit(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
        {
            // The DataList key of the clicked item becomes the current class. The page index is
            // reset before LoadDish so that the new class opens on its first page.
            ViewState["NowClassID"] = Convert.ToInt32(dl_DishClass.DataKeys[e.Item.ItemIndex]);
            LoadDishClass();
            dg_Dish.CurrentPageIndex = 0;
            LoadDish();
        }

        /// <summary>
        /// 在DropDownList中选择类型后，即加载此菜系的内容
        /// </summary>
        private void drp_DishClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The placeholder value "0" stands for the root, so choosing it returns to the
            // top-level class list.
            if (drp_DishClass.SelectedValue != "0")
            {
                ViewState["NowClassID"] = Convert.ToInt32(drp_DishClass.SelectedValue);

            }
            else
            {
                ViewState["NowClassID"] = PELVAVIO.WDS.Common.CCommonDeclare.TopClass;
            }
            LoadDishClass();
            dg_Dish.CurrentPageIndex = 0;
            LoadDish();
        }

        /// <summary>
        /// 点击根成分后需要显示的菜
        /// </summary>
        private void cmd_RootClass_Click(object sender, System.EventArgs e)
        {
            //点击根成分后，加载顶级菜品的类型
            ViewState["NowClassID"] = PELVAVIO.WDS.Common.CCommonDeclare.TopClass;
            // Returns to the root. LoadDish then hides the grid, and Add Dish is hidden afterwards
            // because LoadDish does not reach SetDataGrid at the root.
            LoadDishClass();
            //显示信息
            LoadDish();
            //将增加按钮设置成不可见
            cmd_AddDish.Visible = false;
            hid_Rd.Value = ViewState["NowClassID"].ToString();
        }

        /// <summary>
        /// 菜品导航列的定义
        /// </summary>
        private void cmd_MainClass_Click(object sender, System.EventArgs e)
        {
            // ParentID was stored by SetDishClassNavigate when a second-level class was shown, so
            // this link climbs one level up.
            ViewState["NowClassID"] = Convert.ToInt32(ViewState["ParentID"]);
            LoadDishClass();
            LoadDish();
        }

        #endregion

        /// <summary>
        /// 增加菜类后导致页面的重新载入
        /// </summary>
        private void cmd_AddClass_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Reloads the class list on the postback that follows the client-side AddClass() call.
            LoadDishClass();
        }

        #region 菜品增加/修改处理
        /// <summary>
        /// 增加菜品后导致页面的重新载入
        /// </summary>
        private void cmd_AddDish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds the dishes on the postback that follows the client-side AddDish() call.
            LoadDish();
        }

        /// <summary>
        /// 查看菜品后导致页面的重新载入
        /// </summary>
        private void dg_Dish_Detail(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Only rebinds the grid.
            LoadDish();
        }
        #endregion

        #region 换页控制

        /// <summary>
        /// 首页按钮相应动作
        /// </summary>
        private void cmd_First_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Jumps to the first page and rebinds.
            dg_Dish.CurrentPageIndex = 0;
            LoadDish();
        }

        /// <summary>
        /// 上页按钮相应动作
        /// </summary>
        private void cmd_Pre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The guard keeps the index from going below 0.
            if (dg_Dish.CurrentPageIndex > 0)
            {
                dg_Dish.CurrentPageIndex -= 1;
                LoadDish();
            }
        }

        /// <summary>
        /// 下页按钮相应动作
        /// </summary>
        private void cmd_Next_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The guard keeps the index within the last page, PageCount - 1.
            if (dg_Dish.CurrentPageIndex < dg_Dish.PageCount - 1)
            {
                dg_Dish.CurrentPageIndex += 1;
                LoadDish();
            }
        }

        /// <summary>
        /// 尾页按钮相应动作
        /// </summary>
        private void cmd_Last_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Jumps to the last page; SetDataGrid pulls the index back to 0 if the row count has
            // since shrunk.
            dg_Dish.CurrentPageIndex = dg_Dish.PageCount - 1;
            LoadDish();
        }

        #endregion

        /// <summary>
        /// 菜名查询
        /// </summary>
        private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //菜名查询
            DataView DishList = WDSManage.GetDishList().DefaultView;
            // Searches across all dishes, not only the current class, as a contains match on
            // DishName. For example, the input 50% becomes the filter DishName like '*50[%]*'. On
            // a match the grid shows the results from the first page and the class-management
            // buttons are hidden.
            DishList.RowFilter = "DishName like '*" + EscapeFilterValue(txt_DishName.Text.Trim()) + "*'";
            if (DishList.Count != 0)
            {

                dg_Dish.DataSource = DishList;
                dg_Dish.CurrentPageIndex = 0;
                dg_Dish.DataBind();
                hid_RowCount.Value = dg_Dish.Items.Count.ToString();
                dg_Dish.Visible = true;
                div_DishClass.Visible = false;
                cmd_AddDish.Visible = true;
                DefineDataGrid();
                cmd_AddClass.Visible = false;
                cmd_EditClass.Visible = false;
                cmd_AddDish.Visible = false;
                cmd_DeleteClass.Visible = false;
            }
            else
            {
                // With no match, only an alert is written and no control is rebound here.
                Response.Write("<script>alert('没有查找到相应的菜品！');</script>");
            }
        }

        /// <summary>
        /// 转义查询条件中的特殊字符
        /// </summary>
        private static string EscapeFilterValue(string Value)
        {
            // Escapes text for a DataView RowFilter LIKE string literal. The wildcards * and %,
            // and the brackets themselves, are wrapped in [ ] so they match literally, and a
            // single quote is doubled so it stays inside the quoted literal. For example, O'Neil
            // becomes O''Neil.
            System.Text.StringBuilder Result = new System.Text.StringBuilder();
            foreach (char Character in Value)
            {
                if (Character == '*' || Character == '%' || Character == '[' || Character == ']')
                {
                    Result.Append('[').Append(Character).Append(']');
                }
                else if (Character == '\'')
                {
                    Result.Append("''");
                }
                else
                {
                    Result.Append(Character);
                }
            }
            return Result.ToString();
        }

        /// <summary>
        /// 全部删除
        /// </summary>
        private void cmd_DeleteAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only the rows of the current page are checked. Each ticked row's dish id is read
            // from cell 0 and deleted one at a time. CheckDelete then sees the page's row count
            // from before the deletes, because the grid has not yet been rebound.
            for (int i = 0; i < dg_Dish.Items.Count; i++)
            {
                System.Web.UI.WebControls.CheckBox DeleteDish_CheckBoxTemp = (System.Web.UI.WebControls.CheckBox)dg_Dish.Items[i].FindControl("ckb_Dish");
                if (DeleteDish_CheckBoxTemp.Checked == true)
                {
                    int DishID = Convert.ToInt32(dg_Dish.Items[i].Cells[0].Text);
                    WDSManage.DeleteDish(DishID);
                }
            }
            CheckDelete();
            LoadDish();
        }

        private void cmd_DeleteClass_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Deletes the class whose id is in hid_Rd, the class currently shown, and then reloads
            // the class list and breadcrumb.
            WDSManage.DeleteDishClass(Convert.ToInt32(hid_Rd.Value));
            LoadDishClass();
        }

        private void cmd_EditClass_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Reloads the class list on the postback that follows the client-side ModifyClass()
            // call.
            LoadDishClass();
        }
    }
}
