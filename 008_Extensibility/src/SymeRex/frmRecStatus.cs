using System;
using System.Windows.Forms;

namespace SymeRex
{
    /// <summary>
    /// Small window on top of the show telling the time recorded so far.
    /// </summary>
    public partial class frmRecStatus : Form
    {
        private int m_nStartTime = Environment.TickCount;

        public frmRecStatus()
        {
            InitializeComponent();
            tmrStatus_Tick(null, null);
        }

        private void tmrStatus_Tick(object sender, EventArgs e)
        {
            lStatus.Text = " Rec " + SydeTo.FsTime.GetTime((float)((Environment.TickCount - m_nStartTime) / 1000));
        }
    }
}
