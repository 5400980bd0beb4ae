using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// The preview toolbar's image button: draws Back_Image over its whole face.
	/// </summary>
	public class Default_Style_Image_Button : Control
	{
		private Image back_image;

		public Image Back_Image
		{
			get { return back_image; }
			set { back_image = value; this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (back_image != null)
				e.Graphics.DrawImage(back_image, this.ClientRectangle, new Rectangle(0, 0, back_image.Width, back_image.Height), GraphicsUnit.Pixel);
			base.OnPaint(e);
		}
	}
}
