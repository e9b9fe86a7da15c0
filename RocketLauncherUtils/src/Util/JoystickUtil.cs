/*
 * Reports which of the first 16 WinMM joystick ids answer a position query, as a string of 16 '0'
 * or '1' characters. getJoystickConnectedString first calls joyConfigChanged so WinMM rereads its
 * joystick configuration. For each id it then builds a JOYINFOEX with dwSize and the return-all
 * flags and queries it through getJoystickInfo, which wraps joyGetPosEx. The error constants name
 * codes these calls return.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using RocketLauncher.Utils.Util;

namespace RocketLauncher.Utils.Util
{
    /// <summary>
    /// Contains methods to read from the winmm.dll
    /// </summary>
    public class JoystickUtil
    {

        // general DLL error codes
        public const int MMSYSERR_BASE = 0;
        /// <summary>
        /// Offsets from base 0: BADDEVICEID is 2, NODRIVER 6, INVALPARAM 11.
        /// </summary>
        public const int MMSYSERR_BADDEVICEID = (MMSYSERR_BASE + 2);
        public const int MMSYSERR_NODRIVER = (MMSYSERR_BASE + 6);
        public const int MMSYSERR_INVALPARAM = (MMSYSERR_BASE + 11);

        // joystick error return values
        public const int JOYERR_BASE = 160;
        /// <summary>
        /// JOYERR_NOERROR is the only result counted as connected; JOYERR_UNPLUGGED works out to
        /// 167.
        /// </summary>
        public const int JOYERR_NOERROR = (0);
        public const int JOYERR_PARMS = (JOYERR_BASE + 5);
        public const int JOYERR_UNPLUGGED = (JOYERR_BASE + 7);
        
        //JOYINFOEX structure
        public struct JOYINFOEX
        {
            /// <summary>
            /// dwSize must hold the structure size, set from Marshal.SizeOf before each query.
            /// </summary>
            public int dwSize;
            public int dwFlags;
            public int dwXpos;
            public int dwYpos;
            public int dwZpos;
            public int dwRpos;
            public int dwUpos;
            public int dwVpos;
            public int dwButtons;
            public int dwButtonNumber;
            public int dwPOV;
            public int dwReserved1;
            public int dwReserved2;
        } 

        //flag structure. Controls what will be returned with the joystick data
        [FlagsAttribute]
        public enum JoystickFlags
        {
            JOY_RETURNX             = 0x00000001,
            JOY_RETURNY             = 0x00000002,
            JOY_RETURNZ             = 0x00000004,
            JOY_RETURNR             = 0x00000008,
            JOY_RETURNU             = 0x00000010,  // axis 5
            JOY_RETURNV             = 0x00000020,  // axis 6
            JOY_RETURNPOV           = 0x00000040,
            JOY_RETURNBUTTONS       = 0x00000080,
            JOY_RETURNRAWDATA       = 0x00000100,
            JOY_RETURNPOVCTS        = 0x00000200,
            JOY_RETURNCENTERED      = 0x00000400,
            JOY_USEDEADZONE         = 0x00000800,
            /// <summary>
            /// Covers axes X through V, POV and buttons, and leaves out the raw-data, centered,
            /// POV-cts and deadzone flags.
            /// </summary>
            JOY_RETURNALL           = (JoystickFlags.JOY_RETURNX | JoystickFlags.JOY_RETURNY | JoystickFlags.JOY_RETURNZ | JoystickFlags.JOY_RETURNR | JoystickFlags.JOY_RETURNU | JoystickFlags.JOY_RETURNV | JoystickFlags.JOY_RETURNPOV | JoystickFlags.JOY_RETURNBUTTONS)
        }

        
        /// <summary>
        /// joyGetPosEx returns a result code and fills pji in place.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern int joyGetPosEx(int uJoyID, ref JOYINFOEX pji);
        
        [DllImport("winmm.dll")]
        public static extern int joyConfigChanged(int dwFlags);

        /// <summary>
        /// Returns a string containing the connected joystick, where first character represents port 0 ,
        /// second one represents port 1 and so on
        /// 1 for connected, 0 for unconnected
        /// </summary>
        /// <returns></returns>
        public static string getJoystickConnectedString()
        {
            LogUtil.log("Reading connected joysticks String", true);

            //Clears the joystick cache (WinMM cache) before reading
            string returned = "";
            LogUtil.log("Invoking joyConfigChanged", true);
            // A flags value of 0 is passed; only the return code is logged.
            int statusConfigChanged = joyConfigChanged(0);
            LogUtil.log("joyConfigChanged returned " + statusConfigChanged, true);
            
            // Character i stands for id i, so "1000000000000000" means only id 0 answered.
            for (int i=0; i<16;i++)
            {

                LogUtil.log("Getting joystick info for port "+i, true);
                JOYINFOEX jinfo = new JOYINFOEX();
                jinfo.dwSize = Marshal.SizeOf(jinfo);
                jinfo.dwFlags = (int)JoystickFlags.JOY_RETURNALL;
                LogUtil.log("Invoking getJoystickInfo for port " + i, true);
                // Only the result code decides the character; the position data is not read.
                int res = getJoystickInfo(i, jinfo);
                LogUtil.log("getJoystickInfo for port " + i + " returned " + res, true);

                if (res == JOYERR_NOERROR)
                {
                    returned += "1";
                }
                else
                {
                    returned += "0";
                }
            }
            return returned;
        }
        
        /// <summary>
        /// pji is a local copy, so the data joyGetPosEx writes stays here and only the return code
        /// reaches the caller.
        /// </summary>
        private static int getJoystickInfo(int joystickID, JOYINFOEX pji)
        {
            int res = joyGetPosEx(joystickID, ref pji);
            return res;
        }

    }
}
