/*
 * Shows the tables of one dining area as a paged grid of icons and lets the user pick one. The
 * area combo box, the free/all radio buttons and the page arrows each update the shared paging and
 * filter fields, then call BindTable to rebuild the panel. BindTable filters CData.DataTableTable
 * into a view and lays out one icon and one name label per row. SetPage only runs after a page
 * arrow has been clicked. Clicking an icon stores its TableID in CData.TableObj, opens TableDetail
 * and disposes this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace PELVAVIO.WDS.WDSClient
{
	internal enum enumTableAction
	{
		Null = 0,
		Translate = 1,
		Order = 2,
	}

	public class TableList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pic_Cubby;
		private System.Windows.Forms.PictureBox pic_CubbyFull;
		private System.Windows.Forms.PictureBox pic_Hall;
		private System.Windows.Forms.PictureBox pic_HallFull;
		private System.Windows.Forms.Panel panel_Table;
		private System.Windows.Forms.RadioButton rdo_Free;
		private System.Windows.Forms.RadioButton rdo_All;
		private System.Windows.Forms.PictureBox pic_Pre;
		private System.Windows.Forms.PictureBox pic_Next;
		private System.Windows.Forms.ComboBox cb_UserArea;
		private System.Windows.Forms.Label lbl_NowPage;

		/// <summary>
		/// Stays false until TableList_Load finishes, so the combo box's index changes during data
		/// binding do not rebind early.
		/// </summary>
		private bool m_LoadOver = false;
		private bool m_ReadDataBase = true;
		private bool m_ChangePage = false;
		private int m_nNowPage = 0;
		private int m_nTotalPage = 0;
		/// <summary>
		/// Set to the table's DefaultView, a single instance shared with any other code that reads
		/// that view, so the RowFilter set here applies there too.
		/// </summary>
		private System.Data.DataView m_DataViewTable = new DataView();
		private WDSWebService.enumTableStatus m_TableStatus = WDSWebService.enumTableStatus.All;
		private System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TableList));

		public TableList()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region 绑定

		private void BindTable()
		{
			CLink obj = new CLink();//链接对象

			if (m_ReadDataBase)
			{
				m_DataViewTable = CData.DataTableTable.DefaultView;
				m_DataViewTable.RowFilter = "AreaID=" + CData.NowArea.ToString();
				if (m_TableStatus != WDSWebService.enumTableStatus.All)
					m_DataViewTable.RowFilter += " AND TableStatusID=" + Convert.ToInt32(m_TableStatus).ToString();

				// Rounds the page count up. With 10 rows and a page size of 9, (10-1)/9+1 = 2.
				// With 0 rows, -1/9 truncates to 0, which gives 1 page.
				m_nTotalPage = (m_DataViewTable.Count - 1) / CClientDeclare.TableCount + 1;
				panel_Table.Controls.Clear();
			}
			if (m_ChangePage)
			{
				SetPage();
				panel_Table.Controls.Clear();
			}
			lbl_NowPage.Text = Convert.ToString(m_nNowPage + 1);//页码


			for (int i = 0; i < CClientDeclare.TableCount; i++)//每页桌数
			{
				int nIndex = CClientDeclare.TableCount * m_nNowPage + i;
				// The last page can be partial, so stop at the first index past the filtered rows.
				if (nIndex > m_DataViewTable.Count - 1)
					return;

				PictureBox tempBox = new PictureBox();//绑定图片
				if (Convert.ToInt32(m_DataViewTable[nIndex]["TableTypeID"]) == Convert.ToInt32(WDSWebService.enumTableType.Hall))//大厅
				{
					if (Convert.ToInt32(m_DataViewTable[nIndex]["TableStatusID"]) == Convert.ToInt32(WDSWebService.enumTableStatus.Full))//满桌
						tempBox.Image = (Image)resources.GetObject("pic_HallFull.Image");
					else
						tempBox.Image = (Image)resources.GetObject("pic_Hall.Image");
				}
				else                                                                                                                  //包厢
				{
					if (Convert.ToInt32(m_DataViewTable[nIndex]["TableStatusID"]) == Convert.ToInt32(WDSWebService.enumTableStatus.Full))//满桌
						tempBox.Image = (Image)resources.GetObject("pic_CubbyFull.Image");
					else
						tempBox.Image = (Image)resources.GetObject("pic_Cubby.Image");
				}
				tempBox.Size = new Size(50, 45);
				panel_Table.Controls.Add(tempBox);

				// Three columns 80 px apart and rows 65 px apart. For i=4 the icon is at (90,75)
				// and its label at (85,120).
				int x = i % 3 * 80 + 10;
				int y = i / 3 * 65 + 10;

				tempBox.Location = new System.Drawing.Point(x, y);
				// The TableID is kept in the icon's Text because TempBox_Click reads it back from
				// there.
				tempBox.Text = m_DataViewTable[nIndex]["TableID"].ToString();
				tempBox.Click += new EventHandler(TempBox_Click);


				Label labContent = new Label();
				x = i % 3 * 80 + 5;
				y = i / 3 * 65 + 55;

				labContent.Text = m_DataViewTable[nIndex]["TableName"].ToString();
				// Adds one space to each side per pass until the text reaches at least 10
				// characters, centring it. "AB" takes 4 passes and ends at 10 characters.
				while (labContent.Text.Length < 10)
				{
					labContent.Text = " " + labContent.Text + " ";
				}
				labContent.Location = new System.Drawing.Point(x, y);
				labContent.ForeColor = Color.White;
				labContent.Size = new System.Drawing.Size(80, 15);
				panel_Table.Controls.Add(labContent);
			}
		}
		/// <summary>
		/// 设置翻页按钮的可用性
		/// </summary>
		private void SetPage()
		{
			//设置可用性
			pic_Pre.Enabled = true;
			pic_Next.Enabled = true;

			// Pre is disabled on the first page and Next on the last, so a single page disables
			// both.
			if (m_nNowPage == 0)//首页
				pic_Pre.Enabled = false;

			if (m_nNowPage == m_nTotalPage - 1)//末页
				pic_Next.Enabled = false;

			//只有一页时
			if (m_nTotalPage == 1)
			{
				pic_Pre.Visible = false;
				pic_Next.Visible = false;
				lbl_NowPage.Visible = false;
			}
			else
			{
				pic_Pre.Visible = true;
				pic_Next.Visible = true;
				lbl_NowPage.Visible = true;
			}
		}
		#endregion

		#region 窗体自动生成器生成
		//窗体自动生成器生成
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(TableList));
			this.rdo_Free = new System.Windows.Forms.RadioButton();
			this.rdo_All = new System.Windows.Forms.RadioButton();
			this.panel_Table = new System.Windows.Forms.Panel();
			this.pic_Cubby = new System.Windows.Forms.PictureBox();
			this.pic_CubbyFull = new System.Windows.Forms.PictureBox();
			this.pic_Hall = new System.Windows.Forms.PictureBox();
			this.pic_HallFull = new System.Windows.Forms.PictureBox();
			this.pic_Pre = new System.Windows.Forms.PictureBox();
			this.pic_Next = new System.Windows.Forms.PictureBox();
			this.lbl_NowPage = new System.Windows.Forms.Label();
			this.cb_UserArea = new System.Windows.Forms.ComboBox();

			// 
			// rdo_Free
			// 
			this.rdo_Free.Checked = true;
			this.rdo_Free.Location = new System.Drawing.Point(80, 0);
			this.rdo_Free.Size = new System.Drawing.Size(50, 20);
			this.rdo_Free.Text = "空位";
			this.rdo_Free.CheckedChanged += new System.EventHandler(this.rdo_Free_CheckedChanged);
			// 
			// rdo_All
			// 
			this.rdo_All.Location = new System.Drawing.Point(125, 0);
			this.rdo_All.Size = new System.Drawing.Size(50, 20);
			this.rdo_All.Text = "全显";
			this.rdo_All.CheckedChanged += new System.EventHandler(this.rdo_All_CheckedChanged);
			// 
			// panel_Table
			// 
			this.panel_Table.BackColor = System.Drawing.Color.Gray;
			this.panel_Table.Location = new System.Drawing.Point(0, 20);
			this.panel_Table.Size = new System.Drawing.Size(240, 275);
			// 
			// pic_Cubby
			// 
			this.pic_Cubby.Image = (Image)resources.GetObject("pic_Cubby.Image");
			this.pic_Cubby.Location = new System.Drawing.Point(5, 35);
			this.pic_Cubby.Size = new System.Drawing.Size(52, 45);
			this.pic_Cubby.Visible = false;
			// 
			// pic_CubbyFull
			// 
			this.pic_CubbyFull.Image = (Image)resources.GetObject("pic_CubbyFull.Image");
			this.pic_CubbyFull.Location = new System.Drawing.Point(60, 35);
			this.pic_CubbyFull.Size = new System.Drawing.Size(52, 45);
			this.pic_CubbyFull.Visible = false;
			// 
			// pic_Hall
			// 
			this.pic_Hall.Image = (Image)resources.GetObject("pic_Hall.Image");
			this.pic_Hall.Location = new System.Drawing.Point(115, 35);
			this.pic_Hall.Size = new System.Drawing.Size(52, 45);
			this.pic_Hall.Visible = false;
			// 
			// pic_HallFull
			// 
			this.pic_HallFull.Image = (Image)resources.GetObject("pic_HallFull.Image");
			this.pic_HallFull.Location = new System.Drawing.Point(170, 35);
			this.pic_HallFull.Size = new System.Drawing.Size(52, 45);
			this.pic_HallFull.Visible = false;
			// 
			// pic_Pre
			// 
			this.pic_Pre.Image = (Image)resources.GetObject("pic_Pre.Image");
			this.pic_Pre.Location = new System.Drawing.Point(175, 0);
			this.pic_Pre.Size = new System.Drawing.Size(20, 20);
			this.pic_Pre.Click += new System.EventHandler(this.pic_Pre_Click);
			// 
			// pic_Next
			// 
			this.pic_Next.Image = (Image)resources.GetObject("pic_Next.Image");
			this.pic_Next.Location = new System.Drawing.Point(215, 0);
			this.pic_Next.Size = new System.Drawing.Size(20, 20);
			this.pic_Next.Click += new System.EventHandler(this.pic_Next_Click);
			// 
			// lbl_NowPage
			// 
			this.lbl_NowPage.Location = new System.Drawing.Point(195, 5);
			this.lbl_NowPage.Size = new System.Drawing.Size(20, 15);
			this.lbl_NowPage.Text = "10";
			this.lbl_NowPage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// cb_UserArea
			// 
			this.cb_UserArea.Location = new System.Drawing.Point(5, 0);
			this.cb_UserArea.Size = new System.Drawing.Size(70, 20);
			this.cb_UserArea.SelectedIndexChanged += new System.EventHandler(this.cb_UserArea_SelectedIndexChanged);
			// 
			// TableList
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.Controls.Add(this.panel_Table);
			this.Controls.Add(this.cb_UserArea);
			this.Controls.Add(this.pic_Cubby);
			this.Controls.Add(this.rdo_All);
			this.Controls.Add(this.rdo_Free);
			this.Controls.Add(this.pic_CubbyFull);
			this.Controls.Add(this.pic_Hall);
			this.Controls.Add(this.pic_HallFull);
			this.Controls.Add(this.pic_Pre);
			this.Controls.Add(this.pic_Next);
			this.Controls.Add(this.lbl_NowPage);
			this.Text = "示例无线餐饮";
			this.Load += new System.EventHandler(this.TableList_Load);
		}
		#endregion

		#region 事件


		private void TableList_Load(object sender, EventArgs e)
		{
			// Matches rdo_Free, which the designer starts checked.
			m_TableStatus = WDSWebService.enumTableStatus.Free;
			cb_UserArea.DataSource = CData.DataTableArea;
			cb_UserArea.DisplayMember = "AreaName";
			cb_UserArea.ValueMember = "AreaID";

			// If no area is chosen yet, the first area row is used, so the area table needs at
			// least one row.
			if (CData.NowArea != 0)
			{
				for (int i = 0; i < CData.DataTableArea.Rows.Count; i++)
				{
					if (Convert.ToInt32(CData.DataTableArea.Rows[i]["AreaID"]) == CData.NowArea)
					{
						cb_UserArea.SelectedIndex = i;
						break;
					}
				}
			}
			else
			{
				CData.NowArea = Convert.ToInt32(CData.DataTableArea.Rows[0]["AreaID"]);
			}

			BindTable();
			m_LoadOver = true;
		}

		private void TempBox_Click(object sender, EventArgs e)
		{
			// Trim is needed because the Text holds the TableID set in BindTable.
			CData.TableObj.TableID = Convert.ToInt32(((PictureBox)sender).Text.Trim());

			TableDetail tableDetail = new TableDetail();
			tableDetail.Show();
			// The form is disposed after the detail form is shown, and this list is not kept.
			base.Dispose();
		}


		private void rdo_All_CheckedChanged(object sender, EventArgs e)
		{
			// Switching radio buttons raises CheckedChanged on both, so only the newly checked one
			// rebinds. Its handler also resets to the first page.
			if (rdo_All.Checked)
			{
				m_ReadDataBase = true;
				m_nNowPage = 0;
				m_TableStatus = WDSWebService.enumTableStatus.All;
				BindTable();
			}
		}

		private void rdo_Free_CheckedChanged(object sender, EventArgs e)
		{
			if (rdo_Free.Checked)
			{
				m_ReadDataBase = true;
				m_nNowPage = 0;
				m_TableStatus = WDSWebService.enumTableStatus.Free;
				BindTable();
			}
		}

		private void pic_Pre_Click(object sender, EventArgs e)
		{
			if (m_nNowPage != 0)
			{
				m_nNowPage--;
				m_ChangePage = true;
				BindTable();
			}
		}

		private void pic_Next_Click(object sender, EventArgs e)
		{
			// Guards against moving past the last page computed by BindTable.
			if (m_nNowPage < m_nTotalPage - 1)
			{
				m_nNowPage++;
				m_ChangePage = true;
				BindTable();
			}
		}

		private void cb_UserArea_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_LoadOver)
			{
				for (int i = 0; i < CData.DataTableArea.Rows.Count; i++)
				{
					// Matches by displayed name rather than SelectedValue. If two areas share a
					// name, the first one wins, and if none matches, NowArea is unchanged.
					if (CData.DataTableArea.Rows[i]["AreaName"].ToString() == cb_UserArea.Text)
					{
						CData.NowArea = Convert.ToInt32(CData.DataTableArea.Rows[i]["AreaID"]);
						break;
					}
				}
				m_nNowPage = 0;
				BindTable();
			}
		}

		#endregion
	}
}
