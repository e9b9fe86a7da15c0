/*
 * Keeps the general launcher settings file in memory as bindable properties. It reads the file
 * once at construction and writes each change straight back. The constructor fills the fixed
 * choice lists and the plugin list, then builds the path to RocketLauncher.ini under the given
 * folder, opens it through one shared IniFile handle and calls readIniValues. readIniValues first
 * writes the embedded default file if none exists. Each settings property setter compares the new
 * value, writes its single INI key and raises PropertyChanged, so the UI and the file stay in step
 * without a separate save step. The three reset methods reparse the embedded defaults and push any
 * differing value through those same setters. Two pieces of derived state, the debug-level warning
 * and the custom joystick name table, are refreshed after every load and by the setters that feed
 * them.
 */
using Microsoft.Win32;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;

namespace RocketLauncher.UI.Ini
{
    public class GeneralRocketLauncherIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Logger named after this class, found by reflection on the declaring type of the running
        /// method.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger
        (MethodBase.GetCurrentMethod().DeclaringType);

        #region Backing Members

        //filename of the ini file
        private IniFile inif;

        /// <summary>
        /// Folder that holds the INI file. The constructor sets it first because setFilename builds
        /// the file path from it.
        /// </summary>
        private string basefolder { get; set; }
        /// <summary>
        /// Full path of the INI file, made of basefolder plus RocketLauncher.ini. readIniValues
        /// checks whether it exists and, if it is missing, creates it from the embedded defaults.
        /// </summary>
        private string filename { get; set; }

        /// <summary>
        /// Maps each custom joystick name to every OEM name paired with it in customjoynames.
        /// updateCustomJoyOEMMappingTable rebuilds it from scratch and getOEMJoystickNames reads
        /// it. It is derived data only and is never written to the INI file.
        /// </summary>
        Dictionary<string, List<String>> custom_joy_oem_mapping = new Dictionary<string, List<String>>();

        #region General Settings

        //ID backing value
        private string _modulespath = "";

        //ID backing value
        private string _exitscriptkey = "";

        //ID backing value
        private string _togglecursorkey = "";

        //ID backing value
        private string _emuidleshutdown = "";

        //ID backing value
        private string _rlmediapath = "";

        //ID backing value
        private string _profilespath = "";

        //ID backing value
        private string _baserompath = "";

        //ID backing value
        private string _defaultfrontendpath = "";

        //ID backing value
        private string _defaultplugin = "";

        //ID backing value
        private bool _errorsounds = false;

        //ID backing value
        private string _launchpassword = "";

        #endregion

        #region Logging

        //ID backing value
        private string _logginglevel = "";

        //ID backing value
        private bool _loggingincludemodule = false;

        //ID backing value
        private bool _loggingincludefileproperties = false;

        //ID backing value
        private bool _loggingshowcommandwindow = false;

        //ID backing value
        private bool _logginglogcommandwindow = false;

        //ID backing value
        private bool _loggingshowdebugconsole = false;

        //ID backing value
        private bool _loggingincludedlllogs = false;

        #endregion
        
        #region Navigation

        //ID backing value
        private string _navigationSelectKey = "";

        //ID backing value
        private string _navigationUpKey = "";

        //ID backing value
        private string _navigationDownKey = "";

        //ID backing value
        private string _navigationLeftKey = "";

        //ID backing value
        private string _navigationRightKey = "";

        //ID backing value
        private string _navigationRight2Key = "";

        //ID backing value
        private string _navigationLeft2Key = "";

        //ID backing value
        private string _navigationUp2Key = "";

        //ID backing value
        private string _navigationDown2Key = "";

        //ID backing value
        private string _navigationSelect2Key = "";

        #endregion

        #region Fade

        //ID backing value
        private string _fadeInterruptKey = "";

        //ID backing value
        private bool _fadeDetectError = false;

        #endregion

        #region Third Party Software

        //ID backing value
        private string _sevenzpath = "";

        //ID backing value
        private string _multigameKey = "";

        //ID backing value
        private string _pauseKey = "";

        //ID backing value
        private string _pauseBackKey = "";

        //ID backing value
        private string _pauseScreenshotKey = "";

        //ID backing value
        private string _pauseZoomInKey = "";

        //ID backing value
        private string _pauseZoomOutKey = "";

        //ID backing value
        private string _pauseHiToTextPath = "";

        //ID backing value
        private string _virtualdrivePath = "";

        //ID backing value
        private bool _virtualdriveAddDrive = false;

        //ID backing value
        private string _virtualdriveDriveLetter = "";

        //ID backing value
        private string _virtualdriveDriveLetterScsi = "";

        //ID backing value
        private string _cpwizardPath = "";

        #endregion

        #region Keymapper

        //ID backing value
        private string _xpadderPath = "";

        //ID backing value
        private string _joytokeyPath = "";

        //ID backing value
        private bool _customjoynamesenabled = false;

        //ID backing value
        private string _customjoynames = "";

        //ID backing value
        private string _keymapperFEProfileName = "";

        //ID backing value
        private string _keymapperFEProfile = "";

        //ID backing value
        private bool _keymapperRLprofileEnabled = false;

        #endregion

        #region VJoy

        //ID backing value
        private string _vjoyPath = "";

        #endregion

        #region Rotate

        //ID backing value
        private string _rotationMethod = "";

        #endregion

        #region BetaBrite

        //ID backing value
        private bool _betabriteEnable = false;

        //ID backing value
        private string _betabritePath = "";

        //ID backing value
        private string _betabriteParams = "";

        #endregion

        #region LEDBlinky

        //ID backing value
        private string _ledblinkyPath = "";

        #endregion

        #region DxWnd

        //ID backing value
        private string _dxwndPath = "";

        #endregion

        #region Broadcast

        //ID backing value
        private string _broadcastWindowTitle = "";

        #endregion

        #region Keyboard Encoder

        //ID backing value
        private string _winipacPath = "";

        #endregion

        #region ultramap

        //ID backing value
        private string _ultramapPath = "";

        #endregion

        //Collection backing value
        private ObservableCollection<ComboBoxItemString> _logging_options;

        //Collection backing value
        private ObservableCollection<ComboBoxItemString> _keymapperFEprofile_options;

        //Collection backing value
        private ObservableCollection<ComboBoxItemString> _rotationMethod_options;

        //Collection backing value
        private ObservableCollection<ComboBoxItemString> _rl_plugins;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: basefolder is assigned before anything else, and setFilename runs
        /// last because it opens the file and reads every value. Once the constructor returns, inif
        /// is set, so the property setters can write to the file.
        /// </summary>
        public GeneralRocketLauncherIni(string basefolder)
        {
            this.basefolder = basefolder;

            // Choices for logginglevel; the numeric string is what the logginglevel setter stores.
            // warnIfLogLevelDebugOrLower parses that string and raises its warning for 4 and
            // above. So Debug, Trace, Trace_DLL and Troubleshooting trigger the warning, while Off
            // through Error clear it.
            logging_options = new ObservableCollection<ComboBoxItemString>();
            logging_options.Add(new ComboBoxItemString("0", "Off"));
            logging_options.Add(new ComboBoxItemString("1", "Info"));
            logging_options.Add(new ComboBoxItemString("2", "Warning"));
            logging_options.Add(new ComboBoxItemString("3", "Error"));
            logging_options.Add(new ComboBoxItemString("4", "Debug"));
            logging_options.Add(new ComboBoxItemString("5", "Trace"));
            logging_options.Add(new ComboBoxItemString("6", "Trace_DLL"));
            // Troubleshooting uses 10, so the values are not contiguous. Nothing maps a list
            // position to a level: the string itself is stored and parsed.
            logging_options.Add(new ComboBoxItemString("10", "Troubleshooting"));

            // Choices for keymapperFEProfile. Each pair uses the same text for value and label, so
            // the INI receives exactly the text shown, including the literal false.
            keymapperFEprofile_options = new ObservableCollection<ComboBoxItemString>();
            keymapperFEprofile_options.Add(new ComboBoxItemString("xpadder", "xpadder"));
            keymapperFEprofile_options.Add(new ComboBoxItemString("joytokey", "joytokey"));
            keymapperFEprofile_options.Add(new ComboBoxItemString("ahk", "ahk"));
            keymapperFEprofile_options.Add(new ComboBoxItemString("false", "false"));

            // Choices for rotationMethod, stored verbatim under Rotate/Rotate_Method. The literal
            // false is offered as the first choice.
            rotationMethod_options = new ObservableCollection<ComboBoxItemString>();
            rotationMethod_options.Add(new ComboBoxItemString("false", "false"));
            rotationMethod_options.Add(new ComboBoxItemString("irotate", "irotate"));
            rotationMethod_options.Add(new ComboBoxItemString("display", "display"));
            rotationMethod_options.Add(new ComboBoxItemString("shortcut", "shortcut"));

            // Plugin choices for defaultplugin. The blank entry is added before any discovered
            // plugin, so an empty Default_Plugin value still has a matching item and the list
            // opens with a no-plugin choice.
            rl_plugins = new ObservableCollection<ComboBoxItemString>();
            // first add in an empty value
            rl_plugins.Add(new ComboBoxItemString("", ""));

            // Appends the plugins found by PluginsListing after the blank entry. This happens once
            // per instance; reloadIni re-reads the file but does not rebuild this list.
            loadRLPlugins();

            // Must come after basefolder is set. It creates inif and fills every backing field, so
            // no setter can run before this point without inif being null.
            setFilename();
        }

        #endregion

        #region Get/Set Properties

        /// <summary>
        /// The option collections have private setters. Only the constructor assigns them, so
        /// outside code can change their contents but cannot replace the collection objects a
        /// binding may hold.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> logging_options
        {
            get { return _logging_options; }
            private set { _logging_options = value; }
        }

        public ObservableCollection<ComboBoxItemString> keymapperFEprofile_options
        {
            get { return _keymapperFEprofile_options; }
            private set { _keymapperFEprofile_options = value; }
        }

        public ObservableCollection<ComboBoxItemString> rotationMethod_options
        {
            get { return _rotationMethod_options; }
            private set { _rotationMethod_options = value; }
        }

