using System;
using System.Diagnostics;

namespace Utilities
{
    /// <summary>
    /// Access to the running program: its command line and its process.
    /// </summary>
    public static class AppUtils
    {
        /// <summary>
        /// Delphi style: 0 gives the program's path, i the i-th command-line argument, "" past the end.
        /// </summary>
        public static string ParamStr(int i)
        {
            string[] aParams = Environment.GetCommandLineArgs();
            if ((i < 0) || (i >= aParams.Length))
            {
                return "";
            }
            return aParams[i];
        }

        public static Process GetCurrentProcess()
        {
            return Process.GetCurrentProcess();
        }
    }
}
