namespace Register
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	partial class frmRegister
	{
		private Label lSN;

		private TextBox key1;

		private Label Label2;

		private TextBox key2;

		private Label Label3;

		private TextBox key3;

		private Label Label4;

		private TextBox key4;

		private Label lActiveCode;

		private TextBox txtActiveCode;

		private WebBrowser web1;

		private Button btnInternet;

		private Button btnLocal;

		private Label lCode;

		private TextBox key5;

		private WebBrowser web;

		private IContainer components;

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.lSN = new Label();
			this.key1 = new TextBox();
			this.Label2 = new Label();
			this.key2 = new TextBox();
			this.Label3 = new Label();
			this.key3 = new TextBox();
			this.Label4 = new Label();
			this.key4 = new TextBox();
			this.lActiveCode = new Label();
			this.txtActiveCode = new TextBox();
			this.web1 = new WebBrowser();
			this.btnInternet = new Button();
			this.btnLocal = new Button();
			this.lCode = new Label();
			this.key5 = new TextBox();
			this.web = new WebBrowser();
			base.SuspendLayout();
			this.lSN.ForeColor = Color.Teal;
			this.lSN.Location = new Point(0, 10);
			this.lSN.Name = "lSN";
			this.lSN.Size = new Size(61, 17);
			this.lSN.TabIndex = 0;
			this.lSN.Text = "軟體序號:";
			this.lSN.TextAlign = ContentAlignment.MiddleRight;
			this.key1.Location = new Point(64, 9);
			this.key1.MaxLength = 4;
			this.key1.Name = "key1";
			this.key1.Size = new Size(41, 22);
			this.key1.TabIndex = 1;
			this.key1.KeyDown += new KeyEventHandler(this.key1_KeyDown);
			this.key1.KeyUp += new KeyEventHandler(this.key1_KeyUp);
			this.Label2.AutoSize = true;
			this.Label2.Location = new Point(110, 12);
			this.Label2.Name = "Label2";
			this.Label2.Size = new Size(9, 12);
			this.Label2.TabIndex = 2;
			this.Label2.Text = "-";
			this.key2.Location = new Point(120, 9);
			this.key2.MaxLength = 4;
			this.key2.Name = "key2";
			this.key2.Size = new Size(41, 22);
			this.key2.TabIndex = 3;
			this.key2.KeyDown += new KeyEventHandler(this.key2_KeyDown);
			this.key2.KeyUp += new KeyEventHandler(this.key2_KeyUp);
			this.Label3.AutoSize = true;
			this.Label3.Location = new Point(166, 12);
			this.Label3.Name = "Label3";
			this.Label3.Size = new Size(9, 12);
			this.Label3.TabIndex = 4;
			this.Label3.Text = "-";
			this.key3.Location = new Point(176, 9);
			this.key3.MaxLength = 4;
			this.key3.Name = "key3";
			this.key3.Size = new Size(41, 22);
			this.key3.TabIndex = 5;
			this.key3.KeyDown += new KeyEventHandler(this.key3_KeyDown);
			this.key3.KeyUp += new KeyEventHandler(this.key3_KeyUp);
			this.Label4.AutoSize = true;
			this.Label4.Location = new Point(222, 12);
			this.Label4.Name = "Label4";
			this.Label4.Size = new Size(9, 12);
			this.Label4.TabIndex = 6;
			this.Label4.Text = "-";
			this.key4.Location = new Point(232, 9);
			this.key4.MaxLength = 4;
			this.key4.Name = "key4";
			this.key4.Size = new Size(41, 22);
			this.key4.TabIndex = 7;
			this.key4.KeyDown += new KeyEventHandler(this.key4_KeyDown);
			this.key4.KeyUp += new KeyEventHandler(this.key4_KeyUp);
			this.lActiveCode.ForeColor = Color.Teal;
			this.lActiveCode.Location = new Point(280, 10);
			this.lActiveCode.Name = "lActiveCode";
			this.lActiveCode.Size = new Size(85, 17);
			this.lActiveCode.TabIndex = 8;
			this.lActiveCode.Text = "Activation Code:";
			this.lActiveCode.TextAlign = ContentAlignment.MiddleRight;
			this.txtActiveCode.Location = new Point(371, 9);
			this.txtActiveCode.MaxLength = 7;
			this.txtActiveCode.Name = "txtActiveCode";
			this.txtActiveCode.Size = new Size(89, 22);
			this.txtActiveCode.TabIndex = 9;
			this.txtActiveCode.KeyPress += new KeyPressEventHandler(this.key_KeyPress);
			this.web1.Location = new Point(8, 40);
			this.web1.MinimumSize = new Size(20, 20);
			this.web1.Name = "web1";
			this.web1.Size = new Size(453, 241);
			this.web1.TabIndex = 10;
			this.btnInternet.Location = new Point(8, 288);
			this.btnInternet.Name = "btnInternet";
			this.btnInternet.Size = new Size(73, 25);
			this.btnInternet.TabIndex = 11;
			this.btnInternet.Text = "Internet";
			this.btnInternet.UseVisualStyleBackColor = true;
			this.btnInternet.Click += new EventHandler(this.btnInternet_Click);
			this.btnLocal.Location = new Point(88, 288);
			this.btnLocal.Name = "btnLocal";
			this.btnLocal.Size = new Size(81, 25);
			this.btnLocal.TabIndex = 12;
			this.btnLocal.Text = "Verified Code";
			this.btnLocal.UseVisualStyleBackColor = true;
			this.btnLocal.Click += new EventHandler(this.btnLocal_Click);
			this.lCode.ForeColor = Color.Teal;
			this.lCode.Location = new Point(300, 292);
			this.lCode.Name = "lCode";
			this.lCode.Size = new Size(65, 17);
			this.lCode.TabIndex = 13;
			this.lCode.Text = "CheckCode:";
			this.lCode.TextAlign = ContentAlignment.MiddleRight;
			this.key5.Location = new Point(372, 288);
			this.key5.Name = "key5";
			this.key5.Size = new Size(89, 22);
			this.key5.TabIndex = 14;
			this.web.Location = new Point(540, 0);
			this.web.MinimumSize = new Size(20, 20);
			this.web.Name = "web";
			this.web.Size = new Size(250, 250);
			this.web.TabIndex = 15;
			this.web.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.web_DocumentCompleted);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.None;
			base.ClientSize = new Size(472, 320);
			base.Controls.Add(this.web);
			base.Controls.Add(this.key5);
			base.Controls.Add(this.lCode);
			base.Controls.Add(this.btnLocal);
			base.Controls.Add(this.btnInternet);
			base.Controls.Add(this.web1);
			base.Controls.Add(this.txtActiveCode);
			base.Controls.Add(this.lActiveCode);
			base.Controls.Add(this.key4);
			base.Controls.Add(this.Label4);
			base.Controls.Add(this.key3);
			base.Controls.Add(this.Label3);
			base.Controls.Add(this.key2);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.key1);
			base.Controls.Add(this.lSN);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmRegister";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = " Register SydeTo";
			base.TopMost = true;
			base.Load += new EventHandler(this.frmRegister_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
