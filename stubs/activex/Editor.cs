// Stand-in: the editor control (FSEDITORLib.IEditor, CLSID 7b86d059-7216-4496-a36d-770f64ae85b3).
// Split cuts the project into the parts its list file names, one "start,end,part file" line each
// (ms on the project's timeline), on a worker thread: each part is rendered by the engine's
// fsAdvSave (fsAdvEdit) from the one segment start..end, so the engine reads it back (GetLength =
// end - start, Fs2Mp3). SplitFrameTime is the position reached on the project; OnSplitFinished
// follows the last part on the UI thread. CancelSplit stops after the part being rendered.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using FSEDITORLib;

namespace ActiveXHost
{
    [Guid("7b86d059-7216-4496-a36d-770f64ae85b3")]
    public class Editor : StandIn, IEditor
    {
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        private static extern int fsAdvSave(string tmpFd, string srcFiles, int nFileNum, byte[] audioSeg, int audioSegNum,
                                            byte[] frameSeg, int nframeSegNum, int nAudioNoiseSuppressionLevel);
        [DllImport("fsAdvEdit.dll")]
        private static extern int fsGetSavePercent();

        private volatile bool m_bCancel;

        public int SplitFrameTime { get; private set; }

        public void Split(string bstrSrcFile, string bstrSplitList)
        {
            string[] lines = File.ReadAllLines(bstrSplitList);
            m_bCancel = false;
            SplitFrameTime = 0;
            Thread worker = new Thread(() =>
            {
                string strTmp = Path.Combine(Path.GetTempPath(), "_split_" + Path.GetRandomFileName());
                Directory.CreateDirectory(strTmp);
                foreach (string line in lines)
                {
                    string[] item = line.Split(new char[] { ',' }, 3);
                    if (m_bCancel || item.Length < 3)
                    {
                        continue;
                    }
                    int nStart = Convert.ToInt32(item[0]);
                    int nEnd = Convert.ToInt32(item[1]);
                    // FS_AudioSegment: pos, posEnd, fileIndex, srcPos, srcPosEnd, volPercent
                    // FS_FrameSegment: pos, posEnd, srcPos, srcPosEnd, isBeginOfSlide
                    byte[] audio = ToBytes(0, nEnd - nStart, 0, nStart, nEnd, 100);
                    byte[] frame = ToBytes(0, nEnd - nStart, nStart, nEnd, 1);
                    fsAdvSave(strTmp, bstrSrcFile, 1, audio, 1, frame, 1, 0);
                    int nPercent = 0;
                    while (nPercent >= 0 && nPercent < 100)
                    {
                        Thread.Sleep(50);
                        nPercent = fsGetSavePercent();
                        SplitFrameTime = nStart + (nEnd - nStart) * Math.Max(nPercent, 0) / 100;
                    }
                    if (nPercent >= 100)
                    {
                        File.Delete(item[2]);
                        File.Move(Path.Combine(strTmp, "media.fs"), item[2]);
                    }
                }
                Directory.Delete(strTmp, true);
                if (!m_bCancel)
                {
                    Raise<_IEditorEvents>(s => s.OnSplitFinished());
                }
            });
            worker.IsBackground = true;
            worker.Start();
        }

        private static byte[] ToBytes(params int[] fields)
        {
            byte[] buf = new byte[fields.Length * 4];
            Buffer.BlockCopy(fields, 0, buf, 0, buf.Length);
            return buf;
        }

        public void CancelSplit()
        {
            m_bCancel = true;
        }
    }
}
