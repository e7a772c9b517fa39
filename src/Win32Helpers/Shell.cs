using System;
using System.Runtime.InteropServices;

namespace Win32Helpers
{
    /// <summary>
    /// Shell calls of shell32.dll.
    /// </summary>
    public static class Shell
    {
        /// <summary>
        /// Sets the AppUserModelID that the taskbar groups this process's windows under. Returns the
        /// HRESULT, S_OK (0) on success.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SetCurrentProcessExplicitAppUserModelID(String AppID);
    }
}
