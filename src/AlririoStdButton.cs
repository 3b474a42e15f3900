/*
 * Fills the inherited state-image list and paints the current image scaled to the client area,
 * with the caption in regular weight on top.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace EvteVia
{
	public class AlririoStdButton : AlririoButton
	{
		public AlririoStdButton()
		{
			m_aryBackground = new ArrayList();
			ResourceManager mgr = new ResourceManager(typeof(AlririoStdButton));
			
			try
			{
				// The add order fixes the index of each state that AlririoButton.ChangeImage
				// reads.
				m_aryBackground.Add(mgr.GetObject("StdButtonN"));
				m_aryBackground.Add(mgr.GetObject("StdButtonH"));
				m_aryBackground.Add(mgr.GetObject("StdButtonP"));
				m_aryBackground.Add(mgr.GetObject("StdButtonD"));
				// Shows the Normal image first; if loading fails, the failure is swallowed and no
				// image is set.
				BackgroundImage = (Bitmap)m_aryBackground[(int)Status.Normal];
			}
			catch
			{}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(BackgroundImage != null) {
				e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
			}

			DrawString(e.Graphics);
		}
	}
}
