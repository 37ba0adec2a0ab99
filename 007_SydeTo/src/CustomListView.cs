using System.Windows.Forms;

namespace SydeTo
{
    /// <summary>
    /// The editor's slide list (frmAdvEditor.m_ListView, kept by CGrid.m_ListView). Its callers
    /// use only ListView members.
    /// </summary>
    public class CustomListView : ListView
    {
    }
}
