/*
 * Exercises the configuration layer in a scratch folder: ConfigUtils and ConfigFile working on INI
 * files directly, MyConfigFile caching values and writing them through, a CFG file that redirects
 * to the real INI, and the global and per-user culture settings. Each test builds its files with
 * NewFile, NewDir and WriteIni. It then checks values through the API under test and also by
 * reading the file anew, so a value that only reached a cache is told apart from one on disk.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// INI configuration, cached configuration, culture settings.
    /// </summary>
    public class ConfigTests : TestEnv
    {
        [Fact]
        public void ConfigUtils_WritesReadsListsAndDeletesThroughTheProfileFunctions()
        {
            string sFile = NewFile("u1.ini");
            Assert.True(ConfigUtils.WriteConfig_Str("Sec", "Key", "Wert ä", sFile));
            Assert.True(ConfigUtils.WriteConfig_Int("Sec", "Count", 42, sFile));
            Assert.True(ConfigUtils.WriteConfig_Bool("Other", "Flag", true, sFile));

            // Lookups ignore case in both section and key, and the non-ASCII ä survives the write
            // and the read.
            Assert.Equal("Wert ä", ConfigUtils.ReadConfig_Str("SEC", "key", "", sFile));
            Assert.Equal(42, ConfigUtils.ReadConfig_Int("Sec", "Count", 0, sFile));
            Assert.True(ConfigUtils.ReadConfig_Bool("Other", "Flag", false, sFile));
            // Keys and values come back in the order they were written.
            Assert.Equal(new[] { "Key", "Count" }, ConfigUtils.ReadConfig_SectionKeys("Sec", null, sFile));
            Assert.Equal(new[] { "Wert ä", "42" }, ConfigUtils.ReadConfig_SectionValues("Sec", null, sFile));
            ConfigFile cfg = new ConfigFile(sFile);
            Assert.Equal(new[] { "Sec", "Other" }, cfg.GetSectionNames());

            Assert.True(ConfigUtils.DeleteConfig_Key("Sec", "Key", sFile));
            Assert.Equal("gone", ConfigUtils.ReadConfig_Str("Sec", "Key", "gone", sFile));
            // The ConfigFile made before the deletion already sees it, so it does not answer from
            // what it read at construction.
            Assert.Equal(new[] { "Count=42" }, cfg.GetSection("Sec"));
            Assert.True(ConfigUtils.DeleteConfig_Section("Other", sFile));
            Assert.Equal(new[] { "Sec" }, cfg.GetSectionNames());
            // ConfigFileBase creates the file as UTF-16 and it stays so
            Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(sFile).Take(2));
        }

        [Fact]
        public void Get_WritesTheDefaultOnlyWhenAskedAndReadsOnlyOneAsTrue()
        {
            string sFile = WriteIni("get.ini", "[S]", "Text=true", "Num=x1");
            // With the write flag set, a missing key gets the default stored, as the next read
            // shows; without the flag the default is only returned.
            Assert.Equal("d", ConfigUtils.Get_String("S", "New", "d", true, sFile));
            Assert.Equal("d", ConfigUtils.ReadConfig_Str("S", "New", "", sFile));
            Assert.Equal("e", ConfigUtils.Get_String("S", "NotWritten", "e", false, sFile));
            Assert.Equal("", ConfigUtils.ReadConfig_Str("S", "NotWritten", "", sFile));
            // Get_Bool takes the text true as false while ReadConfig_Bool takes it as true;
            // Get_Int falls back to 5 on x1 and, although asked to write, leaves the existing x1
            // in place.
            Assert.False(ConfigUtils.Get_Bool("S", "Text", true, false, sFile));
            Assert.True(ConfigUtils.ReadConfig_Bool("S", "Text", false, sFile));
            Assert.Equal(5, ConfigUtils.Get_Int("S", "Num", 5, true, sFile));
            Assert.Equal("x1", ConfigUtils.ReadConfig_Str("S", "Num", "", sFile));
        }

        [Fact]
        public void MissingKeysSectionsAndEmptyArguments()
        {
            string sFile = WriteIni("plain.ini", "[Sec]", "Key = \"quoted value\" ");
            ConfigFile cfg = new ConfigFile(sFile);
            // The surrounding spaces and the double quotes are stripped from the value.
            Assert.Equal("quoted value", cfg.GetString("sec", "KEY", "x"));
            Assert.Equal("dflt", cfg.GetString("Sec", "Missing", "dflt"));
            Assert.Equal("dflt", cfg.GetString("NoSection", "Key", "dflt"));
            Assert.Empty(cfg.GetSection("NoSection"));
            // An empty section, value or key makes the write fail and return false.
            Assert.False(cfg.WriteString("", "Key", "v"));
            Assert.False(cfg.WriteString("Sec", "Key", ""));
            Assert.False(ConfigUtils.WriteConfig_Str("Sec", "", "v", sFile));
            // a file that does not start with the UTF-16 mark is written back as it was
            Assert.True(cfg.WriteString("Sec", "Second", "2"));
            // The new key is appended after the last line of its section as Second=2 with CRLF,
            // and the existing line keeps its spaces and quotes.
            Assert.Equal("[Sec]\r\nKey = \"quoted value\" \r\nSecond=2\r\n", File.ReadAllText(sFile));
            // GetSection trims the spaces around key and value but keeps the quotes that GetString
            // removes.
            Assert.Equal(new[] { "Key=\"quoted value\"", "Second=2" }, cfg.GetSection("Sec"));

            string sEmpty = NewFile("empty.ini");
            // An empty file has no sections, and reading it does not delete it.
            Assert.Empty(new ConfigFile(sEmpty).GetSectionNames());
            Assert.True(File.Exists(sEmpty));
        }

        [Fact]
        public void GlobalCfgPointsAtTheIniAndResolvesRelativePaths()
        {
            string sDir = NewDir("global");
            Directory.CreateDirectory(Path.Combine(sDir, "data"));
            string sIni = Path.Combine(sDir, "MIROZOConfig.INI");
            File.WriteAllLines(sIni, new[] { "[GLOBALSETTINGS]", @"DIR_DATA=.\data" });
            string sCfg = Path.Combine(sDir, "MIROZOConfig.CFG");
            File.WriteAllLines(sCfg, new[] { "[GLOBALCFG]", "CFG=" + sIni });

            ConfigFile cfg = new ConfigFile(sCfg);
            Assert.True(cfg.FIsGlobalCFG);
            // The [GLOBALCFG] entry CFG= redirects the object to the INI, so FConfigFile names the
            // INI rather than the CFG that was opened.
            Assert.Equal(sIni, cfg.FConfigFile);
            Assert.Equal(Path.Combine(sDir, "data"), Path.GetFullPath(cfg.GetString("GLOBALSETTINGS", "DIR_DATA", "")));

            Assert.True(cfg.BackupConfigFile());
            // The backup is the redirected INI with .bak appended.
            Assert.True(File.Exists(sIni + ".bak"));
            Assert.False(cfg.IsConfigFileNew());
            File.SetLastWriteTimeUtc(sIni, DateTime.UtcNow.AddMinutes(1));
            // Moving the INI's write time a minute ahead makes it count as changed since it was
            // read.
            Assert.True(cfg.IsConfigFileNew());

            // The global file is looked for as MIROZOConfig.CFG in the parent of the current
            // folder; sPath gets that folder with a trailing separator and sName the bare name.
            Assert.Equal(Path.GetFullPath(@"..\MIROZOConfig.CFG"), ConfigUtils.GetGlobalINIFileName(out string sPath, out string sName));
            Assert.Equal("MIROZOConfig.CFG", sName);
            Assert.Equal(Path.GetFullPath("..") + Path.DirectorySeparatorChar, sPath);
        }

        [Fact]
        public void MyConfigFile_CachesWritesThroughAndReloadsAfterAChange()
        {
            string sFile = WriteIni("u2.ini", "[Sec]", "Key=Old", " Indented=skipped");
            MyConfigFile ini = new MyConfigFile(sFile);
            Assert.Equal("Old", ini.GetValue("sec", "KEY", "d", false));
            // A line starting with a space is not read as a key.
            Assert.Equal("d", ini.GetValue("Sec", "Indented", "d", false));

            ini.SetValue("Sec", "Key", "New", true);
            Assert.Equal("New", new ConfigFile(sFile).GetString("Sec", "Key", ""));
            Assert.Equal("D", ini.GetValue("Sec", "Missing", "D", true));
            Assert.Equal("D", new ConfigFile(sFile).GetString("Sec", "Missing", ""));
            ini.SetValue("Sec", "Cached", "C", false);
            // With the flag false the value stays in the cache, and the file still lacks it.
            Assert.Equal("", new ConfigFile(sFile).GetString("Sec", "Cached", ""));

            ConfigUtils.WriteConfig_Str("Sec", "Key", "Other", sFile);
            File.SetLastWriteTimeUtc(sFile, DateTime.UtcNow.AddMinutes(1));
            // After the file changes on disk and its write time moves ahead, the cache reloads and
            // returns the new value.
            Assert.Equal("Other", ini.GetValue("Sec", "Key", "", false));
        }

        [Fact]
        public void OverloadsPreferTheCacheAndFallBackToTheFile()
        {
            string sFile = WriteIni("u2b.ini", "[Sec]", "Num=12");
            MyConfigFile ini = new MyConfigFile(sFile);
            Assert.True(ConfigUtils.WriteConfig_Str(ini, "Sec", "K2", "v2"));
            Assert.Equal("v2", ConfigUtils.ReadConfig_Str("Sec", "K2", "", ini, ""));
            // The write through the cache also reached the file.
            Assert.Equal("v2", ConfigUtils.ReadConfig_Str("Sec", "K2", "", sFile));
            Assert.Equal(12, ConfigUtils.ReadConfig_Int("Sec", "Num", 0, ini, ""));
            Assert.Equal(7, ConfigUtils.Get_Int("Sec", "Seven", 7, true, ini, ""));
            Assert.Equal("7", ConfigUtils.ReadConfig_Str("Sec", "Seven", "", sFile));
            Assert.True(ConfigUtils.WriteConfig_Bool("Sec", "Flag", false, ini, ""));
            Assert.False(ConfigUtils.Get_Bool("Sec", "Flag", true, false, ini, ""));

            // without a cache the file is used
            Assert.True(ConfigUtils.WriteConfig_Int("Sec", "Direct", 3, null, sFile));
            Assert.Equal(3, ConfigUtils.ReadConfig_Int("Sec", "Direct", 0, sFile));
            Assert.True(ConfigUtils.ReadConfig_Bool("Sec", "Missing", true, null, sFile));
            // With neither a cache nor a file name the write returns false and the read returns
            // the default.
            Assert.False(ConfigUtils.WriteConfig_Str((MyConfigFile)null, "Sec", "K", "v"));
            Assert.Equal("d", ConfigUtils.ReadConfig_Str((MyConfigFile)null, "Sec", "K", "d", false));
        }

        [Fact]
        public void CultureSettingsAreStoredPerFileAndPerUser()
        {
            MyConfigFile ini = new MyConfigFile(NewFile("u3.ini"));
            Assert.True(ini.SetGlobalCultureInfo(new CultureInfo("de-DE")));
            Assert.Equal("de-DE", ini.GetGlobalCultureInfo().Name);
            // No user culture has been set, so the global one is returned.
            Assert.Equal("de-DE", ini.GetUserCultureInfo().Name);
            ini.SetUserCultureInfo(new CultureInfo("en-US"));
            // A fresh MyConfigFile on the same file still returns en-US, so the setting outlives
            // the instance.
            Assert.Equal("en-US", new MyConfigFile(ini.FConfigFile).GetUserCultureInfo().Name);

            ConfigFile cfg = new ConfigFile(NewFile("u3.ini"));
            Assert.True(cfg.SetGlobalCultureInfo(new CultureInfo("fr-FR")));
            Assert.Equal("fr-FR", cfg.GetGlobalCultureInfo().Name);
            // the user's language lives in the global configuration
            cfg.SetUserCultureInfo(new CultureInfo("it-IT"));
            Assert.Equal("it-IT", new ConfigFile().GetUserCultureInfo().Name);
        }
    }
}
