using System.Drawing;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoImageListTests
	{
		/// <summary>
		/// Builds a strip of 10x8 cells, one solid colour per cell from left to right.
		/// </summary>
		static Bitmap Strip(params Color[] colours)
		{
			Bitmap bmp = new Bitmap(10 * colours.Length, 8);
			using (Graphics g = Graphics.FromImage(bmp))
				for (int i = 0; i < colours.Length; i++)
					g.FillRectangle(new SolidBrush(colours[i]), i * 10, 0, 10, 8);
			return bmp;
		}

		[Fact]
		public void CutsTheStripIntoCountCells()
		{
			AlririoImageList list = new AlririoImageList(Strip(Color.Red, Color.Lime, Color.Blue, Color.Yellow), 4);

			Assert.Equal(4, list.Images.Count);
			Assert.Equal(new Size(10, 8), list.ImageSize);
			Assert.Equal(Color.Blue.ToArgb(), list.Images[2].Image.GetPixel(5, 4).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), list.Images[3].Image.GetPixel(9, 7).ToArgb());
		}

		[Fact]
		public void CellsAreCutByIntegerDivisionAndNullOrZeroIsIgnored()
		{
			AlririoImageList list = new AlririoImageList(new Bitmap(100, 5), 3);
			// 100 pixels cut into 3 cells gives 33 per cell, and the last column is left out.
			Assert.Equal(new Size(33, 5), list.ImageSize);

			// A null bitmap and a count of 0 are both ignored, so the previous strip and count
			// stay.
			list.MergedImages = null;
			list.Count = 0;
			Assert.Equal(3, list.Count);
			Assert.Equal(100, list.MergedImages.Width);
		}

		[Fact]
		public void NewBitmapOrCountRecutsAndKeepsCaptions()
		{
			AlririoImageList list = new AlririoImageList(Strip(Color.Red, Color.Lime), 2);
			list.Images[0].Caption = "first";

			// A new strip is cut again, but the captions stay with their cell positions.
			list.MergedImages = Strip(Color.Blue, Color.Yellow);
			Assert.Equal("first", list.Images[0].Caption);
			Assert.Equal(Color.Blue.ToArgb(), list.Images[0].Image.GetPixel(0, 0).ToArgb());

			// With a count of 1, the whole 20-wide strip becomes a single cell.
			list.Count = 1;
			Assert.Equal("first", list.Images[0].Caption);
			Assert.Equal(new Size(20, 8), list.Images[0].Image.Size);
		}
	}
}
