/*
 * A CheckedListBox whose rows are painted by hand. The selected row gets a pink fill. Checked
 * items are drawn in white or ForeColor, and unchecked items in DimGray. Only the item text is
 * drawn.
 */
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
			// OwnerDrawFixed routes each row through OnDrawItem.
			base.DrawMode = DrawMode.OwnerDrawFixed;
			base.BorderStyle = BorderStyle.None;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// An empty list, or no item at the drawn place, comes with index -1 and draws nothing.
			if(Items != null && e.Index >= 0 && e.Index < Items.Count) {
				// Checked state picks the text colour; on the selected row it is white, otherwise
				// ForeColor.
				if(e.Index == SelectedIndex) {
					using(SolidBrush brush = new SolidBrush(m_clrItemBg))
						e.Graphics.FillRectangle(brush, e.Bounds);
					if(GetItemChecked(e.Index))
						e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, Brushes.White, e.Bounds);
					else e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, Brushes.DimGray, e.Bounds);
				} else {
					using(SolidBrush brush = new SolidBrush(BackColor))
						e.Graphics.FillRectangle(brush, e.Bounds);
					if(GetItemChecked(e.Index))
						using(SolidBrush brush = new SolidBrush(ForeColor))
							e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, brush, e.Bounds);
					else e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, Brushes.DimGray, e.Bounds);
				}
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			// Repaints the whole list so the previously selected row loses its highlight as well.
			Invalidate();
		}
	}
}
