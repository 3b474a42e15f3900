/*
 * A TrackBar subclass that draws itself with bitmaps loaded from the class's embedded resources: a
 * stretched bar image, a thumb image chosen by a state index, and tick lines. OnPaint draws
 * everything, and WndProc calls it again after each WM_PAINT through the window's device context.
 * Each paint stores the thumb rectangle. The mouse handlers hit-test that rectangle to switch
 * between the normal, hover and press images. A drag flag, set by a mouse-down on the thumb, makes
 * mouse moves and the release raise Scroll. Arrow keys and Enabled changes also switch the state
 * index and repaint.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvteVia
{
	public class AlririoTrackBar : TrackBar
	{ 
		/// <summary>
		/// Stretched horizontally between the two side offsets and drawn at its own height.
		/// </summary>
		private Bitmap m_bmpBar;
		/// <summary>
		/// Indexed by m_nStatus, so the thumb image follows the current state.
		/// </summary>
		private AlririoImageList m_imgListThumb;
		/// <summary>
		/// Set by each paint and read by the mouse handlers; it is empty before the first paint, so
		/// hit tests fail until then.
		/// </summary>
		private Rectangle m_recThumb = Rectangle.Empty;
		private Color m_clr = Color.FromArgb(139, 139, 139);
		/// <summary>
		/// Pixel margin on each side of the bar; Minimum maps to x equal to this offset.
		/// </summary>
		private int m_nOffset = 10;
		/// <summary>
		/// A Status value held as int and used directly as the image list index.
		/// </summary>
		private int m_nStatus;
		/// <summary>
		/// True from a mouse-down on the thumb until mouse-up or mouse-leave.
		/// </summary>
		private bool m_bScroll;

		public AlririoTrackBar()
		{
			SetStyle(ControlStyles.UserPaint, true);
			ResourceManager rmAsm = new ResourceManager(typeof(AlririoTrackBar));
			try 
			{
				this.m_bmpBar = (Bitmap)rmAsm.GetObject("TrackBar");				
				this.m_imgListThumb = new AlririoImageList((Bitmap)rmAsm.GetObject("TrackThumb"), 5);
			}
			catch {}
			m_nStatus = Enabled ? (int)Status.Normal : (int)Status.Disable;
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);
			// 0xF is WM_PAINT; once the base has painted, the custom drawing runs again on the
			// window DC so it covers the native rendering.
			if(m.Msg == 0xF)
			{
				IntPtr hDC = GetWindowDC(Handle);
				Graphics g = Graphics.FromHdc(hDC);
				this.OnPaint(new PaintEventArgs(g, ClientRectangle));
				g.Dispose();
				ReleaseDC(m.HWnd, hDC);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using(SolidBrush brush = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(brush, ClientRectangle);

			int x = m_nOffset;
			int y = (int)Math.Round((Height - m_bmpBar.Height) / 2.0);
			int width = Width - 2 * m_nOffset;

			// draw bar
			e.Graphics.DrawImage(m_bmpBar, new Rectangle(x, y, width, m_bmpBar.Height));

			// draw thumb
			Bitmap bmpThumb = m_imgListThumb.Images[m_nStatus].Image;
			// Thumb is centred on the value's position, (Value - Minimum) over (Maximum - Minimum) of
			// the bar; Maximum equal to Minimum would divide by zero.
			x = m_nOffset + (int)Math.Round((double)(width * (Value - Minimum) / (Maximum - Minimum) - bmpThumb.Width / 2));
			y = (int)Math.Round((Height - bmpThumb.Height) / 2.0);
			// With width 180, Minimum 0, Maximum 10, Value 5 and a 12-pixel thumb, x = 10 + 90 - 6
			// = 94; the integer division truncates before Math.Round runs.
			m_recThumb = new Rectangle(x, y, bmpThumb.Width, bmpThumb.Height);
			e.Graphics.DrawImage(bmpThumb, m_recThumb);

			// draw tick
			Pen pen = new Pen(m_clr, 1);
			// Tick tops sit one bar height below the thumb's bottom edge, and each tick is one bar
			// height long.
			int mark = (int)Math.Round((Height + bmpThumb.Height) / 2.0) + m_bmpBar.Height;
			// One tick per SmallChange step from Minimum, up to but not past Maximum.
			for(int pos = Minimum; pos <= Maximum; pos+=SmallChange)
			{
				// Example: width 180, offset 10, Minimum 0, Maximum 10, pos 5 gives x = 10 + 90 = 100.
				x = m_nOffset + (int)Math.Round((double)(width * (pos - Minimum) / (Maximum - Minimum)));
				e.Graphics.DrawLine(pen, x, mark, x, mark + m_bmpBar.Height);
			}
			pen.Dispose();
		}

		[DllImport("user32", EntryPoint="GetWindowDC", CallingConvention=CallingConvention.StdCall)]
		static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32", EntryPoint="ReleaseDC", CallingConvention=CallingConvention.StdCall)]
		static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if(e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				m_nStatus = (int)Status.Press;
				OnScroll(new EventArgs());
				Invalidate();
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if(e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				m_nStatus = (int)Status.Normal;
				OnScroll(new EventArgs());
				Invalidate();
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			if(!m_bScroll)
			{
				Point p = PointToClient(MousePosition); 
				if(m_recThumb.Contains(p))
				{
					if(m_nStatus != (int)Status.Hover)
					{
						m_nStatus = (int)Status.Hover;
						this.Invalidate();
					}
				}
			}
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving the control cancels any drag and resets the thumb to its normal image.
			m_bScroll = false;
			m_nStatus = (int)Status.Normal;
			this.Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// While dragging, moves raise Scroll instead of updating the hover state.
			if(!m_bScroll)
			{
				Point p = PointToClient(MousePosition); 
				if(m_recThumb.Contains(p))
				{
					if(m_nStatus != (int)Status.Hover)
					{
						m_nStatus = (int)Status.Hover;
						this.Invalidate();
					}
				}
				else
				{
					if(m_nStatus != (int)Status.Normal)
					{
						m_nStatus = (int)Status.Normal;
						this.Invalidate();
					}
				}
			}
			else
			{
				OnScroll(new EventArgs());
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			Point p = PointToClient(MousePosition); 
			// Only a press that lands on the last painted thumb rectangle starts a drag.
			if(m_recThumb.Contains(p))
			{
				m_bScroll = true;
				m_nStatus = (int)Status.Press;
				this.Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// Scroll is raised on release even when the pointer ends off the thumb, and the
			// release ends the drag either way.
			Point p = PointToClient(MousePosition); 
			if(m_recThumb.Contains(p))
			{
				m_bScroll = false;
				m_nStatus = (int)Status.Hover;
				OnScroll(new EventArgs());
				this.Invalidate();
			}
			else
			{
				m_bScroll = false;
				OnScroll(new EventArgs());
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			// Keeps the thumb image in step with Enabled, just as the constructor does.
			m_nStatus = Enabled ? (int)Status.Normal : (int)Status.Disable;
			this.Invalidate();
		}
	}
}
