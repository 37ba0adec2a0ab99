/*
 * Runs a command line as a hidden child process and blocks the caller until it exits. While
 * waiting it polls the exit code every 100 ms and pumps the Windows Forms message queue, so UI
 * events keep being handled. CancelExec sets a shared flag during that pumping. The next poll then
 * terminates the child, and Exec returns false.
 */
using System;



using System.Windows.Forms;




using System.Security.Cryptography;

using System.Runtime.InteropServices;



namespace SydeTo

{
    public static class CExec

    {

        /// <summary>
        /// Shared by Exec and CancelExec. Exec clears it at the start of each run, so a cancel
        /// issued before the call has no effect.
        /// </summary>
        static bool m_bCancelExec = false;



        public static bool Exec(string cmd)

        {

            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();

            STARTUPINFO si = new STARTUPINFO();



            m_bCancelExec = false;



            si.dwFlags = 1 /*STARTF_USESHOWWINDOW*/;

            // SW_HIDE takes effect only because dwFlags carries STARTF_USESHOWWINDOW.
            si.wShowWindow = 0 /*SW_HIDE*/;

            si.cb = Marshal.SizeOf(si);



            WinApi.CreateProcess(

                null,    //为null表明命令行作为启动参数

                cmd,

                IntPtr.Zero,

                IntPtr.Zero,

                true,

                0x20 /*NORMAL_PRIORITY_CLASS*/,

                IntPtr.Zero,

                null,        //当前目录

                ref si,

                out pi);

            // CreateProcess's return value is not read; a zero process handle is what signals that
            // the start failed.
            if (pi.hProcess == IntPtr.Zero)
                return false;



            uint code = 259 /*STILL_ACTIVE*/;

            while (code == 259 /*STILL_ACTIVE*/)

            {

                // The loop keeps polling after the kill and ends once the exit code is no longer
                // STILL_ACTIVE.
                if (m_bCancelExec)

                    WinApi.TerminateProcess(pi.hProcess, 0);



                System.Threading.Thread.Sleep(100);

                WinApi.GetExitCodeProcess(pi.hProcess, out code);

                // Lets queued UI events run on this thread, including a handler that calls
                // CancelExec.
                Application.DoEvents();

            }



            WinApi.CloseHandle(pi.hThread);

            WinApi.CloseHandle(pi.hProcess);



            // True when the run ended without a cancel; the child's own exit code is not
            // inspected.
            return !m_bCancelExec;

        }



        public static void CancelExec()

        {

            m_bCancelExec = true;

        }

    }

}