        /// <summary>
        /// Holds the blank entry followed by the discovered plugins, in the order PluginsListing
        /// returned them.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> rl_plugins
        {
            get { return _rl_plugins; }
            private set { _rl_plugins = value; }
        }

        #region General Settings

        /// <summary>
        /// modulespath atribute
        /// </summary>
        public string modulespath
        {
            get { return _modulespath; }
            set
            {
                // Every settings setter follows this pattern: skip when the value is unchanged,
                // store the field, write the one INI key, then raise PropertyChanged. Because of
                // the equality check, a re-sent identical value neither rewrites the file nor
                // raises another notification. It also lets the reset methods assign values that
                // already match without any file access.
                if (_modulespath != value)
                {
                    _modulespath = value;
                    // The write goes through inif at once; there is no pending or batched save, so
                    // every accepted edit reaches the file. The key name must match the one read
                    // in readIniValues and restored in resetRLBaseToGlobal.
                    inif.IniWriteValue("Settings", "Modules_Path", modulespath);
                    NotifyPropertyChanged("modulespath");
                }
            }
        }

        /// <summary>
        /// exitscriptkey atribute
        /// </summary>
        public string exitscriptkey
        {
            get { return _exitscriptkey; }
            set
            {
                if (_exitscriptkey != value)
                {
                    _exitscriptkey = value;
                    // Exit_Script_Key sits in the Settings section, but resetControlsToGlobal
                    // restores it together with the other key bindings; resetRLBaseToGlobal does
                    // not touch it.
                    inif.IniWriteValue("Settings", "Exit_Script_Key", exitscriptkey);
                    NotifyPropertyChanged("exitscriptkey");
                }
            }
        }

        /// <summary>
        /// togglecursorkey atribute
        /// </summary>
        public string togglecursorkey
        {
            get { return _togglecursorkey; }
            set
            {
                if (_togglecursorkey != value)
                {
                    _togglecursorkey = value;
                    // Written under Settings/Toggle_Cursor_Key. Like exitscriptkey,
                    // resetControlsToGlobal restores it, by comparing against the same key in the
                    // embedded defaults.
                    inif.IniWriteValue("Settings", "Toggle_Cursor_Key", togglecursorkey);
                    NotifyPropertyChanged("togglecursorkey");
                }
            }
        }

        /// <summary>
        /// emuidleshutdown atribute
        /// </summary>
        public string emuidleshutdown
        {
            get { return _emuidleshutdown; }
            set
            {
                if (_emuidleshutdown != value)
                {
                    _emuidleshutdown = value;
                    // Stored as text with no number check, so whatever string arrives is written
                    // under Emu_Idle_Shutdown as given.
                    inif.IniWriteValue("Settings", "Emu_Idle_Shutdown", emuidleshutdown);
                    NotifyPropertyChanged("emuidleshutdown");
                }
            }
        }

        /// <summary>
        /// rlmediapath atribute
        /// </summary>
        public string rlmediapath
        {
            get { return _rlmediapath; }
            set
            {
                if (_rlmediapath != value)
                {
                    _rlmediapath = value;
                    // The key is RocketLauncher_Media_Path. The same spelling appears in
                    // readIniValues and resetRLBaseToGlobal, and all three must agree or a saved
                    // value will not be read back.
                    inif.IniWriteValue("Settings", "RocketLauncher_Media_Path", rlmediapath);
                    NotifyPropertyChanged("rlmediapath");
                }
            }
        }

        /// <summary>
        /// profilespath atribute
        /// </summary>
        public string profilespath
        {
            get { return _profilespath; }
            set
            {
                if (_profilespath != value)
                {
                    _profilespath = value;
                    // Profiles_Path follows the same write-then-notify order. The path is stored
                    // as typed, with no existence check and no conversion between relative and
                    // absolute.
                    inif.IniWriteValue("Settings", "Profiles_Path", profilespath);
                    NotifyPropertyChanged("profilespath");
                }
            }
        }

        /// <summary>
        /// baserompath atribute
        /// </summary>
        public string baserompath
        {
            get { return _baserompath; }
            set
            {
                if (_baserompath != value)
                {
                    _baserompath = value;
                    // Base_Rom_Path is stored as given. Unlike the tool paths further down, no
                    // matching valid property checks whether it exists.
                    inif.IniWriteValue("Settings", "Base_Rom_Path", baserompath);
                    NotifyPropertyChanged("baserompath");
                }
            }
        }

        /// <summary>
        /// defaultfrontendpath atribute
        /// </summary>
        public string defaultfrontendpath
        {
            get { return _defaultfrontendpath; }
            set
            {
                if (_defaultfrontendpath != value)
                {
                    _defaultfrontendpath = value;
                    // Written under Settings/Default_Front_End_Path. resetRLBaseToGlobal restores
                    // it from the embedded default.
                    inif.IniWriteValue("Settings", "Default_Front_End_Path", defaultfrontendpath);
                    NotifyPropertyChanged("defaultfrontendpath");
                }
            }
        }

        /// <summary>
        /// defaultplugin atribute
        /// </summary>
        public string defaultplugin
        {
            get { return _defaultplugin; }
            set
            {
                // Meant to hold one of the rl_plugins values, but the setter does not check
                // membership, so any string is written under Default_Plugin.
                if (_defaultplugin != value)
                {
                    _defaultplugin = value;
                    inif.IniWriteValue("Settings", "Default_Plugin", defaultplugin);
                    NotifyPropertyChanged("defaultplugin");
                }
            }
        }

        /// <summary>
        /// errorsounds atribute
        /// </summary>
        public bool errorsounds
        {
            get { return _errorsounds; }
            set
            {
                if (_errorsounds != value)
                {
                    _errorsounds = value;
                    // Flags are written as lowercase true or false. readIniValues turns
                    // Error_Sounds off only for the exact text false, so this written form must be
                    // kept.
                    inif.IniWriteValue("Settings", "Error_Sounds", (errorsounds ? "true" : "false"));
                    NotifyPropertyChanged("errorsounds");
                }
            }
        }

        /// <summary>
        /// launchpassword atribute
        /// </summary>
        public string launchpassword
        {
            get { return _launchpassword; }
            set
            {
                if (_launchpassword != value)
                {
                    _launchpassword = value;
                    inif.IniWriteValue("Settings", "Launch_Password", launchpassword);
                    NotifyPropertyChanged("launchpassword");
                }
            }
        }

        #endregion

        #region Logging

        /// <summary>
        /// logginglevel atribute
        /// </summary>
        public string logginglevel
        {
            get { return _logginglevel; }
            set
            {
                if (_logginglevel != value)
                {
                    _logginglevel = value;
                    inif.IniWriteValue("Logging", "Logging_Level", logginglevel);
                    // Runs after the file write and before the notification, so the warning bucket
                    // already matches the new level when listeners react. For example, changing
                    // from 3 to 5 adds the debug warning, and changing back to 3 removes it.
                    warnIfLogLevelDebugOrLower();
                    NotifyPropertyChanged("logginglevel");
                }
            }
        }

        /// <summary>
        /// loggingincludemodule atribute
        /// </summary>
        public bool loggingincludemodule
        {
            get { return _loggingincludemodule; }
            set
            {
                if (_loggingincludemodule != value)
                {
                    _loggingincludemodule = value;
                    // Lowercase true/false is required here. readIniValues treats any stored text
                    // other than exactly true as false for this flag and for every other Logging
                    // flag.
                    inif.IniWriteValue("Logging", "Logging_Include_Module", (loggingincludemodule ? "true" : "false"));
                    NotifyPropertyChanged("loggingincludemodule");
                }
            }
        }

        /// <summary>
        /// loggingincludefileproperties atribute
        /// </summary>
        public bool loggingincludefileproperties
        {
            get { return _loggingincludefileproperties; }
            set
            {
                if (_loggingincludefileproperties != value)
                {
                    _loggingincludefileproperties = value;
                    // Same boolean-to-text form under Logging_Include_File_Properties.
                    // resetRLBaseToGlobal compares this same text against the embedded default.
                    inif.IniWriteValue("Logging", "Logging_Include_File_Properties", (loggingincludefileproperties ? "true" : "false"));
                    NotifyPropertyChanged("loggingincludefileproperties");
                }
            }
        }

        /// <summary>
        /// loggingshowcommandwindow atribute
        /// </summary>
        public bool loggingshowcommandwindow
        {
            get { return _loggingshowcommandwindow; }
            set
            {
                if (_loggingshowcommandwindow != value)
                {
                    _loggingshowcommandwindow = value;
                    // Written under Logging_Show_Command_Window. A stored True with a capital
                    // letter would later read back as false, which is why only the lowercase form
                    // is written.
                    inif.IniWriteValue("Logging", "Logging_Show_Command_Window", (loggingshowcommandwindow ? "true" : "false"));
                    NotifyPropertyChanged("loggingshowcommandwindow");
                }
            }
        }

        /// <summary>
        /// logginglogcommandwindow atribute
        /// </summary>
        public bool logginglogcommandwindow
        {
            get { return _logginglogcommandwindow; }
            set
            {
                if (_logginglogcommandwindow != value)
                {
                    _logginglogcommandwindow = value;
                    // Logging_Log_Command_Window is a separate key from the show flag above; each
                    // property writes only its own key.
                    inif.IniWriteValue("Logging", "Logging_Log_Command_Window", (logginglogcommandwindow ? "true" : "false"));
                    NotifyPropertyChanged("logginglogcommandwindow");
                }
            }
        }
        
        /// <summary>
        /// loggingshowdebugconsole atribute
        /// </summary>
        public bool loggingshowdebugconsole
        {
            get { return _loggingshowdebugconsole; }
            set
            {
                if (_loggingshowdebugconsole != value)
                {
                    _loggingshowdebugconsole = value;
                    // Written under Logging_Show_Debug_Console. On a fresh file, the value comes
                    // from the embedded resource written by readIniValues.
                    inif.IniWriteValue("Logging", "Logging_Show_Debug_Console", (loggingshowdebugconsole ? "true" : "false"));
                    NotifyPropertyChanged("loggingshowdebugconsole");
                }
            }
        }

