// Stand-in for Windows Mobile's Microsoft.WindowsMobile.Forms.SelectPictureDialog, which is not
// to be had off the device: the picture picker becomes WinForms' open-file dialog. There is no
// camera, so CameraAccess is kept but changes nothing. One picker is open at a time: Mono repaints
// the form under a modal dialog at once when the dialog disables it, and Form1 opens the picker
// on every paint, so a call made while a picker is open is cancelled at once.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
	public class SelectPictureDialog : Component
	{
		public string Title { get; set; }
		public bool CameraAccess { get; set; }
		public string Filter { get; set; }
		/// <summary>The chosen file's path; empty when the user cancels.</summary>
		public string FileName { get; private set; } = "";

		private static bool showing;

		public DialogResult ShowDialog()
		{
			if (showing) return DialogResult.Cancel;
			showing = true;
			try
			{
				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.Title = Title;
					dialog.Filter = Filter;
					DialogResult result = dialog.ShowDialog();
					FileName = result == DialogResult.OK ? dialog.FileName : "";
					return result;
				}
			}
			finally
			{
				showing = false;
			}
		}
	}
}
