using System;

namespace Utilities
{
  /// <summary>
  /// Compile-time program switches; being const, changing one requires recompiling every assembly
  /// that uses it.
  /// </summary>
  public static class GlobalProgrammSchalter
  {
    /// <summary>
    /// Debug-Mode
    /// </summary>
    public const bool C_DebugMode = false;

    /// <summary>
    /// Verwendung der VirtualListViews (im Designer gibts kein Designsupport)
    /// </summary>
    public const bool C_UseVirtual_ListViews = false;

    /// <summary>
    /// generelle Zeitverzögerung für globale Update-Operationen
    /// um Zeugs nicht "zu tot zu aktualisieren"
    /// </summary>
    public const int C_GlobalUpdate_OffsetMSec = 500;

    /// <summary>
    /// Loop-Prozesse parallel ausführen
    /// </summary>
    public const Boolean C_Parallel_Foreach = true;

    /// <summary>
    /// schaltet gezielt die Verwendung von WPF-Steuerelementen
    /// in der FileBrowserForm um
    /// </summary>
    public const Boolean C_UseWPFControls = true;

    /// <summary>
    /// Daten asynchron aus der 
    /// Datenbank holen?
    /// </summary>
    public const Boolean C_LoadData_Async = true;

  }
}
