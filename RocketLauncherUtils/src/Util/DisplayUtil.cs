/*
 * Reads and changes the display mode of a named display through the Win32 display APIs, and
 * estimates that display's scaling percentage. Mode requests from both public entry points go
 * through the private changeDisplaySettings overload. That overload fills a DEVMODE from
 * NewDevMode with width, height, depth and frequency and passes it to ChangeDisplaySettingsEx,
 * adding CDS_TEST when only validating. Results come back as strings: "1" on success or a readable
 * message otherwise, while getDisplaySettings returns a pipe-joined string.
 * getDisplayScalingPercentage combines registry values with the device's logical DPI and returns
 * the larger.
 */
using System;
using System.Linq;
using static RocketLauncher.Utils.Util.WinApi;

namespace RocketLauncher.Utils.Util
{
    /// <summary>
    /// Contains methods to change the resolution, color depth and frequency for the screen primary 
    /// </summary>
    public class DisplayUtil
    {

        /// <summary>
        /// Checks if the desired settings are valid, without actually changing them
        /// </summary>
        /// <param name="displayName">the display name to change the settings for</param>
        /// <param name="width">Screen Width to set</param>
        /// <param name="height">Screen height to set</param>
        /// <param name="bitDepth">Screen color depth to set</param>
        /// <param name="frequency">Screen frequency to set</param>
        /// <returns>Method return : 1 if success, otherwise a message containing the error</returns>
        public static String checkDisplaySettings(String displayName, uint width, uint height, uint bitDepth, uint frequency)
        {
            // Passing validateOnly as true adds CDS_TEST, so the mode is only tested against the
            // driver and the display is left as it is.
            var res = changeDisplaySettings(displayName, width, height, bitDepth, frequency, true);
            // The overload's result is passed through unchanged unless it equals "0", which is
            // mapped to "1".
            if (res.Equals("0"))
            {
                return "1";
            } else {
                return res;
            }
        }

        /// <summary>
        /// Sets the screen display settings
        /// </summary>
        /// <param name="displayName">the display name to change the settings for</param>
        /// <param name="width">Screen Width to set</param>
        /// <param name="height">Screen height to set</param>
        /// <param name="bitDepth">Screen color depth to set</param>
        /// <param name="frequency">Screen frequency to set</param>
        /// <returns>Method return : 1 if success, otherwise a message containing the error</returns>
        public static String changeDisplaySettings(String displayName, uint width, uint height, uint bitDepth, uint frequency)
        {
            // Passing validateOnly as false leaves only CDS_UPDATEREGISTRY, so the mode is applied
            // and also stored in the registry.
            return  changeDisplaySettings(displayName, width, height, bitDepth, frequency, false);
        }

        /// <summary>
        /// Returns the display settings for the current display
        /// </summary>
        /// <returns></returns>
        public static String getDisplaySettings(String displayName)
        {
            // NewDevMode sets dmSize, which EnumDisplaySettings reads to know the size of the
            // structure it fills.
            DEVMODE lpDevMode = NewDevMode();
            // ENUM_CURRENT_SETTINGS asks for the mode in use now rather than an entry from the
            // list of supported modes; a zero return means the call failed.
            int res = WinApi.User_32.EnumDisplaySettings(displayName, (int)DisplaySetting_Metrics.ENUM_CURRENT_SETTINGS, ref lpDevMode);
            // "0" stays as the result when enumeration fails.
            String resString = "0";
            if (res != 0)
            {
                // Fields are width|height|bits per pixel|frequency|orientation, for example
                // "1920|1080|32|60|0".
                resString = lpDevMode.dmPelsWidth + "|" + lpDevMode.dmPelsHeight + "|" + lpDevMode.dmBitsPerPel + "|" + lpDevMode.dmDisplayFrequency + "|" + lpDevMode.dmDisplayOrientation;
            }
            return resString;
        }
        
