/*
 * Declares the managed bindings to a set of native libraries (fsLib.dll, VistaAudioMixer.dll,
 * RecSystemAudio.dll, fshook.dll, fsAdvEdit.dll, fsOptimize.dll, mp4GetKeyframe.dll,
 * fsVideoConvert.dll, fsFrame.dll), plus small mutable data holders for index entries, zoom
 * positions, quizzes, subtitles and note pauses. Callers reach native code through FsApi's static
 * members. Most are direct externs, but four public wrappers for volume scale and audio mixer
 * calls pick one of two DLLs by testing Global.WinVersion on every call. The data classes expose
 * public fields. Three of them have copy constructors that copy field by field, and QuizInfo's
 * copy builds new answer lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using NoteEditEngine;

namespace SydeTo
{
    /// <summary>
    /// Has no fields of its own, so any state shared between these calls can only be kept inside
    /// the native libraries.
    /// </summary>
    public class FsApi
    {
        /// <summary>
        /// No CharSet is given, so the char[] buffer is marshaled as single-byte ANSI characters;
        /// [In, Out] copies the native writes back into the managed array after the call.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern int CheckAVDevice(IntPtr hwnd, int width, int height, [In, Out] char[] lpBuffer);
        [DllImport("fsLib.dll")]
        public static extern int CloseAVDevice();
        [DllImport("fsLib.dll")]
        public static extern int OpenVolume();
        [DllImport("fsLib.dll")]
        public static extern int CloseVolume();
        [DllImport("fsLib.dll")]
        public static extern int GetAudioVolume();

        [DllImport("fsLib.dll")]
        public static extern int MixerGet(int n);
        /// <summary>
        /// A bool return is marshaled by default as a 4-byte Win32 BOOL, so any nonzero native
        /// result reads as true.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern bool MixerSet(int n, int v);

        /// <summary>
        /// Tests Global.WinVersion on each call rather than caching a choice. For example, a value
        /// of 61 routes to VistaAudioMixer.dll and 51 routes to fsLib.dll.
        /// </summary>
        public static int GetVolumeScale()
        {
            if (Global.WinVersion >= 60)
                return GetVolumeScale_AboveVista();
            else
                return GetVolumeScale_BelowXP();
        }

        /// <summary>
        /// Passes tick through unchanged to whichever DLL the version test selects and returns that
        /// library's BOOL result as is.
        /// </summary>
        public static bool SetVolumeScale(int tick)
        {
            if (Global.WinVersion >= 60)
                return SetVolumeScale_AboveVista(tick);
            else
                return SetVolumeScale_BelowXP(tick);
        }

        /// <summary>
        /// EntryPoint binds these private methods to the exports named GetVolumeScale and
        /// SetVolumeScale, which leaves those names free for the public wrappers above.
        /// </summary>
        [DllImport("fsLib.dll", EntryPoint = "GetVolumeScale")]
        private static extern int GetVolumeScale_BelowXP();
        [DllImport("fsLib.dll", EntryPoint = "SetVolumeScale")]
        private static extern bool SetVolumeScale_BelowXP(int tick);
        /// <summary>
        /// Declared without a CharSet, so the buffer goes across as ANSI characters, unlike the
        /// Unicode declaration of the same export in VistaAudioMixer.dll below.
        /// </summary>
        [DllImport("fsLib.dll", EntryPoint = "CreateAudioMixer")]
        private static extern int CreateAudioMixer_BelowXP([In, Out] char[] lpBuffer);
        [DllImport("fsLib.dll", EntryPoint = "DeleteAudioMixer")]
        private static extern int DeleteAudioMixer_BelowXP();

        /// <summary>
        /// P/Invoke loads a DLL only on the first call that needs it. A missing VistaAudioMixer.dll
        /// therefore surfaces as DllNotFoundException only when the version test actually takes
        /// this branch.
        /// </summary>
        [DllImport("VistaAudioMixer.dll", EntryPoint = "GetVolumeScale")]
        private static extern int GetVolumeScale_AboveVista();
        [DllImport("VistaAudioMixer.dll", EntryPoint = "SetVolumeScale")]
        private static extern bool SetVolumeScale_AboveVista(int tick);
        /// <summary>
        /// CharSet.Unicode marshals the char[] as UTF-16, so each managed char maps to one native
        /// wide character.
        /// </summary>
        [DllImport("VistaAudioMixer.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateAudioMixer")]
        private static extern int CreateAudioMixer_AboveVista([In, Out] char[] lpBuffer);
        [DllImport("VistaAudioMixer.dll", EntryPoint = "DeleteAudioMixer")]
        private static extern int DeleteAudioMixer_AboveVista();

        /// <summary>
        /// The same caller buffer is marshaled as UTF-16 on one branch and as ANSI on the other. In
        /// both cases the marshaler converts the native result back into managed chars, so the
        /// caller reads a char[] either way.
        /// </summary>
        public static int CreateAudioMixer([In, Out] char[] lpBuffer)
        {
            if (Global.WinVersion >= 60)
                return CreateAudioMixer_AboveVista(lpBuffer);
            else
                return CreateAudioMixer_BelowXP(lpBuffer);
        }

        /// <summary>
        /// Re-tests Global.WinVersion instead of remembering which DLL created the mixer. It
        /// reaches the same library as CreateAudioMixer only as long as that value has not changed
        /// in between.
        /// </summary>
        public static int DeleteAudioMixer()
        {
            if (Global.WinVersion >= 60)
                return DeleteAudioMixer_AboveVista();
            else
                return DeleteAudioMixer_BelowXP();
        }

        /// <summary>
        /// The marshaler sizes the native buffer from the StringBuilder's capacity. The caller has
        /// to set that capacity before the call, and nSize passes the size on to the DLL.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        unsafe public static extern int fsQueryVideoDevice(StringBuilder deviceStr, int nSize);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        unsafe public static extern int fsQueryAudioDevice(StringBuilder deviceStr, int nSize);
        /// <summary>
        /// The device name goes in as a UTF-16 string and is not copied back.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int fsSetVideoDevice(string deviceName);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int fsSetAudioDevice(string deviceName);
        /// <summary>
        /// Unlike fsQueryAudioDevice, no size is passed with this buffer, so its length is whatever
        /// the caller allocated.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int fsGetAudioDevice([In, Out] char[] lpBuffer);
        [DllImport("fsLib.dll")]
        public static extern int fsResetAVDevice();

        /// <summary>
        /// Path strings in these declarations are passed as UTF-16 because of CharSet.Unicode.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetFileFormatVersion(string fsPath);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetECTState(string fsPath);

        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int UnECT(string fsPath, string strPassword, string strAuth);

        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetVideoAttribute(string fsFileName);
        /// <summary>
        /// The bool return is read as a 4-byte BOOL, with nonzero meaning true.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern bool ListIndex(string txtFileName, string fsFileName);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetLength(string fileName);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int verifyFsFile(string fileName);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int verifyWholeFsFile(string fileName);
        /// <summary>
        /// Takes an int flag rather than a bool, so the caller passes 0 or nonzero.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern int AddKeyFrame(int bCancelCap);

        [DllImport("fsLib.dll")]
        public static extern int SetVolumeMeter(IntPtr hWnd);

        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int EncoderSetFilename(string projectFileName, string fspFileName, string inteIndexFileName);
        /// <summary>
        /// Plain string parameters are marshaled in one direction only. Despite the Get in the
        /// name, the DLL cannot return new text through these seven arguments.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetExtendDataFromProject(string projectFileName, string fspFileName,
            string csrPicFileName,
            string photoFileName,
            string inteIndexFileName,
            string BGMFileName,
            string ImageFolder
            );
        /// <summary>
        /// Takes the same seven strings in the same order as GetExtendDataFromProject.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int SetExtendDataInProject(string projectFileName, string fspFileName,
            string csrPicFileName,
            string photoFileName,
            string inteIndexFileName,
            string BGMFileName,
            string ImageFolder);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GenerateEmptyProject(string projectFileName);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int IsEmptyProject(string projectFileName);
        /// <summary>
        /// The area is given as four edges, left, top, right and bottom, not as a position plus a
        /// size.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern int SetCaptureArea(int left, int top, int right, int bottom);
        [DllImport("fsLib.dll")]
        public static extern int SetHardAcceleration(int nLevel);
        [DllImport("fsLib.dll")]
        public static extern int SetCaptureFrameRate(int frameRate);

        [DllImport("fsLib.dll")]
        public static extern int EncoderTransparent();
        [DllImport("fsLib.dll")]
        public static extern int EncoderInitDevice();
        [DllImport("fsLib.dll")]
        public static extern int EncoderQueryDevice();
        [DllImport("fsLib.dll")]
        public static extern int EncoderCloseDevice();
        /// <summary>
        /// Both start and stop take a single int that is passed straight to the native encoder.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern int EncoderStart(int time);
        [DllImport("fsLib.dll")]
        public static extern int EncoderStop(int skipTime);
        [DllImport("fsLib.dll")]
        public static extern int EncoderNoop();
        [DllImport("fsLib.dll")]
        public static extern int EncoderState();

        /// <summary>
        /// These declarations return void, so the caller gets no status back from the native side.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern void EnableRecSystemAudio(int bEnable);
        /// <summary>
        /// Comes from a separate DLL, which is loaded only when this method is first called.
        /// </summary>
        [DllImport("RecSystemAudio.dll")]
        public static extern int CanRecordSystemAudio();
        [DllImport("fsLib.dll")]
        public static extern void fsSetVistaMethodCaptureAudio(int bEnable);
        [DllImport("fsLib.dll")]
        public static extern void fsSetAudioSuppressionLevel(int nLevel);

        /// <summary>
        /// Declared without CharSet, so the server and object name strings are marshaled as ANSI.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern void CheckRenewDate(IntPtr hWnd, string strServerName, string strObjectName);
        /// <summary>
        /// All three StringBuilders are marshaled as LPWStr with buffers sized from their capacity.
        /// nVKey is an out parameter the native side fills.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern void GetRenewDateResult([MarshalAs(UnmanagedType.LPWStr)] StringBuilder strRenewDate,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder strVMsg, out int nVKey,
             [MarshalAs(UnmanagedType.LPWStr)] StringBuilder strExpireDate);
        /// <summary>
        /// CharSet.Ansi sizes the buffer from the StringBuilder's capacity, which the caller must
        /// set beforehand because no size argument is passed.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Ansi)]
        public static extern void GetUrlEncodedComputerName(StringBuilder name);

        /// <summary>
        /// The test-audio file name is passed as UTF-16; start and stop report success as a BOOL.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern bool StartTestRecordAudio(string strFileName);
        [DllImport("fsLib.dll")]
        public static extern bool StopTestRecordAudio();
        [DllImport("fsLib.dll")]
        public static extern int GetTestRecordTime();
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern void PlayTestAudio(string strFileName);
        [DllImport("fsLib.dll")]
        public static extern bool StopTestAudio();
        [DllImport("fsLib.dll")]
        public static extern int GetPlayTestTime();

        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int IsSupportedPath(string strFileName);

        /// <summary>
        /// Takes a file name and a current position and returns an int computed by the DLL from
        /// them.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int fsFindNextResChangeIndexPos(string strFileName, int nCurPos);

        /// <summary>
        /// These drawing calls take no handle or window, so they can only act on state the DLL
        /// holds.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern int StartDraw();
        [DllImport("fsLib.dll")]
        public static extern int EndDraw();
        [DllImport("fsLib.dll")]
        public static extern int SetPenAttr(int weight, int color);
        [DllImport("fsLib.dll")]
        public static extern int CreateCanvas();
        [DllImport("fsLib.dll")]
        public static extern int DeleteCanvas();
        [DllImport("fsLib.dll")]
        public static extern int CreateWhiteboard();
        [DllImport("fsLib.dll")]
        public static extern int DeleteWhiteboard();
        [DllImport("fsLib.dll")]
        public static extern int CanvasEnabled();
        [DllImport("fsLib.dll")]
        public static extern int WhiteboardEnabled();

        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetAudioBitrate(string fileName);

        /// <summary>
        /// Width and height are passed by reference for the DLL to write. C# requires both
        /// variables to be assigned before the call.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetKeyframeDim(string fileName, int ts, ref int width, ref int height);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetFileHeaderDim(string fileName, ref int width, ref int height);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int SetFreeTag(string fileName);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetFreeTag(string fileName);
        /// <summary>
        /// nSrcPos is passed by value, and the result comes back only as the return value.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetNextFrameTs(string fsPath, int nSrcPos);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrevFrameTs(string fsPath, int nSrcPos);
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int fsVideoExists(string strFs);
        /// <summary>
        /// Source and destination paths go in as UTF-16 strings.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int removeVideo(string strSrc, string strDst);
        /// <summary>
        /// Takes no path or handle, so it can only report on state the DLL kept from an earlier
        /// call.
        /// </summary>
        [DllImport("fsLib.dll")]
        public static extern int GetRemoveVideoProgress();
        [DllImport("fsLib.dll")]
        public static extern int StopRemoveVideo();
        /// <summary>
        /// Starts from a source and destination path; the finish check and thread close below take
        /// no arguments.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int TryFix(string strSrc, string strDst);
        [DllImport("fsLib.dll")]
        public static extern int IsTryFixFinish();
        [DllImport("fsLib.dll")]
        public static extern void CloseTryFixThread();
        /// <summary>
        /// Adds a begin and end time on the source to the same source/destination pattern as
        /// TryFix.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        public static extern int TryFixBySegment(string strSrc, string strDst, int nSrcBeginTime,int nSrcEndTime);
        [DllImport("fsLib.dll")]
        public static extern int IsTryFixBySegmentFinish();
        [DllImport("fsLib.dll")]
        public static extern void CloseTryFixBySegmentThread();

        /// <summary>
        /// The hook DLL's exports return a 16-bit short rather than an int.
        /// </summary>
        [DllImport("fshook.dll")]
        public static extern short EnableHotKey(int hotkey);
        /// <summary>
        /// The window handle and an int go in by value.
        /// </summary>
        [DllImport("fshook.dll")]
        public static extern short InstallMessageHook(IntPtr hWnd, int exe);
        [DllImport("fshook.dll")]
        public static extern short UnInstallMessageHook();

        /// <summary>
        /// fsAdvEdit interface
        /// </summary>
        [DllImport("fsAdvEdit.dll")]
        public static extern int fsSetAudioBitrate(int nBitrate);
        [DllImport("fsAdvEdit.dll")]
        public static extern int fsGetSavePercent();
        /// <summary>
        /// The ref byte parameters pass the address of a single byte. Passing ref array[0] exposes
        /// the whole array's memory, whose length the DLL learns only from audioSegNum and
        /// nframeSegNum.
        /// </summary>
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        public static extern int fsAdvSave(string tmpFd,
                                          string srcFiles, int nFileNum,
                                          ref byte audioSeg, int audioSegNum,
                                          ref byte frameSeg, int nframeSegNum, int nAudioNoiseSuppressionLevel);

        /// <summary>
        /// The bitrate is an int passed by value, with state read later through
        /// fsGetAudioReEncodeState.
        /// </summary>
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        public static extern int fsAudioReEncode(string strSrcFile, string strDstFile,
                                                int nBitRate);
        [DllImport("fsAdvEdit.dll")]
        public static extern int fsGetAudioReEncodeState();
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        public static extern int fsImportWave(string strSrcFile, string strDstFile, int nMinLength);
        /// <summary>
        /// bAudioOnly is an int, so a flag is passed as 0 or nonzero rather than as a bool.
        /// </summary>
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        public static extern int fsImportWmv(
                string strWmvFile,
                string strFsaFile,
                int bAudioOnly);
        [DllImport("fsAdvEdit.dll")]
        public static extern int GetImportProgress();

        /// <summary>
        /// fsOptimize interface
        /// </summary>
        [DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
        public static extern int GetOptimizeLevel(string src);
        [DllImport("fsOptimize.dll")]
        public static extern int StopOptimize();
        /// <summary>
        /// Source and destination paths go in as UTF-16. Stopping and reading the frame time use
        /// parameterless calls against the DLL's own state.
        /// </summary>
        [DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
        public static extern int Optimize(
           string src,
           string dst);
        [DllImport("fsOptimize.dll")]
        public static extern int OptimizedFrameTime();
        /// <summary>
        /// The cursor and BGM options are int values, with bBGMRepeat passed as 0 or nonzero.
        /// String here is the same type as string.
        /// </summary>
        [DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
        public static extern int Fs2WMV(
                                        String strFsPath,
                                        String strProjFolder,
                                        String strWMVPath,

                                        int nRealCursor,
                                        int nCursorYellowBG,
                                        int nCursorRedBorder,
                                        String strBGMFile,
                                        int nBGMVolume,
                                        int nBGMBitrate,
                                        int bBGMRepeat
            
            );
        [DllImport("fsOptimize.dll")]
        public static extern int Fs2WMVTime();
        [DllImport("fsOptimize.dll")]
        public static extern int StopFs2WMV();
        /// <summary>
        /// Takes just two paths, without the cursor and BGM options of Fs2WMV.
        /// </summary>
        [DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
        public static extern int FsVideo2WMV(string strFsPath, string strWMVPath);
        [DllImport("fsOptimize.dll")]
        public static extern int FsVideo2WMVTime();
        [DllImport("fsOptimize.dll")]
        public static extern int StopFsVideo2WMV();

        /// <summary>
        /// nWidth, nHeight and nPro are passed by reference, so the DLL can read and overwrite the
        /// caller's variables. Int32 nFreeTag is the same type as int.
        /// </summary>
        [DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
        public static extern int fs2mp4(string strFileName,
                                String strProjFolder,
                                String strDstFileName,
                                String strExecPath,

                                ref int nWidth,
                                ref int nHeight,
                                ref int nPro,

                                Int32 nFreeTag,
                                int nRealCursor,
                                int nCursorYellowBG,
                                int nCursorRedBorder,
                                String strBGMFile,
                                int nBGMVolume,
                                int nBGMBitrate,
                                int bBGMRepeat,
                                int nQPMin, int nQPMax, int nEndTime);
        /// <summary>
        /// These two take no arguments and so refer to the conversion the DLL is already running.
        /// </summary>
        [DllImport("fsOptimize.dll")]
        public static extern int getFs2mp4Status();
        [DllImport("fsOptimize.dll")]
        public static extern int stopFs2mp4();

        [DllImport("fsOptimize.dll", CharSet = CharSet.Unicode)]
        public static extern void SetLanguageInFsOptimize(string strLanguage);

        /// <summary>
        /// Both file paths are passed as UTF-16 strings.
        /// </summary>
        [DllImport("mp4GetKeyframe.dll", CharSet = CharSet.Unicode)]
        public static extern int mp4GetKeyframeW(string strMp4File, string strKeyTxtFile);

        /// <summary>
        /// Width, height and duration are plain ints passed by value along with three path strings.
        /// </summary>
        [DllImport("fsVideoConvert.dll", CharSet = CharSet.Unicode)]
        public static extern int fsImportVideo(string strVideoPath, string strExePath, string fileName, int nWidth, int nHeight, int nDuration);
        [DllImport("fsVideoConvert.dll")]
        public static extern int GetImportVideoProgress();
        /// <summary>
        /// The two source paths and the destination path are UTF-16 strings, and the bitrate is an
        /// int.
        /// </summary>
        [DllImport("fsVideoConvert.dll", CharSet = CharSet.Unicode)]
        public static extern int fsMergeAVFile(
                                string wszFsvPath,
                                string wszFsaPath,
                                string wszFsPath,
                                int    nAudioBitrate);
        [DllImport("fsVideoConvert.dll")]
        public static extern int GetMergeAVProgress();

        /// <summary>
        /// Returns an opaque IntPtr that the three calls below take as their first argument.
        /// Managed code never dereferences it.
        /// </summary>
        [DllImport("fsFrame.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFsFrame(string strFsPath, int nThumbWidth, int nThumbHeight, string strNotReadyText);
        /// <summary>
        /// The int[] is blittable and is passed as a pointer to its first element, with no copy
        /// back. nCount tells the DLL how many entries to read.
        /// </summary>
        [DllImport("fsFrame.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FsFrameSetTime(IntPtr pFsFrame, int[] nTimestamps, int nCount);
        /// <summary>
        /// hdc is a raw device-context handle passed through to the DLL unchanged.
        /// </summary>
        [DllImport("fsFrame.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FsFrameGetFrame(IntPtr pFsFrame, IntPtr hdc, int nTimestamp);
        [DllImport("fsFrame.dll")]
        public static extern IntPtr FsFrameCancel(IntPtr pFsFrame);

    }

    /// <summary>
    /// A plain holder with public fields. Pos is an int while PosEnd, Length and Size are kept as
    /// strings.
    /// </summary>
    public class FspIndex
    {
        public string Title = "";
        public int Pos;
        public string RecDate = "";
        public string PosEnd = "";
        public string Length = "";
        public string Url = "";
        public string Size = "";
        /// <summary>
        /// Starts false in both constructors, because neither constructor sets it.
        /// </summary>
        public bool Selected = false;
        /// <summary>
        /// Leaves every field at its initializer: empty strings, Pos 0 and Selected false.
        /// </summary>
        public FspIndex()
        {
        }
        /// <summary>
        /// The optional parameters default to empty strings, so the fields are never null unless a
        /// caller passes null explicitly.
        /// </summary>
        public FspIndex(string _title, int _pos, string _recDate, string _url = "", string _size = "")
        {
            Title = _title;
            Pos = _pos;
            RecDate = _recDate;
            Url = _url;
            Size = _size;
        }
    }

    public class ZoomPosInfo
    {
        /// <summary>
        /// Used only by the parameterless constructor. A copy takes the source's duration instead
        /// of this one.
        /// </summary>
        private const int DEFAULT_ZOOM_DURATION = 700;

        public int nTime;
        public Rectangle rcZoomPos;
        public int nStartZoomDuration;

        /// <summary>
        /// nTime stays 0 and rcZoomPos stays an empty Rectangle; only the duration gets a
        /// non-default value.
        /// </summary>
        public ZoomPosInfo()
        {
            nStartZoomDuration = DEFAULT_ZOOM_DURATION;
        }

        /// <summary>
        /// Rectangle is a struct, so this assignment copies the value, and later changes to either
        /// instance's rectangle do not affect the other. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public ZoomPosInfo(ZoomPosInfo previousZoomPos)
        {
            nTime = previousZoomPos.nTime;
            rcZoomPos = previousZoomPos.rcZoomPos;
            nStartZoomDuration = previousZoomPos.nStartZoomDuration;
        }
    }

    public class QuizInfo
    {
        public QuizType m_qtQuizType;
        public int m_nQuizTime;
        /// <summary>
        /// A new quiz starts multi-line, with both custom position coordinates at 0.5.
        /// </summary>
        public bool m_bMultiLine = true;
        public bool m_bCanPass;
        public string m_strQuizTitle = "";
        public string m_strQuizComment = "";
        public List<string> m_listStrAnswer = new List<string>();
        /// <summary>
        /// Holds the indices that GetAnswerString prints plus one, so a stored 0 appears as 1.
        /// </summary>
        public List<int> m_listAnswer = new List<int>();
        public bool m_bCustomPos;
        public float m_fCustomPosX = 0.5f;
        public float m_fCustomPosY = 0.5f;
        public int m_nQuizDirection;

        /// <summary>
        /// Sets only the time. m_qtQuizType stays at its enum's zero value, and the lists start
        /// empty.
        /// </summary>
        public QuizInfo(int nQuizTime)
        {
            m_nQuizTime = nQuizTime;
        }

        /// <summary>
        /// Strings are immutable and can be shared, but the two lists are rebuilt element by
        /// element. Editing the copy's answers therefore leaves the source unchanged.
        /// </summary>
        public QuizInfo(QuizInfo quizInfo)
        {
            m_qtQuizType = quizInfo.m_qtQuizType;
            m_nQuizTime = quizInfo.m_nQuizTime;
            m_bMultiLine = quizInfo.m_bMultiLine;
            m_bCanPass = quizInfo.m_bCanPass;
            m_strQuizTitle = quizInfo.m_strQuizTitle;
            m_strQuizComment = quizInfo.m_strQuizComment;
            foreach (string strAnswer in quizInfo.m_listStrAnswer)
            {
                m_listStrAnswer.Add(strAnswer);
            }
            foreach (int answer in quizInfo.m_listAnswer)
            {
                m_listAnswer.Add(answer);
            }
            m_bCustomPos = quizInfo.m_bCustomPos;
            m_fCustomPosX = quizInfo.m_fCustomPosX;
            m_fCustomPosY = quizInfo.m_fCustomPosY;
            m_nQuizDirection = quizInfo.m_nQuizDirection;
        }

        /// <summary>
        /// Get the answer as a fixed string format
        /// </summary>
        public string GetAnswerString()
        {
            // Builds a comma-separated, one-based list in stored order, with no sorting or removal
            // of duplicates. For example, [0, 2] gives "1,3" and [2, 2] gives "3,3".
            string strResult = "";
            foreach(int nAnswerIndex in m_listAnswer)
            {
                // A comma is added only once text exists, so there is no leading comma; an empty
                // list returns "".
                if (strResult != "")
                    strResult += ",";
                strResult += (nAnswerIndex + 1).ToString();
            }
            return strResult;
        }

        /// <summary>
        /// Replaces only Environment.NewLine, which is "\r\n" on Windows, so a lone "\n" is left as
        /// it is. For example, "A\r\nB" becomes "A&lt;br /&gt;B". Other characters pass through
        /// unescaped, and a null input throws.
        /// </summary>
        private string GetCombineString(String strText)
        {
            return strText.Replace(Environment.NewLine, "<br />");
        }

        /// <summary>
        /// Title and comment differ only in which field they pass through GetCombineString.
        /// </summary>
        public string GetTitle()
        {
            return GetCombineString(m_strQuizTitle);
        }

        public string GetComment()
        {
            return GetCombineString(m_strQuizComment);
        }
    }

    /// <summary>
    /// A plain holder for a text span with begin, end and draw-end times.
    /// </summary>
    public class SubTitleInfo
    {
        public int m_nBeginTime;
        public int m_nEndTime;
        public string m_strText;
        public int m_nDrawEndTime;

        /// <summary>
        /// Both end times start at -1 while the begin time starts at 0. A fresh instance therefore
        /// has its ends before its begin, and m_strText stays null.
        /// </summary>
        public SubTitleInfo()
        {
            m_nEndTime = -1;
            m_nDrawEndTime = -1;
        }

        /// <summary>
        /// Copies every field one for one, keeping a -1 end time if the source still has it. A null
        /// argument throws.
        /// </summary>
        public SubTitleInfo(SubTitleInfo subtitleInfo)
        {
            m_nBeginTime = subtitleInfo.m_nBeginTime;
            m_nEndTime = subtitleInfo.m_nEndTime;
            m_strText = subtitleInfo.m_strText;
            m_nDrawEndTime = subtitleInfo.m_nDrawEndTime;
        }
    }
    /// <summary>
    /// Has no copy constructor, so copies of it are made by reference.
    /// </summary>
    public class NotePauseVideoInfo
    {
        public int m_nBeginTime;
        public int m_nEndTime;
        public bool m_bPauseVideo;
        /// <summary>
        /// Sets explicitly the same values the fields would already have by default.
        /// </summary>
        public NotePauseVideoInfo()
        {
            m_nBeginTime = 0;
            m_nEndTime = 0;
            m_bPauseVideo = false;
        }
    }
}
