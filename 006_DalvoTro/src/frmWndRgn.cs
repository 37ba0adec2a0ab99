/*
 * Shows a borderless, always-on-top lime window whose shape is cut down by a window region to a
 * thin rectangular ring, marking the screen area to be recorded on the monitor Global.hRecMonitor.
 * SetWndRect takes an inner rectangle, clamps it to the monitor, turns the ring yellow when
 * IsSizeOutOfRange rejects its size, stores the outer rectangle in the m_nOut fields and has SetUI
 * rebuild the region from them. Maximize and Minimize stretch the window over the monitor or
 * shrink it to one pixel at its top-left corner, and m_bMinimized makes repeated calls do nothing.
 * The Rec properties turn the stored outer rectangle back into the inner recording area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SydeTo;

namespace DalvoTro
{
	/// <summary>
	/// Summary description for frmWndRgn.
	/// </summary>
	public class frmWndRgn : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// 滑鼠框選的可修改外部寬度像素
		private const int WNDLINE_PIXEL = 2;

		// 所支援的錄製範圍最小長寬像素
		private const int MIN_REC_WIDTH = 256;
		private const int MIN_REC_HEIGHT = 256;
		// 所支援的錄製範圍最大長寬像素
		private const int MAX_REC_WIDTH = 4096;
		private const int MAX_REC_HEIGHT = 2560;

		// 初始時（即不被框選前）矩形視窗的內外部長寬
		private const int DEFAULT_OUT_WIDTH = 644;
		/// <summary>
		/// Default outer size; removing the 2-pixel ring on each side leaves a 640 x 360 recording
		/// area, e.g. RecWidth = 644 - 2 * 2 = 640.
		/// </summary>
		private const int DEFAULT_OUT_HEIGHT = 364;
		
		// 矩形視窗外部
		private int m_nOutLeft;
		/// <summary>
		/// Outer rectangle of the ring, relative to the window's top-left corner as SetWindowRgn
		/// expects; Maximize puts that corner at the monitor's top-left.
		/// </summary>
		private int m_nOutTop;
		private int m_nOutWidth;
		private int m_nOutHeight;
	
		// 區域物件
		private IntPtr m_hRgn = IntPtr.Zero;
		/// <summary>
		/// Inner rectangle that SetUI subtracts from the outer one; it stays held after SetUI and
		/// is deleted by the next ClearRgn.
		/// </summary>
		private IntPtr m_hCurOutRgn = IntPtr.Zero;

		// 目前最小化旗號
		public bool m_bMinimized = true;

		public frmWndRgn()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// frmWndRgn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Lime;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmWndRgn";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "frmWndRgn";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWndRgn_FormClosing);
			this.Load += new System.EventHandler(this.frmWndRgn_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 最小化該螢幕外框線區域視窗。
		/// </summary>
		public void Minimize()
		{
			// Already shrunk, so a repeated call does nothing.
			if(m_bMinimized)
				return;
			
			RECT	  rcResult;
			rcResult = new RECT();
			
			// 要讓隸屬於特定顯示器的該螢幕外框線區域視窗移到此位置上
			Global.GetScrnRect(Global.hRecMonitor, ref rcResult);

			// A 1 x 1 window hides the ring without closing the form; the window region is left as
			// it was.
			this.Width = 1;
			this.Height = 1;
			this.Location = new Point(rcResult.Left, rcResult.Top);
			this.BackColor = System.Drawing.Color.Black;  // 對錄影沒有影響
			m_bMinimized = true;
			return;
		}
	
		/// <summary>
		/// 最大化該螢幕外框線區域視窗
		/// </summary>
		public void Maximize()
		{
			if(!m_bMinimized)
				return;
			
			RECT	  rcResult;
			rcResult = new RECT();
			
			// 要讓隸屬於特定顯示器的該螢幕外框線區域視窗移到此位置上
			Global.GetScrnRect(Global.hRecMonitor, ref rcResult);
						
			// SetWndRect lets the inner right and bottom reach the monitor size, so the outer ring
			// can end 2 pixels past it, e.g. right 1920 gives outer right 1922; the wider window
			// keeps that edge inside it.
			this.Width = rcResult.Right - rcResult.Left + 2; // 須將視窗再擴大 2 個 pixels
			this.Height = rcResult.Bottom - rcResult.Top + 2; // 須將視窗再擴大 2 個 pixels
			this.Location = new Point(rcResult.Left, rcResult.Top);
			m_bMinimized = false;
			return;
		}

		/// <summary>
		/// 讓錄製區域呈現內外框線的外框線
		/// 內外框線共要有下面這種效果
		/// Point(nWndLeft - 2, nWndTop - 2)
		///                   边 线
		///  -----------------------------------------
		///  |                                       |  
		///  |     -----------------------------     |
		///  |     |                           |     |  边 线
		///  |     |                           |     |
		///  |     |                           |     |
		///  |     |                           |     |
		///  |     -----------------------------     |
		///  |                                       |  
		///  ----------------------------------------- 
		///                                         Point (nWndRight + 2, nWndBottom + 2)
		/// </summary>
		/// <param name="nWndLeft">要畫視窗的左上 x 座標</param>
		/// <param name="nWndTop">要畫視窗的左上 y 座標</param>
		/// <param name="nWndRight">要畫視窗的右下 x 座標</param>
		/// <param name="nWndBottom">要畫視窗的右下 y 座標</param>
		public void SetWndRect(int nWndLeft, int nWndTop, int nWndRight, int nWndBottom)
		{
			//將錄製範圍定在顯示螢幕所在範圍內
			int nScrnWidth = Global.GetScrnWidth(Global.hRecMonitor);
			int nScrnHeight = Global.GetScrnHeight(Global.hRecMonitor);
			// Left and top are floored at 0 and right and bottom capped at the monitor size; a
			// rectangle with right below left is passed on unchanged, and IsSizeOutOfRange then
			// rejects it.
			nWndLeft = (nWndLeft < 0) ? 0 : nWndLeft;
			nWndTop = (nWndTop < 0) ? 0 : nWndTop;
			nWndRight = (nWndRight > nScrnWidth) ? nScrnWidth : nWndRight;
			nWndBottom = (nWndBottom > nScrnHeight) ? nScrnHeight : nWndBottom;

			// 判斷錄製視窗大小的合理性
			if( IsSizeOutOfRange(nWndLeft, nWndTop, nWndRight, nWndBottom) )
			{
				// Yellow warns that the size is rejected; the rectangle is still applied as given.
				this.BackColor = Color.Yellow;
			}
			else
			{
				this.BackColor = Color.Lime;
			}

			// 矩形視窗（即所謂的「外框線」）總長寬
			m_nOutLeft = nWndLeft - WNDLINE_PIXEL;
			m_nOutTop = nWndTop - WNDLINE_PIXEL;
			
			m_nOutWidth = (nWndRight + WNDLINE_PIXEL) - m_nOutLeft;
			m_nOutHeight = (nWndBottom + WNDLINE_PIXEL) - m_nOutTop;
			
			// SetUI must run after the m_nOut fields are set, since it builds the region from
			// them.
			SetUI();
			
			// Notify the settings form, if one is open, once the new area is in place.
			if(frmAreaSetting.Current != null)
				frmAreaSetting.Current.UpdateAreaInfo();
		}
	

		/// <summary>
		/// 判断录制视窗大小的合理性，如果不合格，返回 true
		/// </summary>
		private bool IsSizeOutOfRange(int nWndLeft, int nWndTop, int nWndRight, int nWndBottom)
		{
			int nScrnWidth, nScrnHeight, nRecWidth, nRecHeight;

			nScrnWidth = Global.GetScrnWidth(Global.hRecMonitor);
			nScrnHeight = Global.GetScrnHeight(Global.hRecMonitor);

			nWndLeft = (nWndLeft < 0) ? 0 : nWndLeft;
			nWndTop = (nWndTop < 0) ? 0 : nWndTop;
			nWndRight = (nWndRight > nScrnWidth) ? nScrnWidth : nWndRight;
			nWndBottom = (nWndBottom > nScrnHeight) ? nScrnHeight : nWndBottom;

			nRecWidth = nWndRight - nWndLeft;
			// The width is trimmed to a multiple of 4 for this check only; the caller's rectangle
			// is not changed. Pixels come off the side not touching the monitor edge, e.g. left
			// 10, right 525: width 515, remainder 3, so left becomes 11 and right 523, width 512.
			// A negative width gives a negative remainder, matches no case and fails the minimum.
			switch (nRecWidth % 4)
			{
				case 1:
					if (nWndRight == nScrnWidth)
						nWndLeft++;
					else
						nWndRight--;
					break;
				case 2:
					if ( nWndLeft==0 )
						nWndRight -= 2;
					else if ( nWndRight == nScrnWidth )
						nWndLeft += 2;
					else
					{
						nWndLeft++;
						nWndRight--;
					}
					break;
				case 3:
					if ( nWndLeft==0 )
						nWndRight -= 3;
					else if ( nWndRight == nScrnWidth )
						nWndLeft += 3;
					else
					{
						nWndLeft++;
						nWndRight -= 2;
					}
					break;
			}


			nRecHeight = nWndBottom - nWndTop;
			// The height is trimmed the same way, taking pixels from the top when the bottom
			// touches the monitor edge.
			switch (nRecHeight % 4)
			{
				case 1:
					if (nWndBottom == nScrnHeight)
						nWndTop++;
					else
						nWndBottom--;
					break;
				case 2:
					if ( nWndTop==0 )
						nWndBottom -= 2;
					else if ( nWndBottom == nScrnHeight )
						nWndTop += 2;
					else
					{
						nWndTop++;
						nWndBottom--;
					}
					break;
				case 3:
					if ( nWndTop==0 )
						nWndBottom -= 3;
					else if ( nWndBottom == nScrnHeight )
						nWndTop += 3;
					else
					{
						nWndTop++;
						nWndBottom -= 2;
					}
					break;
			}


			nRecWidth = nWndRight - nWndLeft;
			nRecHeight = nWndBottom - nWndTop;

			// Both bounds are inclusive: a width of 256 or 4096 passes, 255 fails.
			if (nRecWidth < MIN_REC_WIDTH || nRecWidth > MAX_REC_WIDTH || nRecHeight < MIN_REC_HEIGHT || nRecHeight > MAX_REC_HEIGHT)
				return true;
			return false;
		}
		
		private void frmWndRgn_Load(object sender, System.EventArgs e)
		{
			// The default ring is centred on the monitor, e.g. width 1920: left = (1920 - 644) / 2
			// = 638.
			m_nOutWidth = DEFAULT_OUT_WIDTH;
			m_nOutHeight = DEFAULT_OUT_HEIGHT;			

			// 讓外畫線區域視窗内點定在螢幕視窗中心點
			m_nOutLeft = (Global.GetScrnWidth(Global.hRecMonitor) - m_nOutWidth) / 2;
			m_nOutTop = (Global.GetScrnHeight(Global.hRecMonitor) - m_nOutHeight) / 2;
							

			// m_bMinimized starts true, so this first Maximize runs and spreads the window over
			// the monitor before the region is applied.
			Maximize();

			SetUI();
		}

		private void frmWndRgn_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Frees the inner region handle still held from the last SetUI.
			ClearRgn();
		}

		/// <summary>
		/// 依據外部寬度，設定UI
		/// </summary>
		private void SetUI()
		{
			// Delete any handles left from the last call before creating new ones.
			ClearRgn();
			m_hRgn = WinApi.CreateRectRgn(m_nOutLeft, m_nOutTop, m_nOutLeft + m_nOutWidth, m_nOutTop + m_nOutHeight);
			// Inset by 2 pixels, the same as WNDLINE_PIXEL, so the ring's thickness matches the
			// offset the Rec properties remove.
			m_hCurOutRgn = WinApi.CreateRectRgn(m_nOutLeft + 2, m_nOutTop + 2, m_nOutLeft + m_nOutWidth - 2, m_nOutTop + m_nOutHeight - 2);

			// Outer minus inner leaves only the ring, so the window is drawn and takes mouse input
			// only on the frame, and the area inside stays visible and clickable.
			WinApi.CombineRgn(m_hRgn, m_hRgn, m_hCurOutRgn, 4); // RGN_DIFF
			WinApi.SetWindowRgn(this.Handle, m_hRgn, true);
			// The system owns the region once it is set on the window.
			m_hRgn = IntPtr.Zero;
		}
		
		/// <summary>
		/// 清楚區域資訊
		/// </summary>

		private void ClearRgn()
		{
			if(m_hRgn != IntPtr.Zero){
				WinApi.DeleteObject(m_hRgn);
				m_hRgn = IntPtr.Zero;
			}

			if(m_hCurOutRgn != IntPtr.Zero){
				WinApi.DeleteObject(m_hCurOutRgn);
				m_hCurOutRgn = IntPtr.Zero;
			}
		}

		/// <summary>
		/// 取得外部區域的左方座標
		/// </summary>
		/// <returns></returns>
		public int RecLeft{
			get{
				return m_nOutLeft + WNDLINE_PIXEL;
			}
		}
		/// <summary>
		/// 取得外部區域的右方座標
		/// </summary>
		/// <returns></returns>
		public int RecRight{
			get{
				// Inclusive right edge: outer left 98 and width 644 give 98 + 644 - 2 - 1 = 739,
				// one less than the right passed to SetWndRect, while RecWidth is 640.
				return m_nOutLeft + m_nOutWidth - WNDLINE_PIXEL - 1;
			}
		}
		/// <summary>
		/// 取得外部區域的上方座標
		/// </summary>
		/// <returns></returns>
		public int RecTop{
			get{
				return m_nOutTop + WNDLINE_PIXEL;
			}
		}
		/// <summary>
		/// 取得外部區域的下方座標
		/// </summary>
		/// <returns></returns>
		public int RecBottom{
			get{
				// Inclusive bottom edge, worked out as for RecRight.
				return m_nOutTop + m_nOutHeight - WNDLINE_PIXEL - 1;
			}
		}

		/// <summary>
		/// 取得錄影區域的寬
		/// </summary>
		public int RecWidth{
			get{
				return m_nOutWidth - 2 * WNDLINE_PIXEL;
			}
		}

		/// <summary>
		/// 取得錄影區域的高
		/// </summary>
		public int RecHeight{
			get{
				return m_nOutHeight - 2 * WNDLINE_PIXEL;
			}
		}
	}
}
