/*
 * Keeps an undo/redo history of edits to audio wave segments by storing a snapshot of each edited
 * segment plus the position, volume or split values needed to reverse it. ActionAdd appends an
 * entry at the cursor and drops any undone tail. Undo and Redo move the cursor m_nCurr and replay
 * every consecutive entry that shares one group id by calling back into the editor form.
 * StartGroup and EndGroup bracket several ActionAdd calls so they share an id and are undone
 * together. Each recorded or replayed step is appended to a text log in the Temp directory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;


namespace AdvEditor
{
    public class CHistory
    {
        /// <summary>
        /// Recorded actions in order; after every ActionAdd or ActionReset its last index equals
        /// m_nTop.
        /// </summary>
        private List<TAction>   m_Action = new List<TAction>();
        /// <summary>
        /// Index of the newest recorded entry, or -1 when the list is empty.
        /// </summary>
        private int             m_nTop = -1;
        /// <summary>
        /// Index of the most recently applied entry; entries after it up to m_nTop are undone and
        /// can be redone, and -1 means nothing is left to undo.
        /// </summary>
        private int             m_nCurr = -1;
        /// <summary>
        /// Group id counter, raised once per ungrouped action or once per StartGroup.
        /// </summary>
        private int             m_nGID;
        /// <summary>
        /// While true, ActionAdd reuses the current m_nGID instead of raising it.
        /// </summary>
        private bool            m_bFreezeGID;
        /// <summary>
        /// Set by the first WriteLog so the header is written once per instance, and so the
        /// finalizer only writes the end marker when something was logged.
        /// </summary>
        private bool       m_bLogCreated;
        public frmAdvEditor    m_frmAdvEditor;
        public SydeTo.CGrid           m_List;


        public CHistory()
        {
            ActionReset();
        }
        /// <summary>
        /// Finalizer, so the end marker is written whenever the garbage collector finalizes this
        /// object.
        /// </summary>
        ~CHistory()
        {
            if (m_bLogCreated)
            {
                using (StreamWriter hLog = new StreamWriter(Environment.GetEnvironmentVariable("Temp") + "\\step_log_adv.txt",true, Encoding.Default))
                {
                    hLog.WriteLine("=== End ("+DateTime.Now.ToString("yyyy/M/d")+") ===");
                }
            }
        }
        /// <summary>
        /// Clear listed Actions
        /// </summary>
        public void ActionReset()
        {
            m_nGID = 0;
            m_nTop = -1;
            m_nCurr = -1;
            m_Action.Clear();
        }
        /// <summary>
        /// Start of specified group action.
        /// Actions before end of group are recognized as same group action.
        /// </summary>
        public void StartGroup()
        {
            // Example: with m_nGID at 3, this makes it 4 and every ActionAdd before EndGroup is
            // stamped 4.
            m_nGID++;
            m_bFreezeGID = true;
        }
        public void EndGroup()
        {
            // The group is kept only if the current entry carries the group's id, meaning at least
            // one action was added inside it; otherwise the id is given back so the next id is not
            // skipped.
            if (m_nCurr != -1 && m_Action[m_nCurr].m_nGID == m_nGID)
            {
                //have any actions in the group
            }
            else
            {
                //discard the group id
                m_nGID--;
            }
            m_bFreezeGID = false;
        }
        /// <summary>
        /// Add a new action to the list.
        /// Discard all undone action lists.
        /// </summary>
        /// <param name="strAction">Add,Remove,Move,Split,etc</param>
        /// <param name="waveSeg">A reference to target FsWaveSegment class object.</param>
        public void ActionAdd(String strAction, FsWaveSegment waveSeg, int nPosDiff = 0,int nVolDiff = 0, int nSplitPos = 0)
        {
            //a case of renew at undoing process
            if (CanRedo())
            {
                // Example: m_nTop 5 and m_nCurr 2 removes the 3 entries at indexes 3 to 5, so the
                // new entry appended below lands at index 3 where the cursor will point.
                m_Action.RemoveRange(m_nCurr + 1, m_nTop - m_nCurr);
            }
            //GID state
            if (!m_bFreezeGID)
            {
                // An ungrouped action gets a fresh id, so Undo reverses it alone.
                m_nGID++;
            }
            //regist a new action
            m_nCurr++;
            m_nTop = m_nCurr;
            TAction action = new TAction();
            action.m_nGID = m_nGID;
            action.m_strAction = strAction;
            // Segment values are copied now, so undo and redo replay the segment as it was at
            // recording time.
            CAudioSeg data = new CAudioSeg();
            action.m_Data = data;
            //data save
            data.m_nPos = waveSeg.m_nPos;
            data.m_nPosEnd = waveSeg.m_nPosEnd;
            data.m_strSrcFile = waveSeg.m_strSrcFile;
            data.m_nSrcPos = waveSeg.m_nSrcPos;
            data.m_nSrcPosEnd = waveSeg.m_nSrcPosEnd;
            data.m_nSegIndex = waveSeg.m_nSegIndex;
            data.m_nSlideIndex = waveSeg.m_nSlideIndex;
            data.m_nTrackIndex = waveSeg.m_nTrackIndex;
            data.m_nVolPercent = waveSeg.m_nVolPercent;
            data.m_nPosDiff = nPosDiff;
            data.m_nVolDiff = nVolDiff;
            data.m_nSplitPos = nSplitPos;
            m_Action.Add(action);
            // WriteLog reads the group id from m_Action[m_nCurr], so it must run after the entry
            // is added and the cursor advanced.
            WriteLog(strAction,data);
        }
        public bool CanUndo()
        {
            return !(m_nCurr == -1);
        }
        public void Undo()
        {
            if (!CanUndo())
            {
                return;
            }
            // Undo walks down from the cursor while entries share the top entry's group id.
            // Example: ids [1,2,2] with m_nCurr 2 undoes indexes 2 and 1 and stops with m_nCurr 0.
            int nGID = m_Action[m_nCurr].m_nGID;
            while (m_nCurr >= 0)
            {
                if (m_Action[m_nCurr].m_nGID != nGID)
                {
                    return;
                }
                if (!ActionUndo())
                {
                    return;
                }
                // The cursor is lowered only after ActionUndo, because ActionUndo and WriteLog
                // read the entry at m_nCurr.
                m_nCurr--;
            }
        }
        public bool CanRedo()
        {
            return (m_nTop > m_nCurr);
        }
        public void Redo()
        {
            if (!CanRedo())
            {
                return;
            }
            // Redo mirrors Undo upward: the cursor is raised first, then ActionRedo reads
            // m_Action[m_nCurr]. Example: ids [1,2,2] with m_nCurr 0 and m_nTop 2 redoes indexes 1
            // and 2.
            int nGID = m_Action[m_nCurr + 1].m_nGID;
            while (m_nCurr < m_nTop)
            {
                if (m_Action[m_nCurr + 1].m_nGID != nGID)
                {
                    return;
                }
                m_nCurr++;
                ActionRedo();
            }
        }
        private bool ActionUndo()
        {
            TAction action = m_Action[m_nCurr];
            CAudioSeg data = action.m_Data;
            // The entry's slide is loaded first so the segment index refers to the segment on that
            // slide.
            if (data.m_nSlideIndex != m_List.m_nCurrIndex)
            {
                //current slide have to be target.
                m_frmAdvEditor.LoadSlide(data.m_nSlideIndex);
            }
            // Blocks in 50 ms steps while the form reports seeking, pumping window messages so the
            // seek can finish before the edit is applied.
            while (m_frmAdvEditor.m_bSeeking)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            WriteLog("(U)" + action.m_strAction, data);
            // Each case applies the inverse of the recorded action: Insert is removed, Remove is
            // reinserted from the snapshot, Split is merged at the split position, and Move and
            // VolAdjust are applied with the negated difference. An unrecognized name changes
            // nothing, yet Undo still moves the cursor past it.
            switch (action.m_strAction)
            {
                case "Insert":
                    m_frmAdvEditor.RemoveWaveSeg(data.m_nSegIndex, true);
                    break;
                case "Remove":
                    m_frmAdvEditor.InsertWaveSeg(
                                    data.m_nTrackIndex,
                                    data.m_nSegIndex,
                                    data.m_strSrcFile,
                                    data.m_nPos,
                                    data.Duration,
                                    data.m_nSrcPos,
                                    data.m_nVolPercent,
                                    true//bUeedTrans
                                    );
                    break;
                case "Split":
                    //back position and concatenate 
                    m_frmAdvEditor.MergeWaveSeg(
                                    data.m_nSegIndex,
                                    data.m_nSplitPos,
                                    data.m_nTrackIndex
                                    );
                    break;
                case "Move":
                    //reverse position
                    m_frmAdvEditor.MoveWaveSeg(
                                    data.m_nSegIndex,
                                    -data.m_nPosDiff,
                                    false,//disable adjusting to converted position
                                    true//bUeedTrans
                                    );
                    break;
                case "VolAdjust":
                    m_frmAdvEditor.VolAdjust(
                                    data.m_nSegIndex,
                                    -data.m_nVolDiff,
                                    true//bUeedTrans
                                    );
                    break;          
            }
            return true;
        }
        private bool ActionRedo()
        {
            TAction action = m_Action[m_nCurr];
            CAudioSeg data = action.m_Data;
            // Same slide load and seek wait as ActionUndo, so the replay targets the right slide.
            if (data.m_nSlideIndex != m_List.m_nCurrIndex)
            {
                //current slide have to be target.
                m_frmAdvEditor.LoadSlide(data.m_nSlideIndex);
            }
            while (m_frmAdvEditor.m_bSeeking)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            WriteLog("(R)" + action.m_strAction, data);
            // Each case reapplies the recorded action from the snapshot, with the position and
            // volume differences in their original sign.
            switch (action.m_strAction)
            {
                case "Insert":
                    m_frmAdvEditor.InsertWaveSeg(
                                    data.m_nTrackIndex,
                                    data.m_nSegIndex,
                                    data.m_strSrcFile,
                                    data.m_nPos,
                                    data.Duration,
                                    data.m_nSrcPos,
                                    data.m_nVolPercent,
                                    true//bUeedTrans
                                    );
                    break;
                case "Remove":
                    m_frmAdvEditor.RemoveWaveSeg(data.m_nSegIndex, true);
                    break;
                case "Split":
                    // The split is redone at the stored split position.
                    m_frmAdvEditor.SplitWaveSeg(data.m_nSegIndex, data.m_nSplitPos, true);
                    break;
                case "Move":
                    m_frmAdvEditor.MoveWaveSeg(
                                    data.m_nSegIndex,
                                    data.m_nPosDiff,
                                    false,//disable adjusting to converted position
                                    true//bUeedTrans
                                    );
                    break;
                case "VolAdjust":
                    m_frmAdvEditor.VolAdjust(
                                    data.m_nSegIndex,
                                    data.m_nVolDiff,
                                    true//bUeedTrans
                                    );
                    break;
            }
            return true;
        }
        /// <summary>
        /// Opens the log file in append mode for every call, so lines from earlier runs stay in the
        /// file.
        /// </summary>
        private void WriteLog(String strAction, CAudioSeg data)
        {
            //create new log file (this is used for only debug).
            if (!m_bLogCreated)
            {
                m_bLogCreated = true;
                using (StreamWriter hLog = new StreamWriter(Environment.GetEnvironmentVariable("Temp") + "\\step_log_adv.txt",true, Encoding.Default))
                {
                    hLog.WriteLine("");
                    hLog.WriteLine("=== Begin (" + DateTime.Now.ToString("yyyy/M/d") + ") ===");
                    hLog.WriteLine("GID,    Action,     seg,    track,  slide,  pos,    end,    split,  posDif, sPos,   sEnd,   volDif, File");
                }
            }

            //data line
            using (StreamWriter hLog = new StreamWriter(Environment.GetEnvironmentVariable("Temp") + "\\step_log_adv.txt", true, Encoding.Default))
            {
                // The group id comes from the entry at the cursor, not from data; during undo and
                // redo that is the entry being replayed.
                hLog.WriteLine
                    (
                    StrPad(m_Action[m_nCurr].m_nGID.ToString(), 4, true)
                    + "\t" + StrPad(strAction, 8, true)
                    + "\t" + StrPad(data.m_nSegIndex.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nTrackIndex.ToString(), 5, true)
                    + "\t" + StrPad(data.m_nSlideIndex.ToString(), 5, true)
                    + "\t" + StrPad(data.m_nPos.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nPosEnd.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nSplitPos.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nPosDiff.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nSrcPos.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nSrcPosEnd.ToString(), 6, true)
                    + "\t" + StrPad(data.m_nVolDiff.ToString(), 4, true)
                    + "\t" + Path.GetFileName(data.m_strSrcFile)
                    );
            }
        }
        /// <summary>
        /// Pads with spaces up to nDstLen; strings already that long are returned unchanged.
        /// Example: "12" with length 4 gives "12  " when padding on the right and "  12" when
        /// padding on the left.
        /// </summary>
        private String StrPad(String strSrc, int nDstLen, bool bFromRight = true)
        {
            String ret = strSrc;
            while (ret.Length < nDstLen)
            {
                if (bFromRight)
                {
                    ret += " ";
                }
                else
                {
                    ret = " " + ret;
                }
            }
            return ret;
        }


        /// <summary>
        /// One history entry: its group id, action name and segment snapshot.
        /// </summary>
        private class TAction
        {
            public Int32 m_nGID;
            public String   m_strAction;
            public CAudioSeg  m_Data;
        }
    }
}
