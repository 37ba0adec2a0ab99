/*
 * Builds a 21-segment level meter from picture boxes laid over a panel, lighting a leading run of
 * them for a volume.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SydeTo
{
    public class VolumeBar
    {
        private PictureBox[] _picBoxAry = new PictureBox[21];

        public VolumeBar(Panel backPanel)
        {
            for (int i = 0; i < _picBoxAry.Length; i++)
            {
                _picBoxAry[i] = new PictureBox();
                _picBoxAry[i].Visible = false;
                // Sharing the panel's parent makes the copied Top and Left line up, and
                // BringToFront draws the boxes above the panel.
                _picBoxAry[i].Parent = backPanel.Parent;
                _picBoxAry[i].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                _picBoxAry[i].BringToFront();

                // Example: a 484-pixel panel gives (484 - 64) / 21 = 20, plus 4, so each box is 24
                // wide.
                _picBoxAry[i].Width = (System.Convert.ToInt32((backPanel.Width - 64) / 21d) + 4);
                _picBoxAry[i].Height = backPanel.Height;
                _picBoxAry[i].Top = backPanel.Top;

                // compute x axis of picbox
                if (i == 0)
                {
                    _picBoxAry[i].Left = backPanel.Left;
                }
                else
                {
                    // Each box overlaps the previous one by a pixel.
                    _picBoxAry[i].Left = _picBoxAry[i - 1].Left + _picBoxAry[i - 1].Width - 1;
                }

                // set the bar color
                if (i < 2)
                {
                    _picBoxAry[i].BackColor = Color.Yellow;
                }
                else if (i < 13)
                {
                    _picBoxAry[i].BackColor = Color.Lime;
                }
                else
                {
                    _picBoxAry[i].BackColor = Color.Red;
                }
            }

            // Boxes 24 wide that step 23 pixels end 484 pixels past Left, which becomes the panel
            // width.
            backPanel.Width = _picBoxAry[20].Left + _picBoxAry[20].Width - backPanel.Left;
        }

        public void SetVolume(int value)
        {
            // 50 gives 10.5, truncated to 10 lit boxes; 100 lights all 21, and zero or less lights
            // none.
            int idx = (int)((value / 100.0) * _picBoxAry.Length);

            for (int i = 0; i < _picBoxAry.Length; i++)
            {
                if (i < idx)
                {
                    _picBoxAry[i].Visible = true;
                }
                else
                {
                    _picBoxAry[i].Visible = false;
                }
            }
        }
    }
}