        /// <summary>
        /// Gets the scaling percentage for the chosen display. This scaling percentage is set by the user in 
        /// the display options of the windows settings panel. This function checks it's value both from the 
        /// registry keys and winapi
        /// </summary>
        /// <param name="displayName">The display name to get the settings for</param>
        /// <returns></returns>
        public static long getDisplayScalingPercentage(String displayName)
        {
            LogUtil.log("Reading from Registry...", true);
            // Starting at 1 sends a missing key or value to the LogPixels branch; a value present
            // but not parseable leaves 0 from TryParse.
            int dpiScaling = 1;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
            {
                if (key != null)
                {
                    LogUtil.log("Registry key found", true);
                    Object o = key.GetValue("Win8DpiScaling");
                    if (o != null)
                    {
                        Int32.TryParse(o.ToString(), out dpiScaling);
                        LogUtil.log("Win8DpiScaling found " + dpiScaling, true);
                    }
                }
            }
            // Stays 0 when no registry percentage is found, so the WinAPI value decides the result
            // at the end.
            int registryDpiPercentage = 0;

            // Win8DpiScaling 1 reads LogPixels and 0 reads DesktopDPIOverride; any other value
            // leaves the registry percentage at 0.
            if (dpiScaling == 1)
            {
                LogUtil.log("dpiScaling is 1, reading from  CurrentControlSet", true);
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Hardware Profiles\Current\Software\Fonts"))
                {
                    if (key != null)
                    {
                        LogUtil.log("Registry key found", true);
                        Object o = key.GetValue("LogPixels");
                        if (o != null)
                        {
                            Int32.TryParse(o.ToString(), out registryDpiPercentage);
                            LogUtil.log("LogPixels found " + registryDpiPercentage, true);
                        }
                    }
                }
                if (registryDpiPercentage > 0)
                {
                    // Converts DPI to a percentage of 96: 120 gives 125, 144 gives 150.
                    registryDpiPercentage = (int)Math.Round(registryDpiPercentage * 1.0 / 96 * 100, 0);
                }
            }
            else if (dpiScaling == 0)
            {
                // Maps a DesktopDPIOverride index to its percentage.
                var dpiArray = new int[] {100,125,150,200};
                var displayScalingIndex = 0;
                LogUtil.log("dpiScaling is 1, reading from  DesktopDPIOverride", true);
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
                {
                    if (key != null)
                    {
                        LogUtil.log("Registry key found", true);
                        Object o = key.GetValue("DesktopDPIOverride");
                        if (o != null)
                        {
                            Int32.TryParse(o.ToString(), out registryDpiPercentage);
                            LogUtil.log("DesktopDPIOverride found " + registryDpiPercentage, true);
                        }
                    }
                }
                // displayScalingIndex is 0, so the override value is the index itself; 2 gives
                // 150, while an out-of-range value such as 4 stays as the raw number.
                var displayScaling = displayScalingIndex + registryDpiPercentage;
                if (displayScaling >= 0 && displayScaling < dpiArray.Length)
                {
                    registryDpiPercentage = dpiArray[displayScaling];
                }
            }

            //Reading from WinAPI
            LogUtil.log("Registry read complete", true);
            LogUtil.log("Reading from WinAPI", true);
            // The device context for the named display is released by DeleteDC once the DPI has
            // been read.
            var hDc = WinApi.Gdi_32.CreateDC(null, displayName, null, IntPtr.Zero);
            LogUtil.log("Reading current DPI", true);
            // LOGPIXELSX returns the horizontal logical pixels per inch of the display.
            long winApiDpiPercentage = WinApi.Gdi_32.GetDeviceCaps(hDc, (long)DeviceCaps_Indexes.LOGPIXELSX);
            if (winApiDpiPercentage > 0)
            {
                // Same conversion as the registry value: 96 gives 100, 144 gives 150.
                winApiDpiPercentage = (int)Math.Round(winApiDpiPercentage * 1.0 / 96 * 100, 0);
            }
            LogUtil.log("current DPI is " + winApiDpiPercentage + ". Deleting hdc", true);
            WinApi.Gdi_32.DeleteDC(hDc);
            // Returns the larger source; for example, registry 125 and WinAPI 100 give 125.
            winApiDpiPercentage = Math.Max(winApiDpiPercentage, registryDpiPercentage);
            LogUtil.log("max DPI is " + winApiDpiPercentage, true);
            return winApiDpiPercentage;
        }

