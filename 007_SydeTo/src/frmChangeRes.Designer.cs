namespace SydeTo
{
    partial class frmChangeRes
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lCurrRes = new System.Windows.Forms.Label();
            this.optRcmdRes = new System.Windows.Forms.RadioButton();
            this.optMaxRes = new System.Windows.Forms.RadioButton();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lCurrRes
            // 
            this.lCurrRes.AutoSize = true;
            this.lCurrRes.Location = new System.Drawing.Point(16, 16);
            this.lCurrRes.Name = "lCurrRes";
            this.lCurrRes.Size = new System.Drawing.Size(150, 12);
            this.lCurrRes.TabIndex = 0;
            // 
            // optRcmdRes
            // 
            this.optRcmdRes.AutoSize = true;
            this.optRcmdRes.Location = new System.Drawing.Point(30, 42);
            this.optRcmdRes.Name = "optRcmdRes";
            this.optRcmdRes.Size = new System.Drawing.Size(160, 16);
            this.optRcmdRes.TabIndex = 1;
            this.optRcmdRes.TabStop = true;
            this.optRcmdRes.UseVisualStyleBackColor = true;
            // 
            // optMaxRes
            // 
            this.optMaxRes.AutoSize = true;
            this.optMaxRes.Location = new System.Drawing.Point(30, 66);
            this.optMaxRes.Name = "optMaxRes";
            this.optMaxRes.Size = new System.Drawing.Size(160, 16);
            this.optMaxRes.TabIndex = 2;
            this.optMaxRes.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(146, 96);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(80, 26);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(232, 96);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(80, 26);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmChangeRes
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(326, 134);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.optMaxRes);
            this.Controls.Add(this.optRcmdRes);
            this.Controls.Add(this.lCurrRes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeRes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmChangeRes_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lCurrRes;
        private System.Windows.Forms.RadioButton optRcmdRes;
        private System.Windows.Forms.RadioButton optMaxRes;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}
