/*
 * Shared constants for the whole program, grouped by region: configuration file, section and key
 * names, naming patterns for trigger, request and definition files, executable and template names,
 * short code characters, format strings, limits, timeouts, bit flags and numeric error codes. Many
 * names are assembled from other constants at compile time, so editing a prefix or extension
 * changes every name built from it. Strings containing {0} are composite format templates that
 * need one argument in String.Format.
 */
using System;

namespace Utilities
{
  public static class MIROZOConst
  {
    public const string C_FileName_MirozoConfiguration = "MIROZOConfig.CFG";
    public const string C_FileName_MirozoIniFile = "MIROZOConfig.INI";

    #region Sektion - GLOBALCFG
    /// <summary>
    /// Each following region pairs a C_Section_ name with the C_Ident_ keys listed after it, as
    /// with CFG here under GLOBALCFG.
    /// </summary>
    public const string C_Section_GlobalGonfig = "GLOBALCFG";
    public const string C_Ident_Path_Config = "CFG";
    #endregion

    #region Sektion - GLOBALSETTINGS

    public const string C_Section_GlobalSettings = "GLOBALSETTINGS";
    public const string C_Ident_File_MIROZOImage = "LOGO_MIROZO";
    public const string C_Ident_Logo_Watermark = "WATERMARKLOGO";
    public const string C_Ident_File_CustomerImage = "LOGO_CUSTOMER";
    public const string C_Ident_File_DatasheetImage = "LOGO_DATASHEETS";
    public const string C_Ident_Logo_DatasheetAsk = "LOGO_DATASHEETSASKFOR";
    public const string C_Ident_File_BackgroundImage = "PROGBACKGOUNDIMAGE";
    public const string C_Ident_Path_Languages = "LANGFILEPATH";
    public const string C_Ident_Path_Images = "IMAGEPATH";
    public const string C_Ident_Path_Ressources = "DIR_RES";
    public const string C_Ident_Path_Documents = "DIR_DOC";
    public const string C_Ident_Path_DataFiles = "DIR_DATA";
    public const string C_Ident_Path_Triggers = "DIR_TRIGGER";
    public const string C_Ident_Path_LogFiles = "DIR_LOG";
    public const string C_Ident_Path_TempFiles = "TEMPFILEPATH";
    /// <summary>
    /// Its text, DIR_WORK, is identical to C_IniKey_WorkDir, so the same key name appears in both
    /// groups.
    /// </summary>
    public const string C_Ident_Path_WorkFiles = "DIR_WORK";

    /// <summary>
    /// These module keys hold key names only; the executable file names are separate constants in
    /// the Module region.
    /// </summary>
    public const string C_Ident_File_VisuModule = "VISUMODULE";
    public const string C_Ident_File_GateModule = "GATEMODULE";
    public const string C_Ident_File_SignatureModule = "SIGNATUREMODULE";
    public const string C_Ident_File_ERZ2000NGModule = "ERZ2000NGREMOTEMODULE";
    public const string C_Ident_File_EncoreModule = "ENCOREREMOTEMODULE";
    public const string C_Ident_File_ReadConfigModule = "READCONFIGMODULE";
    public const string C_Ident_File_ReadConfigRemote = "READCONFIGMODULE_REMOTE";
    public const string C_Ident_File_RequestDSfG = "REQDSFGMODULE";
    public const string C_Ident_File_RequestLIS200 = "REQLIS200MODULE";
    public const string C_Ident_File_RequestIEC1107 = "REQIEC1107MODULE";
    public const string C_Ident_File_PushDSfGModem = "PUSH_DSFGMODEM";
    public const string C_Ident_File_RequestModbus = "REQMODBUSMODULE";
    public const string C_Ident_File_CollectorModule = "COLLECTORMODULE";

    #endregion

    #region Sektion - ZFASETTINGS

    public const string C_Section_ZFASettings = "ZFASETTINGS";
    public const string C_Ident_Path_PushFiles = "PUSHACCFILEPATH";

    public const string C_Ident_Path_Alarm_Common = "DIR_ALARM_COMMON";
    public const string C_Ident_Path_Alarm_Visu = "DIR_ALARM_VISU";
    public const string C_Ident_Path_Alarm_Mail = "DIR_ALARM_MAIL";
    public const string C_Ident_Path_Alarm_Modbus = "DIR_ALARM_MODBUS";

