/*
 * Exports a copy of the current project with its video removed while showing progress. On load it
 * names the output "<project>_RemoveVideo.ecm" beside the project file, loads localized strings
 * and starts Timer1. The first tick does all the work at once, polling progress and pumping
 * messages so the Cancel button still works. On success it writes a temporary copy of project.fsp
 * with video preview off and size cleared, embeds it with the cursor, photo, index, music and
 * images into the output, then deletes the copy. On cancel or failure the partial output is
 * deleted and Cancel becomes Exit.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace zaldaTo
{
    /// <summary>
    /// Summary description for frmRemoveVideo.
    /// </summary>
    /// 
    public class frmRemoveVideo : System.Windows.Forms.Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label lNote;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Label txtConvert;
        private System.Windows.Forms.Label lPath;
        private System.Windows.Forms.Timer Timer1;

        /// <summary>
        /// Localized texts for the progress line and buttons, loaded on form load.
        /// </summary>
        private string m_strFinish = "";
        private string m_strCancel = "";
        private string m_str2GB = "";
        private string m_strExit = "";
        private string m_strRemoveVideoFile = "";
        private string m_strRemoveVideo = "";

        /// <summary>
        /// Set by cmdCancel while the polling loop runs; the loop reads it after each DoEvents.
        /// </summary>
        bool m_bCancel;


        public frmRemoveVideo()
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
            this.components = new System.ComponentModel.Container();
            this.lNote = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.txtConvert = new System.Windows.Forms.Label();
            this.lPath = new System.Windows.Forms.Label();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lNote
            // 
            this.lNote.ForeColor = System.Drawing.Color.Teal;
            this.lNote.Location = new System.Drawing.Point(9, 151);
            this.lNote.Name = "lNote";
            this.lNote.Size = new System.Drawing.Size(425, 89);
            this.lNote.TabIndex = 9;
            this.lNote.Text = "1. fill URL, account, password";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(377, 111);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(65, 25);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(9, 79);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(425, 17);
            this.ProgressBar1.TabIndex = 7;
            // 
            // txtConvert
            // 
            this.txtConvert.Location = new System.Drawing.Point(17, 39);
            this.txtConvert.Name = "txtConvert";
            this.txtConvert.Size = new System.Drawing.Size(425, 25);
            this.txtConvert.TabIndex = 6;
            this.txtConvert.Text = "Remove Video.";
            // 
            // lPath
            // 
            this.lPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lPath.Location = new System.Drawing.Point(17, 7);
            this.lPath.Name = "lPath";
            this.lPath.Size = new System.Drawing.Size(425, 25);
            this.lPath.TabIndex = 5;
            this.lPath.Text = "Publish Path:";
            // 
            // Timer1
            // 
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // frmRemoveVideo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 246);
            this.Controls.Add(this.lNote);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.txtConvert);
            this.Controls.Add(this.lPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmRemoveVideo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmRemoveVideo";
            this.Load += new System.EventHandler(this.frmRemoveVideo_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void frmRemoveVideo_Load(object sender, System.EventArgs e)
        {
            // Hides the title bar's close box, leaving cmdCancel as the only way out.
            ControlBox = false;

            m_strRemoveVideoFile = Path.GetDirectoryName(SydeTo.Global.SingleProjectFile) + "\\" + Path.GetFileNameWithoutExtension(SydeTo.Global.SingleProjectFile) + "_RemoveVideo.ecm"; 

            m_strFinish = SydeTo.Lang.GetResource("frmCommon", "msgFinish");
            m_strCancel = SydeTo.Lang.GetResource("frmCommon", "msgCancel");
            m_strExit = SydeTo.Lang.GetResource("frmCommon", "btnExit");
            m_str2GB = SydeTo.Lang.GetResource(this.Name, "msg2GB");
            m_strRemoveVideo = SydeTo.Lang.GetResource(this.Name, "txtConvertRemoveVideo");
            SydeTo.Lang.FormCultureLanguage(this);

           
            // The work starts from a timer tick, which runs only after the form's message loop is
            // running.
            Timer1.Enabled = true;
        }

        private void Timer1_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so the long tick runs only once.
            Timer1.Enabled = false;

            int nCount = 0;
            // Picks the first free name: if X_RemoveVideo.ecm exists, tries X_RemoveVideo(1).ecm,
            // then (2), and so on.
            while (File.Exists(m_strRemoveVideoFile))
            {
                nCount += 1;
                m_strRemoveVideoFile = Path.GetDirectoryName(SydeTo.Global.SingleProjectFile)
                    + "\\" + Path.GetFileNameWithoutExtension(SydeTo.Global.SingleProjectFile)
                    + "_RemoveVideo(" + nCount + ").ecm";
            }

            lPath.Text = lPath.Text + " " + m_strRemoveVideoFile;

            SydeTo.FsApi.removeVideo(SydeTo.Global.SingleProjectFile, m_strRemoveVideoFile);

            bool bSuccess = false;
            int nResult;
            nResult = SydeTo.FsApi.GetRemoveVideoProgress();
            // A negative progress value ends the loop without success; 100 means done. Otherwise
            // it waits 100 ms between polls.
            while (nResult >= 0)
            {
                ProgressBar1.Value = nResult;
                txtConvert.Text = m_strRemoveVideo + " ... " + nResult + "%";

                if (m_bCancel)
                {
                    txtConvert.Text = m_strRemoveVideo + " ... " + m_strCancel;
                    break;
                }

                if (nResult == 100)
                {
                    bSuccess = true;
                    break;
                }

                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                nResult = SydeTo.FsApi.GetRemoveVideoProgress();
            }

            // Called however the loop ended, whether done, cancelled or failed.
            SydeTo.FsApi.StopRemoveVideo();

            // From here on the same button closes the form.
            cmdCancel.Text = m_strExit;

            if (bSuccess && !m_bCancel)
            {
                // project.fsp to ProjectRemoveVideo.fsp
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.Load(SydeTo.Global.ProjectFolder + "\\project.fsp");
                // The path is relative to the root element of project.fsp.
                System.Xml.XmlNode xNode = xDoc.DocumentElement.SelectSingleNode("project/configure/profile/video");
                xNode["preview"].InnerText = "0";
                xNode["size"].InnerText = "";
                xDoc.Save(SydeTo.Global.ProjectFolder + "\\ProjectRemoveVideo.fsp");

                SydeTo.FsApi.SetExtendDataInProject(m_strRemoveVideoFile,
                                     SydeTo.Global.ProjectFolder + "\\ProjectRemoveVideo.fsp",
                                     SydeTo.Global.ProjectFolder + "\\icons\\cursor.gif",
                                     SydeTo.Global.ProjectFolder + "\\" + SydeTo.Global.Fsp.PhotoFile,
                                     SydeTo.Global.ProjectFolder + "\\inteIndex.txt",
                                     SydeTo.Global.ProjectFolder + "\\BGM.fsa",
                                     SydeTo.Global.ProjectFolder + "\\images");

                // The temporary project copy is removed once it has been embedded.
                File.Delete(SydeTo.Global.ProjectFolder + "\\ProjectRemoveVideo.fsp");

                MessageBox.Show(this, SydeTo.Lang.GetResource(this.Name, "msgExportRemoveVideoSuccess") + Environment.NewLine + m_strRemoveVideoFile);
                Close();
            }
            else
            {
                // Deletes the partial output left by a cancelled or failed run.
                if (File.Exists(m_strRemoveVideoFile))
                {
                    File.Delete(m_strRemoveVideoFile);
                }

                txtConvert.ForeColor = System.Drawing.Color.FromArgb(96, 96, 96); ;
            }
        }

        /// <summary>
        /// The button's caption decides its role: while it is not the Exit text it only sets the
        /// cancel flag for the loop.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            if (cmdCancel.Text != m_strExit)
                m_bCancel = true;
            else
                Close();
        }
    }
}
