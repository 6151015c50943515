/*
 * Builds and reads licence and password strings. Text passes through two reversible stages. First,
 * CodeLizenzString, reached through EncodeString and DecodeString, pads the text with random
 * characters and shifts each character by an offset that moves up and down. Second,
 * CharStrToIntStr writes each character as two hex digits in reverse order with digits and letters
 * swapped, and IntStrToCharStr undoes this. The creation methods build plain licence text through
 * GD_PasswordLvl, then encode it and convert it to hex text; GetLicenceStringForLicenceFile first
 * undoes both stages. The query methods open a GD_PasswordLvl for a module and config file and
 * compare its dates and option flags with today.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
  public static class GD_Password_Utils
  {
    /// <summary>
    /// Limit kinds passed to GD_PasswordLvl. CreateLicenceString uses LimitFntcns; the demo path
    /// uses Limited, and uses unlimited only in its gatevisu branch.
    /// </summary>
    public const byte C_LicPrefix_unlimited = 1;
    public const byte C_LicPrefix_Limited = 2;
    public const byte C_LicPrefix_LimitFntcns = 3;

    private const byte C_MaxLength_ExeName = 80;
    /// <summary>
    /// Defaults for the character shift in CodeLizenzString. Encoding and decoding must use the
    /// same offset, cycle and step, or the text does not come back.
    /// </summary>
    private const byte C_Encode_Offset = 50;
    private const byte C_Encode_Zyklus = 5;
    private const byte C_Encode_Step = 3;

    public static string MyGetComputerName()
    {
      return Environment.MachineName;
    }

    public static DateTime GetUnlimitedDt()
    {
      return new DateTime(2101, 1, 1);
    }

    internal static bool IsOdd(int i)
    {
      if ((i % 2) == 0)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Any 'x' or '$' in the text switches to hex parsing after leading 'x' and '$' characters are
    /// trimmed, so "$1F" gives 31 and "42" gives 42. Text that does not parse returns iDefault.
    /// </summary>
    internal static int MyAnsiStrToInt(string s, int iDefault = 0)
    {
      int iVal;
      if ((s.ToLower().Contains('x')) || (s.ToLower().Contains('$')))      
      {
        if (int.TryParse(s.ToLower().TrimStart('x', '$'), System.Globalization.NumberStyles.HexNumber, null, out iVal))
        {
          return iVal;
        }
      }
      else if (int.TryParse(s, out iVal))
      {
        return iVal;
      }
      return iDefault;
    }

    internal static int MyAnsiStrToIntDef(string s, int iDefault)
    {
      return MyAnsiStrToInt(s, iDefault);
    }

    public static string DateToIntStr(System.DateTime dt)
    {
      double iSerDate = 0;
      // Dates at or before DateTime(0) stay 0 and come out as "00000".
      if (dt > new DateTime(0))
      {
        iSerDate = dt.ToOADate();
      }
      // The OLE Automation serial is printed with no decimals, so a time of day is rounded to a
      // whole day, and IntStrToDate reads it back as a whole day.
      return string.Format("{0:00000}", iSerDate);
    }

    public static string IntegerTo4String(int i)
    {
      return string.Format("{0:0000}", i);
    }

    internal static System.DateTime IntStrToDate(string s)
    {
      // Text that does not parse becomes serial 0, the OLE Automation base date.
      return System.DateTime.FromOADate(MyAnsiStrToIntDef(s, 0));
    }

    /// <summary>
    /// Walks the input from its last character to its first. Each character is cast to a byte and
    /// written as two hex digits, which are also taken last to first. Hex letters A–F become digits
    /// 0–5 and hex digits 0–9 become letters A–J. Example: "A" is byte 41 in hex, reversed to "14",
    /// then mapped to "BE". The output is twice as long as the input.
    /// </summary>
    public static string CharStrToIntStr(string sString)
    {
      string sHex;
      //Digits
      char[] cA = "ABCDEF".ToCharArray();
      char[] cB = "0123456789".ToCharArray();
      string sOut = string.Empty;
      //umgekehrt abwickeln
      for (int iLauf = sString.Length - 1; iLauf >= 0; iLauf--)
      {
        sHex = ((byte)sString[iLauf]).ToString("X2");
        for (int iLauf2 = sHex.Length - 1; iLauf2 >= 0; iLauf2--)
        {
          char cIn = sHex[iLauf2];
          if (cA.Contains(cIn))
          {
            // (byte)'A' is 65, so 'A'..'F' give "0".."5" and the first character is kept.
            cIn = ((byte)cIn - 65).ToString()[0];
          }
          else if (cB.Contains(cIn))
          {
            cIn = (char)(65 + (MyAnsiStrToInt(cIn.ToString())));
          }
          sOut += cIn.ToString();
        }
      }
      return sOut;
    }

    /// <summary>
    /// Inverse of CharStrToIntStr. It reads the text from the end in pairs and maps each pair back
    /// from its last character, turning letters into digits and digits 0–5 into A–F. It then parses
    /// the pair as hex to get one character. Example: "BE" gives 'E'→'4' and 'B'→'1', so "41",
    /// which is 'A'. With an odd length, the first character is never read, because the loop stops
    /// at index 1.
    /// </summary>
    public static string IntStrToCharStr(string sString)
    {
      //Digits
      char[] cA = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
      char[] cB = "0123456789".ToCharArray();
      string sOut = "";
      string sCompress = sString.ToUpper();
      //umgekehrt abwickeln
      for (int iLauf = sCompress.Length - 1; iLauf >= 1; iLauf -= 2)
      {
        string sSub2 = sCompress.Substring(iLauf - 1, 2);
        string sNewSub = "";
        for (int iLauf2 = sSub2.Length - 1; iLauf2 >= 0; iLauf2--)
        {
          char cIn = sSub2[iLauf2];
          if (cA.Contains(cIn))
          {
            cIn = ((byte)cIn - 65).ToString()[0];
          }
          else if (cB.Contains(cIn))
          {
            cIn = (char)(65 + MyAnsiStrToInt(cIn.ToString()));
          }
          sNewSub = sNewSub + cIn.ToString();
        }
        // The "$" prefix makes MyAnsiStrToInt parse as hex; a pair that does not parse yields
        // character 0.
        sOut = sOut + ((char)MyAnsiStrToInt("$" + sNewSub)).ToString();
      }
      return sOut;
    }

    /// <summary>
    /// Renders text for display. Umlauts, ß and characters whose low byte is 32–127 are kept as
    /// they are; any other character becomes "&lt;n&gt;" with its low byte, so '€' (U+20AC) shows
    /// as "&lt;172&gt;".
    /// </summary>
    public static string MyCharStrToString(string s)
    {
      string sOut = "";
      string tx = s;
      foreach (var myChar in tx)
      {
        sOut += MyCharToString(myChar);
      }
      return sOut;
    }

    private static string MyCharToString(char thisChar)
    {
      // Umlauts are tested first, because their low bytes, such as 'ä' = 228, fall outside 32–127
      // and would otherwise be shown as numbers.
      if ((new char[] { 'ä', 'Ä', 'ö', 'Ö', 'ü', 'Ü', 'ß' }).Contains(thisChar))
      {
        return thisChar.ToString();
      }
      byte bChar = (byte)thisChar;
      if (bChar >= 32 && bChar <= 127)
      {
        return thisChar.ToString();
      }
      return "<" + ((byte)thisChar) + ">";
    }

    public static bool IsModuleLicenced(string sModule, MyConfigFile pIni, string sIniFile)
    {
      using (var PC = new GD_PasswordLvl(sModule, pIni, sIniFile))
      {
        if (PC.FPcLicence)
        {
          // The licence date is compared with today's date at midnight, so a licence that ends
          // today still passes.
          if ((PC.FLicenceDate >= System.DateTime.Now.Date))
          {
            return true;
          }
        }
      }
      return false;
    }


    public static System.DateTime GetModuleLicenceDate(string sModule, MyConfigFile pIni, string sIniFile)
    {
      System.DateTime dt;
      using (var PC = new GD_PasswordLvl(sModule, pIni, sIniFile))
      {
        dt = PC.FLicenceDate;
        // Any time part of the licence date is dropped, so callers get a pure date.
        dt = dt.Date;
      }
      return dt;
    }


    /// <summary>
    /// IsOptionLicenced
    /// </summary>
    /// <param name="sModule">Anwendung (Max 10 Zeichen: SnapAppName.PadRight(10 , ' ').Substring(0, 10)</param>
    /// <param name="iOptId">0-4</param>
    /// <param name="pIni">Lese-Handle für Ini</param>
    /// <param name="sIniFile">Zu lesende Ini-Datei</param>
    /// <returns></returns>
    public static bool IsOptionLicenced(string sModule, byte iOptId, MyConfigFile pIni, string sIniFile)
    {
      using (var PC = new GD_PasswordLvl(sModule, pIni, sIniFile))
      {
        // Maps iOptId 0–4 to slots 1–5 of FOptions and FOptionLimits. An option passes if its flag
        // is set or its limit date is today or later; an iOptId above 4 matches no slot and gives
        // false.
        for (int i = 1; i <= 5; i++)
        {
          if (iOptId == (i - 1))
          {
            if (PC.FOptions[i])
            {
              return true;
            }
            else if ((PC.FOptionLimits[i] >= System.DateTime.Now.Date))
            {
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// GetRequestCRC - World Read Only Function
    /// </summary>
    /// <param name="sModule">Modul</param>
    /// <param name="sConfig">PC in Config-File</param>
    /// <returns></returns>
    public static string GetRequestCRC(string sModule, string sConfig)
    {
      // No config handle is passed, only the config file name.
      using (var PC = new GD_PasswordLvl(sModule, null, sConfig))
      {
        return PC.GetRequestStringEncoded();
      }
    }

    /// <summary>
    /// Decrypt LicenceRequest String
    /// </summary>
    /// <param name="sSentLincence">Programm verschlüsselter Request</param>
    /// <param name="sModule">Optionales Modul</param>
    /// <returns>Zur Lizenzdatei hinzuzufügender Text</returns>
    public static string GetLicenceStringForLicenceFile(string sSentLincence, string sModule)
    {
      using (var PC = new GD_PasswordLvl("", null, ""))
      {
        string sDecoded = sSentLincence;
        // Undoes both stages of the request (hex text back to characters, then the shift), lets
        // GD_PasswordLvl build the plain licence line, then applies both stages again in the
        // opposite order.
        sDecoded = IntStrToCharStr(sDecoded);
        sDecoded = DecodeString(sDecoded, C_Encode_Offset, C_Encode_Zyklus, C_Encode_Step);
        sDecoded = PC.GetLicenceStringForLicenceFileUncoded(sDecoded, sModule);
        sDecoded = EncodeString(sDecoded, C_Encode_Offset, C_Encode_Zyklus, C_Encode_Step);
        sDecoded = CharStrToIntStr(sDecoded);
        return sDecoded;
      }
    }

    /// <summary>
    /// GetOptionsString
    /// </summary>
    /// <param name="sOptions">Halbdynamischer Wert optionen isrc von starter easyrcg.ini/Options ABER maximal 5 Zeichen.</param>
    /// <param name="bCreateForPCName">true = sComputerNachTelefon wird als PC-Name in Losung einbezogen</param>
    /// <param name="dtLicLimit">Datum</param>
    /// <returns>Liste von Strings - max 5 Zeichen</returns>
    public static List<string> GetOptionsString(string sOptions, DateTime dtLicLimit, bool bCreateForPCName)
    {
      List<string> pRetVal = new List<string>();
      using (var PC = new GD_PasswordLvl("", null, ""))
      {
        // Always returns five entries, one per option position. Position i is enabled when
        // character i of sOptions is '1'; missing or other characters give "". Example: "101"
        // gives entries 1 and 3 filled and the rest empty.
        for (int i = 1; i <= 5; i++)
        {
          if ((sOptions.Length >= i) && (sOptions[i - 1] == '1'))
          {
            //rund Prod-Crypt - Stat/Use wird aktiviert
            if (bCreateForPCName)
            {
              // Entries tied to a PC name carry "1" plus the OLE serial of the limit; the other
              // form carries the limit as "yyMM".
              pRetVal.Add("1" + DateToIntStr(dtLicLimit));
            }
            else
            {
              pRetVal.Add(dtLicLimit.ToString("yyMM"));
            }
          }
          else
          {
            pRetVal.Add("");
          }
        }
      }
      return pRetVal;
    }

    /// <param name="sRequestOrPC">Angabe, ob der Call vom Hersteller erfolgt (Aufruf mit Request / UnCoded-Offen) oder vom Kunden (Aufruf mit PC-Name)</param>
    /// <param name="sApplication">Anforderer - Mit GetEXEName_WIthoutPath() wird die EXE ermittelt - Max 10 Zeichen. Von rund soll die Anwendung RUND genutzt werden</param>
    /// <param name="sOptions">Halbdynamische Funktionen / Halbdynamischer Wert options aus ESRCG-Starter.EXE.ini??? Aber Max 5 Zeichen!!!</param>
    /// <param name="sIniFile">VIP-Ini gewünscht??? then sIniFile := cStandardVIPIni ELSE sIniFile := cOpenIni;</param>
    /// <returns></returns>
    public static string CreateLicenceString(string sRequestOrPC, string sApplication, string sOptions, string sIniFile)
    {
      byte iStat = C_LicPrefix_Limited;
      byte iLimited = C_LicPrefix_LimitFntcns;
      //C_LicPrefix_unlimited = 1 ; C_LicPrefix_Limited = 2
      DateTime dtDt = DateTime.Now.AddMonths(iStat);
      if (iLimited == C_LicPrefix_unlimited)
      {
        dtDt = GetUnlimitedDt();
      }
      if (iLimited == C_LicPrefix_LimitFntcns)
      {
        dtDt = new System.DateTime(dtDt.Year, dtDt.Month, 15);
      }

      string s = sRequestOrPC;
      string p = sRequestOrPC;
      string sApp = sApplication;
      string sTmpLicObject = "";

      using (var PC = new GD_PasswordLvl(sApp, null, sIniFile))
      {
        List<string> sOptionsTmp = null;
        // s and p both hold sRequestOrPC, so this branch runs whenever the input and app name are
        // both non-empty. The request branch below is reached only when sApp is empty.
        if ((p != "") && (sApp != ""))
        {
          //rund Prod-Crypt - Stat/Use wird aktiviert = '111111111'
          sOptionsTmp = GetOptionsString(sOptions, dtDt, true);
          sTmpLicObject = PC.GetLicenceString(p, sApp, sOptionsTmp, iLimited, dtDt);
        }
        else if (s != "")
        {
          //Zählung der Lizenzen - Request-Code wird decodiert.
          string ss = s;
          // The request arrives in encoded form, so both stages are undone before GD_PasswordLvl
          // reads it.
          ss = IntStrToCharStr(ss);
          ss = DecodeString(ss, C_Encode_Offset, C_Encode_Zyklus, C_Encode_Step);

          //rund Prod-Crypt - Stat/Use wird aktiviert = '111111111', Wird aus den globalen Werten gezogen
          //Option <> PC
          sOptionsTmp = GetOptionsString(sOptions, dtDt, false);
          sTmpLicObject = PC.GetLicenceStringUncoded(iLimited, sOptionsTmp, ss);
        }

        // If neither branch ran, the empty string is still encoded; padding makes it three random
        // characters, so the result is six hex-text characters rather than "".
        sTmpLicObject = EncodeString(sTmpLicObject, C_Encode_Offset, C_Encode_Zyklus, C_Encode_Step);
        sTmpLicObject = CharStrToIntStr(sTmpLicObject);
      }
      return sTmpLicObject;
    }

    /// <summary>
    /// CreateDemoLicenceString
    /// </summary>
    /// <param name="sApplication">Anwendung</param>
    /// <param name="dt">Nur Parameter, wenn EPLZählerStandModule (Sonderversion Vergangenheit) genutzt wird</param>
    /// <returns></returns>
    public static string CreateDemoLicenceString(string sApplication, System.DateTime dt, string sIniFile)
    {
      //Heute + xx Monate
      byte iStat = C_LicPrefix_unlimited;
      byte iLimited = C_LicPrefix_Limited;
      // iStat is used as a month count: the demo limit is one month after dt. All option
      // characters are '1', but GetOptionsString reads only the first five.
      DateTime dtDt = dt.AddMonths(iStat);
      string sComputerNachTelefon = MyGetComputerName();
      //Prod-Crypt - Stat/Use wird aktiviert
      string sOptions = "111111111";
      string sApp = sApplication;
      string sTmpLicObject = "";

      using (var PC = new GD_PasswordLvl(sApp, null, sIniFile))
      {
        if ((sComputerNachTelefon != "") && (sApp != ""))
        {
          List<string> sOptionsTmp = GetOptionsString(sOptions, dtDt, true);
          // For "gatevisu" (any case), the first two option entries are replaced by entries with a
          // far-future limit.
          if (sApplication.ToLower() == "gatevisu")
          {
            List<string> sOptionsTmp2 = GetOptionsString(sOptions, new System.DateTime(2100, 1, 1), true);
            for (int i = 0; i <= 1; i++)
            {
              sOptionsTmp[i] = sOptionsTmp2[i];
            }
          }
          sTmpLicObject = PC.GetLicenceString(sComputerNachTelefon, sApp, sOptionsTmp, iLimited, dtDt);
          if (sApplication.ToLower() == "gatevisu")
          {
            // This second call replaces the first result with an unlimited-kind licence that has
            // the far-future date.
            sTmpLicObject = PC.GetLicenceString(sComputerNachTelefon, sApp, sOptionsTmp, C_LicPrefix_unlimited, new System.DateTime(2100, 1, 1));
          }
        }
        // As in CreateLicenceString, encoding runs even when no licence was built, so an empty
        // result still becomes padded hex text.
        sTmpLicObject = EncodeString(sTmpLicObject, C_Encode_Offset, C_Encode_Zyklus, C_Encode_Step);
        sTmpLicObject = CharStrToIntStr(sTmpLicObject);
      }
      return sTmpLicObject;
    }

    /// <summary>
    /// Kodieren
    /// </summary>
    private static string CodeLizenzString(int iFaktor, string sString, byte iOffset = C_Encode_Offset, byte iZyklus = C_Encode_Zyklus, byte iStep = C_Encode_Step)
    {

      //Die Lizenz wird auch für die freien Funktionen verwendet und daher bekommt sie den freien Seed
      Random rnd = new Random();
      string sOut = "";
      string sIn = sString;
      // Encoding adds random padding: two leading characters, one before every 5-character chunk
      // after the first, and one at the end. Example: "ABCDEFG" becomes R R ABCDE R FG R, which is
      // 11 characters.
      if (iFaktor == 1)
      {
        // Random padding characters have codes from iOffset to 2*iOffset-1, which is 50..99 with
        // the defaults.
        sOut = sOut + ((char)(int)(iOffset + rnd.Next(iOffset))).ToString();
        sOut = sOut + ((char)(int)(iOffset + rnd.Next(iOffset))).ToString();
        while (sIn.Length > 0)
        {
          if (sOut.Length > 2)
          {
            sOut = sOut + ((char)(int)(iOffset + rnd.Next(iOffset))).ToString();
          }
          if (sIn.Length < 5)
          {
            sOut = sOut + sIn.Substring(0, sIn.Length);
            break;
          }
          else
          {
            sOut = sOut + sIn.Substring(0, 5);
            sIn = sIn.Remove(0, 5);
          }
        }
        sOut = sOut + ((char)(int)(iOffset + rnd.Next(iOffset))).ToString();
        sIn = sOut;
      }

      // Every character is shifted by iStepLoc, which starts at iOffset and moves by iStep per
      // position. The direction depends on whether (1-based position / iZyklus) is odd. With the
      // defaults, positions 1–4 shift by 53, 56, 59, 62 and positions 5–9 by 59, 56, 53, 50, 47.
      // The shift depends only on position, so iFaktor -1 reverses iFaktor 1.
      byte iStepLoc = iOffset;
      sOut = "";
      for (int iLauf = 1; iLauf <= sIn.Length; iLauf++)
      {
        if (IsOdd(iLauf / iZyklus))
        {
          iStepLoc -= iStep;
        }
        else
        {
          iStepLoc += iStep;
        }
        sOut = sOut + ((char)((byte)sIn[iLauf - 1] + iFaktor * iStepLoc)).ToString();
      }
      sIn = sOut;

      if (sIn.Length > 0)
      {
        // Decoding then removes the padding: it drops the first two characters and the last one,
        // and from the rest keeps 5 characters, skips 1, and repeats. "RRABCDERFGR" gives back
        // "ABCDEFG"; input shorter than 3 characters gives "".
        if (iFaktor == -1)
        {
          sOut = "";
          if (sIn.Length < (2 + 1))
          {
            //(Rnd1+Rnd2+MaxData+Rnd3)
            return sOut;
          }
          sIn = sIn.Substring(2, sIn.Length - 2);
          // Rnd1 + Rnd2
          sIn = sIn.Substring(0, sIn.Length - 1);
          // Rnd3
          while (sIn.Length > 0)
          {
            if (sIn.Length < (5 + 1))
            {
              sOut = sOut + sIn.Substring(0, sIn.Length);
            }
            else
            {
              sOut = sOut + sIn.Substring(0, 5);
            }
            if (sIn.Length < (5 + 1))
            {
              break;
            }
            sIn = sIn.Remove(0, (5 + 1));
          }
          sIn = sOut;
        }
      }
      return sIn;
    }

    /// <summary>
    /// Kodieren
    /// </summary>
    public static string EncodeString(string sString, byte iOffset = C_Encode_Offset, byte iZyklus = C_Encode_Zyklus, byte iStep = C_Encode_Step)
    {
      return CodeLizenzString(1, sString, iOffset, iZyklus, iStep);
    }

    /// <summary>
    /// Dekodieren
    /// </summary>
    public static string DecodeString(string sString, byte iOffset = C_Encode_Offset, byte iZyklus = C_Encode_Zyklus, byte iStep = C_Encode_Step)
    {
      return CodeLizenzString(-1, sString, iOffset, iZyklus, iStep);
    }

    /// <summary>
    /// EncodePassword
    /// </summary>
    /// <param name="sConfigFile">Wenn "" ist easyrcg.ini in Top-Verzeichnis maßgeblich</param>
    /// <returns></returns>
    public static string EncodePassword(string sPW, MyConfigFile pIni, string sConfigFile = "")
    {
      // Passwords are encoded only when the config says so; otherwise the plain text is returned
      // unchanged.
      if (ConfigUtilsMetering.GetPasswordEncoded(pIni, sConfigFile))
      {
        string s2 = GetEncodedString(sPW);
        if (s2 != "")
        {
          return s2;
        }
      }
      return sPW;
    }

    /// <summary>
    /// Kodieren
    /// </summary>
    /// <param name="s">String</param>
    /// <returns></returns>
    private static string GetEncodedString(string s)
    {
      // Shift first, then hex text; GetDecodedString undoes these in the reverse order.
      return CharStrToIntStr(EncodeString(s));
    }

    /// <summary>
    /// DecodePassword
    /// </summary>
    /// <param name="sConfigFile">Wenn "" ist easyrcg.ini in Top-Verzeichnis maßgeblich</param>
    /// <returns></returns>
    public static string DecodePassword(string sPW, MyConfigFile pIni, string sConfigFile = "")
    {
      // Falls back to the input when decoding yields "" or a character from 127 to 159. In those
      // cases the stored value is treated as not encoded.
      if (ConfigUtilsMetering.GetPasswordEncoded(pIni, sConfigFile))
      {
        string s2 = GetDecodedString(sPW);
        if (s2 == "")
        {
          return sPW;
        }
        //Wert nicht sicher gegeben: Behälter grösser als abzulegender Wert??? sonst ist die Codierung ESEZS, die zu entschlüsseln ist....
        string tmp = s2;
        foreach (char t in tmp)
        {
          if ((t > (char)126) && (t < (char)160))
          {
            return sPW;
          }
        }
        return s2;
      }
      else
      {
        return sPW;
      }
    }

    /// <summary>
    /// Decodieren
    /// </summary>
    /// <param name="s">String</param>
    /// <returns></returns>
    public static string GetDecodedString(string s)
    {
      // Reverse order of GetEncodedString: hex text back to characters, then the shift is undone.
      return DecodeString(IntStrToCharStr(s));
    }
  }
}
