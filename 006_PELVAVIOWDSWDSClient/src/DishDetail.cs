/*
 * Shows one dish from the shared WDSClient.CData state and lets the user add it to the order
 * detail table. On load, the cook-type and taste combos are bound to CData tables, the quantity
 * list is bound, and the dish name and price are copied into labels. A dish whose status is Lack
 * closes the form at once. Confirm builds a row from those controls, so CData.DishObj must be set
 * before the form loads. Focus on the customer-request box turns the input panel on or off and
 * slides the panel up or back by 50 pixels.
 */
namespace PELVAVIO.WDS.WDSClient
{
	using System;
	using System.Data;
	using System.Drawing;

	using System.Windows.Forms;

	using Microsoft.WindowsCE.Forms;


	public class DishDetail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_DishName;
		private System.Windows.Forms.Label lbl_DishNameValue;
		private System.Windows.Forms.Label lbl_Price;
		private System.Windows.Forms.Label lbl_PriceValue;
		private System.Windows.Forms.Label lbl_Count;
		private System.Windows.Forms.Label lbl_CookType;
		private System.Windows.Forms.ComboBox cb_Count;
		private System.Windows.Forms.ComboBox cb_CookType;
		private System.Windows.Forms.PictureBox pic_Title;
		private System.Windows.Forms.PictureBox pic_Lit1;
		private System.Windows.Forms.PictureBox pic_Lit2;
		private System.Windows.Forms.PictureBox pic_lit4;
		private System.Windows.Forms.PictureBox pic_lit3;
		private System.Windows.Forms.PictureBox pic_Confirm;

		private System.Windows.Forms.PictureBox pic_Bottom;
		private System.Windows.Forms.PictureBox pic_Lit5;
		private System.Windows.Forms.Label lbl_CustomerRequire;
		private System.Windows.Forms.TextBox txt_CustomerRequire;
		private System.Windows.Forms.Label lbl_Taste;
		private System.Windows.Forms.ComboBox cb_Taste;
		private System.Windows.Forms.PictureBox pic_Lit6;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.PictureBox pic_Cancel;


