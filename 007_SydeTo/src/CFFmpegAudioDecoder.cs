/*
 * Converts an audio file to 32 kHz, single-channel, 16-bit output by running ffmpeg.exe from the
 * application folder as a child process. Percent progress comes from the "time=" values that
 * ffmpeg writes to standard error. Start reads the source duration, launches the process and
 * begins reading asynchronously. The handler runs on another thread and updates the shared
 * position and finished flag, which GetProgress reads and Stop waits on before closing the
 * process. Throughout, a position of -1 marks failure.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SydeTo;

namespace SydeTo
{
    class CFFmpegAudioDecoder
    {
        /// <summary>
        /// Seconds converted so far, or -1 after a failure; once negative, the handler leaves it
        /// unchanged.
        /// </summary>
        int m_nConvertPosInSec;
        /// <summary>
        /// Defaults to 1; Start replaces it with the source duration.
        /// </summary>
        int m_nDurationInSec = 1;
        /// <summary>
        /// Set by the handler when the redirected stream ends, or by Start when the launch throws;
        /// Stop polls it.
        /// </summary>
        bool m_bErrorReceivedFinished;
        Process m_exeProcess;

        public void Start(string strSrcFile, string strDstFile)
        {
            // 获取视频时长。
            CVideoInfo vi = new CVideoInfo();
            // If the duration cannot be read, failure is recorded and no process is started.
            if (!vi.GetInfo(strSrcFile, false))
            {
                m_nConvertPosInSec = -1;
                return;
            }
            m_nDurationInSec = vi.DurationInSec;
            // 目前采用外部进程调用 FFmpeg 的办法，然后读取 FFmpeg 产生的输出信息来获得进度。
            ProcessStartInfo si = new ProcessStartInfo();
            si.FileName = SydeTo.Global.AppPath + @"\ffmpeg.exe";
            // 注意，有的 ac3 音频是 6 声道的，所以转成单声道
            si.Arguments = "-i \"" + strSrcFile + "\" -ar 32000 -ac 1 -sample_fmt s16 \"" + strDstFile + "\"";
            si.UseShellExecute = false;
            // Progress lines arrive on standard error, so that is the only stream redirected;
            // redirection requires UseShellExecute to be false.
            si.RedirectStandardError = true;
            si.CreateNoWindow = true;

            m_nConvertPosInSec = 0;
            m_bErrorReceivedFinished = false;
            m_exeProcess = new Process();
            m_exeProcess.ErrorDataReceived += new DataReceivedEventHandler(exeProcess_FFmpegDataReceived);
            try
            {
                m_exeProcess.StartInfo = si;
                m_exeProcess.Start();
                // From here on, exeProcess_FFmpegDataReceived is called on a background thread for
                // each output line.
                m_exeProcess.BeginErrorReadLine();
            }
            catch
            {
                // Marking the conversion finished as well means Stop does not wait on a process
                // that never started.
                m_nConvertPosInSec = -1;
                m_bErrorReceivedFinished = true;
            }
        }

        
        public int GetProgress()
        {
            if (m_nConvertPosInSec < 0)
            {
                return -1;
            }
            // Integer percent; for example, 45 of 180 seconds gives 45*100/180 = 25.
            return m_nConvertPosInSec * 100 / m_nDurationInSec;
        }

        public void Stop()
        {
            if (!m_bErrorReceivedFinished)
            {
                // Waits about five seconds at most, then closes the process whether or not output
                // has ended.
                WaitForReceivedFinished(ref m_bErrorReceivedFinished);
            }
            m_exeProcess.Close();
            m_exeProcess = null;
        }

        void WaitForReceivedFinished(ref bool receivedFinished)
        {
            // Ten checks 500 ms apart; because the flag is passed by ref, each check sees the
            // handler's latest write.
            for (int i = 0; i < 10; i++)
            {
                if (receivedFinished)
                {
                    return;
                }
                Thread.Sleep(500);
            }
        }

        public void exeProcess_FFmpegDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null line means the stream has closed; progress is forced to 100% unless already
            // failed, and Stop stops waiting.
            if (string.IsNullOrEmpty(e.Data))
            {
                m_bErrorReceivedFinished = true;
                // A failure flagged earlier (-1) is kept once output ends.
                if (m_nConvertPosInSec >= 0)
                {
                    m_nConvertPosInSec = m_nDurationInSec;
                }
                return;
            }
            if (m_nConvertPosInSec < 0)
            {
                return;
            }
            // 如果不是支持的格式，则转换失败
            if (e.Data.IndexOf("Resampling with input channels greater than 2 unsupported") > 0 ||
                e.Data.IndexOf("non monotone timestamps") > 0)
            {
                m_nConvertPosInSec = -1;
                return;
            }
            // When "time=" is absent, IndexOf returns -1 and nTimePos becomes 4, which the next
            // test rejects.
            int nTimePos = e.Data.IndexOf("time=") + "time=".Length;
            if (nTimePos <= 5)
            {
                return;
            }
            // time=00:00:01.20
            int nEndPos = e.Data.IndexOf(" ", nTimePos);
            if (nEndPos <= 0)
            {
                return;
            }
            string strTime = e.Data.Substring(nTimePos, nEndPos - nTimePos);

            // 解析真正的进度
            string[] timeComponent = strTime.Split(new char[] { ':' });
            if (timeComponent.Length < 3)
            {
                return;
            }
            int hour, min;
            float sec;
            if (!int.TryParse(timeComponent[0], out hour) || !int.TryParse(timeComponent[1], out min) || !float.TryParse(timeComponent[2], NumberStyles.Float, CultureInfo.InvariantCulture, out sec))
            {
                return;
            }
            // For example, 00:01:30.50 gives 0 + 60 + 30.5 = 90.5 seconds.
            float timeRealSec = hour * 3600 + min * 60 + sec;
            // Decoding errors reported within the first two seconds do not fail the conversion.
            if (timeRealSec > 2 && e.Data.IndexOf("Error while decoding stream") > 0)
            {
                m_nConvertPosInSec = -1;
                return;
            }
            // Progress only moves forward, and fractions are truncated, so 90.5 is stored as 90.
            if ((int)timeRealSec > m_nConvertPosInSec)
            {
                m_nConvertPosInSec = (int)timeRealSec;
            }
        }
    }
}
