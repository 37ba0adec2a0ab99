/*
 * A borderless, transparent modal form at the screen origin that launches an executable and waits
 * for it to end. Start blocks in ShowDialog. On Load a timer fires once and calls CreateProcess
 * with the quoted path and the parameters, then a second timer polls. While this form is in the
 * foreground, the polling timer finds a window of the launched process through EnumWindows and
 * keeps it topmost. It also closes the form either after terminating the process on cancel, or
 * after closing both process handles once the exit code is no longer STILL_ACTIVE.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using System.Diagnostics;

namespace SydeTo
{
    public class frmExecCmd : Form
    {
        private IContainer components = null;
        private Timer tmrExec;
        private Timer tmrCheckExec;

        #region variables

        private string _execFile;
        private string _param;

        /// <summary>
        /// Checked by the polling timer; when true, the process is terminated and the form closes.
        /// </summary>
        private bool m_bCancelExec = false;

        private IntPtr m_hExecMainWindowHandle = IntPtr.Zero;
        /// <summary>
        /// Created on first use and then reused on later ticks.
        /// </summary>
        private WinApi.EnumWindowsProc m_procEnumWindow = null;

        Process _exeProcess = null;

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
            this.components = new System.ComponentModel.Container();
            this.tmrExec = new System.Windows.Forms.Timer(this.components);
            this.tmrCheckExec = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            // tmrExec
            //
            this.tmrExec.Tick += new System.EventHandler(this.tmrExec_Tick);
            //
            // tmrCheckExec
            //
            this.tmrCheckExec.Tick += new System.EventHandler(this.tmrCheckExec_Tick);
            //
            // frmExecCmd
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(1, 0);
            this.Name = "frmExecCmd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmExecCmd";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.frmExecCmd_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #region imp

        /// <summary>
        /// Filled by CreateProcess; the polling timer reads the process ID and the process handle
        /// from it.
        /// </summary>
        PROCESS_INFORMATION m_pInfo = new PROCESS_INFORMATION();

        private frmExecCmd(string execFile, string param)
        {
            InitializeComponent();

            _execFile = execFile;
            _param = param;
        }

        private void frmExecCmd_Load(object sender, EventArgs e)
        {
            this.Location = new Point(0, 0);

            // Launching from a timer tick lets the form load and show before the process starts;
            // tmrExec turns itself off on its first tick.
            tmrExec.Enabled = true;
        }

        private void tmrCheckExec_Tick(object sender, EventArgs e)
        {
            IntPtr temp = WinApi.GetForegroundWindow();
            // If DalvoTro is not forced to move to back by a click of another window
            if (WinApi.GetForegroundWindow() == this.Handle)
            {
                // Windows are searched until a match is found; after that, the stored handle is
                // only made topmost again on each tick.
                if (m_hExecMainWindowHandle == IntPtr.Zero)
                {
                    if (m_procEnumWindow == null)
                    {
                        m_procEnumWindow = new WinApi.EnumWindowsProc(EnumWindowsProc);
                    }
                    // The launched process ID is passed as lParam so the callback can match
                    // windows by owning process.
                    WinApi.EnumWindows(m_procEnumWindow, m_pInfo.dwProcessId);
                }
                else
                {
                    WinApi.SetWindowPos(m_hExecMainWindowHandle, WinApi.HWND_TOPMOST, 0, 0, 0, 0, 3); // SWP_NOSIZE | SWP_NOMOVE
                }
            }

            if (m_bCancelExec == true)
            {
                tmrCheckExec.Enabled = false;
                WinApi.TerminateProcess(m_pInfo.hProcess, 0);
                this.Close();
                return;
            }

            uint exitCode = 0;

            WinApi.GetExitCodeProcess(m_pInfo.hProcess, out exitCode);

            // The handles are closed only on this path; the cancel path terminates the process and
            // closes the form without closing them.
            if (exitCode != WinApi.STILL_ACTIVE)
            {
                tmrCheckExec.Enabled = false;
                WinApi.CloseHandle(m_pInfo.hThread);
                WinApi.CloseHandle(m_pInfo.hProcess);

                this.Close();
            }
        }

        private void tmrExec_Tick(object sender, EventArgs e)
        {
            tmrExec.Enabled = false;

            if (_execFile == "")
            {
                MessageBox.Show("Execution failed because command is empty!");
                Close();
                return;
            }
            else if (File.Exists(_execFile) == false)
            {
                MessageBox.Show("Execution failed because \"" + _execFile + "\" does not exist!");
                Close();
                return;
            }

            STARTUPINFO sInfo = new STARTUPINFO();

            m_bCancelExec = false;
            sInfo.dwFlags = WinApi.STARTF_USESHOWWINDOW;
            sInfo.wShowWindow = 5; // SW_SHOW
            sInfo.cb = Marshal.SizeOf(sInfo);

            // The path is wrapped in quotes so spaces in it don't split the command line, for
            // example "C:\Tools\run.exe" -a.
            string commandLine = "\"" + _execFile + "\" " + _param;

            // Handles are inherited (true) and the process starts with creation flag 0x20. The
            // return value isn't checked, so the polling timer is enabled in every case.
            WinApi.CreateProcess(null, commandLine.ToString(), IntPtr.Zero, IntPtr.Zero, true, 0x20, IntPtr.Zero, null, ref sInfo, out m_pInfo); // NORMAL_PRIORITY_CLASS
            tmrCheckExec.Enabled = true;
        }


        private void exeProcess_Exited(object sender, System.EventArgs e)
        {

            MethodInvoker method = null;
            _exeProcess = null;

            // Close must run on the UI thread, so a call from another thread is marshalled with
            // Invoke.
            if (this.InvokeRequired)
            {
                if (method == null)
                {
                    method = new MethodInvoker(delegate
                    {
                        this.Close();
                    });
                }
                this.Invoke(method);
                return;
            }
            this.Close();
        }

        public static void Start(string execFile, string param)
        {
            frmExecCmd frm = new frmExecCmd(execFile, param);
            frm.ShowDialog();
        }

        /// <param name="lParam">Process ID of the launched program</param>
        private bool EnumWindowsProc(IntPtr hWnd, int lParam)
        {
            uint dwThreadId = 0;

            // The out value of GetWindowThreadProcessId is the ID of the process that owns the
            // window, which is what gets compared to lParam.
            WinApi.GetWindowThreadProcessId(hWnd, out dwThreadId);

            if (dwThreadId == (uint)lParam)
            {
                m_hExecMainWindowHandle = hWnd;
            }

            // Returning true keeps the enumeration going, so if several windows match, the last
            // one enumerated is kept.
            return true;
        }

        #endregion
    }
}
