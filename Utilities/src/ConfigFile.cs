/*
 * Chooses which configuration file an instance works on and reads and writes the global and
 * per-user language. The constructor takes an explicit .ini path directly as the global file.
 * Otherwise the chosen CFG can name another file in its GLOBALCFG/CFG entry, and that file then
 * replaces it. The global language goes through the base class's profile calls, while the user
 * language goes through ConfigUtils.
 */
using System;
using System.IO;
using System.Globalization;

namespace Utilities {
  /// <summary>
  /// Basis-Klasse für den Zugriff auf Konfigurations-Dateien....
  /// </summary>
  public class ConfigFile : ConfigFileBase {
    // Einheitlicher Konfig-Datei-Name für GlobalCFG wenn nicht so definiert....
    public const string C_ConfigSection_GlobalCFG  = "GLOBALCFG";       // [GlobalCFG] section
    public const string C_ConfigSection_Global     = "GLOBALSETTINGS";  // [GlobalSettings] section
    public const string C_ConfigKey_GlobalCFG      = "CFG";             // CFG-Key in GlobalCFG section
    public const string C_ConfigKey_Global_Language= "LANGUAGE";        // Subkey (aktuelle Sprache-Language)
    public const string C_ConfigKey_Global_LocalUserINI = "LOKALUSERINI";   // Subkey flag: user ini abhängig vom Exe-Verzeichnis

    public ConfigFile() :  this(C_ConfigCfg_BraneVan()) {
    }

    /// <summary>
    /// A null or empty name falls back to the default CFG; the base constructor creates the file if
    /// it is missing.
    /// </summary>
    public ConfigFile(string sFile) : base((string.IsNullOrEmpty(sFile) ? C_ConfigCfg_BraneVan() : sFile)) {
      if (FConfigFile.ToLower().EndsWith(".ini")) {
        FConfigFile = Path.GetFullPath(FConfigFile);
        FIsGlobalCFG = true;         // ini-Datei lesen!
      }
      UpdateGlobalIniPath();
      // Reads the write time again, because the path may have been redirected after the base
      // constructor stored one.
      IsConfigFileNew();
    }

    private void UpdateGlobalIniPath() {
      if (FIsGlobalCFG) {
        return;    
      }
      FIsGlobalCFG = false;   // Defaultwert => für TelneBex.CFG
      // This read happens while FIsGlobalCFG is still false, so a relative CFG value is not
      // rebased on the config directory, and File.Exists resolves it against the working
      // directory.
      string sIni = GetString(C_ConfigSection_GlobalCFG, C_ConfigKey_GlobalCFG, "");
      if (sIni != "") {
        if (File.Exists(sIni)) {
          string sCfg = Path.GetFullPath(FConfigFile);
          string sIni1 = Path.GetFullPath(sIni);
          if (sCfg.ToLower() != sIni1.ToLower()) {     // wenn eine Art-INI der globalen INI-Datei => falsche Datei!
            FIsGlobalCFG = true;
            FConfigFile = sIni;
          }
        }
      }
      FConfigFile = Path.GetFullPath(FConfigFile);
    }

    public virtual CultureInfo GetGlobalCultureInfo() {
      string      si = GetString(ConfigFile.C_ConfigSection_Global, ConfigFile.C_ConfigKey_Global_Language, "");
      // An empty entry stores the current culture, so later calls read it back; the invariant
      // culture has an empty name, which WriteString refuses, so nothing is stored in that case.
      if (si == "") {
        CultureInfo ci = CultureInfo.CurrentCulture;
        WriteString(ConfigFile.C_ConfigSection_Global, ConfigFile.C_ConfigKey_Global_Language, ci.Name);
        return ci;
      } else {
        return new CultureInfo(si);
      }
    }

    public virtual bool SetGlobalCultureInfo(CultureInfo ci) {
      // Writes only when the name differs and returns true when it already matches; the read can
      // itself first store the current culture.
      return (this.GetGlobalCultureInfo().Name != ci.Name) ? WriteString(ConfigFile.C_ConfigSection_Global, ConfigFile.C_ConfigKey_Global_Language, ci.Name) : true;
    }


    public virtual CultureInfo GetUserCultureInfo() {
      bool    bLocUserIni = ConfigUtils.Get_Bool(C_ConfigSection_Global, C_ConfigKey_Global_LocalUserINI, false, true, "");
      string  sLocalFile  = (bLocUserIni ? ConfigUtils.GetLocalUserIniFile() : "");
      string  si = ConfigUtils.ReadConfig_Str(System.Environment.UserName, C_ConfigKey_Global_Language, "", sLocalFile);
      if (si == "") {
        return GetGlobalCultureInfo();
      } else {
        return new CultureInfo(si);
      }
    }

    public virtual void SetUserCultureInfo(CultureInfo ci) {
      bool    bLocUserIni = ConfigUtils.Get_Bool(C_ConfigSection_Global, C_ConfigKey_Global_LocalUserINI, false, true,"");
      string  sLocalFile  = (bLocUserIni ? ConfigUtils.GetLocalUserIniFile() : "");
      ConfigUtils.WriteConfig_Str(System.Environment.UserName, C_ConfigKey_Global_Language, ci.Name, sLocalFile);
    }

    /// <summary>
    /// Both paths are relative to the working directory, and the parent-directory fallback is
    /// returned without checking that it exists.
    /// </summary>
    public static string C_ConfigCfg_BraneVan() {
      string sDefCfg = @".\MIROZOConfig.CFG";
      if (File.Exists(sDefCfg)) {
        return sDefCfg;
      }
      return @"..\MIROZOConfig.CFG";   // Fallback (_Daten)
    }
  }
}
