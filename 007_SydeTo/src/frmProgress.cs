using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmProgress : Form
    {
        /// <summary>
        /// Modeless progress window; the caller polls its job and feeds SetProgress/SetStatus,
        /// then closes it.
        /// </summary>
        public frmProgress(string strTitle, string strStatus)
        {
            InitializeComponent();

            Text = strTitle;
            lStatus.Text = strStatus;
        }

        public void SetProgress(int nPercent)
        {
            progressBar1.Value = Math.Max(0, Math.Min(100, nPercent));
        }

        public void SetStatus(string strStatus)
        {
            lStatus.Text = strStatus;
        }
    }
}
