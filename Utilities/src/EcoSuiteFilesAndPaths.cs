/*
 * Holds the names of the suite's modules, their display titles, file masks and parameter tokens,
 * and builds full paths to executables, configuration, screen, resource and data files. Folders
 * come from ConfigUtilsMetering for a given MyConfigFile and are joined to file names by plain
 * string concatenation. Several configuration getters first move a file from one name to another
 * in the same folder (copy, then delete the source once the copy exists) and then return the new
 * name, so calling them can change the disk. Language variants are chosen by the two-letter code
 * of CultureInfo.CurrentCulture, and site variants by a four-digit site id. The class keeps no
 * state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Utilities
{
    public static class EcoSuiteFilesAndPaths
    {
        /// <summary>
        /// GetAppInfoFromApplication switches on these module names.
        /// </summary>
        public const string C_ModuleName_ES_AbrufCtrl = "ES-AbrufCtrl";
        public const string C_ModuleName_ES_AlarmNotifier = "ES-AlarmNotify";
        public const string C_ModuleName_ES_AlarmWin = "ES-AlarmWin";
        public const string C_ModuleName_ES_DataCalc = "ES-Calc";
        public const string C_ModuleName_ES_DataConv = "ES-DataConv";
        public const string C_ModuleName_ES_DataVisu = "ES-DataVisu";
        public const string C_ModuleName_ES_DBManager = "ES-DBMng";
        public const string C_ModuleName_ES_DeviceTypes = "ES-DeviceTypes";
        public const string C_ModuleName_ES_LangRes = "ES-LangRes";
        public const string C_ModuleName_ES_MeldConfig = "ES-MeldConfig";
        public const string C_ModuleName_ES_MobileDB = "ES-MobileDB";
        public const string C_ModuleName_ES_MobilePush = "ES-MobilePush";
        public const string C_ModuleName_ES_Monitor = "ES-OnlMoni";
        public const string C_ModuleName_ES_MoniStarter = "ES-OnlMoniStarter";
        public const string C_ModuleName_ES_ReportCmd = "ES-ReportCmd";
        public const string C_ModuleName_ES_Reports = "ES-Reports";
        public const string C_ModuleName_ES_ESService = "ES-Service";
        public const string C_ModuleName_ES_Settings = "ES-Settings";
        public const string C_ModuleName_ES_StaDa = "ES-StaDa";
        public const string C_ModuleName_ES_Termin = "ES-Termin";
        public const string C_ModuleName_ES_Tools = "ES-Tools";
        public const string C_ModuleName_ES_Tools_CallStat = "ES-Tools_CallStat";
        public const string C_ModuleName_ES_Tools_SiteStat = "ES-Tools_SiteStat";
        public const string C_ModuleName_ES_Tools_ProMo = "ES-Tools_ProMo";

        /// <summary>
        /// Also used as the prefix of several configuration file names built below, such as
        /// "ES-MeteringMonitor.xml" and "ES-MeteringService.xml".
        /// </summary>
        public const string C_ModuleName_ES_Metering = "ES-Metering";
        public const string C_ModuleName_ES_Kompakt = "ES-Kompakt";
        /// <summary>
        /// Display titles, kept apart from the module names; changing one does not change the
        /// other.
        /// </summary>
        public const string C_ProgName_ES_Metering = "MIROZO EcoSuite - Metering";

        public const string C_ModuleName_ES_MeteringConfig = "ES-MeteringConfig";
        public const string C_ModuleName_ES_MeteringDataProvider = "ES-MeteringDataProvider";

        public const string C_ProgName_ES_MeteringLangRes = "MIROZO EcoSuite - Language Ressouces";

        public const string C_ProgName_ES_MeteringMonitor = "MIROZO EcoSuite - Monitor";
        public const string C_ProgName_ES_MeteringMoniStarter = "MIROZO EcoSuite - Online Monitor Starter";
        public const string C_ProgName_ES_MeteringDataConverter = "MIROZO EcoSuite - Data Converter";

        public const string C_ProgName_ES_MeteringDataProvider = "MIROZO EcoSuite - Data Provider";
        public const string C_ProgName_ES_MeteringDataBase = "MIROZO EcoSuite - Mobile DB Converter";
        public const string C_ProgName_ES_MeteringDBManager = "MIROZO EcoSuite - DB Manager";
        public const string C_ProgName_ES_MeteringDSfG = "MIROZO EcoSuite - DSfG";
        public const string C_ProgName_ES_MeteringPushNotifier = "MIROZO EcoSuite - Mobile Push Notifier";

        public const string C_ProgName_ES_MeteringDataCalc = "MIROZO EcoSuite - Data Calculator";
        public const string C_ProgName_ES_MeteringDataCalcSimu = "MIROZO EcoSuite - Data Calculator & Simulator";
        public const string C_ProgName_ES_MeteringDataVisu = "MIROZO EcoSuite - Data Visualization";
        public const string C_ProgName_ES_MeteringDeviceTypes = "MIROZO EcoSuite - Device Type Manager";
        public const string C_ProgName_ES_MeteringConfig = "MIROZO EcoSuite - Metering Configurator";
        public const string C_ProgName_ES_MeteringReports = "MIROZO EcoSuite - Reports";

        public const string C_ProgName_ES_MeteringService = "MIROZO EcoSuite - Service";
        public const string C_ProgName_ES_MeteringNotification = "MIROZO EcoSuite - Alarm Notification";
        public const string C_ProgName_ES_MeteringSettings = "MIROZO EcoSuite - Settings";
        public const string C_ProgName_ES_MeteringStaDa = "MIROZO EcoSuite - Master Data";
        public const string C_ProgName_ES_MeteringTermin = "MIROZO EcoSuite - Scheduler";

        public const string C_ProgName_ES_MeteringAbrufCtrl = "MIROZO EcoSuite - Data Acquisition Control";
        public const string C_ProgName_ES_MeteringMeldConfig = "MIROZO EcoSuite - Message Configurator";
        public const string C_ProgName_ES_MeteringAlarm = "MIROZO EcoSuite - Alarm Window";

        public const string C_ProgName_ES_MeteringTools = "MIROZO EcoSuite - Tools";
        public const string C_ProgName_ES_MeteringToolsCallStat = "MIROZO EcoSuite - Abrufstatus";
        public const string C_ProgName_ES_MeteringToolsProMo = "MIROZO EcoSuite - Program monitor";
        public const string C_ProgName_ES_MeteringToolsKompakt = "MIROZO EcoSuite - Kompaktgeräte";
        public const string C_ProgName_ES_MeteringToolsRevision = "MIROZO EcoSuite - Revisionsunterstützung";
        public const string C_ProgName_ES_MeteringToolsLIS200 = "MIROZO EcoSuite - LIS200 Protokoll";

        public const string C_ProgName_ES_MeteringToolsSiteStat = "MIROZO EcoSuite - Anlagenstatus";
        public const string C_ProgName_ES_MeteringToolsReqClStat = "MIROZO EcoSuite - Status RequestCluster-ZFA";

        public const string C_ProgName_ES_MeteringUSMReports = "MIROZO EcoSuite - USM Protokolle";
        public const string C_ProgName_ES_IECVisu = "MIROZO EcoSuite - IEC 1107 Visualisation";

        /// <summary>
        /// The archive and event masks require the "DA_" or "DL_" prefix, while the trend and
        /// report masks match every XML file in the folder searched.
        /// </summary>
        public const string C_Data_Archive_FileMask = "DA_*.xml";
        public const string C_Data_Event_FileMask = "DL_*.xml";
        public const string C_Data_Trend_FileMask = "*.xml";
        public const string C_Report_Definition_FileMask = "*.xml";

        public const string C_Param_Automatik = "AUTO";
        public const string C_Param_Simulation = "SIMU";
        public const string C_Param_MIRINOStyle = "MIRINO";
        public const string C_Param_ConfigMode = "KONFIG";
        public const string C_Param_MinimizeWindow = "MIN";
        public const string C_Param_MaximizeWindow = "MAX";

        public const string C_Trigger_ExcelExport = "ExcelExport.tst";

        /// <summary>
        /// Each C_Tool method passes a literal executable name rather than the C_ModuleName
        /// constant, so renaming a module constant leaves these paths unchanged. All of them
        /// resolve through GetFileFromProgDirectory.
        /// </summary>
        public static string C_Tool_ES_MeteringSiteStatus()
        {
            return GetFileFromProgDirectory("ES-Tools_SiteStat.exe");
        }

        public static string C_Tool_ES_MeteringLRes()
        {
            return GetFileFromProgDirectory("ES-LangRes.exe");
        }

        public static string C_Tool_ES_MeteringDBMng()
        {
            return GetFileFromProgDirectory("ES-DBMng.exe");
        }

        public static string C_Tool_ES_MeteringDeviceTypes()
        {
            return GetFileFromProgDirectory("ES-DeviceTypes.exe");
        }

        public static string C_Tool_ES_MeteringMoni()
        {
            return GetFileFromProgDirectory("ES-OnlMoni.exe");
        }

        public static string C_Tool_ES_MeteringConf()
        {
            return GetFileFromProgDirectory("ES-MeteringConfig.exe");
        }

        public static string C_Tool_ES_MeteringCalc()
        {
            return GetFileFromProgDirectory("ES-Calc.exe");
        }

        public static string C_Tool_ES_MeteringRepCmd()
        {
            return GetFileFromProgDirectory("ES-ReportCmd.exe");
        }

        public static string C_Tool_ES_MeteringReport()
        {
            return GetFileFromProgDirectory("ES-Reports.exe");
        }

        public static string C_Tool_ES_MeteringDataVisu()
        {
            return GetFileFromProgDirectory("ES-DataVisu.exe");
        }

        public static string C_Tool_ES_MeteringService()
        {
            return GetFileFromProgDirectory("ES-Service.exe");
        }

        public static string C_Tool_ES_MeteringNotifier()
        {
            return GetFileFromProgDirectory("ES-AlarmNotify.exe");
        }

        public static string C_Tool_ES_MeteringStaDa()
        {
            return GetFileFromProgDirectory("ES-StaDa.exe");
        }

        public static string C_Tool_ES_MeteringTermin()
        {
            return GetFileFromProgDirectory("ES-Termin.exe");
        }

        public static string C_Tool_ES_MeteringAbrufCtrl()
        {
            return GetFileFromProgDirectory("ES-AbrufCtrl.exe");
        }

        public static string C_Tool_ES_MeteringMeldConfig()
        {
            return GetFileFromProgDirectory("ES-MeldConfig.exe");
        }

        public static string C_Tool_ES_MeteringDataConv()
        {
            return GetFileFromProgDirectory("ES-DataConv.exe");
        }

        /// <summary>
        /// The name is first tested relative to the current working directory and returned bare if
        /// it is found there. Otherwise it is prefixed with the application directory, without
        /// checking that the file exists there.
        /// </summary>
        private static string GetFileFromProgDirectory(string sFile)
        {
            if (File.Exists(sFile))
            {
                return sFile;
            }
            else
            {
                return DirUtils.IncludeTrailingBackslash(DirUtils.GetAppDirExecute()) + sFile;
            }
        }

        public static string C_MIROZOLicenceDLL()
        {
            return GetFileFromProgDirectory("MIROZOLicenceDLL.dll");
        }

        /// <summary>
        /// Resolves the monitor screen file for one site (iSiteId above zero) or the common one
        /// (any other id, including the default -1). Before choosing, a file under the module-name
        /// pattern is moved to the "ES-MonitorOnline" name in the same folder.
        /// </summary>
        public static string C_ConfigXml_ES_Metering_Monitor(MyConfigFile pConfigIni, bool bOffline, int iSiteId = -1)
        {
            // For example, iSiteId 12 gives "ES-MeteringMonitor_0012.xml". "D4" pads to at least
            // four digits, so 12345 stays "12345".
            string sFile = GlobalDir_ScreenConfig(pConfigIni) + C_ModuleName_ES_Metering + "Monitor.xml";
            if (iSiteId > 0)
            {
                sFile = GlobalDir_ScreenConfig(pConfigIni) + C_ModuleName_ES_Metering + "Monitor_" + iSiteId.ToString("D4") + ".xml";
            }

            string sMonitorOnline = GlobalDir_ScreenConfig(pConfigIni) + "ES-MonitorOnline.xml";
            if (iSiteId > 0)
            {
                sMonitorOnline = GlobalDir_ScreenConfig(pConfigIni) + "ES-MonitorOnline_" + iSiteId.ToString("D4") + ".xml";
            }


            // The source is deleted only once the target is seen on disk, and an existing target
            // is overwritten. Exceptions from Copy or Delete reach the caller.
            if (File.Exists(sFile))
            {
                File.Copy(sFile, sMonitorOnline, true);
                if (File.Exists(sMonitorOnline))
                {
                    File.Delete(sFile);
                }

            }

            // Site files skip the language lookup: id 12 returns "ES-MonitorOnline_0012.xml", or
            // "ES-MonitorOffline_0012.xml" when offline, without checking that either file exists.
            // Only the online name is ever the target of the move above.
            if (iSiteId > 0)
            {
                if (bOffline)
                {
                    return GlobalDir_ScreenConfig(pConfigIni) + "ES-MonitorOffline_" + iSiteId.ToString("D4") + ".xml";
                }
                else
                {
                    return GlobalDir_ScreenConfig(pConfigIni) + "ES-MonitorOnline_" + iSiteId.ToString("D4") + ".xml";
                }
            }
            // With the code "de", the lookup is for "ES-MonitorOnline_de.xml", or
            // "ES-MonitorOffline_de.xml" when offline.
            string sCultInfo = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            string sLangFile = GlobalDir_ScreenConfig(pConfigIni) + "ES-MonitorOnline_" + sCultInfo + ".xml";
            if (bOffline)
            {
                sLangFile = GlobalDir_ScreenConfig(pConfigIni) + "ES-MonitorOffline_" + sCultInfo + ".xml";
            }

            if (File.Exists(sLangFile))
            {
                return sLangFile;
            }

            // With no language file, this returns the online name even when bOffline is true.
            return sMonitorOnline;
        }

        /// <summary>
        /// Prefers the culture file, for example "ES-MeteringService_en.xml" for code "en".
        /// Otherwise the base "ES-MeteringService.xml" is returned without checking that it exists.
        /// </summary>
        public static string C_ConfigXml_ES_Metering_Service(MyConfigFile pConfigIni)
        {
            string sBase = GlobalDir_Configuration(pConfigIni) + C_ModuleName_ES_Metering + "Service.xml";

            string sCultInfo = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            string sLangFile = GlobalDir_Configuration(pConfigIni) + C_ModuleName_ES_Metering + "Service_" + sCultInfo + ".xml";

            if (File.Exists(sLangFile))
            {
                return sLangFile;
            }
            return sBase;
        }

        /// <summary>
        /// Same copy-then-delete move as in the monitor method, from "BitAnalysis.xml" to
        /// "ES-MeteringBits.xml". The new name is returned whether or not that file exists.
        /// </summary>
        public static string C_ConfigXml_ES_Metering_BitAnalysis(MyConfigFile pConfigIni)
        {
            string sFile = GlobalDir_Configuration(pConfigIni) + "BitAnalysis.xml";

            string sTemp = GlobalDir_Configuration(pConfigIni) + "ES-MeteringBits.xml";
            if (File.Exists(sFile))
            {
                File.Copy(sFile, sTemp, true);
                if (File.Exists(sTemp))
                {
                    File.Delete(sFile);
                }

            }

            return sTemp;
        }


        public static string C_ConfigXml_DashboardNotes(MyConfigFile pConfigIni)
        {
            // Returned without checking that the Notes subfolder or the file exists.
            return GlobalDir_Data(pConfigIni) + "Notes\\DashboardNotes.xml";
        }


        /// <summary>
        /// Same move, from "EcoMeteringConfig.xml" to "ES-MeteringDevices.xml".
        /// C_ConfigXml_ES_Metering_OnlValues and GetAllOnlValueConfigXmlFiles call this method, so
        /// they can also move the file.
        /// </summary>
        public static string C_ConfigXml_ES_Metering_Devices(MyConfigFile pConfigIni)
        {
            string sFile = GlobalDir_Configuration(pConfigIni) + "EcoMeteringConfig.xml";

            string sTemp = GlobalDir_Configuration(pConfigIni) + "ES-MeteringDevices.xml";
            if (File.Exists(sFile))
            {
                File.Copy(sFile, sTemp, true);
                if (File.Exists(sTemp))
                {
                    File.Delete(sFile);
                }

            }

            return sTemp;
        }

        public static string C_ConfigXml_ES_Metering_OnlValues(MyConfigFile pConfigIni, int iSiteId)
        {
            // A site id above zero gets its own file in the OnlValDef folder, for example 7 gives
            // "ES-MeteringOnlVal_0007.xml". Zero or a negative id falls back to the shared devices
            // file.
            if (iSiteId > 0)
            {
                return GlobalDir_OnlValConfig(pConfigIni) + "ES-MeteringOnlVal_" + iSiteId.ToString("D4") + ".xml";
            }

            return C_ConfigXml_ES_Metering_Devices(pConfigIni);
        }


        public static List<string> GetAllOnlValueConfigXmlFiles(MyConfigFile pConfigIni)
        {
            // The shared devices file comes first, if it exists, followed by the mask matches from
            // the OnlValDef folder. Empty names from the search are dropped.
            List<string> ret = new List<string>();

            string sCommon = C_ConfigXml_ES_Metering_Devices(pConfigIni);
            if (File.Exists(sCommon))
            {
                ret.Add(sCommon);
            }

            string sDir = GlobalDir_OnlValConfig(pConfigIni);
            // The mask has no underscore, so it matches "ES-MeteringOnlVal_0007.xml" and any other
            // XML name that starts with that text.
            string sFileMask = "ES-MeteringOnlVal*.xml";
            string[] arrFileNames = DirUtils.GetFilesFromDirectory(sDir, sFileMask, false);

            for (int i = 0; i < arrFileNames.Length; i++)
            {
                if (arrFileNames[i].Length > 0)
                {
                    ret.Add(arrFileNames[i]);
                }
            }

            return ret;
        }


        /// <summary>
        /// Same copy-then-delete move for the default devices file.
        /// </summary>
        public static string C_ConfigXml_ES_Metering_Devices_Default(MyConfigFile pConfigIni)
        {
            string sDefault = GlobalDir_Configuration(pConfigIni) + "EcoMeteringConfig_Default.xml";

            string sTemp = GlobalDir_Configuration(pConfigIni) + "ES-MeteringDevices_Default.xml";
            if (File.Exists(sDefault))
            {
                File.Copy(sDefault, sTemp, true);
                if (File.Exists(sTemp))
                {
                    File.Delete(sDefault);
                }

            }

            return sTemp;
        }

        public static string C_ConfigXml_Languages(MyConfigFile pConfigIni)
        {
            string sFileName = "Languages.xml";

            // The path from the configuration has its relative folder ids replaced by PathUtils
            // before use. An empty result skips the search.
            string sLanguageFile = ConfigUtilsMetering.GetLanguageFilePath(pConfigIni, "");
            sLanguageFile = PathUtils.ReplaceRelativeFolderIDs(sLanguageFile, pConfigIni);

            if (sLanguageFile != "")
            {
                // GetFullPath resolves a relative path against the current working directory.
                sLanguageFile = Path.GetFullPath(sLanguageFile);
                string[] arrFileNames = DirUtils.GetFilesFromDirectory(sLanguageFile, sFileName, true);
                // The first non-empty entry is returned (a missing folder gives { "" }). Otherwise
                // control falls through to the fallback.
                for (int i = 0; i < arrFileNames.Length; i++)
                {
                    if (arrFileNames[i].Length > 0)
                        return arrFileNames[i];
                }
            }

            return GlobalDir_Resources(pConfigIni) + sFileName;
        }


        public static string C_ExportHtml_Template(MyConfigFile pConfigIni)
        {
            return GlobalDir_Resources(pConfigIni) + "html\\MirozoTable.src";
        }

        /// <summary>
        /// sPath replaces the resources folder only if it names an existing directory; otherwise
        /// the resources folder is used without any notice.
        /// </summary>
        public static string C_ConfigXml_DeviceTypes(MyConfigFile pConfigIni, string sPath = "")
        {
            string sFileName = "ES-DeviceTypes.xml";

            DirectoryInfo d = new DirectoryInfo(GlobalDir_Resources(pConfigIni));
            if (sPath != "")
            {
                if (Directory.Exists(sPath))
                {
                    d = new DirectoryInfo(sPath);
                }
            }

            string[] arrFileNames = DirUtils.GetFilesFromDirectory(d.FullName, sFileName, true);
            // Only the first search entry is checked. If it is empty or there is none, the path in
            // the chosen folder is returned even though the file may not exist.
            if (arrFileNames.Length > 0 && arrFileNames[0].Length > 0)
            {
                return arrFileNames[0];
            }

            return DirUtils.IncludeTrailingBackslash(d.FullName) + sFileName;
        }

        /// <summary>
        /// The same first-entry search as in C_ConfigXml_DeviceTypes, but always in the resources
        /// folder.
        /// </summary>
        public static string C_ConfigXml_DeviceDefs(MyConfigFile pConfigIni)
        {
            string sFileName = "ES-DeviceDefs.xml";

            string[] arrFileNames = DirUtils.GetFilesFromDirectory(GlobalDir_Resources(pConfigIni), sFileName, true);
            if (arrFileNames.Length > 0 && arrFileNames[0].Length > 0)
            {
                return arrFileNames[0];
            }

            return GlobalDir_Resources(pConfigIni) + sFileName;

        }

        public static string C_ConfigXml_DSfGMsgDefs(MyConfigFile pConfigIni)
        {
            string sFileName = "MIROZO_DSfG_Msgs.xml";
            string sResourcesPath = GlobalDir_Data(pConfigIni);

            // Searches the data folder and then up to two parent levels by appending "..\\": first
            // Data, then Data..\\, then Data..\\..\\.
            for (int i = 0; i < 3; i++)
            {
                string[] arrFileNames = DirUtils.GetFilesFromDirectory(sResourcesPath, sFileName, true);
                if (arrFileNames.Length > 0 && arrFileNames[0].Length > 0)
                {
                    return arrFileNames[0];
                }

                sResourcesPath = sResourcesPath + "..\\";
            }

            // Returned when none of the three folders holds the file, so callers must test for an
            // empty string.
            return "";
        }

        public static string C_DataTxt_OnlValues(MyConfigFile pConfigIni)
        {
            return GlobalDir_Data(pConfigIni) + "OnlDataOut.dat";
        }


        public static string C_DataXml_OnlValues(int iSiteId, MyConfigFile pConfigIni)
        {
            // Processed values: site 12 gives "OnlDataOut_0012.xml"; any other id gives
            // "OnlDataOut.xml".
            if (iSiteId > 0)
            {
                return GlobalDir_Data(pConfigIni) + "OnlDataOut_" + iSiteId.ToString("D4") + ".xml";
            }

            return GlobalDir_Data(pConfigIni) + "OnlDataOut.xml";
        }


        public static string C_DataXml_OnlRawValues(int iSiteId, MyConfigFile pConfigIni)
        {
            // Raw values use "OnlData" instead, for example "OnlData_0012.xml".
            if (iSiteId > 0)
            {
                return GlobalDir_Data(pConfigIni) + "OnlData_" + iSiteId.ToString("D4") + ".xml";
            }

            return GlobalDir_Data(pConfigIni) + "OnlData.xml";
        }

        public static List<string> GetAllOnlRawValueFiles(MyConfigFile pConfigIni)
        {
            // The common raw file comes first, if it exists, followed by the per-site files. The
            // mask needs "_" right after "OnlData", so "OnlDataOut_0012.xml" is not matched and
            // "OnlData.xml" is not listed twice.
            List<string> ret = new List<string>();

            string sCommon = C_DataXml_OnlRawValues(-1, pConfigIni);
            if (File.Exists(sCommon))
            {
                ret.Add(sCommon);
            }

            string sDir = GlobalDir_Data(pConfigIni);
            string sFileMask = "OnlData_*.xml";
            string[] arrFileNames = DirUtils.GetFilesFromDirectory(sDir, sFileMask, false);

            for (int i = 0; i < arrFileNames.Length; i++)
            {
                if (arrFileNames[i].Length > 0)
                {
                    ret.Add(arrFileNames[i]);
                }
            }

            return ret;
        }

        public static List<string> GetAllSiteOnlValueFiles(MyConfigFile pConfigIni)
        {
            // Only the per-site processed files; the common "OnlDataOut.xml" is not included.
            List<string> ret = new List<string>();

            string sDir = GlobalDir_Data(pConfigIni);
            string sFileMask = "OnlDataOut_*.xml";
            string[] arrFileNames = DirUtils.GetFilesFromDirectory(sDir, sFileMask, false);

            for (int i = 0; i < arrFileNames.Length; i++)
            {
                if (arrFileNames[i].Length > 0)
                {
                    ret.Add(arrFileNames[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// This and the next two methods return fixed sample paths under the archive, event and
        /// trend folders; no input other than the folder affects them.
        /// </summary>
        public static string C_DataXml_Archive_Default(MyConfigFile pConfigIni)
        {
            return GlobalDir_Archives(pConfigIni) + "ERZ1\\AG1\\ERZ1_AG1_201607.xml";
        }

        public static string C_DataXml_Event_Default(MyConfigFile pConfigIni)
        {
            return GlobalDir_Events(pConfigIni) + "ERZ1\\Logbook J.xml";
        }

        public static string C_DataXml_Trend_Default(MyConfigFile pConfigIni)
        {
            return GlobalDir_Trends(pConfigIni) + "1252.xml";
        }

        /// <summary>
        /// Each GlobalDir_ method returns a prefix that callers join directly to file names. All of
        /// them except the last three pass one eDirTypes value and "" to GetGlobalDir.
        /// </summary>
        public static string GlobalDir_Configuration(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Config, pConfigIni, "");
        }

        public static string GlobalDir_Data(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Data, pConfigIni, "");
        }

        public static string GlobalDir_Resources(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Resources, pConfigIni, "");
        }

        public static string GlobalDir_Logging(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Logging, pConfigIni, "");
        }

        public static string GlobalDir_Trigger(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Trigger, pConfigIni, "");
        }

        public static string GlobalDir_Documentation(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Documentation, pConfigIni, "");
        }

        public static string GlobalDir_Work(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Work, pConfigIni, "");
        }

        public static string GlobalDir_ScreenConfig(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.ScreenDef, pConfigIni, "");
        }

        public static string GlobalDir_OnlValConfig(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.OnlValDef, pConfigIni, "");
        }

        public static string GlobalDir_TemplateConfig(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GetGlobalDir(eDirTypes.Templates, pConfigIni, "");
        }


        public static string GlobalDir_Archives(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GlobalDir_Archives(pConfigIni, "");
        }

        public static string GlobalDir_Events(MyConfigFile pConfigIni)
        {
            return ConfigUtilsMetering.GlobalDir_Events(pConfigIni, "");
        }

        public static string GlobalDir_Trends(MyConfigFile pConfigIni)
        {
            // Built from the data folder, so it changes whenever GlobalDir_Data changes.
            return GlobalDir_Data(pConfigIni) + "Trends\\";
        }

        /// <summary>
        /// Maps a module name, or its "ES-Metering" spelling where a case lists one, to a short
        /// display label. Matching is exact and case-sensitive. Any other input, including
        /// constants without a case here such as "ES-Service", is returned unchanged.
        /// </summary>
        public static string GetAppInfoFromApplication(string sExe)
        {
            switch (sExe)
            {
                case C_ModuleName_ES_AbrufCtrl:
                case "ES-MeteringAbrufCtrl":
                    return "Call control";
                case C_ModuleName_ES_AlarmWin:
                case "ES-MeteringAlarm":
                    return "Alarm window";
                case C_ModuleName_ES_DataCalc:
                case "ES-MeteringCalc":
                    return "Calculator";
                case C_ModuleName_ES_DataConv:
                    return "Data converter";
                case C_ModuleName_ES_DataVisu:
                case "ES-MeteringDataVisu":
                    return "Data visualization";
                case C_ModuleName_ES_MobileDB:
                case "ES-MeteringDB":
                    return "Mobile DB converter";
                case C_ModuleName_ES_DBManager:
                case "ES-MeteringDBManager":
                    return "DB manager";
                case C_ModuleName_ES_DeviceTypes:
                    return "Device type manager";
                case C_ModuleName_ES_LangRes:
                case "ES-MeteringLangRes":
                    return "Language ressources";
                case C_ModuleName_ES_MeldConfig:
                case "ES-MeteringMeldConfig":
                    return "Event configuration";
                case C_ModuleName_ES_Monitor:
                case "ES-MeteringMonitor":
                    return "Online monitor";
                case C_ModuleName_ES_AlarmNotifier:
                case "ES-MeteringNotification":
                    return "Alarm notification";
                case C_ModuleName_ES_MobilePush:
                case "ES-MeteringPushNotifier":
                    return "Push notifier";
                case C_ModuleName_ES_Reports:
                case "ES-MeteringReports":
                    return "Reporting";
                case C_ModuleName_ES_StaDa:
                case "ES-MeteringStaDa":
                    return "Master data";
                case C_ModuleName_ES_Termin:
                case "ES-MeteringTermin":
                    return "Scheduler";
                case C_ModuleName_ES_Settings:
                case "ES-MeteringSettings":
                    return "Settings";
                case C_ModuleName_ES_Kompakt:
                    return "ES-Kompaktgeraete";
                // The bare "Metering" maps to the module-name constant "ES-Metering", not to a
                // label.
                case "Metering":
                    return C_ModuleName_ES_Metering;

                default:
                    return sExe;
            }
        }
    }
}
