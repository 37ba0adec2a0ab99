namespace fsFmtCvt
{
    partial class frmFmtCvt
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lSrcPath = new System.Windows.Forms.Label();
            this.txtSrcProjFd = new System.Windows.Forms.Label();
            this.lBakPath = new System.Windows.Forms.Label();
            this.lBakProjFd = new System.Windows.Forms.Label();
            this.lDestPath = new System.Windows.Forms.Label();
            this.lDestProjFile = new System.Windows.Forms.Label();
            this.ProgBar = new System.Windows.Forms.ProgressBar();
            this.lCvtState = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.lTestLen = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lSrcPath
            // 
            this.lSrcPath.AutoSize = true;
            this.lSrcPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSrcPath.Location = new System.Drawing.Point(16, 13);
            this.lSrcPath.Name = "lSrcPath";
            this.lSrcPath.Size = new System.Drawing.Size(79, 12);
            this.lSrcPath.TabIndex = 0;
            this.lSrcPath.Text = "Source Path :";
            // 
            // txtSrcProjFd
            // 
            this.txtSrcProjFd.Location = new System.Drawing.Point(16, 28);
            this.txtSrcProjFd.Name = "txtSrcProjFd";
            this.txtSrcProjFd.Size = new System.Drawing.Size(345, 22);
            this.txtSrcProjFd.TabIndex = 1;
            // 
            // lBakPath
            // 
            this.lBakPath.AutoSize = true;
            this.lBakPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBakPath.Location = new System.Drawing.Point(16, 53);
            this.lBakPath.Name = "lBakPath";
            this.lBakPath.Size = new System.Drawing.Size(83, 12);
            this.lBakPath.TabIndex = 2;
            this.lBakPath.Text = "Backup Path :";
            // 
            // lBakProjFd
            // 
            this.lBakProjFd.Location = new System.Drawing.Point(16, 67);
            this.lBakProjFd.Name = "lBakProjFd";
            this.lBakProjFd.Size = new System.Drawing.Size(345, 22);
            this.lBakProjFd.TabIndex = 3;
            // 
            // lDestPath
            // 
            this.lDestPath.AutoSize = true;
            this.lDestPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDestPath.Location = new System.Drawing.Point(16, 91);
            this.lDestPath.Name = "lDestPath";
            this.lDestPath.Size = new System.Drawing.Size(65, 12);
            this.lDestPath.TabIndex = 4;
            this.lDestPath.Text = "Dest Path :";
            // 
            // lDestProjFile
            // 
            this.lDestProjFile.Location = new System.Drawing.Point(16, 107);
            this.lDestProjFile.Name = "lDestProjFile";
            this.lDestProjFile.Size = new System.Drawing.Size(345, 22);
            this.lDestProjFile.TabIndex = 5;
            // 
            // ProgBar
            // 
            this.ProgBar.Location = new System.Drawing.Point(16, 144);
            this.ProgBar.Name = "ProgBar";
            this.ProgBar.Size = new System.Drawing.Size(345, 14);
            this.ProgBar.TabIndex = 6;
            // 
            // lCvtState
            // 
            this.lCvtState.AutoSize = true;
            this.lCvtState.Location = new System.Drawing.Point(16, 160);
            this.lCvtState.Name = "lCvtState";
            this.lCvtState.Size = new System.Drawing.Size(93, 12);
            this.lCvtState.TabIndex = 7;
            this.lCvtState.Text = "Upgrade Progress :";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(296, 176);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(65, 25);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // tmrStart
            // 
            this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
            // 
            // lTestLen
            // 
            this.lTestLen.AutoSize = true;
            this.lTestLen.Location = new System.Drawing.Point(146, 181);
            this.lTestLen.Name = "lTestLen";
            this.lTestLen.Size = new System.Drawing.Size(41, 12);
            this.lTestLen.TabIndex = 9;
            this.lTestLen.Text = "test Len";
            this.lTestLen.Visible = false;
            // 
            // frmFmtCvt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(377, 206);
            this.ControlBox = false;
            this.Controls.Add(this.lTestLen);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lCvtState);
            this.Controls.Add(this.ProgBar);
            this.Controls.Add(this.lDestProjFile);
            this.Controls.Add(this.lDestPath);
            this.Controls.Add(this.lBakProjFd);
            this.Controls.Add(this.lBakPath);
            this.Controls.Add(this.txtSrcProjFd);
            this.Controls.Add(this.lSrcPath);
            this.Icon = global::SydeTo.Properties.Resources.e8;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmFmtCvt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SydeTo Upgrade";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFmtCvt_FormClosing);
            this.Load += new System.EventHandler(this.frmFmtCvt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        private System.Windows.Forms.Label lSrcPath;
        private System.Windows.Forms.Label txtSrcProjFd;
        private System.Windows.Forms.Label lBakPath;
        private System.Windows.Forms.Label lBakProjFd;
        private System.Windows.Forms.Label lDestPath;
        private System.Windows.Forms.Label lDestProjFile;
        private System.Windows.Forms.ProgressBar ProgBar;
        private System.Windows.Forms.Label lCvtState;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Timer tmrStart;
        private System.Windows.Forms.Label lTestLen;
    }
}
