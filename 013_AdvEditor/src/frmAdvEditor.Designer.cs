namespace AdvEditor
{
    partial class frmAdvEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvEditor));
            this.ToolBar1 = new System.Windows.Forms.ToolStrip();
            this.ToolbarUndo = new System.Windows.Forms.ToolStripButton();
            this.ToolbarRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolbarSave = new System.Windows.Forms.ToolStripButton();
            this.ToolbarExit = new System.Windows.Forms.ToolStripButton();
            this.VcrCtrl = new System.Windows.Forms.Panel();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdPrev = new System.Windows.Forms.Button();
            this.cmdStop = new System.Windows.Forms.Button();
            this.cmdPlay = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lPlayInfo = new System.Windows.Forms.Label();
            this.lSeek = new System.Windows.Forms.Label();
            this.panelWaveEditor = new System.Windows.Forms.Panel();
            this.panelTrackGroup = new System.Windows.Forms.Panel();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.lineRed = new System.Windows.Forms.Label();
            this.lineGray = new System.Windows.Forms.Label();
            this.panelRuler = new System.Windows.Forms.Panel();
            this.panelTrack2 = new System.Windows.Forms.Panel();
            this.panelTrack1 = new System.Windows.Forms.Panel();
            this.hScrWave = new System.Windows.Forms.HScrollBar();
            this.panelWaveCtrl = new System.Windows.Forms.Panel();
            this.cmdZoomOut = new System.Windows.Forms.Button();
            this.cmdZoomIn = new System.Windows.Forms.Button();
            this.cmdVolDown = new System.Windows.Forms.Button();
            this.cmdVolUp = new System.Windows.Forms.Button();
            this.cmdRecAudio = new System.Windows.Forms.Button();
            this.cmdImportAudio = new System.Windows.Forms.Button();
            this.panelTrackHeader2 = new System.Windows.Forms.Panel();
            this.lTrack2 = new System.Windows.Forms.Label();
            this.panelTrackHeader1 = new System.Windows.Forms.Panel();
            this.lTrack1 = new System.Windows.Forms.Label();
            this.VideoFrame = new System.Windows.Forms.Panel();
            this.picVideo = new System.Windows.Forms.PictureBox();
            this.fspBorder = new System.Windows.Forms.Panel();
            this.FsFrame = new System.Windows.Forms.Panel();
            this.m_ListView = new SydeTo.CustomListView();
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.colLen = new System.Windows.Forms.ColumnHeader();
            this.colPos = new System.Windows.Forms.ColumnHeader();
            this.colEnd = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colRecDate = new System.Windows.Forms.ColumnHeader();
            this.fsPlayer = new AxPLAYERLib.AxocxPlayer();
            this.tmrLayout = new System.Windows.Forms.Timer(this.components);
            this.tmrTouchReg = new System.Windows.Forms.Timer(this.components);
            this.tmrFrame = new System.Windows.Forms.Timer(this.components);
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.LvMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSplit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSetVol = new System.Windows.Forms.ToolStripMenuItem();
            this.ProgCtrl = new FsAdvProgCtrl();
            this.ToolBar1.SuspendLayout();
            this.VcrCtrl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWaveEditor.SuspendLayout();
            this.panelTrackGroup.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.panelWaveCtrl.SuspendLayout();
            this.panelTrackHeader2.SuspendLayout();
            this.panelTrackHeader1.SuspendLayout();
            this.VideoFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).BeginInit();
            this.FsFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fsPlayer)).BeginInit();
            this.LvMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolBar1
            // 
            this.ToolBar1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ToolBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbarUndo,
            this.ToolbarRedo,
            this.toolStripSeparator1,
            this.ToolbarSave,
            this.ToolbarExit});
            this.ToolBar1.Location = new System.Drawing.Point(0, 0);
            this.ToolBar1.Name = "ToolBar1";
            this.ToolBar1.Size = new System.Drawing.Size(1120, 47);
            this.ToolBar1.TabIndex = 0;
            this.ToolBar1.Text = "toolStrip1";
            // 
            // ToolbarUndo
            // 
            this.ToolbarUndo.Image = global::AdvEditor.Properties.Resources.Undo;
            this.ToolbarUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolbarUndo.Name = "ToolbarUndo";
            this.ToolbarUndo.Size = new System.Drawing.Size(44, 44);
            this.ToolbarUndo.Text = "Undo";
            this.ToolbarUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolbarUndo.Click += new System.EventHandler(this.ToolbarUndo_Click);
            // 
            // ToolbarRedo
            // 
            this.ToolbarRedo.Image = global::AdvEditor.Properties.Resources.Redo;
            this.ToolbarRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolbarRedo.Name = "ToolbarRedo";
            this.ToolbarRedo.Size = new System.Drawing.Size(43, 44);
            this.ToolbarRedo.Text = "Redo";
            this.ToolbarRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolbarRedo.Click += new System.EventHandler(this.ToolbarRedo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
            // 
            // ToolbarSave
            // 
            this.ToolbarSave.Image = global::AdvEditor.Properties.Resources.Save;
            this.ToolbarSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolbarSave.Name = "ToolbarSave";
            this.ToolbarSave.Size = new System.Drawing.Size(39, 44);
            this.ToolbarSave.Text = "Save";
            this.ToolbarSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolbarSave.Click += new System.EventHandler(this.ToolbarSave_Click);
            // 
            // ToolbarExit
            // 
            this.ToolbarExit.Image = global::AdvEditor.Properties.Resources.Exit;
            this.ToolbarExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolbarExit.Name = "ToolbarExit";
            this.ToolbarExit.Size = new System.Drawing.Size(32, 44);
            this.ToolbarExit.Text = "Exit";
            this.ToolbarExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolbarExit.Click += new System.EventHandler(this.ToolbarExit_Click);
            // 
            // VcrCtrl
            // 
            this.VcrCtrl.Controls.Add(this.chkAuto);
            this.VcrCtrl.Controls.Add(this.cmdNext);
            this.VcrCtrl.Controls.Add(this.cmdPrev);
            this.VcrCtrl.Controls.Add(this.cmdStop);
            this.VcrCtrl.Controls.Add(this.cmdPlay);
            this.VcrCtrl.Controls.Add(this.panel1);
            this.VcrCtrl.Controls.Add(this.lSeek);
            this.VcrCtrl.Location = new System.Drawing.Point(220, 385);
            this.VcrCtrl.Name = "VcrCtrl";
            this.VcrCtrl.Size = new System.Drawing.Size(697, 20);
            this.VcrCtrl.TabIndex = 1;
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Location = new System.Drawing.Point(544, 2);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(72, 16);
            this.chkAuto.TabIndex = 6;
            this.chkAuto.Text = "連續播放";
            this.chkAuto.UseVisualStyleBackColor = true;
            // 
            // cmdNext
            // 
            this.cmdNext.Location = new System.Drawing.Point(472, 0);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(57, 20);
            this.cmdNext.TabIndex = 5;
            this.cmdNext.Text = "NextSlide";
            this.cmdNext.UseVisualStyleBackColor = true;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // cmdPrev
            // 
            this.cmdPrev.Location = new System.Drawing.Point(416, 0);
            this.cmdPrev.Name = "cmdPrev";
            this.cmdPrev.Size = new System.Drawing.Size(57, 20);
            this.cmdPrev.TabIndex = 4;
            this.cmdPrev.Text = "PrevSlide";
            this.cmdPrev.UseVisualStyleBackColor = true;
            this.cmdPrev.Click += new System.EventHandler(this.cmdPrev_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.Location = new System.Drawing.Point(352, 0);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(57, 20);
            this.cmdStop.TabIndex = 3;
            this.cmdStop.Text = "Stop";
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // cmdPlay
            // 
            this.cmdPlay.Location = new System.Drawing.Point(296, 0);
            this.cmdPlay.Name = "cmdPlay";
            this.cmdPlay.Size = new System.Drawing.Size(57, 20);
            this.cmdPlay.TabIndex = 2;
            this.cmdPlay.Text = "Play";
            this.cmdPlay.UseVisualStyleBackColor = true;
            this.cmdPlay.Click += new System.EventHandler(this.cmdPlay_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lPlayInfo);
            this.panel1.Location = new System.Drawing.Point(56, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(231, 20);
            this.panel1.TabIndex = 1;
            // 
            // lPlayInfo
            // 
            this.lPlayInfo.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lPlayInfo.ForeColor = System.Drawing.Color.Yellow;
            this.lPlayInfo.Location = new System.Drawing.Point(8, 0);
            this.lPlayInfo.Name = "lPlayInfo";
            this.lPlayInfo.Size = new System.Drawing.Size(220, 17);
            this.lPlayInfo.TabIndex = 0;
            this.lPlayInfo.Text = "0:00:00.0 / 0:00:00.0";
            this.lPlayInfo.Click += new System.EventHandler(this.lPlayInfo_Click);
            // 
            // lSeek
            // 
            this.lSeek.BackColor = System.Drawing.Color.Red;
            this.lSeek.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSeek.ForeColor = System.Drawing.Color.White;
            this.lSeek.Location = new System.Drawing.Point(0, 1);
            this.lSeek.Name = "lSeek";
            this.lSeek.Size = new System.Drawing.Size(53, 18);
            this.lSeek.TabIndex = 0;
            this.lSeek.Text = "Seeking";
            this.lSeek.Visible = false;
            // 
            // panelWaveEditor
            // 
            this.panelWaveEditor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.panelWaveEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelWaveEditor.Controls.Add(this.panelTrackGroup);
            this.panelWaveEditor.Controls.Add(this.hScrWave);
            this.panelWaveEditor.Controls.Add(this.panelWaveCtrl);
            this.panelWaveEditor.Controls.Add(this.panelTrackHeader2);
            this.panelWaveEditor.Controls.Add(this.panelTrackHeader1);
            this.panelWaveEditor.Location = new System.Drawing.Point(8, 410);
            this.panelWaveEditor.Name = "panelWaveEditor";
            this.panelWaveEditor.Size = new System.Drawing.Size(1025, 138);
            this.panelWaveEditor.TabIndex = 2;
            // 
            // panelTrackGroup
            // 
            this.panelTrackGroup.Controls.Add(this.panelContainer);
            this.panelTrackGroup.Location = new System.Drawing.Point(200, 0);
            this.panelTrackGroup.Name = "panelTrackGroup";
            this.panelTrackGroup.Size = new System.Drawing.Size(824, 119);
            this.panelTrackGroup.TabIndex = 9;
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.lineRed);
            this.panelContainer.Controls.Add(this.lineGray);
            this.panelContainer.Controls.Add(this.panelRuler);
            this.panelContainer.Controls.Add(this.panelTrack2);
            this.panelContainer.Controls.Add(this.panelTrack1);
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(824, 119);
            this.panelContainer.TabIndex = 10;
            // 
            // lineRed
            // 
            this.lineRed.BackColor = System.Drawing.Color.Red;
            this.lineRed.Location = new System.Drawing.Point(500, 0);
            this.lineRed.Name = "lineRed";
            this.lineRed.Size = new System.Drawing.Size(1, 119);
            this.lineRed.TabIndex = 8;
            this.lineRed.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lineRed_MouseDown);
            this.lineRed.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lineRed_MouseMove);
            this.lineRed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lineRed_MouseUp);
            // 
            // lineGray
            // 
            this.lineGray.Location = new System.Drawing.Point(463, 0);
            this.lineGray.Name = "lineGray";
            this.lineGray.Size = new System.Drawing.Size(1, 119);
            this.lineGray.TabIndex = 7;
            this.lineGray.Visible = false;
            // 
            // panelRuler
            // 
            this.panelRuler.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelRuler.Location = new System.Drawing.Point(0, 0);
            this.panelRuler.Name = "panelRuler";
            this.panelRuler.Size = new System.Drawing.Size(824, 23);
            this.panelRuler.TabIndex = 6;
            this.panelRuler.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRuler_Paint);
            this.panelRuler.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelRuler_MouseDown);
            this.panelRuler.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelRuler_MouseMove);
            this.panelRuler.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelRuler_MouseUp);
            // 
            // panelTrack2
            // 
            this.panelTrack2.BackColor = System.Drawing.SystemColors.Control;
            this.panelTrack2.Location = new System.Drawing.Point(0, 72);
            this.panelTrack2.Name = "panelTrack2";
            this.panelTrack2.Size = new System.Drawing.Size(823, 47);
            this.panelTrack2.TabIndex = 5;
            this.panelTrack2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTrack_MouseDown);
            // 
            // panelTrack1
            // 
            this.panelTrack1.BackColor = System.Drawing.SystemColors.Control;
            this.panelTrack1.Location = new System.Drawing.Point(0, 24);
            this.panelTrack1.Name = "panelTrack1";
            this.panelTrack1.Size = new System.Drawing.Size(823, 47);
            this.panelTrack1.TabIndex = 4;
            this.panelTrack1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTrack_MouseDown);
            // 
            // hScrWave
            // 
            this.hScrWave.Location = new System.Drawing.Point(200, 120);
            this.hScrWave.Name = "hScrWave";
            this.hScrWave.Size = new System.Drawing.Size(823, 17);
            this.hScrWave.TabIndex = 3;
            this.hScrWave.ValueChanged += new System.EventHandler(this.hScrWave_ValueChanged);
            // 
            // panelWaveCtrl
            // 
            this.panelWaveCtrl.BackColor = System.Drawing.SystemColors.Control;
            this.panelWaveCtrl.Controls.Add(this.cmdZoomOut);
            this.panelWaveCtrl.Controls.Add(this.cmdZoomIn);
            this.panelWaveCtrl.Controls.Add(this.cmdVolDown);
            this.panelWaveCtrl.Controls.Add(this.cmdVolUp);
            this.panelWaveCtrl.Controls.Add(this.cmdRecAudio);
            this.panelWaveCtrl.Controls.Add(this.cmdImportAudio);
            this.panelWaveCtrl.Location = new System.Drawing.Point(0, 0);
            this.panelWaveCtrl.Name = "panelWaveCtrl";
            this.panelWaveCtrl.Size = new System.Drawing.Size(199, 23);
            this.panelWaveCtrl.TabIndex = 2;
            // 
            // cmdZoomOut
            // 
            this.cmdZoomOut.Image = global::AdvEditor.Properties.Resources.zoom_out;
            this.cmdZoomOut.Location = new System.Drawing.Point(165, 0);
            this.cmdZoomOut.Name = "cmdZoomOut";
            this.cmdZoomOut.Size = new System.Drawing.Size(34, 23);
            this.cmdZoomOut.TabIndex = 5;
            this.cmdZoomOut.UseVisualStyleBackColor = true;
            this.cmdZoomOut.Click += new System.EventHandler(this.cmdZoomOut_Click);
            // 
            // cmdZoomIn
            // 
            this.cmdZoomIn.Image = global::AdvEditor.Properties.Resources.zoom_in;
            this.cmdZoomIn.Location = new System.Drawing.Point(132, 0);
            this.cmdZoomIn.Name = "cmdZoomIn";
            this.cmdZoomIn.Size = new System.Drawing.Size(33, 23);
            this.cmdZoomIn.TabIndex = 4;
            this.cmdZoomIn.UseVisualStyleBackColor = true;
            this.cmdZoomIn.Click += new System.EventHandler(this.cmdZoomIn_Click);
            // 
            // cmdVolDown
            // 
            this.cmdVolDown.Image = global::AdvEditor.Properties.Resources.VolDown;
            this.cmdVolDown.Location = new System.Drawing.Point(99, 0);
            this.cmdVolDown.Name = "cmdVolDown";
            this.cmdVolDown.Size = new System.Drawing.Size(33, 23);
            this.cmdVolDown.TabIndex = 3;
            this.cmdVolDown.UseVisualStyleBackColor = true;
            this.cmdVolDown.Click += new System.EventHandler(this.cmdVolDown_Click);
            // 
            // cmdVolUp
            // 
            this.cmdVolUp.Image = global::AdvEditor.Properties.Resources.VolUp;
            this.cmdVolUp.Location = new System.Drawing.Point(66, 0);
            this.cmdVolUp.Name = "cmdVolUp";
            this.cmdVolUp.Size = new System.Drawing.Size(33, 23);
            this.cmdVolUp.TabIndex = 2;
            this.cmdVolUp.UseVisualStyleBackColor = true;
            this.cmdVolUp.Click += new System.EventHandler(this.cmdVolUp_Click);
            // 
            // cmdRecAudio
            // 
            this.cmdRecAudio.Image = global::AdvEditor.Properties.Resources.RecAudio;
            this.cmdRecAudio.Location = new System.Drawing.Point(33, 0);
            this.cmdRecAudio.Name = "cmdRecAudio";
            this.cmdRecAudio.Size = new System.Drawing.Size(33, 23);
            this.cmdRecAudio.TabIndex = 1;
            this.cmdRecAudio.UseVisualStyleBackColor = true;
            this.cmdRecAudio.Click += new System.EventHandler(this.cmdRecAudio_Click);
            // 
            // cmdImportAudio
            // 
            this.cmdImportAudio.Image = global::AdvEditor.Properties.Resources.ImportAudio;
            this.cmdImportAudio.Location = new System.Drawing.Point(0, 0);
            this.cmdImportAudio.Name = "cmdImportAudio";
            this.cmdImportAudio.Size = new System.Drawing.Size(33, 23);
            this.cmdImportAudio.TabIndex = 0;
            this.cmdImportAudio.UseVisualStyleBackColor = true;
            this.cmdImportAudio.Click += new System.EventHandler(this.cmdImportAudio_Click);
            // 
            // panelTrackHeader2
            // 
            this.panelTrackHeader2.BackColor = System.Drawing.SystemColors.Control;
            this.panelTrackHeader2.Controls.Add(this.lTrack2);
            this.panelTrackHeader2.Location = new System.Drawing.Point(0, 72);
            this.panelTrackHeader2.Name = "panelTrackHeader2";
            this.panelTrackHeader2.Size = new System.Drawing.Size(199, 47);
            this.panelTrackHeader2.TabIndex = 1;
            this.panelTrackHeader2.Click += new System.EventHandler(this.panelTrackHeader_Click);
            // 
            // lTrack2
            // 
            this.lTrack2.AutoSize = true;
            this.lTrack2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTrack2.Location = new System.Drawing.Point(8, 14);
            this.lTrack2.Name = "lTrack2";
            this.lTrack2.Size = new System.Drawing.Size(50, 16);
            this.lTrack2.TabIndex = 0;
            this.lTrack2.Text = "Track2";
            // 
            // panelTrackHeader1
            // 
            this.panelTrackHeader1.BackColor = System.Drawing.SystemColors.Control;
            this.panelTrackHeader1.Controls.Add(this.lTrack1);
            this.panelTrackHeader1.Location = new System.Drawing.Point(0, 24);
            this.panelTrackHeader1.Name = "panelTrackHeader1";
            this.panelTrackHeader1.Size = new System.Drawing.Size(199, 47);
            this.panelTrackHeader1.TabIndex = 0;
            this.panelTrackHeader1.Click += new System.EventHandler(this.panelTrackHeader_Click);
            // 
            // lTrack1
            // 
            this.lTrack1.AutoSize = true;
            this.lTrack1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTrack1.Location = new System.Drawing.Point(8, 14);
            this.lTrack1.Name = "lTrack1";
            this.lTrack1.Size = new System.Drawing.Size(50, 16);
            this.lTrack1.TabIndex = 0;
            this.lTrack1.Text = "Track1";
            // 
            // VideoFrame
            // 
            this.VideoFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.VideoFrame.Controls.Add(this.picVideo);
            this.VideoFrame.Location = new System.Drawing.Point(8, 243);
            this.VideoFrame.Name = "VideoFrame";
            this.VideoFrame.Size = new System.Drawing.Size(192, 137);
            this.VideoFrame.TabIndex = 9;
            // 
            // picVideo
            // 
            this.picVideo.BackColor = System.Drawing.Color.White;
            this.picVideo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picVideo.Enabled = false;
            this.picVideo.Location = new System.Drawing.Point(15, 7);
            this.picVideo.Name = "picVideo";
            this.picVideo.Size = new System.Drawing.Size(162, 122);
            this.picVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picVideo.TabIndex = 4;
            this.picVideo.TabStop = false;
            // 
            // fspBorder
            // 
            this.fspBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.fspBorder.Location = new System.Drawing.Point(125, 12);
            this.fspBorder.Name = "fspBorder";
            this.fspBorder.Size = new System.Drawing.Size(423, 269);
            this.fspBorder.TabIndex = 1;
            // 
            // FsFrame
            // 
            this.FsFrame.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.FsFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FsFrame.Controls.Add(this.fspBorder);
            this.FsFrame.Location = new System.Drawing.Point(253, 50);
            this.FsFrame.Name = "FsFrame";
            this.FsFrame.Size = new System.Drawing.Size(673, 311);
            this.FsFrame.TabIndex = 10;
            // 
            // m_ListView
            // 
            this.m_ListView.AllowDrop = true;
            this.m_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTitle,
            this.colLen,
            this.colPos,
            this.colEnd,
            this.colType,
            this.colRecDate});
            this.m_ListView.FullRowSelect = true;
            this.m_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_ListView.HideSelection = false;
            this.m_ListView.Location = new System.Drawing.Point(8, 50);
            this.m_ListView.MultiSelect = false;
            this.m_ListView.Name = "m_ListView";
            this.m_ListView.ShowItemToolTips = true;
            this.m_ListView.Size = new System.Drawing.Size(193, 187);
            this.m_ListView.TabIndex = 11;
            this.m_ListView.UseCompatibleStateImageBehavior = false;
            this.m_ListView.View = System.Windows.Forms.View.Details;
            this.m_ListView.SelectedIndexChanged += new System.EventHandler(this.m_ListView_SelectedIndexChanged);
            this.m_ListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_ListView_KeyUp);
            this.m_ListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_ListView_MouseUp);
            // 
            // colTitle
            // 
            this.colTitle.Text = "title";
            this.colTitle.Width = 153;
            // 
            // colLen
            // 
            this.colLen.Text = "duration";
            this.colLen.Width = 40;
            // 
            // colPos
            // 
            this.colPos.Text = "Pos";
            this.colPos.Width = 50;
            // 
            // colEnd
            // 
            this.colEnd.Text = "End";
            this.colEnd.Width = 50;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 80;
            // 
            // colRecDate
            // 
            this.colRecDate.Text = "RecDate";
            this.colRecDate.Width = 150;
            // 
            // fsPlayer
            // 
            this.fsPlayer.Enabled = true;
            this.fsPlayer.Location = new System.Drawing.Point(536, 156);
            this.fsPlayer.Name = "fsPlayer";
            this.fsPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("fsPlayer.OcxState")));
            this.fsPlayer.Size = new System.Drawing.Size(172, 150);
            this.fsPlayer.TabIndex = 13;
            this.fsPlayer.OnSeekFinish += new System.EventHandler(this.fsPlayer_OnSeekFinish);
            // 
            // tmrLayout
            // 
            this.tmrLayout.Interval = 50;
            this.tmrLayout.Tick += new System.EventHandler(this.tmrLayout_Tick);
            // 
            // tmrTouchReg
            // 
            this.tmrTouchReg.Interval = 2000;
            this.tmrTouchReg.Tick += new System.EventHandler(this.tmrTouchReg_Tick);
            // 
            // tmrFrame
            // 
            this.tmrFrame.Tick += new System.EventHandler(this.tmrFrame_Tick);
            // 
            // LvMenu
            // 
            this.LvMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSplit,
            this.mnuRemove,
            this.toolStripSeparator2,
            this.mnuSetVol});
            this.LvMenu.Name = "LvMenu";
            this.LvMenu.Size = new System.Drawing.Size(124, 76);
            // 
            // mnuSplit
            // 
            this.mnuSplit.Name = "mnuSplit";
            this.mnuSplit.Size = new System.Drawing.Size(123, 22);
            this.mnuSplit.Text = "Split";
            this.mnuSplit.Click += new System.EventHandler(this.mnuSplit_Click);
            // 
            // mnuRemove
            // 
            this.mnuRemove.Name = "mnuRemove";
            this.mnuRemove.Size = new System.Drawing.Size(123, 22);
            this.mnuRemove.Text = "Remove";
            this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(120, 6);
            // 
            // mnuSetVol
            // 
            this.mnuSetVol.Name = "mnuSetVol";
            this.mnuSetVol.Size = new System.Drawing.Size(123, 22);
            this.mnuSetVol.Text = "SetVol";
            this.mnuSetVol.Click += new System.EventHandler(this.mnuSetVol_Click);
            // 
            // ProgCtrl
            // 
            this.ProgCtrl.Location = new System.Drawing.Point(230, 368);
            this.ProgCtrl.Name = "ProgCtrl";
            this.ProgCtrl.Size = new System.Drawing.Size(667, 10);
            this.ProgCtrl.TabIndex = 12;
            this.ProgCtrl.value = 0.4F;
            this.ProgCtrl.ValueChange += new System.EventHandler(this.fsAdvProgCtrl_ValueChange);
            this.ProgCtrl.MouseMoveChange += new System.EventHandler<SydeTo.ProgCtrlMouseMoveEventArgs>(this.fsAdvProgCtrl_MouseMoveChange);
            // 
            // frmAdvEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1120, 557);
            this.Controls.Add(this.fsPlayer);
            this.Controls.Add(this.ProgCtrl);
            this.Controls.Add(this.m_ListView);
            this.Controls.Add(this.FsFrame);
            this.Controls.Add(this.VideoFrame);
            this.Controls.Add(this.panelWaveEditor);
            this.Controls.Add(this.VcrCtrl);
            this.Controls.Add(this.ToolBar1);
            this.Icon = global::SydeTo.Properties.Resources.e8;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmAdvEditor";
            this.Text = "frmAdvEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAdvEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmAdvEditor_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAdvEditor_KeyDown);
            this.Resize += new System.EventHandler(this.frmAdvEditor_Resize);
            this.ToolBar1.ResumeLayout(false);
            this.ToolBar1.PerformLayout();
            this.VcrCtrl.ResumeLayout(false);
            this.VcrCtrl.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panelWaveEditor.ResumeLayout(false);
            this.panelTrackGroup.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.panelWaveCtrl.ResumeLayout(false);
            this.panelTrackHeader2.ResumeLayout(false);
            this.panelTrackHeader2.PerformLayout();
            this.panelTrackHeader1.ResumeLayout(false);
            this.panelTrackHeader1.PerformLayout();
            this.VideoFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).EndInit();
            this.FsFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fsPlayer)).EndInit();
            this.LvMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip ToolBar1;
        private System.Windows.Forms.ToolStripButton ToolbarUndo;
        private System.Windows.Forms.ToolStripButton ToolbarRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolbarSave;
        private System.Windows.Forms.ToolStripButton ToolbarExit;
        private System.Windows.Forms.Panel VcrCtrl;
        private System.Windows.Forms.Label lSeek;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lPlayInfo;
        private System.Windows.Forms.Button cmdNext;
        private System.Windows.Forms.Button cmdPrev;
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.Button cmdPlay;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.Panel panelWaveEditor;
        private System.Windows.Forms.Panel panelTrackHeader1;
        private System.Windows.Forms.Panel panelTrackHeader2;
        private System.Windows.Forms.Panel panelWaveCtrl;
        private System.Windows.Forms.Button cmdImportAudio;
        private System.Windows.Forms.Button cmdRecAudio;
        private System.Windows.Forms.Button cmdVolUp;
        private System.Windows.Forms.Button cmdVolDown;
        private System.Windows.Forms.Button cmdZoomIn;
        private System.Windows.Forms.Button cmdZoomOut;
        private System.Windows.Forms.Label lTrack2;
        private System.Windows.Forms.Label lTrack1;
        private System.Windows.Forms.HScrollBar hScrWave;
        private System.Windows.Forms.Panel panelTrack1;
        private System.Windows.Forms.Panel panelTrack2;
        private System.Windows.Forms.Panel panelRuler;
        private System.Windows.Forms.Label lineGray;
        private System.Windows.Forms.Label lineRed;
        private System.Windows.Forms.Panel VideoFrame;
        private System.Windows.Forms.PictureBox picVideo;
        private System.Windows.Forms.Panel fspBorder;
        private System.Windows.Forms.Panel FsFrame;
        private SydeTo.CustomListView m_ListView;
        private System.Windows.Forms.ColumnHeader colTitle;
        private System.Windows.Forms.ColumnHeader colLen;
        private System.Windows.Forms.ColumnHeader colPos;
        private System.Windows.Forms.ColumnHeader colEnd;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colRecDate;
        private FsAdvProgCtrl ProgCtrl;
        private AxPLAYERLib.AxocxPlayer fsPlayer;
        private System.Windows.Forms.Timer tmrLayout;
        private System.Windows.Forms.Timer tmrTouchReg;
        private System.Windows.Forms.Timer tmrFrame;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.ContextMenuStrip LvMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuSplit;
        private System.Windows.Forms.ToolStripMenuItem mnuRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuSetVol;
        private System.Windows.Forms.Panel panelTrackGroup;
        private System.Windows.Forms.Panel panelContainer;
    }
}
