/*
 * Drives Form2's next-step item into Form3 and checks the result: the 640x480 composite left in
 * GlobalClass.Gobal_bitmap, the kept last_process.png, saving it as JPEG, and the Back item.
 * Dispose closes every form a test opened.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static Mobile_Photo_Frame.Tests.Helpers;

namespace Mobile_Photo_Frame.Tests
{
	// The next step's full-resolution composite, saving it, and the way back.
	public class ResultTests : IDisposable
	{
		public void Dispose()
		{
			CloseAll();
		}

		[Fact]
		public void Next_step_composes_the_photo_into_the_full_size_frame_and_opens_the_result()
		{
			Form2 preview = OpenPreview(Photo(Green));
			string kept = Path.Combine(GlobalClass.currentdir, "last_process.png");
			// Deleting the kept file first lets the later File.Exists check prove that the next
			// step writes it.
			File.Delete(kept);

			Click(preview, "menuItem2_Click");

			Bitmap result = GlobalClass.Gobal_bitmap;
			// The result has the full frame size, not the screen size. Pixel (5,5) falls in the
			// border and the centre (320,240) falls in the opening.
			Assert.Equal(new Size(640, 480), result.Size);
			Assert.Equal(LandscapeBorder.ToArgb(), result.GetPixel(5, 5).ToArgb());
			Assert.Equal(Green.ToArgb(), result.GetPixel(320, 240).ToArgb());
			Assert.True(File.Exists(kept));
			Assert.True(preview.IsDisposed);
			Assert.NotNull(Open<Form3>());
		}

		[Fact]
		public void Next_step_without_a_frame_shows_the_message_and_stays()
		{
			string programDir = TempDir();
			Directory.CreateDirectory(Path.Combine(programDir, "Frame"));
			Form2 preview = OpenPreview(Photo(Green), programDir);

			AnswerDialog();
			Click(preview, "menuItem2_Click");

			Assert.False(preview.IsDisposed);
			Assert.Null(Open<Form3>());
		}

		[Fact]
		public void Save_writes_the_framed_photo_as_a_jpeg()
		{
			Click(OpenPreview(Photo(Green)), "menuItem2_Click");
			string file = Path.Combine(TempDir(), "framed.jpg");

			AnswerDialog(file);
			Click(Open<Form3>(), "menuItem2_Click");

			// Loading the file back checks the real encoding, not just the extension. It also
			// checks that the full resolution was saved rather than the scaled display.
			using (Bitmap saved = new Bitmap(file))
			{
				Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
				Assert.Equal(new Size(640, 480), saved.Size);
			}
		}

		[Fact]
		public void Back_shows_the_preview_again_with_its_frame_zoom_pan_and_rotation()
		{
			// Every kind of state is changed before leaving: a portrait frame, zoom 1.1, a
			// clockwise turn that makes the 40x30 photo 30x40, and a pan to the right.
			Form2 preview = OpenPreview(Photo(40, 30, Green, Color.Red));
			FrameList_Control strip = Get<FrameList_Control>(preview, "frameList_Control1");
			Call(strip.Controls[1], "OnClick", EventArgs.Empty);
			Click(preview, "Zoom_in_default_Style_Image_Button1_Click");
			Click(preview, "right_rotate_default_Style_Image_Button2_Click");
			Call(preview, "Form2_KeyDown", null, new KeyEventArgs(Keys.Right));
			Point position = Get<Point>(preview, "Pic_Ori_Position");
			Click(preview, "menuItem2_Click");

			Click(Open<Form3>(), "menuItem1_Click");
			Form2 again = Open<Form2>();
			// The condition never holds, so the queued messages for the new preview are all
			// handled before its state is inspected.
			PumpUntil(() => false);

			Assert.NotSame(preview, again);
			Assert.EndsWith("portrait.xpf", GlobalClass.Current_Frmae_Files);
			Assert.Equal(1.1, GlobalClass.Pic_mix_times, 6);
			Assert.Equal(position, Get<Point>(again, "Pic_Ori_Position"));
			Assert.Equal(new Size(30, 40), Get<Image>(again, "Big_Ori_Picture").Size);
		}
	}
}
