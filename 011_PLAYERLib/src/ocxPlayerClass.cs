/*
 * Lets .NET code drive a COM media-player control through runtime-callable interop. The ocxPlayer
 * interface merges the callable members of IocxPlayer with the event surface of
 * _IocxPlayerEvents_Event, and its CoClass attribute ties it to ocxPlayerClass. ocxPlayerClass is
 * a ComImport class whose members are all extern and have no body. The runtime forwards each call
 * to the underlying COM object by dispatch ID and marshals strings as BSTRs. Event subscriptions
 * are wired to the COM source interface named in ComSourceInterfaces.
 */
namespace PLAYERLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because of CoClass, writing new ocxPlayer() in C# creates an ocxPlayerClass, so callers can
    /// code against the interface alone. TypeLibType value 2 is the TypeLibTypeFlags.FCanCreate
    /// flag.
    /// </summary>
    [CoClass(typeof(ocxPlayerClass)), Guid("FED6E3A7-106E-48F1-95F9-44542B19E33E"), TypeLibType((short) 2)]
    public interface ocxPlayer : IocxPlayer, _IocxPlayerEvents_Event
    {
    }

    /// <summary>
    /// ClassInterface value 0 is ClassInterfaceType.None, so no class interface is generated and
    /// members are reached through the listed interfaces. ComImport makes the runtime create the
    /// object through COM, using this Guid as the class ID. The ComSourceInterfaces string is a
    /// double-null-terminated list naming the event interface that the events at the end of the
    /// class attach to.
    /// </summary>
    [ClassInterface((short) 0), TypeLibType((short) 2), Guid("C57CD033-C092-4B50-BBC9-69E4629411E3"), ComSourceInterfaces("PLAYERLib._IocxPlayerEvents\0\0"), ComImport]
    public class ocxPlayerClass : IocxPlayer, ocxPlayer, _IocxPlayerEvents_Event
    {
        /// <summary>
        /// Each DispId must equal the ID in the COM type library, since late-bound callers and
        /// event plumbing locate members by that number rather than by name. The string accessors
        /// convert between .NET strings and BSTRs in both directions.
        /// </summary>
        [DispId(1)]
        public virtual extern string Cursor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        public virtual extern string FileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime marks a method with no IL body, so the CLR
        /// supplies the call into the COM object; the same pairing is used on every method below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void SetFile([In, MarshalAs(UnmanagedType.BStr)] string szFilename);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void Stop();
        [DispId(5)]
        public virtual extern int DecodedFrameTime { get; }
        [DispId(6)]
        public virtual extern int DownloadProgress { get; }
        [DispId(7)]
        public virtual extern int ShowCursor { get; set; }
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        public virtual extern string GetVersion();
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitPlayer();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResizeTo([In] int nWidth, [In] int nHeight);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableStatus();
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DisableStatus();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void SetStatus([MarshalAs(UnmanagedType.BStr)] string szMessage);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnterFullScreen();
        /// <summary>
        /// 0x10 is 16, so the hex and decimal DispIds form one numbering sequence; only the
        /// spelling differs.
        /// </summary>
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void LeaveFullScreen();
        [DispId(17)]
        public virtual extern int LoadingPercent { get; }
        /// <summary>
        /// bEnable is a plain int rather than a marshalled bool, so the caller passes an integer
        /// flag and no bool conversion takes place.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableLoadingStatus([In] int bEnable);
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DownloadFile([In, MarshalAs(UnmanagedType.BStr)] string szURI);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void LoadCursorFile([In, MarshalAs(UnmanagedType.BStr)] string szURI);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
        public virtual extern void Play();
        /// <summary>
        /// The position is a 32-bit int, and GetPos and GetDuration below also return int, so
        /// values beyond Int32.MaxValue cannot cross this boundary.
        /// </summary>
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPos([In] int lTimestamp);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18)]
        public virtual extern int GetPos();
        [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetDuration();

        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Pause();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1c)]
        public virtual extern void Resume();
        /// <summary>
        /// Volume is unsigned 16-bit, so only values from 0 to 65535 can be assigned. Noise is
        /// signed 16-bit, from -32768 to 32767.
        /// </summary>
        [DispId(29)]
        public virtual extern ushort Volume { get; set; }
        [DispId(30)]
        public virtual extern short Noise { get; set; }
        [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int VideoExist();
        /// <summary>
        /// All four arguments go by value as 32-bit ints, so no marshalling attributes are needed
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        public virtual extern void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x21)]
        public virtual extern int GotoNextFrame();
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GotoPrevFrame();

        /// <summary>
        /// These flags are typed int rather than bool, so any integer is accepted on set; the
        /// meaning of each value is defined by the control.
        /// </summary>
        [DispId(35)]
        public virtual extern int AutoStart { get; set; }
        [DispId(36)]
        public virtual extern int PlayState { get; }
        [DispId(37)]
        public virtual extern int FullScreen { get; }
        [DispId(38)]
        public virtual extern int isReady { get; }
        [DispId(39)]
        public virtual extern int ShowMenu { get; set; }
        /// <summary>
        /// SRC is exchanged as a BSTR in both directions, like Cursor and FileName.
        /// </summary>
        [DispId(40)]
        public virtual extern string SRC { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(41)]
        public virtual extern int uiMode { get; set; }
        [DispId(42)]
        public virtual extern int ByteRange { get; set; }
        [DispId(43)]
        public virtual extern int Speed { get; set; }
        [DispId(44)]
        public virtual extern int RealCursor { get; set; }

        /// <summary>
        /// Each ref byte passes only the address of one byte. To hand over a buffer, the caller
        /// passes ref to the first element of a byte array, for example ref seg[0]. That element is
        /// pinned only for the duration of the call, and the separate count arguments travel beside
        /// each address.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        public virtual extern void SetPlayList([In, MarshalAs(UnmanagedType.BStr)] string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum);
        [DispId(0x2e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RefreshPlayList();
        [DispId(0x2f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetFspFile([In, MarshalAs(UnmanagedType.BStr)] string szFspFilename);
        [DispId(0x30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetAutoVideoWindow(int bEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(49)]
        public virtual extern void SetLanguage([In, MarshalAs(UnmanagedType.BStr)] string szLanguage);
        /// <summary>
        /// The volume, bitrate and repeat values are plain ints passed by value; bRepeat is an
        /// integer flag, not a marshalled bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        public virtual extern void SetBGMFile([In, MarshalAs(UnmanagedType.BStr)] string szBGMFilename, int nVolume, int nBitrate, int bRepeat);
        /// <summary>
        /// hdc is a raw device-context handle passed through unchanged, and the caller keeps
        /// ownership. If it comes from Graphics.GetHdc, it must be released with ReleaseHdc after
        /// this call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(51)]
        public virtual extern void DrawCurFrame(IntPtr hdc);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(52)]
        public virtual extern void DrawCurCursor(IntPtr hdc);
        /// <summary>
        /// The four results come back through out parameters, which the runtime copies into the
        /// caller's variables once the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(53)]
        public virtual extern void GetFsPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight);
        /// <summary>
        /// This overload returns two more out values, pnSrcWidth and pnSrcHeight, in addition to
        /// the four returned by GetFsPosition.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(54)]
        public virtual extern void GetFsSrcPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight, out int pnSrcWidth, out int pnSrcHeight);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(55)]
        public virtual extern void SetNoteBuffer([In, MarshalAs(UnmanagedType.BStr)] string szBuffer);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(56)]
        public virtual extern void SetZoomBuffer([In, MarshalAs(UnmanagedType.BStr)] string szBuffer);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(57)]
        public virtual extern void SetAudioNoiseSuppressionLevel(int nLevel);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(58)]
        public virtual extern void DrawCurCursorEvent(IntPtr hdc);
        /// <summary>
        /// Like the other int flags, these take any integer, and the COM object interprets the
        /// value.
        /// </summary>
        [DispId(59)]
        public virtual extern int CursorYellowBG { get; set; }
        [DispId(60)]
        public virtual extern int CursorRedBorder { get; set; }
        /// <summary>
        /// These extern events are served by the interop runtime. Adding the first handler connects
        /// a sink to the COM connection point for the source interface, and removing handlers
        /// disconnects it. The delegate types fix each event's parameters.
        /// </summary>
        public virtual extern event _IocxPlayerEvents_OnMenuClickEventHandler OnMenuClick;
        public virtual extern event _IocxPlayerEvents_OnDownloadFinishEventHandler OnDownloadFinish;
        public virtual extern event _IocxPlayerEvents_OnSeekFinishEventHandler OnSeekFinish;
        public virtual extern event _IocxPlayerEvents_OnLoadingFinishEventHandler OnLoadingFinish;
        public virtual extern event _IocxPlayerEvents_OnDataFinishEventHandler OnDataFinish;
        public virtual extern event _IocxPlayerEvents_OnCreateFinishEventHandler OnCreateFinish;
        public virtual extern event _IocxPlayerEvents_OnPlayStateChangeEventHandler OnPlayStateChange;
        public virtual extern event _IocxPlayerEvents_OnLeaveFullScreenEventHandler OnLeaveFullScreen;
    }
}
