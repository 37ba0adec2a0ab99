using System;
using System.Collections.Generic;
using NoteEditEngine.Notes;

namespace SydeTo
{
    /// <summary>
    /// A cut-out source range [m_nBeginSeg, m_nEndSeg) of CGrid.
    /// </summary>
    public class CSegment
    {
        public int m_nBeginSeg;
        public int m_nEndSeg;
    }

    /// <summary>
    /// One entry of CGrid's undo log. The segment and the lists are created here because
    /// ActionAdd fills them in place.
    /// </summary>
    public class TAction
    {
        public int m_gID;
        public string m_action;
        public int m_nRow;
        public FspIndex m_data;
        public CSegment m_removeSegment = new CSegment();
        public int m_nCurFsPos = -1;
        public int m_nInsertBefore = -1;
        public List<CNoteObject> m_listNote = new List<CNoteObject>();
        public List<QuizInfo> m_listQuizInfo = new List<QuizInfo>();
        public List<SubTitleInfo> m_listSubTitleInfo = new List<SubTitleInfo>();
        public List<ZoomPosInfo> m_listZoomPosInfo = new List<ZoomPosInfo>();
    }

    /// <summary>
    /// Tag of each CGrid row: the indent flag and the row's notes, quizzes and subtitles. Set*
    /// clears and refills the lists, so they exist from the start.
    /// </summary>
    public class EditorTag
    {
        public bool bIndent;
        public List<CNoteObject> listNote = new List<CNoteObject>();
        public List<QuizInfo> listQuiz = new List<QuizInfo>();
        public List<SubTitleInfo> listSubTitle = new List<SubTitleInfo>();
    }
}
