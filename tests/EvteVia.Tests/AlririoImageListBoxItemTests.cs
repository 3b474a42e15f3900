using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoImageListBoxItemTests
	{
		[Fact]
		public void CloneCopiesTextAndImageIndexOnly()
		{
			// Clone takes only Text and ImageIndex: the state comes back Unchecked and the Index
			// comes back -1, even though itemIndex was 4.
			AlririoImageListBoxItem item = new AlririoImageListBoxItem("Text", 2);
			item.State = CheckState.Checked;
			item.itemIndex = 4;

			AlririoImageListBoxItem clone = (AlririoImageListBoxItem)item.Clone();

			Assert.Equal("Text", clone.Text);
			Assert.Equal(2, clone.ImageIndex);
			Assert.Equal(CheckState.Unchecked, clone.State);
			Assert.Equal(-1, clone.Index);
		}
	}
}
