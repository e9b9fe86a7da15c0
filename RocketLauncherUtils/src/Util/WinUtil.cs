/*
 * Reports the machine's locale settings as culture names, turning the numeric UI language and
 * system locale IDs from Kernel32Api into names through CultureInfo, and adding the current
 * thread's culture and the default text encoding's header name.
 */
using RocketLauncher.Utils.WinApi;
using System;
using System.Text;

namespace RocketLauncher.Utils.Util
{
    public class WinUtil
    {
        public static String getWindowsUILanguage()
        {
            ushort nativeLang = Kernel32Api.GetSystemDefaultUILanguage(); //A number
            string langName = System.Globalization.CultureInfo.GetCultureInfo(nativeLang).Name;
            return langName;
        }

        public static String getFormatsLocale()
        {
            return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        }

        public static String getTextEncoding()
        {
            return System.Text.Encoding.Default.HeaderName;
        }

        public static String getSystemLocale()
        {
            uint nativeLang = Kernel32Api.GetSystemDefaultLCID(); //A number
            // The cast is needed because GetCultureInfo takes an int identifier.
            string langName = System.Globalization.CultureInfo.GetCultureInfo((int)nativeLang).Name;
            return langName;
        }
    }
}
