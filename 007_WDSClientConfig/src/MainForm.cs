/*
 * Edits one setting of a Windows CE client. On load, a config XML file is read into a DataSet and
 * its WebServiceServer value is shown in a text box. Clicking the OK picture writes the trimmed
 * text back to the same file and reports the result. The soft keyboard is shown while the box has
 * focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace WDSClientConfig
{
	/// <summary>
	/// 主界面
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.Label lbl_ServerName;
		private System.Windows.Forms.TextBox txt_ServerName;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.PictureBox pic_OK;
		/// <summary>
		/// Filled by MainForm_Load and saved by pic_OK_Click; both use only table 0, row 0.
		/// </summary>
		private System.Data.DataSet m_DataSetObj=new DataSet();

		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.txt_ServerName = new System.Windows.Forms.TextBox();
			this.lbl_ServerName = new System.Windows.Forms.Label();
			this.pic_OK = new System.Windows.Forms.PictureBox();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			// 
			// txt_ServerName
			// 
			this.txt_ServerName.Location = new System.Drawing.Point(105, 75);
			this.txt_ServerName.Text = "Lorlanix";
			this.txt_ServerName.LostFocus += new System.EventHandler(this.txt_ServerName_LostFocus);
			this.txt_ServerName.GotFocus+=new EventHandler(txt_ServerName_GotFocus);
			// 
			// lbl_ServerName
			// 
			this.lbl_ServerName.Location = new System.Drawing.Point(30, 80);
			this.lbl_ServerName.Size = new System.Drawing.Size(80, 15);
			this.lbl_ServerName.Text = "服务器名称：";
			// 
			// pic_OK
			// 
			this.pic_OK.Image = ((System.Drawing.Image)(resources.GetObject("pic_OK.Image")));
			this.pic_OK.Location = new System.Drawing.Point(80, 123);
			this.pic_OK.Size = new System.Drawing.Size(80, 25);
			this.pic_OK.Click += new System.EventHandler(this.pic_OK_Click);
			// 
			// MainForm
			// 
			this.BackColor = System.Drawing.Color.Gray;
			this.Controls.Add(this.pic_OK);
			this.Controls.Add(this.txt_ServerName);
			this.Controls.Add(this.lbl_ServerName);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Text = "系统配置";
			this.Load += new System.EventHandler(this.MainForm_Load);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			this.m_DataSetObj.ReadXml(@"\Program Files\WDSClient\Config.xml");
			// Throws if the file has no table or row. The stored value replaces the designer's
			// default text.
			this.txt_ServerName.Text=this.m_DataSetObj.Tables[0].Rows[0]["WebServiceServer"].ToString();

		}

		private void pic_OK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Trim drops surrounding spaces, so " srv " is saved as "srv".
				this.m_DataSetObj.Tables[0].Rows[0]["WebServiceServer"]=this.txt_ServerName.Text.Trim();
				this.m_DataSetObj.WriteXml(@"\Program Files\WDSClient\Config.xml");
				System.Windows.Forms.MessageBox.Show("修改成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,"系统错误",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// Runs after either message box, so the form is disposed whether the save worked
				// or failed.
				Dispose();
			}
		}

		private void txt_ServerName_GotFocus(object sender, System.EventArgs e)
		{
			// Paired with the LostFocus handler below, which hides the panel again.
			inputPanel.Enabled = true;
		}

		private void txt_ServerName_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel.Enabled = false;
		}

	}
}
