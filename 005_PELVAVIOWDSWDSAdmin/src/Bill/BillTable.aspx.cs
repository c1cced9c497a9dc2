/*
 * Lists the tables as clickable icons, lets staff narrow the list by area or by exact table name,
 * and opens a bill dialog for the table that is clicked. On first load Page_Load checks the
 * session and the Bill read privilege, fills the area list and binds the tables. After that, each
 * handler only rewrites the row filter kept in ViewState["Filter"] and calls LoadData. LoadData
 * applies that filter to a freshly fetched table list, binds the DataList and then calls
 * DefineTable, which must run after the bind because it decorates the items the bind creates.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.Common.UserSystem;

namespace PELVAVIO.WDS.WDSAdmin.Bill
{
    /// <summary>
    /// BillTable 的摘要说明。
    /// </summary>
    public class BillTable : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList dl_Table;
        protected System.Web.UI.WebControls.ImageButton cmd_Reflash;
        protected System.Web.UI.WebControls.DropDownList drp_Area;
        protected System.Web.UI.WebControls.TextBox txt_TableName;
        protected System.Web.UI.WebControls.ImageButton cmd_Search;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_DishClass;

        private CWDSManage WDSManage = new CWDSManage();

        private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // A missing session user goes to the login page; Response.Redirect(string) ends
                // the response, so nothing after it runs for that request.
                if (Session["UserID"] != null)
                {
                    ViewState["UserID"] = Session["UserID"];
                    ViewState["LoginName"] = Request.Cookies["LogonInfo"]["LoginName"];

                    // Users without read access to bills are sent back to the main form.
                    if (this.CheckPrivilege(enumOperation.Read,
                        enumResource.Bill) == false)
                    {
                        Response.Redirect("../Main/MainForm.aspx");
                    }
                }
                else
                {
                    Response.Redirect("../Default.aspx");
                }

                // Binding happens only on the first request; on postbacks the area list and the
                // table list are restored from view state.
                this.InitialPage();

                this.LoadData();
            }
        }

        private void InitialPage()
        {
            //准备区域列表
            drp_Area.DataSource = WDSManage.GetUserAreaList();
            drp_Area.DataTextField = "AreaName";
            drp_Area.DataValueField = "AreaID";
            drp_Area.DataBind();
            // Value "0" marks the placeholder entry, and both filter handlers treat it as "no
            // area".
            drp_Area.Items.Insert(0, new ListItem("-请选择区域-", "0"));
        }

        private void LoadData()
        {
            // The table list is fetched again on every call, so a refresh also shows status
            // changes made elsewhere.
            DataView  AllTable = WDSManage.GetAllTableList().DefaultView;

            // The filter survives postbacks in view state, so refreshes and command events keep
            // the current area or name selection.
            if (ViewState["Filter"] != null)
            {
                AllTable.RowFilter = ViewState["Filter"].ToString();
            }
            dl_Table.DataSource =AllTable;
            dl_Table.DataBind();

            this.DefineTable();
        }

        private void DefineTable()
        {
            for (int i = 0; i < dl_Table.Items.Count; i++)
            {
                ImageButton imgIcon = (ImageButton)dl_Table.Items[i].FindControl("cmd_TableGraph");
                LinkButton imgName = (LinkButton)dl_Table.Items[i].FindControl("cmd_TableName");
                Label lb = (Label)dl_Table.Items[i].FindControl("lbl_TableCode");

                // Each item's table code goes into the dialog URL, and the same script is put on
                // both the icon and the name so either one opens the bill.
                string strScript = "window.showModalDialog('BillDetail.aspx?TableID=" + lb.Text + "' , null , 'dialogHeight: 400px; dialogWidth: 400px; center: Yes; help: no; resizable: no; status: no');";
                imgIcon.Attributes.Add("onclick", strScript);
                imgName.Attributes.Add("onclick", strScript);

                lb = (Label)dl_Table.Items[i].FindControl("lbl_TableTypeID");

                // Picks one of four icons from the table type and whether its status is Free. Both
                // labels are parsed with Convert.ToInt32, which throws on empty or non-numeric
                // text.
                if (Convert.ToInt32(lb.Text) == Convert.ToInt32(enumTableType.Cabby))
                {
                    lb = (Label)dl_Table.Items[i].FindControl("lbl_TableStatusID");

                    if (Convert.ToInt32(lb.Text) == Convert.ToInt32(enumTableStatus.Free))
                    {
                        imgIcon.Attributes.Add("src", "../Image/TableIcon/Cubby.jpg");
                    }
                    else
                    {
                        imgIcon.Attributes.Add("src", "../Image/TableIcon/Cubby_full.jpg");
                    }
                }
                else
                {
                    lb = (Label)dl_Table.Items[i].FindControl("lbl_TableStatusID");

                    if (Convert.ToInt32(lb.Text) == Convert.ToInt32(enumTableStatus.Free))
                    {
                        imgIcon.Attributes.Add("src", "../Image/TableIcon/Hall.jpg");
                    }
                    else
                    {
                        imgIcon.Attributes.Add("src", "../Image/TableIcon/Hall_full.jpg");
                    }
                }
            }
        }

        /// <summary>
        /// 验证权限
        /// </summary>
        /// <param name="Operation"></param>
        /// <param name="Reousrce"></param>
        /// <returns></returns>
        private bool CheckPrivilege(enumOperation Operation,
            enumResource Reousrce)
        {
            CUserSystem el = new CUserSystem();

            // On a refusal an alert script is written to the response and false is returned,
            // leaving the redirect to the caller.
            if (!el.CheckPrivilege(Convert.ToInt32(ViewState["UserID"]), Operation, Reousrce))
            {
                Response.Write("<script>alert('没有权限！');</script>");
                return false;
            }

            return true;
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.drp_Area.SelectedIndexChanged += new System.EventHandler(this.drp_Area_SelectedIndexChanged);
            this.cmd_Search.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Search_Click);
            this.cmd_Reflash.Click += new System.Web.UI.ImageClickEventHandler(this.cmd_Reflash_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void drp_Area_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Choosing area 3 gives the filter "AreaID=3". This replaces the whole filter, so any
            // name filter from a search is dropped.
            if (Convert.ToInt32(drp_Area.SelectedValue) != 0)
            {
                ViewState["Filter"] = "AreaID=" + Convert.ToInt32(drp_Area.SelectedValue); 
            }
            else
            {
                // "2>1" is true for every row, so this clears the filter.
                ViewState["Filter"] = "2>1";
            }
            this.LoadData();
        }

        private void cmd_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Starting from a condition that every row passes lets each further condition be
            // appended with " AND ". For example, area 3 and name A'1 give "2>1 AND AreaID=3 AND
            // TableName='A''1'".
            ViewState["Filter"] = "2>1";

            if (drp_Area.SelectedValue != "0")
            {
                ViewState["Filter"] += " AND AreaID=" + Convert.ToInt32(this.drp_Area.SelectedValue);
            }

            if (txt_TableName.Text != "")
            {
                // Single quotes are doubled so the name stays inside the quoted literal of the
                // RowFilter expression. The emptiness check uses the untrimmed text, so input made
                // only of spaces filters on an empty name.
                ViewState["Filter"] += " AND TableName='" + txt_TableName.Text.Trim().Replace("'", "''") + "'";
            }

            this.LoadData();
        }

        /// <summary>
        /// Rebinds with the current filter; its signature matches a DataList command event.
        /// </summary>
        public void LoadTable(Object source,DataListCommandEventArgs e)
        {
            this.LoadData();
        }

        private void cmd_Reflash_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.LoadData();
        }
    }
}
