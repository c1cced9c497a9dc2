/*
 * Runs a one-window installer that creates the Lorlanix database, loads its tables from a script
 * and points two web configuration files at it. Clicking OK first checks the server name.
 * CreateDataBase then drops and recreates the database through ExcecuteSql, retrying on request.
 * RunOSql runs WDS.sql with osql.exe, and on a zero exit code saves the settings through
 * ModifyWebConfig. The progress bar value is shared state: install steps add to it, and a value of
 * 100 marks completion, after which OK closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MySqlConnector;
using System.Diagnostics;
using System.Xml; 

namespace WDSDataBaseInstall
{
	/// <summary>
	/// MainForm 的摘要说明。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox   txt_ServerName;
		private System.Windows.Forms.Label     lbl_ServerName;
		private System.Windows.Forms.TextBox   txt_Password;
		private System.Windows.Forms.Label     lbl_Percent;
		private System.Windows.Forms.Label     lbl_SAPassword;
		private System.Windows.Forms.PictureBox pic_Left;
		private System.Windows.Forms.Label lbl_Tip;
		private System.Windows.Forms.Label lbl_SystemRequired;
		private System.Windows.Forms.Label lbl_Lable;
		private System.Windows.Forms.Button cmd_Cancel;
		private System.Windows.Forms.Button cmd_OK;
		private System.Windows.Forms.Panel pancel_CMB;
		/// <summary>
		/// Install steps and Timer ticks add one at a time; cmd_OK_Click reads a value of exactly
		/// 100 as finished.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Timer Timer;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public MainForm()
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
			// Only a managed dispose releases the designer's components container, which owns
			// Timer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.txt_ServerName = new System.Windows.Forms.TextBox();
            this.lbl_ServerName = new System.Windows.Forms.Label();
            this.lbl_SAPassword = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.lbl_Percent = new System.Windows.Forms.Label();
            this.pic_Left = new System.Windows.Forms.PictureBox();
            this.lbl_Tip = new System.Windows.Forms.Label();
            this.lbl_SystemRequired = new System.Windows.Forms.Label();
            this.lbl_Lable = new System.Windows.Forms.Label();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.pancel_CMB = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.pancel_CMB.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_ServerName
            // 
            this.txt_ServerName.Location = new System.Drawing.Point(300, 170);
            this.txt_ServerName.MaxLength = 20;
            this.txt_ServerName.Name = "txt_ServerName";
            this.txt_ServerName.TabIndex = 2;
            this.txt_ServerName.Text = "";
            // 
            // lbl_ServerName
            // 
            this.lbl_ServerName.Location = new System.Drawing.Point(225, 175);
            this.lbl_ServerName.Name = "lbl_ServerName";
            this.lbl_ServerName.Size = new System.Drawing.Size(80, 15);
            this.lbl_ServerName.TabIndex = 3;
            this.lbl_ServerName.Text = "服务器名称：";
            // 
            // lbl_SAPassword
            // 
            this.lbl_SAPassword.Location = new System.Drawing.Point(225, 210);
            this.lbl_SAPassword.Name = "lbl_SAPassword";
            this.lbl_SAPassword.Size = new System.Drawing.Size(60, 15);
            this.lbl_SAPassword.TabIndex = 7;
            this.lbl_SAPassword.Text = "sa密码：";
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(300, 205);
            this.txt_Password.MaxLength = 20;
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.TabIndex = 8;
            this.txt_Password.Text = "";
            // 
            // lbl_Percent
            // 
            this.lbl_Percent.Location = new System.Drawing.Point(380, 430);
            this.lbl_Percent.Name = "lbl_Percent";
            this.lbl_Percent.Size = new System.Drawing.Size(20, 10);
            this.lbl_Percent.TabIndex = 9;
            this.lbl_Percent.Text = "0%";
            // 
            // pic_Left
            // 
            this.pic_Left.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_Left.Image = ((System.Drawing.Image)(resources.GetObject("pic_Left.Image")));
            this.pic_Left.Location = new System.Drawing.Point(-3, -3);
            this.pic_Left.Name = "pic_Left";
            this.pic_Left.Size = new System.Drawing.Size(163, 313);
            this.pic_Left.TabIndex = 10;
            this.pic_Left.TabStop = false;
            // 
            // lbl_Tip
            // 
            this.lbl_Tip.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.lbl_Tip.Location = new System.Drawing.Point(170, 15);
            this.lbl_Tip.Name = "lbl_Tip";
            this.lbl_Tip.Size = new System.Drawing.Size(310, 45);
            this.lbl_Tip.TabIndex = 12;
            this.lbl_Tip.Text = "欢迎使用 示例无线餐饮管理平台 数据库安装向导";
            // 
            // lbl_SystemRequired
            // 
            this.lbl_SystemRequired.Location = new System.Drawing.Point(185, 105);
            this.lbl_SystemRequired.Name = "lbl_SystemRequired";
            this.lbl_SystemRequired.Size = new System.Drawing.Size(280, 30);
            this.lbl_SystemRequired.TabIndex = 13;
            this.lbl_SystemRequired.Text = "本系统需要Microsoft SQL Server 2000 sp3及以上支持";
            // 
            // lbl_Lable
            // 
            this.lbl_Lable.Location = new System.Drawing.Point(185, 80);
            this.lbl_Lable.Name = "lbl_Lable";
            this.lbl_Lable.TabIndex = 14;
            this.lbl_Lable.Text = "注意：";
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmd_Cancel.Location = new System.Drawing.Point(395, 10);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.Size = new System.Drawing.Size(88, 22);
            this.cmd_Cancel.TabIndex = 1;
            this.cmd_Cancel.Text = "取消";
            this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
            // 
            // cmd_OK
            // 
            this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_OK.Font = new System.Drawing.Font("宋体", 9F);
            this.cmd_OK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmd_OK.Location = new System.Drawing.Point(300, 10);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Size = new System.Drawing.Size(88, 22);
            this.cmd_OK.TabIndex = 0;
            this.cmd_OK.Text = "确定";
            this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            // 
            // pancel_CMB
            // 
            this.pancel_CMB.BackColor = System.Drawing.SystemColors.Menu;
            this.pancel_CMB.Controls.Add(this.cmd_Cancel);
            this.pancel_CMB.Controls.Add(this.cmd_OK);
            this.pancel_CMB.Location = new System.Drawing.Point(0, 310);
            this.pancel_CMB.Name = "pancel_CMB";
            this.pancel_CMB.Size = new System.Drawing.Size(496, 45);
            this.pancel_CMB.TabIndex = 11;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(180, 255);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(300, 20);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 15;
            this.progressBar.Visible = false;
            // 
            // Timer
            // 
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // MainForm
            // 
            this.AcceptButton = this.cmd_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cmd_Cancel;
            this.ClientSize = new System.Drawing.Size(496, 352);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lbl_Lable);
            this.Controls.Add(this.lbl_SystemRequired);
            this.Controls.Add(this.lbl_Tip);
            this.Controls.Add(this.pancel_CMB);
            this.Controls.Add(this.pic_Left);
            this.Controls.Add(this.lbl_Percent);
            this.Controls.Add(this.txt_ServerName);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.lbl_SAPassword);
            this.Controls.Add(this.lbl_ServerName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例无线餐饮管理平台数据库安装向导";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.pancel_CMB.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{

			
		}

		private void cmd_OK_Click(object sender, System.EventArgs e)
		{
			// A blank or whitespace-only server name stops here before any connection is tried.
			if(this.txt_ServerName.Text.Trim()=="")
			{
				MessageBox.Show("请输入数据库服务器名称！","示例无线餐饮管理平台数据安装向导",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				return;
			}

			//好像进度条又bug  当value为100时设置value+1会出错   
			//  所以直接判断 ＝１００　时的　　事件完成情况
			if(this.progressBar.Value!=100)
			{
				// Any value below 100 means not yet installed, including after a failed script, so
				// clicking again repeats the drop and create.
				if(this.CreateDataBase())
				{	
					this.Timer.Enabled=true;
					this.progressBar.Visible=true;

					this.RunOSql("sa",this.txt_Password.Text.Trim(),"Lorlanix",Application.StartupPath+"\\WDS.sql");     //创建数据库表
					
				}
			}
			else
			{
				// RunOSql sets the value to exactly 100 after success, so a second click on the
				// relabelled button closes the form.
				this.Close();
				return;
			}

		}



		/// <summary>
		/// 创建数据库
		/// </summary>
		private bool CreateDataBase()     //创建数据库
		{
			string strServerName,strPass,strConn,strSql;

			// Each pass redoes every step, so progress keeps growing across retries; the loop ends
			// with true after a success or false on Cancel.
			while(true)
			{
				try
				{
					this.progressBar.Value=this.progressBar.Value+1;
					strServerName=this.txt_ServerName.Text.Trim();		//取服务器名
					this.progressBar.Value=this.progressBar.Value+1;
					strPass=this.txt_Password.Text.Trim();		//取密码
					this.progressBar.Value=this.progressBar.Value+1;
					strConn="Server="+strServerName+";user id=sa; Password="+strPass+";persist security info=false";//创建连接
					this.progressBar.Value=this.progressBar.Value+1;
					// If Lorlanix already exists it is dropped, then created empty.
					strSql="DROP DATABASE IF EXISTS Lorlanix; CREATE DATABASE Lorlanix";
					this.progressBar.Value=this.progressBar.Value+1;

					// Connects to the mysql database because Lorlanix may not exist yet. One
					// successful attempt adds 5 steps here and 7 in ExcecuteSql, taking the bar
					// from 0 to 12.
					this.ExcecuteSql(strConn,"mysql",strSql);		//执行Sql语句
				}
				catch(Exception excep)
				{
					if(DialogResult.Retry==System.Windows.Forms.MessageBox.Show("数据库创建失败！\r\n"+excep.Message.Trim(),"失败！",MessageBoxButtons.RetryCancel,MessageBoxIcon.Warning))
						continue;
					else
						return false;
				}
				break;
			}
			
			return true;
		}

		/// <summary>
		/// Runs strSql as a non-query after switching to strDataBaseName; finally closes the
		/// connection whether or not it fails.
		/// </summary>
		private void ExcecuteSql(string strConnectionString ,string strDataBaseName,string strSql)
		{
			this.progressBar.Value=this.progressBar.Value+1;
			MySqlConnection cnnMyConnection=new MySqlConnection(strConnectionString);		//创建连接
			this.progressBar.Value=this.progressBar.Value+1;
			MySqlCommand cmdMyCommand = new MySqlCommand(strSql, cnnMyConnection);			//创建命令对象
			this.progressBar.Value=this.progressBar.Value+1;
			try
			{
				this.progressBar.Value=this.progressBar.Value+1;
				cmdMyCommand.Connection.Open();		//打开连接
				this.progressBar.Value=this.progressBar.Value+1;
				cmdMyCommand.Connection.ChangeDatabase(strDataBaseName); //打开数据库
				this.progressBar.Value=this.progressBar.Value+1;
				cmdMyCommand.ExecuteNonQuery();	//执行
			}
			catch(Exception  e)
			{
				// Rethrows with only the message, which CreateDataBase shows in its retry prompt.
				throw new Exception(e.Message);
			}
			finally
			{
				this.progressBar.Value=this.progressBar.Value+1;
				cmdMyCommand.Connection.Close();
			}
			
		}

		/// <summary>
		/// Reports both success and failure itself, so nothing is thrown back to cmd_OK_Click.
		/// </summary>
		private void RunOSql(string strUid,string strPwd,string strBaseName,string strSqlFilePath)
		{
			try
			{
				System.Diagnostics.Process process = new Process(); 
				
				
				process.StartInfo.FileName="osql.exe ";
				// {4} is the server, {0} the login, {1} the password, {2} the database and {3} the
				// script path.
				process.StartInfo.Arguments=string.Format("-S \"{4}\" -U \"{0}\" -P \"{1}\" -d \"{2}\" -i \"{3}\"",strUid,strPwd,strBaseName,strSqlFilePath,this.txt_ServerName.Text.Trim());
				process.StartInfo.WindowStyle=ProcessWindowStyle.Hidden;
				process.Start();
				// Waits for the table script to finish before the config files are rewritten and
				// success is reported; a script that fails is reported as a failure.
				process.WaitForExit();
				int nExitCode=process.ExitCode;
				process.Close();
				if(nExitCode!=0)
				{
					throw new Exception("osql.exe 执行 WDS.sql 失败（返回 "+nExitCode+"）");
				}

				// ModifyWebConfig shows and absorbs config errors, so the success message below
				// still appears.
				this.ModifyWebConfig();
				this.Timer.Enabled=false;											//结束进度条
				this.progressBar.Value=100;											//保证进度条为100 
				this.cmd_OK.Text="完成";
				this.cmd_Cancel.Enabled=false;
				this.progressBar.Visible=false;

				System.Windows.Forms.MessageBox.Show("数据库安装成功！","成功！",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception excep)
			{
				// The bar keeps a value below 100 here, so OK stays a retry rather than a close.
				this.Timer.Enabled=false;
				System.Windows.Forms.MessageBox.Show("数据库创建失败！\r\n"+excep.Message.Trim(),"示例无线餐饮管理平台数据安装向导",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Adds one step per tick while enabled; cmd_OK_Click turns it on and RunOSql turns it off
		/// on both outcomes.
		/// </summary>
		private void Timer_Tick(object sender, System.EventArgs e)
		{
			this.progressBar.Value=this.progressBar.Value+1;		//进度条
		}

		private void cmd_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// A config failure does not fail the install; the warning asks for a manual edit instead.
		/// </summary>
		private void ModifyWebConfig()
		{
			try
			{
				this.SaveSetting();
			}
			catch(Exception excep)
			{
				this.Timer.Enabled=false;					
				System.Windows.Forms.MessageBox.Show("数据库配置修改失败！\r\n"+excep.Message.Trim()+"\r\n请根据帮助文档手动修改","失败！",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}
        public void SaveSetting()
        {
            // The same string, naming the Lorlanix database, is written to both files.
            string strNewCString = "server=" + this.txt_ServerName.Text.Trim() + "; user id='sa';password='" + this.txt_Password.Text.Trim() + "';database=Lorlanix";
            string strFile = "C:\\Inetpub\\wwwroot\\WDSAdmin\\Web.Config";	//修改web.config	
            string strPath = "//configuration/appSettings/add[@key='ConnectionString']";
            XmlDocument tDoc = new XmlDocument();
            tDoc.Load(strFile);
            // If no matching add element exists the cast gives null and SetAttribute throws, which
            // ModifyWebConfig reports.
            XmlElement tXmlElement = (XmlElement)tDoc.SelectSingleNode(strPath);
            tXmlElement.SetAttribute("value", strNewCString);
            tDoc.Save(strFile);

            // Files are saved one at a time, so if this second file fails the first keeps its new
            // value.
            strFile = "C:\\Inetpub\\wwwroot\\WDSWebService\\Web.Config";	//修改web.config	
            strPath = "//configuration/appSettings/add[@key='ConnectionString']";
            tDoc = new XmlDocument();
            tDoc.Load(strFile);
            tXmlElement = (XmlElement)tDoc.SelectSingleNode(strPath);
            tXmlElement.SetAttribute("value", strNewCString);
            tDoc.Save(strFile);

        }
	}

}
