using System.Runtime.InteropServices;

namespace Utilities
{
  /// <summary>
  /// Sequential layout so the struct matches the Win32 SCROLLBARINFO layout for P/Invoke.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct ScrollBarInfo
  {
    /// <summary>The size of the structure, in bytes. The caller must set this to (6 * sizeof(DWORD)) + sizeof(RECT).</summary>
    public int cbSize;

    /// <summary>
    /// A RECT structure that specifies the coordinates of the scroll bar in screen coordinates. The system knows the coordinates of
    /// a vertical scroll bar only if the lParam of the scroll bar message is NULL. The system always knows the coordinates of a scroll
    /// bar that is part of the window (constructed with the WS_HSCROLL or WS_VSCROLL style).
    /// </summary>
    public RECT rcScrollBar;

    /// <summary>The native RECT: left, top, right and bottom edges, not a position and size.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
      public int left, top, right, bottom;
    }

    /// <summary>
    /// Height or width of the arrow buttons.
    /// </summary>
    public int dxyLineButton;

    /// <summary>
    /// Thumb top and bottom positions.
    /// </summary>
    public int xyThumbTop;

    public int xyThumbBottom;

    /// <summary>
    /// Reserved field kept so later fields keep their offsets.
    /// </summary>
    public int reserved;

    /// <summary>An array of six elements that receives flags that indicate the state of the scroll bar and its individual components.</summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] rgstate;
  }
}
