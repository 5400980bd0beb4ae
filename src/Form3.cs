/*
 * Shows the finished framed photo from GlobalClass.Gobal_bitmap, scaled down to fit and centred,
 * and can save that full-resolution bitmap as a JPEG or go back to a new preview form. The is_exit
 * flag decides whether closing this form ends the whole program: every close except Back ends it
 * through Application.Exit.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// The result screen: shows the full-resolution framed photo (GlobalClass.Gobal_bitmap)
	/// fitted to the screen, saves it, or goes back to the preview as it was.
	/// </summary>
	public class Form3 : Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private PictureBox pictureBox1;
		private SaveFileDialog saveFileDialog1;

		private bool is_exit = true; //只有返回时不退出整个程序

		public Form3()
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
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "返回(&B)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "保存(&S)";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(240, 180);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "jpg(*.jpg)|*.jpg";
			// 
			// Form3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu1;
			this.Name = "Form3";
			this.Text = "保存照片";
			this.Load += new System.EventHandler(this.Form3_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form3_Closing);
			this.ResumeLayout(false);
		}

		private void Form3_Load(object sender, System.EventArgs e)
		{
			Bitmap result = GlobalClass.Gobal_bitmap;
			double Dis_times = 1;
			// Only a photo larger than the client area is scaled, by cal_zoom_ratio's larger side
			// ratio. For example, 640x480 in a 240x268 client gives 640/240 ≈ 2.67, so the box is
			// 240x180 with Left 0 and Top (268-180)/2 = 44; StretchImage then fills the box.
			if (result.Width > this.ClientSize.Width || result.Height > this.ClientSize.Height)
			{
				Dis_times = GlobalClass.cal_zoom_ratio(result.Width, result.Height, this.ClientSize.Width, this.ClientSize.Height);
			}
			pictureBox1.Width = Convert.ToInt32(result.Width / Dis_times);
			pictureBox1.Height = Convert.ToInt32(result.Height / Dis_times);
			pictureBox1.Left = (this.ClientSize.Width - pictureBox1.Width) / 2;
			pictureBox1.Top = (this.ClientSize.Height - pictureBox1.Height) / 2;
			pictureBox1.Image = result;
		}

		//返回预览 保持边框 缩放 位置和旋转
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			GlobalClass.Step2_is_renew = false;
			// The new preview reads last_process.png from currentdir, which the next step wrote,
			// and Step2_is_renew false tells it not to start afresh.
			GlobalClass.ori_filename = Path.Combine(GlobalClass.currentdir, "last_process.png");
			// This must be cleared before Close, because Close raises Closing straight away and
			// would otherwise end the program.
			is_exit = false;
			this.Close();
			Form2 SForm = new Form2();
			SForm.Show();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			// The saved image is the full-resolution bitmap, not the scaled display, and it is
			// always encoded as JPEG whatever extension is typed.
			GlobalClass.Gobal_bitmap.Save(saveFileDialog1.FileName, ImageFormat.Jpeg);
		}

		private void Form3_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!is_exit) return;
			// Application.Exit closes every open form, this one included: it must run only once.
			is_exit = false;
			Application.Exit();
		}
	}
}
