namespace AdvEditor
{
    partial class FsAdvProgCtrl
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FsAdvProgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "FsAdvProgCtrl";
            this.Size = new System.Drawing.Size(667, 67);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FsAdvProgCtrl_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FsAdvProgCtrl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FsAdvProgCtrl_MouseUp);
            this.Resize += new System.EventHandler(this.FsAdvProgCtrl_Resize);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
