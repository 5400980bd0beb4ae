using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share GlobalClass and one message queue: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobile_Photo_Frame.Tests
{
	static class Helpers
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static readonly Color Green = Color.FromArgb(0, 200, 0);
		// The border colours of the shipped frames (src/Frame).
		public static readonly Color LandscapeBorder = Color.FromArgb(139, 69, 19);
		public static readonly Color PortraitBorder = Color.FromArgb(0, 0, 128);

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, Any).SetValue(target, value);
		}

		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, Any).Invoke(target, args);
		}

		/// <summary>Runs an event handler of a form as its control would.</summary>
		public static void Click(object target, string handler)
		{
			Call(target, handler, null, EventArgs.Empty);
		}

		public static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A 24-bit photo file of one colour, its top-left quarter painted <paramref name="corner"/>.</summary>
		public static string Photo(int width, int height, Color color, Color corner)
		{
			string path = Path.Combine(TempDir(), "photo.bmp");
			using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(color);
				g.FillRectangle(new SolidBrush(corner), 0, 0, width / 2, height / 2);
				bmp.Save(path, ImageFormat.Bmp);
			}
			return path;
		}

		public static string Photo(Color color)
		{
			return Photo(300, 200, color, color);
		}

		/// <summary>Starts the program's Form1 (its Load, not its paint) and chooses the photo as step 1 does.</summary>
		public static Form2 OpenPreview(string photo, string programDir = null)
		{
			Form1 step1 = new Form1();
			Click(step1, "Form1_Load");
			if (programDir != null) GlobalClass.currentdir = programDir;
			Call(step1, "load_pic_to_s2", photo);
			return Open<Form2>();
		}

		public static T Open<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T) return (T)form;
			return null;
		}

		/// <summary>Pumps messages until the condition holds or two seconds pass.</summary>
		public static void PumpUntil(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Answers the next modal dialog from a timer: a file dialog gets the path typed and
		/// accepted; with no path the dialog (or a message box) is closed.
		/// </summary>
		public static void AnswerDialog(string path = null)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					if (!dialog.Modal) continue;
					timer.Dispose();
					if (path == null)
					{
						dialog.Close();
						return;
					}
					foreach (Control control in dialog.Controls)
					{
						ComboBox box = control as ComboBox;
						if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = path;
					}
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			timer.Start();
		}

		/// <summary>Closes every form a test left open, without the Application.Exit of their Closing.</summary>
		public static void CloseAll()
		{
			Form[] forms = new Form[Application.OpenForms.Count];
			((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
			foreach (Form form in forms)
			{
				if (form.GetType().GetField("is_exit", Any) != null) Set(form, "is_exit", false);
				form.Dispose();
			}
			if (GlobalClass.Step1 != null) GlobalClass.Step1.Dispose();
		}
	}
}