    public const string C_Ident_ZFA_ModemLines = "MODEMLINES";
    public const string C_Ident_ZFA_CallAttemptCnt = "CALLATTEMPTCOUNT";
    public const string C_Ident_ZFA_CallAttemptIvl = "CALLATTEMPTIVL";
    public const string C_Ident_ZFA_CallOffset = "CALLOFFSET";
    public const string C_Ident_ZFA_OnlChnReq = "ONLCHNREQ";
    public const string C_Ident_ZFA_OnlMsgReq = "ONLMSGREQ";

    /// <summary>
    /// Unlike the upper-case keys around them, these two are mixed case, so a case-sensitive lookup
    /// must use exactly this spelling.
    /// </summary>
    public const string C_Ident_ZFA_DefaultDTBack = "CallDefaultDTBack";
    public const string C_Ident_ZFA_DefaultOrdBack = "CallDefaultOrdBack";

    public const string C_Ident_TO_DSfGIP = "DSFGIPTIMEOUT";

    #endregion

    #region Sektion - METERING_ONL_SETTINGS

    /// <summary>
    /// This section and LICENSE, IMAGES and FORMATS have only a section name constant here, with no
    /// key identifiers listed.
    /// </summary>
    public const string C_Section_MeteringOnlSettings = "METERING_ONL_SETTINGS";

    #endregion

    #region Sektion - LICENSE

    public const string C_Section_Licence = "LICENSE";
    #endregion

    #region Sektion - IMAGES
    public const string C_Section_Images = "IMAGES";
    #endregion

    #region Sektion - DATABASE

    public const string C_Section_DataBase = "DATABASE";
    public const string C_Ident_Info_DataStorageType = "DATASTORAGETYPE";
    public const string C_Ident_Info_DatabaseName = "DATABASENAME";
    public const string C_Ident_Info_TableSchema = "TBSCHEMA";
    public const string C_Ident_Info_MasterRecords = "MASTERRECORDS";
    public const string C_Ident_Info_ArchiveData = "ARCHIVEDATABASE";
    public const string C_Ident_Info_EventData = "EVENTDATABASE";

    #endregion

    #region Sektion - FORMATS

    public const string C_Section_Formats = "FORMATS";

    #endregion

    #region Mirozo.ini

    public const string C_IniKey_WorkDir = "DIR_WORK";
    public const string C_IniKey_Language = "LANGUAGE";
    /// <summary>
    /// Same text as C_Ident_File_SignatureModule, just as C_IniKey_WorkDir repeats
    /// C_Ident_Path_WorkFiles; changing one constant does not change the other.
    /// </summary>
    public const string C_IniKey_SignatureModule = "SIGNATUREMODULE";
    public const string C_IniKey_DelSigFilesIn = "DELETESIGFILESIN";
    public const string C_IniKey_DelSigFilesOut = "DELETESIGFILESOUT";

    #endregion

    #region Acquisition

    public const Byte C_AcquisitionRetry = 2;

    /// <summary>
    /// Byte group numbers 0 to 3; zero is both the common group and the default value of an unset
    /// Byte.
    /// </summary>
    public const Byte C_Group_DSfGCommon = 0;
    public const Byte C_Group_MRG2100D = 1;
    public const Byte C_Group_ERZ2200 = 2;
    public const Byte C_Group_EC900 = 3;

    #region Trigger-Dateien

    public const String C_FileExt_Text = ".txt";
    public const String C_FileExt_Trigger = ".tst";

    public const String C_FilePrefix_Start = "START_";
    public const String C_FilePrefix_Stop = "STOP_";

    /// <summary>
    /// The template repeats .tst literally instead of using C_FileExt_Trigger, so changing that
    /// constant leaves trigger names unchanged.
    /// </summary>
    public const String C_FileName_Trigger = "{0}.tst";
    /// <summary>
    /// Built at compile time: String.Format with "A1" gives START_A1.tst here and STOP_A1.tst for
    /// the stop variant.
    /// </summary>
    public const String C_FileName_TriggerStart = C_FilePrefix_Start + C_FileName_Trigger;
    public const String C_FileName_TriggerStop = C_FilePrefix_Stop + C_FileName_Trigger;

