/*
 * Reads and writes typed settings (bool, int, string, whole sections) in INI-style files through
 * the ConfigFile class, and optionally through a cached MyConfigFile object. The overloads without
 * a MyConfigFile open a fresh ConfigFile for each call, so nothing is shared between calls. The
 * overloads that take pIni look in the object first, fall back to the file, and then copy what
 * they found back into the object. Typed getters all go through a string getter and convert its
 * result. Booleans are stored as "1" or "0", and integers as decimal text.
 */
using System;
using System.IO;


namespace Utilities
{
    public static class ConfigUtils   //keine GUI-Abhängigkeiten
    {
        /// <summary>
        /// Only the exact text "1" counts as true here. Any other stored value, such as "yes",
        /// returns false. This is stricter than ReadConfig_Bool, where anything except "0" counts
        /// as true.
        /// </summary>
        public static bool Get_Bool(string sSection, string sKey, bool bDefaultValue, bool bDoWriteDefault = true, string sConfigFile = "")
        {
            if (Get_String(sSection, sKey, (bDefaultValue ? "1" : "0"), bDoWriteDefault, sConfigFile) == "1")
            {
                return true;
            } else
            {
                return false;
            }
        }

        public static int Get_Int(string sSection, string sKey, int iDefaultValue, bool bDoWriteDefault = true, string sConfigFile = "")
        {
            int i;

            // A stored value that does not parse, for example "abc", returns iDefaultValue. The
            // file keeps "abc", because Get_String only writes the default when the stored value
            // is empty.
            if (!int.TryParse(Get_String(sSection, sKey, iDefaultValue.ToString(), bDoWriteDefault, sConfigFile), out i))
            {
                return iDefaultValue;
            } else
            {
                return i;
            }
        }

        public static string Get_String(string sSection, string sKey, string sDefaultValue, bool bDoWriteDefault = true, string sConfigFile = "")
        {
            // The read uses "" as its own fallback, so a missing key and a key with an empty value
            // both take the default branch below.
            string sWert = ReadConfig_Str(sSection, sKey, "", sConfigFile);
            if (sWert == "")
            {
                if (bDoWriteDefault)
                {
                    // WriteConfig_Str refuses empty strings, so an empty sDefaultValue is returned
                    // but never written.
                    WriteConfig_Str(sSection, sKey, sDefaultValue, sConfigFile);
                }

                return sDefaultValue;
            } else 
            {
                return sWert;
            }
        }

        public static string ReadConfig_Str(string sSection, string sKey, string sDefaultValue, string sConfigFile = "")
        {
            ConfigFile cfg = new ConfigFile(sConfigFile);

            return cfg.GetString(sSection, sKey, sDefaultValue);
        }

        public static bool WriteConfig_Str(string sSection, string sKey, string sValue, string sConfigFile = "")
        {
            // Empty section, key or value is rejected before a file is opened. null is not equal
            // to "", so the delete helpers below get past this check.
            if (sSection == "" || sKey == "" || sValue == "")
            {
                return false;
            }

            ConfigFile cfg = new ConfigFile(sConfigFile);

            return cfg.WriteString(sSection, sKey, sValue);
        }

        public static int ReadConfig_Int(string sSection, string sKey, int iDefaultValue, string sConfigFile = "")
        {
            int i = iDefaultValue;

            // The default is passed as text, so a missing key comes back as the default's digits
            // and parses to the same number.
            if (int.TryParse(ReadConfig_Str(sSection, sKey, "" + iDefaultValue, sConfigFile), out i))
            {
                return i;
            }

            return iDefaultValue;
        }

        public static bool WriteConfig_Int(string sSection, string sKey, int iValue, string sConfigFile = "")
        {
            return WriteConfig_Str(sSection, sKey, "" + iValue, sConfigFile);
        }

        public static bool ReadConfig_Bool(string sSection, string sKey, bool bDefaultValue, string sConfigFile = "")
        {
            string sDefaultValue = "0";

            if (bDefaultValue)
            {
                sDefaultValue = "1";
            }

            // Only the exact text "0" yields false, so a stored value like "no" reads as true.
            if (ReadConfig_Str(sSection, sKey, sDefaultValue, sConfigFile) == "0")
            {
                return false;
            }

            return true;    // Alles außer '0' wird als true interpretiert!
        }

