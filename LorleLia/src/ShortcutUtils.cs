using System.Collections.Generic;
using System.IO;
using Utilities;
using IWshRuntimeLibrary;

namespace LorleLia
{
    public static class ShortcutUtils
    {
        internal const bool C_CreateShortCuts = false;

        /// <summary>
        /// Creates shortcut links to the required MIROZOSafe program files and registry editor.
        /// </summary>
        /// <param name="sDirTarget">Full path of the target directory.</param>
        /// <param name="sDirStart">Full path of the start directory.</param>
        /// <param name="sDirDesktop">Full path of the desktop directory.</param>
        public static void CreateShortcutFiles(string sDirTarget, string sDirStart, string sDirDesktop)
        {
        }

        private static List<FileInfo> CreateMIROZOShortcuts(string sDirTarget)
        {
            return null;
        }

        private static void CreateExeShortcuts(DirectoryInfo diInstallDir, List<FileInfo> pList)
        {
        }

        private static void CreateManualShortcuts(DirectoryInfo diInstallDir, List<FileInfo> pList)
        {
        }

        private static FileInfo CreateNewShortcut(DirectoryInfo diLink, FileInfo fiTarget, string sLinkName, string sLinkDescription, string sIconPath)
        {
            return null;
        }

        private static string GetIconPath(string sMask)
        {
            return "";
        }

        private static void CopyShortcuts(List<FileInfo> pLinkList, string sDirStart, string sDirDesktop)
        {
        }
        
        private static void CopyShortcutsFromTarget(string sDirTarget, string sDirStart, string sDirDesktop)
        {
        }

        private static void CopyLink(string sSourceFile, DirectoryInfo diTarget)
        {
        }
        
        /// <summary>
        /// Deletes shortcut links to the required MIROZOSafe program files and registry editor.
        /// </summary>
        /// <param name="sInstallDir">Full path of the installation directory.</param>
        /// <param name="sDirStart">Full path of the start directory.</param>
        /// <param name="sDirDesktop">Full path of the desktop directory.</param>
        public static void DeleteShortcutFiles(string sInstallDir, string sDirStart, string sDirDesktop)
        {
        }

        private static void DeleteEmptyDirectories(string sDir)
        {
            if (sDir == "")
            {
                return;
            }

            // The first pass checks the folder itself, the second its parent, so an emptied
            // subfolder can take its empty parent with it.
            for (int i = 0; i <= 1; i++)
            {
                DirectoryInfo di = new DirectoryInfo(sDir);

                if (i > 0)
                {
                    di = di.Parent;
                }

                // Only files are counted, so a tree holding nothing but empty subfolders counts as
                // empty and is deleted.
                if (di.Exists && di.GetFiles("*.*", SearchOption.AllDirectories).Length == 0)
                {
                    di.Delete(true);
                }
            }
        }

        /// <summary>
        /// Checks the contents of the shortcut file.
        /// </summary>
        /// <param name="sFile">Full path of the shortcut file.</param>
        private static bool ShortCutIsEmpty(string sFile)
        {
            // An empty path is treated as an empty shortcut.
            if (sFile == "")
            {
                return true;
            }

            try
            {
                WshShell Shell = new WshShell();

                // CreateShortcut loads the existing link file when one is present, so its stored
                // values can be read.
                IWshShortcut Link = (IWshShortcut)Shell.CreateShortcut(sFile);

                if (Link == null)
                {
                    return false;
                }

                // A missing working directory alone is enough to count the shortcut as empty.
                if (Link.WorkingDirectory == null || Link.WorkingDirectory == "" ||
                    Link.TargetPath == null)
                {
                    return true;
                }

                DirectoryInfo diLink = new DirectoryInfo(Link.WorkingDirectory);
                FileInfo fiTarget = new FileInfo(Link.TargetPath);

                // The target must be a file; a shortcut to a folder counts as empty.
                if (!diLink.Exists || !fiTarget.Exists)
                {
                    return true;
                }
            }
            catch
            {
                // A shortcut that cannot be read is reported as not empty, so it is kept.
                return false;
            }

            return false;
        }
    }
}
