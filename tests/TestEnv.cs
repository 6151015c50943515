using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Base of the test classes: runs every test with a working folder in a temp tree, so the
    /// default configuration (..\MIROZOConfig.CFG) and the default log folder (..\LOG\) land there.
    /// </summary>
    public abstract class TestEnv
    {
        private static readonly string s_Root = Path.Combine(Path.GetTempPath(), "proofs-tests-" + Guid.NewGuid().ToString("N"));

        static TestEnv()
        {
            string sWork = Path.Combine(s_Root, "run", "prog");
            Directory.CreateDirectory(sWork);
            Environment.CurrentDirectory = sWork;
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(s_Root, true);
        }

        protected static string NewDir(string sName = "dir")
        {
            string sDir = Path.Combine(s_Root, sName + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(sDir);
            return sDir;
        }

        protected static string NewFile(string sName)
        {
            return Path.Combine(NewDir(), sName);
        }

        protected static string WriteIni(string sName, params string[] pLines)
        {
            string sFile = NewFile(sName);
            File.WriteAllLines(sFile, pLines);
            return sFile;
        }
    }
}
