/*
 * Hosts AlririoTabPage children as a row of image-skinned tabs and splits them across pages with
 * prev/next buttons and an "n / m" counter when they do not fit the width. Adding or removing a
 * page child goes through AddTabPage or RemoveTabPage, which update TabPages and call updateTab.
 * updateTab measures each tab name, builds the tab rectangles and the page array of tab counts per
 * page, then reassigns SelectedIndex. The SelectedIndex setter hides the old page, shows the new
 * one, finds its page, fires TabPageChangedEvent and paints at once. Mouse handlers track hover
 * and press indices and button states and redraw through CreateGraphics, while arrow keys step the
 * selection with wrap-around.
 */
#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using EvteVia.Resources;
using TabControl = EvteVia.Resources.TabControl;
#endregion

namespace EvteVia
{
	/// <summary>
	/// AlririoTabControl is an application for navigating resources such as screens, pages, and tasks.
	/// </summary>
	[Designer(typeof(TabControlDesigner))]
	[ToolboxBitmap(typeof(System.Windows.Forms.TabControl))]
	public class AlririoTabControl : Control
	{
		/// <summary>
		/// The collection of TabPges.
		/// </summary>
		[Category("AlririoEmpowering"), Description("The collection of TabPges.")]
		public TabPageCollection TabPages { get { return tabPages; } }
		/// <summary>
		/// Pages enter this collection only through AddTabPage, which runs when an AlririoTabPage
		/// is added as a child control.
		/// </summary>
		private TabPageCollection tabPages = new TabPageCollection();

		/// <summary>
		/// Raised from the SelectedIndex setter on every assignment, even when the index does not
		/// change, with -1 once no pages remain.
		/// </summary>
		[Category("AlririoEmpowering"), Description("This event is fired when tab index has been changed.")]
		public event TabPageChangedHandler TabPageChangedEvent;

		#region overridable inherited propertys
		/// <summary>
		/// Always reports Fixed, and the setter ignores its value.
		/// </summary>
		public TabSizeMode SizeMode
		{
			get { return TabSizeMode.Fixed; }
			set { }
		}

