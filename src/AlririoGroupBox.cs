/*
 * A GroupBox that draws its own grey frame and a bold caption. The caption rectangle starts at x =
 * 10, and the top line at y = 7 is broken where the caption sits.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EvteVia
{
	public class AlririoGroupBox : GroupBox
	{
		private	Color	m_clrBorder = Color.FromArgb(139, 139, 139);
		private	int		m_nBorderWidth = 1;

		public AlririoGroupBox()
		{
			// ResizeRedraw makes the whole frame repaint on resize, not just the newly exposed
			// area.
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{			
			int nLen, nX, nCount;
			float gWidth, gHeight;
			
			Pen pen = new System.Drawing.Pen(m_clrBorder, m_nBorderWidth);
			
			pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
			pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
			System.Drawing.RectangleF drawRect;
			Font font = new Font("Arial", 11.5f, FontStyle.Bold, GraphicsUnit.Pixel);
			SizeF size = e.Graphics.MeasureString(Text, font);
			gWidth = size.Width;
			gHeight = size.Height;
			// Get the text width
			nLen = Convert.ToInt32(gWidth);
			// Prepare Text
			if(nLen > 0)
			{
				// Example: text 50 px wide and Width 200 give nX 66, nLen 51 and one row. Text 80
				// px wide with Width 60 gives nX 96, nLen 40 and nCount 2, so the caption wraps
				// onto two rows.
				nX = nLen + 16;
				if(nX > Width)
					nLen = Width - 20;
				else 
					nLen = nLen + 1;
				nCount = nX / Width + 1;
				drawRect = new RectangleF(10, 0, nLen, gHeight * nCount);
				 
				using(SolidBrush brush = new SolidBrush(ForeColor))
					e.Graphics.DrawString(Text, font, brush, 
						drawRect, StringFormat.GenericDefault);
			}
			e.Graphics.DrawLine(pen, 1, 7, 1, Height);
			e.Graphics.DrawLine(pen, 1, Height -1, Width, Height - 1);
			e.Graphics.DrawLine(pen, 1, 7, 8, 7);
			// The top line resumes after the caption gap; with nLen 51 it runs from x = 59. Empty
			// text leaves nLen at 0, so the line is unbroken.
			e.Graphics.DrawLine(pen, nLen + 8, 7, Width, 7);
			e.Graphics.DrawLine(pen, Width -1, 7, Width -1, Height);
			pen.Dispose();
			font.Dispose();
		}
	}
}
