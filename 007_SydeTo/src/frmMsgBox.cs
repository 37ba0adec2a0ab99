using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmMsgBox : Form
    {
        const int MARGIN = 12;
        const int MSG_MAX_WIDTH = 400;
        const int MSG_MIN_WIDTH = 200;

        bool m_bShowCheckBox;
        bool m_bTwoButtons;

        public static DialogResult ShowEx(string strMsg, string strTitle = "", bool bShowInTaskbar = false,
                                          bool bTopMost = true, IWin32Window owner = null)
        {
            bool bChecked = false;
            frmMsgBox frm = new frmMsgBox(strMsg, false, MessageBoxButtons.OK, strTitle, "", "", "");
            return frm.ShowMsg(bShowInTaskbar, bTopMost, owner, ref bChecked);
        }

        /// <summary>
        /// Shows the "don't show again" check box; its state on closing comes back in bChecked.
        /// </summary>
        public static DialogResult ShowEx(string strMsg, ref bool bChecked,
                                          MessageBoxButtons buttons = MessageBoxButtons.OK,
                                          string strTitle = "", string strChkText = "",
                                          bool bShowInTaskbar = false, bool bTopMost = true,
                                          IWin32Window owner = null,
                                          string strBtn1Text = "", string strBtn2Text = "")
        {
            frmMsgBox frm = new frmMsgBox(strMsg, true, buttons, strTitle, strChkText, strBtn1Text, strBtn2Text);
            return frm.ShowMsg(bShowInTaskbar, bTopMost, owner, ref bChecked);
        }

        public static DialogResult ShowEx(string strMsg, ref bool bChecked, string strTitle, string strChkText,
                                          bool bShowInTaskbar, bool bTopMost, IWin32Window owner)
        {
            return ShowEx(strMsg, ref bChecked, MessageBoxButtons.OK, strTitle, strChkText,
                          bShowInTaskbar, bTopMost, owner);
        }

        /// <summary>
        /// OK, OKCancel and YesNo are laid out; any other value shows a single OK button.
        /// YesNo has no close box, as with MessageBox, so only Yes or No can end it.
        /// </summary>
        private frmMsgBox(string strMsg, bool bShowCheckBox, MessageBoxButtons buttons, string strTitle,
                          string strChkText, string strBtn1Text, string strBtn2Text)
        {
            InitializeComponent();

            DialogResult res1 = DialogResult.OK;
            DialogResult res2 = DialogResult.None;
            if (buttons == MessageBoxButtons.YesNo)
            {
                res1 = DialogResult.Yes;
                res2 = DialogResult.No;
                ControlBox = false;
            }
            else if (buttons == MessageBoxButtons.OKCancel)
            {
                res2 = DialogResult.Cancel;
            }

            Text = String.IsNullOrEmpty(strTitle) ? Global.MsgTitle : strTitle;
            lMsg.Text = strMsg;
            m_bShowCheckBox = bShowCheckBox;
            m_bTwoButtons = (res2 != DialogResult.None);
            chkPrompt.Visible = bShowCheckBox;
            chkPrompt.Text = String.IsNullOrEmpty(strChkText) ? Lang.GetResource("frmMsgBox", "chkPrompt", "") : strChkText;

            cmdBtn1.DialogResult = res1;
            cmdBtn1.Text = String.IsNullOrEmpty(strBtn1Text) ? Lang.GetResource("frmMsgBox", "btn" + res1.ToString(), res1.ToString()) : strBtn1Text;
            AcceptButton = cmdBtn1;
            if (!m_bTwoButtons)
            {
                cmdBtn2.Visible = false;
                CancelButton = cmdBtn1;
            }
            else
            {
                cmdBtn2.DialogResult = res2;
                cmdBtn2.Text = String.IsNullOrEmpty(strBtn2Text) ? Lang.GetResource("frmMsgBox", "btn" + res2.ToString(), res2.ToString()) : strBtn2Text;
                if (res2 == DialogResult.Cancel)
                {
                    CancelButton = cmdBtn2;
                }
            }

            fixLayout();
        }

        private DialogResult ShowMsg(bool bShowInTaskbar, bool bTopMost, IWin32Window owner, ref bool bChecked)
        {
            ShowInTaskbar = bShowInTaskbar;
            TopMost = bTopMost;
            chkPrompt.Checked = bChecked;

            DialogResult ret = (owner == null) ? ShowDialog() : ShowDialog(owner);
            bChecked = chkPrompt.Checked;
            Dispose();
            return ret;
        }

        /// <summary>
        /// The message sits on top; the check box and the buttons share the bottom row.
        /// </summary>
        private void fixLayout()
        {
            Size sz = TextRenderer.MeasureText(lMsg.Text, lMsg.Font, new Size(MSG_MAX_WIDTH, 0), TextFormatFlags.WordBreak);
            lMsg.Size = new Size(Math.Max(MSG_MIN_WIDTH, sz.Width), sz.Height);
            lMsg.Location = new Point(MARGIN * 2, MARGIN * 2);

            int btn_w = cmdBtn1.Width + (m_bTwoButtons ? cmdBtn2.Width + MARGIN / 2 : 0);
            int chk_w = m_bShowCheckBox ? chkPrompt.Width + MARGIN : 0;
            int w = Math.Max(lMsg.Width + MARGIN * 4, chk_w + btn_w + MARGIN * 2);
            int y = lMsg.Bottom + MARGIN * 2;

            ClientSize = new Size(w, y + cmdBtn1.Height + MARGIN);

            chkPrompt.Location = new Point(MARGIN, y + (cmdBtn1.Height - chkPrompt.Height) / 2);
            if (m_bTwoButtons)
            {
                cmdBtn2.Location = new Point(w - MARGIN - cmdBtn2.Width, y);
                cmdBtn1.Location = new Point(cmdBtn2.Left - MARGIN / 2 - cmdBtn1.Width, y);
            }
            else
            {
                cmdBtn1.Location = new Point(w - MARGIN - cmdBtn1.Width, y);
            }
        }
    }
}
