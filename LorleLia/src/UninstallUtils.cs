/*
 * Helpers for the uninstall flow: polling until a product's uninstaller looks finished, deciding
 * whether the leftover target folder may be removed, logging through InstallLog, and deleting a
 * directory with errors suppressed. WaitForUninstaller and CanDeleteUserFiles both judge progress
 * by the prog subfolder of the install directory.
 */
using System;
using System.IO;
using System.Threading;
using Utilities;

namespace LorleLia {
    public static class UninstallUtils {
        internal static bool WaitForUninstaller(string sDir, string sProduct, int iSeconds = 60) {
            string sDirTarget;
            string sDirProd = RegistryUtils.ReadProductInstallDir(sProduct, out sDirTarget);
            string sExe = "";
            // The executable to watch is chosen by a case-insensitive substring of the product
            // name; an unmatched product leaves sExe empty, which skips the prog check below.
            if (sProduct.ToLower().Contains("gate")) {
                sExe = "GateVisu.exe";
            } else if (sProduct.ToLower().Contains("dsfg")) {
                sExe = "DSfGVisu.exe";
            } else if (sProduct.ToLower().Contains("metering")) {
                sExe = "ES-Metering.exe";
            }

            DirectoryInfo dirTarget = null;
            if (sDirProd != "") {
                sDirProd = Path.Combine(sDirProd, "prog");
                dirTarget = new DirectoryInfo(sDirProd);
            }

            // Polls every 200 ms until iSeconds pass (60 by default, so about 300 checks). It
            // succeeds when prog is gone, when the watched exe is gone from prog, or when no .log
            // file is left in sDir.
            DateTime dMax = DateTime.UtcNow.AddSeconds(iSeconds);
            while (DateTime.UtcNow <= dMax) {
                Thread.Sleep(200);

                if (dirTarget != null && sExe != "") {
                    dirTarget.Refresh();    // Exists is cached; the uninstaller may have removed prog meanwhile
                    if (!dirTarget.Exists) { return true; }
                    FileInfo[] aExeFiles = dirTarget.GetFiles(sExe, SearchOption.TopDirectoryOnly);
                    if (aExeFiles != null) {
                        if (aExeFiles.Length == 0) { return true; }
                    }
                }

                string[] aLogFiles = Directory.GetFiles(sDir, "*.log", SearchOption.TopDirectoryOnly);
                if (aLogFiles.Length == 0) { return true; }
            }
            return false;
        }

        internal static void WriteInfoLog(string sDir, string sMsg) {
            new InstallLog(sDir).WriteMessage(sMsg);
        }

        internal static bool CanDeleteUserFiles(string sDir, string sProduct, string sDirTarget) {
            if (sDirTarget == "") { return false; }
            DirectoryInfo dirTarget = new DirectoryInfo(Path.Combine(sDirTarget, "prog"));
            DirectoryInfo dirAll = new DirectoryInfo(sDirTarget);
            // Starts as deletable when the target exists but prog does not; if prog exists, it
            // becomes deletable only when it holds no .exe files.
            bool bRes = dirAll.Exists && !dirTarget.Exists;
            if (dirTarget.Exists) {
                WriteInfoLog(sDir, string.Format("Directory exists {0}", dirTarget.FullName));
                FileInfo[] aExeFiles = dirTarget.GetFiles("*.exe", SearchOption.TopDirectoryOnly);
                if (aExeFiles.Length == 0) {
                    bRes = true;
                } else {
                    WriteInfoLog(sDir, string.Format("Gefundene EXEs: {0}", aExeFiles.Length));
                    foreach (FileInfo fi in aExeFiles) {
                        WriteInfoLog(sDir, fi.FullName);
                    }
                }
            }

            if (bRes) {
                FileInfo[] aAllFiles = dirAll.GetFiles("*.*", SearchOption.AllDirectories);
                WriteInfoLog(sDir, string.Format("Gefundene Dateien: {0}", aAllFiles.Length));
                // A target tree with no files at all is deleted here, and false is returned even
                // though bRes was true.
                if (aAllFiles.Length == 0) { dirAll.Delete(true); return false; }
            }

            return bRes;
        }

        internal static void DeleteDirectory(string sDir) {
            // An empty path returns at once, before any DirectoryInfo is constructed.
            if (sDir == "") { return; }
            try {
                DirectoryInfo di = new DirectoryInfo(sDir);
                if (di.Exists) { di.Delete(true); }
            } catch {
                // just ignore errors
            }
        }
    }
}
