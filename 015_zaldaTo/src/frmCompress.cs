/*
 * Recompresses the single project file in two stages from a one-shot timer tick, polling with
 * Application.DoEvents so the dialog stays responsive without a worker thread. Stage one passes
 * the source to FsApi.Optimize, which writes a ".o" file, and polls FsApi.OptimizedFrameTime.
 * Stage two passes that output to the native XvidStart, which writes ".o.o", and polls XvidTime.
 * The smaller output is verified, given the project's extension data and moved over the source.
 * The cancel flag, the button caption and the closing handler work together: the form refuses to
 * close until the caption has become the exit text.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using SydeTo;


namespace zaldaTo
{
	public class frmCompress : System.Windows.Forms.Form
	{
		System.ComponentModel.IContainer components;
		Label lNote;
		ProgressBar ProgressBar1;
		Label lStatus;
		Button cmdCancel;
		System.Windows.Forms.Timer TmrProgress;

		/// <summary>
		/// Set by the Cancel button or Escape. Only the two polling loops read it, so cancelling
		/// takes effect at their next pass.
		/// </summary>
		bool m_bCancel;
		/// <summary>
		/// Assigning this to cmdCancel.Text marks the work as over, and FormClosing compares
		/// against it to decide whether a close is allowed.
		/// </summary>
		string m_strExit = "";
		string m_strProgress = "";

		string m_strSrc = "";
		/// <summary>
		/// Stage one output: the source path plus ".o". FormClosing deletes both intermediate paths
		/// once the exit caption is set.
		/// </summary>
		string m_strMidfs = "";
		string m_strDst = "";

		/// <summary>
		/// XvidStart returns 0 when it cannot begin, XvidTime is polled until it returns -1, and
		/// XvidStop ends a cancelled run.
		/// </summary>
		[DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
		static extern int XvidStart(string src, string dst);

		[DllImport("fsOptimize.dll")]
		static extern int XvidStop();

		[DllImport("fsOptimize.dll")]
		static extern int XvidTime();

		public frmCompress()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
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
			this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
			this.lStatus = new System.Windows.Forms.Label();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.TmrProgress = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lNote
			// 
			this.lNote.ForeColor = System.Drawing.Color.Teal;
			this.lNote.Location = new System.Drawing.Point(8, 8);
			this.lNote.Name = "lNote";
			this.lNote.Size = new System.Drawing.Size(345, 65);
			this.lNote.TabIndex = 0;
			this.lNote.Text = "Advanced compression ...";
			// 
			// ProgressBar1
			// 
			this.ProgressBar1.Location = new System.Drawing.Point(8, 80);
			this.ProgressBar1.Name = "ProgressBar1";
			this.ProgressBar1.Size = new System.Drawing.Size(345, 15);
			this.ProgressBar1.TabIndex = 1;
			// 
			// lStatus
			// 
			this.lStatus.ForeColor = System.Drawing.Color.Gray;
			this.lStatus.Location = new System.Drawing.Point(8, 104);
			this.lStatus.Name = "lStatus";
			this.lStatus.Size = new System.Drawing.Size(273, 17);
			this.lStatus.TabIndex = 2;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(288, 104);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(65, 25);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// TmrProgress
			// 
			this.TmrProgress.Interval = 200;
			this.TmrProgress.Tick += new System.EventHandler(this.TmrProgress_Tick);
			// 
			// frmCompress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(363, 139);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lStatus);
			this.Controls.Add(this.ProgressBar1);
			this.Controls.Add(this.lNote);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCompress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Advanced Compression";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCompress_FormClosing);
			this.Load += new System.EventHandler(this.frmCompress_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmCompress_KeyUp);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hides the control box so the button is the only way out, loads the localized strings,
		/// then starts the timer so the long work begins after the form is shown.
		/// </summary>
		private void frmCompress_Load(object sender, EventArgs e)
		{
			ControlBox = false;

			// language.
			Lang.FormCultureLanguage(this);
			m_strExit = Lang.GetResource("frmCommon", "btnExit");
			m_strProgress = Lang.GetResource(this.Name, "msgProgress");

			TmrProgress.Enabled = true;
		}

		private void TmrProgress_Tick(object sender, System.EventArgs e)
		{
			// The timer is disabled first because DoEvents inside this handler would otherwise let
			// later ticks re-enter it.
			TmrProgress.Enabled = false;

			m_strSrc = Global.SingleProjectFile;
			m_strMidfs = Global.SingleProjectFile + ".o";
			m_strDst = Global.SingleProjectFile + ".o.o";

			// space test.
			FileInfo f = new FileInfo(m_strSrc);
			// The original size, used both by the free-space check and by the final percentage.
			long nDef = f.Length;

			// This total is the divisor for every progress value and for the bit rate. Values are
			// divided by 1000 before FormatTime, so 90000 is formatted from 90.
			int nStepMax = FsApi.GetLength(m_strSrc);
			// Requires free space of twice the source size. On failure the caption is switched to
			// exit before Close so that FormClosing lets the form close.
			if (! Global.CheckFreeSpace(Global.SingleProjectFolder, nDef * 2, false))
			{
				cmdCancel.Text = m_strExit;
				lStatus.Text = Lang.GetResource(this.Name, "lStatus");
				Close();
				return;
			}

			// optimize.
			FsApi.Optimize(m_strSrc, m_strMidfs);

			int nStep = 0;
			double dp;
			while(true)
			{
				// The 100L widens the product to long so nStep * 100 cannot overflow int. For
				// example, nStep 45000 of 90000 gives a bar value of 50 and a label of 50.00%.
				ProgressBar1.Value = (int)(nStep * 100L / nStepMax);
				dp = 100.0 * nStep / nStepMax;

				lStatus.Text = m_strProgress + ": " +
					FsTime.FormatTime(nStep / 1000) + " / " +
					FsTime.FormatTime(nStepMax / 1000) + " (" +
					dp.ToString("00.00") + "%)";

				// button click test.
				if (m_bCancel)
				{
					FsApi.StopOptimize();

					cmdCancel.Text = m_strExit;
					lStatus.Text = Lang.GetResource(this.Name, "lStatus");

					MessageBox.Show(this, lStatus.Text);
					Close();
					return;
				}

				// Pumps messages so that a Cancel click or Escape can set m_bCancel while this
				// loop runs.
				Application.DoEvents();

				Thread.Sleep(300);
				// -1 ends the stage, -2 and -3 are errors handled below, and any other value is
				// progress and loops again.
				nStep = FsApi.OptimizedFrameTime();

				// finished.
				if (nStep == -1)
					break;

				// still working.
				if (nStep != -2 && nStep != -3)
					continue;

				if (nStep == -2)
					MessageBox.Show(this,
						Lang.GetResource(this.Name, "msgFileOpenError", "Failed to open file!"));
				else
					MessageBox.Show(this,
						Lang.GetResource(this.Name, "msgMemoryError", "Not enough memory to complete advanced compression!\nPlease restart your program and try again."));

				cmdCancel.Text = m_strExit;
				lStatus.Text = Lang.GetResource(this.Name, "lStatus");

				Close();
				return;
			}

			m_strProgress = Lang.GetResource(this.Name, "msgVideoProgress");

			if (XvidStart(m_strMidfs, m_strDst) == 0)
			{
				MessageBox.Show(this,
					Lang.GetResource(this.Name, "msgFileOpenError", "Failed to open file!"));

				cmdCancel.Text = m_strExit;
				lStatus.Text = Lang.GetResource(this.Name, "lStatus");

				Close();
				return;
			}

			// Here only -1 ends the loop, and every other return is shown as progress.
			nStep = 0;
			while(nStep != -1)
			{
				ProgressBar1.Value = (int)(nStep * 100L / nStepMax);
				dp = 100.0 * nStep / nStepMax;

				lStatus.Text = m_strProgress + ": " +
					FsTime.FormatTime(nStep / 1000) + " / " +
					FsTime.FormatTime(nStepMax / 1000) + " (" +
					dp.ToString("00.00") + "%)";

				// button click test.
				if (m_bCancel)
				{
					XvidStop();

					cmdCancel.Text = m_strExit;
					lStatus.Text = Lang.GetResource(this.Name, "lStatus");

					MessageBox.Show(this, lStatus.Text);
					Close();
					return;
				}

				Application.DoEvents();

				Thread.Sleep(300);
				nStep = XvidTime();
			}

			FileInfo f1 = new FileInfo(m_strMidfs);
			FileInfo f2 = new FileInfo(m_strDst);

			// Keeps the smaller file; a tie keeps the stage-two output. m_strDst then names
			// whichever file survived.
			if (f1.Length >= f2.Length)
			{
				Global.FsDeleteFile(m_strMidfs);
			}
			else
			{
				Global.FsDeleteFile(m_strDst);

				// rename.
				m_strDst = m_strMidfs;
			}

			lStatus.Text = Lang.GetResource("frmCommon", "msgVerifyWholeProject", "Verifying whole project. Please wait.");
			// A result of 0 means verification failed, and the form closes without replacing the
			// source.
			if (FsApi.verifyWholeFsFile(m_strDst) == 0)
			{
				cmdCancel.Text = m_strExit;
				lStatus.Text = Lang.GetResource(this.Name, "lStatus");

				MessageBox.Show(this, Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"));
				Close();
				return;
			}

			// Embeds files from the project folder into the kept output before it replaces the
			// source.
			FsApi.SetExtendDataInProject(m_strDst,
				Global.ProjectFolder + "\\project.fsp",
				Global.ProjectFolder + "\\icons\\cursor.gif",
				Global.ProjectFolder + "\\" + Global.Fsp.PhotoFile,
				Global.ProjectFolder + "\\inteIndex.txt",
				Global.ProjectFolder + "\\BGM.fsa",
				Global.ProjectFolder + "\\images");

			lStatus.Text = "100%";
			ProgressBar1.Value = 100;
			cmdCancel.Text = m_strExit;

			// complete the compress process.
			Global.FsMoveFile(m_strDst, m_strSrc, true);

			// Bit rate uses integer math from left to right: 1,024,000 bytes with nStepMax 100,000
			// gives 1,024,000,000/1024 = 1,000,000, then /100,000 = 10, then *8 = 80.
			long nSize = new FileInfo(m_strSrc).Length;
			long nspeed = nSize * 1000 / 1024 / nStepMax * 8;				// bit rate.
			// The result as a percentage of the original size: 500 bytes from 2000 gives 25.
			long np     = (100 * nSize / nDef);								// percentage.

			// message.
			string strFinish = Lang.GetResource(this.Name, "msgFinish", "") + " " + np.ToString() +"%";
			// A "%s" in the localized text is replaced by the bit rate, and the percentage is
			// appended after it.
			strFinish = strFinish.Replace("%s", nspeed.ToString());
			MessageBox.Show(this, strFinish);

			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			m_bCancel = true;
		}

		/// <summary>
		/// KeyPreview is on, so Escape reaches the form even when the button has focus.
		/// </summary>
		private void frmCompress_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				cmdCancel.PerformClick();
		}

		/// <summary>
		/// While work is running, the close is refused. The message is skipped when a cancel is
		/// already pending, because that cancel closes the form itself.
		/// </summary>
		private void frmCompress_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (cmdCancel.Text != m_strExit)
			{
				e.Cancel = true;

				if (! m_bCancel)
				{
					MessageBox.Show(this,
						Lang.GetResource("frmCommon", "unload", "Please cancel executing process before close window"));
				}
			}
			else
			{
				Global.FsDeleteFile(m_strMidfs);
				Global.FsDeleteFile(m_strDst);
			}
		}
	}
}
