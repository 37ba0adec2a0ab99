namespace SydeTo
{
    partial class TimespanSelector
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
            this.LblDecimal = new System.Windows.Forms.Label();
            this.LblSeparator2 = new System.Windows.Forms.Label();
            this.LblSeparator1 = new System.Windows.Forms.Label();
            this.TextBoxMinutes = new System.Windows.Forms.TextBox();
            this.TextBoxSeconds = new System.Windows.Forms.TextBox();
            this.TextBoxHours = new System.Windows.Forms.TextBox();
            this.NumUpDown = new System.Windows.Forms.NumericUpDown();
            this.TextBoxDecimal = new System.Windows.Forms.TextBox();
            this.PanelTimeText = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.NumUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // LblDecimal
            // 
            this.LblDecimal.AutoSize = true;
            this.LblDecimal.BackColor = System.Drawing.Color.White;
            this.LblDecimal.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblDecimal.Location = new System.Drawing.Point(58, 3);
            this.LblDecimal.Margin = new System.Windows.Forms.Padding(0);
            this.LblDecimal.Name = "LblDecimal";
            this.LblDecimal.Size = new System.Drawing.Size(9, 12);
            this.LblDecimal.TabIndex = 19;
            this.LblDecimal.Text = ".";
            // 
            // LblSeparator2
            // 
            this.LblSeparator2.AutoSize = true;
            this.LblSeparator2.BackColor = System.Drawing.Color.White;
            this.LblSeparator2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblSeparator2.Location = new System.Drawing.Point(38, 3);
            this.LblSeparator2.Name = "LblSeparator2";
            this.LblSeparator2.Size = new System.Drawing.Size(9, 12);
            this.LblSeparator2.TabIndex = 18;
            this.LblSeparator2.Text = ":";
            // 
            // LblSeparator1
            // 
            this.LblSeparator1.AutoSize = true;
            this.LblSeparator1.BackColor = System.Drawing.Color.White;
            this.LblSeparator1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblSeparator1.Location = new System.Drawing.Point(18, 3);
            this.LblSeparator1.Name = "LblSeparator1";
            this.LblSeparator1.Size = new System.Drawing.Size(9, 12);
            this.LblSeparator1.TabIndex = 17;
            this.LblSeparator1.Text = ":";
            // 
            // TextBoxMinutes
            // 
            this.TextBoxMinutes.BackColor = System.Drawing.Color.White;
            this.TextBoxMinutes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMinutes.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxMinutes.Location = new System.Drawing.Point(27, 4);
            this.TextBoxMinutes.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxMinutes.MaxLength = 2;
            this.TextBoxMinutes.Name = "TextBoxMinutes";
            this.TextBoxMinutes.Size = new System.Drawing.Size(12, 15);
            this.TextBoxMinutes.TabIndex = 4;
            this.TextBoxMinutes.Text = "00";
            this.TextBoxMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxMinutes.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxMinutes.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxMinutes.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // TextBoxSeconds
            // 
            this.TextBoxSeconds.BackColor = System.Drawing.Color.White;
            this.TextBoxSeconds.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxSeconds.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxSeconds.Location = new System.Drawing.Point(47, 4);
            this.TextBoxSeconds.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxSeconds.MaxLength = 2;
            this.TextBoxSeconds.Name = "TextBoxSeconds";
            this.TextBoxSeconds.Size = new System.Drawing.Size(12, 15);
            this.TextBoxSeconds.TabIndex = 1;
            this.TextBoxSeconds.Text = "00";
            this.TextBoxSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxSeconds.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxSeconds.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxSeconds.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // TextBoxHours
            // 
            this.TextBoxHours.BackColor = System.Drawing.Color.White;
            this.TextBoxHours.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxHours.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxHours.Location = new System.Drawing.Point(7, 4);
            this.TextBoxHours.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxHours.MaxLength = 2;
            this.TextBoxHours.Name = "TextBoxHours";
            this.TextBoxHours.Size = new System.Drawing.Size(12, 15);
            this.TextBoxHours.TabIndex = 3;
            this.TextBoxHours.Text = "00";
            this.TextBoxHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxHours.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxHours.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxHours.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // NumUpDown
            // 
            this.NumUpDown.DecimalPlaces = 2;
            this.NumUpDown.Location = new System.Drawing.Point(78, 0);
            this.NumUpDown.Margin = new System.Windows.Forms.Padding(0);
            this.NumUpDown.Name = "NumUpDown";
            this.NumUpDown.Size = new System.Drawing.Size(18, 22);
            this.NumUpDown.TabIndex = 5;
            this.NumUpDown.TabStop = false;
            this.NumUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NumUpDown.ValueChanged += new System.EventHandler(this.NumUpDown_ValueChanged);
            // 
            // TextBoxDecimal
            // 
            this.TextBoxDecimal.BackColor = System.Drawing.Color.White;
            this.TextBoxDecimal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxDecimal.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxDecimal.Location = new System.Drawing.Point(64, 4);
            this.TextBoxDecimal.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxDecimal.MaxLength = 1;
            this.TextBoxDecimal.Name = "TextBoxDecimal";
            this.TextBoxDecimal.Size = new System.Drawing.Size(12, 15);
            this.TextBoxDecimal.TabIndex = 2;
            this.TextBoxDecimal.Text = "0";
            this.TextBoxDecimal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxDecimal.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxDecimal.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxDecimal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxDecimal.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // PanelTimeText
            // 
            this.PanelTimeText.BackColor = System.Drawing.Color.White;
            this.PanelTimeText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelTimeText.Location = new System.Drawing.Point(2, 1);
            this.PanelTimeText.Margin = new System.Windows.Forms.Padding(0);
            this.PanelTimeText.Name = "PanelTimeText";
            this.PanelTimeText.Size = new System.Drawing.Size(76, 22);
            this.PanelTimeText.TabIndex = 12;
            // 
            // TimespanSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LblDecimal);
            this.Controls.Add(this.LblSeparator2);
            this.Controls.Add(this.LblSeparator1);
            this.Controls.Add(this.TextBoxMinutes);
            this.Controls.Add(this.TextBoxSeconds);
            this.Controls.Add(this.TextBoxHours);
            this.Controls.Add(this.NumUpDown);
            this.Controls.Add(this.TextBoxDecimal);
            this.Controls.Add(this.PanelTimeText);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TimespanSelector";
            this.Size = new System.Drawing.Size(96, 22);
            ((System.ComponentModel.ISupportInitialize)(this.NumUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label LblDecimal;
        private System.Windows.Forms.Label LblSeparator2;
        private System.Windows.Forms.Label LblSeparator1;
        private System.Windows.Forms.TextBox TextBoxMinutes;
        private System.Windows.Forms.TextBox TextBoxSeconds;
        private System.Windows.Forms.TextBox TextBoxHours;
        private System.Windows.Forms.NumericUpDown NumUpDown;
        private System.Windows.Forms.TextBox TextBoxDecimal;
        private System.Windows.Forms.Panel PanelTimeText;
    }
}
