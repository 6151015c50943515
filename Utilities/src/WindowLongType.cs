/*
 * Win32 GetWindowLong indices: negative GWL_ values pick window attributes, while DWLP_ values are
 * byte offsets into dialog data at 0, 4 and 8.
 */
namespace Utilities
{
  public static class WindowLongType
  {
    public const int GWL_WNDPROC = (-4);
    public const int GWL_HINSTANCE = (-6);
    public const int GWL_HWNDPARENT = (-8);
    public const int GWL_ID = (-12);
    public const int GWL_STYLE = (-16);
    public const int GWL_EXSTYLE = (-20);
    public const int GWL_USERDATA = (-21);

    public const int DWLP_MSGRESULT = 0;
    public const int DWLP_USER = 8;
    public const int DWLP_DLGPROC = 4;
  }
}
