namespace SydeTo
{
    partial class frmSetPos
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
            this.TimespanSelect = new SydeTo.TimespanSelector();
            this.cmdSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TimespanSelect
            // 
            this.TimespanSelect.ChangeUnit = 1;
            this.TimespanSelect.Location = new System.Drawing.Point(4, 5);
            this.TimespanSelect.Margin = new System.Windows.Forms.Padding(0);
            this.TimespanSelect.Maximum = 359999900;
            this.TimespanSelect.Minimum = 0;
            this.TimespanSelect.Name = "TimespanSelect";
            this.TimespanSelect.Size = new System.Drawing.Size(96, 22);
            this.TimespanSelect.TabIndex = 0;
            this.TimespanSelect.TimespanInMs = 0;
            // 
            // cmdSet
            // 
            this.cmdSet.Location = new System.Drawing.Point(103, 4);
            this.cmdSet.Name = "cmdSet";
            this.cmdSet.Size = new System.Drawing.Size(53, 23);
            this.cmdSet.TabIndex = 1;
            this.cmdSet.Text = "設定";
            this.cmdSet.UseVisualStyleBackColor = true;
            this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
            // 
            // frmSetPos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(161, 33);
            this.Controls.Add(this.cmdSet);
            this.Controls.Add(this.TimespanSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSetPos";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmSetPos";
            this.Load += new System.EventHandler(this.frmSetPos_Load);
            this.ResumeLayout(false);
        }

        private TimespanSelector TimespanSelect;
        private System.Windows.Forms.Button cmdSet;
    }
}
