/*
 * Holds one folder's ids, name and upload flag, plus parent, first-child and sibling links.
 */
using System;

namespace zaldaTo
{
    public class CFolderNode
    {
        public int m_nPID;
        public int m_nID;
        public String m_strName;
        public Boolean m_bUploadable;

        public CFolderNode m_Parent;
        public CFolderNode m_FirstChild;
        public CFolderNode m_PrevSibling;
        public CFolderNode m_NextSibling;
    }
}
