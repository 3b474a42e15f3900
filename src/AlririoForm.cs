/*
 * Draws a custom skinned frame in the non-client area of a Windows Forms form, using bitmaps
 * loaded by name from the form's resources. WndProc shrinks the client rectangle on WM_NCCALCSIZE
 * by the border and title bitmap sizes, paints the frame itself on WM_NCPAINT and WM_NCACTIVATE,
 * and tracks the mouse over drawn close, maximize and minimize buttons. DrawCaption stores each
 * button's rectangle as it draws it, and CaptionHitTest checks mouse points against those stored
 * rectangles, so buttons respond only after a paint has run. Button states are Status values that
 * also index four-image lists, and a state change calls InvalidateNonClient to force the frame to
 * be recalculated and redrawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

namespace EvteVia
{
	/// <summary>
	/// AlririoForm 的摘要描述。
	/// </summary>
	public class AlririoForm : System.Windows.Forms.Form
	{
		#region 自訂WndProc

		/// <summary>
		/// Returns a device context covering the whole window, frame included; DoPaintNC pairs it
		/// with ReleaseDC.
		/// </summary>
		[DllImport("User32.dll")]
		static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("User32.dll")]
		static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X,int Y, int cx, int cy, uint uFlags);

		/// <summary>
		/// InvalidateNonClient combines six of these flags so the frame is recalculated and
		/// repainted without moving, resizing, reordering or activating the window.
		/// </summary>
		const uint SWP_NOSIZE			= 0x0001;
		const uint SWP_NOMOVE			= 0x0002;
		const uint SWP_NOZORDER			= 0x0004;
		const uint SWP_NOREDRAW			= 0x0008;
		const uint SWP_NOACTIVATE		= 0x0010;
		const uint SWP_FRAMECHANGED		= 0x0020;
		const uint SWP_SHOWWINDOW		= 0x0040;
		const uint SWP_HIDEWINDOW		= 0x0080;
		const uint SWP_NOCOPYBITS		= 0x0100;
		const uint SWP_NOOWNERZORDER	= 0x0200;
		const uint SWP_NOSENDCHANGING	= 0x0400;		

		[DllImport("user32.dll")]
		static extern IntPtr GetForegroundWindow();

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case 0x83: //WM_NCCALCSIZE
					// With a nonzero wParam, lParam points to NCCALCSIZE_PARAMS whose first
					// rectangle becomes the client area once shrunk; base never sees this message,
					// so the client inset comes only from the bitmap sizes.
					if( m.WParam != IntPtr.Zero) //BOOL bCalcValidRects
					{						
						NCCALCSIZE_PARAMS ncsp = (NCCALCSIZE_PARAMS)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(NCCALCSIZE_PARAMS));

						// Example: a 5 px top bitmap and a 30 px title bitmap put the client top
						// 35 px below the window top.
						ncsp.rgrc0.Top += m_bmpTop.Height + m_bmpTitle.Height;
						ncsp.rgrc0.Bottom -= m_bmpBottom.Height;
						ncsp.rgrc0.Left += m_bmpLeft.Width;
						ncsp.rgrc0.Right -= m_bmpRight.Width;
						
						// Writes the edited struct back into the system's buffer; without it the
						// inset is lost.
						System.Runtime.InteropServices.Marshal.StructureToPtr(ncsp, m.LParam, false);						
					}
					break;
				case 0x85: //WM_NCPAINT
					// Returns without calling base so the standard frame is not painted over the
					// custom one.
					DoPaintNC(m.HWnd);	
					return;					
				case 0x86: //WM_NCACTIVATE							
					// Default activation handling runs first; the custom frame is then repainted
					// over its result, with buttons shown disabled while inactive and normal while
					// active.
					base.WndProc (ref m);
					if( m.WParam == IntPtr.Zero)
					{						
						m_nCloseStatus = m_nMaxStatus = m_nMinStatus = (int)Status.Disable;
					}
					else
					{						
						m_nCloseStatus = m_nMaxStatus = m_nMinStatus = (int)Status.Normal;
					}
					DoPaintNC(m.HWnd);
					
					if( m.WParam != IntPtr.Zero)
					{
						m.WParam = IntPtr.Zero;
						break;
					}
					
					return;
				case 0xa0: //WM_NCMOUSEMOVE
				case 0xa1: //WM_NCLBUTTONDOWN
					bool bCaptionChanged = false;
					// Hover and press states are tracked only while this form is the foreground
					// window.
					if ( GetForegroundWindow() == Handle)
					{				
						// lParam packs the screen x and y into one int; converting to client
						// coordinates and adding the left width and top plus title heights gives
						// window coordinates, matching the rectangles DrawCaption recorded.
						// Example: left 4, top+title 35, client point (-10,-20) becomes (-6,15).
						Point pt = PointToClient(new Point(m.LParam.ToInt32()));
						pt.Offset(m_bmpLeft.Width, m_bmpTop.Height + m_bmpTitle.Height);
						// The |= operator does not short-circuit, so all three buttons are tested
						// and any left by the mouse resets to Normal.
						bCaptionChanged |= CaptionHitTest(m.Msg, pt, m_recClose, ref m_nCloseStatus);
						bCaptionChanged |= CaptionHitTest(m.Msg, pt, m_recMax, ref m_nMaxStatus);
						bCaptionChanged |= CaptionHitTest(m.Msg, pt, m_recMin, ref m_nMinStatus);
					}

					// Any state change repaints the frame and skips base handling of this message.
					if ( bCaptionChanged)
						InvalidateNonClient();
					else
						base.WndProc (ref m);

					break;
				case 0xa2: //WM_NCLBUTTONUP
				{
					Point pt = PointToClient(new Point(m.LParam.ToInt32()));
					pt.Offset(m_bmpLeft.Width, m_bmpTop.Height + m_bmpTitle.Height);
					
					// Buttons are checked close, then maximize, then minimize; the first one
					// reporting a change acts and ends processing.
					if ( CaptionHitTest(m.Msg, pt, m_recClose, ref m_nCloseStatus))
					{
						// DialogResult is set before Close so a ShowDialog caller receives Cancel.
						DialogResult = System.Windows.Forms.DialogResult.Cancel;
						Close();
						return;
					}
					else if( CaptionHitTest(m.Msg, pt, m_recMax, ref m_nMaxStatus))
					{
						if (WindowState == FormWindowState.Maximized)
						{
							WindowState = FormWindowState.Normal;							
						}
						else
						{
							WindowState = FormWindowState.Maximized;							
						}
						return;
					}
					else if( CaptionHitTest(m.Msg, pt, m_recMin, ref m_nMinStatus))
					{
						WindowState = FormWindowState.Minimized;
						return;
					}
					else
					{
						base.WndProc (ref m);
					}
				}
					break;
				case 0xa3: //WM_NCLBUTTONDBLCLK
					// Double-clicking the frame maximizes only from Normal and only when the
					// maximize button is enabled.
					if ( (AlririoMaximizeBox) && (WindowState == FormWindowState.Normal))
					{
						WindowState = FormWindowState.Maximized;
						return;
					}
					base.WndProc (ref m);
					break;
				default:
					base.WndProc (ref m);
					break;
			}
		}
		#endregion

		#region 自訂繪圖函數

		/// <summary>
		/// Paints through a window DC so drawing can cover the frame; the Graphics is disposed
		/// before the DC is released.
		/// </summary>
		void DoPaintNC(IntPtr handle)
		{
			IntPtr hdc = GetWindowDC(handle);
			Graphics g = Graphics.FromHdc(hdc);
			
			DrawBorder(g);
			DrawCaption(g);
			DrawTitle(g);

			g.Dispose();
			ReleaseDC(handle, hdc);
		}

		/// <summary>
		/// Corners are drawn at natural size; top and bottom edges stretch a one-pixel-wide column,
		/// and the sides stretch a one-pixel-high row. Example: width 400 with 10 px corners gives
		/// a 380 px top strip.
		/// </summary>
		void DrawBorder(Graphics g)
		{
			//繪邊線
			//左上
			g.DrawImage(m_bmpLT, new Rectangle(0,0,m_bmpLT.Width,m_bmpLT.Height));

			//頂端to填滿
			g.DrawImage(m_bmpTop, new Rectangle(m_bmpLT.Width, 0, Width - m_bmpLT.Width - m_bmpRT.Width, m_bmpTop.Height)
				, 0, 0, 1, m_bmpTop.Height, GraphicsUnit.Pixel);

			//頂端 Logo
			g.DrawImage(m_bmpName, new Rectangle(m_bmpLT.Width, 0, m_bmpName.Width, m_bmpName.Height));							
			
			//右上
			g.DrawImage(m_bmpRT, new Rectangle(Width - m_bmpRT.Width, 0, m_bmpRT.Width, m_bmpRT.Height));

			//頂端 Title
			Font nameFont = new Font("Arial",12.5f,FontStyle.Bold,GraphicsUnit.Pixel,((byte)(0)));
			SolidBrush nameBrush = new SolidBrush(m_clrBorderTitle);
			g.DrawString(m_strBorderTitle,nameFont,nameBrush,16.0f,5.0f);
			nameBrush.Dispose();
			nameFont.Dispose();
			

			//左側
			g.DrawImage(m_bmpLeft, new Rectangle(0, m_bmpTop.Height, m_bmpLeft.Width, Height - m_bmpTop.Height - m_bmpBottom.Height),
				0, 0, m_bmpLeft.Width, 1, GraphicsUnit.Pixel);

			//右側
			g.DrawImage(m_bmpRight, new Rectangle(Width - m_bmpRight.Width, m_bmpTop.Height, m_bmpRight.Width, Height - m_bmpTop.Height - m_bmpBottom.Height),
				0,0, m_bmpRight.Width, 1, GraphicsUnit.Pixel);

			//左下
			g.DrawImage(m_bmpLB, new Rectangle(0, Height - m_bmpLB.Height, m_bmpLB.Width, m_bmpLB.Height));

			//底部
			g.DrawImage(m_bmpBottom, new Rectangle(m_bmpLB.Width, Height - m_bmpBottom.Height,Width - m_bmpLB.Width - m_bmpRB.Width, m_bmpBottom.Height),
				0,0, 1, m_bmpBottom.Height, GraphicsUnit.Pixel);

			//右下
			g.DrawImage(m_bmpRB, new Rectangle(Width - m_bmpRB.Width, Height - m_bmpRB.Height, m_bmpRB.Width, m_bmpRB.Height));
		}

		/// <summary>
		/// Lays buttons out right to left from 10 px inside the right edge at y 7: close, then
		/// maximize or restore, then minimize. Example: width 400 and a 20 px close image put close
		/// at 370 to 390, and the next button's right edge at 367.
		/// </summary>
		void DrawCaption(Graphics g)
		{			
			int right = Width - 10;
			int y = 7;

			DoDrawCaption(EvteViaBox, g,m_imgListClose,m_nCloseStatus, ref right, y, ref m_recClose);
			// The restore image is used whenever the window is maximized or minimized.
			if (WindowState == FormWindowState.Normal)
				DoDrawCaption(AlririoMaximizeBox, g, m_imgListMax, m_nMaxStatus, ref right, y, ref m_recMax);
			else
				DoDrawCaption(AlririoMaximizeBox, g, m_imgListRestore, m_nMaxStatus, ref right, y, ref m_recMax);
			DoDrawCaption(AlririoMinimizeBox, g, m_imgListMin, m_nMinStatus, ref right, y, ref m_recMin);		
		}

		/// <summary>
		/// The status value picks the image. The rectangle is updated only when the button is
		/// visible, so a hidden button keeps its last rectangle, which starts out Empty.
		/// </summary>
		void DoDrawCaption(bool visible, Graphics g, AlririoImageList imgList, int status, ref int x, int y, ref Rectangle rect)
		{
			int nButtonOffset = 3;
			
			if ( visible)
			{
				Bitmap image = imgList.Images[status].Image;											
				rect = new Rectangle(x - image.Width,y, image.Width, image.Height);
				g.DrawImage(image, rect);
								
				x -= image.Width;
				x -= nButtonOffset;
			}
		}

		/// <summary>
		/// Stretches the title bitmap across the width between the side borders, just below the top
		/// border, then draws the title text on it if one was set in OnLoad.
		/// </summary>
		void DrawTitle(Graphics g)
		{			
			int width = Width - m_bmpLeft.Width - m_bmpRight.Width;
			if ( width > 0)
			{
				g.DrawImage(m_bmpTitle, new Rectangle(m_bmpLeft.Width, m_bmpTop.Height, width, m_bmpTitle.Height));

                if (m_strTitle != null)
                {
                    Font titleFont = new Font("Arial", 12.5f, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
                    SolidBrush titleBrush = new SolidBrush(m_clrTitle);
                    g.DrawString(m_strTitle, titleFont, titleBrush, 24.0f, m_bmpTop.Height + 15);
                    titleBrush.Dispose();
                    titleFont.Dispose();
                }
			}
		}

		/// <summary>
		/// Inside the rectangle, a move gives Hover unless the button is pressed, a down gives
		/// Press and an up gives Normal, each reported as a change. Outside, the state resets to
		/// Normal and reports a change only if it was not Normal already. Empty rectangles never
		/// match.
		/// </summary>
		bool CaptionHitTest(int msg, Point pt, Rectangle rec, ref int nStatus)
		{
			bool changed = false;
		
			if ( !rec.IsEmpty && rec.Contains(pt) )
			{
				switch( msg)
				{
					case 0xa0: //WM_NCMOUSEMOVE
						if ( nStatus != (int)Status.Press)
						{
							nStatus = (int)Status.Hover;
							changed = true;
						}
						break;
					case 0xa1: //WM_NCLBUTTONDOWN
						nStatus = (int)Status.Press;
						changed = true;
						break;
					case 0xa2: //WM_NCLBUTTONUP
						nStatus = (int)Status.Normal;
						changed = true;						
						break;
				}
			}
			else
			{
				if( nStatus != (int)Status.Normal)
				{
					nStatus = (int)Status.Normal;
					changed = true;
				}
			}

			return changed;
		}

		void InvalidateNonClient()
		{
			// SWP_FRAMECHANGED makes Windows send WM_NCCALCSIZE again and repaint the frame.
			SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOOWNERZORDER | SWP_FRAMECHANGED | SWP_NOACTIVATE | SWP_NOZORDER | SWP_NOSIZE | SWP_NOMOVE );
		}

		#endregion

        #region Field
        private Bitmap m_bmpLT;
        private Bitmap m_bmpTop;
        private Bitmap m_bmpName;
        private Bitmap m_bmpRT;
        private Bitmap m_bmpLeft;
        private Bitmap m_bmpRight;
        private Bitmap m_bmpLB;
        private Bitmap m_bmpBottom;
        private Bitmap m_bmpRB;
        private Bitmap m_bmpTitle;

        private string m_strBorderTitle;
        private string m_strTitle;

        /// <summary>
        /// Each list is built with four images, one per Status value.
        /// </summary>
        private AlririoImageList m_imgListClose;
        private AlririoImageList m_imgListMax;
        private AlririoImageList m_imgListRestore;
        private AlririoImageList m_imgListMin;

        /// <summary>
        /// Current Status of each caption button, used as an image index.
        /// </summary>
        private int m_nCloseStatus;
        private int m_nMaxStatus;
        private int m_nMinStatus;

        /// <summary>
        /// Stay Empty until DrawCaption first places the matching button.
        /// </summary>
        private Rectangle m_recClose = Rectangle.Empty;
        private Rectangle m_recMax = Rectangle.Empty;
        private Rectangle m_recMin = Rectangle.Empty;

        /// <summary>
        /// Loaded in the constructor; in this class only the separator's height is read.
        /// </summary>
        private Bitmap m_bmpTaskBarMenuLogo;
        private Bitmap m_bmpTaskBarMenuBg;
        private Bitmap m_bmpTaskBarMenuButton;
        private Bitmap m_bmpTaskBarMenuSep;
        private Bitmap m_bmpTaskBarMenuButtonSmall;
        private Bitmap m_bmpTaskBarMenuItemCheck;
        private Bitmap m_bmpTaskBarMenuItemRadioCheck;
        private Bitmap m_bmpTaskBarMenuItemCheckDisable;
        private Bitmap m_bmpTaskBarMenuItemRadioCheckDisable;
        private AlririoImageList m_imgListTaskBarMenuArrow;

        private System.Drawing.Color m_clrBorderTitle = Color.Black;
        private System.Drawing.Color m_clrTitle = Color.White;
		#endregion
        #region Property
		//////////////////////////////////////////新增 Property
		bool m_bControlBox = true;
		/// <summary>
		/// Decides whether DrawCaption draws the close button.
		/// </summary>
		public bool EvteViaBox
		{
			get { return m_bControlBox;}
			set { m_bControlBox = value;}
		}
		
		bool m_bMaxBox = true;
		/// <summary>
		/// Also decides whether a frame double-click maximizes.
		/// </summary>
		public bool AlririoMaximizeBox
		{
			get { return m_bMaxBox;}
			set { m_bMaxBox = value;}
		}

		bool m_bMinBox = true;
		public bool AlririoMinimizeBox
		{
			get { return m_bMinBox;}
			set { m_bMinBox = value;}
		}


		//////////////////////////////////////////覆寫 Property
		[Browsable(true)] 
		public new Size ClientSize
		{
			// Keeps the outer size in step: width adds the left and right bitmap widths, height
			// adds the top, title and bottom heights. Example: client 300x200 with 4 px sides, 5
			// px top, 30 px title and 4 px bottom gives 308x239.
			get{ return base.ClientSize;}
			set{ base.ClientSize = value;
				Size sizeTotal = new Size(ClientSize.Width + m_bmpLeft.Width + m_bmpRight.Width, ClientSize.Height + m_bmpTop.Height + m_bmpTitle.Height + m_bmpBottom.Height);
				if ( Size != sizeTotal)
					base.Size = sizeTotal;
			}
		}

		public new Size Size
		{
			get{ return base.Size;}
			// Inverse of the ClientSize setter; both hide the base members, so they apply only
			// when called through an AlririoForm reference.
			set{ base.Size = value;
				Size sizeTotal= new Size(Size.Width - m_bmpLeft.Width - m_bmpRight.Width, Size.Height - m_bmpTop.Height - m_bmpTitle.Height - m_bmpBottom.Height);
				if ( ClientSize != sizeTotal)
					base.ClientSize = sizeTotal;
			}
		}
		
		#endregion

        #region Constructor
        /// <summary>
        /// Standard caption buttons are turned off because the frame draws its own.
        /// ResourceManager.GetObject returns null for a missing name, which surfaces at the first
        /// use of that image.
        /// </summary>
        public AlririoForm()
		{
			BackColor = Color.White;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
			Visible = false;

			ResourceManager manager = new ResourceManager(typeof(AlririoForm));
			
			m_bmpLT = (Bitmap)manager.GetObject("BorderLT");
			m_bmpTop= (Bitmap)manager.GetObject("BorderTop");
			m_bmpName = (Bitmap)manager.GetObject("APName");
			m_bmpRT = (Bitmap)manager.GetObject("BorderRT");
			m_bmpLeft = (Bitmap)manager.GetObject("BorderLeft");
			m_bmpRight = (Bitmap)manager.GetObject("BorderRight");
			m_bmpLB = (Bitmap)manager.GetObject("BorderLB");
			m_bmpBottom = (Bitmap)manager.GetObject("BorderBottom");
			m_bmpRB = (Bitmap)manager.GetObject("BorderRB");			

			//CaptionImage
			m_imgListClose = new AlririoImageList( (Bitmap)manager.GetObject("CaptionClose"), 4);
			m_imgListMax = new AlririoImageList( (Bitmap)manager.GetObject("CaptionMax"), 4);
			m_imgListRestore = new AlririoImageList( (Bitmap)manager.GetObject("CaptionRestore"),4);
			m_imgListMin = new AlririoImageList( (Bitmap)manager.GetObject("CaptionMin"), 4);
			m_bmpTitle = (Bitmap)manager.GetObject("TitleBg");

			//Image for TaskBar Menu
            m_bmpTaskBarMenuLogo = (Bitmap)manager.GetObject("TaskBarMenuLogo");
            m_bmpTaskBarMenuBg = (Bitmap)manager.GetObject("TaskBarMenuBg");
            m_bmpTaskBarMenuButton = (Bitmap)manager.GetObject("TaskBarMenuButton");
            m_imgListTaskBarMenuArrow = new AlririoImageList((Bitmap)manager.GetObject("TaskBarMenuArrow"), 4);
            m_bmpTaskBarMenuSep = (Bitmap)manager.GetObject("TaskBarMenuSep");
            m_bmpTaskBarMenuButtonSmall = (Bitmap)manager.GetObject("TaskBarMenuButtonSmall");
            m_bmpTaskBarMenuItemCheck = (Bitmap)manager.GetObject("TaskBarMenuItemCheck");
            m_bmpTaskBarMenuItemRadioCheck = (Bitmap)manager.GetObject("TaskBarMenuItemRadioCheck");
            m_bmpTaskBarMenuItemCheckDisable = (Bitmap)manager.GetObject("TaskBarMenuItemCheckDisable");
            m_bmpTaskBarMenuItemRadioCheckDisable = (Bitmap)manager.GetObject("TaskBarMenuItemRadioCheckDisable");

			// Field initializers have already run, so the separator item is the separator height
			// plus 2+2. Example: a 2 px separator gives 6.
			m_sizeSepItem = new System.Drawing.Size(0, this.m_bmpTaskBarMenuSep.Height + 2 * SepItemOffset);
		}
        #endregion

        #region Dispose
        protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
        #endregion

		#region TaskBarMenu

        Size m_sizeTotal;
        Size m_sizeItem;
        Size m_sizeSepItem;

        int ItemOffset = 4;
        int SepItemOffset = 2;

        bool m_bMouseDownEventAdded = false;

		#endregion

		#region Event Override
		/// <summary>
		/// Splits Text at the first hyphen. Example: "Main-Audio-Setup" gives a border title "Main"
		/// and a title "Audio-Setup"; without a hyphen both stay unset.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			string[] arrTitle=Text.Split(new char[]{'-'});
			if ( arrTitle.Length>=2)
			{
				m_strBorderTitle=arrTitle[0];
				m_strTitle=this.Text.Substring(this.Text.IndexOf('-')+1);
			}
		}
		#endregion				
	}
}
