using System;
using System.Collections.Generic;
using System.IO;
using Utilities;

namespace LorleLia
{
    public class InstallLog
    {
        private string _sLogFile = "";

        /// <summary>
        /// Creates a log file name based on target directory, product, version and the current date. 
        /// IncludeTrailingBackslash() is called internally to add a trailing "\" to sTargetDir if necessary.
        /// </summary>
        /// <param name="sTargetDir">Directory that holds the log file.</param>
        /// <param name="sProduct">Product name.</param>
        /// <param name="sVersion">Version number.</param>
        public InstallLog(string sTargetDir, string sProduct = "", string sVersion = "")
        {
            // The path is built only when a non-empty directory is given; otherwise it stays empty
            // and every write becomes a no-op.
            if (_sLogFile == "" && sTargetDir != null && sTargetDir != "")
            {
                _sLogFile = DirUtils.IncludeTrailingBackslash(sTargetDir);

                if (sProduct != "")
                {
                    _sLogFile = _sLogFile + sProduct + "_";

                    // The version is added only together with a product name, so a version alone
                    // never appears in the file name.
                    if (sVersion != "")
                    {
                        _sLogFile = _sLogFile + sVersion + "_";
                    }
                }

                // Example: "C:\App", "Tool", "2.1" on 5 March 2024 gives
                // "C:\App\Tool_2.1_20240305.log"; a new day starts a new file.
                _sLogFile = _sLogFile + string.Format("{0}.log", DateTimeToYYYYMMDD(DateTime.Now));
            }
        }

        /// <summary>
        /// Returns the full path of the log file, or an empty string if no log file has been initialized.
        /// </summary>
        public string FLogFile
        {
            get { return _sLogFile;  }
        }

        /// <summary>
        /// Appends a time-stamped message to the log file, if a log file has been initialized.
        /// </summary>
        public void WriteMessage(string sMsg)
        {
            // A null message passes this check and is written as a timestamp with an empty text.
            if (sMsg == "")
            {
                return;
            }

            if (_sLogFile == "")
            {
                return;
            }

            // Called with the file path, not its folder, so the log folder can be made before the
            // first write.
            DirUtils.CreateDirectory(_sLogFile);

            // Write failures are swallowed so logging never stops the uninstall.
            try
            {
                using (StreamWriter sw = new StreamWriter(_sLogFile, true, System.Text.Encoding.Default))
                {
                    // Each line is the 14-digit timestamp, a tab, then the message, e.g.
                    // "20240305143007\tDone".
                    sw.WriteLine(string.Format("{0}{1}{2}", DateTimeToYYYYMMDDhhmmss(DateTime.Now), '\t', sMsg));
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Writes a List of messages to the log file. Clears the list upon completion.
        /// </summary>
        /// <param name="pMsgList">The List of messages to be written.</param>
        internal void WriteMessages(List<string> pMsgList)
        {
            if (pMsgList == null)
            {
                return;
            }

            if (_sLogFile == "")
            {
                return;
            }

            foreach (string sMsg in pMsgList)
            {
                this.WriteMessage(sMsg);
            }

            // The list is cleared even when single writes failed, so a message is never written
            // twice.
            pMsgList.Clear();
        }

        /// <summary>
        /// Returns the YYYYMMDD format of the given date.
        /// </summary>
        /// <returns>The date in YYYYMMDD format.</returns>
        private string DateTimeToYYYYMMDD(DateTime dt)
        {
            string rtn = "";

            // The boundary dates give an empty string, which leaves the file name without a date.
            if (dt > DateTime.MinValue && dt < DateTime.MaxValue)
            {
                rtn = dt.Year.ToString("D4") + dt.Month.ToString("D2") + dt.Day.ToString("D2");
            }

            return rtn;
        }

        /// <summary>
        /// Returns the YYYYMMDDhhmmss format of the given date.
        /// </summary>
        /// <returns>The date and time in YYYYMMDDhhmmss format.</returns>
        private string DateTimeToYYYYMMDDhhmmss(DateTime dt)
        {
            string rtn = "";

            if (dt > DateTime.MinValue && dt < DateTime.MaxValue)
            {
                rtn = DateTimeToYYYYMMDD(dt) + DateTimeTohhmmss(dt);
            }

            return rtn;
        }

        /// <summary>
        /// Returns the hhmmss format of the given time.
        /// </summary>
        /// <returns>The time in hhmmss format.</returns>
        private string DateTimeTohhmmss(DateTime dt)
        {
            string rtn = "";

            if (dt > DateTime.MinValue && dt < DateTime.MaxValue)
            {
                rtn = dt.Hour.ToString("D2") + dt.Minute.ToString("D2") + dt.Second.ToString("D2");
            }

            return rtn;
        }
    }
}
