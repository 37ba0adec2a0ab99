using System;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;

namespace SydeToPPT
{
    public partial class Connect
    {
        /// <summary>
        ///     Implements the OnConnection method of the IDTExtensibility2 interface.
        ///     Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param term='application'>
        ///     Root object of the host application.
        /// </param>
        /// <param term='connectMode'>
        ///     Describes how the Add-in is being loaded.
        /// </param>
        /// <param term='addInInst'>
        ///     Object representing this Add-in.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            LogAppend("OnConnection");
            PptApp = (Microsoft.Office.Interop.PowerPoint.Application)application;
            m_nPowerPointMajorVer = Convert.ToInt32(PptApp.Version.Split('.')[0]);
            m_bOffice2007_Up = (m_nPowerPointMajorVer >= 12);

            // The recorder and the message hook work for the slide show through these hand-offs.
            SydeTo.Global.Recorder = "PPT";
            SydeTo.Global.F12Stop = F12Stop;
            SydeTo.Global.LMB_Drawing = LMB_Drawing;
            SydeTo.Global.SendPenOp = SendPenOp;
            SydeTo.Global.IsSlideShowRunning = IsSlideShowRunning;

            PptApp.PresentationClose += PptApp_PresentationClose;
            PptApp.PresentationOpen += PptApp_PresentationOpen;
            PptApp.WindowActivate += PptApp_WindowActivateEventHandler;
            PptApp.SlideShowBegin += PptApp_SlideShowBegin;
            PptApp.SlideShowNextSlide += PptApp_SlideShowNextSlide;
            PptApp.SlideShowEnd += PptApp_SlideShowEnd;

            tmrPrepareAndRecord = NewTimer(1000, tmrPrepareAndRecord_Tick);
            tmrSwitchPenColor = NewTimer(100, tmrSwitchPenColor_Tick);
            tmrLowVolTest = NewTimer(200, tmrLowVolTest_Tick);
            tmrTouch = NewTimer(20000, tmrTouch_Tick);
            tmrTouch.Enabled = true;

            ExpireDate = SydeTo.Register.CheckExpireDate();
            SydeTo.Global.IsExpired = (ExpireDate == -1);
            ShowExpire = true;
            SydeTo.Global.GetScrnInfo(SydeTo.Global.hRecMonitor);
            SydeTo.WinApi.SetThreadExecutionState(SydeTo.EXECUTION_STATE.ES_DISPLAY_REQUIRED | SydeTo.EXECUTION_STATE.ES_SYSTEM_REQUIRED | SydeTo.EXECUTION_STATE.ES_CONTINUOUS);

            // The hidden form asks for a licence renewal when its dates have passed, and closes.
            m_FrmRenew = new SydeTo.frmRenew();
            m_FrmRenew.Show();

            if (m_bOffice2007_Up)
            {
                m_qatPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\Office\\" + (m_nPowerPointMajorVer == 12 ? "PowerPoint.qat" : "PowerPoint.officeUI");
                SymeRex.AddIn.SetPowerPointQat(m_qatPath, m_nPowerPointMajorVer);
                return;
            }

            // Before 2007: a record button on the Standard bar and a menu on the menu bar.
            m_ctlBtnRec = SymeRex.AddIn.CreateAddInRecordButton(PptApp, connectMode, (Office.COMAddIn)addInInst);
            m_ctlBtnRec.Click += m_ctlBtnRec_Click;

            Office.CommandBarPopup menu = AddPopup(PptApp.CommandBars.ActiveMenuBar.Controls, SydeTo.Global.PRODUCT_NAME);
            m_menuEdit = AddButton(menu, "mnuEdit", m_menuEdit_Click);
            m_menuExport = AddButton(menu, "mnuUpload", m_menuExport_Click);
            m_menuCompress = AddButton(menu, "mnuCompress", m_menuCompress_Click);
            m_menuPreview = AddButton(menu, "mnuPreview", m_menuPreview_Click);
            m_menuConfigure = AddButton(menu, "mnuConfigure", m_menuConfigure_Click);
            m_PublishBarMenu = AddPopup(menu.CommandBar.Controls, SydeTo.Lang.GetResource("frmPPT", "mnuPublish", ""));
            m_menuPublish2WMV = AddButton(m_PublishBarMenu, "mnuWMV", m_menuPublish2WMV_Click);
            m_menuPublish2MP4 = AddButton(m_PublishBarMenu, "mnuMP4", m_menuPublish2MP4_Click);
            m_menuPublish2MP3 = AddButton(m_PublishBarMenu, "mnuAudio", m_menuPublish2MP3_Click);
            m_menuPublish2DalvoTro7 = AddButton(m_PublishBarMenu, "mnuDalvoTro7", m_menuPublish2DalvoTro7_Click);
            m_menuPublish2RemoveCameraVideo = AddButton(m_PublishBarMenu, "mnuRemoveCameraVideo", m_menuPublish2RemoveCameraVideo_Click);
            m_AdvBarMenu = AddPopup(menu.CommandBar.Controls, SydeTo.Lang.GetResource("frmPPT", "mnuAdvanced", ""));
            m_menuAdvEdit = AddButton(m_AdvBarMenu, "mnuAdvEdit", m_menuAdvEdit_Click);
            m_menuChangeRes = AddButton(m_AdvBarMenu, "mnuChangeRes", m_menuChangeRes_Click);
            m_menuCfgDevice = AddButton(m_AdvBarMenu, "mnuDevice", m_menuCfgDevice_Click);
            m_menuYtUpload = AddButton(m_AdvBarMenu, "mnuYtUpload", m_menuYtUpload_Click);
            m_menuRegister = AddButton(menu, "mnuRegister", m_menuRegister_Click);
            m_menuRegister.Visible = (ExpireDate == 9999) ? false : true;
            m_menuHelp = AddButton(menu, "mnuHelp", m_menuHelp_Click);
            m_menuAbout = AddButton(menu, "mnuAbout", m_menuAbout_Click);
        }

        private System.Windows.Forms.Timer NewTimer(int nInterval, EventHandler tick)
        {
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
            tmr.Interval = nInterval;
            tmr.Tick += tick;
            return tmr;
        }

        private Office.CommandBarPopup AddPopup(Office.CommandBarControls controls, string caption)
        {
            Office.CommandBarPopup popup = (Office.CommandBarPopup)controls.Add(Office.MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
            popup.Caption = caption;
            return popup;
        }

        private Office.CommandBarButton AddButton(Office.CommandBarPopup popup, string key, Office._CommandBarButtonEvents_ClickEventHandler click)
        {
            Office.CommandBarButton button = (Office.CommandBarButton)popup.CommandBar.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            button.Caption = SydeTo.Lang.GetResource("frmPPT", key, "");
            button.Click += click;
            return button;
        }
    }
}
