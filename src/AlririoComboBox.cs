/*
 * An owner-drawn, non-editable combo box that paints its own skin over the native control. After
 * the base handles each WM_PAINT, it paints over the whole window through a window DC. The skin
 * uses a stretched middle strip, left and right caps and a drop-down arrow, each taken from a
 * four-image AlririoImageList by m_nStatus. The mouse and Enabled handlers only set m_nStatus and
 * invalidate. OnDrawItem paints the list rows and tracks the last highlighted row, so it can be
 * repainted by hand.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;

namespace EvteVia
{
	public class AlririoComboBox : ComboBox
	{
		/// <summary>
		/// Index of the last row painted as highlighted, -1 when there is none; m_recOld holds that
		/// row's bounds.
		/// </summary>
		private int m_nOld = -1;
		private Color m_clrItemBg = Color.FromArgb(239, 204, 204);

		private	AlririoImageList	m_imgListLeft;
		private	AlririoImageList	m_imgListMid;
		private	AlririoImageList	m_imgListRight;
		private AlririoImageList	m_imgListCombo;
		private	Bitmap			m_bmpCursor;
		private	int				m_nStatus;
		private	int				m_nOffset = 2;
		/// <summary>
		/// Set when the list opens; DrawBorder clears it and resets the state to Normal once the
		/// list has closed.
		/// </summary>
		private	bool			m_bDropped;
		private	Rectangle		m_recOld;

		[DllImport("user32", EntryPoint = "GetWindowDC")]
		private extern static IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32", EntryPoint = "ReleaseDC")]
		private extern static int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		public AlririoComboBox()
		{
			// OwnerDrawFixed routes row painting to OnDrawItem; DropDownList makes the text
			// non-editable.
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;

			ResourceManager mgr = new ResourceManager(typeof(AlririoComboBox));
			// Any failure while loading resources is swallowed, and the image fields not yet
			// assigned stay null.
			try
			{
				m_imgListLeft = new AlririoImageList((Bitmap)mgr.GetObject("BorderLeft"), 4);
				m_imgListMid = new AlririoImageList((Bitmap)mgr.GetObject("BorderMid"), 4);
				m_imgListRight = new AlririoImageList((Bitmap)mgr.GetObject("BorderRight"), 4);
				m_imgListCombo = new AlririoImageList((Bitmap)mgr.GetObject("Combo"), 4);
				m_bmpCursor = (Bitmap)mgr.GetObject("Cursor");
			}
			catch
			{}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);

			// The base paints first, and then the skin is drawn over it, so the native look is
			// covered.
			if(m.Msg == 0xF) // WM_PAINT
			{
				IntPtr hDC = GetWindowDC(Handle);
				Graphics g = Graphics.FromHdc(hDC);
				// OnPaint is called directly with the window DC's Graphics rather than through the
				// normal paint pipeline.
				OnPaint(new PaintEventArgs(g, this.ClientRectangle));
				g.Dispose();
				// The Graphics is disposed before its DC is given back.
				ReleaseDC(m.HWnd, hDC);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DrawBorder(e.Graphics);
			DrawDropDown(e.Graphics);
			Font font = new Font("Arial", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel);
			using(SolidBrush brush = new SolidBrush(ForeColor))
				e.Graphics.DrawString(Text, font, brush, m_nOffset, m_nOffset);
			font.Dispose();
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem (e);

			Font font = new Font("Arial", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel);
			// Index -1 is the selection box with no item, so it shows Text.
			if(e.Index < 0) {
				using(SolidBrush brush = new SolidBrush(e.ForeColor))
					e.Graphics.DrawString(Text, font, brush, e.Bounds.Left, e.Bounds.Top);
			} else {
				// The highlight is drawn only while the list is open; the selected row gets the
				// m_clrItemBg fill and white text.
				if(DroppedDown && SelectedIndex == e.Index) {
					using(SolidBrush brush = new SolidBrush(m_clrItemBg))
						e.Graphics.FillRectangle(brush, e.Bounds);
					e.Graphics.DrawString(Items[e.Index].ToString(), font, Brushes.White, e.Bounds.Left, e.Bounds.Top);
					// Only the newly highlighted item is sent for redraw, so the previously
					// highlighted row is repainted here by hand from its saved bounds, unless the
					// items have since shrunk past it.
					if(m_nOld != e.Index && m_nOld >= 0 && m_nOld < Items.Count) {
						using(SolidBrush brush = new SolidBrush(BackColor))
							e.Graphics.FillRectangle(brush, m_recOld);
						using(SolidBrush brush = new SolidBrush(ForeColor))
							e.Graphics.DrawString(Items[m_nOld].ToString(), font, brush, m_recOld.Left, m_recOld.Top);
					}
					m_nOld = e.Index;
					m_recOld = e.Bounds;
				} else {
					using(SolidBrush brush = new SolidBrush(BackColor))
						e.Graphics.FillRectangle(brush, e.Bounds);
					using(SolidBrush brush = new SolidBrush(ForeColor))
						e.Graphics.DrawString(Items[e.Index].ToString(), font, brush, e.Bounds.Left, e.Bounds.Top);
				}
			}
			font.Dispose();
		}

		protected override void OnDropDown(EventArgs e)
		{
			base.OnDropDown (e);			
			m_bDropped = true;
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			m_nStatus = (int)Status.Hover;
			Invalidate();
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);					
			m_nStatus = (int)Status.Normal;
			Invalidate();
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			m_nStatus = (int)Status.Press;
			Invalidate();
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);			
			m_nStatus = (int)Status.Hover;
			Invalidate();
		}
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);			
			m_nStatus = this.Enabled == true ? (int)Status.Normal : (int)Status.Disable;
			Invalidate();
		}

		private void DrawBorder(Graphics g)
		{
			// After a drop-down closes, mouse-state events may not reset the look, so the state
			// returns to Normal on the first paint after closing.
			if(m_bDropped == true && DroppedDown == false) {
				m_bDropped = false;
				m_nStatus = (int)Status.Normal;
			}
			Bitmap bmp = m_imgListMid.Images[m_nStatus].Image;
			// The middle strip is stretched over the whole control first. The caps then go over
			// each end at their own width, stretched to the full height.
			g.DrawImage(bmp, 0, 0, Width, Height);

			bmp = m_imgListLeft.Images[m_nStatus].Image;
			g.DrawImage(bmp, 0, 0, bmp.Width, Height);

			bmp = m_imgListRight.Images[m_nStatus].Image;
			g.DrawImage(bmp, Width - bmp.Width, 0, bmp.Width, Height);
		}

		private void DrawDropDown(Graphics g)
		{
			Bitmap bmp = m_imgListCombo.Images[m_nStatus].Image;
			// The arrow sits m_nOffset in from the right and top; with Height 24 it is drawn 20 px
			// tall at y = 2.
			g.DrawImage(bmp, Width - bmp.Width - m_nOffset, m_nOffset, bmp.Width, Height - 2 * m_nOffset);
		}
	}
}
