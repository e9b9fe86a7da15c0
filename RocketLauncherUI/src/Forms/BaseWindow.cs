/*
 * Holds the settings, state and commands that the main window's XAML binds to, and builds them in
 * a fixed order when the window is constructed. The constructor reads the INI-backed settings
 * objects, loads the systems, sets the window as its own DataContext, and only then calls
 * InitializeComponent; after that it wires the panels, tooltips, timers and a global hotkey.
 * Setters raise PropertyChanged, and often also raise it for dependent properties, so that bound
 * controls re-read their values. A static instance and several static INI properties are shared
 * across the application. A startup update check is deferred onto the dispatcher once construction
 * has finished.
 */
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.WebService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Markup;
using RocketLauncher.UI.Controls;
using log4net;
using System.Windows.Threading;

namespace RocketLauncher.UI.Forms
{
    public partial class BaseWindow : Window, INotifyPropertyChanged, Util.PopupListener
    {

        /// <summary>
        /// Acts only when the path really changes. It raises the notification and then calls
        /// UpdateValidation. The constructor sets it from RLUIini.rlfolder before settings_folder
        /// is derived from it.
        /// </summary>
        public string main_folder
        {
            get { return _main_folder; }
            set
            {
                if (_main_folder != value)
                {
                    _main_folder = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("main_folder"));
                    this.UpdateValidation();
                }
            }
        }

