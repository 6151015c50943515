using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using ObjectUtils;

namespace Utilities
{
  /// <summary>
  /// One row per licence-section entry, as built by LoadAllLicenceData.
  /// </summary>
  public class AppLicence : BaseDataObject
  {
    public string FAppName { get; set; }
    public string FOptions { get; set; }
    public string FLicence { get; set; }
    public LicType FLicType { get; set; }
  }

  public static class LicenceUtils
  {
    /// <summary>
    /// Global License - ESMetering (Schützt vor ungültigen Änderungen an BasisConfig, evtl. an anderen Programmen)
    /// </summary>
    public const string C_GlobalLicence_ES_Metering = "ESMetering";

    /// <summary>
    /// Anwendungen, die keine zusätzliche Lizenz brauchen
    /// </summary>
    private static readonly string[] C_FreeApps = {
      "ES-AlarmWin".ToLower(),
      "ES-AlarmNotify".ToLower(),
      "ES-Calc".ToLower(),
      "ES-MeteringConfig".ToLower(),
      "ES-MeteringDataProvider".ToLower(),
      "ES-OnlMoniStarter".ToLower(),
      "ES-MobileDB".ToLower(),
      "ES-DBMng".ToLower(),
      "ES-DeviceTypes".ToLower(),
      "ES-LangRes".ToLower(),
      "ES-MobilePush".ToLower(),
      "ES-ReportCmd".ToLower(),
      "ES-Settings".ToLower(),
      "ES-Tools".ToLower(),
      "ES-Tools_CallStat".ToLower(),
      "ES-Tools_SiteStat".ToLower(),
      "ES-Tools_ProMo".ToLower(),
      "ES-CRM".ToLower(),
      "ES-CRM_Mail".ToLower(),
      "ES-MMV".ToLower(),
      "ES-MMV_Mail".ToLower(),
      "ES-TBOrders".ToLower(),
      "SearchInFi".ToLower(),
      "ES-ProdServ".ToLower(),
    };

    /// <summary>
    /// Anwendungen, die unter ESMetering gelistet sein müssen
    /// </summary>
    private static readonly string[] C_MeteringApps = {
      "ES-AbrufCtrl".ToLower(),
      "ES-DataVisu".ToLower(),
      "ES-DBMng".ToLower(),
      "ES-DeviceTypes".ToLower(),
      "ES-LangRes".ToLower(),
      "ES-MeldConfig".ToLower(),
      "ES-OnlMoni".ToLower(),
      "ES-OnlMoniStarter".ToLower(),
      "ES-ReportCmd".ToLower(),
      "ES-Reports".ToLower(),
      "ES-Service".ToLower(),
      "ES-StaDa".ToLower(),
      "ES-Termin".ToLower(),
      "ES-Tools".ToLower(),
      "ES-Tools_CallStat".ToLower(),
      "ES-Tools_SiteStat".ToLower(),
      "ES-Tools_ProMo".ToLower(),
      "ES-Metering".ToLower(),
      "ES-MeteringConfig".ToLower(),
      "ES-MeteringDataProvider".ToLower(),
    };

    /// <summary>
    /// Bestimme den Namen des RootObjekts, um die Lizenz hieraus abzuleiten. 
    /// </summary>
    /// <returns>AppName - Default aus AppPath</returns>
    public static string GetAppName()
    {
      string sApp = "";
      if (sApp == "")
      {
        // The name comes from the executable path without folder and extension. ".vshost" is
        // removed so a debugging host process resolves to the same application.
        sApp = AppUtils.ParamStr(0);
        sApp = Path.GetFileNameWithoutExtension(Path.GetFileName(sApp));
      }
      return sApp.Replace(".vshost", "");
    }

    /// <summary>
    /// Prüfung, ob die Anwendung eine Freeware ist.
    /// </summary>
    /// <param name="sApplication">Name der Anwendung</param>
    /// <returns>true = die Anwendung gehört zu den Freewarefunktionen</returns>
    public static bool IsFreeApp(string sApplication)
    {
      // Both the licence alias and the raw name are checked. "ES-Tools" resolves to "Metering",
      // which is not free, but "es-tools" itself is in C_FreeApps. The lists hold lower-case
      // names, so the comparison ignores case.
      string sAppCompare = GetLicApplication(sApplication);
      return C_FreeApps.Contains(sAppCompare.ToLower()) || C_FreeApps.Contains(sApplication.ToLower());
    }

