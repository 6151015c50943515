/*
 * Filters log entries by level and appends each accepted one as a text line to a log file, and
 * copies Error entries to an optional second file. WriteMessage checks the entry against FLogLvl,
 * puts it on a static queue shared by every instance, and calls WriteLogFile. WriteLogFile drains
 * that queue through WriteToFile, which formats each entry with BaseLogUtils.GetLogfileMsg and
 * passes Error entries on to WriteFehlerTxt. Entries can also arrive as events: every constructor
 * and the FCbLogging setter subscribe HandleCbLog to a CB_Logging, and HandleCbLog forwards to
 * WriteMessage. FLogFile must be set, directly or by a constructor, before anything reaches the
 * main file.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace Utilities
{
    public class BaseLogger
    {
        /// <summary>
        /// Path of the extra error file; empty turns it off. Only Error entries are written there,
        /// by WriteFehlerTxt.
        /// </summary>
        private string _sFehlerTxt = "";
        private string _sLogFile = "";
        /// <summary>
        /// Set by each constructor but read only by the suffix constructor, which derives the log
        /// path from it.
        /// </summary>
        private FileInfo _fiApp;
        /// <summary>
        /// The default Error level lets Error and Warning entries through and drops Info and Debug;
        /// see WriteMessage.
        /// </summary>
        private eLogLevel _logLvl = eLogLevel.Error;
        /// <summary>
        /// Passed unchanged to BaseLogUtils.CheckFileSize before each append; -1 is the value used
        /// when no size is given.
        /// </summary>
        private int _iMaxFileSize = -1;

        /// <summary>
        /// Static, so every BaseLogger in the process shares one queue. An entry queued by one
        /// instance can be taken by another instance's drain and written to that instance's
        /// FLogFile.
        /// </summary>
        private static ArrayList _pMsgList = new ArrayList();
        /// <summary>
        /// The wrapper locks each single call, but the read-then-remove pair in WriteLogFile still
        /// needs the explicit SyncRoot lock.
        /// </summary>
        private static ArrayList _pSyncMsgList = ArrayList.Synchronized(_pMsgList);

        private CB_Logging _cbLogging = new CB_Logging();

        public string FFehlerTxt
        {
            get
            {
                return _sFehlerTxt;
            }
            set
            {
                _sFehlerTxt = value;
            }
        }

        public string FLogFile
        {
            get
            {
                return _sLogFile;
            }
            set
            {
                _sLogFile = value;
            }
        }

        public eLogLevel FLogLvl
        {
            get
            {
                return _logLvl;
            }
            set
            {
                _logLvl = value;
            }
        }

        public int FMaxSize
        {
            get
            {
                return _iMaxFileSize;
            }
            set
            {
                _iMaxFileSize = value;
            }
        }

        public ArrayList FMsgList
        {
            get
            {
                return _pSyncMsgList;
            }
        }

        public CB_Logging FCbLogging
        {
            get
            {
                return _cbLogging;
            }
            set
            {
                // The handler is added to the new instance and is not removed from the previous
                // one. Assigning the same instance again adds a second subscription.
                _cbLogging = value;
                if (_cbLogging != null)
                {
                    _cbLogging.FEventHandler += new EventHandler<EvtArg_CB_Logging>(HandleCbLog);
                }
            }
        }

        public BaseLogger()
        {
            // Argument 0 is the program path. FLogFile stays empty here, so nothing reaches the
            // main file until FLogFile is set.
            _fiApp = new FileInfo(Environment.GetCommandLineArgs()[0]);
            _logLvl = eLogLevel.Error;

            FCbLogging.FEventHandler += new EventHandler<EvtArg_CB_Logging>(HandleCbLog);
        }

        /// <summary>
        /// Keeps the field default level Error. sName is stored as given; a "file:" prefix on it is
        /// stripped at the first write.
        /// </summary>
        public BaseLogger(FileInfo fi, string sName, int iSize = -1)
        {
            _fiApp = fi;

            FCbLogging.FEventHandler += new EventHandler<EvtArg_CB_Logging>(HandleCbLog);

            FLogFile = sName;
            FMaxSize = iSize;
        }

        /// <summary>
        /// The log is named after the executable and lies beside it, with the suffix before the
        /// extension: "App.exe" and "debug" give "App.debug.log".
        /// </summary>
        public BaseLogger(string sFileSuffix)
        {
            _fiApp = new FileInfo(Environment.GetCommandLineArgs()[0]);

            FLogFile = Path.ChangeExtension(_fiApp.FullName, "log");
            string ext = Path.GetExtension(FLogFile);
            FLogFile = Path.ChangeExtension(Path.GetFullPath(FLogFile), sFileSuffix + ext);
            FCbLogging.FEventHandler += new EventHandler<EvtArg_CB_Logging>(HandleCbLog);
        }

        public void WriteMessage(LogParams para)
        {
            // A type not named in the switch stays false and is dropped. Debug needs All, Error
            // and Warning need any level but None, and Info needs a level that is neither None nor
            // Error. For example, at level Error an Error entry is logged and an Info entry is
            // dropped.
            bool bLogMessage = false;
            switch (para.FLogType)
            {
                case eLogType.Debug:
                    bLogMessage = (_logLvl == eLogLevel.All);
                    break;

                case eLogType.Error:
                case eLogType.Warning:
                    bLogMessage = (_logLvl != eLogLevel.None);
                    break;
                case eLogType.Info:
                    bLogMessage = (_logLvl != eLogLevel.None && _logLvl != eLogLevel.Error);
                    break;
            }

            if (bLogMessage)
            {
                // The entry is queued first and the queue is then drained, so this call can also
                // write entries queued earlier by other threads or instances.
                FMsgList.Add(para);
                WriteLogFile();
            }
        }

        /// <summary>
        /// Drains the shared queue one entry at a time until it is empty. Recursion depth grows
        /// with the queue length. Each entry is taken under the queue's lock, so two threads never
        /// take the same one.
        /// </summary>
        private void WriteLogFile()
        {
            LogParams para = null;
            lock (FMsgList.SyncRoot)
            {
                if (FMsgList.Count > 0)
                {
                    para = (LogParams)FMsgList[0];
                    FMsgList.RemoveAt(0);
                }
            }
            if (para != null)
            {
                WriteToFile(para);

                // The count is read outside the lock. If another thread empties the queue first,
                // the recursive call finds nothing and returns.
                if (FMsgList.Count > 0)
                {
                    WriteLogFile();
                }
            }
        }

        /// <summary>
        /// Handler for CB_Logging events. A failure while logging is logged in turn as an Error
        /// naming this method; if that second write throws too, the exception reaches whoever
        /// raised the event.
        /// </summary>
        public void HandleCbLog(object sender, EvtArg_CB_Logging e)
        {
            try
            {
                WriteMessage(e.FParams);
            }
            catch (Exception ex)
            {
                WriteMessage(new LogParams(eLogType.Error, ex.ToString(), MethodBase.GetCurrentMethod()));
            }

        }

        private void WriteToFile(LogParams para)
        {
            try
            {
                string sMsg;

                // With no log file nothing is written here, but the finally block still passes
                // Error entries to WriteFehlerTxt.
                if (FLogFile != "")
                {
                    // The "file:" prefix is matched and removed in any case. The stored FLogFile
                    // is also rewritten.
                    if (FLogFile.ToLower().StartsWith("file:"))
                    {
                        FLogFile = FLogFile.Substring("file:".Length);
                    }

                    BaseLogUtils.CheckFileSize(FLogFile, FMaxSize);

                    // An exception from the size check, the open or the write is caught below and
                    // the entry is not written; the finally block still runs.
                    using (TextWriter tw = TextWriter.Synchronized(File.AppendText(FLogFile)))
                    {
                        sMsg = BaseLogUtils.GetLogfileMsg(para);
                        tw.WriteLine(sMsg);
                        tw.Flush();
                    }
                }

                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // The finally block runs after both return paths, so an Error entry reaches the
                // extra file whether or not the main write succeeded.
                if (para.FLogType == eLogType.Error)
                {
                    WriteFehlerTxt(para);
                }
            }
        }

        private void WriteFehlerTxt(LogParams para)
        {
            if (_sFehlerTxt != "")
            {
                if (para.FLogType != eLogType.Error)
                {
                    return;
                }

                string sMsg;

                // A path that contains this folder text is not written at all.
                if (_sFehlerTxt.Contains("C:\\Program Files"))
                {
                    return;
                }

                // This call is outside the try below, so an exception from it is not caught here
                // and leaves through WriteToFile's finally block.
                BaseLogUtils.CheckFileSize(_sFehlerTxt, 0);

                try
                {
                    using (TextWriter tw = TextWriter.Synchronized(File.AppendText(_sFehlerTxt)))
                    {
                        sMsg = BaseLogUtils.GetLogfileMsg(para);
                        tw.WriteLine(sMsg);
                        tw.Flush();
                    }
                }
                catch (Exception)
                {

                }
            }

        }

    }
}
