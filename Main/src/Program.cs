/*
 * Enables visual styles and runs the main form with the command-line arguments as the message
 * loop.
 */
using System;
using System.Windows.Forms;

namespace Main
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(defaultValue: false);
			Application.Run(new FormMain(args));
		}
	}
}
