/*
 * Tests frame files and the framed preview. The tests read a bundled .xpf frame through
 * xpf_file_operate, write a frame file by hand, and open Form2 through the Helpers to inspect what
 * its pictureBox1 shows. Tests leave forms open, so Dispose closes them all before the next test
 * runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static Mobile_Photo_Frame.Tests.Helpers;

namespace Mobile_Photo_Frame.Tests
{
	// Reading frame files, the framed preview and picking another frame.
	public class FrameTests : IDisposable
	{
		public void Dispose()
		{
			CloseAll();
		}

		/// <summary>
		/// Reads the preview's private pictureBox1 image; null means nothing was composed.
		/// </summary>
		static Bitmap Shown(Form2 preview)
		{
			return (Bitmap)Get<PictureBox>(preview, "pictureBox1").Image;
		}

		[Fact]
		public void Frame_file_gives_its_image_opening_and_key_colour_in_any_order()
		{
			// The frame files sit in a Frame folder beside the built assembly.
			string path = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "Frame", "landscape.xpf");
			xpf_file_operate ff = new xpf_file_operate();
			using (FileStream fs = new FileStream(path, FileMode.Open))
			using (BinaryReader br = new BinaryReader(fs))
			{
				// The calls read the image, then entry 1, then entry 0, so each read must position
				// the stream itself rather than rely on where the previous read stopped.
				Assert.Equal(new Size(640, 480), ff.get_ori_image(fs, br).Size);
				Assert.Equal("255,0,255", ff.get_text_info(fs, br, 1));
				Assert.Equal("40,40,600,440", ff.get_text_info(fs, br, 0));
			}
		}

		[Fact]
		public void Frame_file_without_an_image_gives_null()
		{
			string path = Path.Combine(TempDir(), "empty.xpf");
			using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
			{
				// The file holds the two text entries between two ints and no image bytes;
				// get_ori_image must yield null rather than throw.
				bw.Write(2);
				bw.Write("0,0,10,10");
				bw.Write("255,0,255");
				bw.Write(0);
			}
			using (FileStream fs = new FileStream(path, FileMode.Open))
			using (BinaryReader br = new BinaryReader(fs))
			{
				Assert.Null(new xpf_file_operate().get_ori_image(fs, br));
			}
		}

		[Fact]
		public void Preview_shows_the_photo_in_the_first_frames_opening()
		{
			Form2 preview = OpenPreview(Photo(Green));

			Bitmap shown = Shown(preview);
			Assert.EndsWith("landscape.xpf", GlobalClass.Current_Frmae_Files);
			// Pixel (2,2) lies in the frame's border and the centre lies in its opening, so one
			// check per region proves the photo is drawn under the frame.
			Assert.Equal(LandscapeBorder.ToArgb(), shown.GetPixel(2, 2).ToArgb());
			Assert.Equal(Green.ToArgb(), shown.GetPixel(shown.Width / 2, shown.Height / 2).ToArgb());
		}

		[Fact]
		public void Preview_stays_empty_without_frame_files()
		{
			string programDir = TempDir();
			Directory.CreateDirectory(Path.Combine(programDir, "Frame"));

			Form2 preview = OpenPreview(Photo(Green), programDir);

			// With an empty Frame folder no frame is chosen, so nothing is composed and the
			// current frame stays null.
			Assert.Null(Shown(preview));
			Assert.Null(GlobalClass.Current_Frmae_Files);

			// A new width repaints, and the toolbar stays usable, with nothing to compose.
			preview.Width += 20;
			// The paint handler gets null event args here, so this path must not touch them.
			Call(preview, "Form2_Paint", preview, null);
			Click(preview, "Zoom_in_default_Style_Image_Button1_Click");
			Assert.Null(Shown(preview));
		}

		[Fact]
		public void Unreadable_photo_shows_the_message_and_goes_back_to_step_1()
		{
			string bad = Path.Combine(TempDir(), "bad.jpg");
			File.WriteAllText(bad, "not a photo");

			AnswerDialog();
			Form2 preview = OpenPreview(bad);
			bool step1_shown = false;
			GlobalClass.Step1.VisibleChanged += delegate { step1_shown |= GlobalClass.Step1.Visible; };
			// The preview closes itself after the message, not at once, so messages are pumped
			// until it is disposed. The VisibleChanged handler records whether step 1 became
			// visible in the meantime.
			PumpUntil(() => preview.IsDisposed);

			Assert.True(preview.IsDisposed);
			Assert.Equal("", GlobalClass.ori_filename);
			Assert.True(step1_shown);
		}

		[Fact]
		public void Clicking_the_second_thumbnail_recomposes_the_photo_in_that_frame_at_zoom_1()
		{
			Form2 preview = OpenPreview(Photo(Green));
			// Zooming first raises the zoom to 1.1, so the later 1.0 proves that choosing a frame
			// resets it.
			Click(preview, "Zoom_in_default_Style_Image_Button1_Click");
			FrameList_Control strip = Get<FrameList_Control>(preview, "frameList_Control1");

			// The thumbnail strip must sit flush with the bottom of the client area.
			Assert.Equal(preview.ClientSize.Height, strip.Bottom);
			// Controls[1] is the second thumbnail; OnClick is called directly, standing in for a
			// tap.
			Call(strip.Controls[1], "OnClick", EventArgs.Empty);

			Bitmap shown = Shown(preview);
			Assert.EndsWith("portrait.xpf", GlobalClass.Current_Frmae_Files);
			Assert.Equal(1.0, GlobalClass.Pic_mix_times);
			// A portrait frame gives a composite taller than it is wide.
			Assert.True(shown.Height > shown.Width);
			Assert.Equal(PortraitBorder.ToArgb(), shown.GetPixel(2, 2).ToArgb());
			Assert.Equal(Green.ToArgb(), shown.GetPixel(shown.Width / 2, shown.Height / 2).ToArgb());
		}
	}
}
