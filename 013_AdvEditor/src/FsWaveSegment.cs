/*
 * Shows one segment of audio samples as a gray waveform, framed by a border whose weight shows
 * whether it is selected, and holds the segment's start and end positions. DrawWave needs
 * m_Samples and m_nVolPercent set first. It renders into a cached bitmap, which is reused while
 * the control size is unchanged. Paint only copies that bitmap and draws the border.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AdvEditor
{
    public partial class FsWaveSegment : UserControl
    {
        public FsWaveSegment()
        {
            InitializeComponent();
        }

        public void DrawWave()
        {
            if (null == m_bmpWave || m_bmpWave.Width != this.Width || m_bmpWave.Height != this.Height)
            {
                m_bmpWave = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppArgb);
            }

            int nCenterY = this.Height / 2;
            int nTo = this.Width - 1;
            // Samples per pixel column: with 59900 samples and Width 600 the ratio is 59900 / 599
            // = 100, so column 5 reads sample 500.
            float fRatio = (float)m_Samples.Length / nTo;
            using (Graphics g = Graphics.FromImage(m_bmpWave))
            {
                g.Clear(Color.FromArgb(0));
                // 파형 그리기
                for (int x = 0; x < nTo; ++x)
                {
                    int nSampleIndex = (int)Math.Floor(x * fRatio);
                    // Half-height of the bar in pixels, scaled by the volume percent. It
                    // multiplies before the integer divisions so the result keeps its precision.
                    // At Height 45, 100% and sample 16384 this is 100 × 22 × 16384 / 32768 / 100 =
                    // 11.
                    int nSampleValue = m_nVolPercent * nCenterY * m_Samples[nSampleIndex] / 32768 / 100;

                    if (nSampleValue >= 0)
                    {
                        g.FillRectangle(Brushes.Gray, x, nCenterY - nSampleValue, 1, 2 * nSampleValue + 1);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.Gray, x, nCenterY + nSampleValue + 1, 1, 2 * (-nSampleValue) + 1);
                    }
                }
                g.DrawLine(Pens.Black, 0, nCenterY, this.Width, nCenterY);
                toolTip1.SetToolTip(this, m_strSrcFile + ", (" + m_nVolPercent.ToString() + "%)");
            }
            this.Invalidate();
        }

        private void FsWaveSegment_Paint(object sender, PaintEventArgs e)
        {
            if(null != m_bmpWave)
                e.Graphics.DrawImage(m_bmpWave, new Point(0, 0));

            int nThick = m_bSelected?3:1;
            Color clr = m_bSelected? Color.FromArgb(64, 64, 64) : Color.FromArgb(128, 128, 128);
            Pen p = new Pen(clr, nThick);
            e.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
        }

        public bool Selected
        {
            set
            {
                if (m_bSelected != value)
                {
                    m_bSelected = value;
                    this.Invalidate();
                }
            }
            get { return m_bSelected; }
        }

        public void SetPosBoth(int nNewPos)
        {
            // The remainder keeps the sign of nNewPos, so positive values round down (130 to 128)
            // and negative ones round toward zero (-70 to -64). The end moves by the same amount,
            // so a segment from 0 to 1000 moved to 130 becomes 128 to 1128.
            nNewPos = nNewPos - nNewPos % 64;
            m_nPosEnd = nNewPos + (m_nPosEnd - m_nPos);
            m_nPos = nNewPos;
        }

        public int pos
        {
            set
            {
                int value2 = value - value % 64;
                m_nPos = value2;
            }
            get { return m_nPos; }
        }

        public int posEnd
        {
            set
            {
                int value2 = value - value % 64;
                m_nPosEnd = value2;
            }
            get { return m_nPosEnd; }
        }

        public int Duration
        {
            get { return m_nPosEnd - m_nPos; }
        }
    }
}
