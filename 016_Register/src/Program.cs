/*
 * Runs the registration form as the application's main window, with visual styles, until that form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Register
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(defaultValue: false);
			Application.Run(new frmRegister());
		}
	}
}
