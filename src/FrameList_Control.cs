using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// The frame strip under the preview: a scrolling row of thumbnails, one for each frame file
	/// (*.xpf) in the Frame folder, in name order. Clicking one raises onPicturebox_cilck with
	/// its file path.
	/// </summary>
	public class FrameList_Control : UserControl
	{
		public delegate void Picturebox_cilck(string file_name);
		public event Picturebox_cilck onPicturebox_cilck;

		public FrameList_Control()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrameList_Control
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "FrameList_Control";
			this.Size = new System.Drawing.Size(240, 79);
			this.ResumeLayout(false);
		}

		//加载Frame目录下的所有frame文件
		public void refresh()
		{
			this.Controls.Clear();
			string frame_dir = Path.Combine(GlobalClass.currentdir, "Frame");
			if (!Directory.Exists(frame_dir)) return;
			string[] files = Directory.GetFiles(frame_dir, "*.xpf");
			Array.Sort(files);
			xpf_file_operate ff = new xpf_file_operate();
			for (int i = 0; i < files.Length; i++)
			{
				FileStream fs = new FileStream(files[i], FileMode.Open, FileAccess.Read);
				BinaryReader br = new BinaryReader(fs);
				PictureBox picbox = new PictureBox();
				picbox.Image = ff.get_ori_image(fs, br);
				br.Close(); fs.Close();
				// The thumbnails sit under the toolbar that Form2 lays over the strip's top.
				picbox.Location = new Point(4 + i * 52, 24);
				picbox.Size = new Size(48, 36);
				picbox.SizeMode = PictureBoxSizeMode.Zoom;
				picbox.Tag = files[i];
				picbox.Click += new EventHandler(picbox_Click);
				this.Controls.Add(picbox);
			}
		}

		//返回第一个frame文件，没有则返回null
		public string get_first_picbox_image()
		{
			if (this.Controls.Count == 0) return null;
			return (string)this.Controls[0].Tag;
		}

		private void picbox_Click(object sender, EventArgs e)
		{
			if (onPicturebox_cilck != null) onPicturebox_cilck((string)((PictureBox)sender).Tag);
		}
	}
}
