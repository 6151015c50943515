/*
 * Holds the option names used by licence checks and finds the global config file.
 * C_MeteringOptions sets the order that option checks use as index, with Basis at 0 and Service at
 * 4. GlobalConfig returns the result of ConfigUtils.GetGlobalINIFileName and discards its server
 * and database outputs. GetString turns a native ANSI string pointer into text and returns "" for
 * a zero pointer.
 */
using System;

namespace Utilities
{
  public static class MIROZOLicence_ModuleOptions
  {
    public const string C_Option_Enabled = "Enabled";
    public const string C_Option_Basis = "Basis";
    public const string C_Option_DaZen = "DaZen";
    public const string C_Option_Metering_ZFA = "ZFA";
    public const string C_Option_Metering_Alarm = "Alarming";
    public const string C_Option_Metering_Report = "Reporting";
    public const string C_Option_Metering_Service = "Service";
    public static string[] C_MeteringOptions = { C_Option_Basis, C_Option_Metering_ZFA, C_Option_Metering_Alarm,
                                             C_Option_Metering_Report, C_Option_Metering_Service };
  }

  public static class MIROZOLicence
  {
    public static string GlobalConfig()
    {
      string sServer;
      string sDatabase;
      return ConfigUtils.GetGlobalINIFileName(out sServer, out sDatabase);
    }

    private static string GetString(IntPtr p)
    {
      if (p == IntPtr.Zero)
      {
        return "";
      }
      string s = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(p);
      return s;
    }
  }
}
