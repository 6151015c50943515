namespace Utilities
{
  /// <summary>
  /// Named ASCII control characters for building and parsing protocol frames and text files.
  /// </summary>
  public static class AnsiChars
  {
    public const char C_NUL = (char)0x00; //Null
    public const char C_SOH = (char)0x01; //Start Of Header
    public const char C_STX = (char)0x02; //Start Of TeXt
    public const char C_ETX = (char)0x03; //End Of Text
    public const char C_EOT = (char)0x04; //End Of Transmission
    public const char C_ENQ = (char)0x05; //Enqiury
    public const char C_ACK = (char)0x06; //Acknowledgement
    public const char C_BEL = (char)0x07; //Bell
    public const char C_BS = (char)0x08; //Backspace
    public const char C_TAB = (char)0x09; //Horizontal TAB
    /// <summary>
    /// C_HT and C_TAB are the same character; either name may be used in comparisons.
    /// </summary>
    public const char C_HT = (char)0x09; //Horizontal TAB
    public const char C_LF = (char)0x0a; //Line Feed
    public const char C_VT = (char)0x0b; //Vertical TAB
    public const char C_FF = (char)0x0c; //Form Feed
    public const char C_CR = (char)0x0d; //Carriage Return
    /// <summary>
    /// SO and SI switch between character sets 1 and 0 on devices that use them.
    /// </summary>
    public const char C_SO = (char)0x0e; //Shift Out (activ character set == char set 1)
    public const char C_SI = (char)0x0f; //Shift In (activ character set == char set 0)
    public const char C_DLE = (char)0x10; //Data Link Escape
    public const char C_DC1 = (char)0x11; //Device Controll 1
    public const char C_DC2 = (char)0x12; //Device Controll 2
    public const char C_DC3 = (char)0x13; //Device Controll 3
    public const char C_DC4 = (char)0x14; //Device Controll 4
    public const char C_NAK = (char)0x15; //Negative acknowledgment
    public const char C_SYN = (char)0x16; //Synchronous idle
    public const char C_ETB = (char)0x17; //End of transmission block
    public const char C_CAN = (char)0x18; //Cancel
    public const char C_EM = (char)0x19; //End of medium
    public const char C_SUB = (char)0x1a; //Substitute
    public const char C_ESC = (char)0x1b; //Escape
    public const char C_FS = (char)0x1c; //File separator
    public const char C_GS = (char)0x1d; //Group separator
    public const char C_RS = (char)0x1e; //Record separator
    public const char C_US = (char)0x1f; //Unit separator

    /// <summary>
    /// The pipe is used as a field separator, not as a control character.
    /// </summary>
    public const char C_PIPE = (char)0x7c; //'|' Pipe - Trennzeichen
  }
}
