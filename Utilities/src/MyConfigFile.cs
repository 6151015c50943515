/*
 * Loads the whole configuration file into an in-memory table of upper-cased sections and keys and
 * serves settings and cultures from it. The base constructors first choose the file, and then
 * ReadIniFile parses it. GetValue reloads the table whenever the file's write time has advanced.
 * SetValue updates the table and writes changed values back through ConfigUtils, then refreshes
 * the stored time so that its own write does not cause a reload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Utilities
{
  /// <summary>
  /// Eine Instanz beinhaltet alle Zugriffsfunktionen auf die Konfigurations-Dateien. Ini-Datei für Simulator & Connector!
  /// </summary>
  public class MyConfigFile : ConfigFile
  {
    /// <summary>
    /// Maps each section name to a map of keys and values, with both names upper-cased and trimmed;
    /// the whole map is replaced on each reload.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> _pSections = new Dictionary<string, Dictionary<string, string>>();
    
    public MyConfigFile() : base() {
      ReadIniFile();
    }
    
    public MyConfigFile(string sFile) : base(sFile) {
      ReadIniFile();
    }

    public void UpdateAfterChange() {
      if (IsConfigFileNew()) {
        ReadIniFile();
      }
    }

    private bool ReadIniFile() {
      try {
        _pSections = new Dictionary<string, Dictionary<string, string>>();
        if (File.Exists(FConfigFile)) {
          string sLocalPath = Path.Combine(Path.GetDirectoryName(FConfigFile), " ").Trim();
          string sSection = "";
          string[] pLines = FileUtils.ReadFile(FConfigFile);
          foreach (string sLine in pLines) {
            // Only lines whose first character is a digit or at least 'A' are read, which skips
            // blank lines and lines that start with whitespace, ';', '#', '.' or '-'.
            if ((!string.IsNullOrEmpty(sLine)) && (sLine[0] >= '0') && ((sLine[0] <= '9') || (sLine[0] >= 'A'))) {
              if ((sLine.StartsWith("[")) && (sLine.EndsWith("]"))) {
                sSection = sLine.Substring(1, sLine.Length - 2).ToUpper();
                // Putting _ or - at the start of a section name disables the section; its keys are
                // dropped until the next header.
                if ((sSection.StartsWith("_"))||(sSection.StartsWith("-"))) { // Abschaltung möglich
                  sSection = "";
                } else {
                  AddSection(sSection);
                }
              }
              // Schlüssel zur aktuellen Section zuordnen
              int iPos = sLine.IndexOf("=");
              // Keys before the first section, or inside a disabled one, are ignored; values are
              // kept untrimmed.
              if ((iPos >= 0) && (sSection != "")) {
                string sKey    = sLine.Substring(0, iPos);
                string sValue  = sLine.Substring(iPos+1);
                if (sKey != "") {
                  if ((FIsGlobalCFG) && (sValue.StartsWith("."))) {    // Pfade relativ zur aktuellen Exe verwenden!
                    string sTest = sLocalPath + sValue;
                    if (Directory.Exists(sTest)) { sValue = sTest; }
                    else if (File.Exists(sTest)) { sValue = sTest; }
                    else { sValue = Path.GetFullPath(sValue); }
                  }
                  AddKey(sSection, sKey, sValue);
                }
              }
            }
          }
          FDtConfigFile = File.GetLastWriteTimeUtc(FConfigFile);
          return true;
        }
      } catch {
      }
      // Any exception returns false and keeps whatever was parsed before it; the callers here
      // ignore the result.
      return false;
    }

    public Dictionary<string, string> AddSection(string sSection) {
      string sSect = sSection.ToUpper().Trim();
      if (!_pSections.ContainsKey(sSect)) {
        _pSections.Add(sSect, new Dictionary<string, string>());
      }
      // Creates the section on first use, so looking up an unknown section leaves an empty one in
      // the table.
      return _pSections[sSect];
    }

    public string GetValue(string sSection, string sKey, string sDefault, bool bWriteDefault) {
      UpdateAfterChange();      // Aktuelle Ini-Datei laden, wenn sie inzwischen aktualisiert wurde....

      Dictionary<string, string> pSect = AddSection(sSection);
      string sKey1 = sKey.ToUpper().Trim();
      string sValue = (pSect.ContainsKey(sKey1) ? pSect[sKey1] : "");
      // An empty stored value counts as missing; the default is then cached and, when
      // bWriteDefault is set, written to the file.
      if (string.IsNullOrEmpty(sValue)) {
        return SetValue(sSection, sKey1, sDefault, bWriteDefault);
      }
      return sValue;
    }

    private void AddKey(string sSection, string sKey, string sValue) {
      if (string.IsNullOrEmpty(sSection)) { return; }
      if (string.IsNullOrEmpty(sKey)) { return; }
      string sKey1 = sKey.ToUpper().Trim();
      Dictionary<string, string> pSect = AddSection(sSection.ToUpper().Trim());
      // An existing key is kept, so the first occurrence in the file wins.
      if (!pSect.ContainsKey(sKey1)) {
        pSect.Add(sKey1, sValue);
      }
    }

    public string SetValue(string sSection, string sKey, string sValue, bool bWriteKonfig) {
      // An empty section, key or value returns the value unchanged and leaves the table untouched.
      if (string.IsNullOrEmpty(sSection)) { return sValue; }
      if (string.IsNullOrEmpty(sKey)) { return sValue; }
      if (string.IsNullOrEmpty(sValue)) { return sValue; }

      string sSect   = sSection.ToUpper().Trim();
      string sKey1   = sKey.ToUpper().Trim();
      bool   bWrite  = bWriteKonfig;

      Dictionary<string, string> pSect = AddSection(sSect);
      string sOld = "";
      if (!pSect.ContainsKey(sKey1)) {
        pSect.Add(sKey1, sValue);
        // Setting sOld to the new value lets a newly added key pass the write check below.
        sOld = sValue;
      } else {
        sOld = pSect[sKey1];
        pSect[sKey1] = sValue;
        bWrite &= (sOld != sValue);
      }
      // An existing key whose old value was empty is updated only in memory, because this check
      // needs a non-empty old value.
      if (bWrite && ((sOld != "") && (sValue != ""))) {
        ConfigUtils.WriteConfig_Str(sSect, sKey1, sValue, FConfigFile);
        IsConfigFileNew();                    // Schreib-Zeitpunkt updaten, um Ini-Datei nicht neu zu laden...
      }
      return sValue;
    }

    public override CultureInfo GetGlobalCultureInfo() {
      CultureInfo ci = CultureInfo.CurrentCulture;
      string      si = GetValue(ConfigFile.C_ConfigSection_Global, ConfigFile.C_ConfigKey_Global_Language, ci.Name, bWriteDefault: true );
      return new CultureInfo(si);
    }

    public override bool SetGlobalCultureInfo(CultureInfo ci) {
      // SetValue returns the value it was given, so this comparison holds for any culture.
      return SetValue(ConfigFile.C_ConfigSection_Global, ConfigFile.C_ConfigKey_Global_Language, ci.Name, bWriteKonfig: true) == ci.Name;
    }

    public override CultureInfo GetUserCultureInfo() {
      string  sUser = System.Environment.UserName;
      // Reads a section named after the login name in this same file; the empty default means a
      // missing entry is neither cached nor written.
      string  si = GetValue(sUser, ConfigFile.C_ConfigKey_Global_Language, "", false);  // Ruft UpdateAfterChange auf, wenn sich die Ini-Datei geändert hat!
      if (si == "") {
        return GetGlobalCultureInfo();
      } else {
        return new CultureInfo(si);
      }
    }

    public override void SetUserCultureInfo(CultureInfo ci) {
      string  sUser = System.Environment.UserName;
      // A first entry for the user is written at once, because SetValue treats a new key as
      // changed.
      SetValue(sUser, ConfigFile.C_ConfigKey_Global_Language, ci.Name, true);
    }

  }
}
