/*
 * Offers two menu items: Exit ends the whole program, and Start closes this form and shows the
 * shared step 1 form held in GlobalClass.Step1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// The start screen that Form1 opens on its first paint: go on to step 1, or leave.
	/// </summary>
	public class Start_Form : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;

		public Start_Form()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "退出(&X)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "开始(&S)";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// Start_Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Menu = this.mainMenu1;
			this.Name = "Start_Form";
			this.Text = "Mobile_Photo_Frame";
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		//进入第一步 选择照片
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Closing first does not stop the program, because this is not the form passed to
			// Application.Run. GlobalClass.Step1 must already be set; the tests run Form1_Load
			// beforehand.
			this.Close();
			GlobalClass.Step1.Show();
		}
	}
}
