using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Utilities {
  public static class DTUtils {
    public const string C_SqlFormat_DateTime = "yyyy-MM-dd'T'HH:mm:ss.fff";
    public const string C_IsoFormat_DateTime = "yyyy-MM-dd HH:mm:ss";
    public const string C_IsoFormat_Date     = "yyyy-MM-dd";
    public const string C_IsoFormat_Time     = "HH:mm:ss";

    /// <summary>
    /// Returns the given DateTime as an ISO 8601 string (Round Trip)
    /// </summary>
    /// <param name="dt">DateTime isozurück konvertieren</param>
    /// <returns>Die Datentime als ISO 8601 formatierte Zeit.</returns>
    public static string ToIsoString(this DateTime dt) {
      return StringUtils.DateTimeToIso(dt);
    }

    /// <summary>
    /// Konvertiert eine uebergebene Zeit in einen Double Wert.
    /// </summary>
    /// <param name="dt">Die Uhrzeit, welche als Doublewert zurück gegeben wird.</param>
    /// <returns>Das Datum als double</returns> 
    public static double GetDTAsDouble(DateTime dt) {
      return dt.ToOADate();
    }

    /// <summary>
    /// Gibt das zur(ueck) konvertierte DateTime aus einem Wert vom Type Double aus.
    /// </summary>
    /// <param name="dDT">Das double, welches in eine Uhrzeit zurueck umzuwandeln ist.</param>
    /// <returns>Die aus double wieder rück konvertierte Uhrzeit</returns> 
    public static DateTime GetDTFromDouble(double dDT) {
      return DateTime.FromOADate(dDT);
    }

    /// <summary>
    /// Liefert die Uhrzeit (CET)
    /// </summary>
    /// <returns>Die aktuelle Uhrzeit</returns> 
    public static DateTime GetCETDtNow() {
      return DateTime.UtcNow.AddHours(1);
    }

    public static long GetUnixDT(DateTime dt) {
      return DateTimeToUnix(dt);
    }

    public static long DateTimeToUnix(DateTime dt) {
      DateTime epoch = new DateTime(1970, 1, 1);
      return (dt.Ticks - epoch.Ticks) / TimeSpan.TicksPerSecond;
    }

    public static DateTime UnixToDateTime(long iSeconds) {
      DateTime epoch = new DateTime(1970, 1, 1);
      return epoch.AddSeconds(iSeconds);
    }

    public static DateTime GetCETDt(DateTime dt) {
      TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
      int iHourOffset = ts.Days * 24 + ts.Hours;
      return dt.AddHours(1 - iHourOffset);
    }

    public static DateTime HexStringToDateTime(string sHex) {
      if ((sHex != null) && (sHex != "")) {
        long iSeconds = 0;
        if (Int64.TryParse(sHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iSeconds)) {
          return UnixToDateTime(iSeconds);
        }
      }
      return DateTime.MinValue;
    }

    public static DateTime HexStringToCET(string sHex, string sTz) { 
      DateTime dtNow = GetCETDtNow();
      if ((sHex != null) && (sHex != "")) {
        if ((sTz != null) && (sTz != "")) {
          DateTime dt = HexStringToDateTime(sHex);
          if (dt > DateTime.MinValue) {
            TimeSpan ts = dt.Subtract(dtNow);
            double iStdOffset = ts.Days * 24 + ts.Hours + ts.Minutes / 60.0;
            if (sTz == "S")
              return dt.AddHours(-1);
            else if (sTz == "M")
              return dt;
            else if ((iStdOffset > 0) && (iStdOffset < 2)) // wenn die Uhrzeit von IPConsole auf Sommerzeit eingestellt ist.
              return dt.AddHours(-1);
            else
              return dt;
          }
        }
      }
      return DateTime.MinValue;
    }

    public static DateTime GetLastFullHour(DateTime dt) {
      return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0, 0);
    }

    public static DateTime GetDateTimeStartOfDay(DateTime dt, int iHourDayStart) {
      return new DateTime(dt.Year, dt.Month, dt.Day, iHourDayStart, 0, 0, 0);
    }

    public static bool IsFullHour(DateTime dt) {
      return (dt.Minute == 0 && dt.Second == 0 && dt.Millisecond == 0);
    }

    public static int GetWeekOfYear(DateTime dt) {
      return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
    }

    public static int GetIntDauerInMSec(DateTime dtUtcFrom) {
      TimeSpan tsDauer = DateTime.UtcNow.Subtract(dtUtcFrom);
      int iRes = (int)tsDauer.TotalMilliseconds;
      if (iRes == Int32.MinValue) {
        return Int32.MaxValue;
      }
      if (iRes < 0) {
        iRes = -1 * iRes;
      }
      return iRes;
    }

    public static string GetDauerInMSec(DateTime dtUtcFrom) {
      return String.Format("{0:0,0}", GetIntDauerInMSec(dtUtcFrom));
    }

    public static int GetIntDauerInSec(DateTime dtUtcFrom) {
      TimeSpan tsDauer = DateTime.UtcNow.Subtract(dtUtcFrom);
      int iRes = (int)tsDauer.TotalSeconds;
      if (iRes == Int32.MinValue) {
        return Int32.MaxValue;
      }
      if (iRes < 0) {
        iRes = -1 * iRes;
      }
      return iRes;
    }

    public static int GetIntDauerInMin(DateTime dtUtcFrom) {
      TimeSpan tsDauer = DateTime.UtcNow.Subtract(dtUtcFrom);
      int iRes = (int)tsDauer.TotalMinutes;
      if (iRes == Int32.MinValue) {
        return Int32.MaxValue;
      }
      if (iRes < 0) {
        iRes = -1 * iRes;
      }
      return iRes;
    }

    public static string GetDauerInSec(DateTime dtUtcFrom) {
      return (GetIntDauerInSec(dtUtcFrom).ToString());
    }

    public static DateTime GetLastDayOfMonth(this DateTime dt, DayOfWeek day) {
      if ((dt == DateTime.MinValue) || (dt == DateTime.MaxValue)) {
        return dt;
      }
      DateTime result;
      DateTime firstOfNextMonth = new DateTime(dt.Year, dt.Month, 1);
      firstOfNextMonth = firstOfNextMonth.AddMonths(1);
      result = firstOfNextMonth.AddDays(-1);
      while (result.DayOfWeek != day) {
        result = result.AddDays(-1);
      }
      return result;
    } // GetLastDayOfMonth

    public static DateTime GetNextIntervalTimestamp(int iInterval) {
      if (iInterval <= 0) {
        return DateTime.UtcNow;
      }
      return DateTime.UtcNow.AddSeconds(iInterval);
    } // GetNextIntervalTimestamp

    public static DateTime GetNextIntervalTimestamp(DateTime dtBase, int iInterval) {
      if (iInterval <= 0) {
        return DateTime.Now;
      }
      DateTime dtResult = DateTime.Now;
      if (dtBase <= DateTime.MinValue) {
        if (iInterval <= 60) {                                // Minute 
          dtResult = new DateTime(dtResult.Year, dtResult.Month, dtResult.Day, dtResult.Hour, dtResult.Minute, 0);   // auf volle Minute zurück setzen
        } else if (iInterval <= (60 * 60)) {                  // Stunde
          dtResult = new DateTime(dtResult.Year, dtResult.Month, dtResult.Day, dtResult.Hour, 0, 0);               // auf volle Stunde zurück setzen
        } else if (iInterval <= (24 * 60 * 60)) {             // Tag
          dtResult = new DateTime(dtResult.Year, dtResult.Month, dtResult.Day, 0, 0, 0);                           // auf Tagesbeginn zurück setzen
        } else {                                              // Monat
          dtResult = new DateTime(dtResult.Year, dtResult.Month, 1, 0, 0, 0);                                      // auf den 1. des Monats 
        }
        while (dtResult < DateTime.Now) {
          dtResult = dtResult.AddSeconds(iInterval);   // zum ganzen Zeitpukt addieren 
        }
      } else {
        dtResult = dtBase.AddSeconds(iInterval);
        while (dtResult < DateTime.Now) {
          dtResult = dtResult.AddSeconds(iInterval);   // zum Basis-Zeitpukt addieren 
        }
      }
      return dtResult;
    } // GetNextIntervalTimestamp

    public static DateTime GetNextIntervalTimestampRel(DateTime dtBase, int iInterval) {
      if (iInterval <= 0) {
        return dtBase;
      }
      DateTime dtResult = dtBase;
      if (iInterval <= 60) {                                // Minute 
        dtResult = new DateTime(dtResult.Year, dtResult.Month, dtResult.Day, dtResult.Hour, dtResult.Minute, 0);   // auf volle Minute zurück setzen
      } else if (iInterval <= (60 * 60)) {                  // Stunde
        dtResult = new DateTime(dtResult.Year, dtResult.Month, dtResult.Day, dtResult.Hour, 0, 0);               // auf volle Stunde zurück setzen
      } else if (iInterval <= (24 * 60 * 60)) {             // Tag
        dtResult = new DateTime(dtResult.Year, dtResult.Month, dtResult.Day, 0, 0, 0);                           // auf Tagesbeginn zurück setzen
      } else {                                              // Monat
        dtResult = new DateTime(dtResult.Year, dtResult.Month, 1, 0, 0, 0);                                      // auf den 1. des Monats 
      }
      // Ab Zeitpunkt in Schritten weiterzählen bis die Bedingung erfüllt ist
      while (dtResult <= dtBase) {
        dtResult = dtResult.AddSeconds(iInterval);   // zum ganzen Zeitpukt addieren 
      }
      return dtResult;
    } // GetNextIntervalTimestampRel

    //------------------------------------------------------
    // ALte Funktionen zur Berechnung der Arbeitstage etc.
    //------------------------------------------------------
    public static int DayCount(DateTime dtFrom, DateTime dtTo) {
      return (int)(dtTo.Date - dtFrom.Date).TotalDays;
    } // DayCount

    // Anzahl Arbeitstage ermitteln colHolidays: alle Tage im Jahr,(Sa, So fallen schon bei der Ermittlung raus....
    public static int WorkingDayCount(DateTime dtFrom, DateTime dtTo, List<DateTime> pHolidays = null) {
      int iResult = 0;
      for (DateTime dt = dtFrom.Date; dt <= dtTo; dt = dt.AddDays(1)) {
        if ((dt.DayOfWeek != DayOfWeek.Saturday) && (dt.DayOfWeek != DayOfWeek.Sunday)) {
          if (pHolidays == null) {
            iResult++;
          } else {
            int iCnt = pHolidays.Count(x => ((x.Day == dt.Day) && (x.Month == dt.Month)));
            if (iCnt == 0) {
              iResult++;
            }
          }
        }
      }
      return iResult;
    } // WorkingDayCount
  } // class DTUtils}
} // namesace
