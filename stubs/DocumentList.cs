// Stand-in for Windows CE's Microsoft.WindowsCE.Forms.DocumentList, which is not to be had off
// the device: a list box of the files in SelectedDirectory (the user's documents folder when it
// is empty) that the first pattern list of Filter matches. Double-click or Enter on one raises
// DocumentActivated with its full path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public delegate void DocumentListEventHandler(object sender, DocumentListEventArgs e);

	public class DocumentListEventArgs : EventArgs
	{
		public DocumentListEventArgs(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }
	}

	public class DocumentList : ListBox
	{
		private readonly List<string> paths = new List<string>();
		private string filter = "";
		private string selected_directory = "";

		public event DocumentListEventHandler DocumentActivated;

		public string Filter
		{
			get { return filter; }
			set { filter = value; list_files(); }
		}

		public string SelectedDirectory
		{
			get { return selected_directory; }
			set { selected_directory = value; list_files(); }
		}

		private void list_files()
		{
			Items.Clear();
			paths.Clear();
			string dir = selected_directory.Length == 0 ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : selected_directory;
			// Filter is "description|patterns|description|patterns…"; the first patterns are listed.
			string[] parts = filter.Split('|');
			if (parts.Length < 2 || !Directory.Exists(dir)) return;
			foreach (string pattern in parts[1].Split(';'))
				paths.AddRange(Directory.GetFiles(dir, pattern));
			paths.Sort();
			foreach (string path in paths)
				Items.Add(System.IO.Path.GetFileName(path));
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			activate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter) activate();
		}

		private void activate()
		{
			if (SelectedIndex >= 0 && DocumentActivated != null)
				DocumentActivated(this, new DocumentListEventArgs(paths[SelectedIndex]));
		}
	}
}
