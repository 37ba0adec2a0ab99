using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace SydeTo
{
	/// <summary>
	/// Summary description for MouseHook.
	/// </summary>
	public class MouseHook
	{
		#region variables declaration

		/// <summary>
		/// WH_MOUSE_LL (14) is a system-wide low-level hook; its callback runs on the installing
		/// thread, which must keep pumping messages.
		/// </summary>
		private const int WH_MOUSE_LL    = 14;
		private const int WM_MOUSEMOVE   = 0x200;
		private const int WM_MOUSEWHEEL   = 0x20A;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_LBUTTONUP   = 0x202;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_RBUTTONUP   = 0x205;
		private const int WM_MBUTTONDOWN = 0x207;
		private const int WM_MBUTTONUP   = 0x208;
		private const int HC_ACTION      = 0;

		#endregion

		/// <summary>
		/// Holds the delegate passed to native code; without this reference the collector could
		/// free it while the hook still calls it.
		/// </summary>
		private MouseHookProc m_HookProc;

		/// <summary>
		/// Events carry no data; handlers read CoordinateX/Y, which only a move updates, so clicks
		/// report the last moved-to position.
		/// </summary>
		public event System.EventHandler OnSystemMouseMove;
		public event System.EventHandler OnSystemMouseWheel;
		public event System.EventHandler OnSystemMouseLeftDown;
		public event System.EventHandler OnSystemMouseLeftUp;
		public event System.EventHandler OnSystemMouseRightDown;
		public event System.EventHandler OnSystemMouseRightUp;
		public event System.EventHandler OnSystemMouseMiddleDown;
		public event System.EventHandler OnSystemMouseMiddleUp;

		#region Definition for win32 API 

		#region win32 structure

		private struct MouseHookStruct
		{
			public POINT point;
			public int    data;
			public int    flags;
			public int    time;
			public int    dwExtraInfo;
		}

		#endregion

		#region win32 delegate

		private delegate int MouseHookProc(int code, int wParam, ref MouseHookStruct lParam);

		#endregion

		#region win32 method

		[DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
		private static extern IntPtr SetWindowsHookEx(
			int   idHook,
			MouseHookProc  callback,
			IntPtr hInstance,
			uint  threadId
			);

		[DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
		private static extern bool UnhookWindowsHookEx(
			IntPtr  hInstance
			);

		[DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
		private static extern int CallNextHookEx(
			IntPtr  idHook,
			int nCode,
			int wParam,
			ref MouseHookStruct lParam
			);

		[DllImport("kernel32.dll")]
		private static extern IntPtr LoadLibrary(string lpFileName);

		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Unicode)]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("user32.dll")]
		private static extern IntPtr WindowFromPoint(int nX, int nY);

		[DllImport("user32.dll")]
		private static extern IntPtr WindowFromPhysicalPoint(int nX, int nY);


		#endregion

		#endregion

		#region Hook event handler

		/// <summary>
		/// Codes other than HC_ACTION are passed on untouched, and every path ends in
		/// CallNextHookEx so later hooks still see the input. Handlers run inside this call, so
		/// slow ones delay input for the whole desktop.
		/// </summary>
		private int MouseProc( int nCode, int wParam, ref MouseHookStruct lParam )
		{
			if ( nCode == HC_ACTION )
			{
				switch ( wParam )
				{
					case WM_MOUSEMOVE:
						// Vista and later read physical coordinates so they match
						// WindowFromPhysicalPoint when DPI scaling virtualises positions.
						if ( Global.WinVersion >= (int)Global.enumOsVer.enumWinVista )
						{
							WinApi.GetPhysicalCursorPos(ref point);
						}
						else
						{
							WinApi.GetCursorPos(ref point);
						}

						if ( OnSystemMouseMove != null )
						{
							OnSystemMouseMove( this, new EventArgs() );
						}
						break;

					case WM_MOUSEWHEEL:
						if ( OnSystemMouseWheel != null )
						{
							OnSystemMouseWheel( this, new EventArgs() );
						}
						break;

					case WM_LBUTTONDOWN:
						if ( OnSystemMouseLeftDown != null )
						{
							OnSystemMouseLeftDown( this, new EventArgs() );
						}
						break;

					case WM_LBUTTONUP:
						if ( OnSystemMouseLeftUp != null )
						{
							OnSystemMouseLeftUp( this, new EventArgs() );
						}
						break;

					case WM_RBUTTONDOWN:
						if ( OnSystemMouseRightDown != null )
						{
							OnSystemMouseRightDown( this, new EventArgs() );
						}
						break;
			
					case WM_RBUTTONUP:
						if ( OnSystemMouseRightUp != null )
						{
							OnSystemMouseRightUp( this, new EventArgs() );
						}
						break;

					case WM_MBUTTONDOWN:
						if ( OnSystemMouseMiddleDown != null )
						{
							OnSystemMouseMiddleDown( this, new EventArgs() );
						}
						break;

					case WM_MBUTTONUP:
						if ( OnSystemMouseMiddleUp != null )
						{
							OnSystemMouseMiddleUp( this, new EventArgs() );
						}
						break;
				}
			}
			return CallNextHookEx(m_hHook, nCode, wParam, ref lParam);
		}


		#endregion

		#region private private members

		private POINT point;
		private IntPtr m_hHook = IntPtr.Zero;

		/// <summary>
		/// Destructor of MouseHook class.
		/// </summary>
		/// <remarks>
		/// Uninstall hook, when the instance of object destructed.
		/// </remarks>
		~MouseHook()
		{
			StopMouseTracing();
		}
		
		private string GetWindowTitle(int nCoordX, int nCoordY)
		{
			// Titles longer than 1023 characters are cut off.
			StringBuilder title = new StringBuilder(1024);
			GetWindowText(GetWindowHandle(nCoordX, nCoordY), title, 1024);
			return title.ToString();
		}

		private IntPtr GetWindowHandle(int nCoordX, int nCoordY)
		{
			if ( Global.WinVersion >= (int)Global.enumOsVer.enumWinVista )
			{
				return WindowFromPhysicalPoint(nCoordX, nCoordY);
			}
			else
			{
				return WindowFromPoint(nCoordX, nCoordY);
			}
		}
		#endregion

		#region public management

		/// <summary>
		/// Property for accesing to coordinate x of mouse cursor position.
		/// </summary>
		public int CoordinateX
		{
			get
			{
				return point.X;
			}
		}

		/// <summary>
		/// Property for accesing to coordinate y of mouse cursor position.
		/// </summary>
		public int CoordinateY
		{
			get
			{
				return point.Y;
			}
		}

		/// <summary>
		/// Looked up when read, at the last recorded position, so the window may differ from the
		/// one under the cursor at the event.
		/// </summary>
		public string WindowTextUnderMouse
		{
			get
			{
				return GetWindowTitle(point.X, point.Y);
			}
		}

		public IntPtr WindowHandleUnderMouse
		{
			get
			{
				return GetWindowHandle(point.X, point.Y);
			}
		}

		/// <summary>
		/// Use to install hook.
		/// </summary>
		public void StartMouseTracing(IntPtr hWnd)
		{
			// SetWindowsHookEx wants a module handle; user32 is loaded in any Windows Forms
			// process, so this returns it. Thread 0 hooks every thread on the desktop.
			IntPtr hModule = LoadLibrary("User32");
			m_HookProc = new MouseHookProc(MouseProc);
			m_hHook = SetWindowsHookEx(
				WH_MOUSE_LL,
				m_HookProc,
				hModule,
				0);
		}

		/// <summary>
		/// Use to uninstall hook.
		/// </summary>
		public void StopMouseTracing()
		{
			UnhookWindowsHookEx( m_hHook );
			m_HookProc = null;
		}

		#endregion

	}
}
