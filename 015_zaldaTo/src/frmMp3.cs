/*
 * Exports the single project file to a new folder of MP3 files, one per project index entry whose
 * Url is empty. Load picks an output folder name that is not in use and starts a one-shot timer.
 * The tick handler splits the project into per-index .ecm pieces through the ActiveX editor, then
 * converts each piece to MP3 through the native fsOptimize.dll calls. Both stages poll progress
 * every 300 ms on the UI thread with Application.DoEvents, so Cancel or Escape can set m_bCancel
 * mid-loop. The button's text doubles as state: until it reads the exit text, closing the form is
 * refused.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace zaldaTo
{
    public class frmMp3 : Form
    {
        private IContainer components;
        private Label lPath;
        private Label txtSplit;
        private Label txtConvert;
        private ProgressBar ProgressBar1;
        private Label Line1;
        private Button cmdCancel;
        private Label lNote;
        private System.Windows.Forms.Timer Timer1;
        /// <summary>
        /// Placed at x 1000, outside the 441-pixel-wide client area, so the editor control is not
        /// visible on the dialog.
        /// </summary>
        private AxFSEDITORLib.AxEditor fsEditor;

        private string m_strMp3Folder;
        private string m_strFinish;
        private string m_strCancel;
        private string m_strExit;
        /// <summary>
        /// Copies of the index entries with an empty Url, in IndexList order; entry i's Pos is the
        /// start of piece i, and i names media{i}.ecm and the (i+1) MP3.
        /// </summary>
        private List<SydeTo.FspIndex> m_listIndex = new List<SydeTo.FspIndex>();
        /// <summary>
        /// Whole-project length, used as the denominator of both stages' progress and as the end of
        /// the last split segment; a zero length makes the integer progress division throw
        /// DivideByZeroException.
        /// </summary>
        private int m_nTotalDuration;
        private bool m_bCancel;
        /// <summary>
        /// Set by the editor's OnSplitFinished event; SplitFile resets it before starting the split
        /// and polls it.
        /// </summary>
        private bool m_bFinish;

        [DllImport("fsOptimize.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int Fs2Mp3(string strFsName, string strMp3Name);
        [DllImport("fsOptimize.dll")]
        private static extern int StopFs2Mp3();
        [DllImport("fsOptimize.dll")]
        private static extern int Fs2Mp3FrameTime();

        public frmMp3()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMp3));
            this.lPath = new Label();
            this.txtSplit = new Label();
            this.txtConvert = new Label();
            this.ProgressBar1 = new ProgressBar();
            this.Line1 = new Label();
            this.cmdCancel = new Button();
            this.lNote = new Label();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.fsEditor = new AxFSEDITORLib.AxEditor();
            ((ISupportInitialize)(this.fsEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // lPath
            // 
            this.lPath.AutoSize = true;
            this.lPath.Font = new Font("PMingLiU", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.lPath.Location = new Point(8, 8);
            this.lPath.Name = "lPath";
            this.lPath.Size = new Size(78, 12);
            this.lPath.TabIndex = 0;
            this.lPath.Text = "Publish Path:";
            // 
            // txtSplit
            // 
            this.txtSplit.AutoSize = true;
            this.txtSplit.Location = new Point(8, 32);
            this.txtSplit.Name = "txtSplit";
            this.txtSplit.Size = new Size(90, 12);
            this.txtSplit.TabIndex = 1;
            this.txtSplit.Text = "1. Split media file.";
            // 
            // txtConvert
            // 
            this.txtConvert.AutoSize = true;
            this.txtConvert.Location = new Point(8, 56);
            this.txtConvert.Name = "txtConvert";
            this.txtConvert.Size = new Size(143, 12);
            this.txtConvert.TabIndex = 2;
            this.txtConvert.Text = "2. Convert media file to mp3.";
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new Point(8, 88);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new Size(425, 17);
            this.ProgressBar1.TabIndex = 3;
            // 
            // Line1
            // 
            this.Line1.BackColor = Color.Gray;
            this.Line1.Location = new Point(8, 152);
            this.Line1.Name = "Line1";
            this.Line1.Size = new Size(424, 1);
            this.Line1.TabIndex = 4;
            this.Line1.Text = "label1";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new Point(368, 112);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(65, 25);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // lNote
            // 
            this.lNote.AutoSize = true;
            this.lNote.ForeColor = Color.Teal;
            this.lNote.Location = new Point(8, 160);
            this.lNote.Name = "lNote";
            this.lNote.Size = new Size(147, 12);
            this.lNote.TabIndex = 6;
            this.lNote.Text = "1. fill URL, account, password";
            // 
            // Timer1
            // 
            this.Timer1.Interval = 300;
            this.Timer1.Tick += new EventHandler(this.Timer1_Tick);
            // 
            // fsEditor
            // 
            this.fsEditor.Enabled = true;
            this.fsEditor.Location = new Point(1000, 8);
            this.fsEditor.Name = "fsEditor";
            this.fsEditor.OcxState = ((AxHost.State)(resources.GetObject("fsEditor.OcxState")));
            this.fsEditor.Size = new Size(192, 192);
            this.fsEditor.TabIndex = 7;
            this.fsEditor.OnSplitFinished += new EventHandler(this.fsEditor_OnSplitFinished);
            // 
            // frmMp3
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(441, 274);
            this.Controls.Add(this.fsEditor);
            this.Controls.Add(this.lNote);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.Line1);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.txtConvert);
            this.Controls.Add(this.txtSplit);
            this.Controls.Add(this.lPath);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMp3";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Convert to Mp3";
            this.FormClosing += new FormClosingEventHandler(this.frmMp3_FormClosing);
            this.Load += new EventHandler(this.frmMp3_Load);
            this.KeyUp += new KeyEventHandler(this.frmMp3_KeyUp);
            ((ISupportInitialize)(this.fsEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmMp3_Load(object sender, EventArgs e)
        {
            // With no control box, the dialog can only be closed through cmdCancel, Escape or
            // Close().
            ControlBox = false;
            // Tries "<project>.mp3", then "<project>.mp3(1)", "<project>.mp3(2)" and so on,
            // keeping the first name that is not an existing folder.
            m_strMp3Folder = SydeTo.Global.SingleProjectFile + ".mp3";
            int i = 0;
            while (Directory.Exists(m_strMp3Folder))
            {
                i += 1;
                m_strMp3Folder = SydeTo.Global.SingleProjectFile + ".mp3(" + i.ToString() + ")";
            }
            m_strFinish = SydeTo.Lang.GetResource("frmCommon", "msgFinish", "");
            m_strCancel = SydeTo.Lang.GetResource("frmCommon", "msgCancel", "");
            m_strExit = SydeTo.Lang.GetResource("frmCommon", "btnExit", "");
            SydeTo.Lang.FormCultureLanguage(this);
            lPath.Text += (" " + m_strMp3Folder);
            // The work runs from the timer tick rather than from Load, so the dialog can be
            // displayed before the long blocking stages begin.
            Timer1.Enabled = true;
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes the tick one-shot; the stages' DoEvents calls would
            // otherwise let it fire again mid-run.
            Timer1.Enabled = false;
            // A BGM.fsa file only triggers a warning; the export still continues.
            if (System.IO.File.Exists(SydeTo.Global.ProjectFolder + "\\BGM.fsa"))
            {
                MessageBox.Show(this, SydeTo.Lang.GetResource(this.Name, "msgNotSupportBGM", ""));
            }
            foreach (SydeTo.FspIndex item in SydeTo.Global.Fsp.IndexList)
            {
                if (item.Url == "")
                {
                    m_listIndex.Add(new SydeTo.FspIndex(item.Title, item.Pos, item.RecDate, "", ""));
                }
            }
            m_nTotalDuration = SydeTo.FsApi.GetLength(SydeTo.Global.SingleProjectFile);
            SydeTo.Global.FsCreateFolder(m_strMp3Folder, true);
            m_bCancel = false;

            // SplitFile returns false on cancel or when no entries qualify; switching the button
            // to the exit text lets FormClosing allow the close.
            if (!SplitFile())
            {
                cmdCancel.Text = m_strExit;
                SydeTo.Global.FsDeleteFolder(m_strMp3Folder);
                return;
            }
            if (!ConvertFile())
            {
                cmdCancel.Text = m_strExit;
                SydeTo.Global.FsDeleteFolder(m_strMp3Folder);
                return;
            }

            // ConvertFile disabled the button; re-enabling it with the exit text lets Close() pass
            // FormClosing.
            cmdCancel.Enabled = true;
            cmdCancel.Text = m_strExit;
            MessageBox.Show(this, SydeTo.Lang.GetResource(this.Name, "frmMp3", "") + " ... " + m_strFinish);
            Close();
        }

        private void fsEditor_OnSplitFinished(object sender, EventArgs e)
        {
            m_bFinish = true;
        }

        private bool SplitFile()
        {
            int i, nFrameTime;
            string strSplit;
            double nProgress;

            // With no entries there are no split points, which counts as failure and deletes the
            // folder.
            if (m_listIndex.Count == 0)
            {
                return false;
            }
            using (StreamWriter sw = new StreamWriter(m_strMp3Folder + "\\split.txt", false, Encoding.Unicode))
            {
                // Each line is "start,end,path": piece i runs from entry i's Pos to entry i+1's
                // Pos. For example, with Pos 0, 5000 and 12000 and a total of 20000, the lines
                // read 0,5000,…media0.ecm; 5000,12000,…media1.ecm; and 12000,20000,…media2.ecm.
                for (i = 0; i < m_listIndex.Count - 1; i++)
                {
                    sw.WriteLine(m_listIndex[i].Pos.ToString() + "," + m_listIndex[i + 1].Pos.ToString() + "," + m_strMp3Folder + "\\media" + i.ToString() + ".ecm");
                }
                sw.WriteLine(m_listIndex[m_listIndex.Count - 1].Pos.ToString() + "," + m_nTotalDuration + "," + m_strMp3Folder + "\\media" + (m_listIndex.Count - 1).ToString() + ".ecm");
            }
            m_bFinish = false;
            fsEditor.Split(SydeTo.Global.SingleProjectFile, m_strMp3Folder + "\\split.txt");
            nFrameTime = fsEditor.SplitFrameTime;
            
            strSplit = SydeTo.Lang.GetResource(this.Name, "txtSplit", "");
            txtSplit.ForeColor = Color.Black;
            while (!m_bFinish)
            {
                // The 100L makes the multiply use long arithmetic, so large frame times cannot
                // overflow int. For example, 7500 * 100 / 20000 gives 37.
                ProgressBar1.Value = (int)(nFrameTime * 100L / m_nTotalDuration);
                nProgress = 100 * ((double)nFrameTime / m_nTotalDuration);
                txtSplit.Text = strSplit + " ... " + nProgress.ToString("00.00") + "%";

                if (m_bCancel)
                {
                    fsEditor.CancelSplit();
                    txtSplit.ForeColor = Color.FromArgb(96, 96, 96);
                    txtSplit.Text = strSplit + " ... " + m_strCancel;
                    return false;
                }
                // DoEvents lets the Cancel click and the OnSplitFinished event run on this same
                // thread; without it, neither flag could change.
                Application.DoEvents();
                Thread.Sleep(300);
                nFrameTime = fsEditor.SplitFrameTime;
            }
            ProgressBar1.Value = 100;
            txtSplit.ForeColor = Color.FromArgb(96, 96, 96);
            txtSplit.Text = strSplit + " ... " + m_strFinish;
            // split.txt is removed only on success; on cancel, the caller deletes the whole
            // folder.
            SydeTo.Global.FsDeleteFile(m_strMp3Folder + "\\split.txt");
            return true;
        }

        private bool SpecialCharExists(string strFileName)
        {
            // These are the characters that Windows forbids in file names; the entry title is put
            // straight into the MP3 file name.
            if (strFileName.IndexOf('\\') >= 0 ||
                strFileName.IndexOf('/') >= 0 ||
                strFileName.IndexOf(':') >= 0 ||
                strFileName.IndexOf('*') >= 0 ||
                strFileName.IndexOf('?') >= 0 ||
                strFileName.IndexOf('\"') >= 0 ||
                strFileName.IndexOf('<') >= 0 ||
                strFileName.IndexOf('>') >= 0 ||
                strFileName.IndexOf('|') >= 0)
            {
                return true;
            }
            return false;
        }

        private bool ConvertFile()
        {
            int i, nFrameTime, nTotalTime = 0, nDuration;
            string strFsName, strMp3Name, strConvert;
            double nProgress;

            strConvert = SydeTo.Lang.GetResource(this.Name, "txtConvert", "");
            txtConvert.ForeColor = Color.Black;
            for (i = 0; i < m_listIndex.Count; i++)
            {
                strFsName = m_strMp3Folder + "\\media" + i.ToString() + ".ecm";
                // The MP3 name is "<i+1>_<title>.mp3". A title with forbidden characters, or a
                // path over 250 characters, falls back to a name such as "3_index_3.mp3".
                strMp3Name = m_strMp3Folder + "\\" + (i + 1) + "_" + m_listIndex[i].Title + ".mp3";
                if (SpecialCharExists(m_listIndex[i].Title) || strMp3Name.Length > 250)
                {
                    strMp3Name = m_strMp3Folder + "\\" + (i + 1) + "_index_" + (i + 1) + ".mp3";
                }
                // The piece's length is read before conversion because the piece is deleted
                // afterwards. It is added to nTotalTime, so progress stays cumulative across
                // pieces.
                nDuration = SydeTo.FsApi.GetLength(strFsName);
                nFrameTime = Fs2Mp3(strFsName, strMp3Name);
                nFrameTime = Fs2Mp3FrameTime();
                while (nFrameTime != -1)
                {
                    // Overall progress is the time converted in earlier pieces plus the current
                    // frame time, divided by the whole-project length.
                    ProgressBar1.Value = (int)((nFrameTime + nTotalTime) * 100L / m_nTotalDuration);
                    nProgress = 100 * ((double)(nFrameTime + nTotalTime) / m_nTotalDuration);
                    txtConvert.Text = strConvert + " ... " + nProgress.ToString("00.00") + "%";
                    if (m_bCancel)
                    {
                        StopFs2Mp3();
                        txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
                        txtConvert.Text = strConvert + " ... " + m_strCancel;
                        return false;
                    }
                    Application.DoEvents();
                    Thread.Sleep(300);
                    nFrameTime = Fs2Mp3FrameTime();
                }
                SydeTo.Global.FsDeleteFile(strFsName);
                nTotalTime += nDuration;
            }
            ProgressBar1.Value = 100;
            txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
            txtConvert.Text = strConvert + " ... " + m_strFinish;
            // Disabling the button after the last piece means no cancel can be requested between
            // conversion and the finish message.
            cmdCancel.Enabled = false;
            return true;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // While a stage is running, the text is not the exit text, so the click only requests
            // a cancel and the polling loop reacts on its next pass.
            if (cmdCancel.Text != m_strExit)
            {
                m_bCancel = true;
            }
            else
            {
                Close();
            }
        }

        private void frmMp3_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape first, and the key then acts exactly like the
            // button.
            if (e.KeyCode == Keys.Escape) { cmdCancel.PerformClick(); }
        }

        private void frmMp3_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is blocked until the running stage has ended and set the exit text.
            if (cmdCancel.Text != m_strExit)
            {
                e.Cancel = true;
                MessageBox.Show(this, SydeTo.Lang.GetResource("frmCommon", "unload", "Please cancel executing process before close window"));
            }
        }

    }
}
