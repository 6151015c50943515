/*
 * Builds a resource folder with Languages.xml and two language files. It then checks that
 * LanguageUtils loads the listed languages, picks the culture from LANGUAGE and looks texts up by
 * key, and that every LangConst key is lowercase.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Language texts (GetItem with a default and the indexer fall back to WPF: not called).
    /// </summary>
    public class LanguageTests : TestEnv
    {
        [Fact]
        public void LanguageUtils_LoadsTheLanguagesThatLanguagesXmlLists()
        {
            string sRes = NewDir("res");
            string sLang = Directory.CreateDirectory(Path.Combine(sRes, "lang")).FullName;
            File.WriteAllText(Path.Combine(sLang, "Languages.xml"),
                "<languages><language file=\"de.xml\"/><language file=\"en.xml\"/><language file=\"missing.xml\"/></languages>");
            File.WriteAllText(Path.Combine(sLang, "de.xml"),
                "<language name=\"Deutsch\" id=\"de-DE\"><s_caption_licence txt=\"Lizenz\"/><s_two txt=\"a\\r\\nb\"/><s_none/></language>");
            File.WriteAllText(Path.Combine(sLang, "en.xml"),
                "<language name=\"English\" id=\"en-US\"><s_caption_licence txt=\"License\"/></language>");
            MyConfigFile ini = new MyConfigFile(WriteIni("lang.ini", "[GLOBALSETTINGS]", "DIR_RES=" + sRes, "LANGUAGE=de-DE"));

            LanguageUtils lu = new LanguageUtils(ini);
            Assert.Equal("de-DE", lu.FCulture.Name);
            // Only the two files that exist are loaded, in the order Languages.xml lists them, and
            // missing.xml is skipped.
            Assert.Equal(new[] { "Deutsch", "English" }, lu.FLanguages.Select(li => li.FLangName));
            // The key is found although it is passed in upper case.
            Assert.Equal("Lizenz", lu.GetItem(LangConst.S_Caption_licence.ToUpper(), lu.FLanguages[0]));
            // The backslash sequences written into the txt attribute come back as a real CR LF.
            Assert.Equal("a\r\nb", lu.GetItem("s_two", lu.FLanguages[0]));
            // An element without txt gives an empty string.
            Assert.Equal("", lu.GetItem("s_none", lu.FLanguages[0]));
            Assert.Equal("License", lu.GetItem("s_caption_licence", lu.FLanguages[1]));
            // With no LANGFILEPATH, Languages.xml is found in the lang folder below DIR_RES.
            Assert.Equal(Path.Combine(sLang, "Languages.xml"), EcoSuiteFilesAndPaths.C_ConfigXml_Languages(ini));

            // LANGFILEPATH names the folder to search; without Languages.xml no language is loaded
            ini.SetValue("GLOBALSETTINGS", "LANGFILEPATH", NewDir("nolang"), false);
            Assert.Empty(new LanguageUtils(ini).FLanguages);
            // A configuration without DIR_RES loads no languages.
            Assert.Empty(new LanguageUtils(new MyConfigFile(NewFile("nores.ini"))).FLanguages);
        }

        [Fact]
        public void LangConstListsItsKeysAndKnowsGerman()
        {
            var pAll = LangConst.GetAllLangConst(new MyConfigFile(NewFile("const.ini")));
            Assert.Contains(LangConst.S_Licence_modulenotlicenced, pAll);
            Assert.All(pAll, s => Assert.Equal(s.ToLower(), s));
            Assert.True(LangConst.IsGermanLanguage(new CultureInfo("de-DE")));
            // de-DE counts as German but de-AT does not, so more than the language part is
            // compared.
            Assert.False(LangConst.IsGermanLanguage(new CultureInfo("de-AT")));
        }
    }
}
