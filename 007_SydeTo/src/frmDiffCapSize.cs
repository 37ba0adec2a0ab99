/*
 * Offers a choice between the recording monitor's current resolution and the project's original
 * one, and switches the monitor live as the options are clicked. The constructor reads the
 * original size from the project's last keyframe, or from the recommended screen info when
 * Global.Recorder is "PPT". It reads the current size from Global.hRecMonitor and writes both
 * sizes into the option texts. Each option click calls Global.ApplyRes and recenters the dialog.
 * Continue keeps the chosen size, while Cancel and any other close restore the starting size.
 * ShowEx creates the dialog and returns its result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace SydeTo
{
    public partial class frmDiffCapSize : Form
    {
        private Panel panelMsg;
        private Label lMsg;
        private Label lStretchTip;
        private RadioButton optOriRes;
        private RadioButton optCurrRes;
        private Label lSetRes;
        private Button cmdCancel;
        private Button cmdContinue;
        private System.ComponentModel.IContainer components;
        private Label Line1;
        /// <summary>
        /// Continue and Cancel set this before they call Close, so FormClosing can tell their
        /// closes apart from a title-bar close or Alt+F4 and restore the resolution only in that
        /// other case.
        /// </summary>
        private bool _doCloseForm = false;
        /// <summary>
        /// Monitor size when the dialog opened; Cancel and any other close put the monitor back to
        /// it.
        /// </summary>
        int _currWidth, _currHeight;
        /// <summary>
        /// Size from the project's last keyframe, or the recommended screen size for the "PPT"
        /// recorder; picking optOriRes switches the monitor to it.
        /// </summary>
        int _oriWidth,  _oriHeight;

        #region Windows Form Designer generated 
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
            this.panelMsg = new System.Windows.Forms.Panel();
            this.lMsg = new System.Windows.Forms.Label();
            this.lStretchTip = new System.Windows.Forms.Label();
            this.optOriRes = new System.Windows.Forms.RadioButton();
            this.optCurrRes = new System.Windows.Forms.RadioButton();
            this.lSetRes = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdContinue = new System.Windows.Forms.Button();
            this.Line1 = new System.Windows.Forms.Label();
            this.panelMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMsg
            // 
            this.panelMsg.BackColor = System.Drawing.Color.White;
            this.panelMsg.Controls.Add(this.Line1);
            this.panelMsg.Controls.Add(this.lMsg);
            this.panelMsg.Location = new System.Drawing.Point(0, 0);
            this.panelMsg.Name = "panelMsg";
            this.panelMsg.Size = new System.Drawing.Size(467, 85);
            this.panelMsg.TabIndex = 0;
            // 
            // lMsg
            // 
            this.lMsg.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lMsg.Location = new System.Drawing.Point(23, 21);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(423, 42);
            this.lMsg.TabIndex = 0;
            this.lMsg.Text = "您目前的錄影解析度與上一次不同，如此將造成影片品質下降。";
            // 
            // lStretchTip
            // 
            this.lStretchTip.AutoSize = true;
            this.lStretchTip.ForeColor = System.Drawing.Color.Red;
            this.lStretchTip.Location = new System.Drawing.Point(124, 126);
            this.lStretchTip.Name = "lStretchTip";
            this.lStretchTip.Size = new System.Drawing.Size(266, 12);
            this.lStretchTip.TabIndex = 7;
            this.lStretchTip.Text = "* 調整後畫面可能會變形，但不影響錄影後的結果";
            // 
            // optOriRes
            // 
            this.optOriRes.AutoSize = true;
            this.optOriRes.Location = new System.Drawing.Point(301, 104);
            this.optOriRes.Name = "optOriRes";
            this.optOriRes.Size = new System.Drawing.Size(130, 16);
            this.optOriRes.TabIndex = 6;
            this.optOriRes.Text = "1024x768 (原解析度)";
            this.optOriRes.UseVisualStyleBackColor = true;
            this.optOriRes.Click += new System.EventHandler(this.optOriRes_Click);
            // 
            // optCurrRes
            // 
            this.optCurrRes.AutoSize = true;
            this.optCurrRes.Checked = true;
            this.optCurrRes.Location = new System.Drawing.Point(126, 104);
            this.optCurrRes.Name = "optCurrRes";
            this.optCurrRes.Size = new System.Drawing.Size(148, 16);
            this.optCurrRes.TabIndex = 5;
            this.optCurrRes.TabStop = true;
            this.optCurrRes.Text = "1920x1080 (目前解析度)";
            this.optCurrRes.UseVisualStyleBackColor = true;
            this.optCurrRes.Click += new System.EventHandler(this.optCurrRes_Click);
            // 
            // lSetRes
            // 
            this.lSetRes.AutoSize = true;
            this.lSetRes.Location = new System.Drawing.Point(24, 107);
            this.lSetRes.Name = "lSetRes";
            this.lSetRes.Size = new System.Drawing.Size(77, 12);
            this.lSetRes.TabIndex = 4;
            this.lSetRes.Text = "調整解析度：";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(370, 148);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(83, 32);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdContinue
            // 
            this.cmdContinue.Location = new System.Drawing.Point(281, 148);
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.Size = new System.Drawing.Size(83, 32);
            this.cmdContinue.TabIndex = 8;
            this.cmdContinue.Text = "繼續";
            this.cmdContinue.UseVisualStyleBackColor = true;
            this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
            // 
            // Line1
            // 
            this.Line1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.Line1.Location = new System.Drawing.Point(2, 82);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(462, 1);
            this.Line1.TabIndex = 1;
            // 
            // frmDiffCapSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 188);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdContinue);
            this.Controls.Add(this.lStretchTip);
            this.Controls.Add(this.optOriRes);
            this.Controls.Add(this.optCurrRes);
            this.Controls.Add(this.lSetRes);
            this.Controls.Add(this.panelMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiffCapSize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重要提醒！";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDiffCapSize_FormClosing);
            this.panelMsg.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        public frmDiffCapSize()
        {
            InitializeComponent();

            Lang.FormCultureLanguage(this);
            // GetLang falls back to "en", so with no lang.txt the message also drops from the
            // designer's 12pt to 10pt, keeping its font name, style and unit.
            if (GetLang() == "en")
            {
                lMsg.Font = new System.Drawing.Font(lMsg.Font.Name, 10F,
                    lMsg.Font.Style, lMsg.Font.Unit);
                lMsg.Refresh();
            }

            if (Global.Recorder != "PPT")
            {
                // The original size comes from the dimensions of the last keyframe in the project
                // file, written into _oriWidth and _oriHeight by reference.
                int last_keyframe_pos = MediaFs.GetLastKeyframePos(Global.SingleProjectFile,
                                                           Global.ProjectFolder);

                FsApi.GetKeyframeDim(
                        Global.SingleProjectFile,
                        last_keyframe_pos,
                        ref _oriWidth,
                        ref _oriHeight);

                if (_oriWidth == 1366)
                {
                    _oriWidth = 1364; //from previous version, some project width=1366 some are 1364,
                    //DO come to solution only here.
                }
            }
            else
            {
                _oriWidth = Global.ScrnInfo.rcmdWidth;
                _oriHeight = Global.ScrnInfo.rcmdHeight;
            }


            _currWidth = Global.GetScrnWidth(Global.hRecMonitor);
            _currHeight = Global.GetScrnHeight(Global.hRecMonitor);


            // A zero size stops setup here, so the option texts and positions keep their designer
            // values.
            if (_currWidth == 0 || _currHeight == 0)
            {
                MessageBox.Show("DalvoTro cannot get monitor resolution. Please report this error to DalvoTro developer.");
                return;
            }

            // Fills a %s placeholder with the size, e.g. 1920 and 1080 become "1920x1080"; text
            // without %s is left unchanged.
            optCurrRes.Text = optCurrRes.Text.Replace("%s",
                _currWidth.ToString() + "x" + _currHeight.ToString());

            // Options are laid out left to right 15 px apart using their auto-sized widths, e.g.
            // 24 + 77 + 15 = 116 with the designer label width, and the stretch tip lines up under
            // the first option.
            optCurrRes.Left = lSetRes.Left + lSetRes.Width + 15;

            optOriRes.Text = optOriRes.Text.Replace("%s", 
                _oriWidth.ToString() + "x" + _oriHeight.ToString());

            optOriRes.Left = optCurrRes.Left + optCurrRes.Width + 15;

            lStretchTip.Left = optCurrRes.Left;
        }

        /// <summary>
        /// Builds the dialog and shows it modally, returning OK from Continue and Cancel for every
        /// other close.
        /// </summary>
        public static DialogResult ShowEx()
        {
            frmDiffCapSize frm = new frmDiffCapSize();
            return frm.ShowDialog();
        }

        /// <summary>
        /// Returns the trimmed first line of help\lang.txt under Global.AppPath, or "en" when the
        /// file is missing or empty.
        /// </summary>
        private string GetLang()
        {
            string lang = "en";
            if (System.IO.File.Exists(Global.AppPath + "\\help\\lang.txt"))
            {
                System.IO.StreamReader fin = new System.IO.StreamReader(Global.AppPath + "\\help\\lang.txt");
                string line = fin.ReadLine();
                if (line != null)
                {
                    lang = line.Trim();
                }
                fin.Close();
            }

            return lang;
        }

        #region Event handlers

        private void cmdContinue_Click(object sender, EventArgs e)
        {
            // The option clicks have already applied the chosen resolution, so Continue leaves the
            // monitor as it is and only flags the manual choice when the original size was picked.
            if (optOriRes.Checked)
            {
                Global.bManualApplyRes = true;
            }

            _doCloseForm = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancel restores the size the monitor had when the dialog opened, but only if an
            // option click changed it.
            if (Global.GetScrnWidth(Global.hRecMonitor) != _currWidth ||
                Global.GetScrnHeight(Global.hRecMonitor) != _currHeight)
            {
                Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
            }

            _doCloseForm = true;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Hides the stretch tip, then switches the monitor back to the starting size if it is not
        /// already there and recenters the dialog on the primary screen.
        /// </summary>
        private void optCurrRes_Click(object sender, EventArgs e)
        {
            if (lStretchTip.Visible)
            {
                lStretchTip.Visible = false;
            }

            if (Global.GetScrnWidth(Global.hRecMonitor) == _currWidth &&
                Global.GetScrnHeight(Global.hRecMonitor) == _currHeight)
            {
                return;
            }


            Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
            Global.ChangeFormPosToPrimaryCenter(this);
        }

        private void optOriRes_Click(object sender, EventArgs e)
        {
            // The tip shows when the aspect ratios differ, e.g. 1920/1080 ≈ 1.78 against 1024/768
            // ≈ 1.33; equal ratios such as 1280x720 and 1920x1080 leave it as it was.
            if ((float)_currWidth / (float)_currHeight !=
                (float)_oriWidth / (float)_oriHeight)
            {
                lStretchTip.Visible = true;
            }

            // Skipping ApplyRes when the monitor already has that size avoids a needless mode
            // switch and recentering.
            if (Global.GetScrnWidth(Global.hRecMonitor) == _oriWidth &&
                Global.GetScrnHeight(Global.hRecMonitor) == _oriHeight)
            {
                return;
            }

            Global.ApplyRes(Global.hRecMonitor, _oriWidth, _oriHeight);
            Global.ChangeFormPosToPrimaryCenter(this);
        }

        #endregion

        /// <summary>
        /// A close not started by the two buttons acts like Cancel: it restores the starting
        /// resolution and sets the Cancel result.
        /// </summary>
        private void frmDiffCapSize_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_doCloseForm)
            {
                if (Global.GetScrnWidth(Global.hRecMonitor) != _currWidth ||
                    Global.GetScrnHeight(Global.hRecMonitor) != _currHeight)
                {
                    Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
                }

                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

    }
}
