/*
 * Windows API entry points that the library calls to read and write INI profile files, resolve a
 * mapped drive letter to its network path and post a window message; CharSet.Auto binds the
 * wide-character variants on Windows.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Utilities
{
    /// <summary>
    /// Windows API declarations. Outside Windows, Utilities.dll.config maps kernel32.dll and mpr.dll
    /// to the stand-in library built from stubs/win32.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
                                                            StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        /// The section comes back as null-terminated key=value strings that end in an extra null,
        /// so the buffer is an IntPtr that the caller allocates and splits.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern uint GetPrivateProfileSection(string lpAppName, IntPtr lpReturnedString, uint nSize, string lpFileName);

        /// <summary>
        /// Ansi here, unlike the others, so the caller must read the returned names as single-byte
        /// text.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        internal static extern uint GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, uint nSize, string lpFileName);

        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        internal static extern int WNetGetConnection(string sLocalName, StringBuilder sbRemoteName, ref int iLength);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool PostMessage(IntPtr hWnd, uint iMsg, IntPtr wParam, IntPtr lParam);
    }
}
