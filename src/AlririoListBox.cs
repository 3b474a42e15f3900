using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace EvteVia
{
	public class AlririoListBox : CheckedListBox
	{
		private Color m_clrItemBg = Color.FromArgb(239, 204, 204);

		public AlririoListBox()
		{
			base.DrawMode = DrawMode.OwnerDrawFixed;
			base.BorderStyle = BorderStyle.None;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// A negative index passes this test and reaches the indexer.
			if(Items != null && e.Index < Items.Count) {
				// The selected row gets the highlight fill; in every row, checked items use the
				// normal text color and unchecked items are dimmed.
				if(e.Index == SelectedIndex) {
					e.Graphics.FillRectangle(new SolidBrush(m_clrItemBg), e.Bounds);
					if(GetItemChecked(e.Index))
						e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, new SolidBrush(Color.White), (RectangleF)e.Bounds);
					else e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, new SolidBrush(Color.DimGray), (RectangleF)e.Bounds);
				} else {
					e.Graphics.FillRectangle(new SolidBrush(BackColor), e.Bounds);
					if(GetItemChecked(e.Index))
						e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, new SolidBrush(ForeColor), (RectangleF)e.Bounds);
					else e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, new SolidBrush(Color.DimGray), (RectangleF)e.Bounds);
				}
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			// A full repaint is needed because the row that lost the selection has to drop its
			// highlight too.
			Invalidate();
		}
	}
}
