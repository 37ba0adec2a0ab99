/*
 * Runs a modal settings dialog for recording: it loads options from registry settings and the
 * current project, probes audio and video capture devices, lets the user test-record and play back
 * audio, and writes everything back on Save. Load fills the combo lists and disables the form,
 * then tmrInitDevice calls LoadConfigure and then SetDevice once the window has painted; the
 * frames are enabled only after both return normally. SetDevice runs again when video is checked
 * before any video setup was done, and through ResetDevice, which closes the device first, when
 * another audio device is picked. The m_bLoadConfigure flag, shared by LoadConfigure and
 * cmbVideoSize_SelectedIndexChanged, keeps programmatic selections from triggering the video-size
 * guard. SaveConfigure writes project fields only when project.fsp exists in the project folder,
 * but it writes the registry settings in every case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace SydeTo
{
    public class frmConfig : Form
    {
        /// <summary>
        /// Set once SetDevice has run with video checked. After that, checking video again only
        /// re-enables the video controls instead of probing the devices again.
        /// </summary>
        private bool _hasSetVidDevice;
        /// <summary>
        /// Starts with the device name saved in the registry, is passed to Global.SetCurDevice, is
        /// changed when the user picks another entry in cmbAudioDevice, and is written back in
        /// SaveConfigure.
        /// </summary>
        private AVDevice _curAudioDevice = new AVDevice();
        private AVDevice _curVideoDevice = new AVDevice();
        /// <summary>
        /// Draws the live input level inside panelVolume. tmrGetVol feeds it every 200 ms while the
        /// device is open.
        /// </summary>
        private VolumeBar _volBar;
        /// <summary>
        /// Temporary raw file used for the record and playback test. It is created once per dialog
        /// and reused for later tests, then deleted in FormClosing.
        /// </summary>
        private string m_strTestingAudioFile = "";
        /// <summary>
        /// Video size that the project file reports through its attribute bits, or empty when no
        /// bit is set. When the project already has index entries, cmbVideoSize is held to this
        /// value.
        /// </summary>
        private string m_strVideoSizeInFile = "";
        private readonly ProjectFsp _fsp;
        private readonly string _projectFolder;
        /// <summary>
        /// True while selections are being set in code. cmbVideoSize_SelectedIndexChanged returns
        /// at once while it is true, so loading and reverting do not show the "cannot change size"
        /// message.
        /// </summary>
        private bool m_bLoadConfigure;

        public frmConfig()
        {
            InitializeComponent();
            _fsp = Global.Fsp;            
            _projectFolder = Global.ProjectFolder;            
            _volBar = new VolumeBar(panelVolume);            
            // Centres the "checking devices" banner horizontally. The designer places it outside
            // the client area at x=664. With the designer sizes, (669 - 393) / 2 = 138.
            lCheckVideo.Left = (this.ClientSize.Width - lCheckVideo.Width) / 2;
        }

        private void frmConfig_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            //Setting frame rate combo box 
            //best, high, medium, low            
            string strTxt = Lang.GetResource(this.Name,"frameRateList","high\nmedium\nlow");
            // Each list comes from a newline-separated resource string. It is used only when its
            // entry count matches the hard-coded fallback, because the save code maps
            // SelectedIndex positions to fixed values.
            string[] strAry = strTxt.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (strAry.Length != 4)
            {
                //default value
                strAry = new string[] { "best", "high", "medium", "low" };
            }
            // The order must stay best, high, medium, low: LoadConfigure and SaveConfigure convert
            // between these indices 0 to 3 and the registry words.
            cmbFrameRate.Items.AddRange(strAry);

            //Setting AudioQuality 
            //best 96k, good 64k, normal 32k
            string strTxt2 = Lang.GetResource(this.Name, "audioQualityList", "best\ngood\nnormal");
            string[] strAry2 = strTxt2.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (strAry2.Length != 3)
            {
                //default value
                strAry2 = new string[] { "best", "good", "normal" };
            }
            // Index 0, 1 and 2 stand for bitrates 96, 64 and 32 in LoadConfigure and
            // SaveConfigure, so the list order must not change.
            cmbAudioQuality.Items.AddRange(strAry2);

            //Setting Video Position
            //top-right, bottom-right, top-left, bottom-left
            string strTxt3 = Lang.GetResource(this.Name, "VideoPositionList", "top-right\nbottom-right\ntop-left\nbottom-left");
            string[] strAry3 = strTxt3.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (strAry3.Length != 4)
            {
                //default value
                strAry3 = new string[] { "top-right", "bottom-right", "top-left", "bottom-left" };
            }
            // The selected index is stored in the project as VideoPosition, so the index is what
            // is saved, not the localised text.
            cmbVideoPosition.Items.AddRange(strAry3);

            // Below WinVersion 60, the layered-window and preview checkboxes are shifted to the
            // same left edge as chkCloseAero.
            if (Global.WinVersion < 60)
            {
                //Move Checkboxes to the left
                chkLayeredWin.Left = chkCloseAero.Left;
                chkPreview.Left = chkCloseAero.Left;
            }

            //Move buttons to the left
            cmdPlay.Location = cmdStopRecord.Location;
            // Each stop button is stacked on the button it replaces, and visibility swaps them.
            // With designer positions, cmdStopRecord moves to (22,138) on top of cmdRecord,
            // cmdPlay to (60,138), and cmdStop to cmdPlay's new spot at (60,138). The order of
            // these three assignments matters because cmdStop copies cmdPlay's location after
            // cmdPlay has moved.
            cmdStopRecord.Location = cmdRecord.Location;
            cmdStop.Location = cmdPlay.Location;

            // Right-aligns both video labels with the Video checkbox's right edge, minus its right
            // margin, so they line up next to the combos below it.
            lVideoPosition.Location = new Point(chkVideo.Right - lVideoPosition.Width - chkVideo.Margin.Right,lVideoPosition.Top);
            lVideoRatio.Location = new Point(chkVideo.Right - lVideoRatio.Width - chkVideo.Margin.Right, lVideoRatio.Top);           

            cmdStopRecord.Visible = false;
            cmdStop.Visible = false;
            cmdPlay.Enabled = false;

            // Puts the test timer label just right of the stacked play/stop pair. With designer
            // sizes that is 60 + 32 + 6 = 98.
            lTimeString.Location = new Point(cmdStop.Right + 6, lTimeString.Location.Y);

            framePhoto.Enabled = false;
            frameVolume.Enabled = false;
            frameEXE.Enabled = false;
            framePPT.Enabled = false;
            cmbAudioQuality.Location = new Point(lAudioQuality.Right + 6, cmbAudioQuality.Top);
            lAudioQualityHelp.Location = new Point(cmbAudioQuality.Right + 6, lAudioQualityHelp.Top);
            cmdSave.Enabled = false;
            cmdCancel.Enabled = false;
            // Until device detection finishes, the whole form is disabled so no handler can run
            // against a half-initialised device. tmrInitDevice_Tick re-enables it.
            this.Enabled = false;
            tmrInitDevice.Enabled = true; //It will take a long time to finish of DShow, make sure the form is showed
        }

        private void tmrInitDevice_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick runs only once, even though the device probe blocks the
            // UI thread for a long time.
            tmrInitDevice.Enabled = false;
            try
            {
                LoadConfigure();
                lCheckVideo.Visible = true;
                // Refresh paints the banner at once. The following device calls block the message
                // loop, so an ordinary invalidate would not show it.
                lCheckVideo.Refresh();

                // When SetDevice fails, the dialog closes without saving. It may already have
                // called Close itself when the device is locked.
                if (false == SetDevice())
                {
                    this.Close();
                    return;
                }

                lCheckVideo.Visible = false;
                lCheckVideo.Refresh();              

                framePhoto.Enabled = true;
                frameVolume.Enabled = true;
                frameEXE.Enabled = true;
                framePPT.Enabled = true;
                cmdSave.Enabled = true;
                cmdCancel.Enabled = true;
                this.Enabled = true;
                // Runs last because it depends on chkVideo.Enabled and chkVideo.Checked, which
                // SetDevice may have changed.
                SetChkPreview();             
                
            }
            catch (Exception exc)
            {
                // On an unexpected error, Save, Cancel and the form are enabled again so the
                // dialog can still be closed, but the four frames stay disabled.
                MessageBox.Show(exc.Message, "tmrInitDevice_Tick");
                cmdSave.Enabled = true;
                cmdCancel.Enabled = true;
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Asks WMI for all Win32_Service instances and returns the State text of the first one
        /// whose Name is UxSms, or an empty string if there is none. LoadConfigure treats "Running"
        /// as Aero being on.
        /// </summary>
        private string GetAeroState()
        {
            ManagementClass objMan = new ManagementClass("Win32_Service");
            foreach (ManagementObject mgtObj in objMan.GetInstances())
            {
                if (mgtObj["Name"].ToString() == "UxSms")
                {
                    return mgtObj["State"].ToString();                    
                }
            }
            return "";
        }

        //This function is just to release the file attached to Bitmap image
        private Bitmap LoadUnlockedBitmap(string strPath)
        {
            // Returns null for a missing file, so picPhoto shows no image instead of throwing.
            if (File.Exists(strPath) == false) return null;
            Bitmap bmp1 = new Bitmap(strPath.Replace('\\', Path.DirectorySeparatorChar));
            Bitmap bmp2 = new Bitmap(bmp1);
            bmp1.Dispose();
            return bmp2;
        }

        private void LoadConfigure()
        {
            // Raised for the whole method so the cmbVideoSize SelectedIndex changes below do not
            // trigger the size-change guard. It is cleared only at the very end; an exception
            // before that leaves it set.
            m_bLoadConfigure = true;

            //Photo setting
            string strImagePath = _projectFolder + "\\" + _fsp.PhotoFile;
            if (File.Exists(strImagePath) == false)
            {
                // When the project has no photo yet, the bundled default GIF is shown. Because
                // dlgPhoto.FileName then differs from the project photo path, SaveConfigure copies
                // that default into the project as photo.gif.
                strImagePath = Global.AppPath + "\\encfiles\\photo.gif";
            }
            
            picPhoto.Image = LoadUnlockedBitmap(strImagePath);
            // Kept as the baseline path. SaveConfigure copies a photo only when the dialog's
            // FileName no longer equals the project photo path.
            dlgPhoto.FileName = strImagePath;

            //Get current device
            _curAudioDevice.Name = FsRegistry.GetSetting("configure", "audioDevice", "");
            _curVideoDevice.Name = FsRegistry.GetSetting("configure", "videoDevice", "");

            cmbVideoSize.Items.Clear();
            cmbVideoSize.Items.Add("160x120");
            cmbVideoSize.Items.Add("240x180");
            cmbVideoSize.Items.Add("320x240");
            cmbVideoSize.SelectedIndex = 0;

            //Read video size from project file        
            int attrib;
            attrib = FsApi.GetVideoAttribute(Global.SingleProjectFile);
            // The bits are tested from largest to smallest, so the largest size flagged wins. For
            // example, attrib 6 (bits 2 and 4) gives "320x240".
            if ((attrib & 4) > 0)
            {
                m_strVideoSizeInFile = "320x240";
            }
            else if ((attrib & 2) > 0)
            {
                m_strVideoSizeInFile = "240x180";
            }
            else if ((attrib & 1) > 0)
            {
                m_strVideoSizeInFile = "160x120";
            }
            else
            {
                m_strVideoSizeInFile = "";
            }


            chkVideo.Checked = true;
            // A recognised project VideoSize checks Video and selects that size. Any other value,
            // including empty, unchecks Video and preview and falls back to the size taken from
            // the file attributes, if there is one.
            switch (_fsp.VideoSize)
            {
                case "160x120":
                    cmbVideoSize.SelectedIndex = 0;
                    break;
                case "240x180":
                    cmbVideoSize.SelectedIndex = 1;
                    break;
                case "320x240":
                    cmbVideoSize.SelectedIndex = 2;
                    break;
                default:
                    chkVideo.Checked = false;
                    chkPreview.Checked = false;
                    cmbVideoSize.Enabled = false;
                    cmbVideoPosition.Enabled = false;
                    cmbVideoRatio.Enabled = false;
                    //If no video and but video capabilty, just set the video attribute
                    switch (m_strVideoSizeInFile)        
                    {
                        case "160x120":
                            cmbVideoSize.SelectedIndex = 0;
                            break;
                        case "240x180":
                            cmbVideoSize.SelectedIndex = 1;
                            break;
                        case "320x240":
                            cmbVideoSize.SelectedIndex = 2;
                            break;
                    }
                    break;
            }

            try
            {
                // VideoPosition is stored as the index of the position combo. A value that does
                // not parse leaves index 0.
                cmbVideoPosition.SelectedIndex = Convert.ToInt32(_fsp.VideoPosition);
            }
            catch
            {
                cmbVideoPosition.SelectedIndex = 0;
            }

            cmbVideoRatio.Items.Clear();
            // Builds six entries: 100%, 90%, 80%, 70%, 60% and 50%, in that order.
            for (int i = 100; i >= 50; i -= 10)
            {
                cmbVideoRatio.Items.Add(i.ToString() + "%");
            }
            int iIndex = 0;
            try
            {
                int iRatio = Convert.ToInt32(_fsp.VideoRatio);
                // Maps a percentage to its entry index. For example, VideoRatio "70" gives (100 -
                // 70) / 10 = 3, which is "70%". An unparsable ratio keeps index 0, which is 100%.
                iIndex = (100 - iRatio) / 10;
            }
            catch { }
            cmbVideoRatio.SelectedIndex = iIndex;

            // All video controls are locked here whatever was loaded. SetDevice enables them again
            // once it knows a video device exists.
            chkVideo.Enabled = false;
            cmbVideoSize.Enabled = false;
            cmbVideoPosition.Enabled = false;
            cmbVideoRatio.Enabled = false;

            // Each checkbox is "1" or "0" in the registry. The third argument is the default used
            // when the key is missing, so low-volume detection, title editing, hotkeys,
            // volume-before-record and slide-region-only start checked on a fresh install.
            chkSilentMode.Checked = (FsRegistry.GetSetting("configure", "chkSilentMode", "0") == "1") ? true : false;
            chkLowVolDetect.Checked = (FsRegistry.GetSetting("configure", "chkLowVolDetect", "1") == "1") ? true : false;
            chkEditTitle.Checked = (FsRegistry.GetSetting("configure", "chkEditTitle", "1") == "1") ? true : false;
            chkEnableHotKey.Checked = (FsRegistry.GetSetting("configure", "chkEnableHotKey", "1") == "1") ? true : false;
            chkHideTool.Checked = (FsRegistry.GetSetting("configure", "chkHideTool", "0") == "1") ? true : false;
            chkShowToolBarIndicator.Checked = (FsRegistry.GetSetting("configure", "chkShowToolBarIndicator", "0") == "1") ? true : false;
            // The indicator option only means something when the toolbar is hidden, so its enabled
            // state follows chkHideTool here and in chkHideTool_Click.
            chkShowToolBarIndicator.Enabled = chkHideTool.Checked;
            chkSetVolBefRec.Checked = (FsRegistry.GetSetting("configure", "chkSetVolBefRec", "1") == "1") ? true : false;
            chkHardware.Checked = (FsRegistry.GetSetting("configure", "chkHardware", "0") == "1") ? true : false;
            chkLayeredWin.Checked = (FsRegistry.GetSetting("configure", "chkLayeredWin", "0") == "1") ? true : false;
            chkPreview.Checked = (_fsp.VideoPreview == "1") ? true : false;
            chkCloseAero.Enabled = false;
                       
            //CloseAero is only available on Vista and Win7
            if (Global.WinVersion >= 60 && Global.WinVersion < 62)
            {
                
                chkHardware.Enabled = false; //For Vista and win7
                chkHardware.Checked = false;
                
                string strAeroState;                
                strAeroState = GetAeroState();
                // A state of "Running" records AeroState "1" and leaves Close Aero unchecked. Any
                // other result records "0" and checks it. chkCloseAero_Click later reads this
                // AeroState value back.
                if (strAeroState != "noservice")
                {
                    chkCloseAero.Enabled = true;
                    if (strAeroState == "Running")
                    {
                        FsRegistry.SaveSetting("configure", "AeroState", "1");
                        chkCloseAero.Checked = false;
                    }
                    else
                    {
                        FsRegistry.SaveSetting("configure", "AeroState", "0");
                        chkCloseAero.Checked = true;
                    }
                }
                // While Aero stays on, layered-window capture is forced on and locked.
                if (chkCloseAero.Checked == false)
                {
                    chkLayeredWin.Checked = true;
                    chkLayeredWin.Enabled = false;
                }               
            }

            // From WinVersion 62 on, hardware acceleration is turned off, Close Aero is checked,
            // layered-window capture is checked, and all three are locked.
            if (Global.WinVersion >= 62)
            {
                    chkHardware.Checked = false;
                    chkHardware.Enabled = false;
                    chkCloseAero.Checked = true;
                    chkCloseAero.Enabled = false;
                    chkLayeredWin.Checked = true;
                    chkLayeredWin.Enabled = false;
            }

            chkStartPen.Checked = (FsRegistry.GetSetting("configure", "chkStartPen", "0") == "1") ? true : false;
            chkShowRecStatus.Checked = (FsRegistry.GetSetting("configure", "chkShowRecStatus", "0") == "1") ? true : false;
            chkSkipPres.Checked = (FsRegistry.GetSetting("configure", "chkSkipPres", "0") == "1") ? true : false;
            chkAutoRecord.Checked = (FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "1") ? true : false;
            chkSldRgnOnly.Checked = (FsRegistry.GetSetting("configure", "chkSldRgnOnly", "1") == "1") ? true : false;

            // An unknown registry word matches no case and leaves the frame-rate combo with no
            // selection. SaveConfigure then writes nothing for it.
            switch (FsRegistry.GetSetting("configure", "frameRateLevel", "medium"))
            {
                case "best":
                    cmbFrameRate.SelectedIndex = 0;
                    break;
                case "high":
                    cmbFrameRate.SelectedIndex = 1;
                    break;
                case "medium":
                    cmbFrameRate.SelectedIndex = 2;
                    break;
                case "low":
                    cmbFrameRate.SelectedIndex = 3;
                    break;
            }

            int iBitRate;
            // IsEmptyProject returning 0 marks a project that already has content. Its bitrate is
            // read from the project file and the quality combo is locked, with the help link shown
            // to explain why.
            if (File.Exists(Global.SingleProjectFile) && FsApi.IsEmptyProject(Global.SingleProjectFile)==0)
            {
                iBitRate = FsApi.GetAudioBitrate(Global.SingleProjectFile);
                lAudioQuality.Enabled = false;
                cmbAudioQuality.Enabled = false;  
                lAudioQualityHelp.Visible = true;

            }
            else
            {
                lAudioQualityHelp.Visible = false;
                iBitRate = Convert.ToInt32(Global.Fsp.AudioBitrate);

            }

            // Any bitrate other than 96, 64 or 32 is shown as "normal", index 2.
            switch (iBitRate)
            {
                case 96:
                    cmbAudioQuality.SelectedIndex = 0;
                    break;
                case 64:
                    cmbAudioQuality.SelectedIndex = 1;
                    break;
                case 32:
                    cmbAudioQuality.SelectedIndex = 2;
                    break;
                default: 
                //default normal
                    cmbAudioQuality.SelectedIndex = 2;
                    break;
            }
            m_bLoadConfigure = false;
        }

        //Save configure and close form
        private void SaveConfigure()
        {             
            //photo and video
            if (File.Exists(_projectFolder + "\\project.fsp"))
            {
                // A photo is copied only when the user picked a different file. It is copied into
                // the project folder as "photo" plus the original extension, overwriting any
                // existing file. For example, a picked file me.jpg becomes photo.jpg, and
                // PhotoFile is set to "photo.jpg".
                string strPhotoFile = _projectFolder + "\\" + _fsp.PhotoFile;
                if (dlgPhoto.FileName != strPhotoFile)
                {
                    string strExt = System.IO.Path.GetExtension(dlgPhoto.FileName);
                    File.Copy(dlgPhoto.FileName, _projectFolder + "\\photo" + strExt, true);
                    _fsp.PhotoFile = "photo" + strExt;
                }

                _fsp.VideoPreview = chkPreview.Checked ? "1" : "0";
                // With video off, the size is cleared in both the project and the registry, and
                // the ratio and position are reset to 100 and 0.
                if (chkVideo.Checked == false)
                {
                    _fsp.VideoSize = "";
                    FsRegistry.SaveSetting("configure", "videoSize", "");

                    _fsp.VideoRatio = "100"; //just for consistency
                    _fsp.VideoPosition = "0"; //just for consistency
                }
                else
                {
                    // Each size has its own fixed video bitrate: 160x120 uses 96, 240x180 uses
                    // 192, and 320x240 uses 320.
                    switch (cmbVideoSize.SelectedIndex)
                    {
                        case 0:
                            _fsp.VideoSize = "160x120";
                            FsRegistry.SaveSetting("configure", "videoSize", "160x120");
                            _fsp.VideoBitrate = "96";
                            break;
                        case 1:
                            _fsp.VideoSize = "240x180";
                            FsRegistry.SaveSetting("configure", "videoSize", "240x180");
                            _fsp.VideoBitrate = "192";
                            break;
                        case 2:
                            _fsp.VideoSize = "320x240";
                            FsRegistry.SaveSetting("configure", "videoSize", "320x240");
                            _fsp.VideoBitrate = "320";
                            break;
                    }
                    _fsp.VideoPosition = cmbVideoPosition.SelectedIndex.ToString();
                    // Inverse of the load mapping. For example, index 3 gives 100 - 30 = 70.
                    _fsp.VideoRatio = (100 - cmbVideoRatio.SelectedIndex * 10).ToString();

                }

                                             
                // Audio bitrate is written only while the project file is missing or empty, the
                // same rule that left the combo editable in LoadConfigure.
                if (!File.Exists(Global.SingleProjectFile) || FsApi.IsEmptyProject(Global.SingleProjectFile) != 0)
                {
                    switch (cmbAudioQuality.SelectedIndex)
                    {
                        case 0:
                            Global.Fsp.AudioBitrate = "96";
                            break;
                        case 1:
                            Global.Fsp.AudioBitrate = "64";
                            break;
                        case 2:
                            Global.Fsp.AudioBitrate = "32";
                            break;
                    }
                }

                //finish all second      
                _fsp.Save("");         
                // The project's .fsp is saved first, then the extended-data call is passed the
                // paths of project.fsp, the cursor icon, the current photo, the index file, the
                // background audio and the images folder. The photo path uses PhotoFile, which may
                // just have changed above.
                FsApi.SetExtendDataInProject(Global.SingleProjectFile, _projectFolder + "\\project.fsp",
                   _projectFolder + "\\icons\\cursor.gif",
                   _projectFolder + "\\" + _fsp.PhotoFile,
                   _projectFolder + "\\inteIndex.txt",
                   _projectFolder + "\\BGM.fsa",
                   _projectFolder + "\\images");
            }      
            // Everything from here on is written even when no project.fsp exists, so device
            // choices and checkboxes carry over between projects.
            FsRegistry.SaveSetting("configure", "audioDevice", _curAudioDevice.Name);
            FsRegistry.SaveSetting("configure", "videoDevice", _curVideoDevice.Name);
            FsRegistry.SaveSetting("configure", "chkSilentMode", chkSilentMode.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkLowVolDetect", chkLowVolDetect.Checked ? "1" : "0");            
            FsRegistry.SaveSetting("configure", "chkEditTitle", chkEditTitle.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkEnableHotKey", chkEnableHotKey.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkHideTool", chkHideTool.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkShowToolBarIndicator",chkShowToolBarIndicator.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkSetVolBefRec",chkSetVolBefRec.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkHardware",chkHardware.Checked ? "1" : "0");            
            // The checkbox value is applied to the recorder at once, with level 5 when checked and
            // 0 when not, as well as being stored.
            if (chkHardware.Checked)
            {
                FsApi.SetHardAcceleration(5);
            }
            else
            {
                FsApi.SetHardAcceleration(0);
            }
                        
            FsRegistry.SaveSetting("configure", "chkLayeredWin",chkLayeredWin.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkPreview",chkPreview.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkStartPen",chkStartPen.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkShowRecStatus",chkShowRecStatus.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkSkipPres",chkSkipPres.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkAutoRecord",chkAutoRecord.Checked ? "1" : "0");
            FsRegistry.SaveSetting("configure", "chkSldRgnOnly",chkSldRgnOnly.Checked ? "1" : "0");
            switch (cmbFrameRate.SelectedIndex)
            {
                case 0:
                    FsRegistry.SaveSetting("configure", "frameRateLevel", "best");
                    break;
                case 1:
                    FsRegistry.SaveSetting("configure", "frameRateLevel", "high");
                    break;
                case 2:
                    FsRegistry.SaveSetting("configure", "frameRateLevel", "medium");
                    break;
                case 3:
                    FsRegistry.SaveSetting("configure", "frameRateLevel", "low");
                    break;
            }
            // Registry audio bitrate follows the same empty-project rule as the project field
            // above.
            if (!File.Exists(Global.SingleProjectFile) || FsApi.IsEmptyProject(Global.SingleProjectFile) != 0)
            {
                switch (cmbAudioQuality.SelectedIndex)
                {
                    case 0:
                        FsRegistry.SaveSetting("configure", "audioBitrate", "96");
                        break;
                    case 1:
                        FsRegistry.SaveSetting("configure", "audioBitrate", "64");
                        break;
                    case 2:
                        FsRegistry.SaveSetting("configure", "audioBitrate", "32");
                        break;
                }
            }
        }

        //If successed, return true
        private bool SetDevice()
        {          
            // Volume and Video are enabled optimistically, and the level meter is stopped while
            // the device is probed. The checks below may disable them again.
            trackBarVolume.Enabled = true;
            chkVideo.Enabled = true;
            tmrGetVol.Enabled = false;
            if (chkVideo.Checked)
            {
                picPhoto.Visible = false;
                cmbVideoSize.Enabled = true;
                cmbVideoPosition.Enabled = true;
                cmbVideoRatio.Enabled = true;
            }
            else
            {
                picPhoto.Visible = true;
                cmbVideoSize.Enabled = false;
                cmbVideoPosition.Enabled = false;
                cmbVideoRatio.Enabled = false;

            }

            // Returns false when the device reset fails. The tick handler then closes the dialog.
            if (FsApi.fsResetAVDevice() == 0)
            {
                MessageBox.Show("ResetAVDevice Error!");
                return false;
            }


            AVDevice[] AudioAry = null, VideoAry = null;
            bool bAudioExist, bVideoExist;
            // Both lists are refilled on every call, so a device plugged in since the last probe
            // is picked up.
            bAudioExist = Global.GetDeviceAry(ref AudioAry, "audio");            
            bVideoExist = Global.GetDeviceAry(ref VideoAry, "video");

            // With no video device, Video is forced off and locked, and the photo is shown in
            // place of the video preview.
            if (!bVideoExist)
            {
                chkVideo.Enabled = false;
                chkVideo.Checked = false;
                picPhoto.Visible = true;
                cmbVideoSize.Enabled = false;
                cmbVideoPosition.Enabled = false;
                cmbVideoRatio.Enabled = false;
            }

            // The first argument to SetCurDevice is true only while video is unchecked and no
            // video setup has happened yet. Otherwise _hasSetVidDevice becomes true and the call
            // is made with false.
            if (chkVideo.Checked==false && !_hasSetVidDevice)
            {
                Global.SetCurDevice(true, false, _curVideoDevice, _curAudioDevice, VideoAry, AudioAry);
            }
            else
            {
                _hasSetVidDevice = true;
                Global.SetCurDevice(false, false, _curVideoDevice, _curAudioDevice, VideoAry, AudioAry);
            }

            cmbAudioDevice.Items.Clear();
            // A video device of category "DV" also supplies the audio, so the audio combo shows
            // only its name and is locked.
            if (_curVideoDevice.Category == "DV")
            {                        
                cmbAudioDevice.Items.Add(_curVideoDevice.Name);
                cmbAudioDevice.SelectedIndex = 0;
                cmbAudioDevice.Enabled = false;
            }
            else if (bAudioExist)
            {
                for (int i = 0; i < AudioAry.Length; i++)
                {
                    cmbAudioDevice.Items.Add(AudioAry[i].Name);
                }
                // The first device is selected by default. The loop then selects the entry whose
                // name equals the saved device name, if there is one.
                cmbAudioDevice.SelectedIndex = 0;
                for(int i = 0; i < cmbAudioDevice.Items.Count; i++)
                {
                    if (cmbAudioDevice.Items[i].ToString() == _curAudioDevice.Name)
                    {
                        cmbAudioDevice.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // When no audio device exists, one placeholder entry is shown and the combo is
                // locked.
                cmbAudioDevice.Items.Add("(Node)");
                cmbAudioDevice.SelectedIndex = 0;
                cmbAudioDevice.Enabled = false;
            }

            //time-consumimg operation
            int code = 0;            
            // The buffer is filled with spaces so that a NUL character later in it can only come
            // from the native check writing into it. The volume step below relies on that.
            char[] zDeviceInUse = new char[1024];
            for (int i = 0; i < zDeviceInUse.Length; i++)
            { zDeviceInUse[i] = ' '; }

            // After the user switches audio device, the device check is called directly. A result
            // of -1 there means the device is locked: the program is flagged to exit and this
            // dialog closes.
            if (_changeAudioDev)
            {
                code = FsApi.CheckAVDevice(picVideo.Handle, 160, 120, zDeviceInUse);
                if (code == -1)
                {
                    if (Global.Recorder == "PPT")
                    {
                        MessageBox.Show(Lang.GetResource("frmDevice", "msgDeviceLockedForPPT", ""), Global.MsgTitle);
                    }
                    else
                    {
                        MessageBox.Show(Lang.GetResource("frmDevice", "msgDeviceLocked", ""), Global.MsgTitle);
                    }
                    Global.bExitProgram = true;
                    Close();
                    return false;
                }
                // At WinVersion 60 and above, the audio mixer is rebuilt for the device name that
                // the native layer reports.
                if (Global.WinVersion >= 60)
                {
                    char[] zAudioDevice = new char[1024];
                    for (int i = 0; i < zAudioDevice.Length; i++)
                    { zAudioDevice[i] = ' '; }
                    FsApi.fsGetAudioDevice(zAudioDevice);
                    FsApi.CreateAudioMixer(zAudioDevice);
                }
            }
            else
            {
                code = Global.DoubleCheckAVDevice(picVideo.Handle, 160, 120, zDeviceInUse,_curAudioDevice.Name);
            }
            // Result codes: -1 means no audio and fails the setup; 1 means the video device could
            // not be opened, so video is turned off; 2 locks the volume slider at maximum and
            // starts only the level meter; 3 is a normal open.
            switch (code)
            {
                case -1:
                    lCheckVideo.Visible = false;
                    lCheckVideo.Refresh();
                    MessageBox.Show(Lang.GetResource("frmConfig","msgNoAudio",""), Global.MsgTitle);
                    return false;
                case 1:
                    if (chkVideo.Checked)
                    {
                        MessageBox.Show(Lang.GetResource("frmDevice", "msgFailToOpenVideoDevice", "Fail to open video device"), Global.MsgTitle);
                        chkVideo.Checked = false;
                        picPhoto.Visible = true;
                        cmbVideoSize.Enabled = false;
                        cmbVideoPosition.Enabled = false;
                        cmbVideoRatio.Enabled = false;
                    }
                    break;
                case 2:
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = trackBarVolume.Maximum;
                    tmrGetVol.Enabled = true;
                    break;
                case 3:////normal
                    break;
            }

            // For codes 1 and 3, the volume is read only if the device-in-use buffer came back
            // NUL-terminated. Otherwise the slider is zeroed and locked with an error label, and
            // the method still returns true.
            if (code == 1 || code == 3)
            {
                //We can get volume in any case
                bool result;
                result = false;
                for (int i = 0; i < zDeviceInUse.Length; i++)
                {
                    if (zDeviceInUse[i] == 0)
                    {
                        result = true;
                        break;
                    }
                }
                if (result == false)
                {
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    return true;
                }
                int iVolume;
                iVolume = FsApi.GetVolumeScale();
                if (iVolume < 0)
                {
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    tmrGetVol.Enabled = true;
                    return true;
                }
                // Values above 10 are clamped so the slider is not given more than 10. For
                // example, a scale of 14 shows as 10.
                iVolume = Math.Min(iVolume, 10);
                trackBarVolume.Value = iVolume;
                tmrGetVol.Enabled = true;
            }
            return true;
        }

        private void SetChkPreview()
        {            
            // Preview is allowed only when Aero is closed, layered-window capture is off, and
            // video is both available and checked. In any other case it is disabled and unchecked,
            // so a saved VideoPreview of "1" cannot outlive these conditions.
            if (chkCloseAero.Checked && !chkLayeredWin.Checked && chkVideo.Enabled && chkVideo.Checked)
            {
                chkPreview.Enabled = true;
            }
            else
            {
                chkPreview.Enabled = false;
                chkPreview.Checked = false;
            }            
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A save error is reported, but the dialog closes anyway, so a partial save is not
                // retried.
                SaveConfigure();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Save configure error!");
            }
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            // Moving the slider applies the input gain at once. Nothing about it is written in
            // SaveConfigure.
            FsApi.SetVolumeScale(trackBarVolume.Value);
        }

        private void frmConfig_FormClosing(object sender, FormClosingEventArgs e)
        {         
            tmrGetVol.Enabled = false;
            // Stops metering before the device is closed, so tmrGetVol does not poll a closed
            // device. The temporary test recording is then removed.
            FsApi.CloseAVDevice();
            if (File.Exists(m_strTestingAudioFile))
            {
                File.Delete(m_strTestingAudioFile);
            }
        }

        private void tmrGetVol_Tick(object sender, EventArgs e)
        {
            int iVol;
            iVol = FsApi.GetAudioVolume();
            _volBar.SetVolume(iVol);
        }

        private void chkVideo_Click(object sender, EventArgs e)
        {
            // Only the first time video is turned on does it rerun the full device probe, which
            // also sets _hasSetVidDevice. Later toggles just swap the photo and video controls.
            if (chkVideo.Checked == true && !_hasSetVidDevice)
            {
                lCheckVideo.Visible = true;
                lCheckVideo.Refresh();

                SetDevice();
                lCheckVideo.Visible = false;
                lCheckVideo.Refresh();
            }
            else if (chkVideo.Checked)
            {
                picPhoto.Visible = false;
                cmbVideoSize.Enabled = true;
                cmbVideoPosition.Enabled = true;
                cmbVideoRatio.Enabled = true;
            }
            else
            {
                picPhoto.Visible = true;
                cmbVideoSize.Enabled = false;
                cmbVideoPosition.Enabled = false;
                cmbVideoRatio.Enabled = false;
            }
            SetChkPreview();
        }

        private void picPhoto_Click(object sender, EventArgs e)
        {
            // The photo belongs to a presentation folder, so nothing happens without one.
            if (!Directory.Exists(_projectFolder))
            {
                MessageBox.Show("Can't set photo since no presentation exists!", Global.MsgTitle);
                return;
            }
            string strFile;
            strFile = dlgPhoto.FileName;
            try
            {
                // The dialog opens in the folder of the last chosen photo. An empty or bad stored
                // path is ignored through the empty catch.
                dlgPhoto.InitialDirectory = 
                    Path.GetDirectoryName(FsRegistry.UGetSetting("configure", "photoPath", ""));
            }
            catch {}
            dlgPhoto.Filter = "Logo (*.gif, *.jpg)|*.gif;*.jpg;";
            dlgPhoto.Title = "Select a photo file (160x120)";
            if (dlgPhoto.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(dlgPhoto.FileName) == false)
                {
                    MessageBox.Show("\"" + dlgPhoto.FileName + "\" does not exist!", Global.MsgTitle);
                    // When the chosen file is missing, the previous FileName is restored so
                    // SaveConfigure does not try to copy a file that is not there.
                    dlgPhoto.FileName = strFile;
                    return;
                }
                int w, h;
                using (Image img = System.Drawing.Image.FromFile(dlgPhoto.FileName))
                {
                    w = img.Width;
                    h = img.Height;
                }
                // A size other than 160x120 only produces a warning. The photo is still accepted
                // and shown.
                if (w != 160 || h != 120)
                {
                    MessageBox.Show(Lang.GetResource("frmConfig","msgImageSize",""));
                }
                picPhoto.Image = LoadUnlockedBitmap(dlgPhoto.FileName);
                
                FsRegistry.USaveSetting("configure", "photoPath", dlgPhoto.FileName);                
            }
        }

        private void chkCloseAero_Click(object sender, EventArgs e)
        {
            // Runs Aero.exe from the application folder with "stop" or "start" and waits for it to
            // exit. Any failure to start it is swallowed, so success is judged only by the
            // AeroState setting read back afterward.
            ProcessStartInfo sInfo = new ProcessStartInfo();
            sInfo.FileName = Global.AppPath + "\\Aero.exe";
            sInfo.WindowStyle = ProcessWindowStyle.Normal;
            if (chkCloseAero.Checked == true)
            {
                sInfo.Arguments = "stop";
                try
                {
                    using (Process aeroExe = Process.Start(sInfo))
                    {
                        aeroExe.WaitForExit();
                    }
                }
                catch
                {
                }

                
                string str;
                str = FsRegistry.GetSetting("configure", "AeroState", "0");
                // After a stop, AeroState "0" (also the default when it is missing) counts as
                // success and unlocks layered-window capture. Any other value reverts the
                // checkbox.
                if (str == "0")
                {
                    chkLayeredWin.Enabled = true;
                    chkLayeredWin.Checked = false;
                    MessageBox.Show(Lang.GetResource(this.Name,"msgAeroChanged","Change Aero State successfully!"));
                }
                else
                {
                    chkCloseAero.Checked = false;
                    MessageBox.Show(Lang.GetResource(this.Name,"msgCloseAeroFail","Aero failed to stop"));
                }
            }
            else
            {
                sInfo.Arguments = "start";
                try
                {
                    using (Process aeroExe = Process.Start(sInfo))
                    {
                        aeroExe.WaitForExit();
                    }
                }
                catch
                {
                }


                string str;
                str = FsRegistry.GetSetting("configure", "AeroState", "1");
                // After a start, AeroState "1" counts as success and forces layered-window capture
                // on and locked again. Any other value reverts the checkbox.
                if (str == "1")
                {
                    chkLayeredWin.Enabled = false;
                    chkLayeredWin.Checked = true;
                    MessageBox.Show(Lang.GetResource(this.Name,"msgAeroChanged","Change Aero State successfully!"));
                }
                else
                {
                    chkCloseAero.Checked = true;
                    MessageBox.Show(Lang.GetResource(this.Name, "msgStartAeroFail", "Aero failed to start"));
                }
            }                  
            // The checkbox states may have changed above, so the preview option is re-evaluated.
            SetChkPreview();        
        }

        private void chkLayeredWin_Click(object sender, EventArgs e)
        {
            SetChkPreview();
        }

        private void frmConfig_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        private void llAudioQualityHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show(Lang.GetResource("frmConfig", "msglAudioQualityHelp", "Cannot set audio quality if project is not empty."));
        }

        private void chkHideTool_Click(object sender, EventArgs e)
        {
            chkShowToolBarIndicator.Enabled = chkHideTool.Checked;
        }

        /// <summary>
        /// Locks the settings while a test recording or playback runs. frameVolume stays enabled
        /// because the stop buttons live in it.
        /// </summary>
        private void EnableForAudioTesting(bool bEnable)
        {
            framePhoto.Enabled = bEnable;
            frameEXE.Enabled = bEnable;
            framePPT.Enabled = bEnable;

            cmbFrameRate.Enabled = bEnable;
            // The quality combo is re-enabled only when the project is missing or empty, matching
            // the lock set in LoadConfigure.
            bool bQualityEditable = !File.Exists(Global.SingleProjectFile) || FsApi.IsEmptyProject(Global.SingleProjectFile) != 0;
            cmbAudioQuality.Enabled = bEnable && bQualityEditable;
            lAudioQuality.Enabled = bEnable && bQualityEditable;            
            cmdSave.Enabled = bEnable;
            cmdCancel.Enabled = bEnable;
            chkSilentMode.Enabled = bEnable; //Just for prevent user change in silent mode checked during recording            
            chkLowVolDetect.Enabled = bEnable; //Just for prevent user change this value,

            // The window's close box is disabled during a test as well, so the dialog cannot be
            // closed mid-test except with Escape.
            if (bEnable)
            {
                EnableCloseButton();
            }
            else
            {
                DisableCloseButton();
            }            
        }

        private void cmdRecord_Click(object sender, EventArgs e)
        {
            cmdRecord.Visible = false;
            cmdStopRecord.Visible = true;
            // The random temp path is chosen once, and each new test overwrites the same file.
            if (m_strTestingAudioFile == "")
            {
                m_strTestingAudioFile = Path.GetTempPath() + Path.GetRandomFileName() + ".raw";
            }
            FsApi.StartTestRecordAudio(m_strTestingAudioFile);
            EnableForAudioTesting(false);
            cmdPlay.Enabled = false;
            tmrGetRecTime.Enabled = true;
        }

        private void cmdStopRecord_Click(object sender, EventArgs e)
        {
            cmdRecord.Visible = true;
            cmdStopRecord.Visible = false;
            FsApi.StopTestRecordAudio();
            tmrGetRecTime.Enabled = false;
            if (File.Exists(m_strTestingAudioFile))
            {
                cmdPlay.Enabled = true;
                // A recording that produced a file is played back at once by clicking Play in
                // code. The UI stays locked, and cmdStop_Click unlocks it when playback ends.
                cmdPlay.PerformClick();
            }
            else
            {
                EnableForAudioTesting(true);
            }
        }

        private void cmdPlay_Click(object sender, EventArgs e)
        {
            cmdPlay.Visible = false;
            cmdStop.Visible = true;

            FsApi.PlayTestAudio(m_strTestingAudioFile);
            EnableForAudioTesting(false);
            // Record is locked during playback so the test file is not rewritten while it is being
            // read.
            cmdRecord.Enabled = false;
            tmrGetPlayTime.Enabled = true;
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            cmdPlay.Visible = true;
            cmdStop.Visible = false;

            FsApi.StopTestAudio();
            EnableForAudioTesting(true);
            cmdRecord.Enabled = true;
            tmrGetPlayTime.Enabled = false;
        }

        private void tmrGetRecTime_Tick(object sender, EventArgs e)
        {
            int iTime;
            iTime = FsApi.GetTestRecordTime();
            lTimeString.Text = FsTime.GetString(iTime, "ms", true, false);
        }

        private void tmrGetPlayTime_Tick(object sender, EventArgs e)
        {
            int iTime;
            iTime = FsApi.GetPlayTestTime();
            // A negative time marks the end of playback. Clicking Stop in code then restores the
            // buttons, unlocks the settings and stops this timer.
            if (iTime < 0)
            {
                cmdStop.PerformClick();
                return;
            }
            lTimeString.Text = FsTime.GetString(iTime, "ms", true, false);
        }

        private void DisableCloseButton()
        {
            // Gets the form's system menu and passes menu id 0xF060 with flag 1. EnableCloseButton
            // passes the same id with flag 0.
            IntPtr MHwnd = WinApi.GetSystemMenu(this.Handle, false);
            WinApi.EnableMenuItem(MHwnd, 0xF060, 1);
        }

        private void EnableCloseButton()
        {
            IntPtr MHwnd = WinApi.GetSystemMenu(this.Handle, false);
            WinApi.EnableMenuItem(MHwnd, 0xF060, 0);
        }

        private void cmbVideoSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bLoadConfigure) return;
            if (chkVideo.Checked == false) return;
            // The size is locked only when the project already has index entries. In that case,
            // choosing a size other than the one in the file shows a message and puts the old
            // selection back. For example, with "240x180" in the file, choosing index 2 shows the
            // message with %s replaced by 240x180 and resets the index to 1.
            if (_fsp.IndexList.Count > 0)
            {
                if ((m_strVideoSizeInFile == "160x120" && cmbVideoSize.SelectedIndex != 0) ||
                (m_strVideoSizeInFile == "240x180" && cmbVideoSize.SelectedIndex != 1) ||
                (m_strVideoSizeInFile == "320x240" && cmbVideoSize.SelectedIndex != 2))
                {
                    MessageBox.Show(Lang.GetResource("frmCommon","msgCannotChangeVideoSize","").Replace("%s",m_strVideoSizeInFile));
                    // Set again around the revert so that the SelectedIndex change made here does
                    // not re-enter this guard.
                    m_bLoadConfigure = true;
                    switch (m_strVideoSizeInFile)
                    {
                        case "160x120":
                            cmbVideoSize.SelectedIndex = 0;
                            break;
                        case "240x180":
                            cmbVideoSize.SelectedIndex = 1;
                            break;
                        case "320x240":
                            cmbVideoSize.SelectedIndex = 2;
                            break;
                    }
                    m_bLoadConfigure = false;
                }
            }
        }

        /// <summary>
        /// True only while a device change made through the audio combo is being reset. It sends
        /// SetDevice down the direct device check and mixer rebuild path.
        /// </summary>
        bool _changeAudioDev;
        private void cmbAudioDevice_DropDownClosed(object sender, EventArgs e)
        {            
            // The text is taken from the selected item. Closing the list on the same device does
            // nothing, so the slow reset runs only on a real change.
            cmbAudioDevice.Text = cmbAudioDevice.Items[cmbAudioDevice.SelectedIndex].ToString();            
            if (cmbAudioDevice.Text == _curAudioDevice.Name) return;
            _curAudioDevice.Name = cmbAudioDevice.Text;
            _changeAudioDev = true;
            ResetDevice();
            _changeAudioDev = false;
        }

        /// <summary>
        /// The device is closed before SetDevice reopens it. The banner is shown while the slow
        /// probe blocks the UI.
        /// </summary>
        private void ResetDevice()
        {
            lCheckVideo.Visible = true;
            lCheckVideo.Refresh();
            FsApi.CloseAVDevice();            
            SetDevice();
            lCheckVideo.Visible = false;
            lCheckVideo.Refresh();
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls at designer positions that Load and the constructor then adjust.
        /// picPhoto and picVideo share the same location and size, and visibility decides which one
        /// is shown. tmrInitDevice ticks after 500 ms and tmrGetVol every 200 ms. The two test
        /// timers keep the default interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.frameEXE = new System.Windows.Forms.GroupBox();
            this.Line1 = new System.Windows.Forms.Label();
            this.chkShowToolBarIndicator = new System.Windows.Forms.CheckBox();
            this.chkSetVolBefRec = new System.Windows.Forms.CheckBox();
            this.chkHardware = new System.Windows.Forms.CheckBox();
            this.chkLayeredWin = new System.Windows.Forms.CheckBox();
            this.chkPreview = new System.Windows.Forms.CheckBox();
            this.chkCloseAero = new System.Windows.Forms.CheckBox();
            this.chkHideTool = new System.Windows.Forms.CheckBox();
            this.chkEnableHotKey = new System.Windows.Forms.CheckBox();
            this.chkEditTitle = new System.Windows.Forms.CheckBox();
            this.lEXE = new System.Windows.Forms.Label();
            this.framePPT = new System.Windows.Forms.GroupBox();
            this.chkSldRgnOnly = new System.Windows.Forms.CheckBox();
            this.chkAutoRecord = new System.Windows.Forms.CheckBox();
            this.lPPT = new System.Windows.Forms.Label();
            this.chkSkipPres = new System.Windows.Forms.CheckBox();
            this.chkShowRecStatus = new System.Windows.Forms.CheckBox();
            this.chkStartPen = new System.Windows.Forms.CheckBox();
            this.framePhoto = new System.Windows.Forms.GroupBox();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.picVideo = new System.Windows.Forms.PictureBox();
            this.cmbVideoSize = new System.Windows.Forms.ComboBox();
            this.chkVideo = new System.Windows.Forms.CheckBox();
            this.lPhoto = new System.Windows.Forms.Label();
            this.frameVolume = new System.Windows.Forms.GroupBox();
            this.chkSilentMode = new System.Windows.Forms.CheckBox();
            this.lTimeString = new System.Windows.Forms.Label();
            this.cmdStop = new System.Windows.Forms.Button();
            this.cmdPlay = new System.Windows.Forms.Button();
            this.cmdStopRecord = new System.Windows.Forms.Button();
            this.cmdRecord = new System.Windows.Forms.Button();
            this.panelVolume = new System.Windows.Forms.Panel();
            this.chkLowVolDetect = new System.Windows.Forms.CheckBox();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.lVolume = new System.Windows.Forms.Label();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lFrameRate = new System.Windows.Forms.Label();
            this.cmbFrameRate = new System.Windows.Forms.ComboBox();
            this.tmrInitDevice = new System.Windows.Forms.Timer(this.components);
            this.tmrGetVol = new System.Windows.Forms.Timer(this.components);
            this.dlgPhoto = new System.Windows.Forms.OpenFileDialog();
            this.lCheckVideo = new System.Windows.Forms.Label();
            this.cmbAudioQuality = new System.Windows.Forms.ComboBox();
            this.lAudioQuality = new System.Windows.Forms.Label();
            this.lAudioQualityHelp = new System.Windows.Forms.LinkLabel();
            this.tmrGetRecTime = new System.Windows.Forms.Timer(this.components);
            this.tmrGetPlayTime = new System.Windows.Forms.Timer(this.components);
            this.cmbVideoPosition = new System.Windows.Forms.ComboBox();
            this.cmbVideoRatio = new System.Windows.Forms.ComboBox();
            this.lVideoPosition = new System.Windows.Forms.Label();
            this.lVideoRatio = new System.Windows.Forms.Label();
            this.cmbAudioDevice = new System.Windows.Forms.ComboBox();
            this.frameEXE.SuspendLayout();
            this.framePPT.SuspendLayout();
            this.framePhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).BeginInit();
            this.frameVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // frameEXE
            // 
            this.frameEXE.Controls.Add(this.Line1);
            this.frameEXE.Controls.Add(this.chkShowToolBarIndicator);
            this.frameEXE.Controls.Add(this.chkSetVolBefRec);
            this.frameEXE.Controls.Add(this.chkHardware);
            this.frameEXE.Controls.Add(this.chkLayeredWin);
            this.frameEXE.Controls.Add(this.chkPreview);
            this.frameEXE.Controls.Add(this.chkLowVolDetect);
            this.frameEXE.Controls.Add(this.chkCloseAero);
            this.frameEXE.Controls.Add(this.chkHideTool);
            this.frameEXE.Controls.Add(this.chkEnableHotKey);
            this.frameEXE.Controls.Add(this.chkEditTitle);
            this.frameEXE.Controls.Add(this.lEXE);
            this.frameEXE.Location = new System.Drawing.Point(237, 13);
            this.frameEXE.Name = "frameEXE";
            this.frameEXE.Size = new System.Drawing.Size(421, 285);
            this.frameEXE.TabIndex = 0;
            this.frameEXE.TabStop = false;
            this.frameEXE.Text = "Program";
            // 
            // Line1
            // 
            this.Line1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.Line1.Location = new System.Drawing.Point(11, 249);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(397, 2);
            this.Line1.TabIndex = 11;
            // 
            // chkShowToolBarIndicator
            // 
            this.chkShowToolBarIndicator.AutoSize = true;
            this.chkShowToolBarIndicator.ForeColor = System.Drawing.Color.Teal;
            this.chkShowToolBarIndicator.Location = new System.Drawing.Point(33, 112);
            this.chkShowToolBarIndicator.Name = "chkShowToolBarIndicator";
            this.chkShowToolBarIndicator.Size = new System.Drawing.Size(134, 16);
            this.chkShowToolBarIndicator.TabIndex = 10;
            this.chkShowToolBarIndicator.Text = "Show Toolbar indicator";
            this.chkShowToolBarIndicator.UseVisualStyleBackColor = true;
            // 
            // chkSetVolBefRec
            // 
            this.chkSetVolBefRec.AutoSize = true;
            this.chkSetVolBefRec.ForeColor = System.Drawing.Color.Teal;
            this.chkSetVolBefRec.Location = new System.Drawing.Point(15, 134);
            this.chkSetVolBefRec.Name = "chkSetVolBefRec";
            this.chkSetVolBefRec.Size = new System.Drawing.Size(280, 16);
            this.chkSetVolBefRec.TabIndex = 9;
            this.chkSetVolBefRec.Text = "Show volume setting before recording of a new project";
            this.chkSetVolBefRec.UseVisualStyleBackColor = true;
            // 
            // chkHardware
            // 
            this.chkHardware.AutoSize = true;
            this.chkHardware.ForeColor = System.Drawing.Color.Teal;
            this.chkHardware.Location = new System.Drawing.Point(15, 260);
            this.chkHardware.Name = "chkHardware";
            this.chkHardware.Size = new System.Drawing.Size(338, 16);
            this.chkHardware.TabIndex = 7;
            this.chkHardware.Text = "Disabled hardware acceleration to record movie (win2000/XP only)";
            this.chkHardware.UseVisualStyleBackColor = true;
            // 
            // chkLayeredWin
            // 
            this.chkLayeredWin.AutoSize = true;
            this.chkLayeredWin.ForeColor = System.Drawing.Color.Teal;
            this.chkLayeredWin.Location = new System.Drawing.Point(33, 201);
            this.chkLayeredWin.Name = "chkLayeredWin";
            this.chkLayeredWin.Size = new System.Drawing.Size(142, 16);
            this.chkLayeredWin.TabIndex = 5;
            this.chkLayeredWin.Text = "Capture layered windows";
            this.chkLayeredWin.UseVisualStyleBackColor = true;
            this.chkLayeredWin.Click += new System.EventHandler(this.chkLayeredWin_Click);
            // 
            // chkPreview
            // 
            this.chkPreview.AutoSize = true;
            this.chkPreview.ForeColor = System.Drawing.Color.Teal;
            this.chkPreview.Location = new System.Drawing.Point(33, 223);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Size = new System.Drawing.Size(188, 16);
            this.chkPreview.TabIndex = 6;
            this.chkPreview.Text = "Preview video when starting record";
            this.chkPreview.UseVisualStyleBackColor = true;
            // 
            // chkCloseAero
            // 
            this.chkCloseAero.AutoSize = true;
            this.chkCloseAero.ForeColor = System.Drawing.Color.Teal;
            this.chkCloseAero.Location = new System.Drawing.Point(15, 179);
            this.chkCloseAero.Name = "chkCloseAero";
            this.chkCloseAero.Size = new System.Drawing.Size(174, 16);
            this.chkCloseAero.TabIndex = 4;
            this.chkCloseAero.Text = "Close Aero effect (Vista / Win7)";
            this.chkCloseAero.UseVisualStyleBackColor = true;
            this.chkCloseAero.Click += new System.EventHandler(this.chkCloseAero_Click);
            // 
            // chkHideTool
            // 
            this.chkHideTool.AutoSize = true;
            this.chkHideTool.ForeColor = System.Drawing.Color.Teal;
            this.chkHideTool.Location = new System.Drawing.Point(15, 90);
            this.chkHideTool.Name = "chkHideTool";
            this.chkHideTool.Size = new System.Drawing.Size(359, 16);
            this.chkHideTool.TabIndex = 3;
            this.chkHideTool.Text = "Hide toolbar when recording (reappear when pointer moving to the top)";
            this.chkHideTool.UseVisualStyleBackColor = true;
            this.chkHideTool.Click += new System.EventHandler(this.chkHideTool_Click);
            // 
            // chkEnableHotKey
            // 
            this.chkEnableHotKey.AutoSize = true;
            this.chkEnableHotKey.ForeColor = System.Drawing.Color.Teal;
            this.chkEnableHotKey.Location = new System.Drawing.Point(15, 68);
            this.chkEnableHotKey.Name = "chkEnableHotKey";
            this.chkEnableHotKey.Size = new System.Drawing.Size(186, 16);
            this.chkEnableHotKey.TabIndex = 2;
            this.chkEnableHotKey.Text = "Enable hotkey (F9, F10, F11, F12)";
            this.chkEnableHotKey.UseVisualStyleBackColor = true;
            // 
            // chkEditTitle
            // 
            this.chkEditTitle.AutoSize = true;
            this.chkEditTitle.ForeColor = System.Drawing.Color.Teal;
            this.chkEditTitle.Location = new System.Drawing.Point(15, 46);
            this.chkEditTitle.Name = "chkEditTitle";
            this.chkEditTitle.Size = new System.Drawing.Size(190, 16);
            this.chkEditTitle.TabIndex = 1;
            this.chkEditTitle.Text = "Input title after recording is stopped";
            this.chkEditTitle.UseVisualStyleBackColor = true;
            // 
            // lEXE
            // 
            this.lEXE.AutoSize = true;
            this.lEXE.ForeColor = System.Drawing.Color.Teal;
            this.lEXE.Location = new System.Drawing.Point(6, 23);
            this.lEXE.Name = "lEXE";
            this.lEXE.Size = new System.Drawing.Size(320, 12);
            this.lEXE.TabIndex = 0;
            this.lEXE.Text = "F10 to switch Cursor/Pen mode. F11 to open and close white board.";
            // 
            // framePPT
            // 
            this.framePPT.Controls.Add(this.chkSldRgnOnly);
            this.framePPT.Controls.Add(this.chkAutoRecord);
            this.framePPT.Controls.Add(this.lPPT);
            this.framePPT.Controls.Add(this.chkSkipPres);
            this.framePPT.Controls.Add(this.chkShowRecStatus);
            this.framePPT.Controls.Add(this.chkStartPen);
            this.framePPT.Location = new System.Drawing.Point(237, 304);
            this.framePPT.Name = "framePPT";
            this.framePPT.Size = new System.Drawing.Size(421, 159);
            this.framePPT.TabIndex = 1;
            this.framePPT.TabStop = false;
            this.framePPT.Text = "PowerPoint";
            // 
            // chkSldRgnOnly
            // 
            this.chkSldRgnOnly.AutoSize = true;
            this.chkSldRgnOnly.ForeColor = System.Drawing.Color.Teal;
            this.chkSldRgnOnly.Location = new System.Drawing.Point(15, 134);
            this.chkSldRgnOnly.Name = "chkSldRgnOnly";
            this.chkSldRgnOnly.Size = new System.Drawing.Size(186, 16);
            this.chkSldRgnOnly.TabIndex = 5;
            this.chkSldRgnOnly.Text = "Record only the region of the slide";
            this.chkSldRgnOnly.UseVisualStyleBackColor = true;
            // 
            // chkAutoRecord
            // 
            this.chkAutoRecord.AutoSize = true;
            this.chkAutoRecord.ForeColor = System.Drawing.Color.Teal;
            this.chkAutoRecord.Location = new System.Drawing.Point(15, 111);
            this.chkAutoRecord.Name = "chkAutoRecord";
            this.chkAutoRecord.Size = new System.Drawing.Size(215, 16);
            this.chkAutoRecord.TabIndex = 4;
            this.chkAutoRecord.Text = "Auto recording after starting presentation";
            this.chkAutoRecord.UseVisualStyleBackColor = true;
            // 
            // lPPT
            // 
            this.lPPT.AutoSize = true;
            this.lPPT.ForeColor = System.Drawing.Color.Teal;
            this.lPPT.Location = new System.Drawing.Point(6, 23);
            this.lPPT.Name = "lPPT";
            this.lPPT.Size = new System.Drawing.Size(259, 12);
            this.lPPT.TabIndex = 0;
            this.lPPT.Text = "The following setting is only for Microsoft PowerPoint";
            // 
            // chkSkipPres
            // 
            this.chkSkipPres.AutoSize = true;
            this.chkSkipPres.ForeColor = System.Drawing.Color.Teal;
            this.chkSkipPres.Location = new System.Drawing.Point(15, 89);
            this.chkSkipPres.Name = "chkSkipPres";
            this.chkSkipPres.Size = new System.Drawing.Size(187, 16);
            this.chkSkipPres.TabIndex = 3;
            this.chkSkipPres.Text = "Skip index when slide changed fast";
            this.chkSkipPres.UseVisualStyleBackColor = true;
            // 
            // chkShowRecStatus
            // 
            this.chkShowRecStatus.AutoSize = true;
            this.chkShowRecStatus.ForeColor = System.Drawing.Color.Teal;
            this.chkShowRecStatus.Location = new System.Drawing.Point(15, 67);
            this.chkShowRecStatus.Name = "chkShowRecStatus";
            this.chkShowRecStatus.Size = new System.Drawing.Size(132, 16);
            this.chkShowRecStatus.TabIndex = 2;
            this.chkShowRecStatus.Text = "Show Recording Status";
            this.chkShowRecStatus.UseVisualStyleBackColor = true;
            // 
            // chkStartPen
            // 
            this.chkStartPen.AutoSize = true;
            this.chkStartPen.ForeColor = System.Drawing.Color.Teal;
            this.chkStartPen.Location = new System.Drawing.Point(15, 45);
            this.chkStartPen.Name = "chkStartPen";
            this.chkStartPen.Size = new System.Drawing.Size(132, 16);
            this.chkStartPen.TabIndex = 1;
            this.chkStartPen.Text = "Start at PowerPoint Pen";
            this.chkStartPen.UseVisualStyleBackColor = true;
            // 
            // framePhoto
            // 
            this.framePhoto.Controls.Add(this.lVideoRatio);
            this.framePhoto.Controls.Add(this.lVideoPosition);
            this.framePhoto.Controls.Add(this.cmbVideoRatio);
            this.framePhoto.Controls.Add(this.cmbVideoPosition);
            this.framePhoto.Controls.Add(this.picPhoto);
            this.framePhoto.Controls.Add(this.picVideo);
            this.framePhoto.Controls.Add(this.cmbVideoSize);
            this.framePhoto.Controls.Add(this.chkVideo);
            this.framePhoto.Controls.Add(this.lPhoto);
            this.framePhoto.Location = new System.Drawing.Point(12, 13);
            this.framePhoto.Name = "framePhoto";
            this.framePhoto.Size = new System.Drawing.Size(216, 256);
            this.framePhoto.TabIndex = 2;
            this.framePhoto.TabStop = false;
            this.framePhoto.Text = "Photo / Video Setting";
            // 
            // picPhoto
            // 
            this.picPhoto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picPhoto.Location = new System.Drawing.Point(25, 42);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(164, 124);
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPhoto.TabIndex = 1;
            this.picPhoto.TabStop = false;
            this.picPhoto.Click += new System.EventHandler(this.picPhoto_Click);
            // 
            // picVideo
            // 
            this.picVideo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picVideo.Location = new System.Drawing.Point(25, 42);
            this.picVideo.Name = "picVideo";
            this.picVideo.Size = new System.Drawing.Size(164, 124);
            this.picVideo.TabIndex = 4;
            this.picVideo.TabStop = false;
            // 
            // cmbVideoSize
            // 
            this.cmbVideoSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVideoSize.FormattingEnabled = true;
            this.cmbVideoSize.Items.AddRange(new object[] {
            "160x120"});
            this.cmbVideoSize.Location = new System.Drawing.Point(111, 174);
            this.cmbVideoSize.Name = "cmbVideoSize";
            this.cmbVideoSize.Size = new System.Drawing.Size(78, 20);
            this.cmbVideoSize.TabIndex = 3;
            this.cmbVideoSize.SelectedIndexChanged += new System.EventHandler(this.cmbVideoSize_SelectedIndexChanged);
            // 
            // chkVideo
            // 
            this.chkVideo.AutoSize = true;
            this.chkVideo.ForeColor = System.Drawing.Color.Teal;
            this.chkVideo.Location = new System.Drawing.Point(25, 176);
            this.chkVideo.Name = "chkVideo";
            this.chkVideo.Size = new System.Drawing.Size(52, 16);
            this.chkVideo.TabIndex = 2;
            this.chkVideo.Text = "Video";
            this.chkVideo.UseVisualStyleBackColor = true;
            this.chkVideo.Click += new System.EventHandler(this.chkVideo_Click);
            // 
            // lPhoto
            // 
            this.lPhoto.AutoSize = true;
            this.lPhoto.ForeColor = System.Drawing.Color.Teal;
            this.lPhoto.Location = new System.Drawing.Point(23, 23);
            this.lPhoto.Name = "lPhoto";
            this.lPhoto.Size = new System.Drawing.Size(143, 12);
            this.lPhoto.TabIndex = 0;
            this.lPhoto.Text = "Click to change photo picture";
            // 
            // frameVolume
            // 
            this.frameVolume.Controls.Add(this.cmbAudioDevice);
            this.frameVolume.Controls.Add(this.chkSilentMode);
            this.frameVolume.Controls.Add(this.lTimeString);
            this.frameVolume.Controls.Add(this.cmdStop);
            this.frameVolume.Controls.Add(this.cmdPlay);
            this.frameVolume.Controls.Add(this.cmdStopRecord);
            this.frameVolume.Controls.Add(this.cmdRecord);
            this.frameVolume.Controls.Add(this.panelVolume);
            this.frameVolume.Controls.Add(this.trackBarVolume);
            this.frameVolume.Controls.Add(this.lVolume);
            this.frameVolume.Location = new System.Drawing.Point(12, 276);
            this.frameVolume.Name = "frameVolume";
            this.frameVolume.Size = new System.Drawing.Size(216, 187);
            this.frameVolume.TabIndex = 0;
            this.frameVolume.TabStop = false;
            this.frameVolume.Text = "Volume";
            // 
            // chkSilentMode
            // 
            this.chkSilentMode.AutoSize = true;
            this.chkSilentMode.ForeColor = System.Drawing.Color.Teal;
            this.chkSilentMode.Location = new System.Drawing.Point(22, 114);
            this.chkSilentMode.Name = "chkSilentMode";
            this.chkSilentMode.Size = new System.Drawing.Size(80, 16);
            this.chkSilentMode.TabIndex = 15;
            this.chkSilentMode.Text = "Silent Mode";
            this.chkSilentMode.UseVisualStyleBackColor = true;
            // 
            // lTimeString
            // 
            this.lTimeString.AutoSize = true;
            this.lTimeString.Location = new System.Drawing.Point(173, 148);
            this.lTimeString.Name = "lTimeString";
            this.lTimeString.Size = new System.Drawing.Size(33, 12);
            this.lTimeString.TabIndex = 14;
            this.lTimeString.Text = "label1";
            // 
            // cmdStop
            // 
            this.cmdStop.Image = global::SydeTo.Properties.Resources.stop;
            this.cmdStop.Location = new System.Drawing.Point(135, 138);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(32, 32);
            this.cmdStop.TabIndex = 13;
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // cmdPlay
            // 
            this.cmdPlay.Image = global::SydeTo.Properties.Resources.play;
            this.cmdPlay.Location = new System.Drawing.Point(98, 138);
            this.cmdPlay.Name = "cmdPlay";
            this.cmdPlay.Size = new System.Drawing.Size(32, 32);
            this.cmdPlay.TabIndex = 12;
            this.cmdPlay.UseVisualStyleBackColor = true;
            this.cmdPlay.Click += new System.EventHandler(this.cmdPlay_Click);
            // 
            // cmdStopRecord
            // 
            this.cmdStopRecord.Image = global::SydeTo.Properties.Resources.stop;
            this.cmdStopRecord.Location = new System.Drawing.Point(60, 138);
            this.cmdStopRecord.Name = "cmdStopRecord";
            this.cmdStopRecord.Size = new System.Drawing.Size(32, 32);
            this.cmdStopRecord.TabIndex = 11;
            this.cmdStopRecord.UseVisualStyleBackColor = true;
            this.cmdStopRecord.Click += new System.EventHandler(this.cmdStopRecord_Click);
            // 
            // cmdRecord
            // 
            this.cmdRecord.FlatAppearance.BorderSize = 0;
            this.cmdRecord.Image = global::SydeTo.Properties.Resources.recorder;
            this.cmdRecord.Location = new System.Drawing.Point(22, 138);
            this.cmdRecord.Name = "cmdRecord";
            this.cmdRecord.Size = new System.Drawing.Size(32, 32);
            this.cmdRecord.TabIndex = 10;
            this.cmdRecord.UseVisualStyleBackColor = true;
            this.cmdRecord.Click += new System.EventHandler(this.cmdRecord_Click);
            // 
            // panelVolume
            // 
            this.panelVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelVolume.Location = new System.Drawing.Point(22, 65);
            this.panelVolume.Name = "panelVolume";
            this.panelVolume.Size = new System.Drawing.Size(169, 17);
            this.panelVolume.TabIndex = 8;
            // 
            // chkLowVolDetect
            // 
            this.chkLowVolDetect.AutoSize = true;
            this.chkLowVolDetect.ForeColor = System.Drawing.Color.Teal;
            this.chkLowVolDetect.Location = new System.Drawing.Point(15, 156);
            this.chkLowVolDetect.Name = "chkLowVolDetect";
            this.chkLowVolDetect.Size = new System.Drawing.Size(159, 16);
            this.chkLowVolDetect.TabIndex = 2;
            this.chkLowVolDetect.Text = "Enable low volume detection";
            this.chkLowVolDetect.UseVisualStyleBackColor = true;
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.Location = new System.Drawing.Point(15, 27);
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Size = new System.Drawing.Size(184, 45);
            this.trackBarVolume.TabIndex = 1;
            this.trackBarVolume.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
            // 
            // lVolume
            // 
            this.lVolume.AutoSize = true;
            this.lVolume.ForeColor = System.Drawing.Color.Teal;
            this.lVolume.Location = new System.Drawing.Point(5, 187);
            this.lVolume.Name = "lVolume";
            this.lVolume.Size = new System.Drawing.Size(144, 12);
            this.lVolume.TabIndex = 0;
            this.lVolume.Text = "1. using mic has better quality";
            this.lVolume.Visible = false;
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(502, 473);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 26);
            this.cmdSave.TabIndex = 3;
            this.cmdSave.Text = "Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(583, 473);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 26);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lFrameRate
            // 
            this.lFrameRate.AutoSize = true;
            this.lFrameRate.ForeColor = System.Drawing.Color.Teal;
            this.lFrameRate.Location = new System.Drawing.Point(27, 480);
            this.lFrameRate.Name = "lFrameRate";
            this.lFrameRate.Size = new System.Drawing.Size(57, 12);
            this.lFrameRate.TabIndex = 5;
            this.lFrameRate.Text = "Frame rate:";
            // 
            // cmbFrameRate
            // 
            this.cmbFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrameRate.FormattingEnabled = true;
            this.cmbFrameRate.Location = new System.Drawing.Point(90, 477);
            this.cmbFrameRate.Name = "cmbFrameRate";
            this.cmbFrameRate.Size = new System.Drawing.Size(88, 20);
            this.cmbFrameRate.TabIndex = 6;
            // 
            // tmrInitDevice
            // 
            this.tmrInitDevice.Interval = 500;
            this.tmrInitDevice.Tick += new System.EventHandler(this.tmrInitDevice_Tick);
            // 
            // tmrGetVol
            // 
            this.tmrGetVol.Interval = 200;
            this.tmrGetVol.Tick += new System.EventHandler(this.tmrGetVol_Tick);
            // 
            // lCheckVideo
            // 
            this.lCheckVideo.BackColor = System.Drawing.Color.White;
            this.lCheckVideo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lCheckVideo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lCheckVideo.Location = new System.Drawing.Point(664, 147);
            this.lCheckVideo.Name = "lCheckVideo";
            this.lCheckVideo.Size = new System.Drawing.Size(393, 113);
            this.lCheckVideo.TabIndex = 8;
            this.lCheckVideo.Text = "Checking Audio / Video Devices ...";
            this.lCheckVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbAudioQuality
            // 
            this.cmbAudioQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAudioQuality.FormattingEnabled = true;
            this.cmbAudioQuality.Location = new System.Drawing.Point(270, 477);
            this.cmbAudioQuality.Name = "cmbAudioQuality";
            this.cmbAudioQuality.Size = new System.Drawing.Size(110, 20);
            this.cmbAudioQuality.TabIndex = 10;
            // 
            // lAudioQuality
            // 
            this.lAudioQuality.AutoSize = true;
            this.lAudioQuality.ForeColor = System.Drawing.Color.Teal;
            this.lAudioQuality.Location = new System.Drawing.Point(207, 480);
            this.lAudioQuality.Name = "lAudioQuality";
            this.lAudioQuality.Size = new System.Drawing.Size(57, 12);
            this.lAudioQuality.TabIndex = 9;
            this.lAudioQuality.Text = "Frame rate:";
            // 
            // lAudioQualityHelp
            // 
            this.lAudioQualityHelp.AutoSize = true;
            this.lAudioQualityHelp.Location = new System.Drawing.Point(386, 480);
            this.lAudioQualityHelp.Name = "lAudioQualityHelp";
            this.lAudioQualityHelp.Size = new System.Drawing.Size(43, 12);
            this.lAudioQualityHelp.TabIndex = 11;
            this.lAudioQualityHelp.TabStop = true;
            this.lAudioQualityHelp.Text = "( 說明 )";
            this.lAudioQualityHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAudioQualityHelp_LinkClicked);
            // 
            // tmrGetRecTime
            // 
            this.tmrGetRecTime.Tick += new System.EventHandler(this.tmrGetRecTime_Tick);
            // 
            // tmrGetPlayTime
            // 
            this.tmrGetPlayTime.Tick += new System.EventHandler(this.tmrGetPlayTime_Tick);
            // 
            // cmbVideoPosition
            // 
            this.cmbVideoPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVideoPosition.FormattingEnabled = true;
            this.cmbVideoPosition.Location = new System.Drawing.Point(111, 200);
            this.cmbVideoPosition.Name = "cmbVideoPosition";
            this.cmbVideoPosition.Size = new System.Drawing.Size(78, 20);
            this.cmbVideoPosition.TabIndex = 5;
            // 
            // cmbVideoRatio
            // 
            this.cmbVideoRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVideoRatio.FormattingEnabled = true;
            this.cmbVideoRatio.Location = new System.Drawing.Point(111, 226);
            this.cmbVideoRatio.Name = "cmbVideoRatio";
            this.cmbVideoRatio.Size = new System.Drawing.Size(78, 20);
            this.cmbVideoRatio.TabIndex = 6;
            // 
            // lVideoPosition
            // 
            this.lVideoPosition.AutoSize = true;
            this.lVideoPosition.ForeColor = System.Drawing.Color.Teal;
            this.lVideoPosition.Location = new System.Drawing.Point(35, 203);
            this.lVideoPosition.Name = "lVideoPosition";
            this.lVideoPosition.Size = new System.Drawing.Size(42, 12);
            this.lVideoPosition.TabIndex = 7;
            this.lVideoPosition.Text = "Position";
            // 
            // lVideoRatio
            // 
            this.lVideoRatio.AutoSize = true;
            this.lVideoRatio.ForeColor = System.Drawing.Color.Teal;
            this.lVideoRatio.Location = new System.Drawing.Point(47, 229);
            this.lVideoRatio.Name = "lVideoRatio";
            this.lVideoRatio.Size = new System.Drawing.Size(30, 12);
            this.lVideoRatio.TabIndex = 8;
            this.lVideoRatio.Text = "Ratio";
            // 
            // cmbAudioDevice
            // 
            this.cmbAudioDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAudioDevice.FormattingEnabled = true;
            this.cmbAudioDevice.Location = new System.Drawing.Point(22, 88);
            this.cmbAudioDevice.Name = "cmbAudioDevice";
            this.cmbAudioDevice.Size = new System.Drawing.Size(169, 20);
            this.cmbAudioDevice.TabIndex = 16;
            this.cmbAudioDevice.DropDownClosed += new System.EventHandler(this.cmbAudioDevice_DropDownClosed);
            // 
            // frmConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(669, 508);
            this.Controls.Add(this.lAudioQualityHelp);
            this.Controls.Add(this.cmbAudioQuality);
            this.Controls.Add(this.lAudioQuality);
            this.Controls.Add(this.lCheckVideo);
            this.Controls.Add(this.cmbFrameRate);
            this.Controls.Add(this.lFrameRate);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.frameVolume);
            this.Controls.Add(this.framePhoto);
            this.Controls.Add(this.framePPT);
            this.Controls.Add(this.frameEXE);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure General";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfig_FormClosing);
            this.Load += new System.EventHandler(this.frmConfig_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmConfig_KeyUp);
            this.frameEXE.ResumeLayout(false);
            this.frameEXE.PerformLayout();
            this.framePPT.ResumeLayout(false);
            this.framePPT.PerformLayout();
            this.framePhoto.ResumeLayout(false);
            this.framePhoto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).EndInit();
            this.frameVolume.ResumeLayout(false);
            this.frameVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer-created controls. Their enabled and visible states are driven by LoadConfigure,
        /// SetDevice and the test-record handlers, not by the designer values.
        /// </summary>
        private Label Line1;
        private GroupBox frameEXE;
        private CheckBox chkHardware;
        private CheckBox chkLayeredWin;
        private CheckBox chkPreview;
        private CheckBox chkCloseAero;
        private CheckBox chkHideTool;
        private CheckBox chkEnableHotKey;
        private CheckBox chkEditTitle;
        private Label lEXE;
        private GroupBox framePPT;
        private CheckBox chkAutoRecord;
        private Label lPPT;
        private CheckBox chkSkipPres;
        private CheckBox chkShowRecStatus;
        private CheckBox chkStartPen;
        private GroupBox framePhoto;
        private ComboBox cmbVideoSize;
        private CheckBox chkVideo;
        private PictureBox picPhoto;
        private Label lPhoto;        
        private GroupBox frameVolume;
        private CheckBox chkLowVolDetect;
        private TrackBar trackBarVolume;
        private Label lVolume;       
        private Button cmdSave;
        private Button cmdCancel;
        private Label lFrameRate;
        private ComboBox cmbFrameRate;
        private Timer tmrInitDevice;
        /// <summary>
        /// Its window handle is passed to the native device check as the surface for the video
        /// preview.
        /// </summary>
        private PictureBox picVideo;
        private Timer tmrGetVol;
        private OpenFileDialog dlgPhoto;
        private CheckBox chkSetVolBefRec;
        private Panel panelVolume;
        private Label lCheckVideo;
        private ComboBox cmbAudioQuality;
        private Label lAudioQuality;
        private CheckBox chkSldRgnOnly;
        private LinkLabel lAudioQualityHelp;
        private CheckBox chkShowToolBarIndicator;
        private Button cmdRecord;
        private Button cmdStop;
        private Button cmdPlay;
        private Button cmdStopRecord;
        private Timer tmrGetRecTime;
        private Timer tmrGetPlayTime;
        private Label lTimeString;
        private CheckBox chkSilentMode;
        private ComboBox cmbVideoRatio;
        private ComboBox cmbVideoPosition;
        private Label lVideoRatio;
        private Label lVideoPosition;
        private ComboBox cmbAudioDevice;
    }
}
