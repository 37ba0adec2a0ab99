/*
 * Holds audio clips placed on a timeline and keeps them in an ordered list. Each CAudioSeg pairs a
 * timeline span (m_nPos to m_nPosEnd) with a source-file span (m_nSrcPos to m_nSrcPosEnd), plus
 * file, track and volume values. CAudioSegList builds new segments from those values and inserts
 * them at a chosen position. It also swaps and removes segments, and Optimize merges list
 * neighbours that continue each other on both spans.
 */
using System;
using System.Collections.Generic;




namespace AdvEditor
{
    public class CAudioSeg
    {
        // この値はベルライン上に置くと自動で同じ値に下がる
        public int m_nPos; // 貼り付けるベルライン上における、マイクロ秒単位の位置 
        public int m_nPosEnd; //貼り付け終了位置
        /// <summary>
        /// Computed on every read, so it follows later changes to either end; it is negative if
        /// m_nPosEnd lies before m_nPos.
        /// </summary>
        public int Duration { get { return m_nPosEnd - m_nPos; } } // 長さ

        public int m_nFileIndex; // 元になったファイルのインデックス
        public int m_nSrcPos; // 元ファイル内の位置
        public int m_nSrcPosEnd; // 元ファイルの切り出し終了位置
        public int m_nVolPercent; // 音量 (％表記) 100 が元の音量と一致。

        public int m_nTrackIndex;
        public int m_nSegIndex; // どのセグメントから波形データが作られたかを示すインデックス．クロスする場合のために必要

        public String m_strSrcFile;

        // 試作中
        public int m_nPosDiff; // 音楽との共有の際に使用
        public int m_nVolDiff;

        public int m_nSplitPos; // 音楽や効果音の分割編集を行ったときのの音楽境界を明らかにするための区切り。
        // スライドインデックスみたいなもの
        public int m_nSlideIndex;

        public CAudioSeg() { }
    }

    // 複数個オーディオセグメントのリスト．
    public class CAudioSegList
    {
        public List<CAudioSeg> m_Item = new List<CAudioSeg>();

        public int Count { get { return m_Item.Count; } }

        /// <summary>
        /// A new segment is always created, so the list never holds the caller's object. nBefore
        /// takes priority over nAfter, and nAfter is used only while it is below Count - 1. Example
        /// with Count 5: nAfter 2 inserts at index 3, while nAfter 4 falls through to Add, which
        /// also places the segment after index 4.
        /// </summary>
        public bool Add(int nPos, int nPosEnd, int nFileIndex, int nSrcPos, int nSrcPosEnd, int nVolPercent, int nTrackIndex, int nBefore=-1,int nAfter=-1)
        {
            CAudioSeg seg;
            seg = new CAudioSeg();
            seg.m_nPos = nPos;
            seg.m_nPosEnd = nPosEnd;
            seg.m_nFileIndex = nFileIndex;
            seg.m_nSrcPos = nSrcPos;
            seg.m_nSrcPosEnd = nSrcPosEnd;
            seg.m_nVolPercent = nVolPercent;
            seg.m_nTrackIndex = nTrackIndex;

            if (nBefore != -1)
            {
                m_Item.Insert(nBefore, seg);
            }
            else if (nAfter != -1 && nAfter < m_Item.Count - 1)
            {
                m_Item.Insert(nAfter+1, seg);
            }
            else
            {
                m_Item.Add(seg);
            }
            return true;
        }
        public bool AddItem(CAudioSeg data,int nBefore=-1,int nAfter=-1)
        {
            // Only the seven values that Add accepts are copied; m_nSegIndex, m_strSrcFile,
            // m_nSplitPos and the other fields stay at their defaults in the stored segment.
            return Add(data.m_nPos, data.m_nPosEnd, data.m_nFileIndex, data.m_nSrcPos, data.m_nSrcPosEnd, data.m_nVolPercent, data.m_nTrackIndex, nBefore, nAfter);
        }

        public bool Remove(int nIndex)
        {
            m_Item.RemoveAt(nIndex);
            return true;
        }

        public bool RemoveAll()
        {
            m_Item.Clear();
            return true;
        }

        public bool Switch(int i, int j)
        {
            if (i >= m_Item.Count || j >= m_Item.Count)
                return false;

            CAudioSeg temp = m_Item[i];
            CAudioSeg temp2 = m_Item[j];
            // Each Insert is followed by a RemoveAt one slot later, which drops the element the
            // insert pushed right, so the length is unchanged and items i and j end up exchanged.
            m_Item.Insert(i, temp2);
            m_Item.RemoveAt(i + 1);
            m_Item.Insert(j, temp);
            m_Item.RemoveAt(j + 1);
            return true;
        }

        public void Optimize()
        {
            // Walking backward means RemoveAt(i + 1) only shifts entries already visited, and a
            // chain collapses into its first entry. Example: A 0-10, B 10-20, C 20-30 with
            // matching source spans become B 10-30 at i = 1, then A 0-30 at i = 0. Only list
            // neighbours are compared.
            for (int i = m_Item.Count - 2; i >= 0; i--)
            {
                if (m_Item[i + 1].m_nFileIndex == m_Item[i].m_nFileIndex &&
                    m_Item[i + 1].m_nTrackIndex == m_Item[i].m_nTrackIndex &&
                    m_Item[i + 1].m_nVolPercent == m_Item[i].m_nVolPercent &&
                    m_Item[i + 1].m_nPos == m_Item[i].m_nPosEnd &&
                    m_Item[i + 1].m_nSrcPos == m_Item[i].m_nSrcPosEnd)
                {
                    m_Item[i].m_nPosEnd = m_Item[i + 1].m_nPosEnd;
                    m_Item[i].m_nSrcPosEnd = m_Item[i + 1].m_nSrcPosEnd;
                    m_Item.RemoveAt(i + 1);
                }
            }
        }
    }
}