        /// <summary>
        /// Creates a device context for the display, passes it with newDpi as a string to
        /// SetupChangeFontSize, then releases it; a 0 result maps to "1", and any other result is
        /// returned as its decimal string.
        /// </summary>
        private static string changeDpiSettings(string displayName, int newDpi)
        {
            var hdc = Gdi_32.CreateDC(null, displayName, null, IntPtr.Zero);
            var res = SysSetup.SetupChangeFontSize(hdc, newDpi+"");
            Gdi_32.DeleteDC(hdc);
            if (res == 0) {
                return "1";
            } else {
                return res+"";
            }
        }
        
        /// <summary>
        /// EnumDisplayDevices with a null device enumerates display adapters by index; an index
        /// with no device gives an empty name.
        /// </summary>
        private static String getDisplayNameFromId(int displayId)
        {
            WinApi.DISPLAY_DEVICE d = new WinApi.DISPLAY_DEVICE();
            // cb must hold the structure size before the call, or EnumDisplayDevices rejects it.
            d.cb = System.Runtime.InteropServices.Marshal.SizeOf(d);
            bool res = WinApi.User_32.EnumDisplayDevices(null, (uint)displayId, ref d, 0);
            String name = res ? d.DeviceName : "";
            return name;
        }

        /// <summary>
        /// dmFields marks only these four members as set, so the API ignores every other DEVMODE
        /// member when matching the mode.
        /// </summary>
        private static String changeDisplaySettings(String displayName, uint width, uint height, uint bitDepth, uint frequency, bool validateOnly) {

            DEVMODE lpDevMode = NewDevMode();
            lpDevMode.dmPelsWidth = (uint)(width);
            lpDevMode.dmPelsHeight = (uint)(height);
            lpDevMode.dmBitsPerPel = (uint)(bitDepth);
            lpDevMode.dmDisplayFrequency = (uint)(frequency);
            lpDevMode.dmFields = DEVMODE_Flags.DM_PELSWIDTH | DEVMODE_Flags.DM_PELSHEIGHT | DEVMODE_Flags.DM_BITSPERPEL | DEVMODE_Flags.DM_DISPLAYFREQUENCY;

            // CDS_UPDATEREGISTRY combined with CDS_TEST makes the call only check whether the mode
            // could be set.
            int flags = ((int)DisplaySetting_Flags.CDS_UPDATEREGISTRY);
            if (validateOnly)
            {
                flags = flags | (((int)DisplaySetting_Flags.CDS_TEST));
            }

            DisplaySetting_Results res = (DisplaySetting_Results)WinApi.User_32.ChangeDisplaySettingsEx(displayName, ref lpDevMode, IntPtr.Zero, flags, IntPtr.Zero);
            LogUtil.log("ChangeDisplaySettings returned : " + (res).ToString(), true);
            // 0 is DISP_CHANGE_SUCCESSFUL.
            if ((int)res == 0)
            {
                return "1";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_BADDUALVIEW) {
                return "The settings change was unsuccessful because the system is DualView capable.";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_BADFLAGS) {
                return "An invalid set of flags was passed in.";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_BADMODE) {
                return "The graphics mode is not supported.";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_BADPARAM) {
                return "An invalid parameter was passed in. This can include an invalid flag or combination of flags.";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_FAILED) {
                return "The display driver failed the specified graphics mode.";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_NOTUPDATED) {
                return "Unable to write settings to the registry.";
            } else if (res == DisplaySetting_Results.DISP_CHANGE_RESTART) {
                return "The computer must be restarted for the graphics mode to work.";
            }
            // A code not matched above is returned as its enum name, or as its number if it has no
            // name.
            return res.ToString();
        }


        /// <summary>
        /// Builds an empty DEVMODE whose name strings hold 31 null characters and whose dmSize is
        /// its marshalled size, as both Win32 calls in this class require.
        /// </summary>
        private static DEVMODE NewDevMode()
        {
            DEVMODE lpDevMode = new DEVMODE();

            // initialize members
            lpDevMode.dmDeviceName = new string((char)0, 31);
            lpDevMode.dmFormName = new string((char)0, 31);
            lpDevMode.dmSize = (ushort)System.Runtime.InteropServices.Marshal.SizeOf(lpDevMode);

            return lpDevMode;
        }
    }
}
