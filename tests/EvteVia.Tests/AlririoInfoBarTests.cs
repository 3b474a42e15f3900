using System;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoInfoBarTests
	{
		/// <summary>
		/// Width of the longest text of the state, measured with trailing spaces and rounded up to
		/// whole pixels.
		/// </summary>
		static int Widest(AlririoInfoBar bar, InfoWindow info)
		{
			float max = 0;
			using (Graphics g = bar.CreateGraphics())
			{
				StringFormat f = new StringFormat();
				f.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				foreach (string s in info.TextArray)
					max = Math.Max(max, g.MeasureString(s, bar.Font, 500, f).Width);
			}
			return (int)Math.Ceiling(max);
		}

		[Fact]
		public void ShowsTheChosenStatesSizedToItsTexts()
		{
			AlririoInfoBar bar = new AlririoInfoBar();
			bar.InfoWindows[0].Index = 1;
			bar.InfoWindows[1].Index = 2;
			bar.RecalculateInfoWindowSize();

			// Each window's size follows its widest text; the bar is the sum of the windows wide
			// and 36 high, and MinimumSize and MaximumSize pin it there.
			Assert.Equal(15 + 11 + Widest(bar, bar.InfoWindows[0]) + 10, bar.InfoWindows[0].WindowSize);
			Assert.Equal(15 + 7 + Widest(bar, bar.InfoWindows[1]) + 4 + 30, bar.InfoWindows[1].WindowSize);
			Assert.Equal(new Size(bar.InfoWindows[0].WindowSize + bar.InfoWindows[1].WindowSize, 36), bar.Size);
			Assert.Equal(bar.Size, bar.MinimumSize);
			Assert.Equal(bar.Size, bar.MaximumSize);

			Bitmap bmp = Ui.Paint(bar);
			Point audio = bar.InfoWindows[0].ImageLocation, im = bar.InfoWindows[1].ImageLocation;
			// Pixel (8, 8) inside each window's image tells which state image was drawn.
			Ui.AssertColour("#2980B9", bmp.GetPixel(audio.X + 8, audio.Y + 8));
			Ui.AssertColour("#E67E22", bmp.GetPixel(im.X + 8, im.Y + 8));
		}

		[Fact]
		public void AnIndexOutOfRangeFallsBackToZero()
		{
			AlririoInfoBar bar = new AlririoInfoBar();
			// Index 3 on the first window falls back to 0, while 5 on the second window is kept.
			bar.InfoWindows[0].Index = 3;
			bar.InfoWindows[1].Index = 5;

			Assert.Equal(0, bar.InfoWindows[0].Index);
			Assert.Equal(5, bar.InfoWindows[1].Index);
		}

		[Fact]
		public void IgnoresCloseAndHidesFromItsClosePanel()
		{
			AlririoInfoBar bar = new AlririoInfoBar();
			bar.RecalculateInfoWindowSize();
			bar.StartPosition = FormStartPosition.Manual;
			bar.Location = new Point(100, 100);
			bar.Show();
			Ui.Pump();

			// Close leaves the bar visible; only a click on its close panel hides it.
			bar.Close();
			Assert.True(bar.Visible);

			Ui.Call(bar.pnlClose, "OnMouseEnter", EventArgs.Empty);
			Ui.AssertColour("#95A5A6", ((Bitmap)bar.pnlClose.BackgroundImage).GetPixel(5, 5));
			Ui.Call(bar.pnlClose, "OnClick", EventArgs.Empty);
			Assert.False(bar.Visible);
		}
	}
}
