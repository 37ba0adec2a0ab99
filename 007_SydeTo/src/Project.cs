/*
 * Creates or opens a single-file project, upgrading older formats on the way. NewProject asks for
 * a path that does not exist yet, rejects disallowed locations, and hands the path to OpenProject,
 * which then treats it as a new project. OpenProject first runs IsNeedUpgrade and, when needed,
 * UpgradeProject, whose converted output replaces the path being opened. It then points Global at
 * that file and at a fresh random working folder under the temp path, and initializes it. On
 * success the previous working folder is deleted and the path is saved to settings; on failure the
 * previous folder is restored. The shared lists m_projList and m_dtList are refilled from settings
 * on each NewProject call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SydeTo;
using frmExecCmd = SydeTo.frmExecCmd;

namespace SydeTo
{
    static public class Project
    {
        static public bool NewProject()
        {
            //{2011-09-27: Reuse last used project folder}
            FsRegistry.UGetAllProjSetting(m_projList, m_dtList);

            SaveFileDialog sfd = new SaveFileDialog();
            // Existing files are rejected below with their own message, so the dialog must not ask
            // to overwrite them.
            sfd.OverwritePrompt = false;

            // The current project's folder takes precedence over the first saved entry; with
            // neither, the dialog keeps its default folder.
            if (Global.SingleProjectFolder != "")
            {
                sfd.InitialDirectory = Global.SingleProjectFolder;
            }
            else if (m_projList.Count > 0)
            {
                sfd.InitialDirectory = Path.GetDirectoryName(m_projList[0]);
            }

            sfd.FileName = "";
            sfd.Filter = "DalvoTro Project (*.ecm)|*.ecm";
            sfd.Title = Lang.GetResource("frmNewProject", "lNewProj", "");

            if (sfd.ShowDialog() != DialogResult.OK)
                return false;

            string strNew = sfd.FileName;

            // Only new paths are accepted here, so the file OpenProject receives is always absent
            // and bNew becomes true.
            if (File.Exists(strNew))
            {
                MessageBox.Show(Lang.GetResource("frmNewProject", "msgExist", "") + "\n(\"" + strNew + "\")");
                return false;
            }

            if(Global.IsOnOneDriveOrNetWork(strNew))
                return false;

            if (!Global.CheckDriveType_DalvadexSpecialForMacVer(strNew))
                return false;

            return OpenProject(strNew);
        }
        static public bool OpenProject(string strNewProj)
        {
            string strUpgradeFile;
            // For a .fsp the converted file is a new .ecm beside its folder; for an old .ecm it is
            // converted in place, so the path is unchanged.
            if (IsNeedUpgrade(strNewProj))
            {
                strUpgradeFile = "";
                if (!UpgradeProject(strNewProj, ref strUpgradeFile))
                    return false;

                strNewProj = strUpgradeFile;
            }

            Cursor.Current = Cursors.WaitCursor;

            // The old working folder is kept so it can be restored if the new one fails to
            // initialize.
            string strOldProjectFolder = Global.ProjectFolder;

            Global.SingleProjectFile = strNewProj;
            Global.SingleProjectFolder = Path.GetDirectoryName(strNewProj);

            do
            {
                // The random name is regenerated until no folder has it, so an existing working
                // folder is never reused.
                Global.ProjectFolder = Path.GetTempPath() + "_fsproj_" + Path.GetRandomFileName();
            }
            while (Directory.Exists(Global.ProjectFolder));

            Global.ProjectName = "project.fsp";

            // A missing file means a new project; this must be decided before anything creates the
            // file.
            bool bNew = !File.Exists(strNewProj);

            Global.SydeToInit();

            bool volumneChanged = false;
            // On failure the previous folder is re-initialized as an existing project (bNew
            // false), but only if it is still on disk.
            if (!Global.InitProjectFolder(bNew, ref volumneChanged))
            {
                Global.ProjectFolder = strOldProjectFolder;
                if (Directory.Exists(Global.ProjectFolder))
                    Global.InitProjectFolder(false, ref volumneChanged);

                Cursor.Current = Cursors.Default;
                return false;
            }

            // The old folder is deleted only after the new one has initialized successfully.
            Global.FsDeleteFolder(strOldProjectFolder);

            // generate project file
            if (bNew)
            {
                // The empty project file is generated first, then the working folder is saved into
                // it.
                FsApi.GenerateEmptyProject(Global.SingleProjectFile);
                Global.FspSaveInSingleProj();
            }

            FsRegistry.SaveSetting("tokens\\SydeTo", "project", Global.SingleProjectFile);
            
            //{2011-09-27: Reuse last used project folder}
            FsRegistry.USaveProjSetting(Global.SingleProjectFile);

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// The file format version keeps the major in the high byte: 0x0801 (2049) gives major 8,
        /// so it needs an upgrade, while 0x0900 (2304) gives major 9, so it does not. A .fsp always
        /// needs one, and a nonzero IsEmptyProject result never does.
        /// </summary>
        static public bool IsNeedUpgrade(string strProject)
        {
            if (Path.GetExtension(strProject).ToLower() == ".fsp")
                return true;

            if (0 != FsApi.IsEmptyProject(strProject))
                return false;

            int dwFileFmtVersion = FsApi.GetFileFormatVersion(strProject);
            int dwMajor = dwFileFmtVersion / 256;
            int dwMinor = dwFileFmtVersion % 256;

            if (dwMajor < 9)
                return true;

            return false;
        }

       static public bool UpgradeProject(string strProject, ref string strUpgradeFile)
        {
            // Answering No returns false and the project is not opened.
            DialogResult rtn = MessageBox.Show(Lang.GetResource("frmCommon", "msgNeedToUpgrade", ""), "Version Incompatible", MessageBoxButtons.YesNo);
            if (rtn == DialogResult.Yes)
            {
                string strProjOld = "";

                if (Path.GetExtension(strProject).ToLower() == ".fsp")
                {
                    string projFolder = Path.GetDirectoryName(strProject);

                    int dwFileFmtVersion = FsApi.GetFileFormatVersion(projFolder + "\\media.fs");
                    int dwMajor = dwFileFmtVersion / 256;
                    // For majors 6 and 7, state 1 runs fsECT.exe on the folder first, and the
                    // upgrade stops if the state is still 1 afterwards. State -1 means media.fs
                    // could not be opened.
                    if (dwMajor == 6 || dwMajor == 7)
                    {
                        int ret = FsApi.GetECTState(projFolder+"\\media.fs");
                        if (ret == 1)
                        {
                            frmExecCmd.Start(Global.AppPath + "\\fsECT.exe", "\"" + projFolder + "\"");
                            
                            if(FsApi.GetECTState(projFolder + "\\media.fs")==1)
                            {
                                return false;
                            }
                        }
                        else if (ret == -1)
                        {
                            MessageBox.Show("Failed to get encryption state! (open file error)", Global.MsgTitle);
                            return false;
                        }
                    }

                    // The output is named after the folder. For folder C:\p\Proj it is
                    // C:\p\Proj.ecm, then Proj_1.ecm, Proj_2.ecm and so on while those names are
                    // taken.
                    strProjOld = projFolder;
                    strProject = projFolder;
                    strUpgradeFile = strProjOld + ".ecm";
                    int i = 1;
                    while (File.Exists(strUpgradeFile))
                    {
                        strUpgradeFile = strProjOld + "_" + i.ToString() + ".ecm";
                        i++;
                    }
                    frmExecCmd.Start(Global.AppPath + "\\fsFmtCvt.exe", "\"" + strProject + "\" \"" + strUpgradeFile
                        + "\" fsp");
                }
                else
                {
                    strUpgradeFile = strProject;
                    frmExecCmd.Start(Global.AppPath + "\\fsFmtCvt.exe", "\"" + strUpgradeFile + "\" \"" + strUpgradeFile
                        + "\" ecm");
                }
            }
            else
                return false;

            // Success is judged by the result alone: the file must exist with major 9, which
            // IsNeedUpgrade then accepts.
            if (!File.Exists(strUpgradeFile))
                return false;

            int dwFileFmtVer = FsApi.GetFileFormatVersion(strUpgradeFile);
            int dwMaj = dwFileFmtVer / 256;
            if (dwMaj != 9)
                return false;

            return true;
        }

        /// <summary>
        /// Filled by FsRegistry.UGetAllProjSetting in NewProject; only its first entry is read
        /// here.
        /// </summary>
        static public List<string> m_projList = new List<string>();
        static public List<string> m_dtList = new List<string>();
    }
}
