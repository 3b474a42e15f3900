using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;

namespace EvteVia.Example
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			// A first argument of "designer" runs the tab control's designer verbs on a design
			// surface instead of opening the example window.
			if (args.Length > 0 && args[0] == "designer")
			{
				RunDesigner();
				return;
			}

			AlririoForm form = new AlririoForm();
			form.Text = "EvteVia-Example";
			form.ClientSize = new Size(460, 420);

			AlririoPushButton push = new AlririoPushButton();
			push.Text = "Push";
			push.SetBounds(10, 10, 80, 24);
			AlririoStdButton std = new AlririoStdButton();
			std.Text = "Disabled";
			std.Enabled = false;
			std.SetBounds(100, 10, 80, 24);

			AlririoCheckBox check = new AlririoCheckBox();
			check.Text = "Check";
			check.SetBounds(190, 10, 90, 24);

			AlririoComboBox combo = new AlririoComboBox();
			combo.Items.AddRange(new object[] { "First", "Second", "Third" });
			combo.SelectedIndex = 0;
			combo.SetBounds(290, 10, 150, 24);

			AlririoGroupBox group = new AlririoGroupBox();
			group.Text = "Group";
			group.SetBounds(10, 45, 210, 110);
			AlririoListBox list = new AlririoListBox();
			list.Items.Add("Alpha", true);
			list.Items.Add("Beta", false);
			list.Items.Add("Gamma", true);
			list.Items.Add("Delta", false);
			list.SetBounds(10, 20, 190, 80);
			group.Controls.Add(list);

			AlririoTrackBar track = new AlririoTrackBar();
			track.SetBounds(230, 60, 210, 45);

			AlririoTabControl tabs = new AlririoTabControl();
			tabs.SetBounds(10, 170, 440, 240);
			for (int i = 1; i <= 6; i++)
			{
				AlririoTabPage page = new AlririoTabPage();
				page.TabName = "Page " + i;
				if (i == 1)
				{
					ListBox pageList = new ListBox();
					pageList.Items.AddRange(new object[] { "One", "Two", "Three" });
					pageList.SetBounds(20, 20, 150, 100);
					page.Controls.Add(pageList);
				}
				tabs.Controls.Add(page);
			}
			// Each added page becomes the selected one, so the last page would be showing without
			// this line.
			tabs.SelectedIndex = 0;
			tabs.TabPageChangedEvent += delegate(object sender, int index) { Console.WriteLine("TabPageChanged " + index); };

			form.Controls.AddRange(new Control[] { push, std, check, combo, group, track, tabs });

			AlririoInfoBar bar = new AlririoInfoBar();
			// RecalculateInfoWindowSize must follow the Index changes, because the bar's fixed
			// size comes from the texts of the chosen states.
			bar.InfoWindows[0].Index = 1;
			bar.InfoWindows[1].Index = 2;
			bar.RecalculateInfoWindowSize();
			bar.StartPosition = FormStartPosition.Manual;
			bar.Location = new Point(44, 540);
			// The bar is shown with the form as owner, and only once the form itself is on screen.
			form.Shown += delegate { bar.Show(form); };

			Application.Run(form);
		}

		static void RunDesigner()
		{
			DesignSurface surface = new DesignSurface(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			AlririoTabControl tabs = (AlririoTabControl)host.CreateComponent(typeof(AlririoTabControl));
			((Form)host.RootComponent).Controls.Add(tabs);
			DesignerVerbCollection verbs = host.GetDesigner(tabs).Verbs;
			// Two adds and one remove print 1, 2 and then 1 page.
			foreach (string name in new string[] { "Add Tab", "Add Tab", "Remove Tab" })
			{
				foreach (DesignerVerb verb in verbs)
					if (verb.Text == name)
						verb.Invoke();
				// The verbs are read again after each invoke, since whether Remove Tab is enabled
				// depends on the page count; verbs[1] is reported as Remove Tab.
				verbs = host.GetDesigner(tabs).Verbs;
				Console.WriteLine(name + ": " + tabs.TabPages.Count + " pages, Remove Tab enabled: " + verbs[1].Enabled);
			}
		}
	}
}
