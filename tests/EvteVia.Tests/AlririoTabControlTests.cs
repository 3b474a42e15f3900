using System;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoTabControlTests
	{
		// Short names keep every tab at the 95-pixel minimum; each tab is followed by a 2-pixel gap.
		static AlririoTabControl Tabs(int width, int count)
		{
			AlririoTabControl tabs = new AlririoTabControl();
			tabs.Size = new Size(width, 200);
			for (int i = 0; i < count; i++)
			{
				AlririoTabPage page = new AlririoTabPage();
				page.TabName = "T" + i;
				tabs.Controls.Add(page);
			}
			return tabs;
		}

		static int[] Pages(AlririoTabControl tabs)
		{
			// "page" holds how many tabs stand on each page of the tab strip.
			return (int[])Ui.Get(tabs, "page");
		}

		static Point Middle(AlririoTabControl tabs, string button)
		{
			Rectangle rec = (Rectangle)Ui.Get(tabs, button);
			return new Point(rec.X + rec.Width / 2, rec.Y + rec.Height / 2);
		}

		/// <summary>
		/// The move comes first because OnClick carries no position, so the control hit-tests the
		/// last pointer position it saw.
		/// </summary>
		static void Click(AlririoTabControl tabs, Point p)
		{
			Ui.Call(tabs, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
			Ui.Call(tabs, "OnClick", EventArgs.Empty);
		}

		[Fact]
		public void PagesAddedToControlsBecomeTabsAndSelectionShowsOne()
		{
			AlririoTabControl tabs = Tabs(400, 3);
			int changed = -1;
			tabs.TabPageChangedEvent += delegate(object sender, int index) { changed = index; };

			Assert.Equal(3, tabs.TabPages.Count);
			// Each page added becomes the selected one, so three pages leave index 2 selected.
			Assert.Equal(2, tabs.SelectedIndex);
			// (100, 10) falls on the second tab.
			Click(tabs, new Point(100, 10));

			Assert.Equal(1, tabs.SelectedIndex);
			Assert.Equal(1, changed);
			Assert.True(tabs.TabPages[1].Visible);
			Assert.False(tabs.TabPages[2].Visible);
		}

		[Fact]
		public void TabsGoOnOnePageOnlyWhenTheyFitWithTheirGaps()
		{
			Assert.Equal(new int[] { 4 }, Pages(Tabs(386, 4)));
			// 385 leaves 324 beside the prev/next buttons: three tabs, then the fourth on a new page.
			Assert.Equal(new int[] { 3, 1 }, Pages(Tabs(385, 4)));
		}

		[Fact]
		public void SelectedIndexWrapsFindsItsPageAndAlwaysFires()
		{
			AlririoTabControl tabs = Tabs(385, 4);
			int fired = 0;
			tabs.TabPageChangedEvent += delegate { fired++; };

			// SelectedIndex wraps: 4 of 4 tabs becomes 0, and -1 becomes 3, which moves pageIndex
			// to the second page of tabs.
			tabs.SelectedIndex = 4;
			Assert.Equal(0, tabs.SelectedIndex);
			tabs.SelectedIndex = -1;
			Assert.Equal(3, tabs.SelectedIndex);
			Assert.Equal(1, Ui.Get(tabs, "pageIndex"));
			// On that second page, the tab at (10, 10) is tab 3.
			Assert.Equal(3, tabs.TestTab(new Point(10, 10)));
			tabs.SelectedIndex = 3;
			// Setting the index that is already selected still fires, so three sets give three
			// events.
			Assert.Equal(3, fired);
		}

		[Fact]
		public void PrevAndNextJumpToTheFirstTabOfTheNeighbouringPage()
		{
			AlririoTabControl tabs = Tabs(385, 4);
			tabs.SelectedIndex = 1;
			// On the first page prev is disabled; next jumps to tab 3, the first tab of the last
			// page, where next is disabled in turn.
			Assert.Equal("Disabled", Ui.Get(tabs, "prevState").ToString());
			Assert.Equal(AlririoTabControl.ActOnPrevNext.Next, tabs.TestPrevNext(Middle(tabs, "next")));

			Click(tabs, Middle(tabs, "next"));
			Assert.Equal(3, tabs.SelectedIndex);
			Assert.Equal("Disabled", Ui.Get(tabs, "nextState").ToString());

			Click(tabs, Middle(tabs, "prev"));
			// Prev lands on tab 0, the first tab of the previous page, not on the neighbouring tab
			// 2.
			Assert.Equal(0, tabs.SelectedIndex);
		}

		[Fact]
		public void RemovingAPageSelectsTheFirst()
		{
			AlririoTabControl tabs = Tabs(400, 3);
			// Removing any page selects tab 0, not the page next to the removed one.
			tabs.Controls.Remove(tabs.TabPages[1]);

			Assert.Equal(2, tabs.TabPages.Count);
			Assert.Equal(0, tabs.SelectedIndex);
		}

		[Fact]
		public void ArrowKeysSelectAndTabMovesFocusIntoThePage()
		{
			Form form = new Form();
			AlririoTabControl tabs = Tabs(400, 3);
			ListBox list = new ListBox();
			tabs.TabPages[0].Controls.Add(list);
			form.Controls.Add(tabs);
			form.Show();
			tabs.SelectedIndex = 0;
			tabs.Focus();
			Ui.Pump();

			// 0x100 is WM_KEYDOWN. Left from tab 0 wraps to 2, and Right from tab 2 wraps back to
			// 0.
			Message key = Message.Create(tabs.Handle, 0x100, (IntPtr)Keys.Left, IntPtr.Zero);
			tabs.PreProcessMessage(ref key);
			Assert.Equal(2, tabs.SelectedIndex);
			key.WParam = (IntPtr)Keys.Right;
			tabs.PreProcessMessage(ref key);
			Assert.Equal(0, tabs.SelectedIndex);

			// The tab control takes Tab itself, not the form, and hands the focus to the page.
			key.WParam = (IntPtr)Keys.Tab;
			Assert.False(tabs.PreProcessMessage(ref key));
			Assert.True(list.Focused);
			form.Close();
		}

		[Fact]
		public void MeasuresTheDpiFactorOnFirstUse()
		{
			AlririoTabControl tabs = new AlririoTabControl();
			// The factor stays 0 until the first page is added, then becomes DpiY / 96; at 120 dpi
			// that is 1.25.
			Assert.Equal(0.0, Ui.Get(tabs, "_DPIFactor"));

			tabs.Controls.Add(new AlririoTabPage());
			Assert.Equal(tabs.CreateGraphics().DpiY / 96.0, Ui.Get(tabs, "_DPIFactor"));
		}

		[Fact]
		public void PageDrawsItsBorderAndRepaintsItsListBox()
		{
			AlririoTabControl tabs = Tabs(400, 1);
			AlririoTabPage page = tabs.TabPages[0];
			page.Controls.Add(new ListBox());

			Bitmap bmp = Ui.Paint(page);

			// The border colour is on the left column and the bottom row, with white inside.
			Ui.AssertColour("#5D8AA8", bmp.GetPixel(1, 50));
			Ui.AssertColour("#5D8AA8", bmp.GetPixel(200, page.Height - 1));
			Ui.AssertColour("#FFFFFF", bmp.GetPixel(200, 50));

			// A resize reaches the events of the control and of its page.
			int resized = 0;
			tabs.Resize += delegate { resized++; };
			page.Resize += delegate { resized++; };
			tabs.Width = 300;
			Assert.Equal(2, resized);
		}
	}
}
