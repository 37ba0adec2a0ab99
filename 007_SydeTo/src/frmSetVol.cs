/*
 * Volume dialog: the spinner starts at the initial percent, and Set or Enter raises OnSetVol with
 * the chosen volume, the apply-to-all flag and the initial value, leaving closing to the handler.
 */
using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmSetVol : Form
    {
        int m_nInitVolumeInPercent;
        int SMALL_HEIGHT = 66;

        public event EventHandler<SetVolEventArgs> OnSetVol;

        public frmSetVol(int nInitVolumeInPercent, bool bHideApplyAll)
        {
            InitializeComponent();

            m_nInitVolumeInPercent = nInitVolumeInPercent;

            // Cuts the height to SMALL_HEIGHT, keeping the top row with the spinner and Set
            // button.
            if (bHideApplyAll)
            {
                this.Height = SMALL_HEIGHT;
            }
        }

        private void frmSetVol_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            VolUpDown.SetVolume(m_nInitVolumeInPercent);
        }

        private void cmdSet_Click(object sender, EventArgs e)
        {
            SetVolEventArgs args = new SetVolEventArgs(VolUpDown.GetVolume(), optApplyAllSlide.Checked, m_nInitVolumeInPercent);

            if (OnSetVol != null)
            {
                OnSetVol(this, args);
            }

            // The form closes with OK only when a handler left bWantCloseForm true.
            if (args.bWantCloseForm)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void frmSetVol_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Marked handled so Enter acts only as Set and does not reach the focused control.
                e.Handled = true;
                cmdSet.PerformClick();
            }
        }
    }

}
