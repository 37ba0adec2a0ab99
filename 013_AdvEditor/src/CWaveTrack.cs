/*
 * Manages one track's waveform segment controls, which are hosted on a parent control. Add fills
 * in a segment, draws it and inserts it so the list stays sorted by slide index and then by start
 * position. SwitchSlide shows only one slide's segments, and the selection methods set each
 * segment's Selected flag. m_nMaxSegIndex tracks the largest segment index present: Add raises it,
 * Remove recomputes it, and RemoveAll detaches every segment from the parent and resets it to 0.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;


namespace AdvEditor
{
    public class CWaveTrack
    {
        public List<FsWaveSegment> m_Item = new List<FsWaveSegment>();
        public int Count { get { return m_Item.Count; } }
        public bool m_bSelected;

        private int m_nMaxSegIndex;
        public int MaxSegIndex { get { return m_nMaxSegIndex; } }


        private Control m_pParent;
        public Control Parent { get { return m_pParent; } }

        public CWaveTrack(Control pParent)
        {
            m_pParent = pParent;
        }

        /// <summary>
        /// Returns the list position of the first segment with that segment index, or -1 if there
        /// is none; GetWaveSegBySegIndex does the same search but returns the segment itself or
        /// null.
        /// </summary>
        public int getItemIndex(int nSegIndex)
        {
            for (int i = 0; i < m_Item.Count; i++)
            {
                if (m_Item[i].m_nSegIndex == nSegIndex)
                {
                    return i;
                }
            }
            return -1;
        }

        // スライドインデックスを機軸に追加する
        public bool Add(FsWaveSegment waveSeg, int nSegIndex, int nSlideIndex, int nTrackIndex, int nPos,int nPosEnd,short[] CSamples, string strSrcFile,int nSrcPos,int nSrcPosEnd , int nVolPercent = 100)
        {
            // The maximum starts at 0, so negative segment indexes never raise it.
            m_nMaxSegIndex = Math.Max(m_nMaxSegIndex, nSegIndex);

            waveSeg.m_nPos = nPos;
            waveSeg.m_nPosEnd = nPosEnd;
            waveSeg.m_nSegIndex = nSegIndex;
            waveSeg.m_nSlideIndex = nSlideIndex;
            waveSeg.m_nTrackIndex = nTrackIndex;
            waveSeg.m_nSrcPos = nSrcPos;
            waveSeg.m_nSrcPosEnd = nSrcPosEnd;
            waveSeg.m_strSrcFile = strSrcFile;
            
            waveSeg.m_nVolPercent = nVolPercent;
            waveSeg.m_Samples = CSamples;
            // All fields and the sample array are assigned before DrawWave runs.
            waveSeg.DrawWave();

            for (int i = 0; i < m_Item.Count; i++)
            {
                FsWaveSegment tempSeg = m_Item[i];
                // The new segment goes before the first segment on a later slide, or on the same
                // slide with a later start. Example: with slide/pos pairs 0/0, 1/0, 1/500, a new
                // 1/200 lands at index 2, and an equal start goes after the existing segment.
                if (tempSeg.m_nSlideIndex > nSlideIndex || (nSlideIndex == tempSeg.m_nSlideIndex && nPos < tempSeg.m_nPos))
                {
                    m_Item.Insert(i, waveSeg);
                    return true;
                }
            }
            // trackにも追加する．
            m_Item.Add(waveSeg);
            
            return true;

        }

        //　スライドインデックスに合致する波形のみを表示してほかの波形を不可視にする
        public bool SwitchSlide(int nSlideIndex)
        {
            // Reports whether any segment belongs to the slide; segments of every other slide are
            // hidden either way.
            bool flgExist=false; // 表示すべきセグメントが存在したかどうか
            for (int i = 0; i < m_Item.Count; i++)
            {
                FsWaveSegment tempSeg = m_Item[i];
                if (tempSeg.m_nSlideIndex == nSlideIndex)
                {
                    tempSeg.Visible = true;
                    flgExist = true;
                }
                else
                {
                    tempSeg.Visible = false;

                }
            }
            return flgExist;
        }

        public void RemoveAll()
        {
            foreach (FsWaveSegment waveSeg in m_Item)
            {
                m_pParent.Controls.Remove(waveSeg);
            }
            m_Item.Clear();

            m_nMaxSegIndex = 0;
        }

        public void Remove(int nIndex)
        {
            FsWaveSegment waveSeg = m_Item[nIndex];
            int nSegIndex = waveSeg.m_nSegIndex;

            m_Item.RemoveAt(nIndex);
            m_pParent.Controls.Remove(waveSeg);
            // A rescan is needed only when the removed segment held the maximum. It starts from 0,
            // so an empty track ends with 0.
            if (nSegIndex == m_nMaxSegIndex)
            {
                m_nMaxSegIndex = 0;
                for (int i = 0; i < m_Item.Count; i++)
                {
                    m_nMaxSegIndex = Math.Max(m_nMaxSegIndex, m_Item[i].m_nSegIndex);
                }
            }
        }

        public void SelectSeg(int nSegIndex,bool bCtrlDown,bool bShiftDown)
        {
            // The segment must be in this track, because the lookup returns null otherwise. Ctrl
            // toggles a single segment, Shift adds it to the selection, and a plain click clears
            // every other selection first.
            FsWaveSegment waveSeg = GetWaveSegBySegIndex(nSegIndex);
            if (bCtrlDown)
            {
                waveSeg.Selected = !waveSeg.Selected;
            }
            else if (bShiftDown)
            {
                waveSeg.Selected = true;
            }
            else
            {
                DeSelectAll();
                waveSeg.Selected = true;
            }
        }

        public void SelectAll()
        {
            foreach (FsWaveSegment waveSeg in m_Item)
            {
                waveSeg.Selected = true;
            }
        }


        public void DeSelectAll()
        {
            foreach (FsWaveSegment waveSeg in m_Item)
            {
                waveSeg.Selected = false;
            }
            
        }

        // 一定時間以上の音楽セグメントを消した際の対処
        // 抹消ポイント以降のｐｏｓを変更する
        public void ShiftPos(int nBeginSlideIndex, int nPosShift)
        {
            // Only timeline positions move; m_nSrcPos and m_nSrcPosEnd keep pointing at the same
            // source audio. A negative nPosShift moves the segments earlier.
            foreach (FsWaveSegment waveSeg in m_Item)
            {
                if (waveSeg.m_nSlideIndex >= nBeginSlideIndex)
                {
                    waveSeg.m_nPos += nPosShift;
                    waveSeg.m_nPosEnd += nPosShift;
                }
            }
        }

        public FsWaveSegment GetWaveSegBySegIndex(int nSegIndex)
        {
            foreach (FsWaveSegment waveSeg in m_Item)
            {
                if (waveSeg.m_nSegIndex == nSegIndex)
                {
                    return waveSeg;
                }
            }
            return null;
        }


    }
}
