namespace Utilities
{
  /// <summary>
  /// General data and tab layout constants.
  /// </summary>
  public static class ConstData
  {
    /// <summary>
    /// Platzhalter für "keine Angaben"
    /// </summary>
    public const string C_Default_Value = "-";
    /// <summary>
    /// Tab size in pixels for tab headers.
    /// </summary>
    public const int C_Tab_Height = 45;
    public const int C_Tab_Width = 180;
  }
}
