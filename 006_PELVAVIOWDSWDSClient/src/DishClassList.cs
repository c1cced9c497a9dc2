/*
 * Shows the top-level dish classes (rows whose ParentID is -1) as a paged grid of picture tiles
 * with name labels, four per row and CClientDeclare.ClassCount per page. The Load handler builds
 * the first page. The previous and next pictures change m_nNowPage and rebuild the grid through
 * LoadTopClass, which also runs SetPage and clears the panel once m_ChangePage is set. Clicking a
 * tile opens DishClassSelect for that class ID and closes this form. The 号 and 拼 radio buttons
 * switch to the code and name search forms the same way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace PELVAVIO.WDS.WDSClient
{
	//Windows CE菜式类别列表类
	//在排菜获取菜列表阶段进入菜式类别列表界面时,此类被创建
	//完成与菜式类别列表界面相关的数据处理
	public class DishClassList : System.Windows.Forms.Form
	{
		//定义界面中各个元件
		private System.Windows.Forms.PictureBox pic_Title;
		private System.Windows.Forms.PictureBox pic_Button;
		private System.Windows.Forms.PictureBox pic_TopClass;
		private System.Windows.Forms.RadioButton rdo_Class;
		private System.Windows.Forms.RadioButton rdo_Code;
		private System.Windows.Forms.RadioButton rdo_Name;
		private System.Windows.Forms.PictureBox pic_Pre;
		private System.Windows.Forms.PictureBox pic_Next;
		private System.Windows.Forms.Label lbl_NowPage;
		private System.Windows.Forms.Panel panel_DishClass;
		/// <summary>
		/// Set true on the first page change and never reset. Until then LoadTopClass skips SetPage
		/// and the panel clear, so on first load the page controls keep their designer state.
		/// </summary>
		private bool m_ChangePage=false;
		private	int m_nNowPage=0;//当前页面数量
		private int m_nTotalPage=0;//页面总数量
		ResourceManager resources=new ResourceManager(typeof(DishClassList));

		//构造函数
		public DishClassList()
		{
			InitializeComponent();
		}

		//类的释放
		protected override void Dispose(bool disposing )
		{
			base.Dispose(disposing);
		}

		//设置页面控制
		private void SetPage()
		{
			pic_Pre.Enabled=true;
			pic_Next.Enabled=true;

			// Both checks can hit on one page: with a single page, index 0 is also the last, so
			// both arrows are disabled and then hidden below.
			if(m_nNowPage==0)
			{
				pic_Pre.Enabled=false;
			}
			if(m_nNowPage==m_nTotalPage-1)
			{
				pic_Next.Enabled=false;
			}

			if(m_nTotalPage==1)
			{
				pic_Pre.Visible=false;
				pic_Next.Visible=false;
				lbl_NowPage.Visible=false;
			}
			else
			{
				pic_Pre.Visible=true;
				pic_Next.Visible=true;
				lbl_NowPage.Visible=true;
			}
		}
		private void InitializeComponent()
		{
			ResourceManager resources=new ResourceManager(typeof(DishClassList));
			this.pic_Title = new System.Windows.Forms.PictureBox();
			this.panel_DishClass = new System.Windows.Forms.Panel();
			this.pic_Button = new System.Windows.Forms.PictureBox();
			this.pic_TopClass = new System.Windows.Forms.PictureBox();
			this.rdo_Class = new System.Windows.Forms.RadioButton();
			this.rdo_Code = new System.Windows.Forms.RadioButton();
			this.rdo_Name = new System.Windows.Forms.RadioButton();
			this.pic_Pre = new System.Windows.Forms.PictureBox();
			this.pic_Next = new System.Windows.Forms.PictureBox();
			this.lbl_NowPage = new System.Windows.Forms.Label();
			// 
			// pic_Title
			// 
			this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
			this.pic_Title.Size = new System.Drawing.Size(240, 8);
			// 
			// panel_DishClass
			// 
			this.panel_DishClass.BackColor = System.Drawing.Color.Gray;
			this.panel_DishClass.Location = new System.Drawing.Point(0, 30);
			this.panel_DishClass.Size = new System.Drawing.Size(240, 255);
			// 
			// pic_Button
			// 
			this.pic_Button.Image = ((System.Drawing.Image)(resources.GetObject("pic_Button.Image")));
			this.pic_Button.Location = new System.Drawing.Point(0, 288);
			this.pic_Button.Size = new System.Drawing.Size(240, 8);
			// 
			// pic_TopClass
			// 
			this.pic_TopClass.Image = ((System.Drawing.Image)(resources.GetObject("pic_TopClass.Image")));
			this.pic_TopClass.Location = new System.Drawing.Point(115, 40);
			this.pic_TopClass.Size = new System.Drawing.Size(30, 30);
			// 
			// rdo_Class
			// 
			this.rdo_Class.Checked = true;
			this.rdo_Class.Location = new System.Drawing.Point(95, 10);
			this.rdo_Class.Size = new System.Drawing.Size(35, 20);
			this.rdo_Class.Text = "类";
			// 
			// rdo_Code
			// 
			this.rdo_Code.Location = new System.Drawing.Point(50, 10);
			this.rdo_Code.Size = new System.Drawing.Size(35, 20);
			this.rdo_Code.Text = "号";
			this.rdo_Code.CheckedChanged += new System.EventHandler(this.rdo_Code_CheckedChanged);
			// 
			// rdo_Name
			// 
			this.rdo_Name.Location = new System.Drawing.Point(5, 10);
			this.rdo_Name.Size = new System.Drawing.Size(35, 20);
			this.rdo_Name.Text = "拼";
			this.rdo_Name.CheckedChanged += new System.EventHandler(this.rdo_Name_CheckedChanged);
			// 
			// pic_Pre
			// 
			this.pic_Pre.Image = ((System.Drawing.Image)(resources.GetObject("pic_Pre.Image")));
			this.pic_Pre.Location = new System.Drawing.Point(175, 10);
			this.pic_Pre.Size = new System.Drawing.Size(20, 20);
			this.pic_Pre.Click += new System.EventHandler(this.pic_Pre_Click);
			// 
			// pic_Next
			// 
			this.pic_Next.Image = ((System.Drawing.Image)(resources.GetObject("pic_Next.Image")));
			this.pic_Next.Location = new System.Drawing.Point(215, 10);
			this.pic_Next.Size = new System.Drawing.Size(20, 20);
			this.pic_Next.Click += new System.EventHandler(this.pic_Next_Click);
			// 
			// lbl_NowPage
			// 
			this.lbl_NowPage.Location = new System.Drawing.Point(195, 10);
			this.lbl_NowPage.Size = new System.Drawing.Size(20, 15);
			this.lbl_NowPage.Text = "10";
			this.lbl_NowPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DishClassList
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.ControlBox = false;
			this.Controls.Add(this.lbl_NowPage);
			this.Controls.Add(this.pic_Pre);
			this.Controls.Add(this.pic_Next);
			this.Controls.Add(this.rdo_Class);
			this.Controls.Add(this.rdo_Code);
			this.Controls.Add(this.rdo_Name);
			this.Controls.Add(this.pic_Button);
			this.Controls.Add(this.pic_Title);
			this.Controls.Add(this.panel_DishClass);
			this.Controls.Add(this.pic_TopClass);
			this.Text = "云帆无线餐饮";
			this.Load += new System.EventHandler(this.DishClassList_Load);

		}

		//当菜式类别列表界面加载的时候执行此方法
		private void DishClassList_Load(object sender, System.EventArgs e)
		{
			LoadTopClass();
		}

		//完成菜式类别列表信息的显示
		private void LoadTopClass()
		{
			//筛选出所有父菜式类别为－1(总菜式类别)的菜式类别
			DataView dvDishClass=CData.DataTableDishClass.DefaultView;
			// DefaultView is one DataView per table, so this filter replaces any filter another
			// form left on it. The page count that follows is integer division plus one: 10 rows
			// with a ClassCount of 8 give 10/8+1 = 2 pages.
			dvDishClass.RowFilter="ParentID = -1";
			//计算页面数量
			m_nTotalPage=dvDishClass.Count/CClientDeclare.ClassCount+1;

			//初始化页面及相关控件的显示状态
			if(m_ChangePage)
			{
				SetPage();
				panel_DishClass.Controls.Clear();
			}
			lbl_NowPage.Text=Convert.ToString(m_nNowPage+1);

			for(int i=0;i<CClientDeclare.ClassCount;i++)
			{
				//根据i循环展现菜式类别(总菜式类别)如果可见菜式类别(总菜式类别)筛选后的数量
				//小于等于i,则完成所有菜式类别(总菜式类别)的展现
				int nIndex=CClientDeclare.ClassCount*m_nNowPage+i;
				// Slot i of the current page reads row ClassCount*m_nNowPage+i, so with ClassCount
				// 8, slot 2 on page index 1 reads row 10. The method returns at the first slot
				// past the last row.
				if(nIndex>dvDishClass.Count-1)
					return;
				
				//创建菜式类别(总菜式类别)图片
				PictureBox pic_TempBox=new PictureBox();
				pic_TempBox.Image=((System.Drawing.Image)(resources.GetObject("pic_TopClass.Image")));
				pic_TempBox.Size=new System.Drawing.Size(30, 30);
				panel_DishClass.Controls.Add(pic_TempBox);
				//调整菜式类别(总菜式类别)图片位置,确保菜式类别(总菜式类别)列表为四列
				int nLocationX,nLocationY;
				// Four 60 px columns and 50 px rows: slot 5 puts its image at (70, 60) and its
				// label at (62, 90), under the image.
				nLocationX=(i%4)*60+10;
				nLocationY=(i/4)*50+10;
				pic_TempBox.Location=new Point(nLocationX, nLocationY);
				//把菜式类别(总菜式类别)ID绑定到菜式类别(总菜式类别)的文本区域
				pic_TempBox.Text=dvDishClass[nIndex]["DishClassID"].ToString();
				//给菜式类别(总菜式类别)的鼠标点击方法赋值
				pic_TempBox.Click+=new EventHandler(TempBox_Click);

				//创建菜式类别(总菜式类别)名称标签
				Label lbl_TempLabel=new Label();
				//把菜式类别(总菜式类别)的名称绑定到标签的文本
				//根据菜式类别(总菜式类别)的名称长短自动调整其长度
				//根据菜式类别(总菜式类别)的名称修改菜式类别(菜总菜式类别)名称标签的位置
				//确保菜式类别(菜总菜式类别)名称标签能与图片居中对齐
				lbl_TempLabel.Text=dvDishClass[nIndex]["DishClassName"].ToString();
				nLocationX=(i%4)*60+2;
				nLocationY=(i/4)*50+40;
				lbl_TempLabel.Location=new Point(nLocationX, nLocationY);
				lbl_TempLabel.ForeColor=System.Drawing.Color.White;
				// Adds one space on each side until the text is at least 8 characters long. A
				// two-character name takes three passes and sits nearer the middle of the 60 px
				// label.
				while(lbl_TempLabel.Text.Length<8)
				{
					lbl_TempLabel.Text=" "+lbl_TempLabel.Text+" ";
				}
				lbl_TempLabel.Size=new System.Drawing.Size(60, 15);
				panel_DishClass.Controls.Add(lbl_TempLabel);				
			}
		}

		//当菜式类别列表界面的图标被点击后,执行该方法
		//完成对菜式类别(凉菜,热菜等)列表及选择确定界面的跳转
		private void TempBox_Click(object sender, System.EventArgs e)
		{
			// The class ID is read back from the tile's Text, where LoadTopClass stored it.
			DishClassSelect frmDishClassSelect=new DishClassSelect();
			frmDishClassSelect.DishClassID=Convert.ToInt32(((PictureBox)sender).Text.Trim());
			frmDishClassSelect.Show();
			this.Close();
		}

		//菜式类别列表界面实现由菜号列表界面的跳转
		private void rdo_Code_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged also fires when the button is unchecked, so only the newly checked
			// state opens the code search form.
			if(this.rdo_Code.Checked)
			{
				DishCodeSelect frmDishCodeSelect=new DishCodeSelect();
				frmDishCodeSelect.Show();
				this.Close();
			}
		}

		//菜式类别列表界面实现由菜拼近列表界面的跳转
		private void rdo_Name_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rdo_Name.Checked)
			{
				DishNameSelect frmDishNameSelect=new DishNameSelect();
				frmDishNameSelect.Show();
				this.Close();
			}
		}

		//菜式类别列表界面实现前一页功能
		private void pic_Pre_Click(object sender, System.EventArgs e)
		{
			if(m_nNowPage!=0)
			{
				m_nNowPage--;
				m_ChangePage = true;
				LoadTopClass();
			}
		}

		//菜式类别列表界面实现后一页功能
		private void pic_Next_Click(object sender, System.EventArgs e)
		{
			// The bound is the m_nTotalPage computed by the last LoadTopClass call.
			if(m_nNowPage<m_nTotalPage-1)
			{
				m_nNowPage++;
				m_ChangePage = true;
				LoadTopClass();
			}
		}
	}
}
