// Stand-in: the ActiveX player (PLAYERLib.IocxPlayer, CLSID c57cd033-c092-4b50-bbc9-69e4629411e3).
// Draws nothing and plays no sound: it keeps the position and play state in real time. Play runs a
// clock from the current position, Pause and Stop stop it, and at the duration it stops by itself;
// each change raises OnPlayStateChange, each SetPos raises OnSeekFinish. The duration comes from the
// duration of the project.fsp given to SetFspFile, then from the frame segments of SetPlayList.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using PLAYERLib;

namespace ActiveXHost
{
    [Guid("c57cd033-c092-4b50-bbc9-69e4629411e3")]
    public class Player : StandIn, IocxPlayer
    {
        // SydeTo.Global.PS_*
        private const int PS_STOP = 0;
        private const int PS_PLAY = 1;
        private const int PS_PAUSE = 2;
        private const int FRAME_SEG_SIZE = 20;

        private int m_nState = PS_STOP;
        private int m_nPos = 0;
        private int m_nDuration = 0;
        private Stopwatch m_swPlay = new Stopwatch();

        public int GetPos()
        {
            if (m_nState != PS_PLAY)
            {
                return m_nPos;
            }
            return (int)Math.Min(m_nPos + m_swPlay.ElapsedMilliseconds, m_nDuration);
        }

        public int DecodedFrameTime
        {
            get { return GetPos(); }
        }

        public int PlayState
        {
            get { return m_nState; }
        }

        public int GetDuration()
        {
            return m_nDuration;
        }

        public void Play()
        {
            if (m_nState == PS_PLAY)
            {
                return;
            }
            m_swPlay.Restart();
            SetState(PS_PLAY);
        }

        public void Resume()
        {
            Play();
        }

        public void Pause()
        {
            if (m_nState != PS_PLAY)
            {
                return;
            }
            m_nPos = GetPos();
            SetState(PS_PAUSE);
        }

        public void Stop()
        {
            if (m_nState == PS_STOP)
            {
                return;
            }
            m_nPos = GetPos();
            SetState(PS_STOP);
        }

        public void SetPos(int lTimestamp)
        {
            m_nPos = Math.Max(0, Math.Min(lTimestamp, m_nDuration));
            m_swPlay.Restart();
            Raise<_IocxPlayerEvents>(s => s.OnSeekFinish());
        }

        private void SetState(int nState)
        {
            m_nState = nState;
            Raise<_IocxPlayerEvents>(s => s.OnPlayStateChange(nState));
        }

        protected override void OnTick()
        {
            if (m_nState == PS_PLAY && GetPos() >= m_nDuration)
            {
                m_nPos = m_nDuration;
                SetState(PS_STOP);
            }
        }

        public void SetFspFile(string szFspFilename)
        {
            XmlDocument doc = new XmlDocument();
            using (FileStream fs = File.OpenRead(szFspFilename))
            {
                doc.Load(fs);
            }
            XmlNode node = doc.SelectSingleNode("//*[translate(local-name(), 'DURATION', 'duration') = 'duration']");
            if (node != null)
            {
                SetDuration(Convert.ToInt32(node.InnerText));
            }
        }

        /// <summary>
        /// The frame segments are FS_FrameSegment structs (pos, posEnd, srcPos, srcPosEnd,
        /// isBeginOfSlide); the output ends at the last posEnd.
        /// </summary>
        public unsafe void SetPlayList(string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum)
        {
            int nDuration = 0;
            fixed (byte* p = &pFrameSeg)
            {
                for (int i = 0; i < frameSegNum; i++)
                {
                    nDuration = Math.Max(nDuration, (int)*(uint*)(p + i * FRAME_SEG_SIZE + 4));
                }
            }
            SetDuration(nDuration);
        }

        private void SetDuration(int nDuration)
        {
            m_nPos = Math.Min(GetPos(), nDuration);
            m_swPlay.Restart();
            m_nDuration = nDuration;
        }

        public void SetFile(string szFilename)
        {
            FileName = szFilename;
        }

        public string Cursor { get; set; }
        public string FileName { get; set; }
        public int DownloadProgress { get { return 100; } }
        public int ShowCursor { get; set; }
        public int LoadingPercent { get { return 100; } }
        public ushort Volume { get; set; }
        public short Noise { get; set; }
        public int AutoStart { get; set; }
        public int FullScreen { get { return 0; } }
        public int isReady { get { return 1; } }
        public int ShowMenu { get; set; }
        public string SRC { get; set; }
        public int uiMode { get; set; }
        public int ByteRange { get; set; }
        public int Speed { get; set; }
        public int RealCursor { get; set; }
        public int CursorYellowBG { get; set; }
        public int CursorRedBorder { get; set; }

        public string GetVersion() { return "0"; }
        public void InitPlayer() { }
        public void ResizeTo(int nWidth, int nHeight) { }
        public void EnableStatus() { }
        public void DisableStatus() { }
        public void SetStatus(string szMessage) { }
        public void EnterFullScreen() { }
        public void LeaveFullScreen() { }
        public void EnableLoadingStatus(int bEnable) { }
        public void DownloadFile(string szURI) { }
        public void LoadCursorFile(string szURI) { }
        public int VideoExist() { return 0; }
        public void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY) { }
        public int GotoNextFrame() { return 0; }
        public int GotoPrevFrame() { return 0; }
        public void RefreshPlayList() { }
        public void SetAutoVideoWindow(int bEnable) { }
        public void SetLanguage(string szLanguage) { }
        public void SetBGMFile(string szBGMFilename, int nVolume, int nBitrate, int bRepeat) { }
        public void DrawCurFrame(IntPtr hdc) { }
        public void DrawCurCursor(IntPtr hdc) { }
        public void DrawCurCursorEvent(IntPtr hdc) { }
        public void SetNoteBuffer(string szBuffer) { }
        public void SetZoomBuffer(string szBuffer) { }
        public void SetAudioNoiseSuppressionLevel(int nLevel) { }

        public void GetFsPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight)
        {
            pnX = pnY = pnWidth = pnHeight = 0;
        }

        public void GetFsSrcPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight, out int pnSrcWidth, out int pnSrcHeight)
        {
            pnX = pnY = pnWidth = pnHeight = pnSrcWidth = pnSrcHeight = 0;
        }
    }
}
