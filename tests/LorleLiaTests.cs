/*
 * Registers throwaway products under the registry's products key with an install folder, then runs
 * LorleLia.exe under mono and calls UninstallUtils directly. The program waits while the
 * uninstaller's traces remain, then deletes the install folder and logs what it found;
 * WaitForUninstaller and CanDeleteUserFiles hold the rules for when waiting ends and when the
 * folder may go. Each registered key is listed in _pProducts and deleted in Dispose, which xUnit
 * calls after each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LorleLia;
using Microsoft.Win32;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LorleLia.exe &lt;product&gt;, and the UninstallUtils branches it rests on.
    /// </summary>
    public class LorleLiaTests : TestEnv, IDisposable
    {
        private readonly List<string> _pProducts = new List<string>();

        /// <summary>
        /// Records the product's install folder as its setup would; the key is removed after the test.
        /// </summary>
        private string Register(string sName, string sInstallDir)
        {
            // A random suffix keeps the product keys of different tests and runs apart.
            string sProduct = sName + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryUtils.C_Key_Products + @"\" + sProduct))
            {
                key.SetValue(RegistryUtils.C_Value_InstallDir, sInstallDir);
            }
            _pProducts.Add(sProduct);
            return sProduct;
        }

        public void Dispose()
        {
            foreach (string sProduct in _pProducts)
            {
                // False lets a key that is already gone pass without an exception.
                Registry.LocalMachine.DeleteSubKeyTree(RegistryUtils.C_Key_Products + @"\" + sProduct, false);
            }
        }

        private static string NewProduct(params string[] pFiles)
        {
            string sDir = NewDir("product");
            foreach (string sFile in pFiles)
            {
                // Given a file path, CreateDirectory makes its parent folders, as PathTests shows,
                // so the file can be written next.
                DirUtils.CreateDirectory(Path.Combine(sDir, sFile));
                File.WriteAllText(Path.Combine(sDir, sFile), "");
            }
            return sDir;
        }

        [Fact]
        public void LorleLia_WaitsForTheUninstallerThenDeletesTheProductFolderAndCloses()
        {
            string sApp = NewDir("app");
            // The program and its libraries run from a fresh folder, so its dated log and the
            // uninstall.log it checks are found there.
            foreach (string sFile in new[] { "LorleLia.exe", "Utilities.dll", "Utilities.dll.config", "libwin32stub.so", "IWshRuntimeLibrary.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFile), Path.Combine(sApp, sFile));
            }
            // A present uninstall.log counts as a running uninstaller.
            File.WriteAllText(Path.Combine(sApp, "uninstall.log"), "the product's uninstaller is running");
            string sTarget = NewProduct(@"prog/ES-Metering.exe", @"data/values.dat");
            string sProduct = Register("ES-Metering", sTarget);

            using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(sApp, "LorleLia.exe") + "\" " + sProduct) { UseShellExecute = false }))
            {
                // Still running after three seconds with the folder intact; removing the product's
                // exe then lets it finish.
                Assert.False(p.WaitForExit(3000));
                Assert.True(Directory.Exists(sTarget));
                File.Delete(Path.Combine(sTarget, "prog", "ES-Metering.exe"));
                Assert.True(p.WaitForExit(30000));
                Assert.Equal(0, p.ExitCode);
            }
            Assert.False(Directory.Exists(sTarget));
            string sLog = File.ReadAllText(Directory.GetFiles(sApp, "20*.log").Single());
            Assert.Contains("Install folder of " + sProduct + ": " + sTarget, sLog);
            // Only values.dat remained when the count was taken.
            Assert.Contains("Gefundene Dateien: 1", sLog);
            Assert.Contains("Deleting " + sTarget, sLog);
        }

        [Fact]
        public void WaitForUninstaller_EndsWithTheExeOrTheLogsElseTimesOut()
        {
            string sApp = NewDir("app");
            File.WriteAllText(Path.Combine(sApp, "uninstall.log"), "");
            // Here the registered folder holds no exe, and the wait returns true even though
            // uninstall.log is present.
            Assert.True(UninstallUtils.WaitForUninstaller(sApp, Register("GateVisu", NewProduct("prog/readme.txt")), 5));
            // the uninstaller removes prog/ while the wait goes on
            string sTarget = NewProduct("prog/ES-Metering.exe");
            string sProduct = Register("ES-Metering", sTarget);
            // Delay(500) runs the delete after the wait below has begun.
            System.Threading.Tasks.Task.Delay(500).ContinueWith(t => Directory.Delete(Path.Combine(sTarget, "prog"), true));
            Assert.True(UninstallUtils.WaitForUninstaller(sApp, sProduct, 5));
            // a product without a known exe name waits for the logs alone
            Assert.False(UninstallUtils.WaitForUninstaller(sApp, Register("Other", NewProduct("prog/readme.txt")), 1));
            // An unregistered product gives false while uninstall.log exists and true once it is
            // gone.
            Assert.False(UninstallUtils.WaitForUninstaller(sApp, "Unregistered-DSfG", 1));
            File.Delete(Path.Combine(sApp, "uninstall.log"));
            Assert.True(UninstallUtils.WaitForUninstaller(sApp, "Unregistered-DSfG", 1));
        }

        [Fact]
        public void CanDeleteUserFiles_OnlyWhenTheProgramsAreGone()
        {
            string sApp = NewDir("app");
            // An empty or missing install folder is refused.
            Assert.False(UninstallUtils.CanDeleteUserFiles(sApp, "P", ""));
            Assert.False(UninstallUtils.CanDeleteUserFiles(sApp, "P", Path.Combine(sApp, "missing")));

            string sTarget = NewProduct("prog/P.exe", "data/values.dat");
            // Files may go only after the product's exe is gone; data left behind does not block,
            // nor does a missing prog folder.
            Assert.False(UninstallUtils.CanDeleteUserFiles(sApp, "P", sTarget));
            File.Delete(Path.Combine(sTarget, "prog", "P.exe"));
            Assert.True(UninstallUtils.CanDeleteUserFiles(sApp, "P", sTarget));
            Directory.Delete(Path.Combine(sTarget, "prog"));
            Assert.True(UninstallUtils.CanDeleteUserFiles(sApp, "P", sTarget));
            UninstallUtils.DeleteDirectory(sTarget);
            // An empty path is passed without an exception.
            UninstallUtils.DeleteDirectory("");
            Assert.False(Directory.Exists(sTarget));

            // an install folder without files is deleted at once
            string sEmpty = NewDir("empty");
            Directory.CreateDirectory(Path.Combine(sEmpty, "prog"));
            Assert.False(UninstallUtils.CanDeleteUserFiles(sApp, "P", sEmpty));
            Assert.False(Directory.Exists(sEmpty));

            string[] pLog = File.ReadAllLines(new InstallLog(sApp).FLogFile);
            Assert.Contains(pLog, s => s.EndsWith("\tGefundene EXEs: 1"));
            Assert.Contains(pLog, s => s.EndsWith("\t" + Path.Combine(sTarget, "prog", "P.exe")));
            // Three calls report one or zero files; the call that still saw P.exe logs it by full
            // path under the EXE count.
            Assert.Equal(3, pLog.Count(s => s.EndsWith("\tGefundene Dateien: 1") || s.EndsWith("\tGefundene Dateien: 0")));
        }
    }
}