    /// <summary>
    /// Ermittle Anwendung über eventuelle Aliase
    /// </summary>
    /// <param name="sApplication">Name der zu prüfenden Anwendung</param>
    /// <returns>Der Name der Anwendung, die zur Lizenzanforderung heranzuziehen ist</returns>
    public static string GetLicApplication(string sApplication = "")
    {
      // Resolves the name under which a licence is stored; an empty name means the running
      // executable. "ES-Reports" gives "Metering", "ES-DSfG" gives "DSfGVisu" and "ES-Foo" gives
      // "Foo". Any name containing "CRM" gives "ES-CRM", keeping its prefix. The alias and "CRM"
      // tests are case-sensitive; the metering list lookup is not.
      var sApp = sApplication;
      if (sApp == "")
      {
        sApp = GetAppName();
      }
      if (sApp == "ES-IEC60870Srv")
      {
        sApp = "IEC60870";
      }
      else if (sApp == "ES-DSfG")
      {
        sApp = "DSfGVisu";
      }
      else if (sApp.Contains("CRM"))
      {
        sApp = "ES-CRM";
      }
      else
      {
        if (C_MeteringApps.Contains(sApp.ToLower()))
        {
          // Alle Apps die auf die Lizenz von ESMetering hören rein in ESMetering
          sApp = "ES-Metering";
        }
        sApp = sApp.Replace("ES-", "");
      }
      // The module name holds at most ten characters, so "ES-ABCDEFGHIJKL" becomes "ABCDEFGHIJ".
      if (sApp.Length > 10)
      {
        sApp = sApp.Substring(0, 10);
      }
      return sApp;
    }

    /// <summary>
    /// Liefere die lizensierten Optionen zu einem Modul
    /// </summary>
    /// <param name="sApplication">Module</param>
    /// <returns>'|'-Separiert als String</returns>
    public static List<string> GetModuleOptions(string sApplication)
    {
      return GetModuleOptions(sApplication, new MyConfigFile(), "");
    }

    /// <summary>
    /// Liefere die lizensierten Optionen zu einem Modul
    /// </summary>
    /// <param name="sApplication">Module</param>
    /// <param name="pIni">Config Handle</param>
    /// <param name="sConfigFile">Config File Name</param>
    /// <returns>'|'-Separierte Liste der Optionen</returns>
    public static List<string> GetModuleOptions(string sApplication, MyConfigFile pIni, string sConfigFile)
    {
      // The options stored for the resolved application are one '|'-separated string.
      return StringUtils.SplitString(ConfigUtilsMetering.GetLicenceOptions(GetLicApplication(sApplication), pIni, sConfigFile), '|');
    }

    /// <summary>
    /// Lizenz-Prüfung
    /// </summary>
    /// <param name="pIni">Config Handle</param>
    /// <param name="dtLic">Lizenz-Datum</param>
    /// <param name="bShowMsgBox">true = MsgBox bei Unterlizenz wird angezeigt</param>
    /// <param name="sApplication">Vorgabe der Anwendung (immer die aufrufende)</param>
    /// <returns>true = Anwendung ist Lizensiert</returns>
    public static bool IsLicenceOK(MyConfigFile pIni, out DateTime dtLic, bool bShowMsgBox = true,
                                   string sApplication = "")
    {
      return IsLicenceOK(pIni, "", out dtLic, bShowMsgBox, sApplication);
    }

