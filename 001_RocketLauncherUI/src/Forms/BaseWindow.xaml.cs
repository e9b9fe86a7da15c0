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
        #endregion Controls
    }
}
