/*
 * Keeps an ordered list of slide entries whose start is stored as an int and whose end and length
 * are stored as strings. Add derives each length from its end and start. SetPosEnd and SetLen
 * change one slide and shift every later timed slide by the same amount, and GetIndex maps a time
 * to a slide.
 */
using System;
using System.Collections.Generic;

using SydeTo;

namespace AdvEditor
{
    public class CSlideList
    {
        private List<FspIndex> m_Item = new List<FspIndex>();
        public int Count { get { return m_Item.Count; } }

        public CSlideList()
        {
        }

        public void Add(string strTitle, string strPos,string strDate,string strUrl,string strEnd)
        {
            FspIndex fspIndex = new FspIndex();
            fspIndex.Title = strTitle;
            fspIndex.Pos = Convert.ToInt32(strPos);
            fspIndex.RecDate = strDate;
            fspIndex.Url = strUrl;
            fspIndex.PosEnd = strEnd;
            // A position of -1 marks an untimed entry: its length is set to 0 without parsing
            // strEnd, so it adds nothing to Duration and SetPosEnd never shifts it.
            if (strPos == "-1")
            {
                fspIndex.Length = "0";
            }
            else
            {
                fspIndex.Length = (Convert.ToInt32(strEnd) - fspIndex.Pos).ToString();
            }
            m_Item.Add(fspIndex);
        }

        public void RemoveAll()
        {
            m_Item.Clear();

        }

        public void Remove(int nIndex)
        {
            m_Item.RemoveAt(nIndex);
        }

        public void SetPosEnd(int nIndex, int nPosEnd)
        {
            // 後続のスライドの始点と終点を更新
            int nAdd;
            // nAdd is the change in end time; moving an end from 5000 to 6000 gives 1000. A later
            // slide at 5000-8000 then becomes 6000-9000, and its stored Length stays correct
            // because both ends move.
            nAdd = nPosEnd - Convert.ToInt32(m_Item[nIndex].PosEnd);
            m_Item[nIndex].PosEnd = nPosEnd.ToString();
            m_Item[nIndex].Length = (nPosEnd - m_Item[nIndex].Pos).ToString();
            for (int i = nIndex + 1; i < m_Item.Count; i++)
            {
                if (m_Item[i].Pos != -1)
                {
                    m_Item[i].Pos += nAdd;
                    m_Item[i].PosEnd = (Convert.ToInt32(m_Item[i].PosEnd) + nAdd).ToString();
                }
            }
        }

        // このスライドより以降のスライド情報が再調整される
        public void SetLen(int nIndex, int nSlideLen)
        {
            SetPosEnd(nIndex, m_Item[nIndex].Pos + nSlideLen);
        }

        public int GetPos(int nIndex)
        {
            return m_Item[nIndex].Pos;
        }

        public int GetEnd(int nIndex)
        {
            return Convert.ToInt32(m_Item[nIndex].PosEnd);
        }

        public string GetUrl(int nIndex)
        {
            return m_Item[nIndex].Url;
        }

        public int GetLen(int nIndex)
        {
            return Convert.ToInt32(m_Item[nIndex].Length);
        }

        public int Duration
        {
            get
            {
                int ntime=0;
                foreach (FspIndex fspIndex in m_Item)
                {
                    ntime+=Convert.ToInt32(fspIndex.Length);
                }
                return ntime;

            }
        }

        /// <summary>
        /// Only entries whose Url compares equal to the empty literal are tested, against the
        /// half-open range Pos &lt;= nPos &lt; PosEnd. When none contains nPos, the last such entry
        /// is returned, or -1 if there is none.
        /// </summary>
        public int GetIndex(int nPos)
        {
            int nLastIndex=-1;
            for (int i = 0; i < m_Item.Count; i++)
            {
                if (m_Item[i].Url == "")
                {
                    nLastIndex = i;
                    if (nPos >= m_Item[i].Pos && nPos < Convert.ToInt32(m_Item[i].PosEnd))
                    {
                        return i; // 取得
                    }
                }
            }
            return nLastIndex; // 取得失敗時に按分するため（最終スライドから取る）
        }
    }
}
