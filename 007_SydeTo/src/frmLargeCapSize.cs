using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmLargeCapSize : Form
    {
        int m_nCurrWidth, m_nCurrHeight;

        public frmLargeCapSize()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK comes only from Continue; every other way of closing gives Cancel. Continue with the
        /// recommended option checked applies that resolution first.
        /// </summary>
        public static DialogResult ShowEx()
        {
            frmLargeCapSize frm = new frmLargeCapSize();
            return frm.ShowDialog();
        }

        private void frmLargeCapSize_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            m_nCurrWidth = Global.GetScrnWidth(Global.hRecMonitor);
            m_nCurrHeight = Global.GetScrnHeight(Global.hRecMonitor);

            lMsg.Text = lMsg.Text.Replace("%s", Global.CapWidth.ToString() + "x" + Global.CapHeight.ToString());
            optCurrRes.Text = optCurrRes.Text.Replace("%s", m_nCurrWidth.ToString() + "x" + m_nCurrHeight.ToString());
            optRcmdRes.Text = optRcmdRes.Text.Replace("%s",
                Global.ScrnInfo.rcmdWidth.ToString() + "x" + Global.ScrnInfo.rcmdHeight.ToString());

            // The resolution choice is offered only when a smaller recommended mode is known and the
            // capture follows the screen size (a region keeps its own size).
            if ((Global.Recorder != "PPT" && Global.RecAreaMode != RecMode.FullScreen) ||
                Global.ScrnInfo.rcmdWidth * Global.ScrnInfo.rcmdHeight == 0 ||
                Global.ScrnInfo.rcmdWidth * Global.ScrnInfo.rcmdHeight >= m_nCurrWidth * m_nCurrHeight)
            {
                lSetRes.Visible = false;
                optCurrRes.Visible = false;
                optRcmdRes.Visible = false;
            }
        }

        private void cmdContinue_Click(object sender, EventArgs e)
        {
            if (optRcmdRes.Visible && optRcmdRes.Checked)
            {
                Global.ApplyRes(Global.hRecMonitor, Global.ScrnInfo.rcmdWidth, Global.ScrnInfo.rcmdHeight);
                Global.bManualApplyRes = true;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
