/*
 * Runs a borderless, top-most toolbar window that drives screen recording for the current project.
 * On load it checks licence expiry and the screen setup, prepares button images and tooltips,
 * opens the audio device for a live level meter, and publishes start, stop and volume callbacks
 * through Global. StartWinRecord and StopWinRecord swap the visible buttons, start and stop the
 * encoder through Global, and add index entries to Global.Fsp; Cut and some window messages add
 * more entries during recording. Menu handlers open dialogs or external programs, usually turning
 * hot keys off first and restoring them from the chkEnableHotKey setting afterwards. The meter
 * device is closed with StopShowVolume before device dialogs or encoding and reopened afterwards,
 * and in hide-tool mode timers slide the bar above the screen and back.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using zaldaTo;
using BasicUtility;
using SydeTo;
using System.Runtime.InteropServices;
using Lang = SydeTo.Lang;

namespace DalvoTro
{
    public partial class frmMainBar : System.Windows.Forms.Form
    {
        /// <summary>
        /// Custom message number; WndProc answers it by calling frmRenew.GetRenewData with the
        /// WParam flag and then refreshing the Register menu.
        /// </summary>
        private const int M_RENEW = 1144;
        /// <summary>
        /// Message number that WndProc turns into a Cut, but only while Global.IsRecording is set.
        /// </summary>
        private const int WM_TOOLBAR_CUT = 32777;

        /// <summary>
        /// Primary screen size captured on load. Load uses it to decide whether ChangeRes is
        /// offered, and FormClosing compares it with the current size to offer restoring the
        /// resolution.
        /// </summary>
        private int m_nOriScrnWidth;
        private int m_nOriScrnHeight;
        /// <summary>
        /// Environment.TickCount when the current segment began. Timer_RecStatus_Tick measures
        /// elapsed time from it, and Cut resets it, so the shown time restarts with each new
        /// segment.
        /// </summary>
        private int m_nEncStartTime;
        /// <summary>
        /// Set only at the very end of a successful StartWinRecord. StopWinRecord returns early
        /// while it is false, so a stop request during encoder start-up does nothing.
        /// </summary>
        private bool m_bEncoderStarted;
        /// <summary>
        /// Re-entry guard for StopWinRecord, which pumps messages with DoEvents and modal dialogs
        /// while stopping, so a second stop request can arrive mid-way.
        /// </summary>
        private bool m_bStopping;
        /// <summary>
        /// A 100x2 meter strip of twenty 5-pixel cells, drawn once by InitialWaveBitmap;
        /// panelWave_Paint shows only its left part, sized by the current volume.
        /// </summary>
        private Bitmap m_bmpWave = new Bitmap(100, 2);
        /// <summary>
        /// True between MouseDown and MouseUp on lStatus; MouseMove moves the bar only while it is
        /// set.
        /// </summary>
        private bool m_bDragging;
        /// <summary>
        /// Read from chkHideTool at each recording start. When set, the bar is parked above the
        /// screen during recording and tmrCheckCursor slides it in and out.
        /// </summary>
        private bool m_bHideTool;
        /// <summary>
        /// Read from chkShowToolBarIndicator at each recording start; with hide mode it shows a
        /// 3-pixel indicator window where the hidden bar sits.
        /// </summary>
        private bool m_bShowgToolbarIndicator;
        /// <summary>
        /// Created on first need by HideMainBar and reused for later recordings.
        /// </summary>
        private frmToolbarIndicator m_frmToolbarIndicator;
        /// <summary>
        /// Screen X of the mouse when the drag began; MouseMove adds the mouse's travel since then
        /// to m_nPreLeft.
        /// </summary>
        private int m_nPreX;
        /// <summary>
        /// Left of the form when the drag began.
        /// </summary>
        private int m_nPreLeft;
        /// <summary>
        /// Last level passed to SetCurVol; panelWave_Paint turns it into a meter width.
        /// </summary>
        private int m_nCurVolume;
        /// <summary>
        /// Number of index entries, refreshed by SetToolbarStatus. Zero disables most menus and
        /// makes FormClosing offer to delete the project file.
        /// </summary>
        private int m_nPresCounts;
        /// <summary>
        /// Counts consecutive tmrCheckCursor ticks with the mouse away from the bar; above 4 the
        /// bar slides out.
        /// </summary>
        private int m_nFadeCount;
        /// <summary>
        /// The three background bitmaps are built once by InitialImage and the same objects are
        /// assigned to every button; m_bmpNormal is left undrawn.
        /// </summary>
        private Bitmap m_bmpNormal;
        private Bitmap m_bmpHover;
        private Bitmap m_bmpPress;

        /// <summary>
        /// Enabled and disabled icon pairs loaded by InitialImage; UpdateToolBarIcon picks between
        /// them.
        /// </summary>
        private Bitmap m_bmpWebcam_Enable;
        private Bitmap m_bmpWebcam_Disable;
        private Bitmap m_bmpAudio_Enable;
        private Bitmap m_bmpAudio_Disable;

        public frmMainBar()
        {
            InitializeComponent();
        }

        private void frmMainBar_Load(object sender, EventArgs e)
        {
            // The meter bitmap must be drawn before StartShowVolume starts the timer that repaints
            // panelWave.
            InitialWaveBitmap();
            // Localizes the menu texts under this form's Name, which stays "frmMainBar" because
            // only Text is changed next.
            Lang.CollectionCultureLanguage(LvMenu.Items, this.Name);
            this.Text = "SydeToWin";

            // The result drives three cases below: 9999 hides the Register menu, -1 marks the
            // licence expired, and 0 to 7 shows a remaining-days reminder.
            int nExpire = Register.CheckExpireDate();
            Global.IsExpired = false;
            if (nExpire == 9999)
            {
                mnuRegister.Visible = false;
            }

            // Recording starts on the primary monitor until Area Setting selects another one.
            Global.hRecMonitor = Global.GET_PRIMARY_MONITOR;
            Global.GetScrnInfo(Global.hRecMonitor);
            m_nOriScrnWidth = Global.GetScrnWidth(Global.hRecMonitor);
            m_nOriScrnHeight = Global.GetScrnHeight(Global.hRecMonitor);
            Global.GetMonitorNum();
            // ChangeRes is hidden with more than one monitor, or when the maximum size equals the
            // recommended size and the screen already runs at it, leaving nothing to change.
            if (Global.nMonitors > 1)
            {
                mnuChangeRes.Visible = false;
            }

            else if ((Global.ScrnInfo.maxWidth == Global.ScrnInfo.rcmdWidth) && (Global.ScrnInfo.maxHeight == Global.ScrnInfo.rcmdHeight)
                && (Global.ScrnInfo.maxWidth == m_nOriScrnWidth) && (Global.ScrnInfo.maxHeight == m_nOriScrnHeight))
            {
                mnuChangeRes.Visible = false;
            }
            if (nExpire == -1)
            {
                Global.IsExpired = true;
                // The expiry alert shows unless the user earlier ticked its do-not-show box, which
                // stores "0" under msgAlertExpire.
                if (FsRegistry.GetSetting("configure", "msgAlertExpire", "1") == "1")
                {
                    bool bNoMoreShow = false;
                    frmMsgBox.ShowEx(Lang.GetResource("frmRegister", "msgAlertExpire", ""), ref bNoMoreShow, MessageBoxButtons.OK,
                            "", Lang.GetResource("frmMsgBox", "chkPrompt2", ""));
                    if (bNoMoreShow)
                    {
                        FsRegistry.SaveSetting("configure", "msgAlertExpire", "0");
                    }
                }
            }
            // Reminder for 0 to 7 remaining; the "%s" in the resource text is replaced by the
            // count, so 3 remaining puts "3" in the message.
            if (nExpire < 8 && nExpire > -1 && FsRegistry.GetSetting("configure", "msgExpire", "1") == "1")
            {
                bool bNoMoreShow = false;
                frmMsgBox.ShowEx(Lang.GetResource("frmRegister", "msgAlertEval", "").Replace("%s", nExpire.ToString()), ref bNoMoreShow);
                if (bNoMoreShow)
                {
                    FsRegistry.SaveSetting("configure", "msgExpire", "0");
                }
            }

            // Stop and the drawing tools are only shown while recording; StartWinRecord shows them
            // and StopWinRecord hides them again.
            cmdWhiteBoard.Visible = false;
            cmdPen.Visible = false;
            cmdCut.Visible = false;
            cmdStop.Visible = false;
            // Fills the status label with entry count and duration and enables the menus that need
            // recordings.
            SetToolbarStatus();
            // Uses the same 2,2,2,2 margins as the DrawNineGrid calls in InitialImage.
            cmdRecord.SetNineGridStretch(2, 2, 2, 2);
            cmdStop.SetNineGridStretch(2, 2, 2, 2);
            cmdAudio.SetNineGridStretch(2, 2, 2, 2);
            cmdWebcam.SetNineGridStretch(2, 2, 2, 2);
            cmdSelection.SetNineGridStretch(2, 2, 2, 2);
            cmdWhiteBoard.SetNineGridStretch(2, 2, 2, 2);
            cmdPen.SetNineGridStretch(2, 2, 2, 2);
            cmdCut.SetNineGridStretch(2, 2, 2, 2);
            cmdDropDown.SetNineGridStretch(2, 2, 2, 2);
            // Builds the shared backgrounds at cmdRecord's client size and assigns them with icons
            // to all buttons.
            InitialImage();

            // Tooltip texts come from the language resources under this form's Name.
            ToolTip1.SetToolTip(cmdRecord, Lang.GetResource(this.Name, "record_tooltip", ""));
            ToolTip1.SetToolTip(cmdStop, Lang.GetResource(this.Name, "stop_tooltip", ""));
            ToolTip1.SetToolTip(cmdAudio, Lang.GetResource(this.Name, "audio_tooltip", ""));
            ToolTip1.SetToolTip(cmdWebcam, Lang.GetResource(this.Name, "webcam_tooltip", ""));
            ToolTip1.SetToolTip(cmdSelection, Lang.GetResource(this.Name, "selection_tooltip", ""));
            ToolTip1.SetToolTip(cmdWhiteBoard, Lang.GetResource(this.Name, "whiteboard_tooltip", ""));
            ToolTip1.SetToolTip(cmdPen, Lang.GetResource(this.Name, "pen_tooltip", ""));
            ToolTip1.SetToolTip(cmdCut, Lang.GetResource(this.Name, "cut_tooltip", ""));

            // Adds WS_EX_LAYERED and sets full opacity (255) with LWA_ALPHA; a layered window is
            // not drawn until its attributes are set, so the two calls belong together.
            WinApi.SetWindowLong(this.Handle, WinApi.GWL_EXSTYLE, WinApi.GetWindowLong(this.Handle, WinApi.GWL_EXSTYLE) | WinApi.WS_EX_LAYERED);
            WinApi.SetLayeredWindowAttributes(this.Handle, 0, 255, WinApi.LWA_ALPHA);
            // Keeps the display and system awake while the bar runs; FormClosing passes
            // ES_CONTINUOUS alone to clear this.
            WinApi.SetThreadExecutionState(EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_CONTINUOUS);
            // Hot keys follow chkEnableHotKey (default "1"); the same read-and-convert call
            // restores them after every dialog below.
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            // Starts the global hook on this window; FormClosing and mnuRegister_Click stop it
            // again.
            Global.StartHook(this.Handle);
            m_bEncoderStarted = false;
            // Passing false shows the checking-device window and any no-audio message on first
            // load.
            StartShowVolume(false);

            // Receives this window's handle; WndProc handles M_RENEW by calling
            // frmRenew.GetRenewData.
            frmRenew.CheckForRenewDate(this.Handle);
            UpdateToolBarIcon();
            // Writes the current tick count as touchtime; tmrTouch rewrites it every 20 seconds
            // and FormClosing resets it to "0".
            FsRegistry.SaveSetting("tokens\\SydeTo", "touchtime", Environment.TickCount.ToString());
            UpdatePanelSize();
            // Centres the bar at the top of the primary screen; a 1920-pixel screen and a
            // 400-pixel bar give Left = 760.
            this.Location = new Point((Global.GetScrnWidth(Global.GET_PRIMARY_MONITOR) - this.ClientSize.Width) / 2, 0);
            // Lets code outside the form start and stop recording and update the meter through
            // Global delegates.
            Global.F12Start = StartWinRecord;
            Global.F12Stop = StopWinRecord;
            Global.SetMainBarVol = SetCurVol;
        }

        /// <summary>
        /// Opens the capture device for the level meter: resets devices, applies the registry
        /// device choice, checks the device, and on success starts Timer_waveInTest. Silent mode
        /// skips the status window and the no-audio messages, but a reset failure is still
        /// reported.
        /// </summary>
        private void StartShowVolume(bool bSilentMode = false)
        {
            frmStatus fr = null;
            if (!bSilentMode)
            {
                // Show plus DoEvents lets the status window paint before the blocking device
                // calls.
                fr = new frmStatus(Lang.GetResource(this.Name, "msgCheckAudio", "Checking audio device ..."));
                fr.Show();
                Application.DoEvents();
            }
            Thread.Sleep(100);

            // Zero means the reset failed; the method reports it and returns without starting the
            // meter.
            int nSucc = FsApi.fsResetAVDevice();

            if (nSucc == 0)
            {
                if (fr != null)
                {
                    fr.Close();
                }
                MessageBox.Show("ResetAVDevice Error!");
                return;
            }
            // A negative result means no device from the registry could be applied.
            if (Global.SetDeviceFromReg(true) < 0)
            {
                if (fr != null)
                {
                    fr.Close();
                }
                if (!bSilentMode)
                {
                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""));
                }

                return;
            }
            FsApi.fsSetAudioSuppressionLevel(Global.GetAudioNoiseSuppressionLevel());
            // A 1024-character error buffer, filled with spaces before CheckAVDevice writes into
            // it; the check uses a 160x120 size.
            char[] szErrMsg = new char[1024];
            for (int i = 0; i < szErrMsg.Length; i++)
            {
                szErrMsg[i] = ' ';
            }

            nSucc = FsApi.CheckAVDevice(IntPtr.Zero, 160, 120, szErrMsg);

            // On Vista or later a -1 result triggers one retry with the Vista capture method on;
            // EnableRecVistaAudio stays true, so later failures do not retry again.
            if (nSucc == -1)
            {
                if (Global.WinVersion >= (int)(Global.nWindowsVer.WIN_VISTA) && !Global.EnableRecVistaAudio)
                {
                    Global.EnableRecVistaAudio = true;
                    FsApi.fsSetVistaMethodCaptureAudio(Convert.ToInt32(true));
                    nSucc = FsApi.CheckAVDevice(IntPtr.Zero, 160, 120, szErrMsg);
                }
            }
            if (nSucc == -1)
            {
                if (!bSilentMode)
                {
                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""));
                }
            }
            else
            {
                // Meter polling every 200 ms starts only after a successful check.
                Timer_waveInTest.Enabled = true;

                if (Global.WinVersion >= (int)(Global.nWindowsVer.WIN_VISTA))
                {
                    // On Vista or later the mixer is created from the current device name, read
                    // into a space-filled buffer.
                    char[] szDeviceName = new char[1024];
                    for (int i = 0; i < szDeviceName.Length; i++)
                    {
                        szDeviceName[i] = ' ';
                    }

                    FsApi.fsGetAudioDevice(szDeviceName);

                    FsApi.CreateAudioMixer(szDeviceName);
                }
            }

            // Every path that reaches the end closes the status window.
            if (fr != null)
            {
                fr.Close();
            }
        }

        /// <summary>
        /// Stops meter polling before closing the device, with short pauses around the close;
        /// callers reopen it with StartShowVolume after dialogs or encoding.
        /// </summary>
        private void StopShowVolume()
        {
            Timer_waveInTest.Enabled = false;
            Thread.Sleep(100);
            FsApi.CloseAVDevice();
            Thread.Sleep(50);
        }

        private bool AskSave()
        {
            return true;
        }

        /// <summary>
        /// Refuses to close while recording. Otherwise it closes the region forms, releases the
        /// hook and meter, may restore the resolution, may delete an empty project file, removes
        /// canvas, whiteboard and working folder, and clears the registry tokens.
        /// </summary>
        private void frmMainBar_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (Global.IsRecording)
            {
                e.Cancel = true;
                return;
            }

            // Current is cleared after Close so later checks see no region form.
            if (frmRecRgn.Current != null)
            {
                frmRecRgn.Current.Close();
                frmRecRgn.Current = null;
            }
            if (frmAreaSetting.Current != null)
            {
                frmAreaSetting.Current.Close();
                frmAreaSetting.Current = null;
            }

            Global.StopHook(this.Handle);
            StopShowVolume();

            // Asks only when the resolution was applied manually and the primary screen differs
            // from load; 1280x720 now against 1920x1080 at load prompts with "(1920x1080)".
            if (Global.bManualApplyRes)
            {
                if (m_nOriScrnWidth != Global.GetScrnWidth(Global.GET_PRIMARY_MONITOR)
                    || m_nOriScrnHeight != Global.GetScrnHeight(Global.GET_PRIMARY_MONITOR))
                {
                    if (MessageBox.Show(Lang.GetResource("frmCommon", "msgRestoreRes", "Restore the original resolution?")
                                    + " (" + m_nOriScrnWidth + "x" + m_nOriScrnHeight + ")", Global.ProjectName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Global.ApplyRes(Global.GET_PRIMARY_MONITOR, m_nOriScrnWidth, m_nOriScrnHeight);
                        this.Left = (m_nOriScrnWidth - this.Width) / 2;
                    }
                }
            }

            // m_nPresCounts comes from the last SetToolbarStatus; zero means no recording entries,
            // so the project file may be deleted on request.
            if (m_nPresCounts == 0)
            {
                string strPrompt = Lang.GetResource("frmCommon", "msgDelEmptyProj", "This project has no recording file. Do you want to delete the project path? (\"%s\")");
                strPrompt = strPrompt.Replace("%s", Global.SingleProjectFile);
                if (MessageBox.Show(strPrompt, "DalvoTro", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Global.FsDeleteFile(Global.SingleProjectFile);
                }
            }

            FsApi.DeleteCanvas();
            FsApi.DeleteWhiteboard();
            // The project working folder is deleted whenever a path is set.
            if (Global.ProjectFolder != "")
            {
                Global.FsDeleteFolder(Global.ProjectFolder);
            }

            // ES_CONTINUOUS alone clears the display and system requests made on load.
            WinApi.SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
            FsRegistry.SaveSetting("tokens\\SydeTo", "project", "");
            FsRegistry.SaveSetting("tokens\\SydeTo", "touchtime", "0");
        }

        /// <summary>
        /// Runs every 200 ms during recording and turns itself off as soon as LowVolDetect returns
        /// false.
        /// </summary>
        private void tmrLowVolTest_Tick(object sender, EventArgs e)
        {
            if (!Global.LowVolDetect())
            {
                tmrLowVolTest.Enabled = false;
            }
        }

        /// <summary>
        /// Enabled from design time; every 20000 ms it rewrites touchtime with the current tick
        /// count.
        /// </summary>
        private void tmrTouch_Tick(object sender, EventArgs e)
        {
            FsRegistry.SaveSetting("tokens\\SydeTo", "touchtime", Environment.TickCount.ToString());
        }

        private void cmdRecord_Click(object sender, EventArgs e)
        {
            StartWinRecord();
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            StopWinRecord();
        }

        /// <summary>
        /// The meter device is closed while the device dialog is open; if the dialog sets
        /// bExitProgram the bar closes instead of reopening the device.
        /// </summary>
        private void cmdAudio_Click(object sender, EventArgs e)
        {
            StopShowVolume();

            Global.bExitProgram = false;
            FsApi.EnableHotKey(0);
            frmDevice fr = new frmDevice(frmDevice.LayoutType.SingleAudio);
            // The dialog opens 10 pixels below the bar, lined up with the clicked button.
            fr.Left = this.Left + cmdAudio.Left;
            fr.Top = this.Bottom + 10;
            fr.ShowDialog();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            if (Global.bExitProgram)
            {
                this.Close();
                return;
            }

            StartShowVolume(true);
            UpdateToolBarIcon();
        }

        /// <summary>
        /// Same sequence as cmdAudio_Click, with the camera-only dialog layout.
        /// </summary>
        private void cmdWebcam_Click(object sender, EventArgs e)
        {
            StopShowVolume();

            Global.bExitProgram = false;
            FsApi.EnableHotKey(0);
            frmDevice fr = new frmDevice(frmDevice.LayoutType.SingleCamera);
            fr.Left = this.Left + cmdWebcam.Left;
            fr.Top = this.Bottom + 10;
            fr.ShowDialog();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            if (Global.bExitProgram)
            {
                this.Close();
                return;
            }

            StartShowVolume(true);
            UpdateToolBarIcon();
        }

        private void cmdSelection_Click(object sender, EventArgs e)
        {
            // Runs the Area Setting menu handler.
            mnuAreaSetting.PerformClick();
        }

        private void cmdDropDown_Click(object sender, EventArgs e)
        {
            // The context menu opens at the mouse position.
            LvMenu.Show(Cursor.Position);
        }

        /// <summary>
        /// Works only while recording. Whiteboard and pen canvas never stay on together: an active
        /// canvas is deleted first with ten DoEvents and Sleep(0) rounds to let pending messages
        /// run, then the whiteboard is toggled.
        /// </summary>
        private void cmdWhiteBoard_Click(object sender, EventArgs e)
        {
            if (!Global.IsRecording)
            {
                return;
            }
            if (FsApi.CanvasEnabled() == 1)
            {
                FsApi.DeleteCanvas();
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(0);
                }
            }
            Global.InitPenDraw();
            if (FsApi.WhiteboardEnabled() == 1)
            {
                FsApi.DeleteWhiteboard();
            }
            else
            {
                FsApi.CreateWhiteboard();
            }
        }

        /// <summary>
        /// Mirror of cmdWhiteBoard_Click: deletes an active whiteboard first, then toggles the pen
        /// canvas.
        /// </summary>
        private void cmdPen_Click(object sender, EventArgs e)
        {
            if (!Global.IsRecording)
            {
                return;
            }
            if (FsApi.WhiteboardEnabled() == 1)
            {
                FsApi.DeleteWhiteboard();
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(0);
                }
            }
            Global.InitPenDraw();
            if (FsApi.CanvasEnabled() == 1)
            {
                FsApi.DeleteCanvas();
            }
            else
            {
                // In hide-tool mode the bar is moved above the screen before the canvas opens, and
                // the away-count restarts.
                if (m_bHideTool)
                {
                    m_nFadeCount = 0;
                    this.Top = -this.Height - 50;
                }
                FsApi.CreateCanvas();
            }
        }

        private void cmdCut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        /// <summary>
        /// Hover and press backgrounds are drawn from resources with 2-pixel nine-grid margins; the
        /// normal one stays undrawn. All buttons share these three objects, so drawing on one
        /// changes every button.
        /// </summary>
        private void InitialImage()
        {
            m_bmpNormal = new Bitmap(cmdRecord.ClientSize.Width, cmdRecord.ClientSize.Height);
            m_bmpHover = new Bitmap(cmdRecord.ClientSize.Width, cmdRecord.ClientSize.Height);
            using (Graphics gr = Graphics.FromImage(m_bmpHover))
            {
                FSUtility.DrawNineGrid(gr, cmdRecord.ClientRectangle, Properties.Resources.hover, 2, 2, 2, 2);
            }
            m_bmpPress = new Bitmap(cmdRecord.ClientSize.Width, cmdRecord.ClientSize.Height);
            using (Graphics gr = Graphics.FromImage(m_bmpPress))
            {
                FSUtility.DrawNineGrid(gr, cmdRecord.ClientRectangle, Properties.Resources.press, 2, 2, 2, 2);
            }

            // Enable and disable pairs for UpdateToolBarIcon; the audio and webcam buttons still
            // get their first icons from separate loads below.
            m_bmpWebcam_Enable = FSUtility.LoadImageByDpi("DalvoTro\\webcam_enable.png");
            m_bmpWebcam_Disable = FSUtility.LoadImageByDpi("DalvoTro\\webcam_disable.png");
            m_bmpAudio_Enable = FSUtility.LoadImageByDpi("DalvoTro\\audio_enable.png");
            m_bmpAudio_Disable = FSUtility.LoadImageByDpi("DalvoTro\\audio_disable.png");

            cmdRecord.BmpNormal = m_bmpNormal;
            cmdRecord.BmpHover = m_bmpHover;
            cmdRecord.BmpPress = m_bmpPress;
            cmdRecord.Image = FSUtility.LoadImageByDpi("DalvoTro\\record.png");
            cmdRecord.ClickImageOffset = true;

            cmdStop.BmpNormal = m_bmpNormal;
            cmdStop.BmpHover = m_bmpHover;
            cmdStop.BmpPress = m_bmpPress;
            cmdStop.Image = FSUtility.LoadImageByDpi("DalvoTro\\stop.png");
            cmdStop.ClickImageOffset = true;

            cmdAudio.BmpNormal = m_bmpNormal;
            cmdAudio.BmpHover = m_bmpHover;
            cmdAudio.BmpPress = m_bmpPress;
            cmdAudio.Image = FSUtility.LoadImageByDpi("DalvoTro\\audio_enable.png");
            cmdAudio.ClickImageOffset = true;

            cmdWebcam.BmpNormal = m_bmpNormal;
            cmdWebcam.BmpHover = m_bmpHover;
            cmdWebcam.BmpPress = m_bmpPress;
            cmdWebcam.Image = FSUtility.LoadImageByDpi("DalvoTro\\webcam_enable.png");
            cmdWebcam.ClickImageOffset = true;

            cmdSelection.BmpNormal = m_bmpNormal;
            cmdSelection.BmpHover = m_bmpHover;
            cmdSelection.BmpPress = m_bmpPress;
            cmdSelection.Image = FSUtility.LoadImageByDpi("DalvoTro\\selection.png");
            cmdSelection.ClickImageOffset = true;

            cmdPen.BmpNormal = m_bmpNormal;
            cmdPen.BmpHover = m_bmpHover;
            cmdPen.BmpPress = m_bmpPress;
            cmdPen.Image = FSUtility.LoadImageByDpi("DalvoTro\\pen.png");
            cmdPen.ClickImageOffset = true;

            cmdWhiteBoard.BmpNormal = m_bmpNormal;
            cmdWhiteBoard.BmpHover = m_bmpHover;
            cmdWhiteBoard.BmpPress = m_bmpPress;
            cmdWhiteBoard.Image = FSUtility.LoadImageByDpi("DalvoTro\\whiteboard.png");
            cmdWhiteBoard.ClickImageOffset = true;

            cmdCut.BmpNormal = m_bmpNormal;
            cmdCut.BmpHover = m_bmpHover;
            cmdCut.BmpPress = m_bmpPress;
            cmdCut.Image = FSUtility.LoadImageByDpi("DalvoTro\\cut.png");
            cmdCut.ClickImageOffset = true;

            cmdDropDown.BmpNormal = m_bmpNormal;
            cmdDropDown.BmpHover = m_bmpHover;
            cmdDropDown.BmpPress = m_bmpPress;
            cmdDropDown.Image = FSUtility.LoadImageByDpi("DalvoTro\\dropdown.png");
            cmdDropDown.ClickImageOffset = true;
        }

        /// <summary>
        /// The webcam icon shows enabled when VideoSize is non-empty; the audio icon shows enabled
        /// when the volume scale is above zero and chkSilentMode is not "1". Invalidate forces the
        /// repaint.
        /// </summary>
        private void UpdateToolBarIcon()
        {
            if (Global.Fsp.VideoSize != "")
            {
                cmdWebcam.Image = m_bmpWebcam_Enable;
            }
            else
            {
                cmdWebcam.Image = m_bmpWebcam_Disable;
            }
            cmdWebcam.Invalidate();
            int nVolume = FsApi.GetVolumeScale();
            if (nVolume > 0 && FsRegistry.GetSetting("configure", "chkSilentMode", "0") != "1")
            {
                cmdAudio.Image = m_bmpAudio_Enable;
            }
            else
            {
                cmdAudio.Image = m_bmpAudio_Disable;
            }
            cmdAudio.Invalidate();
        }

        private void Timer_RecStatus_Tick(object sender, EventArgs e)
        {
            // Whole seconds since the segment start, truncated; 65500 ms elapsed gives 65, which
            // FsTime.GetTime formats.
            int nTime = (Environment.TickCount - m_nEncStartTime) / 1000;
            lStatus.Text = " Rec " + FsTime.GetTime((float)nTime);
        }

        /// <summary>
        /// Called by Timer_waveInTest every 200 ms with the current input level.
        /// </summary>
        private void UpdateWaveInTest()
        {
            SetCurVol(FsApi.GetAudioVolume());
        }

        /// <summary>
        /// Also reachable through Global.SetMainBarVol; Refresh repaints at once instead of waiting
        /// for the next paint.
        /// </summary>
        private void SetCurVol(int nCurVol)
        {
            m_nCurVolume = nCurVol;
            panelWave.Refresh();
        }

        private void panelWave_Paint(object sender, PaintEventArgs e)
        {

            // Rounds the volume to a multiple of 5, upward when the remainder is 2 or more: 42
            // gives 45 (nine cells), 41 gives 40 (eight cells), 0 or 1 gives no cells.
            Rectangle rcWaveSrc = new Rectangle(0, 0, ((m_nCurVolume + 3) / 5) * 5, 2);
            // Scales the source width to the panel client width over the 100-pixel bitmap; with a
            // 100-pixel client, 45 source pixels stay 45 wide.
            Rectangle rcWaveDest = new Rectangle(0, 0, rcWaveSrc.Width * panelWave.ClientSize.Width / m_bmpWave.Width, rcWaveSrc.Height * panelWave.ClientSize.Height / m_bmpWave.Height);
            e.Graphics.DrawImage(m_bmpWave, rcWaveDest, rcWaveSrc, GraphicsUnit.Pixel);
        }

        private void Timer_waveInTest_Tick(object sender, EventArgs e)
        {
            UpdateWaveInTest();
        }

        /// <summary>
        /// Starts a new segment: bumps TopicSN, asks for a keyframe, and on a positive duration
        /// adds an "index N" entry at that duration and restarts the elapsed-time clock. On zero or
        /// less nothing is added, but TopicSN has already grown.
        /// </summary>
        private void Cut()
        {
            Global.TopicSN++;
            int nDuration = FsApi.AddKeyFrame(0);
            if (nDuration > 0)
            {
                Global.Fsp.AddIndex("index " + Global.TopicSN.ToString(), nDuration.ToString(),
                        System.DateTime.Now.ToString(), "", "", "", false);
                m_nEncStartTime = Environment.TickCount;
            }
        }

        private void StartWinRecord()
        {
            // Refuses to start when already recording, when the media size check fails, or while
            // the editor is touching the project.
            if (Global.IsRecording)
            {
                return;
            }

            if (!Global.CheckMediaSize(Global.SingleProjectFile, 0))
            {
                return;
            }

            if (Global.IsEditorTouching())
            {
                return;
            }

            // Swaps Record for Stop in one layout pass; each cancel path below swaps them back.
            flowLayoutPanel1.SuspendLayout();
            cmdStop.Visible = true;
            cmdRecord.Visible = false;
            flowLayoutPanel1.ResumeLayout();

            cmdStop.Refresh();
            int nExpire = Register.CheckExpireDate();
            // With an expired licence and chkTrialPromote on, anything but OK from the trial
            // dialog cancels the start.
            if (nExpire == -1 && FsRegistry.GetSetting("configure", "chkTrialPromote", "1") == "1")
            {
                frmTrialMsg trialMsg = new frmTrialMsg();
                if (trialMsg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    cmdRecord.Visible = true;
                    cmdStop.Visible = false;
                    return;
                }
            }

            if (frmVolSetting.CheckAndShowEx() == DialogResult.Cancel)
            {
                cmdRecord.Visible = true;
                cmdStop.Visible = false;
                return;
            }

            // Set before the encoder starts; every failure path below resets it.
            Global.IsRecording = true;
            m_bStopping = false;
            m_bEncoderStarted = false;

            // Non-rectangle modes rely on frmRecRgn.Current existing here and below.
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.EnterRecMode();
            }

            // Hide settings are read fresh for each recording; with layered windows on and hide
            // mode off, the user is asked to turn hide mode on, and Yes is saved.
            m_bHideTool = (FsRegistry.GetSetting("configure", "chkHideTool", "0") == "1");
            m_bShowgToolbarIndicator = (FsRegistry.GetSetting("configure", "chkShowToolBarIndicator", "0") == "1");
            if (!m_bHideTool && FsRegistry.GetSetting("configure", "chkLayeredWin", "0") == "1")
            {
                if (MessageBox.Show(Lang.GetResource(this.Name, "msgHideTool", ""), "DalvoTro", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    FsRegistry.SaveSetting("configure", "chkHideTool", "1");
                    m_bHideTool = true;
                }
            }

            // The region forms's bounds are copied into Global before InitEncoder.
            if (frmRecRgn.Current != null)
            {
                Global.RecRgnLeft = frmRecRgn.Current.RecLeft;
                Global.RecRgnWidth = frmRecRgn.Current.RecWidth;
                Global.RecRgnTop = frmRecRgn.Current.RecTop;
                Global.RecRgnHeight = frmRecRgn.Current.RecHeight;
            }

            if (!Global.InitEncoder())
            {
                Global.IsRecording = false;
                cmdRecord.Visible = true;
                cmdStop.Visible = false;
                if (Global.RecAreaMode != RecMode.RECTANGLE)
                {
                    frmRecRgn.Current.LeaveRecMode();
                }
                return;
            }

            lStatus.Text = " Preparing ...";
            // Stop stays disabled while preparing, and m_bEncoderStarted is still false, so
            // neither the button nor F12 can stop yet.
            cmdStop.Enabled = false;
			
            Application.DoEvents();
            // The meter device is closed before StartEncoder; if starting fails it is reopened in
            // silent mode.
            StopShowVolume();
            int nFrame = 0;

            // HideMainBar is handed to StartEncoder as a callback; nFrame is filled in and stored
            // as the first index entry's position.
            if (!Global.StartEncoder(ref nFrame, null, HideMainBar))
            {
                Global.IsRecording = false;
                if (Global.RecAreaMode != RecMode.RECTANGLE)
                {
                    frmRecRgn.Current.LeaveRecMode();
                }
                FsApi.SetVolumeMeter(IntPtr.Zero);
                StartShowVolume(true);
                cmdStop.Enabled = true;
                cmdRecord.Visible = true;
                cmdStop.Visible = false;
                SetToolbarStatus();
                return;
            }
            
            m_nEncStartTime = Environment.TickCount;
            // The volume meter targets this window during recording; stop and failure paths pass
            // IntPtr.Zero to clear it.
            FsApi.SetVolumeMeter(this.Handle);
            // Low-volume checks run unless chkLowVolDetect is off or recording is silent.
            if (FsRegistry.GetSetting("configure", "chkLowVolDetect", "1") == "1" && !Global.bRecordingWithSilent)
            {
                tmrLowVolTest.Enabled = true;
            }
            Global.TopicSN++;

            Global.Fsp.AddIndex("index " + Global.TopicSN.ToString(), nFrame.ToString(), System.DateTime.Now.ToString(), "", "", "", false);
            Timer_RecStatus.Enabled = true;
            cmdStop.Enabled = true;
            cmdWhiteBoard.Visible = true;
            cmdPen.Visible = true;
            cmdCut.Visible = true;

            // Setup buttons are hidden during recording, and UpdatePanelSize shrinks the bar to
            // the buttons left.
            cmdSelection.Visible = false;
            cmdDropDown.Visible = false;
            cmdAudio.Visible = false;
            cmdWebcam.Visible = false;
            UpdatePanelSize();
            // Only from here on can StopWinRecord proceed.
            m_bEncoderStarted = true;
        }

        /// <summary>
        /// Runs as the StartEncoder callback. In hide-tool mode it parks the bar 50 pixels above
        /// its own height and starts the cursor watcher; the optional indicator is 3 pixels tall at
        /// the top, with the bar's Left and Width.
        /// </summary>
        private void HideMainBar()
        {
            if (!m_bHideTool)
            {
                return;
            }
            m_nFadeCount = 0;
            this.Top = -this.Height - 50;
            tmrCheckCursor.Enabled = true;
            if (m_bShowgToolbarIndicator)
            {
                if (m_frmToolbarIndicator == null)
                {
                    m_frmToolbarIndicator = new frmToolbarIndicator(this);
                }
                m_frmToolbarIndicator.Location = new Point(this.Left, 0);
                m_frmToolbarIndicator.Width = this.Width;
                m_frmToolbarIndicator.Height = 3;
                m_frmToolbarIndicator.Show();
            }
        }

        private void StopWinRecord()
        {
            // Stops only when the encoder start finished, recording is on, and no stop is already
            // running.
            if (!m_bEncoderStarted)
            {
                return;
            }
            if (!Global.IsRecording)
            {
                return;
            }
            if (m_bStopping)
            {
                return;
            }

            m_bStopping = true;
            tmrLowVolTest.Enabled = false;
            Timer_RecStatus.Enabled = false;
            lStatus.Text = " Stopping ...";

            // In hide mode the slide timers stop and the bar returns to the top so it stays
            // visible through the stop.
            this.Focus();
            if (m_bHideTool)
            {
                tmrCheckCursor.Enabled = false;
                tmrFadeIn.Enabled = false;
                tmrFadeOut.Enabled = false;
                this.Top = 0;
                this.Refresh();
                if (m_frmToolbarIndicator != null)
                {
                    m_frmToolbarIndicator.Hide();
                }
            }

            // Reverse of the button swap made while starting.
            flowLayoutPanel1.SuspendLayout();
            cmdStop.Visible = false;
            cmdRecord.Visible = true;
            cmdWhiteBoard.Visible = false;
            cmdPen.Visible = false;
            cmdCut.Visible = false;
            cmdSelection.Visible = true;
            cmdDropDown.Visible = true;
            cmdAudio.Visible = true;
            cmdWebcam.Visible = true;
            flowLayoutPanel1.ResumeLayout();
            UpdatePanelSize();

            // Record is disabled until the stop finishes and re-enabled as the last step.
            cmdRecord.Enabled = false;
            Application.DoEvents();

            bool bEncodeResult;
            // The result decides below whether extended data is written into the project file or
            // the fsp file is copied to a .fsp.tmp.
            bEncodeResult = Global.StopEncoder();

            FsApi.SetVolumeMeter(IntPtr.Zero);
            StartShowVolume(true);

            // The title dialog is skipped after an IsPowerPointEvent message, with chkEditTitle
            // off, or on a fast stop; the title goes to the last entry, which StartWinRecord
            // added.
            if (!Global.IsPowerPointEvent && FsRegistry.GetSetting("configure", "chkEditTitle", "1") == "1" && !Global.bFastStopRecording)
            
            {
                frmEditTitle frm = new frmEditTitle();
                frm.ShowDialog();
                Global.Fsp.IndexList[Global.Fsp.IndexList.Count - 1].Title = frm.m_strTitle;
            }

            // The flag applies to one stop only.
            Global.IsPowerPointEvent = false;
            Global.Fsp.Duration = FsApi.GetLength(Global.SingleProjectFile);

            int nWidth = 0;
            int nHeight = 0;
            // Stored as "WxH", e.g. "1920x1080" for a 1920 by 1080 header.
            FsApi.GetFileHeaderDim(Global.SingleProjectFile, ref nWidth, ref nHeight);
            Global.Fsp.MaxScreenSize = nWidth.ToString() + "x" + nHeight.ToString();
            Global.FspSaveInSingleProj();
            if (bEncodeResult)
            {
                // All extra data paths lie inside ProjectFolder.
                FsApi.SetExtendDataInProject (Global.SingleProjectFile,
                            Global.ProjectFolder + "\\project.fsp",
                            Global.ProjectFolder + "\\icons\\cursor.gif",
                            Global.ProjectFolder + "\\" + Global.Fsp.PhotoFile,
                            Global.ProjectFolder + "\\inteIndex.txt",
                            Global.ProjectFolder + "\\BGM.fsa",
                            Global.ProjectFolder + "\\images");
            }
            else
            {
                // An existing .fsp.tmp from an earlier stop is overwritten.
                File.Copy(Global.ProjectFolder + "\\project.fsp", Global.SingleProjectFile + ".fsp.tmp", true);
            }

            // Refreshes the entry count, duration and menus with the new entries.
            SetToolbarStatus();
            Global.IsRecording = false;
            m_bStopping = false;


            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.LeaveRecMode();
            }


            // The fast-stop flag is one-shot: cleared here and reported with a message.
            if (Global.bFastStopRecording)
            {
                Global.bFastStopRecording = false;
                MessageBox.Show(Lang.GetResource("frmCommon", "msgsuckuser", ""));
            }
            cmdRecord.Enabled = true;
        }

        /// <summary>
        /// Hot keys are off while the project is created; afterwards the toolbar shows the new
        /// project and its path is saved as LastOpenedProject.
        /// </summary>
        private void mnuNewProject_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            Project.NewProject();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            SetToolbarStatus();
            UpdateToolBarIcon();
            FsRegistry.USaveSetting("configure", "LastOpenedProject", Global.SingleProjectFile);
        }

        /// <summary>
        /// Same pattern as mnuNewProject_Click with the project dialog owned by this form.
        /// </summary>
        private void mnuOpenProject_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            frmNewProject frm = new frmNewProject();
            frm.ShowDialog(this);
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            SetToolbarStatus();
            UpdateToolBarIcon();
            FsRegistry.USaveSetting("configure", "LastOpenedProject", Global.SingleProjectFile);
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            SaveAsProject();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        /// <summary>
        /// Returns false on cancel or when the chosen path is the current project; only on true is
        /// strPath set.
        /// </summary>
        private bool SelectSaveAsPath(ref string strPath)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "";
            dlg.Filter = "DalvoTro Project (*.ecm)|*.ecm";
            dlg.Title = Lang.GetResource(this.Name, "msgSaveAsTitle", "");
            dlg.OverwritePrompt = true;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            if (dlg.FileName == Global.SingleProjectFile)
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgSaveAsCurrentProject", ""));
                return false;
            }
            strPath = dlg.FileName;
            return true;
        }


        /// <summary>
        /// An existing target is deleted first, after the dialog's overwrite prompt, then the copy
        /// is made.
        /// </summary>
        private bool SaveAsProject()
        {
            string strSaveAsPath = "";
            if (!SelectSaveAsPath(ref strSaveAsPath))
            {
                return false;
            }

            if (File.Exists(strSaveAsPath))
            {
                Global.FsDeleteFile(strSaveAsPath);
            }
            SaveAsProjectWithFileName(strSaveAsPath);
            return true;
        }

        /// <summary>
        /// Copies the current file, switches the project to the copy, resets the server content id
        /// to "0" and empties folder id and url, saves, and records the new path in the registry.
        /// </summary>
        private void SaveAsProjectWithFileName(string strSaveAsPath)
        {
            frmStatus frmSt = new frmStatus(Lang.GetResource("frmStatus", "lStatus", ""));
            frmSt.Show();
            Application.DoEvents();

            File.Copy(Global.SingleProjectFile, strSaveAsPath, true);
            Global.SingleProjectFile = strSaveAsPath;
            Global.Fsp.ScipServerContentID = "0";
            Global.Fsp.ScipServerFolderID = "";
            Global.Fsp.ScipServerUrl = "";
            Global.FspSaveInSingleProj();
            SetToolbarStatus();
            FsRegistry.SaveSetting("tokens\\SydeTo", "project", Global.SingleProjectFile);
            FsRegistry.USaveProjSetting(Global.SingleProjectFile);
            frmSt.Close();
            frmSt = null;
        }

        private void mnuAbstract_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            frmAbstract frm = new frmAbstract();
            frm.ShowDialog(this);
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        /// <summary>
        /// If the project file is missing, a message is shown and the bar closes. Otherwise bar and
        /// region hide, the editor starts with quoted project file and folder, the folder is
        /// reinitialised, and everything is shown again once frmExecCmd.Start returns.
        /// </summary>
        private void mnuEdit_Click(object sender, EventArgs e)
        {
            if (CheckTrashZalsarenDoesTrashThings())
            {
                this.Close();
                return;
            }
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            this.Hide();
            FsApi.EnableHotKey(0);
            frmExecCmd.Start(Global.AppPath + "\\fseditor.exe", "\"" + Global.SingleProjectFile + "\" \"" + Global.ProjectFolder + "\"");
            bool bLangFileExists = false;
            Global.InitProjectFolder(false, ref bLangFileExists);
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            base.Show();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            SetToolbarStatus();
        }

        /// <summary>
        /// Same sequence as mnuEdit_Click with the advanced editor, passing only the project file
        /// and without the missing-file check.
        /// </summary>
        private void mnuAdvEdit_Click(object sender, EventArgs e)
        {
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            this.Hide();
            FsApi.EnableHotKey(0);
            frmExecCmd.Start(Global.AppPath + "\\fsAdvEditor.exe", "\"" + Global.SingleProjectFile + "\"");
            bool bLangFileExists = false;
            Global.InitProjectFolder(false, ref bLangFileExists);
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            base.Show();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            SetToolbarStatus();
            
        }

        /// <summary>
        /// Pattern shared by the export menus: hot keys off, bar moved just above the screen,
        /// region hidden, bar shown on the taskbar while the modal dialog is open, then each step
        /// reversed and Top back to 0.
        /// </summary>
        private void mnuUpload_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();
            frmUpload frm = new frmUpload();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuCompress_Click(object sender, EventArgs e)
        {
            // The dialog opens only when the optimize level is 0; otherwise the msgCompressed text
            // is shown.
            if (FsApi.GetOptimizeLevel(Global.SingleProjectFile) == 0)
            {
                FsApi.EnableHotKey(0);
                this.Top = -this.Height;
                if (Global.RecAreaMode != RecMode.RECTANGLE)
                {
                    frmRecRgn.Current.Hide();
                }
                AppearOnTaskbar();
                frmCompress frm = new frmCompress();
                frm.ShowDialog(this);
                DisappearFromTaskbar();
                if (Global.RecAreaMode != RecMode.RECTANGLE)
                {
                    frmRecRgn.Current.Show();
                }
                this.Top = 0;
                FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            }
            else
            {
                MessageBox.Show(Lang.GetResource("frmCompress", "msgCompressed", ""));
            }
        }

        private void mnuPreview_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Global.AppPath + "\\fsPreviewer.exe";
            psi.WindowStyle = ProcessWindowStyle.Normal;
            // Passes the quoted index.html path, the quoted project file and the language code.
            psi.Arguments = "\"" + Global.ProjectFolder + "\\index.html\" \"" + Global.SingleProjectFile + "\" " + Lang.GetResource("frmCommon", "lang", "");
            try
            {
                // WaitForExit(0) returns at once; any exception from starting the previewer is
                // ignored.
                using (Process p = Process.Start(psi))
                {
                    p.WaitForExit(0);
                }
            }
            catch
            {
            }
        }

        private void mnuConfigure_Click(object sender, EventArgs e)
        {
            StopShowVolume();

            FsApi.EnableHotKey(0);
            SydeTo.frmConfig frm = new SydeTo.frmConfig();
            frm.ShowDialog();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            // Reopens the meter in non-silent mode, so device problems are reported after
            // configuring.
            StartShowVolume();
            UpdateToolBarIcon();
        }

        private void mnuAreaSetting_Click(object sender, EventArgs e)
        {

            // A false result shows the monitor-limit message and stops.
            if (!Global.GetAllMonitorInfo())
            {
                MessageBox.Show(Lang.GetResource("monitor", "msgLimit", "DalvoTro does not support more than 6 monitors!"));
                return;
            }

            FsApi.EnableHotKey(0);

            // An out-of-range selection falls back to the primary monitor.
            if (Global.nSelectedMonitorIndex < 0 || Global.nSelectedMonitorIndex >= Global.nMonitors)
            {
                Global.nSelectedMonitorIndex = Global.nPrimaryMonitorIndex;
            }

            // With several monitors the user picks one; cancelling restores hot keys and returns.
            if (Global.nMonitors > 1)
            {
                frmSelectMonitor frmMonitor;
                frmMonitor = new frmSelectMonitor();
                if (frmMonitor.ShowDialog() != DialogResult.OK)
                {
                    FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
                    return;
                }
            }

            Point ptMonitorScreen = new Point(Global.monitorRect[Global.nSelectedMonitorIndex].Left, Global.monitorRect[Global.nSelectedMonitorIndex].Top);
            Global.hRecMonitor = WinApi.MonitorFromPoint(ptMonitorScreen,
                                                MonitorOptions.MONITOR_DEFAULTTONEAREST);

            if (Global.hRecMonitor == IntPtr.Zero)
            {
                MessageBox.Show(Lang.GetResource("monitor", "msgGetMonitorError", "Could not find selected monitor!"));
                FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
                return;
            }

            RECT rc = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rc);


            frmAreaSetting frmArea;
            frmArea = new frmAreaSetting();
            // Centres the dialog on the chosen monitor; Left 1920, Right 3840 and a 400-pixel
            // dialog give Left = 2680.
            frmArea.Left = (rc.Left + rc.Right - frmArea.Width) / 2;
            frmArea.Top = (rc.Top + rc.Bottom - frmArea.Height) / 2;
            this.Hide();
            frmArea.ShowDialog(this);
            this.Show();

            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        /// <summary>
        /// Same sequence as cmdAudio_Click with the full device dialog.
        /// </summary>
        private void mnuDevice_Click(object sender, EventArgs e)
        {
            StopShowVolume();

            Global.bExitProgram = false;
            FsApi.EnableHotKey(0);
            frmDevice frm = new frmDevice();
            frm.ShowDialog();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            if (Global.bExitProgram)
            {
                this.Close();
                return;
            }

            StartShowVolume(true);
            UpdateToolBarIcon();
        }

        /// <summary>
        /// The region form is hidden while the resolution dialog is open.
        /// </summary>
        private void mnuChangeRes_Click(object sender, EventArgs e)
        {
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            FsApi.EnableHotKey(0);
            frmChangeRes frm = new frmChangeRes();
            frm.ShowDialog();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
        }

        private void mnuWMV_Click(object sender, EventArgs e)
        {
            // An expired licence blocks the export with a message.
            if (Register.CheckExpireDate() == -1)
            {
                MessageBox.Show(Lang.GetResource("frmWMV", "msgExpired", ""));
                return;
            }
            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();
            frmWMV frm = new frmWMV();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuMP4_Click(object sender, EventArgs e)
        {
            // Blocked before Vista and when the licence is expired.
            if (Global.WinVersion < (int)(Global.nWindowsVer.WIN_VISTA))
            {
                MessageBox.Show(Lang.GetResource("frmRegMp4", "msgCannotUseInXP", ""));
                return;
            }
            if (Register.CheckExpireDate() == -1)
            {
                MessageBox.Show(Lang.GetResource("frmRegMp4", "msgExpired", ""));
                return;
            }
            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();
            frmExportMp4 frm = new frmExportMp4();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuAudio_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();
            frmMp3 frm = new frmMp3();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

		private void mnuDalvoTro7_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();
            frmExportDalvoTro7 frm = new frmExportDalvoTro7();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuRemoveCameraVideo_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();
            frmRemoveVideo frm = new frmRemoveVideo();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuMusic_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            frmConfigSound frm = new frmConfigSound();
            frm.ShowDialog(this);
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuYtUpload_Click(object sender, EventArgs e)
        {
            // Blocked before Vista and when the licence is expired.
            if (Global.WinVersion < (int)(Global.nWindowsVer.WIN_VISTA))
            {
                MessageBox.Show(Lang.GetResource("frmRegMp4", "msgCannotUseInXPForYouTube", ""));
                return;
            }
            if (Register.CheckExpireDate() == -1)
            {
                MessageBox.Show(Lang.GetResource("frmYtUpload", "msgExpired", ""));
                return;
            }

            // Project folders on UNC paths (starting with \\) are refused.
            if (Global.ProjectFolder.StartsWith(@"\\", StringComparison.Ordinal))
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgNetZip", ""), Global.MsgTitle);
                return;
            }


            string strCfg = FsRegistry.GetSetting("configure", "alertYtLimit", "1");
            if (strCfg == "1")
            {
                int nDuration = FsApi.GetLength(Global.SingleProjectFile);
                // Warns at 900000 ms (15 minutes) or more, with minutes rounded up: 900001 ms
                // shows 16.
                if (nDuration >= 900000)
                {
                    bool bNoMoreShow = false;
                    int nDurationM = (int)(Math.Ceiling((double)(nDuration) / 60000));
                    DialogResult dRet = frmMsgBox.ShowEx(Lang.GetResource("frmYtUpload", "msg15MinLimit2", "").Replace("%s", nDurationM.ToString()),
                            ref bNoMoreShow, MessageBoxButtons.YesNo, Global.MsgTitle, Lang.GetResource("frmYtUpload", "msgIKnown", ""), false, true, null, Lang.GetResource("frmYtUpload", "msgContinueUpload", ""), Lang.GetResource("frmCommon", "btnCancel", ""));
                    // Declining cancels the upload.
                    if (dRet == DialogResult.No)
                    {
                        return;
                    }
                    if (bNoMoreShow)
                    {
                        FsRegistry.SaveSetting("configure", "alertYtLimit", "0");
                    }
                }
            }


            FsApi.EnableHotKey(0);
            this.Top = -this.Height;
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Hide();
            }
            AppearOnTaskbar();

            frmYtUpload frm = new frmYtUpload();
            frm.ShowDialog(this);
            DisappearFromTaskbar();
            if (Global.RecAreaMode != RecMode.RECTANGLE)
            {
                frmRecRgn.Current.Show();
            }
            this.Top = 0;
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuRegister_Click(object sender, EventArgs e)
        {


            // The hook is released and the bar hidden while register.exe runs; afterwards both
            // return and the Register menu and expiry flag are re-read.
            FsApi.EnableHotKey(0);
            Global.StopHook(this.Handle);
            this.Hide();
            Application.DoEvents();
            Global.ShExecAndWait(Global.AppPath + "\\register.exe", "register", true);
            this.Show();
            Global.StartHook(this.Handle);
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
            UpdateRegisterMenu();
        }

        private void mnuHelp_Click(object sender, EventArgs e)
        {
            // Opens the help page through the shell.
            Process.Start(Global.AppPath + "\\help\\index.html");
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            FsApi.EnableHotKey(0);
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
            FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Close goes through FormClosing, which cancels while recording.
            this.Close();
        }

        private void SetToolbarStatus()
        {
            // Duration counts only when the file exists and IsEmptyProject returns 0; 3 entries
            // and 125000 ms give " 3 / " followed by 125 seconds formatted.
            m_nPresCounts = Global.Fsp.IndexList.Count;
            int nDuration = 0;
            if (File.Exists(Global.SingleProjectFile) && FsApi.IsEmptyProject(Global.SingleProjectFile) == 0)
            {
                nDuration = FsApi.GetLength(Global.SingleProjectFile) / 1000;
            }
            lStatus.Text = " " + m_nPresCounts.ToString() + " / " + FsTime.GetTime((float)nDuration);
            ToolTip1.SetToolTip(lStatus, Global.Fsp.Title + " - (" + Global.SingleProjectFile + ")");
            // Menus that need recordings are enabled only with at least one entry;
            // RemoveCameraVideo depends on camera video in the file.
            bool bEnable = (m_nPresCounts != 0);
            mnuSaveAs.Enabled = bEnable;
            mnuEdit.Enabled = bEnable;
            mnuAdvEdit.Enabled = bEnable;
            mnuUpload.Enabled = bEnable;
            mnuCompress.Enabled = bEnable;
            mnuPreview.Enabled = bEnable;
            mnuPublish.Enabled = bEnable;
            mnuMusic.Enabled = bEnable;
            mnuYtUpload.Enabled = bEnable;

            if (FsApi.fsVideoExists(Global.SingleProjectFile) > 0)
            {
                mnuRemoveCameraVideo.Enabled = true;
            }
            else
            {
                mnuRemoveCameraVideo.Enabled = false;
            }
        }

        private void lStatus_MouseDown(object sender, MouseEventArgs e)
        {
            m_bDragging = true;
            // Stores a screen X so later moves can be measured even though the form itself moves.
            m_nPreX = this.Left + e.X;
            m_nPreLeft = this.Left;
        }

        private void lStatus_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_bDragging)
            {
                return;
            }
            int nCurX = this.Left + e.X;
            // Clamped between 0 and screen width minus bar width; from Left 700 and start X 750, a
            // mouse at 800 gives Left 750.
            int nNewLeft = m_nPreLeft + (nCurX - m_nPreX);
            nNewLeft = Math.Max(nNewLeft, 0);
            nNewLeft = Math.Min(nNewLeft, Global.GetScrnWidth(Global.GET_PRIMARY_MONITOR) - this.Width);
            if (nNewLeft != this.Left)
            {
                this.Left = nNewLeft;
            }
        }

        private void lStatus_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDragging = false;
        }

        /// <summary>
        /// Every 500 ms: a cursor at the top edge (Y &lt;= 0) slides the bar in, a cursor over the
        /// bar resets the count, and the fifth tick away in a row slides it out, about 2.5 seconds.
        /// </summary>
        private void tmrCheckCursor_Tick(object sender, EventArgs e)
        {
            if (!m_bHideTool)
            {
                return;
            }
            POINT ptMouse = new POINT();
            WinApi.GetCursorPos(ref ptMouse);
            if (ptMouse.Y <= 0)
            {
                FadeIn();
                return;
            }
            if (IsMouseOver(ptMouse.X, ptMouse.Y))
            {
                m_nFadeCount = 0;
                return;
            }
            m_nFadeCount++;
            if (m_nFadeCount > 4)
            {
                FadeOut();
            }
        }

        private bool IsMouseOver(int nX, int nY)
        {
            // Right edge counts as inside, bottom edge does not.
            if (nX >= this.Left && nX <= this.Right && nY >= this.Top && nY < this.Bottom)
            {
                return true;
            }
            return false;
        }

        public void FadeIn()
        {
            // The two slide timers never run together.
            tmrFadeOut.Enabled = false;
            tmrFadeIn.Enabled = true;
        }

        private void tmrFadeIn_Tick(object sender, EventArgs e)
        {
            // Moves down 5 pixels per 40 ms tick until Top reaches 0; a bar parked at -76 needs 16
            // ticks, the last clamped from 4 to 0.
            if (this.Top >= 0)
            {
                this.Top = 0;
                tmrFadeIn.Enabled = false;
                return;
            }
            if (m_bShowgToolbarIndicator && m_frmToolbarIndicator != null)
            {
                // The indicator is collapsed while the bar slides in.
                m_frmToolbarIndicator.Height = 0;
            }
            int nTop = this.Top + 5;
            nTop = Math.Min(nTop, 0);
            this.Top = nTop;
        }

        private void FadeOut()
        {
            tmrFadeIn.Enabled = false;
            tmrFadeOut.Enabled = true;
        }

        private void tmrFadeOut_Tick(object sender, EventArgs e)
        {
            // Moves up 5 pixels per tick until Top is below -Height, then restores the 3-pixel
            // indicator at the bar's position.
            if (this.Top < -this.Height)
            {
                tmrFadeOut.Enabled = false;
                if (m_bShowgToolbarIndicator && m_frmToolbarIndicator != null)
                {
                    m_frmToolbarIndicator.Location = new Point(this.Left, 0);
                    m_frmToolbarIndicator.Width = this.Width;
                    m_frmToolbarIndicator.Height = 3;
                }
                return;
            }
            this.Top -= 5;
        }



        /// <summary>
        /// Adds WS_EX_APPWINDOW while hidden, because the taskbar picks up the style change when
        /// the window is shown again; SetWindowPos keeps it top-most without moving or resizing.
        /// </summary>
        private void AppearOnTaskbar()
        {
            this.Hide();
            WinApi.SetWindowLong(this.Handle, WinApi.GWL_EXSTYLE, WinApi.GetWindowLong(this.Handle, WinApi.GWL_EXSTYLE) | WinApi.WS_EX_APPWINDOW);
            WinApi.SetWindowPos(this.Handle, WinApi.HWND_TOPMOST, 0, 0, 0, 0, WinApi.SWP_NOMOVE + WinApi.SWP_NOSIZE);
            this.Show();
        }

        /// <summary>
        /// Reverse of AppearOnTaskbar, clearing WS_EX_APPWINDOW.
        /// </summary>
        private void DisappearFromTaskbar()
        {
            this.Hide();
            WinApi.SetWindowLong(this.Handle, WinApi.GWL_EXSTYLE, WinApi.GetWindowLong(this.Handle, WinApi.GWL_EXSTYLE) & ~WinApi.WS_EX_APPWINDOW);
            WinApi.SetWindowPos(this.Handle, WinApi.HWND_TOPMOST, 0, 0, 0, 0, WinApi.SWP_NOMOVE + WinApi.SWP_NOSIZE);
            this.Show();
        }

        private void UpdateRegisterMenu()
        {
            int nExpire = Register.CheckExpireDate();
            // 9999 hides the Register menu, and -1 marks the licence expired.
            mnuRegister.Visible = !(nExpire == 9999);
            Global.IsExpired = (nExpire == -1);
        }

        private void UpdatePanelSize()
        {
            // Sizes the bar to the visible buttons plus the panel offset on both sides; preferred
            // 334x24 at (1,1) gives a 336x26 bar.
            Size size = flowLayoutPanel1.GetPreferredSize(Size.Empty);
            flowLayoutPanel1.Width = size.Width;
            this.Width = size.Width + 2 * flowLayoutPanel1.Left;
            this.Height = size.Height + 2 * flowLayoutPanel1.Top;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case M_RENEW:
                    // WParam non-zero becomes true.
                    frmRenew.GetRenewData(m.WParam != IntPtr.Zero);
                    UpdateRegisterMenu();
                    break;
                case WM_TOOLBAR_CUT:
                    if (Global.IsRecording)
                    {
                        Cut();
                    }
                    break;
                // While recording the payload is read as UTF-16 with cbData/2 characters, so 20
                // bytes give 10; text starting with "** after" clears IsPowerPointEvent, anything
                // else sets it.
                case Global.WM_COPYDATA:
                    if (Global.IsRecording)
                    {
                        COPYDATASTRUCT cpdata = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                        string strIndex = Marshal.PtrToStringUni(cpdata.lpData, cpdata.cbData / 2);
                        Global.IsPowerPointEvent = true;
                        string strBefore = "** after";
                        if (strIndex.Length >= strBefore.Length)
                        {
                            if (strIndex.Substring(0, strBefore.Length) == strBefore)
                            {
                                Global.IsPowerPointEvent = false;
                            }
                        }
                        // On a positive keyframe duration the project is saved to the ._tmp
                        // snapshot before the entry is added with the received text as title.
                        int nDuration = FsApi.AddKeyFrame(0);
                        if (nDuration > 0)
                        {
                            Global.Fsp.Duration = nDuration;
                            Global.Fsp.Save(Global.SingleProjectFile + "._tmp\\media.rec.tmp");
                            Global.Fsp.AddIndex(strIndex, nDuration.ToString(), System.DateTime.Now.ToString(), "", "", "", false);
                        }
                    }
                    break;
                default:
                    // Only unhandled messages reach the base handler; the three handled ones never
                    // do, even when not recording.
                    base.WndProc(ref m);
                    break;
            }
        }

        private void InitialWaveBitmap()
        {
            using (Graphics gr = Graphics.FromImage(m_bmpWave))
            {
                // Twenty 5-pixel cells, each 4 coloured pixels and a black separator: cells 0-1
                // yellow, 2-13 lime, 14-19 red.
                for (int i = 0; i < 20; i++)
                {
                    Brush brush = null;
                    if (i < 2)
                    {
                        brush = Brushes.Yellow;
                    }
                    else if (i < 14)
                    {
                        brush = Brushes.Lime;
                    }
                    else
                    {
                        brush = Brushes.Red;
                    }
                    gr.FillRectangle(brush, i * 5, 0, 4, 2);
                    gr.DrawLine(Pens.Black, i * 5 + 4, 0, i * 5 + 4, 2);
                }
            }
        }

        private bool CheckTrashZalsarenDoesTrashThings()
        {
            // True, after a message, when the project file is missing; mnuEdit_Click then closes
            // the bar.
            if (!File.Exists(Global.SingleProjectFile))
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgZalsarenRenameECMFile", ""));
                return true;
            }
            return false;
        }
    }
}
