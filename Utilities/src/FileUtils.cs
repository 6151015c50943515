using System.IO;
using System.Text;

namespace Utilities
{
    /// <summary>
    /// File helpers.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// The file's lines. A byte order mark (UTF-16 as ConfigFileBase creates, or UTF-8) selects
        /// the encoding; a file without one is read in the system's default encoding.
        /// </summary>
        public static string[] ReadFile(string sFile)
        {
            return File.ReadAllLines(sFile, Encoding.Default);
        }
    }
}
