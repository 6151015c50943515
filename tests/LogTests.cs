/*
 * Covers the logging chain: LogUtils with a null callback falls back to a default logger built
 * from the config, MyLogger supplies a callback plus a file for errors, and both end in one log
 * file inside the folder DIR_LOG names. BaseLogger filters by level, CheckFileSize moves an
 * oversized file to .bak, and the plain log and trace writers format their own lines.
 */
using System;
using System.IO;
using System.Linq;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Logging.
    /// </summary>
    public class LogTests : TestEnv
    {
        [Fact]
        public void LogUtils_WritesThroughMyLoggerIntoTheFolderThatDirLogNames()
        {
            string sLogDir = NewDir("log");
            MyConfigFile ini = new MyConfigFile(WriteIni("log.ini", "[GLOBALSETTINGS]", "DIR_LOG=" + sLogDir));
            // With no callback the default logger writes the warning but drops the info, as
            // asserted below.
            LogUtils.WriteWarning(null, "default logger warning", null, ini);
            LogUtils.WriteInfo(null, "default logger info", null, ini);

            // FLogLvl All lets both the info and the debug line through.
            MyLogger log = new MyLogger(ini) { FLogLvl = eLogLevel.All, FFehlerTxt = Path.Combine(sLogDir, "FEHLER.TXT") };
            LogUtils.WriteInfo(log.FCbLogging, "an info");
            LogUtils.WriteDebug(ini, log.FCbLogging, "a debug");
            LogUtils.WriteException(log.FCbLogging, new InvalidOperationException("bad state"));

            // Single() fails unless the default logger and MyLogger wrote to the same file.
            string sLog = Directory.GetFiles(sLogDir, "*.log").Single();
            Assert.Equal(Path.GetFullPath(sLog), Path.GetFullPath(log.FLogFile));
            string[] pLines = File.ReadAllLines(sLog);
            Assert.Equal(BaseLogUtils.GetLogfileHeader(), pLines[0]);
            Assert.Contains(pLines, s => s.Contains("\t[WARNING]\t") && s.EndsWith("\tdefault logger warning"));
            Assert.DoesNotContain(pLines, s => s.Contains("default logger info"));
            Assert.Contains(pLines, s => s.Contains("\t[INFO]\t") && s.EndsWith("\tan info"));
            Assert.Contains(pLines, s => s.Contains("\t[DEBUG]\t") && s.EndsWith("\ta debug"));
            Assert.Contains(pLines, s => s.Contains("\t[ERROR]\t") && s.Contains("InvalidOperationException: bad state"));
            // only errors go to FEHLER.TXT as well
            Assert.Equal(2, File.ReadAllLines(log.FFehlerTxt).Length);
            Assert.Contains("bad state", File.ReadAllText(log.FFehlerTxt));

            // a logger with a file suffix logs beside the program, under its name
            Assert.Equal(Path.ChangeExtension(Path.GetFullPath(Environment.GetCommandLineArgs()[0]), "debug.log"), new MyLogger(ini, "debug").FLogFile);
        }

        [Fact]
        public void GetLogFileName_AnchorsAFolderAboveTheProgramAtTheProgram()
        {
            // DIR_LOG is absolute, one level above the program's folder, and contains a space.
            string sLogDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "logs x"));
            MyConfigFile ini = new MyConfigFile(WriteIni("up.ini", "[GLOBALSETTINGS]", "DIR_LOG=" + sLogDir));
            // a space in the folder's name, and a working folder deeper than the program's, so surplus "../" do not stop at the root
            string sWork = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(NewDir("deep"), "a/b/c/d/e/f/g/h/i/j/k/l")).FullName;
            try
            {
                LogUtils.WriteWarning(null, "next to the program", null, ini);
                Assert.Contains("next to the program", File.ReadAllText(Directory.GetFiles(sLogDir, "*.log").Single()));
            }
            finally
            {
                // Restoring matters because the working folder is process-wide and TestEnv's
                // defaults such as ../LOG resolve against it.
                Environment.CurrentDirectory = sWork;
                // The log folder lies outside the temp tree that TestEnv deletes at exit, so it is
                // removed here.
                Directory.Delete(sLogDir, true);
            }
        }

        [Theory]
        [InlineData(eLogLevel.None, "")]
        [InlineData(eLogLevel.Error, "EW")]
        [InlineData(eLogLevel.Info, "EWI")]
        [InlineData(eLogLevel.All, "EWID")]
        public void BaseLogger_FiltersByLevel(eLogLevel level, string sExpected)
        {
            string sFile = NewFile("level.log");
            // Expected letters: None writes nothing, Error lets errors and warnings through, Info
            // adds info, All adds debug.
            BaseLogger log = new BaseLogger(new FileInfo(sFile), sFile) { FLogLvl = level };
            BaseLogUtils.WriteError(log, "E");
            BaseLogUtils.WriteWarning(log, "W");
            BaseLogUtils.WriteInfo(log, "I");
            BaseLogUtils.WriteDebug(log, "D");
            BaseLogUtils.WriteInfo(log, "");
            // With None no file may be created, so a missing file counts as nothing written;
            // Skip(1) drops the header and the Where drops the empty info message.
            string sWritten = File.Exists(sFile)
                ? string.Concat(File.ReadAllLines(sFile).Skip(1).Select(s => s.Split('\t').Last()).Where(s => s != ""))
                : "";
            Assert.Equal(sExpected, sWritten);
        }

        [Fact]
        public void CheckFileSize_RotatesPastTheLimitOnly()
        {
            string sFile = NewFile("big.log");
            // The file is 1 MiB plus one byte: limits of 2 and 0 leave it alone, while a limit of
            // 1 moves it whole to .bak and starts a new file holding only the header.
            File.WriteAllText(sFile, new string('x', 1024 * 1024 + 1));
            BaseLogUtils.CheckFileSize(sFile, 2);
            Assert.False(File.Exists(sFile + ".bak"));
            BaseLogUtils.CheckFileSize(sFile, 0);
            Assert.False(File.Exists(sFile + ".bak"));

            BaseLogUtils.CheckFileSize(sFile, 1);
            Assert.Equal(1024 * 1024 + 1, new FileInfo(sFile + ".bak").Length);
            Assert.Equal(new[] { BaseLogUtils.GetLogfileHeader() }, File.ReadAllLines(sFile));
        }

        [Fact]
        public void LogAndTraceFiles()
        {
            string sFile = NewFile("plain.log");
            LogUtils.WriteLogFile("line one", sFile);
            // Plain log lines carry a timestamp with four fractional digits, a tab and the text.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{4}\tline one$", File.ReadAllLines(sFile).Single());

            string sTrace = NewFile("trace.txt");
            // Blank lines are dropped from a multi-line message, only its first line gets the
            // timestamp and ID and the rest follow bare; an empty ID writes the text alone and an
            // empty message writes nothing.
            LogUtils.WriteTraceFile(sTrace, "a\r\n\r\nb\na", "ID");
            LogUtils.WriteTraceFile(sTrace, "bare", "");
            LogUtils.WriteTraceFile(sTrace, "");
            string[] pLines = File.ReadAllLines(sTrace);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\tID\ta$", pLines[0]);
            Assert.Equal(new[] { "b", "a", "bare" }, pLines.Skip(1));
        }
    }
}
