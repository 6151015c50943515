using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities
{
    /// <summary>
    /// Häufig benötigte Funktionen
    /// </summary>
    public static class StringUtils
    {
        #region Konvertierungen

        /// <summary>
        /// DateTime to String
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <param name="sFormat">Format</param>
        /// <returns>String</returns>
        public static string DateTimeToString(DateTime dt, string sFormat)
        {
            // Min- und Max-Datum sind ungültig und werden nicht zurückgegeben
            if ((dt == DateTime.MinValue) || (dt == DateTime.MaxValue))
            {
                // DateTime.MinValue and MaxValue serve as the "no date" marker, so they give an
                // empty string rather than a formatted value.
                return "";
            }
            try
            {
                return dt.ToString(sFormat);
            }
            catch
            {
                // An invalid format string makes ToString throw. Callers get an empty string
                // instead, the same result as for a missing date.
                return "";
            }
        }

        /// <summary>
        /// String to DateTime
        /// </summary>
        /// <param name="sDt">Datumsstring</param>
        /// <param name="sFormat">Format</param>
        /// <returns>DateTime</returns>
        public static DateTime StringToDateTime(string sDt, string sFormat)
        {
            try
            {
                // Null, empty text and any parse failure all map to DateTime.MinValue, the same
                // "no date" marker the formatting methods turn back into "".
                if (string.IsNullOrEmpty(sDt)) return DateTime.MinValue;
                // Datum in der Zeichenkette beinhaltet ?
                if (sDt.Contains("?")) return DateTime.MinValue;
                // Parsing uses the invariant culture, so the result does not depend on the
                // machine's regional settings. The text must match sFormat exactly; for example
                // "2023-01-05" does not parse with "yyyy-MM-dd HH:mm:ss".
                return DateTime.ParseExact(sDt, sFormat, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// ISO(yyyy-MM-dd hh:mm:ss) to DateTime
        /// </summary>
        /// <param name="sIso">DateTimeString</param>
        /// <returns>DateTime</returns>
        public static DateTime IsoToDateTime(string sIso)
        {
            return StringToDateTime(sIso, "yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// ISO(yyyy-MM-dd) to DateTime
        /// </summary>
        /// <param name="sIso">DateString</param>
        /// <returns>DateTime</returns>
        public static DateTime IsoDateToDateTime(string sIso)
        {
            return StringToDateTime(sIso, "yyyy-MM-dd");
        }

        /// <summary>
        /// DateTime to ISO(yyyy-MM-dd hh:mm:ss)
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>string</returns>
        public static string DateTimeToIso(DateTime dt)
        {
            string sResult = "";
            // The bounds are exclusive, so MinValue and MaxValue give "". Fields are zero-padded
            // by hand, for example 5 Jan 2023 09:07:03 becomes "2023-01-05 09:07:03", independent
            // of culture.
            if ((dt > DateTime.MinValue) && (dt < DateTime.MaxValue))
            {
                sResult = dt.Year.ToString("D4") + "-" + dt.Month.ToString("D2") + "-" + dt.Day.ToString("D2") +
                            " " + dt.Hour.ToString("D2") + ":" + dt.Minute.ToString("D2") + ":" + dt.Second.ToString("D2");
            }
            return sResult;
        }

        /// <summary>
        /// DateTime to ISO(yyyy-MM-dd))
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>string</returns>
        public static string DateTimeToIsoDate(DateTime dt)
        {
            string sResult = "";
            if ((dt > DateTime.MinValue) && (dt < DateTime.MaxValue))
            {
                sResult = dt.Year.ToString("D4") + "-" + dt.Month.ToString("D2") + "-" + dt.Day.ToString("D2");
            }
            return sResult;
        }

        /// <summary>
        /// String(yyyyMMdd) to DateTime
        /// </summary>
        /// <param name="sDt">DateString</param>
        /// <returns>DateTime</returns>
        public static DateTime YYYYMMDDToDateTime(string sDt)
        {
            return StringToDateTime(sDt, "yyyyMMdd");
        }

        /// <summary>
        /// String(yyyyMMddHHmmss) to DateTime
        /// </summary>
        /// <param name="sDt">DateTimeString</param>
        /// <returns>DateTime</returns>
        public static DateTime YYYYMMDDhhmmssToDateTime(string sDt)
        {
            return StringToDateTime(sDt, "yyyyMMddHHmmss");
        }

        /// <summary>
        /// DateTime to String(yyyyMMdd)
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>string</returns>
        public static string DateTimeToYYYYMMDD(DateTime dt)
        {
            string sResult = "";
            if ((dt > DateTime.MinValue) && (dt < DateTime.MaxValue))
            {
                sResult = dt.Year.ToString("D4") + dt.Month.ToString("D2") + dt.Day.ToString("D2");
            }
            return sResult;
        }

        /// <summary>
        /// DateTime to String(hhmmss)
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>string</returns>
        public static string DateTimeTohhmmss(DateTime dt)
        {
            string sResult = "";
            if ((dt > DateTime.MinValue) && (dt < DateTime.MaxValue))
            {
                sResult = dt.Hour.ToString("D2") + dt.Minute.ToString("D2") + dt.Second.ToString("D2");
            }
            return sResult;
        }

        /// <summary>
        /// DateTime to String(yyyyMMddhhmmss)
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>string</returns>
        public static string DateTimeToYYYYMMDDhhmmss(DateTime dt)
        {
            string sResult = "";
            if ((dt > DateTime.MinValue) && (dt < DateTime.MaxValue))
            {
                // The outer bound check repeats the checks inside both helpers, so a valid date
                // always yields the full 14 characters.
                sResult = DateTimeToYYYYMMDD(dt) + DateTimeTohhmmss(dt);
            }
            return sResult;
        }

        /// <summary>
        /// DateTime to String
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>string</returns>
        public static string DateTimeToYYYYMMDDhhmmssFFF(DateTime dt)
        {
            if ((dt > DateTime.MinValue) && (dt < DateTime.MaxValue))
            {
                // Unlike "fff", "FFF" drops trailing zero fractions. 120 ms gives "12" and 0 ms
                // gives nothing, so the result length varies from 14 to 17 characters.
                return dt.ToString("yyyyMMddHHmmssFFF");
            }
            return "";
        }

        /// <summary>
        /// Prüft ob ein String einem gültigen IP-Addresse nach Ipv4 entspricht
        /// </summary>
        /// <param name="sIP">Zu prüfender String</param>
        /// <returns>true wenn IP-Adresse, andernfalls false</returns>
        public static bool IsIPString(string sIP)
        {
            // jetzt die regex Ausdrücke erzeugen
            string ipCharset = @"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)";

            // die aufgebaute Regex-Expression für die IP Like Prüfung verwenden
            return Regex.IsMatch(sIP, @"\b(" + ipCharset + @"\.){3}" + ipCharset + @"$\b");
        }

        /// <summary>
        /// Prüft ob ein String einem gültigen IP-Addresse nach Ipv4 entspricht
        /// </summary>
        /// <param name="sIP">Zu prüfender String</param>
        /// <returns>true wenn IP-Adresse Ipv4, andernfalls false</returns>
        public static bool IsIPv4Address(string sIP)
        {
            // Exactly four parts of 0..255; an empty part is rejected. Null input throws.
            string[] aSegements = sIP.Split('.');
            if (aSegements.Length != 4) return false;
            foreach (string SSegement in aSegements)
            {
                if (!IsIPSegement(SSegement))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsIPv6Address(string sIP)
        {
            // The colon notation, as the framework's address parser reads it.
            return System.Net.IPAddress.TryParse(sIP, out System.Net.IPAddress ip) && (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6);
        }

        private static bool IsIPSegement(string sSegment)
        {
            // A segment is a number of 0..255; the start value -1 makes an empty segment fail.
            int iCode = -1;
            if (sSegment != "")
            {
                if (!int.TryParse(sSegment, out iCode))
                {
                    return false;
                }
            }
            if ((iCode < 0) || (iCode > 255))
            {
                return false;
            }
            return true;
        }

        public static bool IsIntString(string s, out int i)
        {
            return int.TryParse(s, out i);
        }

        public static bool TeilStrEnthalten(string s, string sTeilStr)
        {
            return s.IndexOf(sTeilStr) >= 0;
        }

        public static string ReplaceChar(string s, char cOld, char cNew)
        {
            if (cOld == cNew)
            {
                return s;
            }
            return s.Replace(cOld, cNew);
        }

        /// <summary>
        /// Anzahl eines Zeichen im String
        /// </summary>
        /// <param name="s">String</param>
        /// <param name="cCharInString">Zeichen</param>
        /// <returns>Anzahl des Zeichens im String</returns>
        public static int CharCount(string s, char cCharInString)
        {
            return s.Count(c => c == cCharInString);
        }

        public static List<string> SplitString(string sData, char cTrenner)
        {
            List<string> slTrennFelder = new List<string>();
            if (sData != "")
            {
                string[] asData = sData.Split(cTrenner);
                int i = 0;
                foreach (string s in asData)
                {
                    i++;
                    // Only the final field is dropped when it is empty, so "a;b;" gives [a, b] and
                    // "a;;b" keeps its empty middle field. An empty string gives an empty list,
                    // and null throws.
                    if (i == asData.Length && s == "")
                    {
                        break;
                    }
                    slTrennFelder.Add(s);
                }
            }
            return slTrennFelder;
        }

        public static string ClearEmptyLines(this string sLines)
        {
            // This splits on CR and LF separately and drops blank or whitespace-only lines. The
            // result is joined with CRLF and has no trailing line break.
            List<string> slLines = sLines.Split(new char[] { '\n', '\r' }).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
            string sResult = "";
            for (int i = 0; i < slLines.Count; i++)
            {
                if (i < slLines.Count - 1)
                {
                    sResult += slLines[i] + "\r\n";
                }
                else
                {
                    sResult += slLines[i];
                }

            }
            return sResult;
        }

        public static string DeleteSteuerzeichen(string s)
        {
            string sResult = s;
            // Every character from 0 to 31 is removed, including tab, CR and LF.
            for (int i = 0; i < 32/* Space in ASCII*/; i++)
            {
                sResult = sResult.Replace(((char)i).ToString(), "");
            }
            return sResult;
        }

        /// <summary>
        /// This table is indexed by character code 0..31, so its order must follow the ASCII
        /// control codes. CharToVisibleString depends on that when it indexes it by code.
        /// </summary>
        private static string[] C_Steuerzeichen_Visible = new string[]{
            "<nul>","<soh>","<stx>","<etx>","<eot>","<enq>",
            "<ack>","<bel>","<bs>","<tab>","<lf>","<vt>",
            "<ff>","<cr>","<so>","<si>","<dle>","<dc1>",
            "<dc2>","<dc3>","<dc4>","<nak>","<syn>","<etb>",
            "<can>","<em>","<sub>","<esc>","<fs>","<gs>",
            "<rs>","<us>" };

        public static string MakeSteuerzeichenVisible(string s, bool bCRLFVisible = false)
        {
            string sResult = s;
            for (int i = 0; i < C_Steuerzeichen_Visible.Length; i++)
            {
                sResult = sResult.Replace(((char)i).ToString(), C_Steuerzeichen_Visible[i]);
            }
            // Tabs are always restored after the replacement loop. CR and LF stay as tags only
            // when bCRLFVisible is set. If the input text already contained "<tab>", "<lf>" or
            // "<cr>", it is turned into real control characters too.
            sResult = sResult.Replace("<tab>", "\t");
            if (!bCRLFVisible)
            {
                sResult = sResult.Replace("<lf>", "\n");
                sResult = sResult.Replace("<cr>", "\r");
            }
            return sResult;
        }

        /// <summary>
        /// Wandelt das übergebene Zeichen in ein sichtbares Zeichen um.
        /// Das Zeichen wird jedoch nur dann umgewandelt, wenn es kein Deutsches
        /// Sonderzeichen bzw. ein Sichtbarese Zeichen (nach ASCII-Tabelle) ist
        /// </summary>
        /// <param name="c">Einzuwandelndes Zeichen</param>
        /// <returns>Umgewandelte(Sichtbare) Zeichenfolge</returns>
        public static string CharToVisibleString(char c)
        {
            // The whole UTF-16 code is used, so '€' (0x20AC) is found in the umlaut list and any
            // other code above 127 is shown as its decimal value.
            int b = c;
            if ((b >= 32) && (b <= 127))
            {
                return c.ToString();
            }
            if (new char[] { 'ä', 'Ä', 'ö', 'Ö', 'ü', 'Ü', 'ß', '€' }.Contains(c))
            {
                return c.ToString();
            }
            if (b < 32)
            {
                return C_Steuerzeichen_Visible[b];
            }
            // Codes from 128 up are shown as their decimal value, for example "<200>".
            return string.Format("<{0}>", b);
        }

        /// <summary>
        /// Int to Hex (2Byte)
        /// </summary>
        /// <param name="iValue">Value</param>
        /// <returns>Hex-String</returns>
        public static string IntToHex(byte iValue)
        {
            return iValue.ToString("X2");
        }

        public static string StringToHexString(string sValue)
        {
            StringBuilder result = new StringBuilder();
            // The UTF-16 little-endian bytes are encoded, so each character becomes 4 hex digits:
            // "A" gives "4100".
            foreach (byte v in Encoding.Unicode.GetBytes(sValue))
            {
                result.Append(v.ToString("X2"));
            }
            return result.ToString();
        }

        public static string HexStringToString(string sHexValue)
        {
            // The input must be hex of UTF-16 little-endian bytes, as produced by
            // StringToHexString. An odd trailing digit is ignored, and non-hex digits make
            // Convert.ToByte throw.
            byte[] resultBytes = new byte[(sHexValue.Length / 2)];
            for (int i = 0; i < resultBytes.Length; i++)
            {
                resultBytes[i] = Convert.ToByte(sHexValue.Substring((i * 2), 2), 16);
            }
            return Encoding.Unicode.GetString(resultBytes);
        }

        public static string TrimAllCtrlChars(string s)
        {
            // \p{C} covers all Unicode control, format, private-use and unassigned characters, not
            // only ASCII codes 0..31.
            return Regex.Replace(s, @"\p{C}+", string.Empty);
        }

        /// <summary>
        /// '\x00' for cLeft means "start at the beginning" and for cRight means "take to the end".
        /// iBefore counts how many earlier cLeft matches are skipped. While inside a cFeldbegrenzer
        /// pair, delimiter characters are ignored.
        /// </summary>
        public static string ExtractString(string s, char cLeft, char cRight, int iBefore, char cFeldbegrenzer = '\x00')
        {
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            int iStart = 0;
            int iEnd = 0;
            int iLen = s.Length;
            if (cLeft != '\x00')
            {
                // iStart is a 1-based position here. The loop leaves it one past the matched
                // cLeft, and the decrement below turns it into the 0-based index just after that
                // delimiter.
                iStart = 1;
                for (int n = 1; n <= iBefore + 1; n++)
                {
                    bool bStringInField = true;
                    for (; iStart <= iLen; iStart++)
                    {
                        char cActChar = s[iStart - 1];
                        if (cFeldbegrenzer != '\x00' && cActChar == cFeldbegrenzer)
                        {
                            bStringInField = !bStringInField;
                        }
                        if (cActChar == cLeft)
                        {
                            if (bStringInField) break;
                        }
                    }
                    iStart++;
                }
                iStart--;
                // This covers a cLeft that is not found, or a cLeft that is the last character, so
                // Substring never runs past the end.
                if (iStart >= iLen)
                {
                    return "";
                }
            }

            if (cRight != '\x00')
            {
                iEnd = iStart + 1;
                bool bStringInField = true;
                for (; iEnd <= iLen; iEnd++)
                {
                    char cActChar = s[iEnd - 1];
                    if (cFeldbegrenzer != '\x00' && cActChar == cFeldbegrenzer)
                    {
                        bStringInField = !bStringInField;
                    }
                    if (cActChar == cRight)
                    {
                        if (bStringInField) break;
                    }
                }
            }
            else
            {
                // With no cRight the substring runs to the end. The extra +1 balances the "-1" in
                // the Substring length.
                iEnd = iLen + 1;
            }
            // For example, ExtractString("a[bc]d", '[', ']', 0) gives "bc".
            return s.Substring(iStart, iEnd - iStart - 1);
        }

        public static string GetStringPart(string sString, int iIndex, char cSeparator = '\x1F')
        {
            return GetAnsiStringPart(sString, iIndex, cSeparator);
        }

        public static string GetAnsiStringPart(string sString, int iIndex, char cSeparator = '\x1F')
        {
            if (string.IsNullOrEmpty(sString))
            {
                return "";
            }
            // iIndex is 1-based, so 0 or a value past the last part gives "". A negative index
            // throws. The default separator is the ASCII unit separator 0x1F.
            if (iIndex == 0)
            {
                return "";
            }
            string[] sRet = sString.Split(cSeparator);
            if (sRet.Length >= iIndex)
            {
                return sRet[iIndex - 1];
            }
            return "";
        }

        /// <summary>
        /// Zeichen c aus dem String s entfernen
        /// </summary>
        /// <param name="s">String, aus dem c entfernt werden soll</param>
        /// <param name="c">Zeichen, welches aus s gelöscht wird</param>
        /// <returns>String ohne Zeichen c</returns>
        public static string StrFilter(string s, char c)
        {
            return s.Replace(c.ToString(), "");
        }

        public static string FilterCharsFromString(string sText, char[] pCSAllowed = null, char[] pCSForbidden = null)
        {
            // These are the characters not allowed in Windows file names. pCSAllowed overrides
            // this list as well as pCSForbidden.
            char[] aExcludedChars = new char[] { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' };

            string sFilteredText = sText;
            int n = sText.Length - 1;
            // The loop walks backwards so that Remove(i, 1) does not shift positions that are
            // still to be visited.
            for (int i = n; i >= 0; i--)
            {
                bool bRemove = false;
                char cActChar = sFilteredText[i];

                if (pCSAllowed != null && pCSAllowed.Contains(cActChar)) continue; // Wenn im cSAllowed enthalten soll Zeichen beibehalten werden

                bRemove = aExcludedChars.Contains(cActChar);
                if (!bRemove && pCSForbidden != null)
                {
                    bRemove = pCSForbidden.Contains(cActChar);
                }
                if (bRemove)
                {
                    sFilteredText = sFilteredText.Remove(i, 1);
                }
            }
            return sFilteredText;
        }

        /// <summary>
        /// Ersetzt im String s jedes Zeichen cOld durch das Zeichen cNew.
        /// </summary>
        /// <param name="s">Quell-String in dem substituiert wird</param>
        /// <param name="cOld">Zeichen welches gesucht und ersetzt werden soll</param>
        /// <param name="cNew">Ersatzzeichen</param>
        public static void StrSubst(ref string s, char cOld, char cNew)
        {
            s = s.Replace(cOld, cNew);
        }

        public static void WAsciiToISO646_De(this List<string> pSl)
        {
            for (int i = 0; i < pSl.Count; i++)
            {
                pSl[i] = StringUtils.WAsciiToISO646_De(pSl[i]);
            }
        }

        public static int StrToIntDef(string s, int iDefault)
        {
            int iValue;
            if (int.TryParse(s, out iValue))
            {
                return iValue;
            }
            else
            {
                return iDefault;
            }
        }

        public static string WAsciiToISO646_De(string s)
        {
            // Each character maps to a single target and none of the targets is itself a source,
            // so the order of the Replace calls does not change the result.
            return s.Replace('@', '§').Replace('[', 'Ä').Replace('\\', 'Ö').Replace(']', 'Ü').Replace('{', 'ä').Replace('|', 'ö').Replace('}', 'ü').Replace('~', 'ß');
        }

        public static string Trim(string s)
        {
            // This removes characters 0..31 and space from both ends only. Characters in the
            // middle are kept.
            return (s.Trim(new char[]{
                '\x0','\x1','\x2','\x3','\x4',
                '\x5','\x6','\x7','\x8','\x9',
                '\xA','\xB','\xC','\xD','\xE',
                '\xF','\x10','\x11','\x12','\x13',
                '\x14','\x15','\x16','\x17','\x18',
                '\x19','\x1A','\x1B','\x1C','\x1D',
                '\x1E','\x1F',' '
            }));
        }

        /// <summary>
        /// Ergänzt den String (von rechts her) mit dem angegebenen Zeichen cPad im String s
        /// bis die Länge iPadLength(Zeichenanzahl) erreint wird.
        /// Anschliessend wird der String zurückgegeben.
        /// </summary>
        /// <param name="s">Quell-String</param>
        /// <param name="cPad">Ergänzung</param>
        /// <param name="iPadLength">Zielanzahl der Zeichen</param>
        /// <returns>Gepaddeter String</returns>
        public static string F_RightPad(string s, char cPad, byte iPadLength)
        {
            string sRes = s;
            // iPadLength is a byte, so the target length is at most 255. Longer strings are never
            // shortened.
            while (sRes.Length < iPadLength)
            {
                sRes += cPad.ToString();
            }
            return sRes;
        }

        /// <summary>
        /// Abschneiden des Strings am rechten Rand durch ein Zeichen cn
        /// Es endet der String entweder mit einen vom Anwender
        /// verwendeten Zeichen, oder dem Ende des String
        /// </summary>
        /// <param name="s">Quell-String</param>
        /// <param name="c">rechts abzuschneidenes Zeichen</param>
        /// <returns>am rechten Rand abgeschnittener String</returns>
        public static string F_RightTrunc(string s, char c)
        {
            return s.TrimEnd(new char[] { c });
        }

        /// <summary>
        /// Zeichenkette wird bis zum ersten \0 von links her zurückgegeben
        /// </summary>
        /// <param name="s">Zeichenkette</param>
        /// <returns>Zeichenkette</returns>
        public static string TruncNull(string s)
        {
            string sResult = "";
            foreach (char c in s)
            {
                if (c == '\x0')
                {
                    return sResult;
                }
                sResult += c;
            }
            return sResult;
        }

        public static string TruncNull2UTF8(string s)
        {
            // The text is cut at the first NUL, encoded with the system ANSI code page and then
            // decoded as UTF-8. This recovers UTF-8 text that had been read as ANSI.
            byte[] ab = Encoding.Default.GetBytes(StringUtils.TruncNull(s));
            return Encoding.UTF8.GetString(ab);
        }

        public static int CharCntInStr(string s, char c)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }
            int iResc = 0;
            foreach (char ch in s)
            {
                if (ch == c)
                {
                    iResc++;
                }
            }
            return iResc;
        }

        /// <summary>
        /// Every item, including the last, gets this four-character separator appended. The list
        /// ["a","b"] becomes "a',,'b',,'".
        /// </summary>
        private const string C_CommaText_Trenner = "',,'";

        public static string CommaText(this List<string> pSl)
        {
            string sResult = "";
            foreach (string item in pSl)
            {
                sResult = sResult + item + C_CommaText_Trenner;
            }
            return sResult;
        }

        public static List<string> GetListFromCommaText(string sCommaText)
        {
            string sLocalCommaText = sCommaText;
            List<string> tmpList = new List<string>();
            int iPos = sLocalCommaText.IndexOf(C_CommaText_Trenner);
            // A separator at position 0 is an empty item. A trailing separator adds no empty
            // item.
            while (iPos >= 0)
            {
                tmpList.Add(sLocalCommaText.Substring(0, iPos));
                sLocalCommaText = sLocalCommaText.Substring(iPos + C_CommaText_Trenner.Length);
                iPos = sLocalCommaText.IndexOf(C_CommaText_Trenner);
            }
            if (!string.IsNullOrEmpty(sLocalCommaText))
            {
                tmpList.Add(sLocalCommaText);
            }
            return tmpList;
        }

        public static string SeparatedToCommaText(string sSeparator, string sText)
        {
            if (string.IsNullOrEmpty(sText))
            {
                return sText;
            }
            // Whitespace-only text is returned unchanged instead of being converted.
            if (!string.IsNullOrEmpty(sText.Trim()))
            {
                return sText.Replace(sSeparator, C_CommaText_Trenner);
            }
            return sText;
        }

        public static string PipedToCommaText(string sPipedText)
        {
            return SeparatedToCommaText("|", sPipedText);
        }

        public static string CommaToSeparatedText(string sSeparator, string sCommaText)
        {
            List<string> sl = GetListFromCommaText(sCommaText);
            string sResult = "";
            foreach (string item in sl)
            {
                // Empty items at the front are merged away, because a separator is only added once
                // sResult is non-empty.
                if (!string.IsNullOrEmpty(sResult))
                {
                    sResult += sSeparator;
                }
                sResult += item;
            }
            return sResult;
        }

        public static string CommaToPipedText(string sCommaText)
        {
            return CommaToSeparatedText("|", sCommaText);
        }


        public static string ChangeStringPart(string sString, string sPart1, string sPart2)
        {
            return sString.Replace(sPart1, sPart2);
        }


        #endregion

    }
}
