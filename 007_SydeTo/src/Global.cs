/*
 * Holds the recorder's process-wide state and helpers as static members: monitor and capture
 * geometry, project paths, the loaded ProjectFsp, and hotkey delegates that forms assign. A
 * recording normally goes through four steps. InitProjectFolder prepares the project folder and
 * the files embedded in the single project file. InitEncoder and CheckSystemEnv pick a monitor and
 * compute the Cap* capture rectangle. StartHook subclasses a window so native hook messages reach
 * MyWindowProc. StartEncoder and later StopEncoder drive the native FsApi encoder. While
 * recording, a timer posts a private message that MyWindowProc turns into status checks on that
 * window's thread. File, registry, device and DPI helpers support these steps, and many of them
 * show their own message box before returning false.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Application = System.Windows.Forms.Application;

namespace SydeTo
{
    /// <summary>
    /// Every member is static, so each value here is shared by all forms and calls in the process;
    /// a value left by one recording is still there when the next one starts.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Markers passed as dwData to EnumDisplayMonitors. MonitorEnumProc compares against
        /// COUNT_MONITOR to decide whether it only counts monitors or fills monitorRect and
        /// monitorName.
        /// </summary>
        public static IntPtr GET_MONITOR_INFO = IntPtr.Zero;
        public static IntPtr COUNT_MONITOR = new IntPtr(1);
        public static IntPtr GET_PRIMARY_MONITOR = IntPtr.Zero;
        public static int nMonitors = 0;
        public static int nPrimaryMonitorIndex = 0;
        /// <summary>
        /// -1 means no monitor has been chosen. CheckSystemEnv replaces any index outside
        /// 0..nMonitors-1 with the primary monitor's index before using it.
        /// </summary>
        public static int nSelectedMonitorIndex = -1;
        /// <summary>
        /// Set by MonitorEnumProc to the monitor whose device name equals Fsp.ScreenName.
        /// GetAllMonitorInfo resets it to -1 first, so -1 means the project's saved monitor was not
        /// found and CheckSystemEnv asks the user to choose.
        /// </summary>
        public static int nOldMonitorIndex = 0;
        /// <summary>
        /// Sized by MAX_MONITOR_NUM (6); MonitorEnumProc stops enumeration before writing a seventh
        /// entry.
        /// </summary>
        public static RECT[] monitorRect = new RECT[MAX_MONITOR_NUM];
        public static string[] monitorName = new string[MAX_MONITOR_NUM];

        /// <summary>
        /// Set by MyWindowProc just before F12Stop when a suspend, session end or shutdown message
        /// stops an active recording.
        /// </summary>
        public static bool bFastStopRecording = false;
        /// <summary>
        /// Computed once during type initialization as major*10+minor, for example 100 for 10.0 and
        /// 63 for 6.3, and compared against the WIN_*_VERSION constants below.
        /// </summary>
        public static int WinVersion = GetWinVersion();

        /// <summary>
        /// Read from the 32-bit view of HKLM even when the process is 64-bit. default.fsp,
        /// template, encfiles, res and reg.bin are all located by appending to this path.
        /// </summary>
        public static string AppPath = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SymeRex\\DalvoTro", "Install_Dir");

        /// <summary>
        /// Filled by SydeToInit: the roaming application data folder with \SydeTo appended, or the
        /// Temp folder plus \SydeTo if that folder is missing.
        /// </summary>
        public static string MyAppData = "";

        public static bool EnableRecVistaAudio = false;        //for Vista's background audio bug

        /// <summary>
        /// Compared against "PPT" throughout. That value switches capture sizing, mask forms,
        /// registry token names, stop timing and hook options to the presentation path; any other
        /// value takes the screen path.
        /// </summary>
        public static string Recorder;
        public static string Caller = "";
        public const string PRODUCT_NAME = "DalvoTro";
        public const int PRODUCT_MAJOR_VERSION = 9;
        public const int PRODUCT_MINOR_VERSION = 0;
        public static string MsgTitle = PRODUCT_NAME;

        public const string OLD_PROJECT_FILE_EXTENSION = "fsp";
        public const string DOT_OLD_PROJECT_FILE_EXTENSION = ".fsp";
        public const string PROJECT_FILE_EXTENSION = "ecm";
        public const string DOT_PROJECT_FILE_EXTENSION = ".ecm";
        public const string RECORD_TMP_FOLDER = "._tmp";
        /// <summary>
        /// Appended directly to SingleProjectFile, not joined as a subfolder. For C:\p\a.ecm the
        /// file is C:\p\a.ecm._tmp\media.rec.tmp, and RECORD_TMP_FOLDER gives C:\p\a.ecm._tmp.
        /// StartEncoder writes it, StopEncoder deletes it on success, and InitProjectFolder treats
        /// its presence as an interrupted recording.
        /// </summary>
        public const string RECORD_TMP_FILE_NAME = "._tmp\\media.rec.tmp";

        public static bool IsExpired = false;

        /// <summary>
        /// Not cached: each read calls Register.CheckRegMp4 again.
        /// </summary>
        public static bool RegMp4
        {
            get { return Register.CheckRegMp4(); }
        }

        public static int VKey;
        public static bool IsRecording = false;
        public static bool DoEncoding = false;
        public static bool bRecordingWithSilent = false;

        /// <summary>
        /// Last level received in message 1143 by MyWindowProc; LowVolDetect compares it with 5.
        /// </summary>
        public static int RecVol;
        /// <summary>
        /// Count of consecutive low-volume checks kept by LowVolDetect; StopEncoder resets it to 0.
        /// </summary>
        public static short LVDTimes = 0;
        public static frmVolMsg frmVolMsgObj = null;

        /// <summary>
        /// Used only as an aspect ratio by CalCapSizeForPPT and must be non-zero before it runs,
        /// because both values are divisors there.
        /// </summary>
        public static int PresWidth;
        public static int PresHeight;

        public const double DEFAULT_QUALITY_BITRATE_FACTOR = 0.00153;
        public const int MAX_EXPORT_MP4_SIZE = 1932735283;

        public const int DEFAULT_DPI_X = 96;        //standard display size
        public const int DEFAULT_DPI_Y = 96;        //standard display size

        /// <summary>
        /// Size of the recording monitor as returned by GetScrnRect, which on 8.1 and later is in
        /// physical pixels.
        /// </summary>
        public static int ScreenWidth;              //screen resolution
        public static int ScreenHeight;

        /// <summary>
        /// Capture rectangle that StartEncoder passes to FsApi.SetCaptureArea. CheckSystemEnv fills
        /// it; Right and Bottom are inclusive, so CapRight = CapLeft + CapWidth - 1.
        /// </summary>
        public static int CapWidth;
        public static int CapHeight;
        public static int CapLeft;
        public static int CapTop;
        public static int CapRight;
        public static int CapBottom;

        public const int WIN_10_VERSION = 100;
        public const int WIN_8POINT1_VERSION = 63;
        public const int WIN_8_VERSION = 62;
        public const int WIN_7_VERSION = 61;
        public const int WIN_VISTA_VERSION = 60;
        public const int WIN_XP_VERSION = 51;
        public const int WIN_2000_VERSION = 50;

        /// <summary>
        /// Single-member enums whose only value equals WIN_VISTA_VERSION (60).
        /// </summary>
        public enum enumOsVer { enumWinVista = WIN_VISTA_VERSION }
        public enum nWindowsVer { WIN_VISTA = WIN_VISTA_VERSION }

        public static ScreenInfo ScrnInfo;

        /// <summary>
        /// Two mask forms that cover the screen outside the slide area in PPT recordings. The
        /// static constructor creates them so Visible can be read at any time, and CheckSystemEnv
        /// replaces them with new ones before positioning.
        /// </summary>
        public static frmMask[] frmMaskObj = new frmMask[2];

        /// <summary>
        /// CheckSystemEnv treats every value other than FullScreen and its aliases as region mode,
        /// which uses RecRgnLeft/Top/Width/Height.
        /// </summary>
        public static RecMode RecAreaMode;
        public static int RecRgnLeft = 0;
        public static int RecRgnTop = 0;
        public static int RecRgnWidth = 0;
        public static int RecRgnHeight = 0;

        public const int PACKET_LEN = 64;

        public const int PS_STOP = 0;
        public const int PS_PLAY = 1;
        public const int PS_PAUSE = 2;
        public const int PS_END_OF_STREAM = 3;
        public const int PS_UNKNOWN = 99;

        /// <summary>
        /// FindMaxSupportRes ignores display modes with more pixels than
        /// MAX_FS_WIDTH*MAX_FS_HEIGHT, which is 10,485,760.
        /// </summary>
        public const int MAX_FS_WIDTH = 4096;
        public const int MAX_FS_HEIGHT = 2560;
        public const int NOTIFY_CHANGE_RES_FS_WIDTH = 1920;
        public const int NOTIFY_CHANGE_RES_FS_HEIGHT = 1080;
        public const int MAX_E7_FS_WIDTH = 1920;
        public const int MAX_E7_FS_HEIGHT = 1080;

        public const int MONITORINFOF_PRIMARY = 1;
        public const int MAX_MONITOR_NUM = 6;

        public const int FreeSydeTo = 0;

        public static string SingleProjectFile;
        public static string SingleProjectFolder;
        public static string ProjectFolder;
        public static string ProjectName;
        public static int TopicSN = 0;
        /// <summary>
        /// The loaded project settings and index list used by most methods below. InitProjectFolder
        /// loads it, and StartEncoder, CopyTemplate and FspSaveInSingleProj save it.
        /// </summary>
        public static ProjectFsp Fsp = new ProjectFsp();

        public delegate void ExeBeforeEncodeStart();

        /// <summary>
        /// Kept in a static field because the native window procedure installed by FSubClass holds
        /// only a function pointer. A delegate the garbage collector could reclaim would leave that
        /// pointer dangling for later messages.
        /// </summary>
        public static WndProcDelegate pMyWindowProc = new WndProcDelegate(MyWindowProc);
        /// <summary>
        /// Original window procedure returned by SetWindowLong in FSubClass. MyWindowProc forwards
        /// unhandled messages to it, and PUnSubClass puts it back.
        /// </summary>
        public static IntPtr SrcWndProc = IntPtr.Zero;
        /// <summary>
        /// Target of the PostMessage calls made by the status timer and by the power and session
        /// handlers. FSubClass sets it and PUnSubClass clears it to zero.
        /// </summary>
        private static IntPtr hWndSrcWindow = IntPtr.Zero;

        /// <summary>
        /// Start out pointing at a no-op method, so invoking them before a form assigns a real
        /// handler does nothing.
        /// </summary>
        public static HotkeyAction F12Stop = new HotkeyAction(HotkeyActionEmpty);
        public static HotkeyAction F12Start = new HotkeyAction(HotkeyActionEmpty);
        public static HotkeyAction F8SwitchPenColor = new HotkeyAction(HotkeyActionEmpty);
        public static HotkeyAction LMB_Drawing = new HotkeyAction(HotkeyActionEmpty);

        /// <summary>
        /// Assigned by forms. MyWindowProc calls SendPenOp and SetMainBarVol, and StartEncoder
        /// calls IsSlideShowRunning for PPT recordings.
        /// </summary>
        public static SendPenOperationMessage SendPenOp = null;
        public static SetVolumeAction SetMainBarVol = null;
        public static JudgingDelegate IsSlideShowRunning = null;
        /// <summary>
        /// Reentrancy flag for MyWindowProc's F12 and shutdown handling: while one start or stop is
        /// running, another such message is ignored.
        /// </summary>
        public static bool DoF12Run = false;
        /// <summary>
        /// True only after StartHook has installed the hook and subclassed the window; StopHook
        /// checks it so a second unhook call is skipped.
        /// </summary>
        public static bool DoHook = false;
        public static bool IsPowerPointEvent = false;
        public static IntPtr hRecMonitor;

        /// <summary>
        /// Private window messages. UWM_CHECK_STATUS comes from the 3-second timer and
        /// UWM_SHUTDOWN_STOPRECORD from the suspend and session-ending handlers; MyWindowProc
        /// handles both.
        /// </summary>
        private const uint UWM_CHECK_STATUS = 1145;
        private const uint UWM_SHUTDOWN_STOPRECORD = 1146;

        /// <summary>
        /// Created once by StartEncoder and reused by later recordings; StopEncoder disables it and
        /// drops the reference.
        /// </summary>
        private static System.Timers.Timer m_SendNoopTimer = null;

        public static bool gHasLogin = false;
        public static bool gEncPassword = true;

        /// <summary>
        /// MyWindowProc handles it the same way as UWM_SHUTDOWN_STOPRECORD.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;
        public const int WM_COPYDATA = WinApi.WM_COPYDATA;

        public static bool bManualApplyRes = false;
        public static bool bExitProgram = false;

        /// <summary>
        /// Creates both masks up front so InitEncoder and StopEncoder can read Visible without
        /// testing for null.
        /// </summary>
        static Global()
        {
            frmMaskObj[0] = new frmMask();
            frmMaskObj[1] = new frmMask();
        }

        /// <summary>
        /// Tries RtlGetVersion first. If that call throws, VerifyVersionInfo tests for 6.3 or newer
        /// and returns 63 on success, and only otherwise falls back to GetVersionEx. Every path
        /// encodes the version as major*10+minor, so 6.1 gives 61.
        /// </summary>
        public static int GetWinVersion()
        {
            try
            {
                var osviW = new OSVersionInfoW();
                osviW.dwOSVersionInfoSize = Marshal.SizeOf(osviW);
                WinApi.RtlGetVersion(osviW);

                return (int)(osviW.dwMajorVersion * 10 + (int)osviW.dwMinorVersion);
            }
            catch (Exception)
            {
            }

            OSVERSIONINFOEX osvi_ex;
            osvi_ex = new OSVERSIONINFOEX();
            osvi_ex.dwOSVersionInfoSize = Marshal.SizeOf(osvi_ex);
            // Major and minor are both tested as greater-or-equal against 6.3, so any newer system
            // also returns WIN_8POINT1_VERSION on this path.
            osvi_ex.dwMajorVersion = 6;
            osvi_ex.dwMinorVersion = 3;

            UInt64 conditionMask = 0;
            conditionMask = WinApi.VerSetConditionMask(conditionMask, WinApi.VER_MINORVERSION, WinApi.VER_GREATER_EQUAL);
            conditionMask = WinApi.VerSetConditionMask(conditionMask, WinApi.VER_MAJORVERSION, WinApi.VER_GREATER_EQUAL);

            Boolean bSuccess2;
            bSuccess2 = WinApi.VerifyVersionInfo(ref osvi_ex, WinApi.VER_MAJORVERSION | WinApi.VER_MINORVERSION, conditionMask);

            if (bSuccess2) return WIN_8POINT1_VERSION;

            OSVersionInfo osvi;
            osvi = new OSVersionInfo();
            osvi.dwOSVersionInfoSize = Marshal.SizeOf(osvi);
            WinApi.GetVersionEx(osvi);
            int ver = (int)(osvi.dwMajorVersion * 10 + (int)osvi.dwMinorVersion);
            return ver;
        }

        /// <summary>
        /// Queries CSIDL_SYSTEMX86, the 32-bit system folder, into a MAX_PATH-sized buffer; the
        /// call's return value is not checked.
        /// </summary>
        public static string GetSystemDirectory()
        {
            StringBuilder path = new StringBuilder(WinApi.MAX_PATH);
            WinApi.SHGetSpecialFolderPath(IntPtr.Zero, path, (int)WinApi.CSIDL.CSIDL_SYSTEMX86, false);
            return path.ToString();
        }

        /// <summary>
        /// Pointer size is 8 only in a 64-bit process.
        /// </summary>
        public static bool Is64bitApp()
        {
            if (IntPtr.Size == 8)   //64-bit program
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends one line to a fixed log file under c:\temp, creating the folder first. The file
        /// is opened and closed on every call.
        /// </summary>
        public static void log(string str)
        {
            if (Directory.Exists(@"c:\temp") == false)
            {
                Directory.CreateDirectory(@"c:\temp");
            }
            TextWriter tw = new StreamWriter(@"c:\temp\sydeto_log.txt", true);
            tw.WriteLine(str);
            tw.Close();
        }

        /// <summary>
        /// Must run before MyAppData is used anywhere. It also creates the Temp folder named by the
        /// environment when that folder is missing.
        /// </summary>
        public static void SydeToInit()
        {
            //create if <Temp> folder abcense
            string appData = Environment.GetEnvironmentVariable("Temp");
            if (!Directory.Exists(appData))
            {
                Directory.CreateDirectory(appData);
            }


            //create <AppData>\SydeTo folder
            MyAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Falls back to the Temp folder when the roaming application data folder is missing,
            // so MyAppData always ends in \SydeTo under one of the two.
            if (!Directory.Exists(MyAppData))
            {
                MyAppData = appData;
            }
            MyAppData += "\\SydeTo";
            if (!Directory.Exists(MyAppData))
            {
                Directory.CreateDirectory(MyAppData);
            }
        }

        /// <summary>
        /// Writes the document with one tab per level to a randomly named temp file, then copies it
        /// over dstFileName. A failure while writing therefore leaves the destination untouched.
        /// Any exception returns false.
        /// </summary>
        public static bool FsXmlSave(XmlDocument srcDoc, string dstFileName)
        {
            try
            {
                string tempName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();

                XmlTextWriter writer = new XmlTextWriter(tempName, null);
                writer.Formatting = Formatting.Indented;
                writer.IndentChar = '\t';
                writer.Indentation = 1;
                srcDoc.WriteTo(writer);
                writer.Flush();
                writer.Close();

                // Copy with overwrite replaces an existing destination; the temp file is removed
                // only after the copy has succeeded.
                System.IO.File.Copy(tempName, dstFileName, true);
                System.IO.File.Delete(tempName);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when src is missing or the move throws. Message boxes appear only when
        /// isSilentMode is false.
        /// </summary>
        public static bool FsMoveFile(string src, string dst, bool isSilentMode = true)
        {
            if (!System.IO.File.Exists(src))
            {
                if (!isSilentMode)
                {
                    System.Windows.Forms.MessageBox.Show("Move File Error: The source file " + src + " does not exist");
                }
                return false;
            }

            try
            {
                // File.Move does not overwrite, so an existing destination is deleted first. If
                // the move then fails, the old destination is already gone.
                if (System.IO.File.Exists(dst))
                {
                    System.IO.File.Delete(dst);
                }
                System.IO.File.Move(src, dst);
                return true;
            }
            catch (Exception e)
            {
                if (!isSilentMode)
                {
                    System.Windows.Forms.MessageBox.Show("Move File Error: " + e.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Retries a silent FsMoveFile up to nTimes, pumping the message loop and pausing 500 ms
        /// after each failure. With the default of 10, the last attempt comes about 4.5 s after the
        /// first.
        /// </summary>
        public static bool FsLoopMoveFile(string strSrcPath, string strDstPath, int nTimes = 10)
        {
            for (int i = 0; i < nTimes; ++i)
            {
                if (FsMoveFile(strSrcPath, strDstPath, true)) return true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
            }
            return false;
        }

        /// <summary>
        /// A missing file counts as success; only an exception from Delete returns false.
        /// </summary>
        public static bool FsDeleteFile(string path)
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// An existing folder at path is deleted with all its contents before being recreated, so
        /// calling this on a folder that holds data empties it. errCode records the step reached
        /// when an exception escapes (2 while deleting, 3 while creating), and that step picks the
        /// localized message shown when isSilentMode is false. Only 0, set once the folder exists
        /// afterwards, returns true.
        /// </summary>
        public static bool FsCreateFolder(string path, bool isSilentMode = true)
        {
            int errCode = 3;
            try
            {
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)) == false)
                {
                    errCode = 1;
                }
                if (System.IO.Directory.Exists(path))
                {
                    errCode = 2;
                    System.IO.Directory.Delete(path, true);
                }
                errCode = 3;
                System.IO.Directory.CreateDirectory(path);
                if (System.IO.Directory.Exists(path))
                {
                    errCode = 0;
                }
            }
            catch
            {
            }


            if (errCode == 0) return true;

            if (!isSilentMode)
            {
                string strMsg = "";
                switch (errCode)
                {
                    case 1:
                        // %s in these resource strings is replaced by the path, or for code 3 by
                        // its parent folder.
                        strMsg = Lang.GetResource("frmCommon", "msgParentFolderNotExist", "");
                        strMsg = strMsg.Replace("%s", path);
                        break;
                    case 2:
                        strMsg = Lang.GetResource("frmCommon", "msgDeleteFolder", "");
                        break;
                    case 3:
                        strMsg = Lang.GetResource("frmCommon", "msgCreateFolder", "");
                        strMsg = strMsg.Replace("%s", Path.GetDirectoryName(path));
                        break;
                }
                System.Windows.Forms.MessageBox.Show(strMsg);
            }
            return false;
        }

        /// <summary>
        /// Merges src into dst through the Visual Basic CopyDirectory helper; overwrite decides
        /// whether existing files are replaced. Any exception returns false.
        /// </summary>
        public static bool FsCopyFolder(string src, string dst, bool overwrite = true)
        {
            try
            {
                FileSystem.CopyFolder(src, dst, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A missing folder counts as success; otherwise the whole tree is deleted, and any
        /// exception returns false.
        /// </summary>
        public static bool FsDeleteFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copy, then delete. If the copy fails the source is kept; if only the delete fails, the
        /// files exist in both places and false is returned.
        /// </summary>
        public static bool FsMoveFolder(string src, string dst)
        {
            bool ret = FsCopyFolder(src, dst);
            if (ret == false)
            {
                return false;
            }

            ret = FsDeleteFolder(src);
            return ret;
        }


        /// <summary>
        /// Elapsed ticks from tickCount1 to tickCount2. When the second value is smaller, it
        /// assumes the counter passed int.MaxValue and adds the parts before and after: t1 =
        /// 2,000,000,000 and t2 = 100 give 2147483647 - 2000000000 + 100 = 147,483,747.
        /// </summary>
        public static int fsTickDiff(int tickCount1, int tickCount2)
        {
            if (tickCount1 <= tickCount2)
            {
                return (tickCount2 - tickCount1);
            }
            else
            {
                return (int.MaxValue - tickCount1 + tickCount2);
            }
        }

        /// <summary>
        /// Reads tokens\&lt;name&gt;\touchtime, a TickCount stored as text (StartEncoder writes it
        /// for the PPT token), and returns true if fewer than 60,000 ticks have passed since then.
        /// A missing value defaults to "0"; text that is not a number throws from Convert.ToInt32.
        /// </summary>
        public static bool IsAppTouching(string fsAppName)
        {
            string fsToken = "tokens\\" + fsAppName;
            string strToken = FsRegistry.GetSetting(fsToken, "touchtime", "0");
            int tickCount = Convert.ToInt32(strToken);

            if (fsTickDiff(tickCount, Environment.TickCount) < 60000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads configure\touchTime as a date string and returns true, after a warning, only when
        /// that time lies 0 to 9 whole seconds in the past. A missing value is replaced by now
        /// minus 10 s, which gives a difference of 10 and therefore false. Unparsable text and
        /// times in the future also return false.
        /// </summary>
        public static bool IsEditorTouching()
        {
            string strToken = FsRegistry.GetSetting("configure", "touchTime", "");
            if (strToken == "")
            {
                strToken = DateTime.Now.AddSeconds(-10).ToString("yyyy/M/d HH:mm:ss");
            }
            DateTime editorLastTime;
            if (DateTime.TryParse(strToken, out editorLastTime) == false)
            {
                return false;
            }
            int nDiffSecond = (int)DateTime.Now.Subtract(editorLastTime).TotalSeconds;
            if (nDiffSecond < 0)
            {
                return false;
            }
            else if (nDiffSecond < 10)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgEditing", ""), MsgTitle);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests write access by creating and deleting an empty file under a random name not
        /// already present. Any exception, including one from a missing folder, means the folder is
        /// not writable.
        /// </summary>
        public static bool FolderWritable(string path)
        {
            try
            {
                string filePath;
                do
                {
                    filePath = path + @"\" + System.IO.Path.GetRandomFileName();
                } while (System.IO.File.Exists(filePath));

                System.IO.StreamWriter writer = System.IO.File.CreateText(filePath);
                writer.Close();
                System.IO.File.Delete(filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Runs attrib -R in a hidden window over every file and subfolder under folderPath (/S /D)
        /// and waits for it to finish. Returns false only when the folder is missing; a failure to
        /// start attrib is swallowed and still returns true.
        /// </summary>
        public static bool FsSetAttr(string folderPath)
        {
            if (Directory.Exists(folderPath) == false)
            {
                return false;
            }
            ProcessStartInfo siSet = new ProcessStartInfo();
            siSet.FileName = @"attrib.exe";
            siSet.UseShellExecute = true;
            siSet.WindowStyle = ProcessWindowStyle.Hidden;
            // For C:\p the arguments become -R "C:\p\*" /S /D.
            siSet.Arguments = "-R \"" + folderPath + "\\*\" /S /D";
            try
            {
                using (Process exeProcess = Process.Start(siSet))
                {
                    exeProcess.WaitForExit();
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Returns free space in megabytes, shifting bytes right by 20 (5,368,709,120 becomes
        /// 5120). Paths starting with \\ use GetDiskFreeSpaceEx. Any other path takes its first
        /// character as a drive letter, so a relative path fails in DriveInfo and an empty string
        /// fails in Substring.
        /// </summary>
        public static long FreeSpace(string path)
        {
            ulong ulFreeBytesAvailable;
            ulong ulTotalNumberOfBytes;
            ulong ulTotalNumberOfFreeBytes;
            if (path.Length >= 2 && path.Substring(0, 2) == @"\\")
            {
                WinApi.GetDiskFreeSpaceEx(path, out ulFreeBytesAvailable, out ulTotalNumberOfBytes, out ulTotalNumberOfFreeBytes);
                return (long)ulTotalNumberOfFreeBytes >> 20;
            }
            DriveInfo drvInfo = new DriveInfo(path.Substring(0, 1));
            return (long)drvInfo.TotalFreeSpace >> 20;
        }

        /// <summary>
        /// lLowerLimit is in bytes and is converted to whole megabytes, so 104,857,600 becomes 100.
        /// Without bRetry, a shortfall shows one message and returns false. With bRetry, a
        /// Retry/Cancel box loops back to measure again until there is enough space or Cancel is
        /// chosen.
        /// </summary>
        public static bool CheckFreeSpace(string dstPath, long lLowerLimit, bool bRetry = false)
        {
            long nLimitMB = lLowerLimit / 1024 / 1024;
            do
            {
                long nFreeSpace = FreeSpace(dstPath);
                if (nFreeSpace >= nLimitMB)
                {
                    return true;
                }

                string strMsg = Lang.GetResource("frmCommon", "msgSpaceNotEnough", @"There is not enough space on drive ""%s1""! The free space must bigger than ""%s2"" MB for this action.");
                // %s1 shows the first two characters of the path, such as "D:", and %s2 the limit
                // in MB.
                strMsg = strMsg.Replace("%s1", dstPath.Substring(0, 2));
                strMsg = strMsg.Replace("%s2", nLimitMB.ToString());
                if (bRetry)
                {
                    if (MessageBox.Show(strMsg, Global.MsgTitle, MessageBoxButtons.RetryCancel) != System.Windows.Forms.DialogResult.Cancel)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                System.Windows.Forms.MessageBox.Show(strMsg);
            } while (bRetry);
            return false;
        }

        /// <summary>
        /// Rejects network and CD-ROM drives, but not removable ones, with a localized message
        /// naming the project file. An exception from DriveInfo, such as one raised by a path that
        /// does not start with a drive letter, is treated as a rejected drive.
        /// </summary>
        public static bool CheckDriveTypeForEditor(string strProjectFile)
        {
            bool isOk = true;

            try
            {
                DriveInfo drvInfo = new DriveInfo(strProjectFile.Substring(0, 1));
                if (drvInfo.DriveType == DriveType.Network || drvInfo.DriveType == DriveType.CDRom)
                {
                    isOk = false;
                }
            }
            catch
            {
                isOk = false;
            }

            if (!isOk)
            {
                string strMsg = Lang.GetResource("frmMainBar", "msgDriveTypeNotOkForEdit", "");
                strMsg = strMsg.Replace("%s", strProjectFile);
                MessageBox.Show(strMsg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Flags removable, network and CD-ROM drives like CheckDriveType, but only CD-ROM goes on
        /// to CheckDriveType's blocking message. Removable and network drives get a Continue/Cancel
        /// prompt and may proceed. Once that prompt has been turned off through its checkbox
        /// (registry value "0"), flagged drives return true without any prompt.
        /// </summary>
        public static bool CheckDriveType_DalvadexSpecialForMacVer(string projFolder)
        {
            bool isOk = true;
            try
            {
                DriveInfo drvInfo = new DriveInfo(projFolder.Substring(0, 1));
                if (drvInfo.DriveType == DriveType.Removable || drvInfo.DriveType == DriveType.Network || drvInfo.DriveType == DriveType.CDRom)
                {
                    isOk = false;
                }

                if (drvInfo.DriveType == DriveType.CDRom)
                {
                    return CheckDriveType(projFolder);
                }
            }
            catch
            {
                isOk = false;
            }

            if (!isOk)
            {
                string strMsg = Lang.GetResource("frmMainBar", "msgDriveType", "");
                // For PPT recordings, the suggestion text depends on whether the project folder
                // already exists.
                if (Global.Recorder == "PPT")
                {
                    if (Directory.Exists(projFolder) == false)
                        strMsg += Lang.GetResource("frmPPT", "msgDriveTypeSuggestMovePPT", "");
                    else
                        strMsg += Lang.GetResource("frmPPT", "msgDriveTypeSuggestMovePPTwithFolder", "");
                }
                else
                    strMsg += Lang.GetResource("frmMainBar", "msgDriveTypeSuggestMove", "");
                strMsg = strMsg.Replace("%s", projFolder);

                // checked_value returns the dialog's checkbox state. Choosing Continue with it
                // ticked stores "0", so later calls skip the prompt.
                if (FsRegistry.GetSetting("configure", "CheckDriveType_SuggestMove", "1") == "1")
                {
                    bool checked_value = false;
                    DialogResult res = frmMsgBox.ShowEx(strMsg,
                                                            ref checked_value,
                                                            MessageBoxButtons.YesNo,
                                                            "",
                                                            "",
                                                            false,
                                                            true,
                                                            null,
                                                            Lang.GetResource("frmDiffCapSize", "cmdContinue", ""),
                                                            Lang.GetResource("frmDiffCapSize", "cmdCancel", ""));

                    if (res != DialogResult.Yes)
                    {
                        return false;
                    }
                    if (checked_value)
                    {
                        FsRegistry.SaveSetting("configure", "CheckDriveType_SuggestMove", "0");
                    }
                }

                return true;
            }
            return true;
        }

        /// <summary>
        /// Blocking variant: removable, network and CD-ROM drives, or any path that DriveInfo
        /// rejects, show a message and return false.
        /// </summary>
        public static bool CheckDriveType(string projFolder)
        {
            bool isOk = true;
            try
            {
                DriveInfo drvInfo = new DriveInfo(projFolder.Substring(0, 1));
                if (drvInfo.DriveType == DriveType.Removable || drvInfo.DriveType == DriveType.Network || drvInfo.DriveType == DriveType.CDRom)
                {
                    isOk = false;
                }
            }
            catch
            {
                isOk = false;
            }

            if (!isOk)
            {
                string strMsg = Lang.GetResource("frmMainBar", "msgDriveType", "");
                if (Global.Recorder == "PPT")
                {
                    if (Directory.Exists(projFolder) == false)
                        strMsg += Lang.GetResource("frmPPT", "msgDriveTypeMovePPT", "");
                    else
                        strMsg += Lang.GetResource("frmPPT", "msgDriveTypeMovePPTwithFolder", "");
                }
                else
                    strMsg += Lang.GetResource("frmMainBar", "msgDriveTypeMove", "");
                strMsg = strMsg.Replace("%s", projFolder);
                System.Windows.Forms.MessageBox.Show(strMsg);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns true when the file is missing or when its length plus extSize stays within the
        /// limit. The larger constant applies when the drive's format is "NTFS", and the message
        /// then names 16 instead of 4. A DriveInfo failure keeps the smaller limit.
        /// </summary>
        public static bool CheckMediaSize(string mediaPath, long extSize = 0)
        {
            if (System.IO.File.Exists(mediaPath) == false)
            {
                return true;
            }
            System.IO.FileInfo fInfo = new System.IO.FileInfo(mediaPath);

            long maxSize = 4080218932;
            long maxSize_GB = 4;
            DriveInfo drvInfo;
            try
            {
                drvInfo = new DriveInfo(fInfo.Directory.Root.Name);
                if (drvInfo.DriveFormat == "NTFS")
                {
                    maxSize = 16965120820;
                    maxSize_GB = 16;
                }
            }
            catch { }

            long totalSize = fInfo.Length + extSize;

            if (totalSize > maxSize)
            {
                // The message reports the file's current size in GB with up to two decimals,
                // without extSize.
                float sizeGB = (fInfo.Length / 1073741824.0f);
                string strMsg = Lang.GetResource("frmMainBar", "msgMaxFsSize", "");
                strMsg = strMsg.Replace("%s", sizeGB.ToString("0.##"));
                strMsg = strMsg.Replace("%MAX", maxSize_GB.ToString());
                MessageBox.Show(strMsg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a status form while the native verifier runs synchronously, using the whole-file
        /// check when verifyWholeFile is true. A result of 0 means verification failed and produces
        /// a message and false.
        /// </summary>
        public static bool VerifyFile(string fsFileName, bool verifyWholeFile = false)
        {
            if (System.IO.File.Exists(fsFileName) == false)
            {
                MessageBox.Show("File \"" + fsFileName + "\" not exists!");
                return false;
            }

            frmStatus frmStatusObj = null;
            int verRet;
            if (verifyWholeFile)
            {
                frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgVerifyWholeProject", "Verifying whole project. Please wait."));
                frmStatusObj.Show();
                frmStatusObj.Refresh();

                verRet = FsApi.verifyWholeFsFile(fsFileName);
            }
            else
            {
                frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgVerifyProject", "Verifying project ..."));
                frmStatusObj.Show();
                frmStatusObj.Refresh();

                verRet = FsApi.verifyFsFile(fsFileName);
            }

            frmStatusObj.Close();

            if (verRet == 0)
            {
                System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), MsgTitle);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wraps CheckSystemEnv and, when it fails, hides any mask forms left visible, since
        /// CheckSystemEnv shows the masks only at its successful end.
        /// </summary>
        public static bool InitEncoder(float pptShowWindowLeft = 0, float pptShowWindowTop = 0, IntPtr pptHWnd = default(IntPtr))
        {
            if (!CheckSystemEnv(pptShowWindowLeft, pptShowWindowTop, pptHWnd))
            {
                if (frmMaskObj[0].Visible)
                {
                    frmMaskObj[0].Hide();
                }
                if (frmMaskObj[1].Visible)
                {
                    frmMaskObj[1].Hide();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts typographic points (1/72 inch) to pixels using the screen's horizontal DPI: 12
        /// points at 96 DPI give 12*96/72 = 16.
        /// </summary>
        public static int PointsToPixelsX(float points)
        {
            //--real dpi
            int dpi = WinApi.GetDeviceCaps(WinApi.GetDC(IntPtr.Zero), (int)WinApi.DeviceCap.LOGPIXELSX);

            return (int)Math.Round((points * dpi) / 72.0f);
        }

        public static int PointsToPixelsY(float points)
        {
            //--real dpi
            int dpi = WinApi.GetDeviceCaps(WinApi.GetDC(IntPtr.Zero), (int)WinApi.DeviceCap.LOGPIXELSY);

            return (int)Math.Round((points * dpi) / 72.0f);
        }

        /// <summary>
        /// Checks the color depth (only 16, 24 and 32 bits pass) and computes the Cap* capture
        /// rectangle. It finds the recording monitor from a point: the selected monitor's corner,
        /// the region's corner, or the PPT window position. It then sizes the capture: full screen
        /// rounds each dimension down to a multiple of 4, region mode uses RecRgn*, and PPT uses
        /// CalCapSizeForPPT. For a project that already has media, a size different from its last
        /// keyframe goes through DiffResWarning; otherwise sizes above 1920*1080 go through
        /// frmLargeCapSize. False means the user cancelled or the monitor setup is unsupported.
        /// </summary>
        public static bool CheckSystemEnv(float pptShowWindowLeft, float pptShowWindowTop, IntPtr pptHWnd)
        {

            int colorDepth = WinApi.GetDeviceCaps(WinApi.GetDC(IntPtr.Zero), (int)WinApi.DeviceCap.BITSPIXEL);

            switch (colorDepth)
            {
                case 16:
                case 24:
                case 32:
                    Point pnt = new Point();
                    if (Recorder != "PPT")
                    {
                        if (RecAreaMode == RecMode.FullScreen)
                        {
                            // Fails only when enumeration stopped at a seventh monitor, which
                            // produces the six-monitor message.
                            if (GetAllMonitorInfo() == false)
                            {
                                System.Windows.Forms.MessageBox.Show(Lang.GetResource("monitor", "msgLimit", "DalvoTro does not support more than 6 monitors!"));
                                return false;
                            }
                            // An index left over from an earlier call that no longer fits the
                            // current monitor count falls back to the primary monitor.
                            if ((nSelectedMonitorIndex < 0) || (nSelectedMonitorIndex >= nMonitors))
                            {
                                nSelectedMonitorIndex = nPrimaryMonitorIndex;
                            }
                            if (nMonitors > 1)
                            {
                                // nOldMonitorIndex was just recomputed from Fsp.ScreenName, so a
                                // project recorded earlier on a monitor that is still present
                                // reuses it without asking.
                                if (nOldMonitorIndex > -1) //for the same project
                                {
                                    nSelectedMonitorIndex = nOldMonitorIndex;
                                }
                                else
                                {
                                    // Only OK continues; the monitor used afterwards is whatever
                                    // nSelectedMonitorIndex holds at that point.
                                    frmSelectMonitor frmSelectMonitorObj = new frmSelectMonitor();
                                    if (frmSelectMonitorObj.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                                    {
                                        return false;
                                    }
                                }
                            }
                            pnt = new Point(monitorRect[nSelectedMonitorIndex].Left, monitorRect[nSelectedMonitorIndex].Top);
                        }
                        else //RecMode.Region
                        {
                            pnt = new Point(RecRgnLeft, RecRgnTop);
                        }
                    }
                    else
                    {
                        // PPT window positions arrive in points and are converted with the screen
                        // DPI. On 8.1 and later they are also converted from physical to logical
                        // coordinates before the monitor lookup.
                        pnt = new Point(PointsToPixelsX(pptShowWindowLeft), PointsToPixelsY(pptShowWindowTop));
                        if (WinVersion >= WIN_8POINT1_VERSION)
                        {
                            POINT physicalPt = new POINT(pnt.X, pnt.Y);
                            WinApi.PhysicalToLogicalPointForPerMonitorDPI(IntPtr.Zero, out physicalPt);
                            pnt.X = physicalPt.X;
                            pnt.Y = physicalPt.Y;
                        }
                    }

                    // MONITOR_DEFAULTTONULL makes a point outside every monitor return zero
                    // instead of the nearest monitor, which ends the check with an error.
                    hRecMonitor = WinApi.MonitorFromPoint((POINT)pnt, MonitorOptions.MONITOR_DEFAULTTONULL);
                    if (hRecMonitor == IntPtr.Zero)
                    {
                        MessageBox.Show(Lang.GetResource("monitor", "msgGetMonitorError", "Could not find selected monitor!"));
                        return false;
                    }
                    // Zero from either call means GetScrnRect failed for this monitor.
                    ScreenWidth = GetScrnWidth(hRecMonitor);
                    ScreenHeight = GetScrnHeight(hRecMonitor);
                    if ((ScreenWidth == 0) || (ScreenHeight == 0))
                    {
                        System.Windows.Forms.MessageBox.Show("DalvoTro cannot get monitor resolution. Please report this error to DalvoTro developer.");
                        return false;
                    }

                    // Fills ScrnInfo (maximum and recommended modes), which DiffResWarning uses
                    // for the PPT comparison.
                    GetScrnInfo(hRecMonitor);

                    bool isProjExisted = false;
                    int kfWidth = 0;
                    int kfHeight = 0;
                    // Only an existing, non-empty project has a last keyframe to compare against;
                    // kfWidth and kfHeight stay 0 otherwise.
                    if ((System.IO.File.Exists(SingleProjectFile)) && (FsApi.IsEmptyProject(SingleProjectFile) == 0))
                    {
                        isProjExisted = true;
                        int lastKfPos = MediaFs.GetLastKeyframePos(SingleProjectFile, ProjectFolder);
                        FsApi.GetKeyframeDim(SingleProjectFile, lastKfPos, ref kfWidth, ref kfHeight);
                        // A keyframe width of 1366 is mapped to 1364, the width a 1366-wide screen
                        // yields after rounding down to a multiple of 4, so such a project does
                        // not count as a size change.
                        if (kfWidth == 1366)
                        {
                            kfWidth = 1364;
                        }
                    }

                    if (Recorder != "PPT")
                    {
                        if (RecAreaMode == RecMode.FullScreen)
                        {
                            // Rounds down to a multiple of 4: 1366x768 becomes 1364x768, and
                            // 1920x1080 stays as it is.
                            CapWidth = ScreenWidth - ScreenWidth % 4;
                            CapHeight = ScreenHeight - ScreenHeight % 4;
                        }
                        else
                        {
                            CapWidth = RecRgnWidth;
                            CapHeight = RecRgnHeight;
                        }

                        if (isProjExisted)
                        {
                            if ((kfWidth != CapWidth) || (kfHeight != CapHeight))
                            {
                                // After the warning the monitor size is read again. If it differs
                                // from the earlier reading, ScreenWidth/Height and the rounded
                                // capture size are refreshed.
                                if (!DiffResWarning(kfWidth, kfHeight))
                                {
                                    return false;
                                }
                                if (RecAreaMode == RecMode.FullScreen)
                                {
                                    if ((ScreenWidth != GetScrnWidth(hRecMonitor)) || (ScreenHeight != GetScrnHeight(hRecMonitor)))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        CapWidth = ScreenWidth - ScreenWidth % 4;
                                        CapHeight = ScreenHeight - ScreenHeight % 4;
                                    }
                                }
                            }
                        }
                        else if (CapWidth * CapHeight > (1920 * 1080))
                        {
                            // New projects above 1920*1080 = 2,073,600 pixels, such as 2560x1440,
                            // get the large-size dialog, and Cancel aborts. The monitor size is
                            // then re-read as in the branch above.
                            if (frmLargeCapSize.ShowEx() == DialogResult.Cancel)
                            {
                                return false;
                            }
                            if (RecAreaMode == RecMode.FullScreen)
                            {
                                if ((ScreenWidth != GetScrnWidth(hRecMonitor)) || (ScreenHeight != GetScrnHeight(hRecMonitor)))
                                {
                                    ScreenWidth = GetScrnWidth(hRecMonitor);
                                    ScreenHeight = GetScrnHeight(hRecMonitor);
                                    CapWidth = ScreenWidth - ScreenWidth % 4;
                                    CapHeight = ScreenHeight - ScreenHeight % 4;
                                }
                            }
                        }
                    }
                    else //"PPT"
                    {
                        // chkSldRgnOnly defaults to "1", meaning only the slide's aspect-fitted
                        // area is recorded.
                        bool isSlideOnly = ((FsRegistry.GetSetting("configure", "chkSldRgnOnly", "1") == "1") ? true : false);
                        CalCapSizeForPPT(out CapWidth, out CapHeight, ScreenWidth, ScreenHeight);

                        if (isProjExisted)
                        {
                            if (isSlideOnly)
                            {
                                // Slide-only mode compares the fitted slide size with the last
                                // keyframe.
                                if ((kfWidth != CapWidth) || (kfHeight != CapHeight))
                                {
                                    if (!DiffResWarning(kfWidth, kfHeight))
                                    {
                                        return false;
                                    }
                                    if ((ScreenWidth != GetScrnWidth(hRecMonitor)) || (ScreenHeight != GetScrnHeight(hRecMonitor)))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        CalCapSizeForPPT(out CapWidth, out CapHeight, ScreenWidth, ScreenHeight);
                                    }
                                }
                            }
                            else //(isSlideOnly == false)
                            {
                                // Whole-screen mode: when the slide ratio differs from the
                                // screen's, the user is asked. Yes keeps CalCapSizeForPPT's slide
                                // size, and No records the full rounded screen.
                                if ((CapWidth != ScreenWidth - ScreenWidth % 4) || (CapHeight != ScreenHeight - ScreenHeight % 4))
                                {
                                    String strDiffRatio = Lang.GetResource("frmPPT", "msgDiffRatio", "This presentation and the screen use different aspect ratios!\nDo you want to record only the region of the slide?");
                                    if (MessageBox.Show(strDiffRatio, MsgTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                                    {
                                        CapWidth = ScreenWidth - ScreenWidth % 4;
                                        CapHeight = ScreenHeight - ScreenHeight % 4;
                                    }
                                }
                                else if ((kfWidth != CapWidth) || (kfHeight != CapHeight))
                                {
                                    // A project whose last keyframe already matches the full
                                    // rounded screen keeps using the full screen without any
                                    // warning.
                                    if ((kfWidth == ScreenWidth - ScreenWidth % 4) && (kfHeight == ScreenHeight - ScreenHeight % 4))
                                    {
                                        CapWidth = ScreenWidth - ScreenWidth % 4;
                                        CapHeight = ScreenHeight - ScreenHeight % 4;
                                    }
                                    else
                                    {
                                        if (!DiffResWarning(kfWidth, kfHeight))
                                        {
                                            return false;
                                        }
                                        if ((ScreenWidth != GetScrnWidth(hRecMonitor)) || (ScreenHeight != GetScrnHeight(hRecMonitor)))
                                        {
                                            ScreenWidth = GetScrnWidth(hRecMonitor);
                                            ScreenHeight = GetScrnHeight(hRecMonitor);
                                            // After a monitor change the same full-screen test is
                                            // repeated with the new size; if it does not match,
                                            // the slide-fitted size is used.
                                            if ((kfWidth == ScreenWidth - ScreenWidth % 4) && (kfHeight == ScreenHeight - ScreenHeight % 4))
                                            {
                                                CapWidth = ScreenWidth - ScreenWidth % 4;
                                                CapHeight = ScreenHeight - ScreenHeight % 4;
                                            }
                                            else
                                            {
                                                CalCapSizeForPPT(out CapWidth, out CapHeight, ScreenWidth, ScreenHeight);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else //(isProjExisted == false)
                        {
                            if (isSlideOnly)
                            {
                                // New slide-only projects only need the large-size check.
                                if (CapWidth * CapHeight > (1920 * 1080))
                                {
                                    if (frmLargeCapSize.ShowEx() == DialogResult.Cancel)
                                    {
                                        return false;
                                    }

                                    if ((ScreenWidth != GetScrnWidth(hRecMonitor)) || (ScreenHeight != GetScrnHeight(hRecMonitor)))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        CalCapSizeForPPT(out CapWidth, out CapHeight, ScreenWidth, ScreenHeight);
                                    }
                                }
                            }
                            else
                            {
                                if ((CapWidth != ScreenWidth - ScreenWidth % 4) || (CapHeight != ScreenHeight - ScreenHeight % 4))
                                {
                                    String strDiffRatio = Lang.GetResource("frmPPT", "msgDiffRatio", "This presentation and the screen use different aspect ratios!\nDo you want to record only the region of the slide?");
                                    if (MessageBox.Show(strDiffRatio, MsgTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                                    {
                                        CapWidth = ScreenWidth - ScreenWidth % 4;
                                        CapHeight = ScreenHeight - ScreenHeight % 4;
                                    }
                                    else
                                    {
                                        // Answering Yes to the ratio question switches to
                                        // slide-only sizing for any recomputation below.
                                        isSlideOnly = true;
                                    }
                                }

                                if (CapWidth * CapHeight > (1920 * 1080))
                                {
                                    if (frmLargeCapSize.ShowEx() == DialogResult.Cancel)
                                    {
                                        return false;
                                    }

                                    if ((ScreenWidth != GetScrnWidth(hRecMonitor)) || (ScreenHeight != GetScrnHeight(hRecMonitor)))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        // isSlideOnly decides whether the new monitor size is
                                        // fitted to the slide or rounded to full screen.
                                        if (isSlideOnly)
                                        {
                                            CalCapSizeForPPT(out CapWidth, out CapHeight, ScreenWidth, ScreenHeight);
                                        }
                                        else
                                        {
                                            CapWidth = ScreenWidth - ScreenWidth % 4;
                                            CapHeight = ScreenHeight - ScreenHeight % 4;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    if (Recorder != "PPT")
                    {
                        // Centers the capture area on the chosen monitor. With full-screen
                        // rounding the offset is at most one pixel per side: a width of 1366 gives
                        // (1366-1364)/2 = 1.
                        if (RecAreaMode == RecMode.FullScreen)
                        {
                            CapLeft = monitorRect[nSelectedMonitorIndex].Left + ((ScreenWidth - CapWidth) / 2);
                            CapTop = monitorRect[nSelectedMonitorIndex].Top + ((ScreenHeight - CapHeight) / 2);
                            CapRight = CapLeft + CapWidth - 1;
                            CapBottom = CapTop + CapHeight - 1;
                        }
                        else
                        {
                            // Region mode keeps the user's rectangle exactly; Right and Bottom are
                            // inclusive.
                            CapLeft = RecRgnLeft;
                            CapTop = RecRgnTop;
                            CapRight = RecRgnLeft + RecRgnWidth - 1;
                            CapBottom = RecRgnTop + RecRgnHeight - 1;
                        }
                    }
                    else
                    {
                        // PPT mode centers the slide area on the recording monitor and covers the
                        // rest with the two mask forms, owned by the slideshow window.
                        RECT rcScrnRect = new RECT();
                        GetScrnRect(hRecMonitor, ref rcScrnRect);

                        CapLeft = rcScrnRect.Left + ((ScreenWidth - CapWidth) / 2);
                        CapTop = rcScrnRect.Top + ((ScreenHeight - CapHeight) / 2);
                        CapRight = CapLeft + CapWidth - 1;
                        CapBottom = CapTop + CapHeight - 1;

                        frmMaskObj[0] = new frmMask();
                        frmMaskObj[1] = new frmMask();
                        int l, t, r, b;
                        // A slide narrower than the rounded screen gets masks on the left and
                        // right; otherwise, a shorter slide gets masks above and below. When the
                        // slide fills the screen, no mask is shown.
                        if (CapWidth < ScreenWidth - ScreenWidth % 4)
                        {
                            //left mask
                            l = rcScrnRect.Left;
                            t = rcScrnRect.Top;
                            r = CapLeft;
                            b = rcScrnRect.Bottom;
                            // Mask bounds are computed in the physical coordinates of GetScrnRect
                            // and converted to logical coordinates before SetBounds.
                            GetLogicalRect(ref l, ref t, ref r, ref b);
                            frmMaskObj[0].SetBounds(l, t, r - l, b - t);
                            frmMaskObj[0].Show(new WindowWrapper(pptHWnd));
                            //right mask
                            l = CapRight + 1;
                            t = rcScrnRect.Top;
                            r = rcScrnRect.Right;
                            b = rcScrnRect.Bottom;
                            GetLogicalRect(ref l, ref t, ref r, ref b);
                            frmMaskObj[1].SetBounds(l, t, r - l, b - t);
                            frmMaskObj[1].Show(new WindowWrapper(pptHWnd));
                        }
                        else if (CapHeight < ScreenHeight - ScreenHeight % 4)
                        {
                            //top mask
                            l = rcScrnRect.Left;
                            t = rcScrnRect.Top;
                            r = rcScrnRect.Right;
                            b = CapTop;
                            GetLogicalRect(ref l, ref t, ref r, ref b);
                            frmMaskObj[0].SetBounds(l, t, r - l, b - t);
                            frmMaskObj[0].Show(new WindowWrapper(pptHWnd));
                            //bottom mask
                            l = rcScrnRect.Left;
                            t = CapBottom + 1;
                            r = rcScrnRect.Right;
                            b = rcScrnRect.Bottom;
                            GetLogicalRect(ref l, ref t, ref r, ref b);
                            frmMaskObj[1].SetBounds(l, t, r - l, b - t);
                            frmMaskObj[1].Show(new WindowWrapper(pptHWnd));
                        }
                    }
                    return true;

                default:
                    // Any depth other than 16, 24 or 32 bits stops the check with a message.
                    MessageBox.Show("DalvoTro does not support " + colorDepth + "bits color depth. (16, 24 or 32 bits are supported)");
                    return false;
            }
        }

        /// <summary>
        /// Asks whether to record at CapWidth x CapHeight when the last keyframe was lastKfWidth x
        /// lastKfHeight; false means the user declined. frmDiffCapSize is shown when the old size
        /// is something the monitor offers: a listed mode in full screen, or for PPT the
        /// recommended mode or the slide size fitted to it. Otherwise a plain Yes/No box is shown.
        /// Region mode always uses the Yes/No box.
        /// </summary>
        private static bool DiffResWarning(int lastKfWidth, int lastKfHeight)
        {
            string msg = Lang.GetResource("frmCommon", "msgDiffRes", "");
            // %s1 is the new capture size and %s2 the old one, for example "1364x768" and
            // "1920x1080".
            msg = msg.Replace("%s1", CapWidth.ToString() + "x" + CapHeight.ToString());
            msg = msg.Replace("%s2", lastKfWidth.ToString() + "x" + lastKfHeight.ToString());
            if (Recorder != "PPT")
            {
                if (RecAreaMode == RecMode.FullScreen)
                {
                    bool resExists = ResExists(hRecMonitor, lastKfWidth, lastKfHeight);
                    if (resExists)
                    {
                        if (frmDiffCapSize.ShowEx() == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                    else if (MessageBox.Show(msg, PRODUCT_NAME, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                }
                else //Region mode
                {
                    if (MessageBox.Show(msg, PRODUCT_NAME, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            else
            {
                if ((lastKfWidth == ScrnInfo.rcmdWidth) && (lastKfHeight == ScrnInfo.rcmdHeight))
                {
                    if (frmDiffCapSize.ShowEx() == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else // ppt slide dim != rcmd capture dim
                {
                    int rcmdSlideWidth = 0;
                    int rcmdSlideHeight = 0;
                    // The recommended mode is run through the same slide fitting, so a project
                    // last recorded at the fitted slide size of that mode is also recognized.
                    CalCapSizeForPPT(out rcmdSlideWidth, out rcmdSlideHeight, ScrnInfo.rcmdWidth, ScrnInfo.rcmdHeight);

                    if ((lastKfWidth == rcmdSlideWidth) && (lastKfHeight == rcmdSlideHeight))
                    {
                        if (frmDiffCapSize.ShowEx() == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (MessageBox.Show(msg, MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fits the presentation's aspect ratio inside the screen and rounds both sides down to
        /// multiples of 4. For a 1920x1080 screen and a 960x720 slide, the slide is narrower (1.333
        /// &lt; 1.778), so the width becomes 1080*960/720 = 1440 and the result is 1440x1080. For
        /// 1366x768 and 1280x720, 1.7778 &lt; 1.7786, so the width becomes 768*1280/720 = 1365,
        /// which rounds down to 1364. Equal ratios keep the rounded screen size.
        /// </summary>
        private static void CalCapSizeForPPT(out int outCapWidth, out int outCapHeight, int inScrnWidth, int inScrnHeight)
        {
            float scrnRatio = (float)inScrnWidth / (float)inScrnHeight;
            float pptRatio = (float)PresWidth / (float)PresHeight;

            outCapWidth = inScrnWidth - (inScrnWidth % 4);
            outCapHeight = inScrnHeight - (inScrnHeight % 4);

            if (pptRatio > scrnRatio)
            {
                outCapHeight = (inScrnWidth * PresHeight) / PresWidth;
                outCapHeight -= (outCapHeight % 4);
            }
            else if (pptRatio < scrnRatio)
            {
                outCapWidth = (inScrnHeight * PresWidth) / PresHeight;
                outCapWidth -= (outCapWidth % 4);
            }
        }

        /// <summary>
        /// Changes only the width and height (dmFields) and stores them with CDS_UPDATEREGISTRY. A
        /// zero handle passes a null device name, which targets the default display device. A
        /// failed monitor lookup returns silently; exceptions show a message box.
        /// </summary>
        public static void ApplyRes(IntPtr hMonitor, int scrnWidth, int scrnHeight)
        {
            try
            {
                string pDevice;
                if (hMonitor == IntPtr.Zero)
                {
                    pDevice = null;
                }
                else
                {
                    MONITORINFOEX monitorInfo = new MONITORINFOEX();
                    monitorInfo.szDevice = new String(new char[32]);
                    monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                    if (WinApi.GetMonitorInfo(hMonitor, ref monitorInfo) == false)
                    {
                        return;
                    }
                    pDevice = monitorInfo.szDevice;
                }

                DEVMODE devModeInfo = new DEVMODE();
                devModeInfo.dmFields = (WinApi.DM_PELSWIDTH | WinApi.DM_PELSHEIGHT);
                devModeInfo.dmPelsWidth = scrnWidth;
                devModeInfo.dmPelsHeight = scrnHeight;
                devModeInfo.dmSize = Convert.ToInt16(Marshal.SizeOf(devModeInfo));

                WinApi.ChangeDisplaySettingsEx(pDevice, ref devModeInfo, IntPtr.Zero, WinApi.CDS_UPDATEREGISTRY, IntPtr.Zero);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Apply resolution");
            }
        }

        /// <summary>
        /// Returns the current mode of the default display device, falling back to its registry
        /// mode. Returns false, with the refs unchanged, only when both queries fail.
        /// </summary>
        public static bool GetPrimaryMonitorResolution(ref int nWidth, ref int nHeight)
        {
            DEVMODE devMode = new DEVMODE();
            devMode.dmDeviceName = new String(new char[32]);
            devMode.dmFormName = new String(new char[32]);
            devMode.dmSize = Convert.ToInt16(Marshal.SizeOf(devMode));

            int ret = WinApi.EnumDisplaySettings(null, (int)WinApi.ENUM_CURRENT_SETTINGS, ref devMode);
            if (ret == 0)
            {
                ret = WinApi.EnumDisplaySettings(null, (int)WinApi.ENUM_REGISTRY_SETTINGS, ref devMode);
                if (ret == 0)
                {
                    return false;
                }
            }
            nWidth = devMode.dmPelsWidth;
            nHeight = devMode.dmPelsHeight;
            return true;
        }

        /// <summary>
        /// Right minus Left of GetScrnRect. If that call fails the rectangle stays zeroed, so the
        /// result is 0, which CheckSystemEnv reports as an error.
        /// </summary>
        public static int GetScrnWidth(IntPtr hMonitor)
        {
            RECT scrnRect = new RECT();
            GetScrnRect(hMonitor, ref scrnRect);
            return (scrnRect.Right - scrnRect.Left);
        }

        public static int GetScrnHeight(IntPtr hMonitor)
        {
            RECT scrnRect = new RECT();
            GetScrnRect(hMonitor, ref scrnRect);
            return (scrnRect.Bottom - scrnRect.Top);
        }

        /// <summary>
        /// A zero handle means the primary monitor, the one containing point 0,0. On 8.1 and later
        /// the rectangle's corners are converted from logical to physical coordinates before being
        /// returned. Returns false and leaves scrnRect unchanged if GetMonitorInfo fails.
        /// </summary>
        public static bool GetScrnRect(IntPtr hMonitor, ref RECT scrnRect)
        {
            if (hMonitor == IntPtr.Zero)
            {
                hMonitor = WinApi.MonitorFromPoint(new POINT(0, 0), MonitorOptions.MONITOR_DEFAULTTOPRIMARY);
            }

            MONITORINFOEX monitorInfo = new MONITORINFOEX();
            monitorInfo.szDevice = new String(new char[32]);
            monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
            if (WinApi.GetMonitorInfo(hMonitor, ref monitorInfo) == false)
            {
                return false;
            }
            if (WinVersion >= WIN_8POINT1_VERSION)
            {
                POINT logPoint1 = new POINT(monitorInfo.rcMonitor.Left, monitorInfo.rcMonitor.Top);
                POINT logPoint2 = new POINT(monitorInfo.rcMonitor.Right, monitorInfo.rcMonitor.Bottom);
                WinApi.LogicalToPhysicalPointForPerMonitorDPI(IntPtr.Zero, out logPoint1);
                WinApi.LogicalToPhysicalPointForPerMonitorDPI(IntPtr.Zero, out logPoint2);
                monitorInfo.rcMonitor.Left = logPoint1.X;
                monitorInfo.rcMonitor.Top = logPoint1.Y;
                monitorInfo.rcMonitor.Right = logPoint2.X;
                monitorInfo.rcMonitor.Bottom = logPoint2.Y;
            }

            scrnRect = monitorInfo.rcMonitor;

            return true;
        }

        /// <summary>
        /// Inverse of the conversion in GetScrnRect. On systems older than 8.1 the values pass
        /// through unchanged.
        /// </summary>
        public static void GetLogicalRect(ref int nLeft, ref int nTop, ref int nRight, ref int nBottom)
        {
            if (WinVersion >= WIN_8POINT1_VERSION)
            {
                POINT physicalPt1 = new POINT(nLeft, nTop);
                POINT physicalPt2 = new POINT(nRight, nBottom);

                WinApi.PhysicalToLogicalPointForPerMonitorDPI(IntPtr.Zero, out physicalPt1);
                WinApi.PhysicalToLogicalPointForPerMonitorDPI(IntPtr.Zero, out physicalPt2);


                nLeft = physicalPt1.X;
                nTop = physicalPt1.Y;
                nRight = physicalPt2.X;
                nBottom = physicalPt2.Y;
            }
        }

        /// <summary>
        /// Looks for a listed mode with the same aspect ratio as the maximum mode (within 0.001),
        /// trying heights in the fixed order 720, 768, 800, 1024, 600. The outer loop runs over
        /// heights, so a matching 720-high mode wins even if a matching 768-high one exists: for a
        /// 1920x1080 maximum, 1280x720 is chosen if listed.
        /// </summary>
        private static bool GetRecommendSize(int nMaxScreenWidth, int nMaxScreenHeight, List<Size> listSize, ref int nRecommendWidth, ref int nRecommendHeight)
        {
            List<int> listPrecomputedHeight = new List<int>();
            listPrecomputedHeight.Add(720);
            listPrecomputedHeight.Add(768);
            listPrecomputedHeight.Add(800);
            listPrecomputedHeight.Add(1024);
            listPrecomputedHeight.Add(600);

            float maxRatio = 0.0f;
            float curRatio = 0.0f;

            maxRatio = (float)nMaxScreenWidth / nMaxScreenHeight;

            foreach (int nHeight in listPrecomputedHeight)
            {
                foreach (Size size in listSize)
                {
                    curRatio = (float)size.Width / size.Height;
                    if ((size.Height == nHeight) && (Math.Abs(curRatio - maxRatio) < 0.001))
                    {
                        nRecommendWidth = size.Width;
                        nRecommendHeight = size.Height;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scans modes with the current bit depth and refresh rate, skipping any above
        /// MAX_FS_WIDTH*MAX_FS_HEIGHT pixels. A mode with the same ratio as nCurWidth/nCurHeight
        /// and more pixels than the current pick becomes the answer. If no mode matches the ratio,
        /// the result is nMaxWidth/nMaxHeight, the last mode that passed the pixel tests. Both
        /// outputs are 0 if the monitor lookup fails.
        /// </summary>
        public static void FindMaxSupportRes(IntPtr hMonitor, int nCurWidth, int nCurHeight, ref int nWidth, ref int nHeight)
        {
            nWidth = 0;
            nHeight = 0;

            string pDevice;
            if (hMonitor == IntPtr.Zero)
            {
                pDevice = null;
            }
            else
            {
                MONITORINFOEX monitorInfo = new MONITORINFOEX();
                monitorInfo.szDevice = new String(new char[32]);
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                if (WinApi.GetMonitorInfo(hMonitor, ref monitorInfo) == false)
                {
                    return;
                }
                pDevice = monitorInfo.szDevice;
            }

            DEVMODE devMode = new DEVMODE();
            devMode.dmDeviceName = new String(new char[32]);
            devMode.dmFormName = new String(new char[32]);
            devMode.dmSize = Convert.ToInt16(Marshal.SizeOf(devMode));

            WinApi.EnumDisplaySettings(pDevice, (int)WinApi.ENUM_CURRENT_SETTINGS, ref devMode);
            int nBitsPerPel = devMode.dmBitsPerPel;
            int nDisplayFrequency = devMode.dmDisplayFrequency;

            float fCurRatio = (float)nCurWidth / nCurHeight;

            int nMaxWidth = 0;
            int nMaxHeight = 0;
            int retNum = 0;
            int i = 0;
            // Mode indices start at 0, and the loop ends once EnumDisplaySettings returns 0 for an
            // index past the last mode.
            do
            {
                retNum = WinApi.EnumDisplaySettings(pDevice, i, ref devMode);
                i++;
                if ((devMode.dmBitsPerPel == nBitsPerPel) && (devMode.dmDisplayFrequency == nDisplayFrequency))
                {
                    float fCurRatio2 = (float)devMode.dmPelsWidth / devMode.dmPelsHeight;
                    if (((devMode.dmPelsWidth * devMode.dmPelsHeight) <= (MAX_FS_WIDTH * MAX_FS_HEIGHT)) &&
                        ((devMode.dmPelsWidth * devMode.dmPelsHeight) > (nWidth * nHeight)))
                    {
                        nMaxWidth = devMode.dmPelsWidth;
                        nMaxHeight = devMode.dmPelsHeight;

                        if (Math.Abs(fCurRatio - fCurRatio2) < 0.001)
                        {
                            nWidth = devMode.dmPelsWidth;
                            nHeight = devMode.dmPelsHeight;
                        }
                    }
                }
            } while (retNum != 0);

            if ((nWidth == 0) || (nHeight == 0))
            {
                nWidth = nMaxWidth;
                nHeight = nMaxHeight;
            }
        }

        /// <summary>
        /// Fills ScrnInfo for a monitor. maxWidth/maxHeight is the widest mode (tallest among equal
        /// widths) at the current depth and refresh rate. rcmdWidth/rcmdHeight comes from
        /// GetRecommendSize or, failing that, from a default size chosen by the maximum's ratio.
        /// Returns without changes if GetMonitorInfo fails.
        /// </summary>
        public static void GetScrnInfo(IntPtr hMonitor)
        {
            string pDevice;
            if (hMonitor == IntPtr.Zero)
            {
                pDevice = null;
            }
            else
            {
                MONITORINFOEX monitorInfo = new MONITORINFOEX();
                monitorInfo.szDevice = new String(new char[32]);
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                if (WinApi.GetMonitorInfo(hMonitor, ref monitorInfo) == false)
                {
                    return;
                }
                pDevice = monitorInfo.szDevice;
            }

            DEVMODE devMode = new DEVMODE();
            devMode.dmDeviceName = new String(new char[32]);
            devMode.dmFormName = new String(new char[32]);
            devMode.dmSize = Convert.ToInt16(Marshal.SizeOf(devMode));

            WinApi.EnumDisplaySettings(pDevice, (int)WinApi.ENUM_CURRENT_SETTINGS, ref devMode);
            int nBitsPerPel = devMode.dmBitsPerPel;
            int nDisplayFrequency = devMode.dmDisplayFrequency;

            List<Size> tempList = new List<Size>();
            int retNum = 0;
            int i = 0;
            do
            {
                retNum = WinApi.EnumDisplaySettings(pDevice, i, ref devMode);
                i++;
                if ((devMode.dmBitsPerPel == nBitsPerPel) && (devMode.dmDisplayFrequency == nDisplayFrequency))
                {
                    tempList.Add(new Size(devMode.dmPelsWidth, devMode.dmPelsHeight));
                    if (devMode.dmPelsWidth > ScrnInfo.maxWidth)
                    {
                        ScrnInfo.maxWidth = devMode.dmPelsWidth;
                        ScrnInfo.maxHeight = devMode.dmPelsHeight;
                    }
                    else if ((devMode.dmPelsWidth == ScrnInfo.maxWidth) && (devMode.dmPelsHeight > ScrnInfo.maxHeight))
                    {
                        ScrnInfo.maxHeight = devMode.dmPelsHeight;
                    }
                }
            } while (retNum != 0);

            int nCalRecWidth = 0;
            int nCalRecHeight = 0;
            double maxRatio = (double)ScrnInfo.maxWidth / (double)ScrnInfo.maxHeight;

            //start with max ratio, no default resolution
            if (GetRecommendSize(ScrnInfo.maxWidth, ScrnInfo.maxHeight, tempList, ref nCalRecWidth, ref nCalRecHeight))
            {
                ScrnInfo.rcmdWidth = nCalRecWidth;
                ScrnInfo.rcmdHeight = nCalRecHeight;
                return;
            }

            //start with default resolution
            double delta = 0.01;
            if (maxRatio >= 1.6 + delta)
            {
                nCalRecWidth = 1366;
                nCalRecHeight = 768;
            }
            else if (maxRatio <= 1.6 - delta)
            {
                nCalRecWidth = 1024;
                nCalRecHeight = 768;
            }
            else
            {
                nCalRecWidth = 1280;
                nCalRecHeight = 800;
            }
            // The second scan keeps the widest mode no larger than the target in both dimensions,
            // so a monitor without 1366x768 may get a narrower 768-high mode or something smaller.
            i = 0;
            do
            {
                retNum = WinApi.EnumDisplaySettings(pDevice, i, ref devMode);
                i++;
                if ((devMode.dmBitsPerPel == nBitsPerPel) && (devMode.dmDisplayFrequency == nDisplayFrequency) &&
                    (devMode.dmPelsWidth <= nCalRecWidth) && (devMode.dmPelsHeight <= nCalRecHeight))
                {
                    if (devMode.dmPelsWidth > ScrnInfo.rcmdWidth)
                    {
                        ScrnInfo.rcmdWidth = devMode.dmPelsWidth;
                        ScrnInfo.rcmdHeight = devMode.dmPelsHeight;
                    }
                    else if ((devMode.dmPelsWidth == ScrnInfo.rcmdWidth) && (devMode.dmPelsHeight > ScrnInfo.rcmdHeight))
                    {
                        ScrnInfo.rcmdHeight = devMode.dmPelsHeight;
                    }
                }
            } while (retNum != 0);
        }

        /// <summary>
        /// Only versions above 8 (8.1 and later) compute the factors, as logical screen size over
        /// physical primary resolution: 1536 logical over 1920 physical gives 0.8. On older
        /// systems, or if the resolution query fails, the refs keep the caller's values.
        /// </summary>
        public static void GetLocalToMonitorDpiFactor(ref float fReverseFactorX, ref float fReverseFactorY)
        {
            if (WinVersion <= WIN_8_VERSION)
            {
                return;
            }

            int nLogWidth = WinApi.GetDeviceCaps(WinApi.GetDC(System.IntPtr.Zero), (int)WinApi.DeviceCap.HORZRES);
            int nLogHeight = WinApi.GetDeviceCaps(WinApi.GetDC(System.IntPtr.Zero), (int)WinApi.DeviceCap.VERTRES);

            int nPhyWidth = 0;
            int nPhyHeight = 0;

            if (Global.GetPrimaryMonitorResolution(ref nPhyWidth, ref nPhyHeight) == true)
            {
                fReverseFactorX = (float)nLogWidth / (float)nPhyWidth;
                fReverseFactorY = (float)nLogHeight / (float)nPhyHeight;
            }
        }

        /// <summary>
        /// Centers the form on the primary monitor's size, with the origin taken as 0,0; on 8.1 and
        /// later that size is in physical pixels.
        /// </summary>
        public static void ChangeFormPosToPrimaryCenter(System.Windows.Forms.Form actForm)
        {
            int nScreenWidth = Global.GetScrnWidth(IntPtr.Zero);
            int nScreenHeight = Global.GetScrnHeight(IntPtr.Zero);
            actForm.Left = (nScreenWidth - actForm.Width) / 2;
            actForm.Top = (nScreenHeight - actForm.Height) / 2;
        }

        /// <summary>
        /// Saves Fsp to its own file first, then, when a single project file is set, embeds
        /// project.fsp, the cursor, photo, index text, background audio and images folder into it.
        /// The order matters because the embedded settings are read from the file just saved.
        /// </summary>
        public static void FspSaveInSingleProj()
        {
            Fsp.Save("");
            if (SingleProjectFile != "")
            {
                FsApi.SetExtendDataInProject(SingleProjectFile, ProjectFolder + "\\project.fsp", ProjectFolder + "\\icons\\cursor.gif", ProjectFolder + "\\" + Fsp.PhotoFile, ProjectFolder + "\\inteIndex.txt", ProjectFolder + "\\BGM.fsa",ProjectFolder+"\\images");
            }
        }

        /// <summary>
        /// Checks whether the monitor lists a mode of exactly scrnWidth x scrnHeight at its current
        /// depth and refresh rate. 1364 is turned back into 1366 because capture widths are rounded
        /// down to multiples of 4.
        /// </summary>
        private static bool ResExists(IntPtr hMonitor, int scrnWidth, int scrnHeight)
        {
            DEVMODE d = new DEVMODE();
            d.dmDeviceName = new String(new char[32]);
            d.dmFormName = new String(new char[32]);
            d.dmSize = Convert.ToInt16(Marshal.SizeOf(d));

            string pDevice;
            if (hMonitor == IntPtr.Zero)
            {
                pDevice = null;
            }
            else
            {
                MONITORINFOEX monitorInfo = new MONITORINFOEX();
                monitorInfo.szDevice = new String(new char[32]);
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                if (WinApi.GetMonitorInfo(hMonitor, ref monitorInfo) == false)
                {
                    return false;
                }
                pDevice = monitorInfo.szDevice;
            }

            if (scrnWidth == 1364)
            {
                scrnWidth = 1366;
            }

            WinApi.EnumDisplaySettings(pDevice, (int)WinApi.ENUM_CURRENT_SETTINGS, ref d);
            int nBitsPerPel = d.dmBitsPerPel;
            int nDisplayFrequency = d.dmDisplayFrequency;

            int ret = 0;
            int i = 0;
            do
            {
                ret = WinApi.EnumDisplaySettings(pDevice, i, ref d);
                i++;
                if ((d.dmBitsPerPel == nBitsPerPel) && (d.dmDisplayFrequency == nDisplayFrequency) &&
                    (d.dmPelsWidth == scrnWidth) && (d.dmPelsHeight == scrnHeight))
                {
                    return true;
                }
            } while (ret != 0);
            return false;
        }

        /// <summary>
        /// Counting pass only: MonitorEnumProc increments nMonitors for each monitor and records
        /// nothing else.
        /// </summary>
        public static bool GetMonitorNum()
        {
            nMonitors = 0;
            if (WinApi.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, MonitorEnumProc, COUNT_MONITOR))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the primary and saved-monitor indices to -1 and the count to 0 before
        /// enumerating, so values from an earlier call do not survive. Returns false when
        /// enumeration stops early, which MonitorEnumProc causes at a seventh monitor.
        /// </summary>
        public static bool GetAllMonitorInfo()
        {
            nPrimaryMonitorIndex = -1;
            nOldMonitorIndex = -1;
            nMonitors = 0;
            if (WinApi.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, MonitorEnumProc, GET_MONITOR_INFO))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Callback shared by both passes. dwData equal to COUNT_MONITOR only counts; any other
        /// value stores the monitor's rectangle and device name at index nMonitors and notes the
        /// primary monitor and the project's saved monitor.
        /// </summary>
        public static bool MonitorEnumProc(IntPtr hMonitor, IntPtr hDCMonitor, ref RECT lprcMonitor, IntPtr dwData)
        {
            if (dwData == COUNT_MONITOR)
            {
                nMonitors++;
            }
            else
            {
                // Reaching a seventh monitor returns false, which stops enumeration and makes
                // EnumDisplayMonitors fail; the arrays hold six entries.
                if ((nMonitors + 1) > 6)
                {
                    return false;
                }
                // The rectangle is stored even when GetMonitorInfo fails; in that case the name,
                // the primary flag and the saved-monitor match are skipped for that index.
                monitorRect[nMonitors] = lprcMonitor;
                MONITORINFOEX monitorInfo = new MONITORINFOEX();
                monitorInfo.szDevice = new String(new char[32]);
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                if (WinApi.GetMonitorInfo(hMonitor, ref monitorInfo))
                {
                    monitorName[nMonitors] = monitorInfo.szDevice;
                    if ((monitorInfo.dwFlags & MONITORINFOF_PRIMARY) > 0)
                    {
                        nPrimaryMonitorIndex = nMonitors;
                    }
                    if (monitorInfo.szDevice == Fsp.ScreenName)
                    {
                        nOldMonitorIndex = nMonitors;
                    }
                }
                nMonitors++;
            }
            return true;
        }

        /// <summary>
        /// Resets the native pen to red with the first argument 2; MyWindowProc calls this before
        /// toggling the canvas or whiteboard.
        /// </summary>
        public static void InitPenDraw()
        {
            int nPenColor = RgbToInt(255, 0, 0);
            FsApi.SetPenAttr(2, nPenColor);
        }

        /// <summary>
        /// Packs red into the low byte, then green, then blue (Windows COLORREF order): 255,0,0
        /// gives 255 and 0,0,255 gives 16,711,680.
        /// </summary>
        public static int RgbToInt(byte R, byte G, byte B)
        {
            int nColor = R + G * 256 + B * 65536;
            return nColor;
        }

        /// <summary>
        /// Appended to ProjectFolder to name the media and settings backups that RestoreIfBakExists
        /// and ClearFolder move back.
        /// </summary>
        public const string MEDIA_BAK = "\\media.fs.__";
        public const string PROJECT_BAK = "\\project.fsp.__";
        public static string g_strCursorBackup = "";

        /// <summary>
        /// Restores backups left in projFolder. A media.fs.move marker is handled first; then a
        /// media backup next to an existing project file replaces the current files.
        /// </summary>
        public static void RestoreIfBakExists(string singleProjFile, string projFolder)
        {
            // A media.fs.move marker is treated as a failed import. After a message, the backups
            // are restored only when the project file is missing, and the marker is then deleted.
            if (System.IO.File.Exists(projFolder + "\\media.fs.move"))
            {
                MessageBox.Show("Move file error during import!", Global.MsgTitle);
                if ((System.IO.File.Exists(singleProjFile) == false)
                    && System.IO.File.Exists(projFolder + MEDIA_BAK))
                {
                    Global.FsMoveFile(projFolder + MEDIA_BAK, singleProjFile);
                    Global.FsMoveFile(projFolder + PROJECT_BAK, projFolder + "\\project.fsp");
                }
                Global.FsDeleteFile(projFolder + "\\media.fs.move");
            }

            // The project file and a media backup existing together means a save point was left
            // behind; both backups replace the current files.
            if (System.IO.File.Exists(singleProjFile) && System.IO.File.Exists(projFolder + MEDIA_BAK))
            {
                MessageBox.Show(Lang.GetResource("frmEditor", "msgRestoreBackup", @"Editor failed to shut down correctly last time. The files will be restored to the most recent save point."));
                Global.FsMoveFile(projFolder + MEDIA_BAK, singleProjFile);
                Global.FsMoveFile(projFolder + PROJECT_BAK, projFolder + "\\project.fsp");
            }
        }

        /// <summary>
        /// Prepares ProjectFolder for the project in SingleProjectFile and loads Fsp. New projects
        /// start from default.fsp. Existing ones get their embedded settings extracted, with repair
        /// paths for interrupted recordings and damaged files. The method then restores backups,
        /// checks the project version, loads, repairs the index and copies template files.
        /// isProjUpgraded is only reset to false here. Any false return has already shown its own
        /// message, unless the user declined a prompt.
        /// </summary>
        public static bool InitProjectFolder(bool isNewProject, ref bool isProjUpgraded)
        {
            isProjUpgraded = false;

            if (System.IO.Directory.Exists(ProjectFolder) == false)
            {
                if (FsCreateFolder(ProjectFolder, false) == false)
                {
                    return false;
                }
            }

            // Writability and free space are checked on SingleProjectFolder, the folder holding
            // the project file, not on ProjectFolder.
            if (FolderWritable(SingleProjectFolder) == false)
            {
                System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmNewProject", "msgReadOnly", ""));
                return false;
            }

            long diskFreespace = FreeSpace(SingleProjectFolder);
            // Less than 100 MB free refuses to continue.
            if (diskFreespace < 100)
            {
                System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmNewProject", "msgDiskSpace", "") + ": " + diskFreespace + "MB");
                return false;
            }

            FsSetAttr(ProjectFolder);

            string videoSize = "";
            string audioBitRate = "";
            MediaFs.FixMessageType fixType = MediaFs.FixMessageType.NORMAL;
            if (isNewProject)
            {
                System.IO.File.Copy(Global.AppPath + @"\default.fsp", ProjectFolder + "\\project.fsp");
                videoSize = FsRegistry.GetSetting("configure", "videoSize", "");
                audioBitRate = FsRegistry.GetSetting("configure", "audioBitrate", "");
            }
            else
            {
                int err_code = 0;
                // The temporary recording file exists, so the last recording did not stop cleanly;
                // the whole file is verified before anything is extracted.
                if (System.IO.File.Exists(SingleProjectFile + Global.RECORD_TMP_FILE_NAME))
                {
                    bool verOk = VerifyFile(SingleProjectFile, true);
                    if (verOk == false)
                    {
                        return false;
                    }
                    //recover project.fsp from single project file
                    err_code = FsApi.GetExtendDataFromProject(SingleProjectFile, ProjectFolder + "\\project.fsp", ProjectFolder + "\\cursor.gif", ProjectFolder + "\\photo.gif", ProjectFolder + "\\inteIndex.txt", ProjectFolder + "\\BGM.fsa",ProjectFolder+"\\images");
                    // -1 from extraction means the project file holds no usable embedded data. It
                    // is rebuilt from the temporary settings file and bundled default images, and
                    // the temporary file is kept.
                    if (err_code == -1)
                    {
                        FsApi.SetExtendDataInProject(SingleProjectFile, SingleProjectFile+Global.RECORD_TMP_FILE_NAME, Global.AppPath + "\\template\\default\\icons\\cursor.gif", Global.AppPath + "\\encfiles\\photo.gif", ProjectFolder + "\\inteIndex.txt", "", "");
                        System.IO.File.Copy(SingleProjectFile + Global.RECORD_TMP_FILE_NAME, ProjectFolder + "\\project.fsp", true);
                        System.IO.File.Copy(Global.AppPath + "\\template\\bird\\icons\\cursor.gif", ProjectFolder + "\\cursor.gif", true);
                        System.IO.File.Copy(Global.AppPath + "\\encfiles\\photo.gif", ProjectFolder + "\\photo.gif", true);
                    }
                    else
                    {
                        // Extraction worked, so the temporary recording file and its folder are no
                        // longer needed.
                        System.IO.File.Delete(SingleProjectFile + Global.RECORD_TMP_FILE_NAME);
                        Global.FsDeleteFolder(SingleProjectFile + Global.RECORD_TMP_FOLDER);
                    }
                }
                else
                {
                    if (MediaFs.IsFsFmtCompatible(SingleProjectFile) == false)
                    {
                        return false;
                    }

                    err_code = FsApi.GetExtendDataFromProject(SingleProjectFile, ProjectFolder + "\\project.fsp", ProjectFolder + "\\cursor.gif", ProjectFolder + "\\photo.gif", ProjectFolder + "\\inteIndex.txt", ProjectFolder + "\\BGM.fsa",ProjectFolder+"\\images");
                    string projRev = ProjectFsp.GetFspVer(ProjectFolder + "\\project.fsp");
                    // An extraction error, or an empty version string from the extracted
                    // project.fsp, means the embedded data is damaged.
                    if (err_code == -1 || projRev == "")
                    {
                        // A failed whole-file check (0) means the media itself is damaged. After
                        // the user agrees, TryFix writes a repaired copy to .fixed (or (0).fixed,
                        // (1).fixed and so on if taken). The repaired copy is verified, the
                        // original is renamed to the first free .bak name, and the repair takes
                        // its place. If the media verifies, only the index needs rebuilding
                        // (ONLY_INDEX).
                        int verRet = FsApi.verifyWholeFsFile(SingleProjectFile);
                        if (verRet == 0)
                        {
                            if (System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmCommon", "msgTryFixEcmProblem", ""),MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                                return false;

                            frmStatus frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgTryFix", ""));
                            frmStatusObj.Show();
                            string newFile = SingleProjectFile + ".fixed";
                            int iCopy = 0;
                            while (System.IO.File.Exists(newFile))
                            {
                                newFile = SingleProjectFile + "(" + iCopy + ").fixed";
                                iCopy++;
                            }
                            FsApi.TryFix(SingleProjectFile, newFile);
                            while (FsApi.IsTryFixFinish() == 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                // WIN_10_VERSION is 100, so this waits 100 ms per poll.
                                System.Threading.Thread.Sleep(Global.WIN_10_VERSION);
                            };
                            FsApi.CloseTryFixThread();
                            frmStatusObj.Close();
                            frmStatusObj = null;

                            verRet = FsApi.verifyWholeFsFile(newFile);
                            if (verRet == 0)
                            {
                                Global.FsDeleteFile(newFile);
                                System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), MsgTitle);
                                return false;
                            }

                            string oldBakFile = SingleProjectFile + ".bak";
                            iCopy = 0;
                            while (File.Exists(oldBakFile))
                            {
                                oldBakFile = SingleProjectFile + "(" + iCopy + ").bak";
                                iCopy++;
                            }
                            Global.FsMoveFile(SingleProjectFile, oldBakFile);
                            Global.FsMoveFile(newFile, SingleProjectFile);

                            fixType = MediaFs.FixMessageType.DELETE_CONTENT;
                        }
                        else
                        {
                            if (System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmCommon", "msgTryFixEcmProblem", ""), MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                return false;
                            }
                            fixType = MediaFs.FixMessageType.ONLY_INDEX;
                        }
                        // In both repair cases project.fsp, the cursor and the photo are reset to
                        // bundled defaults and embedded into the project file.
                        System.IO.File.Copy(Global.AppPath + @"\default.fsp", ProjectFolder + "\\project.fsp", true);
                        System.IO.File.Copy(Global.AppPath + "\\template\\bird\\icons\\cursor.gif", ProjectFolder + "\\cursor.gif", true);
                        System.IO.File.Copy(Global.AppPath + "\\encfiles\\photo.gif", ProjectFolder + "\\photo.gif", true);
                        FsApi.SetExtendDataInProject(SingleProjectFile, ProjectFolder + "\\project.fsp", ProjectFolder + "\\cursor.gif", ProjectFolder + "\\photo.gif", ProjectFolder + "\\inteIndex.txt", "", "");
                    }
                }
            }

            //if editor failed to shutdown correctly, the files will be restored to the most recent save point
            RestoreIfBakExists(SingleProjectFile, ProjectFolder);

            //before load project.fsp, can we check if this project was recorded by super newer version DalvoTro?
            string strProjVer = ProjectFsp.GetFspVer(ProjectFolder + "\\project.fsp");
            // Only the major part counts: "10.2" gives 10, which is above PRODUCT_MAJOR_VERSION
            // (9) and is rejected, while "9.0" passes. An empty version string fails TryParse.
            string[] arrProjVer = strProjVer.Split('.');
            int nMajorVer = 0;
            if (int.TryParse(arrProjVer[0], out nMajorVer) == false)
            {
                MessageBox.Show("Unrecognized project version!", MsgTitle);
                return false;
            }
            int projVer = int.Parse(arrProjVer[0]);
            if (projVer > @Global.PRODUCT_MAJOR_VERSION)
            {
                String strMsg = Lang.GetResource("frmCommon", "msgNeedNewVer", "Incompatible project version! Please upgrade your %p!");
                MessageBox.Show(strMsg, MsgTitle);
                return false;
            }

            if (!Fsp.Load(ProjectFolder + "\\project.fsp", false, "project/"))
            {
                return false;
            }

            // Renames the extracted photo.gif to the photo name the project uses, unless that file
            // already exists.
            if (System.IO.File.Exists(ProjectFolder + "\\photo.gif") && (System.IO.File.Exists(ProjectFolder + "\\" + Fsp.PhotoFile) == false))
            {
                System.IO.File.Move(ProjectFolder + "\\photo.gif", ProjectFolder + "\\" + Fsp.PhotoFile);
            }


            // Reason:
            // If this file is empty, it must be a fake project, and it must pass the "IsFsFmtCompatible" check
            // This check is to ensure that if an FSP file, even if it is a fake project must be able to import successfully
            if (System.IO.File.Exists(SingleProjectFile) && (FsApi.IsEmptyProject(SingleProjectFile) == 0) && (MediaFs.IsFsFmtCompatible(SingleProjectFile) == false))
            {
                return false;
            }

            //<configure> fill in when new project
            if (isNewProject)
            {
                bool bNeedSave = false;
                if (Recorder != "PPT")
                {
                    // The title is the file name without .ecm: "demo.ecm" gives "demo". Any other
                    // extension is kept in the title. PPT recordings do not set a title here.
                    Fsp.Title = Path.GetFileName(SingleProjectFile);
                    if (Path.GetExtension(Fsp.Title) == Global.DOT_PROJECT_FILE_EXTENSION)
                    {
                        Fsp.Title = Fsp.Title.Substring(0, Fsp.Title.Length - Global.DOT_PROJECT_FILE_EXTENSION.Length);
                    }
                    bNeedSave = true;
                }

                // Registry defaults for video size and audio bitrate apply only to new projects,
                // and Fsp is saved only if something changed.
                if (videoSize != "")
                {
                    Fsp.VideoSize = videoSize;
                    bNeedSave = true;
                }
                if (audioBitRate != "")
                {
                    Fsp.AudioBitrate = audioBitRate;
                    bNeedSave = true;
                }
                if (bNeedSave)
                {
                    Fsp.Save("");
                }
            }
            TopicSN = Fsp.IndexList.Count;		//for appending new records at editing mode

            // FixProjectFile runs when there are index entries, or when an existing project has
            // media but no entries; a new empty project skips it. fixType tells it what kind of
            // repair happened above.
            if ((Fsp.IndexList.Count > 0) ||
                (!isNewProject && (Fsp.IndexList.Count == 0) && (FsApi.GetLength(SingleProjectFile) > 0)))
            {
                if (MediaFs.FixProjectFile(Fsp, fixType) == false)
                {
                    return false;
                }
            }

            //copy template files if of updating
            if (System.IO.File.Exists(ProjectFolder + "\\index.html") == false)
            {
                CopyTemplate();
            }
            else if (System.IO.File.Exists(ProjectFolder + "\\cursor.gif"))
            {
                System.IO.File.Copy(ProjectFolder + "\\cursor.gif", ProjectFolder + "\\icons\\cursor.gif", true);
                Global.FsDeleteFile(ProjectFolder + "\\cursor.gif");
            }

            return true;
        }

        /// <summary>
        /// Identical path strings count as equal without opening either file. Otherwise the lengths
        /// are compared, then the bytes one at a time until they differ or both reach the end (-1);
        /// the files are equal only if the last bytes read match.
        /// </summary>
        private static bool FileCompare(string file1, string file2)
        {
            if (file1 == file2)
            {
                return true;
            }

            int file1byte, file2byte;
            FileStream fs1;
            FileStream fs2;

            fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read);
            fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read);
            if (fs1.Length != fs2.Length)
            {
                fs1.Close();
                fs2.Close();
                return false;
            }

            do
            {
                file1byte = fs1.ReadByte();
                file2byte = fs2.ReadByte();
            } while ((file1byte == file2byte) && (file1byte != -1));

            fs1.Close();
            fs2.Close();
            return ((file1byte - file2byte) == 0);
        }

        /// <summary>
        /// For exports of at least 1920x1080 in both dimensions, replaces strCursorFile with the
        /// bundled large cursor, but only when it is byte-identical to the template's cursor. The
        /// original is copied to strCursorFile.bak and the path is remembered in g_strCursorBackup
        /// for DoRecoverCursor.
        /// </summary>
        public static void DoDalvadexWant(string strCursorFile, int nExportWidth, int nExportHeight)
        {
            if (nExportWidth < 1920 || nExportHeight < 1080)
            {
                return;
            }
            // The template named in Fsp is used if its folder exists, and "default" otherwise.
            string strCursorDefault = AppPath + "\\template\\" + Global.Fsp.Template;
            if (System.IO.Directory.Exists(strCursorDefault) == false)
            {
                strCursorDefault = Global.AppPath + "\\template\\" + "default";
            }
            strCursorDefault += "\\icons\\cursor.gif";

            if (FileCompare(strCursorFile, strCursorDefault))
            {
                g_strCursorBackup = strCursorFile + ".bak";
                System.IO.File.Copy(strCursorFile, g_strCursorBackup, true);
                System.IO.File.Copy(AppPath + "\\res\\image\\cursor_big.gif", strCursorFile, true);
            }
        }

        /// <summary>
        /// Undoes DoDalvadexWant by copying the backup back and deleting it. g_strCursorBackup is
        /// cleared even when no backup exists, so a second call does nothing.
        /// </summary>
        public static void DoRecoverCursor(string strCursorFile)
        {
            if (System.IO.File.Exists(g_strCursorBackup))
            {
                System.IO.File.Copy(g_strCursorBackup, strCursorFile, true);
                System.IO.File.Delete(g_strCursorBackup);
            }
            g_strCursorBackup = "";
        }

        /// <summary>
        /// Copies the bundled encfiles and the project's template into ProjectFolder, then saves
        /// and embeds the result through FspSaveInSingleProj.
        /// </summary>
        public static void CopyTemplate()
        {
            //backup the old photo file & copy encfiles (ex. photo.gif) & project name
            if (System.IO.File.Exists(ProjectFolder + "\\" + Fsp.PhotoFile))
            {
                // The encfiles copy can overwrite the project's photo, so the existing photo is
                // moved aside as bak.<name> and moved back after both copies.
                Global.FsMoveFile(ProjectFolder + "\\" + Fsp.PhotoFile, ProjectFolder + "\\bak." + Fsp.PhotoFile);
            }
            FsCopyFolder(AppPath + "\\encfiles", ProjectFolder);

            //copy template folder
            if (Directory.Exists(AppPath + "\\template\\" + Global.Fsp.Template) == false)
            {
                // An unknown template name is replaced by "default" in Fsp, and
                // FspSaveInSingleProj then saves that change.
                Global.Fsp.Template = "default";
            }
            FsCopyFolder(AppPath + "\\template\\" + Global.Fsp.Template, ProjectFolder);

            if (System.IO.File.Exists(ProjectFolder + "\\cursor.gif"))
            {
                System.IO.File.Copy(ProjectFolder + "\\cursor.gif", ProjectFolder + "\\icons\\cursor.gif", true);
                System.IO.File.Delete(ProjectFolder + "\\cursor.gif");
            }
            // Removes index.jpg and pic.jpg left by the copies; missing files are ignored.
            Global.FsDeleteFile(ProjectFolder + "\\index.jpg");
            Global.FsDeleteFile(ProjectFolder + "\\pic.jpg");

            if (System.IO.File.Exists(ProjectFolder + "\\bak." + Fsp.PhotoFile))
            {
                Global.FsMoveFile(ProjectFolder + "\\bak." + Fsp.PhotoFile, ProjectFolder + "\\" + Fsp.PhotoFile);
            }

            FspSaveInSingleProj();
        }

        /// <summary>
        /// Prepares and starts the native encoder in the numbered steps below, returning true once
        /// EncoderStart has been called. startEncoderPos receives the length of existing media, or
        /// 0 for a new or emptied project, so the new recording is appended after it. Every failure
        /// path closes the status form before returning false, and exceptions show their message.
        /// Non-PPT recordings create their own status form, replacing any that was passed in.
        /// </summary>
        public static bool StartEncoder(ref int startEncoderPos, frmStatus frmStatusObj = null, ExeBeforeEncodeStart pfnExeBeforeEncodeStart = null)
        {
            // The setting is stored in both a local variable and the static field. A device error
            // can turn on the static field only, and the system-audio decision below reads the
            // local one.
            bool bRecordingWithSilent = (FsRegistry.GetSetting("configure", "chkSilentMode", "0") == "1");
            Global.bRecordingWithSilent = bRecordingWithSilent;

            try
            {
                if (Recorder != "PPT")
                {
                    frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgPrepareRecord", ""));
                    frmStatusObj.Show();
                    frmStatusObj.Refresh();
                }

                //Step 1. Reset AV Device
                if (FsApi.fsResetAVDevice() == 0)
                {
                    if (frmStatusObj != null)
                    {
                        frmStatusObj.Close();
                        frmStatusObj = null;
                    }
                    MessageBox.Show("ResetAVDevice Error!", Global.MsgTitle);
                    return false;
                }

                //Step 2. Select AV Device
                bool isAudioOnly = false;
                if (Fsp.VideoSize == "") //audio only
                {
                    isAudioOnly = true;
                }
                // SetDeviceFromReg returns -1 when no audio device was chosen, 2 for a DV video
                // device, 3 for another video device, and 1 for audio only.
                int ret = SetDeviceFromReg(isAudioOnly);
                // Without an audio device the user may continue silently; answering Yes sets the
                // static bRecordingWithSilent.
                if (ret < 0 && !Global.bRecordingWithSilent)
                {

                    if (frmStatusObj != null)
                    {
                        frmStatusObj.Visible = false;
                    }
                    if (MessageBox.Show(Lang.GetResource("frmCommon", "msgAudioErrContinueWithSilent", ""), MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        if (frmStatusObj != null)
                        {
                            frmStatusObj.Close();
                            frmStatusObj = null;
                        }
                        return false;
                    }
                    else
                    {
                        if (frmStatusObj != null)
                        {
                            frmStatusObj.Visible = true;
                        }
                        Global.bRecordingWithSilent = true;
                    }
                }
                else if ((ret == 1) && (Fsp.VideoSize != "") && System.IO.File.Exists(ProjectFolder + "\\project.fsp"))
                {
                    // With only an audio device, a project that had a video size becomes an
                    // audio-only project and is saved with a video bitrate of "96".
                    Fsp.VideoSize = "";
                    Fsp.VideoBitrate = "96"; //96kbps
                    FspSaveInSingleProj();
                }

                // Silent recording clears the audio device selection in the native layer.
                if (Global.bRecordingWithSilent)
                    FsApi.fsSetAudioDevice("");

                // Without a media file, leftover index entries point at nothing and are cleared.
                if (!System.IO.File.Exists(SingleProjectFile) && (Fsp.IndexList.Count > 0))
                {
                    Fsp.IndexList.RemoveRange(0, Fsp.IndexList.Count);
                }

                // EncoderState -1 is polled every 100 ms (WIN_10_VERSION) until it changes. After
                // more than 50 polls (WIN_2000_VERSION), about 5 seconds, recording is refused.
                if (FsApi.EncoderState() == -1)
                {
                    int wait_count = 0;
                    do
                    {
                        System.Threading.Thread.Sleep(Global.WIN_10_VERSION);
                        wait_count++;
                        if (wait_count > Global.WIN_2000_VERSION)
                        {
                            MessageBox.Show(Lang.GetResource("frmMainBar", "msgFsdError", ""), Global.MsgTitle);
                            if (frmStatusObj != null)
                            {
                                frmStatusObj.Close();
                                frmStatusObj = null;
                            }
                            return false;
                        }
                    } while (FsApi.EncoderState() == -1);
                }

                // Hotkeys are on unless chkEnableHotKey is "0"; non-numeric text would throw and
                // end in the catch below.
                FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));

                string actBkFile = SingleProjectFile;
                startEncoderPos = 0;
                // An existing but empty project file is deleted, after the configured audio
                // bitrate (default "64") is saved, so the encoder starts a fresh file. A non-empty
                // file is appended to from its current length.
                if (System.IO.File.Exists(actBkFile) && (FsApi.IsEmptyProject(SingleProjectFile) != 0))
                {
                    Fsp.AudioBitrate = FsRegistry.GetSetting("configure", "audioBitrate", "64");
                    Fsp.Save("");
                    System.IO.File.Delete(actBkFile);
                }
                if (System.IO.File.Exists(actBkFile))
                {
                    startEncoderPos = FsApi.GetLength(actBkFile);
                }

                //Step 3. Setting
                ret = FsApi.EncoderSetFilename(actBkFile, ProjectFolder + "\\project.fsp", ProjectFolder + "\\inteIndex.txt");
                // Right and bottom are the inclusive edges computed by CheckSystemEnv.
                ret = FsApi.SetCaptureArea(CapLeft, CapTop, CapRight, CapBottom);

                // "best" gives 30, "high" 20, "medium" and any unknown value 10, and "low" 4.
                switch (FsRegistry.GetSetting("configure", "frameRateLevel", "medium"))
                {
                    case "best":
                        FsApi.SetCaptureFrameRate(30);
                        break;
                    case "high":
                        FsApi.SetCaptureFrameRate(20);
                        break;
                    case "medium":
                        FsApi.SetCaptureFrameRate(10);
                        break;
                    case "low":
                        FsApi.SetCaptureFrameRate(4);
                        break;
                    default:
                        FsApi.SetCaptureFrameRate(10);
                        break;
                }


                // The layered-window option applies only before Windows 8, and only when the
                // stored AeroState is "0".
                if (WinVersion < WIN_8_VERSION &&
                    (FsRegistry.GetSetting("configure", "chkLayeredWin", "0") == "1") &&
                    (FsRegistry.GetSetting("configure", "AeroState", "0") == "0"))
                {
                    FsApi.EncoderTransparent();
                }

                int recSysAudio = Convert.ToInt32(FsRegistry.GetSetting("configure", "chkRecSystemAudio", "0"));
                // System audio requires the setting, Vista or later, native support, and no silent
                // mode as read at the start of this method.
                if (Convert.ToBoolean(recSysAudio) && (WinVersion >= WIN_VISTA_VERSION) &&
                    Convert.ToBoolean(FsApi.CanRecordSystemAudio()) && !bRecordingWithSilent)
                {
                    FsApi.EnableRecSystemAudio(Convert.ToInt32(true));
                }
                else
                {
                    FsApi.EnableRecSystemAudio(Convert.ToInt32(false));
                }

                // The stored level is clamped to 0..4 by GetAudioNoiseSuppressionLevel.
                FsApi.fsSetAudioSuppressionLevel(GetAudioNoiseSuppressionLevel());

                FsApi.EncoderInitDevice();
                int initRet = FsApi.EncoderQueryDevice();

                // If the device query fails (0) on Vista or later, the device is closed and
                // retried once with the Vista capture method. EnableRecVistaAudio stays true
                // afterwards, so later recordings in the process skip this retry.
                if ((initRet == 0) && (WinVersion >= WIN_VISTA_VERSION) && (!EnableRecVistaAudio))
                {
                    FsApi.EncoderCloseDevice();
                    EnableRecVistaAudio = true;
                    FsApi.fsSetVistaMethodCaptureAudio(Convert.ToInt32(true));
                    FsApi.EncoderInitDevice();
                    initRet = FsApi.EncoderQueryDevice();
                }

                if (initRet == 0)
                {
                    if (frmStatusObj != null)
                    {
                        frmStatusObj.Close();
                        frmStatusObj = null;
                    }
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgAudioErr", ""), Global.MsgTitle);
                    FsApi.EncoderCloseDevice();
                    return false;
                }

                if (frmStatusObj != null)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                }

                // Lets the UI repaint after the status form closes, then waits 200 ms before
                // checking the slideshow.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(200);

                // A slideshow that ended during setup cancels the start and removes the temporary
                // recording folder.
                if ((Recorder == "PPT") && (IsSlideShowRunning() == false))
                {
                    FsApi.EncoderCloseDevice();
                    Global.FsDeleteFolder(SingleProjectFile + Global.RECORD_TMP_FOLDER);
                    return false;
                }

                //Step 4. Start
                if (pfnExeBeforeEncodeStart != null)
                {
                    // Runs the caller's hook immediately before EncoderStart, after all device
                    // checks have passed.
                    pfnExeBeforeEncodeStart();
                }
                Global.DoEncoding = true;
                ret = FsApi.EncoderStart(0);
                // The timer fires every 3000 ms on a pool thread. Its handler only posts
                // UWM_CHECK_STATUS, so CheckDalvoTroStatus runs on the subclassed window's thread.
                if (m_SendNoopTimer == null)
                {
                    m_SendNoopTimer = new System.Timers.Timer(3000);
                    m_SendNoopTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendNoopTimer_Elapsed);
                }
                m_SendNoopTimer.Enabled = true;

                // Registry tokens mark a recording in progress. For PPT, touchtime holds the
                // TickCount that IsAppTouching compares against.
                if (Recorder != "PPT")
                {
                    FsRegistry.SaveSetting("tokens\\SydeTo", "recording", "1");
                }
                else
                {
                    FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "1");
                    FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", Environment.TickCount.ToString());
                    FsRegistry.SaveSetting("tokens\\PowerPoint", "project", SingleProjectFile);
                }
                // Writes the project settings to the temporary recording file (see
                // RECORD_TMP_FILE_NAME). InitProjectFolder uses this file to recover if the
                // recording ends abnormally.
                Fsp.Save(SingleProjectFile + RECORD_TMP_FILE_NAME);
                return true;
            }
            catch (Exception e)
            {
                if (frmStatusObj != null)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                }
                MessageBox.Show(e.Message, "StartEncoder()");
                return false;
            }
        }

        /// <summary>
        /// Runs on a timer thread; PostMessage hands the check to the window thread instead of
        /// touching forms here.
        /// </summary>
        private static void SendNoopTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            WinApi.PostMessage(hWndSrcWindow, UWM_CHECK_STATUS, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// States 0 to 2 are silent. State -1 and every state above 3 first invoke F12Stop to end
        /// the recording and then show a message; state 3 shows its message without stopping. The
        /// timer is disabled while the state-3 box is open, so no further ticks arrive until it
        /// closes.
        /// </summary>
        private static void CheckDalvoTroStatus()
        {
            int state = FsApi.EncoderState();

            if (state > 3 || state == -1)
            {
                F12Stop.Invoke();
            }

            switch (state)
            {
                case -1:
                    frmMsgBox.ShowEx(Lang.GetResource("frmCommon", "msgFsdCrash", ""), "", false, true);
                    break;
                case 3:
                    m_SendNoopTimer.Enabled = false;
                    frmMsgBox.ShowEx("write, create or open file error!", "", false, true);
                    m_SendNoopTimer.Enabled = true;
                    break;
                case 4:
                    //WAVE buffer overlow
                    frmMsgBox.ShowEx("WAVE buffer overlow!", "", false, true);
                    break;
                case 5:
                    //VIDEO buffer overlow
                    frmMsgBox.ShowEx("VIDEO buffer overlow!", "", false, true);
                    break;
                case 6:
                    //AUDIO buffer overlow
                    frmMsgBox.ShowEx("AUDIO buffer overlow!", "", false, true);
                    break;
                case 7:
                    //CURSOR buffer overlow
                    frmMsgBox.ShowEx("CURSOR buffer overlow!", "", false, true);
                    break;
                case 8:
                    //SCREEN buffer overlow
                    frmMsgBox.ShowEx("SCREEN buffer overlow!", "", false, true);
                    break;
                case 9:
                    //MEMORY allocation error
                    frmMsgBox.ShowEx("MEMORY allocation error!", "", false, true);
                    break;
                case 10:
                    //file size exceeds MAX limit
                    int sizeGB = 4;
                    try
                    {
                        var drvInfo = new DriveInfo(Global.SingleProjectFile.Substring(0, 1));
                        if (drvInfo.DriveFormat == "NTFS")
                        {
                            sizeGB = 16;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    frmMsgBox.ShowEx(Lang.GetResource("frmMainBar", "msgMaxFsSizeOnRecording", "").Replace("%s", sizeGB.ToString()), "", false, true);
                    break;
                case 11:
                    frmMsgBox.ShowEx("Get cursor icon error!", "", false, true);
                    break;
                case 12:
                    frmMsgBox.ShowEx("DalvoTro does not have support for changing screen resolution", "", false, true);
                    break;
                case 13:
                    frmMsgBox.ShowEx(@"There is not enough free disk space! (free disk space < 100MB)", "", false, true);
                    break;
                case 14:
                    frmMsgBox.ShowEx(Lang.GetResource("frmMainBar", "msgSystemAudioError", ""), "", false, true);
                    break;
                case 0:
                case 1:
                case 2:
                    //do nothing
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stops the status timer first so no status check runs during shutdown, removes the
        /// drawing layers, and stops the encoder behind a status form (argument 800 for PPT, 400
        /// otherwise). A final state of 3 is a write error: a message is shown, false is returned
        /// and the temporary recording files are kept for recovery. Any other state deletes them.
        /// Registry tokens are cleared in both cases.
        /// </summary>
        public static bool StopEncoder()
        {
            bool ret = false;

            if (m_SendNoopTimer != null)
            {
                m_SendNoopTimer.Enabled = false;
                m_SendNoopTimer = null;
            }

            LVDTimes = 0;
            if (frmVolMsgObj != null)
            {
                frmVolMsgObj.Close();
                frmVolMsgObj = null;
            }

            FsApi.DeleteCanvas();
            FsApi.DeleteWhiteboard();

            frmStatus frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgEncoderStop", ""));
            frmStatusObj.Show();
            frmStatusObj.Refresh();

            if (Recorder == "PPT")
            {
                FsApi.EncoderStop(800);
            }
            else
            {
                FsApi.EncoderStop(400);
            }
            frmStatusObj.Close();

            // Hides the PPT masks shown by CheckSystemEnv; the forms stay allocated for the next
            // recording.
            if (frmMaskObj[0].Visible)
            {
                frmMaskObj[0].Hide();
            }
            if (frmMaskObj[1].Visible)
            {
                frmMaskObj[1].Hide();
            }

            int endState = FsApi.EncoderState();
            if (endState == 3)
            {
                MessageBox.Show("Write file error!", Global.MsgTitle);
            }
            else
            {
                ret = true;

                if (System.IO.File.Exists(SingleProjectFile + RECORD_TMP_FILE_NAME))
                {
                    System.IO.File.Delete(SingleProjectFile + RECORD_TMP_FILE_NAME);
                }
                Global.FsDeleteFolder(SingleProjectFile + Global.RECORD_TMP_FOLDER);
            }

            // When IsExpired is set, the produced file is tagged through the native SetFreeTag.
            if (IsExpired)
            {
                FsApi.SetFreeTag(SingleProjectFile);
            }

            if (Recorder == "PPT")
            {
                FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "0");
                FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", "0");
                FsRegistry.SaveSetting("tokens\\PowerPoint", "project", "");
            }
            else
            {
                FsRegistry.SaveSetting("tokens\\SydeTo", "recording", "0");
            }
            return ret;
        }

        /// <summary>
        /// Called repeatedly and returns true while the level stays at 5 or below. A level above 5
        /// resets the counter and returns false. The 51st consecutive low call (counter above
        /// WIN_2000_VERSION, 50) shows frmVolMsg, resets the counter and returns false.
        /// </summary>
        public static bool LowVolDetect()
        {
            LVDTimes++;

            if (LVDTimes > WIN_2000_VERSION)
            {
                LVDTimes = 0;
                frmVolMsgObj = new frmVolMsg();
                frmVolMsgObj.Show();
                return false;
            }
            else
            {
                int nowVol = RecVol;
                if (nowVol > 5)
                {
                    LVDTimes = 0;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Hex-encodes the UTF-16 little-endian bytes with an "&amp;H" prefix: "AB" gives bytes 41
        /// 00 42 00 and so "&amp;H41004200". An empty input gives "" without the prefix.
        /// </summary>
        public static string StrToHex(string inputStr)
        {
            string returnStr = "";
            byte[] b = System.Text.Encoding.Unicode.GetBytes(inputStr);
            for (int i = 0; i < b.Length; i++)
            {
                string s = b[i].ToString("X2");
                returnStr += s;
            }
            if (returnStr.Length > 0)
            {
                returnStr = "&H" + returnStr;
            }
            return returnStr;
        }

        /// <summary>
        /// Reverses StrToHex: after "&amp;H" it takes four hex digits per character and swaps the
        /// two byte pairs, so "4100" becomes "0041", which is 'A'. Input without the prefix, or
        /// only two characters long, gives "".
        /// </summary>
        public static string HexToStr(string inputHex)
        {
            string returnStr = "";
            if ((inputHex.Length > 2) && (inputHex.Substring(0, 2) == "&H"))
            {
                for (int i = 2; i < inputHex.Length; i += 4)
                {
                    string s = inputHex.Substring(i + 2, 2) + inputHex.Substring(i, 2);
                    string c = (Convert.ToChar(Convert.ToInt32(s, 16)).ToString());
                    returnStr += c;
                }
            }
            return returnStr;
        }

        /// <summary>
        /// Asks the native layer for a device list in a 1024-character buffer. On success (1) it
        /// splits the entries at "_&amp;&amp;_" and each entry at "##" into a name and a category.
        /// Any other result leaves deviceAry null and returns false.
        /// </summary>
        public static bool GetDeviceAry(ref AVDevice[] deviceAry, string deviceCategory = "audio")
        {
            int nRet = 0;
            StringBuilder deviceList = new StringBuilder(1024);
            if (deviceCategory == "video")
            {
                nRet = FsApi.fsQueryVideoDevice(deviceList, deviceList.Capacity);
            }
            else
            {
                nRet = FsApi.fsQueryAudioDevice(deviceList, deviceList.Capacity);
            }
            if (nRet == 1)
            {
                string[] dList = deviceList.ToString().Split(new string[] { "_&&_" }, StringSplitOptions.RemoveEmptyEntries);
                deviceAry = new AVDevice[dList.Length];
                for (int i = 0; i < dList.Length; i++)
                {
                    var d = dList[i].Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                    deviceAry[i] = new AVDevice();
                    deviceAry[i].Name = d[0];
                    deviceAry[i].Category = d[1];
                }
                return true;
            }
            deviceAry = null;
            return false;
        }

        /// <summary>
        /// Starts from the device names saved in the registry, with empty categories, and lets
        /// SetCurDevice pick and set the real devices. SetCurDevice writes its choice back into the
        /// two objects, and the return code is read from them: 2 for a DV category, -1 for an empty
        /// audio name, 3 for a non-empty video name, otherwise 1.
        /// </summary>
        public static int SetDeviceFromReg(bool isAudioOnly)
        {
            AVDevice curVideoDevice = new AVDevice();
            AVDevice curAudioDevice = new AVDevice();
            curAudioDevice.Name = FsRegistry.GetSetting("configure", "audioDevice", "");
            curAudioDevice.Category = "";
            curVideoDevice.Name = FsRegistry.GetSetting("configure", "videoDevice", "");
            curVideoDevice.Category = "";

            AVDevice[] videoAry = null;
            AVDevice[] audioAry = null;
            SydeTo.Global.GetDeviceAry(ref videoAry, "video");
            SydeTo.Global.GetDeviceAry(ref audioAry, "audio");

            Global.SetCurDevice(isAudioOnly, true, curVideoDevice, curAudioDevice, videoAry, audioAry);

            if (curVideoDevice.Category == "DV")
                return 2;
            else if (curAudioDevice.Name == "")
                return -1;
            else if (curVideoDevice.Name != "")
                return 3;
            return 1;
        }

        /// <summary>
        /// A DV video device, if listed, takes priority; it becomes the video device and no audio
        /// device is set, because its category is "DV". Otherwise, unless isAudioOnly, the saved
        /// video device is used when listed, or the first listed one when mustBeCurVideoDevice is
        /// false. The audio device is the saved one if listed, or else the first listed. On success
        /// the choices are copied into curVideoDevice and curAudioDevice; a native failure shows a
        /// message and returns with them unchanged.
        /// </summary>
        public static void SetCurDevice(bool isAudioOnly, bool mustBeCurVideoDevice, AVDevice curVideoDevice, AVDevice curAudioDevice, AVDevice[] videoDeviceAry, AVDevice[] audioDeviceAry)
        {
            AVDevice firDVDevice = new AVDevice();
            AVDevice firAudioDevice = new AVDevice();

            //Find DV device if it exists.
            if (videoDeviceAry != null)
            {
                foreach (AVDevice v in videoDeviceAry)
                {
                    if (v.Category == "DV")
                    {
                        firDVDevice.CopyFrom(v);
                        break;
                    }
                }
            }

            if (!isAudioOnly && (firDVDevice.Category != "DV"))
            {
                bool curVideoDeviceExisted = false;
                if (videoDeviceAry != null)
                {
                    foreach (AVDevice v in videoDeviceAry)
                    {
                        if (v.Name == curVideoDevice.Name)
                        {
                            curVideoDeviceExisted = true;
                            break;
                        }
                    }
                    if (curVideoDeviceExisted)
                    {
                        firDVDevice.CopyFrom(curVideoDevice);
                    }
                    else
                    {
                        if (!mustBeCurVideoDevice)
                        {
                            firDVDevice.CopyFrom(videoDeviceAry[0]);
                        }
                    }
                }
            }

            int ret = 0;
            //Set video device
            if (firDVDevice.Name != "")
            {
                ret = FsApi.fsSetVideoDevice(firDVDevice.Name);
                if (ret == 0)
                {
                    MessageBox.Show("SetVideoDevice Error");
                    return;
                }
            }

            //Set audio device
            if ((firDVDevice.Category != "DV") && (audioDeviceAry != null))
            {
                bool curAudioDeviceExisted = false;
                foreach (AVDevice a in audioDeviceAry)
                {
                    if (a.Name == curAudioDevice.Name)
                    {
                        curAudioDeviceExisted = true;
                        break;
                    }
                }
                if (curAudioDeviceExisted)
                {
                    firAudioDevice.CopyFrom(curAudioDevice);
                }
                else
                {
                    firAudioDevice.CopyFrom(audioDeviceAry[0]);
                }
                ret = FsApi.fsSetAudioDevice(firAudioDevice.Name);
                if (ret == 0)
                {
                    MessageBox.Show("SetAudioDevice Error");
                    return;
                }
            }
            curVideoDevice.CopyFrom(firDVDevice);
            curAudioDevice.CopyFrom(firAudioDevice);
        }

        /// <summary>
        /// Runs the native device check. On -1 it resets the devices, reselects the named audio
        /// device and checks once more. On success on Vista or later, it reads the current audio
        /// device into a space-filled 1024-character buffer and creates the audio mixer for it.
        /// Exceptions return -1.
        /// </summary>
        public static int DoubleCheckAVDevice(IntPtr videoHwnd, int width, int height, char[] charAry, string curAudioDeviceName)
        {
            try
            {
                int ret = FsApi.CheckAVDevice(videoHwnd, width, height, charAry);
                if (ret == -1)
                {
                    FsApi.fsResetAVDevice();
                    FsApi.fsSetAudioDevice(curAudioDeviceName);
                    ret = FsApi.CheckAVDevice(videoHwnd, width, height, charAry);
                }
                if ((ret != -1) && (Global.WinVersion >= Global.WIN_VISTA_VERSION))
                {
                    char[] audioDevice = new char[1024];
                    for (int i = 0; i < audioDevice.Length; i++)
                    {
                        audioDevice[i] = ' ';
                    }
                    FsApi.fsGetAudioDevice(audioDevice);
                    FsApi.CreateAudioMixer(audioDevice);
                }
                return ret;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Installs the native message hook for hWnd; PPT recordings turn mouse-click checking off
        /// and wait 300 ms first. Only when the hook succeeds (non-zero) is hWnd subclassed so hook
        /// messages reach MyWindowProc, and DoHook marks both steps as done for StopHook.
        /// </summary>
        public static short StartHook(IntPtr hWnd)
        {
            DoF12Run = false;
            int bCheckMouseClick = 1;
            if (Recorder == "PPT")
            {
                bCheckMouseClick = 0;
                System.Threading.Thread.Sleep(300);
            }
            short ret = FsApi.InstallMessageHook(hWnd, bCheckMouseClick);
            if (ret == 0)
            {
                return ret;
            }
            SrcWndProc = FSubClass(hWnd);
            DoHook = true;
            return ret;
        }

        public static void StopHook(IntPtr hWnd)
        {
            if (DoHook)
            {
                FsApi.UnInstallMessageHook();
                PUnSubClass(hWnd);
                DoHook = false;
            }
        }

        /// <summary>
        /// Records hWnd as the PostMessage target and installs MyWindowProc through the delegate
        /// held in pMyWindowProc, returning the previous procedure.
        /// </summary>
        public static IntPtr FSubClass(IntPtr hWnd)
        {
            hWndSrcWindow = hWnd;
            return WinApi.SetWindowLong(hWnd, WinApi.GWL_WNDPROC, pMyWindowProc);
        }

        /// <summary>
        /// Must receive the same hWnd passed to FSubClass, since it restores SrcWndProc on that
        /// window.
        /// </summary>
        public static void PUnSubClass(IntPtr hWnd)
        {
            hWndSrcWindow = IntPtr.Zero;
            WinApi.SetWindowLong(hWnd, WinApi.GWL_WNDPROC, SrcWndProc);
        }

        /// <summary>
        /// Handles the hook and private messages below and returns 0 for them without calling the
        /// original procedure; every other message goes to SrcWndProc. During a recording, mouse
        /// messages draw; otherwise they are forwarded to SendPenOp.
        /// </summary>
        public static IntPtr MyWindowProc(IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam)
        {
            IntPtr ret = IntPtr.Zero;
            switch (uMsg)
            {
                case 1143:      //volume level
                    RecVol = wParam.ToInt32();
                    if (IsRecording)
                    {
                        if (SetMainBarVol != null)
                        {
                            SetMainBarVol(RecVol);
                        }
                    }
                    break;
                case 32770:     //hooked left button down
                    if (IsRecording)
                    {
                        Global.LMB_Drawing();
                    }
                    else
                    {
                        SendPenOp(32770);
                    }
                    break;
                case 32771:     //hooked left button up
                    if (IsRecording)
                    {
                        FsApi.EndDraw();
                    }
                    else
                    {
                        SendPenOp(32771);
                    }
                    break;
                case 32772:     //hooked right button up
                    if (IsRecording)
                    {
                        FsApi.EndDraw();
                    }
                    else
                    {
                        SendPenOp(32772);
                    }
                    break;
                // F9 toggles the canvas and F10 the whiteboard. The other layer is removed first,
                // with ten DoEvents/Sleep(0) rounds afterwards, and the pen is reset to red before
                // toggling.
                case 32778:     //F9
                    if (IsRecording)
                    {
                        if (FsApi.WhiteboardEnabled() == 1)
                        {
                            FsApi.DeleteWhiteboard();
                            for (int i = 1; i <= 10; i++)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(0);
                            }
                        }
                        InitPenDraw();
                        if (FsApi.CanvasEnabled() == 1)
                        {
                            FsApi.DeleteCanvas();
                        }
                        else
                        {
                            FsApi.CreateCanvas();
                        }
                    }
                    break;
                case 32779:     //F10
                    if (IsRecording)
                    {
                        if (FsApi.CanvasEnabled() == 1)
                        {
                            FsApi.DeleteCanvas();
                            for (int i = 1; i <= 10; i++)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(0);
                            }
                        }
                        InitPenDraw();
                        if (FsApi.WhiteboardEnabled() == 1)
                        {
                            FsApi.DeleteWhiteboard();
                        }
                        else
                        {
                            FsApi.CreateWhiteboard();
                        }
                    }
                    break;
                case 32780:     //F12
                    // DoF12Run drops an F12 that arrives while an earlier start or stop is still
                    // being handled; the 200 ms pause happens before the flag is cleared.
                    if (!DoF12Run)
                    {
                        DoF12Run = true;
                        if (IsRecording)
                        {
                            F12Stop();
                            System.Threading.Thread.Sleep(200);
                        }
                        else
                        {
                            F12Start();
                            System.Threading.Thread.Sleep(200);
                        }
                        DoF12Run = false;
                    }
                    break;
                case UWM_CHECK_STATUS:
                    CheckDalvoTroStatus();
                    break;

                // Suspend and session end (through the posted message) and WM_QUERYENDSESSION stop
                // an active recording with bFastStopRecording set. They share DoF12Run, so they
                // cannot overlap an F12 action.
                case WM_QUERYENDSESSION:
                case UWM_SHUTDOWN_STOPRECORD:
                    if (!DoF12Run)
                    {
                        DoF12Run = true;
                        //run with F12
                        if (IsRecording)
                        {
                            bFastStopRecording = true;
                            F12Stop();
                        }
                        DoF12Run = false;
                    }
                    break;
                default:
                    return WinApi.CallWindowProc(Global.SrcWndProc, hWnd, uMsg, wParam, lParam);
            }
            return ret;
        }

        private static int _registerFree = 0;
        private static bool _hasCheckedRegisterFree = false;
        /// <summary>
        /// Checked once per process: the first read runs CheckRegisterFree, and later reads return
        /// the cached value, 1 or 0.
        /// </summary>
        public static int RegisterFree
        {
            get
            {
                if (_hasCheckedRegisterFree)
                {
                    return _registerFree;
                }
                _hasCheckedRegisterFree = true;
                CheckRegisterFree();
                return _registerFree;
            }
        }

        /// <summary>
        /// If reg.bin exists in AppPath, its text is decoded with DecodeKey, and the decoded
        /// version is compared with the version of the bundled default.fsp with its dots removed. A
        /// match sets _registerFree to 1 and Organization to the decoded name; a missing file or a
        /// mismatch leaves 0 and null.
        /// </summary>
        private static void CheckRegisterFree()
        {
            if (System.IO.File.Exists(AppPath + @"\reg.bin"))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(AppPath + @"\reg.bin");
                string strKey = sr.ReadToEnd();
                sr.Close();
                string strFspVer;
                string strExpDate;
                string strCompany;
                DecodeKey(strKey, out strFspVer, out strExpDate, out strCompany);
                string strMyFspVer = ProjectFsp.GetFspVer(AppPath + @"\default.fsp").Replace(".", "");
                if (strFspVer == strMyFspVer)
                {
                    _registerFree = 1;
                    Organization = strCompany;
                }
            }
        }

        public static string Organization = null;

        /// <summary>
        /// Parses key as hex byte pairs. The first four bytes are offsets, the last four are k, and
        /// the bytes between form the body. Each body byte becomes (body - k[i]) XOR
        /// offset[(n+i)%4], since - binds tighter than ^ in C#, with 256 added if the result is
        /// negative. The plaintext holds 8 version characters, 8 date characters, a length built
        /// from bytes 16 and 17, then that many two-byte characters, high byte first. Any exception
        /// ends decoding with whatever text was built so far; all three outputs start empty.
        /// </summary>
        private static void DecodeKey(string key, out string fspVer, out string expDate, out string company)
        {
            fspVer = expDate = company = "";

            try
            {
                // decode plaintext offset
                int i;
                int[] offset = new int[4];
                for (i = 0; i < 4; i++)
                {
                    offset[i] = Convert.ToInt32(key.Substring(i * 2, 2), 16);
                }

                // decode plaintext body
                int len = key.Length / 2 - 8;
                int[] body = new int[len];
                int[] plaintext = new int[len];
                for (i = 0; i < len; i++)
                {
                    body[i] = Convert.ToInt32(key.Substring(8 + i * 2, 2), 16);
                }

                // decode key
                int[] k = new int[4];
                for (i = 0; i < 4; i++)
                {
                    k[i] = Convert.ToInt32(key.Substring(key.Length - 8 + i * 2, 2), 16);
                }

                // calculate plaintext
                for (int n = 0; n < len / 4; n++)
                {
                    for (i = 0; i < 4; i++)
                    {
                        int str_tta_index = 4 * n + i;
                        int k_index = (n + i) % 4; //for nth body, the offset index is (n+i) % 4
                        plaintext[str_tta_index] = body[str_tta_index] - k[i] ^ offset[k_index];
                        if (plaintext[str_tta_index] < 0)
                        {
                            plaintext[str_tta_index] += 256;
                        }
                    }
                }

                for (i = 0; i < 8; i++)
                {
                    fspVer += Convert.ToChar(plaintext[i]);
                }
                for (i = 0; i < 8; i++)
                {
                    expDate += Convert.ToChar(plaintext[8 + i]);
                }
                i = 16;
                int unicode_length = Convert.ToInt32(plaintext[i].ToString("X2") + plaintext[i + 1].ToString("X2"));
                i += 2;
                for (int j = 0; j < unicode_length; j++)
                {
                    string strAChar = Convert.ToChar(Convert.ToInt32(plaintext[i + 2 * j].ToString("X2") + plaintext[i + 2 * j + 1].ToString("X2"), 16)).ToString();
                    company += strAChar;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills Length, and for positioned items PosEnd, on every index item. A negative Pos gets
        /// "-", or for a "vplayer" URL the length -Pos formatted as seconds. Otherwise the end is
        /// the next non-negative position, or the media length for the last one. With positions 0,
        /// -30 (vplayer), 5000 and a media length of 9000, the first item ends at 5000 and the
        /// third at 9000.
        /// </summary>
        public static void UpdateLen(string strMediaFile, List<FspIndex> IndexItem)
        {
            for (int i = 0; i < IndexItem.Count; i++)
            {
                FspIndex act = IndexItem[i];
                if (act.Pos < 0)
                {
                    act.Length = "-";
                    if (act.Url.IndexOf("vplayer") >= 0)
                        act.Length = FsTime.GetString(-act.Pos, "sec");
                }
                else
                {
                    int nNextPos = NextFsPos(i, IndexItem);
                    if (nNextPos < 0)
                    {
                        nNextPos = FsApi.GetLength(strMediaFile);
                    }
                    act.PosEnd = nNextPos.ToString();
                    act.Length = FsTime.GetString(nNextPos - act.Pos, "sec");
                }
            }
        }

        /// <summary>
        /// Returns PosEnd, parsed as an int, of the nearest earlier item whose Pos is non-negative,
        /// or -1 if none exists; PosEnd must already be filled, for example by UpdateLen.
        /// </summary>
        public static int PrevFsPosEnd(int p, List<FspIndex> IndexItem)
        {
            int result = -1;

            for (int i = p - 1; i >= 0; i--)
            {
                if (IndexItem[i].Pos >= 0)
                {
                    result = Convert.ToInt32(IndexItem[i].PosEnd);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the Pos of the next item after p whose Pos is non-negative, or -1 if none
        /// follows.
        /// </summary>
        public static int NextFsPos(int p, List<FspIndex> IndexItem)
        {
            int result = -1;

            for (int i = p + 1; i < IndexItem.Count; i++)
            {
                if (IndexItem[i].Pos >= 0)
                {
                    result = IndexItem[i].Pos;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Starts cmd through the shell in a hidden window and waits for it when bWait is true.
        /// Start failures are swallowed, so callers cannot tell whether the command ran.
        /// </summary>
        public static void ShExecAndWait(string cmd, string para, bool bWait = true)
        {
            ProcessStartInfo si = new ProcessStartInfo();
            si.FileName = cmd;
            si.UseShellExecute = true;
            si.WindowStyle = ProcessWindowStyle.Hidden;
            si.Arguments = para;
            try
            {
                using (Process exeProcess = Process.Start(si))
                {
                    if (bWait)
                    {
                        exeProcess.WaitForExit();
                    }
                }
            }
            catch
            {
            }
        }

        public static string StringToUnicode(String strSrc)
        {
            string strResult = "";
            char[] array = strSrc.ToCharArray();

            for (int i = 0; i < array.Length; i++)
            {
                byte[] bytes = Encoding.Unicode.GetBytes(array[i].ToString());
                // bytes is UTF-16 little-endian, so bytes[1] is the high byte.
                if (bytes[1] == 0 && bytes[0] <= 127)
                {
                    strResult += array[i];
                }
                else
                {
                    string strUnicode = "\\u" + bytes[1].ToString("x2") + bytes[0].ToString("x2");
                    strResult += strUnicode;
                }
            }
            return strResult;
        }

        /// <summary>
        /// Walks up the parent chain from the focused window; true when it reaches hWndParent,
        /// false when it runs out of parents or nothing has focus.
        /// </summary>
        public static bool IsFocusOn(IntPtr hWndParent)
        {
            IntPtr hWnd = WinApi.GetFocus();
            while (hWnd != IntPtr.Zero && hWnd != hWndParent)
                hWnd = WinApi.GetParent(hWnd);

            if (hWnd == hWndParent)
                return true;
            return false;
        }

        /// <summary>
        /// 0x0011 is the virtual-key code for Ctrl, the same value as the WM_QUERYENDSESSION
        /// constant passed here. The high bit 0x8000 of GetKeyState means the key is down.
        /// </summary>
        public static bool IsCtrlKeyDown()
        {
            WinApi.GetKeyState(WM_QUERYENDSESSION);
            return !((WinApi.GetKeyState(WM_QUERYENDSESSION) & 0x8000) == 0);
        }

        public static bool IsShiftKeyDown()
        {
            // 0x10 is the virtual-key code for Shift.
            return !((WinApi.GetKeyState(0x10) & 0x8000) == 0);
        }

        public static bool IsAltKeyDown()
        {
            // 0x12 is the virtual-key code for Alt.
            return !((WinApi.GetKeyState(0x12) & 0x8000) == 0);
        }

        /// <summary>
        /// Moves the media and settings backups back over the current files when a media backup
        /// exists; the settings move silently returns false if its backup is missing.
        /// </summary>
        public static void ClearFolder()
        {
            if (System.IO.File.Exists(ProjectFolder + MEDIA_BAK))
            {
                FsMoveFile(ProjectFolder + MEDIA_BAK, SingleProjectFile);
                FsMoveFile(ProjectFolder + PROJECT_BAK, ProjectFolder + "\\project.fsp");
            }
        }

        private static void HotkeyActionEmpty()
        {
            //do nothing
        }

        /// <summary>
        /// Shortens a backslash path until the label's measured width fits nMaxLen, keeping the
        /// first and last segments. Each step replaces the second segment with "..." and blanks the
        /// next middle one: "C:\a\b\c\f.txt" tries "C:\...\b\c\f.txt", then "C:\...\c\f.txt", then
        /// "C:\...\f.txt". If nothing fits, the original is returned, and the label is left holding
        /// the last text tried.
        /// </summary>
        public static string contractStr(string srcStr, int nMaxLen, System.Windows.Forms.Label lTestLen)
        {
            lTestLen.Text = srcStr;
            if (lTestLen.Width <= nMaxLen)
            {
                return srcStr;
            }
            string[] strs = srcStr.Split('\\');
            if (strs.Length <= 1)
            {
                return srcStr;
            }
            for (int i = 1; i < (strs.Length - 1); i++)
            {
                strs[i] = (i == 1) ? "..." : "";
                string theStr = strs[0];
                for (int j = 1; j < strs.Length; j++)
                {
                    if (strs[j] != "")
                        theStr += "\\" + strs[j];
                }
                lTestLen.Text = theStr;
                if (lTestLen.Width <= nMaxLen)
                {
                    return theStr;
                }
            }
            return srcStr;
        }

        private static int AUDIO_NOISESUPPRESSION_LEVEL_MIN = 0;
        private static int AUDIO_NOISESUPPRESSION_LEVEL_MAX = 4;
        /// <summary>
        /// Reads audioNSLevel and clamps it to 0..4. Text that is not a number gives 0 through
        /// TryParse, "7" gives 4 and "-2" gives 0.
        /// </summary>
        public static int GetAudioNoiseSuppressionLevel()
        {
            string strLevel = FsRegistry.GetSetting("configure", "audioNSLevel", "0");
            int nLevel = 0;
            int.TryParse(strLevel, out nLevel);
            nLevel = Math.Min(AUDIO_NOISESUPPRESSION_LEVEL_MAX, nLevel);
            nLevel = Math.Max(AUDIO_NOISESUPPRESSION_LEVEL_MIN, nLevel);
            return nLevel;
        }

        /// <summary>
        /// Applies the same 0..4 clamp before storing, so the stored value always reads back
        /// unchanged.
        /// </summary>
        public static void SetAudioNoiseSuppressionLevel(int nLevel)
        {
            nLevel = Math.Min(AUDIO_NOISESUPPRESSION_LEVEL_MAX, nLevel);
            nLevel = Math.Max(AUDIO_NOISESUPPRESSION_LEVEL_MIN, nLevel);
            FsRegistry.SaveSetting("configure", "audioNSLevel", nLevel.ToString());
        }

        /// <summary>
        /// Treats a path beginning with "http", or beginning with the SkyDrive known-folder path,
        /// as unsuitable and shows a message. The known-folder query runs only on Vista or later,
        /// and the returned string is freed with FreeCoTaskMem as SHGetKnownFolderPath requires.
        /// </summary>
        public static bool IsOnOneDriveOrNetWork(string strPath)
        {
            //网上邻居
            if (strPath.IndexOf(@"http") == 0)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgPathOnOneDriveOrNetwork", ""), MsgTitle);
                return true;
            }

            //OneDrive
            IntPtr pPathToOneDrive;
            if (WinVersion >= WIN_VISTA_VERSION &&
                WinApi.SHGetKnownFolderPath(WinApi.SkyDrive, 0, System.IntPtr.Zero, out pPathToOneDrive) == 0)
            {
                string strPathToOneDrive = Marshal.PtrToStringUni(pPathToOneDrive);
                Marshal.FreeCoTaskMem(pPathToOneDrive);

                if (strPath.IndexOf(strPathToOneDrive) == 0)
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgPathOnOneDriveOrNetwork", ""), MsgTitle);
                    return true;
                }
            }
            return false;
        }

        private static float fDpiX = 0.0f;
        private static float fDpiY = 0.0f;
        /// <summary>
        /// Caches the screen DPI from a Graphics on the desktop on first use; a zero reading falls
        /// back to 96.
        /// </summary>
        private static void UpdateDpiValue()
        {
            if (fDpiX == 0.0f)
            {
                System.Drawing.Graphics tempGraphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
                fDpiX = tempGraphics.DpiX;
                fDpiY = tempGraphics.DpiY;
                tempGraphics.Dispose();
                if (fDpiX == 0.0f)
                {
                    fDpiX = DEFAULT_DPI_X;
                    fDpiY = DEFAULT_DPI_Y;
                }
            }
        }

        /// <summary>
        /// Scales a 96-DPI design value, rounding up: 100 at 144 DPI gives 150, and 100 at 120 DPI
        /// gives 125.
        /// </summary>
        public static int ScaleX_ByDpi(int nX)
        {
            UpdateDpiValue();
            return (int)Math.Ceiling(nX * fDpiX / 96f);
        }

        public static int ScaleY_ByDpi(int nY)
        {
            UpdateDpiValue();
            return (int)Math.Ceiling(nY * fDpiY / 96f);
        }

        /// <summary>
        /// Posts rather than stops directly, so the stop runs in MyWindowProc on the subclassed
        /// window's thread.
        /// </summary>
        public static void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (e.Mode == Microsoft.Win32.PowerModes.Suspend && IsRecording)
            {
                WinApi.PostMessage(hWndSrcWindow, Global.UWM_SHUTDOWN_STOPRECORD, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public static void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            // Same path as a suspend: the recording stops through the posted
            // UWM_SHUTDOWN_STOPRECORD.
            if (IsRecording)
            {
                WinApi.PostMessage(hWndSrcWindow, Global.UWM_SHUTDOWN_STOPRECORD, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Repairs the project file segment by segment into .fixed (or the first free numbered
        /// name) while building a new index, saves it as project_fixed.fsp, verifies the result,
        /// embeds the settings, then swaps the repair in and keeps the original under the first
        /// free .bak name. A failed verification deletes the repair and leaves the original in
        /// place. Segments that were lost or cut short are listed in a message that is also copied
        /// to the clipboard.
        /// </summary>
        public static void TryFixBySegment()
        {
            frmStatus frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgTryFix", ""));
            frmStatusObj.Show();

            ProjectFsp oldFsp = new ProjectFsp();
            oldFsp.Load(ProjectFolder + "\\project.fsp", false, "project/");
            oldFsp.IndexList.Clear();

            string newFile = SingleProjectFile + ".fixed";
            int iCopy = 0;
            while (System.IO.File.Exists(newFile))
            {
                newFile = SingleProjectFile + "(" + iCopy + ").fixed";
                iCopy++;
            }

            string msg = "";
            int i = 0;
            for (i = 0; i < Fsp.IndexList.Count; i++)
            {
                int actOldLen = 0;
                if (File.Exists(newFile))
                    actOldLen = FsApi.GetLength(newFile);
                int actStart = Fsp.IndexList[i].Pos;
                // Each segment runs from its own index position to the next one's, or to
                // Fsp.Duration for the last.
                int nextStart = (i < (Fsp.IndexList.Count - 1)) ? Fsp.IndexList[i + 1].Pos : Fsp.Duration;
                FsApi.TryFixBySegment(SingleProjectFile, newFile, actStart, nextStart);
                while (FsApi.IsTryFixBySegmentFinish() == 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(Global.WIN_10_VERSION);
                };
                FsApi.CloseTryFixBySegmentThread();

                int actNewLen = FsApi.GetLength(newFile);
                // A segment that added data gets a new index entry at the offset where its data
                // begins in the repaired file; a segment that added nothing gets no entry.
                if (actNewLen != actOldLen)
                {
                    FspIndex newIndex = new FspIndex(Fsp.IndexList[i].Title, actOldLen, Fsp.IndexList[i].RecDate, "", "");
                    oldFsp.IndexList.Add(newIndex);

                }
                // Recovered data shorter than the original span is reported, with separate
                // messages for segments that are entirely missing and for those cut after the
                // recovered length.
                if ((actNewLen - actOldLen) < (nextStart - actStart))
                {
                    if (msg != "")
                        msg += Environment.NewLine;
                    if (actNewLen == actOldLen)
                    {
                        msg += "段落 " + (i + 1) + ".完全損毀，直接移除";
                    }
                    else
                    {
                        msg += "段落 " + (i + 1) + ".於 " + FsTime.GetString(actNewLen - actOldLen, "sec") + " 之後損毀，自動切除";
                    }
                }
            }
            // The new duration is the repaired file's full length.
            oldFsp.Duration = FsApi.GetLength(newFile);
            oldFsp.Save(ProjectFolder + "\\project_fixed.fsp");

            int verRet = FsApi.verifyWholeFsFile(newFile);

            frmStatusObj.Close();
            frmStatusObj = null;

            if (verRet == 0)
            {
                Global.FsDeleteFile(newFile);
                System.Windows.Forms.MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), MsgTitle);
                return;
            }
            // The repaired settings file, cursor, photo, background audio and images are embedded
            // into the new file before it replaces the original.
            FsApi.SetExtendDataInProject(newFile, ProjectFolder + "\\project_fixed.fsp", ProjectFolder + "\\icons\\cursor.gif", ProjectFolder + "\\" + oldFsp.PhotoFile, "", ProjectFolder + "\\BGM.fsa",ProjectFolder+"\\images");

            string oldBakFile = SingleProjectFile + ".bak";
            iCopy = 0;
            while (File.Exists(oldBakFile))
            {
                oldBakFile = SingleProjectFile + "(" + iCopy + ").bak";
                iCopy++;
            }
            Global.FsMoveFile(SingleProjectFile, oldBakFile);
            Global.FsMoveFile(newFile, SingleProjectFile);

            if (!string.IsNullOrEmpty(msg))
            {
                MessageBox.Show(msg);
                Clipboard.SetText(msg);
            }
        }
    }

    /// <summary>
    /// Delegate types for the hotkey, pen, volume and slideshow callbacks that forms assign to
    /// Global's fields.
    /// </summary>
    public delegate void HotkeyAction();
    public delegate void SendPenOperationMessage(uint uMsg);
    public delegate void SetVolumeAction(int nVol);
    public delegate bool JudgingDelegate();

    /// <summary>
    /// Filled by GetScrnInfo: the widest display mode and the recommended mode, both at the current
    /// depth and refresh rate.
    /// </summary>
    public struct ScreenInfo
    {
        public int maxWidth;
        public int maxHeight;
        public int rcmdWidth;
        public int rcmdHeight;
    }

    /// <summary>
    /// Full, rmFullScreen and RECTANGLE are aliases of FullScreen (0), so comparisons with
    /// RecMode.FullScreen also match them; rmWndRegion and rmWindow take the region path in
    /// CheckSystemEnv.
    /// </summary>
    public enum RecMode
    {
        FullScreen = 0,
        rmWndRegion = 1,
        rmWindow = 2,
        Full = FullScreen,
        rmFullScreen = FullScreen,
        RECTANGLE = FullScreen
    }

    public static class FileSystem
    {
        /// <summary>
        /// Thin wrapper over the Visual Basic CopyDirectory helper, which merges into an existing
        /// destination; errors propagate to callers such as FsCopyFolder.
        /// </summary>
        public static void CopyFolder(string src, string dst, bool overwrite)
        {
            Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(src, dst, overwrite);
        }
    }
}