        public static bool WriteConfig_Bool(string sSection, string sKey, bool bValue, string sConfigFile = "")
        {
            string sValue = "0";

            if (bValue)
            {
                sValue = "1";
            }
            return WriteConfig_Str(sSection, sKey, sValue, sConfigFile);
        }

        public static System.Collections.Generic.List<string> ReadConfig_Section(string sSection, MyConfigFile pIni, string sConfigFile)
        {
            // A non-null pIni decides the file, and sConfigFile is then ignored.
            string iniFile = pIni != null ? pIni.FConfigFile : sConfigFile;

            ConfigFile cfg = new ConfigFile(iniFile);
            return cfg.GetSection(sSection);
        }

        public static System.Collections.Generic.List<string> ReadConfig_SectionKeys(string sSection, MyConfigFile pIni, string sConfigFile)
        {
            System.Collections.Generic.List<string> Liste = ReadConfig_Section(sSection, pIni, sConfigFile);
            System.Collections.Generic.List<string> Liste2 = new System.Collections.Generic.List<string>();

            if (Liste != null && Liste.Count > 0)
            {
                foreach (string sZeile in Liste)
                {
                    // Only lines with a key before the first '=' are kept. For "Name=Wert" this
                    // gives "Name". A line "=x" (i is 0) and a line with no '=' are both skipped.
                    int i = sZeile.IndexOf('=');

                    if (i > 0)
                    {
                        Liste2.Add(sZeile.Substring(0, i));
                    }
                }
            }
            return Liste2;
        }

        public static System.Collections.Generic.List<string> ReadConfig_SectionValues(string sSection, MyConfigFile pIni, string sConfigFile ="")
        {
            System.Collections.Generic.List<string> Liste = ReadConfig_Section(sSection, pIni, sConfigFile);
            System.Collections.Generic.List<string> Liste2 = new System.Collections.Generic.List<string>();

            if (Liste != null && Liste.Count > 0)
            {
                foreach (string sZeile in Liste)
                {
                    int i = sZeile.IndexOf('=');

                    // Unlike the key list, a leading '=' is accepted here. "=x" yields "x".
                    // Everything after the first '=' is kept, so "a=b=c" yields "b=c".
                    if (i > -1)
                    {
                        Liste2.Add(sZeile.Remove(0, i+1));
                    }
                }
            }
            return Liste2;
        }

        public static bool DeleteConfig_Key(string sSection, string sKey, string sConfigFile = "")
        {
            // The value is passed as null, which passes the empty-string check in WriteConfig_Str
            // and goes on to ConfigFile.WriteString.
            return WriteConfig_Str(sSection, sKey, null, sConfigFile);
        }

        public static bool DeleteConfig_Section(string sSection, string sConfigFile = "")
        {
            return WriteConfig_Str(sSection, null, null, sConfigFile);
        }

        public static string GetGlobalINIFileName(out string sPath, out string sFilename)
        {

            // An empty file name lets ConfigFile pick its own default file, whose full path is
            // read back from FConfigFile.
            ConfigFile cfg = new ConfigFile("");
            sPath = Path.GetDirectoryName(cfg.FConfigFile);
            // Combining with a blank and then trimming adds a trailing directory separator. For
            // example, "C:\cfg" becomes "C:\cfg\ " and then "C:\cfg\".
            sPath = Path.Combine(sPath, " ").Trim();
            sFilename = Path.GetFileName(cfg.FConfigFile);

            return cfg.FConfigFile;
        }

        public static string GetLocalUserIniFile()
        {
            string s;
            string sCmdLine;
            string sFile;
            // The file is named after the executable and lives in a MIROZO folder under My
            // Documents, created on demand.
            sCmdLine = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);

            // As a side effect the folder is created if it is missing. For an executable
            // "Tool.exe" the result is "<Documents>\MIROZO\Tool.ini".
            s = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            s = Path.Combine(s, "MIROZO");

            if (!Directory.Exists(s))
            {
                Directory.CreateDirectory(s);
            }

            sFile = Path.Combine(s, sCmdLine + ".ini");

            return sFile;
        }

