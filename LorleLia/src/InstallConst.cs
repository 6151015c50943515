/*
 * Holds compile-time string constants: public text for assembly metadata, the library version, and
 * private version strings for the installer.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace LorleLia
{
  public static class InstallConst
  {
    #region Assembly Attribute Accessors

    public const string C_Assembly_Title = @"MIROZO Setup Uninstaller";
    public const string C_Assembly_Description = @"MIROZO EcoSuite Setup Uninstaller";
    public const string C_Assembly_Company = @"MIROZO Sample Instruments";
    public const string C_Assembly_Product = @"MIROZO EcoSuite-Setup";
    public const string C_Assembly_Copyright = @"Copyright © 2014-2024, MIROZO Sample Instruments";
    /// <summary>
    /// Public const strings are copied into any assembly that references them at compile time, so
    /// changing a value requires rebuilding those assemblies too.
    /// </summary>
    public const string C_InstallLib_Version = @"1.0.3.0";

    #endregion
    #region constInstaller

    // Versions
    private const string C_Version_20190508 = "1.0.0.0";
    /// <summary>
    /// Private, so these version strings can be read only inside this class.
    /// </summary>
    private const string C_Version_20191202 = "1.0.1.0";
    private const string C_Version_20210115 = "1.0.2.0";
    private const string C_Version_20241213 = "1.0.3.0";

    #endregion
  }
}
