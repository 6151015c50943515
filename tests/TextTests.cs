/*
 * Pins the string and date helpers to exact inputs and outputs, including their failure values:
 * DateTime.MinValue for unparsable text and an empty string for dates at either end of the range.
 * The time zone case runs in a child csharp process so that TZ can be set for that process alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Text and date conversions.
    /// </summary>
    public class TextTests
    {
        [Fact]
        public void StringUtils_ConvertsDatesHexAndSeparatedText()
        {
            DateTime dt = new DateTime(2023, 1, 5, 9, 7, 3);
            Assert.Equal("2023-01-05 09:07:03", StringUtils.DateTimeToIso(dt));
            Assert.Equal(dt, StringUtils.IsoToDateTime("2023-01-05 09:07:03"));
            Assert.Equal("20230105090703", StringUtils.DateTimeToYYYYMMDDhhmmss(dt));
            Assert.Equal(dt.Date, StringUtils.YYYYMMDDToDateTime("20230105"));
            // Text that does not match the format gives DateTime.MinValue rather than an
            // exception.
            Assert.Equal(DateTime.MinValue, StringUtils.StringToDateTime("2023-01-05", "yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(DateTime.MinValue, StringUtils.StringToDateTime("20??0105", "yyyyMMdd"));
            Assert.Equal("", StringUtils.DateTimeToString(DateTime.MinValue, "yyyy"));
            Assert.Equal("", StringUtils.DateTimeToIso(DateTime.MaxValue));

            // Each character becomes four hex digits, here 41 then 00 for 'A', and non-ASCII text
            // survives the round trip.
            Assert.Equal("4100", StringUtils.StringToHexString("A"));
            Assert.Equal("Grüße", StringUtils.HexStringToString(StringUtils.StringToHexString("Grüße")));
            // A trailing separator yields no empty last item, while inner empty fields are kept.
            Assert.Equal(new List<string> { "a", "", "b" }, StringUtils.SplitString("a;;b;", ';'));
            Assert.Empty(StringUtils.SplitString("", ';'));
            Assert.Equal("a|b", StringUtils.CommaToPipedText(StringUtils.PipedToCommaText("a|b")));
            // Each item is followed by the separator seen in the expected string, and reading it
            // back keeps empty items.
            Assert.Equal("a',,'b',,'", new List<string> { "a", "b" }.CommaText());
            Assert.Equal(new List<string> { "", "a", "", "b" }, StringUtils.GetListFromCommaText(new List<string> { "", "a", "", "b" }.CommaText()));
            Assert.Equal("bc", StringUtils.ExtractString("a[bc]d", '[', ']', 0));
            // The index counts start characters outside quotes: the ';' inside "a;b" is skipped,
            // so index 1 starts after the second real ';' and, with no end character found, runs
            // to the end.
            Assert.Equal("y", StringUtils.ExtractString("x;\"a;b\";y", ';', '\x00', 1, '"'));
            // Parts are counted from 1, and a part past the end gives an empty string.
            Assert.Equal("b", StringUtils.GetStringPart("a|b|c", 2, '|'));
            Assert.Equal("", StringUtils.GetStringPart("a|b|c", 4, '|'));
            // Empty and whitespace-only lines are removed and \n becomes \r\n.
            Assert.Equal("a\r\nb\r\na", "a\r\n\r\nb\n  \na".ClearEmptyLines());
            // ':' is dropped while '*', passed as allowed, stays.
            Assert.Equal("ab*c", StringUtils.FilterCharsFromString("a:b*c", new[] { '*' }));
            Assert.Equal("a<soh>b\t", StringUtils.MakeSteuerzeichenVisible("a\u0001b\t"));
            Assert.Equal("ab", StringUtils.TruncNull("ab\0cd"));
            Assert.Equal("ab", StringUtils.Trim("\t ab\r\n"));
            // Each of @[\]{|}~ maps, in order, to its German ISO 646 letter.
            Assert.Equal("§ÄÖÜäöüß", StringUtils.WAsciiToISO646_De("@[\\]{|}~"));
            Assert.True(StringUtils.IsIPv4Address("10.20.30.40"));
            Assert.False(StringUtils.IsIPv4Address("10.20.30.40.50"));
            Assert.True(StringUtils.IsIPv4Address("10.0.1.2"));
            Assert.False(StringUtils.IsIPv4Address("10.1"));
            // Empty octets, more or fewer than four octets and values above 255 are refused.
            Assert.False(StringUtils.IsIPv4Address("10..0.1"));
            Assert.False(StringUtils.IsIPv4Address("10.0.0.256"));
            Assert.True(StringUtils.IsIPv6Address("2001:db8::1"));
            Assert.False(StringUtils.IsIPv6Address("10.0.0.1"));
            Assert.Equal(7, StringUtils.StrToIntDef("x", 7));
        }

        [Fact]
        public void DTUtils_ConvertsAndCountsDays()
        {
            DateTime dt = new DateTime(1970, 1, 2);
            // 86400 seconds is one day after the Unix epoch; the hex string 15180 is the same
            // number.
            Assert.Equal(86400, DTUtils.DateTimeToUnix(dt));
            Assert.Equal(dt, DTUtils.UnixToDateTime(86400));
            Assert.Equal(dt, DTUtils.HexStringToDateTime("15180"));
            Assert.Equal(DateTime.MinValue, DTUtils.HexStringToDateTime("xyz"));
            Assert.Equal(dt, DTUtils.HexStringToCET("15180", "X"));
            Assert.Equal("1970-01-02 00:00:00", dt.ToIsoString());
            Assert.Equal(dt, DTUtils.GetDTFromDouble(DTUtils.GetDTAsDouble(dt)));

            // 29 February 2024 is a Thursday, so the last Friday is the 23rd.
            Assert.Equal(new DateTime(2024, 2, 23), new DateTime(2024, 2, 10).GetLastDayOfMonth(DayOfWeek.Friday));
            // 3 January 2021, a Sunday, still belongs to week 53 of the previous ISO year.
            Assert.Equal(53, DTUtils.GetWeekOfYear(new DateTime(2021, 1, 3)));
            // The next 900-second boundary after 10:07:30 is 10:15; with a day interval it is the
            // next midnight.
            Assert.Equal(new DateTime(2024, 6, 3, 10, 15, 0), DTUtils.GetNextIntervalTimestampRel(new DateTime(2024, 6, 3, 10, 7, 30), 900));
            Assert.Equal(new DateTime(2024, 6, 4), DTUtils.GetNextIntervalTimestampRel(new DateTime(2024, 6, 3, 10, 7, 30), 86400));
            Assert.True(DTUtils.IsFullHour(DTUtils.GetLastFullHour(new DateTime(2024, 6, 3, 10, 7, 30))));
            // Whole days only: 3 June to 9 June at 23:00 counts as 6.
            Assert.Equal(6, DTUtils.DayCount(new DateTime(2024, 6, 3), new DateTime(2024, 6, 9, 23, 0, 0)));
            Assert.Equal(5, DTUtils.WorkingDayCount(new DateTime(2024, 6, 3), new DateTime(2024, 6, 9)));
            // Holidays match by day and month, so 5 June 2000 removes Wednesday 5 June 2024 from
            // the five weekdays.
            Assert.Equal(4, DTUtils.WorkingDayCount(new DateTime(2024, 6, 3), new DateTime(2024, 6, 9), new List<DateTime> { new DateTime(2000, 6, 5) }));

            // GetCETDt takes the offset of the date itself: 12:00 in Berlin is 12:00 CET in winter, 11:00 in summer
            ProcessStartInfo psi = new ProcessStartInfo("csharp", "\"-r:" + typeof(DTUtils).Assembly.Location + "\" -e \"" +
                "print(Utilities.DTUtils.GetCETDt(new System.DateTime(2024,1,15,12,0,0)).Hour*100+Utilities.DTUtils.GetCETDt(new System.DateTime(2024,7,15,12,0,0)).Hour);\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["TZ"] = "Europe/Berlin";
            using (Process p = Process.Start(psi))
            {
                // 1211 is the January hour times 100 plus the July hour: 12 in winter and 11 in
                // summer.
                Assert.Equal("1211", p.StandardOutput.ReadToEnd().Trim());
            }
        }
    }
}
