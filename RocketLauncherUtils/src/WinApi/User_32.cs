/*
 * Declares the user32 calls and constants used to find a window by class or title, check that its
 * handle is still valid, rewrite its GWL_STYLE bits and strip its menu bar. Styles are read with
 * GetWindowLong and written back with SetWindowLong. Menu items are removed by position
 * (MF_BYPOSITION), with GetMenuItemCount giving how many there are, and DrawMenuBar redraws the
 * bar after a change.
 */
using System;
using System.Runtime.InteropServices;

namespace RocketLauncher.Utils.WinApi
{
    /// <summary>
    /// user32 calls used to find a window and change its style and menu.
    /// </summary>
    public static class User_32
    {
        public const int GWL_STYLE = -16;

        public const int MF_BYPOSITION = 0x0400;
        public const int MF_REMOVE = 0x1000;

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// These take and return 32-bit values, which is enough for the style bits in WindowStyles.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern IntPtr GetMenu(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetMenuItemCount(IntPtr hMenu);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RemoveMenu(IntPtr hMenu, int uPosition, int uFlags);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DrawMenuBar(IntPtr hWnd);
    }
}
