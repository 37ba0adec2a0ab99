/*
 * Checks for exactly three command-line arguments (source, upgrade target file and source type)
 * and runs the conversion form with them; any other count only shows an error.
 */
using System;
using System.Windows.Forms;
using SydeTo;

namespace fsFmtCvt
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Arguments are passed to the form by position, so their order matters.
            if (args.Length != 3)
            {
                MessageBox.Show("Input error!");
                return;
            }

            Application.Run(new frmFmtCvt(args[0], args[1], args[2]));
        }
    }
}
