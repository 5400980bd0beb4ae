using System;
using System.Drawing;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// What the steps share: the chosen photo and frame, the user's zoom and pan, and the result.
	/// </summary>
	public static class GlobalClass
	{
		public static double Pic_mix_times;	//用户缩放比例
		public static Form1 Step1;
		public static bool Step2_is_renew;	//从其他窗体进入Form2时为true，重新显示新的图片
		public static string currentdir;	//程序所在目录
		public static string ori_filename;	//原始照片文件
		public static string Current_Frmae_Files;	//当前选中的frame文件
		public static string dis_form;
		public static Point Pic_Point;		//用户拖动的偏移
		public static Rectangle Pic_Dis_Rect;
		public static Bitmap Gobal_bitmap;	//合成后的高清图片

		/// <summary>
		/// The ratio to divide width and height by so that they fit within max_width by
		/// max_height: the larger of the two side ratios.
		/// </summary>
		public static double cal_zoom_ratio(int width, int height, int max_width, int max_height)
		{
			return Math.Max((double)width / (double)max_width, (double)height / (double)max_height);
		}
	}
}
