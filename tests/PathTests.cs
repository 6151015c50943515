/*
 * Checks how suite folders and files resolve from the GLOBALSETTINGS section, with defaults
 * relative to the working folder TestEnv sets, how placeholders in paths expand, and what happens
 * when a configured folder is missing. DirUtils is driven through create, copy, list, compare,
 * relative-path and clear operations on a temp tree, and SelectFolder is run with a timer that
 * cancels its dialog.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Suite folders and files, folder helpers.
    /// </summary>
    public class PathTests : TestEnv
    {
        /// <summary>
        /// Folder results end in the platform separator, so expected values append S.
        /// </summary>
        private static readonly string S = Path.DirectorySeparatorChar.ToString();

        [Fact]
        public void SuiteFoldersComeFromGlobalSettingsWithDefaultsBesideTheProgram()
        {
            string sData = NewDir("data");
            string sEvents = NewDir("events");
            MyConfigFile ini = new MyConfigFile(WriteIni("dirs.ini", "[GLOBALSETTINGS]", "DIR_DATA=" + sData, "DIR_EVENTS=" + sEvents));

            Assert.Equal(sData + S, ConfigUtilsMetering.GetGlobalDir(eDirTypes.Data, ini));
            // DIR_LOG and the online value folder are not set, so they default to ../LOG and
            // ../ONLVALS, one level above TestEnv's run/prog working folder.
            Assert.Equal(Path.GetFullPath("../LOG") + S, EcoSuiteFilesAndPaths.GlobalDir_Logging(ini));
            Assert.Equal(Path.GetFullPath("../ONLVALS") + S, EcoSuiteFilesAndPaths.GlobalDir_OnlValConfig(ini));
            Assert.Equal(sData + S + "Archives" + S, EcoSuiteFilesAndPaths.GlobalDir_Archives(ini));
            Assert.Equal(sEvents + S, EcoSuiteFilesAndPaths.GlobalDir_Events(ini));
            // Number 42 is padded to four digits, giving _0042.
            Assert.Equal(sData + S + "OnlDataOut_0042.xml", EcoSuiteFilesAndPaths.C_DataXml_OnlValues(42, ini));

            File.WriteAllText(Path.Combine(sData, "OnlData.xml"), "");
            File.WriteAllText(Path.Combine(sData, "OnlData_0001.xml"), "");
            // Both the plain and the numbered raw value file are listed.
            Assert.Equal(new[] { "OnlData.xml", "OnlData_0001.xml" }, EcoSuiteFilesAndPaths.GetAllOnlRawValueFiles(ini).Select(Path.GetFileName));

            Assert.Equal(sData + S + "x.txt", "[DIR_DATA]x.txt".ReplaceRelativeFolderIDs(ini));
            // Every bracketed ID in the string is replaced, not just the first.
            Assert.Equal(Path.GetFullPath("../LOG") + S + "a" + sData + S + "b", "[DIR_LOG]a[DIR_DATA]b".ReplaceRelativeFolderIDs(ini));
            Assert.Equal("[UNKNOWN]x", "[UNKNOWN]x".ReplaceRelativeFolderIDs(ini));
            // A ./ prefix is resolved against the working folder and the rest kept.
            Assert.Equal(Path.GetFullPath("rel"), "./rel".ReplaceRelativeFolderIDs(ini));
            Assert.Equal("", "".ReplaceRelativeFolderIDs(ini));
        }

        [Fact]
        public void SuiteFilesFallBackWhenTheirFolderIsMissing()
        {
            string sRoot = NewDir("root");
            string sMissing = Path.Combine(sRoot, "missing");
            File.WriteAllText(Path.Combine(sRoot, "MIROZO_DSfG_Msgs.xml"), "");
            MyConfigFile ini = new MyConfigFile(WriteIni("missing.ini", "[GLOBALSETTINGS]", "DIR_RES=" + sMissing, "DIR_DATA=" + sMissing));
            // With the resource folder missing, these names still point into it.
            Assert.Equal(sMissing + S + "ES-DeviceTypes.xml", EcoSuiteFilesAndPaths.C_ConfigXml_DeviceTypes(ini));
            Assert.Equal(sMissing + S + "ES-DeviceDefs.xml", EcoSuiteFilesAndPaths.C_ConfigXml_DeviceDefs(ini));
            // The message file resolves to the copy in the missing folder's parent; GetFullPath is
            // needed because the returned path need not be in canonical form.
            Assert.Equal(Path.Combine(sRoot, "MIROZO_DSfG_Msgs.xml"), Path.GetFullPath(EcoSuiteFilesAndPaths.C_ConfigXml_DSfGMsgDefs(ini)));

            ini.SetValue("GLOBALSETTINGS", "DIR_RES", sRoot, false);
            ini.SetValue("GLOBALSETTINGS", "LANGFILEPATH", sMissing, false);
            // A missing LANGFILEPATH falls back to the resource folder.
            Assert.Equal(sRoot + S + "Languages.xml", EcoSuiteFilesAndPaths.C_ConfigXml_Languages(ini));
        }

        [Fact]
        public void DirUtils_CreatesCopiesListsComparesAndClearsFolders()
        {
            string sRoot = NewDir("dirs");
            string sSrc = Path.Combine(sRoot, "src");
            string sDst = Path.Combine(sRoot, "dst");
            string sMissing = Path.Combine(sRoot, "missing");
            DirUtils.CreateDirectory(Path.Combine(sSrc, "sub", "file.txt"));
            Assert.True(Directory.Exists(Path.Combine(sSrc, "sub")));
            File.WriteAllText(Path.Combine(sSrc, "a.txt"), "a");
            File.WriteAllText(Path.Combine(sSrc, "sub", "b.log"), "b");

            Assert.True(DirUtils.CopyDir(sSrc, sDst));
            Assert.False(DirUtils.CopyDir(sMissing, sDst));
            Assert.Equal(new[] { "a.txt", "b.log" }, DirUtils.GetFilesFromDirectory(sDst, "*", true).Select(Path.GetFileName).OrderBy(s => s));
            // The missing folder is skipped, sub-folders are not searched, so b.log is absent, and
            // the dst file comes before the src file.
            Assert.Equal(new[] { Path.Combine(sDst, "a.txt"), Path.Combine(sSrc, "a.txt") },
                         DirUtils.GetFilesFromMultipleDirAndMask(new[] { sSrc, sMissing, sDst }, new[] { "*.txt", "*.log" }));
            // A missing folder yields one empty string, not an empty array.
            Assert.Equal(new[] { "" }, DirUtils.GetFilesFromDirectory(sMissing, "*"));
            Assert.Equal(new[] { "" }, DirUtils.GetSubDirectories(sMissing));
            Assert.Equal(new[] { Path.Combine(sDst, "sub") }, DirUtils.GetSubDirectories(sDst));

            // Both .. segments and a trailing separator are normalised before comparing.
            Assert.True(DirUtils.SameDirectory(sSrc, Path.Combine(sSrc, "sub", "..")));
            Assert.True(DirUtils.SameDirectory(sSrc, sSrc + S));
            Assert.False(DirUtils.SameDirectory(sSrc, sDst));
            // Relative paths use forward slashes and .. steps.
            Assert.Equal("../dst/sub", DirUtils.GetRelativePath(Path.Combine(sDst, "sub"), sSrc + S));
            // Asking for a folder that does not exist yet creates it, as the next line checks, and
            // the result keeps a trailing slash.
            Assert.Equal("new/", DirUtils.GetRelativePath(Path.Combine(sRoot, "new") + S, sRoot + S));
            Assert.True(Directory.Exists(Path.Combine(sRoot, "new")));
            Assert.Equal("a b", DirUtils.GetRelativePath(Path.Combine(sRoot, "a b"), sRoot + S));

            // Clearing keeps the folder itself, and a missing folder counts as cleared without
            // being created.
            Assert.True(DirUtils.ClearDirectory(sDst));
            Assert.True(Directory.Exists(sDst));
            Assert.Empty(Directory.GetFileSystemEntries(sDst));
            Assert.True(DirUtils.ClearDirectory(sMissing));
            Assert.False(DirUtils.DirectoryExists(sMissing));
            // The second argument creates the missing folder, which then exists.
            Assert.True(DirUtils.DirectoryExists(sMissing, true));
            Assert.False(DirUtils.DirectoryExists(""));

            // no network drives are mapped here, and UNC paths stay as they are
            Assert.Equal(@"Z:\data", DirUtils.GetUNCPath(@"Z:\data"));
            Assert.Equal(@"\\srv\share", DirUtils.GetUNCPath(@"\\srv\share"));
            // Surplus backslashes collapse to one, and false strips it.
            Assert.Equal(@"C:\a\", @"C:\a\\\".WithTrailingBackslash(true));
            Assert.Equal(@"C:\a", @"C:\a\".WithTrailingBackslash(false));
        }

        [Fact]
        public void SelectFolder_GivesTheFolderBackWhenTheDialogIsCancelled()
        {
            string sDir = NewDir("select");
            // A Windows Forms timer ticks through the message loop that the modal folder dialog
            // runs, so after 1.5 s it cancels every open form and SelectFolder returns the folder
            // it was given.
            using (Timer timer = new Timer { Interval = 1500 })
            {
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        f.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                Assert.Equal(sDir, DirUtils.SelectFolder(sDir));
            }
        }
    }
}
