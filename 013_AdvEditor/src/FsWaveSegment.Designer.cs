namespace AdvEditor
{
    partial class FsWaveSegment
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // FsWaveSegment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.DoubleBuffered = true;
            this.Name = "FsWaveSegment";
            this.Size = new System.Drawing.Size(600, 45);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FsWaveSegment_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        public int m_nSegIndex;
        public int m_nTrackIndex;
        public int m_nPos;
        public int m_nPosEnd;
        public int m_nSlideIndex;
        System.Drawing.Bitmap m_bmpWave;
        public short[] m_Samples;
        public bool m_bDrag;
        public int m_nPreX;
        public int m_nPrePos;
        public int m_nPreLeft;
        public int m_nSrcPos;
        public int m_nSrcPosEnd;
        public int m_nVolPercent;
        private System.Windows.Forms.ToolTip toolTip1;
        bool m_bSelected = true;
        public string m_strSrcFile = "";
    }
}