        public static string ReadConfig_Str(MyConfigFile pIni, string sSection, string sKey, string sDefaultValue, bool bDoWriteDefault)
        {
            // With no object there is nothing to look up, so the default comes back and nothing is
            // written.
            if (pIni == null)
            { return sDefaultValue; }
            return pIni.GetValue(sSection, sKey, sDefaultValue, bDoWriteDefault);    //ini-Obj wird in GetValue eingetragen
        }

        public static bool WriteConfig_Str(MyConfigFile pIni, string sSection, string sKey, string sValue)
        {
            if (sSection == "" || sKey == "" || sValue == "")
            {
                return false;
            }

            // Success means SetValue handed back the very string that was set. With a null pIni,
            // SetValue is not called.
            return pIni?.SetValue(sSection, sKey, sValue, true) == sValue;
        }

        public static bool Get_Bool(string sSection, string sKey, bool bDefaultValue, bool bDoWriteDefault, MyConfigFile pIni, string sConfigFile)
        {
            string sWert = Get_String(sSection, sKey, bDefaultValue ? "1" : "0", bDoWriteDefault, pIni, sConfigFile);

            // An empty result falls back to the default. Otherwise any text except "0" is true,
            // which matches ReadConfig_Bool rather than the stricter 5-argument Get_Bool.
            return String.IsNullOrEmpty(sWert) ? bDefaultValue : sWert != "0";
        }

        public static int Get_Int(string sSection, string sKey, int iDefaultValue, bool bDoWriteDefault, MyConfigFile pIni, string sConfigFile)
        {
            string sWert = Get_String(sSection, sKey, iDefaultValue.ToString(), bDoWriteDefault, pIni, sConfigFile);

            return String.IsNullOrEmpty(sWert) ? iDefaultValue : (int.TryParse(sWert, out var i) ? i : iDefaultValue);
        }

        public static string Get_String(string sSection, string sKey, string sDefaultValue, bool bDoWriteDefault, MyConfigFile pIni, string sConfigFile)
        {
            bool bDoUpdateIni = true;                //Standardwert, entfällt bei Nicht-Vorhandensein eines INI-Objektes bzw. in Teil 1
            string sValue = "";

            if (pIni != null)
            {
                // The object is asked with write-back off, so an object miss does not change it
                // before the file has been read.
                sValue = ReadConfig_Str(pIni, sSection, sKey, "", false);
            }

            if (string.IsNullOrEmpty(sValue))              //Teil 1 - erst einlesen aus INI-Datei, das ist ok
            {
                sValue = ReadConfig_Str(sSection, sKey, "", sConfigFile);                 //lese aus Datei ein

                if (!string.IsNullOrEmpty(sValue))
                {
                    // A value found in the file but not in the object is logged as an error entry;
                    // pIni is passed along to the logger.
                    LogUtils.WriteError(null, String.Format("Get_String: in INI-Objekt leer, Section: {0}, Key: {1}, Value: {2}", sSection, sKey, sValue), null, pIni);
                }
                else
                {
                    if (string.IsNullOrEmpty(sDefaultValue))
                    {
                        // Nothing found and no usable default: return at once, so the object is
                        // not filled and nothing is written.
                        return sDefaultValue;
                    }
                }
            }
            else
            {
                bDoUpdateIni = false;               //bereits im INI-Objekt vorhanden, nichts ausführen in Teil 3
            }

            if (string.IsNullOrEmpty(sValue))              //Teil 2 - INI-Datei Teil 1 nicht vorhanden
            {
                sValue = sDefaultValue;
                if (bDoWriteDefault)
                {
                    // This overload sends the write to pIni when one is given and to the file only
                    // when pIni is null. So with an object, the default lands in the object and
                    // not on disk here.
                    WriteConfig_Str(sSection, sKey, sValue, pIni, sConfigFile);
                }
            }

            if (bDoUpdateIni && pIni != null)                //Teil 3 - INI-Objekt CfgIni updaten mit gelesenem Wert, entfällt falls aus Ini-Objekt gelesen (aus 1) 
            {
                // Copies the value from the file, or the default, into the object without
                // write-back, so later calls hit the object first. Example: the object is empty
                // and the file has "5", so "5" is logged, stored in the object and returned.
                pIni.SetValue(sSection, sKey, sValue, false);
            }

            return sValue;
        }