    /// <summary>
    /// Lizenz-Prüfung
    /// </summary>
    /// <param name="pIni">Config Handle</param>
    /// <param name="sConfigFile">Config File Name</param>
    /// <param name="dtLic">Lizenz-Datum</param>
    /// <param name="bShowMsgBox">true = MsgBox bei Unterlizenz wird angezeigt</param>
    /// <param name="sApplication">Vorgabe der Anwendung (immer die aufrufende)</param>
    /// <returns>true = Anwendung ist Lizensiert</returns>
    public static bool IsLicenceOK(MyConfigFile pIni, string sConfigFile, out DateTime dtLic, bool bShowMsgBox = true,
                                   string sApplication = "")
    {
      var sApp = GetLicApplication(sApplication);
      // The stored options are updated before the free-app shortcut, so this also happens for free
      // applications.
      ConfigUtilsMetering.UpdateLicenceOptions(sApp, pIni, sConfigFile);
      if (IsFreeApp(sApplication))
      {
        // Free applications report DateTime.MaxValue as their licence date and skip all further
        // checks.
        dtLic = DateTime.MaxValue;
        return true;
      }

      var sLicenceDate = Get_ModuleLicenceDate(sApp, pIni, sConfigFile);
      // A missing licence arrives as "18991230", so dtLic is 1899-12-30 rather than
      // DateTime.MinValue.
      dtLic = StringUtils.StringToDateTime(sLicenceDate, "yyyyMMdd");
      bool bIsLic = IsModuleLicenceOk(sApp, pIni, sConfigFile);

      // Prüfe, ob eine Option angemeldet ist
      List<string> sRCGStarterOptions = GetModuleOptions(sApplication, pIni, sConfigFile);
      int iOptions = 0;
      for (byte i = 0; i < sRCGStarterOptions.Count; i++)
      {
        // The raw sApplication is passed, because IsOptionLicenceOk resolves the alias itself and
        // checks free applications by the raw name.
        if (IsOptionLicenceOk(sApplication, i, pIni, sConfigFile))
        {
          iOptions++;
        }
      }
      if (iOptions == 0)
      {
        bIsLic = false;
      }

      // DSfGVisu
      if (sApp.ToLower() == "ES-DataVisu".ToLower())
      {
        if (!bIsLic)
        {
          string sAppAlias = "DSfGVisu";
          var sLicenceDateOld = Get_ModuleLicenceDate(sAppAlias, pIni, sConfigFile);
          dtLic = StringUtils.StringToDateTime(sLicenceDateOld, "yyyyMMdd");
          bIsLic = IsModuleLicenceOk(sAppAlias, pIni, sConfigFile);
        }
      }

      if (!bIsLic)
      {
        if (bShowMsgBox)
        {
          MessageBoxUtils.ShowMessageNotLicenced();
        }
        return false;
      }

      return true;
    }

    /// <summary>
    /// ModuleLicence lesen
    /// </summary>
    /// <param name="sModule">Anwendungs-Name</param>
    /// <param name="pIni">Konfigurations-Handle</param>
    /// <param name="sConfigFile">Konfigurations-Datei</param>
    /// <returns>true=Lizenziert</returns>
    public static bool IsModuleLicenceOk(string sModule, MyConfigFile pIni, string sConfigFile = "")
    {
      // The file named by pIni takes precedence over sConfigFile. If this gives "", the global
      // config is used. The lookups below follow the same order.
      string sFile;
      if (pIni != null)
      {
        sFile = pIni.FConfigFile;
      }
      else
      {
        sFile = sConfigFile;
      }
      if (sFile == "")
      {
        sFile = MIROZOLicence.GlobalConfig();
      }
      return GD_Password_Utils.IsModuleLicenced(GetLicApplication(sModule), pIni, sFile);
    }

    /// <summary>
    /// ModuleLicenceDate lesen
    /// </summary>
    /// <param name="sModule">Anwendungs-Name</param>
    /// <param name="pIni">Konfigurations-Handle</param>
    /// <param name="sConfig">Konfigurations-Datei</param>
    /// <returns>Datum im Die Form "yyyyMMdd" - beginnend mit Excel-StartDate</returns>
    public static string Get_ModuleLicenceDate(string sModule, MyConfigFile pIni, string sConfig = "")
    {
      System.DateTime dtDt = Get_ModuleLicenceDT(sModule, pIni, sConfig);
      if (dtDt == System.DateTime.MinValue)
      {
        // DateTime.MinValue becomes OLE Automation day 0, 1899-12-30. LoadAllLicenceData reports
        // that as no licence because it lies before 1900.
        dtDt = new System.DateTime(1899, 12, 30);
      }
      return dtDt.ToString("yyyyMMdd");
    }

    /// <summary>
    /// ModuleLicenceDate lesen
    /// </summary>
    /// <param name="sModule">Anwendungs-Name</param>
    /// <param name="pIni">Konfigurations-Handle</param>
    /// <param name="sConfigFile">Konfigurations-Datei</param>
    /// <returns>Lizenz-Datum</returns>
    public static DateTime Get_ModuleLicenceDT(string sModule, MyConfigFile pIni, string sConfigFile)
    {
      string sFile = pIni != null ? pIni.FConfigFile : sConfigFile;
      if (sFile == "")
      {
        sFile = MIROZOLicence.GlobalConfig();
      }
      return GD_Password_Utils.GetModuleLicenceDate(GetLicApplication(sModule), pIni, sFile);
    }

