using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmVolMsg : Form
    {
        /// <summary>
        /// Low-volume warning shown by Global.LowVolDetect while recording. It is modeless and
        /// does not take the focus from the window being recorded; Global closes it on stop.
        /// </summary>
        public frmVolMsg()
        {
            InitializeComponent();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void frmVolMsg_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
