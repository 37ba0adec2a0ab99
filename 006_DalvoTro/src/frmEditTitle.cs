using System;
using System.Windows.Forms;
using SydeTo;

namespace DalvoTro
{
    public partial class frmEditTitle : Form
    {
        /// <summary>
        /// The title of the index just recorded. It starts as the current title, so Cancel
        /// leaves the title as it was.
        /// </summary>
        public string m_strTitle;

        public frmEditTitle()
        {
            InitializeComponent();
            m_strTitle = Global.Fsp.IndexList[Global.Fsp.IndexList.Count - 1].Title;
        }

        private void frmEditTitle_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);
            txtTitle.Text = m_strTitle;
            txtTitle.SelectAll();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            m_strTitle = txtTitle.Text;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
