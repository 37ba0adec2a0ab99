using System;
using System.Collections.Generic;
using System.Xml;
using NoteEditEngine.Notes;

namespace NoteEditEngine.Notes
{
    /// <summary>
    /// Only None is tested by the code; other values are the editor's animation kinds and are
    /// kept as the numbers read.
    /// </summary>
    public enum TypeOfNoteAni
    {
        None = 0
    }

    /// <summary>
    /// A note shown from m_nStartTime to m_nEndTime (ms). m_xeData keeps the note's element as read,
    /// so its drawing data is written back unchanged.
    /// </summary>
    public class CNoteObject
    {
        public int m_nStartTime;
        public int m_nEndTime;
        public TypeOfNoteAni m_StartAni = TypeOfNoteAni.None;
        public TypeOfNoteAni m_EndAni = TypeOfNoteAni.None;
        public bool m_bPauseVideo;
        public XmlElement m_xeData;

        public CNoteObject Duplicate()
        {
            CNoteObject note = new CNoteObject();
            note.m_nStartTime = m_nStartTime;
            note.m_nEndTime = m_nEndTime;
            note.m_StartAni = m_StartAni;
            note.m_EndAni = m_EndAni;
            note.m_bPauseVideo = m_bPauseVideo;
            note.m_xeData = (m_xeData == null) ? null : (XmlElement)m_xeData.CloneNode(true);
            return note;
        }
    }
}

namespace NoteEditEngine
{
    /// <summary>
    /// Reads and writes the notes of project.fsp: one &lt;item start end startAni endAni pauseVideo&gt;
    /// per note under the note element.
    /// </summary>
    public static class BaseEditWnd
    {
        /// <summary>
        /// Every note goes into listNote. The other lists, the folders and bForEditor serve the
        /// note editor's panes, which this build does not have; the callers pass empty ones.
        /// </summary>
        public static void ParseXmlToNote(
            XmlElement xeNoteList,
            XmlDocument doc,
            List<CNoteObject> listNote,
            List<CNoteObject> listRight,
            List<CNoteObject> listTop,
            List<CNoteObject> listBottom,
            string strProjectFolder,
            string strImageFolder,
            string strTempFolder,
            bool bForEditor)
        {
            foreach (XmlNode node in xeNoteList.ChildNodes)
            {
                XmlElement xe = node as XmlElement;
                if (xe == null || xe.Name != "item")
                {
                    continue;
                }

                CNoteObject note = new CNoteObject();
                note.m_nStartTime = Convert.ToInt32(xe.GetAttribute("start"));
                note.m_nEndTime = Convert.ToInt32(xe.GetAttribute("end"));
                note.m_StartAni = (TypeOfNoteAni)GetInt(xe, "startAni");
                note.m_EndAni = (TypeOfNoteAni)GetInt(xe, "endAni");
                note.m_bPauseVideo = (xe.GetAttribute("pauseVideo") == "1");
                note.m_xeData = (XmlElement)xe.CloneNode(true);
                listNote.Add(note);
            }
        }

        /// <summary>
        /// Appends every note of listNote to xeNoteList with its current times. The flags and nRow
        /// serve the note editor; the callers pass false, false, -1.
        /// </summary>
        public static void DumpNoteToXml(
            XmlDocument doc,
            List<CNoteObject> listNote,
            XmlElement xeNoteList,
            bool bForEditor,
            bool bSelectedOnly,
            int nRow)
        {
            foreach (CNoteObject note in listNote)
            {
                XmlElement xe = (note.m_xeData == null) ? doc.CreateElement("item") : (XmlElement)doc.ImportNode(note.m_xeData, true);
                xe.SetAttribute("start", note.m_nStartTime.ToString());
                xe.SetAttribute("end", note.m_nEndTime.ToString());
                xe.SetAttribute("startAni", ((int)note.m_StartAni).ToString());
                xe.SetAttribute("endAni", ((int)note.m_EndAni).ToString());
                xe.SetAttribute("pauseVideo", note.m_bPauseVideo ? "1" : "0");
                xeNoteList.AppendChild(xe);
            }
        }

        private static int GetInt(XmlElement xe, string strName)
        {
            int n = 0;
            int.TryParse(xe.GetAttribute(strName), out n);
            return n;
        }
    }

    public static class NoteEditUtility
    {
        /// <summary>
        /// Takes the source span [nBegin, nEnd) out of the notes' timeline. Times after it move back
        /// by its length, times inside it move to nBegin, and a note lying wholly inside is
        /// dropped. Example: cut [5000,8000) turns a note 4000-6000 into 4000-5000 and 9000-10000
        /// into 6000-7000.
        /// </summary>
        public static void ModifyNoteForRemoveSeg(List<CNoteObject> listNote, int nBegin, int nEnd)
        {
            for (int i = listNote.Count - 1; i >= 0; i--)
            {
                CNoteObject note = listNote[i];
                if (nBegin <= note.m_nStartTime && note.m_nEndTime <= nEnd)
                {
                    listNote.RemoveAt(i);
                    continue;
                }
                note.m_nStartTime = MapTime(note.m_nStartTime, nBegin, nEnd);
                note.m_nEndTime = MapTime(note.m_nEndTime, nBegin, nEnd);
            }
        }

        private static int MapTime(int nTime, int nBegin, int nEnd)
        {
            if (nTime <= nBegin)
            {
                return nTime;
            }
            if (nTime >= nEnd)
            {
                return nTime - (nEnd - nBegin);
            }
            return nBegin;
        }
    }
}
