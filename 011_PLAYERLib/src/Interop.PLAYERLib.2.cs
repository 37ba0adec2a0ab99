namespace PLAYERLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// CoClass lets callers write new ocxPlayer() and have the CLR instantiate ocxPlayerClass.
    /// </summary>
    [CoClass(typeof(ocxPlayerClass)), Guid("FED6E3A7-106E-48F1-95F9-44542B19E33E"), TypeLibType((short) 2)]
    public interface ocxPlayer : IocxPlayer, _IocxPlayerEvents_Event
    {
    }

    /// <summary>
    /// Runtime-callable wrapper for the COM control; ComImport means the CLR creates the object
    /// from the class Guid and every extern member forwards to it, so signatures and DispIds must
    /// match the type library exactly.
    /// </summary>
    [ClassInterface((short) 0), TypeLibType((short) 2), Guid("C57CD033-C092-4B50-BBC9-69E4629411E3"), ComSourceInterfaces("PLAYERLib._IocxPlayerEvents\0\0"), ComImport]
    public class ocxPlayerClass : IocxPlayer, ocxPlayer, _IocxPlayerEvents_Event
    {
        /// <summary>
        /// DispId values are fixed by the control's type library; callers binding late use them, so
        /// renumbering or reordering members breaks dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void SetFile([In, MarshalAs(UnmanagedType.BStr)] string szFilename);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void Stop();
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
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void LeaveFullScreen();
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableLoadingStatus([In] int bEnable);
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DownloadFile([In, MarshalAs(UnmanagedType.BStr)] string szURI);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void LoadCursorFile([In, MarshalAs(UnmanagedType.BStr)] string szURI);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
        public virtual extern void Play();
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
        /// Returns an int flag rather than bool because the COM signature uses an integer; test
        /// against zero.
        /// </summary>
        [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int VideoExist();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        public virtual extern void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x21)]
        public virtual extern int GotoNextFrame();
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GotoPrevFrame();

        /// <summary>
        /// The two ref byte parameters pass the address of the first element of a caller-owned
        /// buffer; the native side reads audioSegNum and frameSegNum segments from there, so pass
        /// element zero of an array large enough for those counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        public virtual extern void SetPlayList([In, MarshalAs(UnmanagedType.BStr)] string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum);
        [DispId(0x2e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RefreshPlayList();
        [DispId(0x2f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetFspFile([In, MarshalAs(UnmanagedType.BStr)] string szFspFilename);
        /// <summary>
        /// Same int-as-BOOL convention as EnableLoadingStatus.
        /// </summary>
        [DispId(0x30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetAutoVideoWindow(int bEnable);
    }
}
