/*
 * Decides whether the metering application, registered under the name in C_MeteringApp, is
 * licensed for one of its options: basis, ZFA, alarm, report or service. Each overload without a
 * config-file name passes an empty name to its full overload. The full overload fills the out
 * parameters, then calls LicenceUtils.IsLicenceOK for the application without a message box, and
 * only if that passes asks LicenceUtils.IsOptionLicenceOk about the one option. The option index
 * is that option's position in MIROZOLicence_ModuleOptions.C_MeteringOptions, so reordering that
 * array changes which licence option every method here tests.
 */
namespace Utilities
{
  public static class ESMeteringLicence
  {
    private const string C_MeteringApp = "ES-Metering";

    public static bool IsLicenceOK_Basis(MyConfigFile pIni, out string sApp, out string[] pOptions)
    {
      return IsLicenceOK_Basis(pIni, "", out sApp, out pOptions);
    }

    private static bool IsLicenceOK_Basis(MyConfigFile pIni, string sConfigFile, out string sApp, out string[] pOptions)
    {
      // Both out values are set before any check, so callers get the app name and option list even
      // when the method returns false.
      sApp = C_MeteringApp;
      pOptions = new string[] { MIROZOLicence_ModuleOptions.C_Option_Basis };
      System.DateTime dtLic;
      if (LicenceUtils.IsLicenceOK(pIni, sConfigFile, out dtLic, false, sApp))
      {
        // IndexOf gives the option's position in C_MeteringOptions, which LicenceUtils passes on
        // as option id 0–4. Basis is 0, ZFA 1, Alarm 2, Report 3 and Service 4.
        byte iOptionIndex = (byte)System.Array.IndexOf(MIROZOLicence_ModuleOptions.C_MeteringOptions, MIROZOLicence_ModuleOptions.C_Option_Basis);
        return LicenceUtils.IsOptionLicenceOk(C_MeteringApp, iOptionIndex, pIni, sConfigFile);
      }
      // If the application licence fails, the option is never looked at.
      return false;
    }

    public static bool IsLicenceOK_ZFA(MyConfigFile pIni, out string sApp, out string[] pOptions)
    {
      return IsLicenceOK_ZFA(pIni, "", out sApp, out pOptions);
    }

    private static bool IsLicenceOK_ZFA(MyConfigFile pIni, string sConfigFile, out string sApp, out string[] pOptions)
    {
      sApp = C_MeteringApp;
      // pOptions names Basis as well as ZFA for the caller, but only the ZFA index is checked
      // below.
      pOptions = new string[] { MIROZOLicence_ModuleOptions.C_Option_Basis, MIROZOLicence_ModuleOptions.C_Option_Metering_ZFA };
      System.DateTime dtLic;
      if (LicenceUtils.IsLicenceOK(pIni, sConfigFile, out dtLic, false, sApp))
      {
        byte iOptionIndex = (byte)System.Array.IndexOf(MIROZOLicence_ModuleOptions.C_MeteringOptions, MIROZOLicence_ModuleOptions.C_Option_Metering_ZFA);
        return LicenceUtils.IsOptionLicenceOk(C_MeteringApp, iOptionIndex, pIni, sConfigFile);
      }
      return false;
    }

    public static bool IsLicenceOK_Alarm(MyConfigFile pIni, out string sApp, out string[] pOptions)
    {
      return IsLicenceOK_Alarm(pIni, "", out sApp, out pOptions);
    }

    public static bool IsLicenceOK_Alarm(MyConfigFile pIni, string sConfigFile, out string sApp, out string[] pOptions)
    {
      sApp = C_MeteringApp;
      // As with ZFA, Basis is only reported in pOptions; the check uses the Alarming index alone.
      pOptions = new string[] { MIROZOLicence_ModuleOptions.C_Option_Basis, MIROZOLicence_ModuleOptions.C_Option_Metering_Alarm };
      System.DateTime dtLic;
      if (LicenceUtils.IsLicenceOK(pIni, sConfigFile, out dtLic, false, sApp))
      {
        byte iOptionIndex = (byte)System.Array.IndexOf(MIROZOLicence_ModuleOptions.C_MeteringOptions,
                             MIROZOLicence_ModuleOptions.C_Option_Metering_Alarm);
        return LicenceUtils.IsOptionLicenceOk(C_MeteringApp, iOptionIndex, pIni, sConfigFile);
      }
      return false;
    }

    public static bool IsLicenceOK_Report(MyConfigFile pIni, out string sApp, out string[] pOptions)
    {
      return IsLicenceOK_Report(pIni, "", out sApp, out pOptions);
    }

    public static bool IsLicenceOK_Report(MyConfigFile pIni, string sConfigFile, out string sApp, out string[] pOptions)
    {
      sApp = C_MeteringApp;
      // Only the Reporting index is tested; Basis appears in pOptions for the caller only.
      pOptions = new string[] { MIROZOLicence_ModuleOptions.C_Option_Basis, MIROZOLicence_ModuleOptions.C_Option_Metering_Report };
      System.DateTime dtLic;
      if (LicenceUtils.IsLicenceOK(pIni, sConfigFile, out dtLic, false, sApp))
      {
        byte iOptionIndex = (byte)System.Array.IndexOf(MIROZOLicence_ModuleOptions.C_MeteringOptions, MIROZOLicence_ModuleOptions.C_Option_Metering_Report);
        return LicenceUtils.IsOptionLicenceOk(C_MeteringApp, iOptionIndex, pIni, sConfigFile);
      }
      return false;
    }

    public static bool IsLicenceOK_Service(MyConfigFile pIni, out string sApp, out string[] pOptions)
    {
      return IsLicenceOK_Service(pIni, "", out sApp, out pOptions);
    }

    public static bool IsLicenceOK_Service(MyConfigFile pIni, string sConfigFile, out string sApp, out string[] pOptions)
    {
      sApp = C_MeteringApp;
      // Only the Service index is tested; Basis appears in pOptions for the caller only.
      pOptions = new string[] { MIROZOLicence_ModuleOptions.C_Option_Basis, MIROZOLicence_ModuleOptions.C_Option_Metering_Service };
      System.DateTime dtLic;
      if (LicenceUtils.IsLicenceOK(pIni, sConfigFile, out dtLic, false, sApp))
      {
        byte iOptionIndex = (byte)System.Array.IndexOf(MIROZOLicence_ModuleOptions.C_MeteringOptions, MIROZOLicence_ModuleOptions.C_Option_Metering_Service);
        return LicenceUtils.IsOptionLicenceOk(C_MeteringApp, iOptionIndex, pIni, sConfigFile);
      }
      return false;
    }
  }
}
