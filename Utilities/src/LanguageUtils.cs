/*
 * Loads translated UI strings from XML language files and looks them up by key for a chosen
 * culture. The constructor either reads a master languages file, whose child elements each name a
 * language file in the same folder, or wraps one caller-supplied dictionary. Each language becomes
 * a LanguageInfo in FLanguages. _li caches the language in use, and both the FCulture setter and
 * the string GetItem reselect it by exact culture name. Lookups fall back from the language
 * dictionary to a WPF application resource and then to a default text, and load errors are logged
 * through FCbLogging rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;

namespace Utilities
{
    public class LanguageUtils
    {
        private LanguageInfo _li;
        private MyConfigFile _pConfigIni;
        private List<LanguageInfo> _pLanguages;
        private CultureInfo _culture = CultureInfo.CurrentCulture;
        private CB_Logging _cbLogging = new CB_Logging();

        public CultureInfo FCulture
        {
            get => _culture;
            set
            {
                // The match is on the exact culture name, so "de-DE" does not pick a language
                // whose id is "de". With no match _li stays null, and lookups go straight to the
                // resource fallback.
                _culture = value;
                _li = null;
                foreach (LanguageInfo li in FLanguages)
                {
                    if (li.FLangId == _culture.Name)
                    {
                        _li = li;
                        break;
                    }
                }
            }
        }

        public CB_Logging FCbLogging
        {
            get => _cbLogging;
            set => _cbLogging = value;
        }

        public MyConfigFile FConfigIni
        {
            get
            {
                if (_pConfigIni == null)
                {
                    _pConfigIni = new MyConfigFile();
                }
                return _pConfigIni;
            }
            set
            {
                // A null value is ignored, and the getter then creates a default MyConfigFile, so
                // the property is never null.
                if (value != null)
                {
                    _pConfigIni = value;
                }
            }
        }

        /// <summary>
        /// With a null config the culture comes from a new ConfigFile, while the stored config
        /// falls back to a default MyConfigFile through the property.
        /// </summary>
        public LanguageUtils(MyConfigFile pConfigIni)
            : this(pConfigIni, pConfigIni != null ? pConfigIni.GetGlobalCultureInfo() : new ConfigFile().GetGlobalCultureInfo())
        { }

        public LanguageUtils(MyConfigFile pConfigIni, CultureInfo culture, Dictionary<string, string> dict = null)
        {
            FConfigIni = pConfigIni;
            if (culture != null)
            {
                _culture = culture;
            }

            // Only one source is used. A supplied dict skips the XML files and becomes the single
            // language, with culture.Name as both its id and its name and no file.
            if (dict == null)
            {
                LoadDictionary();
            }
            else
            {
                LanguageInfo li = new LanguageInfo(culture.Name, culture.Name, "");
                FLanguages.Add(li);
                li.FDictionary = dict;
            }
        }

        public LanguageUtils(MyConfigFile pConfigIni, CultureInfo culture, EventHandler<EvtArg_CB_Logging> eLogging, Dictionary<string, string> dict = null) : this(pConfigIni, culture, dict)
        {
            // The handler is attached after the chained constructor has run, so errors logged
            // while the files were loading do not reach it.
            FCbLogging.FEventHandler += eLogging;
        }

        public List<LanguageInfo> FLanguages
        {
            get
            {
                if (_pLanguages == null)
                {
                    _pLanguages = new List<LanguageInfo>();
                }
                return _pLanguages;
            }
        }

        private bool LoadDictionary()
        {
            try
            {
                // The master file path comes from the config. A missing file returns false without
                // logging, and FLanguages stays empty.
                string sDictFile = EcoSuiteFilesAndPaths.C_ConfigXml_Languages(FConfigIni);
                if (!File.Exists(sDictFile))
                {
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(sDictFile);
                XmlElement docElement = doc.DocumentElement;
                if (docElement != null && docElement.HasChildNodes)
                {
                    foreach (var obj in docElement.ChildNodes)
                    {
                        if (obj is XmlNode node)
                        {
                            // A child without a "file" attribute (or a comment) gives "", and is
                            // skipped below.
                            string sf = node.Attributes?["file"]?.Value ?? "";
                            if (sf != "")
                            {
                                // File names are relative to the master file's folder. For
                                // example, a master file in C:\Cfg\ with file="de.xml" loads
                                // C:\Cfg\de.xml, and an entry whose file does not exist is skipped
                                // silently.
                                sf = DirUtils.IncludeTrailingBackslash(Path.GetDirectoryName(sDictFile)) + sf;
                            }
                            if (File.Exists(sf))
                            {
                                LoadLanguageFile(sf);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtils.WriteError(FCbLogging, ex.ToString(), MethodBase.GetCurrentMethod());
                return false;
            }
        }

        private bool LoadLanguageFile(string sFile)
        {
            try
            {
                if (!File.Exists(sFile))
                {
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(sFile);
                if (doc.DocumentElement is XmlElement docElement)
                {
                    // A root element without a name or id attribute throws here; the catch logs it
                    // with the file name, and the language is not added.
                    string sLangName = docElement.Attributes["name"].Value;
                    string sLangId = docElement.Attributes["id"].Value;
                    if (sLangName != "" && sLangId != "")
                    {
                        LanguageInfo li = new LanguageInfo(sLangId, sLangName, sFile);
                        // The language is added before its items, so a language whose entries
                        // partly fail to load still appears with the items that succeeded.
                        FLanguages.Add(li);

                        foreach (var o in docElement.ChildNodes)
                        {
                            LoadDictItem(sLangId, o as XmlNode, li);
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtils.WriteError(FCbLogging, sFile + ": " + ex.ToString(), MethodBase.GetCurrentMethod());
            }

            return false;
        }

        private bool LoadDictItem(string sLangId, XmlNode node, LanguageInfo li)
        {
            try
            {
                if (node == null)
                {
                    return false;
                }
                string sName = node.Name;
                // The element name is the key. A child without a txt attribute, including comment
                // or text nodes that have no attributes, throws and is logged.
                string sTxt = node.Attributes["txt"].Value;

                if (sName != "" && sTxt != "")
                {
                    sTxt = sTxt.Replace(@"\r\n", "\r\n"); // replace the carriage return line feed escape strings in the language files
                    // Dictionary.Add throws on a repeated element name, so the first occurrence
                    // wins and the duplicate is logged.
                    li.FDictionary.Add(sName, sTxt);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogUtils.WriteError(FCbLogging, ex.ToString(), MethodBase.GetCurrentMethod());
            }

            return false;
        }

        /// <summary>
        /// retrieve a visibly displayable item from the dictionary
        /// </summary>
        /// <param name="sName">string key for looking up a stored string</param>
        /// <param name="li">LanguageInfo instance</param>
        /// <returns></returns>
        public string GetItem(string sName, LanguageInfo li)
        {
            try
            {
                // The key match ignores case by lowercasing both sides and scans every entry; the
                // first matching value is returned. A miss gives "", which is also the result for
                // a null key or language, since those end in the catch.
                string sRet = li.FDictionary.Where(p => p.Key.ToLower() == sName.ToLower()).Select(p => p.Value).FirstOrDefault();
                if (sRet != null)
                {
                    return sRet;
                }
            }
            catch (Exception ex)
            {
                if (ex is KeyNotFoundException)
                {
                    LogUtils.WriteError(FCbLogging, string.Format("Language item '{0}' in culture {1} not found!", sName, li.FLangId), MethodBase.GetCurrentMethod());
                }
            }

            return "";
        }

        /// <summary>
        /// retrieve a visibly displayable item from the dictionary
        /// </summary>
        /// <param name="sName">string key for looking up a stored string</param>
        /// <param name="sDefaultTxt">text returned if the item is not found</param>
        /// <param name="sCulture">Culture Code, eg. "en" or "de"</param>
        /// <returns></returns>
        public string GetItem(string sName, string sDefaultTxt = "", string sCulture = "")
        {
            // The language is searched again while none is chosen, or when sCulture names another
            // one; a culture with no loaded language leaves _li null.
            if ((_li == null) || ((sCulture != "") && (_li.FLangId != sCulture)))
            {
                // The language chosen here stays selected. After GetItem("Ok", "", "en") picks en,
                // a later GetItem("Ok") keeps using en rather than returning to _culture, until
                // FCulture is set again.
                _li = null;
                string sc = _culture.Name;
                if (sCulture != "")
                {
                    sc = sCulture;
                }
                foreach (LanguageInfo li2 in FLanguages)
                {
                    if (li2.FLangId == sc)
                    {
                        _li = li2;
                        break;
                    }
                }
            }
            string sRet = "";
            if (_li != null)
            {
                sRet = GetItem(sName, _li);
            }

            if (sRet != "")
            {
                return sRet;
            }
            try
            {
                // FindResource throws when the key is missing, and the empty catch turns that into
                // the default. A resource that is not a string is also ignored.
                object obj = Application.Current?.FindResource(sName);
                if (obj is string s)
                {
                    return s;
                }
            }
            catch
            {
            }
            return sDefaultTxt;
        }

        /// <summary>
        /// retrieve a visibly displayable item from the dictionary
        /// </summary>
        /// <param name="sName">string key for looking up a stored string</param>
        /// <returns></returns>
        public string this[string sName]
        {
            get
            {
                // Uses the current language with an empty default, so an unknown key yields "".
                return GetItem(sName);
            }
        }
    }
}
