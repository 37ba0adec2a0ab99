using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SydeTo
{
    /// <summary>
    /// Raises KeyUp for released keys seen by a keyboard hook. A handler that sets Handled stops
    /// the key going further.
    /// </summary>
    public class KeyHook
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WH_KEYBOARD = 2;
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, KeyHookProc callback, IntPtr hInstance, uint threadId);
        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hInstance);
        [DllImport("user32.dll")]
        private static extern int CallNextHookEx(IntPtr idHook, int nCode, int wParam, int lParam);
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        public delegate int KeyHookProc(int code, int wParam, int lParam);
        KeyHookProc m_HookProc = null;
        // define custom event that will be used to bubble up key up event to form
        public event KeyEventHandler KeyUp;
        // this is the handle we get from the SetWindowsHookEx function. We will use it to 
        // unhook. See the unhook() function. 
        private IntPtr hhook = IntPtr.Zero;

        public KeyHook()
        {
        }
        // This function installs a keyboard hook. When the hook is installed the 
        // hookProc will be called every time windows is sending a keyboard event. 
        public void hook() 
        {
            // The delegate is held in a field so the collector keeps it alive while the hook still
            // points to it.
            m_HookProc = new KeyHookProc(hookProc);
            hhook = SetWindowsHookEx(WH_KEYBOARD, m_HookProc, IntPtr.Zero, GetCurrentThreadId());
        }
        // The function releases the installed keyboard hook.
        public void unhook()
        {
            // Until hook() runs, hhook is zero, and it is not reset here.
            UnhookWindowsHookEx(hhook);
            m_HookProc = null;
        }


        // This is the actual hook procedure. Returning 1 keeps the keyboard event
        // from being passed on.
        public int hookProc(int code, int wParam, int lParam)
        {
            // lParam < 0 means the transition state bit is set, i.e. the key is being released.
            if (code == 0 && lParam < 0)
            {
                // wParam carries the virtual-key code alone, so no modifier flags are set on the
                // Keys value.
                KeyEventArgs e = new KeyEventArgs((Keys)wParam);
                if (KeyUp != null)
                {
                    KeyUp(this, e);
                }
                if (e.Handled == true)
                {
                    return 1;
                }
            }

            // Any code other than 0 and every key-down is passed on unchanged.
            return (CallNextHookEx(hhook, code, wParam, lParam));
        }
    }
}
