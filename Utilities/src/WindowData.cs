/*
 * Holds a window handle, class name and title; the handle starts as IntPtr.Zero.
 */
using System;

namespace Utilities
{
	public class WindowData
	{
		private IntPtr _hwnd = IntPtr.Zero;

		public IntPtr FHWnd { get { return _hwnd; } set { _hwnd = value; } }
		public string FWndclass;
		public string FTitle;
		public WindowData()
		{
		}

	}
}
