/*
 * A WinForms Button subclass that paints its own face from bitmaps supplied for each state. When a
 * hover, press or checked bitmap is missing, it falls back to a rounded, gradient face drawn with
 * vectors under BmpNormal. The mouse overrides keep three flags (pressed, pointer inside, and
 * checked when toggling is on) and force a repaint. OnPaint reads those flags to pick a background
 * bitmap, and GetCurImage reads them to pick a foreground image derived from the base Image.
 * Backgrounds are drawn centred at their own size or, after SetNineGridStretch, through
 * FSUtility.DrawNineGrid, with text and the foreground image on top. Disabled versions of both
 * layers are made on demand with one shared gray-and-fade colour matrix and cached in their
 * fields.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace BasicUtility
{
	/// <summary>
	/// OnPaint and GetCurImage pick a state in the same order of precedence. Disabled comes first,
	/// then pressed with the pointer inside, then pointer inside or a press dragged outside (where
	/// the checked look wins for a toggled, checked button), then toggled and checked, then normal.
	/// </summary>
	public class ImageButton : Button
	{
		public ImageButton()
			: base()
		{
            // These are three fixed palettes: Selected* for hover, Pressed* and Checked*. In each,
            // BgOut is the solid base fill and the gradient rim, and BgCenter is the gradient
            // centre at the bottom middle. BorderOut and BorderIn are the outer outline and the
            // outline one pixel inside it. GlossyNorth and GlossySouth are the top and bottom of
            // the glossy band. The fields have no setters, so changing the vector look means
            // editing these values.
            ButtonSelectedBgOut = Color.FromArgb(255, 214, 70);
            ButtonSelectedBgCenter = Color.FromArgb(255, 234, 172);
            ButtonSelectedBorderOut = Color.FromArgb(194, 169, 120);
            ButtonSelectedBorderIn = Color.FromArgb(255, 242, 199);
            ButtonSelectedGlossyNorth = Color.FromArgb(255, 253, 219);
            ButtonSelectedGlossySouth = Color.FromArgb(255, 231, 147);

            ButtonPressedBgOut = Color.FromArgb(248, 143, 44);
            ButtonPressedBgCenter = Color.FromArgb(253, 241, 176);
            ButtonPressedBorderOut = Color.FromArgb(142, 129, 101);
            ButtonPressedBorderIn = Color.FromArgb(249, 198, 90);
            ButtonPressedGlossyNorth = Color.FromArgb(253, 213, 168);
            ButtonPressedGlossySouth = Color.FromArgb(251, 176, 98);

            ButtonCheckedBgOut = Color.FromArgb(249, 170, 69);
            ButtonCheckedBgCenter = Color.FromArgb(253, 234, 157);
            ButtonCheckedBorderOut = Color.FromArgb(142, 129, 101);
            ButtonCheckedBorderIn = Color.FromArgb(249, 198, 90);
            ButtonCheckedGlossyNorth = Color.FromArgb(248, 219, 183);
            ButtonCheckedGlossySouth = Color.FromArgb(254, 209, 142);
        }

        /// <summary>
        /// Picks the foreground image for the current state, with base.Image as the fallback for
        /// every missing state image. Each fallback casts base.Image to Bitmap, so assigning a
        /// non-Bitmap Image, such as a Metafile, makes the cast throw. It returns null when
        /// base.Image is null and no state image covers the current state.
        /// </summary>
        private Bitmap GetCurImage()
        {
            Bitmap curImage = null;

            if(!this.Enabled)
            {
                // The gray copy is generated once and kept in m_bmpImageDisable. Later changes to
                // base.Image do not refresh it unless ImageDisable is first set back to null.
                if (m_bmpImageDisable == null && base.Image != null)
                {
                    m_bmpImageDisable = CreateDisabledImage(base.Image);
                }
                curImage = m_bmpImageDisable;
            }
            else if (m_bPress && m_bHover)
            {
                curImage = m_bmpImagePress;
                if (curImage == null)
                {
                    curImage = (Bitmap)base.Image;
                }
            }
            else if (m_bHover || (m_bPress && !m_bHover))
            {
                // This branch is reached when the pointer is over the button without a press, or
                // when a press has been dragged outside. A toggled, checked button keeps its
                // checked image here instead of switching to the hover image.
                if (m_bToggled && m_bChecked)
                {
                    curImage = m_bmpImageChecked;
                    if (curImage == null)
                    {
                        curImage = (Bitmap)base.Image;
                    }
                }
                else
                {
                    curImage = m_bmpImageHover;
                    if (curImage == null)
                    {
                        curImage = (Bitmap)base.Image;
                    }
                }
            }
            else if(m_bToggled && m_bChecked)
            {
                // For an idle but checked button, the checked image stays until a click flips
                // m_bChecked in OnMouseUp.
                curImage = m_bmpImageChecked;
                if (curImage == null)
                {
                    curImage = (Bitmap)base.Image;
                }
            }
            else
            {
                curImage = (Bitmap)base.Image;
            }
            return curImage;
        }

        /// <summary>
        /// Paints in four layers: BackColor over the clip rectangle, the state background, the
        /// text, then the foreground image. When no background bitmap applies, for example because
        /// BmpNormal was never set, it hands the whole paint to Button.OnPaint and returns. In that
        /// case none of the later layers are drawn by this method.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Brush solidBgBrus = new SolidBrush(this.BackColor);
            pevent.Graphics.FillRectangle(solidBgBrus, pevent.ClipRectangle);
            solidBgBrus.Dispose();

            Bitmap curBmp = null;

            if (!Enabled)
            {
                // If BmpDisable was never set, it is generated once from BmpNormal and cached.
                // With no BmpNormal it stays null, and the base Button paints instead.
                if (m_bmpDisable == null && m_bmpNormal != null)
                {
                    m_bmpDisable = CreateDisabledImage(m_bmpNormal);
                }
                curBmp = m_bmpDisable;
            }
            else if (m_bPress && m_bHover)
            {
                curBmp = m_bmpPress;
                // Without a press bitmap, the vector pressed face is drawn first and BmpNormal is
                // then drawn over it, so the vector face only shows where BmpNormal is
                // transparent. If BmpNormal is also null, curBmp stays null and the base paint
                // takes over.
                if(curBmp == null && m_bmpNormal != null)
                {
                    DrawPressBtn(pevent.Graphics);
                    curBmp = m_bmpNormal;
                }
            }
            else if (m_bHover || (m_bPress && !m_bHover))
            {
                // For a toggled, checked button, the checked face takes priority over the hover
                // face, so hovering does not hide the checked state. A missing checked bitmap
                // falls back exactly like the pressed case, but with the checked palette.
                if (m_bToggled && m_bChecked)
                {
                    curBmp = m_bmpChecked;
                    if(curBmp == null && m_bmpNormal != null)
                    {
                        DrawCheckedBtn(pevent.Graphics);
                        curBmp = m_bmpNormal;
                    }
                }
                else
                {
                    curBmp = m_bmpHover;
                    if (curBmp == null && m_bmpNormal != null)
                    {
                        DrawHoverBtn(pevent.Graphics);
                        curBmp = m_bmpNormal;
                    }
                }
            }
            else if(m_bToggled && m_bChecked)
            {
                curBmp = m_bmpChecked;
                if (curBmp == null && m_bmpNormal != null)
                {
                    DrawCheckedBtn(pevent.Graphics);
                    curBmp = m_bmpNormal;
                }
            }
            else
            {
                curBmp = m_bmpNormal;
            }

            if(curBmp == null)
            {
                base.OnPaint(pevent);
                return;
            }

            // When all four insets are -1, their field defaults, nine-grid drawing is off and the
            // bitmap is drawn centred at its own size. For example, a 100x30 client and an 80x20
            // bitmap give imgRect (10, 5, 80, 20). A bitmap larger than the client gets negative
            // offsets and is cropped on both sides. If any inset differs from -1, all four go to
            // FSUtility.DrawNineGrid together with the client rectangle.
            if (m_nNineGridLeft == -1 && m_nNineGridTop == -1 && m_nNineGridRight == -1 && m_nNineGridBottom == -1)
            {
                Rectangle clientRect = this.ClientRectangle; 
                Rectangle imgRect = new Rectangle((clientRect.Width - curBmp.Width) / 2, (this.ClientRectangle.Height - curBmp.Height) / 2, curBmp.Width, curBmp.Height);
                pevent.Graphics.DrawImage(curBmp, imgRect);
            }
            else
            {
                FSUtility.DrawNineGrid(pevent.Graphics, this.ClientRectangle, curBmp, m_nNineGridLeft, m_nNineGridTop, m_nNineGridRight, m_nNineGridBottom);
            }

            // Text is drawn only for the MiddleLeft and MiddleCenter alignments; any other
            // TextAlign leaves it undrawn. It is laid out inside the client rectangle minus
            // Padding and drawn with a black brush rather than ForeColor. For example, a 100x30
            // client with a Padding of 5 on every side yields rectText (5, 5, 90, 20).
            if (this.Text.Length > 0)
            {
                if (this.TextAlign == ContentAlignment.MiddleLeft || this.TextAlign == ContentAlignment.MiddleCenter)
                {
                    Rectangle rectText = this.ClientRectangle;
                    rectText.X += this.Padding.Left;
                    rectText.Y += this.Padding.Top;
                    rectText.Width -= this.Padding.Horizontal;
                    rectText.Height -= this.Padding.Vertical;

                    StringFormat stringFormat = new StringFormat();
                    if(this.TextAlign == ContentAlignment.MiddleLeft)
                    {
                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Center;
                    }
                    else if(this.TextAlign == ContentAlignment.MiddleCenter)
                    {
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;
                    }

                    pevent.Graphics.DrawString(this.Text, this.Font, Brushes.Black, rectText, stringFormat);
                }
            }

            Bitmap curImage = GetCurImage();

            // The foreground image is nudged one pixel right and down only while ClickImageOffset
            // is on and the button is pressed with the pointer inside. For example, a 16x16 image
            // in a 40x40 client sits at (12, 12), and at (13, 13) while pressed. It is drawn last,
            // over both the background and the text.
            int nImgOffset = (m_bClickImageOffset && m_bPress && m_bHover) ? 1 : 0;
            if(curImage != null)
            {
                Rectangle ClientRect = this.ClientRectangle;
                Rectangle imgRect = new Rectangle((ClientRect.Width - curImage.Width) / 2  + nImgOffset, (this.ClientRectangle.Height - curImage.Height) / 2 + nImgOffset, curImage.Width, curImage.Height);
                pevent.Graphics.DrawImage(curImage, imgRect);
            }
        }

        /// <summary>
        /// Builds a closed path clockwise, starting with the top edge. Each corner named in corners
        /// gets a quarter arc in a box 2*radius on a side. Other corners get an offset of 0, so
        /// their edges meet at a square corner and no arc is added. For example, with r =
        /// (0,0)-(99,29), radius 3 and all corners, the top edge runs from x 6 to 93, and the
        /// north-east arc fills the box (93,0)-(99,6), sweeping from -90 to 0 degrees. Callers here
        /// dispose the returned path with using.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath RoundRectangle(Rectangle r, int radius, Corners corners)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            int doubleRadius = radius * 2;

            int northWestOffset = ((corners & Corners.NorthWest) == Corners.NorthWest) ? doubleRadius : 0;
            int northEastOffset = ((corners & Corners.NorthEast) == Corners.NorthEast) ? doubleRadius : 0;
            int southEastOffset = ((corners & Corners.SouthEast) == Corners.SouthEast) ? doubleRadius : 0;
            int southWestOffset = ((corners & Corners.SouthWest) == Corners.SouthWest) ? doubleRadius : 0;

            path.AddLine(r.Left + northWestOffset, r.Top, r.Right - northEastOffset, r.Top);
            if (northEastOffset > 0)
                path.AddArc(Rectangle.FromLTRB(r.Right - northEastOffset, r.Top, r.Right, r.Top + northEastOffset), -90, 90);
            path.AddLine(r.Right, r.Top + northEastOffset, r.Right, r.Bottom - southEastOffset);
            if (southEastOffset > 0)
                path.AddArc(Rectangle.FromLTRB(r.Right - southEastOffset, r.Bottom - southEastOffset, r.Right, r.Bottom), 0,
                            90);
            path.AddLine(r.Right - southEastOffset, r.Bottom, r.Left + southWestOffset, r.Bottom);
            if (southWestOffset > 0)
                path.AddArc(Rectangle.FromLTRB(r.Left, r.Bottom - southWestOffset, r.Left + southWestOffset, r.Bottom), 90,
                            90);
            path.AddLine(r.Left, r.Bottom - southWestOffset, r.Left, r.Top + northWestOffset);
            if (northWestOffset > 0)
                path.AddArc(Rectangle.FromLTRB(r.Left, r.Top, r.Left + northWestOffset, r.Top + northWestOffset), 180, 90);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Paints the vector hover face in five steps: a solid BgOut fill inside the rounded
        /// outline, a radial gradient rising from the bottom centre, an outer outline, an inner
        /// outline, and a glossy band across the top 36 percent. OnPaint calls it only when
        /// BmpHover is null and BmpNormal is not, and then draws BmpNormal over the result.
        /// </summary>
        private void DrawHoverBtn(Graphics g)
        {
            Rectangle r = this.ClientRectangle;
            // The right and bottom edges are pulled in by one pixel so that a one-pixel pen
            // stroked along the path stays inside the client area. For a 100x30 client this gives
            // an outline of (0,0)-(99,29) and an inner outline of (1,1)-(98,28).
            Rectangle outlineRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right - 1, r.Bottom - 1);
            Rectangle innerOutlineRect = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Bottom - 2);
            // The glossy band runs from one pixel below the top down to 36 percent of the height.
            // For a 30-pixel-high client, Convert.ToInt32(10.8) rounds to 11, giving
            // (1,1)-(98,11).
            Rectangle glossyRect = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Top + Convert.ToInt32(r.Height * 0.36));

            Corners corners = Corners.All;
            using (System.Drawing.Drawing2D.GraphicsPath outlinePath = RoundRectangle(outlineRect, 3, corners))
            {
                using (System.Drawing.SolidBrush fillSolidBursh = new System.Drawing.SolidBrush(ButtonSelectedBgOut))
                {
                    g.FillPath(fillSolidBursh, outlinePath);
                }

                //Draw backgroud
                using (System.Drawing.Drawing2D.GraphicsPath elipsePathLowerCenter = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    // The ellipse is as wide as the client and twice its height, so its centre
                    // lands on the bottom edge and only its upper half overlaps the button. With
                    // the gradient centre moved to the bottom middle, BgCenter rises from the
                    // bottom and fades to BgOut toward the ellipse rim.
                    elipsePathLowerCenter.AddEllipse(new Rectangle(r.Left, r.Top, r.Width, r.Height * 2));
                    elipsePathLowerCenter.CloseFigure();
                    using (System.Drawing.Drawing2D.PathGradientBrush pathGradientBrushCenter = new System.Drawing.Drawing2D.PathGradientBrush(elipsePathLowerCenter))
                    {
                        pathGradientBrushCenter.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
                        pathGradientBrushCenter.CenterPoint = new PointF(Convert.ToSingle(r.Left + r.Width / 2), Convert.ToSingle(r.Bottom));
                        pathGradientBrushCenter.CenterColor = ButtonSelectedBgCenter;
                        pathGradientBrushCenter.SurroundColors = new Color[] { ButtonSelectedBgOut };

                        System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend(3);
                        blend.Factors = new float[] { 0.0F, 0.8F, 0.2F };
                        blend.Positions = new float[] { 0.0F, 0.3F, 1.0F };

                        // The current clip is saved, intersected with the outline, and replaced by
                        // the bounding rectangle of that intersection, which cuts the oversized
                        // ellipse down to the button face. Restoring nativeRegion afterwards keeps
                        // this narrower clip from affecting the outlines, the glossy band and the
                        // rest of OnPaint.
                        Region nativeRegion = g.Clip;
                        Region region = new Region(outlinePath);
                        region.Intersect(nativeRegion);
                        g.SetClip(region.GetBounds(g));

                        //Draw Circle
                        g.FillPath(pathGradientBrushCenter, elipsePathLowerCenter);
                        g.Clip = nativeRegion;
                    }
                }

                //Draw border bitmap
                using (System.Drawing.Pen border = new Pen(ButtonSelectedBorderOut))
                {
                    g.DrawPath(border, outlinePath);
                }

                // The inner outline, one pixel inside the outer one, uses the lighter BorderIn
                // colour, giving the edge two tones.
                using (System.Drawing.Drawing2D.GraphicsPath outlineInnerPath = RoundRectangle(innerOutlineRect, 3, corners))
                {
                    using (System.Drawing.Pen innerBorder = new System.Drawing.Pen(ButtonSelectedBorderIn))
                    {
                        g.DrawPath(innerBorder, outlineInnerPath);
                    }
                }

                // glossy rect
                using (System.Drawing.Drawing2D.GraphicsPath glossyPath = RoundRectangle(glossyRect, 3, corners & (Corners.NorthWest | Corners.NorthEast)))
                {
                    // Only the top two corners of the glossy band are rounded, and its bottom edge
                    // is straight. The brush runs at 90 degrees, so the colour goes from
                    // GlossyNorth at the top of glossyRect to GlossySouth at its bottom.
                    using (System.Drawing.Drawing2D.LinearGradientBrush glossyGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(glossyRect, ButtonSelectedGlossyNorth, ButtonSelectedGlossySouth, 90.0F))
                    {
                        glossyGradientBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
                        g.FillPath(glossyGradientBrush, glossyPath);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the same five steps as DrawHoverBtn with the Pressed palette, then adds
        /// DrawPressedShadow's darkening strip along the top edge. OnPaint uses it while pressed
        /// with the pointer inside, when BmpPress is null and BmpNormal is not.
        /// </summary>
        private void DrawPressBtn(Graphics g)
        {
            Rectangle r = this.ClientRectangle;
            Rectangle outlineRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right - 1, r.Bottom - 1);
            Rectangle innerOutlineRect = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Bottom - 2);
            Rectangle glossyRect = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Top + Convert.ToInt32(r.Height * 0.36));

            Corners corners = Corners.All;
            using (System.Drawing.Drawing2D.GraphicsPath outlinePath = RoundRectangle(outlineRect, 3, corners))
            {
                using (System.Drawing.SolidBrush fillSolidBursh = new System.Drawing.SolidBrush(ButtonPressedBgOut))
                {
                    g.FillPath(fillSolidBursh, outlinePath);
                }

                //Draw backgroud
                using (System.Drawing.Drawing2D.GraphicsPath elipsePathLowerCenter = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    elipsePathLowerCenter.AddEllipse(new Rectangle(r.Left, r.Top, r.Width, r.Height * 2));
                    elipsePathLowerCenter.CloseFigure();
                    using (System.Drawing.Drawing2D.PathGradientBrush pathGradientBrushCenter = new System.Drawing.Drawing2D.PathGradientBrush(elipsePathLowerCenter))
                    {
                        pathGradientBrushCenter.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
                        pathGradientBrushCenter.CenterPoint = new PointF(Convert.ToSingle(r.Left + r.Width / 2), Convert.ToSingle(r.Bottom));
                        pathGradientBrushCenter.CenterColor = ButtonPressedBgCenter;
                        pathGradientBrushCenter.SurroundColors = new Color[] { ButtonPressedBgOut };

                        System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend(3);
                        blend.Factors = new float[] { 0.0F, 0.8F, 0.2F };
                        blend.Positions = new float[] { 0.0F, 0.3F, 1.0F };

                        Region nativeRegion = g.Clip;
                        Region region = new Region(outlinePath);
                        region.Intersect(nativeRegion);
                        g.SetClip(region.GetBounds(g));

                        //Draw Circle
                        g.FillPath(pathGradientBrushCenter, elipsePathLowerCenter);
                        g.Clip = nativeRegion;
                    }
                }

                //Draw border bitmap
                using (System.Drawing.Pen border = new Pen(ButtonPressedBorderOut))
                {
                    g.DrawPath(border, outlinePath);
                }

                using (System.Drawing.Drawing2D.GraphicsPath outlineInnerPath = RoundRectangle(innerOutlineRect, 3, corners))
                {
                    using (System.Drawing.Pen innerBorder = new System.Drawing.Pen(ButtonPressedBorderIn))
                    {
                        g.DrawPath(innerBorder, outlineInnerPath);
                    }
                }

                // glossy rect
                using (System.Drawing.Drawing2D.GraphicsPath glossyPath = RoundRectangle(glossyRect, 3, corners & (Corners.NorthWest | Corners.NorthEast)))
                {
                    using (System.Drawing.Drawing2D.LinearGradientBrush glossyGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(glossyRect, ButtonPressedGlossyNorth, ButtonPressedGlossySouth, 90.0F))
                    {
                        glossyGradientBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
                        g.FillPath(glossyGradientBrush, glossyPath);
                    }
                }
            }

            DrawPressedShadow(g, outlineRect);
        }

        /// <summary>
        /// Takes the same steps with the Checked palette and adds the same top shadow, so the
        /// checked and pressed faces differ only in colour. It is public, and it returns early on
        /// an empty client area, before any path or gradient brush is built from a zero-sized
        /// rectangle.
        /// </summary>
        public void DrawCheckedBtn(Graphics g)
        {
            Rectangle r = this.ClientRectangle;
            if (r.Height <= 0 || r.Width <= 0)
                return;

            Rectangle outlineRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right - 1, r.Bottom - 1);
            Rectangle innerOutlineRect = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Bottom - 2);
            Rectangle glossyRect = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 2, r.Top + Convert.ToInt32(r.Height * 0.36));

            Corners corners = Corners.All;
            using (System.Drawing.Drawing2D.GraphicsPath outlinePath = RoundRectangle(outlineRect, 3, corners))
            {
                using (System.Drawing.SolidBrush fillSolidBursh = new System.Drawing.SolidBrush(ButtonCheckedBgOut))
                {
                    g.FillPath(fillSolidBursh, outlinePath);
                }

                //Draw backgroud
                using (System.Drawing.Drawing2D.GraphicsPath elipsePathLowerCenter = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    elipsePathLowerCenter.AddEllipse(new Rectangle(r.Left, r.Top, r.Width, r.Height * 2));
                    elipsePathLowerCenter.CloseFigure();
                    using (System.Drawing.Drawing2D.PathGradientBrush pathGradientBrushCenter = new System.Drawing.Drawing2D.PathGradientBrush(elipsePathLowerCenter))
                    {
                        pathGradientBrushCenter.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
                        pathGradientBrushCenter.CenterPoint = new PointF(Convert.ToSingle(r.Left + r.Width / 2), Convert.ToSingle(r.Bottom));
                        pathGradientBrushCenter.CenterColor = ButtonCheckedBgCenter;
                        pathGradientBrushCenter.SurroundColors = new Color[] { ButtonCheckedBgOut };

                        System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend(3);
                        blend.Factors = new float[] { 0.0F, 0.8F, 0.2F };
                        blend.Positions = new float[] { 0.0F, 0.3F, 1.0F };

                        Region nativeRegion = g.Clip;
                        Region region = new Region(outlinePath);
                        region.Intersect(nativeRegion);
                        g.SetClip(region.GetBounds(g));

                        //Draw Circle
                        g.FillPath(pathGradientBrushCenter, elipsePathLowerCenter);
                        g.Clip = nativeRegion;
                    }
                }

                //Draw border bitmap
                using (System.Drawing.Pen border = new Pen(ButtonCheckedBorderOut))
                {
                    g.DrawPath(border, outlinePath);
                }

                using (System.Drawing.Drawing2D.GraphicsPath outlineInnerPath = RoundRectangle(innerOutlineRect, 3, corners))
                {
                    using (System.Drawing.Pen innerBorder = new System.Drawing.Pen(ButtonCheckedBorderIn))
                    {
                        g.DrawPath(innerBorder, outlineInnerPath);
                    }
                }

                // glossy rect
                using (System.Drawing.Drawing2D.GraphicsPath glossyPath = RoundRectangle(glossyRect, 3, corners & (Corners.NorthWest | Corners.NorthEast)))
                {
                    using (System.Drawing.Drawing2D.LinearGradientBrush glossyGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(glossyRect, ButtonCheckedGlossyNorth, ButtonCheckedGlossySouth, 90.0F))
                    {
                        glossyGradientBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
                        g.FillPath(glossyGradientBrush, glossyPath);
                    }
                }
            }

            DrawPressedShadow(g, outlineRect);
        }

        /// <summary>
        /// Shades a 4-pixel strip along the top of r, rounded using Corners.North. The strip fades
        /// from black at alpha 50 at its top to fully transparent at its bottom. For example, an
        /// outline of (0,0)-(99,29) gives a shadow strip of (0,0)-(99,4).
        /// </summary>
        private void DrawPressedShadow(Graphics g, Rectangle r)
        {
            Rectangle shadowRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Top + 4);
            using (System.Drawing.Drawing2D.GraphicsPath shadowPath = RoundRectangle(shadowRect, 3, Corners.North))
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush shadowGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(shadowRect, Color.FromArgb(50, Color.Black), Color.FromArgb(0, Color.Black), 90.0F))
                {
                    shadowGradientBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
                    g.FillPath(shadowGradientBrush, shadowPath);
                }
            }
        }

        /// <summary>
        /// Returns a new Bitmap with the same pixel size as normalImage, drawn through
        /// DisabledImageColorMatrix so it comes out gray, lighter and partly transparent. The
        /// caller owns the result; this class caches it in m_bmpDisable or m_bmpImageDisable. A
        /// null normalImage throws when its Size is read.
        /// </summary>
        public static Bitmap CreateDisabledImage(Image normalImage)
        {
            ImageAttributes atts = new ImageAttributes();
            atts.ClearColorKey();
            atts.SetColorMatrix(DisabledImageColorMatrix);

            Size s = normalImage.Size;

            Bitmap ret = new Bitmap(s.Width, s.Height);
            Graphics g = Graphics.FromImage(ret);

            // The source rectangle is given in pixels and matches the destination, so the image is
            // copied one to one, with only the colour matrix applied.
            g.DrawImage(normalImage, new Rectangle(0, 0, s.Width, s.Height), 0, 0, s.Width, s.Height, GraphicsUnit.Pixel, atts);
            g.Dispose();

            return ret;
        }

        /// <summary>
        /// Any mouse button sets the pressed flag, not just the left one. Refresh repaints at once
        /// rather than waiting for a queued paint.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            {
                m_bPress = true;
                this.Refresh();
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // A toggled button flips its check only on a left-button release while the pointer is
            // still over it, so dragging off before releasing cancels the flip. The flip happens
            // before base.OnMouseUp, so anything raised from the base call already sees the new
            // Checked value.
            if(m_bToggled && mevent.Button == MouseButtons.Left)
            {
                if(m_bHover)
                {
                    m_bChecked = !m_bChecked;
                }
            }

            base.OnMouseUp(mevent);

            {
                // The pressed flag is cleared on release of any button, matching OnMouseDown,
                // which sets it for any button.
                m_bPress = false;
                this.Refresh();
            }
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            // Hover is re-tested here only while the left button is held. Dragging a press outside
            // the button therefore swaps the pressed face for the hover face, and dragging back
            // restores it. Without a held left button, hover comes only from OnMouseEnter and
            // OnMouseLeave, and the repaint runs only when the flag actually changes.
            if (mevent.Button == MouseButtons.Left)
            {
                bool bHover = this.ClientRectangle.Contains(mevent.X, mevent.Y);
                if (m_bHover != bHover)
                {
                    m_bHover = bHover;
                    this.Refresh();
                }
            }
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);

            // Entering always marks hover and repaints, so the hover face appears even without a
            // press.
            this.m_bHover = true;

            this.Refresh();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);

            // Leaving clears hover, so a button that is still pressed falls into OnPaint's third
            // branch, and one that is not pressed shows its normal or checked face.
            this.m_bHover = false;

            this.Refresh();
        }

        /// <summary>
        /// BmpNormal is the base background for every state; when it is null, the base Button
        /// paints everything. Setting this or any other bitmap property does not invalidate the
        /// control, so the change shows on the next repaint.
        /// </summary>
        public Bitmap BmpNormal
        {
            get { return this.m_bmpNormal; }
            set
            {
                this.m_bmpNormal = value;
            }
        }

        public Bitmap BmpHover
        {
            get { return this.m_bmpHover; }
            set
            {
                this.m_bmpHover = value;
            }
        }

        public Bitmap BmpPress
        {
            get { return this.m_bmpPress; }
            set
            {
                this.m_bmpPress = value;
            }
        }

        /// <summary>
        /// This property also serves as the cache for the generated gray background. If left null,
        /// it is filled from BmpNormal on the first disabled paint, and setting it to null makes
        /// the next disabled paint regenerate it.
        /// </summary>
        public Bitmap BmpDisable
        {
            get { return this.m_bmpDisable; }
            set
            {
                this.m_bmpDisable = value;
            }
        }

        public Bitmap BmpChecked
        {
            get { return this.m_bmpChecked; }
            set
            {
                this.m_bmpChecked = value;
            }
        }

        public Bitmap ImageHover
        {
            get { return this.m_bmpImageHover; }
            set
            {
                this.m_bmpImageHover = value;
            }
        }
        public Bitmap ImagePress
        {
            get { return this.m_bmpImagePress; }
            set
            {
                this.m_bmpImagePress = value;
            }
        }
        /// <summary>
        /// This property doubles as the cache for the gray copy of base.Image made by GetCurImage.
        /// Set it to null to have that copy regenerated after changing Image.
        /// </summary>
        public Bitmap ImageDisable
        {
            get { return this.m_bmpImageDisable; }
            set
            {
                this.m_bmpImageDisable = value;
            }
        }
        public Bitmap ImageChecked
        {
            get { return this.m_bmpImageChecked; }
            set
            {
                this.m_bmpImageChecked = value;
            }
        }

        /// <summary>
        /// When true, left clicks flip Checked in OnMouseUp, and the checked face and image are
        /// shown while Checked is true. When false, Checked is stored but never drawn.
        /// </summary>
        public bool Toggled
        {
            get { return this.m_bToggled; }
            set
            {
                this.m_bToggled = value;
            }
        }
        /// <summary>
        /// Setting this property invalidates the control so the face updates. The flip in OnMouseUp
        /// writes the field directly and repaints with Refresh instead.
        /// </summary>
        public bool Checked
        {
            get { return this.m_bChecked; }
            set
            {
                this.m_bChecked = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Controls the one-pixel press nudge of the foreground image in OnPaint; setting it
        /// invalidates the control.
        /// </summary>
        public bool ClickImageOffset
        {
            get { return m_bClickImageOffset; }
            set
            {
                m_bClickImageOffset = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Stores the four insets later passed to FSUtility.DrawNineGrid. Passing -1 for all four
        /// returns to centred drawing, and any other combination enables the nine-grid path.
        /// Nothing is invalidated here, so the new layout appears on the next paint.
        /// </summary>
        public void SetNineGridStretch(int nLeft, int nTop, int nRight, int nBottom)
        {
            m_nNineGridLeft = nLeft;
            m_nNineGridTop = nTop;
            m_nNineGridRight = nRight;
            m_nNineGridBottom = nBottom;
        }

        ////////////////////////////////////////////////////////////////////
        // Data members:

		private Bitmap m_bmpNormal;
		/// <summary>
		/// These per-state background bitmaps sit alongside m_bmpNormal. A null hover, press or
		/// checked bitmap falls back to the vector face under m_bmpNormal, while a null disabled
		/// bitmap is generated from m_bmpNormal.
		/// </summary>
		private Bitmap m_bmpHover;
		private Bitmap m_bmpPress;
		private Bitmap m_bmpDisable;
        private Bitmap m_bmpChecked;

        /// <summary>
        /// These are the foreground images for each state, drawn centred over the background. Each
        /// null entry falls back to base.Image, and the disabled one is generated from it.
        /// </summary>
        private Bitmap m_bmpImageHover;
        private Bitmap m_bmpImagePress;
        private Bitmap m_bmpImageDisable;
        private Bitmap m_bmpImageChecked;

        /// <summary>
        /// A value of -1 in all four fields means nine-grid stretching is off.
        /// </summary>
        private int m_nNineGridLeft = -1;
        private int m_nNineGridTop = -1;
        private int m_nNineGridRight = -1;
        private int m_nNineGridBottom = -1;

		/// <summary>
		/// This input state is shared by the mouse handlers and both selection methods. m_bPress
		/// follows any button going down and up, and m_bHover follows enter, leave and the pointer
		/// position during a left drag. m_bChecked only affects drawing while m_bToggled is true.
		/// </summary>
		private bool m_bPress;
		private bool m_bHover;
        private bool m_bChecked;
        private bool m_bToggled;

        private bool m_bClickImageOffset;

        private Color ButtonSelectedBgOut;
        private Color ButtonSelectedBgCenter;
        private Color ButtonSelectedBorderOut;
        private Color ButtonSelectedBorderIn;
        private Color ButtonSelectedGlossyNorth;
        private Color ButtonSelectedGlossySouth;

        private Color ButtonPressedBgOut;
        private Color ButtonPressedBgCenter;
        private Color ButtonPressedBorderOut;
        private Color ButtonPressedBorderIn;
        private Color ButtonPressedGlossyNorth;
        private Color ButtonPressedGlossySouth;

        private Color ButtonCheckedBgOut;
        private Color ButtonCheckedBgCenter;
        private Color ButtonCheckedBorderOut;
        private Color ButtonCheckedBorderIn;
        private Color ButtonCheckedGlossyNorth;
        private Color ButtonCheckedGlossySouth;

        /// <summary>
        /// The matrix is built on first use and shared by every ImageButton.
        /// </summary>
        private static System.Drawing.Imaging.ColorMatrix _disabledImageColorMatrix;
        private static System.Drawing.Imaging.ColorMatrix DisabledImageColorMatrix
        {
            get
            {
                // GDI+ treats a pixel as the row vector (R, G, B, A, 1) times the matrix. The
                // first matrix gives each of R, G and B the same sum, 0.2125R + 0.2577G + 0.0361B,
                // plus 0.38 from its last row, so the result is gray and lifted. For example,
                // black becomes 0.38 (about 97 of 255), and white becomes 0.8863 (about 226).
                if (_disabledImageColorMatrix == null)
                {
                    //The ColorMatrix which will convert the Color of the image to gray
                    float[][] matrix1 = new float[][] 
                {
                    new float[] { 0.2125F, 0.2125F, 0.2125F, 0, 0 },
                    new float[] { 0.2577F, 0.2577F, 0.2577F, 0, 0 },
                    new float[] { 0.0361F, 0.0361F, 0.0361F, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 0.38F, 0.38F, 0.38F, 0, 1F }
                };

                    // The second matrix leaves colour unchanged and scales alpha to 70 percent, so
                    // an opaque pixel ends near 178 of 255.
                    float[][] matrix2 = new float[][] 
                {
                    new float[] { 1, 0, 0, 0, 0 },
                    new float[] { 0, 1, 0, 0, 0 },
                    new float[] { 0, 0, 1, 0, 0 },
                    new float[] { 0, 0, 0, .7f, 0 },
                    new float[] { 0, 0, 0, 0, 0 }
                };


                    // MultiplyColorMatrix returns its second argument times its first, so this
                    // product is matrix1 times matrix2: the gray-and-lift step applies first and
                    // the alpha scaling second. The product's first three rows keep the gray
                    // weights, its alpha row becomes (0, 0, 0, 0.7, 0), and its last row becomes
                    // (0.38, 0.38, 0.38, 0, 0).
                    _disabledImageColorMatrix = MultiplyColorMatrix(matrix2, matrix1);

                }

                return _disabledImageColorMatrix;
            }
        }

        /// <summary>
        /// Multiplies two 5x5 jagged arrays. Entry [k][j] of the result is the sum over i of
        /// matrix2[k][i] * matrix1[i][j], which makes the result matrix2 times matrix1. Under the
        /// ColorMatrix row-vector convention, that applies matrix2's transform to a colour first
        /// and matrix1's second. Both arrays need five rows of at least five entries each, or the
        /// indexing throws.
        /// </summary>
        internal static System.Drawing.Imaging.ColorMatrix MultiplyColorMatrix(float[][] matrix1, float[][] matrix2)
        {
            int columns = 5;
            float[][] newMatrix = new float[columns][];

            int i;
            for (i = 0; i < columns; i++)
            {
                newMatrix[i] = new float[columns];
            }

            float[] vector = new float[columns];
            for (int j = 0; j < columns; j++)
            {
                //store this column in an array for quicker access
                for (i = 0; i < columns; i++)
                {
                    vector[i] = matrix1[i][j];
                }
                // Each row k of matrix2 is dotted with the stored column of matrix1 to give
                // newMatrix[k][j].
                for (int k = 0; k < columns; k++)
                {
                    float[] newColumn = matrix2[k];
                    float sum = 0;
                    for (i = 0; i < columns; i++)
                    {
                        sum += newColumn[i] * vector[i];
                    }
                    newMatrix[k][j] = sum;
                }
            }

            return new System.Drawing.Imaging.ColorMatrix(newMatrix);
        }

	}
}
