using System;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoButtonTests
	{
		/// <summary>
		/// Pixel (2, 2) of the BackgroundImage shows which state image the button currently holds.
		/// </summary>
		static void AssertFace(string colour, Control button)
		{
			Ui.AssertColour(colour, ((Bitmap)button.BackgroundImage).GetPixel(2, 2));
		}

		// Columns of the painted face that hold caption ink (pixels darker than the face).
		static int[] InkColumns(ButtonBase button)
		{
			Bitmap bmp = Ui.Paint(button);
			// Returns the first ink column, the last ink column and the ink pixel count; both
			// columns stay -1 when nothing is dark enough.
			int first = -1, last = -1, ink = 0;
			for (int x = 0; x < bmp.Width; x++)
				for (int y = 0; y < bmp.Height; y++)
					if (bmp.GetPixel(x, y).GetBrightness() < 0.4)
					{
						if (first < 0) first = x;
						last = x;
						ink++;
					}
			return new int[] { first, last, ink };
		}

		[Fact]
		public void TakesTheStateImageOfEachMouseEventAndOfDisabled()
		{
			AlririoPushButton button = new AlririoPushButton();
			AssertFace("#D5DBDB", button);
			Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
			AssertFace("#AED6F1", button);
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
			Ui.Call(button, "OnMouseDown", e);
			AssertFace("#5DADE2", button);
			Ui.Call(button, "OnMouseUp", e);
			AssertFace("#AED6F1", button);
			Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
			AssertFace("#D5DBDB", button);
			button.Enabled = false;
			AssertFace("#EAEDED", button);
		}

		[Fact]
		public void CaptionIsPlacedByTextAlignAndBoldOnThePushButton()
		{
			AlririoStdButton std = new AlririoStdButton();
			AlririoPushButton push = new AlririoPushButton();
			foreach (ButtonBase b in new ButtonBase[] { std, push })
			{
				b.Size = new Size(120, 24);
				b.Text = "Caption";
				b.TextAlign = ContentAlignment.MiddleLeft;
			}

			int[] left = InkColumns(std);
			// On the 120-wide face, MiddleLeft starts the ink 5 to 7 pixels in, and MiddleRight
			// ends it between 110 and 115.
			Assert.InRange(left[0], 5, 7);
			std.TextAlign = ContentAlignment.MiddleRight;
			int[] right = InkColumns(std);
			Assert.InRange(right[1], 110, 115);
			// The same caption leaves more ink on the push button, because it is drawn in bold
			// there.
			Assert.True(InkColumns(push)[2] > left[2]);
		}
	}

	public class AlririoCheckBoxTests
	{
		[Fact]
		public void TakesTheStateImageOfItsCheckedRow()
		{
			AlririoCheckBox check = new AlririoCheckBox();
			Ui.Call(check, "OnMouseEnter", EventArgs.Empty);
			Ui.AssertColour("#AED6F1", ((Bitmap)Ui.Get(check, "CheckImage")).GetPixel(5, 5));

			// OnMouseEnter is sent again so that the hover image is taken from the checked row.
			check.Checked = true;
			Ui.Call(check, "OnMouseEnter", EventArgs.Empty);
			Ui.AssertColour("#3498DB", ((Bitmap)Ui.Get(check, "CheckImage")).GetPixel(5, 5));
			check.Enabled = false;
			Ui.AssertColour("#A6ACAF", ((Bitmap)Ui.Get(check, "CheckImage")).GetPixel(5, 5));
		}
	}
}
