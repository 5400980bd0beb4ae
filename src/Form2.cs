/*
 * Previews a photo placed inside a decorative frame and lets the user drag, nudge, zoom and rotate
 * it before the full-size result is rendered. A frame file supplies a full-size frame image, an
 * opening rectangle and a colour to treat as transparent. The frame is shrunk to fit the space
 * above the frame list, and the photo is scaled so its longer side fills the opening, then
 * multiplied by a shared zoom factor. Each change runs the same chain:
 * calculate_Pic_Ori_Zoom_times, initialz_Picture, calculate_Pic_Ori_Position, then Mix_picture,
 * because each step reads what the one before it set. The zoom factor and drag offset are kept in
 * GlobalClass, and Load resets them only when Step2_is_renew is set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.Forms;
namespace Mobile_Photo_Frame
{
	/// <summary>
	/// For more information about creating dialog boxes for the .NET Compact Framework, 
	/// please see "Using Dialog Boxes" in the .NET Compact Framework Developer's Guide 
	/// at http://msdn.microsoft.com/library/en-us/dnnetcomp/html/netcf_dialogs.asp.
	/// </summary>
	public class Form2 : Form
	{
		#region IDE等自动生成的代码
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private PictureBox pictureBox1;
		private MenuItem menuItem2;
		private ProgressBar progressBar1;
		private FrameList_Control frameList_Control1;
		private MenuItem menuItem1;
		private Panel panel1;
		private Panel panel2;
		private Default_Style_Image_Button Zoom_out_default_Style_Image_Button1;
		private Default_Style_Image_Button restore_default_Style_Image_Button1;
		private Default_Style_Image_Button left_rotate_Style_Image_Button3;
		private Default_Style_Image_Button right_rotate_default_Style_Image_Button2;
		private Default_Style_Image_Button Zoom_in_default_Style_Image_Button1;

		protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Positions set here are only the starting layout. Form2_Paint moves the frame list,
		/// button strip, progress bar and picture box on the first paint and again on each width
		/// change.
		/// </summary>
		private void InitializeComponent()
        {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.left_rotate_Style_Image_Button3 = new Mobile_Photo_Frame.Default_Style_Image_Button();
			this.right_rotate_default_Style_Image_Button2 = new Mobile_Photo_Frame.Default_Style_Image_Button();
			this.Zoom_in_default_Style_Image_Button1 = new Mobile_Photo_Frame.Default_Style_Image_Button();
			this.restore_default_Style_Image_Button1 = new Mobile_Photo_Frame.Default_Style_Image_Button();
			this.Zoom_out_default_Style_Image_Button1 = new Mobile_Photo_Frame.Default_Style_Image_Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.frameList_Control1 = new Mobile_Photo_Frame.FrameList_Control();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "退出(&X)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "下一页(&C)";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(1, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(188, 138);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(0, 181);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(241, 10);
			this.progressBar1.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.left_rotate_Style_Image_Button3);
			this.panel1.Controls.Add(this.right_rotate_default_Style_Image_Button2);
			this.panel1.Controls.Add(this.Zoom_in_default_Style_Image_Button1);
			this.panel1.Controls.Add(this.restore_default_Style_Image_Button1);
			this.panel1.Controls.Add(this.Zoom_out_default_Style_Image_Button1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(118, 190);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(118, 22);
			// 
			// left_rotate_Style_Image_Button3
			// 
			this.left_rotate_Style_Image_Button3.Location = new System.Drawing.Point(27, 0);
			this.left_rotate_Style_Image_Button3.Name = "left_rotate_Style_Image_Button3";
			this.left_rotate_Style_Image_Button3.Size = new System.Drawing.Size(22, 22);
			this.left_rotate_Style_Image_Button3.TabIndex = 6;
			this.left_rotate_Style_Image_Button3.Click += new System.EventHandler(this.left_rotate_Style_Image_Button3_Click);
			// 
			// right_rotate_default_Style_Image_Button2
			// 
			this.right_rotate_default_Style_Image_Button2.Location = new System.Drawing.Point(50, 0);
			this.right_rotate_default_Style_Image_Button2.Name = "right_rotate_default_Style_Image_Button2";
			this.right_rotate_default_Style_Image_Button2.Size = new System.Drawing.Size(22, 22);
			this.right_rotate_default_Style_Image_Button2.TabIndex = 5;
			this.right_rotate_default_Style_Image_Button2.Click += new System.EventHandler(this.right_rotate_default_Style_Image_Button2_Click);
			// 
			// Zoom_in_default_Style_Image_Button1
			// 
			this.Zoom_in_default_Style_Image_Button1.Location = new System.Drawing.Point(73, 0);
			this.Zoom_in_default_Style_Image_Button1.Name = "Zoom_in_default_Style_Image_Button1";
			this.Zoom_in_default_Style_Image_Button1.Size = new System.Drawing.Size(22, 22);
			this.Zoom_in_default_Style_Image_Button1.TabIndex = 4;
			this.Zoom_in_default_Style_Image_Button1.Click += new System.EventHandler(this.Zoom_in_default_Style_Image_Button1_Click);
			// 
			// restore_default_Style_Image_Button1
			// 
			this.restore_default_Style_Image_Button1.Location = new System.Drawing.Point(4, 0);
			this.restore_default_Style_Image_Button1.Name = "restore_default_Style_Image_Button1";
			this.restore_default_Style_Image_Button1.Size = new System.Drawing.Size(22, 22);
			this.restore_default_Style_Image_Button1.TabIndex = 2;
			this.restore_default_Style_Image_Button1.Click += new System.EventHandler(this.restore_default_Style_Image_Button1_Click);
			// 
			// Zoom_out_default_Style_Image_Button1
			// 
			this.Zoom_out_default_Style_Image_Button1.Location = new System.Drawing.Point(96, 0);
			this.Zoom_out_default_Style_Image_Button1.Name = "Zoom_out_default_Style_Image_Button1";
			this.Zoom_out_default_Style_Image_Button1.Size = new System.Drawing.Size(22, 22);
			this.Zoom_out_default_Style_Image_Button1.TabIndex = 1;
			this.Zoom_out_default_Style_Image_Button1.Click += new System.EventHandler(this.Zoom_out_default_Style_Image_Button1_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Black;
			this.panel2.Location = new System.Drawing.Point(2, 1);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1, 20);
			// 
			// frameList_Control1
			// 
			this.frameList_Control1.Location = new System.Drawing.Point(0, 190);
			this.frameList_Control1.Name = "frameList_Control1";
			this.frameList_Control1.Size = new System.Drawing.Size(240, 79);
			this.frameList_Control1.TabIndex = 10;
			this.frameList_Control1.Click += new System.EventHandler(this.frameList_Control1_Click);
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.frameList_Control1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pictureBox1);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "Form2";
			this.Text = "预览照片效果";
			this.Load += new System.EventHandler(this.Form2_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form2_Paint);
			this.Activated += new System.EventHandler(this.Form2_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form2_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form2_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		//Declaration and definition
		private bool load_done;
		/// <summary>
		/// Set by MouseDown and cleared by MouseUp, so a release that had no press on the picture
		/// adds no drag offset.
		/// </summary>
		private bool Picture_clicked;

		/// <summary>
		/// Full-resolution photo: rotate replaces it and menuItem2_Click draws it at full size.
		/// </summary>
		private Image Big_Ori_Picture;       //Big Ori picture
		/// <summary>
		/// Photo rescaled to preview scale times the zoom factor; initialz_Picture rebuilds it
		/// after each zoom, rotation or reload.
		/// </summary>
		private Image Thumb_Ori_Picture;	//Thumb Ori picture
		/// <summary>
		/// Null when the frame file has no image; several methods that measure or compose the photo
		/// return early in that case.
		/// </summary>
		private Image Big_Frame_Image;     //Big Frame picture
		private Image Thumb_Frame_Image;   //Thumb Frame picture

		/// <summary>
		/// Opening read from the frame file, in full-size frame pixels. Width and Height are used
		/// as the right and bottom edges: everywhere the opening's size is computed as Width−X by
		/// Height−Y.
		/// </summary>
		private Rectangle Frame_Rect;
		/// <summary>
		/// Room for the preview, set in Form2_Paint: the form width by the client height minus the
		/// frame list.
		/// </summary>
		private Size Current_pic_dis_size;
		/// <summary>
		/// Frame pixels of exactly this colour are skipped when the frame is drawn, so the photo
		/// shows through them.
		/// </summary>
		private Color Frame_tran_color;
		/// <summary>
		/// Divisor that shrinks the full-size frame to fit the preview; it is 1 when the frame
		/// already fits.
		/// </summary>
		private double Frame_Dis_times;

		private double Pic_Ori_Zoom_times;	//照片调节比例，若frame 640*480 picture 320*240 画面显示为原图的一半，此变量为0.5
		private Point Pic_Ori_Position;     //照片显示基于frame图像面的起始位置（有可能为负值）
		private Point Temp_mouse_posi;		//记录鼠标执行mousedown时的位置，用于左右，上下拖动位置


		/// <summary>
		/// Starts at 0, so the first paint always runs the layout.
		/// </summary>
		private int Def_width;//记录原始窗体的宽度 方便检测到窗体发生变化
		private bool is_exit = true; //防止除主动调用menuitem1 会执行exit操作导致其他窗口也退出


		public Form2()
		{
			InitializeComponent();

		}
		

		//初始化照片和 框架
		private void Form2_Load(object sender, System.EventArgs e)
		{

			if (GlobalClass.Step2_is_renew) //说明是从其他窗体过来，即将要显示新的图片，相关参数重新设置
			{
				GlobalClass.Pic_mix_times = 1;
				GlobalClass.Pic_Point = new Point(0,0);
			}
            restore_default_Style_Image_Button1.Back_Image = Resource1.Restore;
            Zoom_out_default_Style_Image_Button1.Back_Image = Resource1.zoom_out;
            Zoom_in_default_Style_Image_Button1.Back_Image = Resource1.zoom_in;
            left_rotate_Style_Image_Button3.Back_Image = Resource1.left;
            right_rotate_default_Style_Image_Button2.Back_Image = Resource1.right;

			// A click on a thumbnail in the frame list calls process_picbox_cilck with that
			// frame's file, which recomposes the preview.
			frameList_Control1.onPicturebox_cilck+=new FrameList_Control.Picturebox_cilck(process_picbox_cilck); //鼠标在frlist上的event被
			
			GlobalClass.dis_form="form2";
			frameList_Control1.refresh(); //加载列表

			progressBar1.Value=0;
			progressBar1.Visible=true;
            // The first Paint sets Current_pic_dis_size, which the frame thumbnail is sized against
            // below. Pumping messages does not run it while the form is still loading (Mono maps
            // the window only after Load), so its layout is run here; the real Paint then finds
            // the width unchanged.
            this.Visible = true;
			Application.DoEvents();
			Form2_Paint(this,null);

			progressBar1.Value=30;
			////////////////////////////////////////
			string Current_Frame_Files;
			if (GlobalClass.Current_Frmae_Files==null||GlobalClass.Step2_is_renew)   //文件列表没有文件被点击选中//重新产生图片
			{
				
				Current_Frame_Files=frameList_Control1.get_first_picbox_image();
				GlobalClass.Current_Frmae_Files=Current_Frame_Files;
			}
			else  
			{
				Current_Frame_Files=GlobalClass.Current_Frmae_Files;
			}

            
            // A null name means the frame list is empty, so nothing is composed; refresh_image
            // also returns early while the global name stays null.
            if (Current_Frame_Files!=null) //如果可以找到文件则显示 否则
            {
                // The frame must be read first: the zoom and position steps inside reset_pic read
                // Frame_Rect and both frame images.
                initializ_Frame_Pic(Current_Frame_Files); //读取frame文件中的初始信息参数                
                progressBar1.Value=50;
                /////////////////
                if (!reset_pic(GlobalClass.ori_filename)) //读取原始图片
                {
                    MessageBox.Show("读取原始图片出错1");				
				
                    // An unreadable photo sends the user back to the first step, once Load has
                    // returned: Mono cannot close a form that is still being shown.
                    this.BeginInvoke(new EventHandler(menuItem1_Click_1));
                    return;
                }
                progressBar1.Value=70;			
                Mix_picture();	//合成照片
                progressBar1.Value=100;
                /////////////////
            }
			progressBar1.Visible=false;
			progressBar1.Value=0;
			// Only from here on does Form2_Paint rebuild the preview on a width change; before
			// this the Load sequence composes it.
			load_done=true;
		}

		/// <summary>
		/// Composes the preview at thumbnail scale in two layers. First the opening becomes its own
		/// white bitmap, and the scaled photo is drawn into it at Pic_Ori_Position, so any part
		/// outside the opening is clipped. That bitmap is placed at the opening's origin divided by
		/// the frame ratio. The frame is then drawn over it with Frame_tran_color keyed out.
		/// </summary>
		public void Mix_picture() //融和照片
		{
			if (Big_Frame_Image==null) return;
		
			double Pic_Frame_Zoom_ratio;
			// Example: an 800-pixel-wide frame shown 240 wide gives a ratio of about 3.33. Every
			// full-size frame coordinate is divided by it here.
			Pic_Frame_Zoom_ratio=(double)Big_Frame_Image.Width/(double)Thumb_Frame_Image.Width;
			try
			{
				Bitmap Big_Frame_Trim_Image=new Bitmap(Convert.ToInt32(((double)Frame_Rect.Width-(double)Frame_Rect.X)/Pic_Frame_Zoom_ratio),
					Convert.ToInt32(((double)Frame_Rect.Height-(double)Frame_Rect.Y)/Pic_Frame_Zoom_ratio));

				Graphics Big_Frame_Trim_G=Graphics.FromImage(Big_Frame_Trim_Image);

				Big_Frame_Trim_G.FillRectangle(new SolidBrush(Color.White),0,0,Big_Frame_Trim_Image.Width,Big_Frame_Trim_Image.Height);
				// Negative positions are allowed: a photo zoomed larger than the opening starts
				// left of or above it and is cropped at the trim bitmap's edges.
				Big_Frame_Trim_G.DrawImage(Thumb_Ori_Picture,Pic_Ori_Position.X,Pic_Ori_Position.Y);

				Bitmap Mix_Image=new Bitmap(Thumb_Frame_Image.Width,Thumb_Frame_Image.Height);

				Graphics Mix_G=Graphics.FromImage(Mix_Image);
				Mix_G.FillRectangle(new SolidBrush(Color.White),0,0,Mix_Image.Width,Mix_Image.Height);
				Mix_G.DrawImage(Big_Frame_Trim_Image,Convert.ToInt32(Frame_Rect.X/Pic_Frame_Zoom_ratio),Convert.ToInt32(Frame_Rect.Y/Pic_Frame_Zoom_ratio));

				ImageAttributes opacityImgAttr = new ImageAttributes();
					
				// Passing the same colour as both the low and high bound makes only that exact
				// colour transparent.
				opacityImgAttr.SetColorKey(Frame_tran_color,Frame_tran_color);
				
				Mix_G.DrawImage(Thumb_Frame_Image,new Rectangle(0,0,Thumb_Frame_Image.Width,Thumb_Frame_Image.Height),
					0,0,Thumb_Frame_Image.Width,Thumb_Frame_Image.Height,GraphicsUnit.Pixel,opacityImgAttr);

				// The preview is replaced only after every drawing step succeeds. A failure caught
				// below leaves the previous preview showing. The replaced preview is released.
				Image Old_Mix_Image=pictureBox1.Image;
				pictureBox1.Image= Mix_Image;
				if (Old_Mix_Image!=null) Old_Mix_Image.Dispose();

				Draw_Resource_Dispose(Mix_Image,null,null);
				Big_Frame_Trim_Image.Dispose();
				Mix_G.Dispose();
				Big_Frame_Trim_G.Dispose();
			}
			catch{}
		}
		public void Draw_Resource_Dispose(Bitmap BMP,Graphics G,Image IMAGE)
		{
			if (BMP!=null) 
			{
				try{BMP=null;}catch{}
			}
			if (G!=null) 
			{
				try{G=null;}catch{}
			}
			if (IMAGE!=null) 
			{
				try{IMAGE=null;}catch{}
			}
		}

		/// <summary>
		/// Builds Thumb_Ori_Picture as the full photo size divided by Pic_Ori_Zoom_times (to fit
		/// the opening), divided again by the frame ratio (full size to preview), then times
		/// Pic_mix_times. Example: a 1600×1200 photo, a 640-wide opening and an 800-to-240 frame
		/// give 1600/2.5/3.33 = 192 by 144 at zoom 1, and 288 by 216 at zoom 1.5.
		/// Pic_Ori_Zoom_times must already be calculated.
		/// </summary>
		public void initialz_Picture()//并不完整 还需调整原始图片的位置再合并生成图片
		{
			if (Big_Frame_Image==null) return;

			int new_Width;
			int new_Height;
			
			if (Thumb_Ori_Picture!=null) Thumb_Ori_Picture.Dispose();
			Thumb_Ori_Picture=null;  
			
			double Pic_Frame_Zoom_ratio;
			Pic_Frame_Zoom_ratio=(double)Big_Frame_Image.Width/(double)Thumb_Frame_Image.Width;
			
			new_Width=Convert.ToInt32((double)Big_Ori_Picture.Width/Pic_Ori_Zoom_times/Pic_Frame_Zoom_ratio*GlobalClass.Pic_mix_times);
			new_Height=Convert.ToInt32((double)Big_Ori_Picture.Height/Pic_Ori_Zoom_times/Pic_Frame_Zoom_ratio*GlobalClass.Pic_mix_times);
			try
			{
				Thumb_Ori_Picture=new Bitmap(new_Width,new_Height);
			}
			catch
			{
				// If the bitmap cannot be allocated, the zoom factor falls back to 1 and the
				// thumbnail is rebuilt at the plain fitted size.
				MessageBox.Show("生成太大的图片");
				GlobalClass.Pic_mix_times=1;
				initialz_Picture();
				return;
			}
			Graphics Ori_picture_G=Graphics.FromImage(Thumb_Ori_Picture);
			Ori_picture_G.DrawImage(Big_Ori_Picture,new Rectangle(0,0,new_Width,new_Height),
			new Rectangle(0,0,Big_Ori_Picture.Width,Big_Ori_Picture.Height),GraphicsUnit.Pixel);

			Ori_picture_G.Dispose();

		}
		/// <summary>
		/// Centres the scaled photo in the opening at preview scale, then adds the user's drag
		/// offset. Continuing the example, a 288×216 photo in a 192×144 opening with no offset sits
		/// at (−48, −36); a drag of 20 to the right makes X −28. Thumb_Ori_Picture must already be
		/// built.
		/// </summary>
		public void calculate_Pic_Ori_Position()//由于Frame的切割将原始图片的位置发生变化 需重新对原始图片相对于新的Frame位置进行计算
		{
			if (Big_Frame_Image==null) return;

			
			
			double Pic_Frame_Zoom_ratio;
			Pic_Frame_Zoom_ratio=(double)Big_Frame_Image.Width/(double)Thumb_Frame_Image.Width;


			Pic_Ori_Position.Y=Convert.ToInt32((((double)Frame_Rect.Height-(double)Frame_Rect.Top)/Pic_Frame_Zoom_ratio-Thumb_Ori_Picture.Height)/2)+
				GlobalClass.Pic_Point.Y;
			Pic_Ori_Position.X=Convert.ToInt32((((double)Frame_Rect.Width-(double)Frame_Rect.Left)/Pic_Frame_Zoom_ratio-Thumb_Ori_Picture.Width)/2)+
				GlobalClass.Pic_Point.X;
		}
		/// <summary>
		/// Compares the photo's longer side with the opening's matching side: a landscape photo is
		/// fitted by width, a portrait or square one by height. Example: a 1600-wide photo and a
		/// 640-wide opening give 2.5. The other side is not checked, so it can extend past the
		/// opening and be cropped.
		/// </summary>
		public void calculate_Pic_Ori_Zoom_times()
		{
			if (Big_Ori_Picture==null) return;

			if (Big_Ori_Picture.Width>Big_Ori_Picture.Height)
			{

				Pic_Ori_Zoom_times=(double)Big_Ori_Picture.Width/(double)(Frame_Rect.Width-Frame_Rect.Left);
			}
			else
			{
				Pic_Ori_Zoom_times=(double)Big_Ori_Picture.Height/(double)(Frame_Rect.Height-Frame_Rect.Top);
			}
		}
		/// <summary>
		/// Replaces Big_Ori_Picture from the file, then rebuilds the scaled photo and its position;
		/// the frame must already be loaded. Pic_mix_times and Pic_Point are left as they are.
		/// </summary>
		public bool reset_pic(string pic_name)	//如果能读到图片则返回true否则返回false
		{
		
			try
			{
				Big_Ori_Picture=new Bitmap(pic_name);
			}
			catch
			{
				return false;
			}
			
			calculate_Pic_Ori_Zoom_times();	//调整比例到界面可接受的比例
			
			initialz_Picture();	//生成可用于显示并调节的原始图片
			GlobalClass.Pic_Dis_Rect=new  Rectangle(0,0,Big_Ori_Picture.Width,Big_Ori_Picture.Height);	

			calculate_Pic_Ori_Position(); //计算图片的初始位置
			return true;
		}
		//指向frame文件读取标识文件 和 高清图片 thumb 图片
		public void initializ_Frame_Pic(string Frame_File_path)
		{

			Big_Frame_Image=null;
			Thumb_Frame_Image=null;
			// Clearing the picture box first means a frame file with no image leaves an empty
			// preview.
			pictureBox1.Image=null;
			//打开frame文件流
			FileStream Frame_fs = new FileStream(Frame_File_path, FileMode.Open);
			BinaryReader br = new BinaryReader(Frame_fs);
			xpf_file_operate ff = new xpf_file_operate();
			Big_Frame_Image = ff.get_ori_image(Frame_fs, br);
			if (Big_Frame_Image == null)
			{
				MessageBox.Show("该照片框没有标准图片，请查找使用....");
				br.Close(); Frame_fs.Close();
				return;
			}
			try
			{
				string framp_t_Rect = ff.get_text_info(Frame_fs, br, 0);
				string[] framp_t_Rect_arry;
				framp_t_Rect_arry = framp_t_Rect.Split(',');
				Frame_Rect = new Rectangle(Convert.ToInt32(framp_t_Rect_arry[0]), Convert.ToInt32(framp_t_Rect_arry[1]), Convert.ToInt32(framp_t_Rect_arry[2]), Convert.ToInt32(framp_t_Rect_arry[3]));
				string framp_t_tran_color = ff.get_text_info(Frame_fs, br, 1);
				string[] framp_t_tran_color_arry;
				framp_t_tran_color_arry = framp_t_tran_color.Split(',');
				Frame_tran_color = Color.FromArgb(Convert.ToInt32(framp_t_tran_color_arry[0]), Convert.ToInt32(framp_t_tran_color_arry[1]), Convert.ToInt32(framp_t_tran_color_arry[2]));
			}
			finally
			{
				br.Close(); Frame_fs.Close();
			}

            Load_Thumb_Ori_Frame(); //产生thumb格式的表框架
		}
        /// <summary>
        /// Shrinks the frame to fit Current_pic_dis_size and centres the picture box on it. A frame
        /// no larger than that area is shown at full size. The box is exactly the thumbnail's size,
        /// so mouse coordinates on it are thumbnail pixels.
        /// </summary>
        public void Load_Thumb_Ori_Frame()
        {              
            if (Big_Frame_Image.Width > Current_pic_dis_size.Width || Big_Frame_Image.Height > Current_pic_dis_size.Height) //说明原图太大
            {
                Frame_Dis_times = GlobalClass.cal_zoom_ratio(Big_Frame_Image.Width, Big_Frame_Image.Height, Current_pic_dis_size.Width, Current_pic_dis_size.Height); //计算将原图调到Form2界面所能容纳的大小        
            }
            else
            {
                Frame_Dis_times = 1;
            }
            int w = Convert.ToInt32(Big_Frame_Image.Width / Frame_Dis_times); int h = Convert.ToInt32(Big_Frame_Image.Height / Frame_Dis_times);
            Thumb_Frame_Image = new Bitmap(w, h);
            Graphics g = Graphics.FromImage(Thumb_Frame_Image);
            g.DrawImage(Big_Frame_Image, new Rectangle(0, 0, w, h), new Rectangle(0, 0, Big_Frame_Image.Width, Big_Frame_Image.Height), GraphicsUnit.Pixel);

            pictureBox1.Width = w; pictureBox1.Height = h;
            pictureBox1.Left = (Current_pic_dis_size.Width - pictureBox1.Width) / 2;
            pictureBox1.Top = (Current_pic_dis_size.Height - pictureBox1.Height) / 2;

            Draw_Resource_Dispose(null, g, null);
        }		
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Lays out the form only when its width has changed, which includes the first paint. The
		/// frame list goes to the bottom, the button strip to its top right edge and the progress
		/// bar just above it. Once load_done is set, it also reloads the frame so the thumbnail is
		/// resized to the new area and re-centred. The event argument is never read, which lets
		/// Load call this with null.
		/// </summary>
		private void Form2_Paint(object sender, PaintEventArgs e)
		{
			
			if (Def_width==this.Width) return ; //if not a new width then exit
			Def_width=this.Width;

			frameList_Control1.Top=this.ClientSize.Height-frameList_Control1.Height; //移动频道表	
			frameList_Control1.Left=0;			

            Current_pic_dis_size.Width = this.Width;
            Current_pic_dis_size.Height = this.ClientSize.Height - frameList_Control1.Height; //计算当前能显示的最大size
            frameList_Control1.Width = this.Width;

            pictureBox1.Top=0; //移动图片表
            pictureBox1.Left = 0;
            panel1.Left = frameList_Control1.Width - panel1.Width; //移动按钮条
            panel1.Top = frameList_Control1.Top + 1;

            progressBar1.Left = 0; progressBar1.Width = this.Width;
            progressBar1.Top = frameList_Control1.Top-progressBar1.Height;

            Application.DoEvents(); //刷新 
                        			
			if (load_done) refresh_image();//防止第一次加载时产生的闪烁

			
		}
		//处理程序相关内存占用问题
		private void Dispose_resource()
		{
			Draw_Resource_Dispose(null,null,Big_Ori_Picture);
			Draw_Resource_Dispose(null,null,Thumb_Ori_Picture);
			Draw_Resource_Dispose(null,null,Big_Frame_Image);
			Draw_Resource_Dispose(null,null,Thumb_Frame_Image);

		}
		/// <summary>
		/// Returns to the first step. is_exit is cleared before Close; otherwise Form2_Closing
		/// would end the whole application.
		/// </summary>
		private void menuItem1_Click_1(object sender, System.EventArgs e)
		{

			Dispose_resource();
			GlobalClass.ori_filename="";			
			is_exit=false;
			this.Close();
			GlobalClass.Step1.Show();
		}
		
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			
		}

		private void Form2_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Any close that is not preceded by clearing is_exit, such as the window's own close, ends
		/// the application.
		/// </summary>
		private void Form2_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (is_exit) Application.Exit();
		}
		/// <summary>
		/// Renders the final image at full frame resolution and moves on to Form3. The photo is
		/// drawn into a white bitmap the size of the opening, at the preview position and size
		/// multiplied back up by the frame ratio, so the result matches the preview. That bitmap
		/// goes at the opening's origin in GlobalClass.Gobal_bitmap, and the full-size frame is
		/// drawn over it with its keyed colour transparent.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if (Big_Frame_Image==null||Big_Ori_Picture==null)
			{
				MessageBox.Show("没有原始图片或边框数据。请退到上一步骤重来");
				return;
			}

			Bitmap object_pic;
			Graphics dis;
			Graphics object_canvas;
			try
			{
				object_pic=new Bitmap((Frame_Rect.Width-Frame_Rect.Left),(Frame_Rect.Height-Frame_Rect.Top));	
				GlobalClass.Gobal_bitmap=new Bitmap(Big_Frame_Image.Width,Big_Frame_Image.Height);
				dis=Graphics.FromImage(GlobalClass.Gobal_bitmap);
				object_canvas=Graphics.FromImage(object_pic);
			}
			catch
			{
				MessageBox.Show("图片错误");
				return;
			}
			Cursor.Current=Cursors.WaitCursor;
			//保留最后操作前的图片以便下次用

			string image_path = Path.Combine(GlobalClass.currentdir,"last_process.png");
			try
			{
				
				Big_Ori_Picture.Save(image_path,ImageFormat.Png);
			}
			catch
			{	//失败则用bmp 
				
				Big_Ori_Picture.Save(image_path,ImageFormat.Bmp);
			}

			//计算界面上图片与原始图片的比例
			double Pic_Frame_Zoom_ratio;
			Pic_Frame_Zoom_ratio=(double)Big_Frame_Image.Width/(double)Thumb_Frame_Image.Width;
			this.progressBar1.Visible=true;
			this.progressBar1.Value=10;
			
			// Example: with a frame ratio of 3.33, a preview position of (−48, −36) becomes (−160,
			// −120), and a 288-wide preview photo is drawn 960 wide.
			int Real_V=Convert.ToInt32(this.Pic_Ori_Position.X*Pic_Frame_Zoom_ratio);
			int Real_H=Convert.ToInt32(this.Pic_Ori_Position.Y*Pic_Frame_Zoom_ratio);

			

			ImageAttributes opacityImgAttr = new ImageAttributes();
			
			object_canvas.FillRectangle(new SolidBrush(Color.White),0,0,object_pic.Width,object_pic.Height);

			object_canvas.DrawImage(Big_Ori_Picture,new Rectangle(Real_V,
				Real_H,
				Convert.ToInt32(Thumb_Ori_Picture.Width*Pic_Frame_Zoom_ratio),
				Convert.ToInt32(Thumb_Ori_Picture.Height*Pic_Frame_Zoom_ratio))
				,
				new Rectangle(0,0,Big_Ori_Picture.Width,Big_Ori_Picture.Height),GraphicsUnit.Pixel);

			dis.FillRectangle(new SolidBrush(Color.White),0,0,GlobalClass.Gobal_bitmap.Width,GlobalClass.Gobal_bitmap.Height);
			dis.DrawImage(object_pic,Frame_Rect.X,Frame_Rect.Y);

			

			
			opacityImgAttr.SetColorKey(Frame_tran_color,Frame_tran_color);	
				
			dis.DrawImage(Big_Frame_Image,new Rectangle(0, 0, Big_Frame_Image.Width, Big_Frame_Image.Height), 0, 0, Big_Frame_Image.Width, Big_Frame_Image.Height, GraphicsUnit.Pixel, opacityImgAttr);

			
			dis=null;
			object_canvas=null;
			object_pic=null;
			Thumb_Frame_Image=null;
			Thumb_Ori_Picture=null;

			// Clearing is_exit before Close means moving on to Form3 does not end the application;
			// the rendered image stays in GlobalClass.Gobal_bitmap.
			is_exit=false;			
			Dispose_resource();
			Cursor.Current=Cursors.Default;
			this.Close();
			Form3 newform=new Form3();
			newform.Show();
			
		}

		private void frameList_Control1_Click(object sender, System.EventArgs e)
		{
			
		}
		public void process_picbox_cilck(string file_name)
		{
			
			GlobalClass.Current_Frmae_Files=file_name; //将当前选中的项目设置为全局变量
			
			

			refresh_image(); //根据当前选中的文件重新合成图片
		}
		/// <summary>
		/// Reloads the current frame and recomposes the preview with the photo at its default fit.
		/// Zoom and drag offset are reset, unlike in Zoom_operate and the rotate handlers, which
		/// keep the offset. The frame is read before the photo is rescaled, because the scale
		/// depends on Frame_Rect and on the thumbnail's size. It runs on frame selection, on a
		/// width change after load, and from restore.
		/// </summary>
		public void refresh_image()
		{
			if (GlobalClass.Current_Frmae_Files==null) return; //empty frame list: nothing to compose
			GlobalClass.Pic_mix_times=1;
			GlobalClass.Pic_Point=new Point(0,0);
			if (Big_Frame_Image!=null) Big_Frame_Image.Dispose();
			if (Thumb_Frame_Image!=null) Thumb_Frame_Image.Dispose();

				
			progressBar1.Left=0; progressBar1.Width=this.Width;
			progressBar1.Top=frameList_Control1.Top-progressBar1.Height;
			progressBar1.Visible=true;
			progressBar1.Value=10;
			Application.DoEvents(); //刷新					
			
			initializ_Frame_Pic(GlobalClass.Current_Frmae_Files);

			progressBar1.Value=50;
			
			calculate_Pic_Ori_Zoom_times();	//调整比例到界面可接受的比例
			initialz_Picture();	//生成可用于显示并调节的原始图片
			GlobalClass.Pic_Dis_Rect=new  Rectangle(0,0,Big_Ori_Picture.Width,Big_Ori_Picture.Height);	
			calculate_Pic_Ori_Position(); //计算图片的初始位置
			progressBar1.Value=70;
			Mix_picture();	//合成照片
			progressBar1.Value=100;
			progressBar1.Visible=false;
			progressBar1.Value=0;

		}

		/// <summary>
		/// Records where the press started, in picture-box coordinates, which are preview pixels of
		/// the composed image.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			this.Picture_clicked=true;

			this.Temp_mouse_posi.X=e.X;
			this.Temp_mouse_posi.Y=e.Y;
		}

		/// <summary>
		/// Adds the distance from press to release to the shared offset, so a drag moves the photo
		/// by the same number of preview pixels. Example: a press at (50, 40) and a release at (70,
		/// 30) add (20, −10). Intermediate moves are not tracked, so the preview updates only on
		/// release.
		/// </summary>
		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			if (Picture_clicked)
			{
				if (Big_Frame_Image==null) return;
				
				GlobalClass.Pic_Point=new Point(GlobalClass.Pic_Point.X+(e.X-this.Temp_mouse_posi.X),
					GlobalClass.Pic_Point.Y+(e.Y-this.Temp_mouse_posi.Y));
				
			}

			calculate_Pic_Ori_Position();//计算图像相对于Frame的左上角的位置（有可能为负值的）因为Frame切割后原始左上角的位置发生变化。

			
			Mix_picture();//然后 融合新生图片
			
			Picture_clicked=false;
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{

		}
		private void Zoom_out_default_Style_Image_Button1_Click(object sender, System.EventArgs e)
		{
			Zoom_operate(-0.1);
		}

		
		/// <summary>
		/// Rereads the original photo file, which undoes any rotations; refresh_image then resets
		/// zoom and offset and reloads the frame.
		/// </summary>
		private void restore_default_Style_Image_Button1_Click(object sender, System.EventArgs e)
		{
            this.progressBar1.Visible = true; Application.DoEvents();
            Dispose_resource();
            Thread.Sleep(100);
            this.progressBar1.Value = 15;
            reset_pic(GlobalClass.ori_filename);
            refresh_image();
        }

		private void Zoom_in_default_Style_Image_Button1_Click(object sender, System.EventArgs e)
		{
			Zoom_operate(0.1);
		}
		/// <summary>
		/// Steps the shared zoom factor by times. Any step that would take it above 3.8 or below
		/// 0.1 is refused with a message and no change. The drag offset is kept, so it is applied
		/// on top of the re-centred, resized photo.
		/// </summary>
		private void Zoom_operate(double times)
		{
			if (GlobalClass.Pic_mix_times+times>3.8)
			{
				MessageBox.Show("已是最大");
				return;
			}
			if (GlobalClass.Pic_mix_times+times<0.1)
			{
				MessageBox.Show("已是最小");
				return;
			}
			Thread.Sleep(100);	//防止放大响应过快
			GlobalClass.Pic_mix_times+=times;

			this.progressBar1.Visible=true;
			this.progressBar1.Value=30;
			calculate_Pic_Ori_Zoom_times();	//调整比例到界面可接受的比例
			initialz_Picture();	//生成可用于显示并调节的原始图片
			calculate_Pic_Ori_Position();//计算显示后的图片的起始位置
			this.progressBar1.Value=70;
			Mix_picture();	//合成照片
			this.progressBar1.Value=100;
			progressBar1.Visible=false;
			progressBar1.Value=0;

		}

		/// <summary>
		/// Rotates clockwise, then recomputes the fit because the longer side may change: a
		/// 1600×1200 photo becomes 1200×1600 and is then fitted by height.
		/// </summary>
		private void right_rotate_default_Style_Image_Button2_Click(object sender, System.EventArgs e)
		{
			rotate(90);
			this.progressBar1.Visible=true;
			this.progressBar1.Value=30;
			calculate_Pic_Ori_Zoom_times();	//调整比例到界面可接受的比例
			initialz_Picture();	//生成可用于显示并调节的原始图片
			calculate_Pic_Ori_Position();//计算显示后的图片的起始位置
			this.progressBar1.Value=70;
			Mix_picture();	//合成照片
			this.progressBar1.Value=100;
			progressBar1.Visible=false;
			progressBar1.Value=0;
		}

		/// <summary>
		/// Rotates counterclockwise; the same recompute sequence follows as for the clockwise
		/// button.
		/// </summary>
		private void left_rotate_Style_Image_Button3_Click(object sender, System.EventArgs e)
		{
			this.progressBar1.Visible=true;
			this.progressBar1.Value=10;
			rotate(270);
			this.progressBar1.Value=30;
			calculate_Pic_Ori_Zoom_times();	//调整比例到界面可接受的比例
			initialz_Picture();	//生成可用于显示并调节的原始图片
			calculate_Pic_Ori_Position();//计算显示后的图片的起始位置
			this.progressBar1.Value=70;
			Mix_picture();	//合成照片
			this.progressBar1.Value=100;
			progressBar1.Visible=false;
			progressBar1.Value=0;
		}
		/// <summary>
		/// Replaces Big_Ori_Picture with a copy rotated by direction degrees, copying 32-bit pixels
		/// through pointers, so the project must allow unsafe code. The rotate buttons pass only 90
		/// and 270. If either bitmap cannot be created or locked, a message is shown and the photo
		/// is left as it was.
		/// </summary>
		unsafe private void rotate(int direction)
		{
            Dispose_resource();
            Thread.Sleep(100);
            Bitmap from;
            Bitmap tobmp;
            BitmapData frombd;
            BitmapData desbd;

            try
            {
                from = (Bitmap)Big_Ori_Picture;
                tobmp = new Bitmap(Big_Ori_Picture.Height, Big_Ori_Picture.Width);//交换原始图
                frombd = from.LockBits(new Rectangle(0, 0, Big_Ori_Picture.Width, Big_Ori_Picture.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                desbd = tobmp.LockBits(new Rectangle(0, 0, Big_Ori_Picture.Height, Big_Ori_Picture.Width), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

            }
            catch
            {
                MessageBox.Show("图片太大，请按PhotoFrame++里面关闭");
                tobmp = null;
                from = null;
                frombd = null;
                desbd = null;
                return;
            }
            // The destination's dimensions are the source's swapped: w is the source height and h
            // the source width.
            int w = tobmp.Width;
            int h = tobmp.Height;
            int sw = from.Width;
            int sh = from.Height;
            int ww = w - 1;
            int hh = h - 1;
            int* srcBuf, desBuf;
            //这个方法比较标准获取数组指针
            srcBuf = (int*)frombd.Scan0.ToPointer();
            desBuf = (int*)desbd.Scan0.ToPointer();
            this.progressBar1.Value = 25;
            this.progressBar1.Visible = true; Application.DoEvents();
            switch (direction)
            {
                // Clockwise: source (r, c) goes to destination row c, column w−1−r. Example: in a
                // 4-wide, 3-tall photo the top-left pixel (0,0) lands at row 0, column 2, the
                // top-right corner of the 3-wide result.
                case 90:
                    for (int r = 0; r < sh; ++r)
                    {
                        int r2 = ww - r;
                        for (int c = 0; c < sw; ++c)
                        {
                            int sn = c + r * sw;
                            int tr = c;
                            int tn = r2 + tr * w;
                            desBuf[tn] = srcBuf[sn];
                        }
                    }
                    break;
                case 180:
                    for (int r = 0; r < sh; ++r)
                    {
                        int rm = (hh - r) * w;
                        for (int c = 0; c < sw; ++c)
                        {
                            int sn = c + r * sw;
                            int cc = ww - c;
                            int tn = cc + rm;
                            desBuf[tn] = srcBuf[sn];
                        }
                    }
                    break;
                // Counterclockwise: source (r, c) goes to row h−1−c, column r, so the top-left
                // pixel lands at the bottom-left.
                case 270:
                    for (int r = 0; r < sh; ++r)
                    {
                        int tc = r;
                        for (int c = 0; c < sw; ++c)
                        {
                            int sn = c + r * sw;
                            int tr = hh - c;
                            int tn = tc + tr * w;
                            desBuf[tn] = srcBuf[sn];
                        }
                    }
                    break;
            }

            // Both bitmaps must be unlocked before either is drawn or locked again.
            from.UnlockBits(frombd);
            tobmp.UnlockBits(desbd);

            this.progressBar1.Maximum = 100; this.progressBar1.Value = 100;
            this.progressBar1.Visible = false; //完毕 关闭进度条
            Big_Ori_Picture = tobmp;

            tobmp = null;
            from = null;
            frombd = null;
            desbd = null;
        }

		/// <summary>
		/// KeyPreview is set, so arrow keys reach the form even when a child control has focus.
		/// Each press nudges the shared offset by one preview pixel and recomposes; for example,
		/// Left lowers X by one. Enter takes the same path as the next-page menu item.
		/// </summary>
		private void Form2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode==Keys.Up||e.KeyCode==Keys.Down||e.KeyCode==Keys.Left||e.KeyCode==Keys.Right)
			{
				Point tpoin=new Point(GlobalClass.Pic_Point.X,GlobalClass.Pic_Point.Y);
				if (e.KeyCode==Keys.Up) tpoin.Y-=1;
				if (e.KeyCode==Keys.Down) tpoin.Y+=1;
				if (e.KeyCode==Keys.Left) tpoin.X-=1;
				if (e.KeyCode==Keys.Right) tpoin.X+=1;


				GlobalClass.Pic_Point=tpoin;


				calculate_Pic_Ori_Position();//计算图像相对于Frame的左上角的位置（有可能为负值的）因为Frame切割后原始左上角的位置发生变化。

			
				Mix_picture();//然后 融合新生图片
			
				Picture_clicked=false;
			}
			if (e.KeyCode==Keys.Enter)
			{
				menuItem2_Click(null,null);
			}
			
		}

	}
}
