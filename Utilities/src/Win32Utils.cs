namespace Utilities
{
    /// <summary>
    /// Window message ids shared by the programs of the suite.
    /// </summary>
    public static class Win32Utils
    {
        /// <summary>
        /// Posted to the running instance's main window to bring it to the front (WM_APP + 1).
        /// </summary>
        public const uint WM_SHOWMYWINDOW = 0x8000 + 1;
    }
}
