namespace zaldaTo
{
    partial class frmWebBrowser
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lUrl;
        private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Timer TmrCheck;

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
            this.components = new System.ComponentModel.Container();
            this.lUrl = new System.Windows.Forms.Label();
            this.lStatus = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.TmrCheck = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lUrl
            // 
            this.lUrl.ForeColor = System.Drawing.Color.Teal;
            this.lUrl.Location = new System.Drawing.Point(8, 8);
            this.lUrl.Name = "lUrl";
            this.lUrl.Size = new System.Drawing.Size(425, 41);
            this.lUrl.TabIndex = 0;
            // 
            // lStatus
            // 
            this.lStatus.Location = new System.Drawing.Point(8, 56);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(425, 41);
            this.lStatus.TabIndex = 1;
            this.lStatus.Text = "Signing in ...";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(368, 104);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(65, 25);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // TmrCheck
            // 
            this.TmrCheck.Interval = 500;
            this.TmrCheck.Tick += new System.EventHandler(this.TmrCheck_Tick);
            // 
            // frmWebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 137);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.lUrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWebBrowser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.Load += new System.EventHandler(this.frmWebBrowser_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
