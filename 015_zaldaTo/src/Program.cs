/*
 * Reads a command, a project folder and a single project file from the command line, then stores
 * them in shared Global fields. It loads project.fsp from the project folder, calls
 * Global.SydeToInit, and opens one modal dialog chosen by the command. The paths are stored before
 * loading and initialising, and any failed check returns early.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SydeTo;

namespace zaldaTo
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Arguments beyond the third are ignored.
            if (args.Length < 3)
            {
                MessageBox.Show("parameter is not correct");
                return;
            }

            string cmd = args[0];
            Global.ProjectFolder = args[1];
            Global.SingleProjectFile = args[2];
            // The folder comes from the file path, so "C:\p\a.fs" gives "C:\p".
            Global.SingleProjectFolder = Path.GetDirectoryName(Global.SingleProjectFile);

            // The path is joined with a literal backslash, so a folder argument that ends in "\"
            // yields a doubled separator.
            if (!System.IO.File.Exists(Global.ProjectFolder + "\\project.fsp"))
            {
                MessageBox.Show("File not found! (\"" + Global.ProjectFolder + @"\project.fsp" + "\")");
                return;
            }

            // A false result from Load ends Main here without a message.
            if (!Global.Fsp.Load(Global.ProjectFolder + "\\project.fsp"))
                return;

            Global.SydeToInit();

            Form frm = null;
            // Each case returns once its modal dialog closes, so Main ends.
            switch (cmd)
            {
                case "upload":
                    frm = new frmUpload();
                    frm.ShowDialog(); return;
                case "ytupload":
                    frm = new frmYtUpload();
                    frm.ShowDialog(); return;
                case "compress":
                    // The compression dialog opens only at optimize level 0; any other level just
                    // shows the resource message.
                    if (FsApi.GetOptimizeLevel(Global.SingleProjectFile) == 0)
                    {
                        frm = new frmCompress();
                        frm.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(Lang.GetResource("frmCompress", "msgCompressed"));
                    }
                    return;
                case "fs2wmv":
                    frm = new frmWMV();
                    frm.ShowDialog(); return;
                case "fs2mp4":
                    frm = new frmExportMp4();
                    frm.ShowDialog(); return;
                case "fs2mp3":
                    frm = new frmMp3();
                    frm.ShowDialog(); return;
                case "music":
                    frm = new frmConfigSound();
                    frm.ShowDialog(); return;
                case "fs2ec7":
                    frm = new frmExportDalvoTro7();
                    frm.ShowDialog(); return;
                case "fs2RemoveVideo":
                    frm = new frmRemoveVideo();
                    frm.ShowDialog(); return; 
                default:
                    // The message echoes every argument, each followed by a space, so "x a b"
                    // shows as "x a b ".
                    string format = "";
                    foreach (string a in args)
                        format += a + " ";
                    MessageBox.Show("Incorrect parameters! (\"" + format + "\")");
                    return;
            }
        }
    }
}
