namespace Utilities
{
  /// <summary>
  /// Separator characters for splitting and joining text.
  /// </summary>
  public static class TrennChars
  {
    public const char C_NUL = (char)0x00; //Null
    public const char C_SOH = (char)0x01; //Start Of Header
    public const char C_STX = (char)0x02; //Start Of Text
    public const char C_ETX = (char)0x03; //End Of Text
    public const char C_BS = (char)0x08; //Back Space
    public const char C_TAB = (char)0x09; //Tab
    public const char C_PIPE = (char)0x7c; //Pipe
    public const char C_POINT = (char)0x2e; //Point
    public const char C_LineFeed = (char)0x0a; //LF
    public const char C_CarriageReturn = (char)0x0d; //CR
    /// <summary>
    /// Windows line ending CR followed by LF.
    /// </summary>
    public const string C_NewLine = "\r\n"; //CR+LF
  }
}
