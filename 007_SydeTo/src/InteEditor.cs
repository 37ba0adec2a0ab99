/*
 * Keeps an ordered list of index items, each with a start, an end and a title. Items are loaded
 * from a small text file or from another list, and the class supports keyword filtering,
 * selection, and deletion with grouped undo. Load reads "pos,title" lines after a two-line header,
 * snaps positions to multiples of 64, drops items that start too close together and takes each end
 * from the next start; Save writes the same format. Deleted items move to a second list tagged
 * with a group number, and Restore returns the newest group. The getters signal an empty result
 * with one item at position -1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace SydeTo
{
    /// <summary>
    /// m_nPosEnd comes from the next item's start or from the duration. m_nDeleteID is set only
    /// when the item is deleted, and m_nPosShift is computed only by CInteList.Load.
    /// </summary>
    public class CInteItem
    {
        public int m_nPos;
        public int m_nPosEnd;
        public string m_strTitle = "";
        public bool m_bSelected = false;
        public int m_nDeleteID = 0;
        public int m_nPosShift;
        public CInteItem()
        {
        }// CInteItem()
    }// class CInteItem

    public class CInteList
    {
        /// <summary>
        /// Set by Load from the header's first line, although Save always writes "ver=1.0".
        /// </summary>
        public string m_strVer = "";
        /// <summary>
        /// Set by Load from the second header line. Save writes the last item's start there, or 0
        /// when the list is empty.
        /// </summary>
        public int m_nLastFinalPos = 0;
        private List<CInteItem> m_listItem = new List<CInteItem>();
        /// <summary>
        /// Stack of deleted items with the newest last; Restore consumes it from the end.
        /// </summary>
        private List<CInteItem> m_listDelItem = new List<CInteItem>();
        public CInteList()
        {
        }// CInteList()

        public int Count()
        {
            return m_listItem.Count;
        }// Count()

        public int DelCount()
        {
            return m_listDelItem.Count;
        }// DelCount()

        public int SelectionCount()
        {
            int nCount = 0;
            foreach (CInteItem nowItem in m_listItem)
            {
                if (nowItem.m_bSelected)
                {
                    ++nCount;
                }// if
            }// foreach

            return nCount;
        }// SelectionCount()

        /// <summary>
        /// Always returns true. A missing file, or one with no item lines, leaves the list empty.
        /// ClearAll runs first, so loading also discards undo history.
        /// </summary>
        public bool Load(string strSrcFile, int nDuration)
        {
            ClearAll();

            if (!IndexDataExists(strSrcFile))
            {
                return true;
            }// if

            string strData = "";

            if (File.Exists(strSrcFile))
            {
                using (StreamReader fin = new StreamReader(strSrcFile, Encoding.UTF8))
                {
                    strData = fin.ReadToEnd();
                }// using
            }// if

            string[] strLine = strData.Split(Convert.ToChar(10));

            int nPos = strLine[0].IndexOf("=");
            m_strVer = strLine[0].Substring(nPos + 1);

            nPos = strLine[1].IndexOf("=");
            m_nLastFinalPos = Convert.ToInt32(strLine[1].Substring(nPos + 1));

            for (int i = 2; i < strLine.Length; i++)
            {
                if (strLine[i].Length >= 2)
                {
                    CInteItem newItem = new CInteItem();

                    nPos = strLine[i].IndexOf(",");
                    newItem.m_nPos = Convert.ToInt32(strLine[i].Substring(0, nPos));

                    // Rounds up to a multiple of 64. Example: 1000 becomes 1063, and subtracting
                    // 1063 % 64 = 39 gives 1024. A value that is already a multiple of 64 stays
                    // the same.
                    newItem.m_nPos = newItem.m_nPos + 64 - 1;
                    newItem.m_nPos = newItem.m_nPos - newItem.m_nPos % 64;
                    // Reading stops at the first position at or past the duration, so later lines
                    // are ignored even if smaller.
                    if (newItem.m_nPos >= nDuration)
                    {
                        break;
                    }// if

                    int nLastIndex = Count();
                    // When two items start less than 1000 apart, the earlier one is dropped and
                    // the later one kept. Example: 1024 then 1984 differ by 960, so 1024 is
                    // removed. Only the last kept item is compared.
                    if (nLastIndex > 0 && (newItem.m_nPos - m_listItem[nLastIndex - 1].m_nPos) < 1000)
                    {
                        m_listItem.RemoveAt(nLastIndex - 1);
                    }// if

                    // The title is everything after the first comma, so a title may itself contain
                    // commas.
                    newItem.m_strTitle = strLine[i].Substring(nPos + 1);

                    // Adds 500 and rounds up to a multiple of 64. Example: 1024 gives 1587, minus
                    // 51, which is 1536. If that reaches the duration, the start position is used
                    // instead.
                    int nPosShift = newItem.m_nPos + 64 - 1 + 500;
                    nPosShift -= nPosShift % 64;
                    if (nPosShift >= nDuration)
                    {
                        nPosShift = newItem.m_nPos;
                    }// if
                    newItem.m_nPosShift = nPosShift;

                    m_listItem.Add(newItem);
                }// if
            }// for

            if (Count() <= 0)
            {
                return true;
            }// if

            // An item starting less than 1000 before the duration is dropped, and the item before
            // it then runs to the duration.
            if (nDuration - m_listItem[m_listItem.Count - 1].m_nPos < 1000)
            {
                m_listItem.RemoveAt(m_listItem.Count - 1);
            }// if

            // Each end is the next item's start and the last item ends at nDuration, so the
            // segments run back to back to the end.
            for (int i = 0; i < m_listItem.Count; i++)
            {
                if (i == (m_listItem.Count - 1))
                {
                    m_listItem[i].m_nPosEnd = nDuration;
                }// if
                else
                {
                    m_listItem[i].m_nPosEnd = m_listItem[i + 1].m_nPos;
                }// else
            }

            return true;
        }// Load()

        /// <summary>
        /// Overwrites strDstFile with LF-terminated lines in UTF-8 without a byte order mark.
        /// Positions are written as stored, so items from Load are already snapped to 64.
        /// </summary>
        public bool Save(string strDstFile)
        {
            UTF8Encoding noBOMEncoding = new UTF8Encoding(false); // UTF8 without BOM

            using (StreamWriter fout = new StreamWriter(strDstFile, false, noBOMEncoding))
            {
                int nLastPos = Count() == 0 ? 0 : m_listItem[m_listItem.Count - 1].m_nPos;
                fout.Write("ver=1.0" + Convert.ToChar(10));
                fout.Write("lastFinalPos=" + nLastPos.ToString() + Convert.ToChar(10));

                foreach (CInteItem iterNowItem in m_listItem)
                {
                    fout.Write(iterNowItem.m_nPos.ToString() + "," + iterNowItem.m_strTitle + Convert.ToChar(10));
                }// foreach
            }// using

            return true;
        }// Save()

        /// <summary>
        /// Copies position and title into new items, so later selection or deletion here does not
        /// touch listInteItem. A first item at -1 is read as the empty marker that the getters
        /// produce.
        /// </summary>
        public bool LoadAry(List<CInteItem> listInteItem, int nDuration)
        {
            ClearAll();

            if (listInteItem.Count == 0 || listInteItem[0].m_nPos == -1)
            {
                return true;
            }// if

            for (int i = 0; i < listInteItem.Count; i++)
            {
                CInteItem newItem = new CInteItem();
                newItem.m_nPos = listInteItem[i].m_nPos;
                newItem.m_strTitle = listInteItem[i].m_strTitle;

                // Stops at the first position at or past nDuration, like Load, but does not snap
                // positions or merge close items.
                if (newItem.m_nPos >= nDuration)
                {
                    break;
                }// if

                if (i == (listInteItem.Count - 1))
                {
                    newItem.m_nPosEnd = nDuration;
                }// if
                else
                {
                    newItem.m_nPosEnd = listInteItem[i + 1].m_nPos;
                }// else

                m_listItem.Add(newItem);
            }// for


            return true;
        }// LoadAry()

        /// <summary>
        /// Adds this list's own item objects, so changes made through listInteItem also affect this
        /// list. An empty list is returned as a single item at position -1.
        /// </summary>
        public void GetInteAry(List<CInteItem> listInteItem)
        {
            listInteItem.Clear();
            if (Count() == 0)
            {
                CInteItem newItem = new CInteItem();
                newItem.m_nPos = -1;
                listInteItem.Add(newItem);
                return;
            }// if

            foreach (CInteItem iterNowItem in m_listItem)
            {
                listInteItem.Add(iterNowItem);
            }// foreach
        }// GetInteAry()

        /// <summary>
        /// Keeps items whose title matches the keywords and whose rounded length reaches nfloorSec.
        /// Commas separate alternatives, and spaces separate words that must all appear,
        /// case-sensitively. Example: "intro, end credits" keeps titles containing "intro", or
        /// containing both "end" and "credits".
        /// </summary>
        public void GetSiftedInteAry(List<CInteItem> listInteItem, string strKeywords = "", int nfloorSec = 0)
        {
            listInteItem.Clear();
            strKeywords = strKeywords.Trim();
            string[] aryKeywords = null;
            if (strKeywords != "")
            {
                aryKeywords = strKeywords.Split(',');
            }// if

            bool bPassed = false;
            bool bFound = false;

            foreach (CInteItem iterNowItem in m_listItem)
            {
                if (aryKeywords != null)
                {
                    #region _keyword
                    bPassed = false;

                    foreach (string strNowKeywords in aryKeywords)
                    {
                        bFound = true;
                        string strKeywordAndItems = strNowKeywords.Trim(); // trim
                        // An empty alternative never matches. If every alternative is empty, as in
                        // ",,", no item passes.
                        if (strKeywordAndItems == "")// if empty
                        {
                            continue;
                        }//if

                        string[] aryKeywordItems = strKeywordAndItems.Split(' ');

                        foreach (string strNowKeywordItem in aryKeywordItems)
                        {
                            string strWord = strNowKeywordItem.Trim(); // trim
                            if (strWord == "")  // if empty
                            {
                                continue;
                            }// if

                            if (iterNowItem.m_strTitle.IndexOf(strWord) < 0) // get index
                            {
                                bFound = false;
                                break;
                            }// if
                        }// foreach

                        if (bFound)
                        {
                            bPassed = true;
                            break;
                        }// if
                    }// foreach

                    if (!bPassed)
                    {
                        continue;
                    }// if
                    #endregion
                }// if

                // Rounds the length to the nearest thousand, half up. Example: 2400 gives (2400 +
                // 500) / 1000 = 2, which passes a floor of 2 but not 3. A floor of 0 passes any
                // non-negative length.
                if ((iterNowItem.m_nPosEnd - iterNowItem.m_nPos + 500) / 1000 >= nfloorSec)
                {
                    listInteItem.Add(iterNowItem);
                }// if
            }// foreach

            // No matches are reported as one item at -1 rather than as an empty list.
            if (listInteItem.Count == 0)
            {
                CInteItem newItem = new CInteItem();
                newItem.m_nPos = -1;
                listInteItem.Add(newItem);
            }// if
        }// GetSiftedInteAry()

        public void GetSelectedInteAry(List<CInteItem> listInteItem)
        {
            listInteItem.Clear();

            foreach (CInteItem iterNowItem in m_listItem)
            {
                if (iterNowItem.m_bSelected)
                {
                    listInteItem.Add(iterNowItem);
                }// if
            }// foreach

            if (listInteItem.Count == 0)
            {
                CInteItem newItem = new CInteItem();
                newItem.m_nPos = -1;
                listInteItem.Add(newItem);
            }// if
        }// GetSelectedInteAry()

        /// <summary>
        /// True when the file has content after the two header lines: more than three LF-separated
        /// parts, or exactly three with a third part over two characters. A header with a trailing
        /// LF splits into three parts with an empty third, so it gives false.
        /// </summary>
        public bool IndexDataExists(string strSrcFile)
        {
            if (!File.Exists(strSrcFile))
            {
                return false;
            }// if

            string strData = "";
            using (StreamReader fin = new StreamReader(strSrcFile, Encoding.UTF8))
            {
                strData = fin.ReadToEnd();
            }// using

            string[] strLine = strData.Split(Convert.ToChar(10));

            int nLineCount = strLine.Length;
            if (nLineCount > 3 ||
                (nLineCount == 3 && strLine[2].Length > 2))
            {
                return true;
            }// if

            return false;
        }// IndexDataExists()

        /// <summary>
        /// Also empties the deleted list, so Restore has nothing left to undo.
        /// </summary>
        public void ClearAll()
        {
            m_listItem.Clear();
            m_listDelItem.Clear();
        }// ClearAll()

        public void DeSelectAll()
        {
            foreach (CInteItem iterNowItem in m_listItem)
            {
                iterNowItem.m_bSelected = false;
            }// foreach
        }// DeSelectAll()

        /// <summary>
        /// Matches the start position exactly and returns the first matching index, or -1 when none
        /// matches.
        /// </summary>
        private int FindIndexByPos(int nPos)
        {
            for (int i = 0; i < m_listItem.Count; i++)
            {
                if (m_listItem[i].m_nPos == nPos)
                {
                    return i;
                }// if
            }// for

            return -1;
        }// FindIndexByPos()

        /// <summary>
        /// With bMultiSelect false, all selections are cleared first, even when nIndex is past the
        /// end and nothing gets selected.
        /// </summary>
        public void SelectItem(int nIndex, bool bMultiSelect = true)
        {
            if (!bMultiSelect)
            {
                DeSelectAll();
            }// if

            if (nIndex >= m_listItem.Count)
            {
                return;
            }// if

            m_listItem[nIndex].m_bSelected = true;
        }// SelectItem()

        public void SelectItemByPos(int nPos, bool bMultiSelect = true)
        {
            int nIndex = FindIndexByPos(nPos);

            if (nIndex >= 0 && nIndex < m_listItem.Count)
            {
                SelectItem(nIndex, bMultiSelect);
            }// if
        }// SelectItemByPos()

        public int GetLen(int nIndex)
        {
            return (m_listItem[nIndex].m_nPosEnd - m_listItem[nIndex].m_nPos);
        }

        /// <summary>
        /// While the deleted list is empty, a deletion gets group 1. Otherwise bSetGroup reuses the
        /// last group's number, so this item is restored together with that group, and false starts
        /// the next number.
        /// </summary>
        public void Delete(int nIndex, bool bSetGroup = false)
        {
            // finding group ID
            int nGroupID = 0;
            if (DelCount() == 0)
            {
                nGroupID = 1;
            }// if
            else
            {
                if (bSetGroup)
                {
                    nGroupID = m_listDelItem[m_listDelItem.Count - 1].m_nDeleteID;
                }// if
                else
                {
                    nGroupID = m_listDelItem[m_listDelItem.Count - 1].m_nDeleteID + 1;
                }// else
            }// else

            // delete item
            if (nIndex >= m_listItem.Count)
            {
                return;
            }// if

            CInteItem byebyItem = m_listItem[nIndex];
            byebyItem.m_nDeleteID = nGroupID;
            m_listDelItem.Add(byebyItem);
            m_listItem.RemoveAt(nIndex);
        }// Delete()

        public void DeletePos(int nPos, bool bSetGroup = false)
        {
            int nIndex = FindIndexByPos(nPos);

            if (nIndex >= 0 && nIndex < m_listItem.Count)
            {
                Delete(nIndex, bSetGroup);
            }// if
        }// DeletePos()

        public void Restore()
        {
            if (DelCount() == 0)
            {
                return;
            }// if

            // Only the newest group is restored: items are popped from the end while they carry
            // this number.
            int nGroupId = m_listDelItem[m_listDelItem.Count - 1].m_nDeleteID;

            while (m_listDelItem.Count > 0)
            {
                CInteItem restoreItem = m_listDelItem[m_listDelItem.Count - 1];

                if (restoreItem.m_nDeleteID != nGroupId)
                {
                    return;
                }// if

                m_listDelItem.RemoveAt(m_listDelItem.Count - 1);

                if (m_listItem.Count == 0)
                {
                    m_listItem.Add(restoreItem);
                }// if
                else if (restoreItem.m_nPos > m_listItem[m_listItem.Count - 1].m_nPos)
                {
                    m_listItem.Add(restoreItem);
                }// else if
                else
                {
                    // Inserts before the first item with a larger start, which keeps the list in
                    // ascending order of m_nPos.
                    for (int i = 0; i < m_listItem.Count; i++)
                    {
                        if (restoreItem.m_nPos < m_listItem[i].m_nPos)
                        {
                            m_listItem.Insert(i, restoreItem);
                            break;
                        }// if
                    }// for
                }// else
            }// while
        }// Restore()
    }// class CInteList
}
