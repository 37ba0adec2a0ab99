/*
 * Shows a borderless, topmost form that covers the whole recording monitor and is clipped by a
 * window region to a thin frame around a capture rectangle, with a move icon and an exit icon. The
 * outer frame rectangle is kept in fields relative to the monitor's top-left corner, and every
 * path that changes it (load, drag, the public setters, a monitor change) clamps it to size limits
 * and the screen, keeps the inner size a multiple of 4, and then calls SetUI to place the handles
 * and rebuild the region. The Rec* properties turn that frame into absolute inner coordinates,
 * which FormClosing saves to the registry and Load reads back. An open frmAreaSetting window is
 * told after each change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SydeTo;

namespace DalvoTro
{
    public class frmRecRgn : Form
    {
        /// <summary>
        /// Thickness in pixels of the visible frame; the inner capture rectangle is the outer
        /// rectangle shrunk by this amount on every side.
        /// </summary>
        private const int OUTLINE_PIXEL = 3;
        /// <summary>
        /// Outer size limits are an inner size that is a multiple of 4 plus two outlines: 262 outer
        /// is 256 inner, and the maximum widths are 4096 by 2560 inner.
        /// </summary>
        private const int MIN_OUT_WIDTH = 64 * 4 + 6;
        private const int MIN_OUT_HEIGHT = 64 * 4 + 6;
        private const int MAX_OUT_WIDTH = 1024 * 4 + 6;
        private const int MAX_OUT_HEIGHT = 640 * 4 + 6;
        /// <summary>
        /// Default outer size 646 by 366, which is an inner 640 by 360.
        /// </summary>
        private const int DEFAULT_OUT_WIDTH = 160 * 4 + 6;
        private const int DEFAULT_OUT_HEIGHT = 91 * 4 + 2;

        private IContainer components = null;
        private Label lNW;
        private Label lW;
        private Label lSW;
        private Label lS;
        private Label lSE;
        private Label lE;
        private Label lNE;
        private Label lN;
        private Label lMove;
        private Label lExit;

        /// <summary>
        /// Monitor handle seen at the first activation, compared later to spot a switch to another
        /// monitor.
        /// </summary>
        private IntPtr m_hPreMonitorHandle = IntPtr.Zero;

        /// <summary>
        /// GDI region handles; m_hRgn is set to zero once it has been handed to the window, and the
        /// others are freed by ClearRgn.
        /// </summary>
        private IntPtr m_hRgn = IntPtr.Zero;
        private IntPtr m_hCutOutRgn = IntPtr.Zero;
        private IntPtr m_hMoveRgn = IntPtr.Zero;
        private IntPtr m_hExitRgn = IntPtr.Zero;

        /// <summary>
        /// True between a mouse-down and mouse-up on a handle while not in recording mode.
        /// </summary>
        private bool m_bDragRgn;
        /// <summary>
        /// Cursor position at drag start; only differences from it are used.
        /// </summary>
        private int m_nPreX;
        private int m_nPreY;
        /// <summary>
        /// In recording mode the frame cannot be dragged and the move and exit icons are cut out of
        /// the region.
        /// </summary>
        private bool m_bRecMode;

        /// <summary>
        /// Outer frame rectangle, outline included, relative to the monitor's top-left corner; left
        /// and top may be as low as -OUTLINE_PIXEL so the outline can sit just off the screen edge.
        /// </summary>
        private int m_nOutLeft;
        private int m_nOutTop;
        private int m_nOutWidth;
        private int m_nOutHeight;

        /// <summary>
        /// Snapshot of the outer rectangle taken at drag start, so each mouse move is computed from
        /// the start and not added up step by step.
        /// </summary>
        private int m_nPreWidth;
        private int m_nPreHeight;
        private int m_nPreLeft;
        private int m_nPreTop;
        /// <summary>
        /// Last monitor size seen on activation; both zero means no activation has happened yet.
        /// </summary>
        private int m_nPreScrnWidth;
        private int m_nPreScrnHeight;

        /// <summary>
        /// Set in Load and cleared in FormClosing, so other windows can reach the open instance.
        /// </summary>
        public static frmRecRgn Current = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the eight red edge and corner handles plus the move and exit icons; all handles
        /// and the move icon share one set of mouse handlers, the exit icon has only Click, and the
        /// form's Activated event runs frmRecRgn_Enter. The positions given here are replaced by
        /// SetUI once the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.lNW = new Label();
            this.lW = new Label();
            this.lSW = new Label();
            this.lS = new Label();
            this.lSE = new Label();
            this.lE = new Label();
            this.lNE = new Label();
            this.lN = new Label();
            this.lMove = new Label();
            this.lExit = new Label();
            this.SuspendLayout();
            // 
            // lNW
            // 
            this.lNW.BackColor = Color.Red;
            this.lNW.Cursor = Cursors.SizeNWSE;
            this.lNW.Location = new Point(0, 0);
            this.lNW.Name = "lNW";
            this.lNW.Size = new Size(17, 17);
            this.lNW.TabIndex = 0;
            this.lNW.Enter += new EventHandler(this.lOutline_Enter);
            this.lNW.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lNW.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lNW.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lW
            // 
            this.lW.BackColor = Color.Red;
            this.lW.Cursor = Cursors.SizeWE;
            this.lW.Location = new Point(0, 39);
            this.lW.Name = "lW";
            this.lW.Size = new Size(9, 189);
            this.lW.TabIndex = 1;
            this.lW.Enter += new EventHandler(this.lOutline_Enter);
            this.lW.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lW.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lW.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lSW
            // 
            this.lSW.BackColor = Color.Red;
            this.lSW.Cursor = Cursors.SizeNESW;
            this.lSW.Location = new Point(0, 245);
            this.lSW.Name = "lSW";
            this.lSW.Size = new Size(17, 17);
            this.lSW.TabIndex = 2;
            this.lSW.Enter += new EventHandler(this.lOutline_Enter);
            this.lSW.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lSW.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lSW.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lS
            // 
            this.lS.BackColor = Color.Red;
            this.lS.Cursor = Cursors.SizeNS;
            this.lS.Location = new Point(37, 253);
            this.lS.Name = "lS";
            this.lS.Size = new Size(203, 9);
            this.lS.TabIndex = 3;
            this.lS.Enter += new EventHandler(this.lOutline_Enter);
            this.lS.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lS.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lS.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lSE
            // 
            this.lSE.BackColor = Color.Red;
            this.lSE.Cursor = Cursors.SizeNWSE;
            this.lSE.Location = new Point(267, 245);
            this.lSE.Name = "lSE";
            this.lSE.Size = new Size(17, 17);
            this.lSE.TabIndex = 4;
            this.lSE.Enter += new EventHandler(this.lOutline_Enter);
            this.lSE.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lSE.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lSE.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lE
            // 
            this.lE.BackColor = Color.Red;
            this.lE.Cursor = Cursors.SizeWE;
            this.lE.Location = new Point(273, 39);
            this.lE.Name = "lE";
            this.lE.Size = new Size(9, 189);
            this.lE.TabIndex = 5;
            this.lE.Enter += new EventHandler(this.lOutline_Enter);
            this.lE.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lE.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lE.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lNE
            // 
            this.lNE.BackColor = Color.Red;
            this.lNE.Cursor = Cursors.SizeNESW;
            this.lNE.Location = new Point(267, 0);
            this.lNE.Name = "lNE";
            this.lNE.Size = new Size(17, 17);
            this.lNE.TabIndex = 6;
            this.lNE.Enter += new EventHandler(this.lOutline_Enter);
            this.lNE.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lNE.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lNE.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lN
            // 
            this.lN.BackColor = Color.Red;
            this.lN.Cursor = Cursors.SizeNS;
            this.lN.Location = new Point(37, 0);
            this.lN.Name = "lN";
            this.lN.Size = new Size(203, 9);
            this.lN.TabIndex = 7;
            this.lN.Enter += new EventHandler(this.lOutline_Enter);
            this.lN.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lN.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lN.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lMove
            // 
            this.lMove.Cursor = Cursors.SizeAll;
            this.lMove.Image = DalvoTro.Properties.Resources.rgnMove;
            this.lMove.Location = new Point(37, 28);
            this.lMove.Name = "lMove";
            this.lMove.Size = new Size(20, 20);
            this.lMove.TabIndex = 8;
            this.lMove.Enter += new EventHandler(this.lOutline_Enter);
            this.lMove.MouseDown += new MouseEventHandler(this.lOutline_MouseDown);
            this.lMove.MouseMove += new MouseEventHandler(this.lOutline_MouseMove);
            this.lMove.MouseUp += new MouseEventHandler(this.lOutline_MouseUp);
            // 
            // lExit
            // 
            this.lExit.Image = DalvoTro.Properties.Resources.rgnExit;
            this.lExit.Location = new Point(241, 28);
            this.lExit.Name = "lExit";
            this.lExit.Size = new Size(20, 20);
            this.lExit.TabIndex = 9;
            this.lExit.Click += new EventHandler(this.lExit_Click);
            // 
            // frmRecRgn
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(284, 262);
            this.Controls.Add(this.lExit);
            this.Controls.Add(this.lMove);
            this.Controls.Add(this.lN);
            this.Controls.Add(this.lNE);
            this.Controls.Add(this.lE);
            this.Controls.Add(this.lSE);
            this.Controls.Add(this.lS);
            this.Controls.Add(this.lSW);
            this.Controls.Add(this.lW);
            this.Controls.Add(this.lNW);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmRecRgn";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "frmRecRgn";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.frmRecRgn_FormClosing);
            this.Load += new EventHandler(this.frmRecRgn_Load);
            this.Activated += new EventHandler(this.frmRecRgn_Enter);
            this.ResumeLayout(false);
        }

        #region UI

        public frmRecRgn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Window mode behaves exactly like recording mode.
        /// </summary>
        public void EnterWndMode()
        {
            EnterRecMode();
        }

        public void LeaveWndMode()
        {
            LeaveRecMode();
        }

        public void EnterRecMode()
        {
            // Default cursors hide the resize hints, since MouseDown ignores drags while
            // m_bRecMode is set.
            lNW.Cursor = Cursors.Default;
            lW.Cursor = Cursors.Default;
            lSW.Cursor = Cursors.Default;
            lS.Cursor = Cursors.Default;
            lSE.Cursor = Cursors.Default;
            lE.Cursor = Cursors.Default;
            lNE.Cursor = Cursors.Default;
            lN.Cursor = Cursors.Default;

            lMove.Visible = false;

            m_bRecMode = true;

            // SetUI leaves the move and exit icons out of the region when m_bRecMode is true.
            SetUI();
            this.Refresh();
        }

        public void LeaveRecMode()
        {
            lNW.Cursor = Cursors.SizeNWSE;
            lW.Cursor = Cursors.SizeWE;
            lSW.Cursor = Cursors.SizeNESW;
            lS.Cursor = Cursors.SizeNS;
            lSE.Cursor = Cursors.SizeNWSE;
            lE.Cursor = Cursors.SizeWE;
            lNE.Cursor = Cursors.SizeNESW;
            lN.Cursor = Cursors.SizeNS;

            lMove.Visible = true;

            m_bRecMode = false;

            SetUI();
            this.Refresh();
        }

        /// <summary>
        /// Takes a rectangle in monitor-relative coordinates, clips it to the screen, and trims its
        /// width and height to multiples of 4 by moving whichever side is not on a screen edge. For
        /// example left 10 and right 115 give width 105, remainder 1, and since the right side is
        /// not at the screen edge right becomes 114 for width 104. It returns false and leaves the
        /// frame unchanged when the trimmed size plus outline falls outside the limits.
        /// </summary>
        public bool SetWndRect(int nWndLeft, int nWndTop, int nWndRight, int nWndBottom)
        {
            int nWndWidth = Global.GetScrnWidth(Global.hRecMonitor);
            int nWndHeight = Global.GetScrnHeight(Global.hRecMonitor);
            nWndLeft = Math.Max(nWndLeft, 0);
            nWndTop = Math.Max(nWndTop, 0);
            nWndRight = Math.Min(nWndRight, nWndWidth);
            nWndBottom = Math.Min(nWndBottom, nWndHeight);

            int nRecWidth = nWndRight - nWndLeft;
            int nWidthRemain = nRecWidth % 4;
            // With a remainder of 2 or 3 and neither side at an edge, the trim is split between
            // both sides so the rectangle stays roughly centred.
            switch (nWidthRemain)
            {
                case 1:
                    if (nWndRight == nWndWidth)
                    {
                        nWndLeft += 1;
                    }
                    else
                    {
                        nWndRight -= 1;
                    }
                    break;
                case 2:
                    if (nWndLeft == 0)
                    {
                        nWndRight -= 2;
                    }
                    else if (nWndRight == nWndWidth)
                    {
                        nWndLeft += 2;
                    }
                    else
                    {
                        nWndLeft += 1;
                        nWndRight -= 1;
                    }
                    break;
                case 3:
                    if (nWndLeft == 0)
                    {
                        nWndRight -= 3;
                    }
                    else if (nWndRight == nWndWidth)
                    {
                        nWndLeft += 3;
                    }
                    else
                    {
                        nWndLeft += 1;
                        nWndRight -= 2;
                    }
                    break;
                default:
                    break;
            }
            // Height is trimmed with the same rules as width, using top and bottom.
            int nRecHeight = nWndBottom - nWndTop;
            int nHeightRemain = nRecHeight % 4;
            switch (nHeightRemain)
            {
                case 1:
                    if (nWndBottom == nWndHeight)
                    {
                        nWndTop += 1;
                    }
                    else
                    {
                        nWndBottom -= 1;
                    }
                    break;
                case 2:
                    if (nWndTop == 0)
                    {
                        nWndBottom -= 2;
                    }
                    else if (nWndBottom == nWndHeight)
                    {
                        nWndTop += 2;
                    }
                    else
                    {
                        nWndTop += 1;
                        nWndBottom -= 1;
                    }
                    break;
                case 3:
                    if (nWndTop == 0)
                    {
                        nWndBottom -= 3;
                    }
                    else if (nWndBottom == nWndHeight)
                    {
                        nWndTop += 3;
                    }
                    else
                    {
                        nWndTop += 1;
                        nWndBottom -= 2;
                    }
                    break;
                default:
                    break;
            }
            int nNewLeft = nWndLeft - OUTLINE_PIXEL;
            int nNewTop = nWndTop - OUTLINE_PIXEL;
            int nNewRight = nWndRight + OUTLINE_PIXEL;
            int nNewBottom = nWndBottom + OUTLINE_PIXEL;
            // The check is done on the outer size, because the limits include both outlines.
            if (IsSizeOutOfRange(nNewRight - nNewLeft,
                nNewBottom - nNewTop))
            {
                return false;
            }
            m_nOutLeft = nNewLeft;
            m_nOutTop = nNewTop;
            m_nOutWidth = nNewRight - nNewLeft;
            m_nOutHeight = nNewBottom - nNewTop;

            SetUI();

            if (frmAreaSetting.Current != null)
            {
                frmAreaSetting.Current.UpdateAreaInfo();
            }

            return true;
        }

        /// <summary>
        /// Takes a position relative to the recording monitor and adds the monitor's origin so that
        /// SetRecCoord gets absolute coordinates.
        /// </summary>
        public bool SetRecCoordByDisplay(int nRgnLeft, int nRgnTop)
        {
            RECT rectScrn = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
            return SetRecCoord(nRgnLeft + rectScrn.Left, nRgnTop + rectScrn.Top);
        }

        /// <summary>
        /// Moves the inner rectangle so its top-left is at the given absolute position, keeping the
        /// current size. The outer rectangle is kept between -OUTLINE_PIXEL and the screen size
        /// plus OUTLINE_PIXEL on each axis, and the user is told when the value had to be moved. It
        /// always returns true.
        /// </summary>
        public bool SetRecCoord(int nRgnLeft, int nRgnTop)
        {
            RECT rectScrn = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);

            int nWndWidth = rectScrn.Right - rectScrn.Left;
            int nWndHeight = rectScrn.Bottom - rectScrn.Top;

            int nNewLeft = nRgnLeft - OUTLINE_PIXEL;
            int nNewTop = nRgnTop - OUTLINE_PIXEL;

            if (nNewLeft == m_nOutLeft &&
                nNewTop == m_nOutTop)
            {
                return true;
            }
            // From here on the position is relative to the monitor, like m_nOutLeft and m_nOutTop.
            nNewLeft -= rectScrn.Left;
            nNewTop -= rectScrn.Top;

            bool bRangeChanged = false;
            if (nNewLeft < -OUTLINE_PIXEL)
            {
                nNewLeft = -OUTLINE_PIXEL;
                bRangeChanged = true;
            }
            if (nNewTop < -OUTLINE_PIXEL)
            {
                nNewTop = -OUTLINE_PIXEL;
                bRangeChanged = true;
            }
            // Too far right or down means the frame is pulled back so its far outline just reaches
            // past the screen edge.
            if (nNewLeft + m_nOutWidth > nWndWidth + OUTLINE_PIXEL)
            {
                nNewLeft = nWndWidth + OUTLINE_PIXEL - m_nOutWidth;
                bRangeChanged = true;
            }
            if (nNewTop + m_nOutHeight > nWndHeight + OUTLINE_PIXEL)
            {
                nNewTop = nWndHeight + OUTLINE_PIXEL - m_nOutHeight;
                bRangeChanged = true;
            }
            if (bRangeChanged)
            {
                MessageBox.Show(Lang.GetResource("frmAreaSetting", "msgRangechanged", "The entered value is out of scope of screen area."));
            }

            m_nOutLeft = nNewLeft;
            m_nOutTop = nNewTop;

            SetUI();

            if (frmAreaSetting.Current != null)
            {
                frmAreaSetting.Current.UpdateAreaInfo();
            }

            return true;
        }

        /// <summary>
        /// Sets the inner size, clamps the outer size to the limits and to the screen plus two
        /// outlines, and then rounds the inner size down to a multiple of 4. For example a
        /// requested width of 641 gives outer 647, and inner 641 % 4 = 1, so the outer width
        /// becomes 646 (inner 640). bMustSet forces the clamping to run again when the size is
        /// unchanged, which frmRecRgn_Enter uses after a monitor change.
        /// </summary>
        public bool SetRecSize(int nRgnWidth, int nRgnHeight, bool bMustSet = false)
        {
            int nWndWidth = Global.GetScrnWidth(Global.hRecMonitor);
            int nWndHeight = Global.GetScrnHeight(Global.hRecMonitor);

            int nNewWidth = nRgnWidth + 2 * OUTLINE_PIXEL;
            int nNewHeight = nRgnHeight + 2 * OUTLINE_PIXEL;

            if (!bMustSet && nNewWidth == m_nOutWidth &&
                nNewHeight == m_nOutHeight)
            {
                return true;
            }

            nNewWidth = Math.Max(nNewWidth, MIN_OUT_WIDTH);
            nNewHeight = Math.Max(nNewHeight, MIN_OUT_HEIGHT);
            nNewWidth = Math.Min(nNewWidth, MAX_OUT_WIDTH);
            nNewHeight = Math.Min(nNewHeight, MAX_OUT_HEIGHT);
            nNewWidth = Math.Min(nNewWidth, nWndWidth + 2 * OUTLINE_PIXEL);
            nNewHeight = Math.Min(nNewHeight, nWndHeight + 2 * OUTLINE_PIXEL);

            // The modulo applies to the inner size, so the outline pixels are not counted in the
            // multiple-of-4 rule.
            m_nOutWidth = nNewWidth - ((nNewWidth - 2 * OUTLINE_PIXEL) % 4);
            m_nOutHeight = nNewHeight - ((nNewHeight - 2 * OUTLINE_PIXEL) % 4);
            // A frame that has grown past the right or bottom edge is moved back, not shrunk
            // further.
            if (m_nOutLeft + m_nOutWidth > nWndWidth + OUTLINE_PIXEL)
            {
                m_nOutLeft = nWndWidth + OUTLINE_PIXEL - m_nOutWidth;
            }
            if (m_nOutTop + m_nOutHeight > nWndHeight + OUTLINE_PIXEL)
            {
                m_nOutTop = nWndHeight + OUTLINE_PIXEL - m_nOutHeight;
            }

            SetUI();

            if (frmAreaSetting.Current != null)
            {
                frmAreaSetting.Current.UpdateAreaInfo();
            }

            return true;
        }

        /// <summary>
        /// Takes outer sizes and returns true when either one is below the minimum, above the
        /// maximum, or wider or taller than the monitor plus two outlines.
        /// </summary>
        private bool IsSizeOutOfRange(int nNewWidth, int nNewHeight)
        {
            int nWndWidth = Global.GetScrnWidth(Global.hRecMonitor);
            int nWndHeight = Global.GetScrnHeight(Global.hRecMonitor);
            if (nNewWidth < MIN_OUT_WIDTH || nNewHeight < MIN_OUT_HEIGHT
                || nNewWidth > MAX_OUT_WIDTH || nNewHeight > MAX_OUT_HEIGHT
                || nNewWidth > nWndWidth + 2 * OUTLINE_PIXEL
                || nNewHeight > nWndHeight + 2 * OUTLINE_PIXEL)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Focus on any handle is treated like activation of the form, so a monitor change is also
        /// caught then.
        /// </summary>
        private void lOutline_Enter(object sender, EventArgs e)
        {
            frmRecRgn_Enter(sender, e);
        }

        /// <summary>
        /// Detects a change of the recording monitor or of its size between activations. The first
        /// call only records the current values. On a change, the form is resized to cover the new
        /// monitor and the current inner size is applied again with bMustSet so that it is clamped
        /// to the new screen.
        /// </summary>
        private void frmRecRgn_Enter(object sender, EventArgs e)
        {
            RECT rectScrn = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
            int nWndWidth = rectScrn.Right - rectScrn.Left;
            int nWndHeight = rectScrn.Bottom - rectScrn.Top;
            if (m_nPreScrnWidth == 0 && m_nPreScrnHeight == 0)
            {
                m_nPreScrnWidth = nWndWidth;
                m_nPreScrnHeight = nWndHeight;
                m_hPreMonitorHandle = Global.hRecMonitor;
                return;
            }
            if (m_nPreScrnWidth == nWndWidth && m_nPreScrnHeight == nWndHeight
                && m_hPreMonitorHandle == Global.hRecMonitor)
            {
                return;
            }

            m_nPreScrnWidth = nWndWidth;
            m_nPreScrnHeight = nWndHeight;

            // The form is one outline wider and taller than the screen, so a frame pushed to the
            // right or bottom limit still has its outline inside the form.
            this.Width = nWndWidth + OUTLINE_PIXEL;
            this.Height = nWndHeight + OUTLINE_PIXEL;
            this.Location = new Point(rectScrn.Left, rectScrn.Top);

            SetRecSize(RecWidth, RecHeight, true);
        }

        /// <summary>
        /// Restores the inner rectangle saved in the registry. Left and top are stored as absolute
        /// coordinates and are made relative to the monitor here. When nothing was saved, the
        /// defaults of 0 give an outer size of 6, which is out of range, so the default 640 by 360
        /// frame is centred on the screen instead.
        /// </summary>
        private void frmRecRgn_Load(object sender, EventArgs e)
        {
            Current = this;

            m_bDragRgn = false;
            m_bRecMode = false;

            m_hRgn = IntPtr.Zero;
            m_hCutOutRgn = IntPtr.Zero;
            m_hMoveRgn = IntPtr.Zero;
            m_hExitRgn = IntPtr.Zero;

            RECT rectScrn = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
            int nWndWidth = rectScrn.Right - rectScrn.Left;
            int nWndHeight = rectScrn.Bottom - rectScrn.Top;

            int nSaveWidth = Convert.ToInt32(FsRegistry.GetSetting("configure", "recWidth", "0"));
            int nSaveHeight = Convert.ToInt32(FsRegistry.GetSetting("configure", "recHeight", "0"));
            int nSaveLeft = Convert.ToInt32(FsRegistry.GetSetting("configure", "recLeft", "0")) - rectScrn.Left;
            int nSaveTop = Convert.ToInt32(FsRegistry.GetSetting("configure", "recTop", "0")) - rectScrn.Top;

            m_nOutWidth = nSaveWidth + OUTLINE_PIXEL * 2;
            m_nOutHeight = nSaveHeight + OUTLINE_PIXEL * 2;
            m_nOutLeft = nSaveLeft - OUTLINE_PIXEL;
            m_nOutTop = nSaveTop - OUTLINE_PIXEL;

            if (IsSizeOutOfRange(m_nOutWidth, m_nOutHeight))
            {
                m_nOutWidth = DEFAULT_OUT_WIDTH;
                m_nOutHeight = DEFAULT_OUT_HEIGHT;
                m_nOutLeft = (nWndWidth - m_nOutWidth) / 2;
                m_nOutTop = (nWndHeight - m_nOutHeight) / 2;
            }
            else
            {
                // A saved position left of or above the allowed range centres that axis, while one
                // past the right or bottom is pinned to the edge.
                if (m_nOutLeft < -OUTLINE_PIXEL)
                {
                    m_nOutLeft = (nWndWidth - m_nOutWidth) / 2;
                }
                if (m_nOutTop < -OUTLINE_PIXEL)
                {
                    m_nOutTop = (nWndHeight - m_nOutHeight) / 2;
                }
                if (m_nOutLeft + m_nOutWidth > nWndWidth + OUTLINE_PIXEL)
                {
                    m_nOutLeft = nWndWidth + OUTLINE_PIXEL - m_nOutWidth;
                }
                if (m_nOutTop + m_nOutHeight > nWndHeight + OUTLINE_PIXEL)
                {
                    m_nOutTop = nWndHeight + OUTLINE_PIXEL - m_nOutHeight;
                }
            }

            this.Width = nWndWidth + OUTLINE_PIXEL;
            this.Height = nWndHeight + OUTLINE_PIXEL;
            this.Location = new Point(rectScrn.Left, rectScrn.Top);

            SetUI();
        }

        private void frmRecRgn_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves absolute inner coordinates, the same form that Load expects when it subtracts
            // the monitor origin.
            FsRegistry.SaveSetting("configure", "recLeft", RecLeft.ToString());
            FsRegistry.SaveSetting("configure", "recTop", RecTop.ToString());
            FsRegistry.SaveSetting("configure", "recWidth", RecWidth.ToString());
            FsRegistry.SaveSetting("configure", "recHeight", RecHeight.ToString());

            ClearRgn();

            Current = null;
        }

        /// <summary>
        /// Places the handles around the outer rectangle: corners at the four outer corners, edges
        /// stretched between corners, and the icons 3 pixels in from the top corners. It then
        /// replaces the window region with the outer rectangle minus the inner cut-out. Handles are
        /// thicker than the outline, but the region clips them, so only the outline band shows and
        /// takes mouse input.
        /// </summary>
        private void SetUI()
        {
            lNW.Location = new Point(m_nOutLeft, m_nOutTop);

            lW.Location = new Point(m_nOutLeft, m_nOutTop + lNW.Height);
            lW.Height = m_nOutHeight - lNW.Height * 2;

            // lW's new height must already be set here, because lSW is placed at lW.Bottom.
            lSW.Location = new Point(m_nOutLeft, lW.Bottom);

            lS.Location = new Point(m_nOutLeft + lSW.Width, m_nOutTop + m_nOutHeight - lS.Height);
            lS.Width = m_nOutWidth - lSW.Width * 2;

            lSE.Location = new Point(m_nOutLeft + m_nOutWidth - lSE.Width, lSW.Top);

            lE.Location = new Point(m_nOutLeft + m_nOutWidth - lE.Width, lW.Top);
            lE.Height = lW.Height;

            lNE.Location = new Point(lSE.Left, lNW.Top);

            lN.Location = new Point(m_nOutLeft + lNW.Width, m_nOutTop);
            lN.Width = m_nOutWidth - lNW.Width * 2;

            lMove.Location = new Point(m_nOutLeft + 3, m_nOutTop + 3);

            lExit.Location = new Point(m_nOutLeft + m_nOutWidth - 3 - lExit.Width, m_nOutTop + 3);

            // Regions left from the previous call are freed before new ones are made.
            ClearRgn();

            m_hRgn = WinApi.CreateRectRgn(m_nOutLeft, m_nOutTop,
                m_nOutLeft + m_nOutWidth, m_nOutTop + m_nOutHeight);
            m_hCutOutRgn = WinApi.CreateRectRgn(m_nOutLeft + OUTLINE_PIXEL, m_nOutTop + OUTLINE_PIXEL,
                m_nOutLeft + m_nOutWidth - OUTLINE_PIXEL, m_nOutTop + m_nOutHeight - OUTLINE_PIXEL);

            // Mode 4 of CombineRgn is RGN_DIFF, which turns the region into a hollow frame.
            WinApi.CombineRgn(m_hRgn, m_hRgn, m_hCutOutRgn, 4);

            // Mode 2 is RGN_OR, which adds the icon squares so they show and can be clicked inside
            // the hollow area.
            if (!m_bRecMode)
            {
                m_hMoveRgn = WinApi.CreateRectRgn(lMove.Left, lMove.Top, lMove.Right, lMove.Bottom);
                WinApi.CombineRgn(m_hRgn, m_hRgn, m_hMoveRgn, 2);

                m_hExitRgn = WinApi.CreateRectRgn(lExit.Left, lExit.Top, lExit.Right, lExit.Bottom);
                WinApi.CombineRgn(m_hRgn, m_hRgn, m_hExitRgn, 2);
            }

            WinApi.SetWindowRgn(this.Handle, m_hRgn, true);
            // The system now owns the window region and frees it when it is replaced.
            m_hRgn = IntPtr.Zero;
        }

        /// <summary>
        /// Deletes each region handle that is set and zeroes it, so calling this twice is harmless;
        /// m_hRgn is normally already zero after SetWindowRgn.
        /// </summary>
        private void ClearRgn()
        {
            if (m_hRgn != IntPtr.Zero)
            {
                WinApi.DeleteObject(m_hRgn);
                m_hRgn = IntPtr.Zero;
            }
            if (m_hCutOutRgn != IntPtr.Zero)
            {
                WinApi.DeleteObject(m_hCutOutRgn);
                m_hCutOutRgn = IntPtr.Zero;
            }
            if (m_hMoveRgn != IntPtr.Zero)
            {
                WinApi.DeleteObject(m_hMoveRgn);
                m_hMoveRgn = IntPtr.Zero;
            }
            if (m_hExitRgn != IntPtr.Zero)
            {
                WinApi.DeleteObject(m_hExitRgn);
                m_hExitRgn = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Absolute screen X of the first inner pixel, from the monitor origin plus the frame
        /// offset plus the outline.
        /// </summary>
        public int RecLeft
        {
            get
            {
                RECT rectScrn = new RECT();
                Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
                return rectScrn.Left + m_nOutLeft + OUTLINE_PIXEL;
            }
        }

        /// <summary>
        /// Same inner left edge as RecLeft, but relative to the recording monitor.
        /// </summary>
        public int DisplayLeft
        {
            get
            {
                return m_nOutLeft + OUTLINE_PIXEL;
            }
        }

        /// <summary>
        /// Inclusive last inner pixel; with monitor left 1920, outer left 100 and outer width 646
        /// this gives RecLeft 2023 and RecRight 2662, which spans 640 pixels.
        /// </summary>
        public int RecRight
        {
            get
            {
                RECT rectScrn = new RECT();
                Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
                return rectScrn.Left + m_nOutLeft + m_nOutWidth - OUTLINE_PIXEL - 1;
            }
        }

        public int RecTop
        {
            get
            {
                RECT rectScrn = new RECT();
                Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
                return rectScrn.Top + m_nOutTop + OUTLINE_PIXEL;
            }
        }

        public int DisplayTop
        {
            get
            {
                return m_nOutTop + OUTLINE_PIXEL;
            }
        }

        /// <summary>
        /// Inclusive last inner row, computed like RecRight.
        /// </summary>
        public int RecBottom
        {
            get
            {
                RECT rectScrn = new RECT();
                Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
                return rectScrn.Top + m_nOutTop + m_nOutHeight - OUTLINE_PIXEL - 1;
            }
        }

        /// <summary>
        /// Inner size; the outer size less both outlines.
        /// </summary>
        public int RecWidth
        {
            get
            {
                return m_nOutWidth - 2 * OUTLINE_PIXEL;
            }
        }

        public int RecHeight
        {
            get
            {
                return m_nOutHeight - 2 * OUTLINE_PIXEL;
            }
        }

        #endregion UI

        #region DragHandling

        /// <summary>
        /// When the settings window is open it handles the switch to full-screen mode; otherwise
        /// the mode is set here and the frame is hidden, not closed.
        /// </summary>
        private void lExit_Click(object sender, EventArgs e)
        {
            if (frmAreaSetting.Current != null)
            {
                frmAreaSetting.Current.SwitchToFullScreenMode();
                return;
            }
            Global.RecAreaMode = RecMode.Full;
            this.Hide();
        }

        /// <summary>
        /// Starts a drag unless in recording mode, recording the cursor and the outer rectangle at
        /// this moment. On WinVersion 60 and above the cursor comes from the physical position
        /// converted to logical coordinates; otherwise the event point is shifted by the label's
        /// location into form coordinates. Each branch is used the same way in MouseMove, so their
        /// offsets match.
        /// </summary>
        private void lOutline_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_bRecMode)
            {
                return;
            }
            m_bDragRgn = true;
            if (Global.WinVersion >= 60)
            {
                POINT pt = new POINT();
                WinApi.GetPhysicalCursorPos(ref pt);
                WinApi.PhysicalToLogicalPoint(Handle, ref pt);
                m_nPreX = pt.X;
                m_nPreY = pt.Y;
            }
            else
            {
                Control ctl = ((Control)sender);
                m_nPreX = e.X + ctl.Left;
                m_nPreY = e.Y + ctl.Top;
            }
            m_nPreWidth = m_nOutWidth;
            m_nPreHeight = m_nOutHeight;
            m_nPreLeft = m_nOutLeft;
            m_nPreTop = m_nOutTop;
        }

        /// <summary>
        /// Computes the new outer rectangle from the cursor offset since the drag started and from
        /// which handle is dragged, clamps it, and applies it only when it changed.
        /// </summary>
        private void lOutline_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_bDragRgn)
            {
                return;
            }

            RECT rectScrn = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
            int nWndWidth = rectScrn.Right - rectScrn.Left;
            int nWndHeight = rectScrn.Bottom - rectScrn.Top;

            bool bLeftDrag = false;
            bool bTopDrag = false;
            bool bDragMove = (sender == lMove);
            int nNewWidth = m_nOutWidth;
            int nNewHeight = m_nOutHeight;
            int nNewLeft = m_nOutLeft;
            int nNewTop = m_nOutTop;

            int nOffsetX = 0, nOffsetY = 0;
            if (Global.WinVersion >= 60)
            {
                POINT pt = new POINT();
                WinApi.GetPhysicalCursorPos(ref pt);
                WinApi.PhysicalToLogicalPoint(Handle, ref pt);
                nOffsetX = pt.X - m_nPreX;
                nOffsetY = pt.Y - m_nPreY;
            }
            else
            {
                Control ctl = ((Control)sender);
                nOffsetX = e.X + ctl.Left - m_nPreX;
                nOffsetY = e.Y + ctl.Top - m_nPreY;
            }
            // Resize offsets are rounded toward zero to a multiple of 4, since C# % keeps the
            // sign: 7 becomes 4 and -7 becomes -4. The size therefore changes in steps of 4, while
            // moving stays pixel-exact.
            if (!bDragMove)
            {
                nOffsetX -= nOffsetX % 4;
                nOffsetY -= nOffsetY % 4;
            }

            // Handles on the left or top change both the position and the size, so the opposite
            // edge stays put; bLeftDrag and bTopDrag mark these cases for the clamps below.
            if (sender == lNW)
            {
                bTopDrag = true;
                bLeftDrag = true;
                nNewWidth = m_nPreWidth - nOffsetX;
                nNewHeight = m_nPreHeight - nOffsetY;
                nNewLeft = m_nPreLeft + nOffsetX;
                nNewTop = m_nPreTop + nOffsetY;
            }
            else if (sender == lW)
            {
                bLeftDrag = true;
                nNewWidth = m_nPreWidth - nOffsetX;
                nNewLeft = m_nPreLeft + nOffsetX;
            }
            else if (sender == lSW)
            {
                bLeftDrag = true;
                nNewWidth = m_nPreWidth - nOffsetX;
                nNewHeight = m_nPreHeight + nOffsetY;
                nNewLeft = m_nPreLeft + nOffsetX;
            }
            else if (sender == lS)
            {
                nNewHeight = m_nPreHeight + nOffsetY;
            }
            else if (sender == lSE)
            {
                nNewWidth = m_nPreWidth + nOffsetX;
                nNewHeight = m_nPreHeight + nOffsetY;
            }
            else if (sender == lE)
            {
                nNewWidth = m_nPreWidth + nOffsetX;
            }
            else if (sender == lNE)
            {
                bTopDrag = true;
                nNewWidth = m_nPreWidth + nOffsetX;
                nNewHeight = m_nPreHeight - nOffsetY;
                nNewTop = m_nPreTop + nOffsetY;
            }
            else if (sender == lN)
            {
                bTopDrag = true;
                nNewHeight = m_nPreHeight - nOffsetY;
                nNewTop = m_nPreTop + nOffsetY;
            }
            else if (sender == lMove)
            {
                nNewLeft = m_nPreLeft + nOffsetX;
                nNewTop = m_nPreTop + nOffsetY;
            }
            else
            {
                MessageBox.Show("should not happen");
            }

            // Range check
            if (nNewWidth < MIN_OUT_WIDTH)
            {
                nNewWidth = MIN_OUT_WIDTH;
                if (bLeftDrag)
                {
                    nNewLeft = m_nOutLeft + m_nOutWidth - MIN_OUT_WIDTH;
                }
            }
            if (nNewHeight < MIN_OUT_HEIGHT)
            {
                nNewHeight = MIN_OUT_HEIGHT;
                if (bTopDrag)
                {
                    nNewTop = m_nOutTop + m_nOutHeight - MIN_OUT_HEIGHT;
                }
            }
            if (nNewWidth > MAX_OUT_WIDTH)
            {
                nNewWidth = MAX_OUT_WIDTH;
                if (bLeftDrag)
                {
                    nNewLeft = m_nOutLeft + m_nOutWidth - MAX_OUT_WIDTH;
                }
            }
            if (nNewHeight > MAX_OUT_HEIGHT)
            {
                nNewHeight = MAX_OUT_HEIGHT;
                if (bTopDrag)
                {
                    nNewTop = m_nOutTop + m_nOutHeight - MAX_OUT_HEIGHT;
                }
            }

            // A move that runs past the right or bottom shifts the frame back, while a resize
            // there shrinks it and rounds the inner size down to a multiple of 4.
            if (bDragMove)
            {
                if (nNewLeft + nNewWidth > nWndWidth + OUTLINE_PIXEL)
                {
                    nNewLeft = nWndWidth + OUTLINE_PIXEL - nNewWidth;
                }
                if (nNewTop + nNewHeight > nWndHeight + OUTLINE_PIXEL)
                {
                    nNewTop = nWndHeight + OUTLINE_PIXEL - nNewHeight;
                }
            }
            else
            {
                if (nNewLeft + nNewWidth > nWndWidth + OUTLINE_PIXEL)
                {
                    nNewWidth = nWndWidth + OUTLINE_PIXEL - nNewLeft;
                    nNewWidth -= (nNewWidth - 2 * OUTLINE_PIXEL) % 4;
                }
                if (nNewTop + nNewHeight > nWndHeight + OUTLINE_PIXEL)
                {
                    nNewHeight = nWndHeight + OUTLINE_PIXEL - nNewTop;
                    nNewHeight -= (nNewHeight - 2 * OUTLINE_PIXEL) % 4;
                }
            }
            // Past the left limit the frame is pinned at -OUTLINE_PIXEL; a left drag then keeps
            // the right edge, rounds the width, and moves left back in. For example right 500 and
            // left -10 give width 503, inner 497, rounded width 502, so left becomes -2.
            if (nNewLeft < -OUTLINE_PIXEL)
            {
                int nRight = nNewLeft + nNewWidth;
                nNewLeft = -OUTLINE_PIXEL;
                if (bLeftDrag)
                {
                    nNewWidth = nRight - nNewLeft;
                    nNewWidth -= (nNewWidth - 2 * OUTLINE_PIXEL) % 4;
                    nNewLeft = nRight - nNewWidth;
                }
            }
            if (nNewTop < -OUTLINE_PIXEL)
            {
                int nBottom = nNewTop + nNewHeight;
                nNewTop = -OUTLINE_PIXEL;
                if (bTopDrag)
                {
                    nNewHeight = nBottom - nNewTop;
                    nNewHeight -= (nNewHeight - 2 * OUTLINE_PIXEL) % 4;
                    nNewTop = nBottom - nNewHeight;
                }
            }

            // Unchanged rectangles skip the region rebuild and repaint, which matters because
            // mouse moves arrive often.
            if (m_nOutWidth != nNewWidth ||
                m_nOutHeight != nNewHeight ||
                m_nOutLeft != nNewLeft ||
                m_nOutTop != nNewTop)
            {
                m_nOutWidth = nNewWidth;
                m_nOutHeight = nNewHeight;
                m_nOutLeft = nNewLeft;
                m_nOutTop = nNewTop;

                SetUI();
                this.Refresh();

                if (frmAreaSetting.Current != null)
                {
                    frmAreaSetting.Current.UpdateAreaInfo();
                }
            }
        }

        /// <summary>
        /// Ends a drag; a later mouse move does nothing until the next mouse-down.
        /// </summary>
        private void lOutline_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDragRgn = false;
        }

        /// <summary>
        /// Resizes the form to cover the recording monitor again without changing the frame
        /// offsets, so the frame keeps its place relative to the new monitor.
        /// </summary>
        public void ResetScreenPos()
        {
            RECT rectScrn = new RECT();
            Global.GetScrnRect(Global.hRecMonitor, ref rectScrn);
            this.Width = rectScrn.Right - rectScrn.Left + OUTLINE_PIXEL;
            this.Height = rectScrn.Bottom - rectScrn.Top + OUTLINE_PIXEL;
            this.Location = new Point(rectScrn.Left, rectScrn.Top);
        }

        /// <summary>
        /// Returns true when the handle belongs to the form itself or to one of its direct child
        /// controls.
        /// </summary>
        public bool IsMyHWnd(IntPtr hWnd)
        {
            foreach(Control ctrl in this.Controls)
            {
                if (ctrl.Handle == hWnd)
                {
                    return true;
                }
            }
            if (this.Handle == hWnd)
            {
                return true;
            }
            return false;
        }

        #endregion DragHandling
    }
}
