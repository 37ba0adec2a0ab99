/*
 * A modal dialog that warns that the current recording resolution differs from the original one
 * and lets the user switch the recording monitor between the two. The constructor takes the
 * original size from the last keyframe of the project, or from Global.ScrnInfo when
 * Global.Recorder is "PPT". It reads the current size from Global.hRecMonitor, and each radio
 * click applies its size to that monitor immediately. Continue keeps whatever resolution was
 * chosen and flags a manual apply when the original was chosen. Cancel and the title bar close
 * button put the monitor back to the size read at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
    public class frmDiffCapSize:Form
    {
		private IContainer components = null;
		private Panel panelMsg;
		private Label lMsg;
		private Label lStretchTip;
        private RadioButton optOriRes;
        private RadioButton optCurrRes;
        private Label lSetRes;
        private Button cmdCancel;
        private Button cmdContinue;
        private Label Line1;

        /// <summary>
        /// Set only by the two buttons, so FormClosing can tell a button close from a close through
        /// the title bar.
        /// </summary>
        private bool _doCloseForm = false;
        /// <summary>
        /// Monitor size captured when the dialog was built. Cancel and the title bar close button
        /// restore the monitor to this size.
        /// </summary>
        private int _currWidth, _currHeight;
        private int _oriWidth, _oriHeight;

		protected override void Dispose(bool disposing) 
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() 
		{
			this.panelMsg = new Panel();
            this.lMsg = new Label();
            this.lStretchTip = new Label();
            this.optOriRes = new RadioButton();
            this.optCurrRes = new RadioButton();
            this.lSetRes = new Label();
            this.cmdCancel = new Button();
            this.cmdContinue = new Button();
            this.Line1 = new Label();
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

        public frmDiffCapSize()
        {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            // For "en", the message font drops to 10 points, keeping its name, style and unit.
            if(GetLang() == "en")
            {
                lMsg.Font = new Font(lMsg.Font.Name, 10, lMsg.Font.Style, lMsg.Font.Unit);
                lMsg.Refresh();
            }

            if (Global.Recorder != "PPT")
            {
                // An empty or missing project gives -1 here, and that value is passed on to
                // GetKeyframeDim as is.
                int keyframePos = MediaFs.GetLastKeyframePos(Global.SingleProjectFile, Global.ProjectFolder);

                FsApi.GetKeyframeDim(Global.SingleProjectFile, keyframePos, ref _oriWidth, ref _oriHeight);
                // A width of 1366 is stored as 1364, so that is the size the original-resolution
                // option shows and applies.
                if(_oriWidth == 1366)
                {
                    _oriWidth = 1364;
                }
            }
            else
            {
                _oriWidth = Global.ScrnInfo.rcmdWidth;
                _oriHeight = Global.ScrnInfo.rcmdHeight;
            }

            _currWidth = Global.GetScrnWidth(Global.hRecMonitor);
            _currHeight = Global.GetScrnHeight(Global.hRecMonitor);

            // Returning here leaves the option texts and layout as set up by InitializeComponent
            // and the language pass.
            if (_currWidth == 0 || _currHeight == 0)
            {
                MessageBox.Show("DalvoTro cannot get monitor resolution. Please report this error to DalvoTro developer.");
                return;
            }

            // The two options are laid out left to right, 15 pixels apart, after the label.
            // Replace only changes text that contains %s.
            optCurrRes.Text = optCurrRes.Text.Replace("%s", _currWidth.ToString() + "x" + _currHeight.ToString());
            optCurrRes.Left = lSetRes.Left + lSetRes.Width + 15;

            optOriRes.Text = optOriRes.Text.Replace("%s", _oriWidth.ToString() + "x" + _oriHeight.ToString());
            optOriRes.Left = optCurrRes.Left + optCurrRes.Width + 15;

            lStretchTip.Left = optCurrRes.Left;
        }

        public static DialogResult ShowEx()
        {
            frmDiffCapSize frm = new frmDiffCapSize();

            return frm.ShowDialog();
        }

        /// <summary>
        /// Reads the first line of help\lang.txt under Global.AppPath, trimmed, and defaults to
        /// "en" when that file doesn't exist.
        /// </summary>
        private string GetLang()
        {
            string lang = "en";

            if (System.IO.File.Exists(Global.AppPath + "\\help\\lang.txt"))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(Global.AppPath + "\\help\\lang.txt");
                lang = sr.ReadLine().Trim();
                sr.Close();
            }

            return lang;
        }

        private void cmdContinue_Click(object sender, EventArgs e)
        {
            // The original resolution has already been applied by the radio click; this only
            // records that it was applied by hand.
            if(optOriRes.Checked == true)
            {
                Global.bManualApplyRes = true;
            }
            _doCloseForm = true;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // The monitor is checked again because a radio click may have changed it while the
            // dialog was open.
            if (Global.GetScrnWidth(Global.hRecMonitor) != _currWidth || Global.GetScrnHeight(Global.hRecMonitor) != _currHeight)
            {
                Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
            }
            _doCloseForm = true;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void optCurrRes_Click(object sender, EventArgs e)
        {
            bool bResChanged = false;
            if(lStretchTip.Visible == true)
            {
                lStretchTip.Visible = false;
            }

            if (Global.GetScrnWidth(Global.hRecMonitor) != _currWidth || Global.GetScrnHeight(Global.hRecMonitor) != _currHeight)
            {
                Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
                bResChanged = true;
            }

            if (bResChanged == true)
            {
                Global.ChangeFormPosToPrimaryCenter(this);
            }
        }

        private void optOriRes_Click(object sender, EventArgs e)
        {
            bool bResChanged = false;
            // The warning shows when the aspect ratios differ, for example 1920/1080 = 1.78
            // against 1024/768 = 1.33. Equal ratios such as 1920x1080 and 1280x720 leave it
            // unchanged.
            if ((float)_currWidth / _currHeight != (float)_oriWidth / _oriHeight)
            {
                lStretchTip.Visible = true;
            }

            if (Global.GetScrnWidth(Global.hRecMonitor) != _oriWidth || Global.GetScrnHeight(Global.hRecMonitor) != _oriHeight)
            {
                Global.ApplyRes(Global.hRecMonitor, _oriWidth, _oriHeight);
                bResChanged = true;
            }

            // After a resolution change the dialog is moved back to the centre of the primary
            // screen.
            if (bResChanged == true)
            {
                Global.ChangeFormPosToPrimaryCenter(this);
            }
        }

        private void frmDiffCapSize_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close that didn't come from a button restores the captured size and reports
            // Cancel to ShowEx.
            if (_doCloseForm == false)  //end by clicking "X"
            {
                if (Global.GetScrnWidth(Global.hRecMonitor) != _currWidth || Global.GetScrnHeight(Global.hRecMonitor) != _currHeight)
                {
                    Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
                }

                DialogResult = DialogResult.Cancel;
            }
        }
    }
}
