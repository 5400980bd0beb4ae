/*
 * Covers Form1 and Start_Form: the first paint handing over to the start screen, the start
 * screen's two menu items, picking a photo with the dialog or the DocumentList, and
 * GlobalClass.cal_zoom_ratio. Private handlers and fields are reached through the Helpers' Call,
 * Click, Get and Set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Xunit;
using static Mobile_Photo_Frame.Tests.Helpers;

namespace Mobile_Photo_Frame.Tests
{
	// The start, the start screen, and choosing a photo with the picker or the file list.
	public class StepsTests : IDisposable
	{
		public void Dispose()
		{
			CloseAll();
		}

		[Fact]
		public void First_paint_hides_step_1_and_opens_the_start_screen()
		{
			Form1 step1 = new Form1();
			step1.Show();
			PumpUntil(() => Open<Start_Form>() != null);

			Assert.NotNull(Open<Start_Form>());
			Assert.False(step1.Visible);
		}

		[Fact]
		public void Start_screen_goes_on_to_step_1_or_leaves_the_program()
		{
			Form1 step1 = new Form1();
			// Form1_Load runs first so GlobalClass.Step1 refers to this form before Start_Form
			// shows it.
			Click(step1, "Form1_Load");
			Start_Form start = new Start_Form();
			start.Show();

			Get<MenuItem>(start, "menuItem2").PerformClick();
			Assert.True(start.IsDisposed);
			Assert.True(step1.Visible);

			Start_Form again = new Start_Form();
			again.Show();
			Get<MenuItem>(again, "menuItem1").PerformClick();
			Assert.True(again.IsDisposed);
			// Exit goes through Application.Exit, which disposes step 1 as well.
			Assert.True(step1.IsDisposed);
		}

		[Fact]
		public void Picker_opens_the_chosen_photo_and_a_cancel_loads_nothing()
		{
			string photo = Photo(Color.Green);
			Form1 step1 = new Form1();
			Click(step1, "Form1_Load");
			// first_show is forced true so each direct Form1_Paint call takes the path that offers
			// a photo.
			Set(step1, "first_show", true);

			AnswerDialog();
			Call(step1, "Form1_Paint", step1, null);
			Assert.Null(Open<Form2>());

			AnswerDialog(photo);
			Call(step1, "Form1_Paint", step1, null);
			Assert.Equal(photo, GlobalClass.ori_filename);
			Assert.NotNull(Open<Form2>());
		}

		[Fact]
		public void File_list_shows_the_folders_images_and_opens_the_activated_one()
		{
			string dir = TempDir();
			string photo = Path.Combine(dir, "a.bmp");
			File.Copy(Photo(Color.Green), photo);
			File.Copy(photo, Path.Combine(dir, "b.jpg"));
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
			Form1 step1 = new Form1();
			step1.Show();
			// With Current_OSver set to 4, the paint shows the DocumentList instead of the picker
			// dialog.
			Set(step1, "Current_OSver", 4);
			Set(step1, "first_show", true);
			DocumentList list = Get<DocumentList>(step1, "documentList1");
			list.SelectedDirectory = dir;

			Call(step1, "Form1_Paint", step1, null);
			Assert.True(list.Visible);
			// notes.txt is left out, so only image files are listed.
			Assert.Equal(new[] { "a.bmp", "b.jpg" }, list.Items.Cast<string>());

			list.SelectedIndex = 0;
			Call(list, "OnDoubleClick", EventArgs.Empty);
			Assert.Equal(photo, GlobalClass.ori_filename);
			Assert.True(GlobalClass.Step2_is_renew);
			Assert.NotNull(Open<Form2>());
		}

		[Fact]
		public void Zoom_ratio_is_the_larger_of_the_two_side_ratios()
		{
			// 960/240 = 4 beats 480/189 ≈ 2.54, giving 4. For 480x640, 640/189 ≈ 3.39 beats
			// 480/240 = 2.
			Assert.Equal(4.0, GlobalClass.cal_zoom_ratio(960, 480, 240, 189));
			Assert.Equal(640 / 189.0, GlobalClass.cal_zoom_ratio(480, 640, 240, 189), 6);
		}
	}
}