    #endregion

    #region Anfragedateien

    public const String C_FileExt_Xml = ".xml";

    public const String C_FilePrefix_Req = "REQ_";
    public const String C_FilePrefix_ReqStart = "REQSTART_";
    public const String C_FilePrefix_ReqStop = "REQSTOP_";

    /// <summary>
    /// REQ_*.txt matches REQ_PC_STOP.txt but not REQSTOP_ or REQSTART_ files, since those have S
    /// instead of an underscore after REQ; hence the separate stop mask.
    /// </summary>
    public const String C_FileMask_Req = C_FilePrefix_Req + "*" + C_FileExt_Text;
    public const String C_FileMask_ReqStop = C_FilePrefix_ReqStop + "*" + C_FileExt_Text;
    public const String C_FileName_Req_PC_Stop = C_FilePrefix_Req + "PC_STOP" + C_FileExt_Text;

    #endregion

    #region Accepterdefinitionsdateien

    /// <summary>
    /// The definition extension reuses .xml, so the mask is ACCDEF_*.xml and formatting the name
    /// with 7 gives ACCDEF_7.xml.
    /// </summary>
    public const String C_FileExt_AccDef = C_FileExt_Xml;
    public const String C_FilePrefix_AccDef = "ACCDEF_";
    public const String C_FileMask_AccDef = C_FilePrefix_AccDef + "*" + C_FileExt_AccDef;
    public const String C_FileName_AccDef = C_FilePrefix_AccDef + "{0}" + C_FileExt_AccDef;

    #endregion

    #region Accepter-Dateien

    /// <summary>
    /// The AccRingWait, AccRingIdent and AccRingUnknown names all end in .tst; only the ident one
    /// is built from a prefix constant, giving ACCIdent_{0}.tst.
    /// </summary>
    public const String C_FileName_AccRingWait = "ACCRING_{0}.tst";
    public const String C_FilePrefix_AccRingIndent = "ACCIdent_";
    public const String C_FileName_AccRingIdent = C_FilePrefix_AccRingIndent + "{0}.tst";
    public const String C_FileName_AccRingUnknown = "ACCUnknown_{0}.tst";

    /// <summary>
    /// These resolve to REQSTART_ACC.txt and REQSTOP_ACC.txt; the stop file matches
    /// C_FileMask_ReqStop, while no start mask is defined.
    /// </summary>
    public const String C_FileName_ReqStartAcc = C_FilePrefix_ReqStart + "ACC.txt";
    public const String C_FileName_ReqStopAcc = C_FilePrefix_ReqStop + "ACC.txt";

    #endregion

    #region Parameterlistendateien

    public const String C_FileName_MasterRecordXmlDefault = "MIROZO_MasterRecords.XML";

    public const String C_FileName_DFUNG2EcoGate = "M900_NG_2_EGD.txt";
    public const String C_FileName_DParamListXmlDefault = "DSfG_ParamDef_Default.XML";

    #endregion

    #region Vorlagendateien

    public const String C_FileName_CalibTemplate_EcoPT = "Eco-pT Kalibration.dotx";
    public const String C_FileName_OpDiaryTemplate_EcoGate = "OperationDiary_EcoGate.docx";
    public const String C_FileName_AditTrailTemplate_EcoGate = "AuditTrail_EcoGate.docx";

    #endregion

    #region Module

    /// <summary>
    /// Extensions appear both as .EXE and .exe; Windows file lookup ignores case, but plain
    /// String.Equals comparisons of these names do not.
    /// </summary>
    public const String C_FileName_EXE_ReadConfig = "ES_ReadDeviceConfig.EXE";
    public const String C_FileName_EXE_Request_DSfG = "ES_Requester_DSfG.EXE";
    public const String C_FileName_EXE_Request_Modbus = "ES_Requester_Modbus.EXE";
    public const String C_FileName_EXE_Request_LIS200 = "ElsterVisu.EXE";
    public const String C_FileName_EXE_Request_IEC1107 = "ES-IEC1107Visu.EXE";
    public const String C_FileName_EXE_PushAccept_DModem = "ES_RE_DSfG_Modem.EXE";
    public const String C_FileName_EXE_Collector_Files = "ES_CollectorOnlineValues.EXE";

