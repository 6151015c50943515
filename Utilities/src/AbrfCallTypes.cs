using System;

namespace Utilities
{
  /// <summary>
  /// Kodierung der Abrufart im Abrufdateinamen
  /// </summary>
  public static class AbrfCallTypes
  {
    /// <summary>
    /// Archive abrufen
    /// </summary>
    public const String C_Archives = "A";

    /// <summary>
    /// Meldungen abrufen
    /// </summary>
    public const String C_Messages = "M";

    /// <summary>
    /// Pps. abrufen
    /// </summary>
    public const String C_Parameters = "P";

  }
}
