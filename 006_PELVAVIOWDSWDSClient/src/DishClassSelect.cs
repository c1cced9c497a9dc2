/*
 * Shows one dish class chosen on DishClassList: a row of buttons for its child classes above a
 * list of its dishes with prices. DishClassID must be set before Show, because the Load handler
 * runs PrepareLoad, which lays out the child-class panel and then fills the dish list. Clicking a
 * child button narrows the list to that class. Selecting a dish copies its row into CData.DishObj
 * and opens DishDetail as a modal dialog. The return, top-class and radio controls each open
 * another form and close this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace PELVAVIO.WDS.WDSClient
{
	//Windows CE菜式列表显示类
	//在排菜获取菜列表阶段选取菜是,此类被创建
	//完成与菜式显示界面相关的数据处理
	public class DishClassSelect : System.Windows.Forms.Form
	{
		private int m_nDishClassID;
		//定义界面中各个元件
		private System.Windows.Forms.RadioButton rdo_Class;
		private System.Windows.Forms.RadioButton rdo_Code;
		private System.Windows.Forms.RadioButton rdo_Name;
		private System.Windows.Forms.PictureBox pic_Title;
		private System.Windows.Forms.PictureBox pic_Bottom;
		private System.Windows.Forms.Panel panel_DishClass;
		private System.Windows.Forms.Panel panel_Dish;
		private System.Windows.Forms.ListView listview_Dish;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.PictureBox pic_TopClass;
		private System.Windows.Forms.PictureBox pic_Return;
		/// <summary>
		/// Write-only; it must be set before Show, because Load runs PrepareLoad against
		/// m_nDishClassID.
		/// </summary>
		internal int DishClassID
		{
			set
			{
				m_nDishClassID=value;
			}
		}
		/// <summary>
		/// Stays false until PrepareLoad finishes, so selection changes raised while the list is
		/// filled don't open a dish.
		/// </summary>
		private bool m_bLoaded=false;
		ResourceManager resources=new ResourceManager(typeof(DishClassSelect));

		//构造函数
		public DishClassSelect()
		{
			InitializeComponent();
		}

		//类的释放
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		//完成要显示菜式的菜式类别列表和要显示的菜式列表的初始化
		//并确保这些信息能够正常显示
		private void PrepareLoad()
		{
			// LoadChildClass must run first because it sets panel_DishClass.Visible, which
			// LoadDish reads to decide whether to descend into a child class.
			LoadChildClass();
			LoadDish();
			m_bLoaded=true;
		}

		//完成要显示菜式的菜式类别(菜式类别下面的子菜式类别)列表信息的显示
		private void LoadChildClass()
		{
			//筛选出所有父菜式类别为当前菜式(菜式类别)ID的菜式类别
			DataView dvDishClass=CData.DataTableDishClass.DefaultView;
			// Filters the class table's shared DefaultView to the children of the current class.
			// Other methods refilter the same view, so each one sets RowFilter right before
			// reading it.
			dvDishClass.RowFilter="ParentID = "+m_nDishClassID;
			//如果没有此类菜式类别(菜式类别下面没有子菜式类别)
			//则隐藏菜式类别列表,只显示菜列表
			//并把菜列表在界面中的位置和大小调整至合适的大小
			if(dvDishClass.Count==0)
			{
				// With no children, the dish list takes over the panel's space, growing from 185
				// to 245 px high and moving up from y=100 to y=40.
				panel_DishClass.Visible=false;
				panel_Dish.Size=new System.Drawing.Size(240, 245);
				panel_Dish.Location=new Point(0, 40);
				listview_Dish.Size=new System.Drawing.Size(240, 245);
			}
			//否则显示菜式类别(菜式类别下面的子菜式类别)列表和要显示的菜式列表
			else
			{
				panel_DishClass.Visible=true;
				panel_Dish.Size=new System.Drawing.Size(240, 185);
				panel_Dish.Location=new Point(0, 100);
				listview_Dish.Size=new System.Drawing.Size(240, 185);
				for(int i=0;i<dvDishClass.Count;i++)
				{
					//根据i循环展现菜式类别(菜式类别下面的子菜式类别)
					//如果可见菜式类别(菜式类别下面的子菜式类别)筛选后的数量小于等于i
					//则完成所有菜式类别(菜式类别下面的子菜式类别)的展现
					//创建菜式类别(菜式类别下面的子菜式类别)按钮
					Button btn_TempBox=new Button();
					btn_TempBox.Size=new System.Drawing.Size(48, 22);
					panel_DishClass.Controls.Add(btn_TempBox);
					//调整菜式类别(菜式类别下面的子菜式类别)按钮位置,确保菜式类别(菜式类别下面的子菜式类别)列表为五列
					int nLocationX,nLocationY;
					// Five cells 48 px wide and 22 px high fill the 240 px panel. For i=6 the button
					// goes at (48, 32).
					nLocationX=(i%5)*48;
					nLocationY=(i/5)*22+10;
					btn_TempBox.Location=new Point(nLocationX, nLocationY);
					//把菜式类别(菜式类别下面的子菜式类别)的名称绑定到按钮的文本
					btn_TempBox.Text=dvDishClass[i]["DishClassName"].ToString();
					//设置菜式类别(菜式类别下面的子菜式类别)按钮的颜色
					btn_TempBox.ForeColor=System.Drawing.Color.Blue;
					btn_TempBox.BackColor=System.Drawing.Color.White;
					//给菜式类别(菜式类别下面的子菜式类别)的鼠标点击方法赋值
					btn_TempBox.Click+=new EventHandler(TempBox_Click);
				}				
			}
		}

		//完成要显示菜式列表信息的显示
		private void LoadDish()
		{
			//筛选出所有要显示的菜式
			//如果所有要显示的菜式>0则正常显示。
			DataView dvDish=CData.DataTableDish.DefaultView;
			// Only rows whose DishClassID equals the current class are listed, not rows from its
			// descendants.
			dvDish.RowFilter="DishClassID = "+m_nDishClassID;
			if(dvDish.Count!=0)
			{
				listview_Dish.Items.Clear();
				for(int i=0;i<dvDish.Count;i++)
				{
					ListViewItem Listviewitem=new ListViewItem();
					Listviewitem.Text=dvDish[i]["DishName"].ToString();
					// The format groups thousands and keeps two decimals, so 1234.5 becomes
					// ￥1,234.50.
					Listviewitem.SubItems.Add(Convert.ToDecimal(dvDish[i]["DishPrice"]).ToString("￥#,##.00"));
					listview_Dish.Items.Add(Listviewitem);
				}
			}
				//否则，进入其父菜式类别层，重新进行菜式列表的加载
				//直到正常加载菜式列表为止
			else
			{
				// A class with no dishes switches m_nDishClassID to its first child class and
				// tries again. This repeats down the tree until a class has dishes or no children.
				// The change to m_nDishClassID stays. The list is emptied first, so a class
				// without dishes shows none.
				listview_Dish.Items.Clear();
				// Descends only while the child panel is shown. After TempBox_Click hides the
				// panel, an empty class just leaves the list empty.
				if(panel_DishClass.Visible)
				{
					DataView dvDishClass=CData.DataTableDishClass.DefaultView;
					dvDishClass.RowFilter="ParentID = "+m_nDishClassID;
					if(dvDishClass.Count!=0)
					{
						m_nDishClassID=Convert.ToInt32(dvDishClass[0]["DishClassID"]);
						LoadDish();
					}
				}
			}
		}
		private void InitializeComponent()
		{
			ResourceManager resources=new ResourceManager(typeof(DishClassSelect));
			this.rdo_Class = new System.Windows.Forms.RadioButton();
			this.rdo_Code = new System.Windows.Forms.RadioButton();
			this.rdo_Name = new System.Windows.Forms.RadioButton();
			this.pic_Title = new System.Windows.Forms.PictureBox();
			this.pic_Return = new System.Windows.Forms.PictureBox();
			this.panel_DishClass = new System.Windows.Forms.Panel();
			this.pic_Bottom = new System.Windows.Forms.PictureBox();
			this.panel_Dish = new System.Windows.Forms.Panel();
			this.listview_Dish = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.pic_TopClass = new System.Windows.Forms.PictureBox();
			// 
			// rdo_Class
			// 
			this.rdo_Class.Checked = true;
			this.rdo_Class.Location = new System.Drawing.Point(95, 15);
			this.rdo_Class.Size = new System.Drawing.Size(35, 20);
			this.rdo_Class.Text = "类";
			// 
			// rdo_Code
			// 
			this.rdo_Code.Location = new System.Drawing.Point(50, 15);
			this.rdo_Code.Size = new System.Drawing.Size(35, 20);
			this.rdo_Code.Text = "号";
			this.rdo_Code.CheckedChanged += new System.EventHandler(this.rdo_Code_CheckedChanged);
			// 
			// rdo_Name
			// 
			this.rdo_Name.Location = new System.Drawing.Point(5, 15);
			this.rdo_Name.Size = new System.Drawing.Size(35, 20);
			this.rdo_Name.Text = "拼";
			this.rdo_Name.CheckedChanged += new System.EventHandler(this.rdo_Name_CheckedChanged);
			// 
			// pic_Title
			// 
			this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
			this.pic_Title.Size = new System.Drawing.Size(240, 10);
			// 
			// pic_Return
			// 
			this.pic_Return.Image = ((System.Drawing.Image)(resources.GetObject("pic_Return.Image")));
			this.pic_Return.Location = new System.Drawing.Point(195, 10);
			this.pic_Return.Size = new System.Drawing.Size(45, 30);
			this.pic_Return.Click += new System.EventHandler(this.pic_Return_Click);
			// 
			// panel_DishClass
			// 
			this.panel_DishClass.BackColor = System.Drawing.Color.Gray;
			this.panel_DishClass.Location = new System.Drawing.Point(0, 40);
			this.panel_DishClass.Size = new System.Drawing.Size(240, 60);
			// 
			// pic_Bottom
			// 
			this.pic_Bottom.Image = ((System.Drawing.Image)(resources.GetObject("pic_Bottom.Image")));
			this.pic_Bottom.Location = new System.Drawing.Point(0, 285);
			this.pic_Bottom.Size = new System.Drawing.Size(240, 10);
			// 
			// panel_Dish
			// 
			this.panel_Dish.Controls.Add(this.listview_Dish);
			this.panel_Dish.Location = new System.Drawing.Point(0, 100);
			this.panel_Dish.Size = new System.Drawing.Size(240, 185);
			// 
			// listview_Dish
			// 
			this.listview_Dish.Columns.Add(this.columnHeader1);
			this.listview_Dish.Columns.Add(this.columnHeader2);
			this.listview_Dish.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listview_Dish.Size = new System.Drawing.Size(240, 185);
			this.listview_Dish.View = System.Windows.Forms.View.Details;
			this.listview_Dish.SelectedIndexChanged += new System.EventHandler(this.listview_Dish_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "菜名";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "单价";
			this.columnHeader2.Width = 100;
			// 
			// pic_TopClass
			// 
			this.pic_TopClass.Image = ((System.Drawing.Image)(resources.GetObject("pic_TopClass.Image")));
			this.pic_TopClass.Location = new System.Drawing.Point(140, 10);
			this.pic_TopClass.Size = new System.Drawing.Size(55, 30);
			this.pic_TopClass.Click += new System.EventHandler(this.pic_TopClass_Click);
			// 
			// DishClassSelect
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.ControlBox = false;
			this.Controls.Add(this.panel_Dish);
			this.Controls.Add(this.pic_Return);
			this.Controls.Add(this.panel_DishClass);
			this.Controls.Add(this.rdo_Class);
			this.Controls.Add(this.rdo_Code);
			this.Controls.Add(this.rdo_Name);
			this.Controls.Add(this.pic_Title);
			this.Controls.Add(this.pic_Bottom);
			this.Controls.Add(this.pic_TopClass);
			this.Text = "云帆无线餐饮";
			this.Load += new System.EventHandler(this.DishClassSelect_Load);

		}

		//当菜式类别菜式选择界面加载的时候执行此方法
		private void DishClassSelect_Load(object sender, System.EventArgs e)
		{
			PrepareLoad();
		}

		//返回按钮功能实现
		private void pic_Return_Click(object sender, System.EventArgs e)
		{
			TableDetail frmTableDetail=new TableDetail();
			frmTableDetail.Show();
			this.Close();
		}

		//显示的菜式可以根据菜号来查询
		private void rdo_Code_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the newly checked state switches forms; the handler also runs when the button
			// is unchecked.
			if(this.rdo_Code.Checked)
			{
				DishCodeSelect frmDishCodeSelect=new DishCodeSelect();
				frmDishCodeSelect.Show();
				this.Close();
			}
		}

		//显示的菜式可以根据拼近来查询
		private void rdo_Name_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rdo_Name.Checked)
			{
				DishNameSelect frmDishNameSelect=new DishNameSelect();
				frmDishNameSelect.Show();
				this.Close();
			}
		}

		//完成对子菜式类别的筛选,改变要显示的菜式类别(顶菜式类别)
		private void TempBox_Click(object sender, System.EventArgs e)
		{
			//根据被点击的按钮的文本内容
			//即被点击按钮的菜式类别名称筛选出该菜式类别的ID
			string strDishClass=((Button)sender).Text.Trim();
			int nDishClassID=0;
			// The button holds only the class name, so the ID is found by name, and with repeated
			// names the first matching row in the view wins. Single quotes are doubled so the name
			// fits inside the quoted filter string.
			DataView dvDishClass=CData.DataTableDishClass.DefaultView;
			dvDishClass.RowFilter="DishClassName = '"+strDishClass.Replace("'","''")+"'";
			nDishClassID=Convert.ToInt32(dvDishClass[0]["DishClassID"]);
			//把菜式类别列表隐藏，只显示菜式列表
			//并把菜式列表的位置调整为合适的大小
			m_nDishClassID=nDishClassID;
			// Hiding the panel before LoadDish keeps LoadDish from descending into the chosen
			// class's children.
			panel_DishClass.Visible=false;
			panel_Dish.Size=new System.Drawing.Size(240, 245);
			panel_Dish.Location=new Point(0, 40);
			listview_Dish.Size=new System.Drawing.Size(240, 245);
			LoadDish();
		}

		//改变选取的菜式
		private void listview_Dish_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strDishName="";
			// Takes the first selected item whose name differs from CData.DishObj.DishName, so
			// selecting the dish already held opens nothing.
			if(m_bLoaded)
			{
				for(int i=0;i<listview_Dish.Items.Count;i++)
				{
					if(listview_Dish.Items[i].Selected)
					{
						strDishName=listview_Dish.Items[i].Text.Trim();
						if(strDishName!=CData.DishObj.DishName&&strDishName!="")
						{
							GetDishDetail(strDishName);
							return;
						}
					}
				}
			}
		}

		//根据菜名获取菜式详细信息
		private void GetDishDetail(string strDishName)
		{
			//通过指定要显示菜式的名称筛选出要显示的菜式的详细信息
			DataRow[] foundRows;
			// Looks the dish up by name; if names repeat, the first row found is used.
			foundRows = CData.DataTableDish.Select("DishName='"+strDishName.Replace("'","''")+"'");
			if(foundRows.Length!=0)
			{
				// Copies the row into the shared CData.DishObj before the dialog opens. ShowDialog
				// then blocks this form until DishDetail closes.
				CData.DishObj.DishID=Convert.ToInt32(foundRows[0]["DishID"]);
				CData.DishObj.DishName=foundRows[0]["DishName"].ToString();
				CData.DishObj.DishPrice=Convert.ToDecimal(foundRows[0]["DishPrice"]);
				CData.DishObj.DishClass=new WDSClient.WDSWebService.structDishClass();
				CData.DishObj.DishClass.DishClassID=Convert.ToInt32(foundRows[0]["DishClassID"]);
				CData.DishObj.DishStatus=new WDSClient.WDSWebService.structDishStatus();
				CData.DishObj.DishStatus.DishStatusID=Convert.ToInt32(foundRows[0]["DishStatusID"]);
				//调用菜式排菜界面的创建及展现方法
				DishDetail frm=new DishDetail();
				frm.ShowDialog();
			}
		}
		private void GetDishDetailCallback(IAsyncResult IAsyncResultObj)
		{
		}

		//返回菜式类别列表显示界面
		private void pic_TopClass_Click(object sender, System.EventArgs e)
		{
			// Returns to the top-level grid, which starts on its first page because a new
			// DishClassList is created.
			DishClassList frmDishClassList=new DishClassList();
			frmDishClassList.Show();
			this.Close();
		}
	}
}
