namespace zaldaTo
{
    partial class frmWMV
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lPath;
        private System.Windows.Forms.Label txtConvert;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lNote;
        private System.Windows.Forms.Timer Timer1;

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
            this.lPath = new System.Windows.Forms.Label();
            this.txtConvert = new System.Windows.Forms.Label();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lNote = new System.Windows.Forms.Label();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lPath
            // 
            this.lPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lPath.Location = new System.Drawing.Point(16, 8);
            this.lPath.Name = "lPath";
            this.lPath.Size = new System.Drawing.Size(425, 25);
            this.lPath.TabIndex = 0;
            this.lPath.Text = "Publish Path:";
            // 
            // txtConvert
            // 
            this.txtConvert.Location = new System.Drawing.Point(16, 40);
            this.txtConvert.Name = "txtConvert";
            this.txtConvert.Size = new System.Drawing.Size(425, 25);
            this.txtConvert.TabIndex = 1;
            this.txtConvert.Text = "Convert to WMV.";
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(8, 80);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(425, 17);
            this.ProgressBar1.TabIndex = 2;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(376, 112);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(65, 25);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lNote
            // 
            this.lNote.ForeColor = System.Drawing.Color.Teal;
            this.lNote.Location = new System.Drawing.Point(8, 152);
            this.lNote.Name = "lNote";
            this.lNote.Size = new System.Drawing.Size(425, 89);
            this.lNote.TabIndex = 4;
            this.lNote.Text = "The project is saved as a WMV movie.";
            // 
            // Timer1
            // 
            this.Timer1.Interval = 300;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // frmWMV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 246);
            this.Controls.Add(this.lNote);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.txtConvert);
            this.Controls.Add(this.lPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWMV";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Convert to WMV";
            this.Load += new System.EventHandler(this.frmWMV_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
