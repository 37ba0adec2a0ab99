/*
 * Runs an external program and keeps a borderless, taskbar-less form open until it ends. Start
 * shows the form modally, so the caller blocks; Load moves it to the top-left corner and arms
 * tmrExec, whose single tick checks the path, launches the program with CreateProcess and arms
 * tmrCheckExec. That timer polls the process: while this form has the foreground it first finds
 * the program's top-level window by process id, then keeps it topmost, and it closes the form when
 * the process exits or, after terminating it, when m_bCancelExec is set.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace SydeTo
{
    public partial class frmExecCmd : Form
    {       
        /// <summary>
        /// Private, so instances come only through Start.
        /// </summary>
        private frmExecCmd(string execFile, string param)
        {
            InitializeComponent();

            _execFile = execFile;
            _param = param;
        }

        private void frmExecCmd_Load(object sender, EventArgs e)
        {
            this.Location = new Point(0, 0);
            tmrExec.Enabled = true;
        }

        private void tmrCheckExec_Tick(object sender, EventArgs e) {
            IntPtr hForege = WinApi.GetForegroundWindow();

            if (WinApi.GetForegroundWindow() == this.Handle) {
                // focus at my window
                if (m_hExecMainWindowHandle == IntPtr.Zero) {
                    if (m_procEnumWindow == null) {
                        // Kept in a field so the delegate passed to native EnumWindows stays
                        // referenced across ticks.
                        m_procEnumWindow = new WinApi.EnumWindowsProc(this.EnumWindowsProc);
                    }

                    // enumerate window to get m_hExecMainWindowHandle
                    WinApi.EnumWindows(m_procEnumWindow, m_pInfo.dwProcessId);
                }
                else {
                    // move executed window to TOP
                    WinApi.SetWindowPos(m_hExecMainWindowHandle, WinApi.HWND_TOPMOST, 0, 0, 0, 0, WinApi.SWP_NOMOVE + WinApi.SWP_NOSIZE);                    
                }
            }

            if (m_bCancelExec) {
                // stop check exec
                tmrCheckExec.Enabled = false;

                WinApi.TerminateProcess(m_pInfo.hProcess, 0);

                this.Close();
            }
            else {
                uint iExecIsRunning = 0;
                WinApi.GetExitCodeProcess(m_pInfo.hProcess, out iExecIsRunning);

                // While the exit code equals STILL_ACTIVE the process counts as running; any other
                // code closes both handles from CreateProcess and then the form.
                if (iExecIsRunning != WinApi.STILL_ACTIVE) {
                    // STILL_ACTIVE is STATUS_PENDING

                    // stop check exec
                    tmrCheckExec.Enabled = false;

                    WinApi.CloseHandle(m_pInfo.hThread);
                    WinApi.CloseHandle(m_pInfo.hProcess);

                    this.Close();
                }
            }
        }

        private void tmrExec_Tick(object sender, EventArgs e)
        {
            tmrExec.Enabled = false;// only exec one time

            if (_execFile == "")
            {
                MessageBox.Show("Execution failed because command is empty!");
                Close();
                return;
            }

            if (!File.Exists(_execFile))
            {
                MessageBox.Show("Execution failed because \"" + _execFile + "\" does not exist!");
                Close();
                return;
            }

            m_bCancelExec = false;
            STARTUPINFO tSTARTUPINFO = new STARTUPINFO();
            tSTARTUPINFO.dwFlags = WinApi.STARTF_USESHOWWINDOW;
            tSTARTUPINFO.wShowWindow = 5; // SW_SHOW
            tSTARTUPINFO.cb = Marshal.SizeOf(tSTARTUPINFO);
            // The path is quoted so spaces in it survive, and _param follows as is: a\b c.exe with
            // -x becomes "a\b c.exe" -x.
            string strCommand = "\"" + _execFile + "\" "+ _param;

            WinApi.CreateProcess(null, strCommand,
                IntPtr.Zero, IntPtr.Zero, true,
                0x20, // NORMAL_PRIORITY_CLASS
                IntPtr.Zero, null, ref tSTARTUPINFO, out m_pInfo);

            tmrCheckExec.Enabled = true;
        }

        /// <summary>
        /// Closes the form on the UI thread, going through Invoke when raised from another thread.
        /// </summary>
        private void exeProcess_Exited(object sender, System.EventArgs e)
        {
            MethodInvoker inv = null;

            _exeProcess = null;

            if (this.InvokeRequired)
            {
                if (inv == null)
                    inv = delegate       
                {
                    this.Close();
                };

                this.Invoke(inv);
                return;
            }

            this.Close();
        }

        public static void Start(string execFile, string param)
        {
            frmExecCmd f = new frmExecCmd(execFile, param);
            f.ShowDialog();
        }

        /// <summary>
        /// Returning true continues the enumeration, so if the process owns several top-level
        /// windows the last one enumerated is kept.
        /// </summary>
        private bool EnumWindowsProc(IntPtr hWnd, int lParam) {
            uint dwProcessID;
            WinApi.GetWindowThreadProcessId(hWnd, out dwProcessID);

            if (dwProcessID == lParam) {
                // it's target executed process
                m_hExecMainWindowHandle = hWnd;
            }

            return true;
        }
    }
}