    public const String C_FileName_EXE_EncoreVisu = "ENCOREVISU.EXE";

    public const String C_Filename_ESGate = "GateVisu.EXE";
    public const String C_FileName_ESDataVisu = "ES-MeteringDataVisu.exe";
    public const String C_FileName_ESSignature = "VerifySignature.exe";
    public const String C_FileName_ERZ2000NGRemote = "ERZ2000NGVisu.exe";

    public const String C_DefaultOnlValFile = "onlval.xml";

    #endregion

    #endregion  

    #region Datenbank

    public const Int32 C_ArchiveInterval = 10;

    /// <summary>
    /// Access levels are single upper-case characters; char comparison is case-sensitive, so 'l'
    /// would not match C_Access_ReadOnly.
    /// </summary>
    public const Char C_Access_ReadOnly = 'L';
    public const Char C_Access_Write = 'S';
    public const Char C_Access_User = 'B';
    public const Char C_Access_Verfication = 'E';
    public const Char C_Access_Manufcturer = 'W';

    public const String C_ValType_Counter = "ZS";
    public const String C_ValType_Impulse = "ZW";
    public const String C_ValType_Analogue = "MW";
        
    /// <summary>
    /// Same letters as the AbrfCallTypes strings but typed as Char, so comparing them needs a
    /// conversion such as ToString(); 'A' == "A" does not compile.
    /// </summary>
    public const Char C_DataType_Archives = 'A';
    public const Char C_DataType_Messages = 'M';
    public const Char C_DataType_Parameter = 'P';
        
    #endregion

    #region Formatierungen

    /// <summary>
    /// Technical stamps are 14 digits without separators, so they sort as text in time order; the
    /// WithMs variant adds three millisecond digits for 17.
    /// </summary>
    public const String C_FormatDateTime_Technical = "yyyyMMddHHmmss";
    public const String C_FormatDateTime_TechnicalWithMs = "yyyyMMddHHmmssfff";
    public const String C_FormatDate_ISO8601 = "yyyy-MM-dd";
    /// <summary>
    /// ISO8601, Excel and Display share this identical pattern; ISO8601_2 has two spaces between
    /// date and time, and LIS200 uses a comma.
    /// </summary>
    public const String C_FormatDateTime_ISO8601 = "yyyy-MM-dd HH:mm:ss";
    public const String C_FormatDateTime_LIS200 = "yyyy-MM-dd,HH:mm:ss";
    public const String C_FormatDateTime_ISO8601_2 = "yyyy-MM-dd  HH:mm:ss";
    public const String C_FormatDateTime_Excel = "yyyy-MM-dd HH:mm:ss";
    /// <summary>
    /// In .NET custom formats, / and : are the culture's date and time separators, so EU and US
    /// output may not contain slashes; the two differ only in day-month order.
    /// </summary>
    public const String C_FormatDateTime_EU = "dd/MM/yyyy HH:mm:ss";
    public const String C_FormatDateTime_US = "MM/dd/yyyy HH:mm:ss";
    /// <summary>
    /// MMM inserts an abbreviated month name, which depends on the formatting culture.
    /// </summary>
    public const String C_FormatDateTime_SqlServer = "yyyyMMMdd HH:mm:ss.fff";
    /// <summary>
    /// F0 rounds to whole digits (12.6 gives 13), F4 pads to four decimals (1.5 gives 1.5000), e8
    /// gives eight mantissa decimals (1234.5 gives 1.23450000e+003), and x4 writes at least four
    /// lower-case hex digits (255 gives 00ff).
    /// </summary>
    public const String C_FormatNumber_Integer = "F0";
    public const String C_FormatNumber_Float = "F4";
    public const String C_FormatNumber_Exponential = "e8";
    public const String C_FormatNumber_String = "";
    public const String C_FormatNumber_Hex = "x4";
    public const String C_FormatNumber_IPAddress = "{0:###}.{1:###}.{2:###}.{3:###}";
    public const String C_FormatDateTime_Display = "yyyy-MM-dd HH:mm:ss";

