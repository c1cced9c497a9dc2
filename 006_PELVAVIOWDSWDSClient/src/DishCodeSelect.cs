/*
 * Lets the user pick a dish by typing its numeric code on an on-screen keypad. Each digit press or
 * backspace updates the read-only code box and calls SetcbDish, which selects the first dish whose
 * DishCode starts with the typed digits in the combo box bound to CData.DishArray. Confirm finds
 * the selected dish's row in CData.DataTableDish by name, copies it into the shared CData.DishObj
 * and opens DishDetail modally. The radio buttons and return button replace this form with another
 * selection or table form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsCE.Forms;
using PELVAVIO.WDS.WDSClient.WDSWebService;

namespace PELVAVIO.WDS.WDSClient
{
	/// <summary>
	/// DishCodeSelect 的摘要说明。
	/// </summary>
	public class DishCodeSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pic_Confirm;
		private System.Windows.Forms.PictureBox pic_Return;
		private System.Windows.Forms.RadioButton rdo_Class;
		private System.Windows.Forms.RadioButton rdo_Code;
		private System.Windows.Forms.RadioButton rdo_Name;
		private System.Windows.Forms.PictureBox pic_Title;
		/// <summary>
		/// Read-only, so only the keypad handlers change the typed code.
		/// </summary>
		private System.Windows.Forms.TextBox txt_Code;
		private System.Windows.Forms.PictureBox pic_Lit;
		private System.Windows.Forms.PictureBox pic_1;
		private System.Windows.Forms.PictureBox pic_2;
		private System.Windows.Forms.PictureBox pic_3;
		private System.Windows.Forms.PictureBox pic_4;
		private System.Windows.Forms.PictureBox pic_5;
		private System.Windows.Forms.PictureBox pic_6;
		private System.Windows.Forms.PictureBox pic_7;
		private System.Windows.Forms.PictureBox pic_8;
		private System.Windows.Forms.PictureBox pic_9;
		private System.Windows.Forms.PictureBox pic_Clear;
		private System.Windows.Forms.PictureBox pic_0;
		private System.Windows.Forms.PictureBox pic_Back;
		private System.Windows.Forms.PictureBox pic_Buttom;
		/// <summary>
		/// SetcbDish uses item index i as a row index into CData.DataTableDish, so its items must
		/// stay in the same order as the table rows.
		/// </summary>
		private System.Windows.Forms.ComboBox cb_Dish;

		public DishCodeSelect()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		void SetcbDish()
		{
			// If the code box is empty, length is 0 and every code passes the prefix test, so the
			// first item is selected.
			int length = this.txt_Code.Text.Trim().Length;
			int curIndex = 0;
			for(int i=0; i<cb_Dish.Items.Count; i++)
			{
				// The length test makes sure the code has at least as many characters as were
				// typed, so Substring cannot go past its end. Example: typed "12" with codes "105"
				// and "123": row 0 compares "10" and does not match, while row 1 compares "12" and
				// is selected.
				if(CData.DataTableDish.Rows[i]["DishCode"].ToString().Length >(length-1) && 
					CData.DataTableDish.Rows[i]["DishCode"].ToString().Substring(0, length) == this.txt_Code.Text.Trim())
				{
					cb_Dish.SelectedIndex = i;
					break;
				}
				else
				{
					// curIndex counts rows that did not match. It reaches Items.Count only when
					// the loop ends without a break.
					curIndex +=1;
				}
			}

			// When nothing matches, the user is warned, the code is cleared and the first dish is
			// selected.
			if(curIndex == cb_Dish.Items.Count)
			{
				MessageBox.Show("没有您需要的菜品，请重新选择！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				this.txt_Code.Text = "";
				cb_Dish.SelectedIndex = 0;
			}
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DishCodeSelect));
			this.pic_Confirm = new System.Windows.Forms.PictureBox();
			this.cb_Dish = new System.Windows.Forms.ComboBox();
			this.pic_Lit = new System.Windows.Forms.PictureBox();
			this.pic_Return = new System.Windows.Forms.PictureBox();
			this.rdo_Class = new System.Windows.Forms.RadioButton();
			this.rdo_Code = new System.Windows.Forms.RadioButton();
			this.rdo_Name = new System.Windows.Forms.RadioButton();
			this.pic_Title = new System.Windows.Forms.PictureBox();
			this.pic_1 = new System.Windows.Forms.PictureBox();
			this.pic_2 = new System.Windows.Forms.PictureBox();
			this.pic_3 = new System.Windows.Forms.PictureBox();
			this.pic_4 = new System.Windows.Forms.PictureBox();
			this.pic_5 = new System.Windows.Forms.PictureBox();
			this.pic_6 = new System.Windows.Forms.PictureBox();
			this.pic_7 = new System.Windows.Forms.PictureBox();
			this.pic_8 = new System.Windows.Forms.PictureBox();
			this.pic_9 = new System.Windows.Forms.PictureBox();
			this.pic_Clear = new System.Windows.Forms.PictureBox();
			this.pic_0 = new System.Windows.Forms.PictureBox();
			this.pic_Back = new System.Windows.Forms.PictureBox();
			this.txt_Code = new System.Windows.Forms.TextBox();
			this.pic_Buttom = new System.Windows.Forms.PictureBox();
			// 
			// pic_Confirm
			// 
			this.pic_Confirm.Image = ((System.Drawing.Image)(resources.GetObject("pic_Confirm.Image")));
			this.pic_Confirm.Location = new System.Drawing.Point(195, 40);
			this.pic_Confirm.Size = new System.Drawing.Size(45, 30);
			this.pic_Confirm.Click += new System.EventHandler(this.pic_Confirm_Click);
			// 
			// cb_Dish
			// 
			this.cb_Dish.Location = new System.Drawing.Point(25, 45);
			this.cb_Dish.Size = new System.Drawing.Size(165, 20);
			// 
			// pic_Lit
			// 
			this.pic_Lit.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit.Image")));
			this.pic_Lit.Location = new System.Drawing.Point(5, 50);
			this.pic_Lit.Size = new System.Drawing.Size(16, 16);
			// 
			// pic_Return
			// 
			this.pic_Return.Image = ((System.Drawing.Image)(resources.GetObject("pic_Return.Image")));
			this.pic_Return.Location = new System.Drawing.Point(195, 10);
			this.pic_Return.Size = new System.Drawing.Size(45, 30);
			this.pic_Return.Click += new System.EventHandler(this.pic_Return_Click);
			// 
			// rdo_Class
			// 
			this.rdo_Class.Location = new System.Drawing.Point(95, 15);
			this.rdo_Class.Size = new System.Drawing.Size(35, 20);
			this.rdo_Class.Text = "类";
			this.rdo_Class.CheckedChanged += new System.EventHandler(this.rdo_Class_CheckedChanged);
			// 
			// rdo_Code
			// 
			this.rdo_Code.Checked = true;
			this.rdo_Code.Location = new System.Drawing.Point(55, 15);
			this.rdo_Code.Size = new System.Drawing.Size(35, 20);
			this.rdo_Code.Text = "号";
			// 
			// rdo_Name
			// 
			this.rdo_Name.Location = new System.Drawing.Point(10, 15);
			this.rdo_Name.Size = new System.Drawing.Size(35, 20);
			this.rdo_Name.Text = "拼";
			this.rdo_Name.CheckedChanged += new System.EventHandler(this.rdo_Name_CheckedChanged);
			// 
			// pic_Title
			// 
			this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
			this.pic_Title.Size = new System.Drawing.Size(240, 10);
			// 
			// pic_1
			// 
			this.pic_1.Image = ((System.Drawing.Image)(resources.GetObject("pic_1.Image")));
			this.pic_1.Location = new System.Drawing.Point(45, 105);
			this.pic_1.Size = new System.Drawing.Size(30, 30);
			this.pic_1.Click += new System.EventHandler(this.pic_1_Click);
			// 
			// pic_2
			// 
			this.pic_2.Image = ((System.Drawing.Image)(resources.GetObject("pic_2.Image")));
			this.pic_2.Location = new System.Drawing.Point(105, 105);
			this.pic_2.Size = new System.Drawing.Size(30, 30);
			this.pic_2.Click += new System.EventHandler(this.pic_2_Click);
			// 
			// pic_3
			// 
			this.pic_3.Image = ((System.Drawing.Image)(resources.GetObject("pic_3.Image")));
			this.pic_3.Location = new System.Drawing.Point(165, 105);
			this.pic_3.Size = new System.Drawing.Size(30, 30);
			this.pic_3.Click += new System.EventHandler(this.pic_3_Click);
			// 
			// pic_4
			// 
			this.pic_4.Image = ((System.Drawing.Image)(resources.GetObject("pic_4.Image")));
			this.pic_4.Location = new System.Drawing.Point(45, 150);
			this.pic_4.Size = new System.Drawing.Size(30, 30);
			this.pic_4.Click += new System.EventHandler(this.pic_4_Click);
			// 
			// pic_5
			// 
			this.pic_5.Image = ((System.Drawing.Image)(resources.GetObject("pic_5.Image")));
			this.pic_5.Location = new System.Drawing.Point(105, 150);
			this.pic_5.Size = new System.Drawing.Size(30, 30);
			this.pic_5.Click += new System.EventHandler(this.pic_5_Click);
			// 
			// pic_6
			// 
			this.pic_6.Image = ((System.Drawing.Image)(resources.GetObject("pic_6.Image")));
			this.pic_6.Location = new System.Drawing.Point(165, 150);
			this.pic_6.Size = new System.Drawing.Size(30, 30);
			this.pic_6.Click += new System.EventHandler(this.pic_6_Click);
			// 
			// pic_7
			// 
			this.pic_7.Image = ((System.Drawing.Image)(resources.GetObject("pic_7.Image")));
			this.pic_7.Location = new System.Drawing.Point(45, 195);
			this.pic_7.Size = new System.Drawing.Size(30, 30);
			this.pic_7.Click += new System.EventHandler(this.pic_7_Click);
			// 
			// pic_8
			// 
			this.pic_8.Image = ((System.Drawing.Image)(resources.GetObject("pic_8.Image")));
			this.pic_8.Location = new System.Drawing.Point(105, 195);
			this.pic_8.Size = new System.Drawing.Size(30, 30);
			this.pic_8.Click += new System.EventHandler(this.pic_8_Click);
			// 
			// pic_9
			// 
			this.pic_9.Image = ((System.Drawing.Image)(resources.GetObject("pic_9.Image")));
			this.pic_9.Location = new System.Drawing.Point(165, 195);
			this.pic_9.Size = new System.Drawing.Size(30, 30);
			this.pic_9.Click += new System.EventHandler(this.pic_9_Click);
			// 
			// pic_Clear
			// 
			this.pic_Clear.Image = ((System.Drawing.Image)(resources.GetObject("pic_Clear.Image")));
			this.pic_Clear.Location = new System.Drawing.Point(45, 240);
			this.pic_Clear.Size = new System.Drawing.Size(30, 30);
			this.pic_Clear.Click += new System.EventHandler(this.pic_Clear_Click);
			// 
			// pic_0
			// 
			this.pic_0.Image = ((System.Drawing.Image)(resources.GetObject("pic_0.Image")));
			this.pic_0.Location = new System.Drawing.Point(105, 240);
			this.pic_0.Size = new System.Drawing.Size(30, 30);
			this.pic_0.Click += new System.EventHandler(this.pic_0_Click);
			// 
			// pic_Back
			// 
			this.pic_Back.Image = ((System.Drawing.Image)(resources.GetObject("pic_Back.Image")));
			this.pic_Back.Location = new System.Drawing.Point(165, 240);
			this.pic_Back.Size = new System.Drawing.Size(30, 30);
			this.pic_Back.Click += new System.EventHandler(this.pic_Back_Click);
			// 
			// txt_Code
			// 
			this.txt_Code.Location = new System.Drawing.Point(25, 70);
			this.txt_Code.ReadOnly = true;
			this.txt_Code.Size = new System.Drawing.Size(90, 21);
			this.txt_Code.Text = "";
			// 
			// pic_Buttom
			// 
			this.pic_Buttom.Image = ((System.Drawing.Image)(resources.GetObject("pic_Buttom.Image")));
			this.pic_Buttom.Location = new System.Drawing.Point(0, 285);
			this.pic_Buttom.Size = new System.Drawing.Size(240, 10);
			// 
			// DishCodeSelect
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.ControlBox = false;
			this.Controls.Add(this.txt_Code);
			this.Controls.Add(this.pic_1);
			this.Controls.Add(this.pic_Confirm);
			this.Controls.Add(this.cb_Dish);
			this.Controls.Add(this.pic_Lit);
			this.Controls.Add(this.pic_Return);
			this.Controls.Add(this.rdo_Class);
			this.Controls.Add(this.rdo_Code);
			this.Controls.Add(this.rdo_Name);
			this.Controls.Add(this.pic_Title);
			this.Controls.Add(this.pic_2);
			this.Controls.Add(this.pic_3);
			this.Controls.Add(this.pic_4);
			this.Controls.Add(this.pic_5);
			this.Controls.Add(this.pic_6);
			this.Controls.Add(this.pic_7);
			this.Controls.Add(this.pic_8);
			this.Controls.Add(this.pic_9);
			this.Controls.Add(this.pic_Clear);
			this.Controls.Add(this.pic_0);
			this.Controls.Add(this.pic_Back);
			this.Controls.Add(this.pic_Buttom);
			this.Text = "恒弈无线餐饮";
			this.Load += new System.EventHandler(this.DishCodeSelect_Load);

		}
		#endregion

		private void rdo_Name_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires both when this button is checked and when it is unchecked, so
			// only the checked case switches forms.
			if(rdo_Name.Checked)
			{
				DishNameSelect frm = new DishNameSelect();
				frm.Show();
				this.Close();
			}
		}

		private void rdo_Class_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdo_Class.Checked)
			{
				DishClassList frm = new DishClassList();
				frm.Show();
				this.Close();
			}
		}

		private void DishCodeSelect_Load(object sender, System.EventArgs e)
		{
			// Binding happens on Load, so SetcbDish only has items to search after the form is
			// shown.
			cb_Dish.DataSource = CData.DishArray;
		}

		private void pic_Return_Click(object sender, System.EventArgs e)
		{
			TableDetail frm = new TableDetail();
			frm.Show();
			this.Close();
		}

		private void pic_1_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "1";
			SetcbDish();
		}

		private void pic_2_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "2";
			SetcbDish();
		}

		private void pic_3_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "3";
			SetcbDish();
		}

		private void pic_4_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "4";
			SetcbDish();
		}

		private void pic_5_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "5";
			SetcbDish();
		}

		private void pic_6_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "6";
			SetcbDish();
		}

		private void pic_7_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "7";
			SetcbDish();
		}

		private void pic_8_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "8";
			SetcbDish();
		}

		private void pic_9_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "9";
			SetcbDish();
		}

		private void pic_0_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = this.txt_Code.Text + "0";
			SetcbDish();
		}

		private void pic_Back_Click(object sender, System.EventArgs e)
		{
			if(this.txt_Code.Text.Length > 0)
			{
				this.txt_Code.Text = this.txt_Code.Text.Substring(0, this.txt_Code.Text.Length - 1);
			}
			// Still runs on an empty box, which selects the first dish again.
			SetcbDish();
		}

		private void pic_Clear_Click(object sender, System.EventArgs e)
		{
			this.txt_Code.Text = "";
			// Resets the selection directly without searching.
			cb_Dish.SelectedIndex = 0;
		}

		private void pic_Confirm_Click(object sender, System.EventArgs e)
		{
			GetDishDetail();
			// ShowDialog in GetDishDetail blocks until DishDetail closes, so the code is cleared
			// only after that.
			this.txt_Code.Text = "";
		}

		#region	"更新菜品"

		private void GetDishDetail()
		{
			// Quotes in the name are doubled to escape them in the filter expression, because an
			// unescaped quote would end the string. If no row matches, nothing is filled and no
			// dialog opens.
			DataRow[] dr = CData.DataTableDish.Select("DishName='" + cb_Dish.Text.Trim().Replace("'", "''") + "'");
			if(dr.Length>0)
			{
				CData.DishObj.DishID = Convert.ToInt32(dr[0]["DishID"]);
				CData.DishObj.DishName = dr[0]["DishName"].ToString();
				CData.DishObj.DishPrice = Convert.ToDecimal(dr[0]["DishPrice"]);
				// New class and status objects are created here before their IDs are set.
				CData.DishObj.DishClass = new structDishClass();
				CData.DishObj.DishClass.DishClassID = Convert.ToInt32(dr[0]["DishClassID"]);
				CData.DishObj.DishStatus = new structDishStatus();
				CData.DishObj.DishStatus.DishStatusID = Convert.ToInt32(dr[0]["DishStatusID"]);

				DishDetail frm = new DishDetail();
				frm.ShowDialog();
			}
		}

		private void GetDishDetailCallback(IAsyncResult IAsyncResultObj)
		{
		}
	
		#endregion
	}
}
