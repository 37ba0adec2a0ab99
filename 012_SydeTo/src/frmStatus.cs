/*
 * Borderless, centered window kept out of the taskbar, showing one status line passed to its
 * constructor. The constructor turns it into a layered window with a constant alpha of 255, which
 * is fully opaque.
 */
using System.ComponentModel;

using System.Drawing;

using System.Drawing.Imaging;





namespace SydeTo

{
    public class frmStatus : System.Windows.Forms.Form

    {

		System.ComponentModel.IContainer components;

        System.Windows.Forms.Panel panelBg;

		System.Windows.Forms.Label lStatus;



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

			this.panelBg = new System.Windows.Forms.Panel();

			this.lStatus = new System.Windows.Forms.Label();

			this.panelBg.SuspendLayout();

			this.SuspendLayout();

			// 

			// panelBg

			// 

			this.panelBg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));

			this.panelBg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			this.panelBg.Controls.Add(this.lStatus);

			this.panelBg.Location = new System.Drawing.Point(0, 0);

			this.panelBg.Name = "panelBg";

			this.panelBg.Size = new System.Drawing.Size(393, 49);

			this.panelBg.TabIndex = 0;

			// 

			// lStatus

			// 

			this.lStatus.Font = new System.Drawing.Font("Microsoft JhengHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));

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

        public frmStatus(string statusText)

        {

            InitializeComponent();

            // ORs WS_EX_LAYERED into the existing extended style so the other style bits are kept.
            // SetLayeredWindowAttributes requires that bit to be set.
            WinApi.SetWindowLong(Handle, -20 /*GWL_EXSTYLE*/,

                WinApi.GetWindowLong(Handle, -20 /*GWL_EXSTYLE*/) | 0x80000 /*WS_EX_LAYERED*/);

            WinApi.SetLayeredWindowAttributes(Handle, 0, 255, 2 /*LWA_ALPHA*/);

            lStatus.Text = statusText;

        }

    }





}
