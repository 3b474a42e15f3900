/*
 * A Button base that swaps its BackgroundImage among per-state bitmaps held in m_aryBackground as
 * the mouse enters, leaves, presses and releases, and as Enabled changes. Each state is the int
 * value of Status, used as an index into that list. Derived buttons such as AlririoStdButton fill
 * the list in their constructors and call DrawString or DrawStringBold from their own OnPaint.
 * Both drawing methods place the text by TextAlign and centre it vertically.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Resources;

namespace EvteVia
{
	public class AlririoButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// One bitmap per state, indexed by the int value of Status; ChangeImage casts each entry
		/// to Bitmap, so the list needs an entry at every index it is asked for.
		/// </summary>
		protected	ArrayList	m_aryBackground;
		/// <summary>
		/// Margin in pixels kept between the text and the edge for left and right alignment.
		/// </summary>
		private		int			m_nOffset = 5;

		public AlririoButton()
		{
			// Opaque means the control does not paint its own background, so the derived OnPaint
			// must cover the whole client area.
			SetStyle(ControlStyles.Opaque, true);
		}

		protected override void OnBackgroundImageChanged(EventArgs e)
		{
			base.OnBackgroundImageChanged (e);
			// Forces a repaint so the state image set by ChangeImage shows at once.
			Invalidate();
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			ChangeImage((int)Status.Hover);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);					
			ChangeImage((int)Status.Normal);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			ChangeImage((int)Status.Press);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);			
			// Release returns to Hover rather than Normal; Normal comes back only through
			// OnMouseLeave.
			ChangeImage((int)Status.Hover);
		}
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);			
			ChangeImage(this.Enabled == true ? (int)Status.Normal : (int)Status.Disable);
		}

		private void ChangeImage(int status)
		{
			// Assigning BackgroundImage raises OnBackgroundImageChanged, which invalidates the
			// button.
			BackgroundImage = (Bitmap)m_aryBackground[status];
		}

		public void DrawString(Graphics g)
		{
			Font font = new Font("Arial", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel);
			SizeF size = g.MeasureString(Text, font);
			int nX = 0, nY = 0;
			switch(TextAlign)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					// Example: Width 100 and text 40 px wide give nX = 30.
					nX = (Width - (int)size.Width) / 2;
					break;
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					nX = m_nOffset;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					// Example: Width 100, text 40 px and margin 5 give nX = 55.
					nX = Width - (int)size.Width - m_nOffset;
					break;
			}
			// Top and Bottom alignments are still centred vertically; Height 24 and text 14 px
			// tall give nY = 5.
			nY = (int)Math.Round((double)(this.Height - size.Height) /2);
			SolidBrush brush = new SolidBrush(ForeColor);
			// A disabled button ignores ForeColor and draws in DimGray.
			if(Enabled) g.DrawString(Text, font, brush, nX, nY);
			else g.DrawString(Text, font, Brushes.DimGray, nX, nY);
			brush.Dispose();
			font.Dispose();
		}

		/// <summary>
		///	Draws the button text in bold.
		/// </summary>
		/// <param name="g"></param>
		public void DrawStringBold(Graphics g)
		{
			// Same layout as DrawString; only the font weight differs, so the bold width from
			// MeasureString drives the placement.
			Font font = new Font("Arial", 11.5f, FontStyle.Bold, GraphicsUnit.Pixel);
			SizeF size = g.MeasureString(Text, font);
			int nX = 0, nY = 0;
			switch(this.TextAlign)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					nX = (this.Width - (int)size.Width) / 2;
					break;
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					nX = m_nOffset;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					nX = Width - (int)size.Width - m_nOffset;
					break;
			}

			nY = (int)Math.Round((double)(this.Height - size.Height) /2);
			SolidBrush brush = new SolidBrush(ForeColor);
			if(Enabled) g.DrawString(Text, font, brush, nX, nY);
			else g.DrawString(Text, font, Brushes.DimGray, nX, nY);
			brush.Dispose();
			font.Dispose();
		}
	}
}
