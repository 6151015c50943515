/*
 * Builds tab-separated log lines and headers, keeps a log file under a size limit, and routes log
 * requests to a logger's callback. The Write helpers drop empty messages, pack the message type,
 * text and calling method into LogParams, and pass them to WriteLog. WriteLog raises the logger's
 * FCbLogging event instead of writing a file. MyLogger is a BaseLogger whose log file name comes
 * from a MyConfigFile.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace Utilities
{
    public static class BaseLogUtils
    {
        public const char C_Logfile_Trennchar = '\t';

        public static string GetLogfileMsg(LogParams para)
        {
            // The result is: timestamp, application, type, "user: calling method" and message,
            // separated by tabs. This matches the five header columns.
            return string.Format("{1}{0}{2}{0}{3}{0}{6}: {4}{0}{5}",
                        C_Logfile_Trennchar,
                        GetLogTimeStamp(),      //1
                        GetAppInfo(null),       //2
                        GetLogType(para.FLogType),   //3
                        para.GetCallingMethodInfo(),           //4
                        para.FMsg,              //5
                        Environment.UserName    //6
                        );
        }

        public static string GetLogTimeStamp()
        {
            // Local time with four fractional digits (ten-thousandths of a second).
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff");
        }

        public static string GetAppInfo(Assembly assembly)
        {
            if (assembly != null)
                return assembly.GetName().Name;
            else
                return Path.GetFileNameWithoutExtension(System.Environment.GetCommandLineArgs()[0]);
        }

        public static string GetLogType(eLogType type)
        {
            switch (type)
            {
                case eLogType.Debug: return "[DEBUG]";
                case eLogType.Info: return "[INFO]";
                case eLogType.Warning: return "[WARNING]";
                default: return "[ERROR]";
            }
        }

        public static string GetLogfileHeader()
        {
            // The doubled braces are format escapes, so the header shows "{Calling method}".
            return string.Format("Date/Time{0}Application{0}[Log type]{0}" + "{{Calling method}}{0}Message",
                                 C_Logfile_Trennchar);
        }

        public static void CheckFileSize(string sFile, int iMaxSizeMB)
        {
            FileInfo fi;

            fi = new FileInfo(sFile);

            // A limit of zero or less turns rotation off. The product is int arithmetic: 5 gives
            // 5242880 bytes, and values up to 2047 keep it in range.
            if (iMaxSizeMB > 0 && fi.Exists && fi.Length > iMaxSizeMB * 1024 * 1024)
            {
                string path = fi.FullName + ".bak";

                try
                {
                    // Any older .bak is overwritten. Copy and delete failures are swallowed, so
                    // the original file may remain and simply keeps growing.
                    File.Copy(sFile, path, true);
                    File.Delete(sFile);
                }
                catch
                {
                }
            }

            // The file is checked again after rotation, so a new or rotated file always starts
            // with the header line.
            fi = new FileInfo(sFile);

            if (!fi.Exists)
            {
                using (StreamWriter hFile = File.CreateText(sFile))
                {
                    hFile.WriteLine(GetLogfileHeader());
                }
            }
        }

        public static void WriteInfo(BaseLogger pLogger, string sMsg, MethodBase mb = null)
        {
            // Only the empty string is dropped; a null message still goes on to WriteLog.
            if (sMsg == "")
            {
                return;
            }
            WriteLog(pLogger, new LogParams(eLogType.Info, sMsg, mb));   
        }

        public static void WriteWarning(BaseLogger pLogger, string sMsg, MethodBase mb = null)
        {
            if (sMsg == "")
            {
                return;
            }
            WriteLog(pLogger, new LogParams(eLogType.Warning, sMsg, mb));   
        }

        public static void WriteError(BaseLogger pLogger, string sMsg, MethodBase mb = null)
        {
            if (sMsg == "")
            {
                return;
            }
            WriteLog(pLogger, new LogParams(eLogType.Error, sMsg, mb));
        }

        public static void WriteException(BaseLogger pLogger, System.Exception ex, MethodBase mb = null)
        {
            string sMsg;
            string[] arrMsg;
            int i;

            if (ex == null)
            {
                return;
            }

            sMsg = ex.ToString();

            // Splitting on both '\r' and '\n' yields empty entries for CRLF line breaks. They
            // contain no ".cs:" and are ignored.
            arrMsg = sMsg.Split(new char[] { '\n', '\r' });
            sMsg = arrMsg[0].Trim();
            for (i = 0; i < arrMsg.Length; i++)
            {
                if (arrMsg[i].Contains(".cs:"))
                {
                    sMsg = sMsg + " => " + arrMsg[i].Trim();
                }
            }
            WriteError(pLogger, sMsg, mb);  
        }

        public static void WriteDebug(BaseLogger pLogger, string sMsg, MethodBase mb = null)
        {
            if (sMsg == "")
            {
                return;
            }

            if (mb == null)
            {
                StackTrace st = new StackTrace();

                if (st.FrameCount > 1)
                {
                    // Frame 0 is WriteDebug itself, so frame 1 is the method that called it.
                    mb = st.GetFrame(1).GetMethod();
                }
                // Trace der nicht-LogUtils-Methoden
                for (int i = st.FrameCount - 1; i > 1; i--)
                {
                    // Frames from index 5 down to 2 are emitted as empty-message debug entries
                    // before the real message. That is at most four entries, outermost first, and
                    // they skip the empty-message check.
                    if (i < 6)
                    {
                        WriteLog(pLogger, new LogParams(eLogType.Debug, "", st.GetFrame(i).GetMethod()));
                    }
                }
            }
            WriteLog(pLogger, new LogParams(eLogType.Debug, sMsg, mb));
        }
        
        // Diese Funktion schreibt nicht mehr direkt die Datei, sondern löst das Event aus, das dann von den angemeldeten Loggern benutzt wird.
        private static void WriteLog(BaseLogger pLogger, LogParams eParams)
        {
            if (eParams == null)
            {
                return;
            }

            if (pLogger == null)
            {
                return; // #5099 - Fehler bei schließendem Programm, in dem keine BaseLogger.dll mehr existiert
            }

            // The logger decides what happens with the entry through its callback. Without a
            // callback the entry is dropped.
            CB_Logging cbL = pLogger.FCbLogging;
            if (cbL != null)
            {
                cbL.Raise(eParams);
            }
        }
    }

    public class MyLogger : BaseLogger
    {
        public MyLogger(MyConfigFile pConfigIni) : base()
        {
            MyConfigFile pinifile=pConfigIni;
            // A fresh MyConfigFile supplies default settings only for looking up the log file
            // name.
            if (pinifile == null)
                pinifile = new MyConfigFile(); //default werte werden gesetzt, dennoch wird die Ini nicht gespeichert.

            // GetLogFileName returns the log path and also outputs the error-log text, which is
            // kept in FFehlerTxt.
            FLogFile = LogUtils.GetLogFileName(out String Fehlerlog, pinifile);
            FFehlerTxt = Fehlerlog;
        }
        public MyLogger(MyConfigFile pConfigIni, FileInfo fi, string sName, int iSize = -1) : base(fi, sName, iSize)
        {

        }
        public MyLogger(MyConfigFile pConfigIni, string sFileSuffix) : base(sFileSuffix)
        {

        }
    }
}
