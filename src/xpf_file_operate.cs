using System;
using System.Drawing;
using System.IO;

namespace Mobile_Photo_Frame
{
	/// <summary>
	/// Reads a frame file (.xpf): an int N, N text entries, an int L and L bytes of the frame
	/// image (PNG). Each call seeks to the start, so calls can follow each other on one stream.
	/// </summary>
	public class xpf_file_operate
	{
		//返回第index条文字信息 0: "x,y,w,h" 1: "r,g,b"
		public string get_text_info(FileStream fs, BinaryReader br, int index)
		{
			fs.Seek(0, SeekOrigin.Begin);
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string text = br.ReadString();
				if (i == index) return text;
			}
			return null;
		}

		//返回frame的高清图片，没有则返回null
		public Image get_ori_image(FileStream fs, BinaryReader br)
		{
			fs.Seek(0, SeekOrigin.Begin);
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				br.ReadString();
			}
			int length = br.ReadInt32();
			if (length == 0) return null;
			// A 32-bit copy is returned: Mono's libgdiplus draws the key-coloured pixels of a
			// 24-bit image as white instead of leaving them out.
			using (Image image = Image.FromStream(new MemoryStream(br.ReadBytes(length))))
			{
				return new Bitmap(image);
			}
		}
	}
}
