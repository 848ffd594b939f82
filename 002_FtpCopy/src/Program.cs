/*
 * Turns on visual styles, then runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace FtpCopy
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new Form1());
		}
	}
}
