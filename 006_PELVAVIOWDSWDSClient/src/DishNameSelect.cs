/*
 * Lets the user pick a dish by its pinyin initials, tapped in on picture buttons that each add one
 * uppercase letter to the read-only txt_PY. After each change, SetcbDish finds the first row of
 * CData.DataTableDish whose DishPY starts with that text and selects the same index in cb_Dish.
 * cb_Dish is bound to CData.DishArray, so the two lists must keep their dishes in the same order.
 * Confirm finds the chosen dish's row by name, copies it into CData.DishObj and opens DishDetail
 * modally. The radio buttons and Return open another form and close this one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PELVAVIO.WDS.WDSClient.WDSWebService;


namespace PELVAVIO.WDS.WDSClient
{
	/// <summary>
	/// Summary description for DishNameSelect.
	/// </summary>

    public class DishNameSelect : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RadioButton rdo_Name;
        private System.Windows.Forms.RadioButton rdo_Code;
        private System.Windows.Forms.RadioButton rdo_Class;
        private System.Windows.Forms.PictureBox pic_Return;
        /// <summary>
        /// One picture button per letter; each click handler appends its letter to txt_PY and
        /// reruns SetcbDish.
        /// </summary>
        private System.Windows.Forms.PictureBox pic_a;
        private System.Windows.Forms.PictureBox pic_b;
        private System.Windows.Forms.PictureBox pic_c;
        private System.Windows.Forms.PictureBox pic_d;
        private System.Windows.Forms.PictureBox pic_e;
        private System.Windows.Forms.PictureBox pic_f;
        private System.Windows.Forms.PictureBox pic_g;
        private System.Windows.Forms.PictureBox pic_h;
        private System.Windows.Forms.PictureBox pic_i;
        private System.Windows.Forms.PictureBox pic_j;
        private System.Windows.Forms.PictureBox pic_k;
        private System.Windows.Forms.PictureBox pic_l;
        private System.Windows.Forms.PictureBox pic_m;
        private System.Windows.Forms.PictureBox pic_n;
        private System.Windows.Forms.PictureBox pic_p;
        private System.Windows.Forms.PictureBox pic_q;
        private System.Windows.Forms.PictureBox pic_r;
        private System.Windows.Forms.PictureBox pic_u;
        private System.Windows.Forms.PictureBox pic_z;
        private System.Windows.Forms.PictureBox pic_w;
        private System.Windows.Forms.PictureBox pic_x;
        private System.Windows.Forms.PictureBox pic_s;
        private System.Windows.Forms.PictureBox pic_y;
        private System.Windows.Forms.PictureBox pic_t;
        private System.Windows.Forms.PictureBox pic_Icon;
        /// <summary>
        /// Filled from CData.DishArray on load, but SetcbDish picks its index by row position in
        /// CData.DataTableDish.
        /// </summary>
        private System.Windows.Forms.ComboBox cb_Dish;
        /// <summary>
        /// Read-only, so the text changes only through the letter buttons, pic_Back and the resets
        /// in SetcbDish and pic_Confirm_Click.
        /// </summary>
        private System.Windows.Forms.TextBox txt_PY;
        private System.Windows.Forms.PictureBox pic_o;
        private System.Windows.Forms.PictureBox pic_Confirm;
        private System.Windows.Forms.PictureBox pic_Buttom;
        private System.Windows.Forms.PictureBox pic_Back;
        private System.Windows.Forms.PictureBox pic_Title;

        public DishNameSelect()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        /// <summary>
        /// Does a prefix search in row order and selects the first hit. Example: with text "GB" and
        /// rows "DJ", "GBJD", "GBX", row 1 is the first whose DishPY starts with "GB", so
        /// cb_Dish.SelectedIndex becomes 1. The match is case-sensitive, so DishPY must hold
        /// uppercase letters to match the button input.
        /// </summary>
        private void SetcbDish()
        {
            int intlen= this.txt_PY.Text.Trim().Length;
            int intIndex=0;
            for(int i=0;i<CData.DataTableDish.Rows.Count;i++)
            {
                // The length check, DishPY length at least intlen, keeps Substring in range. An
                // empty input has intlen 0 and matches the first row.
                if (CData.DataTableDish.Rows[i]["DishPY"].ToString().Length > (intlen-1) && CData.DataTableDish.Rows[i]["DishPY"].ToString().Substring(0,intlen) == this.txt_PY.Text.Trim())
                {
                    this.cb_Dish.SelectedIndex=i;
                    break;
                }
                else
                {
                    // Counts only non-matching rows. It equals the row count only when the loop
                    // ends without a break.
                    intIndex++;
                }
            }
            // Compares the miss count with the combo's item count, so a miss is detected only when
            // the table and the combo hold the same number of items. On a miss, the input is
            // cleared and the first dish is selected.
            if(intIndex==cb_Dish.Items.Count)
            {
                MessageBox.Show("没有您需要的菜品，请重新选择！","提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
                txt_PY.Text="";
                cb_Dish.SelectedIndex=0;
                return;
            }
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DishNameSelect));
            this.pic_Title = new System.Windows.Forms.PictureBox();
            this.rdo_Name = new System.Windows.Forms.RadioButton();
            this.rdo_Code = new System.Windows.Forms.RadioButton();
            this.rdo_Class = new System.Windows.Forms.RadioButton();
            this.pic_Return = new System.Windows.Forms.PictureBox();
            this.pic_Icon = new System.Windows.Forms.PictureBox();
            this.cb_Dish = new System.Windows.Forms.ComboBox();
            this.pic_a = new System.Windows.Forms.PictureBox();
            this.pic_b = new System.Windows.Forms.PictureBox();
            this.pic_c = new System.Windows.Forms.PictureBox();
            this.pic_d = new System.Windows.Forms.PictureBox();
            this.pic_e = new System.Windows.Forms.PictureBox();
            this.pic_f = new System.Windows.Forms.PictureBox();
            this.pic_g = new System.Windows.Forms.PictureBox();
            this.pic_h = new System.Windows.Forms.PictureBox();
            this.pic_i = new System.Windows.Forms.PictureBox();
            this.pic_j = new System.Windows.Forms.PictureBox();
            this.pic_k = new System.Windows.Forms.PictureBox();
            this.pic_l = new System.Windows.Forms.PictureBox();
            this.pic_m = new System.Windows.Forms.PictureBox();
            this.pic_n = new System.Windows.Forms.PictureBox();
            this.pic_o = new System.Windows.Forms.PictureBox();
            this.pic_p = new System.Windows.Forms.PictureBox();
            this.pic_q = new System.Windows.Forms.PictureBox();
            this.pic_r = new System.Windows.Forms.PictureBox();
            this.pic_u = new System.Windows.Forms.PictureBox();
            this.pic_z = new System.Windows.Forms.PictureBox();
            this.pic_w = new System.Windows.Forms.PictureBox();
            this.pic_x = new System.Windows.Forms.PictureBox();
            this.pic_s = new System.Windows.Forms.PictureBox();
            this.pic_y = new System.Windows.Forms.PictureBox();
            this.pic_t = new System.Windows.Forms.PictureBox();
            this.txt_PY = new System.Windows.Forms.TextBox();
            this.pic_Confirm = new System.Windows.Forms.PictureBox();
            this.pic_Buttom = new System.Windows.Forms.PictureBox();
            this.pic_Back = new System.Windows.Forms.PictureBox();
            this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
            this.pic_Title.Size = new System.Drawing.Size(240, 10);
            this.rdo_Name.Checked = true;
            this.rdo_Name.Location = new System.Drawing.Point(5, 15);
            this.rdo_Name.Size = new System.Drawing.Size(35, 20);
            this.rdo_Name.Text = "拼";
            this.rdo_Code.Location = new System.Drawing.Point(50, 15);
            this.rdo_Code.Size = new System.Drawing.Size(35, 20);
            this.rdo_Code.Text = "号";
            this.rdo_Code.CheckedChanged += new System.EventHandler(this.rdo_Code_CheckedChanged);
            this.rdo_Class.Location = new System.Drawing.Point(95, 15);
            this.rdo_Class.Size = new System.Drawing.Size(35, 20);
            this.rdo_Class.Text = "类";
            this.rdo_Class.CheckedChanged += new System.EventHandler(this.rdo_Class_CheckedChanged);
            this.pic_Return.Image = ((System.Drawing.Image)(resources.GetObject("pic_Return.Image")));
            this.pic_Return.Location = new System.Drawing.Point(190, 10);
            this.pic_Return.Size = new System.Drawing.Size(45, 30);
            this.pic_Return.Click += new System.EventHandler(this.pic_Return_Click);
            this.pic_Icon.Image = ((System.Drawing.Image)(resources.GetObject("pic_Icon.Image")));
            this.pic_Icon.Location = new System.Drawing.Point(5, 55);
            this.pic_Icon.Size = new System.Drawing.Size(16, 16);
            this.cb_Dish.Location = new System.Drawing.Point(25, 50);
            this.cb_Dish.Size = new System.Drawing.Size(160, 20);
            this.pic_a.Image = ((System.Drawing.Image)(resources.GetObject("pic_a.Image")));
            this.pic_a.Location = new System.Drawing.Point(15, 105);
            this.pic_a.Size = new System.Drawing.Size(30, 30);
            this.pic_a.Click += new System.EventHandler(this.pic_a_Click);
            this.pic_b.Image = ((System.Drawing.Image)(resources.GetObject("pic_b.Image")));
            this.pic_b.Location = new System.Drawing.Point(60, 105);
            this.pic_b.Size = new System.Drawing.Size(30, 30);
            this.pic_b.Click += new System.EventHandler(this.pic_b_Click);
            this.pic_c.Image = ((System.Drawing.Image)(resources.GetObject("pic_c.Image")));
            this.pic_c.Location = new System.Drawing.Point(105, 105);
            this.pic_c.Size = new System.Drawing.Size(30, 30);
            this.pic_c.Click += new System.EventHandler(this.pic_c_Click);
            this.pic_d.Image = ((System.Drawing.Image)(resources.GetObject("pic_d.Image")));
            this.pic_d.Location = new System.Drawing.Point(150, 105);
            this.pic_d.Size = new System.Drawing.Size(30, 30);
            this.pic_d.Click += new System.EventHandler(this.pic_d_Click);
            this.pic_e.Image = ((System.Drawing.Image)(resources.GetObject("pic_e.Image")));
            this.pic_e.Location = new System.Drawing.Point(195, 105);
            this.pic_e.Size = new System.Drawing.Size(30, 30);
            this.pic_e.Click += new System.EventHandler(this.pic_e_Click);
            this.pic_f.Image = ((System.Drawing.Image)(resources.GetObject("pic_f.Image")));
            this.pic_f.Location = new System.Drawing.Point(15, 140);
            this.pic_f.Size = new System.Drawing.Size(30, 30);
            this.pic_f.Click += new System.EventHandler(this.pic_f_Click);
            this.pic_g.Image = ((System.Drawing.Image)(resources.GetObject("pic_g.Image")));
            this.pic_g.Location = new System.Drawing.Point(60, 140);
            this.pic_g.Size = new System.Drawing.Size(30, 30);
            this.pic_g.Click += new System.EventHandler(this.pic_g_Click);
            this.pic_h.Image = ((System.Drawing.Image)(resources.GetObject("pic_h.Image")));
            this.pic_h.Location = new System.Drawing.Point(105, 140);
            this.pic_h.Size = new System.Drawing.Size(30, 30);
            this.pic_h.Click += new System.EventHandler(this.pic_h_Click);
            this.pic_i.Image = ((System.Drawing.Image)(resources.GetObject("pic_i.Image")));
            this.pic_i.Location = new System.Drawing.Point(150, 140);
            this.pic_i.Size = new System.Drawing.Size(30, 30);
            this.pic_i.Click += new System.EventHandler(this.pic_i_Click);
            this.pic_j.Image = ((System.Drawing.Image)(resources.GetObject("pic_j.Image")));
            this.pic_j.Location = new System.Drawing.Point(195, 140);
            this.pic_j.Size = new System.Drawing.Size(30, 30);
            this.pic_j.Click += new System.EventHandler(this.pic_j_Click);
            this.pic_k.Image = ((System.Drawing.Image)(resources.GetObject("pic_k.Image")));
            this.pic_k.Location = new System.Drawing.Point(15, 180);
            this.pic_k.Size = new System.Drawing.Size(30, 30);
            this.pic_k.Click += new System.EventHandler(this.pic_k_Click);
            this.pic_l.Image = ((System.Drawing.Image)(resources.GetObject("pic_l.Image")));
            this.pic_l.Location = new System.Drawing.Point(60, 180);
            this.pic_l.Size = new System.Drawing.Size(30, 30);
            this.pic_l.Click += new System.EventHandler(this.pic_l_Click);
            this.pic_m.Image = ((System.Drawing.Image)(resources.GetObject("pic_m.Image")));
            this.pic_m.Location = new System.Drawing.Point(105, 180);
            this.pic_m.Size = new System.Drawing.Size(30, 30);
            this.pic_m.Click += new System.EventHandler(this.pic_m_Click);
            this.pic_n.Image = ((System.Drawing.Image)(resources.GetObject("pic_n.Image")));
            this.pic_n.Location = new System.Drawing.Point(150, 180);
            this.pic_n.Size = new System.Drawing.Size(30, 30);
            this.pic_n.Click += new System.EventHandler(this.pic_n_Click);
            this.pic_o.Image = ((System.Drawing.Image)(resources.GetObject("pic_o.Image")));
            this.pic_o.Location = new System.Drawing.Point(195, 180);
            this.pic_o.Size = new System.Drawing.Size(30, 30);
            this.pic_o.Click += new System.EventHandler(this.pic_o_Click);
            this.pic_p.Image = ((System.Drawing.Image)(resources.GetObject("pic_p.Image")));
            this.pic_p.Location = new System.Drawing.Point(15, 215);
            this.pic_p.Size = new System.Drawing.Size(30, 30);
            this.pic_p.Click += new System.EventHandler(this.pic_p_Click);
            this.pic_q.Image = ((System.Drawing.Image)(resources.GetObject("pic_q.Image")));
            this.pic_q.Location = new System.Drawing.Point(60, 215);
            this.pic_q.Size = new System.Drawing.Size(30, 30);
            this.pic_q.Click += new System.EventHandler(this.pic_q_Click);
            this.pic_r.Image = ((System.Drawing.Image)(resources.GetObject("pic_r.Image")));
            this.pic_r.Location = new System.Drawing.Point(105, 215);
            this.pic_r.Size = new System.Drawing.Size(30, 30);
            this.pic_r.Click += new System.EventHandler(this.pic_r_Click);
            this.pic_u.Image = ((System.Drawing.Image)(resources.GetObject("pic_u.Image")));
            this.pic_u.Location = new System.Drawing.Point(15, 250);
            this.pic_u.Size = new System.Drawing.Size(30, 30);
            this.pic_u.Click += new System.EventHandler(this.pic_u_Click);
            this.pic_z.Image = ((System.Drawing.Image)(resources.GetObject("pic_z.Image")));
            this.pic_z.Location = new System.Drawing.Point(195, 250);
            this.pic_z.Size = new System.Drawing.Size(30, 30);
            this.pic_z.Click += new System.EventHandler(this.pic_z_Click);
            this.pic_w.Image = ((System.Drawing.Image)(resources.GetObject("pic_w.Image")));
            this.pic_w.Location = new System.Drawing.Point(60, 250);
            this.pic_w.Size = new System.Drawing.Size(30, 30);
            this.pic_w.Click += new System.EventHandler(this.pic_w_Click);
            this.pic_x.Image = ((System.Drawing.Image)(resources.GetObject("pic_x.Image")));
            this.pic_x.Location = new System.Drawing.Point(105, 250);
            this.pic_x.Size = new System.Drawing.Size(30, 30);
            this.pic_x.Click += new System.EventHandler(this.pic_x_Click);
            this.pic_s.Image = ((System.Drawing.Image)(resources.GetObject("pic_s.Image")));
            this.pic_s.Location = new System.Drawing.Point(150, 215);
            this.pic_s.Size = new System.Drawing.Size(30, 30);
            this.pic_s.Click += new System.EventHandler(this.pic_s_Click);
            this.pic_y.Image = ((System.Drawing.Image)(resources.GetObject("pic_y.Image")));
            this.pic_y.Location = new System.Drawing.Point(150, 250);
            this.pic_y.Size = new System.Drawing.Size(30, 30);
            this.pic_y.Click += new System.EventHandler(this.pic_y_Click);
            this.pic_t.Image = ((System.Drawing.Image)(resources.GetObject("pic_t.Image")));
            this.pic_t.Location = new System.Drawing.Point(195, 215);
            this.pic_t.Size = new System.Drawing.Size(30, 30);
            this.pic_t.Click += new System.EventHandler(this.pic_t_Click);
            this.txt_PY.Location = new System.Drawing.Point(25, 75);
            this.txt_PY.ReadOnly = true;
            this.txt_PY.Size = new System.Drawing.Size(75, 21);
            this.txt_PY.Text = "";
            this.pic_Confirm.Image = ((System.Drawing.Image)(resources.GetObject("pic_Confirm.Image")));
            this.pic_Confirm.Location = new System.Drawing.Point(190, 45);
            this.pic_Confirm.Size = new System.Drawing.Size(45, 30);
            this.pic_Confirm.Click += new System.EventHandler(this.pic_Confirm_Click);
            this.pic_Buttom.Image = ((System.Drawing.Image)(resources.GetObject("pic_Buttom.Image")));
            this.pic_Buttom.Location = new System.Drawing.Point(0, 285);
            this.pic_Buttom.Size = new System.Drawing.Size(240, 10);
            this.pic_Back.Image = ((System.Drawing.Image)(resources.GetObject("pic_Back.Image")));
            this.pic_Back.Location = new System.Drawing.Point(105, 70);
            this.pic_Back.Size = new System.Drawing.Size(30, 30);
            this.pic_Back.Click += new System.EventHandler(this.pic_Back_Click);
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(240, 295);
            this.ControlBox = false;
            this.Controls.Add(this.pic_Back);
            this.Controls.Add(this.pic_Confirm);
            this.Controls.Add(this.pic_a);
            this.Controls.Add(this.cb_Dish);
            this.Controls.Add(this.pic_Icon);
            this.Controls.Add(this.pic_Return);
            this.Controls.Add(this.rdo_Class);
            this.Controls.Add(this.rdo_Code);
            this.Controls.Add(this.rdo_Name);
            this.Controls.Add(this.pic_Title);
            this.Controls.Add(this.pic_b);
            this.Controls.Add(this.pic_c);
            this.Controls.Add(this.pic_d);
            this.Controls.Add(this.pic_e);
            this.Controls.Add(this.pic_f);
            this.Controls.Add(this.pic_g);
            this.Controls.Add(this.pic_h);
            this.Controls.Add(this.pic_i);
            this.Controls.Add(this.pic_j);
            this.Controls.Add(this.pic_k);
            this.Controls.Add(this.pic_l);
            this.Controls.Add(this.pic_m);
            this.Controls.Add(this.pic_n);
            this.Controls.Add(this.pic_o);
            this.Controls.Add(this.pic_p);
            this.Controls.Add(this.pic_q);
            this.Controls.Add(this.pic_r);
            this.Controls.Add(this.pic_u);
            this.Controls.Add(this.pic_z);
            this.Controls.Add(this.pic_w);
            this.Controls.Add(this.pic_x);
            this.Controls.Add(this.pic_s);
            this.Controls.Add(this.pic_y);
            this.Controls.Add(this.pic_t);
            this.Controls.Add(this.txt_PY);
            this.Controls.Add(this.pic_Buttom);
            this.Text = "云帆无线餐饮";
            this.Load += new System.EventHandler(this.DishNameSelect_Load);
        }
		#endregion

        /// <summary>
        /// The binding must happen before any letter is tapped, because SetcbDish sets indexes on
        /// this list.
        /// </summary>
        private void DishNameSelect_Load(object sender, System.EventArgs e)
        {
            this.cb_Dish.DataSource=CData.DishArray;
        }

        private void pic_a_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="A";
            SetcbDish();
        }

        private void pic_b_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="B";
            SetcbDish();
        }

        private void pic_c_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="C";
            SetcbDish();
        }

        private void pic_d_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="D";
            SetcbDish();
        }

        private void pic_e_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="E";
            SetcbDish();	
        }

        private void pic_f_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="F";
            SetcbDish();
        }

        private void pic_g_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="G";
            SetcbDish();
        }

        private void pic_h_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="H";
            SetcbDish();
        }

        private void pic_i_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="I";
            SetcbDish();
        }

        private void pic_j_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="J";
            SetcbDish();
        }

        private void pic_k_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="K";
            SetcbDish();
        }

        private void pic_l_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="L";
            SetcbDish();
        }

        private void pic_m_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="M";
            SetcbDish();
        }

        private void pic_n_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="N";
            SetcbDish();
        }

        private void pic_o_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="O";
            SetcbDish();
        }

        private void pic_p_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="P";
            SetcbDish();
        }

        private void pic_q_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="Q";
            SetcbDish();
        }

        private void pic_r_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="R";
            SetcbDish();
        }

        private void pic_u_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="U";
            SetcbDish();
        }

        private void pic_z_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="Z";
            SetcbDish();
        }

        private void pic_w_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="W";
            SetcbDish();
        }

        private void pic_s_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="S";
            SetcbDish();
        }

        private void pic_x_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="X";
            SetcbDish();
        }

        private void pic_y_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="Y";
            SetcbDish();
        }

        private void pic_t_Click(object sender, System.EventArgs e)
        {
            txt_PY.Text+="T";
            SetcbDish();
        }

        /// <summary>
        /// CheckedChanged also fires when the button is unchecked, so the form switches only when
        /// rdo_Code becomes checked.
        /// </summary>
        private void rdo_Code_CheckedChanged(object sender, System.EventArgs e)
        {
            if(this.rdo_Code.Checked)
            {
                DishCodeSelect frm_DishCode=new DishCodeSelect();
                frm_DishCode.Show();
                this.Close();
            }
        }

        private void pic_Confirm_Click(object sender, System.EventArgs e)
        {
            // GetDishDetail blocks in ShowDialog, so the input is cleared only after DishDetail
            // closes, or at once if no dish row matched.
            GetDishDetail();
            txt_PY.Text="";
        }

        private void GetDishDetail()
        {
            // Doubling single quotes escapes them inside the DataTable filter string, so a dish
            // name that contains a quote still parses. When names repeat, only the first matching
            // row is used.
            DataRow[] draData=CData.DataTableDish.Select("DishName='"+cb_Dish.Text.Trim().Replace("'","''")+"'");
            // An unmatched name returns without changing CData.DishObj and without opening
            // DishDetail.
            if(draData.Length==0)
            {
                return;
            }
            CData.DishObj.DishID = Convert.ToInt32(draData[0]["DishID"]) ;
            CData.DishObj.DishName = draData[0]["DishName"].ToString() ;
            CData.DishObj.DishPrice = Convert.ToDecimal(draData[0]["DishPrice"]);
            // New class and status structs are assigned before their IDs are set, so each confirm
            // fills its own copies and only the ID fields are set here.
            CData.DishObj.DishClass = new structDishClass();
            CData.DishObj.DishClass.DishClassID = Convert.ToInt32(draData[0]["DishClassID"]);
            CData.DishObj.DishStatus = new structDishStatus();
            CData.DishObj.DishStatus.DishStatusID = Convert.ToInt32(draData[0]["DishStatusID"]);
            DishDetail frm_detail=new DishDetail();
            // Modal, so this form stays open and resumes in pic_Confirm_Click when the detail form
            // closes.
            frm_detail.ShowDialog();
        }

        private void GetDishDetailCallback(IAsyncResult IAsyncResultObj)
        {
        }

        /// <summary>
        /// Goes back to TableDetail without touching CData.DishObj.
        /// </summary>
        private void pic_Return_Click(object sender, System.EventArgs e)
        {
            TableDetail frm=new TableDetail();
            frm.Show();
            this.Close();
        }

        private void rdo_Class_CheckedChanged(object sender, System.EventArgs e)
        {
            if(this.rdo_Class.Checked)
            {
                DishClassList frm=new DishClassList();
                frm.Show();
                this.Close();
            }
        }

        /// <summary>
        /// Works as a backspace. The guard skips Substring on empty text. Removing the last letter
        /// leaves an empty prefix, and SetcbDish then selects the first row.
        /// </summary>
        private void pic_Back_Click(object sender, System.EventArgs e)
        {
            if(txt_PY.Text.Length>0)
            {
                txt_PY.Text=txt_PY.Text.Substring(0,txt_PY.Text.Length-1);
                SetcbDish();
            }
        }
    }
}
