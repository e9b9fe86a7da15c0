/*
 * Main application window that keeps the state its views share: ini-file handlers, system and game
 * collections, audit results, selection tracking and relay commands. A static Instance property
 * gives other code one window object, and two helpers raise PropertyChanged so bindings refresh
 * when a named property changes. The window also acts as a PopupListener and exposes public click
 * and selection-change handlers with empty bodies.
 */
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
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Controls;
using System.ServiceModel.Syndication;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;

namespace RocketLauncher.UI.Forms
{
    public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener
    {
        ObservableCollection<GameSystem> systemsDB;
        /* Global */
        private static RocketLauncherUIIni RLUIINI;
        /// <summary>
        /// FRONTENDINI, like RLUIINI above and GeneralRLINI below, is static and so shared by every
        /// BaseWindow, while the other ini handlers here belong to a single window.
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
        public static string settings_folder;
        /// <summary>
        /// Static, so every window reads and replaces the same system list; settings_folder above
        /// is static as well.
        /// </summary>
        public static ObservableCollection<GameSystem> SystemsList;
        ObservableCollection<ComboBoxItemString> AlphaListValues;
        private GameXmlList lastloaded_gameslist;
        //Full Audit
        private GameAuditor full_gameauditor = null;
        //Animations
        FadeAnimations _fadeAnimations;
        private string lastSelectedSystem;

        private string _previousSystemButtonTooltip;

        private string _eeImage;
        private string _selectedSystemName;
        /// <summary>
        /// Storage of systems_audit_list.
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

        private static string rluiIniPath;
        private string rluiPathValue;

        private string rocketLauncherDirectory;

        #region WORKING CODE START
        private ObservableCollection<ComboBoxItemString> _lstData;


        #endregion WORKING CODE END

        /// <summary>
        /// Created once when the type is initialized and shared by all windows, so every binding to
        /// it refers to the same command object.
        /// </summary>
        private static RoutedCommand rlCommand = new RoutedCommand();
        #region WORKING CODE START1
        public RelayCommand _launchwithCommand;
        public RelayCommand _mediaCommand;
        public RelayCommand _browseCommand;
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
        /// Read-only access to the static _instance, which stays null until something assigns it,
        /// so callers should check before use.
        /// </summary>
        public static BaseWindow Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Copies the event delegate to a local first, so a handler removed on another thread
        /// between the null check and the call cannot cause a null invocation.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is
        /// subscribed.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Controls
        #endregion Controls
    }
}
