/*
 * Runs a dialog where the user picks capture devices, video size, audio quality, noise
 * suppression, silent mode and system-audio recording, tries a test recording, and saves the
 * choices to the registry and the project settings in Global.Fsp. Load lays out the frames for the
 * chosen LayoutType and starts a one-shot timer. That timer's tick reads the saved settings, fills
 * the combo boxes and calls SetDevice, which resets the native device layer, lists the devices,
 * opens them into picVideo and enables controls according to the status code it gets back. Device
 * dropdowns and Refresh go through ResetDevice, which closes the devices and calls SetDevice
 * again. m_bInitDevice silences change handlers while values are set from code. Save writes the
 * settings, and closing stops polling, closes the devices and deletes the test recording.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace SydeTo
{
	public class frmDevice : Form
	{
		/// <summary>
		/// Picks which frames are shown; the last three names are aliases with the same values as
		/// the first three, so SingleCamera equals VIDEO_ONLY.
		/// </summary>
		public enum LayoutType
		{
			FULL,
			VIDEO_ONLY,
			AUDIO_ONLY,
			SingleMonitor = FULL,
			SingleCamera = VIDEO_ONLY,
			SingleAudio = AUDIO_ONLY
		}
		private IContainer components;
		private GroupBox frameVideoDevice;
		private PictureBox picVideo;
		private Label lCamera;
		private ComboBox cmbVideoDevice;
		private Label lVideoSize;
		private ComboBox cmbVideoSize;
		private CheckBox chkVideo;
		private GroupBox frameAudioDevice;
		private CheckBox checkBox2;
		private CheckBox checkBox1;
		private Label lMicrophone;
		private ComboBox cmbAudioDevice;
		private TrackBar trackBarVolume;
		private Timer tmrInitDevice;
		private Panel panelVideo;
		private Label lVolumeLevel;
		private Button cmdRefresh;
		private Button cmdSave;
		private Button cmdCancel;
		private Label lDeviceChecking;
		private Timer tmrGetVol;
		private Label lVideoMsg;
		private Panel panelVolume;
		private CheckBox chkRecSystemAudio;
		private Label lAudioQuality;
		private ComboBox cmbAudioQuality;
		private LinkLabel lAudioQualityHelp;
		/// <summary>
		/// Working device selection; only Name is set from the registry, while Category is read
		/// later to detect a "DV" device.
		/// </summary>
		private AVDevice _curAudioDevice = new AVDevice();
		private AVDevice _curVideoDevice = new AVDevice();
		/// <summary>
		/// Chosen video size such as "240x180"; if it is empty when the form starts, the Video box
		/// starts unchecked.
		/// </summary>
		private string _curVideoSize = "";
		/// <summary>
		/// Makes the DV notice appear at most once per form instance.
		/// </summary>
		private bool _hasShownDvMsg;
		/// <summary>
		/// Becomes true the first time SetDevice runs with video wanted, and stays true; until
		/// then, checking Video runs SetDevice again.
		/// </summary>
		private bool _hasSetVidDevice;
		private VolumeBar _volBar;
		/// <summary>
		/// True only during the ResetDevice started by the audio dropdown, which makes SetDevice
		/// use CheckAVDevice and build the audio mixer instead of DoubleCheckAVDevice.
		/// </summary>
		private bool _changeAudioDev;
		private frmDevice.LayoutType m_nLayoutType;
		private CheckBox chkLowVolDetect;
		/// <summary>
		/// Temp .raw path, made on the first Record click, reused by later recordings and deleted
		/// on close.
		/// </summary>
		private string m_strTestingAudioFile = "";
		private Button cmdStop;
		private Button cmdPlay;
		private Button cmdStopRecord;
		private Button cmdRecord;
		private Label lTimeString;
		private Timer tmrGetRecTime;
		private Timer tmrGetPlayTime;
		/// <summary>
		/// While true, cmbVideoSize_SelectedIndexChanged and chkSilentMode_CheckedChanged return at
		/// once, so values set from code are not treated as user edits.
		/// </summary>
		private bool m_bInitDevice;
		private CheckBox chkSilentMode;
		/// <summary>
		/// Video size recorded in the project, taken from its attribute bits; used to refuse size
		/// changes once the project has index entries.
		/// </summary>
		private string m_strVideoSizeInFile = "";
		private ComboBox cmbAudioNoiseSuppressionLevel;
		private Label lAudioNoiseSuppressionLevel;
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer-built layout and event wiring; tmrGetVol polls every 200 ms, and the other
		/// timers keep the default interval.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.frameVideoDevice = new GroupBox();
			this.lCamera = new Label();
			this.cmbVideoDevice = new ComboBox();
			this.lVideoSize = new Label();
			this.cmbVideoSize = new ComboBox();
			this.chkVideo = new CheckBox();
			this.panelVideo = new Panel();
			this.picVideo = new PictureBox();
			this.lVideoMsg = new Label();
			this.lDeviceChecking = new Label();
			this.frameAudioDevice = new GroupBox();
			this.cmbAudioNoiseSuppressionLevel = new ComboBox();
			this.chkSilentMode = new CheckBox();
			this.lTimeString = new Label();
			this.cmdStop = new Button();
			this.cmdPlay = new Button();
			this.cmdStopRecord = new Button();
			this.cmdRecord = new Button();
			this.chkLowVolDetect = new CheckBox();
			this.lAudioQualityHelp = new LinkLabel();
			this.cmbAudioQuality = new ComboBox();
			this.lAudioQuality = new Label();
			this.chkRecSystemAudio = new CheckBox();
			this.panelVolume = new Panel();
			this.lVolumeLevel = new Label();
			this.checkBox2 = new CheckBox();
			this.checkBox1 = new CheckBox();
			this.lMicrophone = new Label();
			this.cmbAudioDevice = new ComboBox();
			this.trackBarVolume = new TrackBar();
			this.tmrInitDevice = new Timer(this.components);
			this.cmdRefresh = new Button();
			this.cmdSave = new Button();
			this.cmdCancel = new Button();
			this.tmrGetVol = new Timer(this.components);
			this.tmrGetRecTime = new Timer(this.components);
			this.tmrGetPlayTime = new Timer(this.components);
			this.lAudioNoiseSuppressionLevel = new Label();
			this.frameVideoDevice.SuspendLayout();
			this.panelVideo.SuspendLayout();
			((ISupportInitialize)this.picVideo).BeginInit();
			this.frameAudioDevice.SuspendLayout();
			((ISupportInitialize)this.trackBarVolume).BeginInit();
			base.SuspendLayout();
			this.frameVideoDevice.Controls.Add(this.lCamera);
			this.frameVideoDevice.Controls.Add(this.cmbVideoDevice);
			this.frameVideoDevice.Controls.Add(this.lVideoSize);
			this.frameVideoDevice.Controls.Add(this.cmbVideoSize);
			this.frameVideoDevice.Controls.Add(this.chkVideo);
			this.frameVideoDevice.Controls.Add(this.panelVideo);
			this.frameVideoDevice.Location = new Point(16, 8);
			this.frameVideoDevice.Name = "frameVideoDevice";
			this.frameVideoDevice.Size = new Size(297, 281);
			this.frameVideoDevice.TabIndex = 0;
			this.frameVideoDevice.TabStop = false;
			this.frameVideoDevice.Text = "Video Device";
			this.lCamera.ForeColor = Color.Teal;
			this.lCamera.Location = new Point(2, 243);
			this.lCamera.Name = "lCamera";
			this.lCamera.Size = new Size(55, 12);
			this.lCamera.TabIndex = 8;
			this.lCamera.Text = "Device:";
			this.lCamera.TextAlign = ContentAlignment.TopRight;
			this.cmbVideoDevice.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbVideoDevice.FormattingEnabled = true;
			this.cmbVideoDevice.Location = new Point(62, 240);
			this.cmbVideoDevice.Name = "cmbVideoDevice";
			this.cmbVideoDevice.Size = new Size(211, 20);
			this.cmbVideoDevice.TabIndex = 7;
			this.cmbVideoDevice.DropDownClosed += new EventHandler(this.cmbVideoDevice_DropDownClosed);
			this.lVideoSize.AutoSize = true;
			this.lVideoSize.ForeColor = Color.Teal;
			this.lVideoSize.Location = new Point(131, 22);
			this.lVideoSize.Name = "lVideoSize";
			this.lVideoSize.Size = new Size(58, 12);
			this.lVideoSize.TabIndex = 6;
			this.lVideoSize.Text = "Video Size:";
			this.cmbVideoSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbVideoSize.FormattingEnabled = true;
			this.cmbVideoSize.Location = new Point(195, 17);
			this.cmbVideoSize.Name = "cmbVideoSize";
			this.cmbVideoSize.Size = new Size(78, 20);
			this.cmbVideoSize.TabIndex = 5;
			this.cmbVideoSize.SelectedIndexChanged += new EventHandler(this.cmbVideoSize_SelectedIndexChanged);
			this.chkVideo.AutoSize = true;
			this.chkVideo.ForeColor = Color.Teal;
			this.chkVideo.Location = new Point(29, 22);
			this.chkVideo.Name = "chkVideo";
			this.chkVideo.Size = new Size(52, 16);
			this.chkVideo.TabIndex = 4;
			this.chkVideo.Text = "Video";
			this.chkVideo.UseVisualStyleBackColor = true;
			this.chkVideo.Click += new EventHandler(this.chkVideo_Click);
			this.panelVideo.BackColor = Color.Black;
			this.panelVideo.BorderStyle = BorderStyle.Fixed3D;
			this.panelVideo.Controls.Add(this.picVideo);
			this.panelVideo.Controls.Add(this.lVideoMsg);
			this.panelVideo.Location = new Point(29, 46);
			this.panelVideo.Name = "panelVideo";
			this.panelVideo.Size = new Size(244, 184);
			this.panelVideo.TabIndex = 9;
			this.picVideo.BackColor = Color.FromArgb(64, 64, 64);
			this.picVideo.Location = new Point(24, 16);
			this.picVideo.Name = "picVideo";
			this.picVideo.Size = new Size(192, 144);
			this.picVideo.TabIndex = 0;
			this.picVideo.TabStop = false;
			this.lVideoMsg.ForeColor = Color.White;
			this.lVideoMsg.Location = new Point(16, 80);
			this.lVideoMsg.Name = "lVideoMsg";
			this.lVideoMsg.Size = new Size(209, 33);
			this.lVideoMsg.TabIndex = 2;
			this.lVideoMsg.TextAlign = ContentAlignment.MiddleCenter;
			this.lDeviceChecking.BackColor = Color.White;
			this.lDeviceChecking.BorderStyle = BorderStyle.FixedSingle;
			this.lDeviceChecking.Location = new Point(66, 136);
			this.lDeviceChecking.Name = "lDeviceChecking";
			this.lDeviceChecking.Size = new Size(186, 36);
			this.lDeviceChecking.TabIndex = 1;
			this.lDeviceChecking.Text = "Checking audio / video device ...";
			this.lDeviceChecking.TextAlign = ContentAlignment.MiddleCenter;
			this.frameAudioDevice.Controls.Add(this.lAudioNoiseSuppressionLevel);
			this.frameAudioDevice.Controls.Add(this.cmbAudioNoiseSuppressionLevel);
			this.frameAudioDevice.Controls.Add(this.chkSilentMode);
			this.frameAudioDevice.Controls.Add(this.lTimeString);
			this.frameAudioDevice.Controls.Add(this.cmdStop);
			this.frameAudioDevice.Controls.Add(this.cmdPlay);
			this.frameAudioDevice.Controls.Add(this.cmdStopRecord);
			this.frameAudioDevice.Controls.Add(this.cmdRecord);
			this.frameAudioDevice.Controls.Add(this.chkLowVolDetect);
			this.frameAudioDevice.Controls.Add(this.lAudioQualityHelp);
			this.frameAudioDevice.Controls.Add(this.cmbAudioQuality);
			this.frameAudioDevice.Controls.Add(this.lAudioQuality);
			this.frameAudioDevice.Controls.Add(this.chkRecSystemAudio);
			this.frameAudioDevice.Controls.Add(this.panelVolume);
			this.frameAudioDevice.Controls.Add(this.lVolumeLevel);
			this.frameAudioDevice.Controls.Add(this.checkBox2);
			this.frameAudioDevice.Controls.Add(this.checkBox1);
			this.frameAudioDevice.Controls.Add(this.lMicrophone);
			this.frameAudioDevice.Controls.Add(this.cmbAudioDevice);
			this.frameAudioDevice.Controls.Add(this.trackBarVolume);
			this.frameAudioDevice.Location = new Point(16, 296);
			this.frameAudioDevice.Name = "frameAudioDevice";
			this.frameAudioDevice.Size = new Size(297, 272);
			this.frameAudioDevice.TabIndex = 1;
			this.frameAudioDevice.TabStop = false;
			this.frameAudioDevice.Text = "Audio Device";
			this.cmbAudioNoiseSuppressionLevel.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAudioNoiseSuppressionLevel.FormattingEnabled = true;
			this.cmbAudioNoiseSuppressionLevel.Location = new Point(62, 201);
			this.cmbAudioNoiseSuppressionLevel.Name = "cmbAudioNoiseSuppressionLevel";
			this.cmbAudioNoiseSuppressionLevel.Size = new Size(110, 20);
			this.cmbAudioNoiseSuppressionLevel.TabIndex = 27;
			this.chkSilentMode.AutoSize = true;
			this.chkSilentMode.ForeColor = Color.Teal;
			this.chkSilentMode.Location = new Point(62, 78);
			this.chkSilentMode.Name = "chkSilentMode";
			this.chkSilentMode.Size = new Size(79, 16);
			this.chkSilentMode.TabIndex = 26;
			this.chkSilentMode.Text = "Silent mode";
			this.chkSilentMode.UseVisualStyleBackColor = true;
			this.chkSilentMode.CheckedChanged += new EventHandler(this.chkSilentMode_CheckedChanged);
			this.lTimeString.AutoSize = true;
			this.lTimeString.Location = new Point(182, 241);
			this.lTimeString.Name = "lTimeString";
			this.lTimeString.Size = new Size(29, 12);
			this.lTimeString.TabIndex = 25;
			this.lTimeString.Text = "Time";
			this.cmdStop.Image = SydeTo.Properties.Resources.stop;
			this.cmdStop.Location = new Point(143, 233);
			this.cmdStop.Name = "cmdStop";
			this.cmdStop.Size = new Size(32, 32);
			this.cmdStop.TabIndex = 24;
			this.cmdStop.UseVisualStyleBackColor = true;
			this.cmdStop.Click += new EventHandler(this.cmdStop_Click);
			this.cmdPlay.Image = SydeTo.Properties.Resources.play;
			this.cmdPlay.Location = new Point(106, 233);
			this.cmdPlay.Name = "cmdPlay";
			this.cmdPlay.Size = new Size(32, 32);
			this.cmdPlay.TabIndex = 23;
			this.cmdPlay.UseVisualStyleBackColor = true;
			this.cmdPlay.Click += new EventHandler(this.cmdPlay_Click);
			this.cmdStopRecord.Image = SydeTo.Properties.Resources.stop;
			this.cmdStopRecord.Location = new Point(68, 233);
			this.cmdStopRecord.Name = "cmdStopRecord";
			this.cmdStopRecord.Size = new Size(32, 32);
			this.cmdStopRecord.TabIndex = 22;
			this.cmdStopRecord.UseVisualStyleBackColor = true;
			this.cmdStopRecord.Click += new EventHandler(this.cmdStopRecord_Click);
			this.cmdRecord.FlatAppearance.BorderSize = 0;
			this.cmdRecord.Image = SydeTo.Properties.Resources.recorder;
			this.cmdRecord.Location = new Point(30, 233);
			this.cmdRecord.Name = "cmdRecord";
			this.cmdRecord.Size = new Size(32, 32);
			this.cmdRecord.TabIndex = 21;
			this.cmdRecord.UseVisualStyleBackColor = true;
			this.cmdRecord.Click += new EventHandler(this.cmdRecord_Click);
			this.chkLowVolDetect.AutoSize = true;
			this.chkLowVolDetect.ForeColor = Color.Teal;
			this.chkLowVolDetect.Location = new Point(30, 233);
			this.chkLowVolDetect.Name = "chkLowVolDetect";
			this.chkLowVolDetect.Size = new Size(159, 16);
			this.chkLowVolDetect.TabIndex = 20;
			this.chkLowVolDetect.Text = "Enable low volume detection";
			this.chkLowVolDetect.UseVisualStyleBackColor = true;
			this.chkLowVolDetect.Visible = false;
			this.lAudioQualityHelp.AutoSize = true;
			this.lAudioQualityHelp.ForeColor = Color.Blue;
			this.lAudioQualityHelp.Location = new Point(184, 175);
			this.lAudioQualityHelp.Name = "lAudioQualityHelp";
			this.lAudioQualityHelp.Size = new Size(37, 12);
			this.lAudioQualityHelp.TabIndex = 19;
			this.lAudioQualityHelp.TabStop = true;
			this.lAudioQualityHelp.Text = "(說明)";
			this.lAudioQualityHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lAudioQualityHelp_LinkClicked);
			this.cmbAudioQuality.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAudioQuality.FormattingEnabled = true;
			this.cmbAudioQuality.Location = new Point(62, 171);
			this.cmbAudioQuality.Name = "cmbAudioQuality";
			this.cmbAudioQuality.Size = new Size(110, 20);
			this.cmbAudioQuality.TabIndex = 18;
			this.lAudioQuality.ForeColor = Color.Teal;
			this.lAudioQuality.Location = new Point(8, 173);
			this.lAudioQuality.Name = "lAudioQuality";
			this.lAudioQuality.Size = new Size(49, 16);
			this.lAudioQuality.TabIndex = 17;
			this.lAudioQuality.Text = "quality:";
			this.lAudioQuality.TextAlign = ContentAlignment.MiddleRight;
			this.chkRecSystemAudio.AutoSize = true;
			this.chkRecSystemAudio.ForeColor = Color.Teal;
			this.chkRecSystemAudio.Location = new Point(62, 100);
			this.chkRecSystemAudio.Name = "chkRecSystemAudio";
			this.chkRecSystemAudio.Size = new Size(121, 16);
			this.chkRecSystemAudio.TabIndex = 16;
			this.chkRecSystemAudio.Text = "Record system audio";
			this.chkRecSystemAudio.UseVisualStyleBackColor = true;
			this.panelVolume.BorderStyle = BorderStyle.Fixed3D;
			this.panelVolume.Location = new Point(62, 52);
			this.panelVolume.Name = "panelVolume";
			this.panelVolume.Size = new Size(211, 18);
			this.panelVolume.TabIndex = 15;
			this.lVolumeLevel.ForeColor = Color.Teal;
			this.lVolumeLevel.Location = new Point(2, 25);
			this.lVolumeLevel.Name = "lVolumeLevel";
			this.lVolumeLevel.Size = new Size(55, 18);
			this.lVolumeLevel.TabIndex = 14;
			this.lVolumeLevel.Text = "Level:";
			this.lVolumeLevel.TextAlign = ContentAlignment.TopRight;
			this.checkBox2.AutoSize = true;
			this.checkBox2.ForeColor = Color.Teal;
			this.checkBox2.Location = new Point(163, 153);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(77, 16);
			this.checkBox2.TabIndex = 13;
			this.checkBox2.Text = "checkBox2";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.Visible = false;
			this.checkBox2.Click += new EventHandler(this.checkBox2_Click);
			this.checkBox1.AutoSize = true;
			this.checkBox1.ForeColor = Color.Teal;
			this.checkBox1.Location = new Point(62, 153);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(77, 16);
			this.checkBox1.TabIndex = 12;
			this.checkBox1.Text = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			this.checkBox1.Click += new EventHandler(this.checkBox1_Click);
			this.lMicrophone.ForeColor = Color.Teal;
			this.lMicrophone.Location = new Point(2, 127);
			this.lMicrophone.Name = "lMicrophone";
			this.lMicrophone.Size = new Size(55, 12);
			this.lMicrophone.TabIndex = 11;
			this.lMicrophone.Text = "Device:";
			this.lMicrophone.TextAlign = ContentAlignment.TopRight;
			this.cmbAudioDevice.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAudioDevice.FormattingEnabled = true;
			this.cmbAudioDevice.Location = new Point(62, 124);
			this.cmbAudioDevice.Name = "cmbAudioDevice";
			this.cmbAudioDevice.Size = new Size(211, 20);
			this.cmbAudioDevice.TabIndex = 10;
			this.cmbAudioDevice.DropDownClosed += new EventHandler(this.cmbAudioDevice_DropDownClosed);
			this.trackBarVolume.LargeChange = 1;
			this.trackBarVolume.Location = new Point(54, 14);
			this.trackBarVolume.Name = "trackBarVolume";
			this.trackBarVolume.Size = new Size(227, 45);
			this.trackBarVolume.TabIndex = 8;
			this.trackBarVolume.TickStyle = TickStyle.TopLeft;
			this.trackBarVolume.Scroll += new EventHandler(this.trackBarVolume_Scroll);
			this.tmrInitDevice.Tick += new EventHandler(this.tmrInitDevice_Tick);
			this.cmdRefresh.Location = new Point(88, 575);
			this.cmdRefresh.Name = "cmdRefresh";
			this.cmdRefresh.Size = new Size(71, 29);
			this.cmdRefresh.TabIndex = 2;
			this.cmdRefresh.Text = "Refresh";
			this.cmdRefresh.UseVisualStyleBackColor = true;
			this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
			this.cmdSave.Location = new Point(165, 575);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new Size(71, 29);
			this.cmdSave.TabIndex = 3;
			this.cmdSave.Text = "Save";
			this.cmdSave.UseVisualStyleBackColor = true;
			this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
			this.cmdCancel.Location = new Point(242, 575);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new Size(71, 29);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			this.tmrGetVol.Interval = 200;
			this.tmrGetVol.Tick += new EventHandler(this.tmrGetVol_Tick);
			this.tmrGetRecTime.Tick += new EventHandler(this.tmrGetRecTime_Tick);
			this.tmrGetPlayTime.Tick += new EventHandler(this.tmrGetPlayTime_Tick);
			this.lAudioNoiseSuppressionLevel.ForeColor = Color.Teal;
			this.lAudioNoiseSuppressionLevel.Location = new Point(8, 203);
			this.lAudioNoiseSuppressionLevel.Name = "lAudioNoiseSuppressionLevel";
			this.lAudioNoiseSuppressionLevel.Size = new Size(49, 16);
			this.lAudioNoiseSuppressionLevel.TabIndex = 28;
			this.lAudioNoiseSuppressionLevel.Text = "降噪音:";
			this.lAudioNoiseSuppressionLevel.TextAlign = ContentAlignment.MiddleRight;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(330, 608);
			base.Controls.Add(this.lDeviceChecking);
			base.Controls.Add(this.cmdCancel);
			base.Controls.Add(this.cmdSave);
			base.Controls.Add(this.cmdRefresh);
			base.Controls.Add(this.frameAudioDevice);
			base.Controls.Add(this.frameVideoDevice);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmDevice";
			base.StartPosition = FormStartPosition.Manual;
			this.Text = "Device Setting";
			base.FormClosing += new FormClosingEventHandler(this.frmDevice_FormClosing);
			base.Load += new EventHandler(this.frmDevice_Load);
			this.frameVideoDevice.ResumeLayout(false);
			this.frameVideoDevice.PerformLayout();
			this.panelVideo.ResumeLayout(false);
			((ISupportInitialize)this.picVideo).EndInit();
			this.frameAudioDevice.ResumeLayout(false);
			this.frameAudioDevice.PerformLayout();
			((ISupportInitialize)this.trackBarVolume).EndInit();
			base.ResumeLayout(false);
		}
		/// <summary>
		/// Layout is applied later in Load; the volume meter draws into panelVolume, and the
		/// checking banner stays hidden until device work starts.
		/// </summary>
		public frmDevice(frmDevice.LayoutType nLayoutType = frmDevice.LayoutType.FULL)
		{
			this.InitializeComponent();
			Lang.FormCultureLanguage(this);
			this.picVideo.BackColor = Color.Black;
			this.lDeviceChecking.Visible = false;
			this._volBar = new VolumeBar(this.panelVolume);
			this.m_nLayoutType = nLayoutType;
		}
		/// <summary>
		/// Device setup is put off to the first tmrInitDevice tick, so it runs after Load returns
		/// rather than inside it.
		/// </summary>
		private void frmDevice_Load(object sender, EventArgs e)
		{
			this.InitialLayout();
			this.tmrInitDevice.Enabled = true;
		}
		/// <summary>
		/// Widens the audio frame by nOffset and shifts every Button, and every control starting at
		/// or right of nLabelRight, by the same amount; labels further left get wider instead. For
		/// example, with offset 20 and trackBarVolume.Left at 54, cmbAudioDevice moves from 62 to
		/// 82, and lMicrophone grows from 55 to 75 wide.
		/// </summary>
		private void ModifyAudioControlPos(int nLabelRight, int nOffset)
		{
			this.frameAudioDevice.Width += nOffset;
			foreach (Control control in this.frameAudioDevice.Controls)
			{
				if (control is Button || control.Left >= nLabelRight)
				{
					control.Location = new Point(control.Location.X + nOffset, control.Location.Y);
				}
				else if (control is Label)
				{
					control.ClientSize = new Size(control.ClientSize.Width + nOffset, control.ClientSize.Height);
				}
			}
		}
		/// <summary>
		/// The device and size controls shift by the full offset, while chkVideo and the preview
		/// panel shift by half, keeping the preview centred; integer division turns an offset of 15
		/// into 7.
		/// </summary>
		private void ModifyVideoControlPos(int nOffset)
		{
			this.frameVideoDevice.Width += nOffset;
			foreach (Control control in this.frameVideoDevice.Controls)
			{
				if (control == this.lCamera || control == this.cmbVideoDevice || control == this.lVideoSize || control == this.cmbVideoSize)
				{
					control.Location = new Point(control.Location.X + nOffset, control.Location.Y);
				}
				else
				{
					control.Location = new Point(control.Location.X + nOffset / 2, control.Location.Y);
				}
			}
		}
		/// <summary>
		/// For English, when the audio frame is shown, measures the natural width of the
		/// noise-suppression label and widens the form by the extra amount. For example, a 49-pixel
		/// label whose text needs 90 gives num = 41. A shorter text gives a negative num, which
		/// narrows the form. The frames, the buttons and the height are then arranged per
		/// LayoutType.
		/// </summary>
		private void InitialLayout()
		{
			if (this.m_nLayoutType != frmDevice.LayoutType.VIDEO_ONLY && Lang.GetResource("frmCommon", "lang", "") == "en")
			{
				// The current size is kept because turning AutoSize on resizes the label; it is
				// restored right after reading the natural width.
				Size clientSize = this.lAudioNoiseSuppressionLevel.ClientSize;
				this.lAudioNoiseSuppressionLevel.AutoSize = true;
				int width = this.lAudioNoiseSuppressionLevel.Width;
				this.lAudioNoiseSuppressionLevel.AutoSize = false;
				this.lAudioNoiseSuppressionLevel.ClientSize = clientSize;
				int num = width - clientSize.Width;
				// Only FULL shows the video frame, so only then is it widened as well.
				if (this.m_nLayoutType == frmDevice.LayoutType.FULL)
				{
					this.ModifyVideoControlPos(num);
				}
				this.ModifyAudioControlPos(this.trackBarVolume.Left, num);
				base.ClientSize = new Size(base.ClientSize.Width + num, base.ClientSize.Height);
				this.cmdRefresh.Location = new Point(this.cmdRefresh.Location.X + num, this.cmdRefresh.Location.Y);
				this.cmdSave.Location = new Point(this.cmdSave.Location.X + num, this.cmdSave.Location.Y);
				this.cmdCancel.Location = new Point(this.cmdCancel.Location.X + num, this.cmdCancel.Location.Y);
			}
			// The visible frames are stacked top-down with gaps scaled for DPI, the three buttons
			// share the row below, and the client height is fitted to that row.
			if (this.m_nLayoutType == frmDevice.LayoutType.FULL)
			{
				this.frameVideoDevice.Visible = true;
				this.frameAudioDevice.Visible = true;
				this.frameVideoDevice.Location = new Point(this.frameVideoDevice.Left, Global.ScaleY_ByDpi(8));
				this.frameAudioDevice.Location = new Point(this.frameAudioDevice.Left, this.frameVideoDevice.Bottom + Global.ScaleY_ByDpi(7));
				this.cmdRefresh.Location = new Point(this.cmdRefresh.Left, this.frameAudioDevice.Bottom + Global.ScaleY_ByDpi(7));
				this.cmdSave.Location = new Point(this.cmdSave.Left, this.cmdRefresh.Top);
				this.cmdCancel.Location = new Point(this.cmdCancel.Left, this.cmdRefresh.Top);
				this.lDeviceChecking.Location = new Point(Global.ScaleX_ByDpi(67), Global.ScaleY_ByDpi(136));
				base.ClientSize = new Size(base.ClientSize.Width, this.cmdRefresh.Bottom + Global.ScaleY_ByDpi(8));
				base.CenterToScreen();
			}
			else if (this.m_nLayoutType == frmDevice.LayoutType.VIDEO_ONLY)
			{
				this.frameVideoDevice.Visible = true;
				this.frameAudioDevice.Visible = false;
				this.frameVideoDevice.Location = new Point(this.frameVideoDevice.Left, Global.ScaleY_ByDpi(8));
				this.cmdRefresh.Location = new Point(this.cmdRefresh.Left, this.frameVideoDevice.Bottom + Global.ScaleY_ByDpi(7));
				this.cmdSave.Location = new Point(this.cmdSave.Left, this.cmdRefresh.Top);
				this.cmdCancel.Location = new Point(this.cmdCancel.Left, this.cmdRefresh.Top);
				this.lDeviceChecking.Location = new Point(Global.ScaleX_ByDpi(67), Global.ScaleY_ByDpi(136));
				base.ClientSize = new Size(base.ClientSize.Width, this.cmdRefresh.Bottom + Global.ScaleY_ByDpi(8));
			}
			else if (this.m_nLayoutType == frmDevice.LayoutType.AUDIO_ONLY)
			{
				this.frameVideoDevice.Visible = false;
				this.frameAudioDevice.Visible = true;
				this.frameAudioDevice.Location = new Point(this.frameAudioDevice.Left, Global.ScaleY_ByDpi(8));
				this.cmdRefresh.Location = new Point(this.cmdRefresh.Left, this.frameAudioDevice.Bottom + Global.ScaleY_ByDpi(7));
				this.cmdSave.Location = new Point(this.cmdSave.Left, this.cmdRefresh.Top);
				this.cmdCancel.Location = new Point(this.cmdCancel.Left, this.cmdRefresh.Top);
				this.lDeviceChecking.Location = new Point(Global.ScaleX_ByDpi(67), Global.ScaleY_ByDpi(66));
				base.ClientSize = new Size(base.ClientSize.Width, this.cmdRefresh.Bottom + Global.ScaleY_ByDpi(8));
			}
			// The order matters: cmdPlay takes cmdStopRecord's old position before cmdStopRecord
			// moves onto cmdRecord. With designer positions 30, 68, 106 and 143, Record and
			// StopRecord share x=30, Play and Stop share x=68, and the time label sits at 68+32
			// plus 6 scaled for DPI.
			this.cmdPlay.Left = this.cmdStopRecord.Left;
			this.cmdStopRecord.Left = this.cmdRecord.Left;
			this.cmdStop.Left = this.cmdPlay.Left;
			this.cmdStopRecord.Visible = false;
			this.cmdStop.Visible = false;
			this.cmdPlay.Visible = true;
			this.cmdRecord.Visible = true;
			// Play stays disabled until a test recording exists.
			this.cmdPlay.Enabled = false;
			this.lTimeString.Left = this.cmdStop.Left + this.cmdStop.Width + Global.ScaleX_ByDpi(6);
		}
		/// <summary>
		/// Selects the first item whose text matches exactly; when nothing matches, the current
		/// selection stays.
		/// </summary>
		private void SelectVideoSize(string strVideoSize)
		{
			for (int i = 0; i < this.cmbVideoSize.Items.Count; i++)
			{
				if (this.cmbVideoSize.Items[i].ToString() == strVideoSize)
				{
					this.cmbVideoSize.SelectedIndex = i;
					break;
				}
			}
		}
		/// <summary>
		/// The timer is switched off first so the tick runs only once. m_bInitDevice stays true for
		/// the whole body, so the selections set here do not reach the change handlers.
		/// </summary>
		private void tmrInitDevice_Tick(object sender, EventArgs e)
		{
			this.tmrInitDevice.Enabled = false;
			this.m_bInitDevice = true;
			this.LoadDevice();
			// Silent mode is read first because it decides whether system audio can be offered.
			this.chkSilentMode.Checked = (FsRegistry.GetSetting("configure", "chkSilentMode", "0") == "1");
			// System audio is offered only when WinVersion is at least 60, CanRecordSystemAudio is
			// positive and silent mode is off. When it can't be offered outside silent mode, the
			// saved flag is forced to "0". In silent mode the saved flag is left alone, so
			// chkSilentMode_CheckedChanged can restore it later.
			if (Global.WinVersion >= 60 && FsApi.CanRecordSystemAudio() > 0 && !this.chkSilentMode.Checked)
			{
				this.chkRecSystemAudio.Enabled = true;
			}
			else
			{
				this.chkRecSystemAudio.Enabled = false;
				if (!this.chkSilentMode.Checked)
				{
					FsRegistry.SaveSetting("configure", "chkRecSystemAudio", "0");
				}
			}
			this.chkRecSystemAudio.Checked = (FsRegistry.GetSetting("configure", "chkRecSystemAudio", "0") == "1" && !this.chkSilentMode.Checked);
			// The localized list is split on newlines and must give exactly three entries, or
			// English defaults are used; indexes 0, 1 and 2 stand for bitrates 96, 64 and 32.
			string resource = Lang.GetResource(this.Name, "audioQualityList", "best\ngood\nnormal");
			string[] array = resource.Split(new string[]
			{
				"\n"
			}, StringSplitOptions.RemoveEmptyEntries);
			if (array.Length != 3)
			{
				array = new string[]
				{
					"best",
					"good",
					"normal"
				};
			}
			this.cmbAudioQuality.Items.AddRange(array);
			int num;
			// A non-empty project fixes its own bitrate, so the quality controls are locked and
			// the help link is shown; otherwise the bitrate comes from Global.Fsp.
			if (File.Exists(Global.SingleProjectFile) && FsApi.IsEmptyProject(Global.SingleProjectFile) == 0)
			{
				num = FsApi.GetAudioBitrate(Global.SingleProjectFile);
				this.lAudioQuality.Enabled = false;
				this.cmbAudioQuality.Enabled = false;
				this.lAudioQualityHelp.Visible = true;
			}
			else
			{
				this.lAudioQualityHelp.Visible = false;
				num = Convert.ToInt32(Global.Fsp.AudioBitrate);
			}
			// 96 maps to index 0, 64 to 1 and 32 to 2; any other bitrate, such as 48, falls back
			// to index 2.
			switch (num)
			{
			case 32:
				this.cmbAudioQuality.SelectedIndex = 2;
				break;
			case 64:
				this.cmbAudioQuality.SelectedIndex = 1;
				break;
			default:
				if (num == 96)
				{
					this.cmbAudioQuality.SelectedIndex = 0;
				}
				else
				{
					this.cmbAudioQuality.SelectedIndex = 2;
				}
				break;
			}
			this.cmbVideoSize.Items.Add("160x120");
			this.cmbVideoSize.Items.Add("240x180");
			this.cmbVideoSize.Items.Add("320x240");
			// The highest set bit wins: 4 gives 320x240, 2 gives 240x180 and 1 gives 160x120, so
			// an attribute of 6 gives 320x240.
			int videoAttribute = FsApi.GetVideoAttribute(Global.SingleProjectFile);
			if ((videoAttribute & 4) > 0)
			{
				this.m_strVideoSizeInFile = "320x240";
			}
			else if ((videoAttribute & 2) > 0)
			{
				this.m_strVideoSizeInFile = "240x180";
			}
			else if ((videoAttribute & 1) > 0)
			{
				this.m_strVideoSizeInFile = "160x120";
			}
			else
			{
				this.m_strVideoSizeInFile = "";
			}
			// Index 0 is selected first so there is always a selection. If no size was saved,
			// video starts unchecked and the project's size is used; when the project has no size
			// either, 160x120 stays selected and becomes _curVideoSize.
			this.cmbVideoSize.SelectedIndex = 0;
			this.SelectVideoSize(this._curVideoSize);
			if (this._curVideoSize == "")
			{
				this.chkVideo.Checked = false;
				this.SelectVideoSize(this.m_strVideoSizeInFile);
				this._curVideoSize = this.cmbVideoSize.Text;
			}
			else
			{
				this.chkVideo.Checked = true;
			}
			// The preview box is always 240x180, whatever size is chosen.
			this.SetPicVideoSize("240x180");
			// The localized list must give exactly five entries; the saved level is used directly
			// as the index into it.
			string resource2 = Lang.GetResource(this.Name, "audioNoiseSuppressionList", "None\nLow\nMedium\nHigh\nVery High");
			string[] array2 = resource2.Split(new string[]
			{
				"\n"
			}, StringSplitOptions.RemoveEmptyEntries);
			if (array2.Length != 5)
			{
				array2 = new string[]
				{
					"None",
					"Low",
					"Medium",
					"High",
					"Very High"
				};
			}
			this.cmbAudioNoiseSuppressionLevel.Items.AddRange(array2);
			int audioNoiseSuppressionLevel = Global.GetAudioNoiseSuppressionLevel();
			this.cmbAudioNoiseSuppressionLevel.SelectedIndex = audioNoiseSuppressionLevel;
			// The banner is repainted right away because SetDevice runs on the UI thread and
			// blocks painting until it returns.
			this.lDeviceChecking.Visible = true;
			this.lDeviceChecking.Refresh();
			this.SetDevice();
			this.lDeviceChecking.Visible = false;
			this.lDeviceChecking.Refresh();
			this.m_bInitDevice = false;
		}
		/// <summary>
		/// Reads only the device names and the video size; SetDevice fills in the rest of the
		/// device details.
		/// </summary>
		private void LoadDevice()
		{
			this._curAudioDevice.Name = FsRegistry.GetSetting("configure", "audioDevice", "");
			this._curVideoDevice.Name = FsRegistry.GetSetting("configure", "videoDevice", "");
			this._curVideoSize = Global.Fsp.VideoSize;
		}
		/// <summary>
		/// In AUDIO_ONLY the video settings are left alone. With video on and a named device, the
		/// bitrate follows the size: 160x120 gives 96, 240x180 gives 192 and 320x240 gives 320,
		/// while any other size keeps the old bitrate. With video off, the bitrate becomes 96 and
		/// the size is cleared.
		/// </summary>
		private void SaveDevice()
		{
			try
			{
				if (this.m_nLayoutType != frmDevice.LayoutType.AUDIO_ONLY)
				{
					FsRegistry.SaveSetting("configure", "videoDevice", this._curVideoDevice.Name);
					if (this.chkVideo.Checked && this._curVideoDevice.Name != "")
					{
						Global.Fsp.VideoSize = this._curVideoSize;
						FsRegistry.SaveSetting("configure", "videoSize", this._curVideoSize);
						if (this._curVideoSize == "160x120")
						{
							Global.Fsp.VideoBitrate = "96";
						}
						else if (this._curVideoSize == "240x180")
						{
							Global.Fsp.VideoBitrate = "192";
						}
						else if (this._curVideoSize == "320x240")
						{
							Global.Fsp.VideoBitrate = "320";
						}
					}
					else
					{
						Global.Fsp.VideoBitrate = "96";
						Global.Fsp.VideoSize = "";
						FsRegistry.SaveSetting("configure", "videoSize", "");
					}
				}
				FsRegistry.SaveSetting("configure", "audioDevice", this._curAudioDevice.Name);
				FsRegistry.SaveSetting("configure", "chkSilentMode", this.chkSilentMode.Checked ? "1" : "0");
				// In silent mode the system-audio flag is not written, so the value from before
				// silent mode was turned on survives.
				if (!this.chkSilentMode.Checked)
				{
					FsRegistry.SaveSetting("configure", "chkRecSystemAudio", this.chkRecSystemAudio.Checked ? "1" : "0");
				}
				// Audio quality is written only when the project file is missing or empty,
				// matching the lock applied at init; index 0 stores 96, 1 stores 64 and 2 stores
				// 32.
				if (!File.Exists(Global.SingleProjectFile) || FsApi.IsEmptyProject(Global.SingleProjectFile) != 0)
				{
					int selectedIndex = this.cmbAudioQuality.SelectedIndex;
					if (selectedIndex != 0)
					{
						if (selectedIndex != 1)
						{
							if (selectedIndex == 2)
							{
								Global.Fsp.AudioBitrate = "32";
							}
						}
						else
						{
							Global.Fsp.AudioBitrate = "64";
						}
					}
					else
					{
						Global.Fsp.AudioBitrate = "96";
					}
					FsRegistry.SaveSetting("configure", "audioBitrate", Global.Fsp.AudioBitrate.ToString());
				}
				Global.SetAudioNoiseSuppressionLevel(this.cmbAudioNoiseSuppressionLevel.SelectedIndex);
				// The settings are written into the project only when project.fsp exists in the
				// project folder.
				if (File.Exists(Global.ProjectFolder + "\\project.fsp"))
				{
					Global.FspSaveInSingleProj();
				}
			}
			catch (Exception ex)
			{
				// Any failure is shown here; cmdSave_Click still closes the form afterwards.
				MessageBox.Show(ex.Message, "Device Save Error!");
			}
		}
		/// <summary>
		/// Parses "WxH" and centres picVideo in the panel's client area; for example, a 160-wide
		/// image in a 240-wide client area gets Left = (240-160)/2 = 40.
		/// </summary>
		private void SetPicVideoSize(string videoSize)
		{
			string[] array = videoSize.Split(new char[]
			{
				'x'
			});
			this.picVideo.Width = Convert.ToInt32(array[0]);
			this.picVideo.Height = Convert.ToInt32(array[1]);
			this.picVideo.Left = (this.panelVideo.ClientSize.Width - this.picVideo.Width) / 2;
			this.picVideo.Top = (this.panelVideo.ClientSize.Height - this.picVideo.Height) / 2;
			this.picVideo.Refresh();
		}
		/// <summary>
		/// Closes the native devices before SetDevice reopens them, with a refresh banner shown
		/// while it works.
		/// </summary>
		private void ResetDevice()
		{
			this.lDeviceChecking.Text = Lang.GetResource("frmDevice", "lDeviceRefresh", "Refreshing Device ...");
			this.lDeviceChecking.Visible = true;
			this.lDeviceChecking.Refresh();
			FsApi.CloseAVDevice();
			this.SetDevice();
			this.lDeviceChecking.Visible = false;
			this.lDeviceChecking.Refresh();
		}
		/// <summary>
		/// flag means video should not be opened: it is set when Video is unchecked or the layout
		/// is AUDIO_ONLY. The method resets control states, resets the native layer, lists the
		/// devices, fills both combos, opens the devices into picVideo, and then enables controls
		/// according to the status code returned.
		/// </summary>
		private void SetDevice()
		{
			bool flag = false;
			this.trackBarVolume.Enabled = false;
			this.lVideoMsg.Visible = false;
			this.tmrGetVol.Enabled = false;
			this.checkBox1.Visible = false;
			this.checkBox2.Visible = false;
			this.lVolumeLevel.Enabled = true;
			this.cmdSave.Enabled = true;
			this.cmbAudioDevice.Enabled = true;
			this.chkVideo.Enabled = true;
			if (!this.chkVideo.Checked)
			{
				flag = true;
				this.picVideo.Visible = false;
				this.lCamera.Enabled = false;
				this.lVideoSize.Enabled = false;
				this.cmbVideoSize.Enabled = false;
				this.cmbVideoDevice.Enabled = false;
			}
			else
			{
				if (this.m_nLayoutType == frmDevice.LayoutType.AUDIO_ONLY)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
				this.picVideo.Visible = true;
				this.lCamera.Enabled = true;
				this.lVideoSize.Enabled = true;
				this.cmbVideoSize.Enabled = true;
				this.cmbVideoDevice.Enabled = true;
			}
			// A result of 0 stops here, before the device lists are rebuilt.
			int num = FsApi.fsResetAVDevice();
			if (num == 0)
			{
				MessageBox.Show("ResetAVDevice Error!", Global.MsgTitle);
				return;
			}
			AVDevice[] array = null;
			AVDevice[] array2 = null;
			bool curDevice = Global.GetDeviceAry(ref array, "audio");
			bool curDevice2 = Global.GetDeviceAry(ref array2, "video");
			// Once video has been opened on any pass, every later call passes false as the first
			// argument.
			if (flag && !this._hasSetVidDevice)
			{
				Global.SetCurDevice(true, false, this._curVideoDevice, this._curAudioDevice, array2, array);
			}
			else
			{
				this._hasSetVidDevice = true;
				Global.SetCurDevice(false, false, this._curVideoDevice, this._curAudioDevice, array2, array);
			}
			this.cmbAudioDevice.Items.Clear();
			this.cmbVideoDevice.Items.Clear();
			if (curDevice2)
			{
				// A DV device fills the video combo on its own and locks it; further down, the
				// audio combo is also given the DV device's name.
				if (this._curVideoDevice.Category == "DV")
				{
					this.cmbVideoDevice.Items.Add(this._curVideoDevice.Name);
					this.cmbVideoDevice.SelectedIndex = 0;
					this.cmbVideoDevice.Enabled = false;
					if (!this._hasShownDvMsg)
					{
						this._hasShownDvMsg = true;
						MessageBox.Show(Lang.GetResource("frmDevice", "msgDvExists", ""), Global.MsgTitle);
					}
				}
				else
				{
					for (int i = 0; i < array2.Length; i++)
					{
						this.cmbVideoDevice.Items.Add(array2[i].Name);
					}
					// Index 0 is the default, and the saved name is selected instead when it is in
					// the list.
					this.cmbVideoDevice.SelectedIndex = 0;
					for (int j = 0; j < this.cmbVideoDevice.Items.Count; j++)
					{
						if (this.cmbVideoDevice.Items[j].ToString() == this._curVideoDevice.Name)
						{
							this.cmbVideoDevice.SelectedIndex = j;
							break;
						}
					}
				}
			}
			else
			{
				// With no video device, a placeholder is shown, the Video box is cleared and
				// disabled, and the message panel explains why.
				this.cmbVideoDevice.Items.Add("(None)");
				this.cmbVideoDevice.SelectedIndex = 0;
				this.cmbVideoDevice.Enabled = false;
				this.cmbVideoSize.Enabled = false;
				this.chkVideo.Enabled = false;
				this.chkVideo.Checked = false;
				this.picVideo.Visible = false;
				this.lCamera.Enabled = false;
				this.lVideoSize.Enabled = false;
				this.lVideoMsg.Text = Lang.GetResource("frmDevice", "msgNoVideoDevice", "No video device");
				this.lVideoMsg.Visible = true;
			}
			if (this._curVideoDevice.Category != "DV")
			{
				if (curDevice)
				{
					for (int k = 0; k < array.Length; k++)
					{
						this.cmbAudioDevice.Items.Add(array[k].Name);
					}
					this.cmbAudioDevice.SelectedIndex = 0;
					for (int l = 0; l < this.cmbAudioDevice.Items.Count; l++)
					{
						if (this.cmbAudioDevice.Items[l].ToString() == this._curAudioDevice.Name)
						{
							this.cmbAudioDevice.SelectedIndex = l;
							break;
						}
					}
				}
				else
				{
					this.cmbAudioDevice.Items.Add("(None)");
					this.cmbAudioDevice.SelectedIndex = 0;
					this.cmbAudioDevice.Enabled = false;
				}
			}
			else
			{
				this.cmbAudioDevice.Items.Add(this._curVideoDevice.Name);
				this.cmbAudioDevice.SelectedIndex = 0;
				this.cmbAudioDevice.Enabled = false;
			}
			// The native check writes text into this 1024-character buffer; it starts filled with
			// spaces, so a '\0' found later marks where returned text ends.
			char[] array3 = new char[1024];
			for (int m = 0; m < array3.Length; m++)
			{
				array3[m] = ' ';
			}
			if (this._changeAudioDev)
			{
				// A result of -1 on this path means the device is locked: the user is told,
				// bExitProgram is set and the form closes. When WinVersion is at least 60, the
				// audio device name is then fetched into a buffer and used to create the mixer.
				num = FsApi.CheckAVDevice(this.picVideo.Handle, this.picVideo.Width, this.picVideo.Height, array3);
				if (num == -1)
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
					base.Close();
					return;
				}
				if (Global.WinVersion >= 60)
				{
					char[] array4 = new char[1024];
					for (int n = 0; n < array4.Length; n++)
					{
						array4[n] = ' ';
					}
					FsApi.fsGetAudioDevice(array4);
					FsApi.CreateAudioMixer(array4);
				}
			}
			else
			{
				// Device checks that don't come from an audio-device change go through Global's
				// double check with the saved audio device name.
				num = Global.DoubleCheckAVDevice(this.picVideo.Handle, this.picVideo.Width, this.picVideo.Height, array3, this._curAudioDevice.Name);
			}
			// -1 here means no audio device is usable, so saving is disabled.
			if (num == -1)
			{
				MessageBox.Show(Lang.GetResource("frmDevice", "msgNoAudio", ""), Global.MsgTitle);
				this.cmdSave.Enabled = false;
				return;
			}
			// Status 1: volume can be adjusted, and the video message says either not enabled or
			// failed to open; without a video device the "No video device" text stays. Status 2:
			// the trackbar is set to maximum but stays disabled, the meter runs, and either the
			// video controls or the audio combo are locked. Status 3: volume can be adjusted, with
			// a message only when video is off. Any other value changes nothing.
			if (num == 1)
			{
				this.trackBarVolume.Enabled = true;
				if (curDevice2)
				{
					if (flag)
					{
						this.lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
					}
					else
					{
						this.lVideoMsg.Text = Lang.GetResource("frmDevice", "msgFailToOpenVideoDevice", "Fail to open video device");
					}
				}
				this.lVideoMsg.Visible = true;
			}
			else if (num == 2)
			{
				this.trackBarVolume.Value = this.trackBarVolume.Maximum;
				this.lVolumeLevel.Enabled = false;
				this.tmrGetVol.Enabled = true;
				if (flag)
				{
					this.cmbVideoDevice.Enabled = false;
					this.cmbVideoSize.Enabled = false;
					this.lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
					this.lVideoMsg.Visible = true;
				}
				else
				{
					this.cmbAudioDevice.Enabled = false;
				}
			}
			else if (num == 3)
			{
				this.trackBarVolume.Enabled = true;
				if (flag)
				{
					this.lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
					this.lVideoMsg.Visible = true;
				}
			}
			// For statuses 1 and 3, the buffer must contain a '\0'; if it doesn't, the volume is
			// zeroed and disabled and the meter is not started.
			if (num == 1 || num == 3)
			{
				bool flag2 = false;
				for (int num2 = 0; num2 < array3.Length; num2++)
				{
					if (array3[num2] == '\0')
					{
						flag2 = true;
						break;
					}
				}
				if (!flag2)
				{
					this.trackBarVolume.Enabled = false;
					this.trackBarVolume.Value = 0;
					return;
				}
				// A negative scale shows an error but still starts the meter; otherwise the value
				// is capped at 10, the TrackBar's default Maximum, which the designer leaves
				// unchanged.
				int num3 = FsApi.GetVolumeScale();
				if (num3 < 0)
				{
					MessageBox.Show(Lang.GetResource("frmDevice", "msgGetVolumeError", ""), Global.MsgTitle);
					this.trackBarVolume.Enabled = false;
					this.trackBarVolume.Value = 0;
					this.tmrGetVol.Enabled = true;
					return;
				}
				num3 = Math.Min(num3, 10);
				this.trackBarVolume.Value = num3;
				this.tmrGetVol.Enabled = true;
				// Below version 60, the text up to '\0' is split on ';'. The first two non-empty
				// parts become checkBox1 and checkBox2, with their states read from MixerGet(0)
				// and MixerGet(1); for "A;B", both boxes appear.
				if (Global.WinVersion < 60)
				{
					string text = new string(array3);
					text = text.Substring(0, text.IndexOf('\0'));
					string[] array5 = text.Split(new char[]
					{
						';'
					});
					if (array5.Length > 0 && array5[0].Length > 0)
					{
						this.checkBox1.Text = array5[0];
						this.checkBox1.Checked = (FsApi.MixerGet(0) != 0);
						this.checkBox1.Visible = true;
					}
					if (array5.Length > 1 && array5[1].Length > 0)
					{
						this.checkBox2.Text = array5[1];
						this.checkBox2.Checked = (FsApi.MixerGet(1) != 0);
						this.checkBox2.Visible = true;
					}
				}
			}
		}
		private void tmrGetVol_Tick(object sender, EventArgs e)
		{
			// Called every 200 ms while the meter is on; the volume reading is passed straight to
			// the bar.
			int volume = FsApi.GetAudioVolume();
			this._volBar.SetVolume(volume);
		}
		/// <summary>
		/// Unchecking only hides and disables the video controls; the device stays open. Checking
		/// runs a full SetDevice if video was never opened, and otherwise just shows the controls
		/// again, keeping the device combo locked for DV.
		/// </summary>
		private void chkVideo_Click(object sender, EventArgs e)
		{
			if (!this.chkVideo.Checked)
			{
				this.picVideo.Visible = false;
				this.lCamera.Enabled = false;
				this.lVideoSize.Enabled = false;
				this.cmbVideoSize.Enabled = false;
				this.cmbVideoDevice.Enabled = false;
				this.lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
				this.lVideoMsg.Visible = true;
				return;
			}
			if (!this._hasSetVidDevice)
			{
				this.lDeviceChecking.Text = Lang.GetResource("frmDevice", "lInitVideo", "Initializing video device ...");
				this.lDeviceChecking.Visible = true;
				this.lDeviceChecking.Refresh();
				this.SetDevice();
				this.lDeviceChecking.Visible = false;
				this.lDeviceChecking.Refresh();
				return;
			}
			this.picVideo.Visible = true;
			this.lCamera.Enabled = true;
			this.lVideoSize.Enabled = true;
			this.cmbVideoSize.Enabled = true;
			if (this._curVideoDevice.Category != "DV")
			{
				this.cmbVideoDevice.Enabled = true;
			}
			this.lVideoMsg.Visible = false;
		}
		private void cmbVideoDevice_DropDownClosed(object sender, EventArgs e)
		{
			// The text is read again from the selected item; choosing the same name does nothing,
			// and a new name reopens every device.
			this.cmbVideoDevice.Text = this.cmbVideoDevice.Items[this.cmbVideoDevice.SelectedIndex].ToString();
			if (this.cmbVideoDevice.Text == this._curVideoDevice.Name)
			{
				return;
			}
			this._curVideoDevice.Name = this.cmbVideoDevice.Text;
			this.ResetDevice();
		}
		private void cmbAudioDevice_DropDownClosed(object sender, EventArgs e)
		{
			this.cmbAudioDevice.Text = this.cmbAudioDevice.Items[this.cmbAudioDevice.SelectedIndex].ToString();
			if (this.cmbAudioDevice.Text == this._curAudioDevice.Name)
			{
				return;
			}
			this._curAudioDevice.Name = this.cmbAudioDevice.Text;
			// The flag is set only for this ResetDevice call so that SetDevice takes the
			// audio-change path.
			this._changeAudioDev = true;
			this.ResetDevice();
			this._changeAudioDev = false;
		}
		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			this.ResetDevice();
		}
		private void trackBarVolume_Scroll(object sender, EventArgs e)
		{
			// Sends the trackbar position, 0 to 10, as the volume scale.
			FsApi.SetVolumeScale(this.trackBarVolume.Value);
		}
		private void checkBox1_Click(object sender, EventArgs e)
		{
			FsApi.MixerSet(0, this.checkBox1.Checked ? 1 : 0);
		}
		private void checkBox2_Click(object sender, EventArgs e)
		{
			FsApi.MixerSet(1, this.checkBox2.Checked ? 1 : 0);
		}
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}
		private void cmdSave_Click(object sender, EventArgs e)
		{
			// Saves and then closes; FormClosing still runs its cleanup afterwards.
			this.SaveDevice();
			base.Close();
		}
		/// <summary>
		/// The meter is stopped before the devices close. The saved noise-suppression level is
		/// applied again because Record applies the combo value straight away, even if the user
		/// cancels. The test recording is then deleted.
		/// </summary>
		private void frmDevice_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.tmrGetVol.Enabled = false;
			FsApi.CloseAVDevice();
			FsApi.fsSetAudioSuppressionLevel(Global.GetAudioNoiseSuppressionLevel());
			if (File.Exists(this.m_strTestingAudioFile))
			{
				File.Delete(this.m_strTestingAudioFile);
			}
		}
		/// <summary>
		/// Locks everything that could change devices or close the form while a test runs. The
		/// quality combo comes back only if the project didn't lock it, and the help link is
		/// enabled only when it did.
		/// </summary>
		private void EnableForAudioTesting(bool bEnabled)
		{
			this.frameVideoDevice.Enabled = bEnabled;
			this.cmbAudioQuality.Enabled = (bEnabled && this.lAudioQuality.Enabled);
			this.lAudioQualityHelp.Enabled = (bEnabled && !this.lAudioQuality.Enabled);
			this.cmdSave.Enabled = bEnabled;
			this.cmdCancel.Enabled = bEnabled;
			this.cmdRefresh.Enabled = bEnabled;
			this.chkLowVolDetect.Enabled = bEnabled;
			this.cmbAudioDevice.Enabled = bEnabled;
			this.chkRecSystemAudio.Enabled = bEnabled;
			this.checkBox1.Enabled = bEnabled;
			this.checkBox2.Enabled = bEnabled;
			this.EnableCloseButton(bEnabled);
		}
		private void EnableCloseButton(bool bEnabled)
		{
			// Calls EnableMenuItem on the window's system menu for the item given by the constant,
			// passing 0 to enable it and 1 otherwise.
			WinApi.EnableMenuItem(WinApi.GetSystemMenu(this.Handle, false), 61536u, (uint)(bEnabled ? 0 : 1));
		}
		private void cmdRecord_Click(object sender, EventArgs e)
		{
			this.cmdRecord.Visible = false;
			this.cmdStopRecord.Visible = true;
			if (this.m_strTestingAudioFile == "")
			{
				// The first recording picks a random temp file, and later recordings overwrite it.
				this.m_strTestingAudioFile = Path.GetTempPath() + Path.GetRandomFileName() + ".raw";
			}
			int selectedIndex = this.cmbAudioNoiseSuppressionLevel.SelectedIndex;
			// The combo's noise-suppression level is applied before recording, so the test
			// reflects it even before Save.
			FsApi.fsSetAudioSuppressionLevel(selectedIndex);
			FsApi.StartTestRecordAudio(this.m_strTestingAudioFile);
			this.EnableForAudioTesting(false);
			this.cmdPlay.Enabled = false;
			this.tmrGetRecTime.Enabled = true;
		}
		/// <summary>
		/// If a recording file exists, Play is enabled and clicked straight away, so the controls
		/// stay locked through playback; otherwise they are unlocked here.
		/// </summary>
		private void cmdStopRecord_Click(object sender, EventArgs e)
		{
			this.cmdRecord.Visible = true;
			this.cmdStopRecord.Visible = false;
			FsApi.StopTestRecordAudio();
			this.tmrGetRecTime.Enabled = false;
			if (File.Exists(this.m_strTestingAudioFile))
			{
				this.cmdPlay.Enabled = true;
				this.cmdPlay.PerformClick();
				return;
			}
			this.EnableForAudioTesting(true);
		}
		/// <summary>
		/// Record is disabled too while playing, and tmrGetPlayTime watches for the end of
		/// playback.
		/// </summary>
		private void cmdPlay_Click(object sender, EventArgs e)
		{
			this.cmdPlay.Visible = false;
			this.cmdStop.Visible = true;
			FsApi.PlayTestAudio(this.m_strTestingAudioFile);
			this.EnableForAudioTesting(false);
			this.cmdRecord.Enabled = false;
			this.tmrGetPlayTime.Enabled = true;
		}
		private void cmdStop_Click(object sender, EventArgs e)
		{
			this.cmdPlay.Visible = true;
			this.cmdStop.Visible = false;
			FsApi.StopTestAudio();
			this.EnableForAudioTesting(true);
			this.cmdRecord.Enabled = true;
			this.tmrGetPlayTime.Enabled = false;
		}
		private void tmrGetRecTime_Tick(object sender, EventArgs e)
		{
			// The elapsed time in milliseconds is formatted for the time label.
			int testRecordTime = FsApi.GetTestRecordTime();
			this.lTimeString.Text = FsTime.GetString(testRecordTime, "ms", true, false);
		}
		private void tmrGetPlayTime_Tick(object sender, EventArgs e)
		{
			int playTestTime = FsApi.GetPlayTestTime();
			// A negative time means playback has ended, so Stop is clicked to swap the buttons
			// back and unlock the controls.
			if (playTestTime < 0)
			{
				this.cmdStop.PerformClick();
				return;
			}
			this.lTimeString.Text = FsTime.GetString(playTestTime, "ms", true, false);
		}
		private void lAudioQualityHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MessageBox.Show(Lang.GetResource("frmConfig", "msglAudioQualityHelp", "Cannot set audio quality if project is not empty."));
		}
		/// <summary>
		/// Ignored during init or while Video is off. When the project has index entries and the
		/// choice differs from the project's size, the user is warned and the selection is put
		/// back, with m_bInitDevice blocking the nested event. For example, with a 240x180 project,
		/// picking index 2 shows the message with %s replaced, selects index 1 again, and stores
		/// "240x180".
		/// </summary>
		private void cmbVideoSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.m_bInitDevice)
			{
				return;
			}
			if (!this.chkVideo.Checked)
			{
				return;
			}
			if (Global.Fsp.IndexList.Count > 0 && ((this.m_strVideoSizeInFile == "160x120" && this.cmbVideoSize.SelectedIndex != 0) || (this.m_strVideoSizeInFile == "240x180" && this.cmbVideoSize.SelectedIndex != 1) || (this.m_strVideoSizeInFile == "320x240" && this.cmbVideoSize.SelectedIndex != 2)))
			{
				MessageBox.Show(Lang.GetResource("frmCommon", "msgCannotChangeVideoSize", "").Replace("%s", this.m_strVideoSizeInFile));
				this.m_bInitDevice = true;
				string strVideoSizeInFile;
				if ((strVideoSizeInFile = this.m_strVideoSizeInFile) != null)
				{
					if (!(strVideoSizeInFile == "160x120"))
					{
						if (!(strVideoSizeInFile == "240x180"))
						{
							if (strVideoSizeInFile == "320x240")
							{
								this.cmbVideoSize.SelectedIndex = 2;
							}
						}
						else
						{
							this.cmbVideoSize.SelectedIndex = 1;
						}
					}
					else
					{
						this.cmbVideoSize.SelectedIndex = 0;
					}
				}
				this.m_bInitDevice = false;
			}
			this.cmbVideoSize.Text = this.cmbVideoSize.Items[this.cmbVideoSize.SelectedIndex].ToString();
			this._curVideoSize = this.cmbVideoSize.Text;
		}
		/// <summary>
		/// Checking silent mode clears and disables system audio. Unchecking it enables system
		/// audio again according to capability and restores the flag saved before silent mode was
		/// turned on.
		/// </summary>
		private void chkSilentMode_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_bInitDevice)
			{
				return;
			}
			if (this.chkSilentMode.Checked)
			{
				this.chkRecSystemAudio.Enabled = false;
				this.chkRecSystemAudio.Checked = false;
				return;
			}
			if (Global.WinVersion >= 60 && FsApi.CanRecordSystemAudio() > 0)
			{
				this.chkRecSystemAudio.Enabled = true;
			}
			else
			{
				this.chkRecSystemAudio.Enabled = false;
			}
			this.chkRecSystemAudio.Checked = (FsRegistry.GetSetting("configure", "chkRecSystemAudio", "0") == "1");
		}
	}
}
