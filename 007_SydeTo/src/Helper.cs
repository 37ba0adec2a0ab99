using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace SydeTo
{
    public enum QuizType
    {
        QT_SINGLE_SELECT,
        QT_MULTI_SELECT
    }

    public static class Helper
    {
        private const int BORDER_MARGIN = 12;

        /// <summary>
        /// Inserts nPos keeping the list ascending; a position already there is not added again.
        /// </summary>
        public static void Add_SplitPos(List<int> listSplit, int nPos)
        {
            int i = listSplit.BinarySearch(nPos);
            if (i < 0)
            {
                listSplit.Insert(~i, nPos);
            }
        }

        /// <summary>
        /// One &lt;item&gt; per quiz: type, time, multiLine, canPass, customPos, posX, posY, direction
        /// and answer (zero-based option indexes, comma separated) as attributes; title, comment and
        /// one option element per answer text as children.
        /// </summary>
        public static void ParseXmlToQuiz(XmlElement xeQuizList, XmlDocument doc, List<QuizInfo> listOut)
        {
            foreach (XmlNode node in xeQuizList.ChildNodes)
            {
                XmlElement xe = node as XmlElement;
                if (xe == null || xe.Name != "item")
                {
                    continue;
                }

                QuizInfo quiz = new QuizInfo(Convert.ToInt32(xe.GetAttribute("time")));
                quiz.m_qtQuizType = (QuizType)Convert.ToInt32(xe.GetAttribute("type"));
                quiz.m_bMultiLine = (xe.GetAttribute("multiLine") != "0");
                quiz.m_bCanPass = (xe.GetAttribute("canPass") == "1");
                quiz.m_bCustomPos = (xe.GetAttribute("customPos") == "1");
                if (xe.HasAttribute("posX"))
                {
                    quiz.m_fCustomPosX = float.Parse(xe.GetAttribute("posX"), CultureInfo.InvariantCulture);
                }
                if (xe.HasAttribute("posY"))
                {
                    quiz.m_fCustomPosY = float.Parse(xe.GetAttribute("posY"), CultureInfo.InvariantCulture);
                }
                if (xe.HasAttribute("direction"))
                {
                    quiz.m_nQuizDirection = Convert.ToInt32(xe.GetAttribute("direction"));
                }
                foreach (string strAnswer in xe.GetAttribute("answer").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    quiz.m_listAnswer.Add(Convert.ToInt32(strAnswer));
                }
                foreach (XmlNode child in xe.ChildNodes)
                {
                    switch (child.Name)
                    {
                        case "title":
                            quiz.m_strQuizTitle = child.InnerText;
                            break;
                        case "comment":
                            quiz.m_strQuizComment = child.InnerText;
                            break;
                        case "option":
                            quiz.m_listStrAnswer.Add(child.InnerText);
                            break;
                    }
                }
                listOut.Add(quiz);
            }
        }

        public static void DumpQuizToXml(XmlDocument doc, List<QuizInfo> listQuiz, XmlElement xeQuizList)
        {
            foreach (QuizInfo quiz in listQuiz)
            {
                XmlElement xe = doc.CreateElement("item");
                xe.SetAttribute("type", ((int)quiz.m_qtQuizType).ToString());
                xe.SetAttribute("time", quiz.m_nQuizTime.ToString());
                xe.SetAttribute("multiLine", quiz.m_bMultiLine ? "1" : "0");
                xe.SetAttribute("canPass", quiz.m_bCanPass ? "1" : "0");
                xe.SetAttribute("customPos", quiz.m_bCustomPos ? "1" : "0");
                xe.SetAttribute("posX", quiz.m_fCustomPosX.ToString(CultureInfo.InvariantCulture));
                xe.SetAttribute("posY", quiz.m_fCustomPosY.ToString(CultureInfo.InvariantCulture));
                xe.SetAttribute("direction", quiz.m_nQuizDirection.ToString());
                xe.SetAttribute("answer", string.Join(",", quiz.m_listAnswer));

                XmlElement xeText = doc.CreateElement("title");
                xeText.InnerText = quiz.m_strQuizTitle;
                xe.AppendChild(xeText);
                xeText = doc.CreateElement("comment");
                xeText.InnerText = quiz.m_strQuizComment;
                xe.AppendChild(xeText);
                foreach (string strAnswer in quiz.m_listStrAnswer)
                {
                    xeText = doc.CreateElement("option");
                    xeText.InnerText = strAnswer;
                    xe.AppendChild(xeText);
                }
                xeQuizList.AppendChild(xe);
            }
        }

        /// <summary>
        /// Centres border in frame with the recording's aspect ratio (Global.Fsp.MaxScreenSize, or
        /// the border's own ratio when none is known), as large as the frame allows within a margin.
        /// </summary>
        public static void ComputeBorderPosition(Panel frame, Panel border)
        {
            int nRatioW = border.Width;
            int nRatioH = border.Height;
            string[] arySize = Global.Fsp.MaxScreenSize.Split('x');
            int nW, nH;
            if (arySize.Length == 2 && int.TryParse(arySize[0], out nW) && int.TryParse(arySize[1], out nH) && nW > 0 && nH > 0)
            {
                nRatioW = nW;
                nRatioH = nH;
            }

            int nMaxW = Math.Max(frame.ClientSize.Width - BORDER_MARGIN * 2, 1);
            int nMaxH = Math.Max(frame.ClientSize.Height - BORDER_MARGIN * 2, 1);
            int nWidth = nMaxW;
            int nHeight = (int)((long)nMaxW * nRatioH / Math.Max(nRatioW, 1));
            if (nHeight > nMaxH)
            {
                nHeight = nMaxH;
                nWidth = (int)((long)nMaxH * nRatioW / Math.Max(nRatioH, 1));
            }

            border.SetBounds((frame.ClientSize.Width - nWidth) / 2, (frame.ClientSize.Height - nHeight) / 2, nWidth, nHeight);
        }

        /// <summary>
        /// Value of strKey in the URL's query string, decoded; "" when the key is absent.
        /// </summary>
        public static string GetValue(string strUrl, string strKey)
        {
            int nQuery = strUrl.IndexOf('?');
            if (nQuery < 0)
            {
                return "";
            }

            string strQuery = strUrl.Substring(nQuery + 1);
            int nHash = strQuery.IndexOf('#');
            if (nHash >= 0)
            {
                strQuery = strQuery.Substring(0, nHash);
            }

            foreach (string strPair in strQuery.Split('&'))
            {
                int nEq = strPair.IndexOf('=');
                string strName = (nEq >= 0) ? strPair.Substring(0, nEq) : strPair;
                if (strName == strKey)
                {
                    return (nEq >= 0) ? Uri.UnescapeDataString(strPair.Substring(nEq + 1).Replace('+', ' ')) : "";
                }
            }
            return "";
        }
    }
}