        /// <summary>
        /// loggingincludedlllogs atribute
        /// </summary>
        public bool loggingincludedlllogs
        {
            get { return _loggingincludedlllogs; }
            set
            {
                if (_loggingincludedlllogs != value)
                {
                    _loggingincludedlllogs = value;
                    // Last of the logging flags. resetRLBaseToGlobal restores all six flags, plus
                    // the level, from the same section of the embedded defaults.
                    inif.IniWriteValue("Logging", "Logging_Include_DLL_Logs", (loggingincludedlllogs ? "true" : "false"));
                    NotifyPropertyChanged("loggingincludedlllogs");
                }
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// navigationSelectKey atribute
        /// </summary>
        public string navigationSelectKey
        {
            get { return _navigationSelectKey; }
            set
            {
                if (_navigationSelectKey != value)
                {
                    _navigationSelectKey = value;
                    // Navigation keys are stored as raw text without parsing. The same key names
                    // are read in readIniValues and restored by resetControlsToGlobal.
                    inif.IniWriteValue("Navigation", "Navigation_Select_Key", navigationSelectKey);
                    NotifyPropertyChanged("navigationSelectKey");
                }
            }
        }

        /// <summary>
        /// navigationUpKey atribute
        /// </summary>
        public string navigationUpKey
        {
            get { return _navigationUpKey; }
            set
            {
                if (_navigationUpKey != value)
                {
                    _navigationUpKey = value;
                    // Player-one keys have no P2 infix in their INI names. That infix is the only
                    // thing that tells them apart from the player-two entries.
                    inif.IniWriteValue("Navigation", "Navigation_Up_Key", navigationUpKey);
                    NotifyPropertyChanged("navigationUpKey");
                }
            }
        }

        /// <summary>
        /// navigationDownKey atribute
        /// </summary>
        public string navigationDownKey
        {
            get { return _navigationDownKey; }
            set
            {
                if (_navigationDownKey != value)
                {
                    _navigationDownKey = value;
                    inif.IniWriteValue("Navigation", "Navigation_Down_Key", navigationDownKey);
                    NotifyPropertyChanged("navigationDownKey");
                }
            }
        }


        /// <summary>
        /// navigationLeftKey atribute
        /// </summary>
        public string navigationLeftKey
        {
            get { return _navigationLeftKey; }
            set
            {
                if (_navigationLeftKey != value)
                {
                    _navigationLeftKey = value;
                    inif.IniWriteValue("Navigation", "Navigation_Left_Key", navigationLeftKey);
                    NotifyPropertyChanged("navigationLeftKey");
                }
            }
        }

        /// <summary>
        /// navigationRightKey atribute
        /// </summary>
        public string navigationRightKey
        {
            get { return _navigationRightKey; }
            set
            {
                if (_navigationRightKey != value)
                {
                    _navigationRightKey = value;
                    inif.IniWriteValue("Navigation", "Navigation_Right_Key", navigationRightKey);
                    NotifyPropertyChanged("navigationRightKey");
                }
            }
        }

        /// <summary>
        /// navigationRight2Key atribute
        /// </summary>
        public string navigationRight2Key
        {
            get { return _navigationRight2Key; }
            set
            {
                if (_navigationRight2Key != value)
                {
                    _navigationRight2Key = value;
                    // Player-two keys use a P2 infix in the INI key name, here
                    // Navigation_P2_Right_Key, while the property uses a 2 suffix. Both spellings
                    // must be kept in step across the setter, readIniValues and
                    // resetControlsToGlobal.
                    inif.IniWriteValue("Navigation", "Navigation_P2_Right_Key", navigationRight2Key);
                    NotifyPropertyChanged("navigationRight2Key");
                }
            }
        }

        /// <summary>
        /// navigationLeft2Key atribute
        /// </summary>
        public string navigationLeft2Key
        {
            get { return _navigationLeft2Key; }
            set
            {
                if (_navigationLeft2Key != value)
                {
                    _navigationLeft2Key = value;
                    inif.IniWriteValue("Navigation", "Navigation_P2_Left_Key", navigationLeft2Key);
                    NotifyPropertyChanged("navigationLeft2Key");
                }
            }
        }

        /// <summary>
        /// navigationUp2Key atribute
        /// </summary>
        public string navigationUp2Key
        {
            get { return _navigationUp2Key; }
            set
            {
                if (_navigationUp2Key != value)
                {
                    _navigationUp2Key = value;
                    // Written under Navigation_P2_Up_Key. resetControlsToGlobal compares this
                    // property against that same default key.
                    inif.IniWriteValue("Navigation", "Navigation_P2_Up_Key", navigationUp2Key);
                    NotifyPropertyChanged("navigationUp2Key");
                }
            }
        }

        /// <summary>
        /// navigationDown2Key atribute
        /// </summary>
        public string navigationDown2Key
        {
            get { return _navigationDown2Key; }
            set
            {
                if (_navigationDown2Key != value)
                {
                    _navigationDown2Key = value;
                    inif.IniWriteValue("Navigation", "Navigation_P2_Down_Key", navigationDown2Key);
                    NotifyPropertyChanged("navigationDown2Key");
                }
            }
        }

        /// <summary>
        /// navigationSelect2Key atribute
        /// </summary>
        public string navigationSelect2Key
        {
            get { return _navigationSelect2Key; }
            set
            {
                if (_navigationSelect2Key != value)
                {
                    _navigationSelect2Key = value;
                    inif.IniWriteValue("Navigation", "Navigation_P2_Select_Key", navigationSelect2Key);
                    NotifyPropertyChanged("navigationSelect2Key");
                }
            }
        }

        #endregion

        #region Fade

        /// <summary>
        /// fadeInterruptKey atribute
        /// </summary>
        public string fadeInterruptKey
        {
            get { return _fadeInterruptKey; }
            set
            {
                if (_fadeInterruptKey != value)
                {
                    _fadeInterruptKey = value;
                    // Fade_Interrupt_Key is a key binding, so resetControlsToGlobal restores it,
                    // while the Fade_Detect_Error flag beside it is restored by
                    // resetRLBaseToGlobal.
                    inif.IniWriteValue("Fade", "Fade_Interrupt_Key", fadeInterruptKey);
                    NotifyPropertyChanged("fadeInterruptKey");
                }
            }
        }

        /// <summary>
        /// fadeDetectError atribute
        /// </summary>
        public bool fadeDetectError
        {
            get { return _fadeDetectError; }
            set
            {
                if (_fadeDetectError != value)
                {
                    _fadeDetectError = value;
                    // Fade_Detect_Error is read back as true only for the exact text true, so the
                    // lowercase form matters here as well.
                    inif.IniWriteValue("Fade", "Fade_Detect_Error", (fadeDetectError ? "true" : "false"));
                    NotifyPropertyChanged("fadeDetectError");
                }
            }
        }

        #endregion

        #region Third Party Software

        /// <summary>
        /// sevenz path atribute
        /// </summary>
        public string sevenzpath
        {
            get { return _sevenzpath; }
            set
            {
                if (_sevenzpath != value)
                {
                    _sevenzpath = value;
                    // Both the section and the key start with 7z. Section names are passed to
                    // IniFile exactly as written, including Virtual Drive and Keyboard Encoder
                    // with their spaces.
                    inif.IniWriteValue("7z", "7z_Path", sevenzpath);
                    NotifyPropertyChanged("sevenzpath");
                }
            }
        }

        /// <summary>
        /// multigameKey atribute
        /// </summary>
        public string multigameKey
        {
            get { return _multigameKey; }
            set
            {
                if (_multigameKey != value)
                {
                    _multigameKey = value;
                    // The MultiGame key is treated as a control binding and is reset by
                    // resetControlsToGlobal.
                    inif.IniWriteValue("MultiGame", "MultiGame_Key", multigameKey);
                    NotifyPropertyChanged("multigameKey");
                }
            }
        }

        /// <summary>
        /// pauseKey atribute
        /// </summary>
        public string pauseKey
        {
            get { return _pauseKey; }
            set
            {
                if (_pauseKey != value)
                {
                    _pauseKey = value;
                    // Pause keys share the Pause section with the HiToText path. Only the five key
                    // bindings are reset with the controls.
                    inif.IniWriteValue("Pause", "Pause_Key", pauseKey);
                    NotifyPropertyChanged("pauseKey");
                }
            }
        }

        /// <summary>
        /// pauseBackKey atribute
        /// </summary>
        public string pauseBackKey
        {
            get { return _pauseBackKey; }
            set
            {
                if (_pauseBackKey != value)
                {
                    _pauseBackKey = value;
                    // The key is Pause_Back_to_Menu_Bar_Key; its spelling must match readIniValues
                    // and resetControlsToGlobal exactly.
                    inif.IniWriteValue("Pause", "Pause_Back_to_Menu_Bar_Key", pauseBackKey);
                    NotifyPropertyChanged("pauseBackKey");
                }
            }
        }

        /// <summary>
        /// pauseScreenshotKey atribute
        /// </summary>
        public string pauseScreenshotKey
        {
            get { return _pauseScreenshotKey; }
            set
            {
                if (_pauseScreenshotKey != value)
                {
                    _pauseScreenshotKey = value;
                    inif.IniWriteValue("Pause", "Pause_Screenshot_Key", pauseScreenshotKey);
                    NotifyPropertyChanged("pauseScreenshotKey");
                }
            }
        }

        /// <summary>
        /// pauseZoomInKey atribute
        /// </summary>
        public string pauseZoomInKey
        {
            get { return _pauseZoomInKey; }
            set
            {
                if (_pauseZoomInKey != value)
                {
                    _pauseZoomInKey = value;
                    inif.IniWriteValue("Pause", "Pause_Zoom_In_Key", pauseZoomInKey);
                    NotifyPropertyChanged("pauseZoomInKey");
                }
            }
        }

        /// <summary>
        /// pauseZoomOutKey atribute
        /// </summary>
        public string pauseZoomOutKey
        {
            get { return _pauseZoomOutKey; }
            set
            {
                if (_pauseZoomOutKey != value)
                {
                    _pauseZoomOutKey = value;
                    inif.IniWriteValue("Pause", "Pause_Zoom_Out_Key", pauseZoomOutKey);
                    NotifyPropertyChanged("pauseZoomOutKey");
                }
            }
        }


        /// <summary>
        /// pauseHiToTextPath atribute
        /// </summary>
        public string pauseHiToTextPath
        {
            get { return _pauseHiToTextPath; }
            set
            {
                if (_pauseHiToTextPath != value)
                {
                    _pauseHiToTextPath = value;
                    // Unlike the other Pause entries, this is a path. It is restored by
                    // resetThirdPartyToGlobal rather than resetControlsToGlobal.
                    inif.IniWriteValue("Pause", "Pause_HiToText_Path", pauseHiToTextPath);
                    NotifyPropertyChanged("pauseHiToTextPath");
                }
            }
        }

        /// <summary>
        /// virtualdrivePath atribute
        /// </summary>
        public string virtualdrivePath
        {
            get { return _virtualdrivePath; }
            set
            {
                if (_virtualdrivePath != value)
                {
                    _virtualdrivePath = value;
                    inif.IniWriteValue("Virtual Drive", "Virtual_Drive_Path", virtualdrivePath);
                    NotifyPropertyChanged("virtualdrivePath");
                }
            }
        }

        /// <summary>
        /// virtualdriveAddDrive atribute
        /// </summary>
        public bool virtualdriveAddDrive
        {
            get { return _virtualdriveAddDrive; }
            set
            {
                if (_virtualdriveAddDrive != value)
                {
                    _virtualdriveAddDrive = value;
                    // Stored as lowercase text like every flag. Any value other than exactly true
                    // reads back as false.
                    inif.IniWriteValue("Virtual Drive", "Virtual_Drive_Add_Drive", (virtualdriveAddDrive ? "true" : "false"));
                    NotifyPropertyChanged("virtualdriveAddDrive");
                }
            }
        }

        /// <summary>
        /// virtualdriveDriveLetter atribute
        /// </summary>
        public string virtualdriveDriveLetter
        {
            get { return _virtualdriveDriveLetter; }
            set
            {
                if (_virtualdriveDriveLetter != value)
                {
                    _virtualdriveDriveLetter = value;
                    // The two drive-letter values are separate keys in the same Virtual Drive
                    // section; each is written and reset independently.
                    inif.IniWriteValue("Virtual Drive", "Virtual_Drive_Drive_Letter", virtualdriveDriveLetter);
                    NotifyPropertyChanged("virtualdriveDriveLetter");
                }
            }
        }

        /// <summary>
        /// virtualdriveDriveLetterScsi atribute
        /// </summary>
        public string virtualdriveDriveLetterScsi
        {
            get { return _virtualdriveDriveLetterScsi; }
            set
            {
                if (_virtualdriveDriveLetterScsi != value)
                {
                    _virtualdriveDriveLetterScsi = value;
                    inif.IniWriteValue("Virtual Drive", "Virtual_Drive_Drive_Letter_Scsi", virtualdriveDriveLetterScsi);
                    NotifyPropertyChanged("virtualdriveDriveLetterScsi");
                }
            }
        }

        // <summary>
        /// cpwizard path atribute
        /// </summary>
        public string cpwizardPath
        {
            get { return _cpwizardPath; }
            set
            {
                if (_cpwizardPath != value)
                {
                    _cpwizardPath = value;
                    // Written under CPWizard/CPWizard_Path. No valid property is tied to it, so
                    // only its own name is announced.
                    inif.IniWriteValue("CPWizard", "CPWizard_Path", cpwizardPath);
                    NotifyPropertyChanged("cpwizardPath");
                }
            }
        }

        #endregion

        #region Keymapper

        /// <summary>
        /// xpadderPath atribute
        /// </summary>
        public string xpadderPath
        {
            get { return _xpadderPath; }
            set
            {
                if (_xpadderPath != value)
                {
                    _xpadderPath = value;
                    inif.IniWriteValue("Keymapper", "Xpadder_Path", xpadderPath);
                    NotifyPropertyChanged("xpadderPath");
                    // xpaddervalid has no setter and is computed from this path, so its
                    // notification is raised here by hand. Without it, a bound indicator would
                    // keep its old result after the path changes.
                    NotifyPropertyChanged("xpaddervalid");
                }
            }
        }

        /// <summary>
        /// joytokeyPath atribute
        /// </summary>
        public string joytokeyPath
        {
            get { return _joytokeyPath; }
            set
            {
                if (_joytokeyPath != value)
                {
                    _joytokeyPath = value;
                    inif.IniWriteValue("Keymapper", "JoyToKey_Path", joytokeyPath);
                    NotifyPropertyChanged("joytokeyPath");
                    // Same pairing for joytokeyvalid: the path notification is followed by the
                    // derived flag's notification so both refresh together.
                    NotifyPropertyChanged("joytokeyvalid");
                }
            }
        }

        /// <summary>
        /// customjoynamesenabled atribute
        /// </summary>
        public bool customjoynamesenabled
        {
            get { return _customjoynamesenabled; }
            set
            {
                if (_customjoynamesenabled != value)
                {
                    _customjoynamesenabled = value;
                    // The enabled flag and the names string are stored under separate Keymapper
                    // keys; changing the flag does not rebuild the joystick table.
                    inif.IniWriteValue("Keymapper", "Custom_Joy_Names_Enabled", (customjoynamesenabled ? "true" : "false"));
                    NotifyPropertyChanged("customjoynamesenabled");
                }
            }
        }

        /// <summary>
        /// customjoynames atribute
        /// </summary>
        public string customjoynames
        {
            get { return _customjoynames; }
            set
            {
                if (_customjoynames != value)
                {
                    _customjoynames = value;
                    inif.IniWriteValue("Keymapper", "Custom_Joy_Names", customjoynames);
                    // Rebuilds the custom-to-OEM table before notifying, so a listener that calls
                    // getOEMJoystickNames in response already sees the new pairs.
                    updateCustomJoyOEMMappingTable();
                    NotifyPropertyChanged("customjoynames");
                }
            }
        }

        /// <summary>
        /// keymapperFEProfileName atribute
        /// </summary>
        public string keymapperFEProfileName
        {
            get { return _keymapperFEProfileName; }
            set
            {
                if (_keymapperFEProfileName != value)
                {
                    _keymapperFEProfileName = value;
                    // readIniValues also writes this key directly when it creates a fresh file.
                    // resetThirdPartyToGlobal prefers the current database plugin's name over the
                    // embedded default.
                    inif.IniWriteValue("Keymapper", "Keymapper_FrontEnd_Profile_Name", keymapperFEProfileName);
                    NotifyPropertyChanged("keymapperFEProfileName");
                }
            }
        }


        /// <summary>
        /// keymapperFEProfile atribute
        /// </summary>
        public string keymapperFEProfile
        {
            get { return _keymapperFEProfile; }
            set
            {
                if (_keymapperFEProfile != value)
                {
                    _keymapperFEProfile = value;
                    // Expected to be one of the keymapperFEprofile_options values, such as xpadder
                    // or false. The setter does not check this.
                    inif.IniWriteValue("Keymapper", "Keymapper_FrontEnd_Profile", keymapperFEProfile);
                    NotifyPropertyChanged("keymapperFEProfile");
                }
            }
        }

        /// <summary>
        /// keymapperRLprofileEnabled atribute
        /// </summary>
        public bool keymapperRLprofileEnabled
        {
            get { return _keymapperRLprofileEnabled; }
            set
            {
                if (_keymapperRLprofileEnabled != value)
                {
                    _keymapperRLprofileEnabled = value;
                    // The key is Keymapper_RocketLauncher_Profile_Enabled, stored as lowercase
                    // true or false.
                    inif.IniWriteValue("Keymapper", "Keymapper_RocketLauncher_Profile_Enabled", (keymapperRLprofileEnabled ? "true" : "false"));
                    NotifyPropertyChanged("keymapperRLprofileEnabled");
                }
            }
        }

        #endregion

        #region VJoy

        /// <summary>
        /// vjoyPath atribute
        /// </summary>
        public string vjoyPath
        {
            get { return _vjoyPath; }
            set
            {
                if (_vjoyPath != value)
                {
                    _vjoyPath = value;
                    inif.IniWriteValue("VJoy", "VJoy_Path", vjoyPath);
                    NotifyPropertyChanged("vjoyPath");
                    // Raises vjoyvalid alongside the path, as the other tool paths with a matching
                    // valid property do.
                    NotifyPropertyChanged("vjoyvalid");
                }
            }
        }

        #endregion

        #region Rotate

        /// <summary>
        /// rotationMethod atribute
        /// </summary>
        public string rotationMethod
        {
            get { return _rotationMethod; }
            set
            {
                if (_rotationMethod != value)
                {
                    _rotationMethod = value;
                    // Expected to be one of the rotationMethod_options values, but any string is
                    // written under Rotate/Rotate_Method.
                    inif.IniWriteValue("Rotate", "Rotate_Method", rotationMethod);
                    NotifyPropertyChanged("rotationMethod");
                }
            }
        }

        #endregion

        #region BetaBrite

        /// <summary>
        /// betabriteEnable atribute
        /// </summary>
        public bool betabriteEnable
        {
            get { return _betabriteEnable; }
            set
            {
                if (_betabriteEnable != value)
                {
                    _betabriteEnable = value;
                    // BetaBrite has three independent keys: the enable flag, the path and the
                    // parameters. Each setter writes only its own.
                    inif.IniWriteValue("BetaBrite", "BetaBrite_Enable", (betabriteEnable ? "true" : "false"));
                    NotifyPropertyChanged("betabriteEnable");
                }
            }
        }

        /// <summary>
        /// betabritePath atribute
        /// </summary>
        public string betabritePath
        {
            get { return _betabritePath; }
            set
            {
                if (_betabritePath != value)
                {
                    _betabritePath = value;
                    inif.IniWriteValue("BetaBrite", "BetaBrite_Path", betabritePath);
                    NotifyPropertyChanged("betabritePath");
                }
            }
        }

        /// <summary>
        /// betabriteParams atribute
        /// </summary>
        public string betabriteParams
        {
            get { return _betabriteParams; }
            set
            {
                if (_betabriteParams != value)
                {
                    _betabriteParams = value;
                    // Parameters are stored as one raw string and not split here.
                    inif.IniWriteValue("BetaBrite", "BetaBrite_Params", betabriteParams);
                    NotifyPropertyChanged("betabriteParams");
                }
            }
        }

        #endregion

        #region LEDBlinky

        /// <summary>
        /// LEDBlinkyPath atribute
        /// </summary>
        public string ledblinkyPath
        {
            get { return _ledblinkyPath; }
            set
            {
                if (_ledblinkyPath != value)
                {
                    _ledblinkyPath = value;
                    // LEDBlinky_Path has no matching valid property, so only its own notification
                    // is raised.
                    inif.IniWriteValue("LEDBlinky", "LEDBlinky_Path", ledblinkyPath);
                    NotifyPropertyChanged("ledblinkyPath");
                }
            }
        }

        #endregion

        #region DxWnd

        /// <summary>
        /// DxWndPath atribute
        /// </summary>
        public string dxwndPath
        {
            get { return _dxwndPath; }
            set
            {
                if (_dxwndPath != value)
                {
                    _dxwndPath = value;
                    // Written under DxWnd/DxWnd_Path. It has no valid property either.
                    inif.IniWriteValue("DxWnd", "DxWnd_Path", dxwndPath);
                    NotifyPropertyChanged("dxwndPath");
                }
            }
        }

        #endregion

        #region Broadcast

        /// <summary>
        /// Broadcast Window Title  atribute
        /// </summary>
        public string broadcastWindowTitle
        {
            get { return _broadcastWindowTitle; }
            set
            {
                if (_broadcastWindowTitle != value)
                {
                    _broadcastWindowTitle = value;
                    // Broadcast_Window_Title is plain text, not a path, so there is nothing to
                    // check on disk.
                    inif.IniWriteValue("Broadcast", "Broadcast_Window_Title", broadcastWindowTitle);
                    NotifyPropertyChanged("broadcastWindowTitle");
                }
            }
        }

        #endregion

        #region Keyboard Encoder

        /// <summary>
        /// winipacpath atribute
        /// </summary>
        public string winipacPath
        {
            get { return _winipacPath; }
            set
            {
                if (_winipacPath != value)
                {
                    _winipacPath = value;
                    inif.IniWriteValue("Keyboard Encoder", "WinIPAC_Path", winipacPath);
                    NotifyPropertyChanged("winipacPath");
                    // Raises winipacvalid so the file check is re-evaluated for the new path.
                    NotifyPropertyChanged("winipacvalid");
                }
            }
        }

        #endregion

        #region ultramap

        /// <summary>
        /// ultramapPath atribute
        /// </summary>
        public string ultramapPath
        {
            get { return _ultramapPath; }
            set
            {
                if (_ultramapPath != value)
                {
                    _ultramapPath = value;
                    // The property group is called ultramap, but the value is written under the
                    // Ultimarc section. readIniValues and resetThirdPartyToGlobal use that same
                    // section name.
                    inif.IniWriteValue("Ultimarc", "UltraMap_Path", ultramapPath);
                    NotifyPropertyChanged("ultramapPath");
                    NotifyPropertyChanged("ultramapvalid");
                }
            }
        }

        #endregion

        /// <summary>
        /// joytokeyvalid.  This is just a pass thru for the UI to poll
        /// </summary>
        public bool joytokeyvalid
        {
            get
            {
                // Returns false for a null or empty path without touching the disk. A relative
                // path is first passed to FileUtils.getFullPathFromRelative along with
                // BaseWindow.RLUIini.rlfolder, so that static object must be set whenever this
                // getter is read.
                string p = joytokeyPath;
                if ((p != null) && (p.Length > 0))
                {
                    if (FileUtils.isRelativePath(p))
                        p = FileUtils.getFullPathFromRelative(
                            BaseWindow.RLUIini.rlfolder, p);
                    // File.Exists returns false instead of throwing for a missing file, an
                    // inaccessible location or a malformed path. This getter therefore reports all
                    // of those as not valid.
                    return File.Exists(p);
                }
                return false;
            }
        }

        /// <summary>
        /// xpaddervalid.  This is just a pass thru for the UI to poll
        /// </summary>
        public bool xpaddervalid
        {
            get
            {
                // Same check as joytokeyvalid, applied to xpadderPath. It is recomputed on every
                // read, so a file added or removed later shows up the next time the UI reads it.
                string p = xpadderPath;
                if ((p != null) && (p.Length > 0))
                {
                    if (FileUtils.isRelativePath(p))
                        p = FileUtils.getFullPathFromRelative(
                            BaseWindow.RLUIini.rlfolder, p);
                    return File.Exists(p);
                }
                return false;
            }
        }

        /// <summary>
        /// vjoyvalid.  This is just a pass thru for the UI to poll
        /// </summary>
        public bool vjoyvalid
        {
            get
            {
                // Same null, empty and relative-path handling, here for vjoyPath. The vjoyPath
                // setter raises this property's notification.
                string p = vjoyPath;
                if ((p != null) && (p.Length > 0))
                {
                    if (FileUtils.isRelativePath(p))
                        p = FileUtils.getFullPathFromRelative(
                            BaseWindow.RLUIini.rlfolder, p);
                    return File.Exists(p);
                }
                return false;
            }
        }

        /// <summary>
        /// winipacvalid.  This is just a pass thru for the UI to poll
        /// </summary>
        public bool winipacvalid
        {
            get
            {
                // Same file check for winipacPath. A relative path depends on rlfolder in the same
                // way.
                string p = winipacPath;
                if ((p != null) && (p.Length > 0))
                {
                    if (FileUtils.isRelativePath(p))
                        p = FileUtils.getFullPathFromRelative(
                            BaseWindow.RLUIini.rlfolder, p);
                    return File.Exists(p);
                }
                return false;
            }
        }
        
        /// <summary>
        /// ultramapvalid.  This is just a pass thru for the UI to poll
        /// </summary>
        public bool ultramapvalid
        {
            get
            {
                // Same file check for ultramapPath. The ultramapPath setter raises this property's
                // notification.
                string p = ultramapPath;
                if ((p != null) && (p.Length > 0))
                {
                    if (FileUtils.isRelativePath(p))
                        p = FileUtils.getFullPathFromRelative(
                            BaseWindow.RLUIini.rlfolder, p);
                    return File.Exists(p);
                }
                return false;
            }
        }

        #endregion

        #region Functions

        #region Event Handler

        /// <summary>
        /// event handler
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// listen for event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit add and remove over a private delegate. NotifyPropertyChanged invokes that
            // delegate directly rather than going through the event.
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// notify of event
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // The delegate is null while nobody is subscribed. The check avoids a
            // NullReferenceException, since readIniValues raises many notifications during
            // construction, possibly before any binding has attached.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Sets the file name.
        /// </summary>
        private void setFilename()
        {
            // The file name is fixed; only the folder varies from one instance to another.
            filename = basefolder + "\\RocketLauncher.ini";

            // A splash message is added only while the main window exists and reports that it is
            // starting. Instances created after start-up skip it.
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename);

            //create a new INI file
            inif = new IniFile(filename);

            // Reads immediately after inif is created, so the properties hold file values before
            // the constructor returns.
            readIniValues();
        }

        private void loadRLPlugins()
        {
            // Items from PluginsListing are appended after the blank entry without any duplicate
            // check.
            List<ComboBoxItemString> plugins = PluginsListing.loadRLPlugins();
            foreach (ComboBoxItemString plugin in plugins)
            {
                rl_plugins.Add(plugin);
            }
        }

        public void reloadIni()
        {
            // Re-reads the same file and replaces every in-memory value, raising a notification
            // for each. Setters have already written every edit, so no edits are lost. The
            // rl_plugins list is left as it is.
            readIniValues();
        }

        /// <summary>
        /// Reads the ini values.
        /// </summary>
        private void readIniValues()
        {
            //determine if there even is a config file
            bool mOverrideIniExists = System.IO.File.Exists(filename);

            // Missing-file case: the folder is created (CreateDirectory does nothing if it already
            // exists), the embedded General_RocketLauncher text is written out, and existence is
            // checked again.
            if (!mOverrideIniExists)
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(filename));

                // Write resource to file
                string data = Properties.Resources.General_RocketLauncher;
                FileUtils.WriteStringToFile(data, filename);

                // If the write produced no file, mOverrideIniExists stays false. Every string
                // below then becomes empty and every flag false, except errorsounds, which becomes
                // true.
                mOverrideIniExists = System.IO.File.Exists(filename);

                // Try to put in the correct DB plugin version, else just leave it
                if (mOverrideIniExists)
                {
                    // Set the keymapper front end profile name to the current DB plugin
                    String dbPlugin = DatabasePluginManager.getCurrentDatabasePlugin().getRocketLauncherPluginName();
                    // Only a freshly created file gets the database plugin's name as
                    // Keymapper_FrontEnd_Profile_Name; an existing file keeps whatever it holds.
                    // The write happens before the reads below, so _keymapperFEProfileName picks
                    // it up.
                    if (dbPlugin != null)
                    {
                        inif.IniWriteValue("Keymapper", "Keymapper_FrontEnd_Profile_Name", dbPlugin);
                    }
                }
            }

