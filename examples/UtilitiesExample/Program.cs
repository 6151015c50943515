/*
 * Writes two settings to an INI file in the temp folder and reads one back, logs a line through a
 * logger built on that file, then encrypts a text and decrypts it again, printing each result.
 */
using System;
using System.IO;
using Utilities;

namespace UtilitiesExample
{
    /// <summary>
    /// A short tour of the Utilities library: a config value, a log line, an encrypted text.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "utilities-example");
            string sIni = Path.Combine(sDir, "example.ini");
            // The folder must exist before the first write creates example.ini inside it.
            Directory.CreateDirectory(sDir);

            ConfigUtils.WriteConfig_Str("GLOBALSETTINGS", "DIR_LOG", Path.Combine(sDir, "log"), sIni);
            ConfigUtils.WriteConfig_Str("EXAMPLE", "GREETING", "Hello from " + sIni, sIni);
            Console.WriteLine(ConfigUtils.ReadConfig_Str("EXAMPLE", "GREETING", "", sIni));

            MyLogger pLog = new MyLogger(new MyConfigFile(sIni)) { FLogLvl = eLogLevel.Info };
            LogUtils.WriteInfo(pLog.FCbLogging, "Example started");
            Console.WriteLine("Logged to " + Path.GetFullPath(pLog.FLogFile));

            // Encryption and decryption take no password, so the round trip below needs nothing
            // but the ciphertext.
            string sSecret = CryptoUtils.EncryptString_AES("Top secret");
            Console.WriteLine("Encrypted: " + sSecret);
            Console.WriteLine("Decrypted: " + CryptoUtils.DecryptString_AES(sSecret));
        }
    }
}
