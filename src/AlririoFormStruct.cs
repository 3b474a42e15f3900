using System;

namespace EvteVia
{
	/// <summary>
	/// Values double as image indexes in the four-state image lists of the caption buttons and
	/// controls.
	/// </summary>
	internal enum Status
	{
		Normal	= 0,
		Hover	= 1,
		Press	= 2,
		Disable = 3,
	}

	internal struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	internal struct NCCALCSIZE_PARAMS
	{
		public RECT rgrc0;
		public RECT rgrc1;
		public RECT rgrc2;
		public IntPtr lppos;
	}

	internal struct TPMPARAMS
	{
		public int cbSize;
		public RECT rcExclude;
	}
}
