using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
	/// <summary>
	/// Summary description for PercentNumericUpDown.
	/// </summary>
	public class PercentNumericUpDown : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set while one control writes to the other, so the change event this raises returns at
		/// once instead of writing back.
		/// </summary>
		private bool m_bChangingVol = false;
		private System.Windows.Forms.Panel PanelText;
		private System.Windows.Forms.TextBox txtVolPct;
		private System.Windows.Forms.NumericUpDown VolUpDown;
		private System.Windows.Forms.Label lPercent;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PercentNumericUpDown()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		private void VolUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			if ( m_bChangingVol )
				return;

			m_bChangingVol = true;
			txtVolPct.Text = VolUpDown.Value.ToString();
			m_bChangingVol = false;
		}

		private void txtVolPct_TextChanged(object sender, System.EventArgs e)
		{
			if ( m_bChangingVol )
				return;

			// An empty box is left alone while typing; Leave refills it from the spin value.
			if (txtVolPct.Text == "")
				return;

			m_bChangingVol = true;
			// Input is digits only, at most four, with shortcuts off, so typed text parses to
			// 0..9999, the spin range.
			VolUpDown.Value = (decimal)Convert.ToInt32(txtVolPct.Text);
			m_bChangingVol = false;
		}
		
		public void SetVolume(int nValue)
		{
			// Outside 0..9999 NumericUpDown throws; ValueChanged then updates the text.
			VolUpDown.Value = nValue;
		}

		public int GetVolume()
		{
			return Convert.ToInt32(VolUpDown.Value);
		}

		private void txtVolPct_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					// Arrow keys step by the Increment of 25, e.g. 100 becomes 125.
					VolUpDown.UpButton();
					break;
				case Keys.Down:
					VolUpDown.DownButton();
					break;
				case Keys.Right:
					break;
			}
		}

		private void txtVolPct_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (('0'<=e.KeyChar && e.KeyChar<='9') || Char.IsControl(e.KeyChar))
				e.Handled = false;
			else
				e.Handled = true;
		}

		private void txtVolPct_Leave(object sender, System.EventArgs e)
		{
			if (txtVolPct.Text == "")
			{
				m_bChangingVol = true;
				txtVolPct.Text = VolUpDown.Value.ToString();
				m_bChangingVol = false;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PanelText = new System.Windows.Forms.Panel();
			this.lPercent = new System.Windows.Forms.Label();
			this.txtVolPct = new System.Windows.Forms.TextBox();
			this.VolUpDown = new System.Windows.Forms.NumericUpDown();
			this.PanelText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.VolUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelText
			// 
			this.PanelText.BackColor = System.Drawing.Color.White;
			this.PanelText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelText.Controls.Add(this.lPercent);
			this.PanelText.Controls.Add(this.txtVolPct);
			this.PanelText.Location = new System.Drawing.Point(0, 0);
			this.PanelText.Name = "PanelText";
			this.PanelText.Size = new System.Drawing.Size(65, 25);
			this.PanelText.TabIndex = 0;
			// 
			// lPercent
			// 
			this.lPercent.AutoSize = true;
			this.lPercent.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.lPercent.Location = new System.Drawing.Point(42, 3);
			this.lPercent.Name = "lPercent";
			this.lPercent.Size = new System.Drawing.Size(17, 13);
			this.lPercent.TabIndex = 1;
			this.lPercent.Text = "%";
			// 
			// txtVolPct
			// 
			this.txtVolPct.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtVolPct.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.txtVolPct.Location = new System.Drawing.Point(0, 3);
			this.txtVolPct.MaxLength = 4;
			this.txtVolPct.Name = "txtVolPct";
			this.txtVolPct.ShortcutsEnabled = false;
			this.txtVolPct.Size = new System.Drawing.Size(42, 16);
			this.txtVolPct.TabIndex = 0;
			this.txtVolPct.Text = "100";
			this.txtVolPct.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtVolPct.TextChanged += new System.EventHandler(this.txtVolPct_TextChanged);
			this.txtVolPct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtVolPct_KeyDown);
			this.txtVolPct.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVolPct_KeyPress);
			this.txtVolPct.Leave += new System.EventHandler(this.txtVolPct_Leave);
			// 
			// VolUpDown
			// 
			this.VolUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            0});
			this.VolUpDown.Location = new System.Drawing.Point(66, 1);
			this.VolUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.VolUpDown.Name = "VolUpDown";
			this.VolUpDown.Size = new System.Drawing.Size(18, 22);
			this.VolUpDown.TabIndex = 1;
			this.VolUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.VolUpDown.ValueChanged += new System.EventHandler(this.VolUpDown_ValueChanged);
			// 
			// PercentNumericUpDown
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.VolUpDown);
			this.Controls.Add(this.PanelText);
			this.Name = "PercentNumericUpDown";
			this.Size = new System.Drawing.Size(84, 25);
			this.PanelText.ResumeLayout(false);
			this.PanelText.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.VolUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
