namespace Register
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	partial class frmRegisterKey2
	{
		private TextBox VerifiedKey;

		private Label lVerifiedCode;

		private Button btnOk;

		private Button btnCancel;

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
			this.VerifiedKey = new TextBox();
			this.lVerifiedCode = new Label();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.VerifiedKey.Location = new Point(85, 8);
			this.VerifiedKey.Name = "VerifiedKey";
			this.VerifiedKey.Size = new Size(153, 22);
			this.VerifiedKey.TabIndex = 0;
			this.lVerifiedCode.ForeColor = Color.Teal;
			this.lVerifiedCode.Location = new Point(8, 12);
			this.lVerifiedCode.Name = "lVerifiedCode";
			this.lVerifiedCode.Size = new Size(75, 25);
			this.lVerifiedCode.TabIndex = 1;
			this.lVerifiedCode.Text = "Verified Code:";
			this.btnOk.Location = new Point(128, 40);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(49, 25);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(184, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(49, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			base.AcceptButton = this.btnOk;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.None;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(242, 67);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.lVerifiedCode);
			base.Controls.Add(this.VerifiedKey);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmRegisterKey2";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = " Get Verified Code";
			base.TopMost = true;
			base.Load += new EventHandler(this.frmRegisterKey2_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
