/*
 * Runs a login screen that first downloads reference lists from a web service and then checks a
 * user name and a password entered on an on-screen keypad. On load, IntialData starts six
 * asynchronous requests whose callbacks store tables in static CData fields. A one-second Timer
 * then advances a progress bar, and when the bar reaches 100 the Loaded check reads those fields
 * to decide whether the form stays open or is disposed. The user list is the exception: it is
 * bound straight into the combo box. A successful login records the selected user's ID in
 * CData.UserID, which the close and resize exits read to decide whether to log out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using PELVAVIO.WDS.WDSClient.WDSWebService;
namespace PELVAVIO.WDS.WDSClient
{
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pic_Title;
		private System.Windows.Forms.PictureBox pic_Lit2;
		private System.Windows.Forms.PictureBox pic_0;
		private System.Windows.Forms.ComboBox cb_User;
		private System.Windows.Forms.TextBox txt_Password;
		private System.Windows.Forms.PictureBox pic_1;
		private System.Windows.Forms.PictureBox pic_2;
		private System.Windows.Forms.PictureBox pic_3;
		private System.Windows.Forms.PictureBox pic_4;
		private System.Windows.Forms.PictureBox pic_Back;
		private System.Windows.Forms.PictureBox pic_5;
		private System.Windows.Forms.PictureBox pic_6;
		private System.Windows.Forms.PictureBox pic_7;
		private System.Windows.Forms.PictureBox pic_8;
		private System.Windows.Forms.PictureBox pic_9;
		private System.Windows.Forms.PictureBox pic_Clear;
		private System.Windows.Forms.PictureBox pic_Login;
		private System.Windows.Forms.PictureBox pic_Bottom;
		private System.Windows.Forms.Label lbl_UserName;
		private System.Windows.Forms.Label lbl_Password;
		private System.Windows.Forms.PictureBox pic_Logo;
		private System.Windows.Forms.PictureBox pic_Close;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lbl_Percent;
		private System.Windows.Forms.Panel panel_Percent;
		private System.Windows.Forms.PictureBox pic_Wait;
		private System.Windows.Forms.Timer Timer;
		private System.Windows.Forms.PictureBox pic_Lit1;
		/// <summary>
		/// Source of the web service proxy; every request and the logout go through Link.GetLink().
		/// </summary>
		private CLink Link=new CLink();
		/// <summary>
		/// Set only when the load check passes; until then Login_Resize skips its exit prompt.
		/// </summary>
		private bool m_Loaded=false;
		/// <summary>
		/// Becomes true after any failed login and false after a successful one; while it is true,
		/// resizing does not offer to exit.
		/// </summary>
		private bool m_ErrorPassword=false;

		public Login()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		/// <summary>
		/// Sends the trimmed user text and password to the service and returns its result code.
		/// pic_Login_Click reads 1 as success, 2 and 3 as distinct failures, and any other value as
		/// a system error.
		/// </summary>
		private int CheckUser()
		{
			return Link.GetLink().CheckUser(cb_User.Text.Trim(),txt_Password.Text.Trim());
		}
		
		/// <summary>
		/// Each Get call only starts a request and returns, so these steps count requests issued,
		/// not data received. Six steps of 5 put the bar at 30, and the Timer then adds 10 per
		/// tick, reaching exactly 100 on the seventh tick. Timer_Tick depends on the value landing
		/// on 100 exactly.
		/// </summary>
		private void IntialData()
		{
			//餐台
			GetTableList();
			progressBar.Value+=5;
			//用户
			GetUserList();
			progressBar.Value+=5;
			//用户区域
			GetUserAreaList();
			progressBar.Value+=5;
			//菜肴烹调方式
			GetDishCookTypeList();
			progressBar.Value+=5;
            //菜肴口味
			GetDishTasteList();
			progressBar.Value+=5;
            //菜肴分类
            GetDishClassList();
			progressBar.Value+=5;
            //菜肴
			GetDishList();

			Timer.Enabled=true;
		}

		private void GetUserList()
		{
			// Like the other Get methods, this passes a fresh service object as the async state;
			// the callback casts it back and calls the matching End method on it to get the
			// DataSet.
			WDSWebServiceManage ws=new WDSWebServiceManage();
			AsyncCallback Callback=new AsyncCallback(GetUserListCallback);
			Link.GetLink().BeginGetUserList(Callback,ws);
		}
		private void GetUserListCallback(IAsyncResult IAsyncResultObj)
		{
			WDSWebServiceManage ws=(WDSWebServiceManage)IAsyncResultObj.AsyncState;
			System.Data.DataTable dtUser=ws.EndGetUserList(IAsyncResultObj).Tables[0];
			// The download ends on a worker thread, so the list is bound on the form's own thread.
			cb_User.BeginInvoke((MethodInvoker)delegate
			{
				// Rows display the LoginName column and carry UserID as their value, which
				// pic_Login_Click converts to an int.
				cb_User.DataSource=dtUser;
				cb_User.DisplayMember="LoginName";
				cb_User.ValueMember="UserID";
			});
		}

		private void GetTableList()
		{
			WDSWebServiceManage ws=new WDSWebServiceManage();
			AsyncCallback Callback=new AsyncCallback(GetTableListCallback);
			Link.GetLink().BeginGetTableListByStatus(0,0,Callback,ws);
		}
		private void GetTableListCallback(IAsyncResult IAsyncResultObj)
		{
			WDSWebServiceManage ws=(WDSWebServiceManage)IAsyncResultObj.AsyncState;
			// Runs on the request's completion thread and writes the shared static table directly;
			// Loaded later reads it from the form's thread.
			CData.DataTableTable=ws.EndGetTableListByStatus(IAsyncResultObj).Tables[0];
		}
		
		private void GetUserAreaList()
		{
			WDSWebServiceManage ws=new WDSWebServiceManage();
			AsyncCallback Callback=new AsyncCallback(GetUserAreaListCallback);
			Link.GetLink().BeginGetUserAreaList(Callback,ws);
		}
		private void GetUserAreaListCallback(IAsyncResult IAsyncResultObj)
		{
			WDSWebServiceManage ws=(WDSWebServiceManage)IAsyncResultObj.AsyncState;
			CData.DataTableArea=ws.EndGetUserAreaList(IAsyncResultObj).Tables[0];
			// Runs right after the area table is stored, on the same completion thread.
			CData.ConvertArea();
		}

        private void GetDishCookTypeList()
		{
			WDSWebServiceManage ws=new WDSWebServiceManage();
			AsyncCallback Callback=new AsyncCallback(GetDishCookTypeListCallback);
			Link.GetLink().BeginGetDishCookTypeList(Callback,ws);
		}
		private void GetDishCookTypeListCallback(IAsyncResult IAsyncResultObj)
		{
			WDSWebServiceManage ws=(WDSWebServiceManage)IAsyncResultObj.AsyncState;
			CData.DataTableCookType=ws.EndGetDishCookTypeList(IAsyncResultObj).Tables[0];
		}

        private void GetDishTasteList()
        {
            WDSWebServiceManage ws = new WDSWebServiceManage();
            AsyncCallback Callback = new AsyncCallback(GetDishTasteListCallback);
            Link.GetLink().BeginGetDishTasteList(Callback, ws);
        }
        private void GetDishTasteListCallback(IAsyncResult IAsyncResultObj)
        {
            WDSWebServiceManage ws = (WDSWebServiceManage)IAsyncResultObj.AsyncState;
            CData.DataTableTaste = ws.EndGetDishTasteList(IAsyncResultObj).Tables[0];
        }
        
        private void GetDishClassList()
        {
            WDSWebServiceManage ws = new WDSWebServiceManage();
            AsyncCallback Callback=new AsyncCallback(GetDishClassListCallback);
            Link.GetLink().BeginGetDishClassList(Callback, ws);
        }
        private void GetDishClassListCallback(IAsyncResult IAsyncResultObj)
        {
            WDSWebServiceManage ws = (WDSWebServiceManage)IAsyncResultObj.AsyncState;
            CData.DataTableDishClass = ws.EndGetDishClassList(IAsyncResultObj).Tables[0];
        }

		private void GetDishList()
		{
			WDSWebServiceManage ws=new WDSWebServiceManage();
			AsyncCallback Callback=new AsyncCallback(GetDishListCallback);
			Link.GetLink().BeginGetDishList(Callback,ws);
		}
		private void GetDishListCallback(IAsyncResult IAsyncResultObj)
		{
			WDSWebServiceManage ws=(WDSWebServiceManage)IAsyncResultObj.AsyncState;
			CData.DataTableDish=ws.EndGetDishList(IAsyncResultObj).Tables[0];
			// Like ConvertArea, this runs on the completion thread right after its table is
			// stored.
			CData.ConvertDish();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Login));
            this.pic_Title = new System.Windows.Forms.PictureBox();
            this.pic_Lit1 = new System.Windows.Forms.PictureBox();
            this.pic_Lit2 = new System.Windows.Forms.PictureBox();
            this.pic_0 = new System.Windows.Forms.PictureBox();
            this.cb_User = new System.Windows.Forms.ComboBox();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.pic_1 = new System.Windows.Forms.PictureBox();
            this.pic_2 = new System.Windows.Forms.PictureBox();
            this.pic_3 = new System.Windows.Forms.PictureBox();
            this.pic_4 = new System.Windows.Forms.PictureBox();
            this.pic_Back = new System.Windows.Forms.PictureBox();
            this.pic_5 = new System.Windows.Forms.PictureBox();
            this.pic_6 = new System.Windows.Forms.PictureBox();
            this.pic_7 = new System.Windows.Forms.PictureBox();
            this.pic_8 = new System.Windows.Forms.PictureBox();
            this.pic_9 = new System.Windows.Forms.PictureBox();
            this.pic_Clear = new System.Windows.Forms.PictureBox();
            this.pic_Login = new System.Windows.Forms.PictureBox();
            this.pic_Bottom = new System.Windows.Forms.PictureBox();
            this.lbl_UserName = new System.Windows.Forms.Label();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.pic_Logo = new System.Windows.Forms.PictureBox();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lbl_Percent = new System.Windows.Forms.Label();
            this.panel_Percent = new System.Windows.Forms.Panel();
            this.pic_Wait = new System.Windows.Forms.PictureBox();
            this.Timer = new System.Windows.Forms.Timer();
            // 
            // pic_Title
            // 
            this.pic_Title.Image = ((System.Drawing.Image)(resources.GetObject("pic_Title.Image")));
            this.pic_Title.Size = new System.Drawing.Size(240, 50);
            // 
            // pic_Lit1
            // 
            this.pic_Lit1.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit1.Image")));
            this.pic_Lit1.Location = new System.Drawing.Point(35, 115);
            this.pic_Lit1.Size = new System.Drawing.Size(15, 15);
            // 
            // pic_Lit2
            // 
            this.pic_Lit2.Image = ((System.Drawing.Image)(resources.GetObject("pic_Lit2.Image")));
            this.pic_Lit2.Location = new System.Drawing.Point(35, 145);
            this.pic_Lit2.Size = new System.Drawing.Size(15, 15);
            // 
            // pic_0
            // 
            this.pic_0.Image = ((System.Drawing.Image)(resources.GetObject("pic_0.Image")));
            this.pic_0.Location = new System.Drawing.Point(14, 175);
            this.pic_0.Size = new System.Drawing.Size(30, 30);
            this.pic_0.Click += new System.EventHandler(this.pic_0_Click);
            // 
            // cb_User
            // 
            this.cb_User.Location = new System.Drawing.Point(100, 110);
            this.cb_User.Size = new System.Drawing.Size(100, 20);
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(100, 140);
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Text = "";
            this.txt_Password.GotFocus += new System.EventHandler(this.txt_Password_GotFocus);
            // 
            // pic_1
            // 
            this.pic_1.Image = ((System.Drawing.Image)(resources.GetObject("pic_1.Image")));
            this.pic_1.Location = new System.Drawing.Point(50, 175);
            this.pic_1.Size = new System.Drawing.Size(30, 30);
            this.pic_1.Click += new System.EventHandler(this.pic_1_Click);
            // 
            // pic_2
            // 
            this.pic_2.Image = ((System.Drawing.Image)(resources.GetObject("pic_2.Image")));
            this.pic_2.Location = new System.Drawing.Point(89, 175);
            this.pic_2.Size = new System.Drawing.Size(30, 30);
            this.pic_2.Click += new System.EventHandler(this.pic_2_Click);
            // 
            // pic_3
            // 
            this.pic_3.Image = ((System.Drawing.Image)(resources.GetObject("pic_3.Image")));
            this.pic_3.Location = new System.Drawing.Point(124, 175);
            this.pic_3.Size = new System.Drawing.Size(30, 30);
            this.pic_3.Click += new System.EventHandler(this.pic_3_Click);
            // 
            // pic_4
            // 
            this.pic_4.Image = ((System.Drawing.Image)(resources.GetObject("pic_4.Image")));
            this.pic_4.Location = new System.Drawing.Point(159, 175);
            this.pic_4.Size = new System.Drawing.Size(30, 30);
            this.pic_4.Click += new System.EventHandler(this.pic_4_Click);
            // 
            // pic_Back
            // 
            this.pic_Back.Image = ((System.Drawing.Image)(resources.GetObject("pic_Back.Image")));
            this.pic_Back.Location = new System.Drawing.Point(194, 175);
            this.pic_Back.Size = new System.Drawing.Size(30, 30);
            this.pic_Back.Click += new System.EventHandler(this.pic_Back_Click);
            // 
            // pic_5
            // 
            this.pic_5.Image = ((System.Drawing.Image)(resources.GetObject("pic_5.Image")));
            this.pic_5.Location = new System.Drawing.Point(14, 215);
            this.pic_5.Size = new System.Drawing.Size(30, 30);
            this.pic_5.Click += new System.EventHandler(this.pic_5_Click);
            // 
            // pic_6
            // 
            this.pic_6.Image = ((System.Drawing.Image)(resources.GetObject("pic_6.Image")));
            this.pic_6.Location = new System.Drawing.Point(49, 215);
            this.pic_6.Size = new System.Drawing.Size(30, 30);
            this.pic_6.Click += new System.EventHandler(this.pic_6_Click);
            // 
            // pic_7
            // 
            this.pic_7.Image = ((System.Drawing.Image)(resources.GetObject("pic_7.Image")));
            this.pic_7.Location = new System.Drawing.Point(89, 215);
            this.pic_7.Size = new System.Drawing.Size(30, 30);
            this.pic_7.Click += new System.EventHandler(this.pic_7_Click);
            // 
            // pic_8
            // 
            this.pic_8.Image = ((System.Drawing.Image)(resources.GetObject("pic_8.Image")));
            this.pic_8.Location = new System.Drawing.Point(124, 215);
            this.pic_8.Size = new System.Drawing.Size(30, 30);
            this.pic_8.Click += new System.EventHandler(this.pic_8_Click);
            // 
            // pic_9
            // 
            this.pic_9.Image = ((System.Drawing.Image)(resources.GetObject("pic_9.Image")));
            this.pic_9.Location = new System.Drawing.Point(159, 215);
            this.pic_9.Size = new System.Drawing.Size(30, 30);
            this.pic_9.Click += new System.EventHandler(this.pic_9_Click);
            // 
            // pic_Clear
            // 
            this.pic_Clear.Image = ((System.Drawing.Image)(resources.GetObject("pic_Clear.Image")));
            this.pic_Clear.Location = new System.Drawing.Point(194, 215);
            this.pic_Clear.Size = new System.Drawing.Size(30, 30);
            this.pic_Clear.Click += new System.EventHandler(this.pic_Clear_Click);
            // 
            // pic_Login
            // 
            this.pic_Login.Image = ((System.Drawing.Image)(resources.GetObject("pic_Login.Image")));
            this.pic_Login.Location = new System.Drawing.Point(42, 255);
            this.pic_Login.Size = new System.Drawing.Size(65, 25);
            this.pic_Login.Click += new System.EventHandler(this.pic_Login_Click);
            // 
            // pic_Bottom
            // 
            this.pic_Bottom.Image = ((System.Drawing.Image)(resources.GetObject("pic_Bottom.Image")));
            this.pic_Bottom.Location = new System.Drawing.Point(0, 285);
            this.pic_Bottom.Size = new System.Drawing.Size(240, 10);
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Location = new System.Drawing.Point(53, 115);
            this.lbl_UserName.Size = new System.Drawing.Size(55, 15);
            this.lbl_UserName.Text = "用户名：";
            // 
            // lbl_Password
            // 
            this.lbl_Password.Location = new System.Drawing.Point(53, 145);
            this.lbl_Password.Size = new System.Drawing.Size(60, 15);
            this.lbl_Password.Text = "密   码：";
            // 
            // pic_Logo
            // 
            this.pic_Logo.Image = ((System.Drawing.Image)(resources.GetObject("pic_Logo.Image")));
            this.pic_Logo.Location = new System.Drawing.Point(0, 40);
            this.pic_Logo.Size = new System.Drawing.Size(240, 60);
            // 
            // pic_Close
            // 
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(132, 255);
            this.pic_Close.Size = new System.Drawing.Size(65, 25);
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 60);
            this.progressBar.Size = new System.Drawing.Size(100, 20);
            // 
            // lbl_Percent
            // 
            this.lbl_Percent.ForeColor = System.Drawing.Color.Transparent;
            this.lbl_Percent.Location = new System.Drawing.Point(60, 45);
            this.lbl_Percent.Size = new System.Drawing.Size(35, 15);
            this.lbl_Percent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel_Percent
            // 
            this.panel_Percent.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(31)), ((System.Byte)(66)));
            this.panel_Percent.Controls.Add(this.lbl_Percent);
            this.panel_Percent.Controls.Add(this.progressBar);
            this.panel_Percent.Controls.Add(this.pic_Wait);
            this.panel_Percent.Location = new System.Drawing.Point(69, 107);
            this.panel_Percent.Size = new System.Drawing.Size(100, 80);
            // 
            // pic_Wait
            // 
            this.pic_Wait.Image = ((System.Drawing.Image)(resources.GetObject("pic_Wait.Image")));
            this.pic_Wait.Size = new System.Drawing.Size(100, 80);
            // 
            // Timer
            // 
            this.Timer.Interval = 1000;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // Login
            // 
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(239, 295);
            this.Controls.Add(this.panel_Percent);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.pic_Logo);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.pic_Bottom);
            this.Controls.Add(this.pic_Login);
            this.Controls.Add(this.pic_Clear);
            this.Controls.Add(this.pic_9);
            this.Controls.Add(this.pic_8);
            this.Controls.Add(this.pic_7);
            this.Controls.Add(this.pic_6);
            this.Controls.Add(this.pic_5);
            this.Controls.Add(this.pic_Back);
            this.Controls.Add(this.pic_4);
            this.Controls.Add(this.pic_3);
            this.Controls.Add(this.pic_2);
            this.Controls.Add(this.pic_1);
            this.Controls.Add(this.cb_User);
            this.Controls.Add(this.pic_0);
            this.Controls.Add(this.pic_Lit2);
            this.Controls.Add(this.pic_Lit1);
            this.Controls.Add(this.pic_Title);
            this.Controls.Add(this.lbl_UserName);
            this.Text = "示例无线餐饮";
            this.Resize += new System.EventHandler(this.Login_Resize);
            this.Load += new System.EventHandler(this.Login_Load);

        }
		#endregion

		static void Main() 
		{
			// The message loop runs with this form as the main window.
			Application.Run(new Login());
		}

		private void pic_0_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="0";
			txt_Password.TextAlign=HorizontalAlignment.Left;
		}

		private void pic_1_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="1";
		}

		private void pic_2_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="2";
		}

		private void pic_3_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="3";
		}

		private void pic_4_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="4";
		}

		private void pic_5_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="5";
		}

		private void pic_6_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="6";
		}

		private void pic_7_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="7";
		}

		private void pic_8_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="8";
		}

		private void pic_9_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text+="9";
		}

		private void pic_Clear_Click(object sender, System.EventArgs e)
		{
			txt_Password.Text="";
		}

		private void pic_Back_Click(object sender, System.EventArgs e)
		{
			// Substring with a length of -1 would throw on an empty box, so Back does nothing
			// then; otherwise "123" becomes "12".
			if(txt_Password.Text.Length==0) return;
			txt_Password.Text=txt_Password.Text.Substring(0,txt_Password.Text.Length-1);
		}

		private void Login_Load(object sender, System.EventArgs e)
		{
            // Starts all the downloads and the progress Timer.
            IntialData();
		}


		private void pic_Login_Click(object sender, System.EventArgs e)
		{
			// Every failure result clears the password and sets m_ErrorPassword; only code 1 opens
			// the next form.
			int iRet=CheckUser();
			if(iRet==1)
			{
				m_ErrorPassword=false;
				// SelectedValue is the UserID column bound in GetUserListCallback, and this ID is
				// what the exit paths test before logging out.
				CData.UserID=Convert.ToInt32(cb_User.SelectedValue);
				txt_Password.Text="";				
				TableList frm=new TableList();
				// The new form is shown without hiding or closing this one.
				frm.Show();
			}
			else if(iRet==3)
			{
				m_ErrorPassword=true;
				MessageBox.Show("共享版登录数有限制！如因断线造成此问题就重新启动IIS","失败！",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				txt_Password.Text="";
				// Code 3 ends by disposing the form rather than letting the user retry.
				this.Dispose();
			}
			else if(iRet==2)
			{
				m_ErrorPassword=true;
				MessageBox.Show("密码错误！","失败！",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				txt_Password.Text="";
			}
			else
			{ 
				m_ErrorPassword=true;
				MessageBox.Show("系统错误！","失败！",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				txt_Password.Text="";
			}
		}

		private void txt_Password_GotFocus(object sender, System.EventArgs e)
		{
			// Focus is moved away at once, so the box is filled through the keypad pictures rather
			// than typed into.
			pic_Login.Focus();
		}

		private void pic_Close_Click(object sender, System.EventArgs e)
		{
			// A nonzero UserID, as set by a successful login, means there is a session to log out
			// first.
			if(CData.UserID!=0) Link.GetLink().LogOut();
			this.Dispose();
		}

		private void Timer_Tick(object sender, System.EventArgs e)
		{
			// The first tick after the initial 30 shows 40%; the seventh tick gives 100 and
			// triggers the load check.
			progressBar.Value+=10;
			lbl_Percent.Text=progressBar.Value.ToString()+"%";
			if(progressBar.Value==100)
			{
				//检查是否载入完毕
				if(!Loaded())
				{
					// A failed check stops the Timer, hides the progress panel, reports the
					// failure and disposes the form.
					Timer.Enabled=false;
					panel_Percent.Visible=false;
					MessageBox.Show("载入失败，请检查服务器设置！","失败！",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
					this.Dispose();
				}
				else
				{
					panel_Percent.Visible=false;
					Timer.Enabled=false;
					// From here on, resizing may offer to exit.
					m_Loaded=true;
				}
			}
		}

		private bool Loaded()
		{
			// A table whose callback has not finished, or any exception while reading the tables,
			// counts as not loaded; the user list is not part of this check.
			try
			{
				if(CData.DataTableArea.Rows.Count==0) return false;
				if(CData.DataTableCookType.Rows.Count==0) return false;
				if(CData.DataTableTaste.Rows.Count==0) return false;
				if(CData.DataTableDishClass.Rows.Count==0) return false;
				if(CData.DataTableDish.Rows.Count==0) return false;
				if(CData.DataTableTable.Rows.Count==0) return false;
			}
			catch
			{
				return false;
			}
			return true;
		}

		private void Login_Resize(object sender, System.EventArgs e)
		{
			// The prompt appears only after a successful load and when the last login attempt did
			// not fail; its default button is No.
			if(m_Loaded && !m_ErrorPassword && MessageBox.Show("你确定要退出系统吗？","提示！",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
			{
				if(CData.UserID!=0) Link.GetLink().LogOut();
				this.Dispose();
			}
		}
	}
}
