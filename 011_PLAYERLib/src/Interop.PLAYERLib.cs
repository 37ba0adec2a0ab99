/*
 * Declares the .NET view of a COM media player control: a command interface, an event
 * dispinterface, and a sink class that turns incoming COM events into .NET delegate calls. The
 * command interface `IocxPlayer` is dual, so members are reached through the vtable or through
 * IDispatch by DispId. `_IocxPlayerEvents_Event` lists the same events as .NET events and names
 * `_IocxPlayerEvents_EventProvider` through `ComEventInterface` as the type that connects them.
 * The sink helper keeps one delegate per event and forwards each event callback to it.
 */
using System;
using System.Runtime.InteropServices;
namespace PLAYERLib
{
	/// <summary>
	/// Exposes only `_IocxPlayerEvents` to COM, because `ClassInterfaceType.None` means no class
	/// interface is generated. Each event method calls the matching delegate field if one is set.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IocxPlayerEvents_SinkHelper : PLAYERLib._IocxPlayerEvents
	{
		/// <summary>
		/// The forwarding targets for each event, one field per event. A null field means nobody is
		/// listening, and the matching event is then silently dropped.
		/// </summary>
		public _IocxPlayerEvents_OnMenuClickEventHandler m_OnMenuClickDelegate;
		public _IocxPlayerEvents_OnDownloadFinishEventHandler m_OnDownloadFinishDelegate;
		public _IocxPlayerEvents_OnSeekFinishEventHandler m_OnSeekFinishDelegate;
		public _IocxPlayerEvents_OnLoadingFinishEventHandler m_OnLoadingFinishDelegate;
		public _IocxPlayerEvents_OnDataFinishEventHandler m_OnDataFinishDelegate;
		public _IocxPlayerEvents_OnCreateFinishEventHandler m_OnCreateFinishDelegate;
		public _IocxPlayerEvents_OnPlayStateChangeEventHandler m_OnPlayStateChangeDelegate;
		public _IocxPlayerEvents_OnLeaveFullScreenEventHandler m_OnLeaveFullScreenDelegate;
		/// <summary>
		/// An integer that starts at zero and that this class only stores. Other code may read and
		/// write it through the public field.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// The constructor is internal, so only this assembly can create a sink. The explicit
		/// assignments only repeat the default field values.
		/// </summary>
		internal _IocxPlayerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnMenuClickDelegate = null;
			m_OnDownloadFinishDelegate = null;
			m_OnSeekFinishDelegate = null;
			m_OnLoadingFinishDelegate = null;
			m_OnDataFinishDelegate = null;
			m_OnCreateFinishDelegate = null;
			m_OnPlayStateChangeDelegate = null;
			m_OnLeaveFullScreenDelegate = null;
		}

		/// <summary>
		/// Each event method follows the same pattern: test the delegate for null, then pass the
		/// event arguments through unchanged. The delegate's return value is discarded, since the
		/// COM method returns void.
		/// </summary>
		public void OnMenuClick(int index)
		{
			if (m_OnMenuClickDelegate != null)
			{
				m_OnMenuClickDelegate(index);
			}
		}

		public void OnDownloadFinish(string dst)
		{
			if (m_OnDownloadFinishDelegate != null)
			{
				m_OnDownloadFinishDelegate(dst);
			}
		}

		public void OnSeekFinish()
		{
			if (m_OnSeekFinishDelegate != null)
			{
				m_OnSeekFinishDelegate();
			}
		}

		public void OnLoadingFinish()
		{
			if (m_OnLoadingFinishDelegate != null)
			{
				m_OnLoadingFinishDelegate();
			}
		}

		public void OnDataFinish()
		{
			if (m_OnDataFinishDelegate != null)
			{
				m_OnDataFinishDelegate();
			}
		}

		public void OnCreateFinish()
		{
			if (m_OnCreateFinishDelegate != null)
			{
				m_OnCreateFinishDelegate();
			}
		}

