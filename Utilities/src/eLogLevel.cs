namespace Utilities
{
  /// <summary>
  /// Anzeigemodi der Botschaften
  /// </summary>
  public enum eLogLevel
  {
    /// <summary>
    /// alle Botschaften
    /// </summary>
    All = 0,
    /// <summary>
    /// Fehler
    /// </summary>
    Error = 1,
    /// <summary>
    /// Information
    /// Warnung
    /// Fehler
    /// </summary>
    Info = 2,
    /// <summary>
    /// Kein
    /// </summary>
    None = 3,
  }
}
