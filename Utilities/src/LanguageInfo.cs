/*
 * Holds one language's id, display name and source file, together with its key-to-text dictionary
 * that LanguageUtils fills.
 */
using System.Collections.Generic;

namespace Utilities
{
    /// <summary>
    /// helper class used in <see cref="LanguageUtils"/>
    /// </summary>
    public class LanguageInfo
    {
        public string FLangId { get; set; }
        public string FLangName { get; set; }
        public string FLangFile { get; set; }

        public LanguageInfo(string sId, string sName, string sFile)
        {
            FLangId = sId;
            FLangName = sName;
            FLangFile = sFile;
        }

        /// <summary>
        /// Each instance starts with an empty dictionary; the setter replaces the whole dictionary,
        /// as LanguageUtils does for a caller-supplied one.
        /// </summary>
        private Dictionary<string, string> _dict = new Dictionary<string, string>();

        public Dictionary<string, string> FDictionary
        {
            get => _dict;
            set => _dict = value;
        }
    }
}
