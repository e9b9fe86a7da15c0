using System;
using System.Linq;
using System.Timers;
using System.IO.Ports;
using System.Windows;
using System.Windows.Input;
using System.Media;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.ComponentModel;
using System.Data.SQLite;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Team;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Controls;
using System.ServiceModel.Syndication;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using TrinetNtfs.Win;

namespace RocketLauncher.UI.Forms
{
    public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener
    {
        ObservableCollection<GameSystem> systemsDB;
        /* Global */
        private static RocketLauncherUIIni RLUIINI;
        /// <summary>
        /// Static, like RLUIINI and GeneralRLINI, so one FrontendIni is shared by every BaseWindow.
        /// The INI fields without static belong to a single window.
        /// </summary>
        private static FrontendIni FRONTENDINI;
        private EmulatorIni EMULATORSINI;
        private GameIni GAMESINI;
        private RocketLauncherIni RLINI;
        private static GeneralRocketLauncherIni GeneralRLINI;
        private PauseIni PAUSEINI;
        private BezelIni BEZELINI;
        private PluginsIni PLUGINSINI;

        //Audit
        private AuditResult LastActiveAudit = null;
        private string _main_folder;
        private string _RLUIPath;
        /// <summary>
        /// Public and static: shared by all windows and reachable without a BaseWindow instance.
        /// </summary>
        public static string settings_folder;
        /// <summary>
        /// Static, so one list is shared by every window. Replacing the collection does not raise
        /// PropertyChanged, because no instance event covers it.
        /// </summary>
        public static ObservableCollection<GameSystem> SystemsList;
        ObservableCollection<ComboBoxItemString> AlphaListValues;
        private GameXmlList lastloaded_gameslist;
        //Full Audit
        private GameAuditor full_gameauditor = null;
        //Animations
        FadeAnimations fadeAnimations;
        private string lastSelectedSystem;

        private string _previousSystemButtonTooltip;

        private string _eeImage;
        private string _selectedSystemName;
        /// <summary>
        /// Rebuilt from the INI each time selectedSystemName changes to a non-empty value that has
        /// an "ems" entry.
        /// </summary>
        private ObservableCollection<SystemXml> SystemList;
        private string lastSelectedEmulator;

        //RLUI Variables
        private bool _ahk_keymapper_advancedMode;
        private TabItem currentSelectedTab;
        private ICollectionView games_view;

        private HashedIniData emulatorsIniHash;
        private HashedIniData gamesIniHash;
        private HashedIniData rocketLauncherIniHash;

        public string previousSystemButtonTooltip
        {
            get
            {
                return _previousSystemButtonTooltip;
            }
            set
            {
                // Same-value guard: assigning the current tooltip again raises no change event.
                if (_previousSystemButtonTooltip != value)
                {
                    _previousSystemButtonTooltip = value;
                    // The name passed here must match the property's own name for WPF bindings to
                    // pick up the change.
                    OnPropertyChanged("previousSystemButtonTooltip");
                }
            }
        }
        public string eeImage
        {
            get
            {
                return _eeImage;
            }
            set
            {
                // Same-value guard: assigning the current string again raises no change event.
                if (_eeImage != value)
                {
                    _eeImage = value;
                    OnPropertyChanged("eeImage");
                }
            }
        }
        public string selectedSystemName
        {
            get
            {
                return _selectedSystemName;
            }
            set
            {
                // An equal value returns early. Setting the same system name again neither raises
                // PropertyChanged nor rebuilds the emulator list.
                if (_selectedSystemName != value)
                {
                    _selectedSystemName = value;
                    // The change is announced before the list is rebuilt. Listeners reacting to
                    // selectedSystemName run while lstSystem still shows the previous system's
                    // emulators.
                    OnPropertyChanged("selectedSystemName");


                    // Reads the field just assigned, so the lookup below always uses the new
                    // value.
                    string selected_system = _selectedSystemName;

                    // A null or empty name is still announced, but the emulator list is left as it
                    // was.
                    if (!String.IsNullOrEmpty(selected_system))
                    {
                        // Runs before EMULATORSINI.iniDataStruct is queried below; keep it ahead
                        // of the lookup.
                        claim_emulatorsini_hash();

                        // A fresh collection is built on every system change, so rows from the
                        // previous system never carry over. It is filled completely before being
                        // handed to lstSystem.
                        SystemList = new ObservableCollection<SystemXml>();

                        // The key must match exactly, using case-sensitive ordinal string
                        // equality. FirstOrDefault yields null when no such key exists. This query
                        // only checks that the key exists; the value itself is read again through
                        // the indexer below.
                        var node = (from i in EMULATORSINI.iniDataStruct["data"]
                                    where i.Name == "ems" + selected_system
                                    select i).FirstOrDefault();

                        // With no "ems" entry, lstSystem is not rebound and keeps its current
                        // ItemsSource. With an entry whose value is empty, the new empty
                        // SystemList is bound instead.
                        if (node != null)
                        {
                            string ems_children = node._value;

                            if (!String.IsNullOrEmpty(ems_children))
                            {
                                // The emulator list lives in the value of the key "ems" plus the
                                // system name and is split on Environment.NewLine with empty
                                // entries kept. For a system "Nintendo 64" whose value is
                                // "EmuA=lbl1\r\nEmuB=lbl2", the key is "emsNintendo 64" and two
                                // SystemXml rows come out: EmuA with labels lbl1, and EmuB with
                                // labels lbl2.
                                var data = EMULATORSINI.iniDataStruct["data"]["ems" + selected_system].Split(new[] { System.Environment.NewLine }, StringSplitOptions.None);

                                // GetUpperBound(0) + 1 equals data.Length, so every line of the
                                // split value is visited once, in file order.
                                for (int i = 0; i < data.GetUpperBound(0) + 1; i++)
                                {
                                    // Each line is split on every '='. Element 0 becomes emuname
                                    // and element 1 becomes labels; any further elements are not
                                    // stored.
                                    var newdta = data[i].Split('=');
                                    SystemXml newSystem = new SystemXml();
                                    newSystem.emuname = newdta[0];
                                    newSystem.labels = newdta[1];

                                    SystemList.Add(newSystem);
                                }
                            }

                            lstSystem.ItemsSource = SystemList;
                        }
                    }
                }
            }
        }

        private static string rluiIniPath;
        /// <summary>
        /// This property is static and the event is per instance, so its setter raises no
        /// PropertyChanged. Bindings to it do not see later changes. The equality check only skips
        /// a redundant assignment.
        /// </summary>
        public static string RLUI_IniPath
        {
            get
            {
                return rluiIniPath;
            }
            set
            {
                if (rluiIniPath != value)
                {
                    rluiIniPath = value;
                }
            }
        }
        private string rluiPathValue;
        /// <summary>
        /// Unlike the static RLUI_IniPath, this is an instance property and notifies bindings on
        /// every real change.
        /// </summary>
        public string RLUIPath
        {
            get
            {
                return rluiPathValue;
            }
            set
            {
                if (rluiPathValue != value)
                {
                    rluiPathValue = value;
                    OnPropertyChanged("RLUIPath");
                }
            }
        }

        private string rocketLauncherDirectory;
        public string RocketLauncherDirectory
        {
            get
            {
                return rocketLauncherDirectory;
            }
            set
            {
                if (rocketLauncherDirectory != value)
                {
                    rocketLauncherDirectory = value;
                    OnPropertyChanged("RocketLauncherDirectory");
                }
            }
        }

        #region WORKING CODE START
        private ObservableCollection<ComboBoxItemString> _lstData;
        /// <summary>
        /// Notifies only when a different collection instance is assigned. Items added to the same
        /// ObservableCollection are reported by the collection itself.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> lstSystemItems
        {
            get
            {
                return _lstData;
            }
            set
            {
                if (_lstData != value)
                {
                    _lstData = value;
                    OnPropertyChanged("lstSystemItems");
                }
            }
        }


        #endregion WORKING CODE END

        /// <summary>
        /// A single static RoutedCommand shared by every BaseWindow.
        /// </summary>
        private static RoutedCommand rlCommand = new RoutedCommand();
        #region WORKING CODE START1
        public RelayCommand _launchwithCommand;
        public RelayCommand launchwith
        {

            get
            {
                // Created on first read and cached, so every binding to launchwith gets the same
                // RelayCommand instance. The command parameter x is not used.
                return _launchwithCommand ?? (_launchwithCommand = new RelayCommand(x =>
                 {
                     launch_game_with();
                 }));
            }
        }
        public RelayCommand _mediaCommand;
        public RelayCommand media
        {

            get
            {
                // Lazily created once and then reused, like launchwith; the parameter x is not
                // used.
                return _mediaCommand ?? (_mediaCommand = new RelayCommand(x =>
                 {
                     // Count > 0 and < 2 means exactly one row. No selection and a multi-row
                     // selection both get the same prompt.
                     if (grdGamesDb.SelectedItems.Count > 0 && grdGamesDb.SelectedItems.Count < 2)
                     {
                         GameSystem system_common_data = GameDataCommon();
                         string sysname = system_common_data.rlname;
                         GamesDb game = (GamesDb)grdGamesDb.SelectedItem;
                         // Writes the current system's rlname into the selected GamesDb row
                         // itself, before the media paths are opened. The row keeps that value
                         // afterwards.
                         game.selectedlistname = sysname;
                         OpenMediaPaths(game, selected_emu(game.emulator));
                     }
                     else
                     {
                         System.Windows.MessageBox.Show("Select a game.");
                     }
                 }));
            }
        }
        public RelayCommand _browseCommand;
        public RelayCommand browse
        {

            get
            {
                // Lazily created once and then reused; the parameter x is not used.
                return _browseCommand ?? (_browseCommand = new RelayCommand(x =>
                 {
                     // Same single-selection rule as the media command: exactly one row, otherwise
                     // the prompt.
                     if (grdGamesDb.SelectedItems.Count > 0 && grdGamesDb.SelectedItems.Count < 2)
                     {
                         GameSystem system_common_data = GameDataCommon();
                         string sysname = system_common_data.rlname;
                         GamesDb game = (GamesDb)grdGamesDb.SelectedItem;
                         // As in the media command, the selected row is stamped with the current
                         // system's rlname before BrowseSingleGame sees it.
                         game.selectedlistname = sysname;
                         BrowseSingleGame(game, selected_emu(game.emulator));
                     }
                     else
                     {
                         System.Windows.MessageBox.Show("Select a game.");
                     }
                 }));
            }
        }
        public RelayCommand _gameoptionsCommand;
        #endregion WORKING CODE END1


        #region WORKING CODE START2
        public void AddRomButtonClick(object sender, RoutedEventArgs e)
        {

        }
        #endregion WORKING CODE END2

        #region WORKING CODE START3
        public void GameRightClick(object sender, RoutedEventArgs e)
        {

        }
        public void GridGames_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }
        public void GridEmus_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }
        #endregion WORKING CODE END3

        private static BaseWindow _instance;
        /// <summary>
        /// Read-only. It returns whatever _instance holds and is null until that field is assigned.
        /// </summary>
        public static BaseWindow Instance
        {
            get
            {
                return _instance;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local first. A handler removed on another thread between
            // the null check and the call therefore cannot turn into a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Raises the same PropertyChanged event as OnPropertyChanged. In both, the string must
        /// equal the property name exactly, e.g. "eeImage" and not "EeImage", or bindings on that
        /// property do not refresh.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Controls
        /// <summary>
        /// Each field refers to one element of the window. Most settings are a group that shares
        /// one suffix: a label (lbl), an input (txt or cbo), an optional picker button (bt) and a
        /// popup (pop). Renaming one part of a group without the others breaks that pairing.
        /// </summary>
        internal BaseWindow RocketLauncherUI;
        internal Button btPreviousSystem;
        internal Button btCreateSystem;
        internal Button btDeleteSystem;
        internal Button btRenameSystem;
        internal Button btRefreshSystems;
        internal Button btEditDatabase;
        internal TextBox txtFilterSystems;
        internal ListView lstSystem;
        internal Label lblSystem;
        internal Label lblAuditTask;
        internal Label txtAuditTask;
        internal Label txtAuditPercent;
        internal TabControl tabMain;
        internal TabItem tabGeneralSettings;
        internal Button btLaunchFrontend;
        internal Button btFixIniFiles;
        internal Button btUseGlobalGeneralRL;
        internal InfoLabel lblModulesPath;
        internal TextBox txtModulesPath;
        internal LookupButton btModulesPath;
        internal InfoLabel lblRLMediaPath;
        internal TextBox txtRLMediaPath;
        internal LookupButton btRLMediaPath;
        internal InfoLabel lblRLProfilesPath;
        internal TextBox txtRLProfilesPath;
        internal LookupButton btRLProfilesPath;
        internal InfoLabel lblBaseRomPath;
        internal TextBox txtBaseRomPath;
        internal LookupButton btBaseRomPath;
        internal InfoLabel lblDefaultFrontendPath;
        internal TextBox txtDefaultFrontendPath;
        internal LookupButton btDefaultFrontendPath;
        internal InfoLabel lblEmuIdleShutdown;
        internal TextBox txtEmuIdleShutdown;
        internal InfoLabel lblLaunchPassword;
        internal Button btLaunchPassword;
        internal InfoLabel lblDefaultPlugin;
        internal ComboBox cboDefaultPlugin;
        internal InfoLabel lblErrorSounds;
        internal CheckBox chkErrorSounds;
        internal InfoLabel lblLoggingLevel;
        internal ComboBox cboLoggingLevel;
        internal InfoLabel lblLoggingIncludeModel;
        internal CheckBox chkLoggingIncludeModel;
        internal InfoLabel lblLoggingIncludeFileProperties;
        internal CheckBox chkLoggingIncludeFileProperties;
        internal InfoLabel lblLoggingIncludeDllLogs;
        internal CheckBox chkLoggingIncludeDllLogs;
        internal InfoLabel lblLoggingShowDebugConsole;
        internal CheckBox chkLoggingShowDebugConsole;
        internal InfoLabel lblLoggingShowCommandWindow;
        internal CheckBox chkLoggingShowCommandWindow;
        internal InfoLabel lblLoggingLogCommandWindow;
        internal CheckBox chkLoggingLogCommandWindow;
        internal InfoLabel lblFadeDetectError;
        internal CheckBox chkFadeDetectError;
        internal InfoLabel lblBroadcastWindowTitle;
        internal TextBox txtBroadcastWindowTitle;
        internal Button btUseGlobalControls;
        internal InfoLabel lblExitScriptKey;
        internal TextBox txtExitScriptKey;
        internal InfoLabel lblToggleCursorKey;
        internal TextBox txtToggleCursorKey;
        internal HotKeyButton btToggleCursorKey;
        internal InfoLabel lblNavUp;
        internal TextBox txtNavUp;
        internal HotKeyButton btNavUp;
        internal InfoLabel lblNavDown;
        internal TextBox txtNavDown;
        internal HotKeyButton btNavDown;
        internal InfoLabel lblNavLeft;
        internal TextBox txtNavLeft;
        internal HotKeyButton btNavLeft;
        internal InfoLabel lblNavRight;
        internal TextBox txtNavRight;
        internal HotKeyButton btNavRight;
        internal InfoLabel lblNavSelectionKey;
        internal TextBox txNavSelectionKey;
        internal HotKeyButton btNavSelectionKey;
        internal InfoLabel lblNav2Up;
        internal TextBox txtNav2Up;
        internal HotKeyButton btNav2Up;
        internal InfoLabel lblNav2Down;
        internal TextBox txtNav2Down;
        internal HotKeyButton btNav2Down;
        internal InfoLabel lblNav2Left;
        internal TextBox txtNav2Left;
        internal HotKeyButton btNav2Left;
        internal InfoLabel lblNav2Right;
        internal TextBox txtNav2Right;
        internal HotKeyButton btNav2Right;
        internal InfoLabel lblNav2SelectionKey;
        internal TextBox txNav2SelectionKey;
        internal HotKeyButton btNav2SelectionKey;
        internal InfoLabel lblFadeInInterrupt;
        internal TextBox txtFadeInInterrupt;
        internal HotKeyButton btFadeInInterrupt;
        internal InfoLabel lblMultiGameKey;
        internal TextBox txtMultiGameKey1;
        internal HotKeyButton btMultiGameKey;
        internal InfoLabel lblPauseActivationKey;
        internal TextBox txtPauseActivationKey;
        internal HotKeyButton btPauseActivationKey;
        internal InfoLabel lblPauseBackKey;
        internal TextBox txtPauseBackKey;
        internal HotKeyButton btPauseBackKey;
        internal InfoLabel lblPauseScreenshotKey;
        internal TextBox txtPauseScreenshotKey;
        internal HotKeyButton btPauseScreenshotKey;
        internal InfoLabel lblPauseZoomIn;
        internal TextBox txtPauseZoomIn;
        internal HotKeyButton btPauseZoomIn;
        internal InfoLabel lblPauseZoomOut;
        internal TextBox txtPauseZoomOut;
        internal HotKeyButton btPauseZoomOut;
        internal Button btUseGlobalThirdParty;
        internal InfoLabel lblVDPath;
        internal TextBox txtVDPath;
        internal LookupButton btVDPath;
        internal InfoLabel lblVDAddDrive;
        internal CheckBox chkVDAddDrive;
        internal InfoLabel lblVDDriveLetter;
        internal TextBox txtVDDriveLetter;
        internal InfoLabel lblVDDriveLetterScsi;
        internal TextBox txtVDDriveLetterScsi;
        internal InfoLabel lbl7zPath;
        internal TextBox txt7zPath;
        internal LookupButton bt7zPath;
        internal InfoLabel lblXpadderPath;
        internal TextBox txtXpadderPath;
        internal LookupButton btXpadderPath;
        internal InfoLabel lblJoyToKeyPath;
        internal TextBox txtJoyToKeyPath;
        internal LookupButton btJoyToKeyPath;
        internal InfoLabel lblKMFEProfileName;
        internal TextBox txtKMFEProfileName;
        internal InfoLabel lblKMFEProfile;
        internal ComboBox cboKMFEProfile;
        internal InfoLabel lblEnableRLProfile;
        internal CheckBox chkEnableRLProfile;
        internal InfoLabel lblEnableCustomJoyNames;
        internal CheckBox chkEnableCustomJoyNames;
        internal InfoLabel lblCustomJoyNames;
        internal TextBox txtCustomJoyNames;
        internal JoystickConfigButton btCustomJoyNames;
        internal InfoLabel lblWinipacPath;
        internal TextBox txtWinipacPath;
        internal LookupButton btWinipacPath;
        internal InfoLabel lblCpwizardPath;
        internal TextBox txtCpwizardPath;
        internal LookupButton btCpwizardPath;
        internal InfoLabel lblVJoyPath;
        internal TextBox txtVJoyPath;
        internal LookupButton btVJoyPath;
        internal InfoLabel lblBetabriteEnable;
        internal CheckBox chkBetabriteEnable;
        internal InfoLabel lblBetabritePath;
        internal TextBox txtBetabritePath;
        internal LookupButton btBetabritePath;
        internal InfoLabel lblBetabriteParams;
        internal TextBox txtBetabriteParams;
        internal InfoLabel lblRotatingMethod;
        internal ComboBox cboRotatingMethod;
        internal InfoLabel lblPauseHiToTextPath;
        internal TextBox txtPauseHiToTextPath;
        internal LookupButton btPauseHiToTextPath;
        internal InfoLabel lblLedBlinkyPath;
        internal TextBox txtLedBlinkyPath;
        internal LookupButton btLedBlinkyPath;
        internal InfoLabel lblDxWndPath;
        internal TextBox txtDxWndPath;
        internal LookupButton btDxWndPath;
        internal InfoLabel lblUltramapPath;
        internal TextBox txtUltramapPath;
        internal LookupButton btUltramapPath;
        internal TabItem tabSettings;
        internal Button btUseGlobalRL;
        internal Button btCopyGlobalBase;
        internal Button btMainSettingsPopups;
        internal Button btSystemNotes;
        internal ScrollViewer scrlMainSettings;
        internal InfoLabel lblHideCursor;
        internal ComboBox cboHideCursor;
        internal CustomPopup popHideCursor;
        internal InfoLabel lblHideDesktop;
        internal ComboBox cboHideDesktop;
        internal CustomPopup popHideDesktop;
        internal InfoLabel lblHideTaskbar;
        internal ComboBox cboHideTaskbar;
        internal CustomPopup popHideTaskbar;
        internal InfoLabel lblHideEmu;
        internal ComboBox cboHideEmu;
        internal CustomPopup popHideEmu;
        internal InfoLabel lblHideFrontend;
        internal ComboBox cboHideFrontend;
        internal CustomPopup popHideFrontend;
        internal InfoLabel lblSuspendFrontend;
        internal ComboBox cboSuspendFrontend;
        internal CustomPopup popSuspendFrontend;
        internal InfoLabel lblExitEmuKey;
        internal TextBox txtExitEmuKey;
        internal HotKeyButton btExitEmuKey;
        internal CustomPopup popExitEmuKey;
        internal InfoLabel lblRestoreFEOnExit;
        internal ComboBox cboRestoreFEOnExit;
        internal CustomPopup popRestoreFEOnExit;
        internal InfoLabel lblRestoreResolutionOnExit;
        internal ComboBox cboRestoreResolutionOnExit;
        internal CustomPopup popRestoreResolutionOnExit;
        internal InfoLabel lblVDEnabled;
        internal ComboBox cboVDEnabled;
        internal CustomPopup popVDEnabled;
        internal InfoLabel lblVDUseSCSI;
        internal ComboBox cboVDUseSCSI;
        internal CustomPopup popVDUseSCSI;
        internal InfoLabel lbl7zEnabled;
        internal ComboBox cbo7zEnabled;
        internal CustomPopup pop7zEnabled;
        internal InfoLabel lbl7zDeleteOnExit;
        internal ComboBox cbo7zDeleteOnExit;
        internal CustomPopup pop7zDeleteOnExit;
        internal InfoLabel lbl7zAttachSystem;
        internal ComboBox cbo7zAttachSystem;
        internal CustomPopup pop7zAttachSystem;
        internal InfoLabel lbl7zExtractPath;
        internal TextBox txt7zExtractPath;
        internal LookupButton bt7zExtractPath;
        internal Button bt7zExtractPathClear;
        internal CustomPopup pop7zExtractPath;
        internal InfoLabel lblCpwEnabled;
        internal ComboBox cboCpwEnabled;
        internal CustomPopup popCpwEnabled;
        internal InfoLabel lblCpwCloseOnExit;
        internal ComboBox cboCpwCloseOnExit;
        internal CustomPopup popCpwCloseOnExit;
        internal InfoLabel lblCpwDelay;
        internal TextBox txtCpwDelay;
        internal CustomPopup popCpwDelay;
        internal InfoLabel lblCpwParams;
        internal TextBox txtCpwParams;
        internal CustomPopup popCpwParams;
        internal InfoLabel lblStatisticsEnabled;
        internal ComboBox cboStatisticsEnabled;
        internal CustomPopup popStatisticsEnabled;
        internal InfoLabel lblledblinkyenabled;
        internal ComboBox cboledblinkyenabled;
        internal CustomPopup popledblinkyenabled;
        internal InfoLabel lblledblinkysystemname;
        internal TextBox txtledblinkysystemname;
        internal CustomPopup popledblinkysystemname;
        internal InfoLabel lblRomMatchExtension;
        internal ComboBox cboRomMatchExtension;
        internal CustomPopup popRomMatchExtension;
        internal InfoLabel lblBlockInput;
        internal TextBox txtBlockInput;
        internal CustomPopup popBlockInput;
        internal InfoLabel lblScreenRotationAngle;
        internal ComboBox cboScreenRotationAngle;
        internal CustomPopup popScreenRotationAngle;
        internal InfoLabel lblModeRotationAngle;
        internal ComboBox cboModeRotationAngle;
        internal CustomPopup popModeRotationAngle;
        internal InfoLabel lblSetResolution;
        internal TextBox txtSetResolution;
        internal DisplayEditorButton btSetResolution;
        internal CustomPopup popSetResolution;
        internal InfoLabel lblLaunchBlock;
        internal ComboBox cboLaunchBlock;
        internal CustomPopup popLaunchBlock;
        internal InfoLabel lblErrorLevelReporting;
        internal ComboBox cboErrorLevelReporting;
        internal CustomPopup popErrorLevelReporting;
        internal InfoLabel lblSkipChecks;
        internal ComboBox cboSkipChecks;
        internal Button btUseGlobalControlMaps;
        internal Button btCopyGlobalControlMaps;
        internal Button btControlMapsPopups;
        internal ScrollViewer scrlControlMaps;
        internal InfoLabel lblKeymapperEnabled;
        internal ComboBox cboKeymapperEnabled;
        internal CustomPopup popKeymapperEnabled;
        internal InfoLabel lblKeymapper;
        internal ComboBox cboKeymapper;
        internal CustomPopup popKeymapper;
        internal InfoLabel lblJoyIdsEnabled;
        internal ComboBox cboJoyIdsEnabled;
        internal CustomPopup popJoyIdsEnabled;
        internal InfoLabel lblKeymapperAhkMethod;
        internal ComboBox cboKeymapperAhkMethod;
        internal CustomPopup popKeymapperAhkMethod;
        internal InfoLabel lblJoyIdsPreferredControllers;
        internal TextBox txtJoyIdsPreferredControllers;
        internal JoystickConfigButton btJoyIdsPreferredControllers;
        internal CustomPopup popJoyIdsPreferredControllers;
        internal InfoLabel lblJoyIdsPreferredControllersOnExit;
        internal TextBox txtJoyIdsPreferredControllersOnExit;
        internal JoystickConfigButton btJoyIdsPreferredControllersOnExit;
        internal CustomPopup popJoyIdsPreferredControllersOnExit;
        internal InfoLabel lblKeyboardEncoderEnabled;
        internal ComboBox cboKeyboardEncoderEnabled;
        internal CustomPopup popKeyboardEncoderEnabled;
        internal InfoLabel lblKeyboardEncoder;
        internal ComboBox cboKeyboardEncoder;
        internal CustomPopup popKeyboardEncoder;
        internal InfoLabel lblServostikEnabled;
        internal ComboBox cboServostikEnabled;
        internal CustomPopup popServostikEnabled;
        internal InfoLabel lblServostikExitMode;
        internal ComboBox cboServostikExitMode;
        internal CustomPopup popServostikExitMode;
        internal InfoLabel lblUltramapEnabled;
        internal ComboBox cboUltramapEnabled;
        internal CustomPopup popUltramapEnabled;
        internal InfoLabel lblvjoyenabled;
        internal ComboBox cbolblvjoyenabled;
        internal CustomPopup popvjoyenabled;
        internal Button btTestFadeSystem;
        internal Button btTestFade7zSystem;
        internal Button btUseGlobalFade;
        internal Button btCopyGlobalFade;
        internal Button btSaveFadeProfile;
        internal Button btLoadFadeProfile;
        internal Button btFadeGeneralPopups;
        internal ScrollViewer scrlFadeGeneral;
        internal InfoLabel lblFadeLayerInterpolation;
        internal ComboBox cboFadeLayerInterpolation;
        internal CustomPopup popFadeLayerInterpolation;
        internal InfoLabel lblFadeRomLayersOnly;
        internal ComboBox cboFadeRomLayersOnly;
        internal CustomPopup popFadeRomLayersOnly;
        internal InfoLabel lblFadeBaseResolutionWidth;
        internal TextBox txtFadeBaseResolutionWidth;
        internal CustomPopup popFadeBaseResolutionWidth;
        internal InfoLabel lblFadeBaseResolutionHeight;
        internal TextBox txtFadeBaseResolutionHeight;
        internal CustomPopup popFadeBaseResolutionHeight;
        internal InfoLabel lblFadeMuteEmulator;
        internal ComboBox cboFadeMuteEmulator;
        internal CustomPopup popFadeMuteEmulator;
        internal InfoLabel lblFadeUseBackgrounds;
        internal ComboBox cboFadeUseBackgrounds;
        internal CustomPopup popFadeUseBackgrounds;
        internal InfoLabel lblFadeClickThrough;
        internal ComboBox cboFadeClickThrough;
        internal CustomPopup popFadeClickThrough;
        internal InfoLabel lblFadeInEnabled;
        internal ComboBox cboFadeInEnabled;
        internal CustomPopup popFadeInEnabled;
        internal InfoLabel lblFadeInTransAnim;
        internal ComboBox cboFadeInTransAnim;
        internal CustomPopup popFadeInTransAnim;
        internal InfoLabel lblFadeInDuration;
        internal TextBox txtFadeInDuration;
        internal CustomPopup popFadeInDuration;
        internal InfoLabel lblFadeInDelay;
        internal TextBox txtFadeInDelay;
        internal CustomPopup popFadeInDelay;
        internal InfoLabel lblFadeInExitDelay;
        internal TextBox txtFadeInExitDelay;
        internal CustomPopup popFadeInExitDelay;
        internal InfoLabel lblFadeSounds;
        internal ComboBox cboFadeSounds;
        internal CustomPopup popFadeSounds;
        internal InfoLabel lblFadeOutEnabled;
        internal ComboBox cboFadeOutEnabled;
        internal CustomPopup popFadeOutEnabled;
        internal InfoLabel lblFadeOutTransAnim;
        internal ComboBox cboFadeOutTransAnim;
        internal CustomPopup popFadeOutTransAnim;
        internal InfoLabel lblFadeOutDuration;
        internal TextBox txtFadeOutDuration;
        internal CustomPopup popFadeOutDuration;
        internal InfoLabel lblFadeOutDelay;
        internal TextBox txtFadeOutDelay;
        internal CustomPopup popFadeOutDelay;
        internal InfoLabel lblFadeOutExitDelay;
        internal TextBox txtFadeOutExitDelay;
        internal CustomPopup popFadeOutExitDelay;
        internal InfoLabel lblFadeOutExtraScreen;
        internal ComboBox cboFadeOutExtraScreen;
        internal CustomPopup popFadeOutExtraScreen;
        internal InfoLabel lblFadeLayer1Color;
        internal TextBox txtFadeLayer1Color;
        internal ColorLabel bgFadeLayer1Color;
        internal CustomPopup popFadeLayer1Color;
        internal InfoLabel lblFadeLayer1Stretch;
        internal ComboBox cboFadeLayer1Stretch;
        internal CustomPopup popFadeLayer1Stretch;
        internal InfoLabel lblFadeLayer2Prefix;
        internal TextBox txtFadeLayer2Prefix;
        internal CustomPopup popFadeLayer2Prefix;
        internal InfoLabel lblFadeLayer2X;
        internal TextBox txtFadeLayer2X;
        internal CustomPopup popFadeLayer2X;
        internal InfoLabel lblFadeLayer2Y;
        internal TextBox txtFadeLayer2Y;
        internal CustomPopup popFadeLayer2Y;
        internal InfoLabel lblFadeLayer2W;
        internal TextBox txtFadeLayer2W;
        internal CustomPopup popFadeLayer2W;
        internal InfoLabel lblFadeLayer2H;
        internal TextBox txtFadeLayer2H;
        internal CustomPopup popFadeLayer2H;
        internal InfoLabel lblFadeLayer2Alig;
        internal ComboBox cboFadeLayer2Alig;
        internal CustomPopup popFadeLayer2Alig;
        internal InfoLabel lblLayer2Adjust;
        internal TextBox txtLayer2Adjust;
        internal CustomPopup popLayer2Adjust;
        internal InfoLabel lblLayer2Padding;
        internal TextBox txtLayer2Padding;
        internal CustomPopup popLayer2Padding;
        internal InfoLabel lblFadeLayer3StaticPrefix;
        internal TextBox txtFadeLayer3StaticPrefix;
        internal CustomPopup popFadeLayer3StaticPrefix;
        internal InfoLabel lblFadeLayer3StaticX;
        internal TextBox txtFadeLayer3StaticX;
        internal CustomPopup popFadeLayer3StaticX;
        internal InfoLabel lblFadeLayer3StaticY;
        internal TextBox txtFadeLayer3StaticY;
        internal CustomPopup popFadeLayer3StaticY;
        internal InfoLabel lblFadeLayer3StaticW;
        internal TextBox txtFadeLayer3StaticW;
        internal CustomPopup popFadeLayer3StaticW;
        internal InfoLabel lblFadeLayer3StaticH;
        internal TextBox txtFadeLayer3StaticH;
        internal CustomPopup popFadeLayer3StaticH;
        internal InfoLabel lblFadeLayer3StaticAlig;
        internal ComboBox cboFadeLayer3StaticAlig;
        internal CustomPopup popFadeLayer3StaticAlig;
        internal InfoLabel lblLayer3StaticAdjust;
        internal TextBox txtLayer3StaticAdjust;
        internal CustomPopup popLayer3StaticAdjust;
        internal InfoLabel lblLayer3StaticPadding;
        internal TextBox txtLayer3StaticPadding;
        internal CustomPopup popLayer3StaticPadding;
        internal InfoLabel lblLayer4Pos;
        internal ComboBox cboLayer4Pos;
        internal CustomPopup popLayer4Pos;
        internal InfoLabel lblLayer4X;
        internal TextBox txtLayer4X;
        internal CustomPopup popLayer4X;
        internal InfoLabel lblLayer4Y;
        internal TextBox txtLayer4Y;
        internal CustomPopup popLayer4Y;
        internal InfoLabel lblLayer4W;
        internal TextBox txtLayer4W;
        internal CustomPopup popLayer4W;
        internal InfoLabel lblLayer4H;
        internal TextBox txtLayer4H;
        internal CustomPopup popLayer4H;
        internal InfoLabel lblLayer4FPS;
        internal TextBox txtLayer4FPS;
        internal CustomPopup popLayer4FPS;
        internal InfoLabel lblLayer4Adjust;
        internal TextBox txtLayer4Adjust;
        internal CustomPopup popLayer4Adjust;
        internal InfoLabel lblLayer4Padding;
        internal TextBox txtLayer4Padding;
        internal CustomPopup popLayer4Padding;
        internal InfoLabel lblLayerAnimatedGifTranspColor;
        internal TextBox txtLayerAnimatedGifTranspColor;
        internal ColorLabel bgLayerAnimatedGifTranspColor;
        internal CustomPopup popLayerAnimatedGifTranspColor;
        internal Button btUseGlobalFadeInfo;
        internal Button btCopyGlobalFadeInfo;
        internal Button btFadeInfoPopups;
        internal ScrollViewer scrlFadeInfo;
        internal InfoLabel lblFadeFont;
        internal ComboBox cboFadeFont;
        internal CustomPopup popFadeFont;
        internal InfoLabel lblFadeRomDesc;
        internal ComboBox cboFadeRomDesc;
        internal CustomPopup popFadeRomDesc;
        internal InfoLabel lblFadeRomSystem;
        internal ComboBox cboFadeRomSystem;
        internal CustomPopup popFadeRomSystem;
        internal InfoLabel lblFadeRomYear;
        internal ComboBox cboFadeRomYear;
        internal CustomPopup popFadeRomYear;
        internal InfoLabel lblFadeRomGenre;
        internal ComboBox cboFadeRomGenre;
        internal CustomPopup popFadeRomGenre;
        internal InfoLabel lblFadeRomPublisher;
        internal ComboBox cboFadeRomPublisher;
        internal CustomPopup popFadeRomPublisher;
        internal InfoLabel lblFadeRomDeveloper;
        internal ComboBox cboFadeRomDeveloper;
        internal CustomPopup popFadeRomDeveloper;
        internal InfoLabel lblFadeRomRating;
        internal ComboBox cboFadeRomRating;
        internal CustomPopup popFadeRomRating;
        internal InfoLabel lblFadeRomTxtPlacement;
        internal ComboBox cboFadeRomTxtPlacement;
        internal CustomPopup popFadeRomTxtPlacement;
        internal InfoLabel lblFadeRomTxtMargin;
        internal TextBox txtFadeRomTxtMargin;
        internal CustomPopup popFadeRomTxtMargin;
        internal InfoLabel lblFadeRomInfoOrder;
        internal TextBox txtFadeRomInfoOrder;
        internal ListOptionsButton btFadeRomInfoOrder;
        internal CustomPopup popFadeRomInfoOrder;
        internal InfoLabel lblFadeRomText1Opt;
        internal TextBox txtFadeRomText1Opt;
        internal TextOptionsButton btFadeRomText1Opt;
        internal CustomPopup popFadeRomText1Opt;
        internal InfoLabel lblFadeRomText2Opt;
        internal TextBox txtFadeRomText2Opt;
        internal TextOptionsButton btFadeRomText2Opt;
        internal CustomPopup popFadeRomText2Opt;
        internal InfoLabel lblFadeRomText3Opt;
        internal TextBox txtFadeRomText3Opt;
        internal TextOptionsButton btFadeRomText3Opt;
        internal CustomPopup popFadeRomText3Opt;
        internal InfoLabel lblFadeRomText4Opt;
        internal TextBox txtFadeRomText4Opt;
        internal TextOptionsButton btFadeRomText4Opt;
        internal CustomPopup popFadeRomText4Opt;
        internal InfoLabel lblFadeRomText5Opt;
        internal TextBox txtFadeRomText5Opt;
        internal TextOptionsButton btFadeRomText5Opt;
        internal CustomPopup popFadeRomText5Opt;
        internal InfoLabel lblFadeRomText6Opt;
        internal TextBox txtFadeRomText6Opt;
        internal TextOptionsButton btFadeRomText6Opt;
        internal CustomPopup popFadeRomText6Opt;
        internal InfoLabel lblFadeRomText7Opt;
        internal TextBox txtFadeRomText7Opt;
        internal TextOptionsButton btFadeRomText7Opt;
        internal CustomPopup popFadeRomText7Opt;
        internal InfoLabel lblFadeStatsNrTimesPlayed;
        internal ComboBox cboFadeStatsNrTimesPlayed;
        internal CustomPopup popFadeStatsNrTimesPlayed;
        internal InfoLabel lblFadeStatsLastTimePlayed;
        internal ComboBox cboFadeStatsLastTimePlayed;
        internal CustomPopup popFadeStatsLastTimePlayed;
        internal InfoLabel lblFadeStatsAverageTimePlayed;
        internal ComboBox cboFadeStatsAverageTimePlayed;
        internal CustomPopup popFadeStatsAverageTimePlayed;
        internal InfoLabel lblFadeStatsTotalTimePlayed;
        internal ComboBox cboFadeStatsTotalTimePlayed;
        internal CustomPopup popFadeStatsTotalTimePlayed;
        internal InfoLabel lblFadeStatsSystemTotalPlayedTime;
        internal ComboBox cboFadeStatsSystemTotalPlayedTime;
        internal CustomPopup popFadeStatsSystemTotalPlayedTime;
        internal InfoLabel lblFadeStatsGlobalTotalPlayedTime;
        internal ComboBox cboFadeStatsGlobalTotalPlayedTime;
        internal CustomPopup popFadeStatsGlobalTotalPlayedTime;
        internal InfoLabel lblFadeStatsInfoTextPlacement;
        internal ComboBox cboFadeStatsInfoTextPlacement;
        internal CustomPopup popFadeStatsInfoTextPlacement;
        internal InfoLabel lblFadeStatsInfoOrder;
        internal TextBox txtFadeStatsInfoOrder;
        internal ListOptionsButton btFadeStatsInfoOrder;
        internal CustomPopup popFadeStatsInfoOrder;
        internal InfoLabel lblFadeStatsInfoTextMargin;
        internal TextBox txtFadeStatsInfoTextMargin;
        internal CustomPopup popFadeStatsInfoTextMargin;
        internal InfoLabel lblFadeStatsInfoText1Options;
        internal TextBox txtFadeStatsInfoText1Options;
        internal TextOptionsButton btFadeStatsInfoText1Options;
        internal CustomPopup popFadeStatsInfoText1Options;
        internal InfoLabel lblFadeStatsInfoText2Options;
        internal TextBox txtFadeStatsInfoText2Options;
        internal TextOptionsButton btFadeStatsInfoText2Options;
        internal CustomPopup popFadeStatsInfoText2Options;
        internal InfoLabel lblFadeStatsInfoText3Options;
        internal TextBox txtFadeStatsInfoText3Options;
        internal TextOptionsButton btFadeStatsInfoText3Options;
        internal CustomPopup popFadeStatsInfoText3Options;
        internal InfoLabel lblFadeStatsInfoText4Options;
        internal TextBox txtFadeStatsInfoText4Options;
        internal TextOptionsButton btFadeStatsInfoText4Options;
        internal CustomPopup popFadeStatsInfoText4Options;
        internal InfoLabel lblFadeStatsInfoText5Options;
        internal TextBox txtFadeStatsInfoText5Options;
        internal TextOptionsButton btFadeStatsInfoText5Options;
        internal CustomPopup popFadeStatsInfoText5Options;
        internal InfoLabel lblFadeStatsInfoText6Options;
        internal TextBox txtFadeStatsInfoText6Options;
        internal TextOptionsButton btFadeStatsInfoText6Options;
        internal CustomPopup popFadeStatsInfoText6Options;
        internal Button btUseGlobalFadeBar;
        internal Button btCopyGlobalFadeBar;
        internal Button btFadeProgressPopups;
        internal ScrollViewer scrlFadeProgress;
        internal InfoLabel lblLayer3Animation;
        internal ComboBox cboLayer3Animation;
        internal CustomPopup popLayer3Animation;
        internal InfoLabel lblLayer37zType;
        internal ComboBox cboLayer37zType;
        internal CustomPopup popLayer37zType;
        internal InfoLabel lblLayer3Show7zProg;
        internal ComboBox cboLayer3Show7zProg;
        internal CustomPopup popLayer3Show7zProg;
        internal InfoLabel lblLayer3X;
        internal TextBox txtLayer3X;
        internal CustomPopup popLayer3X;
        internal InfoLabel lblLayer3Y;
        internal TextBox txtLayer3Y;
        internal CustomPopup popLayer3Y;
        internal InfoLabel lblLayer3W;
        internal TextBox txtLayer3W;
        internal CustomPopup popLayer3W;
        internal InfoLabel lblLayer3H;
        internal TextBox txtLayer3H;
        internal CustomPopup popLayer3H;
        internal InfoLabel lblfadeprogressduration;
        internal TextBox txtfadeprogressduration;
        internal CustomPopup popfadeprogressduration;
        internal InfoLabel lblLayer3Padding;
        internal TextBox txtLayer3Padding;
        internal CustomPopup popLayer3Padding;
        internal InfoLabel lblLayer37zAnimation;
        internal ComboBox cboLayer37zAnimation;
        internal CustomPopup popLayer37zAnimation;
        internal InfoLabel lblLayer3Alig;
        internal ComboBox cboLayer3Alig;
        internal CustomPopup popLayer3Alig;
        internal InfoLabel lblLayer3Adjust;
        internal TextBox txtLayer3Adjust;
        internal CustomPopup popLayer3Adjust;
        internal InfoLabel lblLayer3Speed;
        internal TextBox txtLayer3Speed;
        internal CustomPopup popLayer3Speed;
        internal InfoLabel lblLayer3Repeat;
        internal TextBox txtLayer3Repeat;
        internal CustomPopup popLayer3Repeat;
        internal InfoLabel lblLayer3ShadowImgTransparency;
        internal TextBox txtLayer3ShadowImgTransparency;
        internal CustomPopup popLayer3ShadowImgTransparency;
        internal InfoLabel lblfadebar;
        internal ComboBox cbofadebar;
        internal CustomPopup popfadebar;
        internal InfoLabel lblfadebarBack;
        internal ComboBox cbofadebarBack;
        internal CustomPopup popfadebarBack;
        internal InfoLabel lblfadebarBackColor;
        internal TextBox txtfadebarBackColor;
        internal ColorLabel bgfadebarBackColor;
        internal CustomPopup popfadebarBackColor;
        internal InfoLabel lblfadebarColor;
        internal TextBox txtfadebarColor;
        internal ColorLabel bgfadebarColor;
        internal CustomPopup popfadebarColor;
        internal InfoLabel lblfadebarHatchStyle;
        internal TextBox txtfadebarHatchStyle;
        internal CustomPopup popfadebarHatchStyle;
        internal InfoLabel lblfadebarHeight;
        internal TextBox txtfadebarHeight;
        internal CustomPopup popfadebarHeight;
        internal InfoLabel lblfadebarRadius;
        internal TextBox txtfadebarRadius;
        internal CustomPopup popfadebarRadius;
        internal InfoLabel lblfadebarXoffset;
        internal TextBox txtfadebarXoffset;
        internal CustomPopup popfadebarXoffset;
        internal InfoLabel lblfadebarYoffset;
        internal TextBox txtfadebarYoffset;
        internal CustomPopup popfadebarYoffset;
        internal InfoLabel lblFade7zProgressMode;
        internal ComboBox cboFade7zProgressMode;
        internal CustomPopup popFade7zProgressMode;
        internal InfoLabel lblfadebarWindow;
        internal ComboBox cbofadebarWindow;
        internal CustomPopup popfadebarWindow;
        internal InfoLabel lblfadebarWindowX;
        internal TextBox txtfadebarWindowX;
        internal CustomPopup popfadebarWindowX;
        internal InfoLabel lblfadebarWindowY;
        internal TextBox txtfadebarWindowY;
        internal CustomPopup popfadebarWindowY;
        internal InfoLabel lblfadebarWindowWidth;
        internal TextBox txtfadebarWindowWidth;
        internal CustomPopup popfadebarWindowWidth;
        internal InfoLabel lblfadebarWindowHeight;
        internal TextBox txtfadebarWindowHeight;
        internal CustomPopup popfadebarWindowHeight;
        internal InfoLabel lblfadebarWindowRadius;
        internal TextBox txtfadebarWindowRadius;
        internal CustomPopup popfadebarWindowRadius;
        internal InfoLabel lblfadebarWindowMargin;
        internal TextBox txtfadebarWindowMargin;
        internal CustomPopup popfadebarWindowMargin;
        internal InfoLabel lblfadebarWindowHatchStyle;
        internal TextBox txtfadebarWindowHatchStyle;
        internal CustomPopup popfadebarWindowHatchStyle;
        internal InfoLabel lblfadebarPercText;
        internal ComboBox cbofadebarPercText;
        internal CustomPopup popfadebarPercText;
        internal InfoLabel lblTxt1;
        internal TextBox txtTxt1;
        internal CustomPopup popTxt1;
        internal InfoLabel lblTxt3;
        internal TextBox txtTxt3;
        internal CustomPopup popTxt3;
        internal InfoLabel lblTxt1X;
        internal TextBox txtTxt1X;
        internal CustomPopup popTxt1X;
        internal InfoLabel lblTxt1Y;
        internal TextBox txtTxt1Y;
        internal CustomPopup popTxt1Y;
        internal InfoLabel lblTxt1Options;
        internal TextBox txtTxt1Options;
        internal TextOptionsButton btTxt1Options;
        internal CustomPopup popTxt1Options;
        internal InfoLabel lblfadebarInfoText;
        internal ComboBox cbofadebarInfoText;
        internal CustomPopup popfadebarInfoText;
        internal InfoLabel lblTxt2;
        internal TextBox txtTxt2;
        internal CustomPopup popTxt2;
        internal InfoLabel lblTxt4;
        internal TextBox txtTxt4;
        internal CustomPopup popTxt4;
        internal InfoLabel lblTxt2X;
        internal TextBox txtTxt2X;
        internal CustomPopup popTxt2X;
        internal InfoLabel lblTxt2Y;
        internal TextBox txtTxt2Y;
        internal CustomPopup popTxt2Y;
        internal InfoLabel lblTxt2Options;
        internal TextBox txtTxt2Options;
        internal TextOptionsButton btTxt2Options;
        internal CustomPopup popTxt2Options;
        internal InfoLabel lblFadeExtractionTime;
        internal ComboBox cboFadeExtractionTime;
        internal CustomPopup popFadeExtractionTime;
        internal InfoLabel lblFadeExtractionTimeTextOptions;
        internal TextBox txtFadeExtractionTimeTextOptions;
        internal TextOptionsButton btFadeExtractionTimeTextOptions;
        internal CustomPopup popFadeExtractionTimeTextOptions;
        internal InfoLabel lblFadeExtractionTimeTextX;
        internal TextBox txtFadeExtractionTimeTextX;
        internal CustomPopup popFadeExtractionTimeTextX;
        internal InfoLabel lblFadeExtractionTimeTextY;
        internal TextBox txtFadeExtractionTimeTextY;
        internal CustomPopup popFadeExtractionTimeTextY;
        internal Button btUseGlobalMG;
        internal Button btCopyGlobalMG;
        internal Button btSaveMGProfile;
        internal Button btLoadMGProfile;
        internal Button btMultiGamePopups;
        internal ScrollViewer scrlMultiGame;
        internal InfoLabel lblmgEnabled;
        internal ComboBox cbomgEnabled;
        internal CustomPopup popmgEnabled;
        internal InfoLabel lblmgOnLaunch;
        internal ComboBox cbomgOnLaunch;
        internal CustomPopup popmgOnLaunch;
        internal InfoLabel lblmgBaseResolutionWidth;
        internal TextBox txtmgBaseResolutionWidth;
        internal CustomPopup popmgBaseResolutionWidth;
        internal InfoLabel lblmgBaseResolutionHeight;
        internal TextBox txtmgBaseResolutionHeight;
        internal CustomPopup popmgBaseResolutionHeight;
        internal InfoLabel lblmgBackgroundColor;
        internal TextBox txtmgBackgroundColor;
        internal ColorLabel bgmgBackgroundColor;
        internal CustomPopup popmgBackgroundColor;
        internal InfoLabel lblmgUseGameArt;
        internal ComboBox cbomgUseGameArt;
        internal CustomPopup popmgUseGameArt;
        internal InfoLabel lblmgYoffset;
        internal TextBox txtmgYoffset;
        internal CustomPopup popmgYoffset;
        internal InfoLabel lblmgSidePadding;
        internal TextBox txtmgSidePadding;
        internal CustomPopup popmgSidePadding;
        internal InfoLabel lblmgFont;
        internal ComboBox cbomgFont;
        internal CustomPopup popmgFont;
        internal InfoLabel lblmgText2Offset;
        internal TextBox txtmgText2Offset;
        internal CustomPopup popmgText2Offset;
        internal InfoLabel lblmgText2Opt;
        internal TextBox txtmgText2Opt;
        internal TextOptionsButton btmgText2Opt;
        internal CustomPopup popmgText2Opt;
        internal InfoLabel lblmgText1Text;
        internal TextBox txtmgText1Text;
        internal CustomPopup popmgText1Text;
        internal InfoLabel lblmgText1Opt;
        internal TextBox txtmgText1Opt;
        internal TextOptionsButton btmgText1Opt;
        internal CustomPopup popmgText1Opt;
        internal InfoLabel lblmgUseSound;
        internal ComboBox cbomgUseSound;
        internal CustomPopup popmgUseSound;
        internal InfoLabel lblmgSoundFrequency;
        internal TextBox txtmgSoundFrequency;
        internal CustomPopup popmgSoundFrequency;
        internal InfoLabel lblmgSelectedEffect;
        internal ComboBox cbomgSelectedEffect;
        internal CustomPopup popmgSelectedEffect;
        internal InfoLabel lblmgExitEffect;
        internal ComboBox cbomgExitEffect;
        internal CustomPopup popmgExitEffect;
        internal Button btUseGlobalBezel;
        internal Button btCopyGlobalBezel;
        internal Button btSaveBezelProfile;
        internal Button btLoadBezelProfile;
        internal Button btBezelPopups;
        internal ScrollViewer scrlBezel;
        internal InfoLabel lblBezelEnabled;
        internal ComboBox cboBezelEnabled;
        internal CustomPopup popBezelEnabled;
        internal InfoLabel lblBezelTransitionDuration;
        internal TextBox txtBezelTransitionDuration;
        internal CustomPopup popBezelTransitionDuration;
        internal InfoLabel lblBezelSaveSelected;
        internal ComboBox cboBezelSaveSelected;
        internal CustomPopup popBezelSaveSelected;
        internal InfoLabel lblBezelExtraFSBezel;
        internal ComboBox cboBezelExtraFSBezel;
        internal CustomPopup popBezelExtraFSBezel;
        internal InfoLabel lblNextBezelKey;
        internal TextBox txtNextBezelKey;
        internal HotKeyButton btNextBezelKey;
        internal CustomPopup popNextBezelKey;
        internal InfoLabel lblPreviousBezelKey;
        internal TextBox txtPreviousBezelKey;
        internal HotKeyButton btPreviousBezelKey;
        internal CustomPopup popPreviousBezelKey;
        internal InfoLabel lblBezelbgChangeTimer;
        internal TextBox txtBezelbgChangeTimer;
        internal CustomPopup popBezelbgChangeTimer;
        internal InfoLabel lblBezelbgTransitionAnimation;
        internal ComboBox cboBezelbgTransitionAnimation;
        internal CustomPopup popBezelbgTransitionAnimation;
        internal InfoLabel lblBezelbgTransitionDuration;
        internal TextBox txtBezelbgTransitionDuration;
        internal CustomPopup popBezelbgTransitionDuration;
        internal InfoLabel lblBezelUseBackgrounds;
        internal ComboBox cboBezelUseBackgrounds;
        internal CustomPopup popBezelUseBackgrounds;
        internal InfoLabel lblBezelSupportedImageFiles;
        internal TextBox txtBezelSupportedImageFiles;
        internal CustomPopup popBezelSupportedImageFiles;
        internal InfoLabel lblBezelGameMonitor;
        internal TextBox txtBezelGameMonitor;
        internal CustomPopup popBezelGameMonitor;
        internal InfoLabel lblShaderName;
        internal ComboBox cboShaderName;
        internal CustomPopup popShaderName;
        internal InfoLabel lblShaderTransparency;
        internal TextBox txtShaderTransparency;
        internal CustomPopup popShaderTransparency;
        internal InfoLabel lblShaderColor;
        internal TextBox txtShaderColor;
        internal ColorLabel bgShaderColor;
        internal CustomPopup popShaderColor;
        internal InfoLabel lblShaderChangeKey;
        internal TextBox txtShaderChangeKey;
        internal HotKeyButton btShaderChangeKey;
        internal CustomPopup popShaderChangeKey;
        internal Button btUseGlobalIC;
        internal Button btCopyGlobalIC;
        internal Button btSaveICProfile;
        internal Button btLoadICProfile;
        internal Button btICPopups;
        internal ScrollViewer scrlIC;
        internal InfoLabel lblBezelICEnabled;
        internal ComboBox cboBezelICEnabled;
        internal CustomPopup popBezelICEnabled;
        internal InfoLabel lblBezelICPositions;
        internal TextBox txtBezelICPositions;
        internal ListOptionsButton btBezelICPositions;
        internal CustomPopup popBezelICPositions;
        internal InfoLabel lblBezelICTransitionAnimation;
        internal ComboBox cboBezelICTransitionAnimation;
        internal CustomPopup popBezelICTransitionAnimation;
        internal InfoLabel lblBezelICTransitionDuration;
        internal TextBox txtBezelICTransitionDuration;
        internal CustomPopup popBezelICTransitionDuration;
        internal InfoLabel lblBezelICEnableTransitionSound;
        internal ComboBox cboBezelICEnableTransitionSound;
        internal CustomPopup popBezelICEnableTransitionSound;
        internal InfoLabel lblBezelICScaleFactor;
        internal ComboBox cboBezelICScaleFactor;
        internal CustomPopup popBezelICScaleFactor;
        internal InfoLabel lblBezelICSaveSelected;
        internal ComboBox cboBezelICSaveSelected;
        internal CustomPopup popBezelICSaveSelected;
        internal InfoLabel lblBezelICLeftMenuPositions;
        internal TextBox txtBezelICLeftMenuPositions;
        internal ListOptionsButton btBezelICLeftMenuPositions;
        internal CustomPopup popBezelICLeftMenuPositions;
        internal InfoLabel lblBezelICLeftMenuNrListItems;
        internal TextBox txtBezelICLeftMenuNrListItems;
        internal CustomPopup popBezelICLeftMenuNrListItems;
        internal InfoLabel lblBezelICRightMenuPositions;
        internal TextBox txtBezelICRightMenuPositions;
        internal ListOptionsButton btBezelICRightMenuPositions;
        internal CustomPopup popBezelICRightMenuPositions;
        internal InfoLabel lblBezelICRightMenuNrListItems;
        internal TextBox txtBezelICRightMenuNrListItems;
        internal CustomPopup popBezelICRightMenuNrListItems;
        internal InfoLabel lblBezelICToggleVisibility;
        internal TextBox txtBezelICToggleVisibility;
        internal HotKeyButton btBezelICToggleVisibility;
        internal CustomPopup popBezelICToggleVisibility;
        internal InfoLabel lblBezelICDisplayRandomStartup;
        internal ComboBox cboBezelICDisplayRandomStartup;
        internal CustomPopup popBezelICDisplayRandomStartup;
        internal InfoLabel lblBezelICRandomSlideshowTimer;
        internal TextBox txtBezelICRandomSlideshowTimer;
        internal CustomPopup popBezelICRandomSlideshowTimer;
        internal InfoLabel lblBezelICLeftMenuKey;
        internal TextBox txtBezelICLeftMenuKey;
        internal HotKeyButton btBezelICLeftMenuKey;
        internal CustomPopup popBezelICLeftMenuKey;
        internal InfoLabel lblBezelICRightMenuKey;
        internal TextBox txtBezelICRightMenuKey;
        internal HotKeyButton btBezelICRightMenuKey;
        internal CustomPopup popBezelICRightMenuKey;
        internal InfoLabel lblBezelICChangeActiveIC;
        internal TextBox txtBezelICChangeActiveIC;
        internal HotKeyButton btBezelICChangeActiveIC;
        internal CustomPopup popBezelICChangeActiveIC;
        internal InfoLabel lblBezelICPreviousKey;
        internal TextBox txtBezelICPreviousKey;
        internal HotKeyButton btBezelICPreviousKey;
        internal CustomPopup popBezelICPreviousKey;
        internal InfoLabel lblBezelICNextKey;
        internal TextBox txtBezelICNextKey;
        internal HotKeyButton btBezelICNextKey;
        internal CustomPopup popBezelICNextKey;
        internal InfoLabel lblBezelICPreviousKey1;
        internal TextBox txtBezelICPreviousKey1;
        internal HotKeyButton btBezelICPreviousKey1;
        internal CustomPopup popBezelICPreviousKey1;
        internal InfoLabel lblBezelICPreviousKey2;
        internal TextBox txtBezelICPreviousKey2;
        internal HotKeyButton btBezelICPreviousKey2;
        internal CustomPopup popBezelICPreviousKey2;
        internal InfoLabel lblBezelICPreviousKey3;
        internal TextBox txtBezelICPreviousKey3;
        internal HotKeyButton btBezelICPreviousKey3;
        internal CustomPopup popBezelICPreviousKey3;
        internal InfoLabel lblBezelICPreviousKey4;
        internal TextBox txtBezelICPreviousKey4;
        internal HotKeyButton btBezelICPreviousKey4;
        internal CustomPopup popBezelICPreviousKey4;
        internal InfoLabel lblBezelICPreviousKey5;
        internal TextBox txtBezelICPreviousKey5;
        internal HotKeyButton btBezelICPreviousKey5;
        internal CustomPopup popBezelICPreviousKey5;
        internal InfoLabel lblBezelICPreviousKey6;
        internal TextBox txtBezelICPreviousKey6;
        internal HotKeyButton btBezelICPreviousKey6;
        internal CustomPopup popBezelICPreviousKey6;
        internal InfoLabel lblBezelICPreviousKey7;
        internal TextBox txtBezelICPreviousKey7;
        internal HotKeyButton btBezelICPreviousKey7;
        internal CustomPopup popBezelICPreviousKey7;
        internal InfoLabel lblBezelICPreviousKey8;
        internal TextBox txtBezelICPreviousKey8;
        internal HotKeyButton btBezelICPreviousKey8;
        internal CustomPopup popBezelICPreviousKey8;
        internal InfoLabel lblBezelICNextKey1;
        internal TextBox txtBezelICNextKey1;
        internal HotKeyButton btBezelICNextKey1;
        internal CustomPopup popBezelICNextKey1;
        internal InfoLabel lblBezelICNextKey2;
        internal TextBox txtBezelICNextKey2;
        internal HotKeyButton btBezelICNextKey2;
        internal CustomPopup popBezelICNextKey2;
        internal InfoLabel lblBezelICNextKey3;
        internal TextBox txtBezelICNextKey3;
        internal HotKeyButton btBezelICNextKey3;
        internal CustomPopup popBezelICNextKey3;
        internal InfoLabel lblBezelICNextKey4;
        internal TextBox txtBezelICNextKey4;
        internal HotKeyButton btBezelICNextKey4;
        internal CustomPopup popBezelICNextKey4;
        internal InfoLabel lblBezelICNextKey5;
        internal TextBox txtBezelICNextKey5;
        internal HotKeyButton btBezelICNextKey5;
        internal CustomPopup popBezelICNextKey5;
        internal InfoLabel lblBezelICNextKey6;
        internal TextBox txtBezelICNextKey6;
        internal HotKeyButton btBezelICNextKey6;
        internal CustomPopup popBezelICNextKey6;
        internal InfoLabel lblBezelICNextKey7;
        internal TextBox txtBezelICNextKey7;
        internal HotKeyButton btBezelICNextKey7;
        internal CustomPopup popBezelICNextKey7;
        internal InfoLabel lblBezelICNextKey8;
        internal TextBox txtBezelICNextKey8;
        internal HotKeyButton btBezelICNextKey8;
        internal CustomPopup popBezelICNextKey8;
        internal Button btUseGlobalRomMapping;
        internal Button btCopyGlobalRomMapping;
        internal Button btSaveRomMappingProfile;
        internal Button btLoadRomMappingProfile;
        internal Button btRomMappingPopups;
        internal ScrollViewer scrlRomMapping;
        internal InfoLabel lblRomMappingEnabled;
        internal ComboBox cboRomMappingEnabled;
        internal CustomPopup popRomMappingEnabled;
        internal InfoLabel lblRomMappingFirstMatchingExt;
        internal ComboBox cboRomMappingFirstMatchingExt;
        internal CustomPopup popRomMappingFirstMatchingExt;
        internal InfoLabel lblRomMappingLaunchMenuEnabled;
        internal ComboBox cboRomMappingLaunchMenuEnabled;
        internal CustomPopup popRomMappingLaunchMenuEnabled;
        internal InfoLabel lblRomMappingShowAllRomsInArch;
        internal ComboBox cboRomMappingShowAllRomsInArch;
        internal CustomPopup popRomMappingShowAllRomsInArch;
        internal InfoLabel lblRomMappingDefaultMenuList;
        internal ComboBox cboRomMappingDefaultMenuList;
        internal CustomPopup popRomMappingDefaultMenuList;
        internal InfoLabel lblRomMappingSingleFilteredMatch;
        internal ComboBox cboRomMappingSingleFilteredMatch;
        internal CustomPopup popRomMappingSingleFilteredMatch;
        internal InfoLabel lblRomMappingHideParent;
        internal ComboBox cboRomMappingHideParent;
        internal CustomPopup popRomMappingHideParent;
        internal InfoLabel lblRomMappingBackgroundAlign;
        internal ComboBox cboRomMappingBackgroundAlign;
        internal CustomPopup popRomMappingBackgroundAlign;
        internal InfoLabel lblRomMappingBackgroundBrush;
        internal TextBox txtRomMappingBackgroundBrush;
        internal ColorLabel bgRomMappingBackgroundBrush;
        internal CustomPopup popRomMappingBackgroundBrush;
        internal InfoLabel lblRomMappingTitleTextFont;
        internal ComboBox cboRomMappingTitleTextFont;
        internal CustomPopup popRomMappingTitleTextFont;
        internal InfoLabel lblRomMappingTitleTextOptions;
        internal TextBox txtRomMappingTitleTextOptions;
        internal TextOptionsButton btRomMappingTitleTextOptions;
        internal CustomPopup popRomMappingTitleTextOptions;
        internal InfoLabel lblRomMappingTitle2TextFont;
        internal ComboBox cboRomMappingTitle2TextFont;
        internal CustomPopup popRomMappingTitle2TextFont;
        internal InfoLabel lblRomMappingTitle2TextOptions;
        internal TextBox txtRomMappingTitle2TextOptions;
        internal TextOptionsButton btRomMappingTitle2TextOptions;
        internal CustomPopup popRomMappingTitle2TextOptions;
        internal InfoLabel lblRomMappingMenuWidth;
        internal TextBox txtRomMappingMenuWidth;
        internal CustomPopup popRomMappingMenuWidth;
        internal InfoLabel lblRomMappingGamesByScreen;
        internal TextBox txtRomMappingGamesByScreen;
        internal CustomPopup popRomMappingGamesByScreen;
        internal InfoLabel lblRomMappingTextFont;
        internal ComboBox cboRomMappingTextFont;
        internal CustomPopup popRomMappingTextFont;
        internal InfoLabel lblRomMappingTextOptions;
        internal TextBox txtRomMappingTextOptions;
        internal TextOptionsButton btRomMappingTextOptions;
        internal CustomPopup popRomMappingTextOptions;
        internal InfoLabel lblRomMappingDisabledTextColor;
        internal TextBox txtRomMappingDisabledTextColor;
        internal ColorLabel bgRomMappingDisabledTextColor;
        internal CustomPopup popRomMappingDisabledTextColor;
        internal InfoLabel lblRomMappingGameNameSizeDifference;
        internal TextBox txtRomMappingGameNameSizeDifference;
        internal CustomPopup popRomMappingGameNameSizeDifference;
        internal InfoLabel lblRomMappingGameNameMargin;
        internal TextBox txtRomMappingGameNameMargin;
        internal CustomPopup popRomMappingGameNameMargin;
        internal InfoLabel lblRomMappingMenuMargin;
        internal TextBox txtRomMappingMenuMargin;
        internal CustomPopup popRomMappingMenuMargin;
        internal InfoLabel lblRomMappingColumnBrush;
        internal TextBox txtRomMappingColumnBrush;
        internal ColorLabel bgRomMappingColumnBrush;
        internal CustomPopup popRomMappingColumnBrush;
        internal InfoLabel lblRomMappingButtonBrush1;
        internal TextBox txtRomMappingButtonBrush1;
        internal ColorLabel bgRomMappingButtonBrush1;
        internal CustomPopup popRomMappingButtonBrush1;
        internal InfoLabel lblRomMappingButtonBrush2;
        internal TextBox txtRomMappingButtonBrush2;
        internal ColorLabel bgRomMappingButtonBrush2;
        internal CustomPopup popRomMappingButtonBrush2;
        internal InfoLabel lblRomMappingLanguageFlagWidth;
        internal TextBox txtRomMappingLanguageFlagWidth;
        internal CustomPopup popRomMappingLanguageFlagWidth;
        internal InfoLabel lblRomMappingLanguageFlagSeparation;
        internal TextBox txtRomMappingLanguageFlagSeparation;
        internal CustomPopup popRomMappingLanguageFlagSeparation;
        internal InfoLabel lblRomMappingGameInfoTextFont;
        internal ComboBox cboRomMappingGameInfoTextFont;
        internal CustomPopup popRomMappingGameInfoTextFont;
        internal InfoLabel lblRomMappingGameInfoTextOptions;
        internal TextBox txtRomMappingGameInfoTextOptions;
        internal TextOptionsButton btRomMappingGameInfoTextOptions;
        internal CustomPopup popRomMappingGameInfoTextOptions;
        internal InfoLabel lblRomMappingNameTextFont;
        internal ComboBox cboRomMappingNameTextFont;
        internal CustomPopup popRomMappingNameTextFont;
        internal InfoLabel lblRomMappingNameTextOptions;
        internal TextBox txtRomMappingNameTextOptions;
        internal TextOptionsButton btRomMappingNameTextOptions;
        internal CustomPopup popRomMappingNameTextOptions;
        internal Button btUseGlobalPlugins;
        internal Button btCopyGlobalPlugins;
        internal Button btPluginPopups;
        internal ScrollViewer scrlPlugins;
        internal InfoLabel lblFeLogoLabels;
        internal TextBox txtFeLogoLabels;
        internal ArtworkListingButton btFeLogoLabels;
        internal InfoLabel lblFeArtworkLabels;
        internal TextBox txtFeArtworkLabels;
        internal ArtworkListingButton btFeArtworkLabels;
        internal InfoLabel lblFeBackgroundLabels;
        internal TextBox txtFeBackgroundLabels;
        internal ArtworkListingButton btFeBackgroundLabels;
        internal InfoLabel lblFeControllerLabels;
        internal TextBox txtFeControllerLabels;
        internal ArtworkListingButton btFeControllerLabels;
        internal InfoLabel lblFeGuidesLabels;
        internal TextBox txtFeGuidesLabels;
        internal ArtworkListingButton btFeGuidesLabels;
        internal InfoLabel lblFeManualsLabels;
        internal TextBox txtFeManualsLabels;
        internal ArtworkListingButton btFeManualsLabels;
        internal InfoLabel lblFeVideosLabels;
        internal TextBox txtFeVideosLabels;
        internal ArtworkListingButton btFeVideosLabels;
        internal InfoLabel lblFeDiscArtworkLabel;
        internal TextBox txtFeDiscArtworkLabel;
        internal TabItem tabEmulators;
        internal Button btGenerateDatabase;
        internal Button btOpenDefaultEmulatorFolder;
        internal InfoLabel lblRomPath;
        internal DataGrid grdRomPath;
        internal Button btAddRom;
        internal Button btEditRom;
        internal Button btDeleteRom;
        internal InfoLabel lblDefaultEmu;
        internal TextBox txtDefaultEmu;
        internal LookupButton btDefaultEmu;
        internal Button btAdd;
        internal Button btEditEmulator;
        internal Button btDelete;
        internal Button btSaveStateKeys;
        internal Button btLaunchEmulator;
        internal Button btOpenEmulatorFolder;
        internal Button btEditInis;
        internal Button btEditSystemInis;
        internal DataGrid grdEmulators;
        internal TabItem tabModules;
        internal ModulePanel pnlModules;
        internal TabItem tabGames;
        internal TabItem tabItemGamesAudit;
        internal Button btListGames;
        internal Button btAuditGames;
        internal Button btGameOptions;
        internal Button btLaunchGame;
        internal Button btLaunchGameManual;
        internal Button btLaunchPause;
        internal Button btTestFade;
        internal Button btTestFade7z;
        internal Button btTestMultiGame;
        internal Button btExportSystemAudit;
        internal ComboBox cboGameAuditFilter;
        internal TextBox txtFilterGames;
        internal DataGrid grdGamesDb;
        internal ContextMenu GamesContextMenu;
        internal TabItem tabItemFullAudit;
        internal Button btFullAuditCheckAll;
        internal Button btFullAuditUncheck;
        internal Button btFullAudit;
        internal Button btCancelFullAudit;
        internal Button btExportFullAudit;
        internal DataGrid grdGamesFullAudit;
        internal TextBlock txtFullAuditResult;
        internal TabItem tabItemAltEmus;
        internal Button btAddGame;
        internal Button btDeleteGame;
        internal Button btLaunchGameAlternate;
        internal Button btOpenAlternateEmulatorFolder;
        internal Button btCheckAltGames;
        internal DataGrid grdGames;
        internal TabItem tabPause;
        internal PausePanel pnlPause;
        internal TabItem tabKeymapper;
        internal KeymapperPanel pnlKeymapper;
        internal TabItem tabLogViewer;
        internal LogViewerPanel pnlLogViewer;
        internal TabItem tabRLUI;
        internal RocketLauncherUIPanel pnlRLUI;
        #endregion Controls
    }
}
