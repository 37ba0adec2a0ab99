namespace SydeTo
{
    partial class frmLargeCapSize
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
            this.lMsg = new System.Windows.Forms.Label();
            this.lSetRes = new System.Windows.Forms.Label();
            this.optCurrRes = new System.Windows.Forms.RadioButton();
            this.optRcmdRes = new System.Windows.Forms.RadioButton();
            this.cmdContinue = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.Location = new System.Drawing.Point(20, 18);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(420, 54);
            this.lMsg.TabIndex = 0;
            // 
            // lSetRes
            // 
            this.lSetRes.AutoSize = true;
            this.lSetRes.Location = new System.Drawing.Point(20, 82);
            this.lSetRes.Name = "lSetRes";
            this.lSetRes.Size = new System.Drawing.Size(77, 12);
            this.lSetRes.TabIndex = 1;
            // 
            // optCurrRes
            // 
            this.optCurrRes.AutoSize = true;
            this.optCurrRes.Checked = true;
            this.optCurrRes.Location = new System.Drawing.Point(40, 102);
            this.optCurrRes.Name = "optCurrRes";
            this.optCurrRes.Size = new System.Drawing.Size(148, 16);
            this.optCurrRes.TabIndex = 2;
            this.optCurrRes.TabStop = true;
            this.optCurrRes.UseVisualStyleBackColor = true;
            // 
            // optRcmdRes
            // 
            this.optRcmdRes.AutoSize = true;
            this.optRcmdRes.Location = new System.Drawing.Point(40, 124);
            this.optRcmdRes.Name = "optRcmdRes";
            this.optRcmdRes.Size = new System.Drawing.Size(148, 16);
            this.optRcmdRes.TabIndex = 3;
            this.optRcmdRes.UseVisualStyleBackColor = true;
            // 
            // cmdContinue
            // 
            this.cmdContinue.Location = new System.Drawing.Point(268, 152);
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.Size = new System.Drawing.Size(83, 28);
            this.cmdContinue.TabIndex = 4;
            this.cmdContinue.UseVisualStyleBackColor = true;
            this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(357, 152);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(83, 28);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmLargeCapSize
            // 
            this.AcceptButton = this.cmdContinue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(460, 192);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdContinue);
            this.Controls.Add(this.optRcmdRes);
            this.Controls.Add(this.optCurrRes);
            this.Controls.Add(this.lSetRes);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLargeCapSize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmLargeCapSize_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lMsg;
        private System.Windows.Forms.Label lSetRes;
        private System.Windows.Forms.RadioButton optCurrRes;
        private System.Windows.Forms.RadioButton optRcmdRes;
        private System.Windows.Forms.Button cmdContinue;
        private System.Windows.Forms.Button cmdCancel;
    }
}
