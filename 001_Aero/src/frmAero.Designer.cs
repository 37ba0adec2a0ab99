namespace Aero
{
    partial class frmAero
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lAeroState = new System.Windows.Forms.Label();
            this.tmrAero = new System.Windows.Forms.Timer(this.components);
            this.tmrCheckState = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lAeroState
            // 
            this.lAeroState.BackColor = System.Drawing.Color.White;
            this.lAeroState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lAeroState.Location = new System.Drawing.Point(0, 0);
            this.lAeroState.Name = "lAeroState";
            this.lAeroState.Size = new System.Drawing.Size(391, 111);
            this.lAeroState.TabIndex = 1;
            this.lAeroState.Text = "Setting Aero ...";
            this.lAeroState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrAero
            // 
            this.tmrAero.Tick += new System.EventHandler(this.tmrAero_Tick);
            // 
            // tmrCheckState
            // 
            this.tmrCheckState.Tick += new System.EventHandler(this.tmrCheckState_Tick);
            // 
            // frmAero
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(391, 111);
            this.Controls.Add(this.lAeroState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmAero";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmAero";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAero_FormClosing);
            this.Load += new System.EventHandler(this.frmAero_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lAeroState;
        private System.Windows.Forms.Timer tmrAero;
        private System.Windows.Forms.Timer tmrCheckState;
    }
}
