/*
 * Probes a media file by running ffmpeg.exe with only an input argument and parsing the text it
 * writes to standard error into public fields: format, size, display aspect, bitrate, duration,
 * interlacing and rotation. GetInfo drives the flow: RunCmd starts the process and the
 * asynchronous handlers append each received line to per-instance buffers, then private Get*
 * helpers each find a label in that text and parse the value after it. RunCmd resets the buffers
 * it captures before each run. GetInfo returns false at the first failed check, leaving any fields
 * already set.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Globalization;


namespace SydeTo
{
    public class CVideoInfo
    {
        public string FilePath;
        public string FormatString = "";
        public bool Interlaced;
        public int Width;
        public int Height;

        public int DisplayRatioW;
        public int DisplayRatioH;
        
        public int BitRateInKb;
        /// <summary>
        /// Stays -1 until GetInfo parses a duration; GetInfo also stores the helper's -1 failure
        /// result here.
        /// </summary>
        public int DurationInSec = -1;

        public int Rotate;  // videos from mobile have rotate angle. 0 or 90 or 270

        private string g_strCmdOutput;
        private string g_strCmdError;

        /// <summary>
        /// Set by the data handlers when the Process class signals end of stream with null data, so
        /// RunCmd can tell when all redirected lines have arrived.
        /// </summary>
        private bool g_bOutputReceivedFinished = false;
        private bool g_bErrorReceivedFinished = false;

        /// <summary>
        /// With bCheckStreamNum the input needs exactly one video stream and a parsable width and
        /// height; without it, FormatString, Width, Height and the display ratio are not read.
        /// </summary>
        public bool GetInfo(string strVideoFile, bool bCheckStreamNum)
        {
            string strCommand;
            strCommand = "-i \"" + strVideoFile + "\"";

            // ffmpeg writes its description of the input to standard error, so only that stream is
            // captured.
            RunCmd(Global.AppPath + "\\ffmpeg.exe", strCommand, false, true);
            string strVideoInfo = g_strCmdError;

            // Empty when ffmpeg.exe printed nothing or could not be started, since RunCmd swallows
            // start exceptions after resetting the buffer.
            if (string.IsNullOrEmpty(g_strCmdError))
            {
                return false;
            }

            // Any of these ffmpeg messages means the input could not be probed.
            if( strVideoInfo.IndexOf("UnKnown format", 1) > 0
            || strVideoInfo.IndexOf("no such file", 1) > 0
            || strVideoInfo.IndexOf("Invalid data found when processing input", 1) > 0
            || strVideoInfo.IndexOf("Error opening filters", 1) > 0
            || strVideoInfo.IndexOf("does not contain any stream", 1) > 0)
            {
                return false;
            }
            if (bCheckStreamNum)
            {
                int nStreamNum = GetVideoStreamNum(strVideoInfo);
                if (nStreamNum != 1)
                {
                    return false;
                }
            }
            Interlaced = false;
            if (strVideoInfo.IndexOf("i:P", 1) > 0)
                Interlaced = true;

            // Duration is checked before bitrate; either failing makes the whole probe fail.
            DurationInSec = GetVideoDurationInSec(strVideoInfo);
            if (DurationInSec <= 0)
                return false;

            BitRateInKb = GetVideoBitRate(strVideoInfo);
            if (BitRateInKb < 0) // It is not a valid video
                return false;

            if (bCheckStreamNum)
            {
                if (!GetVideoStreamInfo(strVideoInfo))
                    return false;
            }

            Rotate = GetVideoRotate(strVideoInfo);

            FilePath = strVideoFile;
            return true;
        }

        /**
         * \param strExecFilename Filename of program to be called
         * \param strArguments Arguments to pass to file to be called
         */
        public void RunCmd(string strExecFilename, string strArguments, bool bGetStandardOutput, bool bGetStandardError)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = strExecFilename;
            startInfo.Arguments = strArguments;

            //' In order to use RedirectStandardOutput, the Shell must be deactivated so that the call to the console program can take place directly
            //' Disadvantage: no file extensions will be considered

            Process myProcess = new Process();

            // Redirection requires UseShellExecute false, so the shell is used only when nothing
            // is captured.
            if (bGetStandardOutput == false && bGetStandardError == false)
            {
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            }
            else
            {
                startInfo.UseShellExecute = false;  // required to get all characters in Chinese or English
                startInfo.CreateNoWindow = true;
            }

            if (bGetStandardOutput == true)
            {
                startInfo.RedirectStandardOutput = true;
                g_strCmdOutput = "";
                g_bOutputReceivedFinished = false;
                // The handler runs on a thread-pool thread once BeginOutputReadLine is called,
                // appending to g_strCmdOutput.
                myProcess.OutputDataReceived += new DataReceivedEventHandler(exeProcess_OutputDataReceived);
            }
            if (bGetStandardError == true)
            {
                startInfo.RedirectStandardError = true;
                g_strCmdError = "";
                g_bErrorReceivedFinished = false;
                myProcess.ErrorDataReceived += new DataReceivedEventHandler(exeProcess_ErrorDataReceived);
            }

            try
            {
                myProcess.StartInfo = startInfo;
                myProcess.Start();

                if (bGetStandardOutput == true)
                    myProcess.BeginOutputReadLine();
                if (bGetStandardError == true)
                    myProcess.BeginErrorReadLine();

                // Waiting in 500 ms slices with DoEvents keeps the UI responsive while ffmpeg
                // runs.
                while (!myProcess.WaitForExit(500))
                {
                    Application.DoEvents();
                }
                // WaitForExit with a timeout can return before the asynchronous handlers have
                // delivered every line, so the end-of-stream flag is awaited separately.
                if (bGetStandardOutput == true && g_bOutputReceivedFinished == false)
                {
                    WaitForReceivedFinished(ref g_bOutputReceivedFinished);
                }
                if (bGetStandardError == true && g_bErrorReceivedFinished == false)
                {
                    WaitForReceivedFinished(ref g_bErrorReceivedFinished);
                }

                myProcess.Close();
            }
            catch { }

        }

        /// <summary>
        /// Checks the flag up to 10 times with 500 ms sleeps, so it waits at most about 5 seconds
        /// and returns whether or not the flag was set. Because the parameter refers to the field
        /// itself, each check sees the handler's latest write.
        /// </summary>
        static void WaitForReceivedFinished(ref bool receivedFinished)
        {
            for (int i = 0; i < 10; i++)
            {
                if (receivedFinished) break;

                // Give ffmepg time to return data
                System.Threading.Thread.Sleep(500);
            }

        }

        void exeProcess_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // An empty line also sets the flag, but later lines are still appended.
            if (string.IsNullOrEmpty(e.Data))
            {
                g_bErrorReceivedFinished = true;
            }
            else
            {
                g_strCmdError = g_strCmdError + e.Data + Environment.NewLine;
            }
        }

        void exeProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Data))
            {
                g_bOutputReceivedFinished = true;
            }
            else
            {
                g_strCmdOutput = g_strCmdOutput + e.Data + Environment.NewLine;
            }
        }

        /// <summary>
        /// Splits the stream description on ", ": the first part becomes FormatString and the first
        /// later part of the form WxH gives the size. Example: "h264 (High), yuv420p, 1920x1080
        /// [SAR 1:1 DAR 16:9], 25 fps" gives FormatString "h264 (High)"; "yuv420p" has no 'x', and
        /// "1920x1080 [SAR..." is cut at " [" to "1920x1080", giving Width 1920 and Height 1080.
        /// </summary>
        private bool GetVideoFormatAndSize(string strVideoStreamInfo)
        {
            string[] strSplitter = new string[] { ", " };
            string[] strFormatInfo = strVideoStreamInfo.Split(strSplitter, StringSplitOptions.None);
            FormatString = strFormatInfo[0];
            bool bGetImageSize = false;

            for (int i = 1; i < strFormatInfo.Length; i++ )
            {
                string strSize = strFormatInfo[i];
                int n = strSize.IndexOf(" [", 1);
                if (n > 0)
                {
                    strSize = strSize.Substring(0, n);
                }
                string[] strSizes = strSize.Split('x');
                if (strSizes.Length == 2)
                {
                    // TryParse writes Width and Height even on failure, so a rejected part can
                    // leave them at 0.
                    if (Int32.TryParse(strSizes[0], out Width) && Int32.TryParse(strSizes[1], out Height))
                    {
                        bGetImageSize = true;
                        break;
                    }
                }

            }
  
            return bGetImageSize;
             
        }

        private bool GetVideoStreamInfo(string strVideoInfo)
        {
            // Adding 7 first means a missing label (-1) gives 6, which the n < 7 test catches.
            int n = strVideoInfo.IndexOf("Video: ") + 7;
            if (n < 7)
                return false;
            // The stream description runs from after "Video: " to the end of that line.
            int m = strVideoInfo.IndexOf(Environment.NewLine, n);
            if (m < n)
                return false;
            
            string strVideoStreamInfo;
            strVideoStreamInfo = strVideoInfo.Substring(n, m - n);

            if (!GetVideoFormatAndSize(strVideoStreamInfo))
                return false;
            
            GetDisplayRatio(strVideoStreamInfo);

            return true;
        }

        /// <summary>
        /// Starts from the pixel size, which stays the result for "wmv3" or when no ratio can be
        /// parsed. Example: "[SAR 1:1 DAR 16:9]" yields the text "16:9", giving DisplayRatioW 16
        /// and DisplayRatioH 9.
        /// </summary>
        private void GetDisplayRatio(string strVideoStreamInfo)
        {
            DisplayRatioW = Width;
            DisplayRatioH = Height;

            if (FormatString == "wmv3")
                return;

            int n = strVideoStreamInfo.IndexOf("DAR ", 1) + 4;
            if (n < 0)
                return;
            int m = strVideoStreamInfo.IndexOf("]", n);
            if (m < 0)
                return;

            string strRatio;
            strRatio = strVideoStreamInfo.Substring(n, m-n);
            string[] strRatios = strRatio.Split(':');
            if (strRatios.Length < 2)
                return;
            if (!Int32.TryParse(strRatios[0], out DisplayRatioW) || !Int32.TryParse(strRatios[1], out DisplayRatioH))
            {
                DisplayRatioW = Width;
                DisplayRatioH = Height;
            }
        }

        /// <summary>
        /// Example: "bitrate: 5000 kb/s" takes the text between "bitrate: " and " kb" and returns
        /// 5000; -1 when either marker is missing or the number does not parse.
        /// </summary>
        private int GetVideoBitRate(string strVideoInfo)
        {
            int n = strVideoInfo.IndexOf("bitrate: ", 1) + 9;
            if (n < 9)
                return -1;
            int m = strVideoInfo.IndexOf(" kb", n);
            if (m < n)
                return -1;

            string strBitRate;
            strBitRate = strVideoInfo.Substring(n, m - n);
            int BitRate;
            if (!Int32.TryParse(strBitRate, out BitRate))
                return -1;

            return BitRate;
        }

        /// <summary>
        /// Example: "Duration: 00:01:05.40," gives 0 * 3600 + 1 * 60 + ceil(5.40) = 66. The seconds
        /// are parsed with the invariant culture, so '.' is the decimal separator in any locale. A
        /// value such as "N/A" has fewer than three parts and returns -1.
        /// </summary>
        private int GetVideoDurationInSec(string strVideoInfo)
        {
            int n = strVideoInfo.IndexOf("Duration: ", 1) + 10;
            if (n < 10)
                return -1;
            int m = strVideoInfo.IndexOf(",", n);
            if (m < n)
                return -1;

            string strDuration;
            strDuration = strVideoInfo.Substring(n, m - n);

            string[] strDurationArray = strDuration.Split(':');
            if (strDurationArray.Length < 3)
                return -1;

            int Hour, Min;
            float Second;

            if (!Int32.TryParse(strDurationArray[0], out Hour)
            || !Int32.TryParse(strDurationArray[1], out Min)
            || !float.TryParse(strDurationArray[2], NumberStyles.Float, CultureInfo.InvariantCulture, out Second))
                return -1;

            int nDuration = Hour * 3600 + Min * 60 + (int)Math.Ceiling(Second);
            return nDuration;
        }

        /// <summary>
        /// Counts the "Stream #" lines that contain "Video:", searching only the text between
        /// "Input #" and "Output #" so streams listed for an output are not counted. Returns -1
        /// when there is no "Input #" section, which GetInfo treats as failure because it is not 1.
        /// </summary>
        private int GetVideoStreamNum(string strVideoInfo)
        {
            int n = 0;

            string strInputInfo;

            int p1 = strVideoInfo.IndexOf("Input #", 1);
            if (p1 < 0)
                return -1;
            int p2 = strVideoInfo.IndexOf("Output #", p1);
            if (p2 < p1)
                strInputInfo = strVideoInfo.Substring(p1);
            else
                strInputInfo = strVideoInfo.Substring(p1, p2 - p1);
        
            int p;
            int q = 1;
            while(true)
            {
                p = strInputInfo.IndexOf("Stream #", q);
                if (p < 0 || strInputInfo == String.Empty)
                    break;
                // The end of this line becomes the start of the next search, so each stream line
                // is examined once.
                q = strInputInfo.IndexOf(Environment.NewLine, p);
                string strStream = strInputInfo.Substring(p, q - p);
                if (strStream.IndexOf("Video:", 1) > 0)
                    n++;

            }

            return n;
        }

        /// <summary>
        /// Reads the first "rotate" entry, taking the value after the next colon up to the end of
        /// the line. For example, "rotate          : 90" returns 90. Returns 0 when the entry is
        /// absent or does not parse.
        /// </summary>
        static int GetVideoRotate(string strVideoInfo)
        {
            int nStartPos = strVideoInfo.IndexOf("rotate");
            if (nStartPos == -1)
            {
                return 0;
            }
            int nValueBegin = strVideoInfo.IndexOf(":", nStartPos) + 1;
            if (nValueBegin == -1)
            {
                return 0;
            }
            int nValueEnd = strVideoInfo.IndexOf(Environment.NewLine, nValueBegin);
            // nValueEnd is -1 when no line break follows, and the range test then skips parsing.
            if (nStartPos < nValueBegin && nValueBegin < nValueEnd)
            {
                string strRotate = strVideoInfo.Substring(nValueBegin, nValueEnd - nValueBegin).Trim();
                int nRotate = 0;
                if (Int32.TryParse(strRotate, out nRotate))
                {
                    return nRotate;
                }
            }
            return 0;
        }
    }

}
