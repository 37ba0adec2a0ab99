/*
 * Shows a message dialog with centred text, an optional clickable link and an optional check box,
 * sized to fit its contents. The constructor sets the localized title and check box text, fills in
 * the message and link, then runs fixLayout. fixLayout grows the white message panel and the
 * window to fit and pins the OK button and check box to the bottom corners. The check box state is
 * synced both ways with NotShowNextTime: the property setter updates the box, and the box's change
 * handler updates the field. Clicking the link opens its text through the shell and closes the
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
    public class frmMsgLink : Form
    {
        /// <summary>
        /// Used both as extra width beside the widest text and as extra height, under the text and
        /// again below the panel for the bottom row.
        /// </summary>
        const int REMAIN_HEIGHT = 40;
        const int LBL_MSG_PADDING = 20;
        const int CONTROL_PADDING = 5;


        bool m_bNotShowNextTime;
        bool m_bShowNextCheckBox;

        private System.ComponentModel.IContainer components;
        private Label lMsg;
        private Label label2;
        private LinkLabel linkLabel1;
        private CheckBox chkNotShowNextTime;
        private Button button1;

        /// <summary>
        /// Callers read this after the dialog closes; setting it also ticks or clears the check
        /// box, whose handler writes the same value back.
        /// </summary>
        public bool NotShowNextTime
        {
            get
            {
                return m_bNotShowNextTime;
            }
            set
            {
                m_bNotShowNextTime = value;
                chkNotShowNextTime.Checked = m_bNotShowNextTime;
            }
        }

        public frmMsgLink(string strMsg, 
                            string strLink,
                            bool bShowNextCheckkBox = false )
        {
            InitializeComponent();
            
            initText();


            linkLabel1.Text = strLink;
            // An empty link disables the label, so fixLayout gives it no height and centers it on
            // a zero width.
            linkLabel1.Enabled = (strLink == "") ? false : true;

            label2.Text = strMsg;
            // Stored before fixLayout, which needs it to reserve room for the check box on the
            // bottom row.
            m_bShowNextCheckBox = bShowNextCheckkBox;

            fixLayout();


            if (bShowNextCheckkBox == true)
            {
                chkNotShowNextTime.Visible = true;
                chkNotShowNextTime.Checked = m_bNotShowNextTime;
            }
        }

        private void initText()
        {
            Text = Lang.GetResource("frmMsgLink", "frmMsgLink", "");
            chkNotShowNextTime.Text = Lang.GetResource("frmMsgLink", "chkNotShowNextTime", "");
        }

        private void fixLayout()
        {
            int link_h = 0;
            int link_w = 0;

            if (linkLabel1.Enabled)
            {
                link_w = linkLabel1.Width;
                link_h = linkLabel1.Height;
            }

            // With the designer sizes, a label 94 wide and a link 100 wide give max_w 100 and a
            // panel 140 wide.
            int max_w = label2.Width>linkLabel1.Width?label2.Width:linkLabel1.Width;

            lMsg.Width = max_w+REMAIN_HEIGHT;

            // Bottom row width is 89 + 10 = 99 for the button alone, or 77 + 5 + 99 = 181 with the
            // check box, which then widens a 140 panel to 181.
            int bottom_w = (m_bShowNextCheckBox ? chkNotShowNextTime.Width + CONTROL_PADDING : 0) +
                           button1.Width + 2 * CONTROL_PADDING;
            if (lMsg.Width < bottom_w)
                lMsg.Width = bottom_w;

            // E.g. 12 + 5 + 12 + 40 = 69 with a link, or 57 when the link is disabled.
            lMsg.Height = label2.Height + CONTROL_PADDING +
                          link_h + REMAIN_HEIGHT;
            
            int hd,wd;
            // The differences between outer and client size are the border and title-bar
            // thickness, so the window can be sized from the wanted client area.
            hd = Height - ClientSize.Height;
            wd = Width - ClientSize.Width;

            Width = lMsg.Width + wd;
            // The extra REMAIN_HEIGHT below the panel holds the button and check box.
            Height = hd + lMsg.Height + REMAIN_HEIGHT;

            lMsg.Location = new Point(0,0);

            // Centered horizontally in the panel, e.g. (140 - 94) / 2 = 23.
            label2.Location = new Point(
                    (lMsg.Width-label2.Width)/2,
                    LBL_MSG_PADDING);

            linkLabel1.Location = new Point(
                    (lMsg.Width-link_w)/2,
                    label2.Location.Y + label2.Height + CONTROL_PADDING);

            int padding=5;


            int chk_x = padding;
            // ClientSize already reflects the resize above, so the check box and button sit 5 px
            // inside the bottom edge.
            int chk_y = ClientSize.Height - padding - chkNotShowNextTime.Height;
            chkNotShowNextTime.Location = new Point(chk_x, chk_y);


            int btn_x = ClientSize.Width - padding - button1.Width;
            int btn_y = ClientSize.Height - padding - button1.Height;
            button1.Location = new Point(btn_x, btn_y);

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start on the link text hands it to the shell, which opens a URL in the
            // default browser.
            System.Diagnostics.Process.Start(linkLabel1.Text);
            Close();
        }

        private void chkNotShowNextTime_CheckedChanged(object sender, EventArgs e)
        {
            m_bNotShowNextTime = chkNotShowNextTime.Checked;
        }

        #region Windows Form Designer generated 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lMsg = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.chkNotShowNextTime = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.BackColor = System.Drawing.Color.White;
            this.lMsg.Location = new System.Drawing.Point(0, 0);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(278, 114);
            this.lMsg.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(94, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "Upload successed!!";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = System.Drawing.Color.White;
            this.linkLabel1.Location = new System.Drawing.Point(90, 70);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(100, 12);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.videoshare.example";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // chkNotShowNextTime
            // 
            this.chkNotShowNextTime.AutoSize = true;
            this.chkNotShowNextTime.Location = new System.Drawing.Point(5, 128);
            this.chkNotShowNextTime.Name = "chkNotShowNextTime";
            this.chkNotShowNextTime.Size = new System.Drawing.Size(77, 16);
            this.chkNotShowNextTime.TabIndex = 3;
            this.chkNotShowNextTime.Text = "checkBox1";
            this.chkNotShowNextTime.UseVisualStyleBackColor = true;
            this.chkNotShowNextTime.Visible = false;
            this.chkNotShowNextTime.CheckedChanged += new System.EventHandler(this.chkNotShowNextTime_CheckedChanged);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(184, 123);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 25);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // frmMsgLink
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(278, 156);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.chkNotShowNextTime);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMsgLink";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DalvoTro Message";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
