using System;
using System.Drawing;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// The toolbar icons, embedded from Resources\*.png (blank placeholders for the missing art).
	/// </summary>
	internal class Resource1
	{
		internal static Bitmap Restore { get { return new Bitmap(typeof(Resource1), "Resources.Restore.png"); } }
		internal static Bitmap zoom_out { get { return new Bitmap(typeof(Resource1), "Resources.zoom_out.png"); } }
		internal static Bitmap zoom_in { get { return new Bitmap(typeof(Resource1), "Resources.zoom_in.png"); } }
		internal static Bitmap left { get { return new Bitmap(typeof(Resource1), "Resources.left.png"); } }
		internal static Bitmap right { get { return new Bitmap(typeof(Resource1), "Resources.right.png"); } }
	}
}
