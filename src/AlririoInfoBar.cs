/*
 * Shows a borderless, taskbar-hidden bar whose magenta pixels are transparent, holding two status
 * slots side by side, an audio device slot and an IM status slot, plus a close panel. Each slot is
 * an InfoWindow holding an image list, a parallel text list, positions, a width and a current
 * index; setting Index invalidates the bar so OnPaint redraws. RecalculateInfoWindowSize measures
 * the longest text in each slot, then sets positions, widths and the fixed form size, and moves
 * the close panel. Until it runs, both slot widths are 0.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.Windows.Forms;

namespace EvteVia
{
	/// <summary>
	/// AlririoInfoBar 的摘要描述。
	/// </summary>
	public class AlririoInfoBar : System.Windows.Forms.Form
	{
		#region Members

		private Bitmap m_bmpBg;
		private Bitmap m_bmpBgR;
		private Bitmap m_bmpBgL;
		private Bitmap m_bmpBgM;
		private Bitmap m_bmpBgLine;
		private AlririoImageList m_imgListClose;
		public System.Windows.Forms.Panel pnlClose;
		/// <summary>
		/// Starting close-button position; RecalculateInfoWindowSize replaces X.
		/// </summary>
		private Point m_ptClose = new Point(328,10);

		public InfoWindow[] InfoWindows = new InfoWindow[2];
		/// <summary>
		/// Image and text points per slot; RecalculateInfoWindowSize overwrites X and keeps Y.
		/// </summary>
		private InfoWindow m_info1 = new InfoWindow(new Point(15,10),new Point(42,11));
		private InfoWindow m_info2 = new InfoWindow(new Point(189,10),new Point(211,11));

		#endregion

		#region Constructor
		public AlririoInfoBar()
		{		
			SuspendLayout();

			Name = "AlririoInfoBar";
			this.ShowInTaskbar = false;
			this.Visible = false;
			// Magenta serves as both back color and transparency key, so unpainted areas show
			// through.
			this.BackColor = this.TransparencyKey = Color.FromArgb(255,0,255);
			FormBorderStyle = FormBorderStyle.None;
			
			// Starts at zero size until RecalculateInfoWindowSize sets it.
			Size = new Size(0, 0);
			ClientSize = new Size(0,0);
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;

			ResourceManager manager = new ResourceManager(typeof(AlririoInfoBar));

			Font = new Font("Arial",11.5f,FontStyle.Bold,GraphicsUnit.Pixel);
			m_bmpBg =(Bitmap)manager.GetObject("Bg");
			m_bmpBgR =(Bitmap)manager.GetObject("BAR_R");
			m_bmpBgL =(Bitmap)manager.GetObject("BAR_L");
			m_bmpBgM =(Bitmap)manager.GetObject("BAR_M");
			m_bmpBgLine =(Bitmap)manager.GetObject("BAR_line");

            m_imgListClose = new AlririoImageList((Bitmap)manager.GetObject("BarCloseButtonImgList"), 4);
		
			pnlClose = new Panel();
			pnlClose.Visible = true;
			pnlClose.BackColor = Color.Transparent;
			pnlClose.Location = m_ptClose;
			pnlClose.Size = m_imgListClose.Images[(int)Status.Normal].Image.Size;
			pnlClose.BackgroundImage = m_imgListClose.Images[(int)Status.Normal].Image;
			pnlClose.MouseEnter += new System.EventHandler(this.pnlClose_MouseEnter);
			pnlClose.MouseLeave += new System.EventHandler(this.pnlClose_MouseLeave);
			pnlClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlClose_MouseDown);
			pnlClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlClose_MouseUp);
			pnlClose.Click += new System.EventHandler(this.pnlClose_Click);

			//audio content
			m_info1.Owner = this;
			// Three images match the three texts; Index must stay below both counts.
			m_info1.ImageArray = new AlririoImageList((Bitmap)manager.GetObject("AudioDeviceImgList"), 3);
			m_info1.TextArray.Add("Built-in Audio Device");
			m_info1.TextArray.Add("Bluetooth Device");
			m_info1.TextArray.Add("USB Audio Device");
			//IM content
			m_info2.Owner = this;
			// Six images for six texts; the last two texts repeat earlier ones.
			m_info2.ImageArray = new AlririoImageList((Bitmap)manager.GetObject("IMStatusImgList"), 6);
			m_info2.TextArray.Add("IM service is not ready");
			m_info2.TextArray.Add("Waiting");
			m_info2.TextArray.Add("Has incoming call");
			m_info2.TextArray.Add("Has call in progress");
			m_info2.TextArray.Add("Has incoming call");
			m_info2.TextArray.Add("Has call in progress");

			InfoWindows[0] = m_info1;
			InfoWindows[1] = m_info2;

			this.Controls.Add(pnlClose);

			Icon = (Icon)manager.GetObject("ico_IMVCM-256");
			ResumeLayout(false);
		}
		#endregion 

		#region Overrides
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}

		/// <summary>
		/// Draws the left cap, tiles the middle bitmap over the rest of slot 1, then over slot 2
		/// leaving room for the right cap, adds a divider at the slot boundary, and draws each
		/// slot's current image and text. Example: slots 200 and 180 with a 20 px right cap tile x
		/// 200 to 360 and place the cap at 360.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{			
			base.OnPaint (e);
			
			Graphics g = e.Graphics;

			//draw back ground
			g.DrawImage(m_bmpBgL, new Rectangle(0,0,m_bmpBgL.Width,m_bmpBgL.Height));
			
			//draw left background
			if( m_info1.WindowSize > m_bmpBgL.Width)
			{
				Rectangle rec = new Rectangle(m_bmpBgL.Width,0,m_info1.WindowSize- m_bmpBgL.Width,m_bmpBgM.Height);
				TextureBrush brush =new TextureBrush(m_bmpBgM,System.Drawing.Drawing2D.WrapMode.Tile);
				// Shifts the tile origin to the rectangle's corner so the pattern starts aligned
				// there.
				brush.TranslateTransform(rec.X,rec.Y);
				e.Graphics.FillRectangle(brush,rec);
				brush.Dispose();
			}
			//draw right background
			if( m_info2.WindowSize > m_bmpBgR.Width)
			{
				Rectangle rec = new Rectangle(m_info1.WindowSize,0,m_info2.WindowSize- m_bmpBgR.Width,m_bmpBgM.Height);
				TextureBrush brush =new TextureBrush(m_bmpBgM,System.Drawing.Drawing2D.WrapMode.Tile);
				brush.TranslateTransform(rec.X,rec.Y);
				e.Graphics.FillRectangle(brush,rec);
				brush.Dispose();
				//draw right part
				g.DrawImage(m_bmpBgR, new Rectangle(m_info1.WindowSize + m_info2.WindowSize - m_bmpBgR.Width,0,m_bmpBgR.Width,m_bmpBgR.Height));
			}
			else
			{				
				//draw right part
				g.DrawImage(m_bmpBgR, new Rectangle(m_info1.WindowSize,0,m_bmpBgR.Width,m_bmpBgR.Height));
			}
			//draw middle part and line
			g.DrawImage(m_bmpBgLine, new Rectangle(m_info1.WindowSize, 0, m_bmpBgLine.Width,m_bmpBgLine.Height));
			//draw2 item
			g.DrawImage(m_info1.ImageArray.Images[m_info1.Index].Image, new Rectangle(m_info1.ImageLocation,m_info1.ImageArray.Images[m_info1.Index].Image.Size));
			// The text's layout box starts at TextLocation and takes the form's Size as its
			// dimensions.
			g.DrawString(m_info1.TextArray[m_info1.Index].ToString(),this.Font,Brushes.White,new Rectangle(m_info1.TextLocation,Size));
			g.DrawImage(m_info2.ImageArray.Images[m_info2.Index].Image, new Rectangle(m_info2.ImageLocation,m_info2.ImageArray.Images[m_info2.Index].Image.Size));
			g.DrawString(m_info2.TextArray[m_info2.Index].ToString(),this.Font,Brushes.White,new Rectangle(m_info2.TextLocation,Size));
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{				
				// Turning client hits into caption hits lets the bar be dragged from anywhere on
				// it.
				case 0x84://WM_NCHITTEST
					base.WndProc(ref m);
					int HTCLIENT = 0x1;
                    int HTCAPTION = 0x2;
					if ( m.Result.ToInt32() == HTCLIENT)
						m.Result = (IntPtr)HTCAPTION;
					break;
				// Swallowing WM_CLOSE keeps system close requests from closing the bar; the close
				// panel only hides it.
				case 0x10: //WM_CLOSE		
				case 0xa3:	//WM_NCLBUTTONDBLCLK	
					break;
				default:
					base.WndProc (ref m);
					break;
			}
		}
		#endregion
		#region MyOverrides
		#region Events
		/// <summary>
		/// The panel's background follows the Status images for hover, press and release.
		/// </summary>
		private void pnlClose_MouseEnter(object sender, EventArgs e)
		{		
			pnlClose.BackgroundImage = m_imgListClose.Images[(int)Status.Hover].Image;
		}

		private void pnlClose_MouseLeave(object sender, EventArgs e)
		{			
			pnlClose.BackgroundImage = m_imgListClose.Images[(int)Status.Normal].Image;
		}

		private void pnlClose_MouseDown(object sender, MouseEventArgs e)
		{
			pnlClose.BackgroundImage = m_imgListClose.Images[(int)Status.Press].Image;
		}

		private void pnlClose_MouseUp(object sender, MouseEventArgs e)
		{
			pnlClose.BackgroundImage = m_imgListClose.Images[(int)Status.Hover].Image;
		}
		#endregion Events
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AlririoInfoBar
			//
			this.ShowInTaskbar = false;
			this.Visible = false;
			this.BackColor = this.TransparencyKey = Color.FromArgb(255,0,255);
			FormBorderStyle = FormBorderStyle.None;
			Size = new Size(0, 0);
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
			
			this.Name = "AlririoInfoBar";
			this.ResumeLayout(false);

		}
		#endregion overrides

		/// <summary>
		/// Hides the bar so the instance and its state remain.
		/// </summary>
		private void pnlClose_Click(object sender, EventArgs e)
		{
			this.Visible = false;
		}
		/// <summary>
		/// Measures with a 500 px width limit and counts trailing spaces.
		/// </summary>
		System.Drawing.SizeF measureString(string t)
		{
			Graphics g = this.CreateGraphics();
			StringFormat f = new StringFormat();
			f.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

			SizeF size = g.MeasureString(t,this.Font,500,f);
			f.Dispose();
			g.Dispose();
			return size;
		}
		protected override void OnDoubleClick(EventArgs e)
		{
		}

		/// <summary>
		/// Example: longest audio text 120.3 px gives 15+11+121+10=157; longest IM text 90.2 px
		/// gives 15+7+91+4+30=147. Slot 2's image then sits at 163, its text at 185 and the close
		/// panel at 185+91+4=280. Each width is raised to its cap bitmap's width if smaller.
		/// </summary>
		public void RecalculateInfoWindowSize()
		{
			float max =0, max2=0;
			
			foreach(string s in m_info1.TextArray)
			{
				if(measureString(s).Width >max)
					max = measureString(s).Width;
			}
			
			m_info1.ImageLocation = new Point(15,m_info1.ImageLocation.Y);
			m_info1.TextLocation = new Point(m_info1.ImageLocation.X + 22,m_info1.TextLocation.Y);
			m_info1.WindowSize = (int)(15+11+Math.Ceiling(max)+10);
			if(m_info1.WindowSize < m_bmpBgL.Width)
				m_info1.WindowSize = m_bmpBgL.Width;

			foreach(string s in m_info2.TextArray)
			{
				if(measureString(s).Width > max2)
					max2 = measureString(s).Width;
			}
			// Slot 2 takes its image Y from slot 1's image.
			m_info2.ImageLocation = new Point(m_info1.WindowSize+6, m_info1.ImageLocation.Y);
			m_info2.TextLocation = new Point(m_info2.ImageLocation.X+22,m_info2.TextLocation.Y);
			m_info2.WindowSize = (int)(15+7+Math.Ceiling(max2)+4 + 30);
			if(m_info2.WindowSize < m_bmpBgR.Width)
				m_info2.WindowSize = m_bmpBgR.Width;
			Size = new Size(m_info1.WindowSize + m_info2.WindowSize,m_bmpBgM.Height);

			// Equal minimum and maximum sizes stop the bar from being resized.
			MaximumSize = Size;
			MinimumSize = Size;

			m_ptClose.X = m_info2.TextLocation.X + (int)Math.Ceiling(max2) + 4;
			pnlClose.Location = m_ptClose;
		}
	}


    /// <summary>
    /// Holds one slot's parallel image and text lists, layout points, width and current index.
    /// </summary>
    public class InfoWindow
    {
        public InfoWindow(Point ptImage, Point ptText)
        {
            m_ptImage = ptImage;
            m_ptText = ptText;
        }
        private Point m_ptImage;
        public Point ImageLocation
        {
            get { return m_ptImage; }
            set { m_ptImage = value; }
        }

        public AlririoImageList ImageArray;

        private Point m_ptText;
        public Point TextLocation
        {
            get { return m_ptText; }
            set { m_ptText = value; }
        }

        public System.Collections.ArrayList TextArray = new ArrayList();

        private int m_Size;
        public int WindowSize
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        private int m_nIndex;
        /// <summary>
        /// An index at or beyond either list's count resets to 0; example: three images, setting 5
        /// gives 0. ImageArray and Owner must be assigned before the first set.
        /// </summary>
        public int Index
        {
            get { return m_nIndex; }
            set
            {
                m_nIndex = value;
                if (value >= this.ImageArray.Count || value >= this.TextArray.Count)
                {
                    m_nIndex = 0;
                }
                this.Owner.Invalidate();
            }
        }
        public Form Owner = null;
    }
}