		/// <summary>
		/// The state number comes straight from the control, and this method does not interpret or
		/// range-check it.
		/// </summary>
		public void OnPlayStateChange(int nPlayState)
		{
			if (m_OnPlayStateChangeDelegate != null)
			{
				m_OnPlayStateChangeDelegate(nPlayState);
			}
		}

		public void OnLeaveFullScreen()
		{
			if (m_OnLeaveFullScreenDelegate != null)
			{
				m_OnLeaveFullScreenDelegate();
			}
		}
	}
	/// <summary>
	/// The GUID identifies the interface to COM, so it must match the interface the control
	/// implements, or the cast or `QueryInterface` fails.
	/// </summary>
	[System.Runtime.InteropServices.Guid("94BA1A00-8A6E-48B4-BA83-A1B732A275D4")]
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IocxPlayer
	{
		/// <summary>
		/// Late-bound calls find members by these DispIds, not by name or order. Changing a number
		/// breaks binding, and the gaps in the sequence are left as they are.
		/// </summary>
		[DispId(1)]
		string Cursor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(2)]
		string FileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(3)]
		void SetFile([In, MarshalAs(UnmanagedType.BStr)] string szFilename);
		[DispId(4)]
		void Stop();
		[DispId(5)]
		int DecodedFrameTime { get; }
		[DispId(6)]
		int DownloadProgress { get; }
		[DispId(7)]
		int ShowCursor { get; set; }
		[DispId(8)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetVersion();
		[DispId(10)]
		void InitPlayer();
		[DispId(11)]
		void ResizeTo([In] int nWidth, [In] int nHeight);
		[DispId(12)]
		void EnableStatus();
		[DispId(13)]
		void DisableStatus();
		[DispId(14)]
		void SetStatus([MarshalAs(UnmanagedType.BStr)] string szMessage);
		[DispId(15)]
		void EnterFullScreen();
		[DispId(16)]
		void LeaveFullScreen();
		[DispId(17)]
		int LoadingPercent { get; }
		[DispId(18)]
		void EnableLoadingStatus([In] int bEnable);
		[DispId(19)]
		void DownloadFile([In, MarshalAs(UnmanagedType.BStr)] string szURI);
		[DispId(20)]
		void LoadCursorFile([In, MarshalAs(UnmanagedType.BStr)] string szURI);
		[DispId(22)]
		void Play();
		[DispId(23)]
		void SetPos([In] int lTimestamp);
		[DispId(24)]
		int GetPos();
		[DispId(25)]
		int GetDuration();
		[DispId(27)]
		void Pause();
		[DispId(28)]
		void Resume();
		[DispId(29)]
		ushort Volume { get; set; }
		[DispId(30)]
		short Noise { get; set; }
		[DispId(31)]
		int VideoExist();
		[DispId(32)]
		void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY);
		[DispId(33)]
		int GotoNextFrame();
		[DispId(34)]
		int GotoPrevFrame();
		[DispId(35)]
		int AutoStart { get; set; }
		[DispId(36)]
		int PlayState { get; }
		[DispId(37)]
		int FullScreen { get; }
		[DispId(38)]
		int isReady { get; }
		[DispId(39)]
		int ShowMenu { get; set; }
		[DispId(40)]
		string SRC { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(41)]
		int uiMode { get; set; }
		[DispId(42)]
		int ByteRange { get; set; }
		[DispId(43)]
		int Speed { get; set; }
		[DispId(44)]
		int RealCursor { get; set; }
		/// <summary>
		/// Each `ref byte` marshals as a pointer to a single byte. Callers usually pass the first
		/// element of a buffer, for example `ref buf[0]`, so the control receives the buffer's
		/// address. The buffer must cover whatever the adjacent count argument implies.
		/// </summary>
		[DispId(45)]
		void SetPlayList([In, MarshalAs(UnmanagedType.BStr)] string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum);
		[DispId(46)]
		void RefreshPlayList();
		[DispId(47)]
		void SetFspFile([In, MarshalAs(UnmanagedType.BStr)] string szFspFilename);
		[DispId(48)]
		void SetAutoVideoWindow(int bEnable);
		[DispId(49)]
		void SetLanguage([In, MarshalAs(UnmanagedType.BStr)] string szLanguage);
		[DispId(50)]
		void SetBGMFile([In, MarshalAs(UnmanagedType.BStr)] string szBGMFilename, int nVolume, int nBitrate, int bRepeat);
		/// <summary>
		/// The device-context handle is passed through as a raw pointer. The caller owns it and
		/// must keep it valid for the duration of the call.
		/// </summary>
		[DispId(51)]
		void DrawCurFrame(IntPtr hdc);
		[DispId(52)]
		void DrawCurCursor(IntPtr hdc);
		/// <summary>
		/// All four outputs are written by the control. The caller supplies only `nFsPos`.
		/// </summary>
		[DispId(53)]
		void GetFsPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight);
		[DispId(54)]
		void GetFsSrcPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight, out int pnSrcWidth, out int pnSrcHeight);
		[DispId(55)]
		void SetNoteBuffer([In, MarshalAs(UnmanagedType.BStr)] string szBuffer);
		[DispId(56)]
		void SetZoomBuffer([In, MarshalAs(UnmanagedType.BStr)] string szBuffer);
		[DispId(57)]
		void SetAudioNoiseSuppressionLevel(int nLevel);
		[DispId(58)]
		void DrawCurCursorEvent(IntPtr hdc);
		[DispId(59)]
		int CursorYellowBG { get; set; }
		[DispId(60)]
		int CursorRedBorder { get; set; }
	}
	/// <summary>
	/// `InterfaceIsIDispatch` means event calls reach a sink only through `IDispatch::Invoke`. The
	/// DispIds below must therefore match the numbers the control fires, or the events go nowhere.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("BFBFDBDC-C6DD-41C8-9923-0C8E4AD33E59")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport()]
	public interface _IocxPlayerEvents
	{
		[DispId(1)]
		void OnMenuClick([In] int index);
		[DispId(3)]
		void OnDownloadFinish([In, MarshalAs(UnmanagedType.BStr)] string dst);
		[DispId(4)]
		void OnSeekFinish();
		[DispId(5)]
		void OnLoadingFinish();
		[DispId(6)]
		void OnDataFinish();
		[DispId(8)]
		void OnCreateFinish();
		[DispId(9)]
		void OnPlayStateChange([In] int nPlayState);
		[DispId(10)]
		void OnLeaveFullScreen();
	}
	/// <summary>
	/// This interface lets .NET code subscribe with `+=`. `ComEventInterface` routes subscriptions
	/// to the named provider type, which works with the sink class above.
	/// </summary>
	[ComEventInterface(typeof(_IocxPlayerEvents), typeof(_IocxPlayerEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IocxPlayerEvents_Event
	{
		event _IocxPlayerEvents_OnMenuClickEventHandler OnMenuClick;
		event _IocxPlayerEvents_OnDownloadFinishEventHandler OnDownloadFinish;
		event _IocxPlayerEvents_OnSeekFinishEventHandler OnSeekFinish;
		event _IocxPlayerEvents_OnLoadingFinishEventHandler OnLoadingFinish;
		event _IocxPlayerEvents_OnDataFinishEventHandler OnDataFinish;
		event _IocxPlayerEvents_OnCreateFinishEventHandler OnCreateFinish;
		event _IocxPlayerEvents_OnPlayStateChangeEventHandler OnPlayStateChange;
		event _IocxPlayerEvents_OnLeaveFullScreenEventHandler OnLeaveFullScreen;
	}
	/// <summary>
	/// The delegates are marked not visible to COM. They are used only on the .NET side to carry
	/// event arguments from the sink to subscribers.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnMenuClickEventHandler([In] int index);
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnDownloadFinishEventHandler([In, MarshalAs(UnmanagedType.BStr)] string dst);
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnSeekFinishEventHandler();
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnLoadingFinishEventHandler();
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnDataFinishEventHandler();
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnCreateFinishEventHandler();
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnPlayStateChangeEventHandler([In] int nPlayState);
	[ComVisible(false)]
	public delegate void _IocxPlayerEvents_OnLeaveFullScreenEventHandler();
}
