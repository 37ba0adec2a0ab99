/*
 * Records a running PowerPoint slide show into a project file stored beside the presentation, and
 * offers ribbon and command-bar actions that edit, preview, convert or upload that recording.
 * PowerPoint events drive the recording. SlideShowBegin stores the show window and slide size. The
 * first slide change arms tmrPrepareAndRecord, whose tick runs BeforeRecord and then
 * StartPowerPointRecord. Each later slide change adds a key frame and an index entry, and
 * SlideShowEnd ends in DoSlideShowEnd. Most menu actions follow SetProjectPath, InitProjectFolder,
 * an external tool, then deletion of the temp folder; SydeTo.Global fields and registry token keys
 * carry the shared state.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;

namespace SydeToPPT
{
    #region Read me for Add-in installation and setup information.
    // When run, the Add-in wizard prepared the registry for the Add-in.
    // At a later time, if the Add-in becomes unavailable for reasons such as:
    //   1) You moved this project to a computer other than which is was originally created on.
    //   2) You chose 'Yes' when presented with a message asking if you wish to remove the Add-in.
    //   3) Registry corruption.
    // you will need to re-register the Add-in by building the DalvoTroPPTSetup_x86 project,
    // right click the project in Solution Explorer, then choose install.
    #endregion

    /// <summary>
    ///   The object for implementing an Add-in.
    /// </summary>
    /// <seealso class='IDTExtensibility2' />
    [GuidAttribute("62C71832-1E79-4D6B-BF9D-5C2315371529")]
    [ProgId("SydeToPPT.Connect")]
    public partial class Connect : Extensibility.IDTExtensibility2, Microsoft.Office.Core.IRibbonExtensibility
    {
        #region IDTExtensibility2 - PowerPoint Add-in
        /// <summary>
        /// Set by Ribbon_onLoad. While it is null, DoSlideShowEnd updates the command-bar button
        /// directly instead of invalidating the ribbon.
        /// </summary>
        Office.IRibbonUI MoRibbon = null;

        /// <summary>
        /// The host application. Almost every method reaches ActivePresentation, SlideShowWindows
        /// or HWND through it without a null check, so it has to be assigned before any event
        /// handler or ribbon callback runs.
        /// </summary>
        Microsoft.Office.Interop.PowerPoint.Application PptApp = null;
        /// <summary>
        /// Captured as the last step of BeforeRecord. StartPowerPointRecord and the recording path
        /// of SlideShowNextSlide read slide transitions from it, so key frames refer to the
        /// presentation that was active when recording began.
        /// </summary>
        Microsoft.Office.Interop.PowerPoint.Presentation PresCtrl = null;
        /// <summary>
        /// Stored on every SlideShowBegin that passes the token check. IsSlideShowRunning,
        /// IsSldMarkedAsFinal(true), the encoder origin in BeforeRecord and the focus call in the
        /// timer tick all use it.
        /// </summary>
        Microsoft.Office.Interop.PowerPoint.SlideShowWindow PresWn = null;
        /// <summary>
        /// View of the show being tracked; null means none is tracked yet. It is set in
        /// StartPowerPointRecord and in the preview branch of SlideShowNextSlide, and cleared at
        /// SlideShowEnd. LMB_Drawing, F12Stop and SendPenOp dereference it unchecked.
        /// </summary>
        Microsoft.Office.Interop.PowerPoint.SlideShowView CurrView = null;
        /// <summary>
        /// Major version of the host. It is compared with 12, with values above 12, and with 14 and
        /// 15 to choose the ribbon XML, the transition duration and the pen switching steps.
        /// </summary>
        int m_nPowerPointMajorVer;
        /// <summary>
        /// Chooses the cleanup path in OnDisconnection: when true, the Quick Access Toolbar entry
        /// at m_qatPath is removed; otherwise the command-bar button is removed.
        /// </summary>
        bool m_bOffice2007_Up;
        string m_qatPath;

        /// <summary>
        /// Global keyboard hook. It is created on the first SlideShowBegin and released when the
        /// last show window ends or the last presentation closes. KeyHook_KeyUp reacts only to F8.
        /// </summary>
        SydeTo.KeyHook KeyHookObj = null;
        /// <summary>
        /// True from the moment Record starts the show until SlideShowEnd. It separates a recording
        /// started from the ribbon from one started by the chkAutoRecord setting; when neither
        /// applies, a show is only a preview.
        /// </summary>
        bool IsManualRecord = false;
        /// <summary>
        /// The presentation's Saved flag, captured before the show starts. It is written back
        /// afterwards so the transition edits made for recording don't leave the presentation
        /// flagged as changed.
        /// </summary>
        Office.MsoTriState PresSaved = Office.MsoTriState.msoFalse;
        /// <summary>
        /// One-shot timer armed by the first slide change. Its tick does the recording setup
        /// outside the PowerPoint event handler.
        /// </summary>
        System.Windows.Forms.Timer tmrPrepareAndRecord = null;
        /// <summary>
        /// One-shot timer that moves F8 handling out of the key hook callback and into
        /// F8SwitchPenColor.
        /// </summary>
        System.Windows.Forms.Timer tmrSwitchPenColor = null;
        /// <summary>
        /// Repeats while recording and disables itself as soon as SydeTo.Global.LowVolDetect
        /// returns false.
        /// </summary>
        System.Windows.Forms.Timer tmrLowVolTest = null;
        /// <summary>
        /// On each tick during recording it refreshes touchtime under the PowerPoint token key.
        /// </summary>
        System.Windows.Forms.Timer tmrTouch = null;
        /// <summary>
        /// Form shown by Record while the show starts. It is closed by the timer tick, by
        /// SlideShowEnd, or by Record's own catch block.
        /// </summary>
        SymeRex.frmTopmost frmTopmostObj = null;
        /// <summary>
        /// Optional recording status form, created only when chkShowRecStatus is "1" and closed in
        /// AfterReocrd.
        /// </summary>
        SymeRex.frmRecStatus frmRecStatusObj = null;
        /// <summary>
        /// Set by BeforeRecord to true when the project file already holds a non-empty recording.
        /// DoSlideShowEnd shows the recording-path prompt only when it is false.
        /// </summary>
        bool m_bHasRecord = false;
        /// <summary>
        /// Does nothing; every field starts from its declared value.
        /// </summary>
        public Connect()
        {
        }

        // preview/stop
        private void PptApp_PresentationClose(Microsoft.Office.Interop.PowerPoint.Presentation Pres)
        {
            // Logs the close.
            LogAppend("PptApp_PresentationClose");
            // While recording, a running show of the active presentation (not necessarily Pres) is
            // exited before the close goes on, so recording does not continue against a closing
            // document.
            if (SydeTo.Global.IsRecording && SlideShowWndExists())
            {
                DoSlideShowExit();
            }
            // The closing presentation still counts here, so a count of 1 means it is the last one
            // and the global keyboard hook is released.
            if (PptApp.Presentations.Count == 1 && KeyHookObj != null)
            {
                KeyHookObj.unhook();
                KeyHookObj = null;
            }
        }

        // stop recording or preview
        private void PptApp_SlideShowEnd(Microsoft.Office.Interop.PowerPoint.Presentation Pres)
        {
            // Logs the end of the show.
            LogAppend("PptApp_SlideShowEnd " + Pres.FullName);

            // Same release rule as on close: only when the ending show is the last show window.
            if (PptApp.SlideShowWindows.Count == 1 && KeyHookObj != null)
            {
                KeyHookObj.unhook();
                KeyHookObj = null;
            }
            
            // When the PowerPoint token says recording and IsAppTouching confirms it, this event
            // is handled only if the token's project is this presentation's .ecm path. For
            // example, C:\decks\talk.pptx maps to C:\decks\talk.ecm; any other project in the
            // token causes an early return.
            string strCmdLine = SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0");
            if (strCmdLine == "1" && SydeTo.Global.IsAppTouching("PowerPoint"))
            {
                string prj = Path.ChangeExtension(Pres.FullName, "ecm");
                if (SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "project", "") != prj)
                {
                    return;
                }
            }

            // Saved is restored only when it was captured, which is by Record or by the
            // auto-record branch of SlideShowBegin. IsManualRecord is then cleared so the next
            // show starts as a preview.
            if (IsManualRecord || SydeTo.FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "1")
            {
                PptApp.ActivePresentation.Saved = PresSaved;
            }
            IsManualRecord = false;

            // Pending timers are stopped so that neither a setup tick nor a volume check fires
            // after the show has ended.
            if (tmrPrepareAndRecord.Enabled)
            {
                tmrPrepareAndRecord.Enabled = false;
            }

            if (tmrLowVolTest.Enabled)
            {
                tmrLowVolTest.Enabled = false;
            }

            // Covers the case where the show ended before the setup tick closed the topmost form.
            if (frmTopmostObj != null)
            {
                frmTopmostObj.Close();
                frmTopmostObj = null;
            }

            // Hide frmMask
            if (SydeTo.Global.frmMaskObj[0].Visible)
            {
                SydeTo.Global.frmMaskObj[0].Hide();
            }
            if (SydeTo.Global.frmMaskObj[1].Visible)
            {
                SydeTo.Global.frmMaskObj[1].Hide();
            }

            // Preview branch. SendSldIndex is reset so the next preview re-sends its first slide,
            // the receiver window gets an "** after" message with the file name, and the hook
            // started by the preview branch of SlideShowNextSlide is stopped.
            if (SydeTo.Global.IsRecording == false)   // preview
            {
                SendSldIndex = 0;
                IntPtr hWndRecv = FindSydeToWindow();
                if (hWndRecv != IntPtr.Zero)
                {
                    SendEventToSydeTo(hWndRecv, "** after " + Path.GetFileName(Pres.FullName));
                }
                // Stops the hook that the preview branch of SlideShowNextSlide started.
                SydeTo.Global.StopHook((IntPtr)PptApp.HWND);

                if (CurrView != null)
                    CurrView = null;

                return;
            }

            // Recording branch. DoSlideShowEnd checks IsRecording again itself.
            DoSlideShowEnd();

            if (CurrView != null)
                CurrView = null;
        }

        /// <summary>
        /// Ends a recording, and the order matters. The hook and the encoder stop first, so that
        /// GetLength and GetFileHeaderDim read the finished file. Metadata is written next, the
        /// temp folder is removed, and IsRecording is cleared only after all of that.
        /// </summary>
        private void DoSlideShowEnd()   // recording
        {
            if (SydeTo.Global.IsRecording == true)
            {
                SydeTo.Global.StopHook((IntPtr)PptApp.HWND);
                if (SydeTo.Global.DoEncoding == true)
                {
                    SydeTo.Global.StopEncoder();
                }

                // Duration and screen size come from the finished file. A 1280 by 720 header gives
                // MaxScreenSize "1280x720".
                SydeTo.Global.Fsp.Duration = SydeTo.FsApi.GetLength(SydeTo.Global.SingleProjectFile);
                int nScrnW = 0, nScrnH = 0;
                SydeTo.FsApi.GetFileHeaderDim(SydeTo.Global.SingleProjectFile, ref nScrnW, ref nScrnH);
                SydeTo.Global.Fsp.MaxScreenSize = nScrnW.ToString() + "x" + nScrnH.ToString();

                // Stores the presentation properties and the computed values into the project
                // file.
                WriteAbstractAndSave();

                AfterReocrd();

                SydeTo.Global.IsRecording = false;

                // Invalidating the ribbon makes it query GetRemoveCameraVideoEnabled and the other
                // callbacks again. Without a ribbon, the command-bar button is enabled directly
                // when fsVideoExists returns a positive value.
                if (MoRibbon != null)
                {
                    MoRibbon.Invalidate();
                }
                else if (m_menuPublish2RemoveCameraVideo != null)
                {
                    m_menuPublish2RemoveCameraVideo.Enabled = SydeTo.FsApi.fsVideoExists(SydeTo.Global.SingleProjectFile) > 0;
                }

                // Shown after the first recording into a project, and only while chkRecPathPromote
                // is "1". It appends the project path to the message; ticking the box stores "0"
                // so the prompt stops.
                if (m_bHasRecord == false && SydeTo.FsRegistry.GetSetting("configure", "chkRecPathPromote", "1") == "1")
                {
                    bool bChkBoxChecked = false;
                    SydeTo.frmMsgBox.ShowEx(SydeTo.Lang.GetResource("frmPPT", "msgRecPathPromote", "") + SydeTo.Global.SingleProjectFile, ref bChkBoxChecked, "DalvoTro", "", false, true, null);
                    if (bChkBoxChecked == true)
                    {
                        SydeTo.FsRegistry.SaveSetting("configure", "chkRecPathPromote", "0");
                    }
                }
            }
        }

        /// <summary>
        /// Cleanup after a recording: it closes the status form, deletes the canvas and whiteboard,
        /// and removes the temp project folder when one was assigned.
        /// </summary>
        private void AfterReocrd()
        {
            if (frmRecStatusObj != null)
            {
                frmRecStatusObj.Close();
                frmRecStatusObj = null;
            }
            // Drawing surfaces are released whether or not a temp folder exists.
            SydeTo.FsApi.DeleteCanvas();
            SydeTo.FsApi.DeleteWhiteboard();
            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }
        /// <summary>
        /// Returns the constant true, so WriteAbstractAndSave takes the title from the project file
        /// name: talk.ecm gives the title "talk".
        /// </summary>
        private bool UseFileNameAsTitle()
        { return true; }
        /// <summary>
        /// Copies the presentation's built-in document properties into SydeTo.Global.Fsp and saves
        /// them into the project file. GetSldAbstract turns any missing property into "", so a
        /// presentation with no author still saves.
        /// </summary>
        private void WriteAbstractAndSave()
        {
            if (UseFileNameAsTitle())
            {
                SydeTo.Global.Fsp.Title = System.IO.Path.GetFileNameWithoutExtension(SydeTo.Global.SingleProjectFile);
            }
            else
            {
                SydeTo.Global.Fsp.Title = GetSldAbstract("title");
            }
            // Each lookup is independent; one failing property does not stop the others.
            SydeTo.Global.Fsp.Author = GetSldAbstract("author");
            SydeTo.Global.Fsp.Manager = GetSldAbstract("manager");
            SydeTo.Global.Fsp.Company = GetSldAbstract("company");
            SydeTo.Global.Fsp.Category = GetSldAbstract("category");
            SydeTo.Global.Fsp.Comments = GetSldAbstract("comments");
            SydeTo.Global.Fsp.Keywords = GetSldAbstract("keywords");
            SydeTo.Global.FspSaveInSingleProj();
        }


        /// <summary>
        /// Runs on every slide change. In preview it notifies the receiver window and, on the first
        /// event, prepares transitions and the hook. When recording, the first event arms the setup
        /// timer and later events add key frames and index entries.
        /// </summary>
        private void PptApp_SlideShowNextSlide(Microsoft.Office.Interop.PowerPoint.SlideShowWindow Wn)
        {
            LogAppend("PptApp_SlideShowNextSlide: " + Wn.View.CurrentShowPosition.ToString());

            string strCmdLine = SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0");
            if (strCmdLine == "1" && SydeTo.Global.IsAppTouching("PowerPoint"))
            {
                string prj = Path.ChangeExtension(Wn.Presentation.FullName, "ecm");
                if (SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "project", "") != prj)
                {
                    return;
                }
            }

            // Forces an immediate repaint of the slide show window (window class screenClass) so
            // the new slide is drawn before anything is captured.
            IntPtr wnd = SydeTo.WinApi.FindWindow("screenClass", null);
            if (wnd != IntPtr.Zero)
            {
                SydeTo.WinApi.InvalidateRect(wnd, IntPtr.Zero, false);
                SydeTo.WinApi.UpdateWindow(wnd);
            }

            // In preview, a title is sent only when the show position changes, so repeated events
            // for one slide produce one message.
            if (SydeTo.Global.IsRecording == false && SendSldIndex != Wn.View.CurrentShowPosition)
            {
                SendSldIndex = Wn.View.CurrentShowPosition;
                IntPtr hWndRecv = FindSydeToWindow();
                if (hWndRecv != IntPtr.Zero)
                {
                    // Gives the new slide time to render before its title is read and sent.
                    System.Threading.Thread.Sleep(150);
                    SendEventToSydeTo(hWndRecv, GetSldTitle(Wn.View.Slide, "Slide " + Wn.View.CurrentShowPosition.ToString()));
                }
            }

            // When neither a manual record nor auto-record applies, the show is a preview. On its
            // first event this branch starts the hook, takes the running view and adjusts
            // transitions the same way StartPowerPointRecord does.
            if (IsManualRecord == false && SydeTo.FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "0")
            {
                if (CurrView == null)
                {
                    // Checking CurrView for null makes this setup run once per preview;
                    // SlideShowEnd resets it.
                    SydeTo.Global.StartHook((IntPtr)PptApp.HWND);
                    CurrView = PptApp.ActivePresentation.SlideShowSettings.Run().View;
                    // Slides are 1-based in the PowerPoint object model, hence k starts at 1 and
                    // runs up to Count.
                    for (int k = 1; k <= PptApp.ActivePresentation.Slides.Count; k++)
                    {
                        // A slide with no transition is switched to Appear. The assignment sits in
                        // its own try so that a slide which rejects the change does not stop the
                        // loop.
                        if (PptApp.ActivePresentation.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectNone)
                        {
                            try
                            {
                                PptApp.ActivePresentation.Slides[k].SlideShowTransition.EntryEffect = Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectAppear;
                            }
                            catch
                            {
                            }
                        }
                        // Appear, Cut and any slide that still has None get a transition duration
                        // of 2, but only on versions above 12.
                        if (PptApp.ActivePresentation.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectNone ||
                            PptApp.ActivePresentation.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectAppear ||
                            PptApp.ActivePresentation.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut)
                        {
                            try
                            {
                                // Duration is set only when the major version is greater than 12.
                                if (m_nPowerPointMajorVer > 12)     // for 2010/2013
                                {
                                    PptApp.ActivePresentation.Slides[k].SlideShowTransition.Duration = 2;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // A preview never reaches the indexing code below.
                return; // preview
            }

            // The first recording-eligible slide change only arms the timer. The tick sets
            // InitSlideFinished, so the timer is armed once per show.
            if (InitSlideFinished == false)
            {
                tmrPrepareAndRecord.Enabled = true;
            }
            // Until the tick has started the encoder, slide changes are not indexed.
            if (SydeTo.Global.IsRecording == false)
            {
                return;
            }
            // A second event for the same position is ignored, so one slide change yields one key
            // frame.
            if (CurrSldIndex == Wn.View.CurrentShowPosition)
            {
                return; // To void dual event occured
            }
            // A short wait so the slide is drawn before the key frame is taken.
            System.Threading.Thread.Sleep(150);     // Make sure the recent slide is rendered
            CurrSldIndex = Wn.View.CurrentShowPosition;
            CurrSldTitle = GetSldTitle(Wn.View.Slide, "Slide " + CurrSldIndex.ToString());

            // The tag passed to AddKeyFrame is 1 for None, Appear or Cut transitions and 0 for any
            // other effect. The effect is read from PresCtrl, the presentation captured when
            // recording began.
            Microsoft.Office.Interop.PowerPoint.PpEntryEffect eft = PresCtrl.Slides[CurrSldIndex].SlideShowTransition.EntryEffect;
            int nTag;
            if (eft == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectNone || eft == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectAppear ||
                eft == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut)
            {
                nTag = 1;
            }
            else
            {
                nTag = 0;
            }
            // AddKeyFrame returns the recording position of the key frame. Only positive positions
            // produce an index entry.
            int nPos = SydeTo.FsApi.AddKeyFrame(nTag);
            if (nPos > 0)
            {
                // With chkSkipPres on, a change less than 2000 ms after the previous one
                // overwrites the last index entry instead of adding one. Flipping past slides 1500
                // ms apart leaves only the slide that was kept on screen.
                if (DoSkipIndex == true && System.Environment.TickCount - tSkipIndex < 2000)
                {
                    SydeTo.Global.Fsp.SetLastItem(CurrSldTitle, nPos, System.DateTime.Now.ToString(), "");
                }
                else  
                {
                    SydeTo.Global.Fsp.Duration = nPos;
                    // Before a new entry is appended, Duration is moved to this position and a
                    // snapshot is saved under the project file's "._tmp" folder.
                    SydeTo.Global.Fsp.Save(SydeTo.Global.SingleProjectFile + "._tmp\\media.rec.tmp");
                    SydeTo.FspIndex idx = new SydeTo.FspIndex(CurrSldTitle, nPos, System.DateTime.Now.ToString(), "", "");
                    SydeTo.Global.Fsp.IndexList.Add(idx);
                }
            }
            // Updated even when no key frame was added. Environment.TickCount wraps after about
            // 24.9 days, but the unchecked int subtraction above still gives the elapsed
            // milliseconds.
            tSkipIndex = System.Environment.TickCount;
        }

        /// <summary>
        /// Runs when any show starts. It installs the key hook once, then resets the per-show
        /// recording state unless the PowerPoint token shows an active recording.
        /// </summary>
        private void PptApp_SlideShowBegin(Microsoft.Office.Interop.PowerPoint.SlideShowWindow Wn)
        {
            LogAppend("PptApp_SlideShowBegin");

            // The hook is created only while none exists, so several shows share one hook and one
            // KeyUp subscription.
            if (KeyHookObj == null)
            {
                KeyHookObj = new SydeTo.KeyHook();
                KeyHookObj.hook();
                KeyHookObj.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyHook_KeyUp);
            }

            // While the PowerPoint token is active, nothing else is reset, and PresWn and the
            // slide size keep their earlier values.
            string strCmdLine = SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0");
            if (strCmdLine == "1" && SydeTo.Global.IsAppTouching("PowerPoint"))
            {
                return;
            }

            // Clearing InitSlideFinished lets the next slide change arm the setup timer again.
            InitSlideFinished = false;
            SydeTo.Global.DoEncoding = false;
            // Under auto-record the Saved flag is captured here. A manual record captures it in
            // Record instead.
            if (IsManualRecord == false && SydeTo.FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "1")
            {
                PresSaved = PptApp.ActivePresentation.Saved;
            }

            // Slide size is in points and is truncated to int: a 4:3 deck gives 720 by 540.
            PresWn = Wn;
            SydeTo.Global.PresWidth = (int)PptApp.ActivePresentation.PageSetup.SlideWidth;
            SydeTo.Global.PresHeight = (int)PptApp.ActivePresentation.PageSetup.SlideHeight;
        }

        /// <summary>
        /// Reads View.State only to provoke an exception. When the show window is gone, or PresWn
        /// is null, the catch returns false.
        /// </summary>
        private bool IsSlideShowRunning()
        {
            try
            {
                // The value read here is not used; only whether the read succeeds matters.
                Microsoft.Office.Interop.PowerPoint.PpSlideShowState state = PresWn.View.State;
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Do not change the name
        private void PptApp_PresentationOpen(Microsoft.Office.Interop.PowerPoint.Presentation Pres)
        {
            LogAppend("PptApp_PresentationOpen " + Pres.FullName);
        }
        // Do not change the name
        private void PptApp_WindowActivateEventHandler(Microsoft.Office.Interop.PowerPoint.Presentation Pres, Microsoft.Office.Interop.PowerPoint.DocumentWindow Wn)
        {
            LogAppend("PptApp_WindowActivateEventHandler " + Pres.FullName);
        }

        /// <summary>
        /// F8 is the only key handled. The work is deferred to tmrSwitchPenColor instead of being
        /// done inside the hook callback.
        /// </summary>
        private void KeyHook_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F8)
            {
                tmrSwitchPenColor.Enabled = true;
            }
        }
        /// <summary>
        /// Disables itself first, so one key press gives one color step.
        /// </summary>
        private void tmrSwitchPenColor_Tick(object sender, EventArgs e)
        {
            tmrSwitchPenColor.Enabled = false;
            F8SwitchPenColor();
        }
        /// <summary>
        /// On the first press the pointer becomes the pen. Later presses cycle the pen color red,
        /// green, blue, yellow and back to red, and any other color resets to red. Nothing happens
        /// when the active presentation has no show window.
        /// </summary>
        private void F8SwitchPenColor()
        {
            if (SlideShowWndExists() == false)
            {
                return;
            }
            Microsoft.Office.Interop.PowerPoint.Presentation pres = PptApp.ActivePresentation;
            // Switching to the pen counts as the whole step; the color is left as it is.
            if (pres.SlideShowSettings.Run().View.PointerType != Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen)
            {
                pres.SlideShowSettings.Run().View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                return;
            }
            
            // On version 12 the pointer goes to the arrow before the color changes and back to the
            // pen afterwards.
            if (m_nPowerPointMajorVer == 12)
            {
                pres.SlideShowSettings.Run().View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerArrow;
            }
            // Colors are compared in the packed form from RgbToInt; green, for example, is 0 +
            // 255*256 + 0 = 65280.
            int color = pres.SlideShowSettings.Run().View.PointerColor.RGB;
            if (color == RgbToInt(255, 0, 0))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(0, 255, 0);
            }
            else if (color == RgbToInt(0, 255, 0))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(0, 0, 255);
            }
            else if (color == RgbToInt(0, 0, 255))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(255, 255, 0);
            }
            else if (color == RgbToInt(255, 255, 0))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(255, 0, 0);
            }
            else
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(255, 0, 0);
            }
            if (m_nPowerPointMajorVer == 12)
            {
                pres.SlideShowSettings.Run().View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
            }
        }
        
        /// <summary>
        /// Returns true when any show window belongs to the active presentation, matched by
        /// FullName. Any COM error, such as having no active presentation, gives false.
        /// </summary>
        private bool SlideShowWndExists()
        {
            try
            {
                Microsoft.Office.Interop.PowerPoint.Presentation pres = PptApp.ActivePresentation;
                Microsoft.Office.Interop.PowerPoint.SlideShowWindows wnds = PptApp.SlideShowWindows;
                for (int i = 1; i <= wnds.Count; i++)
                {
                    // SlideShowWindows is 1-based, like Slides.
                    if (wnds[i].Presentation.FullName == pres.FullName)
                        return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts drawing only while the pointer is the pen. CurrView must be set, which happens
        /// only after a show has been tracked.
        /// </summary>
        private void LMB_Drawing()
        {
            if (CurrView.PointerType == Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen)
            {
                SydeTo.FsApi.StartDraw();
            }
            return;
        }

        /// <summary>
        /// Keeps running while LowVolDetect returns true and disables itself on the first false.
        /// </summary>
        private void tmrLowVolTest_Tick(object sender, EventArgs e)
        {
            if (SydeTo.Global.LowVolDetect() == false)
            {
                tmrLowVolTest.Enabled = false;
            }
        }
        /// <summary>
        /// While recording, each tick writes the current tick count as touchtime under the
        /// PowerPoint token key.
        /// </summary>
        private void tmrTouch_Tick(object sender, EventArgs e)
        {
            if (SydeTo.Global.IsRecording)
            {
                SydeTo.FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", System.Environment.TickCount.ToString());
            }
        }



        /// <summary>
        ///     Implements the OnDisconnection method of the IDTExtensibility2 interface.
        ///     Receives notification that the Add-in is being unloaded.
        /// </summary>
        /// <param term='disconnectMode'>
        ///     Describes how the Add-in is being unloaded.
        /// </param>
        /// <param term='custom'>
        ///     Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // Logs the unload.
            LogAppend("OnDisconnection Add-in is shutting down.");

            // The same version flag chooses which UI element is removed.
            if (m_bOffice2007_Up)
                SymeRex.AddIn.RemovePowerPointQat(m_qatPath);
            else
                SymeRex.AddIn.RemoveAddInCommandBarButton(PptApp, disconnectMode);

            // Passes EXECUTION_STATE.Continu to SetThreadExecutionState as the last step of
            // unloading.
            SydeTo.WinApi.SetThreadExecutionState(SydeTo.EXECUTION_STATE.Continu);
        }

        /// <summary>
        ///     Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        ///     Receives notification that the collection of Add-ins has changed.
        /// </summary>
        /// <param term='custom'>
        ///     Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        ///     Implements the OnStartupComplete method of the IDTExtensibility2 interface.
        ///     Receives notification that the host application has completed loading.
        /// </summary>
        /// <param term='custom'>
        ///     Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom)
        {
        }

        /// <summary>
        ///     Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        ///     Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param term='custom'>
        ///     Array of parameters that are host application specific.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// Returns the ribbon XML. Versions 14 and later load ribbon2010.xml and version 12 loads
        /// ribbon.xml. The first tab and its first group then get a fixed label, whatever the file
        /// says.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            System.Xml.XmlDocument myXml = new System.Xml.XmlDocument();
            // Only versions 12 and 14 or later load a file here.
            if (m_nPowerPointMajorVer >= 14)
            {
                myXml.Load(SydeTo.Global.AppPath + "\\ribbon2010.xml");
            }
            else if (m_nPowerPointMajorVer == 12)
            {
                myXml.Load(SydeTo.Global.AppPath + "\\ribbon.xml");
            }
            // Relies on the loaded file nesting the first tab three levels under the root element,
            // with its group as the tab's first child, and on both nodes carrying a label
            // attribute.
            System.Xml.XmlNode XTab = myXml.DocumentElement.FirstChild.FirstChild.FirstChild;
            // The label written here replaces the one in the file.
            XTab.Attributes["label"].InnerText = "DalvoTro";
            System.Xml.XmlNode XTabGroup = XTab.FirstChild;
            XTabGroup.Attributes["label"].InnerText = "DalvoTro";

            return myXml.InnerXml;
        }

        /// <summary>
        /// Every control gets the same Rec icon, converted to an IPictureDisp by
        /// MatarotHost.ImageToIPicture.
        /// </summary>
        public stdole.IPictureDisp GetImage(Office.IRibbonControl control)
        {
            stdole.IPictureDisp image = MatarotHost.ImageToIPicture(SymeRex.Properties.Resources.Rec.ToBitmap());

            return image;
        }
        /// <summary>
        /// Keeping the ribbon lets DoSlideShowEnd and the register case invalidate it later.
        /// </summary>
        public void Ribbon_onLoad(Office.IRibbonUI ribbon)
        {
            MoRibbon = ribbon;
        }
        /// <summary>
        /// The register control is hidden only when ExpireDate equals 9999, the value
        /// RegisterSydeTo checks as well.
        /// </summary>
        public bool GetRegisterVisible(Office.IRibbonControl control)
        {
            if (ExpireDate == 9999)   // Registered
                return false;

            return true;
        }
        /// <summary>
        /// Hidden only when the maximum, recommended and current screen widths are all equal, and
        /// the same holds for the heights. For example, 1920x1080 for all three hides it, while a
        /// current width of 1600 shows it.
        /// </summary>
        public bool GetChangeResVisible(Office.IRibbonControl control)
        {
            if (SydeTo.Global.ScrnInfo.maxWidth == SydeTo.Global.ScrnInfo.rcmdWidth && SydeTo.Global.ScrnInfo.maxWidth == SydeTo.Global.GetScrnWidth(IntPtr.Zero) &&
                SydeTo.Global.ScrnInfo.maxHeight == SydeTo.Global.ScrnInfo.rcmdHeight && SydeTo.Global.ScrnInfo.maxHeight == SydeTo.Global.GetScrnHeight(IntPtr.Zero))
                return false;

            return true;
        }
        /// <summary>
        /// Disabled for an unsaved presentation, because its FullName is not an existing file.
        /// Otherwise it is enabled when fsVideoExists reports a positive value for the .ecm beside
        /// it.
        /// </summary>
        public bool GetRemoveCameraVideoEnabled(Office.IRibbonControl control)
        {
            // An unsaved presentation has a FullName with no file on disk, which the next check
            // catches.
            string strFile = PptApp.ActivePresentation.FullName;
            if (File.Exists(strFile) == false)
                return false;

            string strPath = Path.ChangeExtension(strFile, "ecm");

            if (SydeTo.FsApi.fsVideoExists(strPath) > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Single ribbon callback for all buttons, dispatched on control.Id. It first refuses while
        /// this PowerPoint token is recording, while SydeTo has this same project open, and, for
        /// the configure and device items only, while SydeTo is recording.
        /// </summary>
        public void NotesButton(Office.IRibbonControl control)
        {
            // The "%s" in the message is replaced with the application being named.
            string strCmdLine = SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0");
            if (strCmdLine == "1" && SydeTo.Global.IsAppTouching("PowerPoint"))
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgRecording", "").Replace("%s", "PowerPoint"), SydeTo.Global.MsgTitle);
                return;
            }

            // Same .ecm mapping as SetProjectPath, compared with the project held in the SydeTo
            // token.
            string prj = Path.ChangeExtension(PptApp.ActivePresentation.FullName, "ecm");
            if (SydeTo.FsRegistry.GetSetting("tokens\\SydeTo", "project", "") == prj && SydeTo.Global.IsAppTouching("SydeTo"))
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgProjectIsOpen", ""), SydeTo.Global.MsgTitle);
                return;
            }

            // While SydeTo records, only mnuConfigure and mnuDevice are refused; every other
            // action continues.
            if (SydeTo.FsRegistry.GetSetting("tokens\\SydeTo", "recording", "0") == "1" && SydeTo.Global.IsAppTouching("SydeTo"))
            {
                if (control.Id.ToString() == "mnuConfigure" || control.Id.ToString() == "mnuDevice")
                {
                    MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgRecording", "").Replace("%s", "DalvoTro"), SydeTo.Global.MsgTitle);
                    return;
                }
            }

            // An id that matches no case does nothing.
            switch (control.Id.ToString())
            {
                case "rec":
                    Record();
                    break;
                case "mnuEdit":
                    Edit();
                    break;
                case "mnuUpload":
                    Upload();
                    break;
                case "mnuCompress":
                    Compress();
                    break;
                case "mnuPreview":
                    Preview();
                    break;
                case "mnuConfigure":
                    Configure();
                    break;
                case "mnuAudio":
                    Publish2Mp3();
                    break;
                case "mnuflash":
                    Publish2Flash();
                    break;
                case "mnuWMV":
                    Publish2WMV();
                    break;
                case "mnuMP4":
                    Publish2MP4();
                    break;
                case "mnuDalvoTro7":
                    Publish2DalvoTro7();
                    break;
                case "mnuRemoveCameraVideo":
                    Publish2RemoveCameraVideo();
                    break;
                case "mnuAdvEdit":
                    AdvEdit();
                    break;
                case "mnuChangeRes":
                    ChangeRes();
                    break;
                case "mnuDevice":
                    ConfigDevice();
                    break;
                case "mnuYtUpload":
                    YtUpload();
                    break;
                case "mnuRegister":
                    RegisterSydeTo();
                    // Invalidating the control makes the ribbon call GetRegisterVisible again, so
                    // the button hides once registration succeeds.
                    MoRibbon.InvalidateControl(control.Id);
                    break;
                case "mnuHelp":
                    Help();
                    break;
                case "mnuAbout":
                    About();
                    break;
            }
        }
        /// <summary>
        /// Tries to activate either the show window (true) or the document window (false). Any
        /// exception is read as the marked-as-final case, and success returns false.
        /// </summary>
        private bool IsSldMarkedAsFinal(bool bSlideShowRunning)
        {
            try
            {
                // PresWn must be set when true is passed; a null window also lands in the catch.
                if (bSlideShowRunning)
                    PresWn.Activate();
                else
                    PptApp.ActiveWindow.Activate();
                return false;
            }
            catch      // If all the slides are marked as final
            {
                return true;
            }
        }
        /// <summary>
        /// Starts a manual recording from the selected slide. The checks run in this order: expiry
        /// reminder, marked as final, exactly one selected slide, trial prompt, volume dialog. The
        /// show is started last, and the recording itself begins later on the timer tick.
        /// </summary>
        private void Record()
        {
            // The reminder appears only for ExpireDate 0 to 7 and at most once per add-in
            // instance, because ShowExpire is cleared first. With 3 days left, "%s" becomes "3".
            if (ShowExpire == true && ExpireDate < 8 && ExpireDate > -1)
            {
                ShowExpire = false; // display one time for each instance
                if (SydeTo.FsRegistry.GetSetting("configure", "msgExpire", "1") == "1")
                {
                    bool bChkBoxChecked = false;
                    SydeTo.frmMsgBox.ShowEx(SydeTo.Lang.GetResource("frmRegister", "msgAlertEval", "").Replace("%s", ExpireDate.ToString()), ref bChkBoxChecked);
                    if (bChkBoxChecked == true)
                    {
                        SydeTo.FsRegistry.SaveSetting("configure", "msgExpire", "0");
                    }
                }
            }

            // false asks it to activate the document window, since no show runs yet.
            if (IsSldMarkedAsFinal(false))
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgMarkAsFinal", "Please check whether this presentation is marked as final. If it is, remove Mark as Final from it!"), SydeTo.Global.MsgTitle);
                return;
            }

            // Zero selected slides, or a range of several, both stop here.
            if (PptApp.ActiveWindow.Selection.SlideRange.Count != 1)
            {
                MessageBox.Show( SydeTo.Lang.GetResource("frmPPT", "msgNoSlide", ""), SydeTo.Global.MsgTitle);
                return;
            }
            // ExpireDate of -1 with chkTrialPromote on shows the trial form; anything but OK
            // cancels.
            if (ExpireDate == -1 && SydeTo.FsRegistry.GetSetting("configure", "chkTrialPromote", "1") == "1")
            {
                SydeTo.frmTrialMsg frmTrialMsgObj = new SydeTo.frmTrialMsg();
                if (frmTrialMsgObj.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // Cancel in the volume dialog stops before the show starts.
            if (SydeTo.frmVolSetting.CheckAndShowEx() == DialogResult.Cancel)
            {
                return;
            }


            try
            {
                // Read before the show starts, since the show view replaces the selection.
                int nCurrPgno = PptApp.ActiveWindow.Selection.SlideRange.SlideIndex;

                frmTopmostObj = new SymeRex.frmTopmost();
                frmTopmostObj.Show();
                frmTopmostObj.Refresh();
                // IsManualRecord and PresSaved are set before Run, because the show events that
                // Run fires read them.
                IsManualRecord = true;
                PresSaved = PptApp.ActivePresentation.Saved;

                // From version 15 on, the first slide's transition is set to None before the show
                // starts.
                if (m_nPowerPointMajorVer >= 15)  // PowerPoint 2013 and later
                {
                    PptApp.ActivePresentation.Slides[1].SlideShowTransition.EntryEffect = Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectNone;
                }

                // Runs full screen in speaker mode and jumps to the slide that was selected;
                // msoTrue restarts that slide.
                PptApp.ActivePresentation.SlideShowSettings.ShowType = Microsoft.Office.Interop.PowerPoint.PpSlideShowType.ppShowTypeSpeaker;
                PptApp.ActivePresentation.SlideShowSettings.Run().View.GotoSlide(nCurrPgno, Office.MsoTriState.msoTrue);
            }
            catch (System.Exception ee)
            {
                // Undoes the topmost form and the manual flag so a failed start leaves no
                // recording state behind.
                if (frmTopmostObj != null)
                {
                    frmTopmostObj.Close();
                    frmTopmostObj = null;
                }
                IsManualRecord = false;
                MessageBox.Show(ee.Message, "Record");
            }
        }

        /// <summary>
        /// Shared sequence used by nearly every action below. SetProjectPath picks the project and
        /// a new temp folder. A missing or empty project is refused, InitProjectFolder prepares the
        /// folder, a pending session asks whether to continue, the tool runs, and the temp folder
        /// is deleted on each return.
        /// </summary>
        private void Edit()
        {
            // Editing is refused while a recording is in progress.
            if (SydeTo.Global.IsRecording)
                return;

            if (! SetProjectPath())
                return;

            // IsEmptyProject returns 0 for a project with content, so any other value counts as
            // empty, the same as a missing file.
            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }

                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            // false means no new project is needed. bContinue comes back true when there is a
            // session to resume, which leads to the confirmation below.
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            // Cancel removes the temp folder and returns.
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue editing?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            // fseditor.exe gets the quoted project file first and the temp folder second.
            string cmd = SydeTo.Global.AppPath + "\\fseditor.exe";
            SydeTo.frmExecCmd.Start(cmd, "\"" + SydeTo.Global.SingleProjectFile + "\" \"" + SydeTo.Global.ProjectFolder + "\"");

            // The temp folder is deleted right after Start returns.
            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, but fsAdvEditor.exe receives only the quoted project file.
        /// </summary>
        private void AdvEdit()
        {
            if (SydeTo.Global.IsRecording)
                return;

            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }

                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue advanced editing?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            // No temp folder argument is passed here.
            SydeTo.frmExecCmd.Start(SydeTo.Global.AppPath + "\\fsAdvEditor.exe", "\"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit plus a network path refusal, running zaldaTo.exe with the verb
        /// "upload".
        /// </summary>
        private void Upload()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            // A ProjectFolder starting with two backslashes, for example \\host\share\_fsproj_1,
            // is a UNC path and is refused with msgNetZip.
            if (SydeTo.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "msgNetZip", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue uploading?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            // zaldaTo.exe takes the verb, then the quoted temp folder, then the quoted project
            // file; every publish action below uses this order.
            SydeTo.frmExecCmd.Start(cmd, "upload \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, with the verb "compress".
        /// </summary>
        private void Compress()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue compressing?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            // Verb "compress".
            SydeTo.frmExecCmd.Start(cmd, "compress \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, but it asks Yes/No, writes metadata into the project first, and
        /// opens index.html from the temp folder in fsPreviewer.exe.
        /// </summary>
        private void Preview()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }

                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                // The confirmation text comes from the language resources, with an English
                // fallback.
                DialogResult result = MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgContinuePreview", "Continue previewing?"), SydeTo.Global.MsgTitle, MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            // The title and document properties are saved into the project before the previewer
            // reads it.
            WriteAbstractAndSave();

            // A missing previewer removes the temp folder and reports the failure.
            if (File.Exists(SydeTo.Global.AppPath + "\\fsPreviewer.exe") == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show("Preview failed! Cannot find \"fsPreviewer.exe\"!", SydeTo.Global.MsgTitle);
                return;
            }

            // Arguments are the quoted index.html inside the temp folder and then the quoted
            // project file.
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
            psi.FileName = SydeTo.Global.AppPath + "\\fsPreviewer.exe";
            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            // The temp folder is not deleted in this method, since the previewer is given a file
            // inside it.
            psi.Arguments = "\"" + SydeTo.Global.ProjectFolder + "\\index.html\" \"" + SydeTo.Global.SingleProjectFile + "\"";
            try
            {
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
                {
                    // A zero timeout returns at once, so PowerPoint doesn't wait for the
                    // previewer; a failed launch is ignored by the empty catch.
                    p.WaitForExit(0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the configuration dialog for this presentation's project. Unlike Edit it needs no
        /// recording: a missing project file makes InitProjectFolder create a new one.
        /// </summary>
        private void Configure()
        {
            if (! SetProjectPath())
                return;

            bool bContinue = false;
            // True only when the project file doesn't exist yet.
            bool bNeedProject = (File.Exists(SydeTo.Global.SingleProjectFile) ? false : true);
            if (SydeTo.Global.InitProjectFolder(bNeedProject, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue opening configure?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            SydeTo.frmConfig frm = new SydeTo.frmConfig();
            frm.ShowDialog();

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Flash export: same sequence as Edit, plus two refusals. GetFreeTag returning 1 refuses
        /// the export, and so does any index entry longer than 780000.
        /// </summary>
        private void Publish2Flash()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            // GetFreeTag returning 1 gives the msgExpired refusal.
            if (SydeTo.FsApi.GetFreeTag(SydeTo.Global.SingleProjectFile) == 1)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmSWF", "msgExpired", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to Flash format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            // Each entry's length is the next entry's position minus its own; the last entry runs
            // to Duration. Positions 0, 500000 and 1400000 with Duration 1500000 give lengths
            // 500000, 900000 and 100000, so index 1 is refused.
            int nIdxLen;
            for (int i = 0; i < SydeTo.Global.Fsp.IndexList.Count; i++)
            {
                if (i == SydeTo.Global.Fsp.IndexList.Count - 1)
                    nIdxLen = SydeTo.Global.Fsp.Duration - SydeTo.Global.Fsp.IndexList[i].Pos;
                else
                    nIdxLen = SydeTo.Global.Fsp.IndexList[i + 1].Pos - SydeTo.Global.Fsp.IndexList[i].Pos;

                // The first entry over the limit stops the export and names its index.
                if (nIdxLen > 780000)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    MessageBox.Show("Index " + i.ToString() + " is too long to convert!", SydeTo.Global.MsgTitle);
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "fs2swf \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit. CheckExpireDate returning -1 refuses the export; otherwise the
        /// verb is "fs2wmv".
        /// </summary>
        private void Publish2WMV()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            // Expiry is checked after the project checks, so an empty project reports no media
            // first.
            if (SydeTo.Register.CheckExpireDate() == -1)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmWMV", "msgExpired", ""));
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to WMV format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "fs2wmv \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }
        /// <summary>
        /// Same sequence as Edit, with a licence check and a size estimate that can refuse the
        /// export before zaldaTo.exe runs "fs2mp4".
        /// </summary>
        private void Publish2MP4()
        {
            if (!SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            // Refused only when CheckExpireDate is -1 and RegMp4 is false; either one alone lets
            // it through.
            if (SydeTo.Register.CheckExpireDate() == -1 && SydeTo.Global.RegMp4 == false)
            { 
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmRegMp4", "msgExpired", ""));
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }

            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to MP4 format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }

            }

            // All size values are Int32, and the divisions below are integer divisions.
            Int32 nDuration = 0, nScrnWidth = 0, nScrnHeight = 0, nMaxReleSize = 0, nRemindedSize = 0;

            nDuration = SydeTo.FsApi.GetLength(SydeTo.Global.SingleProjectFile);
            SydeTo.FsApi.GetFileHeaderDim(SydeTo.Global.SingleProjectFile, ref nScrnWidth, ref nScrnHeight);
            // The cast applies to the constant only, giving 1932735283, which is divided by the
            // duration and then multiplied by 8. A duration of 600000 gives 3221 * 8 = 25768.
            nMaxReleSize = (Int32)(1.8 * 1024 * 1024 * 1024) / nDuration * 8;
            nRemindedSize = (Int32)(0.00153 * nScrnWidth * nScrnHeight);

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(SydeTo.Global.SingleProjectFile);

            // An estimate from the file size: a 314572800-byte file over 600000 gives 524 * 8 =
            // 4192.
            int nEstimateMp4File = Convert.ToInt32(fileInfo.Length / (nDuration) * 8);
            nRemindedSize = Math.Min(nRemindedSize, nEstimateMp4File * 5);

            // Continuing the example at 1920 by 1080, 0.00153 * 2073600 truncates to 3172, and the
            // minimum with 4192 * 5 = 20960 stays 3172. That is below 25768, so the export
            // proceeds; a larger result is refused with msgMp4TooBig.
            if (nRemindedSize > nMaxReleSize)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmExportMp4", "msgMp4TooBig", ""), SydeTo.Global.MsgTitle);
                return;
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "fs2mp4 \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, with the verb "fs2bin".
        /// </summary>
        private void Publish2Bin()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to Web format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            // Verb "fs2bin".
            SydeTo.frmExecCmd.Start(cmd, "fs2bin \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, with the verb "fs2mp3".
        /// </summary>
        private void Publish2Mp3()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to MP3 format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "fs2mp3 \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, with the verb "fs2ec7".
        /// </summary>
        private void Publish2DalvoTro7()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to DalvoTro7 format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            // Verb "fs2ec7".
            SydeTo.frmExecCmd.Start(cmd, "fs2ec7 \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Upload, including the UNC refusal, with the verb "fs2scorm".
        /// </summary>
        private void Publish2Scorm()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            // Same two-backslash test as Upload.
            if (SydeTo.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "msgNetZip", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to SCORM 1.2 format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "fs2scorm \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Upload, including the UNC refusal, with the verb "fs2zip".
        /// </summary>
        private void Publish2Zip()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            if (SydeTo.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "msgNetZip", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to Zip file?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "fs2zip \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }
        /// <summary>
        /// Same sequence as Edit, with the verb "fs2RemoveVideo".
        /// </summary>
        private void Publish2RemoveCameraVideo()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue publishing to Remove Camera Video format?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string Cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(Cmd, "fs2RemoveVideo \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Upload, with an extra length warning before zaldaTo.exe runs
        /// "ytupload".
        /// </summary>
        private void YtUpload()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            if (SydeTo.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "msgNetZip", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue uploading to YouTube?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            // The warning appears only while alertYtLimit is "1".
            string alert = SydeTo.FsRegistry.GetSetting("configure", "alertYtLimit", "1");
            if (alert == "1")
            {
                int nSldLen = SydeTo.FsApi.GetLength(SydeTo.Global.SingleProjectFile);
                if (nSldLen >= 15 * 60000)
                {
                    bool bChkBoxChecked = false;
                    // Minutes are rounded up for the message: 930000 gives 15.5, shown as 16.
                    int nLen = (int)System.Math.Ceiling((double)nSldLen / (double)60000);
                    DialogResult drt = SydeTo.frmMsgBox.ShowEx(SydeTo.Lang.GetResource("frmYtUpload", "msg15MinLimit2", "").Replace("%s", nLen.ToString()), ref bChkBoxChecked, MessageBoxButtons.YesNo, SydeTo.Global.MsgTitle, SydeTo.Lang.GetResource("frmYtUpload", "msgIKnown", ""), false, true, null, SydeTo.Lang.GetResource("frmYtUpload", "msgContinueUpload", ""), SydeTo.Lang.GetResource("frmCommon", "btnCancel", ""));
                    // No cleans up and returns. Yes with the box ticked stores alertYtLimit "0";
                    // ticking the box and answering No stores nothing.
                    if (drt == DialogResult.No)
                    {
                        if (SydeTo.Global.ProjectFolder != "")
                        {
                            SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                        }
                        return;
                    }
                    else if (bChkBoxChecked == true)
                    {
                        SydeTo.FsRegistry.SaveSetting("configure", "alertYtLimit", "0");
                    }
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "ytupload \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Refreshes the screen information for hRecMonitor before the dialog opens, so the dialog
        /// starts from current values.
        /// </summary>
        private void ChangeRes()
        {
            // Updates SydeTo.Global.ScrnInfo, which GetChangeResVisible also reads.
            SydeTo.Global.GetScrnInfo(SydeTo.Global.hRecMonitor);

            SydeTo.frmChangeRes frm = new SydeTo.frmChangeRes();
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the device dialog in the single-monitor layout. A new project is requested unless
        /// the project file exists and is non-empty.
        /// </summary>
        private void ConfigDevice()
        {
            if (! SetProjectPath())
                return;

            bool bContinue = false;
            // True unless the file exists and IsEmptyProject returns 0.
            bool bNeedProject = (File.Exists(SydeTo.Global.SingleProjectFile) && (SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) == 0) ? false : true);
            if (SydeTo.Global.InitProjectFolder(bNeedProject, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue opening configure?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            // The single-monitor layout is always requested from here.
            SydeTo.frmDevice frm = new SydeTo.frmDevice(SydeTo.frmDevice.LayoutType.SingleMonitor);
            frm.ShowDialog();

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same pattern as ConfigDevice, opening frmConfigTemplate instead.
        /// </summary>
        private void ConfigTemplate()
        {
            if (! SetProjectPath())
                return;

            bool bContinue = false;
            bool bNeedProject = (File.Exists(SydeTo.Global.SingleProjectFile) && (SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) == 0) ? false : true);
            if (SydeTo.Global.InitProjectFolder(bNeedProject, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue opening template settings?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            SydeTo.frmConfigTemplate frm = new SydeTo.frmConfigTemplate();
            frm.ShowDialog();

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }

        /// <summary>
        /// Same sequence as Edit, with the verb "music".
        /// </summary>
        private void ConfigMusic()
        {
            if (! SetProjectPath())
                return;

            if (File.Exists(SydeTo.Global.SingleProjectFile) == false || SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) != 0)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgNoMedia", ""), SydeTo.Global.MsgTitle);
                return;
            }

            bool bContinue = false;
            if (SydeTo.Global.InitProjectFolder(false, ref bContinue) == false)
            {
                if (SydeTo.Global.ProjectFolder != "")
                {
                    SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                }
                return;
            }
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue opening background music settings?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    if (SydeTo.Global.ProjectFolder != "")
                    {
                        SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
                    }
                    return;
                }
            }

            string cmd = SydeTo.Global.AppPath + "\\zaldaTo.exe";
            SydeTo.frmExecCmd.Start(cmd, "music \"" + SydeTo.Global.ProjectFolder + "\" \"" + SydeTo.Global.SingleProjectFile + "\"");

            if (SydeTo.Global.ProjectFolder != "")
            {
                SydeTo.Global.FsDeleteFolder(SydeTo.Global.ProjectFolder);
            }
        }
        /// <summary>
        /// When RegisterTest returns false, register.exe runs and this waits for it; otherwise the
        /// registration form is shown. ExpireDate is read again either way, and 9999 clears
        /// IsExpired.
        /// </summary>
        private void RegisterSydeTo()
        {
            // The third argument asks ShExecAndWait to wait, so the expiry check below sees the
            // result.
            if (SydeTo.Register.RegisterTest() == false)
                SydeTo.Global.ShExecAndWait(SydeTo.Global.AppPath + "\\register.exe", "register", true);
            else
            {
                SydeTo.frmRegister frm = new SydeTo.frmRegister();
                frm.ShowDialog();
            }
            // IsExpired is only ever cleared here, never set.
            ExpireDate = SydeTo.Register.CheckExpireDate();
            if (ExpireDate == 9999)
            {
                SydeTo.Global.IsExpired = false;
            }
        }

        /// <summary>
        /// Opens the help index through the shell's default handler.
        /// </summary>
        private void Help()
        {
            System.Diagnostics.Process.Start(SydeTo.Global.AppPath + "\\help\\index.html");
        }

        private void About()
        {
            SydeTo.frmAbout frm = new SydeTo.frmAbout();
            frm.ShowDialog();
        }

        /// <summary>
        /// Recording setup, run once per show by the one-shot timer. It checks for marked as final
        /// and for another active recording, then runs BeforeRecord and StartPowerPointRecord.
        /// Every failure path hides the masks, restores the Saved flag and, for a manual record,
        /// exits the show.
        /// </summary>
        private void tmrPrepareAndRecord_Tick(object sender, EventArgs e)
        {
            tmrPrepareAndRecord.Enabled = false;
            // Stops SlideShowNextSlide from arming the timer again during this show.
            InitSlideFinished = true; // For every instance

            if (IsManualRecord && frmTopmostObj != null)
            {
                frmTopmostObj.Close();
                frmTopmostObj = null;
            }

            // true means the show window is activated for the test.
            if (IsSldMarkedAsFinal(true))
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmPPT", "msgMarkAsFinal", "Please check whether this presentation is marked as final. If it is, remove Mark as Final from it!"), SydeTo.Global.MsgTitle);
                
                // for 2010 and later ribben is disabled in overlay mode
                PptApp.ActivePresentation.Saved = PresSaved;
                return;
            }

            // The SydeTo token's project value; empty means SydeTo has none.
            string strCmdLine = SydeTo.FsRegistry.GetSetting("tokens\\SydeTo", "project", "");

            // Recording is refused when SydeTo holds a project and is touching, or when the
            // PowerPoint token says recording and PowerPoint is touching.
            if ((strCmdLine != "" && SydeTo.Global.IsAppTouching("SydeTo")) || (SydeTo.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1" && SydeTo.Global.IsAppTouching("PowerPoint")))
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "reEntryDll", ""), SydeTo.Global.MsgTitle);
                if (IsManualRecord)
                    DoSlideShowExit();

                // Hide frmMask
                if (SydeTo.Global.frmMaskObj[0].Visible)
                {
                    SydeTo.Global.frmMaskObj[0].Hide();
                }
                if (SydeTo.Global.frmMaskObj[1].Visible)
                {
                    SydeTo.Global.frmMaskObj[1].Hide();
                }

                // for 2010 and later ribben is disabled in overlay mode
                PptApp.ActivePresentation.Saved = PresSaved;
            }
            else if (BeforeRecord())
            {
                if (StartPowerPointRecord())
                {
                    // The status form appears only when chkShowRecStatus is "1"; an old instance
                    // is closed before a new one is created.
                    if (SydeTo.FsRegistry.GetSetting("configure", "chkShowRecStatus", "0") == "1")
                    {
                        if (frmRecStatusObj != null)
                        {
                            frmRecStatusObj.Close();
                        }
                        frmRecStatusObj = new SymeRex.frmRecStatus();
                        frmRecStatusObj.Show();
                    }

                    // Gives focus back to the show window after the forms above were shown.
                    PresWn.Activate();
                }
                else
                {
                    // The show is exited only for a manual record that is still running.
                    if (IsManualRecord && IsSlideShowRunning())
                        DoSlideShowExit();

                    // Hide frmMask
                    if (SydeTo.Global.frmMaskObj[0].Visible)
                    {
                        SydeTo.Global.frmMaskObj[0].Hide();
                    }
                    if (SydeTo.Global.frmMaskObj[1].Visible)
                    {
                        SydeTo.Global.frmMaskObj[1].Hide();
                    }

                    // for 2010 and later ribben is disabled in overlay mode
                    PptApp.ActivePresentation.Saved = PresSaved;
                }
            }
            else
            {
                if (IsManualRecord)
                    DoSlideShowExit();

                // Hide frmMask
                if (SydeTo.Global.frmMaskObj[0].Visible)
                {
                    SydeTo.Global.frmMaskObj[0].Hide();
                }
                if (SydeTo.Global.frmMaskObj[1].Visible)
                {
                    SydeTo.Global.frmMaskObj[1].Hide();
                }

                // for 2010 and later ribben is disabled in overlay mode
                PptApp.ActivePresentation.Saved = PresSaved;
            }
        }
        /// <summary>
        /// Exits the running show of the active presentation and shows any error with the method
        /// name as caption.
        /// </summary>
        private void DoSlideShowExit()
        {
            try
            {
                PptApp.ActivePresentation.SlideShowSettings.Run().View.Exit();
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message, "DoSlideShowExit");
            }
        }
        /// <summary>
        /// Runs the pre-recording checks in order and returns false at the first that fails:
        /// project path, drive type (only for a new project), media size, editor activity, encoder
        /// start, project folder, confirmation. Before asking for confirmation it sets
        /// m_bHasRecord, and PresCtrl is captured only on success.
        /// </summary>
        private bool BeforeRecord()
        {
            if (! SetProjectPath())
                return false;

            // A new project is needed unless the file exists and IsEmptyProject returns 0.
            bool bNeedProject = (File.Exists(SydeTo.Global.SingleProjectFile) && SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) == 0 ? false : true);
            if (bNeedProject == true)
            {
                // The drive check runs only when a new project will be created.
                if (SydeTo.Global.CheckDriveType_DalvadexSpecialForMacVer(SydeTo.Global.SingleProjectFile) == false)
                {
                    return false;
                }
            }

            // Called with a second argument of 0 for the project file.
            if (SydeTo.Global.CheckMediaSize(SydeTo.Global.SingleProjectFile, 0) == false)
            {
                return false;
            }

            if (IsEditorTouching())
            {
                return false;
            }

            // The encoder is set up from the show window's left and top and its handle, so PresWn
            // must be set by SlideShowBegin.
            if (SydeTo.Global.InitEncoder(PresWn.Left, PresWn.Top, (IntPtr)PresWn.HWND) == false)
            {
                return false;
            }

            bool bContinue = false;
            // A failure here also hides the masks, which the earlier checks don't do.
            if (SydeTo.Global.InitProjectFolder(bNeedProject, ref bContinue) == false)
            {
                // Hide frmMask
                if (SydeTo.Global.frmMaskObj[0].Visible) 
                {
                    SydeTo.Global.frmMaskObj[0].Hide();
                }
                if (SydeTo.Global.frmMaskObj[1].Visible)
                {
                    SydeTo.Global.frmMaskObj[1].Hide();
                }
                return false;
            }

            // Check if recording has already exist
            m_bHasRecord = (File.Exists(SydeTo.Global.SingleProjectFile) && SydeTo.FsApi.IsEmptyProject(SydeTo.Global.SingleProjectFile) == 0 ? true : false);

            // A Cancel answer returns false after m_bHasRecord has already been updated.
            if (bContinue == true)
            {
                DialogResult result = MessageBox.Show("Continue Recording?", SydeTo.Global.MsgTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }

            // Captured last, so only a fully checked presentation becomes the recording target.
            PresCtrl = PptApp.ActivePresentation;

            return true;
        }

        /// <summary>
        /// Starts the hook and the encoder and creates the first index entry. On success it returns
        /// true with IsRecording set; on any failure it undoes the hook and the masks and returns
        /// false.
        /// </summary>
        private bool StartPowerPointRecord()
        {
            SydeTo.frmStatus frmStatusObj = new SydeTo.frmStatus(SydeTo.Lang.GetResource("frmCommon", "msgPrepareRecord", ""));
            frmStatusObj.Show();
            frmStatusObj.Refresh();
            try
            {
                // A return value of 0 means the hook could not start, and the re-entry message is
                // shown.
                int PtHook = SydeTo.Global.StartHook((IntPtr)PptApp.HWND);
                if (PtHook == 0)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                    MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "reEntryDll", ""), SydeTo.Global.MsgTitle);

                    // Hide frmMask
                    if (SydeTo.Global.frmMaskObj[0].Visible)
                    {
                        SydeTo.Global.frmMaskObj[0].Hide();
                    }
                    if (SydeTo.Global.frmMaskObj[1].Visible)
                    {
                        SydeTo.Global.frmMaskObj[1].Hide();
                    }
                    return false;
                }

                // chkSkipPres chooses whether quick slide changes are merged in
                // SlideShowNextSlide.
                if (SydeTo.FsRegistry.GetSetting("configure", "chkSkipPres", "0") == "1")
                {
                    DoSkipIndex = true;
                }
                else
                {
                    DoSkipIndex = false;
                }
                // Same transition adjustment as the preview branch, applied to PresCtrl.
                for (int k = 1; k <= PresCtrl.Slides.Count; k++)
                {
                    if (PresCtrl.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectNone)
                    {
                        try
                        {
                            PresCtrl.Slides[k].SlideShowTransition.EntryEffect = Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectAppear;
                        }
                        catch
                        {
                        }
                    }
                    if (PresCtrl.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectNone ||
                        PresCtrl.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectAppear ||
                        PresCtrl.Slides[k].SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut)
                    {
                        try
                        {
                            if (m_nPowerPointMajorVer > 12)     // for 2010/2013
                            {
                                PresCtrl.Slides[k].SlideShowTransition.Duration = 2;
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // The pointer starts as an arrow; with chkStartPen it starts as the pen in red,
                // 255 in packed form.
                CurrView = PresCtrl.SlideShowSettings.Run().View;
                CurrView.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerArrow;
                if (SydeTo.FsRegistry.GetSetting("configure", "chkStartPen", "0") == "1")
                {
                    CurrView.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                    CurrView.PointerColor.RGB = RgbToInt(255, 0, 0);
                }

                // Writes the per-project settings for this project file before encoding starts.
                SydeTo.FsRegistry.USaveProjSetting(SydeTo.Global.SingleProjectFile);

                // The starting slide and its title become the first index entry, and they also
                // feed the duplicate guard in SlideShowNextSlide.
                CurrSldIndex = CurrView.CurrentShowPosition;
                CurrSldTitle = GetSldTitle(CurrView.Slide, "Slide " + CurrSldIndex);

                int nSldPos = 0;
                // IsRecording is set before StartEncoder and reset if it fails, so slide events
                // during startup already see recording on.
                SydeTo.Global.IsRecording = true;
                if (!SydeTo.Global.StartEncoder(ref nSldPos, frmStatusObj, null))
                {
                    SydeTo.Global.IsRecording = false;
                    SydeTo.Global.StopHook((IntPtr)PptApp.HWND);
                    if (SydeTo.Global.frmMaskObj[0].Visible)
                    {
                        SydeTo.Global.frmMaskObj[0].Hide();
                    }
                    if (SydeTo.Global.frmMaskObj[1].Visible)
                    {
                        SydeTo.Global.frmMaskObj[1].Hide();
                    }
                    return false;
                }

                // Volume metering is attached to the PowerPoint main window.
                SydeTo.FsApi.SetVolumeMeter((IntPtr)PptApp.HWND);

                // The low-volume check runs only when enabled and when recording is not marked as
                // silent.
                if (SydeTo.FsRegistry.GetSetting("configure", "chkLowVolDetect", "1") == "1" && SydeTo.Global.bRecordingWithSilent == false)
                {
                    tmrLowVolTest.Enabled = true;
                }

                // Setting the last change 3000 ms in the past puts the first slide change beyond
                // the 2000 ms window, so it is never merged into the first entry.
                tSkipIndex = System.Environment.TickCount - 3000;
                SydeTo.FspIndex idx0 = new SydeTo.FspIndex(CurrSldTitle, nSldPos, System.DateTime.Now.ToString(), "", "");
                SydeTo.Global.Fsp.IndexList.Add(idx0);

                return true;
            }
            catch (System.Exception ee)
            {
                // Any exception stops the hook and closes the status form before reporting.
                SydeTo.Global.StopHook((IntPtr)PptApp.HWND);
                if (frmStatusObj != null)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                }
                MessageBox.Show(ee.Message, "StartPowerPointRecord()");
                return false;
            }
        }

        /// <summary>
        /// Stops the low-volume timer and exits the tracked show; CurrView must be set.
        /// </summary>
        private void F12Stop()
        {
            tmrLowVolTest.Enabled = false;
            CurrView.Exit();
        }

        /// <summary>
        /// Sends uMsg with zero parameters to the receiver window, only while the pointer is the
        /// pen.
        /// </summary>
        private void SendPenOp(uint uMsg)
        {
            if (CurrView.PointerType == Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen)
            {
                IntPtr hWndRecv = FindSydeToWindow();
                if (hWndRecv != IntPtr.Zero)
                {
                    SydeTo.WinApi.SendMessage(hWndRecv, uMsg, (IntPtr)0, (IntPtr)0);
                }
            }
        }

        /// <summary>
        /// Appends one index entry per slide with position -1. Each uses the title placeholder text
        /// or "Slide n"; unlike GetSldTitle, it strips no control characters and does no fallback
        /// search.
        /// </summary>
        private void GetPptTitle()
        {
            string strTitle = "";

            Microsoft.Office.Interop.PowerPoint.Slide oSlide = null;
            for (int i = 1; i <= PptApp.ActivePresentation.Slides.Count; i++)
            {
                oSlide = PptApp.ActivePresentation.Slides[i];

                strTitle = "Slide " + i.ToString();
                // All three checks must pass before the title text is read.
                if (oSlide.Shapes.HasTitle == Office.MsoTriState.msoTrue)
                {
                    if (oSlide.Shapes.Title.HasTextFrame == Office.MsoTriState.msoTrue)
                    {
                        if (oSlide.Shapes.Title.TextFrame.HasText == Office.MsoTriState.msoTrue)
                        {
                            strTitle = oSlide.Shapes.Title.TextFrame.TextRange.Text;
                        }
                    }
                }
                // Position -1 marks entries not tied to a recording position.
                SydeTo.FspIndex idx = new SydeTo.FspIndex(strTitle, -1, DateTime.Now.ToString(), "", "");
                SydeTo.Global.Fsp.IndexList.Add(idx);
            }
        }

        /// <summary>
        /// Saves all slides as PNG images into a "slides" folder in the temp project folder, with a
        /// status form during the export. An error closes the form, shows the message and returns
        /// false.
        /// </summary>
        private bool SlideToPNG()
        {
            SydeTo.frmStatus frmStatusObj = null;
            try
            {
                SydeTo.Global.FsCreateFolder(SydeTo.Global.ProjectFolder + "\\slides", true);
                frmStatusObj = new SydeTo.frmStatus("Capturing slides ...");
                frmStatusObj.Show();
                frmStatusObj.Refresh();
                // msoFalse is the third SaveAs argument, for embedding fonts.
                PptApp.ActivePresentation.SaveAs(SydeTo.Global.ProjectFolder + "\\slides", Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsPNG, Office.MsoTriState.msoFalse);
                frmStatusObj.Close();
                frmStatusObj = null;
                return true;
            }
            catch (System.Exception e)
            {
                if (frmStatusObj != null)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                }
                MessageBox.Show("Capture slide error! (" + e.Message + ")", SydeTo.Global.MsgTitle);
                return false;
            }
        }

        /// <summary>
        /// Makes the project file the .ecm beside the saved presentation and picks a new temp
        /// folder. A legacy .fsp project folder is first offered for conversion. Returns false when
        /// the presentation is unsaved, when the user declines, or when the conversion leaves no
        /// .ecm.
        /// </summary>
        private bool SetProjectPath()
        {
            string activepres = PptApp.ActivePresentation.FullName;
            // An unsaved presentation has no file on disk, so the user is asked to save it first.
            if (File.Exists(activepres) == false)
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "savePpt", ""), SydeTo.Global.MsgTitle);
                return false;
            }

            // Both paths share the presentation's name: C:\decks\talk.pptx gives C:\decks\talk.fsp
            // and C:\decks\talk.ecm.
            string fsp_path = Path.ChangeExtension(activepres, "fsp");
            string ecm_path = Path.ChangeExtension(activepres, "ecm");
            // Conversion is offered only when the .fsp folder holds both project.fsp and media.fs
            // and no .ecm exists yet.
            if (Directory.Exists(fsp_path) == true && File.Exists(ecm_path) == false && File.Exists(fsp_path + "\\project.fsp") == true && File.Exists(fsp_path + "\\media.fs") == true)
            {
                DialogResult response = MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "msgNeedToUpgrade", ""), "Version Incompatible", MessageBoxButtons.YesNo);
                if (response == DialogResult.Yes)
                {
                    // State 1 runs fsECT.exe on the folder and checks again; a remaining 1 aborts.
                    // State -1 aborts with an error, and any other value goes straight to
                    // conversion.
                    int ect = SydeTo.FsApi.GetECTState(fsp_path + "\\media.fs");

                    if (ect == 1)
                    {
                        SydeTo.frmExecCmd.Start(SydeTo.Global.AppPath + "\\fsECT.exe", "\"" + fsp_path + "\"");

                        if (SydeTo.FsApi.GetECTState(fsp_path + "\\media.fs") == 1)
                        {
                            return false;
                        }
                    }

                    else if (ect == -1)
                    {
                        MessageBox.Show("Failed to get encryption state! (open file error)", SydeTo.Global.MsgTitle);
                        return false;
                    }

                    // fsFmtCvt.exe receives the .fsp folder, the .ecm target and the mode "fsp".
                    SydeTo.frmExecCmd.Start(SydeTo.Global.AppPath + "\\fsFmtCvt.exe", "\"" + fsp_path + "\" \"" + ecm_path + "\" fsp");
                }
                else
                {
                    return false;
                }

                // Whether conversion worked is judged only by the .ecm file now existing.
                if (File.Exists(ecm_path) == false)
                {
                    return false;
                }
            }

            // These globals are what every later action reads.
            SydeTo.Global.SingleProjectFile = ecm_path;
            SydeTo.Global.SingleProjectFolder = Path.GetDirectoryName(SydeTo.Global.SingleProjectFile);
            // Called before the new temp folder is chosen below.
            SydeTo.Global.RestoreIfBakExists(SydeTo.Global.SingleProjectFile, SydeTo.Global.ProjectFolder);

            // Takes the first _fsproj_N under the temp path that doesn't exist. If _fsproj_1 and
            // _fsproj_2 are present, C:\Temp\_fsproj_3 is created.
            int i = 1;

            do
            {
                SydeTo.Global.ProjectFolder = Path.GetTempPath() + "_fsproj_" + i.ToString();
                i++;
            }
            while (Directory.Exists(SydeTo.Global.ProjectFolder) == true);

            Directory.CreateDirectory(SydeTo.Global.ProjectFolder);

            return true;
        }

        /// <summary>
        /// Returns true, after a message, when the touchTime stored under configure is less than 10
        /// seconds old. A missing value, an unparsable value or a time in the future gives false.
        /// </summary>
        private bool IsEditorTouching()
        {
            string strTime = SydeTo.FsRegistry.GetSetting("configure", "touchTime", "");    // Do not initial here, because "configure" are to put property's value
            // A missing value is replaced by a time 10 seconds ago, which gives a difference of 10
            // and so counts as not touching.
            if (strTime == "")
            {
                System.DateTime now = System.DateTime.Now;
                System.DateTime dt = now.AddSeconds(-10);
                strTime = dt.ToString("yyyy/M/d HH:mm:ss");
            }

            DateTime lastTouch = new DateTime();
            // The stored text is parsed with the current culture; failure means not touching.
            if (DateTime.TryParse(strTime, out lastTouch) == false)
                return false;

            // Whole seconds, truncated: a touch 4.7 seconds ago gives 4.
            int nDiff = (int)DateTime.Now.Subtract(lastTouch).TotalSeconds;
            if (nDiff < 0)
                return false;

            // 0 to 9 seconds counts as editing in progress and blocks recording.
            if (nDiff < 10)
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmCommon", "msgEditing", ""), SydeTo.Global.MsgTitle);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the receiver window by class name "SydeToWin", and falls back to a window with
        /// that title.
        /// </summary>
        private IntPtr FindSydeToWindow()
        {
            IntPtr hWndRecv = SydeTo.WinApi.FindWindow("SydeToWin", null);
            if (hWndRecv == IntPtr.Zero)
            {
                hWndRecv = SydeTo.WinApi.FindWindow(null, "SydeToWin");
            }
            return hWndRecv;
        }

        /// <summary>
        /// Sends a string to the receiver window with WM_COPYDATA. The text is copied into
        /// unmanaged memory and freed after SendMessage returns, which it does only once the
        /// receiver has handled it.
        /// </summary>
        private void SendEventToSydeTo(IntPtr hWndRecv, string slideTitle)
        {
            SydeTo.COPYDATASTRUCT cdData;
            cdData = new SydeTo.COPYDATASTRUCT();
            // The message is tagged with dwData 3.
            cdData.dwData = (IntPtr)3;
            // The byte count of UTF-16 text without a terminator: "Intro" gives 10.
            cdData.cbData = Encoding.Unicode.GetBytes(slideTitle).Length;
            cdData.lpData = (IntPtr)Marshal.StringToHGlobalUni(slideTitle);
            // SendMessage is synchronous, so the buffer stays valid until the receiver has read
            // it.
            SydeTo.WinApi.SendMessage(hWndRecv, SydeTo.WinApi.WM_COPYDATA, (IntPtr)0, ref cdData);
            // Freed straight after, since the receiver is finished with it.
            Marshal.FreeHGlobal((IntPtr)cdData.lpData);
        }

        /// <summary>
        /// Appends one UTF-8 line to a fixed log file. Every error, including a missing folder, is
        /// swallowed, so logging never interrupts an event handler.
        /// </summary>
        public void LogAppend(string buf)
        {
            try
            {
                // true opens in append mode.
                TextWriter tw = new StreamWriter("c:\\temp\\sydeto.txt", true, Encoding.UTF8);
                tw.WriteLine(buf);
                tw.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns a built-in document property by name, such as "author". A missing or unreadable
        /// property gives "".
        /// </summary>
        private string GetSldAbstract(string item)
        {
            try
            {
                return PptApp.ActivePresentation.BuiltInDocumentProperties[item].value;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the slide title text with control characters stripped, or the given fallback. If
        /// the title placeholder yields nothing, shapes in the top 20% of the master height with a
        /// font over 20 are tried, and the last match wins. Errors keep whatever was found so far.
        /// </summary>
        private string GetSldTitle(Microsoft.Office.Interop.PowerPoint.Slide slide, string title)
        {
            string strTitle = title;
            try
            {
                if (slide.Shapes.HasTitle == Office.MsoTriState.msoTrue)
                {
                    if (slide.Shapes.Title.HasTextFrame == Office.MsoTriState.msoTrue)
                    {
                        if (slide.Shapes.Title.TextFrame.HasText == Office.MsoTriState.msoTrue)
                        {
                            strTitle = slide.Shapes.Title.TextFrame.TextRange.Text;
                            strTitle = RemoveCtrlChar(strTitle);
                        }
                    }
                }
                // Title text that differs from the fallback is returned at once. Text identical to
                // the fallback falls through to the shape scan.
                if (strTitle != title)
                {
                    return strTitle;
                }

                // Shapes are 1-based; every text shape is checked, so a later match replaces an
                // earlier one.
                for (int i = 1; i <= slide.Shapes.Count; i++)
                {
                    if (slide.Shapes[i].HasTextFrame == Office.MsoTriState.msoTrue && slide.Shapes[i].TextFrame.HasText == Office.MsoTriState.msoTrue)
                    {
                        // With a master height of 540, a shape whose top is at 80 gives 0.148, and
                        // with size 28 it qualifies; a top at 120 gives 0.222 and does not.
                        if (slide.Shapes[i].TextFrame.TextRange.BoundTop / slide.Master.Height < 0.2 && slide.Shapes[i].TextFrame.TextRange.Font.Size > 20)
                        {
                            strTitle = slide.Shapes[i].TextFrame.TextRange.Text;
                            strTitle = RemoveCtrlChar(strTitle);
                        }
                    }
                }
            }
            catch
            {
            }
            return strTitle;
        }

        /// <summary>
        /// Drops every character for which Char.IsControl is true: "Line1\rLine2" becomes
        /// "Line1Line2". null is returned as null.
        /// </summary>
        private string RemoveCtrlChar(string inString)
        {
            if (inString == null)
                return null;
            string newString = "";
            char ch;
            for (int i = 0; i < inString.Length; i++)
            {
                ch = inString[i];
                // Remove the character if it is a control character...
                if (!Char.IsControl(ch))
                {
                    // Builds the result by appending one character at a time.
                    newString = newString + ch;
                }
            }
            return newString;
        }
        #endregion

        #region RibbonX Callbacks

        /// <summary>
        /// Command-bar click handlers for the older menu UI; each one calls the same action as the
        /// matching ribbon id in NotesButton.
        /// </summary>
        void m_ctlBtnRec_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Record();
        }

        void m_menuEdit_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Edit();
        }

        void m_menuExport_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Upload();
        }
        void m_menuCompress_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Compress();
        }

        void m_menuPreview_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Preview();
        }

        void m_menuConfigure_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Configure();
        }

        void m_menuPublish2WMV_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Publish2WMV();
        }

        void m_menuPublish2MP4_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Publish2MP4();
        }
        void m_menuPublish2MP3_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Publish2Mp3();
        }

        void m_menuPublish2DalvoTro7_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Publish2DalvoTro7();
        }
        void m_menuPublish2RemoveCameraVideo_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Publish2RemoveCameraVideo();
        }

        void m_menuAdvEdit_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            AdvEdit();
        }
        void m_menuChangeRes_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ChangeRes();
        }
        void m_menuCfgDevice_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ConfigDevice();
        }
        void m_menuYtUpload_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            YtUpload();
        }
        /// <summary>
        /// After registering, the register menu item is hidden when ExpireDate is 9999.
        /// </summary>
        void m_menuRegister_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            RegisterSydeTo();

            // Visible for every value other than 9999.
            m_menuRegister.Visible = (ExpireDate == 9999) ? false : true;
        }
        void m_menuHelp_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Help();
        }
        void m_menuAbout_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            About();
        }
        #endregion

        #region some data from DalvoTro
        /// <summary>
        /// Title of the last indexed slide. It is set at recording start and on each slide change,
        /// and it labels the next index entry.
        /// </summary>
        string CurrSldTitle = "";
        /// <summary>
        /// Show position of the last indexed slide; SlideShowNextSlide ignores a second event for
        /// it.
        /// </summary>
        int CurrSldIndex = 0;
        /// <summary>
        /// Position last sent to the receiver window in preview. It is reset to 0 at SlideShowEnd
        /// so the first slide is sent again next time.
        /// </summary>
        int SendSldIndex = 0;

        #region Fields
        /// <summary>
        /// Copied from chkSkipPres in StartPowerPointRecord.
        /// </summary>
        bool DoSkipIndex = false;
        /// <summary>
        /// Environment.TickCount of the last slide change, used for the 2000 ms merge window.
        /// </summary>
        int tSkipIndex = 0;
        /// <summary>
        /// Cleared on SlideShowBegin and set by the setup tick; while false, a slide change arms
        /// that tick.
        /// </summary>
        bool InitSlideFinished = false;
        /// <summary>
        /// Lets Record show the expiry reminder once; Record clears it.
        /// </summary>
        bool ShowExpire = false;
        /// <summary>
        /// Days value from CheckExpireDate, refreshed by RegisterSydeTo. 9999 hides the register
        /// controls, -1 triggers the trial prompt and the WMV and MP4 refusals, and 0 to 7 shows
        /// the reminder.
        /// </summary>
        int ExpireDate = 0;
        private SydeTo.frmRenew m_FrmRenew;

        #endregion
        #endregion

        #region Menu's declaration
        /// <summary>
        /// Controls of the command-bar menu used when no ribbon is loaded; they are paired with the
        /// click handlers above.
        /// </summary>
        Office.CommandBarButton m_ctlBtnRec;

        Office.CommandBarButton m_menuExport;

        Office.CommandBarButton m_menuEdit;
        Office.CommandBarButton m_menuPreview;
        Office.CommandBarButton m_menuCompress;
        Office.CommandBarButton m_menuConfigure;

        Office.CommandBarPopup m_PublishBarMenu;
        Office.CommandBarButton m_menuPublish2WMV;
        Office.CommandBarButton m_menuPublish2MP4;
        Office.CommandBarButton m_menuPublish2MP3;
        Office.CommandBarButton m_menuPublish2DalvoTro7;
        Office.CommandBarButton m_menuPublish2RemoveCameraVideo;

        Office.CommandBarPopup m_AdvBarMenu;
        Office.CommandBarButton m_menuAdvEdit;
        Office.CommandBarButton m_menuChangeRes;
        Office.CommandBarButton m_menuCfgDevice;
        Office.CommandBarButton m_menuYtUpload;
        Office.CommandBarButton m_menuRegister;
        Office.CommandBarButton m_menuHelp;
        Office.CommandBarButton m_menuAbout;
        #endregion

        #region Static functions
        /// <summary>
        /// Packs a color as R + G*256 + B*65536, the layout PointerColor.RGB uses. Yellow, for
        /// example, is 255 + 65280 = 65535, and the largest result, 16777215, fits in an int.
        /// </summary>
        private int RgbToInt(byte R, byte G, byte B)
        {
            // Each byte is widened to int before the multiplication, so nothing overflows.
            int color = R + (G * 256) + (B * 65536);
            return color;
        }
        #endregion
    }
}
