/*
 * Collects the executable's directory and up to three positional command-line arguments, then runs
 * the Windows Forms message loop on an uninstaller form that receives only the product argument.
 */
using System;
using System.Windows.Forms;


namespace LorleLia {
    static class Program {
        [STAThread]
        static void Main() {
            string sDir = "";
            string sProduct = "";
            string sDesktop = "";
            string sStart = "";
            GetCommandLineParams(ref sDir, ref sProduct, ref sDesktop, ref sStart);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FMainUninstaller(sProduct));
        }

        private static void GetCommandLineParams(ref string sDir, ref string sProduct, ref string sDesktop, ref string sStart) {
            string[] sParams = Environment.GetCommandLineArgs();
            // Index 0 of GetCommandLineArgs is the program path, so its directory is taken; any
            // missing argument leaves the caller's empty string unchanged.
            if (sParams.Length > 0) { sDir = System.IO.Path.GetDirectoryName(sParams[0]); }
            if (sParams.Length > 1) { sProduct = sParams[1]; }
            if (sParams.Length > 2) { sDesktop = sParams[2]; }
            if (sParams.Length > 3) { sStart = sParams[3]; }
        }

    }
}
