namespace Utilities
{
  /// <summary>
  /// Anzeigemodi der Botschaften
  /// </summary>
  public enum eLogType
  { 
    /// <summary>
    /// Fehler
    /// </summary>
    Error = 0,
    /// <summary>
    /// Warnung
    /// </summary>
    Warning = 1,
    /// <summary>
    /// Information
    /// </summary>
    Info = 2,
    /// <summary>
    /// Debug-Info
    /// </summary>
    Debug = 3, 
  }
}