    #endregion  

    #region Log
    public const int C_MaxLogLineCount = 1000;
    public const int C_MaxLogListCount = 10000;

    #endregion  

    #region Timeouts

    /// <summary>
    /// Per its own comment, 10000 here means 10 seconds, so this value is in milliseconds.
    /// </summary>
    public const int C_DSingleParamTimeout = 10000; //10sec!!!!!
    public const int C_DTimeoutWieser = 55000;
    public const int C_DTimeoutFlowComp = 24000;

    /// <summary>
    /// Each Modbus transport has a _1 and a _2 value, with _1 the larger: 3000/1500 for ASCII,
    /// 1000/20 for RTU and 2000/200 for TCP.
    /// </summary>
    public const int C_MBTimoutAscii_1 = 3000;
    public const int C_MBTimoutAscii_2 = 1500;

    public const int C_MBTimoutRtu_1 = 1000;
    public const int C_MBTimoutRtu_2 = 20;

    public const int C_MBTimoutTcp_1 = 2000; //Return-Timeout für Verbindungsaufbau (zZ: bei jeder neuen Variable [mit neuer IP geht's viel schneller])
    public const int C_MBTimoutTcp_2 = 200;

    #endregion

    #region Variablentypen

    #region Messwerte

    /// <summary>
    /// Measurement types are single characters; 'i' for IP address differs from 'I' for integer
    /// only by case, so comparisons must stay case-sensitive.
    /// </summary>
    public const Char C_MVarType_String = 'S';
    public const Char C_MVarType_NString = 'N';
    public const Char C_MVarType_Char = 'C';
    public const Char C_MVarType_Integer = 'I';
    public const Char C_MVarType_Word = 'W';
    public const Char C_MVarType_LongInt = 'L';
    public const Char C_MVarType_DWord = 'D';
    public const Char C_MVarType_ShortInt = 'R';
    public const Char C_MVarType_Float = 'F';
    public const Char C_MVarType_Extended = 'E';
    public const Char C_MVarType_Exponential = 'X';
    public const Char C_MVarType_Bool = 'Y';
    public const Char C_MVarType_Hex = 'H';
    public const Char C_MVarType_Unix = 'U';
    public const Char C_MVarType_IPAdress = 'i';

    #endregion

    #region Parameter

    /// <summary>
    /// Parameter types are digit characters, not numbers: casting '1' to int gives 49, so compare
    /// against these chars or subtract '0'.
    /// </summary>
    public const Char C_DVarType_String = '1';
    public const Char C_DVarType_Integer = '2';
    public const Char C_DVarType_Float = '3';
    public const Char C_DVarType_Exponential = '4';
    public const Char C_DVarType_Bool = '5';
    public const Char C_DVarType_Hex = '6';
    public const Char C_DVarType_UnixTime = '7';

    public const Char C_D_Instanztyp_GasBegleit = 'A';
    public const Char C_D_Instanztyp_Blende = 'B';
    public const Char C_D_Instanztyp_DFU = 'D';
    public const Char C_D_Instanztyp_DFU2 = 'E';
    public const Char C_D_Instanztyp_Counter = 'F';
    public const Char C_D_Instanztyp_Gas = 'G';
    public const Char C_D_Instanztyp_Rev = 'M';
    public const Char C_D_Instanztyp_Odor = 'O';
    public const Char C_D_Instanztyp_KGM = 'Q';
    public const Char C_D_Instanztyp_Prot = 'P';
    public const Char C_D_Instanztyp_Reg = 'R';
    public const Char C_D_Instanztyp_Strg = 'S';
    public const Char C_D_Instanztyp_Umw = 'U';
    public const Char C_D_Instanztyp_Wieser = 'W';
    public const Char C_D_Instanztyp_unbest = 'X';

