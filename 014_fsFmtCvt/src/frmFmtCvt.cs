/*
 * Upgrades a project to a newer format and reports progress in a fixed dialog. The constructor
 * stores the three command-line values. Load then sets Global.ProjectFolder: it is the source
 * folder itself, or, for source type "ecm", a fresh temp folder filled with data extracted from
 * the source file, which is repaired first if extraction fails. Load also reads the major version,
 * fills the labels and enables tmrStart. The single timer tick runs the whole conversion on the UI
 * thread through native FmtConvert.dll calls, polled with DoEvents. m_bRunning blocks closing
 * while that happens, and m_bCancel from the Cancel button is checked only inside the polling
 * loop.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using SydeTo;
using System.Runtime.InteropServices;
using System.Threading;

namespace fsFmtCvt
{
    public partial class frmFmtCvt : Form
    {
        /// <summary>
        /// Project settings model: loaded from the project folder in the tick, edited, then saved
        /// into the temp output folder.
        /// </summary>
        ProjectFsp m_fspCvt = new ProjectFsp();
        string m_strCaption = "";
        string m_strSource = "";
        string m_strUpgradePrjFile = "";
        string m_strBackupPrjFile = "";
        /// <summary>
        /// Only compared with "ecm"; any other value treats m_strSource as a project folder.
        /// </summary>
        string m_strSourceType = "";
        bool m_bCancel = false;
        /// <summary>
        /// True while the tick's conversion is in progress; FormClosing refuses to close while it
        /// is set.
        /// </summary>
        bool m_bRunning = false;
        /// <summary>
        /// Media file that gets converted: media.fs inside the folder for folder sources, or the
        /// source file itself for "ecm" sources.
        /// </summary>
        string m_strSourceFs = "";
        /// <summary>
        /// Major version parsed in Load; Load accepts 5–9, but the tick handles only 5–8, so any
        /// other value leaves bOk false and closes the form.
        /// </summary>
        int m_nSrcPrjVer = 0;

        public frmFmtCvt(string strSource, string strUpgradePrjFile, string strSourceType)
        {
            InitializeComponent();

            m_strSource = strSource;
            m_strUpgradePrjFile = strUpgradePrjFile;
            m_strSourceType = strSourceType;
        }

        /// <summary>
        /// Native conversion entry points. The code treats a result above 0 from the *Upgrade calls
        /// as started, then polls GetConvertTime for progress measured against GetFsLength.
        /// </summary>
        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        static extern int E8Upgrade(string strFileNameE7, string strFileNameUpgrade);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        static extern int E7Upgrade(string strFileNameE7, string strFileNameUpgrade);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        static extern int P6Upgrade(string strFileNameP6, string strFileNameUpgrade);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        static extern int P5Upgrade(string strFileNameP5, string strFileNameUpgrade);

        [DllImport("FmtConvert.dll")]
        static extern int StopConvert();

        [DllImport("FmtConvert.dll")]
        static extern int GetConvertTime();

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        static extern int GetFsLength(string strFileName);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        static extern int GetP5FileHeaderDim(string strFileName, ref int nWidth, ref int nHeight);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        public static extern int GetExtendDataFromProjectEx(
            string projectFileName,
            string fspFileName,
            string csrPicFileName,
            string photoFileName,
            string inteIndexFileName);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        public extern static int verifyWholeFsFile_6_to_8(string fileName);

        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        extern public static int TryFix_7_to_8(
            string strSrc,
            string strDst
        );

        [DllImport("FmtConvert.dll")]
        extern public static int IsTryFixFinish_7_to_8();

        [DllImport("FmtConvert.dll")]
        extern public static void CloseTryFixThread_7_to_8();

        /// <summary>
        /// Only raises the flag; the polling loop in tmrStart_Tick sees it between DoEvents calls
        /// and calls StopConvert.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            m_bCancel = true;
        }

        /// <summary>
        /// Byte length of m_strSourceFs; FileInfo.Length throws if the file does not exist.
        /// </summary>
        private long GetSourceSize()
        {
            FileInfo fileInfo = new FileInfo(m_strSourceFs);
            return fileInfo.Length;
        }

        /// <summary>
        /// Disabling the timer first makes this conversion run once; everything below runs on the
        /// UI thread.
        /// </summary>
        private void tmrStart_Tick(object sender, EventArgs e)
        {
            tmrStart.Enabled = false;

            if (!CheckEssentialFiles())
            {
                Close();
                return;
            }

            String envTemp = Environment.GetEnvironmentVariable("Temp");
            // Asks for twice the source size free in %Temp%, e.g. a 50 MB media file needs 100 MB.
            if (!Global.CheckFreeSpace(envTemp, GetSourceSize() * 2, false))
            {
                Close();
                return;
            }

            m_bRunning = true;
            m_bCancel = false;

            //////////////////////////////////////////////////
            //load project.fsp
            lCvtState.Text = "Loading project.fsp ...";
            bool bOk = false;
            // Version 5 loads with an empty third argument, versions 6–8 with "project/"; any
            // other version counts as a load failure.
            switch (m_nSrcPrjVer)
            {
                case 5:
                    bOk = m_fspCvt.Load(Global.ProjectFolder + "\\project.fsp", true, "");
                    break;
                case 6:
                case 7:
                case 8:
                    bOk = m_fspCvt.Load(Global.ProjectFolder + "\\project.fsp", true, "project/");
                    break;
                default:
                    bOk = false;
                    break;
            }
            if (!bOk)
            {
                m_bRunning = false;
                Close();
                return;
            }

            //////////////////////////////////////////////////
            //create temp folder
            string strTempFolder = "";
            // Draws random names until one is unused, so an earlier run's leftover folder is never
            // reused.
            do
            {
                strTempFolder = envTemp + "\\_fsFmtCvt_" + Path.GetRandomFileName();
            } while (Directory.Exists(strTempFolder));
            Global.FsCreateFolder(strTempFolder, true);

            //////////////////////////////////////////////////
            //delete inserted slides in fsp
            string strIgnoreSlides = "";
            // Walks backwards so RemoveAt does not shift entries not yet visited. Slide numbers
            // are 1-based and prepended, so the list stays ascending: if entries 1 and 4 have a
            // Url, i=4 gives "5", then i=1 gives "2, 5".
            for (int i = m_fspCvt.IndexList.Count - 1; i >= 0; i--)
            {
                if (m_fspCvt.IndexList[i].Url != "")
                {
                    if (strIgnoreSlides != "")
                        strIgnoreSlides = ", " + strIgnoreSlides;
                    strIgnoreSlides = ((i + 1)).ToString() + strIgnoreSlides;
                    m_fspCvt.IndexList.RemoveAt(i);
                }
            }
            if (strIgnoreSlides != "")
            {
                string strMsg = Lang.GetResource(Name, "msgRemoveSomeSlide", "DalvoTro 9 doesn't support inserted files, videos and html pages.Slide %s will be ignored.");
                strMsg = strMsg.Replace("%s", strIgnoreSlides);
                MessageBox.Show(strMsg);
            }

            //////////////////////////////////////////////////
            //convert media.fs
            lCvtState.Text = "Converting media.fs ...";
            ProgBar.Value = 0;
            // Total length used as the denominator of the progress bar below.
            int nLen = GetFsLength(m_strSourceFs);
            bOk = false;
            // Each supported version has its own native upgrader, and all of them write media.ecm
            // into the temp folder.
            switch (m_nSrcPrjVer)
            {
                case 5:
                    bOk = (P5Upgrade(m_strSourceFs, strTempFolder + "\\media.ecm") > 0);
                    break;
                case 6:
                    bOk = (P6Upgrade(m_strSourceFs, strTempFolder + "\\media.ecm") > 0);
                    break;
                case 7:
                    bOk = (E7Upgrade(m_strSourceFs, strTempFolder + "\\media.ecm") > 0);
                    break;
                case 8:
                    bOk = (E8Upgrade(m_strSourceFs, strTempFolder + "\\media.ecm") > 0);
                    break;
            }
            if (!bOk)
            {
                MessageBox.Show(Lang.GetResource(Name, "msgFailed", "Upgrade failed!"));
                m_bRunning = false;
                Global.FsDeleteFolder(strTempFolder);
                Close();
                return;
            }

            // Polls every 100 ms. -1 ends at 90%, -2 shows an error and leaves the loop, and any
            // other value is progress scaled to 0–90, e.g. nTime 300 of nLen 1000 gives 27%.
            // DoEvents lets the Cancel click be handled.
            while (true)
            {
                if (m_bCancel)
                {
                    StopConvert();
                    MessageBox.Show(Lang.GetResource(Name, "msgCanceled", "Upgrade has been canceled!"));
                    m_bRunning = false;
                    Global.FsDeleteFolder(strTempFolder);
                    Close();
                    return;
                }

                int nTime = GetConvertTime();
                if (nTime == -1)
                {
                    ProgBar.Value = 90;
                    this.Text = m_strCaption + " - (" + ProgBar.Value.ToString() + "%)";
                    break;
                }
                else if (nTime == -2)
                {
                    MessageBox.Show(Lang.GetResource(Name, "msgCvtFsError", "Convert project error!"));
                    break;
                }
                else
                {
                    ProgBar.Value = (int)(90L * nTime / nLen);
                    this.Text = m_strCaption + " - (" + ProgBar.Value.ToString() + "%)";
                    lCvtState.Text = ProgBar.Value.ToString() + "% Complete w Converting project ...";
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            }

            // Also reached after a -2 break, so whether the run continues then depends only on the
            // output file existing.
            if (!File.Exists(strTempFolder + "\\media.ecm"))
            {
                MessageBox.Show(Lang.GetResource(Name, "msgFsFailed", "Failed to upgrade project!"));
                m_bRunning = false;
                Global.FsDeleteFolder(strTempFolder);
                Close();
                return;
            }

            //////////////////////////////////////////////////
            //verify media.fs
            lCvtState.Text = "Verifying whole project ...";
            // A return of 0 means the converted file failed verification.
            if (FsApi.verifyWholeFsFile(strTempFolder + "\\media.ecm") == 0)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyFsErr", "Verify project error!"));
                m_bRunning = false;
                Global.FsDeleteFolder(strTempFolder);
                Close();
                return;
            }

            //////////////////////////////////////////////////
            //convert project.fsp
            lCvtState.Text = "Converting project.fsp ...";
            // For version 5 the screen size is read from the original media.fs header and stored
            // as "WxH", e.g. 800 and 600 give "800x600".
            if (m_nSrcPrjVer == 5)
            {
                //detect maxScreenSize
                int w = 0;
                int h = 0;
                GetP5FileHeaderDim(Global.ProjectFolder + "\\media.fs", ref w, ref h);
                m_fspCvt.MaxScreenSize = w.ToString() + "x" + h.ToString();
            }

            //////////////////////////////////////////////////
            //template exist?
            if (!Directory.Exists(Global.AppPath + "\\template\\" + m_fspCvt.Template))
            {
                // Falls back to the "default" template when the project's template folder is
                // absent under the application path.
                m_fspCvt.Template = "default";
            }

            //////////////////////////////////////////////////
            m_fspCvt.Version = ProjectFsp.GetFspVer(Global.AppPath + "\\default.fsp");
            // The version comes from the application's default.fsp, so the saved project.fsp
            // carries the current format version.
            m_fspCvt.AudioSampleRate = "32000";
            m_fspCvt.Save(strTempFolder + "\\project.fsp");

            if (!File.Exists(strTempFolder + "\\project.fsp"))
            {
                MessageBox.Show(Lang.GetResource(Name, "msgFspFailed", "Failed to upgrade project.fsp!"));
                m_bRunning = false;
                Global.FsDeleteFolder(strTempFolder);
                Close();
                return;
            }

            //////////////////////////////////////////////////
            ProgBar.Value = 95;
            // Refresh repaints the bar right away, because no DoEvents runs between here and the
            // file copies.
            ProgBar.Refresh();
            this.Text = m_strCaption + " - (" + ProgBar.Value.ToString() + "%)";

            ////////////////////////////////////////////////
            //copy source files
            lCvtState.Text = "Overwriting files in project ...";

            // For "ecm" sources Load extracted the photo as photo.gif; it is renamed to the name
            // project.fsp expects, unless that name already exists.
            if (m_strSourceType == "ecm"
                && File.Exists(Global.ProjectFolder + "\\photo.gif")
                && !File.Exists(Global.ProjectFolder + "\\" + m_fspCvt.PhotoFile))
            {
                File.Move(Global.ProjectFolder + "\\photo.gif", Global.ProjectFolder + "\\" + m_fspCvt.PhotoFile);
            }

            // The template is copied first so the project's own cursor, photo and index files
            // copied next overwrite the template's.
            CopyTemplate(strTempFolder);

            // Prefers icons\cursor.gif and falls back to the root cursor.gif, which is where
            // Load's extraction writes it.
            if (File.Exists(Global.ProjectFolder + "\\icons\\cursor.gif"))
            {
                File.Copy(Global.ProjectFolder + "\\icons\\cursor.gif", strTempFolder + "\\icons\\cursor.gif", true);
            }
            else if (File.Exists(Global.ProjectFolder + "\\cursor.gif"))
            {
                File.Copy(Global.ProjectFolder + "\\cursor.gif", strTempFolder + "\\icons\\cursor.gif", true);
            }

            // When the project has no photo, PhotoFile switches to photo.gif and the application's
            // default photo is used.
            if (File.Exists(Global.ProjectFolder + "\\" + m_fspCvt.PhotoFile))
            {
                File.Copy(Global.ProjectFolder + "\\" + m_fspCvt.PhotoFile, strTempFolder + "\\" + m_fspCvt.PhotoFile, true);
            }
            else
            {
                m_fspCvt.PhotoFile = "photo.gif";
                File.Copy(Global.AppPath + "\\encfiles\\photo.gif", strTempFolder + "\\photo.gif", true);
            }

            if (File.Exists(Global.ProjectFolder + "\\inteIndex.txt"))
            {
                File.Copy(Global.ProjectFolder + "\\inteIndex.txt", strTempFolder + "\\inteIndex.txt", true);
            }

            // Packs the temp folder's project.fsp, cursor, photo, index, BGM.fsa and images into
            // media.ecm.
            FsApi.SetExtendDataInProject(
                //source media fs file.
                strTempFolder + "\\media.ecm",

                //source fsp file.
                strTempFolder + "\\project.fsp",

                //cursorfile
                strTempFolder + "\\icons\\cursor.gif",

                //Misc files contained in project
                strTempFolder + "\\" + m_fspCvt.PhotoFile,
                strTempFolder + "\\inteIndex.txt",
                strTempFolder + "\\BGM.fsa",
                strTempFolder + "\\images"
                );

            // For "ecm" sources the original file is moved to the backup name before the new file
            // takes the upgrade path. For folder sources only the new file is moved, and the
            // source folder is left in place.
            if (m_strSourceType == "ecm")
            {
                Global.FsMoveFile(m_strSource, m_strBackupPrjFile, true);
                Global.FsMoveFile(strTempFolder + "\\media.ecm", m_strUpgradePrjFile, true);
            }
            else
            {
                Global.FsMoveFile(strTempFolder + "\\media.ecm", m_strUpgradePrjFile, true);
            }

            lCvtState.Text = "100% Complete !";
            ProgBar.Value = 100;
            ProgBar.Refresh();
            this.Text = m_strCaption + " - (100%)";
            MessageBox.Show(Lang.GetResource(Name, "msgComplete", "Upgrade Complete!"));
            // m_bRunning is cleared before Close, otherwise FormClosing would cancel the close.
            m_bRunning = false;
            Global.FsDeleteFolder(strTempFolder);
            Close();
        }

        /// <summary>
        /// Runs before the first tick and prepares every path the tick relies on.
        /// </summary>
        private void frmFmtCvt_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            //////////////////////////////////////////////////
            m_strCaption = this.Text;

            if (m_strSourceType != "ecm")
            {
                Global.ProjectFolder = m_strSource;
                m_strSourceFs = Global.ProjectFolder + "\\media.fs";
            }
            else
            {
                // Extracts into a fresh temp folder; FormClosing deletes it on any close for "ecm"
                // sources.
                do
                {
                    Global.ProjectFolder = Path.GetTempPath() + "_fsproj_" + Path.GetRandomFileName();
                } while (Directory.Exists(Global.ProjectFolder));
                Global.FsCreateFolder(Global.ProjectFolder, true);

                int result = GetExtendDataFromProjectEx(
                    m_strSource, Global.ProjectFolder + "\\project.fsp",
                    Global.ProjectFolder + "\\cursor.gif",
                    Global.ProjectFolder + "\\photo.gif",
                    Global.ProjectFolder + "\\inteIndex.txt");
                // Extraction failure or an unreadable fsp version leads into the repair path,
                // which rebuilds project.fsp from defaults.
                if (result == -1 || ProjectFsp.GetFspVer(Global.ProjectFolder + "\\project.fsp") == "")
                {
                    //////////////////////////////////////////////////
                    //检测并尝试修复
                    int result_ = verifyWholeFsFile_6_to_8(m_strSource);
                    // The fixed copy gets an unused name: source.fixed, then source(0).fixed,
                    // source(1).fixed, and so on.
                    if (result_ == 0) // need fix
                    {
                        //fix
                        string fixed_ = m_strSource + ".fixed";
                        int i_ = 0;
                        while (File.Exists(fixed_))
                        {
                            fixed_ = m_strSource + "(" + i_ + ").fixed";
                            i_++;
                        }
                        // The fix runs in the background and is polled every 100 ms with DoEvents
                        // until it reports done, then its thread is closed.
                        TryFix_7_to_8(m_strSource, fixed_);
                        while (IsTryFixFinish_7_to_8() == 0) { Application.DoEvents(); Thread.Sleep(100); }
                        CloseTryFixThread_7_to_8();

                        //验证
                        result_ = verifyWholeFsFile_6_to_8(fixed_);
                        // A fixed copy that still fails verification is discarded and the upgrade
                        // stops.
                        if (result_ == 0)
                        {
                            //删除
                            Global.FsDeleteFile(fixed_);
                            MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), Global.MsgTitle);
                            Close();
                            return;
                        }
                        else
                        {
                            //保存
                            string bak = m_strSource + ".bak";
                            // The original is kept as source.bak, or source(0).bak,
                            // source(1).bak…; the fixed file then takes the source's name.
                            int i = 0;
                            while (File.Exists(bak))
                            {
                                bak = m_strSource + "(" + i + ").bak";
                                i++;
                            }
                            Global.FsMoveFile(m_strSource, bak, true);
                            Global.FsMoveFile(fixed_, m_strSource, true);

                            int nLen = FsApi.GetLength(m_strSource);
                            MessageBox.Show(Lang.GetResource("frmCommon", "msgFixDeleteContent", "").Replace("%s", FsTime.GetString(nLen, "sec", false, false)), Global.MsgTitle);
                        }
                    }
                    else
                    {
                        // A non-zero verify result skips the fix and only shows a message.
                        MessageBox.Show(Lang.GetResource("frmCommon", "msgFixOnlyIndex", ""), Global.MsgTitle);
                    }
                    // Both repair branches rebuild the project folder from application defaults,
                    // including the cursor from the "bird" template.
                    File.Copy(Global.AppPath + "\\default.fsp", Global.ProjectFolder + "\\project.fsp", true);
                    File.Copy(Global.AppPath + "\\encfiles\\photo.gif", Global.ProjectFolder + "\\photo.gif", true);
                    File.Copy(Global.AppPath + "\\template\\bird\\icons\\cursor.gif", Global.ProjectFolder + "\\cursor.gif", true);
                    ProjectFsp fspCvt = new ProjectFsp();
                    fspCvt.Load(Global.ProjectFolder + "\\project.fsp", false, "project/");

                    //修改项目版本
                    string ver = fspCvt.Version;
                    // Replaces only the major part, e.g. "7.2.1" becomes "8.2.1", and writes it to
                    // the root element's "ver" attribute as well.
                    string[] sub = ver.Split('.');
                    sub[0] = "8";
                    fspCvt.Version = "";
                    foreach (string s in sub)
                    {
                        if (fspCvt.Version != "") fspCvt.Version += ".";
                        fspCvt.Version += s;
                    }
                    fspCvt.XmlDoc.DocumentElement.SetAttribute("ver", fspCvt.Version);

                    {
                        //插入copy多余帧
                        FspIndex fi = new FspIndex("----", 0, DateTime.Now.ToString(), "", "");
                        // A new FspIndex built from "----" and the current time becomes the first
                        // index entry.
                        fspCvt.IndexList.Insert(0, fi);

                        //设置screen size、duration
                        int w = 0;
                        int h = 0;
                        // Screen size and duration come from the source file itself, because the
                        // rebuilt fsp holds only defaults.
                        FsApi.GetFileHeaderDim(m_strSource, ref w, ref h);
                        fspCvt.MaxScreenSize = w.ToString() + "x" + h.ToString();
                        fspCvt.Duration = GetFsLength(m_strSource);

                        //保存
                        fspCvt.Save("");
                    }

                }
                // For "ecm" sources the file being converted is the source file itself.
                m_strSourceFs = m_strSource;
            }
            // For "ecm" sources ProjectFolder is always set above, so an empty value can only come
            // from a folder-mode argument.
            if (Global.ProjectFolder == "" || m_strUpgradePrjFile == "")
            {
                MessageBox.Show("Input error!");
                Close();
                return;
            }

            //////////////////////////////////////////////////
            string strSrcPrjVer = ProjectFsp.GetFspVer(Global.ProjectFolder + "\\project.fsp");
            string[] arrSubVer = strSrcPrjVer.Split('.');
            // On a parse failure TryParse leaves 0, which the range check rejects, e.g. a version
            // "" gives 0.
            int.TryParse(arrSubVer[0], out m_nSrcPrjVer);
            if (m_nSrcPrjVer < 5 || m_nSrcPrjVer > 9)
            {
                MessageBox.Show("Incorrect project version!");
                Close();
                return;
            }

            //////////////////////////////////////////////////
            if (m_strSourceType == "ecm")
            {
                txtSrcProjFd.Text = m_strSource;
                // The backup name is the upgrade path without extension plus ".e<version>.ecm",
                // e.g. C:\out\demo.ecm at version 7 gives C:\out\demo.e7.ecm, then demo.e7(1).ecm,
                // demo.e7(2).ecm while names are taken.
                m_strBackupPrjFile = Path.ChangeExtension(m_strUpgradePrjFile, null);
                string strSuffix = m_strBackupPrjFile + ".e" + m_nSrcPrjVer.ToString();
                m_strBackupPrjFile = strSuffix + ".ecm";
                int nIndex = 0;
                while (File.Exists(m_strBackupPrjFile))
                {
                    nIndex++;
                    m_strBackupPrjFile = strSuffix + "(" + nIndex.ToString() + ").ecm";
                }
                // contractStr gets the label width and the hidden lTestLen label to fit long paths
                // into the label.
                lBakProjFd.Text = Global.contractStr(m_strBackupPrjFile, lBakProjFd.Width, lTestLen);
            }
            else
            {
                txtSrcProjFd.Text = Global.ProjectFolder;
                // For folder sources the backup label shows the source folder.
                lBakProjFd.Text = Global.contractStr(txtSrcProjFd.Text, lBakProjFd.Width, lTestLen);
            }
            // After this label the timer is enabled, so the conversion starts from a tick once
            // Load has returned.
            lDestProjFile.Text = Global.contractStr(m_strUpgradePrjFile, lDestProjFile.Width, lTestLen);

            //////////////////////////////////////////////////
            tmrStart.Enabled = true;
        }

        /// <summary>
        /// Refusing to close while running matters because the DoEvents polling can deliver close
        /// requests mid-conversion.
        /// </summary>
        private void frmFmtCvt_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bRunning)
            {
                e.Cancel = true;
                return;
            }

            if (m_strSourceType == "ecm")
                Global.FsDeleteFolder(Global.ProjectFolder);
        }

        //////////////////////////////////////////////////
        private bool CheckEssentialFiles()
        {
            // Rejects paths that start with "\\".
            if (Global.ProjectFolder.Substring(0, 2) == @"\\")
            {
                MessageBox.Show("It is not a local path!");
                return false;
            }

            if (!Directory.Exists(Global.ProjectFolder))
            {
                MessageBox.Show("Project Folder \"" + Global.ProjectFolder + "\" does not exist!");
                return false;
            }

            if (!File.Exists(Global.ProjectFolder + "\\project.fsp"))
            {
                MessageBox.Show("project.fsp does not exist!");
                return false;
            }

            // media.fs and index.html are required only for folder sources; "ecm" sources have no
            // such files in the extracted folder.
            if (m_strSourceType != "ecm" && !File.Exists(Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show("media.fs does not exist!");
                return false;
            }

            if (m_strSourceType != "ecm" && !File.Exists(Global.ProjectFolder + "\\index.html"))
            {
                MessageBox.Show("index.html does not exist!");
                return false;
            }

            return true;
        }

        //////////////////////////////////////////////////
        private void CopyTemplate(string strDstFolder)
        {
            string strPhoto = m_fspCvt.PhotoFile;
            if (File.Exists(strDstFolder + "\\" + strPhoto))
                Global.FsMoveFile(strDstFolder + "\\" + strPhoto, strDstFolder + "\\bak." + strPhoto, true);

            Global.FsCopyFolder(Global.AppPath + "\\encfiles", strDstFolder, true);
            Global.FsCopyFolder(Global.AppPath + "\\template\\" + m_fspCvt.Template, strDstFolder, true);

            Global.FsDeleteFile(strDstFolder + "\\index.jpg");
            Global.FsDeleteFile(strDstFolder + "\\pic.jpg");

            if (File.Exists(strDstFolder + "\\bak." + strPhoto))
                Global.FsMoveFile(strDstFolder + "\\bak." + strPhoto, strDstFolder + "\\" + strPhoto, true);
        }
    }
}
