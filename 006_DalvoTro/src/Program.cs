/*
 * Starts the application: it stops if another process with the same name is running, or if the
 * PowerPoint recording setting is "1" and Global.IsAppTouching reports true. It then gets a
 * project from a dialog when there are no arguments, or by opening the path in the first argument.
 * Only once a project is in place does it attach the power and session-end handlers and run the
 * main bar form.
 */
using System;
using System.Windows.Forms;

using SydeTo;
using System.Diagnostics;
using Microsoft.Win32;

namespace DalvoTro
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

            if (PrevInstance())
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmNewProject", "msgStartErr", "Can not start another DalvoTro since there is another instance running."));
                return;
            }

            // The PowerPoint check runs only when the stored setting is "1"; an absent setting
            // reads as "0" and skips it.
            if (FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1")
            {
                if (Global.IsAppTouching("PowerPoint"))
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "reEntryWin", ""));
                    return;
                }
            }

            Global.Caller = "";
            Global.ProjectFolder = "";

            if (args.Length == 0)
            {
                frmNewProject f = new frmNewProject();
                f.ShowDialog();

                // ProjectFolder was cleared just above, so it is still empty here when the dialog
                // set no project.
                if (Global.ProjectFolder == "")
                    return;
            }

            else
            {
                // A failed location check or a failed open ends the program without showing the
                // main bar.
                if (Global.IsOnOneDriveOrNetWork(args[0]))
                    return;

                if (!Global.CheckDriveType_DalvadexSpecialForMacVer(args[0])) 
                    return;
               
                if (!Project.OpenProject(args[0]))
                {
                    return;
                }
            }

            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(Global.SystemEvents_PowerModeChanged);
            SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(Global.SystemEvents_SessionEnding);

            Application.Run(new frmMainBar());

            // Detach the same static handlers after the main form's message loop returns.
            SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(Global.SystemEvents_PowerModeChanged);
            SystemEvents.SessionEnding -= new Microsoft.Win32.SessionEndingEventHandler(Global.SystemEvents_SessionEnding);
        }

        private static bool PrevInstance()
        {
            string sName = Process.GetCurrentProcess().ProcessName;

            //get the list of all processes by that name
            Process[] aProcesses = Process.GetProcessesByName(sName);

            // The current process is itself in this list, so a length of 2 or more means another
            // process with the same name exists.
            if (aProcesses.Length > 1 )
            {
                return true;
            }

            return false;
        }
    }
}
