namespace SydeTo
{
    partial class frmTrialMsg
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
            this.cmdRecord = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.Location = new System.Drawing.Point(20, 18);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(380, 72);
            this.lMsg.TabIndex = 0;
            // 
            // cmdRecord
            // 
            this.cmdRecord.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdRecord.Location = new System.Drawing.Point(228, 100);
            this.cmdRecord.Name = "cmdRecord";
            this.cmdRecord.Size = new System.Drawing.Size(83, 28);
            this.cmdRecord.TabIndex = 1;
            this.cmdRecord.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(317, 100);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(83, 28);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmTrialMsg
            // 
            this.AcceptButton = this.cmdRecord;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(420, 140);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdRecord);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrialMsg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmTrialMsg_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lMsg;
        private System.Windows.Forms.Button cmdRecord;
        private System.Windows.Forms.Button cmdCancel;
    }
}
