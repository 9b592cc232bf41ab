using System;

namespace CheckInClient
{
    /// <summary>
    /// Window handles for the insert-after argument of SetWindowPos.
    /// </summary>
    class WinAPI
    {
        public static readonly IntPtr HWND_TOP = new IntPtr(0);
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
    }
}