		/// <summary>
		/// A value of 0 means not yet measured. If CreateGraphics throws, it stays 0 and the
		/// measurement is tried again on the next read.
		/// </summary>
		double _DPIFactor = 0;
		/// <summary>
		/// The factor is the vertical DPI over 96; for example, 120 dpi gives 1.25. The field
		/// starts at 0, so the DPI is measured on first use.
		/// </summary>
		private double DPIFactor
		{
			get
			{
				if (_DPIFactor == 0)
				{
					try
					{
						Graphics graphics = this.CreateGraphics();
						float dpi_y = graphics.DpiY;
						this._DPIFactor = ((double)dpi_y) / 96;
						graphics.Dispose();
					}
					catch
					{
					}
				}
				return _DPIFactor;
			}
		} // DPIFactor {get;}
		#endregion

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
				return cp;
			}
		}

		/// <summary>
		/// Hit-test and draw rectangles of the prev and next buttons. They are all-zero with a
		/// single page, so TestPrevNext never matches them.
		/// </summary>
		Rectangle prev = new Rectangle(0, 0, 0, 0);
		Rectangle next = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Cells of 8 by 12 pixels for the current page number, the slash and the page total.
		/// updatePrevNext lays them out right to left from the prev button.
		/// </summary>
		Rectangle currentPage = new Rectangle(0, 0, 0, 0);
		Rectangle slash = new Rectangle(0, 0, 0, 0);
		Rectangle totalPage = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// page[i] is the number of tabs on page i, and the entries add up to TabPages.Count. tab
		/// holds one rectangle per tab. With several pages, each page's X values restart at 0.
		/// </summary>
		int[] page;
		Rectangle[] tab;
		/// <summary>
		/// Created lazily in OnPaint at the control size. OnSizeChanged disposes it and sets it to
		/// null, so the next paint rebuilds it at the new size.
		/// </summary>
		Bitmap offScreenBmp;

		/// <summary>
		/// -1 means no tab is hovered, pressed or selected. pageIndex indexes page and is -1 when
		/// there are no pages.
		/// </summary>
		int hoveredIndex = -1;
		int pressedIndex = -1;
		int selectedIndex = -1;
		int pageIndex = -1;

		/// <summary>
		/// Pixel layout constants. widthOfPrevNextControl is kept free at the right for the buttons
		/// and counter only when the tabs span several pages.
		/// </summary>
		int widthOfPrevNextControl = 61;
		int minWidthOfTab = 95;
		int minHeightOfTab = TabControl.TabNormalM.Height;
		int tabPadding = 12;
		int heightOfBorder = 7;
		int textUpperPadding = 7;

		/// <summary>
		/// Tab labels are centred on one line and end with an ellipsis when they are too wide.
		/// </summary>
		private StringFormat mainSF;

		/// <summary>
		/// drawPrevNextControl picks one image per state. A Disabled button ignores hover and press
		/// in the mouse handlers.
		/// </summary>
		private enum PrevNextState : int
		{
			Disabled,
			Hover,
			Pressed,
			Normal
		};
		PrevNextState prevState;
		PrevNextState nextState;

		// Font & Brush
		Font pageIndexFont = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point);
		/// <summary>
		/// These brushes and pageIndexFont belong to the control and are disposed in Dispose.
		/// </summary>
		Brush pageIndexBrush = new SolidBrush(Color.FromArgb(3, 62, 104));
		Brush tabTextBrush = new SolidBrush(Color.Black);

		/// <summary>
		/// UserPaint and AllPaintingInWmPaint leave all drawing to OnPaint. Selectable lets the
		/// control take focus so that ProcessDialogKey can handle the arrow and Tab keys.
		/// </summary>
		public AlririoTabControl()
		{
			if (mainSF == null) 
			{
				mainSF = new StringFormat();
				mainSF.Trimming = StringTrimming.EllipsisCharacter;
				mainSF.FormatFlags = StringFormatFlags.NoWrap;
				mainSF.Alignment = StringAlignment.Center;
			}

			InitializeComponent();
			
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Selectable, true);

			// updateTab and drawTab measure and draw every tab label with this 11.5 px bold font.
			this.Font = new Font("Arial", 11.5f, FontStyle.Bold, GraphicsUnit.Pixel);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			// Only AlririoTabPage children are routed into the page collection. Other controls get
			// the base behaviour.
			if (e.Control.GetType() == typeof(AlririoTabPage)) 
			{
				// The exact-type check means a subclass of AlririoTabPage falls through to the
				// base behaviour like any other control.
				this.RemoveTabPage((AlririoTabPage)e.Control);
			}
			else base.OnControlRemoved(e);
		} // OnControlRemoved(ControlEventArgs)

		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Pages do not reach base.OnControlAdded. TabStop is cleared so keyboard focus enters
			// a page only through the Tab handling in ProcessDialogKey.
			if (e.Control.GetType() == typeof(AlririoTabPage)) 
			{
				this.AddTabPage((AlririoTabPage)e.Control);
				e.Control.TabStop = false;
			}
			else base.OnControlAdded(e);
		} // OnControlAdded(ControlEventArgs)

		#region SizeChanged
		/// <summary>
		/// The minimum width is one minimum tab plus the button area, 95 + 61 = 156 px. Pages are
		/// then stretched to fill the area below the strip, and the tabs are laid out again.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			if (this.Width < this.minWidthOfTab + this.widthOfPrevNextControl) {
				this.Width = this.minWidthOfTab + this.widthOfPrevNextControl;
			}
			foreach (AlririoTabPage page in this.TabPages) {
				page.Width = Width;
				page.Height = Height - page.Location.Y;
			}
			this.updateTab();

			// The old bitmap has the previous size, so it is dropped before Refresh repaints.
			if (this.offScreenBmp != null) {
				this.offScreenBmp.Dispose();
				this.offScreenBmp = null;
			}
			this.Refresh();
			base.OnSizeChanged(e);
		} // OnSizeChanged ()
		#endregion

		#region API
		/// <summary>
		/// Creates and disposes its own Graphics on each call, so it needs the window handle. The
		/// width is measured within a 500 px layout box and includes trailing spaces.
		/// </summary>
		private SizeF measureString(string t) {
			Graphics gg = this.CreateGraphics();
			StringFormat tsf = new StringFormat();
			tsf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
			SizeF size = gg.MeasureString(t, this.Font, 500, tsf);
			tsf.Dispose();
			gg.Dispose();
			return size;
		}


		/// <summary>
		/// Needs page to be set by updateTab. The next button sits 7 px from the right edge at y 9,
		/// and prev sits 3 px to its left. For example, Width 400 with 20 px wide images gives
		/// next.X 373, prev.X 350, totalPage.X 338, slash.X 329 and currentPage.X 320.
		/// </summary>
		public void updatePrevNext() {
			// With one page, every rectangle is zeroed and both buttons are disabled, so nothing
			// is drawn or hit-tested.
			if (this.page.Length == 1) {
				this.prev = new Rectangle(0, 0, 0, 0);
				this.next = new Rectangle(0, 0, 0, 0);
				this.prevState = PrevNextState.Disabled;
				this.nextState = PrevNextState.Disabled;
				this.currentPage = new Rectangle(0, 0, 0, 0);
				this.slash = new Rectangle(0, 0, 0, 0);
				this.totalPage = new Rectangle(0, 0, 0, 0);
				return;
			}

			this.next = new Rectangle(this.Width - 7 - TabControl.NextNormal.Width, 9, TabControl.NextNormal.Width, TabControl.NextNormal.Height);
			this.prev = new Rectangle(next.Left - 3 - TabControl.PrevNormal.Width, next.Top, TabControl.PrevNormal.Width, TabControl.PrevNormal.Height);


			// The buttons are disabled on the first and last page.
			if (this.pageIndex == 0) {
				this.prevState = PrevNextState.Disabled;
			}
			else {
				this.prevState = PrevNextState.Normal;
			}

			if (this.pageIndex == this.page.Length - 1) {
				this.nextState = PrevNextState.Disabled;
			}
			else {
				this.nextState = PrevNextState.Normal;
			}

			this.totalPage = new Rectangle(this.prev.Left - 12, 6, 8, 12);
			this.slash = new Rectangle(this.totalPage.Left - 9, 6, 8, 12);
			this.currentPage = new Rectangle(this.slash.Left - 9, 6, 8, 12);
		} // updatePrevNext()

		/// <summary>
		/// The first pass places every tab in a row with 2 px gaps. Each tab is its text width plus
		/// 24 px, but at least 95 px. For example, text widths 50, 100 and 60 give widths 95, 124
		/// and 95 at X 0, 97 and 223, so the row ends at 318.
		/// </summary>
		public void updateTab() // assume the tabs do not need to swap position
		{
			int totalWidth = 0;
			int totalIndex = 0;

			// Assigning the fields here skips the SelectedIndex setter, so no event fires and no
			// page visibility changes. OnPaint and TestTab treat -1 as nothing to draw or hit.
			if (this.TabPages == null || this.TabPages.Count == 0) {
				this.pageIndex = -1;
				this.selectedIndex = -1;
				return;
			}

			this.tab = new Rectangle[this.TabPages.Count];
			for (totalIndex = 0; totalIndex < this.TabPages.Count; totalIndex++) {
				AlririoTabPage p = this.TabPages[totalIndex];
				SizeF sz = measureString(p.TabName);
				tab[totalIndex] = new Rectangle(totalIndex > 0 ? this.tab[totalIndex - 1].X + this.tab[totalIndex - 1].Width + 2 : 0, 0, (int)Math.Round((double)sz.Width + ((this.tabPadding) << 1)), this.minHeightOfTab);
				if (this.tab[totalIndex].Width < this.minWidthOfTab) {
					this.tab[totalIndex].Width = this.minWidthOfTab;
				}
				totalWidth = this.tab[totalIndex].Right;
			}

			// Check if all tabs can fit in one page
			int avaliableWidth = this.Width;
			int pageTabCounter = 0;
			// If the whole row fits, there is a single page holding every tab, and the gapped
			// positions from the first pass are kept.
			if (totalWidth <= avaliableWidth) {
				this.page = new int[1];
				this.page[0] = this.TabPages.Count;
				this.updatePrevNext();
			}
			else {
				// The second pass drops the gaps and caps each tab at Width - 61, so every tab
				// fits alone on a page.
				this.tab = new Rectangle[this.TabPages.Count];
				for (totalIndex = 0; totalIndex < this.TabPages.Count; totalIndex++) {
					AlririoTabPage p = this.TabPages[totalIndex];
					SizeF sz = measureString(p.TabName);
					this.tab[totalIndex] = new Rectangle(totalIndex > 0 ? this.tab[totalIndex - 1].X + this.tab[totalIndex - 1].Width : 0, 0, (int)Math.Round((double)sz.Width + ((this.tabPadding) << 1)), this.minHeightOfTab);
					if (this.tab[totalIndex].Width < this.minWidthOfTab) {
						this.tab[totalIndex].Width = this.minWidthOfTab;
					}
					if (this.tab[totalIndex].Width > this.Width - this.widthOfPrevNextControl) {
						this.tab[totalIndex].Width = this.Width - this.widthOfPrevNextControl;
					}
					totalWidth += this.tab[totalIndex].Width; 
				}
 
				avaliableWidth = this.Width - this.widthOfPrevNextControl;
				this.page = null;
				// This is a greedy fill. A tab that does not fit in the space left closes the
				// current page and starts a new one at X 0. For example, Width 250 leaves 189 px,
				// and widths 95, 124 and 95 each end up alone, so page becomes [1,1,1].
				for (totalIndex = 0; totalIndex < this.TabPages.Count; totalIndex++) {
					if (avaliableWidth - this.tab[totalIndex].Width < 0) {
						if (this.page == null || this.page.Length == 0) {
							this.page = new int[1];
							this.page[0] = pageTabCounter;
						}
						else {
							// The array grows by one each time, and the existing counts are copied
							// over.
							int[] tmp = new int[this.page.Length + 1];
							for (int i = 0; i < this.page.Length; i++) {
								tmp[i] = this.page[i];
							}
							tmp[this.page.Length] = pageTabCounter;
							this.page = tmp;
						}
						pageTabCounter = 1;
						avaliableWidth = this.Width - this.widthOfPrevNextControl - this.tab[totalIndex].Width;
						this.tab[totalIndex].X = 0;
					}
					else {
						avaliableWidth -= this.tab[totalIndex].Width;
						pageTabCounter++;
						if (pageTabCounter == 1) {
							this.tab[totalIndex].X = 0;
						}
						else {
							this.tab[totalIndex].X = this.tab[totalIndex - 1].X + this.tab[totalIndex - 1].Width; 
						}
					}
				}

				// The last page is appended after the loop. It always holds at least one tab
				// because the counter is 1 or more after any iteration.
				if (this.page == null || this.page.Length == 0) {
					this.page = new int[1];
					this.page[0] = pageTabCounter;
				}
				else {
					int[] tmp = new int[this.page.Length + 1];
					for (int i = 0; i < this.page.Length; i++) {
						tmp[i] = this.page[i];
					}
					tmp[this.page.Length] = pageTabCounter;
					this.page = tmp;
				}
			}

			// The index is reassigned even when unchanged so the setter recomputes pageIndex for
			// the new layout, updates page visibility, fires the event and repaints.
			if (this.SelectedIndex < 0 || this.SelectedIndex >= this.TabPages.Count) {
				this.SelectedIndex = 0;
			}
			else {
				this.SelectedIndex = this.SelectedIndex;
			}
			this.updatePrevNext();
		} // updateTab();

		/// <summary>
		/// After removal, the selection goes back to the first tab. If no pages remain, the setter
		/// turns it into -1.
		/// </summary>
		private void RemoveTabPage (AlririoTabPage t)
		{
			if (t == null) return;
			this.TabPages.Remove(t);
			this.updateTab();
			this.SelectedIndex = 0;
		} // RemoveTabPage(AlririoTabPage)

		private void AddTabPage (AlririoTabPage t)
		{
			if (t == null) return;
			this.TabPages.Add(t);
			// The page is placed below the tab strip and its border, and it fills the rest of the
			// control's height.
			t.Location = new Point(0, minHeightOfTab + heightOfBorder);
			t.Size = new Size(Width, Height - t.Location.Y);
			t.Enabled = true;
			t.Parent = this;
			this.updateTab();
			// The new page becomes the selected one, so after several additions the last page
			// added is shown.
			this.SelectedIndex = TabPages.IndexOf(t);
		} // AddTabPage(AlririoTabPage)
		#endregion

		#region Control Events
		/// <summary>
		/// Draws into offScreenBmp and copies it to the screen in one step. The SelectedIndex
		/// setter also calls this directly with a Graphics from CreateGraphics.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.Visible == false) return;
			if (this.Width == 0 || this.Height == 0) return;

			if (this.pageIndex == -1 || this.SelectedIndex == -1) return;

			if (this.offScreenBmp == null) this.offScreenBmp = new Bitmap(this.Width, this.Height);
			Graphics gfx = Graphics.FromImage(this.offScreenBmp);

			// draw background
			this.paintBG(gfx);

			// draw page information and control interface
			this.drawPrevNextControl(gfx);

			// draw tabs
			Rectangle rect;
			Rectangle selectedTab;
			Image img;
			// The border strip is tiled left and right of the selected tab but not under it, which
			// leaves a gap below the selected tab. Each brush is translated so its tiling starts
			// at its rectangle's corner.
			if (SelectedIndex != -1 && tab != null) {
				selectedTab = this.tab[SelectedIndex];
				img = TabControl.Border;
				rect = new Rectangle(0, minHeightOfTab, 0, img.Height);
				TextureBrush bgBrush = null;
				if (selectedTab.Left > 0) {
					rect.X = 1;
					rect.Width = selectedTab.Left;
					bgBrush = new TextureBrush(img, WrapMode.Tile);
					bgBrush.TranslateTransform(rect.X, rect.Y);
					gfx.FillRectangle(bgBrush, rect);
					bgBrush.Dispose();
				}

				rect.X = tab[SelectedIndex].Right - 1;
				rect.Width = Width - tab[SelectedIndex].Right;
				bgBrush = new TextureBrush(img, WrapMode.Tile);
				bgBrush.TranslateTransform(rect.X, rect.Y);
				gfx.FillRectangle(bgBrush, rect);
				bgBrush.Dispose();
			}

			// Only the current page's tabs are drawn. For example, with page [3,2] and pageIndex
			// 1, the tabs drawn are 3 and 4.
			int firstIndex = this.firstTabIndexOfPage(this.pageIndex);
			int endIndex = firstIndex + this.page[this.pageIndex];
			for (int i = firstIndex; i < endIndex; i++) {
				drawTab(gfx, i);
			}

			e.Graphics.DrawImage(this.offScreenBmp, 0, 0);
			gfx.Dispose();
		} // OnPaint(PaintEventArgs)

		/// <summary>
		/// Tiles TabBg across the top strip, then the border image down the left and right edges,
		/// then TabBg between those two edges.
		/// </summary>
		private void paintBG(Graphics g)
		{
			if (this.Visible == false) return;
			if (this.pageIndex == -1 || this.SelectedIndex == -1) return;

			Image img = null;

			Rectangle rect = Rectangle.Empty;
			TextureBrush bgBrush = null;

			// Top bg
			img = TabControl.TabBg;
			rect = new Rectangle(0, 0, this.Width, TabControl.TabNormalM.Height);
			bgBrush = new TextureBrush(img, WrapMode.Tile);
			bgBrush.TranslateTransform(rect.X, rect.Y);
			g.FillRectangle(bgBrush, rect);
			bgBrush.Dispose();

			img = TabControl.Border;
			rect.Y = this.minHeightOfTab;
			rect.Width = img.Width; 
			// The edge height is 10 px, plus 4 times the DPI factor when the factor is not 1. For
			// example, 120 dpi gives 1.25, so the height is 10 + 5 = 15.
			rect.Height = 10 + (this.DPIFactor == 1 ? 0 : (int)(4 * this.DPIFactor));
			bgBrush = new TextureBrush(img, WrapMode.Tile);
			bgBrush.TranslateTransform(rect.X, rect.Y);
			g.FillRectangle(bgBrush, rect);
			rect.X = this.Width - img.Width;
			bgBrush.TranslateTransform(rect.X, rect.Y);
			g.FillRectangle(bgBrush, rect);
			bgBrush.Dispose();

			rect.X = img.Width;
			rect.Width = this.Width - img.Width * 2;
			
			img = TabControl.TabBg;
			bgBrush = new TextureBrush(img, WrapMode.Tile);
			bgBrush.TranslateTransform(rect.X, rect.Y);
			g.FillRectangle(bgBrush, rect);
			bgBrush.Dispose();
		} // paintBG(Graphics)

		private void drawPrevNextControl(Graphics g)
		{
			Image img = null;
			// Nothing is drawn with one page. This method also runs on its own through
			// CreateGraphics after button state changes.
			if (this.page.Length > 1) {
				// Prev control
				switch (this.prevState) {
					case PrevNextState.Disabled:
						img = TabControl.PrevDisabled;
						break;
					case PrevNextState.Hover:
						img = TabControl.PrevHover;
						break;
					case PrevNextState.Pressed:
						img = TabControl.PrevPressed;
						break;
					case PrevNextState.Normal:
						img = TabControl.PrevNormal;
						break;
				}
				g.DrawImage(img, prev);

				// Next control
				switch (this.nextState) {
					case PrevNextState.Disabled:
						img = TabControl.NextDisabled;
						break;
					case PrevNextState.Hover:
						img = TabControl.NextHover;
						break;
					case PrevNextState.Pressed:
						img = TabControl.NextPressed;
						break;
					case PrevNextState.Normal:
						img = TabControl.NextNormal;
						break;
				}
				g.DrawImage(img, next);

				// draws background
				img = TabControl.TabBg;
				// The counter area is filled with the background first so old digits are painted
				// over when it is redrawn without a full paint.
				Rectangle rect = new Rectangle(currentPage.Left, currentPage.Top, totalPage.Right - currentPage.Left, currentPage.Height);
				TextureBrush bgBrush = new TextureBrush(img, WrapMode.Tile);
				bgBrush.TranslateTransform(rect.X, rect.Y);
				g.FillRectangle(bgBrush, rect);
				bgBrush.Dispose();

				// Current page
				g.DrawString((pageIndex + 1).ToString(), this.pageIndexFont, this.pageIndexBrush, currentPage);
				g.DrawString("/", this.pageIndexFont, this.pageIndexBrush, slash);
				g.DrawString(this.page.Length.ToString(), this.pageIndexFont, this.pageIndexBrush, totalPage);
			}
		} // drawPrevNextControl(Graphic)

		private void drawTab(Graphics g, int index) 
		{
			// A negative index is ignored, so callers can pass a hovered or pressed index of -1
			// without checking it.
			if (g == null || index < 0) return;
			Rectangle tabStringRect = Rectangle.Empty;

			Image L, M, R;
			// When a tab has more than one state, the first match wins: selected, then pressed,
			// then hovered, then normal.
			if (index == SelectedIndex) {
				L = TabControl.TabFocusedL;
				M = TabControl.TabFocusedM;
				R = TabControl.TabFocusedR;
			}
			else if (index == this.pressedIndex) {
				L = TabControl.TabPressedL;
				M = TabControl.TabPressedM;
				R = TabControl.TabPressedR;
			}
			else if (index == this.hoveredIndex) {
				L = TabControl.TabHoverL;
				M = TabControl.TabHoverM;
				R = TabControl.TabHoverR;
			}
			else {
				L = TabControl.TabNormalL;
				M = TabControl.TabNormalM;
				R = TabControl.TabNormalR;
			}

			Rectangle rect = this.tab[index];
			// Three-slice drawing: a left cap, a middle image tiled between the caps, and a right
			// cap at the tab's right edge.
			g.DrawImage(L, rect.Left, rect.Top, L.Width, L.Height);
			tabStringRect = new Rectangle(rect.Left + L.Width, rect.Top, rect.Width - L.Width - R.Width, M.Height);
			TextureBrush bgBrush = new TextureBrush(M, WrapMode.Tile);
			bgBrush.TranslateTransform(tabStringRect.X, tabStringRect.Y);
			g.FillRectangle(bgBrush, tabStringRect);
			bgBrush.Dispose();
			g.DrawImage(R, rect.Left + rect.Width - R.Width, rect.Top, R.Width, R.Height);

			SizeF strSize = this.measureString(this.TabPages[index].TabName);
			tabStringRect.Width = (int)Math.Round(strSize.Width);
			// The label is limited to the tab width minus 24 px of padding and centred. For
			// example, a 95 px tab at X 0 with 50 px of text puts the text at X 22 and Y 5.
			if (tabStringRect.Width > rect.Right - rect.Left - (this.tabPadding << 1)) {
				tabStringRect.Width = rect.Right - rect.Left - (this.tabPadding << 1);
			}
			tabStringRect.Height = (int)strSize.Height;
			tabStringRect.X = rect.Left + ((rect.Width - tabStringRect.Width) >> 1);
			tabStringRect.Y = this.textUpperPadding - 2;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			g.DrawString(this.TabPages[index].TabName, this.Font, this.tabTextBrush, tabStringRect, this.mainSF);
			// A dotted focus rectangle, inset 5 px at the sides and 4 px at the top, marks the
			// selected tab while the control has focus. OnGotFocus and OnLostFocus redraw the tab
			// so it appears and disappears.
			if (Focused && index == this.SelectedIndex) {
				Pen p = new Pen(tabTextBrush);
				p.DashStyle = DashStyle.Dot;
				tabStringRect.X = rect.Left + 5;
				tabStringRect.Y = rect.Top + 4;
				tabStringRect.Width = rect.Width - 10;
				tabStringRect.Height = rect.Height - 5;
				g.DrawRectangle(p, tabStringRect);
				p.Dispose();
			}
		} // drawTab(Graphics, int);
		#endregion

		#region Selected Index
		[Category("AlririoEmpowering"), Description("Index of currently selected tab.")]
		public int SelectedIndex {
			get {
				return this.selectedIndex;
			}
			// The order is: hide the old page, clear hover and press, store the value, wrap it
			// into range, find its page, show the new page, fire the event, then update the
			// buttons and paint.
			set {
				// The previously selected page is hidden before the index changes, so only one
				// AlririoTabPage is visible at a time.
				if (this.TabPages != null && selectedIndex != -1) {
					if (selectedIndex != -1 && selectedIndex < this.TabPages.Count) {
						TabPages[selectedIndex].Visible = false;
					}
				}

				// cleanUpAllControl redraws any hovered or pressed tab in its plain look before
				// the index changes.
				cleanUpAllControl();

				selectedIndex = value;
				if (this.TabPages.Count <= 0) {
					selectedIndex = pageIndex = -1;
					this.Refresh();
					if (this.TabPageChangedEvent != null) {
						this.TabPageChangedEvent(this, this.selectedIndex);
					}
					return;
				}

				// Out-of-range values wrap around. Stepping up from the last tab selects 0, and
				// stepping down from 0 selects the last tab.
				if (selectedIndex >= this.TabPages.Count) {
					selectedIndex = 0;
				}
				else if (selectedIndex < 0) {
					selectedIndex = this.TabPages.Count - 1;
				}

				// page is null until updateTab has run, so a selection made before layout becomes
				// -1.
				if (page == null || page.Length == 0 || selectedIndex == -1) {
					selectedIndex = -1;
					pageIndex = -1;
				}
				else if (this.TabPages.Count == 1) {
					pageIndex = 0;
				}
				else {
					// This walks the running totals of page counts. For example, with page [3,2]
					// and index 4, the ranges are 0 to 3 and then 3 to 5, so pageIndex is 1.
					// Because the counts add up to the tab count, the loop stops within page.
					int i, j, max;
					i = j = 0;
					for (i = 0; i < this.TabPages.Count; i++) {
						max = j + page[i];
						if (selectedIndex >= j && selectedIndex < max) {
							break;
						}
						j = max;
					}
					pageIndex = i;
				}

				if (selectedIndex != -1) {
					TabPages[selectedIndex].Visible = true;
				}

				if (this.TabPageChangedEvent != null) {
					this.TabPageChangedEvent(this, this.selectedIndex);
				}

				this.updatePrevNext();
				// The control paints at once here instead of invalidating, so the new page shows
				// before the setter returns.
				using (Graphics g = this.CreateGraphics())
					this.OnPaint(new PaintEventArgs(g, this.ClientRectangle));
			}
		} // SelectedIndex
		#endregion


		#region Component Designer generated code

		/// <summary>
		/// The fonts, brushes, StringFormat and off-screen bitmap created by this control are
		/// disposed together with this container.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				pageIndexFont.Dispose();
				pageIndexBrush.Dispose();
				tabTextBrush.Dispose();
				mainSF.Dispose();
				if (offScreenBmp != null) offScreenBmp.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Utility Function
		/// <summary>
		/// Adds up the tab counts of all earlier pages. For example, page [3,2,4] and page 2 give
		/// 5. A pageIndex of 0 or below gives 0.
		/// </summary>
		private int firstTabIndexOfPage(int pageIndex) 
		{
			int firstIndex = 0;
			for (int i = 0; i < pageIndex; i++) {
				firstIndex += this.page[i];
			}
			return firstIndex;
		}

		/// <summary>
		/// Runs on mouse up, on mouse leave and before every selection change. Hovered and pressed
		/// tabs are reset to -1 and redrawn. Buttons in Hover or Pressed go back to Normal, and the
		/// button area is redrawn only if something changed.
		/// </summary>
		private void cleanUpAllControl ()
		{
			bool hasNewState = false;
			int i;
			if (this.hoveredIndex != -1 || this.pressedIndex != -1) {
				Graphics g = this.CreateGraphics();
				i = this.hoveredIndex;
				this.hoveredIndex = -1;
				drawTab(g, i);
				i = this.pressedIndex;
				this.pressedIndex = -1;
				drawTab(g, i);
				g.Dispose();
			}
			if (this.prevState != PrevNextState.Disabled && prevState != PrevNextState.Normal) {
				this.prevState = PrevNextState.Normal;
				hasNewState = true;
			}
			if (this.nextState != PrevNextState.Disabled && nextState != PrevNextState.Normal) {
				this.nextState = PrevNextState.Normal;
				hasNewState = true;
			}
			if (hasNewState) {
				using (Graphics g = this.CreateGraphics())
					this.drawPrevNextControl(g);
			}
		} // cleanUpAllControl ()

		/// <summary>
		/// Only the current page's tabs are searched because tab X values restart on each page, so
		/// tabs on other pages can share the same coordinates. Returns the tab's index in TabPages,
		/// or -1.
		/// </summary>
		public int TestTab(Point p)
		{
			if (this.page == null || this.pageIndex < 0) {
				return -1;
			}
			int rectIndex = firstTabIndexOfPage(this.pageIndex);
			int endPoint = rectIndex + this.page[this.pageIndex];
			while (rectIndex < endPoint) {
				if (tab[rectIndex].Contains(p)) {
					return rectIndex;
				}
				rectIndex++;
			}
			return -1;
		} // TestTab(Point)

		public enum ActOnPrevNext: int
		{
			None,
			Prev,
			Next
		}
		/// <summary>
		/// Prev is tested before next. Both rectangles are empty with a single page, so the result
		/// is then None.
		/// </summary>
		public ActOnPrevNext TestPrevNext(Point p)
		{
			if (prev.Contains(p)) {
				return ActOnPrevNext.Prev;
			}
			if (next.Contains(p)) {
				return ActOnPrevNext.Next;
			}
			return ActOnPrevNext.None;
		} // TestPrevNext(Point)
		#endregion

		#region Control Events
		/// <summary>
		/// When the hovered tab changes, the old and new tabs are redrawn. Button hover states are
		/// updated only on moves where the hovered tab stays the same.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			int index = TestTab(p);
			if (this.hoveredIndex != index) {
				Graphics g = CreateGraphics();
				int oldIndex = this.hoveredIndex;
				this.hoveredIndex = index;
				this.drawTab(g, oldIndex);
				this.drawTab(g, this.hoveredIndex);
				g.Dispose();
			}
			else {
				ActOnPrevNext i = this.TestPrevNext(p);
				bool hasNewState = false;
				if (this.prevState != PrevNextState.Disabled) {
					if (i == ActOnPrevNext.Prev) {
						if (this.prevState != PrevNextState.Hover) {
							this.prevState = PrevNextState.Hover;
							hasNewState = true;
						}
					}
					else if (this.prevState != PrevNextState.Normal) {
						this.prevState = PrevNextState.Normal;
						hasNewState = true;
					}
				}
				if (this.nextState != PrevNextState.Disabled) {
					if (i == ActOnPrevNext.Next) {
						if (this.nextState != PrevNextState.Hover) {
							this.nextState = PrevNextState.Hover;
							hasNewState = true;
						}
					}
					else if (this.nextState != PrevNextState.Normal) {
						this.nextState = PrevNextState.Normal;
						hasNewState = true;
					}
				}
				if (hasNewState) {
					using (Graphics g = this.CreateGraphics())
						this.drawPrevNextControl(g);
				}
			}
		} // OnMouseMove(MouseEventArgs)

		/// <summary>
		/// Same pattern as OnMouseMove, but it tracks the pressed tab and the Pressed button state.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			int index = TestTab(p);
			if (this.pressedIndex != index) {
				Graphics g = CreateGraphics();
				int oldIndex = this.pressedIndex;
				this.pressedIndex = index;
				this.drawTab(g, oldIndex);
				this.drawTab(g, this.hoveredIndex);
				g.Dispose();
			}
			else {
				ActOnPrevNext i = this.TestPrevNext(p);
				bool hasNewState = false;
				if (this.prevState != PrevNextState.Disabled) {
					if (i == ActOnPrevNext.Prev) {
						if (this.prevState != PrevNextState.Pressed) {
							this.prevState = PrevNextState.Pressed;
							hasNewState = true;
						}
					}
					else if (this.prevState != PrevNextState.Normal) {
						this.prevState = PrevNextState.Normal;
						hasNewState = true;
					}
				}
				if (this.nextState != PrevNextState.Disabled) {
					if (i == ActOnPrevNext.Next) {
						if (this.nextState != PrevNextState.Pressed) {
							this.nextState = PrevNextState.Pressed;
							hasNewState = true;
						}
					}
					else if (this.nextState != PrevNextState.Normal) {
						this.nextState = PrevNextState.Normal;
						hasNewState = true;
					}
				}
				if (hasNewState) {
					using (Graphics g = this.CreateGraphics())
						this.drawPrevNextControl(g);
				}
			}
		} // OnMouseDown(MouseEventArgs)
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			cleanUpAllControl();
		} // OnMouseUp(MouseEventArgs)
		protected override void OnMouseLeave(EventArgs e)
		{
			cleanUpAllControl();
		} // OnMouseLeave(EventArgs);

		/// <summary>
		/// Clicking a hovered tab selects it. If it is already selected, only its hover look is
		/// cleared. Otherwise, a prev or next button in Hover or Pressed moves to the first tab of
		/// the neighbouring page. For example, with page [3,2] on page 0, next selects tab 3.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (this.hoveredIndex != -1) {
				if (SelectedIndex != hoveredIndex) {
					SelectedIndex = hoveredIndex;
					this.hoveredIndex = -1;
				}
				else {
					Graphics g = CreateGraphics();
					int index = this.hoveredIndex;
					this.hoveredIndex = -1;
					drawTab(g, index);
					g.Dispose();
				}
				Focus();
			}
			else {
				if (this.prevState != PrevNextState.Disabled) {
					if (this.prevState == PrevNextState.Hover || this.prevState == PrevNextState.Pressed) {
						this.prevState = PrevNextState.Normal;
						this.SelectedIndex = this.firstTabIndexOfPage(this.pageIndex - 1);
						this.updatePrevNext();
						Focus();
					}
				}

				if (this.nextState != PrevNextState.Disabled) {
					if (this.nextState == PrevNextState.Hover || this.nextState == PrevNextState.Pressed) {
						this.nextState = PrevNextState.Normal;
						this.SelectedIndex = this.firstTabIndexOfPage(this.pageIndex + 1);
						this.updatePrevNext();
						Focus();
					}
				}
			}
		} // OnClick(EventArgs)
		#endregion

		/// <summary>
		/// The arrow keys act only while the control itself has focus, and the setter's wrap-around
		/// handles the first and last tab.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData) {
				case Keys.Left:
				case Keys.Up:
					if (this.Focused) {
						SelectedIndex--;
						return false;
					}
					break;
				case Keys.Right:
				case Keys.Down:
					if (this.Focused) {
						SelectedIndex++;
						return false;
					}
					break;
				// Tab moves focus into the selected page when the tab control itself has the
				// focus.
				case Keys.Tab:
					if (this.Focused) {
						TabPages[SelectedIndex].SetFocus();
						return false;
					}
					break;
			}
			return base.ProcessDialogKey(keyData);
		} // ProcessDialogKey(Keys)

		/// <summary>
		/// drawTab checks Focused, so this redraw adds the focus rectangle to the selected tab.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			Graphics g = CreateGraphics();
			drawTab(g, SelectedIndex);
			g.Dispose();
		} // OnGotFocus(EventArgs)

		/// <summary>
		/// This redraw removes the focus rectangle.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			Graphics g = CreateGraphics();
			drawTab(g, SelectedIndex);
			g.Dispose();
		} // OnLostFocus(EventArgs)

		/// <summary>
		/// Every page is hidden first. Reassigning SelectedIndex then shows only the selected page,
		/// recomputes pageIndex and fires TabPageChangedEvent.
		/// </summary>
		protected override void InitLayout()
		{
			System.Collections.IEnumerator iter = this.TabPages.GetEnumerator();
			while (iter.MoveNext()) {
				((AlririoTabPage)iter.Current).Visible = false;
			}
			this.SelectedIndex = this.SelectedIndex;
			base.InitLayout();
		} // InitLayout()
	} // AlririoTabControl
} // EvteVia namespace
