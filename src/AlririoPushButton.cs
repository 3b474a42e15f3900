using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace EvteVia
{
	public class AlririoPushButton : AlririoButton
	{
		public AlririoPushButton()
		{
			m_aryBackground = new ArrayList();
			ResourceManager mgr = new ResourceManager(typeof(AlririoPushButton));
			
			try
			{
				// The add order sets the state indexes used by AlririoButton.ChangeImage: N is 0,
				// H is 1, P is 2 and D is 3.
				m_aryBackground.Add(mgr.GetObject("PushButtonN"));
				m_aryBackground.Add(mgr.GetObject("PushButtonH"));
				m_aryBackground.Add(mgr.GetObject("PushButtonP"));
				m_aryBackground.Add(mgr.GetObject("PushButtonD"));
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

			// Push buttons draw their caption in bold.
			DrawStringBold(e.Graphics);
		}
	}
}
