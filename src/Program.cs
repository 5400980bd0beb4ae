/*
 * Runs the message loop with Form1 as its main form.
 */
using System;
using System.Windows.Forms;

namespace Mobile_Photo_Frame
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
