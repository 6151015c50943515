/*
 * Sends log messages of several severities to a CB_Logging callback, building a MyLogger from the
 * config when no callback is passed. Exceptions are reduced to one line: the first text line, then
 * each stack line that contains ".cs:". WriteDebug also raises empty-message Debug entries for
 * some outer stack frames before the message itself. The remaining methods work out log and
 * error-file paths from the config and the executable, and append lines to text files, swallowing
 * any I/O failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace Utilities
{
	public static class LogUtils
	{
		public static void WriteDebugInfoDauer(MyConfigFile pConfigIni, DateTime dtFrom, string sMsg, CB_Logging cb, MethodBase mb = null)
		{
		}

		public static void WriteException(Exception e, MyConfigFile pConfigIni = null)
		{
			string[] sa = e.ToString().Split(new char[] { '\n', '\r' });
			string sMsg = sa[0].Trim();
			foreach (string x in sa)
			{
				if (x.Contains(".cs:"))
					sMsg = sMsg + " => " + x.Trim();
			}

			// A fresh MyLogger is built from the given config, which may be null, at Error level,
			// and only its callback is used.
			CB_Logging cb = new MyLogger(pConfigIni) { FLogLvl = eLogLevel.Error }.FCbLogging;
			WriteError(cb, sMsg);
		}

		public static void WriteException(CB_Logging cb, Exception e, MethodBase mb = null)
		{
			if (e == null)
				return;

			string[] sa = e.ToString().Split(new char[]{'\n', '\r'});
			string sMsg = sa[0].Trim();
			foreach (string x in sa)
			{
				if (x.Contains(".cs:"))
					sMsg = sMsg + " => " + x.Trim();
			}
			WriteError(cb, sMsg, mb);
		}

		public static void WriteMemoryInfo(MyConfigFile pConfigIni, CB_Logging cb, MethodBase mb = null)
		{
		}

		public static void WriteInfo(CB_Logging cbLog, string sMsg, MethodBase mb = null, MyConfigFile pConfigIni = null)
		{
			// Only the exact empty string is skipped. The null-conditional Raise on the next lines
			// means nothing is logged if the fallback logger also has no callback.
			if (sMsg == "") return;
			CB_Logging cb = cbLog ?? new MyLogger(pConfigIni).FCbLogging;
			cb?.Raise(new LogParams(eLogType.Info, sMsg, mb));
		}

		public static void WriteWarning(CB_Logging cbLog, string sMsg, MethodBase mb = null, MyConfigFile pConfigIni = null)
		{
			if (sMsg == "") return;
			CB_Logging cb = cbLog ?? new MyLogger(pConfigIni).FCbLogging;
			cb?.Raise(new LogParams(eLogType.Warning, sMsg, mb));
		}

		public static void WriteError(CB_Logging cbLog, string sMsg, MethodBase mb = null, MyConfigFile pConfigIni = null)
		{
			if (sMsg == "") return;
			CB_Logging cb = cbLog ?? new MyLogger(pConfigIni).FCbLogging;
			cb?.Raise(new LogParams(eLogType.Error, sMsg, mb));
		}

		public static void WriteDebugLog(string sMsg, MyConfigFile pConfigIni)
		{
		}

		public static void WriteDebugLogDauer(string sMsg, DateTime dt, MyConfigFile pConfigIni)
		{
		}

		public static void WriteDebug(MyConfigFile pConfigIni, CB_Logging cbLog, string sMsg, MethodBase mb = null)
		{
			if (sMsg == "") return;
			CB_Logging cb = cbLog ?? new MyLogger(pConfigIni).FCbLogging;
			if (cb != null)
			{
				// With no method given, frame 1, the direct caller of WriteDebug, becomes the
				// message's source.
				if (mb == null)
				{
					StackTrace stackTrace = new StackTrace(); // get call stack
					if (stackTrace.FrameCount > 1)
					{
						mb = stackTrace.GetFrame(1).GetMethod();
					}

					// Because of the i < 6 test, frames 5 to 2 are raised, outermost first, as
					// empty Debug entries. With FrameCount 8, frames 7 and 6 are skipped. These
					// entries call Raise directly, so the empty-string guard above does not drop
					// them.
					for (int i = stackTrace.FrameCount - 1; i > 1; i--)
					{
						if (i < 6)
							cb.Raise(new LogParams(eLogType.Debug, "", stackTrace.GetFrame(i).GetMethod()));
					}
				}
				cb.Raise(new LogParams(eLogType.Debug, sMsg, mb));
			}
		}

		public static string GetLogFileName(out string sFehlerTxt, MyConfigFile pConfigIni)
		{
			sFehlerTxt = "";
			FileInfo fi = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);

			string sLogFilePath = ConfigUtils.ReadConfig_Str("GLOBALSETTINGS", "DIR_LOG", @"..\LOG\", pConfigIni, "");
			sLogFilePath = DirUtils.IncludeTrailingBackslash(sLogFilePath);
			// Resolving and then relativising the path normalises it; a result going up ("..\") is
			// anchored at the executable's directory rather than the working directory.
			sLogFilePath = Path.GetFullPath(sLogFilePath);
			sLogFilePath = DirUtils.GetRelativePath(sLogFilePath);
			// A path still containing ".\", such as "..\LOG\", is prefixed with the executable's
			// directory; any other path is used as is.
			string sLogFilePath2 = !sLogFilePath.Contains("." + Path.DirectorySeparatorChar) ? sLogFilePath : DirUtils.GetAppDirExecute() + sLogFilePath;

			// Under "C:\Program Files", FEHLER.TXT goes into the log directory; elsewhere it goes
			// next to the executable.
			if (fi.DirectoryName.Contains(@"C:\Program Files"))
				sFehlerTxt = Path.GetFullPath(sLogFilePath2);
			else
				sFehlerTxt = fi.DirectoryName;

			sFehlerTxt = Path.Combine(sFehlerTxt, "FEHLER.TXT");

			// The log file is named after the executable, so "App.exe" becomes "App.log" in the
			// log directory.
			string logFilename = sLogFilePath2 + Path.ChangeExtension(fi.Name, "log");

			if (logFilename.ToLower().StartsWith("file:"))
				logFilename = logFilename.Replace("file:", "");

			DirUtils.CreateDirectory(logFilename);
			return logFilename;
		}

		public static void WriteLogFile(string sLine, string sFilename = "")
		{
			if (sFilename == "")
			{
				// The default is the executing assembly, which is this library's own file and not
				// necessarily the executable.
				sFilename = Assembly.GetExecutingAssembly().Location;
				sFilename = Path.ChangeExtension(sFilename, "log");
			}

			try
			{
				// FileMode.Append creates a missing file. Any failure is swallowed, so a logging
				// call never throws to its caller.
				using (TextWriter f = new StreamWriter(new FileStream(sFilename, FileMode.Append), Encoding.UTF8))
					f.WriteLine(BaseLogUtils.GetLogTimeStamp() + '\t' + sLine);
			}
			catch
			{
			}
		}

		public static void WriteTraceFile(string sFilename, string sMsg, string sID = "INFO")
		{
			if (sFilename == "" || sMsg == "") return; 

			try
			{
				// Appends with UTF-8 and no byte-order mark.
				using (var tw = new StreamWriter(sFilename, true, new UTF8Encoding(false)))
				{
					// An empty ID writes the bare message. Otherwise the line is "yyyy-MM-dd
					// HH:mm:ss<TAB>ID<TAB>message".
					if (sID == "")
						tw.WriteLine(sMsg.ClearEmptyLines());
					else
					{
						string s = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						tw.WriteLine(s + '\t' + sID + '\t' + sMsg.ClearEmptyLines());
					}
				}
			}
			catch
			{
			}
		}
	}
}
