/*
 * Collects title, keyword, description, category and privacy, turns the current project into an
 * MP4 in a new temp folder, and uploads it through the axscip21 ActiveX control. On load the
 * category list is filled by polling the control's ExecStatus. Start Upload opens a login dialog,
 * then runs ConvertToMp4 and YtUpload in turn; both poll progress with DoEvents and a 300 ms
 * sleep. While work runs, cmdExit shows the cancel text, and FormClosing and cmdExit_Click both
 * read that text to refuse closing or to raise m_bCancel. The upload result arrives in
 * OnPutFileFinished, which closes the form, and closing deletes the temp folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace zaldaTo
{
    public class frmYtUpload : Form
    {
        private IContainer components;
        private GroupBox frameInfo;
        private Label lTitle;
        private TextBox txtTitle;
        private TextBox txtDescription;
        private TextBox txtKeyword;
        private Label lKeyword;
        private Label lDescription;
        private GroupBox frameServer;
        private Label lCategory;
        private ComboBox cmbCategory;
        private Label Line1;
        private Label lPrivacy;
        private RadioButton optPrivate;
        private RadioButton optPublic;
        private Label lServer;
        private Button cmdStartUpload;
        private Button cmdExit;
        private GroupBox frameUpload;
        private Label lStatus;
        private ProgressBar progressBar1;
        private Timer TmrAnimation;
        private AxEvtaDor.Axscip2 axscip21;

        /// <summary>
        /// Temp folder set by ConvertToMp4 and holding media.mp4; FormClosing deletes it. It stays
        /// null until a conversion starts.
        /// </summary>
        private string m_strMp4Folder;
        /// <summary>
        /// Localized button texts. When cmdExit.Text equals m_strCancel, a conversion or upload is
        /// in progress.
        /// </summary>
        private string m_strExit;
        private string m_strCancel;
        /// <summary>
        /// Set by cmdExit_Click during a job and checked on each pass of the conversion and upload
        /// polling loops.
        /// </summary>
        private bool m_bCancel;

        /// <summary>
        /// SetSubVideoArea reads width and height back through the ref parameters and acts only
        /// when the return value is 1.
        /// </summary>
        [DllImport("fsOptimize.dll")]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int GetVideoMinDim([MarshalAs(UnmanagedType.LPWStr)] string strFsPath, ref int nWidth, ref int nHeight);
        [DllImport("fsOptimize.dll")]
        private static extern void SetVideoAreaInMp4(int nWidth, int nHeight, int nTop, int nLeft);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (frmYtUpload));
            frameInfo = new GroupBox();
            lDescription = new Label();
            txtDescription = new TextBox();
            txtKeyword = new TextBox();
            lKeyword = new Label();
            txtTitle = new TextBox();
            lTitle = new Label();
            frameServer = new GroupBox();
            lServer = new Label();
            optPrivate = new RadioButton();
            optPublic = new RadioButton();
            lPrivacy = new Label();
            Line1 = new Label();
            cmbCategory = new ComboBox();
            lCategory = new Label();
            cmdStartUpload = new Button();
            cmdExit = new Button();
            frameUpload = new GroupBox();
            progressBar1 = new ProgressBar();
            lStatus = new Label();
            TmrAnimation = new Timer(components);
            axscip21 = new AxEvtaDor.Axscip2();
            frameInfo.SuspendLayout();
            frameServer.SuspendLayout();
            frameUpload.SuspendLayout();
            ((ISupportInitialize)(axscip21)).BeginInit();
            SuspendLayout();
            //
            // frameInfo
            //
            frameInfo.Controls.Add(this.lDescription);
            frameInfo.Controls.Add(this.txtDescription);
            frameInfo.Controls.Add(this.txtKeyword);
            frameInfo.Controls.Add(this.lKeyword);
            frameInfo.Controls.Add(this.txtTitle);
            frameInfo.Controls.Add(this.lTitle);
            frameInfo.Location = new Point(16, 8);
            frameInfo.Name = "frameInfo";
            frameInfo.Size = new Size(449, 137);
            frameInfo.TabIndex = 0;
            frameInfo.TabStop = false;
            frameInfo.Text = "Metadata";
            //
            // lDescription
            //
            lDescription.ForeColor = Color.Teal;
            lDescription.Location = new Point(0, 88);
            lDescription.Name = "lDescription";
            lDescription.Size = new Size(65, 17);
            lDescription.TabIndex = 5;
            lDescription.Text = "Description";
            lDescription.TextAlign = ContentAlignment.MiddleRight;
            //
            // txtDescription
            //
            txtDescription.Location = new Point(72, 88);
            txtDescription.Multiline = true;
            txtDescription.Name = "txtDescription";
            txtDescription.Size = new Size(361, 37);
            txtDescription.TabIndex = 4;
            //
            // txtKeyword
            //
            txtKeyword.Location = new Point(72, 56);
            txtKeyword.Name = "txtKeyword";
            txtKeyword.Size = new Size(361, 22);
            txtKeyword.TabIndex = 3;
            txtKeyword.Text = "DalvoTro";
            //
            // lKeyword
            //
            lKeyword.ForeColor = Color.Teal;
            lKeyword.Location = new Point(0, 56);
            lKeyword.Name = "lKeyword";
            lKeyword.Size = new Size(65, 17);
            lKeyword.TabIndex = 2;
            lKeyword.Text = "Keyword";
            lKeyword.TextAlign = ContentAlignment.MiddleRight;
            //
            // txtTitle
            //
            txtTitle.Location = new Point(72, 24);
            txtTitle.MaxLength = 100;
            txtTitle.Name = "txtTitle";
            txtTitle.Size = new Size(361, 22);
            txtTitle.TabIndex = 1;
            txtTitle.Text = "DalvoTro Presentation";
            //
            // lTitle
            //
            lTitle.ForeColor = Color.Teal;
            lTitle.Location = new Point(0, 24);
            lTitle.Name = "lTitle";
            lTitle.Size = new Size(65, 17);
            lTitle.TabIndex = 0;
            lTitle.Text = "Title";
            lTitle.TextAlign = ContentAlignment.MiddleRight;
            //
            // frameServer
            //
            frameServer.Controls.Add(this.lServer);
            frameServer.Controls.Add(this.optPrivate);
            frameServer.Controls.Add(this.optPublic);
            frameServer.Controls.Add(this.lPrivacy);
            frameServer.Controls.Add(this.Line1);
            frameServer.Controls.Add(this.cmbCategory);
            frameServer.Controls.Add(this.lCategory);
            frameServer.Location = new Point(16, 152);
            frameServer.Name = "frameServer";
            frameServer.Size = new Size(449, 178);
            frameServer.TabIndex = 1;
            frameServer.TabStop = false;
            frameServer.Text = "Information";
            //
            // lServer
            //
            lServer.ForeColor = Color.Teal;
            lServer.Location = new Point(16, 97);
            lServer.Name = "lServer";
            lServer.Size = new Size(409, 65);
            lServer.TabIndex = 6;
            lServer.Text = "1. fill URL, account, password";
            //
            // optPrivate
            //
            optPrivate.AutoSize = true;
            optPrivate.Location = new Point(160, 80);
            optPrivate.Name = "optPrivate";
            optPrivate.Size = new Size(55, 16);
            optPrivate.TabIndex = 5;
            optPrivate.Text = "Private";
            optPrivate.UseVisualStyleBackColor = true;
            //
            // optPublic
            //
            optPublic.AutoSize = true;
            optPublic.Checked = true;
            optPublic.Location = new Point(64, 80);
            optPublic.Name = "optPublic";
            optPublic.Size = new Size(52, 16);
            optPublic.TabIndex = 4;
            optPublic.TabStop = true;
            optPublic.Text = "Public";
            optPublic.UseVisualStyleBackColor = true;
            //
            // lPrivacy
            //
            lPrivacy.AutoSize = true;
            lPrivacy.Location = new Point(16, 80);
            lPrivacy.Name = "lPrivacy";
            lPrivacy.Size = new Size(40, 12);
            lPrivacy.TabIndex = 3;
            lPrivacy.Text = "Privacy";
            //
            // Line1
            //
            Line1.BackColor = Color.Gray;
            Line1.ForeColor = SystemColors.ControlText;
            Line1.Location = new Point(8, 72);
            Line1.Name = "Line1";
            Line1.Size = new Size(432, 1);
            Line1.TabIndex = 2;
            Line1.Text = "label1";
            //
            // cmbCategory
            //
            cmbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCategory.FormattingEnabled = true;
            cmbCategory.Location = new Point(72, 30);
            cmbCategory.Name = "cmbCategory";
            cmbCategory.Size = new Size(305, 20);
            cmbCategory.TabIndex = 1;
            //
            // lCategory
            //
            lCategory.ForeColor = Color.Teal;
            lCategory.Location = new Point(16, 32);
            lCategory.Name = "lCategory";
            lCategory.Size = new Size(49, 25);
            lCategory.TabIndex = 0;
            lCategory.Text = "Category";
            lCategory.TextAlign = ContentAlignment.TopRight;
            //
            // cmdStartUpload
            //
            cmdStartUpload.Location = new Point(312, 337);
            cmdStartUpload.Name = "cmdStartUpload";
            cmdStartUpload.Size = new Size(81, 25);
            cmdStartUpload.TabIndex = 2;
            cmdStartUpload.Text = "Start Upload";
            cmdStartUpload.UseVisualStyleBackColor = true;
            cmdStartUpload.Click += cmdStartUpload_Click;
            //
            // cmdExit
            //
            cmdExit.Location = new Point(400, 337);
            cmdExit.Name = "cmdExit";
            cmdExit.Size = new Size(65, 25);
            cmdExit.TabIndex = 3;
            cmdExit.Text = "Exit";
            cmdExit.UseVisualStyleBackColor = true;
            cmdExit.Click += cmdExit_Click;
            //
            // frameUpload
            //
            frameUpload.Controls.Add(this.progressBar1);
            frameUpload.Controls.Add(this.lStatus);
            frameUpload.Location = new Point(16, 369);
            frameUpload.Name = "frameUpload";
            frameUpload.Size = new Size(449, 73);
            frameUpload.TabIndex = 4;
            frameUpload.TabStop = false;
            //
            // progressBar1
            //
            progressBar1.Location = new Point(8, 40);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(433, 17);
            progressBar1.TabIndex = 1;
            //
            // lStatus
            //
            lStatus.AutoSize = true;
            lStatus.Location = new Point(8, 16);
            lStatus.Name = "lStatus";
            lStatus.Size = new Size(78, 12);
            lStatus.TabIndex = 0;
            lStatus.Text = "Packing Files ...";
            //
            // TmrAnimation
            //
            TmrAnimation.Interval = 700;
            //
            // axscip21
            //
            axscip21.Enabled = true;
            axscip21.Location = new Point(1000, 154);
            axscip21.Name = "axscip21";
            axscip21.OcxState = ((System.Windows.Forms.AxHost.State) (componentResourceManager.GetObject("axscip21.OcxState")));
            axscip21.Size = new Size(192, 192);
            axscip21.TabIndex = 5;
            axscip21.OnPutFileFinished += new EventHandler(axscip21_OnPutFileFinished);
            //
            // frmYtUpload
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(481, 450);
            Controls.Add(axscip21);
            Controls.Add(frameUpload);
            Controls.Add(cmdExit);
            Controls.Add(cmdStartUpload);
            Controls.Add(frameServer);
            Controls.Add(frameInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmYtUpload";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "YouTube Upload";
            FormClosing += frmYtUpload_FormClosing;
            Load += frmYtUpload_Load;
            frameInfo.ResumeLayout(false);
            frameInfo.PerformLayout();
            frameServer.ResumeLayout(false);
            frameServer.PerformLayout();
            frameUpload.ResumeLayout(false);
            frameUpload.PerformLayout();
            ((ISupportInitialize)(axscip21)).EndInit();
            ResumeLayout(false);
        }

        public frmYtUpload()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Localization runs before the radio buttons are moved because it can change the width of
        /// the AutoSize label and buttons.
        /// </summary>
        private void frmYtUpload_Load(object sender, EventArgs e)
        {
            m_bCancel = false;
            m_strExit = SydeTo.Lang.GetResource("frmCommon", "btnExit", "Exit");
            m_strCancel = SydeTo.Lang.GetResource("frmCommon", "btnCancel", "Cancel");
            SydeTo.Lang.FormCultureLanguage(this);

            // Lays out label, Public and Private left to right with 25-pixel gaps, using the
            // widths after localization.
            optPublic.Left = lPrivacy.Right + 25;
            optPrivate.Left = optPublic.Right + 25;

            LoadConfig();
            YtGetCategory();
        }

        /// <summary>
        /// A close is refused while cmdExit shows the cancel text, so the user has to cancel first
        /// and let the polling loop end. Directory.Exists returns false for a null path, so a form
        /// that never converted deletes nothing.
        /// </summary>
        private void frmYtUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cmdExit.Text == m_strCancel)
            {
                e.Cancel = true;
                return;
            }
            if (Directory.Exists(m_strMp4Folder))
                SydeTo.Global.FsDeleteFolder(m_strMp4Folder);
        }

        private void cmdStartUpload_Click(object sender, EventArgs e)
        {
            var frm = new frmWebBrowser(axscip21, axscip21.GetLoginURL_API3());
            frm.Text = SydeTo.Lang.GetResource(Name, "LoginYouTube", "Login YouTube");
            // Nothing happens unless the login dialog returns OK.
            if (frm.ShowDialog(this) != DialogResult.OK)
                return;

            // From here on the Exit button acts as Cancel. Each failure path below restores the
            // Exit text before calling Close, because FormClosing would otherwise cancel the
            // close.
            cmdStartUpload.Enabled = false;
            cmdExit.Text = m_strCancel;

            if (!ConvertToMp4())
            {
                cmdExit.Text = m_strExit;
                Close();
                return;
            }
            var fi = new FileInfo(m_strMp4Folder + "\\media.mp4");
            // The limit is 2 × 1024³ = 2,147,483,648 bytes; any larger file is rejected before
            // upload.
            if (fi.Length > 2 * 1024L * 1024 * 1024)
            {
                MessageBox.Show(this, SydeTo.Lang.GetResource(Name, "msg2GLimit", ""));
                cmdExit.Text = m_strExit;
                Close();
                return;
            }

            // On success the form stays open in cancel mode until axscip21 raises
            // OnPutFileFinished.
            if (!YtUpload())
            {
                cmdExit.Text = m_strExit;
                Close();
            }
        }

        /// <summary>
        /// Handles the control's reply to the upload. Text that isn't XML is shown raw. An errInfo
        /// element is looked up as a localized "msg_" + code message, with the raw code as
        /// fallback. Otherwise a non-empty url element is shown in a link dialog. Every path ends
        /// by closing the form.
        /// </summary>
        private void axscip21_OnPutFileFinished(object sender, EventArgs e)
        {
            var xmlResult = new XmlDocument();
            // With a null resolver, no external DTDs or entities are fetched while the reply is
            // parsed.
            xmlResult.XmlResolver = null;
            string sResult = axscip21.YouTubeReponse.Trim();
            try
            {
                xmlResult.LoadXml(sResult.Trim());
            }
            catch (XmlException)
            {
                MessageBox.Show(this, SydeTo.Lang.GetResource("frmUpload", "scipError", "") + "\n" + sResult);
                cmdExit.Text = m_strExit;
                Close();
                return;
            }
            XmlNode oElt = xmlResult.DocumentElement.SelectSingleNode("errInfo");
            if (oElt != null)
            {
                string strError = SydeTo.Lang.GetResource(Name, "msg_" + oElt.InnerText, "");
                if (strError != "")
                    MessageBox.Show(this, strError);
                else
                    MessageBox.Show(this, SydeTo.Lang.GetResource("frmUpload", "scipError", "") + "\n" + oElt.InnerText);
            }
            else
            {
                var xElt = (XmlElement) xmlResult.DocumentElement.SelectSingleNode("url");
                string strUrl = xElt != null ? xElt.InnerText : "";
                if (strUrl != "")
                {
                    var frm = new SydeTo.frmMsgLink(SydeTo.Lang.GetResource(Name, "msgComplete", "") + " " +
                                                      SydeTo.Lang.GetResource(Name, "msgUrl", ""), strUrl, false);
                    frm.ShowDialog(this);
                }
            }
            // The Exit text has to be restored before Close, or FormClosing would cancel the
            // close.
            cmdExit.Text = m_strExit;
            Close();
        }

        /// <summary>
        /// During a job this only raises the flag; the running loop sees it within about 300 ms and
        /// does the stop itself.
        /// </summary>
        private void cmdExit_Click(object sender, EventArgs e)
        {
            if (cmdExit.Text == m_strCancel)
            {
                m_bCancel = true;
                return;
            }
            Close();
        }

        /// <summary>
        /// Sets the region from the language resource and reads the category count. The method then
        /// busy-waits until ExecStatus leaves 0, so ExecStatus is reset to 0 first. A status of -1
        /// or zero categories counts as failure; on success the first category is selected.
        /// </summary>
        private bool YtGetCategory()
        {
            axscip21.ExecStatus = 0;
            axscip21.SetYouTubeRegion_API3(SydeTo.Lang.GetResource("frmCommon", "lang", ""));
            int nCatCount = axscip21.GetYouTubeCategoryCount_API3();

            int nExecStatus = 0;
            // This spin has no DoEvents or sleep, so the UI is unresponsive until the control
            // changes ExecStatus.
            while (nExecStatus == 0)
                nExecStatus = axscip21.ExecStatus;

            if (nExecStatus == -1 || nCatCount == 0)
            {
                MessageBox.Show(this, SydeTo.Lang.GetResource(Name, "msgConnectionFailed",
                                                                "Can't connect to server, possibly because:\n    1. Internet is not available.\n    2. The server is temporarily disabled.\n"));
                return false;
            }
            for (int i = 0; i < nCatCount; i++)
            {
                string strCatName = axscip21.GetYouTubeCategoryName_API3(i);
                cmbCategory.Items.Add(strCatName);
            }
            cmbCategory.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// A blank title becomes the default text followed by today's date in yyyy/MM/dd form.
        /// </summary>
        private bool YtUpload()
        {
            if (txtTitle.Text.Trim() == "")
                txtTitle.Text = "DalvoTro Presentation, " + DateTime.Now.ToString("yyyy/MM/dd");
            // The control takes 1 for private and 0 for public.
            int private_flag = optPrivate.Checked ? 1 : 0;
            axscip21.PutYouTubeFile_API3(cmbCategory.Text, txtTitle.Text, txtKeyword.Text, txtDescription.Text,
                                         m_strMp4Folder + "\\media.mp4", private_flag);

            int nProgress = 0;
            lStatus.Text = SydeTo.Lang.GetResource(Name, "msgUploading", "Uploading to YouTube ...");
            // The loop ends only when progress reads exactly 100 or on cancel. DoEvents lets the
            // Cancel click and repaints be processed between polls.
            while (nProgress != 100)
            {
                nProgress = axscip21.YouTubeUploadingProgress;
                progressBar1.Value = nProgress;
                lStatus.Text = SydeTo.Lang.GetResource(Name, "msgUploading", "Uploading to YouTube ... ") + "(" +
                               nProgress + "%)";

                Application.DoEvents();
                System.Threading.Thread.Sleep(300);

                if (m_bCancel)
                {
                    axscip21.CancelPutFile();
                    MessageBox.Show(this, SydeTo.Lang.GetResource(Name, "msgCancel", "Upload has been canceled!"));
                    return false;
                }
            }
            lStatus.Text = SydeTo.Lang.GetResource(Name, "msgGettingURL", "Getting URL from YouTube ...");
            return true;
        }

        /// <summary>
        /// Draws random folder names under the temp path until one does not exist, creates it, and
        /// measures the project. Then it sets the embedded video area, swaps the cursor, starts
        /// fs2mp4 and polls its status: -2 is an error, -1 means finished, and other values are
        /// progress counts.
        /// </summary>
        private bool ConvertToMp4()
        {
            do
            {
                m_strMp4Folder = Path.GetTempPath() + "_fs2mp4_" + Path.GetRandomFileName();
            } while (Directory.Exists(m_strMp4Folder));

            SydeTo.Global.FsCreateFolder(m_strMp4Folder, true);

            string strFsPath = SydeTo.Global.SingleProjectFile;
            int nTotal = SydeTo.FsApi.GetLength(strFsPath);
            int nWidth = 0;
            int nHeight = 0;
            SydeTo.FsApi.GetFileHeaderDim(strFsPath, ref nWidth, ref nHeight);

            SetSubVideoArea(nWidth, nHeight);

            var fFsp = SydeTo.Global.Fsp;

            // Every return after this call restores the cursor with DoRecoverCursor on the
            // same path.
            SydeTo.Global.DoDalvadexWant(SydeTo.Global.ProjectFolder + "\\icons\\cursor.gif", nWidth, nHeight);
            SydeTo.FsApi.SetLanguageInFsOptimize(SydeTo.Lang.GetResource("frmCommon", "lang", ""));
            // Passed by ref together with width and height, so fs2mp4 can change them.
            int nQuality = 5;
            SydeTo.FsApi.fs2mp4(SydeTo.Global.SingleProjectFile, SydeTo.Global.ProjectFolder, m_strMp4Folder,
                                  SydeTo.Global.AppPath,
                                  ref nWidth, ref nHeight, ref nQuality,
                                  1,
                                  Convert.ToInt32(fFsp.RealCursor), Convert.ToInt32(fFsp.CursorYellowBG),
                                  Convert.ToInt32(fFsp.CursorClickRedBorder),
                                  SydeTo.Global.ProjectFolder + "\\BGM.fsa", Convert.ToInt32(fFsp.SoundVolume),
                                  Convert.ToInt32(fFsp.SoundBitrate), Convert.ToInt32(fFsp.SoundRepeat), 10, 40, 0);

            int nExecStatus = 0;
            while (true)
            {
                nExecStatus = SydeTo.FsApi.getFs2mp4Status();
                if (nExecStatus == -2)
                {
                    MessageBox.Show(this, SydeTo.Lang.GetResource(Name, "msgConversionError", "Conversion error!"));
                    SydeTo.Global.DoRecoverCursor(SydeTo.Global.ProjectFolder + "\\icons\\cursor.gif");
                    return false;
                }
                // The status counts against the project length; for example, status 250 with
                // nTotal 1000 shows 25%.
                int nProgress = 100 * nExecStatus / nTotal;
                lStatus.Text = SydeTo.Lang.GetResource(Name, "msgConverting", "Converting file format ...") + " (" + nProgress + "%)";

                Application.DoEvents();
                System.Threading.Thread.Sleep(300);

                // Cancel is checked before completion, so a cancel seen in the same pass as status
                // -1 still stops and returns false.
                if (m_bCancel)
                {
                    SydeTo.FsApi.stopFs2mp4();
                    MessageBox.Show(this, SydeTo.Lang.GetResource(Name, "msgCancel", "Upload has been canceled!"));
                    SydeTo.Global.DoRecoverCursor(SydeTo.Global.ProjectFolder + "\\icons\\cursor.gif");
                    return false;
                }

                if (nExecStatus == -1)
                    break;
            }
            SydeTo.Global.DoRecoverCursor(SydeTo.Global.ProjectFolder + "\\icons\\cursor.gif");
            lStatus.Text = SydeTo.Lang.GetResource(Name, "msgConversionComplete", "Conversion complete!") + " ...(100%)";

            return true;
        }

        /// <summary>
        /// Scales the project's smallest video size by VideoRatio percent (100 if it can't be
        /// converted) and places it in a corner of the frame, but only if it fits. For example, a
        /// 1280×720 frame and a 640×360 video at 50% give 320×180; position "1" gives top 540 and
        /// left 960. Arguments go width, height, top, left.
        /// </summary>
        private void SetSubVideoArea(int nWidth, int nHeight)
        {
            int nWidth2 = 0;
            int nHeight2 = 0;
            int nResult = GetVideoMinDim(SydeTo.Global.SingleProjectFile, ref nWidth2, ref nHeight2);
            if (nResult == 1) // has videos
            {
                int nVideoRatio = 100;
                try
                {
                    nVideoRatio = Convert.ToInt32(SydeTo.Global.Fsp.VideoRatio);
                }
                catch
                {
                }

                nWidth2 = nWidth2 * nVideoRatio / 100;
                nHeight2 = nHeight2 * nVideoRatio / 100;

                // A scaled video larger than the frame in either dimension leaves the area unset.
                if (nHeight2 <= nHeight && nWidth2 <= nWidth)
                {
                    switch (SydeTo.Global.Fsp.VideoPosition)
                    {
                        case "1": // rightbottom
                            SetVideoAreaInMp4(nWidth2, nHeight2, nHeight - nHeight2, nWidth - nWidth2);
                            break;
                        case "2": // lefttop
                            SetVideoAreaInMp4(nWidth2, nHeight2, 0, 0);
                            break;
                        case "3": // leftbottom
                            SetVideoAreaInMp4(nWidth2, nHeight2, nHeight - nHeight2, 0);
                            break;
                        default: // righttop
                            SetVideoAreaInMp4(nWidth2, nHeight2, 0, nWidth - nWidth2);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the designer's default title with the project's title.
        /// </summary>
        private void LoadConfig() 
        {
            txtTitle.Text = SydeTo.Global.Fsp.Title;
        }
    }
}
