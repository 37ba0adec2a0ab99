/*
 * Shows a borderless black window that Windows draws semi-transparent and keeps above other
 * windows. The constructor turns on layering and sets the opacity, and each visibility change sets
 * the topmost order again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
    public class frmMask : Form
    {
        private System.ComponentModel.IContainer components;

        public frmMask()
        {
            InitializeComponent();

            // WS_EX_LAYERED is OR-ed into the existing extended style so the other bits stay;
            // SetLayeredWindowAttributes takes effect only on a layered window.
            WinApi.SetWindowLong(this.Handle,
                WinApi.GWL_EXSTYLE,
                WinApi.WS_EX_LAYERED | WinApi.GetWindowLong(this.Handle, WinApi.GWL_EXSTYLE));

            // With only LWA_ALPHA the colour key 0 is ignored, and 150 of 255 gives about 59%
            // opacity.
            WinApi.SetLayeredWindowAttributes(this.Handle, 0, 150, WinApi.LWA_ALPHA);
        }

        private void frmMask_VisibleChanged(object sender, EventArgs e)
        {
            // A handle of -1 is HWND_TOPMOST; SWP_NOSIZE and SWP_NOMOVE make SetWindowPos ignore
            // the zero coordinates and change only the z-order.
            IntPtr hWnd = new IntPtr(-1);
            const uint nFlags = WinApi.SWP_NOSIZE | WinApi.SWP_NOMOVE;
            WinApi.SetWindowPos(Handle, hWnd, 0, 0, 0, 0, nFlags);
        }

        #region Windows Form Designer generated 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMask";
            this.ShowInTaskbar = false;
            this.Text = "frmMask";
            this.VisibleChanged += new System.EventHandler(this.frmMask_VisibleChanged);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
