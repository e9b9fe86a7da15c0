/*
 * Finds keymapper profile files under the configured profiles folder, sorts each one by its path
 * relative to a per-type folder into global, system, emulator or game profiles, and holds the
 * results in observable collections on one shared instance. Known system names come from
 * BaseWindow.SystemsList, and emulator names come from the Settings INI files; each scan re-reads
 * both before it matches file paths against them. For the JOYTOKEY and XPADDER types, the loader
 * groups each file entry under a cloned parent entry keyed by system, profile type and name, and
 * addNewKeyMapperFile keeps that grouping for entries added later. removeKeyMapperEntry and
 * addNewKeyMapperFile fall back to standardmaps_list for other types, so
 * listStandardKeymapperProfiles must run for a type first, or the dictionary indexer throws
 * KeyNotFoundException. createKeyMapperProfile makes a new profile file by copying a default from
 * the profiles folder or by writing embedded resource bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// All state sits in instance fields of the one object that getInstance returns. Every loader
    /// and mutator below reads or rewrites those same collections, so callers that keep a
    /// collection reference see each reload in place.
    /// </summary>
    public class KeymapperLoader
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found through reflection on the
        /// running method.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set on the first getInstance call and returned unchanged after that. The private
        /// constructor keeps outside code from making a second instance.
        /// </summary>
        private static KeymapperLoader instance;

        /// <summary>
        /// Flat list with one entry per profile file. It is cleared and refilled only when AHK
        /// loading is requested and its folder exists.
        /// </summary>
        public ObservableCollection<KeymapperData> ahk_list = new ObservableCollection<KeymapperData>();
        /// <summary>
        /// After a load this holds only parent entries. Each real profile file is reached through a
        /// parent's specific_profiles list.
        /// </summary>
        public ObservableCollection<KeymapperData> xpadder_list = new ObservableCollection<KeymapperData>();
        /// <summary>
        /// Grouped like xpadder_list: the top-level items are cloned parents, and the file entries
        /// are their children.
        /// </summary>
        public ObservableCollection<KeymapperData> joytokey_list = new ObservableCollection<KeymapperData>();
        /// <summary>
        /// Flat list of entries, each pointing at one ini file. Only files one folder below the
        /// vJoy profile folder are listed.
        /// </summary>
        public ObservableCollection<KeymapperData> vjoy_list = new ObservableCollection<KeymapperData>();
        /// <summary>
        /// Keyed by a type's ToDescription text. listStandardKeymapperProfiles creates a key's
        /// collection on its first run for that type, and remove/add index into it directly.
        /// </summary>
        public Dictionary<string, ObservableCollection<KeymapperData>> standardmaps_list = new Dictionary<string, ObservableCollection<KeymapperData>>();

        private KeymapperLoader()
        {

        }

        /// <summary>
        /// Creates the instance lazily on first use and returns the same object on every later
        /// call.
        /// </summary>
        public static KeymapperLoader getInstance()
        {
            if (instance == null)
                instance = new KeymapperLoader();
            return instance;
        }

        /// <summary>
        /// Every system name except the literal GLOBAL entry. CompareTo is case-sensitive, so only
        /// that exact spelling is dropped.
        /// </summary>
        private List<string> getSystemNames()
        {
            logger.Debug("Loading System Names...");
            List<string> system_names = new List<string>();
            foreach (GameSystem sys in BaseWindow.SystemsList)
            {
                if (sys.name.CompareTo("GLOBAL") != 0)
                    system_names.Add(sys.name);
            }
            return system_names;
        }

        /// <summary>
        /// Each section header of the global emulators INI counts as one emulator name. The result
        /// is an empty list when the file does not exist.
        /// </summary>
        private List<string> getGlobalEmuNames()
        {
            logger.Debug("Loading Global Emulator Names...");
            List<string> global_emu_names = new List<string>();
            if (System.IO.File.Exists(BaseWindow.RLUIini.rlfolder + "\\Settings\\Global Emulators.ini"))
            {
                IniParser global_emu_ini = new IniParser(BaseWindow.RLUIini.rlfolder + "\\Settings\\Global Emulators.ini");
                String[] sections = global_emu_ini.EnumSections();
                foreach (String section in sections)
                {
                    global_emu_names.Add(section);
                }
            }
            return global_emu_names;
        }

        /// <summary>
        /// Builds "System|Emulator" keys from each system's own Emulators.ini. For example, system
        /// Sys1 with sections ROMS and EmuA yields only "Sys1|EmuA". Systems without that file add
        /// nothing.
        /// </summary>
        private List<string> getSystemEmuNames(List<string> system_names)
        {
            logger.Debug("Loading System Emulator Names...");
            List<string> system_emu_names = new List<string>();
            foreach (string sys in system_names)
            {
                if (System.IO.File.Exists(BaseWindow.RLUIini.rlfolder + "\\Settings\\" + sys + "\\Emulators.ini"))
                {
                    IniParser system_emu_ini = new IniParser(BaseWindow.RLUIini.rlfolder + "\\Settings\\" + sys + "\\Emulators.ini");
                    String[] sections = system_emu_ini.EnumSections();
                    foreach (String section in sections)
                    {
                        // The ROMS section holds no emulator, so it is skipped whatever its letter
                        // case.
                        if (!section.Equals("ROMS", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The pipe-joined format must match the lookups in the loaders, which
                            // build systempath + "|" + namepath the same way.
                            system_emu_names.Add(sys + "|" + section);
                        }
                    }
                }
            }
            return system_emu_names;
        }

        /// <summary>
        /// Collects the display names of the entries returned by
        /// JoystickUtil.getFullJoystickList(true), in that list's order.
        /// </summary>
        private List<string> getJoystickNames()
        {
            logger.Debug("Loading Joystick Names...");
            List<string> joystick_names = new List<string>();
            List<JoystickEntry> joystick_list = JoystickUtil.getFullJoystickList(true);
            foreach (JoystickEntry entry in joystick_list)
            {
                joystick_names.Add(entry.name);
            }
            return joystick_names;
        }

        /// <summary>
        /// Maps a type to its profile file extension, without the dot. Any type not listed returns
        /// "", and callers append that after a dot, so such a type searches for and names files
        /// ending in a bare dot.
        /// </summary>
        public static String getFileExtensionForProfileType(KeymapperData.KeymapperTypes type)
        {
            if (type == KeymapperData.KeymapperTypes.AHK_TYPE)
                return "ahk";
            else if (type == KeymapperData.KeymapperTypes.JOYTOKEY_TYPE)
                return "cfg";
            else if (type == KeymapperData.KeymapperTypes.XPADDER_TYPE)
                return "xpadderprofile";
            else if (type == KeymapperData.KeymapperTypes.VJOY_TYPE)
                return "ini";
            else if (type == KeymapperData.KeymapperTypes.WINIPAC_TYPE)
                return "ipc";
            else if (type == KeymapperData.KeymapperTypes.ULTRAMAP_TYPE)
                return "ugc";
            else
                return "";
        }

        /// <summary>
        /// Generic loader for any keymapper type: fills standardmaps_list under the type's
        /// description using the same file-name rules as the AHK loader. Unlike
        /// listKeymapperProfiles, it has no try/catch, so IO or lookup errors reach the caller.
        /// </summary>
        public void listStandardKeymapperProfiles(KeymapperData.KeymapperTypes type)
        {
            // profilespath may be relative; in that case it is resolved against the launcher
            // folder before any folder checks.
            string profilepath = BaseWindow.generalRLini.profilespath;
            string frontendprofile = BaseWindow.instance.getFrontendProfileName();
            if (FileUtils.isRelativePath(profilepath))
            {
                profilepath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilepath);
            }

            // All three name lists are rebuilt on each call, so edits to the Settings INI files
            // show up on the next reload.
            List<string> system_names = getSystemNames();
            List<string> global_emu_names = getGlobalEmuNames();
            List<string> system_emu_names = getSystemEmuNames(system_names);

            logger.Debug("Loading " + type.ToDescription() + " Profiles...");

            // The empty collection is registered before the folder check. This keeps later lookups
            // by this key in add/remove from failing even when the folder does not exist.
            if (!standardmaps_list.ContainsKey(type.ToDescription()))
            {
                var list = new ObservableCollection<KeymapperData>();
                standardmaps_list.Add(type.ToDescription(), list);
            }

            string tempfolder = profilepath + "\\" + type.ToDescription();
            // When the type folder is missing, the existing collection is left as it was rather
            // than emptied.
            if (System.IO.Directory.Exists(tempfolder))
            {
                ObservableCollection<KeymapperData> temp_list = standardmaps_list[type.ToDescription()];
                // Clearing and refilling the same collection object keeps existing references to
                // it valid.
                temp_list.Clear();

                string extension = getFileExtensionForProfileType(type);

                // A relative path with more than two segments matches none of the branches below,
                // so this method skips files nested that deep.
                List<System.IO.FileInfo> list = FileUtils.DirectorySearchByExtension(tempfolder, extension);
                foreach (System.IO.FileInfo fil in list)
                {
                    string filename = fil.FullName;
                    // Path relative to the type folder, for example "Sys1\\EmuA.ahk" for a file
                    // one level down.
                    string relativefile = FileUtils.getRelativePathFromFull(tempfolder + "\\", filename, false);
                    string name = fil.Name;
                    // The extension is stripped only when the last dot is past index 0.
                    // "Game.v2.ahk" becomes "Game.v2", while ".ahk" keeps its full text.
                    int lastindex = name.LastIndexOf('.');
                    if (lastindex > 0)
                    {
                        name = name.Substring(0, lastindex);
                    }

                    // The special top-level names are tested in order: default, then
                    // RocketLauncher, then the frontend profile. A frontend profile named
                    // "_default" would therefore be classified as the default profile.
                    if (relativefile.Equals("_default." + extension, StringComparison.OrdinalIgnoreCase))
                    {
                        KeymapperData kmd = new KeymapperData();
                        kmd.filename = filename;
                        kmd.keymappertype = type.ToDescription();
                        kmd.name = name;
                        kmd.profiletype = KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription();
                        kmd.systemName = "GLOBAL";
                        kmd.specificName = "";
                        temp_list.Add(kmd);
                    }
                    else if (relativefile.Equals("RocketLauncher." + extension, StringComparison.OrdinalIgnoreCase))
                    {
                        // A top-level RocketLauncher file becomes a global entry of its own
                        // profile type, with no specific name.
                        KeymapperData kmd = new KeymapperData();
                        kmd.filename = filename;
                        kmd.keymappertype = type.ToDescription();
                        kmd.name = name;
                        kmd.profiletype = KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription();
                        kmd.systemName = "GLOBAL";
                        kmd.specificName = "";
                        temp_list.Add(kmd);
                    }
                    else if (relativefile.Equals(frontendprofile + "." + extension, StringComparison.OrdinalIgnoreCase))
                    {
                        // Matches the file named after the current frontend profile from
                        // BaseWindow, also placed directly in the type folder.
                        KeymapperData kmd = new KeymapperData();
                        kmd.filename = filename;
                        kmd.keymappertype = type.ToDescription();
                        kmd.name = name;
                        kmd.profiletype = KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription();
                        kmd.systemName = "GLOBAL";
                        kmd.specificName = "";
                        temp_list.Add(kmd);
                    }
                    else
                    {
                        // Any other file is classified by its path segments. Two segments mean a
                        // file inside a system folder; one segment means a top-level file named
                        // after a system.
                        string[] paths = relativefile.Split('\\');
                        if (paths.Length == 2)
                        {
                            string systempath = paths[0];
                            string namepath = paths[1];
                            int lastindex2 = namepath.LastIndexOf('.');
                            if (lastindex2 > 0)
                            {
                                // namepath drops the extension so it can be compared with emulator
                                // names; for example "Sys1\\EmuA.ahk" gives namepath "EmuA".
                                namepath = namepath.Substring(0, lastindex2);
                            }

                            string name_no_ext = namepath;
                            // Files in a folder that is not a known system (case-insensitive) are
                            // not listed.
                            if (system_names.Contains(systempath, StringComparer.OrdinalIgnoreCase))
                            {
                                bool isSystem = false;
                                string profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                                // A file named after its own system folder, such as
                                // "Sys1\\Sys1.ahk", is treated as a system file and skipped,
                                // unless that name is also an emulator for the system or a global
                                // emulator.
                                if (paths[1].Equals(systempath + "." + extension, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (!system_emu_names.Contains(systempath + "|" + namepath, StringComparer.OrdinalIgnoreCase) &&
                                        !global_emu_names.Contains(namepath, StringComparer.OrdinalIgnoreCase))
                                    {
                                        isSystem = true;
                                    }
                                }
                                // The entry becomes an emulator profile when the file name matches
                                // an emulator of this system or a global emulator; otherwise it
                                // stays a game profile.
                                if (system_emu_names.Contains(systempath + "|" + namepath, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(namepath, StringComparer.OrdinalIgnoreCase))
                                {
                                    profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                }
                                if (system_emu_names.Contains(systempath + "|" + namepath, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(namepath, StringComparer.OrdinalIgnoreCase))
                                {
                                    profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                }

                                // Only files that survived the system-name test above are added;
                                // they are keyed to their folder's system.
                                if (!isSystem)
                                {
                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = type.ToDescription();
                                    kmd.name = name_no_ext;
                                    kmd.profiletype = profiletype;
                                    kmd.systemName = systempath;
                                    kmd.specificName = name;
                                    temp_list.Add(kmd);
                                }
                            }
                        }
                        else if (paths.Length == 1)
                        {
                            // A top-level file is kept only when its name is a known system, for
                            // example "Sys1.ahk" gives a SYSTEM_PROFILE for Sys1. Other top-level
                            // files are ignored.
                            if (system_names.Contains(name, StringComparer.OrdinalIgnoreCase))
                            {
                                KeymapperData kmd = new KeymapperData();
                                kmd.filename = filename;
                                kmd.keymappertype = type.ToDescription();
                                kmd.name = name;
                                kmd.profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                                kmd.systemName = name;
                                kmd.specificName = "";
                                temp_list.Add(kmd);
                            }
                        }
                    }
                }
            }

            logger.Debug("Profiles loading complete");
        }

        /// <summary>
        /// Reloads the four fixed-type lists chosen by the flags. A type whose flag is false, or
        /// whose folder is missing, keeps its previous contents. Any exception in any stage ends
        /// the whole load and empties all four lists.
        /// </summary>
        public void listKeymapperProfiles(bool ahk, bool xpadder, bool joytokey, bool vjoy)
        {
            try
            {
                // Resolves the profiles folder the same way as listStandardKeymapperProfiles, so
                // both loaders read the same tree.
                string profilepath = BaseWindow.generalRLini.profilespath;
                string frontendprofile = BaseWindow.instance.getFrontendProfileName();
                if (FileUtils.isRelativePath(profilepath))
                {
                    profilepath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilepath);
                }

                // System and emulator names are read once here and shared by every type section
                // below.
                List<string> system_names = getSystemNames();
                List<string> global_emu_names = getGlobalEmuNames();
                List<string> system_emu_names = getSystemEmuNames(system_names);

                // Joystick names are fetched only when JoyToKey or Xpadder loading was requested;
                // otherwise an empty list is used.
                List<string> joystick_names = (joytokey || xpadder) ? getJoystickNames() : new List<string>();

                // AHK ****************************************************************************************************************************
                logger.Debug("Loading AHK Profiles...");

                // The AHK folder is the profiles folder plus the type's description text.
                string tempfolder = profilepath + "\\" + KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                if (ahk && System.IO.Directory.Exists(tempfolder))
                {
                    // Clearing happens only after both checks pass, so an unrequested type keeps
                    // its earlier entries.
                    ahk_list.Clear();

                    // The AHK search uses a fixed "ahk" extension rather than
                    // getFileExtensionForProfileType, which maps this type to the same value.
                    List<System.IO.FileInfo> list = FileUtils.DirectorySearchByExtension(tempfolder, "ahk");
                    foreach (System.IO.FileInfo fil in list)
                    {
                        string filename = fil.FullName;
                        string relativefile = FileUtils.getRelativePathFromFull(tempfolder + "\\", filename, false);
                        string name = fil.Name;
                        int lastindex = name.LastIndexOf('.');
                        if (lastindex > 0)
                        {
                            name = name.Substring(0, lastindex);
                        }

                        // Same top-level name rules as the generic loader: "_default.ahk", then
                        // "RocketLauncher.ahk", then the frontend-profile file.
                        if (relativefile.Equals("_default.ahk", StringComparison.OrdinalIgnoreCase))
                        {
                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = filename;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                            kmd.name = name;
                            kmd.profiletype = KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription();
                            kmd.systemName = "GLOBAL";
                            kmd.specificName = "";
                            ahk_list.Add(kmd);
                        }
                        else if (relativefile.Equals("RocketLauncher.ahk", StringComparison.OrdinalIgnoreCase))
                        {
                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = filename;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                            kmd.name = name;
                            kmd.profiletype = KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription();
                            kmd.systemName = "GLOBAL";
                            kmd.specificName = "";
                            ahk_list.Add(kmd);
                        }
                        else if (relativefile.Equals(frontendprofile + ".ahk", StringComparison.OrdinalIgnoreCase))
                        {
                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = filename;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                            kmd.name = name;
                            kmd.profiletype = KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription();
                            kmd.systemName = "GLOBAL";
                            kmd.specificName = "";
                            ahk_list.Add(kmd);
                        }
                        else
                        {
                            // Split on backslashes. "Sys1\\EmuA.ahk" gives two segments, while a
                            // deeper file gives more and is skipped.
                            string[] paths = relativefile.Split('\\');
                            if (paths.Length == 2)
                            {
                                string systempath = paths[0];
                                string namepath = paths[1];
                                int lastindex2 = namepath.LastIndexOf('.');
                                if (lastindex2 > 0)
                                {
                                    namepath = namepath.Substring(0, lastindex2);
                                }

                                string name_no_ext = namepath;
                                if (system_names.Contains(systempath, StringComparer.OrdinalIgnoreCase))
                                {
                                    bool isSystem = false;
                                    string profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                                    // As in the generic loader, "Sys1\\Sys1.ahk" counts as a
                                    // system file and is dropped unless Sys1 is also an emulator
                                    // name.
                                    if (paths[1].Equals(systempath + ".ahk", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!system_emu_names.Contains(systempath + "|" + namepath, StringComparer.OrdinalIgnoreCase) &&
                                            !global_emu_names.Contains(namepath, StringComparer.OrdinalIgnoreCase))
                                        {
                                            isSystem = true;
                                        }
                                    }
                                    // A match in either emulator list turns the default
                                    // GAME_PROFILE into EMULATOR_PROFILE.
                                    if (system_emu_names.Contains(systempath + "|" + namepath, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(namepath, StringComparer.OrdinalIgnoreCase))
                                    {
                                        profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                    }

                                    if (!isSystem)
                                    {
                                        KeymapperData kmd = new KeymapperData();
                                        kmd.filename = filename;
                                        kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                                        kmd.name = name_no_ext;
                                        kmd.profiletype = profiletype;
                                        kmd.systemName = systempath;
                                        kmd.specificName = "";
                                        ahk_list.Add(kmd);
                                    }
                                }
                            }
                            else if (paths.Length == 1)
                            {
                                // Top-level AHK files are kept only when named after a known
                                // system.
                                if (system_names.Contains(name, StringComparer.OrdinalIgnoreCase))
                                {
                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                                    kmd.name = name;
                                    kmd.profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                                    kmd.systemName = name;
                                    kmd.specificName = "";
                                    ahk_list.Add(kmd);
                                }
                            }
                        }
                    }
                }

                // JOYTOKEY ****************************************************************************************************************************
                logger.Debug("Loading JoyToKey Profiles...");

                // JoyToKey entries are classified by the folders that contain each file, not by
                // the file name.
                tempfolder = profilepath + "\\" + KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription();
                if (joytokey && System.IO.Directory.Exists(tempfolder))
                {
                    // Fill up the joytokey_list first with the normal profiles without specifics
                    joytokey_list.Clear();

                    // Collects files with the cfg extension from the JoyToKey folder.
                    List<System.IO.FileInfo> list = FileUtils.DirectorySearchByExtension(tempfolder, "cfg");
                    foreach (System.IO.FileInfo fil in list)
                    {
                        string filename = fil.FullName;
                        string relativedirectory = fil.DirectoryName;
                        string relativefile = FileUtils.getRelativePathFromFull(tempfolder + "\\", filename, false);
                        // Directory path relative to the type folder; for example, a file at
                        // "Sys1\\EmuA\\Pad.cfg" gives relativepath "Sys1\\EmuA" and directoryname
                        // "EmuA".
                        string relativepath = FileUtils.getRelativePathFromFull(tempfolder + "\\", relativedirectory, false);
                        string directoryname = fil.Directory.Name;

                        // The file name without extension becomes the specific name of the entry,
                        // for example "Pad".
                        string name = System.IO.Path.GetFileNameWithoutExtension(filename);

                        string[] paths = relativepath.Split('\\');
                        // One segment means the file sits in a folder directly under the JoyToKey
                        // folder, such as "_default" or "Sys1".
                        if (paths.Length == 1)
                        {
                            // The folder names _default, the frontend profile and rocketlauncher
                            // mark global profiles; all three comparisons ignore case.
                            if (directoryname.Equals("_default", StringComparison.OrdinalIgnoreCase) || directoryname.Equals(frontendprofile, StringComparison.OrdinalIgnoreCase) || directoryname.Equals("rocketlauncher", StringComparison.OrdinalIgnoreCase))
                            {
                                // Starts as DEFAULT_PROFILE and is narrowed by the relative path.
                                // With one segment, that path is the same folder name tested
                                // above.
                                string temptype = KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription();
                                if (relativepath.Equals(frontendprofile, StringComparison.OrdinalIgnoreCase))
                                    temptype = KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription();
                                else if (relativepath.Equals("rocketlauncher", StringComparison.OrdinalIgnoreCase))
                                    temptype = KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription();

                                KeymapperData kmd = new KeymapperData();
                                kmd.filename = filename;
                                kmd.keymappertype = KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription();
                                kmd.name = directoryname;
                                kmd.profiletype = temptype;
                                kmd.systemName = "GLOBAL";
                                kmd.specificName = name;
                                // A file whose name differs from its folder is custom.
                                // "_default\\_default.cfg" is not custom, while
                                // "_default\\Pad2.cfg" is; case is ignored.
                                kmd.isCustomProfile = !name.Equals(directoryname, StringComparison.InvariantCultureIgnoreCase);
                                joytokey_list.Add(kmd);
                            }
                            else
                            {
                                // Any other single folder must be a known system; unknown folders
                                // are not listed.
                                if (system_names.Contains(directoryname, StringComparer.OrdinalIgnoreCase))
                                {
                                    string temptype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();

                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription();
                                    kmd.name = directoryname;
                                    kmd.profiletype = temptype;
                                    kmd.systemName = directoryname;
                                    kmd.specificName = name;
                                    kmd.isCustomProfile = !name.Equals(directoryname, StringComparison.InvariantCultureIgnoreCase);
                                    joytokey_list.Add(kmd);
                                }
                            }
                        }
                        else if (paths.Length == 2)
                        {
                            // Two segments are read as system then emulator-or-game folder, for
                            // example "Sys1\\EmuA".
                            string sys = paths[0];
                            string emu = paths[1];
                            if (system_names.Contains(sys, StringComparer.OrdinalIgnoreCase))
                            {
                                string profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                                // The second folder decides emulator versus game: a name known as
                                // this system's emulator or as a global emulator makes it an
                                // emulator profile.
                                if (system_emu_names.Contains(sys + "|" + emu, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(emu, StringComparer.OrdinalIgnoreCase))
                                {
                                    profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                }

                                KeymapperData kmd = new KeymapperData();
                                kmd.filename = filename;
                                kmd.keymappertype = KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription();
                                // The entry is named after the second folder, so all files in
                                // "Sys1\\EmuA" share the name "EmuA" and end up in one group.
                                kmd.name = directoryname;
                                kmd.profiletype = profiletype;
                                kmd.systemName = sys;
                                kmd.specificName = name;
                                kmd.isCustomProfile = !name.Equals(directoryname, StringComparison.InvariantCultureIgnoreCase);
                                joytokey_list.Add(kmd);
                            }
                        }
                    }

                    // Fill up joytokey children profiles list
                    Dictionary<string, KeymapperData> map = new Dictionary<string, KeymapperData>();
                    // Grouping pass: the first entry seen for each system|profiletype|name key is
                    // cloned into a parent, and remove_list keeps those parents in first-seen
                    // order.
                    List<KeymapperData> remove_list = new List<KeymapperData>();
                    foreach (KeymapperData kmd in joytokey_list)
                    {
                        string id = kmd.systemName + "|" + kmd.profiletype + "|" + kmd.name;
                        if (!map.ContainsKey(id))
                        {
                            // The clone keeps the first child's system, type and name, but its
                            // file name, joystick flag and specific name are cleared, so the
                            // parent points at no file.
                            KeymapperData newkmd = (KeymapperData)kmd.Clone();
                            newkmd.filename = "";
                            newkmd.isJoystickSpecific = false;
                            newkmd.specificName = "";
                            remove_list.Add(newkmd);

                            map.Add(id, newkmd);
                        }
                    }

                    // The second pass adds every file entry, including the one that was cloned, to
                    // its parent. For example, "Sys1\\EmuA\\A.cfg" and "Sys1\\EmuA\\B.cfg" end up
                    // as two children of one EmuA parent.
                    foreach (KeymapperData kmd in joytokey_list)
                    {
                        string id = kmd.systemName + "|" + kmd.profiletype + "|" + kmd.name;
                        if (map.ContainsKey(id))
                        {
                            map[id].specific_profiles.Add(kmd);
                        }
                    }

                    // The flat list is replaced by the parents, so the file entries are reachable
                    // only through specific_profiles from here on.
                    joytokey_list.Clear();
                    foreach (KeymapperData kmd in remove_list)
                    {
                        joytokey_list.Add(kmd);
                    }
                }

                // XPADDER ****************************************************************************************************************************
                logger.Debug("Loading xPadder Profiles...");

                // Xpadder entries are classified by folder depth, by player-numbered file names
                // and by a fixed blank profile path.
                tempfolder = profilepath + "\\" + KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                if (xpadder && System.IO.Directory.Exists(tempfolder))
                {
                    // Fill up the xpadder_list first with the normal profiles without specifics
                    xpadder_list.Clear();

                    // Collects files with the xpadderprofile extension from the Xpadder folder.
                    List<System.IO.FileInfo> list = FileUtils.DirectorySearchByExtension(tempfolder, "xpadderprofile");
                    foreach (System.IO.FileInfo fil in list)
                    {
                        string filename = fil.FullName;
                        string relativedirectory = fil.DirectoryName;
                        string relativefile = FileUtils.getRelativePathFromFull(tempfolder + "\\", filename, false);
                        string relativepath = FileUtils.getRelativePathFromFull(tempfolder + "\\", relativedirectory, false);
                        string directoryname = fil.Directory.Name;
                        // File name with the extension removed when the last dot is past index 0,
                        // as in the other loaders.
                        string profilename = fil.Name;
                        int lastindex = profilename.LastIndexOf('.');
                        if (lastindex > 0)
                        {
                            profilename = profilename.Substring(0, lastindex);
                        }

                        // Check for Player profiles and parse the name without the P#
                        int playernumber = 0;
                        // Detects player files named "p" plus one or two characters,
                        // case-insensitive after trimming. "P3" gives 3, while "pad" has length 3
                        // but "ad" fails TryParse, which leaves 0.
                        if (profilename.ToLower().Trim().StartsWith("p") && (profilename.Trim().Length == 2 || profilename.Trim().Length == 3))
                        {
                            string playernumberstr = profilename.Trim().Substring(1, profilename.Length - 1);
                            Int32.TryParse(playernumberstr, out playernumber);

                            // Values above 16 or below 0 are reset to 0, which means not a player
                            // file; for example "p20" gives 0.
                            if (playernumber > 16 || playernumber < 0)
                                playernumber = 0;
                        }

                        // Only the exact relative path "_default\\blank.xpadderprofile" (ignoring
                        // case) becomes the global blank profile, with the fixed name Blank.
                        if (relativefile.Equals("_default\\blank.xpadderprofile", StringComparison.OrdinalIgnoreCase))
                        {
                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = filename;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                            kmd.name = "Blank";
                            kmd.profiletype = KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription();
                            kmd.systemName = "GLOBAL";
                            kmd.specificName = "Blank";
                            xpadder_list.Add(kmd);
                        }
                        else if (playernumber >= 0)
                        {
                            // Player files take their folder's name instead of the file name.
                            // "Sys1\\EmuA\\P1.xpadderprofile" gets name "EmuA" and player 1, while
                            // "Sys1\\EmuA\\Setup.xpadderprofile" gets "Setup" and player 0.
                            string name = playernumber == 0 ? System.IO.Path.GetFileNameWithoutExtension(filename) : directoryname;

                            string[] paths = relativepath.Split('\\');
                            if (paths.Length == 1)
                            {
                                // At one segment, only the global folders _default, the frontend
                                // profile and rocketlauncher are accepted. Files in a single
                                // system folder are not listed, unlike in JoyToKey.
                                if (relativepath.Equals("_default", StringComparison.OrdinalIgnoreCase) || relativepath.Equals(frontendprofile, StringComparison.OrdinalIgnoreCase) || relativepath.Equals("rocketlauncher", StringComparison.OrdinalIgnoreCase))
                                {
                                    string temptype = KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription();
                                    if (relativepath.Equals(frontendprofile, StringComparison.OrdinalIgnoreCase))
                                        temptype = KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription();
                                    else if (relativepath.Equals("rocketlauncher", StringComparison.OrdinalIgnoreCase))
                                        temptype = KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription();

                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                                    // The entry is named after the global folder, and the
                                    // file-derived name goes into specificName.
                                    kmd.name = directoryname;
                                    kmd.profiletype = temptype;
                                    kmd.systemName = "GLOBAL";
                                    kmd.specificName = name;
                                    kmd.playerNumber = playernumber;
                                    xpadder_list.Add(kmd);
                                }
                            }
                            else if (paths.Length == 2)
                            {
                                string sys = paths[0];
                                string emu = paths[1];
                                // Two segments under a known system read as system and
                                // emulator-or-game folder.
                                if (system_names.Contains(sys, StringComparer.OrdinalIgnoreCase))
                                {
                                    string profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                                    string displayname = emu;
                                    // A "_default" subfolder inside a system marks a system
                                    // profile named after the system; for example
                                    // "Sys1\\_default\\P1.xpadderprofile" becomes a SYSTEM_PROFILE
                                    // named Sys1.
                                    if (emu.Equals("_default", StringComparison.OrdinalIgnoreCase))
                                    {
                                        displayname = sys;
                                        profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                                    }
                                    else if (system_emu_names.Contains(sys + "|" + emu, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(emu, StringComparer.OrdinalIgnoreCase))
                                    {
                                        profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                    }

                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                                    kmd.name = displayname;
                                    kmd.profiletype = profiletype;
                                    kmd.systemName = sys;
                                    // Non-player files keep their own file name as specificName.
                                    // Player files use the display name instead, so
                                    // "Sys1\\_default\\P2" gets specificName Sys1.
                                    kmd.specificName = playernumber == 0 ? name : displayname;
                                    kmd.playerNumber = playernumber;
                                    xpadder_list.Add(kmd);
                                }
                                else if (sys.Equals("_default", StringComparison.OrdinalIgnoreCase) || sys.Equals(frontendprofile, StringComparison.OrdinalIgnoreCase) || sys.Equals("rocketlauncher", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A global folder with a subfolder below it becomes a global
                                    // entry named after the global folder and flagged as
                                    // joystick-specific.
                                    string temptype = KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription();
                                    if (sys.Equals(frontendprofile, StringComparison.OrdinalIgnoreCase))
                                        temptype = KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription();
                                    else if (sys.Equals("rocketlauncher", StringComparison.OrdinalIgnoreCase))
                                        temptype = KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription();

                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                                    kmd.name = sys;
                                    kmd.profiletype = temptype;
                                    kmd.systemName = "GLOBAL";
                                    kmd.specificName = name;
                                    kmd.isJoystickSpecific = true;
                                    kmd.playerNumber = playernumber;
                                    xpadder_list.Add(kmd);
                                }
                            }
                            else if (paths.Length == 3)
                            {
                                // Three segments read as system, emulator-or-game folder and a
                                // further folder. This depth is accepted only under a known
                                // system, and every entry is flagged joystick-specific.
                                string sys = paths[0];
                                string emu = paths[1];
                                string joystick = paths[2];
                                if (system_names.Contains(sys, StringComparer.OrdinalIgnoreCase))
                                {
                                    string profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                                    string displayname = emu;
                                    // The same _default and emulator tests as the two-segment case
                                    // decide the display name and profile type.
                                    if (emu.Equals("_default", StringComparison.OrdinalIgnoreCase))
                                    {
                                        displayname = sys;
                                        profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                                    }
                                    else if (system_emu_names.Contains(sys + "|" + emu, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(emu, StringComparer.OrdinalIgnoreCase))
                                    {
                                        profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                    }

                                    KeymapperData kmd = new KeymapperData();
                                    kmd.filename = filename;
                                    kmd.keymappertype = KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                                    kmd.name = displayname;
                                    kmd.profiletype = profiletype;
                                    kmd.systemName = sys;
                                    // specificName here is the file-derived name, which for player
                                    // files is the innermost folder's name.
                                    kmd.specificName = name;
                                    kmd.isJoystickSpecific = true;
                                    kmd.playerNumber = playernumber;
                                    xpadder_list.Add(kmd);
                                }
                            }
                        }
                    }

                    // Fill up xpadder children profiles list
                    Dictionary<string, KeymapperData> map = new Dictionary<string, KeymapperData>();
                    // Same two-pass grouping as JoyToKey. "Sys1\\EmuA\\P1" and
                    // "Sys1\\EmuA\\Pad\\P1" share the key Sys1|<emulator type>|EmuA and so sit
                    // under one parent whose joystick flag is cleared.
                    List<KeymapperData> remove_list = new List<KeymapperData>();
                    foreach (KeymapperData kmd in xpadder_list)
                    {
                        string id = kmd.systemName + "|" + kmd.profiletype + "|" + kmd.name;
                        if (!map.ContainsKey(id))
                        {
                            KeymapperData newkmd = (KeymapperData)kmd.Clone();
                            newkmd.filename = "";
                            newkmd.isJoystickSpecific = false;
                            newkmd.specificName = "";
                            remove_list.Add(newkmd);

                            map.Add(id, newkmd);
                        }
                    }

                    foreach (KeymapperData kmd in xpadder_list)
                    {
                        string id = kmd.systemName + "|" + kmd.profiletype + "|" + kmd.name;
                        if (map.ContainsKey(id))
                        {
                            map[id].specific_profiles.Add(kmd);
                        }
                    }

                    // After the swap, xpadder_list holds only the parents, in the order their keys
                    // first appeared.
                    xpadder_list.Clear();
                    foreach (KeymapperData kmd in remove_list)
                    {
                        xpadder_list.Add(kmd);
                    }
                }

                // VJOY ****************************************************************************************************************************
                logger.Debug("Loading VJoy Profiles...");

                // vJoy profiles are read only from system folders directly under the vJoy folder.
                tempfolder = profilepath + "\\" + KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription();
                if (vjoy && System.IO.Directory.Exists(tempfolder))
                {
                    vjoy_list.Clear();

                    // Collects ini files from the vJoy folder.
                    List<System.IO.FileInfo> list = FileUtils.DirectorySearchByExtension(tempfolder, "ini");
                    foreach (System.IO.FileInfo fil in list)
                    {
                        string filename = fil.FullName;
                        string relativefile = FileUtils.getRelativePathFromFull(tempfolder + "\\", filename, false);
                        string name = fil.Name;
                        int lastindex = name.LastIndexOf('.');
                        if (lastindex > 0)
                        {
                            name = name.Substring(0, lastindex);
                        }

                        string[] paths = relativefile.Split('\\');
                        // Only two-segment paths are classified; top-level files and deeper files
                        // are ignored.
                        if (paths.Length == 2)
                        {
                            string systempath = paths[0];
                            string namepath = paths[1];
                            int lastindex2 = namepath.LastIndexOf('.');
                            if (lastindex2 > 0)
                            {
                                namepath = namepath.Substring(0, lastindex2);
                            }

                            string high_level_name = namepath;
                            if (system_names.Contains(systempath, StringComparer.OrdinalIgnoreCase))
                            {
                                string profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                                // A "_default" file inside a system folder becomes that system's
                                // profile, named after the system; for example
                                // "Sys1\\_default.ini" becomes a SYSTEM_PROFILE named Sys1.
                                if (namepath.Equals("_default", StringComparison.OrdinalIgnoreCase))
                                {
                                    high_level_name = systempath;
                                    profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                                }
                                else if (system_emu_names.Contains(systempath + "|" + namepath, StringComparer.OrdinalIgnoreCase) || global_emu_names.Contains(namepath, StringComparer.OrdinalIgnoreCase))
                                {
                                    profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                                }

                                KeymapperData kmd = new KeymapperData();
                                kmd.filename = filename;
                                kmd.keymappertype = KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription();
                                kmd.name = high_level_name;
                                kmd.profiletype = profiletype;
                                kmd.systemName = systempath;
                                // specificName holds the file name without extension, for example
                                // "_default" for the system profile above.
                                kmd.specificName = name;
                                vjoy_list.Add(kmd);
                            }
                        }
                    }
                }

                logger.Debug("Profiles loading complete");
            }
            catch (Exception e)
            {
                // The user sees a general warning through WarningBucket, and the full exception
                // goes to the log.
                WarningBucket.getInstance().addWarning("Error during keymapper profiles loading, please check your log file");

                logger.Error("Error loading keymapper profiles", e);

                // Because the try/catch is inside the ui loading, no need to force close, but clear the lists
                ahk_list.Clear();
                xpadder_list.Clear();
                joytokey_list.Clear();
                vjoy_list.Clear();
            }
        }

        /// <summary>
        /// Chooses the list from the entry's keymappertype, ignoring case, and removes the entry
        /// only if that list contains it. An entry that matches no branch falls to
        /// standardmaps_list, whose indexer throws KeyNotFoundException when no collection was
        /// created for that type string.
        /// </summary>
        public void removeKeyMapperEntry(KeymapperData kmd)
        {
            if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase) && ahk_list.Contains(kmd))
            {
                ahk_list.Remove(kmd);
            }
            else if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase) && joytokey_list.Contains(kmd))
            {
                joytokey_list.Remove(kmd);
            }
            else if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase) && xpadder_list.Contains(kmd))
            {
                xpadder_list.Remove(kmd);
            }
            else if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase) && vjoy_list.Contains(kmd))
            {
                vjoy_list.Remove(kmd);
            }
            else
            {
                standardmaps_list[kmd.keymappertype].Remove(kmd);
            }
        }

        public void addNewKeyMapperFile(KeymapperData kmd)
        {
            // Same key composition as the load-time grouping, so a new file joins the group of
            // matching system, profile type and name.
            string idString = kmd.systemName + "|" + kmd.profiletype + "|" + kmd.name;

            if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // AHK and vJoy lists are flat, so a new entry is simply appended.
                ahk_list.Add(kmd);
            }
            else if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                bool found = false;
                // The loop does not stop at the first match: the new entry is added to every
                // parent whose key matches, and the comparison ignores case.
                foreach (KeymapperData currentkmd in joytokey_list)
                {
                    string currentIdString = currentkmd.systemName + "|" + currentkmd.profiletype + "|" + currentkmd.name;
                    if (currentIdString.Equals(idString, StringComparison.OrdinalIgnoreCase))
                    {
                        currentkmd.specific_profiles.Add(kmd);
                        found = true;
                    }
                }

                // With no matching parent, a clone of the entry becomes a new parent at the end of
                // the list, and the entry becomes its only child.
                if (!found)
                {
                    KeymapperData newkmd = (KeymapperData)kmd.Clone();
                    newkmd.filename = "";
                    newkmd.isJoystickSpecific = false;
                    newkmd.specificName = "";
                    joytokey_list.Add(newkmd);
                    newkmd.specific_profiles.Add(kmd);
                }
            }
            else if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // Xpadder uses the same attach-or-create-parent logic as JoyToKey above.
                bool found = false;
                foreach (KeymapperData currentkmd in xpadder_list)
                {
                    string currentIdString = currentkmd.systemName + "|" + currentkmd.profiletype + "|" + currentkmd.name;
                    if (currentIdString.Equals(idString, StringComparison.OrdinalIgnoreCase))
                    {
                        currentkmd.specific_profiles.Add(kmd);
                        found = true;
                    }
                }

                if (!found)
                {
                    KeymapperData newkmd = (KeymapperData)kmd.Clone();
                    newkmd.filename = "";
                    newkmd.isJoystickSpecific = false;
                    newkmd.specificName = "";
                    xpadder_list.Add(newkmd);
                    newkmd.specific_profiles.Add(kmd);
                }
            }
            else if (kmd.keymappertype.Equals(KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                vjoy_list.Add(kmd);
            }
            else
            {
                // For any other type, the collection must already exist from
                // listStandardKeymapperProfiles, or the indexer throws KeyNotFoundException.
                standardmaps_list[kmd.keymappertype].Add(kmd);
            }
        }

        /// <summary>
        /// Writes a new profile at filename and returns true on success. A default profile from the
        /// profiles tree wins over built-in content, and any exception is shown to the user,
        /// logged, and turned into false.
        /// </summary>
        public bool createKeyMapperProfile(KeymapperData.KeymapperTypes type, string filename)
        {
            try
            {
                string defaultprofile = findDefaultProfileLocation(type);
                if (defaultprofile != null && System.IO.File.Exists(defaultprofile))
                {
                    // The copy overwrites an existing file at the target.
                    System.IO.File.Copy(defaultprofile, filename, true);
                }
                else
                {
                    if (type == KeymapperData.KeymapperTypes.AHK_TYPE)
                    {
                        // File.Create returns an open stream; closing it right away releases the
                        // handle and leaves an empty file.
                        System.IO.File.Create(filename).Close();
                    }
                    else if (type == KeymapperData.KeymapperTypes.JOYTOKEY_TYPE)
                    {
                        // Writes the embedded resource bytes unchanged, then reads the written
                        // file back as text to fill in the placeholder.
                        byte[] bytes = Properties.Resources.JoyToKey;
                        System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                        stream.Close();

                        // Check if we need to retype license info
                        if (BaseWindow.RLUIini.addjoytokeylicense)
                        {
                            // getJoyToKeyLicenseInfo returns "" when no license is found, so the
                            // placeholder is removed in that case too.
                            string licenseinfo = getJoyToKeyLicenseInfo();
                            string fileText = System.IO.File.ReadAllText(filename);
                            fileText = fileText.Replace("{LICENSE_SECTION}", licenseinfo);
                            System.IO.File.WriteAllText(filename, fileText);
                        }
                        else
                        {
                            // Without the setting, the placeholder is replaced by an empty string
                            // so it does not remain in the file.
                            string fileText = System.IO.File.ReadAllText(filename);
                            fileText = fileText.Replace("{LICENSE_SECTION}", "");
                            System.IO.File.WriteAllText(filename, fileText);
                        }
                    }
                    else if (type == KeymapperData.KeymapperTypes.XPADDER_TYPE)
                    {
                        // Xpadder profiles are written from their embedded resource bytes with no
                        // text substitution.
                        byte[] bytes = Properties.Resources.Xpadder;
                        System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                        stream.Close();
                    }
                    else if (type == KeymapperData.KeymapperTypes.VJOY_TYPE)
                    {
                        // vJoy profiles start as an empty file.
                        System.IO.File.Create(filename).Close();
                    }
                    else if (type == KeymapperData.KeymapperTypes.WINIPAC_TYPE)
                    {
                        // WinIPAC has no built-in fallback; the message shows the path from
                        // findDefaultProfileLocation where a default must be placed, and creation
                        // fails.
                        MessageBox.Show("You must create a default WinIPAC profile and place it at '" + defaultprofile + "' before you can create profiles through RLUI", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                    else if (type == KeymapperData.KeymapperTypes.ULTRAMAP_TYPE)
                    {
                        // Ultramap profiles are written from their embedded resource bytes.
                        byte[] bytes = Properties.Resources.Ultramap;
                        System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                        stream.Close();
                    }
                    else
                    {
                        // Any other type, with no default file present, produces no file and
                        // returns false.
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // This catch covers the copy, the file writes and the text substitution; the user
                // gets a dialog and the log gets the exception.
                MessageBox.Show("Couldn't create " + type.ToDescription() + " profile at " + filename, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                logger.Error("Couldn't create " + type.ToDescription() + " profile at " + filename, e);
                return false;
            }
        }

        /// <summary>
        /// Builds the expected default path as &lt;profiles&gt;\\_Default\\&lt;type
        /// description&gt;\\_Default.&lt;extension&gt;, for example "...\\_Default\\&lt;AHK
        /// description&gt;\\_Default.ahk". It only builds the string; the caller checks that the
        /// file exists.
        /// </summary>
        private string findDefaultProfileLocation(KeymapperData.KeymapperTypes type)
        {
            string profilepath = BaseWindow.generalRLini.profilespath;
            string frontendprofile = BaseWindow.instance.getFrontendProfileName();
            if (FileUtils.isRelativePath(profilepath))
            {
                profilepath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilepath);
            }
            string extension = getFileExtensionForProfileType(type);
            string filepath = profilepath + "\\_Default\\" + type.ToDescription() + "\\_Default." + extension;
            return filepath;
        }

        /// <summary>
        /// Looks for a License INI section in three places in order and uses the first one that has
        /// any keys. It returns "" when the JoyToKey path is empty, its folder does not exist, or
        /// no keys are found.
        /// </summary>
        private string getJoyToKeyLicenseInfo()
        {
            string licenseInfo = "";

            // The configured JoyToKey path may be relative, and is then resolved against the
            // launcher folder like the profiles path.
            string joytokeypath = BaseWindow.generalRLini.joytokeyPath;
            if (joytokeypath != null && joytokeypath.Length > 0)
            {
                if (FileUtils.isRelativePath(joytokeypath))
                    joytokeypath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, joytokeypath);

                // Only the folder containing the configured path is used, both for the existence
                // check and for the third lookup below.
                string parent_directory = System.IO.Path.GetDirectoryName(joytokeypath);
                if (System.IO.Directory.Exists(parent_directory))
                {
                    List<string> list = new List<string>();
                    IniLoader ini = null;
                    string licensepath = "";

                    // Read the registry to see if we can find where the license file is stored
                    string reg_value = RegistryUtil.ReadKeyValue(@"Software\JoyToKey", "IniFilePath", RegistryUtil.CURRENTUSER);
                    if (reg_value != null && reg_value.Trim().Length > 0)
                    {
                        licensepath = reg_value;
                        if (System.IO.File.Exists(licensepath))
                        {
                            ini = new IniLoader(licensepath);
                            list = ini.ListKeys("License");
                        }
                    }

                    // If that didn't work, check if there's a License in the standard location
                    if (list.Count == 0)
                    {
                        // Second try: a fixed shared location on the system drive.
                        licensepath = "C:\\Users\\All Users\\JoyToKey\\JoyToKey.ini";
                        if (System.IO.File.Exists(licensepath))
                        {
                            ini = new IniLoader(licensepath);
                            list = ini.ListKeys("License");
                        }
                    }

                    // Ok, last try, is there a License in the current joytokey.ini file, if yes then grab it from there
                    if(list.Count == 0)
                    {
                        // Last try: JoyToKey.ini in the same folder as the configured JoyToKey
                        // path.
                        licensepath = parent_directory + "\\JoyToKey.ini";
                        if (System.IO.File.Exists(licensepath))
                        {
                            ini = new IniLoader(licensepath);
                            list = ini.ListKeys("License");
                        }
                    }

                    // Writes the section header, then one key=value line per key. Keys A and B
                    // with values 1 and 2 give "[License]\r\nA=1\r\nB=2\r\n" before trimming.
                    if (list.Count > 0)
                    {
                        logger.Debug("JoyToKey profile creation - Reading License info from file " + licensepath);

                        licenseInfo = "[License]\r\n";
                        foreach (string name in list)
                        {
                            // ini is always set here, because list only gains keys after ini is
                            // assigned. A null value concatenates as an empty string, giving "A=".
                            string value = ini.GetIniValue("License", name, null);
                            licenseInfo += name + "=" + value + "\r\n";
                        }
                    }
                    else
                    {
                        logger.Debug("JoyToKey profile creation - No license info was found");
                    }
                }
            }

            // Trim drops the final line break, so a result ends with its last key line, such as
            // "B=2".
            return licenseInfo.Trim();
        }
    }
}
