/*
 * Wraps one profile-format file on disk and reads and writes its entries through the
 * profile-string calls in NativeMethods. The constructor keeps the path, creates an empty file
 * when none exists and stores its last write time. IsConfigFileNew compares the file against that
 * time so subclasses can tell when to reload. GetString also rebases relative values on the config
 * directory once a subclass sets FIsGlobalCFG.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Utilities {
  /// <summary>
  /// Basis-Klasse für den Zugriff auf Konfigurations-Dateien....
  /// </summary>
  public class ConfigFileBase {
    public const bool   C_WriteDebugError = false;
    public const string C_DebugFile = @"C:\tmp\log\ES-Metering_ConfigAccess.log";
    private const uint  C_MAX_BUFFER = 32767;  // Max 32.767

    /// <summary>
    /// Set by subclasses when the file is the global ini; it turns on relative-path rebasing in
    /// GetString.
    /// </summary>
    public bool FIsGlobalCFG { get; set; }
 
    public DateTime FDtConfigFile {
      get { return this._dtConfigFile; } 
      set { this._dtConfigFile = value; }
    }

    public string FConfigFile {
      get { return this._sConfigFile; }
      set { this._sConfigFile = value; }
    }

    private DateTime   _dtConfigFile = DateTime.MinValue;        // 10.03.14: letzter Änderungszeitpunkt der Konfigurationsdatei
    private string     _sConfigFile = "";

    public ConfigFileBase(string sFile) {
      this.FIsGlobalCFG = false;
      // An empty name binds no file, so GetString returns its default and the section readers
      // return empty lists.
      if (sFile != "") {
        _sConfigFile = sFile;
        if (!File.Exists(_sConfigFile)) {
          // Writes a UTF-16 file that holds only a blank line; a missing directory makes this
          // throw.
          using (StreamWriter sw = new StreamWriter(_sConfigFile, false, Encoding.Unicode, 1024)) {  // leere Datei anlegen!
            sw.WriteLine("");
          }
        }
      }

      IsConfigFileNew();
    }

    // Test ob ConfigFile verändert wurde => Konfig neu laden!!!!
    public bool IsConfigFileNew() {
      bool result = false;
      // The constructor's first call moves the stored time off MinValue; each true result moves it
      // forward again, so a second call returns false until the file is written again.
      if ((_sConfigFile != "") && File.Exists(_sConfigFile)) {
        DateTime dt = File.GetLastWriteTimeUtc(_sConfigFile);
        if (dt > this._dtConfigFile) {
          this._dtConfigFile = dt;
          result = true;
        }
      }
      return result;
    }

    // Erzeugt von FConfigFile eine Backup-Datei mit der Endung .bak
    public bool BackupConfigFile() {
      if (!File.Exists(this._sConfigFile)) {
        return false;
      }
      // Example: cfg\A.CFG becomes the full path of cfg\A.CFG.bak. An existing backup is
      // overwritten, and copy errors are not caught.
      string sBackupFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(this._sConfigFile)), Path.GetFileName(this._sConfigFile)) + ".bak";
      sBackupFile = Path.GetFullPath(sBackupFile);

      File.Copy(this._sConfigFile, sBackupFile, overwrite: true);
      return File.Exists(sBackupFile);
    } // BackupConfigFile
    
    // Alle verfügbaren Sections einer Ini-Datei lesen: Local USer INI-Datei......
    public List<string> GetSectionNames() {
      List<string> pNames = new List<string>();
      if (!File.Exists(this._sConfigFile)) {
        return pNames;
      }
      IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)C_MAX_BUFFER);
      try {
        uint bytesReturned = NativeMethods.GetPrivateProfileSectionNames(pReturnedString, C_MAX_BUFFER, this._sConfigFile);
        if (bytesReturned == 0) {
          return pNames;
        }
        string local = Marshal.PtrToStringAnsi(pReturnedString, (int)bytesReturned);
        // Drops the last character, splits at NUL and skips empty pieces; e.g. a count of 4 over
        // A\0B\0 gives A and B.
        string[] tmp = local.Substring(0, local.Length - 1).Split('\0');
        foreach (string entry in tmp) {
          if (entry != String.Empty) {
            pNames.Add(entry);
          }
        }
      } finally {
        Marshal.FreeCoTaskMem(pReturnedString);  //Release the memory
      }
      return pNames;
    } // GetSectionNames

    public List<string> GetSection(string sSection) {
      List<string> pKeys = new List<string>();
      if (!File.Exists(this._sConfigFile)) {
        return pKeys;
      }
      // Allocates twice the character count in bytes, which is room for 32767 two-byte characters.
      IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)(C_MAX_BUFFER * 2));  //Allocate memory
      try {
        uint bytesReturned = NativeMethods.GetPrivateProfileSection(sSection, pReturnedString, C_MAX_BUFFER, this._sConfigFile);
        // A count of the size minus two is treated like zero and yields an empty list; each entry
        // kept is a whole key=value line.
        if ((bytesReturned == C_MAX_BUFFER - 2) || (bytesReturned == 0)) {
          return pKeys;
        }
        string local = Marshal.PtrToStringAuto(pReturnedString, (int)bytesReturned - 1);
        string[] tmp = local.Split('\0');
        foreach (string entry in tmp) {
          if (entry != String.Empty) {
            pKeys.Add(entry);
          }
        }
      } finally {
        Marshal.FreeCoTaskMem(pReturnedString);  //Release the memory
      }
      return pKeys;
    } // GetSection

    // Methodenlink im StackTrace zusammensetzen...
    internal static string GetMethodFromStackTrace(StackTrace st) {
      string sLink = "";
      int iMax = st.FrameCount;
      // Frames from index min(FrameCount, 7) - 1 down to 2 are listed outermost first, skipping
      // the two innermost; e.g. 4 frames give frames 3 and 2, and two or fewer give an empty
      // string.
      if (iMax > 6) {
        iMax = 7;
      }
      for (int i = iMax - 1; i > 1; i--) {
        sLink += String.Format("{0}, {1} => ", st.GetFrame(i).GetMethod().ReflectedType.FullName, st.GetFrame(i).GetMethod().Name);
      }
      return sLink;
    } // GetMethodFromStackTrace


  public string GetString(string sSection, string sKey, string sDefault) {
      if (!File.Exists(this._sConfigFile)) {
        return sDefault;
      }
      StringBuilder szValue = new StringBuilder((int)C_MAX_BUFFER);   // 32.767 => API - Limit
      // A missing key returns sDefault, so the default also goes through the rebasing below.
      NativeMethods.GetPrivateProfileString(sSection, sKey, sDefault, szValue, szValue.Capacity, _sConfigFile);
      string result = szValue.ToString();
      if ((this.FIsGlobalCFG) && (result.StartsWith("."))) {    // Pfade relativ zur aktuellen Exe verwenden!
        // Combining with a space and then trimming leaves the directory with a trailing separator;
        // .\data is tried under the config directory first, then resolved against the working
        // directory.
        string sLocalPath = Path.Combine(Path.GetDirectoryName(FConfigFile), " ").Trim();
        string sTest = sLocalPath + result;
        if (Directory.Exists(sTest)) { return sTest; }
        else if (File.Exists(sTest)) { return sTest; }
        else { return Path.GetFullPath(result); }
      }
      return result;
    }

    public bool WriteString(string sSection, string sKey, string sValue) {
      // Empty values are refused, so this cannot clear an entry; an exception from the native call
      // becomes false.
      if ((sSection == "") || (sKey == "") || (sValue == "")) {
        return false;
      }
      try {
         return NativeMethods.WritePrivateProfileString(sSection, sKey, sValue, _sConfigFile);
      } catch {
        return false;
      }
    } // WriteString
  } // class ConfigFileBase
} // namespace
