using System;
using RocketLauncher.Utils.WinApi;

namespace RocketLauncher.Utils.Util
{
    public class WindowUtil
    {
        /// <summary>
        /// Search window that matches given id, hides its title bar and menu, and the window border.
        /// </summary>
        /// <param name="wndID">Identifier of the window</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideWindowBorder(long wndID)
        {
            return hideWindowBorder(getWindowHandle(wndID));
        }

        /// <summary>
        /// Search the window that matches given title and class name, and hides its title bar and menu, and the window border.
        /// </summary>
        /// <param name="wndName">Window's title</param>
        /// <param name="wndClassName">Window's class name</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideWindowBorder(string wndName, string wndClassName)
        {
            return hideWindowBorder(getWindowHandle(wndName, wndClassName));
        }

        /// <summary>
        /// Search the window that matches given id, hides its title bar and menu, but not the window border.
        /// </summary>
        /// <param name="wndID">Identifier of the window</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideWindowTitleBar(long wndID)
        {
            return hideWindowTitleBar(getWindowHandle(wndID));
        }

        /// <summary>
        /// Search the window that matches given title and class name, and hides its title bar and menu, but not the window border.
        /// </summary>
        /// <param name="wndName">Window's title</param>
        /// <param name="wndClassName">Window's class name</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideWindowTitleBar(string wndName, string wndClassName)
        {
            return hideWindowTitleBar(getWindowHandle(wndName, wndClassName));
        }

        /// <summary>
        /// Search the window that matches given id, hides its title bar and menu, first either the window border, and then title
        /// bar, or the opposite.
        /// </summary>
        /// <param name="wndID">Identifier of the window</param>
        /// <param name="borderFirst">0 first remove title bar and menu, then border. 1 first remove border, then title bar</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideWindowBorderAndTitleBar(long wndID, int borderFirst)
        {
            return hideWindowBorderAndTitleBar(getWindowHandle(wndID), borderFirst);
        }

        /// <summary>
        /// Search the window that matches given title and class name, and hides its title bar and menu, first either the window
        /// border, and then, title bar, or the opposite.
        /// </summary>
        /// <param name="wndName">Window's title</param>
        /// <param name="wndClassName">Window's class name</param>
        /// <param name="borderFirst">0 first remove title bar and menu, then border. 1 first remove border, then title bar</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideWindowBorderAndTitleBar(string wndName, string wndClassName, int borderFirst)
        {
            return hideWindowBorderAndTitleBar(getWindowHandle(wndName, wndClassName), borderFirst);
        }

        /// <summary>
        /// Search the window that matches given id, and disables its menu bar.
        /// </summary>
        /// <param name="wndID">Identifier of the window</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideMenuBar(long wndID)
        {
            return hideMenuBar(getWindowHandle(wndID));
        }

        /// <summary>
        /// Search the window that matches given title and class name, and disables its menu bar.
        /// </summary>
        /// <param name="wndName">Window's title</param>
        /// <param name="wndClassName">Window's class name</param>
        /// <returns>1 upon success, another value otherwise</returns>
        public static int hideMenuBar(string wndName, string wndClassName)
        {
            return hideMenuBar(getWindowHandle(wndName, wndClassName));
        }

        /// <summary>
        /// Like its public counterpart hideWindowBorderAndTitleBar, but with window handle instead of window name
        /// </summary>
        private static int  hideWindowBorderAndTitleBar(IntPtr wndHandle, int borderFirst)
        {
            if (wndHandle == IntPtr.Zero || !User_32.IsWindow(wndHandle))
            {
                return -1;
            }

            bool bBorderFirst = (borderFirst == 1);
            bool bBorder = false;
            bool bTitleBar = false;

            if (bBorderFirst)
            {
                bBorder = (hideWindowBorder(wndHandle) == 1);
            }

            bTitleBar = (hideWindowTitleBar(wndHandle) == 1);

            if (!bBorderFirst)
            {
                bBorder = (hideWindowBorder(wndHandle) == 1);
            }

            if (bBorder && bTitleBar)
            {
                return 1;
            }

            return 0;
        }

        private static int hideWindowTitleCaption(IntPtr wndHandle)
        {
            if (wndHandle == IntPtr.Zero)
            {
                return -1;
            }

            if (updateWindowDisableStyle(wndHandle, WindowStyles.WS_CAPTION))
            {
                return 1;
            }

            return 0;
        }

        private static int hideWindowBorder(IntPtr wndHandle)
        {
            if (wndHandle == IntPtr.Zero)
            {
                return -1;
            }

            if (updateWindowDisableStyle(wndHandle, WindowStyles.WS_BORDER))
            {
                return 1;
            }

            return 0;
        }

        private static int hideWindowTitleBar(IntPtr wndHandle)
        {
            if (wndHandle == IntPtr.Zero)
            {
                return -1;
            }

            bool bDlgframe = updateWindowDisableStyle(wndHandle, WindowStyles.WS_DLGFRAME);
            bool bBorder = updateWindowDisableStyle(wndHandle, WindowStyles.WS_SIZEBOX);
            if (bDlgframe && bBorder)
            {
                return 1;
            }

            return 0;
        }

        private static int hideMenuBar(IntPtr wndHandle)
        {
            if (wndHandle == IntPtr.Zero)
            {
                return -1;
            }
          
            IntPtr hMenu = User_32.GetMenu(wndHandle);
            int count = User_32.GetMenuItemCount(hMenu);
            for (int i = 0; i < count; i++)
            {
                User_32.RemoveMenu(hMenu, 0, User_32.MF_BYPOSITION | User_32.MF_REMOVE);
            }
            User_32.DrawMenuBar(wndHandle);

            if (updateWindowDisableStyle(wndHandle, WindowStyles.WS_SYSMENU))
            {
                return 1;
            }

            return 0;
        }

        private static int getWindowStyle(IntPtr wndHandle)
        {
            return User_32.GetWindowLong(wndHandle, User_32.GWL_STYLE);
        }

        private static bool updateWindowDisableStyle(IntPtr wndHandle, WindowStyles newStyle)
        {
            int style = getWindowStyle(wndHandle);
            User_32.SetWindowLong(wndHandle, User_32.GWL_STYLE, style & ~((int)newStyle));

            return verifyWindowDisabledStyle(wndHandle, newStyle);
        }

        private static bool verifyWindowDisabledStyle(IntPtr wndHandle, WindowStyles style)
        {
            int s = getWindowStyle(wndHandle);
            int masked = (s & ((int)style));
            return (masked == 0);
        }

        private static IntPtr getWindowHandle(long wndID)
        {
            return new IntPtr(wndID);
        }

        private static IntPtr getWindowHandle(string wndName, string wndClassName)
        {
            string mwndName = (wndName != null && wndName.Trim().Length == 0) ? null : wndName;
            string mwndClassName = (wndClassName != null && wndClassName.Trim().Length == 0) ? null : wndClassName;
            return User_32.FindWindow(mwndClassName, mwndName);
        }
    }
}
