/*
 * Runs the status form with the first command-line argument as its command. With no argument, it
 * shows an error message and exits without opening a window.
 */
using System;
using System.Windows.Forms;

namespace Aero
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length > 0)
            {
                Application.Run(new frmAero(args[0]));
            }
            else
            {
                MessageBox.Show("Parameter Error");
            }
        }
    }
}
