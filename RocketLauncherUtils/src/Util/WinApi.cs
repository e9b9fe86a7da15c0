/*
 * Groups P/Invoke declarations by DLL (user32, gdi32, syssetup), with the structures and constant
 * sets they take, to list display devices and their modes, switch a mode, and read or set the DPI.
 * A caller fills a DISPLAY_DEVICE or DEVMODE, with its size field (cb or dmSize) set, and passes
 * it by ref to EnumDisplayDevices or EnumDisplaySettings. To change a mode, the caller edits the
 * DEVMODE, marks the changed members in dmFields and hands it to ChangeDisplaySettingsEx.
 */
using System;
using System.Runtime.InteropServices;

namespace RocketLauncher.Utils.Util
{
    /// <summary>
    /// user32, gdi32 and syssetup calls, structures and codes used to read and change the display
    /// modes and the DPI.
    /// </summary>
    public static class WinApi
    {
        public static class User_32
        {
            /// <summary>
            /// modeNum is a mode index counting from 0, or ENUM_CURRENT_SETTINGS (-1) to read the
            /// mode in use. A return of 0 means there is no mode at that index.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

            /// <summary>
            /// dwflags takes DisplaySetting_Flags: CDS_TEST only checks whether the mode would
            /// work, while CDS_UPDATEREGISTRY also stores it. The result is 0 on success or one of
            /// DisplaySetting_Results.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern int ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, int dwflags, IntPtr lParam);
        }

        public static class Gdi_32
        {
            /// <summary>
            /// A device context from CreateDC has to be released with DeleteDC after GetDeviceCaps
            /// has been read from it.
            /// </summary>
            [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

            [DllImport("gdi32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool DeleteDC(IntPtr hdc);

            [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
            private static extern int GetDeviceCapsNative(IntPtr hdc, int nIndex);

            /// <summary>
            /// GetDeviceCaps takes and returns a 32-bit int; the index and the result are widened here.
            /// </summary>
            public static long GetDeviceCaps(IntPtr hdc, long nIndex)
            {
                // Only the low 32 bits of nIndex reach the native call. LOGPIXELSX (88) fits
                // easily.
                return GetDeviceCapsNative(hdc, (int)nIndex);
            }
        }

        public static class SysSetup
        {
            /// <summary>
            /// Sets the system font size (DPI) to the given value; returns 0 on success.
            /// </summary>
            [DllImport("syssetup.dll", CharSet = CharSet.Unicode)]
            public static extern int SetupChangeFontSize(IntPtr hwnd, string szFontSize);
        }

        /// <summary>
        /// DEVMODE with the display part of its union.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DEVMODE
        {
            /// <summary>
            /// Field order and sizes follow the native display DEVMODE, and the API reads dmSize as
            /// the structure's size, so no member may be added, removed or reordered.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public ushort dmSpecVersion;
            public ushort dmDriverVersion;
            public ushort dmSize;
            public ushort dmDriverExtra;
            /// <summary>
            /// dmFields tells ChangeDisplaySettingsEx which of dmBitsPerPel, dmPelsWidth,
            /// dmPelsHeight and dmDisplayFrequency to apply. Members without their bit set are
            /// ignored.
            /// </summary>
            public DEVMODE_Flags dmFields;
            /// <summary>
            /// Position, orientation and fixed output are the display side of the native union that
            /// printers use for paper settings.
            /// </summary>
            public int dmPositionX;
            public int dmPositionY;
            public uint dmDisplayOrientation;
            public uint dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public ushort dmLogPixels;
            public uint dmBitsPerPel;
            public uint dmPelsWidth;
            public uint dmPelsHeight;
            public uint dmDisplayFlags;
            public uint dmDisplayFrequency;
            public uint dmICMMethod;
            public uint dmICMIntent;
            public uint dmMediaType;
            public uint dmDitherType;
            public uint dmReserved1;
            public uint dmReserved2;
            public uint dmPanningWidth;
            public uint dmPanningHeight;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DISPLAY_DEVICE
        {
            /// <summary>
            /// cb must hold the structure's size before EnumDisplayDevices is called, or the call
            /// fails.
            /// </summary>
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        /// <summary>
        /// DEVMODE.dmFields bits: which members of the DEVMODE are set.
        /// </summary>
        [Flags]
        public enum DEVMODE_Flags : uint
        {
            /// <summary>
            /// The bits can be combined, e.g. DM_PELSWIDTH | DM_PELSHEIGHT when only the resolution
            /// changes.
            /// </summary>
            DM_BITSPERPEL = 0x00040000,
            DM_PELSWIDTH = 0x00080000,
            DM_PELSHEIGHT = 0x00100000,
            DM_DISPLAYFREQUENCY = 0x00400000
        }

        public enum DisplaySetting_Metrics : int
        {
            /// <summary>
            /// Passing -1 as modeNum to EnumDisplaySettings reads the mode currently in use instead
            /// of a listed one.
            /// </summary>
            ENUM_CURRENT_SETTINGS = -1
        }

        [Flags]
        public enum DisplaySetting_Flags : int
        {
            CDS_UPDATEREGISTRY = 0x00000001,
            CDS_TEST = 0x00000002
        }

        /// <summary>
        /// ChangeDisplaySettingsEx results other than DISP_CHANGE_SUCCESSFUL (0).
        /// </summary>
        public enum DisplaySetting_Results : int
        {
            /// <summary>
            /// 1 means the mode was accepted but only takes effect after a restart. Every negative
            /// value is a failure.
            /// </summary>
            DISP_CHANGE_RESTART = 1,
            DISP_CHANGE_FAILED = -1,
            DISP_CHANGE_BADMODE = -2,
            DISP_CHANGE_NOTUPDATED = -3,
            DISP_CHANGE_BADFLAGS = -4,
            DISP_CHANGE_BADPARAM = -5,
            DISP_CHANGE_BADDUALVIEW = -6
        }

        public enum DeviceCaps_Indexes : int
        {
            /// <summary>
            /// LOGPIXELSX is the horizontal pixels per logical inch, e.g. 96 at 100% scaling.
            /// </summary>
            LOGPIXELSX = 88
        }
    }
}
