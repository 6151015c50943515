using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Folder helpers for the installer; the file and folder lookups return a one-element array
    /// holding an empty string, not an empty array, when the folder is missing.
    /// </summary>
    public static class DirUtils
    {
        public const string C_Backup_Directory = "_BACKUP";

        /// <summary>
        /// removes all trailing backslashes and appends a single one if requested
        /// </summary>
        public static string WithTrailingBackslash(this string sPath, bool bWithTrailingBackslash)
        {
            string s = sPath;
            // Strips every trailing backslash, so "C:\a\\\" with true gives "C:\a\" and with false
            // gives "C:\a"; a bare root like "C:\" with false becomes "C:".
            while (s.EndsWith(@"\"))
            {
                s = s.Substring(0, s.Length - 1);
            }

            if (bWithTrailingBackslash)
            {
                return s + @"\";
            }
            else
            {
                return s;
            }
        }

        public static string IncludeTrailingBackslash(string s)
        {
            // Combining with a single space and trimming leaves exactly one separator: "C:\a" and
            // "C:\a\" both give "C:\a\". Path.Combine does not add a separator after a
            // drive-relative "C:", so that stays "C:".
            return Path.Combine(s, " ").Trim();
        }

        /// <summary>
        /// returns C:\Users\{Username}\AppData\Local\MIROZO\EcoSuite[\sSubDir]
        /// the folder is created if it doesn't exist
        /// </summary>
        /// <param name="sSubDir"></param>
        /// <returns></returns>
        public static string GetLocalApplicationFolder(string sSubDir="")
        {
            string sParent = @"MIROZO\EcoSuite";
            string localAppFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // With no sub folder the base folder itself is returned; it is created on the spot, so
            // callers can write into it straight away.
            string localAppFolder_EcoSuite = sSubDir == "" ? Path.Combine(localAppFolder, sParent) : Path.Combine(localAppFolder, sParent, sSubDir);
            // The return value is ignored, so a failed create shows up only when the folder is
            // used.
            DirUtils.DirectoryExists(localAppFolder_EcoSuite, true);
            return localAppFolder_EcoSuite;
        }
        /// <summary>
        /// returns the working directory from which the app was started
        /// </summary>
        /// <returns></returns>
        public static string GetAppWorkingDir()
        {
            return IncludeTrailingBackslash(Directory.GetCurrentDirectory());
        }

        /// <summary>
        /// returns the startup path of the application
        /// </summary>
        public static string GetAppDirStartup()
        {
            return IncludeTrailingBackslash(Application.StartupPath);
        }

        public static string GetAppDirExecute()
        {
            return IncludeTrailingBackslash(Path.GetDirectoryName(Application.ExecutablePath));
        }

        /// <summary>
        /// returns all file names of a directory
        /// </summary>
        /// <param name="sDir">directory to search</param>
        /// <param name="sMask">file mask for searching</param>
        /// <param name="bIncludeSubDirectories">flag to decide, whether sub directories are included in searching or not</param>
        /// <returns></returns>
        public static string[] GetFilesFromDirectory(string sDir, string sMask = "", bool bIncludeSubDirectories = false)
        {
            // An empty mask makes Directory.GetFiles match nothing, so callers must pass a mask
            // such as "*" to get files.
            if (!string.IsNullOrEmpty(sDir) && DirectoryExists(sDir))
            {
                SearchOption searchOption = SearchOption.TopDirectoryOnly;
                if (bIncludeSubDirectories)
                {
                    searchOption = SearchOption.AllDirectories;
                }

                return Directory.GetFiles(sDir, sMask, searchOption);
            }

            // Callers must skip the empty entry, as GetFilesFromMultipleDirAndMask does.
            return new string[] { "" };
        }

        public static string[] GetSubDirectories(string sDir, string sMask = "*")
        {
            if (DirectoryExists(sDir))
            {
                return Directory.GetDirectories(sDir, sMask);
            }
            return new string[] { "" };
        }

        /// <summary>
        /// usage:
        ///     List&lt;string&gt; baseDirList = new List&lt;string&gt;() {"C:\\Windows", "C:\\Windows.old"};
        ///     List&lt;string&gt; fileMasks = new List&lt;string&gt;() { "*.cpl"};
        ///     GetFilesFromMultipleDirAndMask(baseDirList.ToArray(), fileMasks.ToArray());
        /// </summary>
        public static List<string> GetFilesFromMultipleDirAndMask(string[] pDirList, string[] pMaskList)
        {
            List<string> items = new List<string>();
            foreach (string s1 in pDirList)
            {
                foreach (string s2 in pMaskList)
                {
                    foreach (string itm in GetFilesFromDirectory(s1, s2))
                    {
                        // Drops the empty entry that GetFilesFromDirectory returns for a missing
                        // folder.
                        if (itm != "")
                        {
                            items.Add(itm);
                        }
                    }
                }
            }
            // Sorted so that results from several folders and masks come back in one stable order.
            items.Sort();
            return items;
        }

        public static DirectoryInfo CreateDirectory(string sFile)
        {
            // Relative paths starting with "." are resolved against the current directory first.
            string sDir = sFile.StartsWith(".") ? Path.GetFullPath(sFile) : sFile;

            // A bare name with no backslash is taken as relative to the current directory.
            if (!sDir.Contains("\\"))
            {
                sDir = Path.Combine(Environment.CurrentDirectory, sFile);
            }

            // A last part containing a dot is treated as a file name, so its parent folder is
            // created. A folder whose name holds a dot, such as "v1.2", is handled the same way.
            if (Path.GetFileName(sDir).Contains("."))
            {
                sDir = Path.GetDirectoryName(sDir);
            }

            DirectoryInfo DirInfo = new DirectoryInfo(IncludeTrailingBackslash(sDir));
            if (!DirInfo.Exists)
            {
                DirInfo.Create();
            }

            return DirInfo;
        }

        /// <summary>
        /// checks whether the directory exists, creates it if it doesn't exist and bDoCreate is set
        /// </summary>
        /// <param name="sDir"></param>
        /// <param name="bDoCreate"></param>
        /// <returns></returns>
        public static bool DirectoryExists(string sDir, bool bDoCreate=false)
        {
            if (string.IsNullOrEmpty(sDir))
            {
                return false;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(sDir);
            if (!dirInfo.Exists)
            {
                if (bDoCreate)
                {
                    dirInfo.Create();
                }
                return new DirectoryInfo(sDir).Exists;
            }

            return true;
        }

        /// <summary>
        /// select a folder using the folder selection dialog and return the selected folder
        /// if cancel is hit, the folder sent in is returned
        /// </summary>
        /// <returns></returns>
        public static string SelectFolder(string sDefaultDir)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (sDefaultDir != "")
                {
                    if (Directory.Exists(sDefaultDir))
                    {
                        fbd.SelectedPath = Path.GetFullPath(sDefaultDir);
                        // After a delay, a Right key press is sent to the dialog so that it
                        // scrolls to and expands the preselected folder. It relies on the dialog
                        // having focus within 500 ms.
                        Task.Run(delegate
                        {
                            Thread.Sleep(500);
                            SendKeys.SendWait("{RIGHT}");
                        });
                    }
                }

                DialogResult dlg = fbd.ShowDialog();
                if (dlg == DialogResult.OK)
                {
                    return fbd.SelectedPath;
                }
            }

            // Cancel, or any result other than OK, gives back the input unchanged.
            return sDefaultDir;
        }

        /// <summary>
        /// returns a relative path for a given path
        /// uses current app path as root path
        /// path will be created if it doesn't exist
        /// </summary>
        /// <param name="sPath">path to convert to relative path</param>
        /// <returns></returns>
        public static string GetRelativePath(string sPath)
        {
            if (sPath == "")
            {
                return sPath;
            }

            try
            {
                Path.GetFullPath(sPath);
                // Side effect: the target folder is created even though only a path string is
                // wanted.
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                Uri fullPath = new Uri(Path.GetFullPath(sPath));
                // The root ends with a backslash, which Uri needs to treat it as a folder. Without
                // it, relative paths would start one level too high.
                Uri rootUri = new Uri(GetAppDirExecute());
                // The URI's escapes (a space is "%20") and forward slashes are turned back into a
                // file-system path.
                return Uri.UnescapeDataString(rootUri.MakeRelativeUri(fullPath).ToString()).Replace('/', Path.DirectorySeparatorChar);
            }
            catch
            {
                return sPath;
            }
        }

        /// <summary>
        /// returns a relative path for a given path
        /// path will be created if it doesn't exist
        /// </summary>
        /// <param name="sPath">path to convert to relative path</param>
        /// <param name="sFromThisPath">relative roo path</param>
        /// <returns></returns>
        public static string GetRelativePath(string sPath, string sFromThisPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return sPath;
            }

            if (string.IsNullOrEmpty(sFromThisPath))
            {
                return sPath;
            }

            try
            {
                Path.GetFullPath(sPath);
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }

                Uri fullPath = new Uri(Path.GetFullPath(sPath));
                // sFromThisPath should end with a backslash. Otherwise its last part is treated as
                // a file name and the relative path is worked out from its parent.
                Uri rootUri = new Uri(sFromThisPath);

                return Uri.UnescapeDataString(rootUri.MakeRelativeUri(fullPath).ToString()).Replace('/', Path.DirectorySeparatorChar);
            }
            catch
            {
                return sPath;
            }
        }

        /// <summary>
        /// Copy all folders and files from source directory to target directory
        /// </summary>
        /// <param name="sSourceDir"></param>
        /// <param name="sTargetDir"></param>
        /// <returns></returns>
        public static bool CopyDir(string sSourceDir, string sTargetDir)
        {
            if (!Directory.Exists(sSourceDir))
            {
                return false;
            }

            DirectoryInfo diSource = new DirectoryInfo(sSourceDir);
            DirectoryInfo diTarget = new DirectoryInfo(sTargetDir);

            return CopyAll(diSource, diTarget);
        }

        /// <summary>
        /// find on Microsoft MSDN
        /// </summary>
        private static bool CopyAll(DirectoryInfo diSource, DirectoryInfo diTarget)
        {
            bool bIsSuccess = true;
            try
            {
                if (!diTarget.Exists)
                {
                    Directory.CreateDirectory(diTarget.FullName);
                }

                // Copy each file into the new directory.
                foreach (FileInfo fi in diSource.GetFiles())
                {
                    FileInfo t = fi.CopyTo(Path.Combine(diTarget.FullName, fi.Name), true);
                    bIsSuccess &= t.Exists;
                }

                // Copy each subdirectory using recursion.
                foreach (DirectoryInfo diSourceSubDir in diSource.GetDirectories())
                {
                    DirectoryInfo nextTargetSubDir = diTarget.CreateSubdirectory(diSourceSubDir.Name);
                    bIsSuccess &= CopyAll(diSourceSubDir, nextTargetSubDir);
                }

                return bIsSuccess;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// compare the directories to see if they contain the same path
        /// </summary>
        /// <param name="sDir1"></param>
        /// <param name="sDir2"></param>
        /// <returns></returns>
        public static bool SameDirectory(string sDir1, string sDir2)
        {
            DirectoryInfo dinfo1 = new DirectoryInfo(sDir1);
            DirectoryInfo dinfo2 = new DirectoryInfo(sDir2);
            // Compares full paths, ignoring case and a trailing backslash, so "C:\A", "c:\a\" and
            // "c:\a\..\a" count as the same.
            return (string.Compare(IncludeTrailingBackslash(dinfo1.FullName), IncludeTrailingBackslash(dinfo2.FullName),
                                   StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// opens windows explorer in folder sDir
        /// </summary>
        /// <param name="sDir"></param>
        public static void SelectFolderInWindowsExplorer(string sDir)
        {
            if (Directory.Exists(sDir))
            {
                // Process.Start on a folder path opens it through the shell, which for a folder is
                // the file explorer.
                System.Diagnostics.Process.Start(sDir);
            }
        }

        /// <summary>
        /// convert local windows "C:/Directory/folder/" to "\\computerName\C$\Directory\folder"
        /// source:
        /// http://stackoverflow.com/questions/859139/getting-formal-name-of-path-c-sharp-net
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static string GetUNCPath(string sPath)
        {
            if (sPath == "")
            {
                return sPath;
            }
            // first check, if path already is UNC path. then return path unchanged
            if (sPath.StartsWith(@"\\"))
            {
                return sPath;
            }

            // Buffer size in characters. WNetGetConnection may update it to the size it needs; any
            // nonzero code, including a too-small buffer, returns the input.
            int size = 512;
            //the drive letter (including trailing backslash)
            string drive = Path.GetPathRoot(sPath);
            // WNetGetConnection expects the local name without a backslash, e.g. "Z:".
            drive = drive.Replace(@"\", "");
            StringBuilder sb = new StringBuilder(size);
            // Returns 0 only for a mapped network drive. Local drives give an error code, so their
            // paths come back unchanged.
            switch (NativeMethods.WNetGetConnection(drive, sb, ref size))
            {
                case 0:
                    string drivePath = sb.ToString();
                    // Replaces every occurrence of the drive text, not only the leading one.
                    return sPath.Replace(drive, drivePath);
                default:
                    // path not retrievable:
                    return sPath;
            }
        }

        /// <summary>
        /// Deletes the contents but keeps the folder itself. Returns true for an empty path or a
        /// missing folder, since there is nothing to clear. On failure, deleting stops at the first
        /// error, so part of the contents may already be gone.
        /// </summary>
        public static bool ClearDirectory(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return true;
            }
            if (!Directory.Exists(sPath))
            {
                return true;
            }

            try
            {
                DirectoryInfo di = new DirectoryInfo(sPath);
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo subDirectory in di.GetDirectories())
                {
                    subDirectory.Delete(true);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogUtils.WriteException(ex);
            }

            return false;
        }
    }
}