        public string RLUIPath
        {
            get { return _RLUIPath; }
            set
            {
                if (_RLUIPath != value)
                {
                    _RLUIPath = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("RLUIPath"));
                }
            }
        }

        /// <summary>
        /// Asks RLUIini on every read, so RLUIini must already exist. The setter ignores the value
        /// it is given.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                return RLUIini.isAdmin();
            }
            private set
            {
                
            }
        }

        /// <summary>
        /// These wrappers only swap the backing object, and their setters raise no PropertyChanged.
        /// A binding is therefore not told when a new object is assigned. RLUIini, frontendsini and
        /// generalRLini are static, so every window shares them.
        /// </summary>
        public ObservableCollection<GameSystem> systems_list { get { return systemsDB; } set { systemsDB = value; } }
        public static RocketLauncherUIIni RLUIini { get { return RLUIINI; } set { RLUIINI = value; } }
        public static FrontendIni frontendsini { get { return FRONTENDINI; } set { FRONTENDINI = value; } }
        public EmulatorIni emulatorini { get { return EMULATORSINI; } set { EMULATORSINI = value; } }
        public GameIni gameini { get { return GAMESINI; } set { GAMESINI = value; } }
        public RocketLauncherIni RLini { get { return RLINI; } set { RLINI = value; } }
        public static GeneralRocketLauncherIni generalRLini { get { return GeneralRLINI; } set { GeneralRLINI = value; } }
        public PauseIni Pauseini { get { return PAUSEINI; } set { PAUSEINI = value; } }
        public BezelIni bezelini { get { return BEZELINI; } set { BEZELINI = value; } }
        public PluginsIni pluginsini { get { return PLUGINSINI; } set { PLUGINSINI = value; } }
        public AuditResult auditResult { get { return LastActiveAudit; } set { LastActiveAudit = value; } }
        public ObservableCollection<Util.ComboBoxItemString> gameaudit_filter_options { get { return AlphaListValues; } set { AlphaListValues = value; } }
        public GameXmlList gameList { get { return lastloaded_gameslist; } private set { lastloaded_gameslist = value; } }

        /// <summary>
        /// Each count queries the current database plugin on every read. Nothing raises a change
        /// for these, so a bound label only updates when it is re-read.
        /// </summary>
        public int feLogoLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Logo).Count; } }
        public int feArtworkLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Artwork).Count; } }
        public int feBackgroundLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Background).Count; } }
        public int feControllerLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Controller).Count; } }
        public int feGuidesLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Guide).Count; } }
        public int feManualsLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Manual).Count; } }
        public int feVideosLabelCount { get { return DatabasePluginManager.getCurrentDatabasePlugin().getArtworkLabels(Util.ArtworkType.Video).Count; } }

        /// <summary>
        /// Stores nothing locally: the value lives in generalRLini, which the constructor creates.
        /// The notification is raised on every set, even when the value has not changed.
        /// </summary>
        public string logginglevel
        {
            get { return generalRLini.logginglevel; }
            set
            {
                generalRLini.logginglevel = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("logginglevel"));
            }
        }

        public string keymapperFEProfile
        {
            get { return generalRLini.keymapperFEProfile; }
            set
            {
                generalRLini.keymapperFEProfile = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("keymapperFEProfile"));
            }
        }

        public string defaultplugin
        {
            get { return generalRLini.defaultplugin; }
            set
            {
                generalRLini.defaultplugin = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("defaultplugin"));
            }
        }

        /// <summary>
        /// Reads and writes straight through to the static RLUIini object, so that object must
        /// exist before any binding touches this property.
        /// </summary>
        public string internaltabplacement
        {
            get { return RLUIini.internaltabplacement; }
            set
            {
                RLUIini.internaltabplacement = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("internaltabplacement"));
            }
        }

        public string auditlistexporter
        {
            get { return RLUIini.auditlistexporter; }
            set
            {
                RLUIini.auditlistexporter = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("auditlistexporter"));
            }
        }

        /// <summary>
        /// Falls back to 64 whenever the stored text is not a number or lies outside 16..128. The
        /// explicit reset is needed because a failed TryParse leaves 0. Examples: "32" gives 32,
        /// "abc" gives 64, "15" gives 64, "200" gives 64. If RLUIini is null, the result is 64.
        /// </summary>
        public int mainiconssize
        {
            get
            {
                int resultingicons_size = 64;
                if (RLUIini != null)
                {
                    bool isnum = Int32.TryParse(RLUIini.mainiconssize, out resultingicons_size);
                    if (!isnum) resultingicons_size = 64;
                }
                if (resultingicons_size < 16 || resultingicons_size > 128) resultingicons_size = 64;
                return resultingicons_size;
            }
            // Writes the number back into RLUIini as text, so RLUIini must not be null here.
            private set
            {
                RLUIini.mainiconssize = "" + value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("mainiconssize"));
            }
        }
        /// <summary>
        /// Lets a text box edit the size. It applies the same parse and 16..128 clamp, then goes
        /// through mainiconssize, so both notifications fire. For example, "100" is stored as 100,
        /// and "8" is stored as 64.
        /// </summary>
        public string mainiconssizeStr
        {
            get { return "" + mainiconssize; }
            set
            {
                int resultingicons_size = 64;
                if (RLUIini != null)
                {
                    bool isnum = Int32.TryParse(value, out resultingicons_size);
                    if (!isnum) resultingicons_size = 64;
                }
                if (resultingicons_size < 16 || resultingicons_size > 128) resultingicons_size = 64;
                mainiconssize = resultingicons_size;
                this.OnPropertyChanged(new PropertyChangedEventArgs("mainiconssizeStr"));
            }
        }

        private bool _isGlobalSystem = true;
        /// <summary>
        /// isGameSystem is derived from this flag, so both names are notified together.
        /// </summary>
        public bool isGlobalSystem 
        {
            get { return _isGlobalSystem; }
            set
            {
                _isGlobalSystem = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("isGlobalSystem"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("isGameSystem"));
            }
        }

        /// <summary>
        /// Always returns the shared WarningBucket singleton, and the setter does nothing.
        /// </summary>
        public Util.WarningBucket warningBucket
        {
            get { return Util.WarningBucket.getInstance(); }
            private set
            {

            }
        }

        #region Easter Egg
        /// <summary>
        /// eeImageVisible depends on this value, so it is notified as well. The image shows only
        /// for a non-null, non-empty string.
        /// </summary>
        public string eeImage
        {
            get { return _eeImage; }
            set
            {
                _eeImage = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("eeImage"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("eeImageVisible"));
            }
        }
        public bool eeImageVisible
        {
            get { return eeImage != null && eeImage.Length > 0; }
        }
        #endregion

        /// <summary>
        /// Handles switching between GLOBAL and a named system. The previous name drives the
        /// back-button tooltip and popup refresh. Example: going from "GLOBAL" to "Atari" calls
        /// refreshPopups and sets the tooltip to "Back to GLOBAL". Going from "Atari" to "GLOBAL"
        /// remembers "Atari" and sets "Back to Atari". On the first assignment, while the old name
        /// is null, the tooltip logic is skipped. The new value must not be null, because CompareTo
        /// is called on it.
        /// </summary>
        public string selectedSystemName { 
            get { return _selectedSystemName; } 
            set 
            {
                if (_selectedSystemName != value)
                {
                    if (selectedSystemName != null)
                    {
                        if (selectedSystemName.CompareTo("GLOBAL") == 0)
                        {
                            //Leaving GLOBAL mode, repopulate available popups
                            refreshPopups();
                        }
                        if (value.CompareTo("GLOBAL") == 0)
                        {
                            //Entering GLOBAL mode
                            //Set previous system
                            previousSystem = selectedSystemName;
                            // An empty previous name leaves the tooltip as it was.
                            if (previousSystem.Length > 0)
                            {
                                previousSystemButtonTooltip = "Back to " + previousSystem;
                            }
                        }
                        else
                        {
                            //Leaving option for returning to GLOBAL
                            previousSystemButtonTooltip = "Back to GLOBAL";
                        }
                    }
                    _selectedSystemName = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("selectedSystemName"));
                    // fadelayerinterpolation is notified alongside the name so that bindings
                    // depending on the selected system re-read it.
                    this.OnPropertyChanged(new PropertyChangedEventArgs("fadelayerinterpolation"));
                    // Going through the isGlobalSystem setter also raises isGameSystem for
                    // bindings.
                    isGlobalSystem = (_selectedSystemName.CompareTo("GLOBAL") == 0);
                    // The panels come from XAML, so they are null if this runs before
                    // InitializeComponent.
                    if (pnlModules != null) pnlModules.updateView();
                    if (pnlKeymapper != null) pnlKeymapper.setSystemName(value);
                }
            } 
        }
        public bool isGameSystem
        {
            get { return !isGlobalSystem; }
        }

        public Util.FadeAnimations fadeAnimations { get { return _fadeAnimations; } set { _fadeAnimations = value; } }

        /// <summary>
        /// Set only when entering GLOBAL, so it holds the last non-GLOBAL system chosen.
        /// </summary>
        private string previousSystem { get { return lastSelectedSystem; } set { lastSelectedSystem = value; } }
        /// <summary>
        /// Notifies only on an actual change, which avoids redundant tooltip refreshes.
        /// </summary>
        public string previousSystemButtonTooltip
        {
            get { return _previousSystemButtonTooltip; }
            set
            {
                if (_previousSystemButtonTooltip != value)
                {
                    _previousSystemButtonTooltip = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("previousSystemButtonTooltip"));
                }
            }
        }

        public string RLUI_folder
        {
            get { return Util.FileUtils.getApplicationDirectory(); }
        }

        private bool runningAudit = false;


        #region AHK KEYMAPPER ADVANCED
        /// <summary>
        /// Returns true only in advanced mode with a non-blank file path on pnlKeymapper. For
        /// example, advanced mode with a path of "  " gives false. pnlKeymapper is read without a
        /// null check, so this is valid only after InitializeComponent.
        /// </summary>
        public bool ahk_keymapper_saveallowed
        {
            get
            {
                bool filepathset = ((pnlKeymapper.selected_ahk_filePath != null) && (pnlKeymapper.selected_ahk_filePath.Trim().Length > 0));
                bool result = (!ahk_keymapper_advancedMode) ? false : filepathset;
                return result;
            }
        }

        /// <summary>
        /// Save permission depends on this mode, so ahk_keymapper_saveallowed is re-notified with
        /// it.
        /// </summary>
        public bool ahk_keymapper_advancedMode
        {
            get { return _ahk_keymapper_advancedMode; }
            set
            {
                _ahk_keymapper_advancedMode = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ahk_keymapper_advancedMode"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("ahk_keymapper_saveallowed"));
            }
        }
        #endregion

        public ObservableCollection<SystemXml> systems_audit_list { get { return SystemList; } private set { SystemList = value; } }
        public string frontendFolder { get { return lastSelectedEmulator; } private set { lastSelectedEmulator = value; } }

        /// <summary>
        /// Static, and set from RLini.keymapper near the end of the constructor.
        /// </summary>
        public static string global_keymapper { get { return rluiIniPath; } set { rluiIniPath = value; } }

        #region INpuntBlocker Options

        public string xpadder_minimize_original { get { return rluiPathValue; } set { rluiPathValue = value; } }
        public string joytokey_minimize_original { get { return rocketLauncherDirectory; } set { rocketLauncherDirectory = value; } }

        #endregion
        public ObservableCollection<Util.ComboBoxItemString> connected_joysticks { get { return _lstData; } private set { _lstData = value; } }

        /// <summary>
        /// Static, but assigned a new RoutedCommand with the Alt+L gesture on each construction;
        /// the constructor binds it to LaunchGame and CanLaunchGame.
        /// </summary>
        public static RoutedCommand LaunchGameCommand { get { return rlCommand; } private set { rlCommand = value; } } 

        private System.Windows.Controls.ToolTip gameSearchTooltip = new System.Windows.Controls.ToolTip();

        /// <summary>
        /// Each command is created once, on first read, and then cached, so every binding gets the
        /// same RelayCommand instance.
        /// </summary>
        public ICommand launchwithCommand { get {

            if (_launchwithCommand == null)
            {
                _launchwithCommand = new Util.RelayCommand(param => this.LaunchWith());
            }
            return _launchwithCommand;
        } }
        /// <summary>
        /// The command parameter from the binding is passed through to OpenMediaFolder; the other
        /// commands ignore it.
        /// </summary>
        public ICommand mediaCommand
        {
            get
            {

                if (_mediaCommand == null)
                {
                    _mediaCommand = new Util.RelayCommand(param => this.OpenMediaFolder(param));
                }
                return _mediaCommand;
            }
        }
        public ICommand browseCommand
        {
            get
            {

                if (_browseCommand == null)
                {
                    _browseCommand = new Util.RelayCommand(param => this.BrowseToModuleFolder());
                }
                return _browseCommand;
            }
        }
        public ICommand gameoptionsCommand
        {
            get
            {

                if (_gameoptionsCommand == null)
                {
                    _gameoptionsCommand = new Util.RelayCommand(param => this.SetGameOptions());
                }
                return _gameoptionsCommand;
            }
	    }

        /// <summary>
        /// These hold hashed copies of the global RocketLauncher, Bezel and Pause INI files. The
        /// constructor loads them late and raises their notifications by hand, because the private
        /// setters do not.
        /// </summary>
        public Ini.HashedIniData rlglobalini { get { return emulatorsIniHash; } private set { emulatorsIniHash = value; } }
        public Ini.HashedIniData bezelglobalini { get { return gamesIniHash; } private set { gamesIniHash = value; } }
        public Ini.HashedIniData pauseglobalini { get { return rocketLauncherIniHash; } private set { rocketLauncherIniHash = value; } }

        /// <summary>
        /// The getter reflects the live server state. The setter starts or stops the server only
        /// when the requested state differs. A failure is shown in a message box, logged, and added
        /// to the warning bucket rather than thrown. The notification is raised in every case, so a
        /// bound toggle falls back to the server's real state after a failure.
        /// </summary>
        public bool isWebServiceRunning
        {
            get
            {
                return server.isRunning;
            }
            private set
            {
                if (value && !server.isRunning)
                {
                    //Must Start the server
                    try
                    {
                        server.startServer();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxResult result2 = System.Windows.MessageBox.Show("Error starting WebService : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        logger.Error("Error starting WebService : " + ex.Message, ex);
                        RocketLauncher.UI.Util.WarningBucket.getInstance().addWarning("WebService could not be started - " + ex.Message);
                    }
                }
                else if (!value && server.isRunning)
                {
                    //Must Stop the server
                    try
                    {
                        server.stopServer();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxResult result2 = System.Windows.MessageBox.Show("Error stopping WebService : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        logger.Error("Error stopping WebService : " + ex.Message, ex);
                        RocketLauncher.UI.Util.WarningBucket.getInstance().addWarning("WebService could not be stopped - " + ex.Message);
                    }
                }
                this.OnPropertyChanged(new PropertyChangedEventArgs("isWebServiceRunning"));
            }
        }

        /// <summary>
        /// Both are WinForms timers, so their Tick handlers run on the UI thread. The main timer
        /// ticks every 1000 ms, and the second every 600000 ms, which is ten minutes.
        /// </summary>
        System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
        int myTimerInterval = 1000;
        System.Windows.Forms.Timer eeTimer = new System.Windows.Forms.Timer();
        int eeTimerInterval = 600000;
        /// <summary>
        /// The update check works on the RLUI panel, so it is queued on this window's own
        /// dispatcher.
        /// </summary>
        private Dispatcher UpdateRunnerDispatcher { get { return this.Dispatcher; } }

        /// <summary>
        /// Filled from the assembly's file version in the constructor.
        /// </summary>
        private string rlui_version = "";

        private List<Controls.CustomPopup> popups_list = new List<Controls.CustomPopup>();
        private bool isPopupActive = false;

        private bool lookup_table_editing = false;

        private System.Windows.Forms.NotifyIcon ni = null;
        /// <summary>
        /// Taken from App.server in the constructor. isWebServiceRunning dereferences it, so it
        /// must be set before that property is used.
        /// </summary>
        private RocketLauncher.UI.WebService.BaseServer server = null;
        /// <summary>
        /// Used in the constructor to register Ctrl+Alt+Q, whose press runs RocketLauncher_Kill.
        /// </summary>
        private Util.KeyboardHook hook = new Util.KeyboardHook();

        /// <summary>
        /// Assigned at the very start of the constructor, so code reached during construction can
        /// already find the window.
        /// </summary>
        public static BaseWindow instance { get { return _instance; } }

        /// <summary>
        /// True while the constructor runs, and reset in its finally block even if construction
        /// fails.
        /// </summary>
        private bool _isStarting = false;
        public bool isStarting { get { return _isStarting; } }



        public BaseWindow()
        {
            try
            {
                _isStarting = true;
                _instance = this;

                server = App.server;

                // These overrides apply to every DependencyObject in the process: tooltips appear
                // at once and stay up for about Int32.MaxValue/2 ms. WPF throws if metadata is
                // overridden twice for the same type, so this can run only once per process.
                ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(Int32.MaxValue / 2));
                ToolTipService.InitialShowDelayProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(0));
                ToolTipService.BetweenShowDelayProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(0));

                // RLUIini must come first, because the folder, window position, tab and startup
                // options below all read from it.
                RLUIini = new RocketLauncherUIIni();
                frontendsini = new FrontendIni();
                auditResult = new AuditResult();

                main_folder = RLUIini.rlfolder;

                RLUIPath = Util.FileUtils.getApplicationDirectory();
                logger.Debug("Main Folder is " + main_folder);
                // Every settings object below reads from this folder, so main_folder must be set
                // first. For example, a main_folder of "D:\RL" gives "D:\RL\Settings".
                settings_folder = main_folder + "\\Settings";

                fadeAnimations = new RocketLauncher.UI.Util.FadeAnimations(main_folder + "\\Lib");
                gameList = new GameXmlList(frontendFolder, "");

                logger.Debug("Initializing Emulator Settings...");
                emulatorini = new EmulatorIni(settings_folder);
                logger.Debug("Initializing Game Settings...");
                gameini = new GameIni(settings_folder);
                logger.Debug("Initializing Global RocketLauncher Settings...");
                generalRLini = new GeneralRocketLauncherIni(settings_folder);
                logger.Debug("Initializing RocketLauncher Settings...");
                RLini = new RocketLauncherIni(settings_folder);
                logger.Debug("Initializing Pause Settings...");
                Pauseini = new PauseIni(settings_folder);
                logger.Debug("Initializing Bezel Settings...");
                bezelini = new BezelIni(settings_folder);
                logger.Debug("Initializing Plugins Settings...");
                pluginsini = new PluginsIni(settings_folder);
                // Runs after all settings objects exist, so the frontend data is updated with them
                // in place.
                frontendsini.UpdatePluginIniData();
                // A negative stored coordinate keeps the default placement on that axis.
                if (RLUIini.windowleft >= 0) Left = RLUIini.windowleft;
                if (RLUIini.windowtop >= 0) Top = RLUIini.windowtop;


                frontendFolder = frontendsini.getActiveFrontendFolder();
                logger.Debug("Frontend folder is " + frontendFolder);

                // These are the three filter choices; cboGameAuditFilter later selects the first
                // one.
                gameaudit_filter_options = new ObservableCollection<Util.ComboBoxItemString>() {
                new Util.ComboBoxItemString("", "All"),
                                new Util.ComboBoxItemString("Yes", "Existing Only"),
                                new Util.ComboBoxItemString("No", "Missing Only"),
                  };


                connected_joysticks = new ObservableCollection<Util.ComboBoxItemString>();

                LaunchGameCommand = new RoutedCommand("LaunchGameCommand", typeof(BaseWindow), new InputGestureCollection() { new KeyGesture(Key.L, ModifierKeys.Alt) });

                logger.Debug("Reading RLUI version");
                Version asmVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                FileVersionInfo asmFileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // The file version, not the assembly version, is kept in rlui_version; both are
                // logged.
                rlui_version = asmFileVersionInfo.FileVersion.ToString();
                logger.Debug("AssemblyVersion is " + asmVersion.ToString() + ", FileVersion is " + rlui_version);

                systems_list = new ObservableCollection<GameSystem>();
                systems_audit_list = new ObservableCollection<SystemXml>();

                // SystemsList refers to the same collection object as systems_list.
                SystemsList = systems_list;

                App.AddSplashMessage("Loading Systems");
                // Systems are loaded before InitializeComponent, so bound lists see the data when
                // they are created.
                loadSystems();

                logger.Debug("Initializing Components");
                App.AddSplashMessage("Initializing Components");
                // DataContext is set to the window before InitializeComponent, so the XAML
                // bindings resolve against these properties.
                this.DataContext = this;
                InitializeComponent();
                
                logger.Debug("Initializing Systray");
                App.AddSplashMessage("Initializing Systray");
                initSysTray();
                
                
                // The command's execute and can-execute handlers are attached only after the
                // controls exist.
                CommandBindings.Add(new CommandBinding(LaunchGameCommand, LaunchGame, CanLaunchGame));

                setupLookupButtons();

                logger.Debug("Reading version info");
                App.AddSplashMessage("Reading version info");
                readRLInfo();

                updateWindowTitle();

                initSystemsAuditGrid();

                App.AddSplashMessage("Loading Joysticks");
                logger.Debug("Loading Joysticks from Constructor");
                this.LoadConnectedJoysticks(true);
                // Selects the first system entry, and the next steps put the window in GLOBAL
                // mode.
                lstSystem.SelectedIndex = 0;

                global_keymapper = RLini.keymapper;

                isGlobalSystem = true;

                cboGameAuditFilter.SelectedIndex = 0;

                // The panels get their shared settings and a back-reference to this window before
                // any of them is refreshed.
                pnlModules.auditResult = auditResult;
                pnlModules.setRocketLauncherUIini(RLUIini);
                pnlModules.baseWindow = this;
                pnlKeymapper.baseWindow = this;
                pnlPause.setPauseini(Pauseini);
                pnlPause.setRLini(RLini);

                int tabIndex = 0;
                // If the stored text is not a number, TryParse leaves 0, so the first tab is
                // selected.
                Int32.TryParse(RLUIini.lasttabselection, out tabIndex);
                tabMain.SelectedIndex = tabIndex;

                // One entry of the list is left out of the count; for example, 11 entries display
                // "10 Systems found".
                lblSystem.Content = (systems_list.Count - 1) + " Systems found";

                // Loading modules and keymapper profiles at startup is optional and controlled by
                // RLUIini.
                if (RLUIini.loadmodulesatstartup)
                {
                    logger.Debug("Loading Modules");
                    App.AddSplashMessage("Loading Modules");
                    pnlModules.refreshModulesList(false);
                }
                if (RLUIini.loadprofilesatstartup)
                {
                    logger.Debug("Loading Keymapper Profiles");
                    App.AddSplashMessage("Loading Keymapper Profiles");
                    pnlKeymapper.refreshProfilesList();
                }
                
                updateButtonVisibility();

                clearAuditMessages();

                pnlRLUI.checkIfRLisRunning(true);

                App.AddSplashMessage("Initializing tooltip data");
                // Each private setter raises no notification, so each load is followed by an
                // explicit OnPropertyChanged.
                rlglobalini = new HashedIniData(settings_folder + "\\Global RocketLauncher.ini");
                this.OnPropertyChanged(new PropertyChangedEventArgs("rlglobalini"));
                bezelglobalini = new HashedIniData(settings_folder + "\\Global Bezel.ini");
                this.OnPropertyChanged(new PropertyChangedEventArgs("bezelglobalini"));
                pauseglobalini = new HashedIniData(settings_folder + "\\Global Pause.ini");
                this.OnPropertyChanged(new PropertyChangedEventArgs("pauseglobalini"));
                fillPopupsList();

                GamesContextMenu.Visibility = Visibility.Collapsed;

                createGameGridHeaderPopup();

                // The window registers itself as a popup listener with the pause panel, since it
                // implements Util.PopupListener.
                pnlPause.addPopupListener(this);

                myTimer.Tick += new EventHandler(TimerEventProcessor);
                myTimer.Interval = myTimerInterval;
                myTimer.Start();

                eeTimer.Tick += new EventHandler(EETimerEventProcessor);
                eeTimer.Interval = eeTimerInterval;
                eeTimer.Start();

                PreviewKeyDown += KewDownPreview;

                try
                {
                    // If the hotkey cannot be registered, the error is only logged and startup
                    // continues without it.
                    int tryRegister = hook.RegisterHotKey(Util.ModifierKeys.Alt | Util.ModifierKeys.Control, System.Windows.Forms.Keys.Q);
                    hook.KeyPressed += new EventHandler<Util.KeyPressedEventArgs>(RocketLauncher_Kill);
                }
                catch (Exception ex2)
                {
                    logger.Error("Couldn't register RL panic mode hotkey", ex2);
                }
            }
            catch (Exception ex) 
            {
                // The error is logged and then rethrown, so construction fails; the finally block
                // still runs.
                logger.Error(ex.Message, ex);
                throw (ex);
            } 
            finally
            {
                // Runs on success and on failure alike: the splash shows "Done!", isStarting is
                // cleared and App.LoadComplete is called.
                App.AddSplashMessage("Done!");
                _isStarting = false;
                App.LoadComplete();
            }
            // Reached only after the constructor's try block completes without an exception, so a
            // failed startup never checks for updates.
            if (RLUIini.checkupdatesatstartup)
            {
                // A one-shot 500 ms timer. It stops itself on the first tick, then queues the
                // check on the dispatcher at Background priority, so the check runs after the
                // window has finished its more urgent work.
                System.Windows.Forms.Timer updateTimer = new System.Windows.Forms.Timer();
                updateTimer.Tick += delegate(System.Object o, EventArgs e) {
                    updateTimer.Stop();
                    UpdateRunnerDispatcher.Invoke(new Action(() => {
                        checkForUpdates();
                    }), DispatcherPriority.Background);
                };
                updateTimer.Interval = 500;
                updateTimer.Start();
            }
        }

        /// <summary>
        /// All five buttons come from XAML and must exist. Each one is shown or collapsed according
        /// to what the current database plugin can do.
        /// </summary>
        void updateButtonVisibility()
        {
            if (btCreateSystem != null && btDeleteSystem != null && btRenameSystem != null && btEditDatabase != null && btGenerateDatabase != null)
            {
                btCreateSystem.Visibility = DatabasePluginManager.getCurrentDatabasePlugin().canCreateSystem() ? Visibility.Visible : Visibility.Collapsed;
                btDeleteSystem.Visibility = DatabasePluginManager.getCurrentDatabasePlugin().canDeleteSystem() ? Visibility.Visible : Visibility.Collapsed;
                btRenameSystem.Visibility = DatabasePluginManager.getCurrentDatabasePlugin().canRenameSystem() ? Visibility.Visible : Visibility.Collapsed;
                btEditDatabase.Visibility = DatabasePluginManager.getCurrentDatabasePlugin().canEditSystemDatabase() ? Visibility.Visible : Visibility.Collapsed;
                btGenerateDatabase.Visibility = DatabasePluginManager.getCurrentDatabasePlugin().canCreateSystemDatabase() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Failures become a warning and a log entry instead of an exception, so a failed check
        /// does not interrupt the deferred startup call.
        /// </summary>
        void checkForUpdates()
        {
            try
            {
                this.pnlRLUI.CheckForUpdates(false);
            }
            catch (Exception ex)
            {
                Util.WarningBucket.getInstance().addWarning("Error contacting the update repository");
                logger.Error("Error while checking for updates on startup", ex);
            }
        }
    }
}
