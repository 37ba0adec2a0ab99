namespace zaldaTo
{
    partial class frmUpload
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox frameServer;
        private System.Windows.Forms.Label lUrl;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label lAccount;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label lPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button cmdConnect;
        private System.Windows.Forms.Label lFolder;
        private System.Windows.Forms.TreeView tvFolder;
        private System.Windows.Forms.Button cmdUpload;
        private System.Windows.Forms.Button cmdExit;
        private System.Windows.Forms.GroupBox frameUpload;
        private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Label lNote;
        private AxEvtaDor.Axscip2 axscip21;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpload));
            this.frameServer = new System.Windows.Forms.GroupBox();
            this.lUrl = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.lAccount = new System.Windows.Forms.Label();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.lPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.lFolder = new System.Windows.Forms.Label();
            this.tvFolder = new System.Windows.Forms.TreeView();
            this.cmdUpload = new System.Windows.Forms.Button();
            this.cmdExit = new System.Windows.Forms.Button();
            this.frameUpload = new System.Windows.Forms.GroupBox();
            this.lStatus = new System.Windows.Forms.Label();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.lNote = new System.Windows.Forms.Label();
            this.axscip21 = new AxEvtaDor.Axscip2();
            this.frameServer.SuspendLayout();
            this.frameUpload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axscip21)).BeginInit();
            this.SuspendLayout();
            // 
            // frameServer
            // 
            this.frameServer.Controls.Add(this.lUrl);
            this.frameServer.Controls.Add(this.txtUrl);
            this.frameServer.Controls.Add(this.lAccount);
            this.frameServer.Controls.Add(this.txtAccount);
            this.frameServer.Controls.Add(this.lPassword);
            this.frameServer.Controls.Add(this.txtPassword);
            this.frameServer.Controls.Add(this.cmdConnect);
            this.frameServer.Location = new System.Drawing.Point(16, 8);
            this.frameServer.Name = "frameServer";
            this.frameServer.Size = new System.Drawing.Size(449, 113);
            this.frameServer.TabIndex = 0;
            this.frameServer.TabStop = false;
            this.frameServer.Text = "Server";
            // 
            // lUrl
            // 
            this.lUrl.ForeColor = System.Drawing.Color.Teal;
            this.lUrl.Location = new System.Drawing.Point(0, 24);
            this.lUrl.Name = "lUrl";
            this.lUrl.Size = new System.Drawing.Size(65, 17);
            this.lUrl.TabIndex = 0;
            this.lUrl.Text = "URL";
            this.lUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(72, 24);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(361, 22);
            this.txtUrl.TabIndex = 1;
            // 
            // lAccount
            // 
            this.lAccount.ForeColor = System.Drawing.Color.Teal;
            this.lAccount.Location = new System.Drawing.Point(0, 52);
            this.lAccount.Name = "lAccount";
            this.lAccount.Size = new System.Drawing.Size(65, 17);
            this.lAccount.TabIndex = 2;
            this.lAccount.Text = "Account";
            this.lAccount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(72, 52);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(145, 22);
            this.txtAccount.TabIndex = 3;
            // 
            // lPassword
            // 
            this.lPassword.ForeColor = System.Drawing.Color.Teal;
            this.lPassword.Location = new System.Drawing.Point(0, 80);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(65, 17);
            this.lPassword.TabIndex = 4;
            this.lPassword.Text = "Password";
            this.lPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(72, 80);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(145, 22);
            this.txtPassword.TabIndex = 5;
            // 
            // cmdConnect
            // 
            this.cmdConnect.Location = new System.Drawing.Point(352, 78);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(81, 25);
            this.cmdConnect.TabIndex = 6;
            this.cmdConnect.Text = "Connect";
            this.cmdConnect.UseVisualStyleBackColor = true;
            this.cmdConnect.Click += new System.EventHandler(this.cmdConnect_Click);
            // 
            // lFolder
            // 
            this.lFolder.ForeColor = System.Drawing.Color.Teal;
            this.lFolder.Location = new System.Drawing.Point(16, 128);
            this.lFolder.Name = "lFolder";
            this.lFolder.Size = new System.Drawing.Size(449, 17);
            this.lFolder.TabIndex = 1;
            this.lFolder.Text = "Folder";
            // 
            // tvFolder
            // 
            this.tvFolder.HideSelection = false;
            this.tvFolder.Location = new System.Drawing.Point(16, 148);
            this.tvFolder.Name = "tvFolder";
            this.tvFolder.Size = new System.Drawing.Size(449, 150);
            this.tvFolder.TabIndex = 2;
            this.tvFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolder_AfterSelect);
            // 
            // cmdUpload
            // 
            this.cmdUpload.Location = new System.Drawing.Point(312, 305);
            this.cmdUpload.Name = "cmdUpload";
            this.cmdUpload.Size = new System.Drawing.Size(81, 25);
            this.cmdUpload.TabIndex = 3;
            this.cmdUpload.Text = "Upload";
            this.cmdUpload.UseVisualStyleBackColor = true;
            this.cmdUpload.Click += new System.EventHandler(this.cmdUpload_Click);
            // 
            // cmdExit
            // 
            this.cmdExit.Location = new System.Drawing.Point(400, 305);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(65, 25);
            this.cmdExit.TabIndex = 4;
            this.cmdExit.Text = "Exit";
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // frameUpload
            // 
            this.frameUpload.Controls.Add(this.lStatus);
            this.frameUpload.Controls.Add(this.ProgressBar1);
            this.frameUpload.Location = new System.Drawing.Point(16, 337);
            this.frameUpload.Name = "frameUpload";
            this.frameUpload.Size = new System.Drawing.Size(449, 73);
            this.frameUpload.TabIndex = 5;
            this.frameUpload.TabStop = false;
            // 
            // lStatus
            // 
            this.lStatus.Location = new System.Drawing.Point(8, 16);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(433, 17);
            this.lStatus.TabIndex = 0;
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(8, 40);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(433, 17);
            this.ProgressBar1.TabIndex = 1;
            // 
            // lNote
            // 
            this.lNote.ForeColor = System.Drawing.Color.Teal;
            this.lNote.Location = new System.Drawing.Point(16, 417);
            this.lNote.Name = "lNote";
            this.lNote.Size = new System.Drawing.Size(449, 49);
            this.lNote.TabIndex = 6;
            this.lNote.Text = "1. fill URL, account, password";
            // 
            // axscip21
            // 
            this.axscip21.Enabled = true;
            this.axscip21.Location = new System.Drawing.Point(1000, 154);
            this.axscip21.Name = "axscip21";
            this.axscip21.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axscip21.OcxState")));
            this.axscip21.Size = new System.Drawing.Size(192, 192);
            this.axscip21.TabIndex = 7;
            this.axscip21.OnGetFolderFinished += new System.EventHandler(this.axscip21_OnGetFolderFinished);
            this.axscip21.OnPutFileFinished += new System.EventHandler(this.axscip21_OnPutFileFinished);
            // 
            // frmUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 473);
            this.Controls.Add(this.axscip21);
            this.Controls.Add(this.lNote);
            this.Controls.Add(this.frameUpload);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdUpload);
            this.Controls.Add(this.tvFolder);
            this.Controls.Add(this.lFolder);
            this.Controls.Add(this.frameServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpload";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upload";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUpload_FormClosing);
            this.Load += new System.EventHandler(this.frmUpload_Load);
            this.frameServer.ResumeLayout(false);
            this.frameServer.PerformLayout();
            this.frameUpload.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axscip21)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
