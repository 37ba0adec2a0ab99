using System;
using System.Windows.Forms;

namespace SymeRex
{
    /// <summary>
    /// Stays on top from the record command until the show is ready to be recorded.
    /// </summary>
    public partial class frmTopmost : Form
    {
        public frmTopmost()
        {
            InitializeComponent();
            lStatus.Text = SydeTo.Lang.GetResource("frmCommon", "msgPrepareRecord", "");
        }
    }
}
