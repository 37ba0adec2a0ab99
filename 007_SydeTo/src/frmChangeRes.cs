using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmChangeRes : Form
    {
        int m_nCurrWidth, m_nCurrHeight;

        /// <summary>
        /// Offers the recommended and the maximum mode that Global.GetScrnInfo found for
        /// Global.hRecMonitor. OK applies the chosen one; the caller offers the original back on
        /// exit because bManualApplyRes is set.
        /// </summary>
        public frmChangeRes()
        {
            InitializeComponent();
        }

        private void frmChangeRes_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            m_nCurrWidth = Global.GetScrnWidth(Global.hRecMonitor);
            m_nCurrHeight = Global.GetScrnHeight(Global.hRecMonitor);

            lCurrRes.Text = lCurrRes.Text.Replace("%s", m_nCurrWidth.ToString() + "x" + m_nCurrHeight.ToString());
            optRcmdRes.Text = optRcmdRes.Text.Replace("%s",
                Global.ScrnInfo.rcmdWidth.ToString() + "x" + Global.ScrnInfo.rcmdHeight.ToString());
            optMaxRes.Text = optMaxRes.Text.Replace("%s",
                Global.ScrnInfo.maxWidth.ToString() + "x" + Global.ScrnInfo.maxHeight.ToString());

            if (Global.ScrnInfo.maxWidth == Global.ScrnInfo.rcmdWidth && Global.ScrnInfo.maxHeight == Global.ScrnInfo.rcmdHeight)
            {
                optMaxRes.Visible = false;
            }
            if (Global.ScrnInfo.maxWidth == m_nCurrWidth && Global.ScrnInfo.maxHeight == m_nCurrHeight)
            {
                optMaxRes.Checked = true;
            }
            else
            {
                optRcmdRes.Checked = true;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            int nWidth = Global.ScrnInfo.rcmdWidth;
            int nHeight = Global.ScrnInfo.rcmdHeight;
            if (optMaxRes.Visible && optMaxRes.Checked)
            {
                nWidth = Global.ScrnInfo.maxWidth;
                nHeight = Global.ScrnInfo.maxHeight;
            }

            if (nWidth > 0 && (nWidth != m_nCurrWidth || nHeight != m_nCurrHeight))
            {
                Global.ApplyRes(Global.hRecMonitor, nWidth, nHeight);
                Global.bManualApplyRes = true;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
