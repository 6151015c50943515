/*
 * Decodes a licence text into module, computer and per-option grants, and builds the strings used
 * to request and issue such a licence. The constructor resets all state through InitThis and, when
 * a module is named, fetches the stored licence text and passes it to DecodeLicenceString, which
 * fills the F-properties that IsOptionLicenced and GetOptionLimit read. The decoded layout is a
 * 10-character module field, a 10-character computer field, a 5-character date and up to five
 * 6-character option blocks (flag plus date). The generation methods produce a short request from
 * the computer and program names, an intermediate string of function digit, option-mask character
 * and dates, and the full layout built from either of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Utilities
{
    public class GD_PasswordLvl : IDisposable
    {
        #region Constants
        /// <summary>
        /// Wildcard value for the computer field. When the decoded field equals it, FPcLicence is
        /// granted without comparing against the local computer name. It is exactly 10 characters,
        /// the width of that field.
        /// </summary>
        public const string C_Lizenz_PC_ID_beliebig = "<BELIEBIG>";
        /// <summary>
        /// Highest option number. Option arrays hold C_OptionMax + 1 entries: index 0 is the base
        /// licence and indexes 1 to 5 are the options.
        /// </summary>
        public const byte   C_OptionMax             = 5;
        #endregion

        #region private
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle set to true. Only Dispose(bool) touches it.
        /// </summary>
        private Microsoft.Win32.SafeHandles.SafeFileHandle _pHandle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// Set on the first Dispose so that later calls do nothing.
        /// </summary>
        private bool _bDisposed;
        #endregion

        #region Properties
        public string FLicenceString { get; set; }
        public string FComputerName { get; set; }
        public string FModuleName { get; set; }
        public bool[] FOptions { get; set; }
        public DateTime[] FOptionLimits { get; set; }
        public DateTime FLicenceDate { get; set; }
        public bool FPcLicence { get; set; }
        public bool FModuleLicence { get; set; }

        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Any exception from the lookup or the decoding is logged and swallowed, so the object
        /// keeps whatever state it had reached. That state is no licence at all if the failure came
        /// before decoding. An empty module name skips the lookup and leaves only the InitThis
        /// defaults. A non-empty name is trimmed and upper-cased before the lookup.
        /// </summary>
        public GD_PasswordLvl(string sModule = "", MyConfigFile pIni = null, string sIniFile="")
        {
            try
            {
                InitThis();

                if (sModule != "")
                {
                    string sLicString = Utilities.ConfigUtilsMetering.GetLicenceString(sModule.Trim().ToUpper(), pIni, sIniFile);

                    DecodeLicenceString(sLicString, true);
                }
                
            }
            catch (Exception ex)
            {
                Utilities.LogUtils.WriteException(null, ex);
            }
        }

        /// <summary>
        /// Restores the no-licence state: empty strings, all flags false, and all six option
        /// entries (indexes 0 to 5) set to DateTime.MinValue.
        /// </summary>
        private void InitThis()
        {
            FLicenceString = "";
            FComputerName = "";
            FModuleName = "";

            FOptions = new bool[C_OptionMax + 1];
            for (int i = 0; i <= C_OptionMax; i++)
            {
                FOptions[i] = false;
            }

            FOptionLimits = new DateTime[C_OptionMax + 1];
            for (int i = 0; i <= C_OptionMax; i++)
            {
                FOptionLimits[i] = DateTime.MinValue;
            }

            FLicenceDate = DateTime.MinValue;
            
            FPcLicence = false;
            FModuleLicence = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The handle is released only when disposing is true. The flag is set in both cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Do not re-create Dispose clean-up code here.
            if (!_bDisposed)
            {
                if (disposing)
                    _pHandle.Dispose();

                _bDisposed = true;
            }
        }

        #endregion

        #region License Decoding

        /// <summary>
        /// Reads the decoded text by fixed position: module at 0–9, computer at 10–19, licence date
        /// at 20–24, options from 25. With bIgnoreHeader true, as the constructor passes, option
        /// blocks are read even when the module or computer check fails.
        /// </summary>
        public void DecodeLicenceString(string sString, bool bIgnoreHeader = false)
        {
            FLicenceString = GD_Password_Utils.DecodeString(GD_Password_Utils.IntStrToCharStr(sString), 50, 5, 3);

            string[] asValidNames = new string[7] { "ES-AbrufCtrl", "ES-DataVisu", "ES-MeldConfig", "ES-StaDa", "ES-Termin", "ES-Reports", "ES-OnlMoni" };
            if (FLicenceString.Length >= 10)
            {
                // The first 10 characters, upper-cased and trimmed, become the module name. It is
                // then replaced by the first known name that contains it, ignoring case, so a
                // field "ES-STADA" becomes "ES-StaDa".
                FModuleName = FLicenceString.ToUpper().Substring(0, 0 + 10).Trim();

                foreach (string sValName in asValidNames)
                {
                    if (sValName.ToUpper().Contains(FModuleName.ToUpper()))
                    {
                        FModuleName = sValName;
                        break;
                    }
                }

                // The running program's file name, upper-cased, is compared with the module name.
                // A program name over 10 characters is first cut to the 10-character field width.
                string sAppName = Path.GetFileNameWithoutExtension(Utilities.AppUtils.ParamStr(0));
                sAppName = sAppName.ToUpper();
                string sStr = FModuleName;

                if (sAppName.Length > 10)
                {
                    sAppName = sAppName.Substring(0, 10);
                }
                else if (FModuleName.Length >= sAppName.Length)
                {
                    sStr = FModuleName.Substring(0, sAppName.Length - 1);
                }

                // The comparison is ordinal and case-sensitive, and sets FModuleLicence.
                if (sAppName == sStr)
                    FModuleLicence = true;
                else
                    FModuleLicence = false;
            }
            else
            {
                FModuleLicence = false;
            }

            if (FLicenceString.Length >= 20)
            {
                // Characters 10–19 hold the computer field, which is upper-cased and trimmed
                // before it is compared with the wildcard.
                FComputerName = FLicenceString.Substring(10, 10).ToUpper().Trim();
                if (FComputerName == C_Lizenz_PC_ID_beliebig)
                {
                    FPcLicence = true;
                }
                else
                {
                    string sPcName = GD_Password_Utils.MyGetComputerName().ToUpper();

                    // A local name over 10 characters is cut to 10. Otherwise the licence field is
                    // cut to the local name's length, so "WS01" compares against the first four
                    // characters of the field.
                    if (sPcName.Length > 10)
                        sPcName = sPcName.Substring(0, 10);
                    else
                       FComputerName = FComputerName.Substring(0, sPcName.Length);


                    if (sPcName == FComputerName)
                        FPcLicence = true;
                    else
                        FPcLicence = false;
                }

            }
            else
            {
                FPcLicence = false;
            }

            if (FLicenceString.Length >= 25)
            {
                // Characters 20–24 are the licence date. The module licence survives only if that
                // date is today or later. Text shorter than 25 characters clears the module
                // licence.
                FLicenceDate = GD_Password_Utils.IntStrToDate(FLicenceString.Substring(20, 5));
                FModuleLicence &= FLicenceDate >= DateTime.Now.Date;
            }
            else
            {
                FModuleLicence = false;
            }

            // Slot 0 is always marked licensed, whatever the checks gave, and its limit is the
            // licence date.
            FOptions[0] = true;
            FOptionLimits[0] = FLicenceDate;
            for (int iOption = 1; iOption <= C_OptionMax; iOption++)
            {
                // Option n occupies 6 characters at offset 25 + (n−1)·6. Option 3, for example,
                // starts at 37 and needs a length of at least 43. It is read only if both the
                // computer and module checks passed, or if bIgnoreHeader is set. Otherwise the
                // option is false and its limit keeps its earlier value.
                if (((FPcLicence && FModuleLicence) || bIgnoreHeader) && FLicenceString.Length >= 25 + 6 + ((iOption - 1) * 6))
                {

                    string sOption = FLicenceString.Substring(25 + ((iOption - 1) * 6), 6);

                    // The first character is the on/off flag and the next five are the date. The
                    // limit is stored even when the flag is not '1'.
                    DateTime dtLimit = GD_Password_Utils.IntStrToDate(sOption.Substring(1, 5));
                    FOptionLimits[iOption] = dtLimit;

                    // An option counts as licensed only when its flag is '1' and its date is today
                    // or later.
                    if (sOption[0] == '1' && dtLimit >= DateTime.Now.Date)
                    {
                        FOptions[iOption] = true;
                    }
                    else
                    {
                        FOptions[iOption] = false;
                    }
                }
                else
                {
                    FOptions[iOption] = false;
                }
            }
        }
        #endregion

        #region Licence Access

        /// <summary>
        /// The parameter is a byte, so it cannot be negative. Any number above C_OptionMax returns
        /// false instead of indexing past the array.
        /// </summary>
        public bool IsOptionLicenced(byte iOption)
        {
            if (iOption > C_OptionMax)
                return false;

            return FOptions[iOption];
        }

        /// <summary>
        /// Out-of-range numbers give DateTime.MinValue, the same value unread options keep.
        /// </summary>
        public DateTime GetOptionLimit(byte iOption)
        {
            if (iOption > C_OptionMax)
                return DateTime.MinValue;

            return FOptionLimits[iOption];
        }
        #endregion

        #region LicenceStringCreation low level
        /// <summary>
        /// Builds four upper-case characters: the last two of the computer name, then the first and
        /// last of the program file name. Computer "OFFICE-PC7" with program "Reporter" gives
        /// "C7RR". A computer name shorter than two characters makes Substring throw.
        /// </summary>
        public string GetRequestStringUncoded()
        {
            string sName = GD_Password_Utils.MyGetComputerName();

            string sString = sName.Substring(sName.Length - 2, 2).ToUpper();

            sName = Path.GetFileNameWithoutExtension(Utilities.AppUtils.ParamStr(0));

            sString += string.Format("{0}{1}", sName[0], sName[sName.Length - 1]).ToUpper();

            return sString;
        }

        public string GetRequestStringEncoded()
        {
            // Encodes, then converts to the integer-string form. This is the reverse order of the
            // decode step in DecodeLicenceString and uses the same three numeric arguments.
            return GD_Password_Utils.CharStrToIntStr(GD_Password_Utils.EncodeString(GetRequestStringUncoded(), 50, 5, 3));
        }




        /// <summary>
        /// For options 1 to 5, appends a '1' or '0' flag followed by the date from DateToIntStr.
        /// This matches the option blocks DecodeLicenceString reads from offset 25. Index 0 of both
        /// arrays is ignored. Entries missing from short arrays give '0' and DateTime.MinValue.
        /// </summary>
        public string GetOptionStringUncoded(bool[] pOptions, DateTime[] pDate)
        {
            string sCode = "";

            for (byte iOption = 1; iOption <= C_OptionMax; iOption++)
            {
                if (pOptions.Length > iOption && pOptions[iOption])
                {
                    sCode += "1";
                }
                else
                {
                    sCode += "0";
                }

                DateTime dtLimit = DateTime.MinValue;
                if (pDate.Length > iOption)
                {
                    dtLimit = pDate[iOption];

                }
                sCode += GD_Password_Utils.DateToIntStr(dtLimit);

            }

            return sCode;
        }


        /// <summary>
        /// Builds the intermediate string: the function digit, then one character whose code is a
        /// bitmask of the '1' positions in sOptions, then dates, then sID. Position i sets bit i,
        /// so "101" gives 1 + 4 = 5.
        /// </summary>
        public string GetLicenceStringUncoded(byte iFunction, string sOptions, string sYear, string sMonth, string sID)
        {
            string sLicenceString = "";
            int iOpt = 0, iIntHelp;
            for (int i = 0; i < sOptions.Length; i++)
            {
                if (sOptions[i] == '1')
                    iOpt += (int)Math.Round(Math.Pow(2, i));
            }
            // Packs the year and month as (year mod 100)·100 + month. Year "7" with month "3"
            // gives 703. Non-numeric text counts as 0.
            iIntHelp = (GD_Password_Utils.MyAnsiStrToIntDef(sYear, 0) % 100) * 100 + GD_Password_Utils.MyAnsiStrToIntDef(sMonth, 0);

            switch (iFunction)
            {
                case 1:     //UnlimitedVersion
                    sLicenceString = iFunction.ToString() + (char)iOpt;
                    break;
                case 2:     //LimitetVersion
                    sLicenceString = iFunction.ToString() + (char)iOpt + GD_Password_Utils.IntegerTo4String(iIntHelp);
                    break;
                case 3:     //TimelimitetOptions
                    sLicenceString = iFunction.ToString() + (char)iOpt;
                    // Five 4-character slots follow. Each slot holds the packed year/month when
                    // its option character is '1', or zero otherwise. A function value other than
                    // 1–3 leaves the string empty, so only sID is returned.
                    for (byte i = 1; i <= 5; i++)
                    {
                        if (sOptions.Length > i && sOptions[i - 1] == '1')
                        {
                            sLicenceString = sLicenceString + GD_Password_Utils.IntegerTo4String(iIntHelp);
                        }
                        else
                        {
                            sLicenceString = sLicenceString + GD_Password_Utils.IntegerTo4String(0);
                        }
                    }
                    break;
            }

            sLicenceString = sLicenceString + sID;

            return sLicenceString;
        }

        /// <summary>
        /// Each list entry is a numeric string. An entry counts as set only when its value exceeds
        /// 100; it then sets bit i−1 of the mask and competes for the largest value. For
        /// ["3006","0","2812"], the mask is 1 + 4 = 5 and the maximum is 3006.
        /// </summary>
        public string GetLicenceStringUncoded(byte iFunction, List<string> pOptions, string sEncodedRequest)
        {
            string sLicenceString = "";
            int iOpt = 0;
            int iMaxOption = 0;
            for (byte i = 1; i <= C_OptionMax; i++)
            {
                if (pOptions != null && pOptions.Count >= i && GD_Password_Utils.MyAnsiStrToIntDef(pOptions[i - 1], 0) > 100)
                {
                    iOpt += (int)Math.Round(Math.Pow(2, i - 1));

                    int iOption = GD_Password_Utils.MyAnsiStrToInt(pOptions[i - 1], 0);
                    if (iOption > iMaxOption)
                        iMaxOption = iOption;
                }
            }


            sLicenceString = iFunction.ToString() + (char)iOpt;

            switch (iFunction)
            {
                case 2:     //LimitetVersion
                    // A limited licence carries one 4-character value: the largest set entry.
                    sLicenceString += GD_Password_Utils.IntegerTo4String(iMaxOption);
                    break;
                case 3:     //TimelimitetOptions
                    // Time-limited options carry one 4-character value per option, with 0 for
                    // entries that are missing or 100 and below. Other function values get only
                    // the digit, the mask character and the request.
                    for (byte i = 1; i <= 5; i++)
                    {
                        int iOption = 0;
                        if (pOptions.Count >= i && GD_Password_Utils.MyAnsiStrToIntDef(pOptions[i - 1], 0) > 100)
                            iOption = GD_Password_Utils.MyAnsiStrToInt(pOptions[i - 1], 0);

                        sLicenceString += GD_Password_Utils.IntegerTo4String(iOption);
                    }
                    break;
            }

            sLicenceString += sEncodedRequest;

            return sLicenceString;
        }


        /// <summary>
        /// Checks an intermediate string against this computer and expands it into the full layout
        /// that DecodeLicenceString reads.
        /// </summary>
        public string GetLicenceStringForLicenceFileUncoded(string sSentLincence, string sModule)
        {
            if (sSentLincence.Length < 6)
                throw new Exception("Invalid license string (content)!'#13#10'Please contact MIROZO support.");


            //// test for PC
            string sName = GD_Password_Utils.MyGetComputerName().ToUpper();
            // The fourth- and third-last characters must equal the last two characters of the
            // local computer name, matching what GetRequestStringUncoded places first. Otherwise
            // an exception is thrown.
            string sString = sSentLincence.Substring(sSentLincence.Length - 4, 2);

            if (sName.Substring(sName.Length - 2, 2) != sString)
                throw new Exception("Invalid license string (PC)!'#13#10'Please contact MIROZO support.");


            // An empty sModule falls back to the running program's file name. The name is
            // upper-cased like the one the decoder compares.
            string sPrgName = sModule;

            if (sPrgName == "")
                sPrgName = Path.GetFileNameWithoutExtension(Utilities.AppUtils.ParamStr(0));

            sPrgName = sPrgName.ToUpper();

            sString = sSentLincence.Substring(sSentLincence.Length - 2, 2);
            string sLicenceString = "";

            // PadRight guarantees at least 10 characters, so each name contributes exactly 10 and
            // the later fields land at offsets 20 and 25.
            string sAppName = sPrgName.PadRight(10);
            string sPCName = sName.PadRight(10);

            if (sAppName.Length >= 10)
                sLicenceString += sAppName.Substring(0, 10);
            else
                sLicenceString += sAppName;

            if (sPCName.Length >= 10)
                sLicenceString += sPCName.Substring(0, 10);
            else
                sLicenceString += sPCName;

            // The character code at index 1 is the option bitmask. Bit n−1 enables option n, so
            // code 5 enables options 1 and 3.
            int iIntHelp = sSentLincence[1];

            DateTime[] pOptionLimits = new DateTime[C_OptionMax + 1];
            bool[] pOptions = new bool[C_OptionMax + 1];

            for (int iOption = 1; iOption <= C_OptionMax; iOption++)
            {
                pOptions[iOption] = ((int)Math.Round(Math.Pow(2, iOption - 1)) & iIntHelp) > 0;
                pOptionLimits[iOption] = DateTime.MinValue;
            }

            DateTime dtLimit = DateTime.MinValue;
            // The digit at index 0 chooses the limit scheme. Any other value leaves the licence
            // date and all option limits at DateTime.MinValue.
            int iFunction = GD_Password_Utils.MyAnsiStrToInt(sSentLincence[0].ToString(), 0);
            switch (iFunction)
            {
                case 1:     //UnlimitedVersion
                    // An unlimited licence uses GetUnlimitedDt for the licence date and for every
                    // enabled option.
                    dtLimit = GD_Password_Utils.GetUnlimitedDt();
                    for (int iOption = 1; iOption <= C_OptionMax; iOption++)
                    {
                        if (pOptions[iOption])
                        {
                            pOptionLimits[iOption] = dtLimit;
                        }
                    }
                    break;
                case 2:     //LimitetVersion
                    if (sSentLincence.Length >= 10)
                    {
                        // Characters 2–5 are read as two-digit year and month. They become year
                        // 2000 + yy, month mm, day 15. An impossible month makes the DateTime
                        // constructor throw.
                        sString = sSentLincence.Substring(2, 4);

                        int iYear = GD_Password_Utils.MyAnsiStrToInt(sString.Substring(0, 2), 0);
                        int iMonth = GD_Password_Utils.MyAnsiStrToInt(sString.Substring(2, 2), 0);

                        int iLastDay = 15;

                        dtLimit = new DateTime(2000 + iYear, iMonth, iLastDay);
                        for (int iOption = 1; iOption <= C_OptionMax; iOption++)
                        {

                            if (pOptions[iOption])
                            {
                                pOptionLimits[iOption] = dtLimit;
                            }

                        }
                    }
                    else
                    {
                        throw new Exception("Invalid license string (limit)!'#13#10'Please contact MIROZO support.");
                    }
                    break;
                case 3:     //TimelimitetOptions
                    if (sSentLincence.Length >= 10)
                    {
                        // Drops the first two characters and the last five. Option n then reads
                        // its 4-character year/month at (n−1)·4, only when that option's bit is
                        // set and the remaining text is longer than n·4. The licence date stays
                        // DateTime.MinValue in this case.
                        sString = sSentLincence.Substring(2, sSentLincence.Length - 7);

                        for (int iOption = 1; iOption <= C_OptionMax; iOption++)
                        {
                            if (sString.Length > (iOption * 4))
                            {

                                if (pOptions[iOption])
                                {
                                    string sTmp = sString.Substring((iOption - 1) * 4, 4);
                                    int iYear = GD_Password_Utils.MyAnsiStrToInt(sTmp.Substring(0, 2), 0);
                                    int iMonth = GD_Password_Utils.MyAnsiStrToInt(sTmp.Substring(2, 2), 0);

                                    int iLastDay = 15;

                                    pOptionLimits[iOption] = new DateTime(2000 + iYear, iMonth, iLastDay);
                                }

                            }

                        }
                    }
                    else
                    {
                        throw new Exception("Invalid license string (limit)!'#13#10'Please contact MIROZO support.");
                    }
                    break;
            }

            // Appends the licence date, then the five option blocks, to complete the layout after
            // the two name fields.
            sLicenceString = sLicenceString + GD_Password_Utils.DateToIntStr(dtLimit);

            sLicenceString = sLicenceString + GetOptionStringUncoded(pOptions, pOptionLimits);
            return sLicenceString;
        }


        /// <summary>
        /// Builds the full layout directly. Names are cut or right-padded to exactly 10 characters
        /// and are not upper-cased. Function 1 replaces the given limit with GetUnlimitedDt.
        /// </summary>
        public string GetLicenceString(string sPcName, string sAppName, byte iOptions, byte iLicFunction, DateTime dtLicLimit)
        {
            string sLicString = "";
            if (sAppName.Length >= 10)
                sLicString += sAppName.Substring(0, 0 + 10);
            else
                sLicString += sAppName.PadRight(10);

            if (sPcName.Length >= 10)
                sLicString += sPcName.Substring(0, 0 + 10);
            else
                sLicString += sPcName.PadRight(10);

            DateTime dtLimit = dtLicLimit;

            if (iLicFunction == 1)            // Unlimitiert
                dtLimit = GD_Password_Utils.GetUnlimitedDt();

            sLicString += GD_Password_Utils.DateToIntStr(dtLimit);

            bool[] bOption = new bool[6];
            // Bit i−1 of iOptions decides option i: a set bit writes '1' plus the licence limit, a
            // clear bit writes '0' plus DateTime.MinValue. A value of 6 enables options 2 and 3.
            for (int i = 1; i <= 5; i++)
            {
                bool b = (((int)Math.Round(Math.Pow(2, i - 1))) & iOptions) > 0;
                bOption[i] = b;
                if (b)
                    sLicString = sLicString + "1" + GD_Password_Utils.DateToIntStr(dtLimit);
                else
                    sLicString = sLicString + "0" + GD_Password_Utils.DateToIntStr(DateTime.MinValue);
            }
            return sLicString;
        }


        /// <summary>
        /// Same header as the byte-mask overload, but options come as ready-made blocks.
        /// </summary>
        public string GetLicenceString(string sPcName, string sAppName, List<string> pOptions, byte iLicFunction, DateTime dtLicLimit)
        {
            string sLicString = "";
            if (sAppName.Length >= 10)
                sLicString += sAppName.Substring(0, 0 + 10);
            else
                sLicString += sAppName.PadRight(10);

            if (sPcName.Length >= 10)
                sLicString += sPcName.Substring(0, 0 + 10);
            else
                sLicString += sPcName.PadRight(10);

            DateTime dtLimit = dtLicLimit;

            if (iLicFunction == 1)            // Unlimitiert
                dtLimit = GD_Password_Utils.GetUnlimitedDt();
            
            sLicString += GD_Password_Utils.DateToIntStr(dtLimit);

            for (int i = 0; i < 5; i++)
            {
                // An entry is copied only if it is exactly 6 characters long. A missing, null-list
                // or wrongly sized entry becomes a '0' block dated DateTime.MinValue, so five
                // blocks are always written.
                if (pOptions != null && pOptions.Count > i && pOptions[i].Length == 6)
                    sLicString = sLicString + pOptions[i];
                else
                    sLicString = sLicString + "0" + GD_Password_Utils.DateToIntStr(DateTime.MinValue);

            }
            return sLicString;
        }
        #endregion
    }
}
