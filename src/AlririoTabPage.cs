/*
 * A white panel used as a page of AlririoTabControl. It paints a tiled border image down the left
 * and right edges and along the bottom into a cached off-screen bitmap, then copies that bitmap to
 * the screen. Its size follows the parent, and changing TabName asks the parent tab control to
 * refresh its tabs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using EvteVia.Resources;
using System.Windows.Forms;

namespace EvteVia
{
	/// <summary>
	/// Summary description for AlririoTabPage.
	/// </summary>
	[ToolboxItem(false)]
	public class AlririoTabPage : System.Windows.Forms.Panel
	{
		private string tabName;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Paint buffer, created at the current size on the first paint and dropped by
		/// OnSizeChanged, so the next paint rebuilds it at the new size.
		/// </summary>
		private System.Drawing.Bitmap offScreenBmp = null;

		[Category("AlririoEmpowering"), Localizable(true),
		Description("Name of the tab which will be displayed by TabControl.")]
		public string TabName
		{
			get
			{
				return tabName;
			}
			set
			{
				tabName = value;
				// The type check is exact, so a parent derived from AlririoTabControl is not
				// notified.
				if (Parent != null && Parent.GetType() == typeof(AlririoTabControl))
				{
					((AlririoTabControl)Parent).updateTab();
				}
			}
		}

		public AlririoTabPage()
		{
			InitializeComponent();
			BackColor = Color.FromArgb(255, 255, 255);
			// With AllPaintingInWmPaint and UserPaint, all drawing happens in OnPaint.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Selectable, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.Visible == false)
				return;

			if(offScreenBmp == null)
			{
				offScreenBmp = new Bitmap(this.Width, this.Height);
			}
			
			Graphics offScreenDC = Graphics.FromImage(offScreenBmp);

			Image	img = null;
			Rectangle rect = Rectangle.Empty;
			TextureBrush	tb = null;

			// The white area leaves one border width free at each side and one border height free
			// at the bottom for the tiles.
			rect = new Rectangle(Resources.TabPage.Border.Width, 0, 
				Width - Resources.TabPage.Border.Width * 2, Height - Resources.TabPage.Border.Height);
			using(SolidBrush brush = new SolidBrush(BackColor))
				offScreenDC.FillRectangle(brush, rect);
			
			img = Resources.TabPage.Border;
			rect = new Rectangle(0, 0, img.Width, Height);
			// TranslateTransform moves the tile origin to the rectangle's corner, so the pattern
			// starts there.
			tb = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile);
			tb.TranslateTransform(rect.X, rect.Y);
			offScreenDC.FillRectangle(tb, rect);
			tb.Dispose();

			rect = new Rectangle(Width - img.Width, 0, img.Width, Height);
			tb = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile);
			tb.TranslateTransform(rect.X, rect.Y);
			offScreenDC.FillRectangle(tb, rect);
			tb.Dispose();

			rect = new Rectangle(img.Width, Height - img.Height, Width - img.Width * 2, img.Height);
			tb = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile);
			tb.TranslateTransform(rect.X, rect.Y);		
			offScreenDC.FillRectangle(tb, rect);
		
			e.Graphics.DrawImage(offScreenBmp, 0, 0);

			tb.Dispose();
			offScreenDC.Dispose();


			// Only direct children of exactly ListView or ListBox type are refreshed, and their
			// non-client area is repainted afterwards.
			foreach(Control elem in Controls)
			{
				if(elem.GetType().Equals(typeof(System.Windows.Forms.ListView)))
				{
					elem.Refresh();
					// WM_NCPAINT
					WIN32.SendMessage(elem.Handle, 133, IntPtr.Zero, IntPtr.Zero);
				}
				else if(elem.GetType().Equals(typeof(System.Windows.Forms.ListBox)))
				{
					elem.Refresh();
					// WM_NCPAINT
					WIN32.SendMessage(elem.Handle, 133, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The page fills its parent's width and the height below its own top; a parent 300 px
			// tall with Location.Y 24 gives 276.
			Width = Parent.Width;
			Height = Parent.Height - Location.Y;

			if(offScreenBmp != null)
			{
				offScreenBmp.Dispose();
				offScreenBmp = null;
			}
			base.OnSizeChanged(e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) {
					components.Dispose();
				}
				if(offScreenBmp != null) {
					offScreenBmp.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void SetFocus()
		{
			// Selects the first selectable control in tab order, including nested children,
			// wrapping around at the end.
			SelectNextControl(null, true, true, true, true);
		}

		#region MS designer code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
