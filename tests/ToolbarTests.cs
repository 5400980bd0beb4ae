/*
 * Exercises Form2's toolbar, key and mouse handlers on an open preview, reading its private state
 * through Get. The state checked is the zoom in GlobalClass.Pic_mix_times, the thumbnail and
 * full-size photos, and the pan position Pic_Ori_Position. Solid colours are compared through
 * ToArgb, so only their components matter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Mobile_Photo_Frame.Tests.Helpers;

namespace Mobile_Photo_Frame.Tests
{
	// Zoom, rotate, restore, pan and leaving the preview.
	public class ToolbarTests : IDisposable
	{
		static readonly Color Blue = Color.FromArgb(0, 0, 255);
		static readonly Color Red = Color.FromArgb(255, 0, 0);

		public void Dispose()
		{
			CloseAll();
		}

		static int ThumbWidth(Form2 preview)
		{
			return Get<Image>(preview, "Thumb_Ori_Picture").Width;
		}

		static Color PhotoPixel(Form2 preview, int x, int y)
		{
			return ((Bitmap)Get<Image>(preview, "Big_Ori_Picture")).GetPixel(x, y);
		}

		[Fact]
		public void Zoom_buttons_grow_and_shrink_the_photo_by_a_tenth()
		{
			Form2 preview = OpenPreview(Photo(Blue));
			// fit is the thumbnail photo width expected at zoom 1. It is derived from the
			// preview's initial zoom factor and the ratio of full-size to thumbnail frame widths.
			// Each step then expects Convert.ToInt32 of fit times the zoom.
			double fit = 300 / Get<double>(preview, "Pic_Ori_Zoom_times")
				/ ((double)Get<Image>(preview, "Big_Frame_Image").Width / Get<Image>(preview, "Thumb_Frame_Image").Width);

			Click(preview, "Zoom_in_default_Style_Image_Button1_Click");
			Assert.Equal(1.1, GlobalClass.Pic_mix_times, 6);
			Assert.Equal(Convert.ToInt32(fit * 1.1), ThumbWidth(preview));

			Click(preview, "Zoom_out_default_Style_Image_Button1_Click");
			Assert.Equal(1.0, GlobalClass.Pic_mix_times, 6);
			Assert.Equal(Convert.ToInt32(fit), ThumbWidth(preview));
		}

		[Fact]
		public void Zoom_stops_at_its_bounds_with_a_message()
		{
			Form2 preview = OpenPreview(Photo(Blue));

			// The zoom is put straight onto its bound; one more step is refused after a message,
			// which leaves the value unchanged.
			GlobalClass.Pic_mix_times = 3.75;
			AnswerDialog();
			Click(preview, "Zoom_in_default_Style_Image_Button1_Click");
			Assert.Equal(3.75, GlobalClass.Pic_mix_times);

			GlobalClass.Pic_mix_times = 0.15;
			AnswerDialog();
			Click(preview, "Zoom_out_default_Style_Image_Button1_Click");
			Assert.Equal(0.15, GlobalClass.Pic_mix_times);
		}

		[Fact]
		public void Rotate_buttons_turn_the_photo_clockwise_and_counter_clockwise()
		{
			// The top-left quarter of the photo is red, the rest blue.
			Form2 preview = OpenPreview(Photo(40, 30, Blue, Red));

			Click(preview, "right_rotate_default_Style_Image_Button2_Click");
			// A clockwise turn makes the 40x30 photo 30x40 and moves the red top-left quarter to
			// the top right, so (25,5) is red and (5,5) is blue.
			Assert.Equal(new Size(30, 40), Get<Image>(preview, "Big_Ori_Picture").Size);
			Assert.Equal(Red.ToArgb(), PhotoPixel(preview, 25, 5).ToArgb());
			Assert.Equal(Blue.ToArgb(), PhotoPixel(preview, 5, 5).ToArgb());

			Click(preview, "left_rotate_Style_Image_Button3_Click");
			// Two counter-clockwise turns from there equal one counter-clockwise turn of the
			// original, which puts red at the bottom left.
			Click(preview, "left_rotate_Style_Image_Button3_Click");
			Assert.Equal(new Size(30, 40), Get<Image>(preview, "Big_Ori_Picture").Size);
			Assert.Equal(Red.ToArgb(), PhotoPixel(preview, 5, 35).ToArgb());
			Assert.Equal(Blue.ToArgb(), PhotoPixel(preview, 5, 5).ToArgb());
		}

		[Fact]
		public void Dragging_and_arrow_keys_move_the_photo_in_the_opening()
		{
			Form2 preview = OpenPreview(Photo(Blue));
			Point start = Get<Point>(preview, "Pic_Ori_Position");

			Call(preview, "pictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Call(preview, "pictureBox1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 25, 17, 0));
			// A drag adds the mouse-up minus mouse-down offset: (25-10, 17-10) = (15, 7).
			Assert.Equal(new Point(start.X + 15, start.Y + 7), Get<Point>(preview, "Pic_Ori_Position"));

			Call(preview, "Form2_KeyDown", null, new KeyEventArgs(Keys.Left));
			Call(preview, "Form2_KeyDown", null, new KeyEventArgs(Keys.Down));
			// Each arrow key moves one pixel: Left takes 15 to 14, and Down takes 7 to 8.
			Assert.Equal(new Point(start.X + 14, start.Y + 8), Get<Point>(preview, "Pic_Ori_Position"));
		}

		[Fact]
		public void Restore_reads_the_photo_again_at_zoom_1_without_pan()
		{
			Form2 preview = OpenPreview(Photo(40, 30, Blue, Red));
			Point start = Get<Point>(preview, "Pic_Ori_Position");
			Click(preview, "Zoom_in_default_Style_Image_Button1_Click");
			Click(preview, "right_rotate_default_Style_Image_Button2_Click");
			Call(preview, "Form2_KeyDown", null, new KeyEventArgs(Keys.Up));

			// Restore reads the photo file again, so the rotation is undone and red is back at the
			// top left. Zoom and pan return to 1 and their starting values.
			Click(preview, "restore_default_Style_Image_Button1_Click");

			Assert.Equal(1.0, GlobalClass.Pic_mix_times);
			Assert.Equal(Point.Empty, GlobalClass.Pic_Point);
			Assert.Equal(start, Get<Point>(preview, "Pic_Ori_Position"));
			Assert.Equal(Red.ToArgb(), PhotoPixel(preview, 5, 5).ToArgb());
		}

		[Fact]
		public void Exit_item_goes_back_to_step_1_without_a_photo()
		{
			Form2 preview = OpenPreview(Photo(Blue));

			// The exit item returns to step 1 with no photo chosen rather than ending the program.
			Click(preview, "menuItem1_Click_1");

			Assert.True(preview.IsDisposed);
			Assert.Equal("", GlobalClass.ori_filename);
			Assert.True(GlobalClass.Step1.Visible);
		}
	}
}