            #region General Settings

            //check to see if there is a override setting
            _modulespath = mOverrideIniExists ? inif.IniReadValue("Settings", "Modules_Path") : "";
            // Values go straight into the backing fields, not through the setters. Nothing is
            // written back to the file while loading, and the matching notifications are raised by
            // hand afterwards.
            _exitscriptkey = mOverrideIniExists ? inif.IniReadValue("Settings", "Exit_Script_Key") : "";
            _togglecursorkey = mOverrideIniExists ? inif.IniReadValue("Settings", "Toggle_Cursor_Key") : "";
            _emuidleshutdown = mOverrideIniExists ? inif.IniReadValue("Settings", "Emu_Idle_Shutdown") : "";
            _rlmediapath = mOverrideIniExists ? inif.IniReadValue("Settings", "RocketLauncher_Media_Path") : "";
            _profilespath = mOverrideIniExists ? inif.IniReadValue("Settings", "Profiles_Path") : "";
            _baserompath = mOverrideIniExists ? inif.IniReadValue("Settings", "Base_Rom_Path") : "";
            _defaultfrontendpath = mOverrideIniExists ? inif.IniReadValue("Settings", "Default_Front_End_Path") : "";
            _defaultplugin = mOverrideIniExists ? inif.IniReadValue("Settings", "Default_Plugin") : "";
            // Error_Sounds is the one flag that defaults to on. Only the exact text false turns it
            // off, so an empty value, False or any other text gives true. It is also true when no
            // file exists.
            _errorsounds = (mOverrideIniExists ? inif.IniReadValue("Settings", "Error_Sounds") == "false" ? false : true : true);
            _launchpassword = mOverrideIniExists ? inif.IniReadValue("Settings", "Launch_Password") : "";