    /// <summary>
    /// OptionLicence lesen
    /// </summary>
    /// <param name="sModule">Anwendungs-Name</param>
    /// <param name="iOption">Anwendungs-Option (0-4)</param>
    /// <param name="pIni">Konfigurations-Handle</param>
    /// <param name="sConfigFile">Konfigurations-Datei</param>
    /// <returns>true=Lizenziert</returns>
    public static bool IsOptionLicenceOk(string sModule, byte iOption, MyConfigFile pIni, string sConfigFile)
    {
      string sFile = pIni != null ? pIni.FConfigFile : sConfigFile;
      if (sFile == "")
      {
        sFile = MIROZOLicence.GlobalConfig();
      }
      string sApp = GetLicApplication(sModule);
      bool bOk = GD_Password_Utils.IsOptionLicenced(sApp, iOption, pIni, sFile);
      bool bFreeApp = IsFreeApp(sModule);
      // Free applications pass every option check, whatever is stored.
      if (bFreeApp)
      {
        bOk = true;
      }

      // DSfGVisu
      if (sApp.ToLower() == "ES-DataVisu".ToLower())
      {
        if (!bOk)
        {
          string sAppAlias = "DSfGVisu";
          bOk = GD_Password_Utils.IsOptionLicenced(sAppAlias, iOption, pIni, sFile);
        }
      }
      return bOk;
    }

    /// <summary>
    /// GetRequestStringEncoded - World Read Only Function
    /// </summary>
    /// <param name="sModule">Modul</param>
    /// <param name="sConfigFile">PC in Config-File</param>
    /// <returns></returns>
    public static string GetRequestStringEncoded(string sModule, string sConfigFile = "")
    {
      var sFile = sConfigFile;
      if (sFile == "")
      {
        sFile = MIROZOLicence.GlobalConfig();
      }
      return GD_Password_Utils.GetRequestCRC(GetLicApplication(sModule), sFile);
    }

    /// <summary>
    /// Decrypt LicenceRequest String
    /// </summary>
    /// <param name="sSentLincence">age verschlüsselter Request</param>
    /// <param name="sModule">Optionales Modul</param>
    /// <returns>Zur Lizenzdatei hinzuzufügender Text</returns>
    public static string Get_LicenceStringForLicenceFile(string sSentLincence, string sModule)
    {
      return GD_Password_Utils.GetLicenceStringForLicenceFile(sSentLincence, GetLicApplication(sModule));
    }

    /// <summary>
    /// CreateLicenceString
    /// </summary>
    /// <param name="sPCName">PC-Request - Ermittelt aus Losung aus Server</param>
    /// <param name="sModule">Anwendung</param>
    /// <param name="sOptions">Freigegebene Optionen (Nullbasiert aus ESRCGStarter.sOptions)</param>
    /// <param name="sConfigFile">Config-Datei für Globals, Optional</param>
    /// <returns>Encodiertes String, der zum Lizenzserver gesendet wird, um die Lizenz zu erzeugen</returns>
    public static string Create_LicenceString(string sPCName, string sModule, string sOptions, string sConfigFile = "")
    {
      string sFile = sConfigFile;
      if (sFile == "")
      {
        sFile = MIROZOLicence.GlobalConfig();
      }
      return GD_Password_Utils.CreateLicenceString(sPCName, GetLicApplication(sModule), sOptions, sFile);
    }

    /// <summary>
    /// CreateDemoLicenceString - für Vertriebsteam
    /// </summary>
    /// <param name="sModule">Anwendung</param>
    /// <param name="sDTyyyymmdd">Lizenz gültig bis</param>
    /// <param name="sConfigFile">Config-Datei für Globals</param>
    /// <returns>Encodiertes String, der zum Lizenzserver gesendet wird, um die Lizenz zu erzeugen</returns>
    public static string CreateDemoLicenceString(string sModule, string sDTyyyymmdd, string sConfigFile = "")
    {
      string sFile = sConfigFile;
      if (sFile == "")
      {
        sFile = MIROZOLicence.GlobalConfig();
      }
      // The demo end date comes as "yyyyMMdd", e.g. "20240315".
      // GD_Password_Utils.CreateDemoLicenceString adds one month to it.
      DateTime dtG = StringUtils.StringToDateTime(sDTyyyymmdd, "yyyyMMdd");
      return GD_Password_Utils.CreateDemoLicenceString(GetLicApplication(sModule), dtG, sFile);
    }

