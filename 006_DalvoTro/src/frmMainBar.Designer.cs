using BasicUtility;


namespace DalvoTro
{
    partial class frmMainBar
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainBar));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmdRecord = new BasicUtility.ImageButton();
            this.cmdStop = new BasicUtility.ImageButton();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.lStatus = new System.Windows.Forms.Label();
            this.panelWave = new System.Windows.Forms.Panel();
            this.cmdAudio = new BasicUtility.ImageButton();
            this.cmdWebcam = new BasicUtility.ImageButton();
            this.cmdSelection = new BasicUtility.ImageButton();
            this.cmdDropDown = new BasicUtility.ImageButton();
            this.cmdWhiteBoard = new BasicUtility.ImageButton();
            this.cmdPen = new BasicUtility.ImageButton();
            this.cmdCut = new BasicUtility.ImageButton();
            this.LvMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbstract = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCompress = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAreaSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPublish = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMP4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWMV = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDalvoTro7 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveCameraVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdvEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangeRes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMusic = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuYtUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrLowVolTest = new System.Windows.Forms.Timer(this.components);
            this.tmrTouch = new System.Windows.Forms.Timer(this.components);
            this.Timer_RecStatus = new System.Windows.Forms.Timer(this.components);
            this.Timer_waveInTest = new System.Windows.Forms.Timer(this.components);
            this.tmrCheckCursor = new System.Windows.Forms.Timer(this.components);
            this.tmrFadeIn = new System.Windows.Forms.Timer(this.components);
            this.tmrFadeOut = new System.Windows.Forms.Timer(this.components);
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.LvMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.cmdRecord);
            this.flowLayoutPanel1.Controls.Add(this.cmdStop);
            this.flowLayoutPanel1.Controls.Add(this.panelStatus);
            this.flowLayoutPanel1.Controls.Add(this.cmdAudio);
            this.flowLayoutPanel1.Controls.Add(this.cmdWebcam);
            this.flowLayoutPanel1.Controls.Add(this.cmdSelection);
            this.flowLayoutPanel1.Controls.Add(this.cmdDropDown);
            this.flowLayoutPanel1.Controls.Add(this.cmdWhiteBoard);
            this.flowLayoutPanel1.Controls.Add(this.cmdPen);
            this.flowLayoutPanel1.Controls.Add(this.cmdCut);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(488, 24);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // cmdRecord
            // 
            this.cmdRecord.BmpDisable = null;
            this.cmdRecord.BmpHover = null;
            this.cmdRecord.BmpNormal = null;
            this.cmdRecord.BmpPress = null;
            this.cmdRecord.Location = new System.Drawing.Point(0, 0);
            this.cmdRecord.Margin = new System.Windows.Forms.Padding(0);
            this.cmdRecord.Name = "cmdRecord";
            this.cmdRecord.Size = new System.Drawing.Size(26, 24);
            this.cmdRecord.TabIndex = 0;
            this.cmdRecord.UseVisualStyleBackColor = true;
            this.cmdRecord.Click += new System.EventHandler(this.cmdRecord_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.BmpDisable = null;
            this.cmdStop.BmpHover = null;
            this.cmdStop.BmpNormal = null;
            this.cmdStop.BmpPress = null;
            this.cmdStop.Location = new System.Drawing.Point(26, 0);
            this.cmdStop.Margin = new System.Windows.Forms.Padding(0);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(26, 24);
            this.cmdStop.TabIndex = 1;
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // panelStatus
            // 
            this.panelStatus.BackColor = System.Drawing.Color.Black;
            this.panelStatus.Controls.Add(this.lStatus);
            this.panelStatus.Controls.Add(this.panelWave);
            this.panelStatus.Location = new System.Drawing.Point(52, 2);
            this.panelStatus.Margin = new System.Windows.Forms.Padding(0, 2, 1, 1);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(102, 20);
            this.panelStatus.TabIndex = 10;
            // 
            // lStatus
            // 
            this.lStatus.BackColor = System.Drawing.Color.Black;
            this.lStatus.ForeColor = System.Drawing.Color.Yellow;
            this.lStatus.Location = new System.Drawing.Point(0, 0);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(102, 16);
            this.lStatus.TabIndex = 2;
            this.lStatus.Text = "Project Name";
            this.lStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lStatus_MouseDown);
            this.lStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lStatus_MouseMove);
            this.lStatus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lStatus_MouseUp);
            // 
            // panelWave
            // 
            this.panelWave.BackColor = System.Drawing.Color.Black;
            this.panelWave.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelWave.Location = new System.Drawing.Point(0, 16);
            this.panelWave.Margin = new System.Windows.Forms.Padding(0);
            this.panelWave.MaximumSize = new System.Drawing.Size(102, 4);
            this.panelWave.Name = "panelWave";
            this.panelWave.Size = new System.Drawing.Size(102, 4);
            this.panelWave.TabIndex = 0;
            this.panelWave.Paint += new System.Windows.Forms.PaintEventHandler(this.panelWave_Paint);
            // 
            // cmdAudio
            // 
            this.cmdAudio.BmpDisable = null;
            this.cmdAudio.BmpHover = null;
            this.cmdAudio.BmpNormal = null;
            this.cmdAudio.BmpPress = null;
            this.cmdAudio.Location = new System.Drawing.Point(155, 0);
            this.cmdAudio.Margin = new System.Windows.Forms.Padding(0);
            this.cmdAudio.Name = "cmdAudio";
            this.cmdAudio.Size = new System.Drawing.Size(26, 24);
            this.cmdAudio.TabIndex = 3;
            this.cmdAudio.UseVisualStyleBackColor = true;
            this.cmdAudio.Click += new System.EventHandler(this.cmdAudio_Click);
            // 
            // cmdWebcam
            // 
            this.cmdWebcam.BmpDisable = null;
            this.cmdWebcam.BmpHover = null;
            this.cmdWebcam.BmpNormal = null;
            this.cmdWebcam.BmpPress = null;
            this.cmdWebcam.Location = new System.Drawing.Point(181, 0);
            this.cmdWebcam.Margin = new System.Windows.Forms.Padding(0);
            this.cmdWebcam.Name = "cmdWebcam";
            this.cmdWebcam.Size = new System.Drawing.Size(26, 24);
            this.cmdWebcam.TabIndex = 4;
            this.cmdWebcam.UseVisualStyleBackColor = true;
            this.cmdWebcam.Click += new System.EventHandler(this.cmdWebcam_Click);
            // 
            // cmdSelection
            // 
            this.cmdSelection.BmpDisable = null;
            this.cmdSelection.BmpHover = null;
            this.cmdSelection.BmpNormal = null;
            this.cmdSelection.BmpPress = null;
            this.cmdSelection.Location = new System.Drawing.Point(207, 0);
            this.cmdSelection.Margin = new System.Windows.Forms.Padding(0);
            this.cmdSelection.Name = "cmdSelection";
            this.cmdSelection.Size = new System.Drawing.Size(26, 24);
            this.cmdSelection.TabIndex = 5;
            this.cmdSelection.UseVisualStyleBackColor = true;
            this.cmdSelection.Click += new System.EventHandler(this.cmdSelection_Click);
            // 
            // cmdDropDown
            // 
            this.cmdDropDown.BmpDisable = null;
            this.cmdDropDown.BmpHover = null;
            this.cmdDropDown.BmpNormal = null;
            this.cmdDropDown.BmpPress = null;
            this.cmdDropDown.Location = new System.Drawing.Point(233, 0);
            this.cmdDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDropDown.Name = "cmdDropDown";
            this.cmdDropDown.Size = new System.Drawing.Size(23, 24);
            this.cmdDropDown.TabIndex = 6;
            this.cmdDropDown.UseVisualStyleBackColor = true;
            this.cmdDropDown.Click += new System.EventHandler(this.cmdDropDown_Click);
            // 
            // cmdWhiteBoard
            // 
            this.cmdWhiteBoard.BmpDisable = null;
            this.cmdWhiteBoard.BmpHover = null;
            this.cmdWhiteBoard.BmpNormal = null;
            this.cmdWhiteBoard.BmpPress = null;
            this.cmdWhiteBoard.Location = new System.Drawing.Point(256, 0);
            this.cmdWhiteBoard.Margin = new System.Windows.Forms.Padding(0);
            this.cmdWhiteBoard.Name = "cmdWhiteBoard";
            this.cmdWhiteBoard.Size = new System.Drawing.Size(26, 24);
            this.cmdWhiteBoard.TabIndex = 7;
            this.cmdWhiteBoard.UseVisualStyleBackColor = true;
            this.cmdWhiteBoard.Click += new System.EventHandler(this.cmdWhiteBoard_Click);
            // 
            // cmdPen
            // 
            this.cmdPen.BmpDisable = null;
            this.cmdPen.BmpHover = null;
            this.cmdPen.BmpNormal = null;
            this.cmdPen.BmpPress = null;
            this.cmdPen.Location = new System.Drawing.Point(282, 0);
            this.cmdPen.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPen.Name = "cmdPen";
            this.cmdPen.Size = new System.Drawing.Size(26, 24);
            this.cmdPen.TabIndex = 8;
            this.cmdPen.UseVisualStyleBackColor = true;
            this.cmdPen.Click += new System.EventHandler(this.cmdPen_Click);
            // 
            // cmdCut
            // 
            this.cmdCut.BmpDisable = null;
            this.cmdCut.BmpHover = null;
            this.cmdCut.BmpNormal = null;
            this.cmdCut.BmpPress = null;
            this.cmdCut.Location = new System.Drawing.Point(308, 0);
            this.cmdCut.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCut.Name = "cmdCut";
            this.cmdCut.Size = new System.Drawing.Size(26, 24);
            this.cmdCut.TabIndex = 9;
            this.cmdCut.UseVisualStyleBackColor = true;
            this.cmdCut.Click += new System.EventHandler(this.cmdCut_Click);
            // 
            // LvMenu
            // 
            this.LvMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuUpload,
            this.mnuCompress,
            this.mnuPreview,
            this.mnuConfigure,
            this.mnuAreaSetting,
            this.mnuPublish,
            this.mnuAdvanced,
            this.mnuRegister,
            this.toolStripSeparator1,
            this.mnuHelp,
            this.mnuAbout,
            this.mnuExit});
            this.LvMenu.Name = "LvMenu";
            this.LvMenu.Size = new System.Drawing.Size(193, 296);
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewProject,
            this.mnuOpenProject,
            this.mnuSaveAs,
            this.mnuAbstract});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(192, 22);
            this.mnuFile.Text = "File";
            // 
            // mnuNewProject
            // 
            this.mnuNewProject.Name = "mnuNewProject";
            this.mnuNewProject.Size = new System.Drawing.Size(161, 22);
            this.mnuNewProject.Text = "New Project";
            this.mnuNewProject.Click += new System.EventHandler(this.mnuNewProject_Click);
            // 
            // mnuOpenProject
            // 
            this.mnuOpenProject.Name = "mnuOpenProject";
            this.mnuOpenProject.Size = new System.Drawing.Size(161, 22);
            this.mnuOpenProject.Text = "Open Project";
            this.mnuOpenProject.Click += new System.EventHandler(this.mnuOpenProject_Click);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Size = new System.Drawing.Size(161, 22);
            this.mnuSaveAs.Text = "Save Project As";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
            // 
            // mnuAbstract
            // 
            this.mnuAbstract.Name = "mnuAbstract";
            this.mnuAbstract.Size = new System.Drawing.Size(161, 22);
            this.mnuAbstract.Text = "Abstract";
            this.mnuAbstract.Click += new System.EventHandler(this.mnuAbstract_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(192, 22);
            this.mnuEdit.Text = "Edit Presentation";
            this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
            // 
            // mnuUpload
            // 
            this.mnuUpload.Name = "mnuUpload";
            this.mnuUpload.Size = new System.Drawing.Size(192, 22);
            this.mnuUpload.Text = "Upload";
            this.mnuUpload.Click += new System.EventHandler(this.mnuUpload_Click);
            // 
            // mnuCompress
            // 
            this.mnuCompress.Name = "mnuCompress";
            this.mnuCompress.Size = new System.Drawing.Size(192, 22);
            this.mnuCompress.Text = "Advanced Compress";
            this.mnuCompress.Click += new System.EventHandler(this.mnuCompress_Click);
            // 
            // mnuPreview
            // 
            this.mnuPreview.Name = "mnuPreview";
            this.mnuPreview.Size = new System.Drawing.Size(192, 22);
            this.mnuPreview.Text = "Web Preview";
            this.mnuPreview.Click += new System.EventHandler(this.mnuPreview_Click);
            // 
            // mnuConfigure
            // 
            this.mnuConfigure.Name = "mnuConfigure";
            this.mnuConfigure.Size = new System.Drawing.Size(192, 22);
            this.mnuConfigure.Text = "Configure";
            this.mnuConfigure.Click += new System.EventHandler(this.mnuConfigure_Click);
            // 
            // mnuAreaSetting
            // 
            this.mnuAreaSetting.Name = "mnuAreaSetting";
            this.mnuAreaSetting.Size = new System.Drawing.Size(192, 22);
            this.mnuAreaSetting.Text = "Area Setting";
            this.mnuAreaSetting.Click += new System.EventHandler(this.mnuAreaSetting_Click);
            // 
            // mnuPublish
            // 
            this.mnuPublish.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMP4,
            this.mnuWMV,
            this.mnuAudio,
            this.mnuDalvoTro7,
            this.mnuRemoveCameraVideo});
            this.mnuPublish.Name = "mnuPublish";
            this.mnuPublish.Size = new System.Drawing.Size(192, 22);
            this.mnuPublish.Text = "Publish";
            // 
            // mnuMP4
            // 
            this.mnuMP4.Name = "mnuMP4";
            this.mnuMP4.Size = new System.Drawing.Size(207, 22);
            this.mnuMP4.Text = "MPEG4";
            this.mnuMP4.Click += new System.EventHandler(this.mnuMP4_Click);
            // 
            // mnuWMV
            // 
            this.mnuWMV.Name = "mnuWMV";
            this.mnuWMV.Size = new System.Drawing.Size(207, 22);
            this.mnuWMV.Text = "WMV";
            this.mnuWMV.Click += new System.EventHandler(this.mnuWMV_Click);
            // 
            // mnuAudio
            // 
            this.mnuAudio.Name = "mnuAudio";
            this.mnuAudio.Size = new System.Drawing.Size(207, 22);
            this.mnuAudio.Text = "MP3 Audio";
            this.mnuAudio.Click += new System.EventHandler(this.mnuAudio_Click);
            // 
            // mnuDalvoTro7
            // 
            this.mnuDalvoTro7.Name = "mnuDalvoTro7";
            this.mnuDalvoTro7.Size = new System.Drawing.Size(207, 22);
            this.mnuDalvoTro7.Text = "DalvoTro7";
            this.mnuDalvoTro7.Click += new System.EventHandler(this.mnuDalvoTro7_Click);
            // 
            // mnuRemoveCameraVideo
            // 
            this.mnuRemoveCameraVideo.Name = "mnuRemoveCameraVideo";
            this.mnuRemoveCameraVideo.Size = new System.Drawing.Size(207, 22);
            this.mnuRemoveCameraVideo.Text = "Remove Camera Video";
            this.mnuRemoveCameraVideo.Click += new System.EventHandler(this.mnuRemoveCameraVideo_Click);
            // 
            // mnuAdvanced
            // 
            this.mnuAdvanced.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAdvEdit,
            this.mnuChangeRes,
            this.mnuDevice,
            this.mnuMusic,
            this.mnuYtUpload});
            this.mnuAdvanced.Name = "mnuAdvanced";
            this.mnuAdvanced.Size = new System.Drawing.Size(192, 22);
            this.mnuAdvanced.Text = "Advanced";
            // 
            // mnuAdvEdit
            // 
            this.mnuAdvEdit.Name = "mnuAdvEdit";
            this.mnuAdvEdit.Size = new System.Drawing.Size(180, 22);
            this.mnuAdvEdit.Text = "Advanced Editor";
            this.mnuAdvEdit.Click += new System.EventHandler(this.mnuAdvEdit_Click);
            // 
            // mnuChangeRes
            // 
            this.mnuChangeRes.Name = "mnuChangeRes";
            this.mnuChangeRes.Size = new System.Drawing.Size(180, 22);
            this.mnuChangeRes.Text = "ChangeRes";
            this.mnuChangeRes.Click += new System.EventHandler(this.mnuChangeRes_Click);
            // 
            // mnuDevice
            // 
            this.mnuDevice.Name = "mnuDevice";
            this.mnuDevice.Size = new System.Drawing.Size(180, 22);
            this.mnuDevice.Text = "Device";
            this.mnuDevice.Click += new System.EventHandler(this.mnuDevice_Click);
            // 
            // mnuMusic
            // 
            this.mnuMusic.Name = "mnuMusic";
            this.mnuMusic.Size = new System.Drawing.Size(180, 22);
            this.mnuMusic.Text = "Background Music";
            this.mnuMusic.Click += new System.EventHandler(this.mnuMusic_Click);
            // 
            // mnuYtUpload
            // 
            this.mnuYtUpload.Name = "mnuYtUpload";
            this.mnuYtUpload.Size = new System.Drawing.Size(180, 22);
            this.mnuYtUpload.Text = "YouTube Upload";
            this.mnuYtUpload.Click += new System.EventHandler(this.mnuYtUpload_Click);
            // 
            // mnuRegister
            // 
            this.mnuRegister.Name = "mnuRegister";
            this.mnuRegister.Size = new System.Drawing.Size(192, 22);
            this.mnuRegister.Text = "Register SydeTo";
            this.mnuRegister.Click += new System.EventHandler(this.mnuRegister_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(189, 6);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(192, 22);
            this.mnuHelp.Text = "Help";
            this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(192, 22);
            this.mnuAbout.Text = "About SydeTo";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(192, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // tmrLowVolTest
            // 
            this.tmrLowVolTest.Interval = 200;
            this.tmrLowVolTest.Tick += new System.EventHandler(this.tmrLowVolTest_Tick);
            // 
            // tmrTouch
            // 
            this.tmrTouch.Enabled = true;
            this.tmrTouch.Interval = 20000;
            this.tmrTouch.Tick += new System.EventHandler(this.tmrTouch_Tick);
            // 
            // Timer_RecStatus
            // 
            this.Timer_RecStatus.Interval = 200;
            this.Timer_RecStatus.Tick += new System.EventHandler(this.Timer_RecStatus_Tick);
            // 
            // Timer_waveInTest
            // 
            this.Timer_waveInTest.Interval = 200;
            this.Timer_waveInTest.Tick += new System.EventHandler(this.Timer_waveInTest_Tick);
            // 
            // tmrCheckCursor
            // 
            this.tmrCheckCursor.Interval = 500;
            this.tmrCheckCursor.Tick += new System.EventHandler(this.tmrCheckCursor_Tick);
            // 
            // tmrFadeIn
            // 
            this.tmrFadeIn.Interval = 40;
            this.tmrFadeIn.Tick += new System.EventHandler(this.tmrFadeIn_Tick);
            // 
            // tmrFadeOut
            // 
            this.tmrFadeOut.Interval = 40;
            this.tmrFadeOut.Tick += new System.EventHandler(this.tmrFadeOut_Tick);

            // 
            // frmMainBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.ClientSize = new System.Drawing.Size(596, 26);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Icon = global::SydeTo.Properties.Resources.e8;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(1, 1);
            this.Name = "frmMainBar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmMainBar";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainBar_FormClosing);
            this.Load += new System.EventHandler(this.frmMainBar_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.LvMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ImageButton cmdRecord;
        private ImageButton cmdStop;
        private System.Windows.Forms.Label lStatus;
        private ImageButton cmdAudio;
        private ImageButton cmdWebcam;
        private ImageButton cmdSelection;
        private ImageButton cmdDropDown;
        private ImageButton cmdWhiteBoard;
        private ImageButton cmdPen;
        private ImageButton cmdCut;
        private System.Windows.Forms.ContextMenuStrip LvMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuUpload;
        private System.Windows.Forms.ToolStripMenuItem mnuCompress;
        private System.Windows.Forms.ToolStripMenuItem mnuPreview;
        private System.Windows.Forms.ToolStripMenuItem mnuConfigure;
        private System.Windows.Forms.ToolStripMenuItem mnuAreaSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuPublish;
        private System.Windows.Forms.ToolStripMenuItem mnuAdvanced;
        private System.Windows.Forms.ToolStripMenuItem mnuRegister;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuNewProject;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenProject;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mnuAbstract;
        private System.Windows.Forms.ToolStripMenuItem mnuWMV;
        private System.Windows.Forms.ToolStripMenuItem mnuMP4;
        private System.Windows.Forms.ToolStripMenuItem mnuAudio;
        private System.Windows.Forms.ToolStripMenuItem mnuDalvoTro7;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveCameraVideo;
        private System.Windows.Forms.ToolStripMenuItem mnuAdvEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeRes;
        private System.Windows.Forms.ToolStripMenuItem mnuDevice;
        private System.Windows.Forms.ToolStripMenuItem mnuMusic;
        private System.Windows.Forms.ToolStripMenuItem mnuYtUpload;
        private System.Windows.Forms.Timer tmrLowVolTest;
        private System.Windows.Forms.Timer tmrTouch;
        private System.Windows.Forms.Timer Timer_RecStatus;
        private System.Windows.Forms.Timer Timer_waveInTest;
        private System.Windows.Forms.Timer tmrCheckCursor;
        private System.Windows.Forms.Timer tmrFadeIn;
        private System.Windows.Forms.Timer tmrFadeOut;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Panel panelWave;
    }
}
