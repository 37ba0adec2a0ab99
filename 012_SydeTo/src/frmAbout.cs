/*
 * About dialog that fills its labels from registration state. The day count from
 * Register.CheckExpireDate selects one of four texts: an evaluation message, a fixed expiry date,
 * a licensor line, or an expired view. The version read from default.fsp is appended to the top
 * label. The dialog closes on OK or Escape.
 */
using System;





namespace SydeTo

{
    public class frmAbout : System.Windows.Forms.Form

    {

		System.ComponentModel.IContainer components;

        System.Windows.Forms.Label lFree;

        System.Windows.Forms.Label lAbout;

        System.Windows.Forms.Label lTrial;

        System.Windows.Forms.Button cmdOK;

        System.Windows.Forms.PictureBox pictureBox1;

		System.Windows.Forms.Label Line1;



        protected override void Dispose(bool disposing)

        {

            if (disposing && (components != null))

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }

        private void InitializeComponent()

        {

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));

			this.lFree = new System.Windows.Forms.Label();

			this.lAbout = new System.Windows.Forms.Label();

			this.lTrial = new System.Windows.Forms.Label();

			this.cmdOK = new System.Windows.Forms.Button();

			this.pictureBox1 = new System.Windows.Forms.PictureBox();

			this.Line1 = new System.Windows.Forms.Label();

			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();

			this.SuspendLayout();

			// 

			// lFree

			// 

			this.lFree.AutoSize = true;

			this.lFree.Location = new System.Drawing.Point(8, 168);

			this.lFree.Name = "lFree";

			this.lFree.Size = new System.Drawing.Size(25, 12);

			this.lFree.TabIndex = 10;

			this.lFree.Text = "Free";

			// 

			// lAbout

			// 

			this.lAbout.AutoSize = true;

			this.lAbout.BackColor = System.Drawing.Color.White;

			this.lAbout.Location = new System.Drawing.Point(74, 64);

			this.lAbout.Name = "lAbout";

			this.lAbout.Size = new System.Drawing.Size(144, 12);

			this.lAbout.TabIndex = 9;

			this.lAbout.Text = "http://www.screenrecorder.example";

			// 

			// lTrial

			// 

			this.lTrial.AutoSize = true;

			this.lTrial.BackColor = System.Drawing.Color.White;

			this.lTrial.Location = new System.Drawing.Point(74, 128);

			this.lTrial.Name = "lTrial";

			this.lTrial.Size = new System.Drawing.Size(136, 12);

			this.lTrial.TabIndex = 8;

			this.lTrial.Text = "Trial Expired: 2007 / 07 /02";

			// 

			// cmdOK

			// 

			this.cmdOK.Location = new System.Drawing.Point(285, 128);

			this.cmdOK.Name = "cmdOK";

			this.cmdOK.Size = new System.Drawing.Size(75, 25);

			this.cmdOK.TabIndex = 7;

			this.cmdOK.Text = "OK";

			this.cmdOK.UseVisualStyleBackColor = true;

			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);

			// 

			// pictureBox1

			// 

			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));

			this.pictureBox1.Location = new System.Drawing.Point(0, 0);

			this.pictureBox1.Name = "pictureBox1";

			this.pictureBox1.Size = new System.Drawing.Size(374, 158);

			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

			this.pictureBox1.TabIndex = 6;

			this.pictureBox1.TabStop = false;

			// 

			// Line1

			// 

			this.Line1.BackColor = System.Drawing.Color.Black;

			this.Line1.Location = new System.Drawing.Point(8, 160);

			this.Line1.Name = "Line1";

			this.Line1.Size = new System.Drawing.Size(360, 1);

			this.Line1.TabIndex = 11;

			this.Line1.Text = "label1";

			// 

			// frmAbout

			// 

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			this.BackColor = System.Drawing.SystemColors.Control;

			this.ClientSize = new System.Drawing.Size(367, 158);

			this.Controls.Add(this.Line1);

			this.Controls.Add(this.lFree);

			this.Controls.Add(this.lAbout);

			this.Controls.Add(this.lTrial);

			this.Controls.Add(this.cmdOK);

			this.Controls.Add(this.pictureBox1);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

			this.MaximizeBox = false;

			this.MinimizeBox = false;

			this.Name = "frmAbout";

			this.ShowInTaskbar = false;

			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			this.Text = "About SydeTo";

			this.Load += new System.EventHandler(this.frmAbout_Load);

			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmAbout_KeyUp);

			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();

			this.ResumeLayout(false);

			this.PerformLayout();



        }

        public frmAbout()

        {

            InitializeComponent();

            // Runs after InitializeComponent so the localized texts replace the designer texts.
            Lang.FormCultureLanguage(this);

            // Lets the form's KeyUp see Escape even while the OK button has focus.
            this.KeyPreview = true;

        }

        private void frmAbout_Load(object sender, System.EventArgs e)

        {

            int nExpireDays;

            String s;



            nExpireDays = Register.CheckExpireDate();



            // The %s in the msgEval template is replaced with the remaining day count, for example
            // 12.
            s = Lang.GetResource("frmAbout", "msgEval", "").Replace("%s", nExpireDays.ToString());



            // 9999 replaces the evaluation text with the expire_date label, followed by either the
            // stored date or the wontExpire text.
            if (nExpireDays == 9999)

            {

                string expire_date = Register.ReadRegINI("expire_date");

                string renew_date = Register.ReadRegINI("renew_date");



                s = Lang.GetResource(this.Name, "expire_date", "");

                if (expire_date != "")

                {

                    s += expire_date;

                }

                else

                {

                    s += Lang.GetResource(this.Name, "wontExpire", "");

                }

            }





            // Overrides both earlier texts with the organization name, though the -1 branch below
            // still replaces it.
            if (Global.RegisterFree == 1) {

                s = "Licensor: " + Global.Organization;

            }



            if (nExpireDays == -1)

            {

                s = Lang.GetResource("frmAbout", "msgExpire", "");

                this.lTrial.Text = "";

                this.lAbout.Text += " " + GetVersion() + " Free Version";

                // Growing the form reveals lFree, which sits below the 158-pixel client height.
                this.Height = 304;

                this.lFree.Text = Lang.GetResource("frmRegister", "msgAlertExpire", "");

            }

            else

            {

                this.lTrial.Text = s;

                // += appends to whatever text Lang.FormCultureLanguage left in the label.
                this.lAbout.Text += " " + GetVersion();

            }

        }

        private string GetVersion()

        {

            return ProjectFsp.GetFspVer(Global.AppPath + @"\" + "default.fsp");

        }

        private void cmdOK_Click(object sender, System.EventArgs e)

        {

            this.Close();

        }



        private void frmAbout_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)

        {

            if (e.KeyCode == System.Windows.Forms.Keys.Escape)

            {

                this.Close();

            }

        }

    }

}
