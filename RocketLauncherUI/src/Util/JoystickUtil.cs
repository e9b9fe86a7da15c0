/*
 * Exposes joystick detection and naming for the launcher UI, built on the winmm joystick calls and
 * on OEM entries in the registry. queryJoysticks probes device ids 0 to 15 and keeps those that
 * answer without error in the shared static connected_joysticks list. getConnectedJoystickOEMNames
 * then reads each connected device's capabilities, forms a "VID_xxxx&PID_xxxx" key and resolves it
 * to an OEM name, first under the local machine and then under the current user.
 * getFullJoystickList builds JoystickEntry objects from every registered OEM name plus optional
 * custom names from the general ini, and createJoystickEntry fills OEM names for custom entries
 * from that ini.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using RocketLauncher.UI.Entity;
using System.Runtime.InteropServices;
using RocketLauncher.UI.Forms;
using System.Reflection;

namespace RocketLauncher.UI.Util
{
    public class JoystickUtil
    {
        /// <summary>
        /// winmm result codes; of these, only JOYERR_NOERROR is compared in the code below, and any
        /// other return value counts as a failure.
        /// </summary>
        public const int MMSYSERR_BASE = 0;
        public const int MMSYSERR_BADDEVICEID = (MMSYSERR_BASE + 2);
        public const int MMSYSERR_NODRIVER = (MMSYSERR_BASE + 6);
        public const int MMSYSERR_INVALPARAM = (MMSYSERR_BASE + 11);

        public const int JOYERR_NOERROR = (0);
        public const int JOYERR_BASE = 160;
        public const int JOYERR_PARMS = (JOYERR_BASE + 5);
        public const int JOYERR_UNPLUGGED = (JOYERR_BASE + 7);

        static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared cache keyed by device id. queryJoysticks clears and refills it, and
        /// getConnectedJoystickOEMNames compares its count before and after a refresh.
        /// </summary>
        private static SortedList<int, JOYINFOEX> connected_joysticks = new SortedList<int, JOYINFOEX>();

        /// <summary>
        /// Both key bases hold the same relative path; RegistryUtil's hive constant decides whether
        /// it is read under the local machine or the current user.
        /// </summary>
        private static string local_oem_keybasename = @"System\CurrentControlSet\Control\MediaProperties\PrivateProperties\Joystick\OEM";
        private static string user_oem_keybasename = @"System\CurrentControlSet\Control\MediaProperties\PrivateProperties\Joystick\OEM";
        /// <summary>
        /// Registry value read under each OEM subkey to get the display name of a device.
        /// </summary>
        private static string ValueName = "OEMName";

        #region Structures

        /// <summary>
        /// Bits reported in JOYCAPS.wCaps.
        /// </summary>
        [Flags]
        public enum JoystickCapabilityFlags
        {
            HasZ = 0x0001,
            HasR = 0x0002,
            HasU = 0x0004,
            HasV = 0x0008,
            HasPov = 0x0010,
            Pov4Dir = 0x0020,
            PovCts = 0x0040,
        }

        /// <summary>
        /// Bits for JOYINFOEX.dwFlags, which tell joyGetPosEx which fields to fill.
        /// </summary>
        [Flags]
        public enum JoystickFlags
        {
            JOY_RETURNX = 0x00000001,
            JOY_RETURNY = 0x00000002,
            JOY_RETURNZ = 0x00000004,
            JOY_RETURNR = 0x00000008,
            JOY_RETURNU = 0x00000010,
            JOY_RETURNV = 0x00000020,
            JOY_RETURNPOV = 0x00000040,
            JOY_RETURNBUTTONS = 0x00000080,
            JOY_RETURNRAWDATA = 0x00000100,
            JOY_RETURNPOVCTS = 0x00000200,
            JOY_RETURNCENTERED = 0x00000400,
            JOY_USEDEADZONE = 0x00000800,
            /// <summary>
            /// Combines the eight axis, POV and button flags; raw data, POV continuous, centered
            /// and dead-zone flags are not included.
            /// </summary>
            JOY_RETURNALL = (JOY_RETURNX | JOY_RETURNY | JOY_RETURNZ | JOY_RETURNR | JOY_RETURNU | JOY_RETURNV | JOY_RETURNPOV | JOY_RETURNBUTTONS),
        }

        /// <summary>
        /// The field order and fixed string sizes must match the native structure, because
        /// joyGetDevCaps fills it in place and the size passed as cbjc is taken from this layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct JOYCAPS
        {
            public short wMid;
            public short wPid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szPname;
            public int wXmin;
            public int wXmax;
            public int wYmin;
            public int wYmax;
            public int wZmin;
            public int wZmax;
            public int wNumButtons;
            public int wPeriodMin;
            public int wPeriodMax;
            public int wRmin;
            public int wRmax;
            public int wUmin;
            public int wUmax;
            public int wVmin;
            public int wVmax;
            public JoystickCapabilityFlags wCaps;
            public int wMaxAxes;
            public int wNumAxes;
            public int wMaxButtons;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szRegKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szOEMVxD;
        }

        public struct JOYINFO
        {
            public int wXpos;
            public int wYpos;
            public int wZpos;
            public int wButtons;
        }

        /// <summary>
        /// dwSize must hold the marshalled size of this struct and dwFlags the requested fields
        /// before it goes to joyGetPosEx, as queryJoysticks sets them.
        /// </summary>
        public struct JOYINFOEX
        {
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
        #endregion
        #region Interface

        /// <summary>
        /// This function queries a joystick for its position and button status.
        /// </summary>
        /// <param name="uJoyID">Identifier of the joystick to be queried.</param>
        /// <param name="pji">
        /// Pointer to a JOYINFOEX structure that contains extended informatio about the 
        /// joystick, such as axis position and button state.
        /// </param>
        /// <returns>
        /// Returns JOYERR_NOERROR if the function is successful. Otherwise, the return value can be 
        /// <c>MMSYSERR_NODRIVER</c> ,
        /// <c>JOYERR_UNPLUGGED</c>,
        /// <c>JOYERR_PARMS</c>,
        /// <c>MMSYSERR_INVALPARAM</c>.
        /// </returns>
        [DllImport("winmm.dll", EntryPoint = "joyGetPosEx")]
        private static extern int joyGetPosEx(int uJoyID, ref JOYINFOEX pji);

        /// <summary>
        /// The joyGetPos function queries a joystick for its position and button status.
        /// </summary>
        /// <param name="uJoyID">Identifier of the joystick to be queried. </param>
        /// <param name="pji">Pointer to a JOYINFO structure that contains information about the joystick's position and button status. </param>
        /// <returns>
        ///  Returns JOYERR_NOERROR if the function is successful. Otherwise, 
        ///  the return value can be MMSYSERR_NODRIVER, JOYERR_UNPLUGGED, JOYERR_PARMS, or MMSYSERR_INVALPARAM. 
        ///  Other return values can be specific driver returned values. 
        /// </returns>
        [DllImportAttribute("winmm.dll")]
        public static extern int joyGetPos(int uJoyID, ref JOYINFO pji);

        /// <summary>
        /// Gets the JoyCaps from a Joystick
        /// </summary>
        /// <param name="uJoyID">Identifier of the joystick to be queried.</param>
        /// <param name="pjc">Pointer to a JOYCAPS structure that contains information about the joystick's capabilities.</param>
        /// <param name="cbjc">Size, in bytes, of the JOYCAPS structure.</param>
        /// <returns>
        /// Returns JOYERR_NOERROR if the function is successful. Otherwise, the return value can be 
        /// <c>MMSYSERR_NODRIVER</c> , 
        /// <c>JOYERR_PARMS</c> or
        /// <c>MMSYSERR_INVALPARAM</c>.
        ///  </returns>
        [DllImport("winmm.dll", EntryPoint = "joyGetDevCaps", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int joyGetDevCaps(int uJoyID, ref JOYCAPS pjc, int cbjc);

        /// <summary>
        /// Forces Windows to detect Joystick
        /// </summary>
        /// <param name="dwFlags">Reserved; must be 0.</param>
        /// <returns>This function returns JOYERR_NOERROR if it is successful. Otherwise, it returns one of the following error codes:
        /// JOYERR_PARMS, JOYERR_UNPLUGGED, MMSYSERR_BADDEVICEID, MMSYSERR_INVALPARAM, or MMSYSERR_NODRIVER.
        /// </returns>
        [DllImportAttribute("winmm.dll")]
        public static extern int joyConfigChanged(int dwFlags);

        /// <summary>
        /// Gets the Number of Joysticks installed by the drivers (not connected)
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "joyGetNumDevs")]
        private static extern int joyGetNumDevs();

        /// <summary>
        /// Reads the OEM IDs installed on LOCALMACHINE
        /// </summary>
        public static string[] getLocalOEMIds()
        {

            logger.Debug("Reading OEM Ids...");

            // The result may be null; the log line counts that as 0 entries, and
            // getFullJoystickList checks for it.
            string[] sublist = RegistryUtil.GetSubKeyNames(local_oem_keybasename, RegistryUtil.LOCALMACHINE);

            logger.Debug("Found " + (sublist == null? 0:sublist.Length) + " entries");

            return sublist;
        }

        /// <summary>
        /// Reads the OEM IDS installed for the CURRENT USER
        /// </summary>
        public static string[] getUserOEMIds()
        {

            logger.Debug("Reading User OEM Ids...");

            // Same relative path as the local lookup, read under the current user hive.
            string[] sublist = RegistryUtil.GetSubKeyNames(user_oem_keybasename, RegistryUtil.CURRENTUSER);

            logger.Debug("Found " + (sublist == null ? 0 : sublist.Length) + " entries");

            return sublist;
        }

        /// <summary>
        /// Returns a OEM Name for a given OEM ID 
        /// </summary>
        public static string getOEMName(string OEMid, bool local)
        {
            logger.Debug("Reading User OEM Name for " + OEMid );

            // The path is the shared base plus the id, and only the hive depends on local. For
            // example, id "VID_007B&PID_0001" reads OEMName under
            // "...\Joystick\OEM\VID_007B&PID_0001".
            string oem_value = RegistryUtil.ReadKeyValue(local_oem_keybasename + @"\" + OEMid, ValueName, local ? RegistryUtil.LOCALMACHINE : RegistryUtil.CURRENTUSER);

            logger.Debug("Name is " + (oem_value==null?"null":oem_value));

            return oem_value;
        }
        #endregion
        #region Impl

        /// <summary>
        /// Rebuilds connected_joysticks from scratch. A joystick counts as connected when
        /// joyGetPosEx succeeds for its id, and its position snapshot is stored as the value.
        /// </summary>
        private static void queryJoysticks()
        {
            connected_joysticks.Clear();
            logger.Debug("Forcing JoyConfigChanged...");
            // Asks winmm to re-detect devices before probing; the return code is not checked.
            joyConfigChanged(0); //Force refresh
            logger.Debug("JoyConfigChanged Complete");

            // The driver's device count is read and logged, but the probe loop below always tries
            // ids 0 through 15.
            int numSticks = getNumberOfJoysticksForDriver();

            //only 16 joysticks are supported by the driver for direct X
            for (int joystickListIndex = 0; joystickListIndex < 16; joystickListIndex++)
            {
                JOYINFOEX joystickState;
                joystickState = new JOYINFOEX();
                // joyGetPosEx relies on dwSize to know the struct size, so it is set before every
                // call.
                joystickState.dwSize = Marshal.SizeOf(joystickState);
                joystickState.dwFlags = (int)JoystickFlags.JOY_RETURNALL;

                int ret = getJoystickInfoEx(joystickListIndex, ref joystickState);
                // Ids that return any error, such as an unplugged device, are skipped, so the keys
                // can have gaps (for example 0 and 2).
                if (ret == JOYERR_NOERROR)
                    connected_joysticks.Add(joystickListIndex, joystickState);
            }
        }

        /// <summary>
        /// Returns the shared static list itself, so its contents change on the next query.
        /// </summary>
        private static SortedList<int, JOYINFOEX> getConnectedJoysticks()
        {
            queryJoysticks();
            return connected_joysticks;
        }

        private static int getJoystickInfoEx(int joystickID, ref JOYINFOEX pji)
        {
            logger.Debug("Reading Joystick Extended Info for ID " + joystickID);
            int ret = joyGetPosEx(joystickID, ref pji);
            logger.Debug("Extended Info is " + ret);
            return ret;
        }

        private static int getJoystickInfo(int joystickID, JOYINFO pji)
        {
            logger.Debug("Reading Joystick Info for ID " + joystickID);
            int ret = joyGetPos(joystickID, ref pji);
            logger.Debug("Info is " + ret);
            return ret;
        }

        private static int getJoystickCapabilities(int joystickID, ref JOYCAPS caps)
        {
            logger.Debug("Reading Joystick Capabilities for ID " + joystickID);
            // cbjc is the marshalled size of the managed JOYCAPS layout.
            int ret = joyGetDevCaps(joystickID, ref caps, Marshal.SizeOf(caps.GetType()));
            logger.Debug("Capabilities are " + ret);
            return ret;
        }

        /// <summary>
        /// The count comes from the driver and is not the number of devices plugged in.
        /// </summary>
        private static int getNumberOfJoysticksForDriver()
        {
            logger.Debug("Reading Joystick Driver Info");
            int numSticks = joyGetNumDevs();
            logger.Debug("Driver Info Returned "+numSticks);

            return numSticks;
        }

        /// <summary>
        /// Returns a SortedList with the Device Id of the connected Joystick as key pointing to its OEM Name
        /// </summary>
        public static SortedList<int, string> getConnectedJoystickOEMNames(bool forceRefresh)
        {
            // The count is captured before the refresh so that a change in the number of connected
            // devices can be detected.
            int lastsize = connected_joysticks.Count;
            SortedList<int, string> connectedjoyoems = new SortedList<int,string>();
            getConnectedJoysticks(); 

            // When forceRefresh is false and the count is unchanged, the capability lookups are
            // skipped and the returned list is empty.
            if (forceRefresh || lastsize != connected_joysticks.Count)
            {

                foreach (int key in connected_joysticks.Keys)
                {
                    JOYINFOEX joyinfo = connected_joysticks[key];
                    JOYCAPS caps = new JOYCAPS();
                    int ret2 = getJoystickCapabilities(key, ref caps);

                    if (ret2 == JOYERR_NOERROR)
                    {
                        short vid = caps.wMid;
                        short pid = caps.wPid;
                        // The ids are hex-formatted, padded to four digits and cut to the last
                        // four. For example, wMid 0x7B gives "7B" and then "007B", while a
                        // negative short such as -1 already gives "FFFF".
                        string svid = vid.ToString("X");
                        string spid = pid.ToString("X");
                        while (svid.Length < 4) svid = "0" + svid;
                        while (spid.Length < 4) spid = "0" + spid;
                        svid = svid.Substring(svid.Length - 4, 4);
                        spid = spid.Substring(spid.Length - 4, 4);
                        string devname = caps.szPname;
                        string oemid = caps.szOEMVxD;
                        string fulldevname = devname + " - " + oemid;
                        // Built in the same form as the OEM subkey names, for example
                        // "VID_007B&PID_0001".
                        string hidstring = @"VID_" + svid + "&PID_" + spid;
                        string oemname = getOEMName(hidstring, true);

                        // A device whose name is missing in both hives is left out of the result.
                        if (oemname == null || oemname.Length == 0)
                        {
                            //Try Current User
                            string current_user_vals = getOEMName(hidstring, false);

                            if (current_user_vals != null && current_user_vals.Length > 0)
                            {
                                connectedjoyoems.Add(key, current_user_vals);
                            }
                        }
                        else
                        {
                            connectedjoyoems.Add(key, oemname);
                        }
                    }
                }

            }

            return connectedjoyoems;
        }

        /// <summary>
        /// Null name arguments leave the entry's own defaults. A non-empty custom name with no OEM
        /// name takes its OEM names from the general ini.
        /// </summary>
        public static JoystickEntry createJoystickEntry(string name, string oem_name, string custom_name)
        {
            JoystickEntry joyentry = new JoystickEntry(name);
            if (custom_name != null) 
                joyentry.customname = custom_name;

            if (oem_name != null) 
                joyentry.oemname = oem_name;

            if (custom_name != null && custom_name.Length > 0 && (oem_name == null || oem_name.Length == 0))
            {
                List<string> oem_names = BaseWindow.generalRLini.getOEMJoystickNames(custom_name);
                // The first ini name becomes the OEM name, or "" when none exist, and all of them
                // are attached to the entry.
                joyentry.oemname = oem_names.Count > 0 ? oem_names[0] : ""; //Set the first OEM name as the OEM Name
                if (oem_names.Count > 0) //Add all anyway
                    joyentry.addOEMNames(oem_names);
            }

            return joyentry;
        } 
        
        /// <summary>
        /// Entries come in order: local OEM names, then current-user OEM names not already present
        /// (case-insensitive), then custom names from the ini when includeCustomNames is true.
        /// </summary>
        public static List<JoystickEntry> getFullJoystickList(bool includeCustomNames)
        {
            List<JoystickEntry> joylist = new List<JoystickEntry>();

            string[] local_oem_ids = JoystickUtil.getLocalOEMIds();
            string[] current_user_oem_ids = JoystickUtil.getUserOEMIds();

            if (local_oem_ids != null)
            {
                // Local names are added without a duplicate check, and ids whose name value is
                // missing are skipped.
                foreach (string oemid in local_oem_ids)
                {
                    string oem_value = JoystickUtil.getOEMName(oemid, true);

                    if (oem_value != null)
                    {
                        JoystickEntry joylistentry = JoystickUtil.createJoystickEntry(oem_value, oem_value, "");
                        joylist.Add(joylistentry);
                    }
                }
            }


            if (current_user_oem_ids != null)
            {
                foreach (string oemid in current_user_oem_ids)
                {
                    string oem_value = JoystickUtil.getOEMName(oemid, false);

                    // Only the user-hive entries are checked against the names already collected.
                    if (oem_value != null && (!listContains(oem_value, joylist)))
                    {
                        JoystickEntry joylistentry = JoystickUtil.createJoystickEntry(oem_value, oem_value, "");
                        joylist.Add(joylistentry);
                    }
                }
            }

            if (includeCustomNames)
            {
                
                
                // The setting holds entries separated by backslashes, each as "oem|custom". For
                // example, "Pad A|My Pad\Pad B|Alt" yields custom entries "My Pad" and "Alt".
                string customjoynames = BaseWindow.generalRLini.customjoynames;
                if (customjoynames != null && customjoynames.Trim().Length > 0)
                { 
                    string[] joynames = customjoynames.Split('\\');
                    List<string> at_list = new List<string>();

                    foreach (string joyname in joynames)
                    {
                        // Pieces without a '|' are ignored, and only the first two fields are
                        // used.
                        string[] jo_names = joyname.Split('|');
                        if (jo_names.Length > 1)
                        {
                            string oem_name = jo_names[0].Trim();
                            string custom_name = jo_names[1].Trim();

                            // Empty custom names and exact repeats within this setting are
                            // skipped; they are not checked against the OEM entries above.
                            if (custom_name.Length > 0 && !at_list.Contains(custom_name))
                            {
                                JoystickEntry entry = createJoystickEntry(custom_name, oem_name, custom_name);

                                joylist.Add(entry);
                                at_list.Add(custom_name);
                            }


                        }


                    }
                }

            }

            return joylist;

        }

        private static bool listContains(string val, List<JoystickEntry> list)
        {
            foreach (JoystickEntry entry in list)
            {
                // The comparison ignores case by upper-casing both sides.
                if (entry.name.ToUpper().CompareTo(val.ToUpper()) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
