using System;
using System.Drawing;
using System.Windows.Forms;
using EvteVia;
using Xunit;

namespace EvteVia.Tests
{
	public class AlririoFormTests
	{
		/// <summary>
		/// Win32 numbers of the non-client mouse move, left down, left up and left double-click
		/// messages.
		/// </summary>
		const int WM_NCMOUSEMOVE = 0xa0, WM_NCLBUTTONDOWN = 0xa1, WM_NCLBUTTONUP = 0xa2, WM_NCLBUTTONDBLCLK = 0xa3;

		// The pointer is put on the form: with no window manager, X gives the input focus to the
		// window under the pointer, and the stand-in's GetForegroundWindow answers with that one.
		static AlririoForm Show(string text)
		{
			AlririoForm form = new AlririoForm();
			form.Text = text;
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(300, 250);
			form.ClientSize = new Size(400, 300);
			form.Show();
			Cursor.Position = new Point(form.Left + 200, form.Top + 200);
			Ui.Pump();
			return form;
		}

		// Screen point of the middle of a caption button, from the rectangle it was drawn in.
		static Point Middle(AlririoForm form, string button)
		{
			Rectangle rec = (Rectangle)Ui.Get(form, button);
			return new Point(form.Left + rec.X + rec.Width / 2, form.Top + rec.Y + rec.Height / 2);
		}

		// Delivers a non-client message to the form's WndProc, lParam holding the screen point.
		static void Send(AlririoForm form, int msg, Point screen)
		{
			// lParam packs y into the high 16 bits and x into the low ones; (350, 260) gives
			// 0x0104015E.
			Ui.Call(form, "WndProc", Message.Create(form.Handle, msg, IntPtr.Zero, (IntPtr)((screen.Y << 16) | screen.X)));
		}

		[Fact]
		public void DrawsItsFrameWithBothTitles()
		{
			AlririoForm form = Show("Border-Title");

			// "Border-Title" is split at the hyphen into the border title and the title.
			Assert.Equal("Border", Ui.Get(form, "m_strBorderTitle"));
			Assert.Equal("Title", Ui.Get(form, "m_strTitle"));
			// These pixels sample the top frame, the caption band, the left frame and the close
			// button, in that order.
			Ui.AssertColour("#A9CCE3", Ui.ScreenPixel(form.Left + 200, form.Top + 2));
			Ui.AssertColour("#3D6A9E", Ui.ScreenPixel(form.Left + 300, form.Top + 40));
			Ui.AssertColour("#5D8AA8", Ui.ScreenPixel(form.Left + 1, form.Top + 200));
			Ui.AssertColour("#7F8C8D", Ui.ScreenPixel(Middle(form, "m_recClose").X, Middle(form, "m_recClose").Y));
			form.Close();
		}

		[Fact]
		public void SplitsTextAtTheFirstHyphenOnly()
		{
			AlririoForm form = Show("A-B-C");
			Assert.Equal("A", Ui.Get(form, "m_strBorderTitle"));
			Assert.Equal("B-C", Ui.Get(form, "m_strTitle"));
			form.Close();

			form = Show("NoHyphen");
			// Text without a hyphen leaves both titles null.
			Assert.Null(Ui.Get(form, "m_strBorderTitle"));
			Assert.Null(Ui.Get(form, "m_strTitle"));
			form.Close();
		}

		[Fact]
		public void SizeAndClientSizeKeepTheFrameInsets()
		{
			AlririoForm form = new AlririoForm();
			form.ClientSize = new Size(300, 200);
			// The frame takes 8 pixels of width and 64 of height in both directions: 300x200
			// client gives 308x264, and 400x300 gives 392x236.
			Assert.Equal(new Size(308, 264), form.Size);
			form.Size = new Size(400, 300);
			Assert.Equal(new Size(392, 236), form.ClientSize);
		}

		[Fact]
		public void CaptionButtonsHoverPressAndResetThroughTheirMessages()
		{
			AlririoForm form = Show("Border-Title");
			Point close = Middle(form, "m_recClose");

			Send(form, WM_NCMOUSEMOVE, close);
			// m_nCloseStatus goes from 1 on hover to 2 on press; a move while pressed keeps it at
			// 2.
			Assert.Equal(1, Ui.Get(form, "m_nCloseStatus"));
			Send(form, WM_NCLBUTTONDOWN, close);
			Assert.Equal(2, Ui.Get(form, "m_nCloseStatus"));
			Send(form, WM_NCMOUSEMOVE, close);
			Assert.Equal(2, Ui.Get(form, "m_nCloseStatus"));
			Ui.Pump();
			Ui.AssertColour("#34495E", Ui.ScreenPixel(close.X, close.Y));

			Send(form, WM_NCMOUSEMOVE, new Point(form.Left + 100, form.Top + 10));
			// A move onto the caption away from the button resets the status to 0.
			Assert.Equal(0, Ui.Get(form, "m_nCloseStatus"));
			form.Close();
		}

		[Fact]
		public void ReleaseOnCloseCancelsAndCloses()
		{
			AlririoForm form = Show("Border-Title");
			bool closed = false;
			form.FormClosed += delegate { closed = true; };

			// A button-up on close alone sets DialogResult.Cancel and closes the form, with no
			// button-down before it.
			Send(form, WM_NCLBUTTONUP, Middle(form, "m_recClose"));

			Assert.Equal(DialogResult.Cancel, form.DialogResult);
			Assert.True(closed);
		}

		[Fact]
		public void MaximizeTogglesMinimizeMinimizesAndDoubleClickMaximizes()
		{
			AlririoForm form = Show("Border-Title");

			Send(form, WM_NCLBUTTONUP, Middle(form, "m_recMax"));
			Assert.Equal(FormWindowState.Maximized, form.WindowState);
			// The window is let settle at its new size before the button is located again.
			Ui.Pump();
			Send(form, WM_NCLBUTTONUP, Middle(form, "m_recMax"));
			Assert.Equal(FormWindowState.Normal, form.WindowState);
			Ui.Pump();

			// A double-click on the caption, away from the buttons, maximizes the form.
			Send(form, WM_NCLBUTTONDBLCLK, new Point(form.Left + 100, form.Top + 10));
			Assert.Equal(FormWindowState.Maximized, form.WindowState);
			form.WindowState = FormWindowState.Normal;
			Ui.Pump();

			Send(form, WM_NCLBUTTONUP, Middle(form, "m_recMin"));
			Assert.Equal(FormWindowState.Minimized, form.WindowState);
			form.Close();
		}
	}
}
