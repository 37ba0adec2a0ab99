using System;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class frmToolbarIndicator : Form
    {
        private frmMainBar m_frmOwner;

        /// <summary>
        /// The thin strip at the top of the screen that marks where the hidden bar is. Pointing at
        /// it slides the bar back in.
        /// </summary>
        public frmToolbarIndicator(frmMainBar owner)
        {
            InitializeComponent();
            m_frmOwner = owner;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void frmToolbarIndicator_MouseEnter(object sender, EventArgs e)
        {
            m_frmOwner.FadeIn();
        }
    }
}
