/*
 * Shows a captured screen bitmap on a borderless, topmost, maximized form so the user can drag out
 * a rectangle on it, with a magnifier panel following the cursor. Mouse move updates the shared
 * cursor fields and repaints. A left press records the start point and enters selection mode. A
 * release that differs from the start on both axes closes with OK, after which GetResultRect gives
 * the chosen rectangle. A right press or the cancel button closes with Cancel. The system pointer
 * is hidden while the form is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace BasicUtility
{
    public partial class FrmPicPick : Form
    {
        const int ROUNDED_RADIUS = 5;
        /// <summary>
        /// The magnifier samples a 40x40 pixel square around the cursor and draws it five times
        /// larger, as a 200x200 area.
        /// </summary>
        const int ZOOM_SIZE = 40;
        const int ZOOM_RATIO = 5;
        const int ZOOM_DISPLAY_X_OFFSET = 10;
        const int ZOOM_DISPLAY_Y_OFFSET = 10;
        const int CAPTION_HEIGHT = 18;
        const int PROMOTE_AREA_HEIGHT = 18;
        private int m_nStartX;
        private int m_nStartY;
        private bool m_bSelecting;
        protected int m_nCursorX;
        protected int m_nCursorY;
        protected Bitmap m_bmpScreen;
        /// <summary>
        /// Top-left corner of the magnifier panel. It only ever sits at the (10,10) offset or at
        /// the form's bottom-right corner, and an X equal to the offset is how DrawZoomImg tells
        /// which.
        /// </summary>
        private Point m_ptZoomDisplay;
        /// <summary>
        /// Size of the slide canvas; when it is smaller than the screen bitmap, its bounds are
        /// outlined in red.
        /// </summary>
        private int m_nSlideCanvasWidth;
        private int m_nSlideCanvasHeight;

        /// <summary>
        /// With bRegion false, the cancel button is not added and none of the paint, press or
        /// release handlers are attached, leaving only the designer's mouse-move and closed
        /// handlers. In that case this class draws nothing of its own and never records a
        /// selection.
        /// </summary>
        public FrmPicPick(Bitmap bmpScreen, int nSlideCanvasWidth, int nSlideCanvasHeight, bool bRegion = true)
        {
            InitializeComponent();
            if (bRegion)
            {
                this.Controls.Add(this.CancelBtn);
                this.CancelButton = this.CancelBtn;
                this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmPicPick_Paint);
                this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmPicPick_MouseDown);
                this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmPicPick_MouseUp);
            }
            m_nStartX = 0;
            m_nStartY = 0;
            m_nCursorX = 0;
            m_nCursorY = 0;
            m_bSelecting = false;
            m_bmpScreen = bmpScreen;
            m_ptZoomDisplay = new Point(ZOOM_DISPLAY_X_OFFSET, ZOOM_DISPLAY_Y_OFFSET);
            m_nSlideCanvasWidth = nSlideCanvasWidth;
            m_nSlideCanvasHeight = nSlideCanvasHeight;
            // The pointer stays hidden while the drawn crosshair stands in for it; a left or right
            // press and the closed handler call Cursor.Show.
            Cursor.Hide();
        }

        /// <summary>
        /// Builds the rectangle between the start and current points with both end pixels included.
        /// Start (10,20) and cursor (5,30) give X 5, Y 20, width 6 and height 11. The method is
        /// virtual, so a derived form may override it.
        /// </summary>
        public virtual Rectangle GetResultRect()
        {
            Rectangle rc = new Rectangle();
            rc.X = Math.Min(m_nCursorX, m_nStartX);
            rc.Y = Math.Min(m_nCursorY, m_nStartY);
            rc.Width = Math.Abs(m_nCursorX - m_nStartX) + 1;
            rc.Height = Math.Abs(m_nCursorY - m_nStartY) + 1;
            return rc;
        }

        private void FrmPicPick_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(m_bmpScreen, new Point(0, 0));
            // The red frame is drawn only when the slide canvas is smaller than the captured
            // screen in width or height.
            if (m_nSlideCanvasWidth < m_bmpScreen.Width || m_nSlideCanvasHeight < m_bmpScreen.Height)
            {
                Rectangle rect = new Rectangle(0, 0, m_nSlideCanvasWidth, m_nSlideCanvasHeight);
                using (Pen p = new Pen(Color.Red, 4))
                {
                    // The stroke is centred on the outline, so inflating by half the 4-pixel pen
                    // width puts it around the canvas edge rather than over the canvas itself.
                    rect.Inflate((int)p.Width / 2, (int)p.Width / 2);
                    e.Graphics.DrawRectangle(p, rect);
                }
            }
            // While dragging, the selection outline and a width x height label are drawn;
            // otherwise full-length horizontal and vertical lines cross at the cursor.
            if (m_bSelecting)
            {
                using (Pen p = new Pen(Color.Black))
                {
                    Rectangle rc = GetResultRect();
                    e.Graphics.DrawRectangle(p, rc);
                    using (Font f = new Font(SystemFonts.DefaultFont.FontFamily.Name, 10))
                    {
                        string str = rc.Width.ToString() + " x " + rc.Height.ToString();
                        SizeF szF = e.Graphics.MeasureString(str, f);
                        // The label starts 10 pixels below and right of the cursor, and it is
                        // measured so the white backing box exactly fits the text.
                        PointF pF = new PointF(m_nCursorX + ZOOM_DISPLAY_X_OFFSET, m_nCursorY + ZOOM_DISPLAY_Y_OFFSET);
                        //若超出則window size改為最左上
                        if (pF.X + szF.Width > m_bmpScreen.Width || pF.Y + szF.Height > m_bmpScreen.Height)
                        {
                            pF.X = m_nCursorX - ZOOM_DISPLAY_X_OFFSET - szF.Width;
                            pF.Y = m_nCursorY - ZOOM_DISPLAY_X_OFFSET - szF.Height;
                        }
                        using (Brush b = new SolidBrush(Color.White))
                        {
                            e.Graphics.FillRectangle(b, pF.X, pF.Y, szF.Width, szF.Height);
                        }
                        using (Brush b = new SolidBrush(Color.Black))
                        {
                            e.Graphics.DrawString(str, f, b, pF);
                        }
                    }
                }
            }
            else
            {
                using (Pen p = new Pen(Color.FromArgb(0x29, 0x39, 0x55)))
                {
                    e.Graphics.DrawLine(p, m_nCursorX, 0, m_nCursorX, m_bmpScreen.Height);
                    e.Graphics.DrawLine(p, 0, m_nCursorY, m_bmpScreen.Width, m_nCursorY);
                }
            }
            // The magnifier is drawn last, so it lies above the selection, label and crosshair.
            DrawZoomImg(e, Lang.GetResource(Name, "PromoteInfo"));
        }

        /// <summary>
        /// Renders the magnifier into an off-screen bitmap, then copies it to the form. The panel
        /// is a translucent rounded box, 210x246 (200 plus 10 wide, 200 plus 46 tall), holding a
        /// caption, the enlarged area at (5,23) and strPromoteInfo at y 228. bCrossHair chooses
        /// between a full cross and a right-angle marker. rcFixedRegion counts only when bCrossHair
        /// is false, as an area the panel is moved away from.
        /// </summary>
        protected void DrawZoomImg(PaintEventArgs e, string strPromoteInfo, bool bCrossHair = true, Rectangle rcFixedRegion = new Rectangle())
        {
            using (Bitmap m_bmpZoomArea = new Bitmap(ZOOM_SIZE * ZOOM_RATIO + 10, ZOOM_SIZE * ZOOM_RATIO + 46))
            {
                using (Graphics g = Graphics.FromImage(m_bmpZoomArea))
                {
                    //設background
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    GraphicsPath gf = new GraphicsPath();
                    gf.StartFigure();
                    // Four quarter arcs of radius 5, one per corner, are joined by CloseFigure
                    // into the rounded outline, which is filled black at alpha 200.
                    gf.AddArc(0, 0, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 180, 90);
                    gf.AddArc(m_bmpZoomArea.Width - ROUNDED_RADIUS * 2, 0, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 270, 90);
                    gf.AddArc(m_bmpZoomArea.Width - ROUNDED_RADIUS * 2, m_bmpZoomArea.Height - ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 0, 90);
                    gf.AddArc(0, m_bmpZoomArea.Height - ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, ROUNDED_RADIUS * 2, 90, 90);
                    gf.CloseFigure();
                    using (Brush b = new SolidBrush(Color.FromArgb(200, 0, 0, 0)))
                    {
                        g.FillPath(b, gf);
                    }

                    //設caption
                    using (Brush b = new SolidBrush(Color.White))
                    using (Font f = new Font(SystemFonts.CaptionFont.FontFamily.Name, 8, FontStyle.Bold))
                    {
                        string str = Lang.GetResource(Name, "ZoomCaption");
                        g.DrawString(str, f, b, new PointF(5, 5));
                    }

                    //放大部分
                    Rectangle rcRect = new Rectangle(m_nCursorX - ZOOM_SIZE / 2, m_nCursorY - ZOOM_SIZE / 2, ZOOM_SIZE, ZOOM_SIZE);
                    // Sampling into its own 40x40 bitmap first lets the marker lines be drawn one
                    // pixel wide before the whole square is scaled up with them.
                    using (Bitmap bmp = new Bitmap(rcRect.Width, rcRect.Height))
                    using (Graphics gr = Graphics.FromImage(bmp))
                    using (Pen p = new Pen(Color.Red))
                    {
                        Rectangle rcDest = new Rectangle(0, 0, rcRect.Width, rcRect.Height);
                        gr.DrawImage(m_bmpScreen, rcDest, rcRect, GraphicsUnit.Pixel);
                        if (bCrossHair)
                        {
                            // The four segments leave out the centre pixel (20,20), so the pixel
                            // under the cursor stays visible in the enlarged view.
                            gr.DrawLine(p, ZOOM_SIZE / 2, 0, ZOOM_SIZE / 2, ZOOM_SIZE / 2 - 1);
                            gr.DrawLine(p, ZOOM_SIZE / 2, ZOOM_SIZE / 2 + 1, ZOOM_SIZE / 2, ZOOM_SIZE);
                            gr.DrawLine(p, 0, ZOOM_SIZE / 2, ZOOM_SIZE / 2 - 1, ZOOM_SIZE / 2);
                            gr.DrawLine(p, ZOOM_SIZE / 2 + 1, ZOOM_SIZE / 2, ZOOM_SIZE, ZOOM_SIZE / 2);
                        }
                        else
                        {
                            // Without the crosshair, only a right-angle marker is drawn, running
                            // down and right from the centre.
                            gr.DrawLine(p, ZOOM_SIZE / 2, ZOOM_SIZE / 2, ZOOM_SIZE / 2, ZOOM_SIZE);
                            gr.DrawLine(p, ZOOM_SIZE / 2 + 1, ZOOM_SIZE / 2, ZOOM_SIZE, ZOOM_SIZE / 2);
                        }

                        // Nearest-neighbour scaling keeps each sampled pixel as a sharp 5x5 block
                        // instead of blending neighbours.
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        Rectangle rcZoom = new Rectangle(5, 23, ZOOM_SIZE * ZOOM_RATIO, ZOOM_SIZE * ZOOM_RATIO);
                        g.DrawImage(bmp, rcZoom, rcDest, GraphicsUnit.Pixel);
                    }
                    using (Brush b = new SolidBrush(Color.White))
                    using (Font f = new Font(SystemFonts.DefaultFont.FontFamily.Name, 8))
                    {
                        g.DrawString(strPromoteInfo, f, b, new PointF(5, 23 + ZOOM_SIZE * ZOOM_RATIO + 5));
                    }
                }
                // First placement pass. From the top-left spot, the panel jumps to the
                // bottom-right corner when the cursor is within its extent from the form origin,
                // with x below 220 and y below 256. From the bottom-right spot, it returns when
                // the cursor moves to the lower right of the panel's corner.
                if (m_ptZoomDisplay.X == ZOOM_DISPLAY_X_OFFSET)
                {
                    if (m_nCursorX < m_ptZoomDisplay.X + m_bmpZoomArea.Width && m_nCursorY < m_ptZoomDisplay.Y + m_bmpZoomArea.Height)
                    {
                        m_ptZoomDisplay.X = this.Size.Width - ZOOM_DISPLAY_X_OFFSET - m_bmpZoomArea.Width;
                        m_ptZoomDisplay.Y = this.Size.Height - ZOOM_DISPLAY_Y_OFFSET - m_bmpZoomArea.Height;
                    }
                }
                else
                {
                    if (m_nCursorX >= m_ptZoomDisplay.X
                        && m_nCursorY >= m_ptZoomDisplay.Y)
                    {
                        m_ptZoomDisplay.X = ZOOM_DISPLAY_X_OFFSET;
                        m_ptZoomDisplay.Y = ZOOM_DISPLAY_Y_OFFSET;
                    }
                }
                // Second pass: if the panel would still cover the cursor, or in marker mode it
                // overlaps rcFixedRegion, it flips to the other position once more.
                Rectangle rect = new Rectangle(m_ptZoomDisplay, m_bmpZoomArea.Size);
                if (rect.Contains(m_nCursorX, m_nCursorY) || (!bCrossHair && rect.IntersectsWith(rcFixedRegion)))
                {
                    if (m_ptZoomDisplay.X == ZOOM_DISPLAY_X_OFFSET)
                    {
                        m_ptZoomDisplay.X = this.Size.Width - ZOOM_DISPLAY_X_OFFSET - m_bmpZoomArea.Width;
                        m_ptZoomDisplay.Y = this.Size.Height - ZOOM_DISPLAY_Y_OFFSET - m_bmpZoomArea.Height;
                    }
                    else
                    {
                        m_ptZoomDisplay.X = ZOOM_DISPLAY_X_OFFSET;
                        m_ptZoomDisplay.Y = ZOOM_DISPLAY_Y_OFFSET;
                    }
                }
                e.Graphics.DrawImage(m_bmpZoomArea, m_ptZoomDisplay);
            }
        }

        /// <summary>
        /// A right press cancels at once; a left press starts a selection at the press point; other
        /// buttons do nothing.
        /// </summary>
        private void FrmPicPick_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Cursor.Show();
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
            }
            else if (e.Button == MouseButtons.Left)
            {
                Cursor.Show();
                m_nStartX = e.X;
                m_nStartY = e.Y;
                m_bSelecting = true;
                this.Invalidate();
            }
        }

        private void FrmPicPick_MouseMove(object sender, MouseEventArgs e)
        {
            m_nCursorX = e.X;
            m_nCursorY = e.Y;
            this.Invalidate();
        }

        private void FrmPicPick_MouseUp(object sender, MouseEventArgs e)
        {
            // The selection is accepted only when the release point differs from the start on both
            // axes. A click, or a purely horizontal or vertical drag, ends selection mode and
            // leaves the form open for another try.
            if (m_bSelecting)
            {
                m_bSelecting = false;
                m_nCursorX = e.X;
                m_nCursorY = e.Y;
                if (m_nCursorX != m_nStartX && m_nCursorY != m_nStartY)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Restores the pointer however the form closes, including through the cancel button or
        /// Escape, which never pass through the mouse handlers.
        /// </summary>
        private void FrmPicPick_FormClosed(object sender, FormClosedEventArgs e)
        {
            Cursor.Show();
        }
    }

    /// <summary>
    /// Bit flags for rectangle corners, starting at bit 1, so the single corners are 2, 4, 8 and 16
    /// and All is 30. Each compass side combines the two corners on that side.
    /// </summary>
    internal enum Corners
    {
        None = 0,
        NorthWest = 1 << 1,
        NorthEast = 1 << 2,
        SouthEast = 1 << 3,
        SouthWest = 1 << 4,

        All = NorthWest | NorthEast | SouthEast | SouthWest,
        North = NorthEast | NorthWest,
        South = SouthEast | SouthWest,
        East = NorthEast | SouthEast,
        West = NorthWest | SouthWest
    }
}