    /// <summary>
    /// Installiert die Lizenz auf dem Zielrechner. Nützlich, wenn das Programm direkt nach dem Installieren gestartet werden soll und der Browser derzeit nicht verfügbar ist.
    /// In diesem Rechner ist kein Internetzugriff möglich, der Admin muss die von ihm mit der Software erhaltene Lizenz in die Datei Licence.ini kopieren.
    /// </summary>
    /// <param name="pConfigIni">File Handle für lizenzierte Config-Datei</param>
    /// <param name="sSentLincence">age verschlüsselter Request</param>
    /// <returns>true = Lizenz erfolgreich installiert</returns>
    public static bool WriteLicenseStringToConfig(MyConfigFile pConfigIni, string sSentLincence)
    {
      if (sSentLincence == "")
      {
        return false;
      }
      string sLic = sSentLincence;
      // Strings shorter than 100 characters are treated as request codes and turned into a licence
      // string first. Longer strings are taken as finished licence strings.
      if (sLic.Length < 100)
      {
        sLic = Get_LicenceStringForLicenceFile(sLic, "");
      }
      GD_PasswordLvl pDecoder = new GD_PasswordLvl("", null, "");
      pDecoder.DecodeLicenceString(sLic, true);
      // The licence is stored only if decoding yields a module name, and it is stored under that
      // name.
      if (pDecoder.FModuleName != "")
      {
        ConfigUtilsMetering.SetLicenceString(pDecoder.FModuleName, sLic, pConfigIni, "");
        return true;
      }
      return false;
    }

    public static string GetDecryptedString(string s)
    {
      // Null gives "". Otherwise this undoes GetEncryptedString: hex text first, then AES.
      if (s == null) return "";
      return CryptoUtils.DecryptString_AES(StringUtils.HexStringToString(s));
    }

    public static string GetEncryptedString(string s)
    {
      if (s == null) return "";
      return StringUtils.StringToHexString(CryptoUtils.EncryptString_AES(s));
    }

    public static string GetLicenceRequest(string sLicServer, string sUser, string sPC, string sLicOptBin, string sCRC, string sApp)
    {
      string sUrl = "";
      if (sLicServer == "")
      {
        return "";
      }
      // The server address must end in "/" or in "c" in any case. An address ending in "c" gets
      // "/" appended, and any other ending yields "". A base ending in "/Licence.svc" becomes
      // ".../Licence.svc/GetLicence?...".
      string sC = sLicServer.Substring(sLicServer.Length - 1);
      if (sC == "/")
      {
        sUrl += sLicServer;
      }
      else if (sC.ToLower() == "c")
      {
        sUrl += sLicServer + @"/";
      }
      else
      {
        return "";
      }
      sUrl += "GetLicence";
      sUrl += "?";
      sUrl += "user=" + GetEncryptedString(sUser);
      sUrl += "&";
      sUrl += "pc=" + GetEncryptedString(sPC);
      sUrl += "&";
      sUrl += "app=" + GetEncryptedString(sApp);
      sUrl += "&";
      sUrl += "crc=" + GetEncryptedString(sCRC);
      sUrl += "&";
      sUrl += "opt=" + GetEncryptedString(sLicOptBin);
      sUrl += "&";
      sUrl += "encoded=1";
      return sUrl;
    }

