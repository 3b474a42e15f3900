using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class TabControlDesignerTests
	{
		/// <summary>
		/// Invokes every verb whose text matches, in the order the designer lists them.
		/// </summary>
		static void Invoke(IDesignerHost host, IComponent tabs, string verb)
		{
			foreach (DesignerVerb v in host.GetDesigner(tabs).Verbs)
				if (v.Text == verb)
					v.Invoke();
		}

		[Fact]
		public void VerbsAddAndRemoveTabsRemoveNeedsAPageAndPropertiesAreFiltered()
		{
			DesignSurface surface = new DesignSurface(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			AlririoTabControl tabs = (AlririoTabControl)host.CreateComponent(typeof(AlririoTabControl));
			((Form)host.RootComponent).Controls.Add(tabs);
			// Verbs[1] is Remove Tab, and it is disabled while there are no pages.
			Assert.False(host.GetDesigner(tabs).Verbs[1].Enabled);
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(tabs);
			// BackColor, BackgroundImage and RightToLeft are filtered out of the properties;
			// SelectedIndex stays.
			Assert.Null(properties["BackColor"]);
			Assert.Null(properties["BackgroundImage"]);
			Assert.Null(properties["RightToLeft"]);
			Assert.NotNull(properties["SelectedIndex"]);

			Invoke(host, tabs, "Add Tab");
			Invoke(host, tabs, "Add Tab");
			Assert.Equal(2, tabs.TabPages.Count);
			Assert.True(host.GetDesigner(tabs).Verbs[1].Enabled);
			// Undo keeps what the pages were when the change was announced.
			int pagesWhenChanging = -1;
			((IComponentChangeService)surface.GetService(typeof(IComponentChangeService))).ComponentChanging += delegate(object sender, ComponentChangingEventArgs e)
			{
				if (e.Component == tabs && e.Member != null && e.Member.Name == "TabPages")
					pagesWhenChanging = tabs.TabPages.Count;
			};
			Invoke(host, tabs, "Remove Tab");
			// The handler runs before the removal, so it still sees 2 pages.
			Assert.Equal(2, pagesWhenChanging);
			Invoke(host, tabs, "Remove Tab");
			Assert.Equal(0, tabs.TabPages.Count);
			Assert.False(host.GetDesigner(tabs).Verbs[1].Enabled);
		}

		[Fact]
		public void HitTestsTabsAndPrevNextOfTheSelectedControlOnly()
		{
			DesignSurface surface = new DesignSurface(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			AlririoTabControl tabs = (AlririoTabControl)host.CreateComponent(typeof(AlririoTabControl));
			// A width of 385 with four tabs splits them over two pages, so the next button exists.
			tabs.Size = new Size(385, 200);
			((Form)host.RootComponent).Controls.Add(tabs);
			for (int i = 0; i < 4; i++)
				Invoke(host, tabs, "Add Tab");
			object designer = host.GetDesigner(tabs);
			Func<int, int, bool> hit = (x, y) => (bool)Ui.Call(designer, "GetHitTest", tabs.PointToScreen(new Point(x, y)));

			// Hit tests pass to the control only once it is selected, and then only on tabs and
			// prev/next: (10, 150) lies in the page area and stays with the designer.
			Assert.False(hit(10, 10));
			((ISelectionService)surface.GetService(typeof(ISelectionService))).SetSelectedComponents(new object[] { tabs });
			Assert.True(hit(10, 10));
			Rectangle next = (Rectangle)Ui.Get(tabs, "next");
			Assert.True(hit(next.X + 2, next.Y + 2));
			Assert.False(hit(10, 150));
		}
	}
}
