using System;
using System.Runtime.InteropServices;

namespace EvteVia
{
	/// <summary>
	/// Windows API calls shared by the controls.
	/// </summary>
	internal class WIN32
	{
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
	}
}
