namespace SydeTo
{
    partial class frmMsgBox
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
            this.chkPrompt = new System.Windows.Forms.CheckBox();
            this.cmdBtn1 = new System.Windows.Forms.Button();
            this.cmdBtn2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.Location = new System.Drawing.Point(24, 24);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(200, 12);
            this.lMsg.TabIndex = 0;
            // 
            // chkPrompt
            // 
            this.chkPrompt.AutoSize = true;
            this.chkPrompt.Location = new System.Drawing.Point(12, 65);
            this.chkPrompt.Name = "chkPrompt";
            this.chkPrompt.Size = new System.Drawing.Size(100, 16);
            this.chkPrompt.TabIndex = 3;
            this.chkPrompt.UseVisualStyleBackColor = true;
            // 
            // cmdBtn1
            // 
            this.cmdBtn1.Location = new System.Drawing.Point(90, 60);
            this.cmdBtn1.Name = "cmdBtn1";
            this.cmdBtn1.Size = new System.Drawing.Size(90, 26);
            this.cmdBtn1.TabIndex = 1;
            this.cmdBtn1.UseVisualStyleBackColor = true;
            // 
            // cmdBtn2
            // 
            this.cmdBtn2.Location = new System.Drawing.Point(186, 60);
            this.cmdBtn2.Name = "cmdBtn2";
            this.cmdBtn2.Size = new System.Drawing.Size(90, 26);
            this.cmdBtn2.TabIndex = 2;
            this.cmdBtn2.UseVisualStyleBackColor = true;
            // 
            // frmMsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(288, 98);
            this.Controls.Add(this.cmdBtn2);
            this.Controls.Add(this.cmdBtn1);
            this.Controls.Add(this.chkPrompt);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMsgBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lMsg;
        private System.Windows.Forms.CheckBox chkPrompt;
        private System.Windows.Forms.Button cmdBtn1;
        private System.Windows.Forms.Button cmdBtn2;
    }
}
