/*
 * Lets the user choose the recording area: full screen, a free region drawn by the shared
 * frmRecRgn frame, or a window picked by clicking on screen. Load builds a new frmRecRgn.Current
 * and a frmWndRgn highlight, and starts a one-shot timer. The timer reads Global.RecAreaMode,
 * snapshots the frame's size and position, and clears m_bInit so the radio handlers start to act.
 * In window mode the static mouse hook drives hover highlighting and click selection. The four
 * text boxes and frmRecRgn are kept in step through ApplyArea and UpdateAreaInfo. OK saves the
 * area through FsRegistry; Cancel, or closing by any other way, restores the snapshot through
 * RestoreArea.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SydeTo;

namespace DalvoTro
{
	/// <summary>
	/// Form for setting recording area. 
	/// </summary>
	public class frmAreaSetting : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox frameMode;
		private System.Windows.Forms.GroupBox frameSize;
		private System.Windows.Forms.RadioButton optWindow;
		private System.Windows.Forms.RadioButton optRegion;
		private System.Windows.Forms.RadioButton optFullScreen;
		private System.Windows.Forms.Label lNote;
		private System.Windows.Forms.Label lLeft;
		private System.Windows.Forms.Label lTop;
		private System.Windows.Forms.Label lHeight;
		private System.Windows.Forms.Label lWidth;
		private System.Windows.Forms.TextBox txtLeft;
		private System.Windows.Forms.TextBox txtHeight;
		private System.Windows.Forms.TextBox txtWidth;
		private System.Windows.Forms.TextBox txtTop;
		private System.Windows.Forms.Label lTip;
		private System.Windows.Forms.Label Line1;
		private System.Windows.Forms.Label Line2;
		private System.Windows.Forms.Label lUseOriSize;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Timer tmrInit;
		
		/// <summary>
		/// Static, so one hook instance serves every frmAreaSetting; each dialog attaches its
		/// handlers in Load and detaches them in FormClosing.
		/// </summary>
		private static MouseHook m_MsTracer = new MouseHook();				
		/// <summary>
		/// The snapshot fields are filled in tmrInit_Tick and read back by RestoreArea; left and
		/// top hold RecLeft/RecTop, not the Display values shown in the text boxes.
		/// </summary>
		private RecMode m_rmOriRecAreaMode;	// the mode of the area while entering the form 
		private int m_nOriRecWidth;			// the width of rec rgn while eitering the form
		private int m_nOriRecHeight;		// the height of rec rgn while eitering the form
		private int m_nOriRecLeft;			// the left(X) of rec rgn while eitering the form
		private int m_nOriRecTop;			// the top(Y) of rec rgn while eitering the form
		/// <summary>
		/// Filled by FsApi.GetKeyframeDim in Load only when the project file exists and is not
		/// empty; otherwise it stays 0 and lUseOriSize is disabled.
		/// </summary>
		private int m_nLastKfWidth;			// the width of the lastest keyframe
		private int m_nLastKfHeight;		// the height of the lastest keyframe
		/// <summary>
		/// OK and Cancel set this before Close so FormClosing does not restore the area again; when
		/// it is still false, FormClosing calls RestoreArea.
		/// </summary>
		private bool m_bFormExit;			// whether the form is exiting
		/// <summary>
		/// While true, the three radio Click handlers return at once; tmrInit_Tick sets it again
		/// and clears it only after the snapshot is taken.
		/// </summary>
		private bool m_bInit = true;		// when form init...
		/// <summary>
		/// Stays false until a hooked left click lands on a selectable window that
		/// frmRecRgn.SetWndRect accepts; OK will not close in window mode while it is false.
		/// </summary>
		private bool m_bHasSelectedWnd;		// whether the enduser has seleted the window
		/// <summary>
		/// Highlight form moved over the window under the pointer and minimized when nothing
		/// selectable is hovered; its Handle is also checked so it is never picked itself.
		/// </summary>
		private frmWndRgn m_frmWndRgn;		// we use this form to mark the target window

		/// <summary>
		/// Set in Load and cleared in FormClosing; other forms reach UpdateAreaInfo and
		/// SwitchToFullScreenMode through it.
		/// </summary>
		public static frmAreaSetting Current = null;

		#region Designer Generated Code
		/// <summary>
		/// 清除任何使用中的資源。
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

		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼
		/// 編輯器修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.frameMode = new System.Windows.Forms.GroupBox();
			this.optWindow = new System.Windows.Forms.RadioButton();
			this.optRegion = new System.Windows.Forms.RadioButton();
			this.optFullScreen = new System.Windows.Forms.RadioButton();
			this.frameSize = new System.Windows.Forms.GroupBox();
			this.lUseOriSize = new System.Windows.Forms.Label();
			this.Line2 = new System.Windows.Forms.Label();
			this.Line1 = new System.Windows.Forms.Label();
			this.lTip = new System.Windows.Forms.Label();
			this.txtHeight = new System.Windows.Forms.TextBox();
			this.txtWidth = new System.Windows.Forms.TextBox();
			this.txtTop = new System.Windows.Forms.TextBox();
			this.txtLeft = new System.Windows.Forms.TextBox();
			this.lHeight = new System.Windows.Forms.Label();
			this.lWidth = new System.Windows.Forms.Label();
			this.lTop = new System.Windows.Forms.Label();
			this.lLeft = new System.Windows.Forms.Label();
			this.lNote = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.tmrInit = new System.Windows.Forms.Timer(this.components);
			this.frameMode.SuspendLayout();
			this.frameSize.SuspendLayout();
			this.SuspendLayout();
			// 
			// frameMode
			// 
			this.frameMode.Controls.Add(this.optWindow);
			this.frameMode.Controls.Add(this.optRegion);
			this.frameMode.Controls.Add(this.optFullScreen);
			this.frameMode.Location = new System.Drawing.Point(16, 8);
			this.frameMode.Name = "frameMode";
			this.frameMode.Size = new System.Drawing.Size(249, 97);
			this.frameMode.TabIndex = 0;
			this.frameMode.TabStop = false;
			this.frameMode.Text = "Area Mode";
			// 
			// optWindow
			// 
			this.optWindow.AutoSize = true;
			this.optWindow.Location = new System.Drawing.Point(16, 64);
			this.optWindow.Name = "optWindow";
			this.optWindow.Size = new System.Drawing.Size(202, 16);
			this.optWindow.TabIndex = 2;
			this.optWindow.Text = "Window (Click the window you want)";
			this.optWindow.UseVisualStyleBackColor = true;
			this.optWindow.Click += new System.EventHandler(this.optWindow_Click);
			// 
			// optRegion
			// 
			this.optRegion.AutoSize = true;
			this.optRegion.Checked = true;
			this.optRegion.Location = new System.Drawing.Point(16, 43);
			this.optRegion.Name = "optRegion";
			this.optRegion.Size = new System.Drawing.Size(57, 16);
			this.optRegion.TabIndex = 1;
			this.optRegion.TabStop = true;
			this.optRegion.Text = "Region";
			this.optRegion.UseVisualStyleBackColor = true;
			this.optRegion.Click += new System.EventHandler(this.optRegion_Click);
			// 
			// optFullScreen
			// 
			this.optFullScreen.AutoSize = true;
			this.optFullScreen.Location = new System.Drawing.Point(16, 22);
			this.optFullScreen.Name = "optFullScreen";
			this.optFullScreen.Size = new System.Drawing.Size(75, 16);
			this.optFullScreen.TabIndex = 0;
			this.optFullScreen.Text = "Full Screen";
			this.optFullScreen.UseVisualStyleBackColor = true;
			this.optFullScreen.Click += new System.EventHandler(this.optFullScreen_Click);
			// 
			// frameSize
			// 
			this.frameSize.Controls.Add(this.lUseOriSize);
			this.frameSize.Controls.Add(this.Line2);
			this.frameSize.Controls.Add(this.Line1);
			this.frameSize.Controls.Add(this.lTip);
			this.frameSize.Controls.Add(this.txtHeight);
			this.frameSize.Controls.Add(this.txtWidth);
			this.frameSize.Controls.Add(this.txtTop);
			this.frameSize.Controls.Add(this.txtLeft);
			this.frameSize.Controls.Add(this.lHeight);
			this.frameSize.Controls.Add(this.lWidth);
			this.frameSize.Controls.Add(this.lTop);
			this.frameSize.Controls.Add(this.lLeft);
			this.frameSize.Controls.Add(this.lNote);
			this.frameSize.Location = new System.Drawing.Point(16, 113);
			this.frameSize.Name = "frameSize";
			this.frameSize.Size = new System.Drawing.Size(249, 169);
			this.frameSize.TabIndex = 1;
			this.frameSize.TabStop = false;
			this.frameSize.Text = "Area Size";
			// 
			// lUseOriSize
			// 
			this.lUseOriSize.AutoSize = true;
			this.lUseOriSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lUseOriSize.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lUseOriSize.Location = new System.Drawing.Point(16, 141);
			this.lUseOriSize.Name = "lUseOriSize";
			this.lUseOriSize.Size = new System.Drawing.Size(204, 13);
			this.lUseOriSize.TabIndex = 12;
			this.lUseOriSize.Text = "Use the original recording size (1280x768)";
			this.lUseOriSize.Click += new System.EventHandler(this.lUseOriSize_Click);
			// 
			// Line2
			// 
			this.Line2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.Line2.Location = new System.Drawing.Point(16, 133);
			this.Line2.Name = "Line2";
			this.Line2.Size = new System.Drawing.Size(217, 1);
			this.Line2.TabIndex = 11;
			// 
			// Line1
			// 
			this.Line1.BackColor = System.Drawing.SystemColors.ButtonShadow;
			this.Line1.Location = new System.Drawing.Point(16, 132);
			this.Line1.Name = "Line1";
			this.Line1.Size = new System.Drawing.Size(217, 1);
			this.Line1.TabIndex = 10;
			// 
			// lTip
			// 
			this.lTip.AutoSize = true;
			this.lTip.ForeColor = System.Drawing.Color.Red;
			this.lTip.Location = new System.Drawing.Point(16, 108);
			this.lTip.Name = "lTip";
			this.lTip.Size = new System.Drawing.Size(117, 12);
			this.lTip.TabIndex = 9;
			this.lTip.Text = "* 請按 Enter 套用變更";
			this.lTip.Visible = false;
			// 
			// txtHeight
			// 
			this.txtHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtHeight.Location = new System.Drawing.Point(152, 84);
			this.txtHeight.Name = "txtHeight";
			this.txtHeight.Size = new System.Drawing.Size(57, 20);
			this.txtHeight.TabIndex = 8;
			this.txtHeight.TextChanged += new System.EventHandler(this.txtHeight_TextChanged);
			this.txtHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHeight_KeyDown);
			this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeight_KeyPress);
			this.txtHeight.Leave += new System.EventHandler(this.txtBox_Leave);
			// 
			// txtWidth
			// 
			this.txtWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtWidth.Location = new System.Drawing.Point(152, 63);
			this.txtWidth.Name = "txtWidth";
			this.txtWidth.Size = new System.Drawing.Size(57, 20);
			this.txtWidth.TabIndex = 7;
			this.txtWidth.TextChanged += new System.EventHandler(this.txtWidth_TextChanged);
			this.txtWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtWidth_KeyDown);
			this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWidth_KeyPress);
			this.txtWidth.Leave += new System.EventHandler(this.txtBox_Leave);
			// 
			// txtTop
			// 
			this.txtTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtTop.Location = new System.Drawing.Point(38, 84);
			this.txtTop.Name = "txtTop";
			this.txtTop.Size = new System.Drawing.Size(57, 20);
			this.txtTop.TabIndex = 6;
			this.txtTop.TextChanged += new System.EventHandler(this.txtTop_TextChanged);
			this.txtTop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTop_KeyDown);
			this.txtTop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTop_KeyPress);
			this.txtTop.Leave += new System.EventHandler(this.txtBox_Leave);
			// 
			// txtLeft
			// 
			this.txtLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtLeft.Location = new System.Drawing.Point(38, 63);
			this.txtLeft.Name = "txtLeft";
			this.txtLeft.Size = new System.Drawing.Size(57, 20);
			this.txtLeft.TabIndex = 5;
			this.txtLeft.TextChanged += new System.EventHandler(this.txtLeft_TextChanged);
			this.txtLeft.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLeft_KeyDown);
			this.txtLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLeft_KeyPress);
			this.txtLeft.Leave += new System.EventHandler(this.txtBox_Leave);
			// 
			// lHeight
			// 
			this.lHeight.ForeColor = System.Drawing.Color.Teal;
			this.lHeight.Location = new System.Drawing.Point(106, 87);
			this.lHeight.Name = "lHeight";
			this.lHeight.Size = new System.Drawing.Size(40, 14);
			this.lHeight.TabIndex = 4;
			this.lHeight.Text = "Height:";
			this.lHeight.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWidth
			// 
			this.lWidth.ForeColor = System.Drawing.Color.Teal;
			this.lWidth.Location = new System.Drawing.Point(106, 65);
			this.lWidth.Name = "lWidth";
			this.lWidth.Size = new System.Drawing.Size(40, 14);
			this.lWidth.TabIndex = 3;
			this.lWidth.Text = "Width:";
			this.lWidth.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lTop
			// 
			this.lTop.ForeColor = System.Drawing.Color.Teal;
			this.lTop.Location = new System.Drawing.Point(16, 87);
			this.lTop.Name = "lTop";
			this.lTop.Size = new System.Drawing.Size(16, 14);
			this.lTop.TabIndex = 2;
			this.lTop.Text = "Y:";
			// 
			// lLeft
			// 
			this.lLeft.ForeColor = System.Drawing.Color.Teal;
			this.lLeft.Location = new System.Drawing.Point(16, 65);
			this.lLeft.Name = "lLeft";
			this.lLeft.Size = new System.Drawing.Size(16, 14);
			this.lLeft.TabIndex = 1;
			this.lLeft.Text = "X:";
			// 
			// lNote
			// 
			this.lNote.ForeColor = System.Drawing.Color.Teal;
			this.lNote.Location = new System.Drawing.Point(16, 22);
			this.lNote.Name = "lNote";
			this.lNote.Size = new System.Drawing.Size(217, 36);
			this.lNote.TabIndex = 0;
			this.lNote.Text = "1. 寬度必須為 4 的倍數\r\n2. 錄影區域的最大範圍為 1920x1080\r\n3. 錄影區域的最小範圍為" +
    " 240x180";
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(144, 288);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(57, 25);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(208, 288);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(57, 25);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Candel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// tmrInit
			// 
			this.tmrInit.Tick += new System.EventHandler(this.tmrInit_Tick);
			// 
			// frmAreaSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(280, 321);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.frameSize);
			this.Controls.Add(this.frameMode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAreaSetting";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "frmAreaSetting";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAreaSetting_FormClosing);
			this.Load += new System.EventHandler(this.frmAreaSetting_Load);
			this.frameMode.ResumeLayout(false);
			this.frameMode.PerformLayout();
			this.frameSize.ResumeLayout(false);
			this.frameSize.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only builds the controls; all area state is set up in Load and in the first timer tick.
		/// </summary>
		public frmAreaSetting()
		{
			InitializeComponent();
		}
		#region


		// several controls which can set recording area
		private void SetSizeCtrls(bool bEnabled)
		{
			// Called with false for full screen and for window mode until a window is picked, and
			// with true for region mode or once a window has been selected.
			frameSize.Enabled = bEnabled;
			lNote.Enabled = bEnabled;
			lWidth.Enabled = bEnabled;
			lHeight.Enabled = bEnabled;
			txtWidth.Enabled = bEnabled;
			txtHeight.Enabled = bEnabled;
			lLeft.Enabled = bEnabled;
			lTop.Enabled = bEnabled;
			txtLeft.Enabled = bEnabled;
			txtTop.Enabled = bEnabled;
			lTip.Enabled = bEnabled;
			lUseOriSize.Enabled = bEnabled;
		}

		// Restore recording area
		private void RestoreArea()
		{
			// The original mode is restored by clicking its radio button, so that mode's Click
			// handler does the hook, highlight and frame visibility work instead of only
			// Global.RecAreaMode changing.
			if (Global.RecAreaMode != m_rmOriRecAreaMode)
			{
				switch (m_rmOriRecAreaMode)
				{
					case RecMode.rmFullScreen:
						optFullScreen.PerformClick();
						break;
					case RecMode.rmWndRegion:
					case RecMode.rmWindow:
						if (m_rmOriRecAreaMode == RecMode.rmWindow)
							optWindow.PerformClick();
						else
							optRegion.PerformClick();
						break;
				}
			}
			// Window mode keeps the frame hidden until a window is picked, so returning to it
			// shows the frame again.
			if ((Global.RecAreaMode == RecMode.rmWindow) 
				&& (frmRecRgn.Current.Visible == false))
				frmRecRgn.Current.Show();

			// Size is restored before position, and each only when it differs from the snapshot.
			if ((frmRecRgn.Current.RecWidth != m_nOriRecWidth) 
				|| (frmRecRgn.Current.RecHeight != m_nOriRecHeight))
				frmRecRgn.Current.SetRecSize(m_nOriRecWidth, m_nOriRecHeight, false);
			
			// SetRecCoord takes Rec coordinates because the snapshot stored RecLeft/RecTop; the
			// text-box paths use SetRecCoordByDisplay instead.
			if ((frmRecRgn.Current.RecLeft != m_nOriRecLeft) 
				|| (frmRecRgn.Current.RecTop != m_nOriRecTop))
				frmRecRgn.Current.SetRecCoord(m_nOriRecLeft, m_nOriRecTop);
		}
		#endregion

		#region Event Handlers

		// Function: On Cancel.
		// Last Update: 07 Jun 2004
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Restore first, then set the flag, so FormClosing does not run RestoreArea a second
			// time.
			RestoreArea();
			m_bFormExit = true;
			Close();
		}

		// Function: On OK.
		// Last Update: 07 Jun 2004
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// Full screen saves nothing; region and window mode both save the frame's current
			// left, top, width and height under "configure".
			switch (Global.RecAreaMode)
			{
				case RecMode.rmFullScreen:
					break;
				case RecMode.rmWndRegion:
					FsRegistry.SaveSetting("configure", "recLeft", frmRecRgn.Current.RecLeft.ToString());
					FsRegistry.SaveSetting("configure", "recTop", frmRecRgn.Current.RecTop.ToString());
					FsRegistry.SaveSetting("configure", "recWidth", frmRecRgn.Current.RecWidth.ToString());
					FsRegistry.SaveSetting("configure", "recHeight", frmRecRgn.Current.RecHeight.ToString());
					break;
				case RecMode.rmWindow:
					if (m_bHasSelectedWnd == false)
					{
						// The hook is stopped while the message box is up and restarted with this
						// form's handle afterwards; returning keeps the dialog open without
						// saving.
						m_MsTracer.StopMouseTracing();
						MessageBox.Show(this, Lang.GetResource(Name, "msgNoWndSelected", "Please click the window you want to record!"));
						m_MsTracer.StartMouseTracing(Handle);
						return;
					} 
					FsRegistry.SaveSetting("configure", "recLeft", frmRecRgn.Current.RecLeft.ToString());
					FsRegistry.SaveSetting("configure", "recTop", frmRecRgn.Current.RecTop.ToString());
					FsRegistry.SaveSetting("configure", "recWidth", frmRecRgn.Current.RecWidth.ToString());
					FsRegistry.SaveSetting("configure", "recHeight", frmRecRgn.Current.RecHeight.ToString());
					break;
			}
			// Marks a normal exit so FormClosing keeps the new area instead of restoring the
			// snapshot.
			m_bFormExit = true;
			Close();
		}

		// Function: Loading...
		// Last Update: 07 Jun 2004
		private void frmAreaSetting_Load(object sender, System.EventArgs e)
		{
			// Current is set first so other forms can reach this dialog during the rest of setup.
			Current = this;
			Lang.FormCultureLanguage(this);

			// A non-zero result from IsEmptyProject is treated as empty, as is a missing file;
			// either way the original-size link is disabled.
			if ((File.Exists(Global.SingleProjectFile) == false) 
				|| (FsApi.IsEmptyProject(Global.SingleProjectFile) != 0))
				lUseOriSize.Enabled = false;
			else
			{
				FsApi.GetKeyframeDim(Global.SingleProjectFile, MediaFs.GetLastKeyframePos(Global.SingleProjectFile, Global.ProjectFolder), ref m_nLastKfWidth, ref m_nLastKfHeight);	
				// 1366 is replaced by 1364, the next lower multiple of 4, matching the rounding
				// ApplyArea applies to widths.
				if (m_nLastKfWidth == 1366)
					m_nLastKfWidth = 1364;
				// Appends the size to the current label text, e.g. width 1280 and height 720 add "
				// (1280x720)".
				lUseOriSize.Text = lUseOriSize.Text + " (" + m_nLastKfWidth.ToString() + "x" + m_nLastKfHeight.ToString() + ")";	
			}
			m_bFormExit = false;

			// The handlers are attached now but receive nothing until StartMouseTracing is called
			// in window mode.
			m_MsTracer.OnSystemMouseLeftDown += new EventHandler(MouseHook_OnSystemMouseLeftDown);
			m_MsTracer.OnSystemMouseMove += new EventHandler(MouseHook_OnSystemMouseMove);

			// Any earlier frame is closed and replaced, so this dialog always works with a new
			// frmRecRgn.Current.
			if (frmRecRgn.Current != null)
			{
				frmRecRgn.Current.Close();
				// Mono ignores Close() on another form while this dialog is being shown modally (FormClosing, which
				// clears Current, does not run): the old frame is then destroyed here.
				if (frmRecRgn.Current != null)
					frmRecRgn.Current.Dispose();
				frmRecRgn.Current = null;
			}
			frmRecRgn.Current = new frmRecRgn();
			// Showing and hiding at once leaves the new frame created but hidden; tmrInit_Tick
			// decides whether to show it.
			frmRecRgn.Current.Show();
			frmRecRgn.Current.Hide();
			frmRecRgn.Current.ResetScreenPos();
			// The highlight is shown and then minimized so its Handle exists for the comparisons
			// in IsSelectableWnd and MouseHook_OnSystemMouseMove.
			m_frmWndRgn = new frmWndRgn();
			m_frmWndRgn.Show();
			m_frmWndRgn.Minimize(); 
			// The rest of setup runs in tmrInit_Tick, after Load has returned.
			tmrInit.Enabled = true;
		}

		// Function: When the form closing, we should restore the status of recording area.
		// e: User can set e.Cancel = true to abort unloading.
		// Last update: 07 Jun 2004
		private void frmAreaSetting_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Runs for any close not started by OK or Cancel, such as the title bar close button.
			if (m_bFormExit == false)
				RestoreArea();

			// Leaving window mode stops the hook and takes the frame out of window mode before the
			// highlight is closed.
			if (Global.RecAreaMode == RecMode.rmWindow)
			{
				m_MsTracer.StopMouseTracing();
				frmRecRgn.Current.LeaveWndMode();
			} 
			m_frmWndRgn.Close();
			m_frmWndRgn = null;
			// Removing a new delegate works because delegates compare equal by target and method,
			// so the handlers added in Load are removed.
			m_MsTracer.OnSystemMouseLeftDown -= new EventHandler(MouseHook_OnSystemMouseLeftDown);
			m_MsTracer.OnSystemMouseMove -= new EventHandler(MouseHook_OnSystemMouseMove);
			Current = null;
		}

		// If user clicks on the lUseOriSize, we will set the area size to the original recording size.
		private void lUseOriSize_Click(object sender, System.EventArgs e)
		{
			// The stored keyframe size is checked against the recording monitor; when either side
			// is larger, the message is shown with "%s" replaced by the size, e.g. "1920x1080",
			// and nothing changes.
			if ((m_nLastKfWidth > Global.GetScrnWidth(Global.hRecMonitor))
				|| (m_nLastKfHeight > Global.GetScrnHeight(Global.hRecMonitor)))
			{
				string szMsg = Lang.GetResource(Name, "msgOriSizeTooBig", 
					"");
				MessageBox.Show(szMsg.Replace("%s", m_nLastKfWidth.ToString() + "x" + m_nLastKfHeight.ToString()));
			}
			else
			{
				// Otherwise the size goes into the text boxes and ApplyArea pushes it to the
				// frame, rounding width and height down to multiples of 4.
				txtWidth.Text = m_nLastKfWidth.ToString();
				txtHeight.Text = m_nLastKfHeight.ToString();
				ApplyArea();
				txtHeight.Focus();
				txtHeight.SelectAll();
			}
		}
		#endregion

		#region Timer Event Handlers
		private void tmrInit_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the setup below runs only once.
			tmrInit.Enabled = false;
			m_bInit = true;
			// Mono shows the dialog (raising Load) before it disables the other forms, so the frame made in Load
			// is disabled with them; turning it off and on again enables its window as Windows leaves it.
			frmRecRgn.Current.Enabled = false;
			frmRecRgn.Current.Enabled = true;

			// The mode is recorded before the switch below may change it, so Cancel can return to
			// full screen.
			m_rmOriRecAreaMode = Global.RecAreaMode;
			switch (Global.RecAreaMode)
			{
				// Full screen on entry is turned into region mode so the frame can be shown and
				// edited; the snapshot keeps rmFullScreen.
				case RecMode.rmFullScreen:
					optRegion.Checked = true;
					Global.RecAreaMode = RecMode.rmWndRegion;
					if (frmRecRgn.Current.Visible == false)
					{
						frmRecRgn.Current.Show();
						// When the stored size exceeds the recording monitor, SetRecSize is called
						// again with the same size and true.
						if ((frmRecRgn.Current.RecWidth > Global.GetScrnWidth(Global.hRecMonitor))
							|| (frmRecRgn.Current.RecHeight > Global.GetScrnHeight(Global.hRecMonitor)))
							frmRecRgn.Current.SetRecSize(frmRecRgn.Current.RecWidth, frmRecRgn.Current.RecHeight, true);
						cmdOK.Focus();
					}
					break;
				case RecMode.rmWndRegion:
					optRegion.Checked = true;
					if (frmRecRgn.Current.Visible == false)
					{
						frmRecRgn.Current.Show();
						cmdOK.Focus();
					}
					break;
				// Window mode: the frame is hidden, the hook starts with this form's handle, and
				// the size controls stay disabled until a window is clicked.
				case RecMode.rmWindow:
					optWindow.Checked = true;
					frmRecRgn.Current.EnterWndMode();
					if (frmRecRgn.Current.Visible == true)
						frmRecRgn.Current.Hide();
					m_MsTracer.StartMouseTracing(Handle);
					m_bHasSelectedWnd = false;
					SetSizeCtrls(false);
					break;
			}

			// The boxes show Display coordinates, while the snapshot below stores Rec coordinates
			// for RestoreArea.
			txtWidth.Text = frmRecRgn.Current.RecWidth.ToString();
			txtHeight.Text = frmRecRgn.Current.RecHeight.ToString();
			txtLeft.Text = frmRecRgn.Current.DisplayLeft.ToString();
			txtTop.Text = frmRecRgn.Current.DisplayTop.ToString();

			m_nOriRecWidth = frmRecRgn.Current.RecWidth;
			m_nOriRecHeight = frmRecRgn.Current.RecHeight;
			m_nOriRecLeft = frmRecRgn.Current.RecLeft;
			m_nOriRecTop = frmRecRgn.Current.RecTop;
			// Cleared last, so radio handlers act only once the snapshot is complete.
			m_bInit = false;
			return;
		}
		#endregion
		#region Radio Buttons Event Handlers

		/// <summary>
		/// Hides the frame and, when leaving window mode, stops the hook, minimizes the highlight
		/// and takes the frame out of window mode; nothing is saved until OK.
		/// </summary>
		private void optFullScreen_Click(object sender, System.EventArgs e)
		{
			if (m_bInit == true)
				return;

			if (frmRecRgn.Current.Visible == true)
				frmRecRgn.Current.Hide();
			if (Global.RecAreaMode == RecMode.rmWindow)
			{
				m_MsTracer.StopMouseTracing();
				m_frmWndRgn.Minimize();
				frmRecRgn.Current.LeaveWndMode();
			}

			Global.RecAreaMode = RecMode.rmFullScreen;
			SetSizeCtrls(false);
			return;
		}

		/// <summary>
		/// Leaves window mode if needed, shows the frame and pushes the text box values to it, with
		/// left and top passed as Display coordinates.
		/// </summary>
		private void optRegion_Click(object sender, System.EventArgs e)
		{
			if (m_bInit == true)
				return;
			if (Global.RecAreaMode == RecMode.rmWindow)
			{
				m_MsTracer.StopMouseTracing();
				m_frmWndRgn.Minimize();
				frmRecRgn.Current.LeaveWndMode();
			}

			Global.RecAreaMode = RecMode.rmWndRegion;
			if (frmRecRgn.Current.Visible == false)
				frmRecRgn.Current.Show();
			if ((Convert.ToInt32(txtWidth.Text) != frmRecRgn.Current.RecWidth) 
				|| (Convert.ToInt32(txtHeight.Text) != frmRecRgn.Current.RecHeight))
				frmRecRgn.Current.SetRecSize(Convert.ToInt32(txtWidth.Text), Convert.ToInt32(txtHeight.Text), false);
			if ((Convert.ToInt32(txtLeft.Text) != frmRecRgn.Current.DisplayLeft) 
				|| (Convert.ToInt32(txtTop.Text) != frmRecRgn.Current.DisplayTop))
				frmRecRgn.Current.SetRecCoordByDisplay(Convert.ToInt32(txtLeft.Text), Convert.ToInt32(txtTop.Text));
			SetSizeCtrls(true);
			return;
		}

		private void optWindow_Click(object sender, System.EventArgs e)
		{
			// A repeat click while already in window mode returns early, so the hook is not
			// restarted and an existing selection is kept.
			if ((m_bInit == true)
				|| (Global.RecAreaMode == RecMode.rmWindow))
				return;

			Global.RecAreaMode = RecMode.rmWindow;
			frmRecRgn.Current.EnterWndMode();
			if (frmRecRgn.Current.Visible == true)
				frmRecRgn.Current.Hide();
			m_MsTracer.StartMouseTracing(Handle);
			m_bHasSelectedWnd = false;
			// The typed size and position are still pushed to the hidden frame; the size controls
			// stay disabled until a window is clicked.
			if ((Convert.ToInt32(txtWidth.Text) != frmRecRgn.Current.RecWidth) 
				|| (Convert.ToInt32(txtHeight.Text) != frmRecRgn.Current.RecHeight))
				frmRecRgn.Current.SetRecSize(Convert.ToInt32(txtWidth.Text), Convert.ToInt32(txtHeight.Text), false);
			if ((Convert.ToInt32(txtLeft.Text) != frmRecRgn.Current.DisplayLeft) 
				|| (Convert.ToInt32(txtTop.Text) != frmRecRgn.Current.DisplayTop))
				frmRecRgn.Current.SetRecCoordByDisplay(Convert.ToInt32(txtLeft.Text), Convert.ToInt32(txtTop.Text));
			SetSizeCtrls(false);
			return;
		}
		#endregion
		#region MouseHook Event Handlers

		// Function: When user clicks on the window
		private void MouseHook_OnSystemMouseLeftDown(object sender, EventArgs e)
		{
			// Ignored unless window mode is on and the pointer is over a window that may be
			// picked.
			if (!IsSelectableWnd())
				return;

			IntPtr hWnd = m_MsTracer.WindowHandleUnderMouse;
			RECT rc = new RECT();
			// A zero result from GetWindowRect means no rectangle, so the click is ignored.
			if (WinApi.GetWindowRect(hWnd, ref rc) == 0)
				return; // or fail!
			RECT rcScrn = new RECT();
			Global.GetScrnRect(Global.hRecMonitor, ref rcScrn);
			// --- for high-dpi high-resolution system ---
			if (Global.WinVersion >= 60)
			{
				POINT pt1 = new POINT();
				POINT pt2 = new POINT();
				pt1.X = rc.Left;
				pt1.Y = rc.Top;
				pt2.X = rc.Right;
				pt2.Y = rc.Bottom;
				WinApi.LogicalToPhysicalPoint(hWnd, ref pt1);
				WinApi.LogicalToPhysicalPoint(hWnd, ref pt2);
				WinApi.PhysicalToLogicalPoint(frmRecRgn.Current.Handle, ref pt1);
				WinApi.PhysicalToLogicalPoint(frmRecRgn.Current.Handle, ref pt2);
				rc.Left = pt1.X;
				rc.Top = pt1.Y;
				rc.Right = pt2.X;
				rc.Bottom = pt2.Y;
			}
			// Subtracting the monitor origin makes the rectangle monitor-relative, e.g. a window
			// at x 2000 on a monitor starting at 1920 gives 80.
			if (frmRecRgn.Current.SetWndRect(rc.Left - rcScrn.Left, rc.Top - rcScrn.Top,
				                             rc.Right - rcScrn.Left, rc.Bottom - rcScrn.Top) == true)
			{
				if (frmRecRgn.Current.Visible == false)
					frmRecRgn.Current.Show();
				// Only the first accepted click enables the size controls; later clicks just move
				// the selection.
				if (m_bHasSelectedWnd == false)
				{
					m_bHasSelectedWnd = true;
					SetSizeCtrls(true);
				}
			}
		}

		private void MouseHook_OnSystemMouseMove(object sender, EventArgs e)
		{
			// When nothing selectable is under the pointer the highlight is minimized, unless the
			// pointer is over the highlight itself, in which case it is left alone.
			if (!IsSelectableWnd())
			{
				if (m_MsTracer.WindowHandleUnderMouse == m_frmWndRgn.Handle)
					return;
				m_frmWndRgn.Minimize();
				return;
			}
			IntPtr hWnd = m_MsTracer.WindowHandleUnderMouse;
			RECT rc = new RECT();
			if (WinApi.GetWindowRect(hWnd, ref rc) == 0)
				return; // or fail!	
			RECT rcScrn = new RECT();
			Global.GetScrnRect(Global.hRecMonitor, ref rcScrn);
			// --- for high-dpi high-resolution system ---
			if (Global.WinVersion >= 60)
			{
				POINT pt1 = new POINT();
				POINT pt2 = new POINT();
				pt1.X = rc.Left;
				pt1.Y = rc.Top;
				pt2.X = rc.Right;
				pt2.Y = rc.Bottom;
				WinApi.LogicalToPhysicalPoint(hWnd, ref pt1);
				WinApi.LogicalToPhysicalPoint(hWnd, ref pt2);
				// The highlight is maximized before its rectangle is set, in both branches, and
				// uses the same monitor-relative offsets as the click handler.
				m_frmWndRgn.Maximize();
				WinApi.PhysicalToLogicalPoint(frmRecRgn.Current.Handle, ref pt1);
				WinApi.PhysicalToLogicalPoint(frmRecRgn.Current.Handle, ref pt2);
				m_frmWndRgn.SetWndRect(pt1.X - rcScrn.Left, pt1.Y - rcScrn.Top,
					                   pt2.X - rcScrn.Left, pt2.Y - rcScrn.Top);
			}
			else
			{
				m_frmWndRgn.Maximize();
				m_frmWndRgn.SetWndRect(rc.Left - rcScrn.Left, rc.Top - rcScrn.Top,
					                   rc.Right - rcScrn.Left, rc.Bottom - rcScrn.Top);
			}
		}

		// Determin whether it is able to select a window.
		private bool IsSelectableWnd()
		{
			// Rejects in order: not in window mode, pointer off the recording monitor, pointer on
			// this dialog, the window is this dialog or the highlight, or the window belongs to
			// frmRecRgn.
			if (Global.RecAreaMode != RecMode.rmWindow)
				return false;

			RECT rc = new RECT();
			Global.GetScrnRect(Global.hRecMonitor, ref rc);
			// Right and bottom edges are exclusive, so a pointer at rc.Right is already off the
			// monitor.
			if ((m_MsTracer.CoordinateX >= rc.Right) || (m_MsTracer.CoordinateX < rc.Left) 
				|| (m_MsTracer.CoordinateY >= rc.Bottom) || (m_MsTracer.CoordinateY < rc.Top))
				return false;

			int nFormX = m_MsTracer.CoordinateX - Left;						// relative x of the mouse to this form
			int nFormY = m_MsTracer.CoordinateY - Top;						// relative y of the mouse to this form
			
			// Here, we will try to use these equations to determin whether the mouse is on this form.
			if ((nFormX >= 0) && (nFormY >= 0) 
				&& (nFormX < Width) 
				&& (nFormY < Height))
				return false;

			IntPtr hWnd = m_MsTracer.WindowHandleUnderMouse;
			if ((hWnd == Handle) || (hWnd == m_frmWndRgn.Handle))
				return false;

			if (frmRecRgn.Current.IsMyHWnd(hWnd) == true)
				return false;

			return true;
		}

		#endregion

		#region To Eval Advanced Text Boxes
		/// <summary>
		/// Parses all four boxes, rounds width and height down to multiples of 4, writes the
		/// normalized values back and pushes only changed values to the frame.
		/// </summary>
		private void ApplyArea()
		{
			try
			{
				int nLeft = Convert.ToInt32(txtLeft.Text);
				int nTop = Convert.ToInt32(txtTop.Text);
				int nWidth =  Convert.ToInt32(txtWidth.Text);
				// C# remainder keeps the sign, so this rounds toward zero: 1023 becomes 1020 and
				// -5 becomes -4.
				nWidth = nWidth - nWidth % 4;
				int nHeight = Convert.ToInt32(txtHeight.Text);
				nHeight = nHeight - nHeight % 4;
				
				// These writes raise TextChanged before the frame is updated, which can show lTip;
				// it is hidden again at the end.
				txtLeft.Text = nLeft.ToString();
				txtTop.Text = nTop.ToString();
				txtWidth.Text = nWidth.ToString();
				txtHeight.Text = nHeight.ToString();
	
				if ((nWidth != frmRecRgn.Current.RecWidth)
					|| (nHeight != frmRecRgn.Current.RecHeight))
					frmRecRgn.Current.SetRecSize(nWidth, nHeight, false);
				if ((nLeft != frmRecRgn.Current.DisplayLeft) 
					|| (nTop != frmRecRgn.Current.DisplayTop))
					frmRecRgn.Current.SetRecCoordByDisplay(nLeft, nTop);

				lTip.Visible = false;
			} // try

			catch (System.Exception)
			{
				// When parsing or a frame call throws, all four boxes are reset from the frame,
				// discarding the bad input.
				txtLeft.Text = frmRecRgn.Current.DisplayLeft.ToString();
				txtTop.Text = frmRecRgn.Current.DisplayTop.ToString();
				txtWidth.Text = frmRecRgn.Current.RecWidth.ToString();
				txtHeight.Text = frmRecRgn.Current.RecHeight.ToString();
			}
		}
		#endregion
		#region To Eval Advanced Text Boxes Events

		private void txtLeft_TextChanged(object sender, System.EventArgs e)
		{
			// A string comparison, so text such as "0800" against 800 still shows the tip until
			// the value is applied.
			lTip.Visible = (txtLeft.Text.Trim() != frmRecRgn.Current.DisplayLeft.ToString());
		}

		private void txtTop_TextChanged(object sender, System.EventArgs e)
		{
			lTip.Visible = (txtTop.Text.Trim() != frmRecRgn.Current.DisplayTop.ToString());
		}

		private void txtWidth_TextChanged(object sender, System.EventArgs e)
		{
			lTip.Visible = (txtWidth.Text.Trim() != frmRecRgn.Current.RecWidth.ToString());
		}

		private void txtHeight_TextChanged(object sender, System.EventArgs e)
		{
			lTip.Visible = (txtHeight.Text.Trim() != frmRecRgn.Current.RecHeight.ToString());
		}

		private void txtBox_Leave(object sender, System.EventArgs e)
		{
			// Any edited box is applied as soon as it loses focus.
			ApplyArea();
		}

		private void txtLeft_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// if the user doesn't use the arrow buttons to change the numbers, we don't care it.
			if ((e.KeyValue != 38) && (e.KeyValue != 40))
				return;

			// Key codes 38 and 40 are Up and Down; the step starts from the frame's value, not the
			// box text, so unapplied typing is dropped.
			int nStep = (e.Shift == true) ? 10 : 1;
			if (e.KeyValue == 38)
				txtLeft.Text = ((int)(frmRecRgn.Current.DisplayLeft + nStep)).ToString();
			else if (e.KeyValue == 40)
				txtLeft.Text = ((int)(frmRecRgn.Current.DisplayLeft - nStep)).ToString();

			ApplyArea();
			txtLeft.SelectAll();
			e.Handled = true;
		}

		private void txtTop_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// if the user doesn't use the arrow buttons to change the numbers, we don't care it.
			if ((e.KeyValue != 38) && (e.KeyValue != 40))
				return;

			int nStep = (e.Shift == true) ? 10 : 1;
			if (e.KeyValue == 38)
				txtTop.Text = ((int)(frmRecRgn.Current.DisplayTop + nStep)).ToString();
			else if (e.KeyValue == 40)
				txtTop.Text = ((int)(frmRecRgn.Current.DisplayTop - nStep)).ToString();
			
			ApplyArea();
			txtTop.SelectAll();
			e.Handled = true;
		}

		private void txtWidth_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// if the user doesn't use the arrow buttons to change the numbers, we don't care it.
			if ((e.KeyValue != 38) && (e.KeyValue != 40))
				return;

			// Width and height move by 4 or, with Shift, by 12, so a multiple of 4 stays a
			// multiple of 4.
			int nStep = (e.Shift == true) ? 12 : 4;
			if (e.KeyValue == 38)
				txtWidth.Text = ((int)(frmRecRgn.Current.RecWidth + nStep)).ToString();
			else if (e.KeyValue == 40)
				txtWidth.Text = ((int)(frmRecRgn.Current.RecWidth - nStep)).ToString();

			ApplyArea();
			txtWidth.SelectAll();
			e.Handled = true;
		}

		private void txtHeight_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// if the user doesn't use the arrow buttons to change the numbers, we don't care it.
			if ((e.KeyValue != 38) && (e.KeyValue != 40))
				return;

			int nStep = (e.Shift == true) ? 12 : 4;
			if (e.KeyValue == 38)
				txtHeight.Text = ((int)(frmRecRgn.Current.RecHeight + nStep)).ToString();
			else if (e.KeyValue == 40)
				txtHeight.Text = ((int)(frmRecRgn.Current.RecHeight - nStep)).ToString();

			ApplyArea();
			txtHeight.SelectAll();
			e.Handled = true;
		}

		private void txtLeft_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter applies the value; digits and control characters such as Backspace pass
			// through; all else is swallowed, so a minus sign cannot be typed although the arrow
			// keys can produce negative values.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				ApplyArea();
				txtLeft.SelectAll();
			}
			else if ((('0' <= e.KeyChar) && (e.KeyChar <= '9'))
				|| (Char.IsControl(e.KeyChar) == true))
				e.Handled = false;
			else
				e.Handled = true;

		}

		private void txtTop_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				ApplyArea();
				txtTop.SelectAll();
			}
			else if ((('0' <= e.KeyChar) && (e.KeyChar <= '9'))
				|| (Char.IsControl(e.KeyChar) == true))
				e.Handled = false;
			else
				e.Handled = true;
		}

		private void txtWidth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				ApplyArea();
				txtWidth.SelectAll();
			}
			else if ((('0' <= e.KeyChar) && (e.KeyChar <= '9'))
				|| (Char.IsControl(e.KeyChar) == true))
				e.Handled = false;
			else
				e.Handled = true;
		}

		private void txtHeight_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				ApplyArea();
				txtHeight.SelectAll();
			}
			else if ((('0' <= e.KeyChar) && (e.KeyChar <= '9'))
				|| (Char.IsControl(e.KeyChar) == true))
				e.Handled = false;
			else
				e.Handled = true;
		}
		#endregion
		#region Public Methods (for other forms)

		// Refreshes the display value.
		// We need this method because in the frmRecRgn, we can drag or sizing
		// the rectangle by mouse. If we don't update these value after using
		// mouse, the user may find the texts are disunity.
		public void UpdateAreaInfo()
		{
			// Copies the frame's values in; each write raises TextChanged, which hides lTip
			// because the text now equals the frame.
			txtLeft.Text = frmRecRgn.Current.DisplayLeft.ToString();
			txtTop.Text = frmRecRgn.Current.DisplayTop.ToString();
			txtWidth.Text = frmRecRgn.Current.RecWidth.ToString();
			txtHeight.Text = frmRecRgn.Current.RecHeight.ToString();
			txtLeft.Refresh(); // for .net 1.1 bug?
			txtTop.Refresh(); // for .net 1.1 bug?
			txtWidth.Refresh(); // for .net 1.1 bug?
			txtHeight.Refresh(); // for .net 1.1 bug?
		}

		// Update the recording mode to full screen (equal to user clicking on FullScreen).
		// This method this useful when MS WMP export or configuration is running.
		public void SwitchToFullScreenMode()
		{
			// Goes through optFullScreen_Click, which does nothing while m_bInit is still true.
			optFullScreen.PerformClick();
		}
		#endregion
	}
}
