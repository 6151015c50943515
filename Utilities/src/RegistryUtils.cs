using Microsoft.Win32;

namespace Utilities
{
    /// <summary>
    /// Registry entries that the setups of the suite write.
    /// </summary>
    public static class RegistryUtils
    {
        public const string C_Key_Products = @"SOFTWARE\MIROZO";
        public const string C_Value_InstallDir = "InstallDir";

        /// <summary>
        /// The install folder that the product's setup recorded (HKEY_LOCAL_MACHINE\SOFTWARE\MIROZO\&lt;product&gt;,
        /// value InstallDir), returned and given in sDirTarget; "" when the product is not registered.
        /// </summary>
        public static string ReadProductInstallDir(string sProduct, out string sDirTarget)
        {
            sDirTarget = "";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(C_Key_Products + @"\" + sProduct))
            {
                if (key != null)
                {
                    sDirTarget = key.GetValue(C_Value_InstallDir, "").ToString();
                }
            }
            return sDirTarget;
        }
    }
}
