using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using NoteEditEngine;
using NoteEditEngine.Notes;

namespace SydeTo
{
    /// <summary>
    /// The project.fsp XML. Since version 6 the data sits under sydeto/project; version 5 files
    /// have no project level, so the path prefix is given to Load. Layout:
    /// &lt;sydeto ver="9.0.0"&gt;&lt;project&gt;
    ///   &lt;configure&gt; title, author, company, manager, category, keywords, comments, template,
    ///     photo, screenName, maxScreenSize ("WxH"), indexType,
    ///     cursor/{real, yellowBG, clickRedBorder}, profile/video/{size, bitrate, preview, position,
    ///     ratio}, profile/audio/{codec, bitrate, sampleRate}, sound (BGM file name, with volume,
    ///     bitrate and repeat attributes), scipServer/{url, folderID, contentID} &lt;/configure&gt;
    ///   &lt;duration/&gt; &lt;index&gt;&lt;item title pos posEnd recDate url size length selected/&gt;&lt;/index&gt;
    ///   &lt;note/&gt; &lt;zoom&gt;&lt;item time left top width height duration/&gt;&lt;/zoom&gt; &lt;quiz/&gt; &lt;subtitle/&gt;
    /// &lt;/project&gt;&lt;/sydeto&gt;
    /// The properties read and write the nodes directly. IndexList and ZoomList are read by Load and
    /// written back by Save.
    /// </summary>
    public class ProjectFsp
    {
        private XmlDocument m_xmlDoc = new XmlDocument();
        private string m_strPrefix = "project/";

        public List<FspIndex> IndexList = new List<FspIndex>();
        public List<ZoomPosInfo> ZoomList = new List<ZoomPosInfo>();

        public string FileName { get; private set; } = "";

        public XmlDocument XmlDoc
        {
            get { return m_xmlDoc; }
        }

        /// <summary>
        /// Root ver attribute of a project file, or "" when the file cannot be read.
        /// </summary>
        public static string GetFspVer(string strFile)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(strFile);
                return doc.DocumentElement.GetAttribute("ver");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// bConvert moves a version 5 file (prefix "") under a project element, so the document is
        /// in the current layout from then on and Save writes it so.
        /// </summary>
        public bool Load(string strFile, bool bConvert = false, string strPrefix = "project/")
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(strFile);
                if (doc.DocumentElement == null)
                {
                    return false;
                }

                if (bConvert && strPrefix == "")
                {
                    XmlElement xeProject = doc.CreateElement("project");
                    while (doc.DocumentElement.HasChildNodes)
                    {
                        xeProject.AppendChild(doc.DocumentElement.FirstChild);
                    }
                    doc.DocumentElement.AppendChild(xeProject);
                    strPrefix = "project/";
                }

                List<FspIndex> listIndex = new List<FspIndex>();
                foreach (XmlElement xe in GetItems(doc, strPrefix + "index"))
                {
                    FspIndex fi = new FspIndex(xe.GetAttribute("title"), Convert.ToInt32(xe.GetAttribute("pos")), xe.GetAttribute("recDate"), xe.GetAttribute("url"), xe.GetAttribute("size"));
                    fi.PosEnd = xe.GetAttribute("posEnd");
                    fi.Length = xe.GetAttribute("length");
                    fi.Selected = (xe.GetAttribute("selected") == "1");
                    listIndex.Add(fi);
                }

                List<ZoomPosInfo> listZoom = new List<ZoomPosInfo>();
                foreach (XmlElement xe in GetItems(doc, strPrefix + "zoom"))
                {
                    ZoomPosInfo zoom = new ZoomPosInfo();
                    zoom.nTime = Convert.ToInt32(xe.GetAttribute("time"));
                    zoom.rcZoomPos = new Rectangle(Convert.ToInt32(xe.GetAttribute("left")), Convert.ToInt32(xe.GetAttribute("top")),
                        Convert.ToInt32(xe.GetAttribute("width")), Convert.ToInt32(xe.GetAttribute("height")));
                    zoom.nStartZoomDuration = Convert.ToInt32(xe.GetAttribute("duration"));
                    listZoom.Add(zoom);
                }

