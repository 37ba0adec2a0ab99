using System;
using System.Diagnostics;

namespace SydeTo
{
    partial class frmExecCmd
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
            this.tmrExec = new System.Windows.Forms.Timer(this.components);
            this.tmrCheckExec = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrExec
            // 
            this.tmrExec.Tick += new System.EventHandler(this.tmrExec_Tick);
            // 
            // tmrCheckExec
            // 
            this.tmrCheckExec.Tick += new System.EventHandler(this.tmrCheckExec_Tick);
            // 
            // frmExecCmd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(1, 0);
            this.Name = "frmExecCmd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmExecCmd";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.frmExecCmd_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer tmrExec;
        private System.Windows.Forms.Timer tmrCheckExec;
        private string _execFile;
        private string _param;

        private bool m_bCancelExec = false;

        private IntPtr m_hExecMainWindowHandle = IntPtr.Zero;
        WinApi.EnumWindowsProc m_procEnumWindow = null;

        PROCESS_INFORMATION m_pInfo = new PROCESS_INFORMATION();
        Process _exeProcess = null;
    }
}
