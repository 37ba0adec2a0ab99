using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SydeTo
{
	/// <summary>
	/// Summary description for frmStatus.
	/// </summary>
	public class frmStatus : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panelBg;
		private System.Windows.Forms.Label lStatus;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panelBg = new System.Windows.Forms.Panel();
			this.lStatus = new System.Windows.Forms.Label();
			this.panelBg.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBg
			// 
			this.panelBg.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.panelBg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelBg.Controls.Add(this.lStatus);
			this.panelBg.Location = new System.Drawing.Point(0, 0);
			this.panelBg.Name = "panelBg";
			this.panelBg.Size = new System.Drawing.Size(393, 49);
			this.panelBg.TabIndex = 0;
			// 
			// lStatus
			// 
			this.lStatus.Font = new System.Drawing.Font("Microsoft JhengHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.lStatus.Location = new System.Drawing.Point(1, 15);
			this.lStatus.Name = "lStatus";
			this.lStatus.Size = new System.Drawing.Size(389, 17);
			this.lStatus.TabIndex = 0;
			this.lStatus.Text = "Initializing Project";
			this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(393, 49);
			this.Controls.Add(this.panelBg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmStatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmStatus";
			this.panelBg.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		public frmStatus(string statusText)
		{
			InitializeComponent();

			// Reading Handle creates the window here. WS_EX_LAYERED is ORed onto the existing
			// extended styles; alpha 255 keeps it fully opaque, lower values fade the whole form.
			WinApi.SetWindowLong (this.Handle, WinApi.GWL_EXSTYLE, WinApi.WS_EX_LAYERED | WinApi.GetWindowLong (this.Handle, WinApi.GWL_EXSTYLE));
			WinApi.SetLayeredWindowAttributes (this.Handle, 0, 255, WinApi.LWA_ALPHA);

			lStatus.Text = statusText;
		}
	}
}
