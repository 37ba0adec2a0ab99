/*
 * A modal dialog that asks for the verification key and returns it through m_nVkey. The field
 * keeps its default 0 when the dialog is cancelled, or when it is closed without a valid integer
 * being entered.
 */
using SydeTo;
using System;
using System.Windows.Forms;

namespace Register
{
	public partial class frmRegisterKey2 : Form
	{
		public int m_nVkey;

		public frmRegisterKey2()
		{
			InitializeComponent();
		}

		private void frmRegisterKey2_Load(object sender, EventArgs e)
		{
			lVerifiedCode.Text = Lang.GetResource("frmRegister", "lVerifiedCode", "");
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			int result = 0;
			if (int.TryParse(VerifiedKey.Text, out result))
			{
				m_nVkey = result;
				Close();
				return;
			}
		    MessageBox.Show(Lang.GetResource("frmRegister", "msgVerifyKeyErr", ""));
		    VerifiedKey.Focus();
		}
	}
}
