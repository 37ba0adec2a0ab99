/*
 * Exports the project into a new folder next to the single project file, starting from a one-shot
 * timer tick after load. The folder name gets a "(n)" suffix until it is unused.
 * CZaldaToHelper.ConvertToDalvoTro7 then does the work, updating the label and progress bar and
 * reading m_bCancel by reference. The button caption acts as state: before it is the exit text a
 * click requests a cancel, and afterwards a click closes the form.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using SydeTo;

namespace zaldaTo
{
	/// <summary>
	/// Exports the project into a new folder in DalvoTro7 format, with cancel support.
	/// </summary>
	public class frmExportDalvoTro7 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Label lPath;
		private Label txtConvert;
		private ProgressBar ProgressBar1;
		private Button cmdCancel;
		private Label lNote;
		private System.Windows.Forms.Timer Timer1;

		/// <summary>
		/// Passed by ref into the converter, so a click made during the conversion reaches it.
		/// </summary>
		private bool m_bCancel;
		private string m_strFinish = "";
		private string m_strCancel = "";
		private string m_str2GB = "";
		private string m_strExit = "";

		private string m_strDalvoTro7Folder = "";
		private string m_strConvertDalvoTro7 = "";

		public frmExportDalvoTro7()
		{
			InitializeComponent();
		}

		private void frmExportDalvoTro7_Load(object sender, EventArgs e)
		{
			ControlBox = false;

			m_strDalvoTro7Folder = Global.SingleProjectFile + ".fsp";
			m_strFinish = Lang.GetResource("frmCommon", "msgFinish");
			m_strCancel = Lang.GetResource("frmCommon", "msgCancel");
			m_strExit   = Lang.GetResource("frmCommon", "btnExit");
			m_str2GB    = Lang.GetResource(this.Name, "msg2GB");
			m_strConvertDalvoTro7 = Lang.GetResource(this.Name, "txtConvertDalvoTro7");

			Lang.FormCultureLanguage(this);
			Timer1.Enabled = true;
		}

		private void Timer1_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the tick runs only once.
			Timer1.Enabled = false;

			int n = 0;
			// If "X.fsp" and "X.fsp(1)" both exist, the loop ends at "X.fsp(2)".
			while (Directory.Exists(m_strDalvoTro7Folder))
			{
				n ++;
				m_strDalvoTro7Folder = Global.SingleProjectFile + ".fsp(" + n.ToString() + ")";
			}

			lPath.Text = lPath.Text + " " + m_strDalvoTro7Folder;

			bool bOK = CZaldaToHelper.ConvertToDalvoTro7(
				this, txtConvert, ProgressBar1, m_strCancel, m_strConvertDalvoTro7,
				m_strDalvoTro7Folder, ref m_bCancel, CZaldaToHelper.MSG_TYPE.EXPORT);

			// Set whether the conversion succeeded or not, so the button now closes the form.
			cmdCancel.Text = m_strExit;

			if (bOK)
			{
				MessageBox.Show(this,
					Lang.GetResource(this.Name, "msgExportDalvoTro7Success"));

				Close();
				return;
			}

			// On failure the form stays open with the label grayed until the user presses the
			// button.
			txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lPath = new System.Windows.Forms.Label();
			this.txtConvert = new System.Windows.Forms.Label();
			this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lNote = new System.Windows.Forms.Label();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lPath
			// 
			this.lPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.lPath.Location = new System.Drawing.Point(16, 8);
			this.lPath.Name = "lPath";
			this.lPath.Size = new System.Drawing.Size(425, 25);
			this.lPath.TabIndex = 0;
			this.lPath.Text = "Publish Path:";
			// 
			// txtConvert
			// 
			this.txtConvert.Location = new System.Drawing.Point(16, 40);
			this.txtConvert.Name = "txtConvert";
			this.txtConvert.Size = new System.Drawing.Size(425, 25);
			this.txtConvert.TabIndex = 1;
			this.txtConvert.Text = "Convert to DalvoTro7.";
			// 
			// ProgressBar1
			// 
			this.ProgressBar1.Location = new System.Drawing.Point(8, 80);
			this.ProgressBar1.Name = "ProgressBar1";
			this.ProgressBar1.Size = new System.Drawing.Size(425, 17);
			this.ProgressBar1.TabIndex = 2;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(376, 112);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(65, 25);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// lNote
			// 
			this.lNote.ForeColor = System.Drawing.Color.Teal;
			this.lNote.Location = new System.Drawing.Point(8, 152);
			this.lNote.Name = "lNote";
			this.lNote.Size = new System.Drawing.Size(425, 89);
			this.lNote.TabIndex = 4;
			this.lNote.Text = "1. fill URL, account, password";
			// 
			// Timer1
			// 
			this.Timer1.Interval = 300;
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// frmExportDalvoTro7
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
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExportDalvoTro7";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmExportDalvoTro7";
			this.Load += new System.EventHandler(this.frmExportDalvoTro7_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Before the caption becomes the exit text a click only raises the flag that the converter
		/// reads; after that a click closes the form.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			if (cmdCancel.Text != m_strExit)
			{
				m_bCancel = true;
				return;
			}

			Close();
		}
	}
}
