// Stand-in for the Windows Script Host object model (the COM type library IWshRuntimeLibrary),
// which these machines lack: the members that LorleLia.ShortcutUtils calls, nothing more.
// A shortcut is stored here as plain "Name=value" lines instead of a Windows .lnk file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string WorkingDirectory { get; }
        string TargetPath { get; }
    }

    public class WshShell
    {
        /// <summary>
        /// The shortcut at sPathLink, with the values stored in it when the file exists.
        /// </summary>
        public object CreateShortcut(string sPathLink)
        {
            return new WshShortcut(sPathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public string WorkingDirectory { get; private set; }
        public string TargetPath { get; private set; }

        public WshShortcut(string sPathLink)
        {
            if (!File.Exists(sPathLink))
            {
                return;
            }
            foreach (string sLine in File.ReadAllLines(sPathLink))
            {
                int iPos = sLine.IndexOf('=');
                string sName = iPos > 0 ? sLine.Substring(0, iPos) : "";
                string sValue = iPos > 0 ? sLine.Substring(iPos + 1) : "";
                if (sName == nameof(WorkingDirectory))
                {
                    WorkingDirectory = sValue;
                }
                else if (sName == nameof(TargetPath))
                {
                    TargetPath = sValue;
                }
            }
        }
    }
}