            // These notifications come after the reads because the fields were set directly.
            // Without them, bound controls would keep showing old values after reloadIni.
            NotifyPropertyChanged("modulespath");
            NotifyPropertyChanged("exitscriptkey");
            NotifyPropertyChanged("togglecursorkey");
            NotifyPropertyChanged("emuidleshutdown");
            NotifyPropertyChanged("rlmediapath");
            NotifyPropertyChanged("profilespath");
            NotifyPropertyChanged("baserompath");
            NotifyPropertyChanged("defaultfrontendpath");
            NotifyPropertyChanged("defaultplugin");
            NotifyPropertyChanged("errorsounds");
            NotifyPropertyChanged("launchpassword");

            #endregion

            #region Logging

            //check to see if there is a override setting
            _logginglevel = mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Level") : "";
            // Logging flags are on only for the exact lowercase text true. Values such as True, 1
            // or yes all read as false.
            _loggingincludemodule = (mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Include_Module") == "true" : false);
            _loggingincludefileproperties = (mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Include_File_Properties") == "true" : false);
            _loggingshowcommandwindow = (mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Show_Command_Window") == "true" : false);
            _logginglogcommandwindow = (mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Log_Command_Window") == "true" : false);
            _loggingshowdebugconsole = (mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Show_Debug_Console") == "true" : false);
            _loggingincludedlllogs = (mOverrideIniExists ? inif.IniReadValue("Logging", "Logging_Include_DLL_Logs") == "true" : false);

            NotifyPropertyChanged("logginglevel");
            NotifyPropertyChanged("loggingincludemodule");
            NotifyPropertyChanged("loggingincludefileproperties");
            NotifyPropertyChanged("loggingshowcommandwindow");
            NotifyPropertyChanged("logginglogcommandwindow");
            NotifyPropertyChanged("loggingshowdebugconsole");
            NotifyPropertyChanged("loggingincludedlllogs");

            #endregion

            #region Navigation

            //check to see if there is a override setting
            _navigationSelectKey = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_Select_Key") : "";
            _navigationUpKey = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_Up_Key") : "";
            _navigationDownKey = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_Down_Key") : "";
            _navigationLeftKey = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_Left_Key") : "";
            _navigationRightKey = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_Right_Key") : "";
            // Player-two fields are read from the P2 key names that their setters write.
            _navigationSelect2Key = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_P2_Select_Key") : "";
            _navigationUp2Key = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_P2_Up_Key") : "";
            _navigationDown2Key = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_P2_Down_Key") : "";
            _navigationLeft2Key = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_P2_Left_Key") : "";
            _navigationRight2Key = mOverrideIniExists ? inif.IniReadValue("Navigation", "Navigation_P2_Right_Key") : "";

            NotifyPropertyChanged("navigationSelectKey");
            NotifyPropertyChanged("navigationUpKey");
            NotifyPropertyChanged("navigationDownKey");
            NotifyPropertyChanged("navigationLeftKey");
            NotifyPropertyChanged("navigationRightKey");
            NotifyPropertyChanged("navigationSelect2Key");
            NotifyPropertyChanged("navigationUp2Key");
            NotifyPropertyChanged("navigationDown2Key");
            NotifyPropertyChanged("navigationLeft2Key");
            NotifyPropertyChanged("navigationRight2Key");

            #endregion

            #region Fade

            //check to see if there is a override setting
            _fadeInterruptKey = mOverrideIniExists ? inif.IniReadValue("Fade", "Fade_Interrupt_Key") : "";
            // Same exact-match rule: Fade_Detect_Error is true only when the stored text is true.
            _fadeDetectError = (mOverrideIniExists ? inif.IniReadValue("Fade", "Fade_Detect_Error") == "true" : false);

            NotifyPropertyChanged("fadeInterruptKey");
            NotifyPropertyChanged("fadeDetectError");

            #endregion

            #region Third Party Software

            //check to see if there is a override setting
            _sevenzpath = mOverrideIniExists ? inif.IniReadValue("7z", "7z_Path") : "";
            NotifyPropertyChanged("sevenzpath");

            _multigameKey = mOverrideIniExists ? inif.IniReadValue("MultiGame", "MultiGame_Key") : "";
            NotifyPropertyChanged("multigameKey");

            //check to see if there is a override setting
            _pauseKey = mOverrideIniExists ? inif.IniReadValue("Pause", "Pause_Key") : "";
            _pauseBackKey = mOverrideIniExists ? inif.IniReadValue("Pause", "Pause_Back_to_Menu_Bar_Key") : "";
            _pauseZoomInKey = mOverrideIniExists ? inif.IniReadValue("Pause", "Pause_Zoom_In_Key") : "";
            _pauseZoomOutKey = mOverrideIniExists ? inif.IniReadValue("Pause", "Pause_Zoom_Out_Key") : "";
            _pauseScreenshotKey = mOverrideIniExists ? inif.IniReadValue("Pause", "Pause_Screenshot_Key") : "";
            _pauseHiToTextPath = mOverrideIniExists ? inif.IniReadValue("Pause", "Pause_HiToText_Path") : "";

            NotifyPropertyChanged("pauseKey");
            NotifyPropertyChanged("pauseBackKey");
            NotifyPropertyChanged("pauseZoomInKey");
            NotifyPropertyChanged("pauseZoomOutKey");
            NotifyPropertyChanged("pauseScreenshotKey");
            NotifyPropertyChanged("pauseHiToTextPath");

            //check to see if there is a override setting
            _virtualdrivePath = mOverrideIniExists ? inif.IniReadValue("Virtual Drive", "Virtual_Drive_Path") : "";
            // Virtual_Drive_Add_Drive follows the exact true rule. The path and the two drive
            // letters are read as raw text.
            _virtualdriveAddDrive = (mOverrideIniExists ? inif.IniReadValue("Virtual Drive", "Virtual_Drive_Add_Drive") == "true" : false);
            _virtualdriveDriveLetter = mOverrideIniExists ? inif.IniReadValue("Virtual Drive", "Virtual_Drive_Drive_Letter") : "";
            _virtualdriveDriveLetterScsi = mOverrideIniExists ? inif.IniReadValue("Virtual Drive", "Virtual_Drive_Drive_Letter_Scsi") : "";

            NotifyPropertyChanged("virtualdrivePath");
            NotifyPropertyChanged("virtualdriveAddDrive");
            NotifyPropertyChanged("virtualdriveDriveLetter");
            NotifyPropertyChanged("virtualdriveDriveLetterScsi");

            //check to see if there is a override setting
            _cpwizardPath = mOverrideIniExists ? inif.IniReadValue("CPWizard", "CPWizard_Path") : "";
            NotifyPropertyChanged("cpwizardPath");
            #endregion

            #region Keymapper

            //check to see if there is a override setting
            _xpadderPath = mOverrideIniExists ? inif.IniReadValue("Keymapper", "Xpadder_Path") : "";
            _joytokeyPath = mOverrideIniExists ? inif.IniReadValue("Keymapper", "JoyToKey_Path") : "";
            _customjoynamesenabled = (mOverrideIniExists ? inif.IniReadValue("Keymapper", "Custom_Joy_Names_Enabled") == "true" : false);
            // customjoynames is loaded as raw text here. The lookup table built from it is
            // refreshed only when updateCustomJoyOEMMappingTable runs at the end of this method.
            _customjoynames = mOverrideIniExists ? inif.IniReadValue("Keymapper", "Custom_Joy_Names") : "";
            // For a file that was just created, this reads back the database plugin name written
            // above, or the embedded default if no name was available.
            _keymapperFEProfileName = mOverrideIniExists ? inif.IniReadValue("Keymapper", "Keymapper_FrontEnd_Profile_Name") : "";
            _keymapperFEProfile = mOverrideIniExists ? inif.IniReadValue("Keymapper", "Keymapper_FrontEnd_Profile") : "";
            _keymapperRLprofileEnabled = (mOverrideIniExists ? inif.IniReadValue("Keymapper", "Keymapper_RocketLauncher_Profile_Enabled") == "true" : false);

            NotifyPropertyChanged("xpadderPath");
            NotifyPropertyChanged("joytokeyPath");
            NotifyPropertyChanged("customjoynamesenabled");
            NotifyPropertyChanged("customjoynames");
            NotifyPropertyChanged("keymapperFEProfileName");
            NotifyPropertyChanged("keymapperFEProfile");
            NotifyPropertyChanged("keymapperRLprofileEnabled");

            #endregion

            #region VJoy

            //check to see if there is a override setting
            _vjoyPath = mOverrideIniExists ? inif.IniReadValue("VJoy", "VJoy_Path") : "";
            NotifyPropertyChanged("vjoyPath");

            #endregion
            
            #region Rotate

            //check to see if there is a override setting
            _rotationMethod = mOverrideIniExists ? inif.IniReadValue("Rotate", "Rotate_Method") : "";

            // rotationMethod is read as raw text and is not checked against
            // rotationMethod_options.
            NotifyPropertyChanged("rotationMethod");

            #endregion

            #region BetaBrite

            //check to see if there is a override setting
            _betabriteEnable = (mOverrideIniExists ? inif.IniReadValue("BetaBrite", "BetaBrite_Enable") == "true" : false);
            _betabritePath = mOverrideIniExists ? inif.IniReadValue("BetaBrite", "BetaBrite_Path") : "";
            _betabriteParams = mOverrideIniExists ? inif.IniReadValue("BetaBrite", "BetaBrite_Params") : "";

            NotifyPropertyChanged("betabriteEnable");
            NotifyPropertyChanged("betabritePath");
            NotifyPropertyChanged("betabriteParams");

            #endregion

            #region LEDBlinky

            //check to see if there is a override setting
            _ledblinkyPath = mOverrideIniExists ? inif.IniReadValue("LEDBlinky", "LEDBlinky_Path") : "";
            NotifyPropertyChanged("ledblinkyPath");

            #endregion
            
           #region DxWnd

            //check to see if there is a override setting
            _dxwndPath = mOverrideIniExists ? inif.IniReadValue("DxWnd", "DxWnd_Path") : "";
            NotifyPropertyChanged("dxwndPath");

            #endregion
           
            #region Broadcast

            //check to see if there is a override setting
            _broadcastWindowTitle = mOverrideIniExists ? inif.IniReadValue("Broadcast", "Broadcast_Window_Title") : "";
            NotifyPropertyChanged("broadcastWindowTitle");

            #endregion

            #region Keyboard Encoder

            //check to see if there is a override setting
            _winipacPath = mOverrideIniExists ? inif.IniReadValue("Keyboard Encoder", "WinIPAC_Path") : "";
            NotifyPropertyChanged("winipacPath");

            #endregion

            #region Ultramap
			
            //check to see if there is a override setting
            _ultramapPath = mOverrideIniExists ? inif.IniReadValue("Ultimarc", "UltraMap_Path") : "";
            // Read from the Ultimarc section, matching the ultramapPath setter and
            // resetThirdPartyToGlobal.
            NotifyPropertyChanged("ultramapPath");

            #endregion

            // Replays the setter side effects, since the loads above bypassed the setters. The
            // log-level warning is re-evaluated from _logginglevel, then the joystick table is
            // rebuilt from _customjoynames. Without these calls, a reload that changes either
            // value would leave stale derived state.
            warnIfLogLevelDebugOrLower();
            updateCustomJoyOEMMappingTable();
        }

        private void updateCustomJoyOEMMappingTable()
        {
            // Starts from an empty table each time, so pairs removed from customjoynames
            // disappear. The table is only as current as the last call.
            custom_joy_oem_mapping.Clear();

            // Entries are separated by backslashes, and each entry is an OEM name, a bar, then a
            // custom name. For example, Pad X|Arcade\Pad Y|Arcade\Loose yields Arcade mapped to
            // Pad X and Pad Y; Loose has no bar and is skipped. An empty string produces one empty
            // entry and an empty table.
            string[] custom_joy_names = customjoynames.Split('\\');
            foreach (String custom_joy_name in custom_joy_names)
            {
                string[] temp = custom_joy_name.Split('|');
                // An entry needs at least one bar. Parts after the second are ignored, so A|B|C
                // maps B to A and drops C.
                if (temp.Length > 1)
                {
                    // Whitespace around each side is trimmed, so A | B and A|B give the same pair.
                    // Keys use the default case-sensitive comparer, so Arcade and arcade are
                    // separate entries.
                    string oem = temp[0].Trim();
                    string custom = temp[1].Trim();

                    if (!custom_joy_oem_mapping.ContainsKey(custom))
                    {
                        List<string> oems = new List<string>();
                        oems.Add(oem);
                        custom_joy_oem_mapping.Add(custom, oems);
                    }
                    else
                    {
                        // Several OEM names can share one custom name and are kept in the order
                        // they appear. A repeated pair adds the same OEM name a second time.
                        custom_joy_oem_mapping[custom].Add(oem);
                    }
                }
            }
        }

        public List<string> getOEMJoystickNames(string customname)
        {
            // An unknown name yields a new empty list rather than null. For a known name, the
            // table's own list object is returned, so a caller's changes to it remain until the
            // next rebuild. A null customname makes ContainsKey throw ArgumentNullException.
            List<String> temp = new List<string>();
            if (custom_joy_oem_mapping.ContainsKey(customname))
                temp = custom_joy_oem_mapping[customname];

            return temp;
        }

        /// <summary>
        /// Restores the general paths, default plugin, logging level and flags, fade error
        /// detection, error sounds and launch password from the embedded defaults. Key bindings and
        /// third-party settings are left alone. Each change goes through the public setter, so it
        /// is written to the INI file and announced just like a UI edit.
        /// </summary>
        public void resetRLBaseToGlobal()
        {
            // Load default values
            IniParser ini = new IniParser(FileUtils.ToStream(Properties.Resources.General_RocketLauncher));

            // Each condition below also assigns the default to defaultValue, and the setter call
            // that follows reuses that value. The assignment happens inside the CompareTo
            // argument.
            string defaultValue;

            // Booleans
            string errorsoundsString = errorsounds ? "true" : "false";
            // Flags are turned into lowercase text so they can be compared with the default's
            // text. All snapshots are taken before any setter runs. Example: with
            // loggingincludemodule true and a default of false, true differs from false, so the
            // setter receives false.
            string loggingincludemoduleString = loggingincludemodule ? "true" : "false";
            string loggingincludefilepropertiesString = loggingincludefileproperties ? "true" : "false";
            string loggingshowcommandwindowString = loggingshowcommandwindow ? "true" : "false";
            string logginglogcommandwindowString = logginglogcommandwindow ? "true" : "false";
            string loggingshowdebugconsoleString = loggingshowdebugconsole ? "true" : "false";
            string loggingincludedlllogsString = loggingincludedlllogs ? "true" : "false";
            string fadeDetectErrorString = fadeDetectError ? "true" : "false";

            // string.CompareTo is culture-sensitive, and any nonzero result counts as a
            // difference. A value that compares equal is skipped and never written.
            if (modulespath.CompareTo(defaultValue = ini.GetSetting("Settings", "Modules_Path")) != 0)
                modulespath = defaultValue;
            if (emuidleshutdown.CompareTo(defaultValue = ini.GetSetting("Settings", "Emu_Idle_Shutdown")) != 0)
                emuidleshutdown = defaultValue;
            if (rlmediapath.CompareTo(defaultValue = ini.GetSetting("Settings", "RocketLauncher_Media_Path")) != 0)
                rlmediapath = defaultValue;
            if (profilespath.CompareTo(defaultValue = ini.GetSetting("Settings", "Profiles_Path")) != 0)
                profilespath = defaultValue;
            if (baserompath.CompareTo(defaultValue = ini.GetSetting("Settings", "Base_Rom_Path")) != 0)
                baserompath = defaultValue;
            if (defaultfrontendpath.CompareTo(defaultValue = ini.GetSetting("Settings", "Default_Front_End_Path")) != 0)
                defaultfrontendpath = defaultValue;
            if (defaultplugin.CompareTo(defaultValue = ini.GetSetting("Settings", "Default_Plugin")) != 0)
                defaultplugin = defaultValue;
            
            // Assigning logginglevel through its setter also re-runs warnIfLogLevelDebugOrLower,
            // so restoring a level below 4 clears the debug warning.
            if (logginglevel.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Level")) != 0)
                logginglevel = defaultValue;
            if (loggingincludemoduleString.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Include_Module")) != 0)
                loggingincludemodule = defaultValue.CompareTo("true") == 0;
            if (loggingincludefilepropertiesString.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Include_File_Properties")) != 0)
                loggingincludefileproperties = defaultValue.CompareTo("true") == 0;
            if (loggingshowcommandwindowString.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Show_Command_Window")) != 0)
                loggingshowcommandwindow = defaultValue.CompareTo("true") == 0;
            if (logginglogcommandwindowString.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Log_Command_Window")) != 0)
                logginglogcommandwindow = defaultValue.CompareTo("true") == 0;
            if (loggingshowdebugconsoleString.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Show_Debug_Console")) != 0)
                loggingshowdebugconsole = defaultValue.CompareTo("true") == 0;
            if (loggingincludedlllogsString.CompareTo(defaultValue = ini.GetSetting("Logging", "Logging_Include_DLL_Logs")) != 0)
                loggingincludedlllogs = defaultValue.CompareTo("true") == 0;

            if (fadeDetectErrorString.CompareTo(defaultValue = ini.GetSetting("Fade", "Fade_Detect_Error")) != 0)
                fadeDetectError = defaultValue.CompareTo("true") == 0;

            // Error_Sounds is restored after the logging and fade flags. The order has no effect
            // because each comparison is independent.
            if (errorsoundsString.CompareTo(defaultValue = ini.GetSetting("Settings", "Error_Sounds")) != 0)
                errorsounds = defaultValue.CompareTo("true") == 0;
            if (launchpassword.CompareTo(defaultValue = ini.GetSetting("Settings", "Launch_Password")) != 0)
                launchpassword = defaultValue;
        }

        /// <summary>
        /// Restores every key binding from the embedded defaults through the setters: exit script,
        /// cursor toggle, both players' navigation, fade interrupt, multigame and the five pause
        /// keys. Only values that differ are written. The resource is parsed again on every call;
        /// nothing is cached between resets.
        /// </summary>
        public void resetControlsToGlobal()
        {
            // Load default values
            IniParser ini = new IniParser(FileUtils.ToStream(Properties.Resources.General_RocketLauncher));

            string defaultValue;

            // Exit_Script_Key and Toggle_Cursor_Key live in the Settings section but are reset
            // here with the controls.
            if (exitscriptkey.CompareTo(defaultValue = ini.GetSetting("Settings", "Exit_Script_Key")) != 0)
                exitscriptkey = defaultValue;
            if (togglecursorkey.CompareTo(defaultValue = ini.GetSetting("Settings", "Toggle_Cursor_Key")) != 0)
                togglecursorkey = defaultValue;

            if (navigationSelectKey.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_Select_Key")) != 0)
                navigationSelectKey = defaultValue;
            if (navigationUpKey.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_Up_Key")) != 0)
                navigationUpKey = defaultValue;
            if (navigationDownKey.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_Down_Key")) != 0)
                navigationDownKey = defaultValue;
            if (navigationLeftKey.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_Left_Key")) != 0)
                navigationLeftKey = defaultValue;
            if (navigationRightKey.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_Right_Key")) != 0)
                navigationRightKey = defaultValue;
            // Player-two defaults come from the P2 key names. For example, if navigationSelect2Key
            // differs from the default text, the setter writes the default under
            // Navigation_P2_Select_Key.
            if (navigationSelect2Key.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_P2_Select_Key")) != 0)
                navigationSelect2Key = defaultValue;
            if (navigationUp2Key.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_P2_Up_Key")) != 0)
                navigationUp2Key = defaultValue;
            if (navigationDown2Key.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_P2_Down_Key")) != 0)
                navigationDown2Key = defaultValue;
            if (navigationLeft2Key.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_P2_Left_Key")) != 0)
                navigationLeft2Key = defaultValue;
            if (navigationRight2Key.CompareTo(defaultValue = ini.GetSetting("Navigation", "Navigation_P2_Right_Key")) != 0)
                navigationRight2Key = defaultValue;

            if (fadeInterruptKey.CompareTo(defaultValue = ini.GetSetting("Fade", "Fade_Interrupt_Key")) != 0)
                fadeInterruptKey = defaultValue;

            if (multigameKey.CompareTo(defaultValue = ini.GetSetting("MultiGame", "MultiGame_Key")) != 0)
                multigameKey = defaultValue;

            // Only the key bindings from the Pause section are reset here. Pause_HiToText_Path
            // belongs to resetThirdPartyToGlobal.
            if (pauseKey.CompareTo(defaultValue = ini.GetSetting("Pause", "Pause_Key")) != 0)
                pauseKey = defaultValue;
            if (pauseBackKey.CompareTo(defaultValue = ini.GetSetting("Pause", "Pause_Back_to_Menu_Bar_Key")) != 0)
                pauseBackKey = defaultValue;
            if (pauseZoomInKey.CompareTo(defaultValue = ini.GetSetting("Pause", "Pause_Zoom_In_Key")) != 0)
                pauseZoomInKey = defaultValue;
            if (pauseZoomOutKey.CompareTo(defaultValue = ini.GetSetting("Pause", "Pause_Zoom_Out_Key")) != 0)
                pauseZoomOutKey = defaultValue;
            if (pauseScreenshotKey.CompareTo(defaultValue = ini.GetSetting("Pause", "Pause_Screenshot_Key")) != 0)
                pauseScreenshotKey = defaultValue;
        }

        /// <summary>
        /// Restores tool paths, virtual drive, keymapper, vjoy, rotation, BetaBrite, LEDBlinky,
        /// DxWnd, broadcast, keyboard encoder, Ultimarc and HiToText settings from the embedded
        /// defaults. Each differing value goes through its setter, so path changes also refresh the
        /// matching valid properties.
        /// </summary>
        public void resetThirdPartyToGlobal()
        {
            // Load default values
            IniParser ini = new IniParser(FileUtils.ToStream(Properties.Resources.General_RocketLauncher));

            string defaultValue;

            // Flag snapshots are taken as lowercase text before any setter runs, in the same way
            // as in resetRLBaseToGlobal.
            string virtualdriveAddDriveString = virtualdriveAddDrive ? "true" : "false";
            string betabriteEnableString = betabriteEnable ? "true" : "false";
            string customjoynamesenabledString = customjoynamesenabled ? "true" : "false";
            string keymapperRLprofileEnabledString = keymapperRLprofileEnabled ? "true" : "false";

            if (sevenzpath.CompareTo(defaultValue = ini.GetSetting("7z", "7z_Path")) != 0)
                sevenzpath = defaultValue;

            if (virtualdrivePath.CompareTo(defaultValue = ini.GetSetting("Virtual Drive", "Virtual_Drive_Path")) != 0)
                virtualdrivePath = defaultValue;
            if (virtualdriveDriveLetter.CompareTo(defaultValue = ini.GetSetting("Virtual Drive", "Virtual_Drive_Drive_Letter")) != 0)
                virtualdriveDriveLetter = defaultValue;
            if (virtualdriveDriveLetterScsi.CompareTo(defaultValue = ini.GetSetting("Virtual Drive", "Virtual_Drive_Drive_Letter_Scsi")) != 0)
                virtualdriveDriveLetterScsi = defaultValue;
            if (virtualdriveAddDriveString.CompareTo(defaultValue = ini.GetSetting("Virtual Drive", "Virtual_Drive_Add_Drive")) != 0)
                virtualdriveAddDrive = defaultValue.CompareTo("true") == 0;

            if (cpwizardPath.CompareTo(defaultValue = ini.GetSetting("CPWizard", "CPWizard_Path")) != 0)
                cpwizardPath = defaultValue;

            if (xpadderPath.CompareTo(defaultValue = ini.GetSetting("Keymapper", "Xpadder_Path")) != 0)
                xpadderPath = defaultValue;
            if (joytokeyPath.CompareTo(defaultValue = ini.GetSetting("Keymapper", "JoyToKey_Path")) != 0)
                joytokeyPath = defaultValue;
            // The enabled flag and the names string are reset separately. When customjoynames
            // changes, its setter already rebuilds the joystick table.
            if (customjoynamesenabledString.CompareTo(defaultValue = ini.GetSetting("Keymapper", "Custom_Joy_Names_Enabled")) != 0)
                customjoynamesenabled = defaultValue.CompareTo("true") == 0;
            if (customjoynames.CompareTo(defaultValue = ini.GetSetting("Keymapper", "Custom_Joy_Names")) != 0)
                customjoynames = defaultValue;
            // When the profile name differs from the default, the current database plugin's name
            // wins if there is one, matching what readIniValues writes into a fresh file. Example:
            // default A, current B and plugin name B means the setter sees no change and nothing
            // is written; with no plugin name, A is written.
            if (keymapperFEProfileName.CompareTo(defaultValue = ini.GetSetting("Keymapper", "Keymapper_FrontEnd_Profile_Name")) != 0)
            {
                String dbPlugin = DatabasePluginManager.getCurrentDatabasePlugin().getRocketLauncherPluginName();
                if (dbPlugin != null)
                    keymapperFEProfileName = dbPlugin;
                else
                    keymapperFEProfileName = defaultValue;
            }
            if (keymapperFEProfile.CompareTo(defaultValue = ini.GetSetting("Keymapper", "Keymapper_FrontEnd_Profile")) != 0)
                keymapperFEProfile = defaultValue;
            if (keymapperRLprofileEnabledString.CompareTo(defaultValue = ini.GetSetting("Keymapper", "Keymapper_RocketLauncher_Profile_Enabled")) != 0)
                keymapperRLprofileEnabled = defaultValue.CompareTo("true") == 0;

            if (vjoyPath.CompareTo(defaultValue = ini.GetSetting("VJoy", "VJoy_Path")) != 0)
                vjoyPath = defaultValue;

            if (rotationMethod.CompareTo(defaultValue = ini.GetSetting("Rotate", "Rotate_Method")) != 0)
                rotationMethod = defaultValue;

            if (betabriteEnableString.CompareTo(defaultValue = ini.GetSetting("BetaBrite", "BetaBrite_Enable")) != 0)
                betabriteEnable = defaultValue.CompareTo("true") == 0;
            if (betabritePath.CompareTo(defaultValue = ini.GetSetting("BetaBrite", "BetaBrite_Path")) != 0)
                betabritePath = defaultValue;
            if (betabriteParams.CompareTo(defaultValue = ini.GetSetting("BetaBrite", "BetaBrite_Params")) != 0)
                betabriteParams = defaultValue;

            if (ledblinkyPath.CompareTo(defaultValue = ini.GetSetting("LEDBlinky", "LEDBlinky_Path")) != 0)
                ledblinkyPath = defaultValue;
            if (dxwndPath.CompareTo(defaultValue = ini.GetSetting("DxWnd", "DxWnd_Path")) != 0)
                dxwndPath = defaultValue;

            if (broadcastWindowTitle.CompareTo(defaultValue = ini.GetSetting("Broadcast", "Broadcast_Window_Title")) != 0)
                broadcastWindowTitle = defaultValue;

            if (winipacPath.CompareTo(defaultValue = ini.GetSetting("Keyboard Encoder", "WinIPAC_Path")) != 0)
                winipacPath = defaultValue;

            if (ultramapPath.CompareTo(defaultValue = ini.GetSetting("Ultimarc", "UltraMap_Path")) != 0)
                ultramapPath = defaultValue;

            if (pauseHiToTextPath.CompareTo(defaultValue = ini.GetSetting("Pause", "Pause_HiToText_Path")) != 0)
                pauseHiToTextPath = defaultValue;

            // Rebuilds the joystick table even if customjoynames was untouched. The rebuild
            // depends only on customjoynames, so running it after the setter's own rebuild gives
            // the same table.
            updateCustomJoyOEMMappingTable();
        }

        private void warnIfLogLevelDebugOrLower()
        {
            // The message text is also the key, so the add and remove calls must use exactly this
            // string.
            string LOGLEVELDEBUG_KEY = "LogLevel set to DEBUG or lower, only use this for testing purposes since it has an impact on performance";

            int log_int_value = 0;
            // TryParse fails on empty or non-numeric text. log_int_value is only used when parsing
            // succeeds.
            bool success = Int32.TryParse(logginglevel, out log_int_value);

            if (success)
            {
                // Levels 4 and above add the warning; in logging_options these are Debug, Trace,
                // Trace_DLL and Troubleshooting. Examples: 5 adds it, 10 adds it, 2 removes it.
                if (log_int_value >= 4)
                {
                    WarningBucket.getInstance().addWarning(LOGLEVELDEBUG_KEY);
                }
                else
                {
                    WarningBucket.getInstance().removeWarning(LOGLEVELDEBUG_KEY);
                }
            }
            else
            {
                // An unparseable level, such as an empty value after a load with no file, removes
                // the warning instead of leaving an earlier one in place.
                WarningBucket.getInstance().removeWarning(LOGLEVELDEBUG_KEY);
            }
        }
        #endregion
    }
}