    /// <summary>
    /// C_DID is zero and sets no bit; the rest are distinct powers of two from 1 to 16384, so they
    /// combine with | or + and are tested with (mask &amp; flag) != 0.
    /// </summary>
    public const Int32 C_DID = 0;
    public const Int32 C_TID = 1;
    public const Int32 C_BLO = 2;
    public const Int32 C_BNR = 4;
    public const Int32 C_DNO = 8;
    public const Int32 C_NTY = 16;
    public const Int32 C_DFO = 32;
    public const Int32 C_DEB = 64;
    public const Int32 C_ZAE = 128;
    public const Int32 C_PAS = 256;
    public const Int32 C_DTY = 512;
    public const Int32 C_ABS = 1024;
    public const Int32 C_EMF = 2048;
    public const Int32 C_TDA = 4096;
    public const Int32 C_TTI = 8192;
    public const Int32 C_PTB = 16384;
    /// <summary>
    /// Sum of the eight flags C_TID through C_ZAE: 1+2+4+8+16+32+64+128 = 255, the low eight bits;
    /// because the bits are distinct, the sum equals their bitwise OR.
    /// </summary>
    public const Int32 C_DID_DataSimple = C_TID + C_BLO + C_BNR + C_DNO + C_NTY + C_DFO + C_DEB + C_ZAE;

    /// <summary>
    /// Conversion result codes: zero means success, 1 to 16 and 30 to 31 are individual errors,
    /// with no constants between 16 and 30.
    /// </summary>
    public const Int32 DSFGKONVERR_OK = 0;
    public const Int32 DSFGKONVERR_HEADER = 1;
    public const Int32 DSFGKONVERR_DATA = 2;
    public const Int32 DSFGKONVERR_FILEACCESS = 3;
    public const Int32 DSFGKONVERR_INDEX = 4;
    public const Int32 DSFGKONVERR_NODATA = 5;
    public const Int32 DSFGKONVERR_KONFDATA = 6;
    public const Int32 DSFGKONVERR_UNKNOWNLBSOURCE = 7;
    public const Int32 DSFGKONVERR_ZAE_SOLL_IST = 8;
    public const Int32 DSFGKONVERR_FILENOTFOUND = 9;
    public const Int32 DSFGKONVERR_INVVALUE = 10;
    public const Int32 DSFGKONVERR_INVTIME = 11;
    public const Int32 DSFGKONVERR_INVNUMBER = 12;
    public const Int32 DSFGKONVERR_INVADDR = 13;
    public const Int32 DSFGKONVERR_INVSTATE = 14;
    public const Int32 DSFGKONVERR_INVCRC = 15;
    public const Int32 DSFGKONVERR_EMPTYREC = 16;
    public const Int32 DSFGKONVERR_DATACHECK_INTERN = 30;
    public const Int32 DSFGKONVERR_DATAKONV_INTERN = 31;

    /// <summary>
    /// Signature-check codes 92 and 93 lie at or above this floor of 90; since AA codes start at
    /// 100, a test for &gt;= 90 also catches them, so check the higher floor first.
    /// </summary>
    public const Int32 C_MinCode_DSfGKonvErr_SigVerify = 90;
    public const Int32 DSFGKONVERR_SIGVERIFY_INVALID = 92;
    public const Int32 DSFGKONVERR_SIGVERIFY_NOTVERIFIED = 93;

    public const Int32 C_MinCode_DSfGKonvErr_AA = 100;

    /// <summary>
    /// The first AA code equals C_MinCode_DSfGKonvErr_AA, so code &gt;= 100 covers this whole 100
    /// to 105 range.
    /// </summary>
    public const Int32 DSFGKONVERR_AA_NICHT_PLAUSIBEL = 100;
    public const Int32 DSFGKONVERR_AA_BESTAETIGUNG = 101;
    public const Int32 DSFGKONVERR_AA_KEINE_BERECHTIGUNG = 102;
    public const Int32 DSFGKONVERR_AA_UNBEKANNT = 103;
    public const Int32 DSFGKONVERR_AA_NICHT_BEHAND = 104;
    public const Int32 DSFGKONVERR_AA_SONSTIGE = 105;

    /// <summary>
    /// The numeric values 100 and 5 carry the same names as the mixed-case ZFASETTINGS keys
    /// CallDefaultOrdBack and CallDefaultDTBack.
    /// </summary>
    public const Int32 C_CallDefaultOrdBack = 100;
    public const Int32 C_CallDefaultDTBack = 5;

    #endregion

    #endregion
  }
}
