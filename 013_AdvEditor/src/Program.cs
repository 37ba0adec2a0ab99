/*
 * Starts the editor. It sets up global state, then gets a project either from a dialog or from a
 * file path passed as the first argument. The main form opens only when the drive check and the
 * file verification both pass.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SydeTo;

namespace AdvEditor
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary >
       [STAThread]
       static void Main(string[] args)
       {
    	  Application.EnableVisualStyles();
          // This must run before any window is created, which is why it comes before the project
          // dialog.
          Application.SetCompatibleTextRenderingDefault(false);

    	  Global.Caller = "fseditor";
    	  Global.ProjectFolder = "";

    	  Global.SydeToInit();

          if (args.Length == 0)
              {
    		  frmNewProject pFormNewProject=new frmNewProject();
    		  pFormNewProject.ShowDialog();
    		  // ProjectFolder was cleared before the dialog, so if the dialog leaves it unchanged
    		  // the program exits without opening the editor.
    		  if (Global.ProjectFolder=="") return;
    	  }
    	  else
              {
    		  Global.SingleProjectFile=args[0];
    		  Global.SingleProjectFolder=Path.GetDirectoryName(args[0]);
    		  do {
    			// The loop repeats until a random name gives a folder that does not exist yet, so
    			// each run works in a fresh temporary folder.
    			Global.ProjectFolder =Path.GetTempPath() + "_fsproj_" + Path.GetRandomFileName();
    		  }while(Directory.Exists(Global.ProjectFolder));
    		  Global.ProjectName="project.fsp";
    		  bool IsCancel = false;
    		  Global.InitProjectFolder(false, ref IsCancel);
    	  }
    	  if (! Global.CheckDriveType_DalvadexSpecialForMacVer(Global.SingleProjectFile)) return;
    	  if (Global.VerifyFile(Global.SingleProjectFile, false)) Application.Run(new frmAdvEditor());
            }
    }
}