                m_xmlDoc = doc;
                m_strPrefix = strPrefix;
                FileName = strFile;
                IndexList.Clear();
                IndexList.AddRange(listIndex);
                ZoomList.Clear();
                ZoomList.AddRange(listZoom);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// "" writes FileName; another path writes a copy and FileName stays. The folder is created
        /// when missing (the recorder's &lt;ecm&gt;._tmp\ copy).
        /// </summary>
        public bool Save(string strFile)
        {
            if (strFile == "")
            {
                strFile = FileName;
            }
            if (strFile == "" || m_xmlDoc.DocumentElement == null)
            {
                return false;
            }

            try
            {
                XmlElement xeIndex = GetElement(m_strPrefix + "index", true);
                xeIndex.IsEmpty = true;
                foreach (FspIndex fi in IndexList)
                {
                    XmlElement xe = m_xmlDoc.CreateElement("item");
                    xe.SetAttribute("title", fi.Title);
                    xe.SetAttribute("pos", fi.Pos.ToString());
                    xe.SetAttribute("posEnd", fi.PosEnd);
                    xe.SetAttribute("recDate", fi.RecDate);
                    xe.SetAttribute("url", fi.Url);
                    xe.SetAttribute("size", fi.Size);
                    xe.SetAttribute("length", fi.Length);
                    xe.SetAttribute("selected", fi.Selected ? "1" : "0");
                    xeIndex.AppendChild(xe);
                }

                XmlElement xeZoom = GetElement(m_strPrefix + "zoom", true);
                xeZoom.IsEmpty = true;
                foreach (ZoomPosInfo zoom in ZoomList)
                {
                    XmlElement xe = m_xmlDoc.CreateElement("item");
                    xe.SetAttribute("time", zoom.nTime.ToString());
                    xe.SetAttribute("left", zoom.rcZoomPos.Left.ToString());
                    xe.SetAttribute("top", zoom.rcZoomPos.Top.ToString());
                    xe.SetAttribute("width", zoom.rcZoomPos.Width.ToString());
                    xe.SetAttribute("height", zoom.rcZoomPos.Height.ToString());
                    xe.SetAttribute("duration", zoom.nStartZoomDuration.ToString());
                    xeZoom.AppendChild(xe);
                }

                string strFolder = Path.GetDirectoryName(strFile);
                if (strFolder != "" && !Directory.Exists(strFolder))
                {
                    Directory.CreateDirectory(strFolder);
                }

                // Line breaks in note and quiz texts are written as entities so CR LF reads back
                // unchanged.
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineHandling = NewLineHandling.Entitize;
                using (XmlWriter writer = XmlWriter.Create(strFile, settings))
                {
                    m_xmlDoc.Save(writer);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void AddIndex(string strTitle, string strPos, string strRecDate, string strUrl, string strSize, string strLength, bool bSelected)
        {
            FspIndex fi = new FspIndex(strTitle, Convert.ToInt32(strPos), strRecDate, strUrl, strSize);
            fi.Length = strLength;
            fi.Selected = bSelected;
            IndexList.Add(fi);
        }

        /// <summary>
        /// Overwrites the last entry (the recorder's skip mode), or adds one to an empty list.
        /// </summary>
        public void SetLastItem(string strTitle, int nPos, string strRecDate, string strUrl)
        {
            if (IndexList.Count == 0)
            {
                IndexList.Add(new FspIndex(strTitle, nPos, strRecDate, strUrl));
                return;
            }

            FspIndex fi = IndexList[IndexList.Count - 1];
            fi.Title = strTitle;
            fi.Pos = nPos;
            fi.RecDate = strRecDate;
            fi.Url = strUrl;
        }

        /// <summary>
        /// One entry per note, with its time span and whether it pauses the video.
        /// </summary>
        public void ExportNotePauseVideoInfo(List<NotePauseVideoInfo> listInfo)
        {
            XmlElement xeNoteList = GetElement(m_strPrefix + "note", false);
            if (xeNoteList == null)
            {
                return;
            }

            List<CNoteObject> listNote = new List<CNoteObject>();
            BaseEditWnd.ParseXmlToNote(xeNoteList, m_xmlDoc, listNote, new List<CNoteObject>(), new List<CNoteObject>(), new List<CNoteObject>(), "", "", "", false);
            foreach (CNoteObject note in listNote)
            {
                NotePauseVideoInfo info = new NotePauseVideoInfo();
                info.m_nBeginTime = note.m_nStartTime;
                info.m_nEndTime = note.m_nEndTime;
                info.m_bPauseVideo = note.m_bPauseVideo;
                listInfo.Add(info);
            }
        }

        public string Version
        {
            get { return (m_xmlDoc.DocumentElement == null) ? "" : m_xmlDoc.DocumentElement.GetAttribute("ver"); }
            set { GetRoot().SetAttribute("ver", value); }
        }

        public int Duration
        {
            get
            {
                int n = 0;
                int.TryParse(GetText("duration"), out n);
                return n;
            }
            set { SetText("duration", value.ToString()); }
        }

        public string Title { get { return GetText("configure/title"); } set { SetText("configure/title", value); } }
        public string Author { get { return GetText("configure/author"); } set { SetText("configure/author", value); } }
        public string Company { get { return GetText("configure/company"); } set { SetText("configure/company", value); } }
        public string Manager { get { return GetText("configure/manager"); } set { SetText("configure/manager", value); } }
        public string Category { get { return GetText("configure/category"); } set { SetText("configure/category", value); } }
        public string Keywords { get { return GetText("configure/keywords"); } set { SetText("configure/keywords", value); } }
        public string Comments { get { return GetText("configure/comments"); } set { SetText("configure/comments", value); } }
        public string Template { get { return GetText("configure/template"); } set { SetText("configure/template", value); } }
        public string PhotoFile { get { return GetText("configure/photo"); } set { SetText("configure/photo", value); } }
        public string ScreenName { get { return GetText("configure/screenName"); } set { SetText("configure/screenName", value); } }
        public string MaxScreenSize { get { return GetText("configure/maxScreenSize"); } set { SetText("configure/maxScreenSize", value); } }
        public string IndexType { get { return GetText("configure/indexType"); } set { SetText("configure/indexType", value); } }
        public string RealCursor { get { return GetText("configure/cursor/real"); } set { SetText("configure/cursor/real", value); } }
        public string CursorYellowBG { get { return GetText("configure/cursor/yellowBG"); } set { SetText("configure/cursor/yellowBG", value); } }
        public string CursorClickRedBorder { get { return GetText("configure/cursor/clickRedBorder"); } set { SetText("configure/cursor/clickRedBorder", value); } }
        public string VideoSize { get { return GetText("configure/profile/video/size"); } set { SetText("configure/profile/video/size", value); } }
        public string VideoBitrate { get { return GetText("configure/profile/video/bitrate"); } set { SetText("configure/profile/video/bitrate", value); } }
        public string VideoPreview { get { return GetText("configure/profile/video/preview"); } set { SetText("configure/profile/video/preview", value); } }
        public string VideoPosition { get { return GetText("configure/profile/video/position"); } set { SetText("configure/profile/video/position", value); } }
        public string VideoRatio { get { return GetText("configure/profile/video/ratio"); } set { SetText("configure/profile/video/ratio", value); } }
        public string AudioBitrate { get { return GetText("configure/profile/audio/bitrate"); } set { SetText("configure/profile/audio/bitrate", value); } }
        public string AudioSampleRate { get { return GetText("configure/profile/audio/sampleRate"); } set { SetText("configure/profile/audio/sampleRate", value); } }
        public string SoundFile { get { return GetText("configure/sound"); } set { SetText("configure/sound", value); } }
        public string SoundVolume { get { return GetText("configure/sound/@volume"); } set { SetText("configure/sound/@volume", value); } }
        public string SoundBitrate { get { return GetText("configure/sound/@bitrate"); } set { SetText("configure/sound/@bitrate", value); } }
        public string SoundRepeat { get { return GetText("configure/sound/@repeat"); } set { SetText("configure/sound/@repeat", value); } }
        public string ScipServerUrl { get { return GetText("configure/scipServer/url"); } set { SetText("configure/scipServer/url", value); } }
        public string ScipServerFolderID { get { return GetText("configure/scipServer/folderID"); } set { SetText("configure/scipServer/folderID", value); } }
        public string ScipServerContentID { get { return GetText("configure/scipServer/contentID"); } set { SetText("configure/scipServer/contentID", value); } }

        private static XmlNodeList GetItems(XmlDocument doc, string strPath)
        {
            return doc.DocumentElement.SelectNodes(strPath + "/item");
        }

        private XmlElement GetRoot()
        {
            if (m_xmlDoc.DocumentElement == null)
            {
                m_xmlDoc.AppendChild(m_xmlDoc.CreateElement("sydeto"));
            }
            return m_xmlDoc.DocumentElement;
        }

        /// <summary>
        /// The element at the prefixed path; with bCreate the missing levels are added.
        /// </summary>
        private XmlElement GetElement(string strPath, bool bCreate)
        {
            if (!bCreate)
            {
                return (m_xmlDoc.DocumentElement == null) ? null : (XmlElement)m_xmlDoc.DocumentElement.SelectSingleNode(strPath);
            }

            XmlElement xe = GetRoot();
            foreach (string strName in strPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XmlElement xeChild = xe[strName];
                if (xeChild == null)
                {
                    xeChild = m_xmlDoc.CreateElement(strName);
                    xe.AppendChild(xeChild);
                }
                xe = xeChild;
            }
            return xe;
        }

        /// <summary>
        /// Text of an element, or of an attribute when the path ends in "/@name"; "" when missing.
        /// </summary>
        private string GetText(string strPath)
        {
            if (m_xmlDoc.DocumentElement == null)
            {
                return "";
            }
            XmlNode node = m_xmlDoc.DocumentElement.SelectSingleNode(m_strPrefix + strPath);
            if (node == null)
            {
                return "";
            }
            if (node is XmlElement)
            {
                // Only the element's own text, so an element with attributes and text reads as the
                // text alone.
                string strText = "";
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child is XmlText || child is XmlCDataSection)
                    {
                        strText += child.Value;
                    }
                }
                return strText;
            }
            return node.Value;
        }

        private void SetText(string strPath, string strValue)
        {
            int nAt = strPath.IndexOf("/@");
            if (nAt >= 0)
            {
                GetElement(m_strPrefix + strPath.Substring(0, nAt), true).SetAttribute(strPath.Substring(nAt + 2), strValue);
            }
            else
            {
                GetElement(m_strPrefix + strPath, true).InnerText = strValue;
            }
        }
    }
}
