/*
 * Records audio through the native fsLib library in a small dialog, while also defining a list of
 * segments that each hold a position range and a source range. The dialog polls a volume level
 * into a VolumeBar from the moment it loads. Its single button toggles between starting and
 * stopping a recording. While recording, a second timer updates the elapsed-time label and pushes
 * the editor's position forward.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SydeTo;

namespace AdvEditor
{
	public class CFrameSeg
    {
        public int m_nPos = 0;              
        public int m_nPosEnd = 0;           
        public int m_nSrcPos = 0;           
        public int m_nSrcPosEnd = 0;        
    };
    public class CFrameSegList  
    {
        public List<CFrameSeg> m_Item = new List<CFrameSeg>();
        public CFrameSegList()
        {
            
        }

        public int Count
        {
            get { return m_Item.Count; }
        }
   
        /// <summary>
        /// When nBefore is -1 the segment is appended; otherwise it is inserted at index nBefore,
        /// shifting later items. The method returns true in both cases.
        /// </summary>
        public bool Add(int nPos, int nPosEnd, int nSrcPos, int nSrcPosEnd, int nBefore = -1)    
        {
            CFrameSeg item = new CFrameSeg();
            item.m_nPos = nPos;
            item.m_nPosEnd = nPosEnd;
            item.m_nSrcPos = nSrcPos;
            item.m_nSrcPosEnd = nSrcPosEnd;

            if (nBefore != -1)
            {
                this.m_Item.Insert(nBefore, item);
            }
            else
            {
                this.m_Item.Add(item);
            }

            return true;
        }
    }
	public class frmRecAudio : Form
	{
		private bool m_bRecording;
		private int m_nRecStartTime;
      
        private VolumeBar m_VolumeBar;
        private frmAdvEditor m_AdvEditor;
        private IContainer components;
        private System.Windows.Forms.Label lRecTime;
        private System.Windows.Forms.Button cmdRec;
        private System.Windows.Forms.Panel panelVolLevelBg;

        private System.Windows.Forms.Timer tmrGetVol;
        private System.Windows.Forms.Timer tmrRecording;
        
        [System.Runtime.InteropServices.DllImport ("fsLib.dll")] 
		private static extern int StartRecordAudio();
        [System.Runtime.InteropServices.DllImport ("fsLib.dll")]
		private static extern int StopRecordAudio();

		public frmRecAudio(frmAdvEditor advEditor)
		{
			InitializeComponent();
            m_VolumeBar = new VolumeBar(this.panelVolLevelBg);
            m_AdvEditor = advEditor;	
		}

        /// <summary>
        /// The first click starts native recording, notes the start tick, turns the button into
        /// Stop, starts the elapsed-time timer and starts editor playback. The next click stops
        /// recording and closes the dialog with OK.
        /// </summary>
        private void cmdRec_Click(object sender, System.EventArgs e)
        {
            if (m_bRecording == false)
            {
                m_bRecording = true;

                StartRecordAudio();
                // The start tick is taken after StartRecordAudio returns, and both timer handlers
                // measure elapsed time from it.
                m_nRecStartTime = WinApi.GetTickCount();
                lRecTime.Text = "Rec 0:00:00";
                cmdRec.Text = Lang.GetResource(this.Name, "cmdStop", "Stop");

                tmrRecording.Enabled = true;

                m_AdvEditor.ExecPlay();
            }
            else
            {
                m_bRecording = false;

                StopRecordAudio();
                tmrRecording.Enabled = false;
                DialogResult = DialogResult.OK;
                this.Close();
            }   
        }

        private void frmRecAudio_Load(object sender, System.EventArgs e)
        {
            m_bRecording = false;
            SydeTo.Lang.FormCultureLanguage(this);
            // The volume meter is polled from load onward, whether or not a recording is running.
            tmrGetVol.Enabled = true;
        }

        /// <summary>
        /// Closing during a recording goes through the Stop branch of cmdRec_Click, so
        /// StopRecordAudio is called and the result becomes OK.
        /// </summary>
        private void frmRecAudio_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (m_bRecording == true)
                this.cmdRec.PerformClick();
        }

        private void tmrGetVol_Tick(object sender, System.EventArgs e)
        {
            int nLevel = FsApi.GetAudioVolume();
            m_VolumeBar.SetVolume(nLevel);
        }

        private void tmrRecording_Tick(object sender, System.EventArgs e)
        {
            // Integer division truncates to whole seconds, so 2500 ms elapsed shows as 2.
            int nTimeElapse = (WinApi.GetTickCount() - m_nRecStartTime) / 1000;

            lRecTime.Text = "Rec " + FsTime.GetTime((float)nTimeElapse);

            // The position is the editor's recording start position plus the elapsed ticks. For
            // example, a start of 10000 with 2500 elapsed gives 12500.
            int nPos = this.m_AdvEditor.m_nStartRecAudioPos + WinApi.GetTickCount() - m_nRecStartTime;
            this.m_AdvEditor.SetPosInfo(nPos);
        }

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
            this.lRecTime = new System.Windows.Forms.Label();
            this.cmdRec = new System.Windows.Forms.Button();
            this.panelVolLevelBg = new System.Windows.Forms.Panel();
            this.tmrGetVol = new System.Windows.Forms.Timer(this.components);
            this.tmrRecording = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lRecTime
            // 
            this.lRecTime.BackColor = System.Drawing.Color.Black;
            this.lRecTime.ForeColor = System.Drawing.Color.Lime;
            this.lRecTime.Location = new System.Drawing.Point(8, 10);
            this.lRecTime.Name = "lRecTime";
            this.lRecTime.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lRecTime.Size = new System.Drawing.Size(89, 18);
            this.lRecTime.TabIndex = 0;
            this.lRecTime.Text = "0:00:00";
            this.lRecTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdRec
            // 
            this.cmdRec.Location = new System.Drawing.Point(104, 9);
            this.cmdRec.Name = "cmdRec";
            this.cmdRec.Size = new System.Drawing.Size(57, 20);
            this.cmdRec.TabIndex = 1;
            this.cmdRec.Text = "Rec";
            this.cmdRec.UseVisualStyleBackColor = true;
            this.cmdRec.Click += new System.EventHandler(this.cmdRec_Click);
            // 
            // panelVolLevelBg
            // 
            this.panelVolLevelBg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelVolLevelBg.Location = new System.Drawing.Point(8, 35);
            this.panelVolLevelBg.Name = "panelVolLevelBg";
            this.panelVolLevelBg.Size = new System.Drawing.Size(153, 17);
            this.panelVolLevelBg.TabIndex = 2;
            
            // 
            // tmrGetVol
            // 
            this.tmrGetVol.Tick += new System.EventHandler(this.tmrGetVol_Tick);
            // 
            // tmrRecording
            // 
            this.tmrRecording.Tick += new System.EventHandler(this.tmrRecording_Tick);
            // 
            // frmRecAudio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(169, 64);
            this.Controls.Add(this.panelVolLevelBg);
            this.Controls.Add(this.cmdRec);
            this.Controls.Add(this.lRecTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecAudio";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Record Audio";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRecAudio_FormClosing);
            this.Load += new System.EventHandler(this.frmRecAudio_Load);
            this.ResumeLayout(false);

		}
	}
}
