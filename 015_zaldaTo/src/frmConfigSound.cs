/*
 * Lets the user choose, preview and save the project's background music. On load it reads the
 * sound file, volume, repeat flag and bitrate from SydeTo.Global.Fsp and loads the project into
 * the embedded player. Browsing checks a chosen audio file, imports it into the project folder and
 * records source path to imported path in m_dicTable, so choosing the same file again skips the
 * import. Volume and repeat changes are pushed to the player through SetFileAndVolume. Saving
 * copies the imported file to BGM.fsa, or deletes the current sound file when nothing valid is
 * selected, then stores volume and repeat and saves the project.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace zaldaTo
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class frmConfigSound : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.Button cmdExit;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Label lFile;
        private System.Windows.Forms.Label lVolume;
        private System.Windows.Forms.TrackBar sldVolume;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.GroupBox UniFrame1;
        private System.Windows.Forms.Label lNote;
        private AxPLAYERLib.AxocxPlayer fsPlayer;
        private System.Windows.Forms.Panel PanelForPlayerHighDpiPos;
        private System.Windows.Forms.Label lVolumePercentage;
        private System.Windows.Forms.Button cmdPlay;
        private System.Windows.Forms.CheckBox chkRepeat;
        /// <summary>
        /// Imported file the player actually uses; txtFile shows the path the user picked, which is
        /// the key into m_dicTable rather than this value.
        /// </summary>
        private string m_strBGMFile = "";
        /// <summary>
        /// Localized Play and Stop captions, filled in on load; cmdPlay and the player's state
        /// event switch the button between them.
        /// </summary>
        private string m_strPlay = "";
        private string m_strStop = "";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// Maps the path shown in txtFile to its imported copy in the project folder; cmdSave only
		/// keeps a sound file whose path is a key here and whose target still exists.
		/// </summary>
		private Dictionary<string, string> m_dicTable = new Dictionary<string, string>();

        public frmConfigSound()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigSound));
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.cmdExit = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.lFile = new System.Windows.Forms.Label();
            this.lVolume = new System.Windows.Forms.Label();
            this.sldVolume = new System.Windows.Forms.TrackBar();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.UniFrame1 = new System.Windows.Forms.GroupBox();
            this.lNote = new System.Windows.Forms.Label();
            this.fsPlayer = new AxPLAYERLib.AxocxPlayer();
            this.PanelForPlayerHighDpiPos = new System.Windows.Forms.Panel();
            this.lVolumePercentage = new System.Windows.Forms.Label();
            this.cmdPlay = new System.Windows.Forms.Button();
            this.chkRepeat = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.sldVolume)).BeginInit();
            this.UniFrame1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fsPlayer)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(223, 8);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(54, 21);
            this.cmdBrowse.TabIndex = 0;
            this.cmdBrowse.Text = "Browse";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // cmdExit
            // 
            this.cmdExit.Location = new System.Drawing.Point(284, 64);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(65, 25);
            this.cmdExit.TabIndex = 1;
            this.cmdExit.Text = "Exit";
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(212, 64);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(65, 25);
            this.cmdSave.TabIndex = 2;
            this.cmdSave.Text = "Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // lFile
            // 
            this.lFile.ForeColor = System.Drawing.Color.Teal;
            this.lFile.Location = new System.Drawing.Point(8, 8);
            this.lFile.Name = "lFile";
            this.lFile.Size = new System.Drawing.Size(41, 17);
            this.lFile.TabIndex = 3;
            this.lFile.Text = "File";
            this.lFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lVolume
            // 
            this.lVolume.ForeColor = System.Drawing.Color.Teal;
            this.lVolume.Location = new System.Drawing.Point(0, 40);
            this.lVolume.Name = "lVolume";
            this.lVolume.Size = new System.Drawing.Size(49, 17);
            this.lVolume.TabIndex = 4;
            this.lVolume.Text = "Volume";
            this.lVolume.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sldVolume
            // 
            this.sldVolume.AutoSize = false;
            this.sldVolume.LargeChange = 0;
            this.sldVolume.Location = new System.Drawing.Point(56, 40);
            this.sldVolume.Maximum = 100;
            this.sldVolume.Name = "sldVolume";
            this.sldVolume.Size = new System.Drawing.Size(300, 17);
            this.sldVolume.TabIndex = 5;
            this.sldVolume.TickFrequency = 10;
            this.sldVolume.Scroll += new System.EventHandler(this.sldVolume_Scroll);
            this.sldVolume.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sldVolume_MouseDown);
            this.sldVolume.MouseMove += new System.Windows.Forms.MouseEventHandler(this.sldVolume_MouseMove);
            this.sldVolume.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sldVolume_MouseUp);
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(56, 8);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(160, 22);
            this.txtFile.TabIndex = 6;
            // 
            // UniFrame1
            // 
            this.UniFrame1.Controls.Add(this.lNote);
            this.UniFrame1.Location = new System.Drawing.Point(364, 3);
            this.UniFrame1.Name = "UniFrame1";
            this.UniFrame1.Size = new System.Drawing.Size(308, 87);
            this.UniFrame1.TabIndex = 7;
            this.UniFrame1.TabStop = false;
            // 
            // lNote
            // 
            this.lNote.ForeColor = System.Drawing.Color.Teal;
            this.lNote.Location = new System.Drawing.Point(10, 15);
            this.lNote.Name = "lNote";
            this.lNote.Size = new System.Drawing.Size(286, 67);
            this.lNote.TabIndex = 0;
            this.lNote.Text = "description";
            // 
            // fsPlayer
            // 
            this.fsPlayer.Enabled = true;
            this.fsPlayer.Location = new System.Drawing.Point(8, 104);
            this.fsPlayer.Name = "fsPlayer";
            this.fsPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("fsPlayer.OcxState")));
            this.fsPlayer.Size = new System.Drawing.Size(664, 445);
            this.fsPlayer.TabIndex = 8;
            this.fsPlayer.OnPlayStateChange += new AxPLAYERLib._IocxPlayerEvents_OnPlayStateChangeEventHandler(this.fsPlayer_OnPlayStateChange);
            // 
            // PanelForPlayerHighDpiPos
            // 
            this.PanelForPlayerHighDpiPos.Location = new System.Drawing.Point(8, 104);
            this.PanelForPlayerHighDpiPos.Name = "PanelForPlayerHighDpiPos";
            this.PanelForPlayerHighDpiPos.Size = new System.Drawing.Size(664, 445);
            this.PanelForPlayerHighDpiPos.TabIndex = 9;
            // 
            // lVolumePercentage
            // 
            this.lVolumePercentage.AutoSize = true;
            this.lVolumePercentage.Location = new System.Drawing.Point(59, 70);
            this.lVolumePercentage.Name = "lVolumePercentage";
            this.lVolumePercentage.Size = new System.Drawing.Size(33, 12);
            this.lVolumePercentage.TabIndex = 10;
            this.lVolumePercentage.Text = "label1";
            // 
            // cmdPlay
            // 
            this.cmdPlay.Location = new System.Drawing.Point(140, 64);
            this.cmdPlay.Name = "cmdPlay";
            this.cmdPlay.Size = new System.Drawing.Size(65, 25);
            this.cmdPlay.TabIndex = 11;
            this.cmdPlay.Text = "Play";
            this.cmdPlay.UseVisualStyleBackColor = true;
            this.cmdPlay.Click += new System.EventHandler(this.cmdPlay_Click);
            // 
            // chkRepeat
            // 
            this.chkRepeat.AutoSize = true;
            this.chkRepeat.Location = new System.Drawing.Point(297, 10);
            this.chkRepeat.Name = "chkRepeat";
            this.chkRepeat.Size = new System.Drawing.Size(52, 16);
            this.chkRepeat.TabIndex = 12;
            this.chkRepeat.Text = "repeat";
            this.chkRepeat.UseVisualStyleBackColor = true;
            this.chkRepeat.Click += new System.EventHandler(this.chkRepeat_Click);
            // 
            // frmConfigSound
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 557);
            this.Controls.Add(this.chkRepeat);
            this.Controls.Add(this.cmdPlay);
            this.Controls.Add(this.lVolumePercentage);
            this.Controls.Add(this.fsPlayer);
            this.Controls.Add(this.UniFrame1);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.sldVolume);
            this.Controls.Add(this.lVolume);
            this.Controls.Add(this.lFile);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.PanelForPlayerHighDpiPos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigSound";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set background music";
            this.Load += new System.EventHandler(this.frmConfigSound_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sldVolume)).EndInit();
            this.UniFrame1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fsPlayer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private void frmConfigSound_Load(object sender, System.EventArgs e)
        {
            // check bitreate
            SydeTo.FsApi.fsSetAudioBitrate(Convert.ToInt32(SydeTo.Global.Fsp.SoundBitrate));

            // Fsp values are stored as strings; SoundRepeat is parsed as an integer first, so any
            // nonzero number checks the box.
            sldVolume.Value = Convert.ToInt32(SydeTo.Global.Fsp.SoundVolume);
            chkRepeat.Checked = Convert.ToBoolean(Convert.ToInt32(SydeTo.Global.Fsp.SoundRepeat));

            // SoundFile is relative to the project folder; when it is empty this names the folder
            // itself, which File.Exists rejects, so nothing is loaded.
            string strBGMFile = SydeTo.Global.ProjectFolder + "\\" + SydeTo.Global.Fsp.SoundFile;
            if (File.Exists(strBGMFile))
            {
                this.txtFile.Text = strBGMFile;
                m_strBGMFile = strBGMFile;
                fsPlayer.SetBGMFile(m_strBGMFile, Convert.ToInt32(SydeTo.Global.Fsp.SoundVolume), Convert.ToInt32(SydeTo.Global.Fsp.SoundBitrate), Convert.ToInt32(SydeTo.Global.Fsp.SoundRepeat));
                // The existing sound file maps to itself, so pressing Save without browsing keeps
                // it instead of taking the delete branch.
                m_dicTable[txtFile.Text] = m_strBGMFile;
            }

            SydeTo.Lang.FormCultureLanguage(this);

            m_strPlay = SydeTo.Lang.GetResource(this.Name, "cmdPlay");
            m_strStop = SydeTo.Lang.GetResource(this.Name, "cmdStop");

            // The player takes the position and size of the panel that occupies the same area of
            // the layout.
            fsPlayer.Location = PanelForPlayerHighDpiPos.Location;
            fsPlayer.Size = PanelForPlayerHighDpiPos.Size;

            // Project settings, project file and cursor image go to the player before it is
            // resized and positioned.
            fsPlayer.SetFspFile(SydeTo.Global.ProjectFolder + "\\project.fsp");
            fsPlayer.SetFile(SydeTo.Global.SingleProjectFile);
            fsPlayer.LoadCursorFile(SydeTo.Global.ProjectFolder + "\\icons\\cursor.gif");
            // Any RealCursor value other than "1" turns the real cursor off.
            if(SydeTo.Global.Fsp.RealCursor == "1")
            {
                fsPlayer.RealCursor = 1;
            }
            else
            {
                fsPlayer.RealCursor = 0;
            }
            // Shrinks the player by one pixel each way and resizes its content to match, e.g. 664
            // by 445 becomes 663 by 444.
            fsPlayer.Size = new Size(fsPlayer.Width - 1, fsPlayer.Height - 1);
            fsPlayer.ResizeTo(fsPlayer.Width, fsPlayer.Height);
            fsPlayer.SetPos(0);
            UpdateVolumePercentage();
        }

        /// <summary>
        /// Pauses playback if it is running, reapplies the file with the slider volume, project
        /// bitrate and repeat checkbox, then sets the position again from the player's current
        /// position.
        /// </summary>
        private void SetFileAndVolume()
        {
            if (fsPlayer.PlayState == (int)AxPLAYERLib.PlayStateConstants.psPLAYING)
                fsPlayer.Pause(); 
            
            int value = sldVolume.Value;
            fsPlayer.SetBGMFile(m_strBGMFile, value, Convert.ToInt32(SydeTo.Global.Fsp.SoundBitrate), Convert.ToInt32(chkRepeat.Checked));
            fsPlayer.SetPos(fsPlayer.GetPos());
        }

        private void cmdBrowse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog;
            openFileDialog = new OpenFileDialog();
            // Opens where the last chosen music file was, as saved under configure/bgMusic further
            // down.
            openFileDialog.InitialDirectory = SydeTo.FsRegistry.UGetSetting("configure", "bgMusic", "");
            openFileDialog.Filter = "music (*.mid, *.mp3, *.wma)|*.mid;*.mp3;*.wma";
            openFileDialog.Title = "Select a background music file";
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            string strDestFile = "";
            // Imports only when the path is not cached or its cached copy has been deleted;
            // otherwise the earlier import is reused.
            if (!m_dicTable.ContainsKey(openFileDialog.FileName) || !File.Exists((string)m_dicTable[openFileDialog.FileName]))
            {
                // check audioDuration
                SydeTo.CVideoInfo libVideoInfo = new SydeTo.CVideoInfo();
                // A file whose info cannot be read is refused and the current selection stays
                // unchanged.
                if (libVideoInfo.GetInfo(openFileDialog.FileName, false) == false)
                {
                    MessageBox.Show(this, SydeTo.Lang.GetResource(this.Name, "msgAudioFormatNotSupported"));
                    return;
                }
                // 如果audio長度大於6分鐘 => 警告
                if (libVideoInfo.DurationInSec > 6 * 60)
                {
                    // The limit is 6 * 60 = 360 seconds: a 361-second file is refused, a
                    // 360-second one passes; "%s" in the message becomes "6".
                    MessageBox.Show(this, SydeTo.Lang.GetResource(this.Name, "FileDurationWarning").Replace("%s", "6"));
                    return;
                }

                // Converts the audio into the project folder and returns the new path through
                // strDestFile; a result of 0 means failure.
                int nResult = SydeTo.CImportAudioToFsa.importAudioFile(openFileDialog.FileName, ref strDestFile, SydeTo.Global.ProjectFolder, this);
                if (nResult == 0)
                {
                    MessageBox.Show(this, SydeTo.Lang.GetResource(this.Name, "msgAudioFormatNotSupported"));
                    return;
                }
                m_dicTable[openFileDialog.FileName] = strDestFile;
            }
            else
                strDestFile = (string)m_dicTable[openFileDialog.FileName];

            // Stored so the next browse starts from this file's location.
            SydeTo.FsRegistry.USaveSetting("configure", "bgMusic", openFileDialog.FileName);
            this.txtFile.Text = openFileDialog.FileName;
            // The text box gets the source path as the cache key, and the player gets the imported
            // copy.
            m_strBGMFile = strDestFile;
            
            SetFileAndVolume();
        }

        private void cmdSave_Click(object sender, System.EventArgs e)
        {
            // Text typed into the box by hand only counts if it matches a cached key.
            if (m_dicTable.ContainsKey(txtFile.Text) && File.Exists((string)m_dicTable[txtFile.Text]))
            {
                // Skips copying when the selection already is BGM.fsa, so a file is never copied
                // onto itself.
                if ((string)m_dicTable[txtFile.Text] != SydeTo.Global.ProjectFolder + "\\BGM.fsa")
                    File.Copy((string)m_dicTable[txtFile.Text], SydeTo.Global.ProjectFolder + "\\BGM.fsa", true);

                SydeTo.Global.Fsp.SoundFile = "BGM.fsa";
            }
            else
            {
                // With no valid selection, the file the project currently points to is deleted and
                // the setting cleared; an empty SoundFile names the folder, so nothing is deleted.
                string strBGMFile = SydeTo.Global.ProjectFolder + "\\" + SydeTo.Global.Fsp.SoundFile;
                if (File.Exists(strBGMFile))
                    File.Delete(strBGMFile);

                SydeTo.Global.Fsp.SoundFile = "";
            }
            SydeTo.Global.Fsp.SoundVolume = sldVolume.Value.ToString();
            // Repeat is stored as "1" or "0".
            SydeTo.Global.Fsp.SoundRepeat = Convert.ToInt32(chkRepeat.Checked).ToString();
            SydeTo.Global.FspSaveInSingleProj();
            Close();
        }

        private void cmdExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void sldVolume_Scroll(object sender, System.EventArgs e)
        {
            SetFileAndVolume();
            UpdateVolumePercentage();
        }

        /// <summary>
        /// Set on MouseDown and cleared on MouseUp, so mouse moves only change the value while the
        /// button is held.
        /// </summary>
        private bool m_bMouseClickOnTrackBar = false;

        /// <summary>
        /// Maps a mouse x to a slider value so a click jumps straight to that point. With width 300
        /// and range 0 to 100, x = 150 gives round(150 / 300 * 100) = 50; x = -20 gives -7, which
        /// is clamped to 0.
        /// </summary>
        private void HandleValueByMouse(int nX)
        {
            //compute sliderposition from the mouse x-position   
            int nnewsPos = (int)Math.Round((double)nX / (double)sldVolume.Width * (sldVolume.Maximum - sldVolume.Minimum));
            //make sure the value is within the slider's limits   
            nnewsPos = Math.Min(nnewsPos, sldVolume.Maximum);
            nnewsPos = Math.Max(nnewsPos, sldVolume.Minimum);
            sldVolume.Value = nnewsPos;
            UpdateVolumePercentage();
        }

        private void sldVolume_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_bMouseClickOnTrackBar = true;
            HandleValueByMouse(e.X);
        }

        private void sldVolume_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bMouseClickOnTrackBar == true)
            {
                HandleValueByMouse(e.X);
            }
        }

        private void sldVolume_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bMouseClickOnTrackBar == true)
            {
                HandleValueByMouse(e.X);
            }
            m_bMouseClickOnTrackBar = false;
        }

        private void UpdateVolumePercentage()
        {
            lVolumePercentage.Text = sldVolume.Value.ToString() + "%";
        }

        /// <summary>
        /// Pauses when playing; otherwise rewinds to the start before playing, so playback always
        /// begins at position 0.
        /// </summary>
        private void cmdPlay_Click(object sender, EventArgs e)
        {
            if (fsPlayer.PlayState == (int)AxPLAYERLib.PlayStateConstants.psPLAYING)
            {
                fsPlayer.Pause();
                cmdPlay.Text = m_strPlay;
            }
            else
            {
                if (fsPlayer.GetPos() != 0)
                {
                    fsPlayer.SetPos(0);
                }
                fsPlayer.Play();
                cmdPlay.Text = m_strStop;
            }
        }

        /// <summary>
        /// Keeps the caption in step with the player, so it returns to Play when playback stops on
        /// its own.
        /// </summary>
        private void fsPlayer_OnPlayStateChange(object sender, AxPLAYERLib._IocxPlayerEvents_OnPlayStateChangeEvent e)
        {
            if (e.nPlayState == (int)AxPLAYERLib.PlayStateConstants.psPLAYING)
            {
                cmdPlay.Text = m_strStop;
            }
            else
            {
                cmdPlay.Text = m_strPlay;
            }
        }

        /// <summary>
        /// Repeat changes take effect in the player right away.
        /// </summary>
        private void chkRepeat_Click(object sender, EventArgs e)
        {
            SetFileAndVolume();
        }
    }
}
