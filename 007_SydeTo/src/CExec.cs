/*
 * Runs a command line as a hidden child process and blocks until it exits, polling every 100 ms
 * while pumping the Windows Forms message queue so the UI keeps responding. Cancellation uses a
 * static flag that Exec clears at start and CancelExec sets; each poll checks it and terminates
 * the child when it is set.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SydeTo
{
    public static class CExec
    {

        const uint NORMAL_PRIORITY_CLASS = 0x00000020;

        /// <summary>
        /// Static and shared by Exec and CancelExec; because Exec clears it on entry, a cancel made
        /// before Exec starts has no effect.
        /// </summary>
        static bool m_bCancelExec = false;

        public static bool Exec(string cmd)
        { 

            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            STARTUPINFO si = new STARTUPINFO();

            m_bCancelExec = false;

            // STARTF_USESHOWWINDOW makes CreateProcess apply wShowWindow, so the child starts
            // hidden.
            si.dwFlags = WinApi.STARTF_USESHOWWINDOW;
            si.wShowWindow = WinApi.SW_HIDE;
            si.cb = Marshal.SizeOf(si);

            // The return value is not read; a failed start is detected by pi.hProcess staying
            // zero.
            WinApi.CreateProcess(null, cmd, IntPtr.Zero, IntPtr.Zero, true, NORMAL_PRIORITY_CLASS, IntPtr.Zero, null, ref si, out pi);
            if (pi.hProcess == IntPtr.Zero)
            {
                return false;
            }

            uint nExitCode;
            nExitCode = WinApi.STILL_ACTIVE;
            
            while (nExitCode == WinApi.STILL_ACTIVE)
            {
                if (m_bCancelExec)
                {
                    // Repeated on each poll until GetExitCodeProcess no longer reports
                    // STILL_ACTIVE, which ends the loop.
                    WinApi.TerminateProcess(pi.hProcess, 0);
                }
                System.Threading.Thread.Sleep(100);
                WinApi.GetExitCodeProcess(pi.hProcess, out nExitCode);
                // Lets UI events run, including a handler that calls CancelExec.
                Application.DoEvents();
            }

            WinApi.CloseHandle(pi.hThread);
            WinApi.CloseHandle(pi.hProcess);

            // Returns false when the process could not be started or was cancelled, whatever exit code the program returned.
            return !m_bCancelExec;
        }

        public static void CancelExec()
        {
            m_bCancelExec = true;
        }
    }

}
