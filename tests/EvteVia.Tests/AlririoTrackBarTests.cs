using System;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoTrackBarTests
	{
		[Fact]
		public void ThumbAndTicksStandOnTheRangeFromMinimum()
		{
			AlririoTrackBar track = new AlririoTrackBar();
			track.Size = new Size(200, 45);
			track.Minimum = 50;
			track.Maximum = 100;
			track.Value = 50;
			track.SmallChange = 10;

			Bitmap bmp = Ui.Paint(track);

			// The bar runs from 10 to 190; the 10-wide thumb is centred on the value's place.
			Assert.Equal(5, ((Rectangle)Ui.Get(track, "m_recThumb")).X);
			// With a height of 45 this is Math.Round(32.5) + 6; rounding to even gives 32, so the
			// tick row is 38.
			int y = (int)Math.Round((track.Height + 20) / 2.0) + 6;
			// A range of 50 over 180 pixels with a SmallChange of 10 puts ticks 36 apart: 10, 46,
			// 82, 118, 154 and 190. Column 28 lies between two ticks.
			Ui.AssertColour("#8B8B8B", bmp.GetPixel(10, y));
			Ui.AssertColour("#8B8B8B", bmp.GetPixel(46, y));
			Ui.AssertColour("#8B8B8B", bmp.GetPixel(190, y));
			Assert.NotEqual(bmp.GetPixel(10, y), bmp.GetPixel(28, y));
		}

		[Fact]
		public void ScrollsOnKeysAndOnADragOfTheThumb()
		{
			Form form = new Form();
			AlririoTrackBar track = new AlririoTrackBar();
			track.Size = new Size(200, 45);
			form.Controls.Add(track);
			form.Show();
			Ui.Pump();
			int scrolled = 0;
			track.Scroll += delegate { scrolled++; };

			Ui.Call(track, "OnKeyDown", new KeyEventArgs(Keys.Right));
			// m_nStatus is 2 while a key is held; the key-up sets it back to 0 and raises exactly
			// one Scroll.
			Assert.Equal(2, Ui.Get(track, "m_nStatus"));
			int before = scrolled;
			Ui.Call(track, "OnKeyUp", new KeyEventArgs(Keys.Right));
			Assert.Equal(0, Ui.Get(track, "m_nStatus"));
			Assert.Equal(before + 1, scrolled);

			Rectangle thumb = (Rectangle)Ui.Get(track, "m_recThumb");
			// The pointer is put on the thumb on screen as well as in the event arguments.
			Cursor.Position = track.PointToScreen(new Point(thumb.X + 2, thumb.Y + 2));
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, thumb.X + 2, thumb.Y + 2, 0);
			Ui.Call(track, "OnMouseDown", e);
			Assert.Equal(2, Ui.Get(track, "m_nStatus"));
			before = scrolled;
			Ui.Call(track, "OnMouseMove", e);
			Ui.Call(track, "OnMouseUp", e);
			// After the drag the status is 1, and the move and the release each raise a Scroll.
			Assert.Equal(1, Ui.Get(track, "m_nStatus"));
			Assert.Equal(before + 2, scrolled);
			form.Close();
		}
	}
}
