using System.Drawing;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoImageListTests
	{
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
	}
}