        public static string ReadConfig_Str(string sSection, string sKey, string sDefaultValue, MyConfigFile pIni, string sConfigFile)
        {
            bool bDoUpdateIni = true;                //Standardwert, entfällt bei Nicht-Vorhandensein eines INI-Objektes bzw. in Teil 1
            string sValue = "";

            if (pIni != null)                            //Prüfen auf INI-Obj nur am Anfang, da in den Get X keines mehr übergeben wird 
            {
                sValue = ReadConfig_Str(pIni, sSection, sKey, "", false);
            }

            if (string.IsNullOrEmpty(sValue))              //Teil 1 - erst einlesen aus INI-Datei, das ist ok
            {
                sValue = ReadConfig_Str(sSection, sKey, "", sConfigFile);                 //lese aus Datei ein

                if (!string.IsNullOrEmpty(sValue))
                {
                    LogUtils.WriteError(null, String.Format("ReadConfig_Str: in INI-Objekt leer, Section: {0}, Key: {1}, Value: {2}", sSection, sKey, sValue), null, pIni);
                }
                else
                {
                    if (string.IsNullOrEmpty(sDefaultValue))
                    {
                        // ReadConfig_Int and ReadConfig_Bool below pass "" as the default.
                        // Therefore a key missing from both the object and the file returns here,
                        // and the object is not filled with their typed default.
                        return sDefaultValue;
                    }
                }
            }
            else
            {
                bDoUpdateIni = false;               //bereits im INI-Objekt vorhanden, nichts ausführen in Teil 3
            }

            if (string.IsNullOrEmpty(sValue))              //Teil 2 - nicht vorhanden
            {
                // Unlike Get_String, this path never writes the default to the object or the file,
                // except through the object update below.
                sValue = sDefaultValue;
            }

            if (bDoUpdateIni && pIni != null)                //Teil 3 - INI-Objekt CfgIni updaten mit gelesenem Wert, entfällt falls aus Ini-Objekt gelesen (aus 1) 
            {
                pIni.SetValue(sSection, sKey, sValue, false);
            }

            return sValue;
        }

        public static bool WriteConfig_Str(string sSection, string sKey, string sValue, MyConfigFile pIni, string sConfigFile)
        {
            if (pIni != null)
            {
                // When an object is given, only the object is written and sConfigFile is not
                // touched.
                return WriteConfig_Str(pIni, sSection, sKey, sValue);
            }
            else
            {
                return WriteConfig_Str(sSection, sKey, sValue, sConfigFile);
            }
        }

        public static int ReadConfig_Int(string sSection, string sKey, int iDefaultValue, MyConfigFile pIni, string sConfigFile)
        {
            string sWert = ReadConfig_Str(sSection, sKey, "", pIni, sConfigFile);

            // Empty (missing everywhere) or non-numeric text both give iDefaultValue.
            return String.IsNullOrEmpty(sWert) ? iDefaultValue : (int.TryParse(sWert, out var i) ? i : iDefaultValue);
        }

        public static bool WriteConfig_Int(string sSection, string sKey, int iValue, MyConfigFile pIni, string sConfigFile)
        {
            if (pIni != null)
            {
                // The integer is stored as its decimal text, so 0 is written as "0" and passes the
                // empty-value check.
                return WriteConfig_Str(pIni, sSection, sKey, "" + iValue);
            }
            else
            {
                return WriteConfig_Int(sSection, sKey, iValue, sConfigFile);
            }
        }

        public static bool ReadConfig_Bool(string sSection, string sKey, bool bDefaultValue, MyConfigFile pIni, string sConfigFile)
        {
            string sWert = ReadConfig_Str(sSection, sKey, "", pIni, sConfigFile);

            // Missing gives the default. Otherwise only the exact text "0" is false.
            return String.IsNullOrEmpty(sWert) ? bDefaultValue : sWert != "0";
        }

        public static bool WriteConfig_Bool(string sSection, string sKey, bool bValue, MyConfigFile pIni, string sConfigFile)
        {
            if (pIni != null)
            {
                // The object path stores "1" or "0", the same encoding the file path uses in
                // WriteConfig_Bool.
                return WriteConfig_Str(pIni, sSection, sKey, bValue ? "1" : "0");
            }
            else
            {
                return WriteConfig_Bool(sSection, sKey, bValue, sConfigFile);
            }
        }

    }
}
