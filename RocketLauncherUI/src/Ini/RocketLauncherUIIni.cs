/*
 * Holds the launcher UI's settings in memory, loads them from Settings\RocketLauncherUI.ini under
 * the application directory, and writes each setting back to that file when its property changes.
 * The constructor builds the combo box option lists and then calls readIniValues. That method
 * fills the backing fields directly, so nothing is written during a load, and then raises
 * PropertyChanged for every loaded setting so bound WPF controls refresh. Setters compare the old
 * and new value, write through the shared IniFile only on a real change, and then notify. Window
 * size and position are stored together as one pipe-separated text, Window_Coordinates;
 * readIniValues splits it into four doubles and updateWindowCoordinates joins them again.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;
using log4net;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Each setting is a bindable property, and the names passed to NotifyPropertyChanged are the
    /// property names as plain strings, so a renamed property needs its string changed too or
    /// bindings stop refreshing.
    /// </summary>
    public class RocketLauncherUIIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Logger named after this class; it records the ini path and the window coordinates as
        /// they are loaded and updated.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Window Width/Height/X/Y Position defaults.
        private string DEFAULT_wd = "1150";  //  Width
        /// <summary>
        /// Together with DEFAULT_wd these make the default Window_Coordinates text 1150|960|-1|-1
        /// in width|height|left|top order. That text is used when the ini file is missing, by
        /// resetValues, and part by part when the stored text has fewer than four parts.
        /// </summary>
        private string DEFAULT_hd = "960";   //  Height
        private string DEFAULT_ld = "-1";    //  Horizontal Position (-1=auto)
        private string DEFAULT_td = "-1";    //  Vertical Position (-1=auto)
        // Dependency
        private IniFile inif;
        /// <summary>
        /// Full path of the ini file, set once in the constructor; readIniValues checks this path
        /// with File.Exists to choose between stored values and defaults.
        /// </summary>
        private string filename {
          get { return _filename; }
          set { _filename = value; }
        }
        private string _filename;
        // Configuration options
        public ObservableCollection<ComboBoxItemString> tabplacement_options { get; private set; }
        /// <summary>
        /// Each entry pairs a shown text with an identical stored value; the constructor fills
        /// these lists once before the first read.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> auditlistexporter_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> mainiconsize_options { get; private set; }
        // GUI Values
        private bool _hideincompletemodules = false;
        /// <summary>
        /// Backing fields are assigned directly only in readIniValues; everywhere else they change
        /// through their properties, which keep the ini file and bindings in step.
        /// </summary>
        private bool _panicmodeenabled = false;
        private bool _minimizetosystray = false;
        private bool _activateafterlaunch = false;
        private bool _addjoytokeylicense = false;
        private bool _editablepaths = false;
        private bool _editablehotkeys = false;
        private bool _editabletextoptions = false;
        private bool _editablecolors = false;
        private bool _editablepausemenus = false;
        private bool _editableJoystickOptions = false;
        private bool _editableDisplayOptions = false;
        /// <summary>
        /// These starting values last only until the constructor's readIniValues call, which
        /// replaces them with stored text or with the defaults chosen there, such as Top for tab
        /// placement.
        /// </summary>
        private string _internaltabplacement = "";
        private string _mainiconssize = "64";
        private string _lasttabselection = "";
        private string _windowcoordinates = "";
        private bool _loadmodulesatstartup = false;
        private bool _loadprofilesatstartup = false;
        private bool _loadplugins = false;
        private bool _checkwmiatstartup = false;
        private bool _checkupdatesatstartup = false;
        private bool _systemcontextemumodules = false;
        private bool _userelativepaths = false;
        private string _rlfolder = "";
        private string _mediafolderpath = "";
        private string _moduleeditorpath = "";
        private string _auditlistexporter = "";
        private bool _enablewebservice = false;
        private string _webserviceport = "";
        private string _lastupdatedate = "";
        private string _lastupdatehash = "";
        private string _userhash = "";
        private bool _ignorecrc = false;
        /// <summary>
        /// The four window doubles are never written to the ini file by their own setters;
        /// readIniValues derives them from Window_Coordinates and updateWindowCoordinates keeps the
        /// two in step. When a part of that text cannot be parsed, the matching double keeps its
        /// current value, so on first load width falls back to 1024 and height to 860 here rather
        /// than to the 1150 and 960 string defaults.
        /// </summary>
        private double _windowtop = -1;
        private double _windowleft = -1;
        private double _windowwidth = 1024;
        private double _windowheight = 860;
        // Methods and Events
        public event PropertyChangedEventHandler PropertyChanged;
        // Constructors
        public RocketLauncherUIIni()
        {
            // Determine RL Fullscreen INI file location
            filename = FileUtils.getApplicationDirectory() + "\\Settings" + "\\" + "RocketLauncherUI" + ".ini";
            // Show splash
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting) App.AddSplashMessage("Loading " + filename);
            // Let us know where the script will look
            logger.Debug("RocketLauncherUI ini file path is " + filename);
            // Open INI file
            inif = new IniFile(filename);
            // The option lists exist before readIniValues runs, but the stored
            // Internal_Tab_Placement, Main_Icons_Size and Audit_List_Exporter texts are loaded as
            // plain strings and are not checked against them.
            tabplacement_options = new ObservableCollection<ComboBoxItemString>();
            tabplacement_options.Add(new ComboBoxItemString("Top", "Top"));
            tabplacement_options.Add(new ComboBoxItemString("Bottom", "Bottom"));
            tabplacement_options.Add(new ComboBoxItemString("Left", "Left"));
            tabplacement_options.Add(new ComboBoxItemString("Right", "Right"));
            auditlistexporter_options = new ObservableCollection<ComboBoxItemString>();
            auditlistexporter_options.Add(new ComboBoxItemString("HTML", "HTML"));
            auditlistexporter_options.Add(new ComboBoxItemString("Text", "Text"));
            mainiconsize_options = new ObservableCollection<ComboBoxItemString>();
            mainiconsize_options.Add(new ComboBoxItemString("16", "16"));
            mainiconsize_options.Add(new ComboBoxItemString("24", "24"));
            mainiconsize_options.Add(new ComboBoxItemString("32", "32"));
            mainiconsize_options.Add(new ComboBoxItemString("48", "48"));
            mainiconsize_options.Add(new ComboBoxItemString("64", "64"));
            mainiconsize_options.Add(new ComboBoxItemString("128", "128"));
            // Has to come after inif is created above, since every read goes through it.
            readIniValues();
        }
        // Methods
        public void reloadIni()
        {
            // Rereads the file into the backing fields and re-raises PropertyChanged for the
            // loaded settings; the window doubles are assigned through their setters and notify
            // only when the parsed value differs.
            readIniValues();
        }
        /*
          Hide Incomplete Modules
        */
        public bool hideincompletemodules
        {
            get { return _hideincompletemodules; }
            set
            {
                // The equality guard keeps a repeated set, such as a two-way binding passing back
                // the same value, from rewriting the file and raising another notification.
                if (_hideincompletemodules != value)
                {
                    _hideincompletemodules = value;
                    // Booleans are stored as the lowercase text true or false; when loading, only
                    // the exact text true counts as set for this key, so any other text reads back
                    // as false.
                    inif.IniWriteValue("Settings", "Hide_Incomplete_Modules", hideincompletemodules ? "true" : "false");
                    NotifyPropertyChanged("hideincompletemodules");
                }
            }
        }
        /*
          Panic Mode Enabled
        */
        public bool panicmodeenabled
        {
            get { return _panicmodeenabled; }
            set
            {
                if (_panicmodeenabled != value)
                {
                    _panicmodeenabled = value;
                    // Panic mode and the two settings after it share the [Settings] section with
                    // Hide_Incomplete_Modules and load as false unless the file holds exactly
                    // true.
                    inif.IniWriteValue("Settings", "Panic_Mode_Enabled", panicmodeenabled ? "true" : "false");
                    NotifyPropertyChanged("panicmodeenabled");
                }
            }
        }
        /*
          Minimize to System Tray
        */
        public bool minimizetosystray
        {
            get { return _minimizetosystray; }
            set
            {
                if (_minimizetosystray != value)
                {
                    _minimizetosystray = value;
                    inif.IniWriteValue("Settings", "Minimize_To_Systray", minimizetosystray ? "true" : "false");
                    NotifyPropertyChanged("minimizetosystray");
                }
            }
        }
        /*
          Activate after Launch
        */
        public bool activateafterlaunch
        {
            get { return _activateafterlaunch; }
            set
            {
                if (_activateafterlaunch != value)
                {
                    _activateafterlaunch = value;
                    // A missing ini file gives true here, but once the file exists anything
                    // IniReadValue returns other than true loads as false.
                    inif.IniWriteValue("Settings", "Activate_After_Launch", activateafterlaunch ? "true" : "false");
                    NotifyPropertyChanged("activateafterlaunch");
                }
            }
        }
        /*
          Add JoyToKey License
        */
        public bool addjoytokeylicense
        {
            get { return _addjoytokeylicense; }
            set
            {
                if (_addjoytokeylicense != value)
                {
                    _addjoytokeylicense = value;
                    inif.IniWriteValue("Settings", "Add_JoyToKey_License", addjoytokeylicense ? "true" : "false");
                    NotifyPropertyChanged("addjoytokeylicense");
                }
            }
        }
        /*
          Editable Paths
        */
        public bool editablepaths
        {
            get { return _editablepaths; }
            set
            {
                if (_editablepaths != value)
                {
                    _editablepaths = value;
                    // The Editable_* flags live in the [UI_Settings] section and default to false,
                    // both when the file is missing and in resetValues.
                    inif.IniWriteValue("UI_Settings", "Editable_Paths", editablepaths ? "true" : "false");
                    NotifyPropertyChanged("editablepaths");
                }
            }
        }
        /*
          Editable HotKeys
        */
        public bool editablehotkeys
        {
            get { return _editablehotkeys; }
            set
            {
                if (_editablehotkeys != value)
                {
                    _editablehotkeys = value;
                    inif.IniWriteValue("UI_Settings", "Editable_HotKeys", editablehotkeys ? "true" : "false");
                    NotifyPropertyChanged("editablehotkeys");
                }
            }
        }
        /*
          Editable Text Options
        */
        public bool editabletextoptions
        {
            get { return _editabletextoptions; }
            set
            {
                if (_editabletextoptions != value)
                {
                    _editabletextoptions = value;
                    inif.IniWriteValue("UI_Settings", "Editable_TextOptions", editabletextoptions ? "true" : "false");
                    NotifyPropertyChanged("editabletextoptions");
                }
            }
        }
        /*
          Editable Color Options
        */
        public bool editablecolors
        {
            get { return _editablecolors; }
            set
            {
                if (_editablecolors != value)
                {
                    _editablecolors = value;
                    inif.IniWriteValue("UI_Settings", "Editable_Colors", editablecolors ? "true" : "false");
                    NotifyPropertyChanged("editablecolors");
                }
            }
        }
        /*
          Editable Pause Options
        */
        public bool editablepausemenus
        {
            get { return _editablepausemenus; }
            set
            {
                if (_editablepausemenus != value)
                {
                    _editablepausemenus = value;
                    // The ini key Editable_OptionLists differs from the property name;
                    // readIniValues reads the same key, and both places must stay in step for
                    // stored files to load.
                    inif.IniWriteValue("UI_Settings", "Editable_OptionLists", editablepausemenus ? "true" : "false");
                    NotifyPropertyChanged("editablepausemenus");
                }
            }
        }
        /*
          Editable Joystick Options
        */
        public bool editableJoystickOptions
        {
            get { return _editableJoystickOptions; }
            set
            {
                if (_editableJoystickOptions != value)
                {
                    _editableJoystickOptions = value;
                    inif.IniWriteValue("UI_Settings", "Editable_JoystickOptions", editableJoystickOptions ? "true" : "false");
                    NotifyPropertyChanged("editableJoystickOptions");
                }
            }
        }
        /*
          Editable DisplayOptions
        */
        public bool editableDisplayOptions
        {
            get { return _editableDisplayOptions; }
            set
            {
                if (_editableDisplayOptions != value)
                {
                    _editableDisplayOptions = value;
                    // Like the other Editable_* keys, this one follows the true-only load rule and
                    // resets to false.
                    inif.IniWriteValue("UI_Settings", "Editable_DisplayOptions", editableDisplayOptions ? "true" : "false");
                    NotifyPropertyChanged("editableDisplayOptions");
                }
            }
        }
        /*
          Internal_Tab_Placement
        */
        public string internaltabplacement
        {
            get { return _internaltabplacement; }
            set
            {
                if (_internaltabplacement != value)
                {
                    _internaltabplacement = value;
                    // The value is written unchanged; of the string setters, only mainiconssize
                    // below maps null to an empty string before writing.
                    inif.IniWriteValue("UI_Settings", "Internal_Tab_Placement", internaltabplacement);
                    NotifyPropertyChanged("internaltabplacement");
                }
            }
        }
        /*
          Main_Icons_Size
        */
        public string mainiconssize
        {
            get { return _mainiconssize; }
            set
            {
                if (_mainiconssize != value)
                {
                    _mainiconssize = value;
                    // A null size is written as an empty string, while the field itself still
                    // holds null until the next read.
                    inif.IniWriteValue("UI_Settings", "Main_Icons_Size", mainiconssize != null ? mainiconssize : "");
                    NotifyPropertyChanged("mainiconssize");
                }
            }
        }
        /*
          Last_Tab_Selection
        */
        public string lasttabselection
        {
            get { return _lasttabselection; }
            set
            {
                // This guard compares through the getter rather than the field; both read
                // _lasttabselection, so it behaves like the other setters.
                if (lasttabselection != value)
                {
                    _lasttabselection = value;
                    // A missing file loads this as 0, and resetValues also writes 0.
                    inif.IniWriteValue("UI_Settings", "Last_Tab_Selection", lasttabselection);
                    NotifyPropertyChanged("lasttabselection");
                }
            }
        }
        /*
          Window coordinates
        */
        public string windowcoordinates
        {
            get { return _windowcoordinates; }
            set
            {
                if (_windowcoordinates != value)
                {
                    _windowcoordinates = value;
                    // The text is width|height|left|top. updateWindowCoordinates sets it together
                    // with the four doubles, whereas setting this property alone leaves the
                    // doubles unchanged until the next readIniValues.
                    inif.IniWriteValue("UI_Settings", "Window_Coordinates", windowcoordinates);
                    NotifyPropertyChanged("windowcoordinates");
                }
            }
        }
        /*
          Load Modules at startup
        */
        public bool loadmodulesatstartup
        {
            get { return _loadmodulesatstartup; }
            set
            {
                if (_loadmodulesatstartup != value)
                {
                    _loadmodulesatstartup = value;
                    // A missing file loads this as false, while resetValues sets it to true, so a
                    // reset and a first start without an ini file begin differently.
                    inif.IniWriteValue("Startup", "Load_Modules_At_Startup", loadmodulesatstartup ? "true" : "false");
                    NotifyPropertyChanged("loadmodulesatstartup");
                }
            }
        }
        /*
        Load Profiles at startup
        */
        public bool loadprofilesatstartup
        {
            get { return _loadprofilesatstartup; }
            set
            {
                if (_loadprofilesatstartup != value)
                {
                    _loadprofilesatstartup = value;
                    inif.IniWriteValue("Startup", "Load_Profiles_At_Startup", loadprofilesatstartup ? "true" : "false");
                    NotifyPropertyChanged("loadprofilesatstartup");
                }
            }
        }
        /*
         Load Plugins at startup
       */
        public bool loadplugins
        {
            get { return _loadplugins; }
            set
            {
                if (_loadplugins != value)
                {
                    _loadplugins = value;
                    // Defaults to true only when the file is missing; with a file present it
                    // follows the true-only rule.
                    inif.IniWriteValue("Startup", "Load_Plugins_At_Startup", loadplugins ? "true" : "false");
                    NotifyPropertyChanged("loadplugins");
                }
            }
        }
        /*
         Check WMI at startup
       */
        public bool checkwmiatstartup
        {
            get { return _checkwmiatstartup; }
            set
            {
                if (_checkwmiatstartup != value)
                {
                    _checkwmiatstartup = value;
                    // Loaded by the opposite rule to most booleans: once the file exists, only the
                    // exact text false turns this off, so any other text, including an empty one,
                    // reads as true.
                    inif.IniWriteValue("Startup", "Check_WMI_At_Startup", checkwmiatstartup ? "true" : "false");
                    NotifyPropertyChanged("checkwmiatstartup");
                }
            }
        }
        /*
         Check Updates at startup
       */
        public bool checkupdatesatstartup
        {
            get { return _checkupdatesatstartup; }
            set
            {
                if (_checkupdatesatstartup != value)
                {
                    _checkupdatesatstartup = value;
                    // Loaded by the same false-only rule as Check_WMI_At_Startup.
                    inif.IniWriteValue("Startup", "Check_Updates_At_Startup", checkupdatesatstartup ? "true" : "false");
                    NotifyPropertyChanged("checkupdatesatstartup");
                }
            }
        }
        /*
         System Context Emu Modules
       */
        public bool systemcontextemumodules
        {
            get { return _systemcontextemumodules; }
            set
            {
                if (_systemcontextemumodules != value)
                {
                    _systemcontextemumodules = value;
                    // Stored in the [Modules] section and also loaded by the false-only rule, so
                    // it stays on unless the file says false.
                    inif.IniWriteValue("Modules", "System_Context_Emu_Modules", systemcontextemumodules ? "true" : "false");
                    NotifyPropertyChanged("systemcontextemumodules");
                }
            }
        }
        /*
          Use_Relative_Paths
        */
        public bool userelativepaths
        {
            get { return _userelativepaths; }
            set
            {
                if (_userelativepaths != value)
                {
                    _userelativepaths = value;
                    // Loads as true only for the exact text true when the file exists, but is true
                    // with no file and after resetValues.
                    inif.IniWriteValue("Paths", "Use_Relative_Paths", userelativepaths ? "true" : "false");
                    NotifyPropertyChanged("userelativepaths");
                }
            }
        }
        /*
          RL Folder
        */
        public string rlfolder
        {
            get { return _rlfolder; }
            set
            {
                if (_rlfolder != value)
                {
                    _rlfolder = value;
                    // The text is written as given. readIniValues turns a relative stored value
                    // into a full path in memory only, and an empty stored value loads as ..
                    inif.IniWriteValue("Paths", "RL_Folder", rlfolder);
                    NotifyPropertyChanged("rlfolder");
                }
            }
        }
        /*
          Media Folder Path
        */
        public string mediafolderpath
        {
            get { return _mediafolderpath; }
            set
            {
                if (_mediafolderpath != value)
                {
                    _mediafolderpath = value;
                    // An empty or whitespace value written here loads back as .\Media on the next
                    // read.
                    inif.IniWriteValue("Paths", "Media_Folder_Path", mediafolderpath);
                    NotifyPropertyChanged("mediafolderpath");
                }
            }
        }
        /*
          Module Editor Path
        */
        public string moduleeditorpath
        {
            get { return _moduleeditorpath; }
            set
            {
                if (_moduleeditorpath != value)
                {
                    _moduleeditorpath = value;
                    // Empty is kept as a valid value and loads back as empty; no fallback is
                    // applied to this path.
                    inif.IniWriteValue("Paths", "Module_Editor_Path", moduleeditorpath);
                    NotifyPropertyChanged("moduleeditorpath");
                }
            }
        }
        /*
          Audit_List_Exporter
        */
        public string auditlistexporter
        {
            get { return _auditlistexporter; }
            set
            {
                if (_auditlistexporter != value)
                {
                    _auditlistexporter = value;
                    // Stored in the [Data_Exporter] section; the option list offers HTML and Text,
                    // and both a missing file and resetValues leave it empty.
                    inif.IniWriteValue("Data_Exporter", "Audit_List_Exporter", auditlistexporter);
                    NotifyPropertyChanged("auditlistexporter");
                }
            }
        }
        /*
          Enable WebService
        */
        public bool enablewebservice
        {
            get { return _enablewebservice; }
            set
            {
                if (_enablewebservice != value)
                {
                    _enablewebservice = value;
                    // Loads as false unless the text is exactly true; when it is on, the port
                    // comes from getWebServicePortNumber rather than from this text directly.
                    inif.IniWriteValue("WebService", "Enable_WebService", enablewebservice ? "true" : "false");
                    NotifyPropertyChanged("enablewebservice");
                }
            }
        }
        /*
          WebService_Port
        */
        public string webserviceport
        {
            get { return _webserviceport; }
            set
            {
                if (_webserviceport != value)
                {
                    _webserviceport = value;
                    // Kept as raw text; getWebServicePortNumber turns it into a usable number.
                    inif.IniWriteValue("WebService", "WebService_Port", webserviceport);
                    NotifyPropertyChanged("webserviceport");
                }
            }
        }
        /*
          Last_Update_Date
        */
        public string lastupdatedate
        {
            get { return _lastupdatedate; }
            set
            {
                if (_lastupdatedate != value)
                {
                    _lastupdatedate = value;
                    // The updater values are written and read as plain text; nothing in this class
                    // parses them.
                    inif.IniWriteValue("Updater", "Last_Update_Date", lastupdatedate);
                    NotifyPropertyChanged("lastupdatedate");
                }
            }
        }
        /*
          Last_Update_Hash
        */
        public string lastupdatehash
        {
            get { return _lastupdatehash; }
            set
            {
                if (_lastupdatehash != value)
                {
                    _lastupdatehash = value;
                    inif.IniWriteValue("Updater", "Last_Update_Hash", lastupdatehash);
                    NotifyPropertyChanged("lastupdatehash");
                }
            }
        }
        /*
          User_Hash
        */
        public string userhash
        {
            get { return _userhash; }
            set
            {
                if (_userhash != value)
                {
                    // This value is only held in memory and announced; readIniValues loads it from
                    // the [Admin] User_Hash key. isAdmin compares it on every call, so changing it
                    // here immediately changes isadmin and whether ignorecrc changes are saved.
                    _userhash = value;
                    NotifyPropertyChanged("userhash");
                }
            }
        }
        /*
          Ignore Crc
        */
        public bool ignorecrc
        {
            get { return _ignorecrc; }
            set
            {
                if (_ignorecrc != value)
                {
                    // The in-memory value always changes, but the write to [Admin] Ignore_Crc
                    // happens only while isAdmin holds; for other users the change lasts only
                    // until the next readIniValues.
                    _ignorecrc = value;
                    // Save value for admin
                    if (isAdmin())
                    {
                        inif.IniWriteValue("Admin", "Ignore_Crc", ignorecrc ? "true" : "false");
                    }
                    NotifyPropertyChanged("ignorecrc");
                }
            }
        }
        /*
          Window Top
        */
        public double windowtop
        {
            get { return _windowtop; }
            set
            {
                if (_windowtop != value)
                {
                    _windowtop = value;
                    NotifyPropertyChanged("windowtop");
                }
            }
        }
        /*
          Window Left
        */
        public double windowleft
        {
            get { return _windowleft; }
            set
            {
                if (_windowleft != value)
                {
                    _windowleft = value;
                    NotifyPropertyChanged("windowleft");
                }
            }
        }
        /*
          Window Width
        */
        public double windowwidth
        {
            get { return _windowwidth; }
            set
            {
                // The double comparison is exact, and 1150.0 equals a parsed 1150, so a reload
                // with unchanged text raises no notification.
                if (_windowwidth != value)
                {
                    _windowwidth = value;
                    NotifyPropertyChanged("windowwidth");
                }
            }
        }
        /*
          Window Height
        */
        public double windowheight
        {
            get { return _windowheight; }
            set
            {
                if (_windowheight != value)
                {
                    _windowheight = value;
                    NotifyPropertyChanged("windowheight");
                }
            }
        }
        /*
          Admin
        */
        public bool isadmin
        {
            // Recomputed from userhash on each read; the setter accepts and discards any value.
            get { return isAdmin(); }
            set { }
        }
        /*
          Return WebServicePortNumber as int
        */
        public int getWebServicePortNumber()
        {
            // Falls back to 8000 when the text is not an Int32 or is zero or negative: 8080 gives
            // 8080, while an empty string or -5 gives 8000. Values above 65535 still parse and are
            // returned as they are.
            int webservicePortNumber = 0;
            bool parsed = Int32.TryParse(webserviceport, out webservicePortNumber);
            if (parsed && webservicePortNumber > 0)
                return webservicePortNumber;
            else
                return 8000;
        }
        /// <summary>
        /// Assigns each backing field directly, so no setter runs and nothing is written back. A
        /// value takes the default on the right of its conditional only when the whole file is
        /// missing, not when a single key is absent.
        /// </summary>
        private void readIniValues()
        {
            // Find if ini file exists
            bool ini_file_exists = File.Exists(filename);
            // Read all values and set defaults
            // GUI Options
            _hideincompletemodules = ini_file_exists ? (inif.IniReadValue("Settings", "Hide_Incomplete_Modules") == "true") : false;
            _panicmodeenabled = ini_file_exists ? (inif.IniReadValue("Settings", "Panic_Mode_Enabled") == "true") : false;
            _minimizetosystray = ini_file_exists ? (inif.IniReadValue("Settings", "Minimize_To_Systray") == "true") : false;
            _activateafterlaunch = ini_file_exists ? (inif.IniReadValue("Settings", "Activate_After_Launch") == "true") : true;
            _addjoytokeylicense = ini_file_exists ? (inif.IniReadValue("Settings", "Add_JoyToKey_License") == "true") : false;
            _editablepaths = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_Paths") == "true") : false;
            _editablehotkeys = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_HotKeys") == "true") : false;
            _editabletextoptions = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_TextOptions") == "true") : false;
            _editablecolors = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_Colors") == "true") : false;
            _editablepausemenus = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_OptionLists") == "true") : false;
            _editableJoystickOptions = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_JoystickOptions") == "true") : false;
            _editableDisplayOptions = ini_file_exists ? (inif.IniReadValue("UI_Settings", "Editable_DisplayOptions") == "true") : false;
            _internaltabplacement = ini_file_exists ? inif.IniReadValue("UI_Settings", "Internal_Tab_Placement") : "Top";
            _mainiconssize = ini_file_exists ? inif.IniReadValue("UI_Settings", "Main_Icons_Size") : "64";
            _lasttabselection = ini_file_exists ? inif.IniReadValue("UI_Settings", "Last_Tab_Selection") : "0";
            // With a missing file this gives 1150|960|-1|-1, which the parsing further down turns
            // into the four window doubles.
            _windowcoordinates = ini_file_exists ? inif.IniReadValue("UI_Settings", "Window_Coordinates") : DEFAULT_wd + "|" + DEFAULT_hd + "|" + DEFAULT_ld + "|" + DEFAULT_td;
            // Startup
            _loadmodulesatstartup = ini_file_exists ? (inif.IniReadValue("Startup", "Load_Modules_At_Startup") == "true") : false;
            _loadprofilesatstartup = ini_file_exists ? (inif.IniReadValue("Startup", "Load_Profiles_At_Startup") == "true") : false;
            _loadplugins = ini_file_exists ? (inif.IniReadValue("Startup", "Load_Plugins_At_Startup") == "true") : true;
            _checkwmiatstartup = ini_file_exists ? (inif.IniReadValue("Startup", "Check_WMI_At_Startup") == "false" ? false : true) : true;
            _checkupdatesatstartup = ini_file_exists ? (inif.IniReadValue("Startup", "Check_Updates_At_Startup") == "false" ? false : true) : true;
            // Modules
            _systemcontextemumodules = ini_file_exists ? (inif.IniReadValue("Modules", "System_Context_Emu_Modules") == "false" ? false : true) : true;
            // Paths
            _userelativepaths = ini_file_exists ? (inif.IniReadValue("Paths", "Use_Relative_Paths") == "true") : true;
            // The RL_Folder and Media_Folder_Path defaults are applied twice: once for a missing
            // file, and again by the checks below when the stored text is null, empty or only
            // whitespace.
            _rlfolder = ini_file_exists ? inif.IniReadValue("Paths", "RL_Folder") : "..";
            _mediafolderpath = ini_file_exists ? inif.IniReadValue("Paths", "Media_Folder_Path") : "";
            _moduleeditorpath = ini_file_exists ? inif.IniReadValue("Paths", "Module_Editor_Path") : "";
            // Check for RL_Folder empty and use a default, since the real default has been overriden by the validation
            if (_rlfolder == null || _rlfolder.Trim().Length == 0)
            {
                _rlfolder = "..";
            }
            // Check for Media_Folder_Path empty and override it to default
            if (_mediafolderpath == null || _mediafolderpath.Trim().Length == 0)
            {
                _mediafolderpath = ".\\Media";
            }
            // Exporters
            _auditlistexporter = ini_file_exists ? inif.IniReadValue("Data_Exporter", "Audit_List_Exporter") : "";
            // WebService
            _enablewebservice = ini_file_exists ? (inif.IniReadValue("WebService", "Enable_WebService") == "true") : false;
            _webserviceport = ini_file_exists ? inif.IniReadValue("WebService", "WebService_Port") : "";
            // Updater
            _lastupdatedate = ini_file_exists ? inif.IniReadValue("Updater", "Last_Update_Date") : "";
            _lastupdatehash = ini_file_exists ? inif.IniReadValue("Updater", "Last_Update_Hash") : "";
            // Admin
            _userhash = ini_file_exists ? inif.IniReadValue("Admin", "User_Hash") : "";
            // Ignore_Crc is loaded for every user, even though only an admin's setter call writes
            // it.
            _ignorecrc = ini_file_exists ? (inif.IniReadValue("Admin", "Ignore_Crc") == "true") : false;
            // Default Window dimensions
            string[] coords = windowcoordinates.Trim().Length > 0 ? windowcoordinates.Split('|') : null;
            string wd = DEFAULT_wd, hd = DEFAULT_hd, ld = DEFAULT_ld, td = DEFAULT_td;
            // Split out indv ui_coordinates as array
            if (coords != null)
            {
                // Any parts after the fourth are ignored.
                if (coords.Length > 0) wd = coords[0];
                if (coords.Length > 1) hd = coords[1];
                if (coords.Length > 2) ld = coords[2];
                if (coords.Length > 3) td = coords[3];
            }
            try
            {
                System.Xml.XmlConvert.ToDouble(wd); windowwidth = System.Xml.XmlConvert.ToDouble(wd);
            }
            catch (Exception e) { }  // not a number
            try
            { System.Xml.XmlConvert.ToDouble(hd); windowheight = System.Xml.XmlConvert.ToDouble(hd); }
            catch (Exception e) { }  // not a number
            try
            { System.Xml.XmlConvert.ToDouble(ld); windowleft = System.Xml.XmlConvert.ToDouble(ld); }
            catch (Exception e) { }  // not a number
            try
            { System.Xml.XmlConvert.ToDouble(td); windowtop = System.Xml.XmlConvert.ToDouble(td); }
            catch (Exception e) { }  // not a number
            // Logged after parsing, so it shows the values actually in effect rather than the raw
            // text.
            logger.Debug("Window coordinates are : " + windowwidth + "|" + windowheight + "|" + windowleft + "|" + windowtop);
            // Notify property changes
            NotifyPropertyChanged("hideincompletemodules");
            // The window doubles are absent from this list because their setters above already
            // notified when they changed; rlfolder is announced last, after its path is resolved.
            NotifyPropertyChanged("panicmodeenabled");
            NotifyPropertyChanged("minimizetosystray");
            NotifyPropertyChanged("activateafterlaunch");
            NotifyPropertyChanged("addjoytokeylicense");
            NotifyPropertyChanged("editablepaths");
            NotifyPropertyChanged("editablehotkeys");
            NotifyPropertyChanged("editabletextoptions");
            NotifyPropertyChanged("editablecolors");
            NotifyPropertyChanged("editablepausemenus");
            NotifyPropertyChanged("editableJoystickOptions");
            NotifyPropertyChanged("editableDisplayOptions");
            NotifyPropertyChanged("internaltabplacement");
            NotifyPropertyChanged("mainiconssize");
            NotifyPropertyChanged("lasttabselection");
            NotifyPropertyChanged("windowcoordinates");
            NotifyPropertyChanged("loadmodulesatstartup");
            NotifyPropertyChanged("loadprofilesatstartup");
            NotifyPropertyChanged("loadplugins");
            NotifyPropertyChanged("checkwmiatstartup");
            NotifyPropertyChanged("checkupdatesatstartup");
            NotifyPropertyChanged("systemcontextemumodules");
            NotifyPropertyChanged("userelativepaths");
            NotifyPropertyChanged("mediafolderpath");
            NotifyPropertyChanged("moduleeditorpath");
            NotifyPropertyChanged("auditlistexporter");
            NotifyPropertyChanged("enablewebservice");
            NotifyPropertyChanged("webserviceport");
            NotifyPropertyChanged("lastupdatedate");
            NotifyPropertyChanged("lastupdatehash");
            NotifyPropertyChanged("userhash");
            NotifyPropertyChanged("ignorecrc");
            // Full path manipulation after all Notify changes
            if (!FileUtils.isRelativePath(_rlfolder))
            {
            }
            else
            {
                // Only a relative folder is resolved, against the application directory through
                // FileUtils. The full path stays in the field and is not written, so the ini keeps
                // relative text such as .. until rlfolder's setter is called.
                _rlfolder = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), _rlfolder);
            }
            NotifyPropertyChanged("rlfolder");
        }
        /// <summary>
        /// Restores defaults through the public setters, so each value that actually changes is
        /// written to the ini file and announced, and values already at their default are neither.
        /// rlfolder, userhash and the updater values are left as they are.
        /// </summary>
        public void resetValues()
        {
            // Each guard repeats the setter's own equality check, so the outcome is the same with
            // or without it.
            if (userelativepaths != true) userelativepaths = true;
            if (editablepaths != false) editablepaths = false;
            if (editablehotkeys != false) editablehotkeys = false;
            if (editabletextoptions != false) editabletextoptions = false;
            if (hideincompletemodules != false) hideincompletemodules = false;
            if (loadmodulesatstartup != true) loadmodulesatstartup = true;
            if (loadprofilesatstartup != true) loadprofilesatstartup = true;
            if (loadplugins != true) loadplugins = true;
            if (activateafterlaunch != true) activateafterlaunch = true;
            if (addjoytokeylicense != false) addjoytokeylicense = false;
            if (editablecolors != false) editablecolors = false;
            if (editablepausemenus != false) editablepausemenus = false;
            if (editableJoystickOptions != false) editableJoystickOptions = false;
            if (editableDisplayOptions != false) editableDisplayOptions = false;
            if (systemcontextemumodules != true) systemcontextemumodules = true;
            if (checkwmiatstartup != true) checkwmiatstartup = true;
            if (checkupdatesatstartup != true) checkupdatesatstartup = true;
            if (panicmodeenabled != false) panicmodeenabled = false;
            if (minimizetosystray != false) minimizetosystray = false;
            if (enablewebservice != false) enablewebservice = false;
            // ignorecrc is reset only when isAdmin holds, which matches its setter saving only for
            // an admin.
            if (isAdmin())
            {
                if (ignorecrc != false) ignorecrc = false;
            }
            // Default paths
            mediafolderpath = ".\\Media";
            moduleeditorpath = "";
            // Default Configurations options
            internaltabplacement = "Top";
            auditlistexporter = "";
            lasttabselection = "0";
            mainiconssize = "64";
            // A missing file loads the port as empty, whereas a reset stores 8000;
            // getWebServicePortNumber returns 8000 in both cases.
            webserviceport = "8000";
            // Window coordinates are default
            windowcoordinates = DEFAULT_wd + "|" + DEFAULT_hd + "|" + DEFAULT_ld + "|" + DEFAULT_td;
        }
        /// <summary>
        /// Sets the four doubles through their setters, each notifying only on change, then
        /// rebuilds the pipe text and writes it only when it differs, so repeated calls with the
        /// same size and position cause a single ini write. With a dot as decimal separator, 1150,
        /// 960, 100.5, 20 gives 1150|960|100.5|20.
        /// </summary>
        public void updateWindowCoordinates(double w, double h, double l, double t)
        {
            windowwidth = w;
            windowheight = h;
            windowleft = l;
            windowtop = t;
            string newWindowCoordinates = w + "|" + h + "|" + l + "|" + t;
            // A non-zero CompareTo result means the texts differ; stored text that is null always
            // counts as different and is replaced.
            if (windowcoordinates == null || newWindowCoordinates.CompareTo(windowcoordinates) != 0)
            {
                logger.Debug("Updating window coordinates, From : " + windowcoordinates + " To : " + newWindowCoordinates);
                windowcoordinates = newWindowCoordinates;
            }
        }
        /// <summary>
        /// Admin status is not cached; ignorecrc, resetValues and isadmin each call this, so a new
        /// userhash takes effect at once.
        /// </summary>
        public bool isAdmin() {
            return userhash.CompareTo("<ADMIN_USER_HASH>") == 0;
        }
        // Notify Interface
        private void NotifyPropertyChanged(string propertyName)
        {
            // Raising is skipped when nothing is subscribed, as is the case during the
            // constructor's first readIniValues call, before any binding can attach.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
