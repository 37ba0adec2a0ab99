/*
 * Collects output size, quality and webcam-overlay settings for turning the current project into
 * an mp4 plus the HTML player files beside it, then runs the export. Load reads the project's size
 * and video attributes to fill the combo boxes; Publish locks the controls and arms a one-shot
 * timer whose tick runs the whole export on the UI thread. The tick converts through the native
 * fs2mp4 routine while polling its status, grabs a cover frame with ffmpeg, reads keyframes,
 * shifts index times for pause-video notes, snaps them to keyframes and writes config.js and
 * config_quiz.js. The cancel button doubles as exit: its caption decides whether it closes the
 * form or sets a flag that the polling loop reads. m_nFsWidth and m_nFsHeight carry the chosen
 * output size from the dialog into conversion, the cover grab and config.js.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using SydeTo;

namespace zaldaTo
{
	/// <summary>
	/// Dialog for exporting a project to mp4.
	/// </summary>
	public class frmExportMp4 : System.Windows.Forms.Form
	{
        #region DLL import
        /// <summary>
        /// Returns 1 when the project holds a sub-video; SetSubVideoArea only places the overlay in
        /// that case. CharSet.Unicode marshals the path as a UTF-16 string.
        /// </summary>
        [DllImport("fsOptimize.dll", EntryPoint = "GetVideoMinDim", CharSet = CharSet.Unicode)]
        private static extern int GetVideoMinDim(
            string strFsPath,
            ref int nWidth,
            ref int nHeight);

        /// <summary>
        /// Argument order is width, height, top, left; SetSubVideoArea computes top and left from
        /// the chosen corner so the overlay sits flush with the frame edges.
        /// </summary>
        [DllImport("fsOptimize.dll", EntryPoint = "SetVideoAreaInMp4")]
        private static extern void SetVideoAreaInMp4(
            int nWidth,
            int nHeight,
            int nTop,
            int nLeft);

        /// <summary>
        /// Receives the video bitrate in the same unit the custom box shows (kbps); ConvertToMp4
        /// calls it once, before fs2mp4.
        /// </summary>
        [DllImport("fsOptimize.dll", EntryPoint = "SetCustomBitrate")]
        private static extern void SetCustomBitrate(int nCustomBitrate);

        [DllImport("fsLib.dll", EntryPoint = "DrawImageToFit", CharSet = CharSet.Unicode)]
        private static extern void DrawImageToFit(
            string strDstFileName,
            string strSrcFileName);
        #endregion

        #region member variables
        private System.Windows.Forms.Label lPath;
		private System.Windows.Forms.Label lResolution;
		private System.Windows.Forms.ComboBox cmbResolution;
		private System.Windows.Forms.Label lWidth;
		private System.Windows.Forms.TextBox txtWidth;
		private System.Windows.Forms.Label lHeight;
		private System.Windows.Forms.TextBox txtHeight;
		private System.Windows.Forms.CheckBox chkKeepRatio;
		private System.Windows.Forms.Label lCurRes;
		private System.Windows.Forms.Label lTip;
		private System.Windows.Forms.Label lQuality;
		private System.Windows.Forms.ComboBox cmbQuality;
		private System.Windows.Forms.TextBox TxtCustomBitrate;
		private System.Windows.Forms.Label lBitrateUnit;
        private System.Windows.Forms.Label lWebcam;
        private System.Windows.Forms.ComboBox cmbWebcamPos;
        private System.Windows.Forms.Label lWebcamSize;
        private System.Windows.Forms.ComboBox cmbWebcamSize;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Label txtConvert;
        private System.Windows.Forms.Button cmdPublish;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Timer Timer1;


        // string from resource file
        private string m_strMp4Folder;
        private string m_strFinish;
        private string m_strCancel;
        private string m_strExit;
        private string m_str2GB;
        private string m_strGetKeyframeError;
        private string m_strGetCoverError;
        private string m_strConvertMp4;
        private string m_strExport;
        /// <summary>
        /// Set by the cancel button while a conversion runs and read by the polling loop in
        /// ConvertToMp4, which resets it at its start.
        /// </summary>
        private bool m_bCancel;
        /// <summary>
        /// Output size in pixels. Load sets it to the project size rounded down to a multiple of 4,
        /// cmdPublish_Click replaces it with the custom boxes' values, and fs2mp4 receives it by
        /// reference; the cover grab and config.js use whatever it holds afterwards.
        /// </summary>
        private int m_nFsWidth;
        private int m_nFsHeight;
		/// <summary>
		/// Last width and height accepted by ApplyMp4Width/ApplyMp4Height; the TextChanged handlers
		/// compare the boxes with these to decide whether the "press Enter" tip shows.
		/// </summary>
		private int m_nOldFsWidth;
		private int m_nOldFsHeight;
        /// <summary>
        /// Project size as rounded at load, kept apart from m_nFsWidth/m_nFsHeight so
        /// SetSubVideoArea can scale the webcam overlay when the output size differs from it.
        /// </summary>
        private int m_nSrcFsWidth;
        private int m_nSrcFsHeight;

        private IContainer components;

        /// <summary>
        /// Bounds shared by the custom bitrate box and GetHighQualityBitrate; any bitrate they
        /// produce is clamped into 300..12000.
        /// </summary>
        private const int CUSTOM_BITRATE_MIN = 300;
        private const int CUSTOM_BITRATE_MAX = 12000;
        /// <summary>
        /// Bitrate per output pixel used by GetHighQualityBitrate; 1920x1080 gives 2073600 *
        /// 0.00058 = 1202.69, rounded to 1203.
        /// </summary>
        private const double HIGH_QUALITY_BITRATE_FACTOR = 0.00058;
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
        
        /// <summary>
        /// Initialize component
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lPath = new System.Windows.Forms.Label();
            this.lResolution = new System.Windows.Forms.Label();
            this.cmbResolution = new System.Windows.Forms.ComboBox();
            this.lWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lHeight = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.chkKeepRatio = new System.Windows.Forms.CheckBox();
            this.lCurRes = new System.Windows.Forms.Label();
            this.lTip = new System.Windows.Forms.Label();
            this.lQuality = new System.Windows.Forms.Label();
            this.cmbQuality = new System.Windows.Forms.ComboBox();
            this.TxtCustomBitrate = new System.Windows.Forms.TextBox();
            this.lBitrateUnit = new System.Windows.Forms.Label();
            this.lWebcam = new System.Windows.Forms.Label();
            this.cmbWebcamPos = new System.Windows.Forms.ComboBox();
            this.lWebcamSize = new System.Windows.Forms.Label();
            this.cmbWebcamSize = new System.Windows.Forms.ComboBox();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.txtConvert = new System.Windows.Forms.Label();
            this.cmdPublish = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            // lPath
            //
            this.lPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.lPath.Location = new System.Drawing.Point(16, 8);
            this.lPath.Name = "lPath";
            this.lPath.Size = new System.Drawing.Size(425, 25);
            this.lPath.TabIndex = 0;
            this.lPath.Text = "Publish Path:";
            //
            // lResolution
            //
            this.lResolution.Location = new System.Drawing.Point(8, 42);
            this.lResolution.Name = "lResolution";
            this.lResolution.Size = new System.Drawing.Size(73, 17);
            this.lResolution.TabIndex = 1;
            this.lResolution.Text = "Output size:";
            this.lResolution.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cmbResolution
            //
            this.cmbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolution.FormattingEnabled = true;
            this.cmbResolution.Location = new System.Drawing.Point(88, 40);
            this.cmbResolution.Name = "cmbResolution";
            this.cmbResolution.Size = new System.Drawing.Size(81, 20);
            this.cmbResolution.TabIndex = 2;
            this.cmbResolution.SelectedIndexChanged += new System.EventHandler(this.cmbResolution_SelectedIndexChanged);
            //
            // lWidth
            //
            this.lWidth.Location = new System.Drawing.Point(176, 42);
            this.lWidth.Name = "lWidth";
            this.lWidth.Size = new System.Drawing.Size(31, 17);
            this.lWidth.TabIndex = 3;
            this.lWidth.Text = "width";
            this.lWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lWidth.Visible = false;
            //
            // txtWidth
            //
            this.txtWidth.Location = new System.Drawing.Point(208, 41);
            this.txtWidth.MaxLength = 4;
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(41, 22);
            this.txtWidth.TabIndex = 4;
            this.txtWidth.Text = "1920";
            this.txtWidth.Visible = false;
            this.txtWidth.WordWrap = false;
            this.txtWidth.TextChanged += new System.EventHandler(this.txtWidth_TextChanged);
            this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWidth_KeyPress);
            this.txtWidth.Leave += new System.EventHandler(this.txtWidth_Leave);
            //
            // lHeight
            //
            this.lHeight.Location = new System.Drawing.Point(256, 42);
            this.lHeight.Name = "lHeight";
            this.lHeight.Size = new System.Drawing.Size(34, 17);
            this.lHeight.TabIndex = 5;
            this.lHeight.Text = "height";
            this.lHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lHeight.Visible = false;
            //
            // txtHeight
            //
            this.txtHeight.Location = new System.Drawing.Point(296, 41);
            this.txtHeight.MaxLength = 4;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(41, 22);
            this.txtHeight.TabIndex = 6;
            this.txtHeight.Text = "1080";
            this.txtHeight.Visible = false;
            this.txtHeight.WordWrap = false;
            this.txtHeight.TextChanged += new System.EventHandler(this.txtHeight_TextChanged);
            this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeight_KeyPress);
            this.txtHeight.Leave += new System.EventHandler(this.txtHeight_Leave);
            //
            // chkKeepRatio
            //
            this.chkKeepRatio.AutoSize = true;
            this.chkKeepRatio.Checked = true;
            this.chkKeepRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeepRatio.Location = new System.Drawing.Point(352, 41);
            this.chkKeepRatio.Name = "chkKeepRatio";
            this.chkKeepRatio.Size = new System.Drawing.Size(76, 16);
            this.chkKeepRatio.TabIndex = 7;
            this.chkKeepRatio.Text = "Keep Ratio";
            this.chkKeepRatio.UseVisualStyleBackColor = true;
            this.chkKeepRatio.Visible = false;
            //
            // lCurRes
            //
            this.lCurRes.AutoSize = true;
            this.lCurRes.Location = new System.Drawing.Point(88, 72);
            this.lCurRes.Name = "lCurRes";
            this.lCurRes.Size = new System.Drawing.Size(167, 12);
            this.lCurRes.TabIndex = 8;
            this.lCurRes.Text = "目前的教材解析度：1920x1080";
            //
            // lTip
            //
            this.lTip.AutoSize = true;
            this.lTip.ForeColor = System.Drawing.Color.Red;
            this.lTip.Location = new System.Drawing.Point(256, 65);
            this.lTip.Name = "lTip";
            this.lTip.Size = new System.Drawing.Size(117, 12);
            this.lTip.TabIndex = 9;
            this.lTip.Text = "* 請按 Enter 套用變更";
            this.lTip.Visible = false;
            //
            // lQuality
            //
            this.lQuality.Location = new System.Drawing.Point(8, 98);
            this.lQuality.Name = "lQuality";
            this.lQuality.Size = new System.Drawing.Size(73, 17);
            this.lQuality.TabIndex = 10;
            this.lQuality.Text = "Quality:";
            this.lQuality.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cmbQuality
            //
            this.cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuality.FormattingEnabled = true;
            this.cmbQuality.Location = new System.Drawing.Point(88, 96);
            this.cmbQuality.Name = "cmbQuality";
            this.cmbQuality.Size = new System.Drawing.Size(81, 20);
            this.cmbQuality.TabIndex = 11;
            this.cmbQuality.SelectedIndexChanged += new System.EventHandler(this.cmbQuality_SelectedIndexChanged);
            //
            // TxtCustomBitrate
            //
            this.TxtCustomBitrate.Location = new System.Drawing.Point(184, 97);
            this.TxtCustomBitrate.MaxLength = 5;
            this.TxtCustomBitrate.Name = "TxtCustomBitrate";
            this.TxtCustomBitrate.Size = new System.Drawing.Size(41, 22);
            this.TxtCustomBitrate.TabIndex = 12;
            this.TxtCustomBitrate.Text = "0";
            this.TxtCustomBitrate.Visible = false;
            this.TxtCustomBitrate.WordWrap = false;
            this.TxtCustomBitrate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCustomBitrate_KeyPress);
            this.TxtCustomBitrate.Leave += new System.EventHandler(this.TxtCustomBitrate_Leave);
            //
            // lBitrateUnit
            //
            this.lBitrateUnit.Location = new System.Drawing.Point(232, 98);
            this.lBitrateUnit.Name = "lBitrateUnit";
            this.lBitrateUnit.Size = new System.Drawing.Size(49, 17);
            this.lBitrateUnit.TabIndex = 13;
            this.lBitrateUnit.Text = "kbps";
            this.lBitrateUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lBitrateUnit.Visible = false;
            //
            // lWebcam
            //
            this.lWebcam.Location = new System.Drawing.Point(8, 130);
            this.lWebcam.Name = "lWebcam";
            this.lWebcam.Size = new System.Drawing.Size(73, 17);
            this.lWebcam.TabIndex = 14;
            this.lWebcam.Text = "Webcam:";
            this.lWebcam.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cmbWebcamPos
            //
            this.cmbWebcamPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebcamPos.FormattingEnabled = true;
            this.cmbWebcamPos.Location = new System.Drawing.Point(88, 128);
            this.cmbWebcamPos.Name = "cmbWebcamPos";
            this.cmbWebcamPos.Size = new System.Drawing.Size(81, 20);
            this.cmbWebcamPos.TabIndex = 15;
            this.cmbWebcamPos.SelectedIndexChanged += new System.EventHandler(this.cmbWebcamPos_SelectedIndexChanged);
            //
            // lWebcamSize
            //
            this.lWebcamSize.Location = new System.Drawing.Point(176, 130);
            this.lWebcamSize.Name = "lWebcamSize";
            this.lWebcamSize.Size = new System.Drawing.Size(41, 17);
            this.lWebcamSize.TabIndex = 16;
            this.lWebcamSize.Text = "Size:";
            this.lWebcamSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cmbWebcamSize
            //
            this.cmbWebcamSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebcamSize.FormattingEnabled = true;
            this.cmbWebcamSize.Location = new System.Drawing.Point(224, 128);
            this.cmbWebcamSize.Name = "cmbWebcamSize";
            this.cmbWebcamSize.Size = new System.Drawing.Size(100, 20);
            this.cmbWebcamSize.TabIndex = 17;
            //
            // ProgressBar1
            //
            this.ProgressBar1.Location = new System.Drawing.Point(16, 160);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(425, 17);
            this.ProgressBar1.TabIndex = 18;
            //
            // txtConvert
            //
            this.txtConvert.Location = new System.Drawing.Point(16, 192);
            this.txtConvert.Name = "txtConvert";
            this.txtConvert.Size = new System.Drawing.Size(273, 25);
            this.txtConvert.TabIndex = 19;
            this.txtConvert.Text = "Convert video to mp4.";
            //
            // cmdPublish
            //
            this.cmdPublish.Location = new System.Drawing.Point(304, 191);
            this.cmdPublish.Name = "cmdPublish";
            this.cmdPublish.Size = new System.Drawing.Size(65, 25);
            this.cmdPublish.TabIndex = 20;
            this.cmdPublish.Text = "Publish";
            this.cmdPublish.UseVisualStyleBackColor = true;
            this.cmdPublish.Click += new System.EventHandler(this.cmdPublish_Click);
            //
            // cmdCancel
            //
            this.cmdCancel.Location = new System.Drawing.Point(376, 191);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(65, 25);
            this.cmdCancel.TabIndex = 21;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            //
            // Timer1
            //
            this.Timer1.Interval = 300;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            //
            // frmExportMp4
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 230);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdPublish);
            this.Controls.Add(this.txtConvert);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.cmbWebcamSize);
            this.Controls.Add(this.lWebcamSize);
            this.Controls.Add(this.cmbWebcamPos);
            this.Controls.Add(this.lWebcam);
            this.Controls.Add(this.lBitrateUnit);
            this.Controls.Add(this.TxtCustomBitrate);
            this.Controls.Add(this.cmbQuality);
            this.Controls.Add(this.lQuality);
            this.Controls.Add(this.lTip);
            this.Controls.Add(this.lCurRes);
            this.Controls.Add(this.chkKeepRatio);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.lHeight);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.lWidth);
            this.Controls.Add(this.cmbResolution);
            this.Controls.Add(this.lResolution);
            this.Controls.Add(this.lPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportMp4";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Convert to Mp4 Movies";
            this.Load += new System.EventHandler(this.frmExportMp4_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public frmExportMp4()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Event handler for changing quality
        /// </summary>
        private void cmbQuality_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            // Index 2 is the "Custom" entry added in Load; only it shows the bitrate box and its
            // unit label.
            bool bVis = (cmbQuality.SelectedIndex == 2);
            TxtCustomBitrate.Visible = bVis;
            lBitrateUnit.Visible = bVis;
        }

        /// <summary>
        /// Event handler for changing resolution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbResolution_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            // Index 0 is the project's own size, so any other choice reveals the width, height and
            // keep-ratio controls.
            bool bVis = (cmbResolution.SelectedIndex != 0);
            lWidth.Visible = bVis;
            txtWidth.Visible = bVis;
            lHeight.Visible = bVis;
            txtHeight.Visible = bVis;
            chkKeepRatio.Visible = bVis;
        }

        /// <summary>
        /// Event handler for changing location of webcam
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbWebcamPos_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            // Index 4 is the "none" position, for which a size choice has no meaning.
            cmbWebcamSize.Enabled = (cmbWebcamPos.SelectedIndex != 4);
        }

        /// <summary>
        /// Event handler for form-load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmExportMp4_Load(
            object sender,
            EventArgs e)
        {
	        // Hiding the control box leaves the cancel/exit button as the only way to close the
	        // dialog, so an export in progress can't be abandoned by the title bar.
	        ControlBox = false;

            // get strings from resource file
            m_strMp4Folder = Global.SingleProjectFile + ".mp4";
            m_strFinish = Lang.GetResource("frmCommon", "msgFinish", "");
            m_strCancel = Lang.GetResource("frmCommon", "msgCancel", "");
            m_strExit = Lang.GetResource("frmCommon", "btnExit", "");
            m_str2GB = Lang.GetResource(this.Name, "msg2GB", "");
            m_strGetKeyframeError = Lang.GetResource(this.Name, "msgGetKeyframeError", "");
            m_strGetCoverError = Lang.GetResource(this.Name, "msgGetCoverError", "");
            m_strConvertMp4 = Lang.GetResource(this.Name, "txtConvertMp4", "");
            m_strExport = Lang.GetResource(this.Name, "msgExport", "Publish");
            
            Lang.FormCultureLanguage(this);

			lBitrateUnit.Text = "kbps";

            // is it registered?
            int nDaysLeft = Register.CheckExpireDate();
            // Any value other than 9999 appends the evaluation text to the caption, with %s
            // replaced by the returned day count.
            if (nDaysLeft != 9999) {
                Text += " " + Lang.GetResource(this.Name, "msgEval", "").Replace(
                    "%s",
                    nDaysLeft.ToString());
            }

            cmdPublish.Text = m_strExport;
            cmdCancel.Text = m_strExit;

            // find an available folder name for mp4 output
            int nNumber = 0;
            // Picks the first free folder name: "<project>.mp4", then "<project>.mp4(1)",
            // "<project>.mp4(2)" and so on.
            while (Directory.Exists(m_strMp4Folder)) {
                nNumber++;
                m_strMp4Folder = Global.SingleProjectFile + ".mp4(" + nNumber.ToString() + ")";
            }

            lPath.Text = Lang.GetResource(this.Name, "lPath", "Path:") + " " + m_strMp4Folder;

            // get projecct resolution
            FsApi.GetFileHeaderDim(
                Global.SingleProjectFile,
                ref m_nFsWidth,
                ref m_nFsHeight);

            // must be a multiple of 4
            m_nFsWidth -= m_nFsWidth % 4;
            // Rounding down, for example 1366 becomes 1364 and 768 stays 768.
            m_nFsHeight -= m_nFsHeight % 4;

            // The size is appended, so the label's existing text serves as the prefix.
            lCurRes.Text += m_nFsWidth.ToString() + "x" + m_nFsHeight.ToString();

            // Item 0 is the project size and item 1 is "Custom"; cmdPublish_Click reads the text
            // boxes only when index 1 is selected.
            cmbResolution.Items.Add(
                m_nFsWidth.ToString() + "x" + m_nFsHeight.ToString());
            cmbResolution.Items.Add(Lang.GetResource(this.Name, "msgCustom", "Custom"));
            cmbResolution.SelectedIndex = 0;

            // initialize quality selection's UI
            cmbQuality.Items.Add(Lang.GetResource("frmExportMp4", "msgDefault", "Default"));
            cmbQuality.Items.Add(
                Lang.GetResource("frmExportMp4", "msgHigh", "High Quality"));
            cmbQuality.Items.Add(Lang.GetResource("frmExportMp4", "msgCustom", "Custom"));
			cmbQuality.SelectedIndex = 0;

            // initialize webcam position
            cmbWebcamPos.Items.Add(Lang.GetResource("frmExportMp4", "msgRT", "top-right"));
            cmbWebcamPos.Items.Add(Lang.GetResource("frmExportMp4", "msgRB", "bottom-right"));
            cmbWebcamPos.Items.Add(Lang.GetResource("frmExportMp4", "msgLT", "top-left"));
            cmbWebcamPos.Items.Add(Lang.GetResource("frmExportMp4", "msgLB", "bottom-left"));
            cmbWebcamPos.Items.Add(Lang.GetResource("frmExportMp4", "msgNoVideo", "none"));
            try {
                // If the stored position can't be converted or is out of range, the catch falls
                // back to top-right. The item order here matches the cases in SetSubVideoArea.
                cmbWebcamPos.SelectedIndex = Convert.ToInt32(Global.Fsp.VideoPosition);
            }
            catch {
                cmbWebcamPos.SelectedIndex = 0;
            }

            // initialize webcam size
            int nVideoAttr = FsApi.GetVideoAttribute(Global.SingleProjectFile);
            // Base overlay size from the attribute bits: bit 4 gives 320x240, else bit 2 gives
            // 240x180, else 160x120; bit 4 wins when both are set.
            int nBaseW = 160;
            int nBaseH = 120;
            if ((nVideoAttr & 4) > 0) {
                nBaseW = 320;
                nBaseH = 240;
            }
            else if ((nVideoAttr & 2) > 0) {
                nBaseW = 240;
                nBaseH = 180;
            }

            // Adds six entries from 100% down to 50% in steps of 10, each as "WxH(P%)";
            // SetSubVideoArea parses this exact format. With a 240x180 base, 80% gives
            // "192x144(80%)".
            cmbWebcamSize.Items.Clear();
            for (int i = 100; i >= 50; i -= 10) {
                cmbWebcamSize.Items.Add((nBaseW * i / 100).ToString() +
                    "x" + (nBaseH * i / 100).ToString() + "(" + i.ToString() + "%)");
            }

            int nSelIndex = 0;
            try {
                int nVideoRatio = Convert.ToInt32(Global.Fsp.VideoRatio);
                // Maps the stored percentage to a list index, for example 100 to 0 and 80 to 2; a
                // non-numeric value leaves index 0.
                nSelIndex = (100 - nVideoRatio) / 10;
            } catch { } // no action

            cmbWebcamSize.SelectedIndex = nSelIndex;

            // With no video attribute the overlay can't be chosen. The controls are disabled after
            // SelectedIndex is set because the position change handler would re-enable the size
            // box.
            if (nVideoAttr == 0) {
                cmbWebcamPos.SelectedIndex = 0;
                cmbWebcamPos.Enabled = false;
                cmbWebcamSize.Enabled = false;
            }

            // Both the "last applied" and the source sizes start from the rounded project size, so
            // the tip is hidden until the user types something different.
            m_nOldFsWidth = m_nFsWidth;
            m_nOldFsHeight = m_nFsHeight;
            m_nSrcFsWidth = m_nFsWidth;
            m_nSrcFsHeight = m_nFsHeight;
            txtWidth.Text = m_nFsWidth.ToString();
            txtHeight.Text = m_nFsHeight.ToString();
            lTip.Visible = false;

            // Seeds the custom bitrate box with the high-quality estimate for the project size, so
            // switching to Custom starts from a usable value.
            TxtCustomBitrate.Text = GetHighQualityBitrate(
                m_nFsWidth,
                m_nFsHeight,
                FsApi.GetLength(Global.SingleProjectFile) / 1000).ToString();
		}

        /// <summary>
        /// Generate json file for html5 webpage
        /// </summary>
        /// <param name="tmpFsp">project fsp for this output</param>
        /// <param name="strKeyFrameFile">key frame file path</param>
        private void GenerateConfigJS(ProjectFsp tmpFsp, string strKeyFrameFile)
        {
            // key frame/ time must be multiple of frame rate
            List<int> listKey = new List<int>();
            // Each non-empty line is a keyframe time in seconds, parsed with the invariant culture
            // so a dot is the decimal separator; reading stops at the first empty line.
            using (StreamReader sr = new StreamReader(strKeyFrameFile)) {
                string strTime = "";
                while (true) {
                    strTime = sr.ReadLine();
                    if (strTime == null || strTime == "") break;
                    // Converted to whole milliseconds by truncation, for example "2.4995" becomes
                    // 2499.
                    int nTime = (int)(float.Parse(strTime, System.Globalization.CultureInfo.InvariantCulture) * 1000);
                    listKey.Add(nTime);
                }
                sr.Close();
            }

            // fix time to meet proper frame
            for (int i = 1; i < tmpFsp.IndexList.Count; i++) {
                // Index 0 is left as is; every later index time is moved onto a keyframe so
                // seeking in the player lands on a frame that can be decoded.
                int nTime = tmpFsp.IndexList[i].Pos;
                int nBegin = 0;
                int nLast = 0;

                // Finds the first keyframe pair whose later time is at or after the index time. A
                // time past the last keyframe leaves the last pair, and fewer than two keyframes
                // leave both bounds at 0.
                for (int j = 0; j < listKey.Count - 1; j++) {
                    nBegin = listKey[j];
                    nLast = listKey[j + 1];
                    if (nTime <= nLast) break;
                }

                // Snaps forward when the next keyframe is within 200 ms, otherwise back. With
                // keyframes 0, 2000, 4000: 3900 becomes 4000 and 3000 becomes 2000.
                if (nLast - nTime <= 200) {
                    nTime = nLast;
                }
                else {
                    nTime = nBegin;
                }

                tmpFsp.IndexList[i].Pos = nTime;
            }

            // parse project fsp into config.js
            StringBuilder str = new StringBuilder();
            using (StringWriter sw = new StringWriter(str)) {
                Newtonsoft.Json.JsonWriter w = new Newtonsoft.Json.JsonTextWriter(sw);
                w.Formatting = Newtonsoft.Json.Formatting.None;
                w.WriteStartObject();
                w.WritePropertyName("title");
                w.WriteValue(tmpFsp.Title);

                w.WritePropertyName("poster");
                w.WriteValue("cover.jpg");

                w.WritePropertyName("author");
                w.WriteStartObject();
                w.WritePropertyName("name");
                w.WriteValue(tmpFsp.Author);
                w.WritePropertyName("photo");
                w.WriteValue(Global.Fsp.PhotoFile.ToString());
                w.WriteEndObject();

                w.WritePropertyName("date");
                w.WriteValue("");

                w.WritePropertyName("width");
                // Width and height are written as strings here and in the src entry below, while
                // hideSN and duration are written as numbers.
                w.WriteValue(m_nFsWidth.ToString());
                w.WritePropertyName("height");
                w.WriteValue(m_nFsHeight.ToString());

                w.WritePropertyName("hideSN");
                // Written raw so the value is the number 0 or 1 rather than a string; index type
                // "OL" gives 0.
                w.WriteRawValue(Global.Fsp.IndexType == "OL" ? "0" : "1");

                w.WritePropertyName("duration");
                // Integer division, so the duration is whole seconds, truncated.
                w.WriteValue(tmpFsp.Duration / 1000);

                w.WritePropertyName("src");
                //
                // we support multiple source for a video, but here, we just
                // support a single source - media.mp4
                //
                w.WriteStartArray();
                w.WriteStartObject();
                w.WritePropertyName("src");
                w.WriteValue("media.mp4");
                w.WritePropertyName("size");
                w.WriteStartObject();
                w.WritePropertyName("width");
                w.WriteValue(m_nFsWidth.ToString());
                w.WritePropertyName("height");
                w.WriteValue(m_nFsHeight.ToString());
                w.WriteEndObject();
                w.WriteEndObject();
                w.WriteEndArray();

                w.WritePropertyName("index");
                w.WriteStartArray();
                for (int i = 0; i < tmpFsp.IndexList.Count; i++) {
                    w.WriteStartObject();
                    w.WritePropertyName("id");
                    w.WriteValue((i + 1).ToString());
                    w.WritePropertyName("time");
                    w.WriteValue(tmpFsp.IndexList[i].Pos.ToString());
                    string strTitle = tmpFsp.IndexList[i].Title;
                    // A title starting with "..." loses that prefix and is marked indent 1; a
                    // title shorter than three characters is never indented.
                    bool bIndent = (strTitle.Length >= 3 && strTitle.Substring(0, 3) == "...");
                    if (bIndent) {
                        strTitle = strTitle.Substring(3);
                    }
                    w.WritePropertyName("title");
                    w.WriteValue(strTitle);
                    w.WritePropertyName("indent");
                    w.WriteValue(bIndent ? "1" : "0");
                    w.WritePropertyName("sn");
                    w.WriteValue((i + 1).ToString());
                    w.WriteEndObject();
                }
                w.WriteEndArray();

                w.WriteEndObject();
                w.Flush();

                try {
                    // The JSON is written as a JavaScript assignment so the page can load it as a
                    // script; any failure to write the file is ignored and the export continues.
                    using (StreamWriter swJS = new StreamWriter(m_strMp4Folder + "\\config.js")) {
                        string strJson = "var config = ";
                        swJS.Write(strJson + Global.StringToUnicode(str.ToString()));
                        swJS.Close();
                    }
                }
                catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Builds the small per-question config object, holding only whether the question may be
        /// bypassed, as the string "true" or "false".
        /// </summary>
        private string GenerateExamConfig(QuizInfo quizInfo) {
            StringBuilder str = new StringBuilder();
            using (StringWriter sw = new StringWriter(str)) {
                Newtonsoft.Json.JsonWriter w = new Newtonsoft.Json.JsonTextWriter(sw);
                w.Formatting = Newtonsoft.Json.Formatting.None;
                w.WriteStartObject();
                w.WritePropertyName("bypass");
                w.WriteValue(quizInfo.m_bCanPass ? "true" : "false");

                w.WriteEndObject();
            }
            return str.ToString();
        }

        /// <summary>
        /// Builds one question's JSON: selection type, multiline flag, title, notes, one
        /// ques_sel_optN property per answer numbered from 1, the answer string, and the option
        /// count as a number.
        /// </summary>
        private string GenerateExamJson(QuizInfo quizInfo) {
            StringBuilder str = new StringBuilder();
            using (StringWriter sw = new StringWriter(str)) {
                Newtonsoft.Json.JsonWriter w = new Newtonsoft.Json.JsonTextWriter(sw);
                w.Formatting = Newtonsoft.Json.Formatting.None;
                w.WriteStartObject();
                w.WritePropertyName("ques_sel_type");
                // A quiz type other than single or multi select writes no value after this
                // property name.
                if (quizInfo.m_qtQuizType == QuizType.QT_SINGLE_SELECT) {
                    w.WriteValue("single");
                }
                else if (quizInfo.m_qtQuizType == QuizType.QT_MULTI_SELECT) {
                    w.WriteValue("multi");
                }

                w.WritePropertyName("ques_sel_multiline");
                w.WriteValue(quizInfo.m_bMultiLine ? "1" : "0");

                w.WritePropertyName("ques_sel_title");
                w.WriteValue(quizInfo.GetTitle());

                w.WritePropertyName("ques_notes");
                w.WriteValue(quizInfo.GetComment());

                // Three answers produce ques_sel_opt1, ques_sel_opt2 and ques_sel_opt3, and
                // ques_sel_opt_cnt 3.
                for (int i = 0; i < quizInfo.m_listStrAnswer.Count; i++) {
                    w.WritePropertyName("ques_sel_opt" + (i + 1).ToString());
                    w.WriteValue(quizInfo.m_listStrAnswer[i]);
                }

                w.WritePropertyName("ques_ans");
                w.WriteValue(quizInfo.GetAnswerString());

                w.WritePropertyName("ques_sel_opt_cnt");
                w.WriteValue(quizInfo.m_listStrAnswer.Count);

                w.WriteEndObject();
                w.Flush();
            }
            return str.ToString();
        }

        private string GenerateQuesJS() {
            // parse project fsp into config.js
            StringBuilder str = new StringBuilder();
            using (StringWriter sw = new StringWriter(str)) {
                Newtonsoft.Json.JsonWriter w = new Newtonsoft.Json.JsonTextWriter(sw);
                w.Formatting = Newtonsoft.Json.Formatting.None;
                w.WriteStartObject();

                int nEId = 1;
                // Seeded from the current millisecond, so the numeric keys differ between exports.
                Random rd = new Random(DateTime.Now.Millisecond);
                // Without a quiz element the method returns an empty object "{}".
                XmlElement xeQuizList = (XmlElement)Global.Fsp.XmlDoc.SelectSingleNode("sydeto/project/quiz");
                if (xeQuizList != null) {
                    List<QuizInfo> listOut = new List<QuizInfo>();
                    Helper.ParseXmlToQuiz(xeQuizList, Global.Fsp.XmlDoc, listOut);
                    foreach (QuizInfo qinfo in listOut) {
                        // The random number serves both as the object's property name and as its
                        // mapId, while id counts up from 1 in list order.
                        int id = rd.Next(1, int.MaxValue);

                        w.WritePropertyName(id.ToString());
                        w.WriteStartObject();

                        w.WritePropertyName("mapId");
                        w.WriteValue(id.ToString());

                        w.WritePropertyName("time");
                        w.WriteValue(qinfo.m_nQuizTime.ToString());

                        w.WritePropertyName("cust_pos");
                        w.WriteValue(qinfo.m_bCustomPos ? "1" : "0");

                        w.WritePropertyName("posX");
                        w.WriteValue(qinfo.m_fCustomPosX.ToString());

                        w.WritePropertyName("posY");
                        w.WriteValue(qinfo.m_fCustomPosY.ToString());

                        w.WritePropertyName("direction");
                        w.WriteValue(qinfo.m_nQuizDirection.ToString());

                        w.WritePropertyName("config");
                        // config and json hold JSON text built by the helpers, written as string
                        // values, so they appear escaped inside this object.
                        w.WriteValue(GenerateExamConfig(qinfo));

                        w.WritePropertyName("id");
                        w.WriteValue(nEId.ToString());

                        w.WritePropertyName("examID");
                        w.WriteValue("0");

                        w.WritePropertyName("sn");
                        w.WriteValue("0");

                        w.WritePropertyName("question");
                        w.WriteValue(qinfo.GetTitle());

                        w.WritePropertyName("answer");
                        w.WriteValue(qinfo.GetAnswerString());

                        w.WritePropertyName("score");
                        w.WriteValue("0");

                        w.WritePropertyName("notes");
                        w.WriteValue(qinfo.GetComment());

                        w.WritePropertyName("type");
                        w.WriteValue("selection");

                        w.WritePropertyName("json");
                        // The same QuizInfo feeds both the flat fields above and this nested JSON,
                        // so title, answer and notes appear twice.
                        w.WriteValue(GenerateExamJson(qinfo));

                        w.WriteEndObject();
                        nEId++;
                    }
                }

                w.WriteEndObject();
                w.Flush();
            }

            return str.ToString();
        }

        private void GenerateQuesConfigJS() {
            // Writes config_quiz.js as three assignments on a single quizConfig object: quiz from
            // GenerateQuesJS, lang from the resource strings built here, and a fixed param object.
            using (StreamWriter swJS = new StreamWriter(m_strMp4Folder + "\\config_quiz.js")) {
                StringBuilder str = new StringBuilder();
                using (StringWriter sw = new StringWriter(str)) {
                    Newtonsoft.Json.JsonWriter w = new Newtonsoft.Json.JsonTextWriter(sw);
                    w.Formatting = Newtonsoft.Json.Formatting.None;
                    w.WriteStartObject();

                    w.WritePropertyName("submit");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_submit", ""));

                    w.WritePropertyName("continue");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_continue", ""));

                    w.WritePropertyName("bypass");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_bypass", ""));

                    w.WritePropertyName("right");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_right", ""));

                    w.WritePropertyName("choose");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_choose", ""));

                    w.WritePropertyName("hide");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_hide", ""));

                    w.WritePropertyName("quizResizer");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_quizResizer", ""));

                    w.WritePropertyName("wrongAnswer");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_wrongAnswer", ""));

                    w.WritePropertyName("showAnswer");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_showAnswer", ""));

                    w.WritePropertyName("quizNeedHTML5PlayerPS");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_NeedHTML5PlayerPS", ""));

                    w.WritePropertyName("quizNoSupFlashPS");
                    w.WriteValue(Lang.GetResource(this.Name, "quiz_NoSupFlashPS", ""));

                    w.WriteEndObject();
                    w.Flush();

                    // The file is written only after the lang object is finished and flushed,
                    // since str must hold the complete JSON.
                    swJS.Write("var quizConfig = {};");
                    swJS.Write("quizConfig.quiz = " + Global.StringToUnicode(GenerateQuesJS()) + ";");
                    swJS.Write("quizConfig.lang = " + Global.StringToUnicode(str.ToString()) + ";");
                    swJS.Write("quizConfig.param = {\"videoQuesSubmitUrl\": \"\", \"answeredQId\": {}, \"sessionID\": \"\"};");
                    swJS.Close();
                }
            }
        }

        /// <summary>
        /// Finds the earliest pause-video note that begins strictly after nCurTime and returns its
        /// start and length; notes sharing that start contribute the longest length. With none
        /// left, nNextTime stays int.MaxValue and nDuration 0.
        /// </summary>
        private void GetNextPauseVideoTime(List<NotePauseVideoInfo> listInfo, 
            int nCurTime, ref int nNextTime, ref int nDuration) {
            nNextTime = int.MaxValue;
            nDuration = 0;

            foreach (NotePauseVideoInfo npvInfo in listInfo) {
                if (npvInfo.m_nBeginTime > nCurTime) {
                    // A tie with the current best start keeps the larger duration; a strictly
                    // earlier start replaces both values. Notes without the pause flag are ignored
                    // either way.
                    if (npvInfo.m_bPauseVideo && npvInfo.m_nBeginTime == nNextTime) {
                        nDuration = Math.Max(npvInfo.m_nEndTime - npvInfo.m_nBeginTime, nDuration);
                    }
                    else if (npvInfo.m_bPauseVideo && npvInfo.m_nBeginTime < nNextTime) {
                        nNextTime = npvInfo.m_nBeginTime;
                        nDuration = npvInfo.m_nEndTime - npvInfo.m_nBeginTime;
                    }
                }
            }
        }

        /// <summary>
        /// Lengthens the project by every pause and moves each index later by the sum of pauses
        /// that begin strictly before it. Pauses of 3000 at 5000 and 2000 at 10000 move an index at
        /// 12000 to 17000 and one at 5000 to 8000.
        /// </summary>
        private void UpdateProjectFspTimeForPauseVideo(ProjectFsp fsp,
            List<NotePauseVideoInfo> listInfo) {
            int nCurPauseTime = 0;
            int nDuration = 0;

            // Extra time is collected per index and applied only at the end, so every comparison
            // uses the original positions rather than already shifted ones.
            List<int> listExtTime = new List<int>();
            for (int i = 0; i < fsp.IndexList.Count; i++) {
                listExtTime.Add(0);
            }

            // Starting from -1 lets a pause at time 0 count; each later call starts after the
            // previous pause, so equal start times are handled once.
            GetNextPauseVideoTime(listInfo, -1, ref nCurPauseTime, ref nDuration);
            while (nCurPauseTime != int.MaxValue) {
                fsp.Duration += nDuration;
                for (int i = 0; i < fsp.IndexList.Count; i++) {
                    FspIndex fi = fsp.IndexList[i];
                    // Strictly less than: an index at exactly the pause start is not moved.
                    if (nCurPauseTime < fi.Pos) {
                        listExtTime[i] += nDuration;
                    }
                }
                GetNextPauseVideoTime(listInfo, nCurPauseTime, ref nCurPauseTime, ref nDuration);
            }

            for (int i = 0; i < fsp.IndexList.Count; i++) {
                FspIndex fi = fsp.IndexList[i];
                fi.Pos += listExtTime[i];
            }
        }

        /// <summary>
        /// Main function: convert to .mp4
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer1_Tick(
            object sender,
            EventArgs e)
        {
            // Disabled first so the tick runs once; the whole export then runs inside this
            // handler, started after cmdPublish_Click has returned.
            Timer1.Enabled = false;

            // find a proper folder name for publishing
            int nNumber = 0;
            // Checked again because a folder with the chosen name may have appeared since the
            // dialog was loaded.
            while (Directory.Exists(m_strMp4Folder)) {
                nNumber++;
                m_strMp4Folder = Global.SingleProjectFile + ".mp4(" + nNumber.ToString() + ")";
            }

            lPath.Text = Lang.GetResource(this.Name, "lPath", "Path:") + " " + m_strMp4Folder;

            // copy mp4 codes
            Global.FsCopyFolder(Global.AppPath + "\\mp4", m_strMp4Folder, true);

            // copy photo file
            File.Copy(Global.ProjectFolder + "\\" + Global.Fsp.PhotoFile,
                m_strMp4Folder + "\\" + Global.Fsp.PhotoFile);

            // convert to mp4 first
            if (!ConvertToMp4()) {
                // Every early return switches the button to exit so the next click closes the
                // dialog instead of setting the cancel flag.
                cmdCancel.Text = m_strExit;
                return;
            }

            // copy project.xml
            File.Copy(
                Global.ProjectFolder + "\\project.fsp",
                m_strMp4Folder + "\\project.xml");

            // create config.js
            ProjectFsp tmpFsp = new ProjectFsp();
            // The project file is copied and reloaded into a separate ProjectFsp so removing
            // indexes and shifting times does not change Global.Fsp.
            tmpFsp.Load(m_strMp4Folder + "\\project.xml", false, "project/");

            // get cover.jpg
            string strFFmpegFile = Global.AppPath + "\\ffmpeg.exe";
            // Takes one frame at 0.1 s of media.mp4, sized to the output size, as cover.jpg, which
            // config.js names as the poster; the call waits for ffmpeg to exit.
            Global.ShExecAndWait(strFFmpegFile,
                "-i \"" + m_strMp4Folder + "\\media.mp4\" -ss 0.1 -vframes 1 -s " + m_nFsWidth.ToString()
                + "x" + m_nFsHeight.ToString()
                + " -f image2 \"" + m_strMp4Folder + "\\cover.jpg\"", true);

            // The existence of cover.jpg is the only test of whether ffmpeg succeeded.
            if (!File.Exists(m_strMp4Folder + "\\cover.jpg")) {
                txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
                txtConvert.Text = m_strGetCoverError;
                cmdCancel.Text = m_strExit;
                return;
            }

            // get key frame
            string strKeyFrameFile = m_strMp4Folder + "\\keyframe.txt";
            // Any nonzero result stops the export; keyframe.txt is read by GenerateConfigJS.
            if (FsApi.mp4GetKeyframeW(m_strMp4Folder + "\\media.mp4", strKeyFrameFile) != 0) {
                txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
                txtConvert.Text = m_strGetKeyframeError;
                cmdCancel.Text = m_strExit;
                return;
            }

            // remove additional index
            for (int i = tmpFsp.IndexList.Count - 1; i >= 0; i--) {
                // Walks backwards so RemoveAt doesn't shift entries not yet visited; only indexes
                // with an empty Url are kept.
                if (tmpFsp.IndexList[i].Url != "") {
                    tmpFsp.IndexList.RemoveAt(i);
                }
            }

            // process for pausevideo
            List<NotePauseVideoInfo> listNPVideo = new List<NotePauseVideoInfo>();
            tmpFsp.ExportNotePauseVideoInfo(listNPVideo);
            UpdateProjectFspTimeForPauseVideo(tmpFsp, listNPVideo);

            // Times are shifted for pauses first, so the snapping inside GenerateConfigJS works on
            // the lengthened timeline.
            GenerateConfigJS(tmpFsp, strKeyFrameFile);
            GenerateQuesConfigJS();

            // clean temporary files
            Global.FsDeleteFile(m_strMp4Folder + "\\project.xml");
            Global.FsDeleteFile(m_strMp4Folder + "\\keyframe.txt");

            // The export can no longer be cancelled from here on, so the button becomes exit.
            cmdCancel.Text = m_strExit;

            // patch for patching index.html
            using (StreamWriter sw = new StreamWriter(m_strMp4Folder + "\\index.html", true)) {
                // Opened in append mode, so the comment with the version from default.fsp goes
                // after the copied page's existing content.
                sw.WriteLine("\n<!-- DalvoTro " +
                    ProjectFsp.GetFspVer(Global.AppPath + "\\default.fsp") + " --!>");
                sw.Close();
            }

            // auto-exec function
            if (MessageBox.Show(
                this,
                Lang.GetResource(this.Name, "msgExportMp4Success", ""),
                Global.MsgTitle,
                MessageBoxButtons.YesNo) == DialogResult.Yes) {
                // Opening index.html through Process uses the shell's default program for .html
                // files.
                Process p = new Process();
                p.StartInfo.FileName = m_strMp4Folder + "\\index.html";
                p.Start();
            }

            // close dialog
            Close();
        }

        /// <summary>
        /// Event handler for [Export] button
        /// </summary>
        private void cmdPublish_Click(
            object sender,
            EventArgs e)
        {
            // The button becomes cancel while working; cmdCancel_Click tells the two states apart
            // by this caption.
            cmdCancel.Text = Lang.GetResource(this.Name, "cmdCancel", "Cancel");
            // Only the Custom entry uses the typed size; otherwise the rounded project size from
            // Load stays in place.
            if (cmbResolution.SelectedIndex == 1) {
                m_nFsWidth = Convert.ToInt32(txtWidth.Text);
                m_nFsHeight = Convert.ToInt32(txtHeight.Text);
            }
            // The work starts on the next timer tick rather than here, so this handler returns and
            // the disabled controls are drawn first.
            Timer1.Enabled = true;

            cmdPublish.Enabled = false;
            cmbResolution.Enabled = false;
            txtWidth.Enabled = false;
            txtHeight.Enabled = false;
            chkKeepRatio.Enabled = false;
            cmbQuality.Enabled = false;
            TxtCustomBitrate.Enabled = false;
            cmbWebcamPos.Enabled = false;
            cmbWebcamSize.Enabled = false;
        }

        /// <summary>
        /// Event handler for [Cancel/Exit] button
        /// </summary>
        private void cmdCancel_Click(
            object sender,
            EventArgs e)
        {
	        // The caption decides the action: exit closes the form, otherwise a cancel request is
	        // flagged for the polling loop in ConvertToMp4.
	        if (cmdCancel.Text == m_strExit) {
		        Close();
	        }
	        else {
		        m_bCancel = true;
	        }
        }

        /// <summary>
        /// Calculate virtual bit rate
        /// </summary>
        /// <returns>Virtual bit rate</returns>
        private int CalculateVbps()
        {
            // Interpolates a bitrate from the output pixel count between fixed points: 320x240
            // gives 336, 640x360 586, 1280x720 2004, 1920x1080 4072.
            int nVbps = 0;

            int nFsViewRes = m_nFsWidth * m_nFsHeight;

            // At or below 320x240 the rate stays at 336 for any size.
            if (nFsViewRes <= 320 * 240) {
                nVbps = 336;    // don't scale up the bit rate for low resolution case
            }
            else {
                double dbLower, dbUpper, dbResLower, dbResUpper;
                if (nFsViewRes <= 640 * 360) {
                    dbLower = 336.0;
                    dbUpper = 586.0;
                    dbResLower = 320.0 * 240.0;
                    dbResUpper = 640.0 * 360.0;
                }
                else if (nFsViewRes <= 1280 * 720) {
                    dbLower = 586.0;
                    dbUpper = 2004.0;
                    dbResLower = 640.0 * 360.0;
                    dbResUpper = 1280.0 * 720.0;
                }
                else {
                    dbLower = 2004.0;
                    dbUpper = 4072.0;
                    dbResLower = 1280.0 * 720.0;
                    dbResUpper = 1920.0 * 1080.0;
                }

                // Linear within the segment. 1024x768 = 786432 lies between 230400 and 921600: 586
                // + 556032 * 1418 / 691200 = 1726.7, truncated to 1726.
                double dbVbitPerPx = (dbUpper - dbLower) / (dbResUpper - dbResLower);
                // Above 1920x1080 the last segment's slope continues; 2560x1440 gives 2004 +
                // 2764800 * 2068 / 1152000 = 6967.2, so 6967.
                nVbps = (int)(dbLower + (nFsViewRes - dbResLower) * dbVbitPerPx);
            }

            return nVbps;
        }

        /// <summary>
        /// Proceed covert to .mp4
        /// </summary>
        private bool ConvertToMp4()
        {

            // Cleared here so a cancel from a previous run can't abort this one.
            m_bCancel = false;

            // calculate work length
            int nLength = FsApi.GetLength(Global.SingleProjectFile);

            // specify where to put subwindow
            SetSubVideoArea(
                m_nFsWidth,
                m_nFsHeight);

            // map quality to quite/speed
            int nQuite = 25;
            // Every index goes through default, so high quality gives 25 and both default and
            // custom give 30.
            switch (cmbQuality.SelectedIndex) {
            default:        // default or high quality
                nQuite = (cmbQuality.SelectedIndex == 1) ? 25 : 30;
                break;
            }

            int nCustomBitrate;
            // Default uses the interpolated rate and high quality adds 20%, for example 1726
            // becomes 2071; custom passes the text box value as is.
            if (cmbQuality.SelectedIndex == 0 || cmbQuality.SelectedIndex == 1) {  // Default quality
                nCustomBitrate = CalculateVbps();
                if (cmbQuality.SelectedIndex == 1) {
                    nCustomBitrate = (int)(nCustomBitrate * 1.2); // if high quality: 1.2 * bit rate
                }
                SetCustomBitrate(nCustomBitrate);

            }
            else {                                  // Custom quality
                SetCustomBitrate(Convert.ToInt32(TxtCustomBitrate.Text));
            }

            Global.DoDalvadexWant(Global.ProjectFolder + "\\icons\\cursor.gif", m_nFsWidth, m_nFsHeight);
            FsApi.SetLanguageInFsOptimize(Lang.GetResource("frmCommon", "lang", ""));
            // Passed by reference together with the size, so fs2mp4 may change m_nFsWidth and
            // m_nFsHeight as well.
            int nValue = 5;

            int nRet = FsApi.fs2mp4(
                Global.SingleProjectFile,
                Global.ProjectFolder,
                m_strMp4Folder,
                Global.AppPath,
                ref m_nFsWidth,
                ref m_nFsHeight,
                ref nValue,
                1,
                Convert.ToInt32(Global.Fsp.RealCursor),
                Convert.ToInt32(Global.Fsp.CursorYellowBG),
                Convert.ToInt32(Global.Fsp.CursorClickRedBorder),
                Global.ProjectFolder + "\\BGM.fsa",
                Convert.ToInt32(Global.Fsp.SoundVolume),
                Convert.ToInt32(Global.Fsp.SoundBitrate),
                Convert.ToInt32(Global.Fsp.SoundRepeat),
                10,
                nQuite,
                0);

            // If fs2mp4 returns 0 the loop is skipped and nPos stays 0, which none of the error
            // checks below match, so the method reports success.
            int nPos = 0;
            if (nRet != 0) { // other than ERR_NONE
                nPos = FsApi.getFs2mp4Status();
                // A negative status ends the loop; -256 is reported below with the m_str2GB
                // message, -2 (conversion error) after the cancel check, -1 is success.
                while (nPos >= 0) {
                    // Percentage of the project length reached, for example 15000 of 60000 gives
                    // 25 and is shown as "25.00%".
                    double fPercent = 100.0 * nPos / nLength;
                    // Reaching the full length means encoding is done and only the final
                    // audio/video step remains, so the bar is shown full with a waiting message.
                    if (nPos == nLength) {
                        ProgressBar1.Value = 100;
                        txtConvert.Text = Lang.GetResource(this.Name, "msgWaitingMuxAV", "");
                    }
                    else if (fPercent >= 0 && fPercent <= 100) {
                        ProgressBar1.Value = Convert.ToInt32(fPercent);
                        txtConvert.Text
                            = m_strConvertMp4 + " ... " + fPercent.ToString("00.00") + "%";
                    }
                    // stopFs2mp4 is called on every poll while the flag is set and the status
                    // stays at or above zero.
                    if (m_bCancel) {
                        FsApi.stopFs2mp4();
                        txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
                        txtConvert.Text = m_strConvertMp4 + " ... " + m_strCancel;
                    }
                    // DoEvents lets clicks on the cancel button and label updates be processed
                    // while this loop holds the UI thread; the sleep spaces polls 100 ms apart.
                    Application.DoEvents();
                    Thread.Sleep(100);
                    nPos = FsApi.getFs2mp4Status();
                }
            }

            // Runs whatever the outcome, pairing with the DoDalvadexWant call made before
            // fs2mp4.
            Global.DoRecoverCursor(Global.ProjectFolder + "\\icons\\cursor.gif");

            //
            // To check if there's error in fs2mp4
            //
            if (nPos == -256) {
                txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
                txtConvert.Text = m_strConvertMp4 + " ... " + m_str2GB;
                return false;
            }

            // The size-limit message takes precedence, so a cancelled run that ended with -256
            // keeps its folder. After a cancel the method waits a second before deleting the
            // output folder.
            if (m_bCancel) {
                Thread.Sleep(1000);
                Global.FsDeleteFolder(m_strMp4Folder);
                return false;
            }

            if (nPos == -2) {
                txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
                txtConvert.Text = m_strConvertMp4 + " ... " + Lang.GetResource(this.Name, "msgConversionError", "Conversion error!");
                return false;
            }

            ProgressBar1.Value = 100;

            return true;
        }

        /// <summary>
        /// Caclulate the sub-window's size and position in .mp4
        /// </summary>
        private void SetSubVideoArea(
            int nWidth,
            int nHeight)
        {
            int nVideoW = 0;
            int nVideoH = 0;
            // The values written into nVideoW and nVideoH here are replaced below by the size
            // picked in the combo box.
            int nRet = GetVideoMinDim(
                Global.SingleProjectFile,
                ref nVideoW,
                ref nVideoH);

            if (nRet == 1) {
                // get webcam size
                string strSize = cmbWebcamSize.Text;
                // Parses the "WxH(P%)" text built in Load: "240x180(100%)" splits into "240" and
                // "180(100%)", and the text before '(' gives 180.
                string[] strSubs = strSize.Split('x');
                strSubs[1] = strSubs[1].Substring(0, strSubs[1].IndexOf('('));

                nVideoW = Convert.ToInt32(strSubs[0]);
                nVideoH = Convert.ToInt32(strSubs[1]);

                // patch for output size different from original project size
                if (m_nSrcFsWidth != nWidth || m_nSrcFsHeight != nHeight) {
                    // Scales the overlay by the smaller of the two axis ratios; a 1920x1080
                    // project exported at 1280x720 turns 240x180 into 160x120.
                    float fMinRatio = Math.Min(
                        (float)nWidth / (float)(m_nSrcFsWidth),
                        (float)nHeight / (float)(m_nSrcFsHeight));
                    nVideoW = (int)(nVideoW * fMinRatio);
                    nVideoH = (int)(nVideoH * fMinRatio);
                }

                // validation for sub-window size
                if (nVideoH <= nHeight && nVideoW <= nWidth) {
                    // get webcam position
                    switch (cmbWebcamPos.SelectedIndex) {
                    // Each case places the overlay flush with its corner: top is 0 or height minus
                    // overlay height, left is 0 or width minus overlay width. An overlay larger
                    // than the output in either axis skips placement altogether.
                    case 0: // right-top corner
                        SetVideoAreaInMp4(
                            nVideoW,
                            nVideoH,
                            0,
                            nWidth - nVideoW);
                        break;
                    case 1: // right-bottom corner
                        SetVideoAreaInMp4(
                            nVideoW,
                            nVideoH,
                            nHeight - nVideoH,
                            nWidth - nVideoW);
                        break;
                    case 2: // left-top corner
                        SetVideoAreaInMp4(
                            nVideoW,
                            nVideoH,
                            0,
                            0);
                        break;
                    case 3: // left-bottom corner;
                        SetVideoAreaInMp4(
                            nVideoW,
                            nVideoH,
                            nHeight - nVideoH,
                            0);
                        break;
                    case 4: // no window
                        SetVideoAreaInMp4(0, 0, 0, 0);
                        break;
                    default:
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// An empty box counts as 0, and the result is clamped to 300..12000 and written back, so
		/// the box always ends holding a number in range.
		/// </summary>
		private void TxtCustomBitrate_Leave(object sender, EventArgs e)
		{
			int nBitrate = 0;
			if (TxtCustomBitrate.Text != "")
				nBitrate = Convert.ToInt32(TxtCustomBitrate.Text);	
			nBitrate = Math.Min(nBitrate, CUSTOM_BITRATE_MAX);
			nBitrate = Math.Max(nBitrate, CUSTOM_BITRATE_MIN);
			TxtCustomBitrate.Text = nBitrate.ToString();
		}

		private void txtHeight_TextChanged(object sender, EventArgs e)
		{
			// Checks both boxes because applying one size can rewrite the other when Keep Ratio is
			// on.
			if (txtHeight.Text.Trim() != m_nOldFsHeight.ToString() ||
				txtWidth.Text.Trim() != m_nOldFsWidth.ToString()) {
				lTip.Visible = true;
			}
			else {
				lTip.Visible = false;
			}
		}

		/// <summary>
		/// Normalizes the typed height to a multiple of 4 within 180..4096 and, with Keep Ratio,
		/// derives the width from the current output ratio, then stores both as the last applied
		/// values.
		/// </summary>
		private void ApplyMp4Height()
		{
			int nH = 0;
			if(txtHeight.Text != "")
				nH = Convert.ToInt32(txtHeight.Text);
			// Rounded before clamping, so 4099 becomes 4096 and 101 becomes 100, which the clamp
			// then raises to 180.
			nH = nH - nH % 4;
			nH = Math.Min(nH, 4096);
			nH = Math.Max(nH, 180);

			if (chkKeepRatio.Checked) {
				// Integer arithmetic; for a 1280x720 project, height 500 gives width 888 (640000 /
				// 720 = 888.9).
				int nW = nH * m_nFsWidth / m_nFsHeight;
				nW = nW - nW % 4;
				// When the derived width leaves 240..4096, the width is clamped and the height
				// recomputed from it, so the ratio wins over the typed height. Height 100 on a
				// 1280x720 project becomes 180 with width 320.
				if (nW > 4096) {
					nW = 4096;
					nH = nW * m_nFsHeight / m_nFsWidth;
					nH = nH - nH % 4;
				}
				if (nW < 240) {
					nW = 240;
					nH = nW * m_nFsHeight / m_nFsWidth;
					nH = nH - nH % 4;
				}
				m_nOldFsWidth = nW;
				txtWidth.Text = nW.ToString();
			}
            m_nOldFsHeight = nH;
			txtHeight.Text = nH.ToString();
			txtHeight.SelectAll();
			lTip.Visible = false;
		}

		/// <summary>
		/// Enter applies the value and is swallowed; digits and control keys such as Backspace
		/// pass; anything else is dropped, so only digits can be typed.
		/// </summary>
		private void txtHeight_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') {
				e.Handled = true;
				ApplyMp4Height();
			}
			else if (('0' <= e.KeyChar && e.KeyChar <= '9') ||
				char.IsControl(e.KeyChar)) {
				e.Handled = false;
			}
			else {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Leaving the box applies the value just as Enter does, so a size is normalized before
		/// Publish reads it.
		/// </summary>
		private void txtHeight_Leave(object sender, EventArgs e)
		{
			ApplyMp4Height();
		}

		/// <summary>
		/// Same test as txtHeight_TextChanged, mirrored for the width box.
		/// </summary>
		private void txtWidth_TextChanged(object sender, EventArgs e)
		{
			if (txtWidth.Text.Trim() != m_nOldFsWidth.ToString() ||
				txtHeight.Text.Trim() != m_nOldFsHeight.ToString()) {
				lTip.Visible = true;
			}
			else {
				lTip.Visible = false;
			}
		}

		/// <summary>
		/// Mirror of ApplyMp4Height with the roles of width and height swapped; an empty box counts
		/// as 0 and ends up at the 240 minimum.
		/// </summary>
		private void ApplyMp4Width()
		{
			int nW = 0;
			if(txtWidth.Text != "")
				nW = Convert.ToInt32(txtWidth.Text);
			// Width is kept to a multiple of 4 within 240..4096; with Keep Ratio the derived height
			// is rounded down to a multiple of 4.
			nW = nW - nW % 4;
			nW = Math.Min(nW, 4096);
			nW = Math.Max(nW, 240);

			// For a 1280x720 project, width 1000 gives height 562 (720000 / 1280 = 562.5), rounded
			// down to 560.
			if (chkKeepRatio.Checked) {
				int nH = nW * m_nFsHeight / m_nFsWidth;
				nH = nH - nH % 4;
				if (nH > 4096) {
					nH = 4096;
					nW = nH * m_nFsWidth / m_nFsHeight;
					nW = nW - nW % 4;
				}
				// A derived height outside 180..4096 is clamped and the width recomputed from it
				// and rounded down to a multiple of 4.
				if (nH < 180) {
					nH = 180;
					nW = nH * m_nFsWidth / m_nFsHeight;
					nW = nW - nW % 4;
				}
				m_nOldFsHeight = nH;
				txtHeight.Text = nH.ToString();
			}
			m_nOldFsWidth = nW;
			txtWidth.Text = nW.ToString();
			txtWidth.SelectAll();
			lTip.Visible = false;
		}

		private void txtWidth_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') {
				e.Handled = true;
				ApplyMp4Width();
			}
			else if (('0' <= e.KeyChar && e.KeyChar <= '9') ||
				char.IsControl(e.KeyChar)) {
				e.Handled = false;
			}
			else {
				e.Handled = true;
			}
		}

		private void txtWidth_Leave(object sender, EventArgs e)
		{
			ApplyMp4Width();
		}

        /// <summary>
        /// Estimates a bitrate from pixel count alone, clamped to the custom range; nTotalSeconds
        /// takes no part in the result.
        /// </summary>
        private int GetHighQualityBitrate(
            int nWidth, 
            int nHeight, 
            int nTotalSeconds)
        {
            // Convert.ToInt32 rounds to the nearest integer rather than truncating, so 1202.69
            // becomes 1203.
            int nVideoBitrate = Convert.ToInt32(
                nWidth * nHeight * HIGH_QUALITY_BITRATE_FACTOR);
            nVideoBitrate = Math.Max(nVideoBitrate, CUSTOM_BITRATE_MIN);
            nVideoBitrate = Math.Min(nVideoBitrate, CUSTOM_BITRATE_MAX);
            return nVideoBitrate;
        }

        private void TxtCustomBitrate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the same clamping as leaving the box; other keys are filtered like the
            // size boxes.
            if (e.KeyChar == '\r') {
                e.Handled = true;
                TxtCustomBitrate_Leave(this, new System.EventArgs());
            }
            else if (('0' <= e.KeyChar && e.KeyChar <= '9') ||
                char.IsControl(e.KeyChar)) {
                e.Handled = false;
            }
            else {
                e.Handled = true;
            }
        }
	}
}
