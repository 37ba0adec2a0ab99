/*
 * Draws a horizontal bar filled in proportion to a fraction from 0 to 1 and lets the mouse pick
 * that fraction. PosToValue turns an X coordinate into the fraction. Mouse movement only reports
 * it through MouseMoveChange. A left-button release stores it in value, which repaints, and raises
 * ValueChange only when the new value differs from the old one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SydeTo;

namespace AdvEditor
{
    public partial class FsAdvProgCtrl : UserControl
    {
        private float m_fValue = 0.4f;
        public event EventHandler ValueChange;
        public event EventHandler<ProgCtrlMouseMoveEventArgs> MouseMoveChange;

        public float value
        {
            get { return m_fValue; }
            set
            {
                // Only the upper end is limited: 1.3 is stored as 1, while lower values are kept
                // as given.
                m_fValue = Math.Min(1, value);
                this.Refresh();
            }
        }

        public FsAdvProgCtrl()
        {
            InitializeComponent();
        }

        Color m_clrForeColor = Color.FromArgb(128, 255, 128);
        Color m_clrBorderColor = Color.FromArgb(255, 128, 128);

        private void FsAdvProgCtrl_Paint(object sender, PaintEventArgs e)
        {
            // At full value the fill spans Width minus 3 pixels, which leaves room for the border
            // on both sides and for the marker line. At Width 667 and 0.4 this gives floor(664 ×
            // 0.4) = 265, so the marker line sits at x = 266.
            int nValueWidth = (int)Math.Floor((this.Width - 3) * m_fValue);
            if (nValueWidth > 0)
            {
                Brush br = new SolidBrush(m_clrForeColor);
                e.Graphics.FillRectangle(br, 1, 1, nValueWidth, this.Height - 2);
                br.Dispose();
            }

            e.Graphics.DrawLine(Pens.Black, 1 + nValueWidth, 1, 1 + nValueWidth, this.Height - 2);

            Pen p = new Pen(m_clrBorderColor);
            e.Graphics.DrawRectangle(p, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            p.Dispose();
        }

        private float PosToValue(int nX)
        {
            float fNewValue = 0;
            if (nX < 2)
            {
                fNewValue = 0;
            }
            else if (nX >= this.Width - 2)
            {
                fNewValue = 1;
            }
            else
            {
                // Inverse of the fill width in Paint: at Width 667, X = 333 gives 332 / 664 = 0.5.
                fNewValue = (nX - 1f) / (this.Width - 3);
            }
            return fNewValue;
        }

        private void FsAdvProgCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            float fNewValue = this.PosToValue(e.X);
            if(MouseMoveChange != null)
                MouseMoveChange(this, new ProgCtrlMouseMoveEventArgs(fNewValue));
        }

        private void FsAdvProgCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            float fNewValue = this.PosToValue(e.X);

            if (fNewValue != this.value)
            {
                value = fNewValue;
                if (null != ValueChange)
                {
                    ValueChange(this, new EventArgs());
                }
            }
        }

        private void FsAdvProgCtrl_Resize(object sender, EventArgs e)
        {
            this.Refresh();
        }
    }
}
