using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lFree;
		private System.Windows.Forms.Label lAbout;
		private System.Windows.Forms.Label lTrial;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label Line1;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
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
			this.lAbout.Text = "http://www.vendor-site.example";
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
		#endregion
		#endregion

		/// <summary>
		/// KeyPreview lets the form see keys before the focused control, so Escape closes the
		/// dialog from any control.
		/// </summary>
		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Init Display Language
			//
			Lang.FormCultureLanguage(this);

			//enable keypreview
			this.KeyPreview = true;
		}

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			//try to check expire first
			int nDiffDay = Register.CheckExpireDate();
			string strExpire = Lang.GetResource("frmAbout", "msgEval", "").Replace("%s", nDiffDay.ToString());
			// Unlimited: the day count text is replaced by the stored expiry date, or the
			// never-expire text when none is stored.
			if (nDiffDay == 9999) //unlimited
			{
				string strExpireDate = Register.ReadRegINI("expire_date");
				string strRenewDate = Register.ReadRegINI("renew_date");
				strExpire = Lang.GetResource(this.Name, "expire_date", "");
				if (strExpireDate != "")
				{
					strExpire += strExpireDate;
				}
				 else 
				{
					strExpire += Lang.GetResource(this.Name, "wontExpire", "");
				}
			}
			
			// Replaces either text above with the organisation; when expired the trial label is
			// cleared anyway.
			if (Global.RegisterFree == 1 ) 
				strExpire = "Licensor: " + Global.Organization;

			// -1 means expired: the trial label is cleared and the height grows to 304 so lFree,
			// placed at y=168 below the 158-pixel client area, becomes visible.
			if (nDiffDay == (-1))
			{
				//Expired
				strExpire = Lang.GetResource("frmAbout", "msgExpire", "");
				lTrial.Text = "";
				lAbout.Text = lAbout.Text + " " + GetVersion() + " Free Version";
				this.Height =304;
				lFree.Text = Lang.GetResource("frmRegister","msgAlertExpire","");
			}
			else
			{
				lTrial.Text = strExpire;
				lAbout.Text = lAbout.Text + " " + GetVersion();
			}			
		}
			 
		private string GetVersion()
		{
			string strVer;
			//read version from default.fsp
			strVer = ProjectFsp.GetFspVer(Global.AppPath + "\\default.fsp");
			return strVer;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmAbout_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
		}
	}
}