		public DishDetail()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DishDetail));
			this.pic_Title = new System.Windows.Forms.PictureBox();
			this.pic_Lit1 = new System.Windows.Forms.PictureBox();
			this.pic_Lit2 = new System.Windows.Forms.PictureBox();
			this.lbl_DishName = new System.Windows.Forms.Label();
			this.lbl_DishNameValue = new System.Windows.Forms.Label();
			this.lbl_Price = new System.Windows.Forms.Label();
			this.lbl_PriceValue = new System.Windows.Forms.Label();
			this.lbl_Count = new System.Windows.Forms.Label();
			this.pic_lit4 = new System.Windows.Forms.PictureBox();
			this.cb_Count = new System.Windows.Forms.ComboBox();
			this.lbl_CookType = new System.Windows.Forms.Label();
			this.pic_lit3 = new System.Windows.Forms.PictureBox();
			this.cb_CookType = new System.Windows.Forms.ComboBox();
			this.pic_Confirm = new System.Windows.Forms.PictureBox();
			this.pic_Cancel = new System.Windows.Forms.PictureBox();
			this.pic_Bottom = new System.Windows.Forms.PictureBox();
			this.pic_Lit5 = new System.Windows.Forms.PictureBox();
			this.lbl_CustomerRequire = new System.Windows.Forms.Label();
			this.txt_CustomerRequire = new System.Windows.Forms.TextBox();
			this.pic_Lit6 = new System.Windows.Forms.PictureBox();
			this.lbl_Taste = new System.Windows.Forms.Label();
			this.cb_Taste = new System.Windows.Forms.ComboBox();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.panel = new System.Windows.Forms.Panel();
			// 
			// pic_Title
			// 
			this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
			this.pic_Title.Size = new System.Drawing.Size(240, 50);
			// 
			// pic_Lit1
			// 
			this.pic_Lit1.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit1.Image")));
			this.pic_Lit1.Location = new System.Drawing.Point(10, 5);
			this.pic_Lit1.Size = new System.Drawing.Size(15, 15);
			// 
			// pic_Lit2
			// 
			this.pic_Lit2.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit2.Image")));
			this.pic_Lit2.Location = new System.Drawing.Point(10, 30);
			this.pic_Lit2.Size = new System.Drawing.Size(15, 15);
			// 
			// lbl_DishName
			// 
			this.lbl_DishName.Location = new System.Drawing.Point(30, 5);
			this.lbl_DishName.Size = new System.Drawing.Size(70, 15);
			this.lbl_DishName.Text = "菜　　名：";
			// 
			// lbl_DishNameValue
			// 
			this.lbl_DishNameValue.Location = new System.Drawing.Point(95, 5);
			this.lbl_DishNameValue.Size = new System.Drawing.Size(125, 15);
			// 
			// lbl_Price
			// 
			this.lbl_Price.Location = new System.Drawing.Point(30, 30);
			this.lbl_Price.Size = new System.Drawing.Size(70, 15);
			this.lbl_Price.Text = "价　　格：";
			// 
			// lbl_PriceValue
			// 
			this.lbl_PriceValue.Location = new System.Drawing.Point(95, 30);
			this.lbl_PriceValue.Size = new System.Drawing.Size(125, 15);
			// 
			// lbl_Count
			// 
			this.lbl_Count.Location = new System.Drawing.Point(30, 55);
			this.lbl_Count.Size = new System.Drawing.Size(70, 15);
			this.lbl_Count.Text = "数　　量：";
			// 
			// pic_lit4
			// 
			this.pic_lit4.Image = ((System.Drawing.Image)(resources.GetObject("pic_lit4.Image")));
			this.pic_lit4.Location = new System.Drawing.Point(10, 80);
			this.pic_lit4.Size = new System.Drawing.Size(15, 15);
			// 
			// cb_Count
			// 
			this.cb_Count.Items.Add("0.5");
			this.cb_Count.Items.Add("1");
			this.cb_Count.Items.Add("2");
			this.cb_Count.Items.Add("3");
			this.cb_Count.Items.Add("4");
			this.cb_Count.Items.Add("5");
			this.cb_Count.Items.Add("6");
			this.cb_Count.Items.Add("7");
			this.cb_Count.Items.Add("8");
			this.cb_Count.Items.Add("9");
			this.cb_Count.Items.Add("10");
			this.cb_Count.Location = new System.Drawing.Point(95, 50);
			this.cb_Count.Size = new System.Drawing.Size(45, 20);
			// 
			// lbl_CookType
			// 
			this.lbl_CookType.Location = new System.Drawing.Point(30, 80);
			this.lbl_CookType.Size = new System.Drawing.Size(70, 15);
			this.lbl_CookType.Text = "制作工艺：";
			// 
			// pic_lit3
			// 
			this.pic_lit3.Image = ((System.Drawing.Image)(resources.GetObject("pic_lit3.Image")));
			this.pic_lit3.Location = new System.Drawing.Point(10, 55);
			this.pic_lit3.Size = new System.Drawing.Size(15, 15);
			// 
			// cb_CookType
			// 
			this.cb_CookType.Location = new System.Drawing.Point(95, 75);
			this.cb_CookType.Size = new System.Drawing.Size(125, 20);
			// 
			// pic_Confirm
			// 
			this.pic_Confirm.Image = ((System.Drawing.Image)(resources.GetObject("pic_Confirm.Image")));
			this.pic_Confirm.Location = new System.Drawing.Point(30, 155);
			this.pic_Confirm.Size = new System.Drawing.Size(80, 25);
			this.pic_Confirm.Click += new System.EventHandler(this.pic_Confirm_Click);
			// 
			// pic_Cancel
			// 
			this.pic_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("pic_Cancel.Image")));
			this.pic_Cancel.Location = new System.Drawing.Point(135, 155);
			this.pic_Cancel.Size = new System.Drawing.Size(65, 25);
			this.pic_Cancel.Click += new System.EventHandler(this.pic_Cancel_Click);
			// 
			// pic_Bottom
			// 
			this.pic_Bottom.Image = ((System.Drawing.Image)(resources.GetObject("pic_Bottom.Image")));
			this.pic_Bottom.Location = new System.Drawing.Point(0, 260);
			this.pic_Bottom.Size = new System.Drawing.Size(240, 10);
			// 
			// pic_Lit5
			// 
			this.pic_Lit5.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit5.Image")));
			this.pic_Lit5.Location = new System.Drawing.Point(10, 105);
			this.pic_Lit5.Size = new System.Drawing.Size(15, 15);
			// 
			// lbl_CustomerRequire
			// 
			this.lbl_CustomerRequire.Location = new System.Drawing.Point(30, 130);
			this.lbl_CustomerRequire.Size = new System.Drawing.Size(75, 15);
			this.lbl_CustomerRequire.Text = "客户要求：";
			// 
			// txt_CustomerRequire
			// 
			this.txt_CustomerRequire.Location = new System.Drawing.Point(95, 125);
			this.txt_CustomerRequire.Size = new System.Drawing.Size(125, 21);
			this.txt_CustomerRequire.Text = "";
			this.txt_CustomerRequire.LostFocus += new System.EventHandler(this.txt_CustomerRequire_LostFocus);
			this.txt_CustomerRequire.GotFocus += new System.EventHandler(this.txt_CustomerRequire_GotFocus);
			// 
			// pic_Lit6
			// 
			this.pic_Lit6.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit6.Image")));
			this.pic_Lit6.Location = new System.Drawing.Point(10, 130);
			this.pic_Lit6.Size = new System.Drawing.Size(15, 15);
			// 
			// lbl_Taste
			// 
			this.lbl_Taste.Location = new System.Drawing.Point(30, 105);
			this.lbl_Taste.Size = new System.Drawing.Size(70, 15);
			this.lbl_Taste.Text = "特殊口味：";
			// 
			// cb_Taste
			// 
			this.cb_Taste.Location = new System.Drawing.Point(95, 100);
			this.cb_Taste.Size = new System.Drawing.Size(125, 20);
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.Color.Gray;
			this.panel.Controls.Add(this.lbl_DishNameValue);
			this.panel.Controls.Add(this.lbl_PriceValue);
			this.panel.Controls.Add(this.cb_Count);
			this.panel.Controls.Add(this.cb_CookType);
			this.panel.Controls.Add(this.cb_Taste);
			this.panel.Controls.Add(this.txt_CustomerRequire);
			this.panel.Controls.Add(this.pic_Lit1);
			this.panel.Controls.Add(this.lbl_DishName);
			this.panel.Controls.Add(this.pic_Lit2);
			this.panel.Controls.Add(this.lbl_Price);
			this.panel.Controls.Add(this.pic_lit3);
			this.panel.Controls.Add(this.lbl_Count);
			this.panel.Controls.Add(this.pic_lit4);
			this.panel.Controls.Add(this.lbl_CookType);
			this.panel.Controls.Add(this.pic_Lit5);
			this.panel.Controls.Add(this.lbl_Taste);
			this.panel.Controls.Add(this.pic_Lit6);
			this.panel.Controls.Add(this.lbl_CustomerRequire);
			this.panel.Controls.Add(this.pic_Confirm);
			this.panel.Controls.Add(this.pic_Cancel);
			this.panel.Location = new System.Drawing.Point(0, 55);
			this.panel.Size = new System.Drawing.Size(240, 180);
			// 
			// DishDetail
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.ControlBox = false;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.pic_Bottom);
			this.Controls.Add(this.pic_Title);
			this.Menu = this.mainMenu;
			this.Text = "示例无线点菜";
			this.Load += new System.EventHandler(this.DishDetail_Load);

		}

		private void DishDetail_Load(object sender, System.EventArgs e)
		{
			// Each combo shows the name column and returns the ID column through SelectedValue,
			// which the confirm handler stores in the new row.
			this.cb_CookType.DataSource = WDSClient.CData.DataTableCookType;
			this.cb_CookType.DisplayMember = "DishCookTypeName";
			this.cb_CookType.ValueMember = "DishCookTypeID";
			this.cb_Taste.DataSource = WDSClient.CData.DataTableTaste;
			this.cb_Taste.DisplayMember = "DishTasteName";
			this.cb_Taste.ValueMember = "DishTasteID";
			BindCount();

			this.lbl_DishNameValue.Text = WDSClient.CData.DishObj.DishName;
			this.lbl_PriceValue.Text =WDSClient.CData.DishObj.DishPrice.ToString();

			// The message is shown first, then the form is closed from inside Load, so no order
			// row can be added for this dish.
			if (WDSClient.CData.DishObj.DishStatus.DishStatusID == Convert.ToInt32(WDSWebService.enumDishStatus.Lack))
			{
				MessageBox.Show("此菜已沽清！","失败！");
				this.Close();
			}
		}

		private void BindCount()
		{
			// The quantity combo is bound to the values 1 to 16; its text is read back as the
			// quantity on confirm.
			double[] count = new double[]{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16};
			this.cb_Count.DataSource = count;
		}

		private void pic_Confirm_Click(object sender, System.EventArgs e)
		{
			// The order-detail table gets its columns on first use, since NewRow needs the schema
			// that InitialOrderDetail creates.
			if (WDSClient.CData.DataTableOrderDetail.Columns.Count == 0)
			{
				WDSClient.CData.InitialOrderDetail();
			}
			DataRow dr = WDSClient.CData.DataTableOrderDetail.NewRow();
			dr["DishID"] = WDSClient.CData.DishObj.DishID;
			dr["DishName"] = lbl_DishNameValue.Text;
			int dishcount =0;
			dishcount = Convert.ToInt32(cb_Count.Text);
			dr["DishQuantity"] = dishcount;
			dr["DishPrice"] = this.lbl_PriceValue.Text;
			// The line total is quantity times the price label text, e.g. count 3 and price 12.5
			// give 37.5.
			dr["DishTotalPrice"] = dishcount * Convert.ToDecimal(this.lbl_PriceValue.Text);
			dr["DishClassID"] =WDSClient.CData.DishObj.DishClass.DishClassID;
			dr["DishCookTypeID"] = this.cb_CookType.SelectedValue;
			dr["DishCookTypeName"] = this.cb_CookType.Text;
			dr["DishTasteID"] = Convert.ToInt32(this.cb_Taste.SelectedValue);
			dr["DishTasteName"] = this.cb_Taste.Text;
			dr["CustomerRequire"] = this.txt_CustomerRequire.Text.Trim();
			// The invariant format info keeps the date and time separators as written, whatever
			// the device culture.
			dr["OrderDetailTime"] =System.DateTime.Now.ToString("yyyy/MM/dd HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
			dr["OrderDetailStatusID"] = Convert.ToInt32(WDSClient.WDSWebService.enumOrderDetailStatus.Ordered);
			WDSClient.CData.DataTableOrderDetail.Rows.Add(dr);
			this.Close();
		}

		private void pic_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txt_CustomerRequire_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel.Enabled = true;
			// The panel moves up 50 pixels, e.g. from Y 55 to 5, and LostFocus moves it down by
			// the same amount, so the two handlers must stay paired.
			int posY = this.panel.Location.Y-50;
			this.panel.Location = new System.Drawing.Point(0,posY);
		}

		private void txt_CustomerRequire_LostFocus(object sender, System.EventArgs e)
		{
			try
			{
				this.inputPanel.Enabled = false;
				int posY = this.panel.Location.Y+50;
				this.panel.Location = new System.Drawing.Point(0,posY);			
			}
			catch
			{
				// Any failure while restoring the layout closes the form.
				this.Close();
			}
		}
	}
}