    public static string GetLicenceFromServer(string sUrl, CB_Logging cbLog)
    {
      string sResponseJSon;
      string sError;
      if (JSONUtils.GetWebResponseFromServer(sUrl, out sResponseJSon, out sError))
      {
        // The Licence field is returned as sent, including answers starting with "ERROR:". A null
        // deserialisation result gives "".
        LicenceResponse lr = Json.Deserialize<LicenceResponse>(sResponseJSon);
        if (lr != null)
        {
          return lr.Licence;
        }
      }
      else
      {
        // An error is logged and shown in a message box only when its text is not empty. A failure
        // without text returns "" silently.
        if (sError != "")
        {
          LogUtils.WriteError(cbLog, sError, MethodBase.GetCurrentMethod(), null);
          MessageBox.Show(sError, "Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      return "";
    }

    /// <summary>
    /// Lizenzdaten aller Module laden
    /// </summary>
    public static List<AppLicence> LoadAllLicenceData(MyConfigFile pIni)
    {
      // Alle Licensen holen
      List<AppLicence> pAppLicences = new List<AppLicence>();
      // The empty file name lets each lookup use pIni's file, or else the global config.
      string sIniFile = "";
      List<string> pRCGModules = ConfigUtilsMetering.GetLicenceSection(pIni, "");
      foreach (string sItem in pRCGModules)
      {
        // Each section entry must have the form "module=value". Without '=', IndexOf gives -1 and
        // Substring throws.
        int iPos = sItem.IndexOf('=');
        string sModule = sItem.Substring(0, iPos);
        System.DateTime dtLic = StringUtils.StringToDateTime(Get_ModuleLicenceDate(sModule, pIni, sIniFile), @"yyyyMMdd");
        LicType iTyp = LicType.ltUnknown;
        string sMsg = "";
        // A date on or before 1900-01-01, including the 1899-12-30 placeholder, means no licence.
        // From 2100-01-01 on it is unlimited, before today expired, and otherwise limited. Free
        // applications override this result last.
        if (dtLic > new System.DateTime(1900, 1, 1))
        {
          if (dtLic.Date >= new System.DateTime(2100, 1, 1))
          {
            iTyp = LicType.ltUnlimited;
            sMsg = "Unbegrenzt";
          }
          else
          {
            if (dtLic.Date < System.DateTime.Now.Date)
            {
              iTyp = LicType.ltNotLicenced;
              sMsg = string.Format("Abgelaufen ({0})", dtLic.Date.ToShortDateString());
            }
            else
            {
              iTyp = LicType.ltLimited;
              sMsg = string.Format("Begrenzt bis {0}", dtLic.Date.ToShortDateString());
            }
          }
        }
        else
        {
          iTyp = LicType.ltNotLicenced;
          sMsg = "- Keine -";
        }
        if (IsFreeApp(sModule))
        {
          iTyp = LicType.ltNoLicence;
          sMsg = "Unbegrenzt, da keine Lizenz erforderlich";
        }

        string sOptions = "";
        List<string> pRCGStarterOptions = GetModuleOptions(sModule, pIni, sIniFile);
        // Each listed option is reported as active or not by its index, and the reports are joined
        // with " / ".
        for (byte iOpt = 0; iOpt < pRCGStarterOptions.Count; iOpt++)
        {
          if (sOptions != "")
          {
            sOptions += " / ";
          }
          string sAktiv = string.Format("'{0}'={1}", pRCGStarterOptions[iOpt], "aktiv");
          string sNicht = string.Format("'{0}'={1}", pRCGStarterOptions[iOpt], "nicht aktiviert");
          sOptions += IsOptionLicenceOk(sModule, iOpt, pIni, sIniFile) ? sAktiv : sNicht;
        }

        var pRec = new AppLicence
        {
          FAppName = sModule,
          FOptions = sOptions,
          FLicence = sMsg,
          FLicType = iTyp
        };
        pAppLicences.Add(pRec);
      }
      return pAppLicences;
    }
  }

  #region JSON Datenobjekte

  /// <summary>
  /// Datenobjekt für Lizenz-Server Responses
  /// </summary>  
  [System.Runtime.Serialization.DataContract()]
  public class LicenceResponse
  {
    public LicenceResponse()
    {
      User = "";
      PC = "";
      Module = "";
      Options = "";
      Licence = "";
    }

    /// <summary>
    /// Angeforderter Nutzer (verschlüsselt)
    /// </summary>
    [System.Runtime.Serialization.DataMember(Order = 0)]
    public string User { get; set; }

    /// <summary>
    /// Computer für die Lizenzanforderung (verschlüsselt)
    /// </summary>
    [System.Runtime.Serialization.DataMember(Order = 1)]
    public string PC { get; set; }

    /// <summary>
    /// Anwendungsname des Requestors (verschlüsselt)
    /// </summary>
    [System.Runtime.Serialization.DataMember(Order = 2)]
    public string Module { get; set; }

    /// <summary>
    /// Optionen-Vorgabe des Anforderers ('0' / '1' als String)
    /// </summary>
    [System.Runtime.Serialization.DataMember(Order = 3)]
    public string Options { get; set; }

    /// <summary>
    /// Lizenz-Info, die im aufrufenden Tool kopiert werden kann. Serverantwort "OK" oder "ERROR:Request not accessable" / "ERROR:User invalid" / "ERROR:Request invalid"
    /// </summary>
    [System.Runtime.Serialization.DataMember(Order = 4)]
    public string Licence { get; set; }
  }

  #endregion
}
