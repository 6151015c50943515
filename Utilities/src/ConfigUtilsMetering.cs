using System.IO;

namespace Utilities
{
    /// <summary>
    /// Suite settings (folders, language path, licences, password mode), read and written through
    /// the ConfigUtils overloads that prefer the MyConfigFile cache and fall back to the file.
    /// </summary>
    public static class ConfigUtilsMetering
    {
        public const string C_Section_LicenceOptions = "LICENSEOPTIONS";
        public const string C_Ident_Path_Archives = "DIR_ARCHIVES";
        public const string C_Ident_Path_Events = "DIR_EVENTS";
        public const string C_Ident_PasswordEncoded = "PASSWORDENCODED";

        /// <summary>
        /// Keys of the suite folders in GLOBALSETTINGS, indexed by eDirTypes.
        /// </summary>
        private static readonly string[] C_DirKeys = {
            "DIR_CONFIG",
            MIROZOConst.C_Ident_Path_DataFiles,
            MIROZOConst.C_Ident_Path_Ressources,
            MIROZOConst.C_Ident_Path_LogFiles,
            MIROZOConst.C_Ident_Path_Triggers,
            MIROZOConst.C_Ident_Path_Documents,
            MIROZOConst.C_Ident_Path_WorkFiles,
            "DIR_SCREENS",
            "DIR_ONLVALS",
            "DIR_TEMPLATES",
            "DIR_PROG",
            "DIR_REPORTS",
        };

        /// <summary>
        /// Folder of the given type as a full path with a trailing separator; default ..\NAME\ (e.g. ..\LOG\).
        /// </summary>
        public static string GetGlobalDir(eDirTypes dirType, MyConfigFile pIni, string sConfigFile = "")
        {
            string sKey = C_DirKeys[(int)dirType];
            return GetDir(sKey, @"..\" + sKey.Substring("DIR_".Length) + @"\", pIni, sConfigFile);
        }

        public static string GlobalDir_Archives(MyConfigFile pIni, string sConfigFile)
        {
            return GetDir(C_Ident_Path_Archives, GetGlobalDir(eDirTypes.Data, pIni, sConfigFile) + @"Archives\", pIni, sConfigFile);
        }

        public static string GlobalDir_Events(MyConfigFile pIni, string sConfigFile)
        {
            return GetDir(C_Ident_Path_Events, GetGlobalDir(eDirTypes.Data, pIni, sConfigFile) + @"Events\", pIni, sConfigFile);
        }

        private static string GetDir(string sKey, string sDefault, MyConfigFile pIni, string sConfigFile)
        {
            string sDir = ConfigUtils.ReadConfig_Str(MIROZOConst.C_Section_GlobalSettings, sKey, sDefault, pIni, sConfigFile);
            return DirUtils.IncludeTrailingBackslash(Path.GetFullPath(sDir));
        }

        /// <summary>
        /// Folder below which Languages.xml is searched; default [DIR_RES], resolved by the caller.
        /// </summary>
        public static string GetLanguageFilePath(MyConfigFile pIni, string sConfigFile)
        {
            return ConfigUtils.ReadConfig_Str(MIROZOConst.C_Section_GlobalSettings, MIROZOConst.C_Ident_Path_Languages, "[DIR_RES]", pIni, sConfigFile);
        }

        public static string GetLicenceString(string sModule, MyConfigFile pIni, string sConfigFile)
        {
            return ConfigUtils.ReadConfig_Str(MIROZOConst.C_Section_Licence, sModule, "", pIni, sConfigFile);
        }

        public static bool SetLicenceString(string sModule, string sLicence, MyConfigFile pIni, string sConfigFile)
        {
            return ConfigUtils.WriteConfig_Str(MIROZOConst.C_Section_Licence, sModule, sLicence, pIni, sConfigFile);
        }

        /// <summary>
        /// The LICENSE section as KEY=value lines, one a module.
        /// </summary>
        public static System.Collections.Generic.List<string> GetLicenceSection(MyConfigFile pIni, string sConfigFile)
        {
            return ConfigUtils.ReadConfig_Section(MIROZOConst.C_Section_Licence, pIni, sConfigFile);
        }

        /// <summary>
        /// The app's option names, '|'-separated.
        /// </summary>
        public static string GetLicenceOptions(string sApp, MyConfigFile pIni, string sConfigFile)
        {
            return ConfigUtils.ReadConfig_Str(C_Section_LicenceOptions, sApp, "", pIni, sConfigFile);
        }

        /// <summary>
        /// Writes the app's option list when it is missing: the metering options for "Metering",
        /// "Enabled" for any other app.
        /// </summary>
        public static void UpdateLicenceOptions(string sApp, MyConfigFile pIni, string sConfigFile)
        {
            if (GetLicenceOptions(sApp, pIni, sConfigFile) != "")
            {
                return;
            }
            string[] pOptions = (sApp == "Metering") ? MIROZOLicence_ModuleOptions.C_MeteringOptions
                                                     : new string[] { MIROZOLicence_ModuleOptions.C_Option_Enabled };
            ConfigUtils.WriteConfig_Str(C_Section_LicenceOptions, sApp, string.Join("|", pOptions), pIni, sConfigFile);
        }

        /// <summary>
        /// True when passwords are stored encoded (PASSWORDENCODED=1); default 0.
        /// </summary>
        public static bool GetPasswordEncoded(MyConfigFile pIni, string sConfigFile)
        {
            return ConfigUtils.ReadConfig_Str(MIROZOConst.C_Section_GlobalSettings, C_Ident_PasswordEncoded, "0", pIni, sConfigFile) == "1";
        }
    }
}
