using System;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class ListControlTests
	{
		/// <summary>
		/// Draws one row into a 100x20 bitmap with DrawItemState.None, so any highlight comes from
		/// the control's own selection.
		/// </summary>
		static Bitmap DrawItem(Control control, int index)
		{
			Bitmap bmp = new Bitmap(100, 20);
			using (Graphics g = Graphics.FromImage(bmp))
				Ui.Call(control, "OnDrawItem", new DrawItemEventArgs(g, control.Font, new Rectangle(0, 0, 100, 20), index, DrawItemState.None));
			return bmp;
		}

		/// <summary>
		/// Needs an exact ARGB match, not a near colour.
		/// </summary>
		static bool HasInk(Bitmap bmp, Color colour)
		{
			for (int x = 0; x < bmp.Width; x++)
				for (int y = 0; y < bmp.Height; y++)
					if (bmp.GetPixel(x, y).ToArgb() == colour.ToArgb())
						return true;
			return false;
		}

		[Fact]
		public void ListBoxHighlightsTheSelectedRowAndDimsUncheckedRows()
		{
			AlririoListBox list = new AlririoListBox();
			list.Items.Add("Checked", true);
			list.Items.Add("Unchecked", false);
			list.SelectedIndex = 0;

			Bitmap selected = DrawItem(list, 0);
			// The selected row has an #EFCCCC background at its right edge and white text; an
			// unselected, unchecked row keeps BackColor and uses DimGray text.
			Ui.AssertColour("#EFCCCC", selected.GetPixel(99, 1));
			Assert.True(HasInk(selected, Color.White));
			Bitmap other = DrawItem(list, 1);
			Assert.Equal(list.BackColor.ToArgb(), other.GetPixel(99, 1).ToArgb());
			Assert.True(HasInk(other, Color.DimGray));
			// An empty list draws its row with index -1.
			DrawItem(new AlririoListBox(), -1);
		}

		[Fact]
		public void ComboBoxPaintsItsSkinAndHighlightsTheSelectedItemWhileDroppedDown()
		{
			Form form = new Form();
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(50, 50);
			AlririoComboBox combo = new AlririoComboBox();
			combo.Items.AddRange(new object[] { "One", "Two" });
			combo.SetBounds(10, 10, 150, 24);
			form.Controls.Add(combo);
			// The pointer is parked away from the combo so that it starts without hover.
			Cursor.Position = new Point(1000, 700);
			form.Show();
			combo.SelectedIndex = 1;
			Ui.Pump();

			// This screen point is 2 pixels above the bottom edge, in the middle of the combo.
			Point middle = combo.PointToScreen(new Point(75, combo.Height - 2));
			Ui.AssertColour("#7F8C8D", Ui.ScreenPixel(middle.X, middle.Y));
			Ui.Call(combo, "OnMouseEnter", EventArgs.Empty);
			Ui.Pump();
			Ui.AssertColour("#95A5A6", Ui.ScreenPixel(middle.X, middle.Y));

			// The selected item is highlighted only while the list is dropped down.
			Assert.Equal(combo.BackColor.ToArgb(), DrawItem(combo, 1).GetPixel(99, 1).ToArgb());
			combo.DroppedDown = true;
			Ui.AssertColour("#EFCCCC", DrawItem(combo, 1).GetPixel(99, 1));
			Assert.Equal(combo.BackColor.ToArgb(), DrawItem(combo, 0).GetPixel(99, 1).ToArgb());
			combo.DroppedDown = false;
			// The row highlighted in the last drop-down is gone by the next one.
			combo.Items.RemoveAt(1);
			combo.SelectedIndex = 0;
			combo.DroppedDown = true;
			Ui.AssertColour("#EFCCCC", DrawItem(combo, 0).GetPixel(99, 1));
			combo.DroppedDown = false;
			form.Close();
		}

		[Fact]
		public void GroupBoxLeavesAGapInItsTopLineForTheCaption()
		{
			AlririoGroupBox group = new AlririoGroupBox();
			group.Size = new Size(200, 100);
			group.Text = "Caption";
			Bitmap bmp = Ui.Paint(group);

			int captionEnd;
			using (Graphics g = group.CreateGraphics())
				captionEnd = 8 + Convert.ToInt32(g.MeasureString(group.Text, new Font("Arial", 11.5f, FontStyle.Bold, GraphicsUnit.Pixel)).Width) + 1;
			Color line = Color.FromArgb(139, 139, 139);
			Assert.Equal(line, bmp.GetPixel(1, 50));
			Assert.Equal(line, bmp.GetPixel(100, 99));
			Assert.Equal(line, bmp.GetPixel(4, 7));
			Assert.Equal(line, bmp.GetPixel(captionEnd + 5, 7));
			int gap = 0;
			for (int x = 10; x < captionEnd - 1; x++)
				if (bmp.GetPixel(x, 7) != line)
					gap++;
			// More than half the columns from 10 to the caption's end must break the top line at y
			// = 7.
			Assert.True(gap > (captionEnd - 11) / 2);
		}
	}
}
