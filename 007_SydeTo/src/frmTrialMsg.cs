using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmTrialMsg : Form
    {
        /// <summary>
        /// Shown before recording once the trial has expired. Only Record gives OK, so the caller
        /// records; Cancel, Esc and the close box give Cancel and the recording is not started.
        /// </summary>
        public frmTrialMsg()
        {
            InitializeComponent();
        }

        private void frmTrialMsg_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);
        }
    }
}
