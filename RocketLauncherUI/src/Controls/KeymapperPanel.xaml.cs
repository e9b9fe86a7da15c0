/*
 * Backs a WPF panel that lists, creates, edits, tests and deletes keymapper profiles of four
 * kinds: AHK scripts, JoyToKey configs, Xpadder profiles and VJoy ini files. The profile lists
 * belong to the KeymapperLoader singleton. loadData binds each grid to a filtered default view of
 * one list, and every filter reads the systemName field, so setSystemName decides which entries
 * are shown. Creating a profile builds a file path under the configured profiles folder from the
 * profile type, the current system and an emulator, game or custom name. It then creates the file
 * through the loader, registers a KeymapperData entry and, for JoyToKey, Xpadder and VJoy,
 * launches the external program on the new file. AHK remaps are captured by running a helper
 * script and polling the clipboard on a background thread, which appends an "original::new" line
 * to the open script and saves it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Controls.SplitButton;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Xml;
using log4net;
using System.Management;
using System.Threading;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for KeymapperPanel.xaml
    /// </summary>
    public partial class KeymapperPanel : UserControl
    {
        /// <summary>
        /// One logger for the class, named after the declaring type found through reflection. In
        /// this class it is written only by RefreshXpDControllers.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static routed commands raised by the split buttons. They do nothing until the baseWindow
        /// setter adds bindings for them to the hosting window, which links each command to its
        /// Executed handler and to a CanExecute handler that always allows it.
        /// </summary>
        public static RoutedUICommand SplitButtonAhkSystemCommand = new RoutedUICommand("AHK System Split Button", "SplitButtonAhkSystemCommand", typeof(KeymapperPanel));
        public static RoutedUICommand SplitButtonAhkGlobalCommand = new RoutedUICommand("AHK Global Split Button", "SplitButtonAhkGlobalCommand", typeof(KeymapperPanel));
        public static RoutedUICommand SplitButtonJtkSystemCommand = new RoutedUICommand("JoyToKey Global Split Button", "SplitButtonJtkSystemCommand", typeof(KeymapperPanel));
        public static RoutedUICommand SplitButtonJtkGlobalCommand = new RoutedUICommand("JoyToKey Global Split Button", "SplitButtonJtkGlobalCommand", typeof(KeymapperPanel));
        public static RoutedUICommand SplitButtonXpdSystemCommand = new RoutedUICommand("Xpadder Global Split Button", "SplitButtonXpdSystemCommand", typeof(KeymapperPanel));
        public static RoutedUICommand SplitButtonXpdGlobalCommand = new RoutedUICommand("Xpadder Global Split Button", "SplitButtonXpdGlobalCommand", typeof(KeymapperPanel));
        public static RoutedUICommand SplitButtonVjoyCommand = new RoutedUICommand("VJoy Split Button", "SplitButtonVjoyCommand", typeof(KeymapperPanel));

        /// <summary>
        /// Filtered views over the loader's four profile collections. They are assigned in loadData
        /// and stay null until that keymapper's list has been loaded once, so setSystemName checks
        /// each one for null before refreshing it.
        /// </summary>
        private ICollectionView keymappers_ahk_view = null;
        private ICollectionView keymappers_jtk_view = null;
        private ICollectionView keymappers_xpd_view = null;
        private ICollectionView keymappers_vjoy_view = null;

        /// <summary>
        /// Path of the AHK script shown in the editor. It is set from the grid selection, and is ""
        /// when nothing is selected. Saving and key capture do nothing when it is empty.
        /// </summary>
        public string selected_ahk_filePath
        {
            get { return _selected_ahk_filePath; }
            private set { _selected_ahk_filePath = value; }
        }

        private string _selected_ahk_filePath = "";
        /// <summary>
        /// System currently edited, or "GLOBAL" for the global level. All four filters and every
        /// add-profile method read it. Until setSystemName runs it is "", so the filters only match
        /// entries whose systemName is also "".
        /// </summary>
        private string systemName = "";
        /// <summary>
        /// Created the first time a key capture starts and reused by every later capture, including
        /// the second key of the same remap.
        /// </summary>
        private RocketLauncher.UI.Util.AhkScriptRunner ahk_script_runner;
        /// <summary>
        /// Launcher used only to open VJoy profiles. JoyToKey and Xpadder are started directly by
        /// RunJoyToKey and RunXpadder.
        /// </summary>
        private KeymapperLauncher kmLauncher = new KeymapperLauncher();
        /// <summary>
        /// The two keys of a remap being captured. They are written inside Dispatcher.Invoke on the
        /// UI thread and read and reset to "" by the polling thread once the capture finishes or
        /// times out.
        /// </summary>
        private string firstAhkKey = "";
        private string secondAhkKey = "";
        /// <summary>
        /// Tab index chosen by selectTab, or -1 before its first call. When it is non-negative,
        /// later selectTab calls leave a valid, enabled tab alone.
        /// </summary>
        private int selectedTab = -1;

        private RocketLauncher.UI.Forms.BaseWindow _baseWindow;

        /// <summary>
        /// Setting the window adds one binding per split-button command to the window's
        /// CommandBindings, so a command raised anywhere in that window is routed to the handlers
        /// below. It also passes the window on to the two child panels.
        /// </summary>
        public BaseWindow baseWindow
        {
            get { return _baseWindow; }
            set
            {
                _baseWindow = value;

                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonAhkSystemCommand, SplitButtonAhkSystemExecuted, SplitButtonAhkCanExecute));
                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonAhkGlobalCommand, SplitButtonAhkGlobalExecuted, SplitButtonAhkCanExecute));
                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonJtkSystemCommand, SplitButtonJtkSystemExecuted, SplitButtonJtkCanExecute));
                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonJtkGlobalCommand, SplitButtonJtkGlobalExecuted, SplitButtonJtkCanExecute));
                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonXpdSystemCommand, SplitButtonXpdSystemExecuted, SplitButtonXpdCanExecute));
                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonXpdGlobalCommand, SplitButtonXpdGlobalExecuted, SplitButtonXpdCanExecute));
                _baseWindow.CommandBindings.Add(new CommandBinding(SplitButtonVjoyCommand, SplitButtonVJoyExecuted, SplitButtonVJoyCanExecute));
                // The WinIPAC and Ultramap child panels get the same window reference, which their
                // own code uses.
                pnlWinIpac.baseWindow = value;
                pnlUltramap.baseWindow = value;
            }
        }

        public KeymapperPanel()
        {
            InitializeComponent();
        }

        #region AHK Region
        /// <summary>
        /// Button handler that rescans and rebinds only the AHK list. The other three grids keep
        /// their current data.
        /// </summary>
        private void FindAhkProfiles(object sender, RoutedEventArgs e)
        {
            loadData(true, false, false, false);
        }

        /// <summary>
        /// Replaces the editor's whole document with the file's plain text. A missing file leaves
        /// the editor content unchanged, so the previously shown script stays visible.
        /// </summary>
        private void LoadFileIntoTextBox(string filepath)
        {
            if (File.Exists(filepath))
            {
                TextRange tr = new TextRange(txtAhk.Document.ContentStart, txtAhk.Document.ContentEnd);
                // FileShare.ReadWrite lets the file open even if another process holds it open for
                // writing, such as an editor or the running script host. The stream is closed
                // right after the load.
                FileStream outStream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                tr.Load(outStream, DataFormats.Text);
                outStream.Close();
            }
        }
        #endregion

        /// <summary>
        /// Full reload: rescans all four keymapper lists, then asks the WinIPAC and Ultramap panels
        /// to reload their own data.
        /// </summary>
        public void refreshProfilesList()
        {
            loadData(true, true, true, true);
            pnlWinIpac.loadData();
            pnlUltramap.loadData();
        }

        /// <summary>
        /// Each flag selects one keymapper. The loader rescans only the flagged kinds, and then
        /// only those grids are rebound. For example, loadData(false, true, false, false) rebuilds
        /// the Xpadder list and view and touches nothing else.
        /// </summary>
        private void loadData(bool ahk, bool xpadder, bool joytokey, bool vjoy)
        {
            // The loader is a singleton, so the collections read below are the same instances that
            // addNewKeyMapperFile and removeKeyMapperEntry later change. That is how the grids
            // reflect additions and deletions without a reload.
            RocketLauncher.UI.Util.KeymapperLoader.getInstance().listKeymapperProfiles(ahk, xpadder, joytokey,vjoy);

            if (ahk)
            {
                ObservableCollection<KeymapperData> ahkList = RocketLauncher.UI.Util.KeymapperLoader.getInstance().ahk_list;
                // GetDefaultView returns the single default view WPF keeps per collection. The
                // filter set here therefore also applies to any other binding that uses the
                // default view of the same collection.
                keymappers_ahk_view = CollectionViewSource.GetDefaultView(ahkList);
                grdAhkProfiles.ItemsSource = keymappers_ahk_view;
                // The filter is attached after ItemsSource and then Refresh is called so the grid
                // is filtered at once. UpdateLayout forces the grid to measure and arrange before
                // this method returns.
                keymappers_ahk_view.Filter = AhkFilter;
                keymappers_ahk_view.Refresh();
                grdAhkProfiles.UpdateLayout();
            }

            if (joytokey)
            {
                ObservableCollection<KeymapperData> jtkList = RocketLauncher.UI.Util.KeymapperLoader.getInstance().joytokey_list;
                keymappers_jtk_view = CollectionViewSource.GetDefaultView(jtkList);
                grdJtKProfiles.ItemsSource = keymappers_jtk_view;
                keymappers_jtk_view.Filter = JtkFilter;
                keymappers_jtk_view.Refresh();
                grdJtKProfiles.UpdateLayout();
            }

            if (xpadder)
            {
                ObservableCollection<KeymapperData> xpdList = RocketLauncher.UI.Util.KeymapperLoader.getInstance().xpadder_list;
                keymappers_xpd_view = CollectionViewSource.GetDefaultView(xpdList);
                grdXpDProfiles.ItemsSource = keymappers_xpd_view;
                keymappers_xpd_view.Filter = XpDFilter;
                keymappers_xpd_view.Refresh();
                grdXpDProfiles.UpdateLayout();
            }

            if (vjoy)
            {
                ObservableCollection<KeymapperData> vjoylist = RocketLauncher.UI.Util.KeymapperLoader.getInstance().vjoy_list;
                keymappers_vjoy_view = CollectionViewSource.GetDefaultView(vjoylist);
                grdVjoyProfiles.ItemsSource = keymappers_vjoy_view;
                keymappers_vjoy_view.Filter = VjoyFilter;
                keymappers_vjoy_view.Refresh();
                grdVjoyProfiles.UpdateLayout();
            }
        }

        /// <summary>
        /// The four filter callbacks differ only in the keymapper type they pass. Each reads
        /// systemName at evaluation time, which is why setSystemName refreshes the views after
        /// changing it.
        /// </summary>
        private bool AhkFilter(object item)
        {
            return filterByType(item, systemName, KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription());
        }

        private bool JtkFilter(object item)
        {
            return filterByType(item, systemName, KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription());
        }

        private bool XpDFilter(object item)
        {
            return filterByType(item, systemName, KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription());
        }

        private bool VjoyFilter(object item)
        {
            return filterByType(item, systemName, KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription());
        }

        /// <summary>
        /// An item passes only if its keymapper type, its system and its profile type all fit.
        /// Example: with systemName "GLOBAL", a JoyToKey entry with systemName "GLOBAL" and a
        /// default profile type passes the JoyToKey filter. The same entry fails under any real
        /// system name, and an emulator-type entry never passes at the global level. All
        /// comparisons ignore case.
        /// </summary>
        public static bool filterByType(object item, string systemName, string profileType)
        {
            KeymapperData entry = item as KeymapperData;
            if (entry.keymappertype.Equals(profileType, StringComparison.OrdinalIgnoreCase))
            {
                if (systemName.Equals(entry.systemName, StringComparison.OrdinalIgnoreCase))
                {
                    // At the global level only default, blank, frontend and RocketLauncher
                    // profiles are listed. Every other profile type returns false through the
                    // final return.
                    if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                    {
                        if (entry.profiletype.Equals(KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                            || entry.profiletype.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                            || entry.profiletype.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                            || entry.profiletype.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // For a real system only emulator, game and system profiles are listed.
                        if (entry.profiletype.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                            || entry.profiletype.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                            || entry.profiletype.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            else
                return false;

            return false;
        }

        /// <summary>
        /// Switches the panel to a system or to the global level. It shows only the split buttons
        /// valid for that level, re-filters every loaded list and selects its first row. It then
        /// forwards the name to the child panels.
        /// </summary>
        public void setSystemName(string systemName)
        {
            // The field is assigned before the views are refreshed, because the filter callbacks
            // read it during Refresh.
            this.systemName = systemName;
            if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
            {
                // At the global level the "global" split buttons are shown and the "system" ones
                // collapsed. The else branch does the reverse. The VJoy split button is not
                // switched here.
                btSplitAhkSystem.Visibility = Visibility.Collapsed;
                btSplitAhkGlobal.Visibility = Visibility.Visible;
                btSplitJtKSystem.Visibility = Visibility.Collapsed;
                btSplitJtKGlobal.Visibility = Visibility.Visible;
                btSplitXpDSystem.Visibility = Visibility.Collapsed;
                btSplitXpDGlobal.Visibility = Visibility.Visible;
            }
            else
            {
                btSplitAhkSystem.Visibility = Visibility.Visible;
                btSplitAhkGlobal.Visibility = Visibility.Collapsed;
                btSplitJtKSystem.Visibility = Visibility.Visible;
                btSplitJtKGlobal.Visibility = Visibility.Collapsed;

                btSplitXpDSystem.Visibility = Visibility.Visible;
                btSplitXpDGlobal.Visibility = Visibility.Collapsed;
            }

            // A null view means that list was never loaded, so there is nothing to refresh.
            // Selecting index 0 raises SelectionChanged, which for the AHK grid loads the first
            // script into the editor.
            if (keymappers_ahk_view != null)
            {
                keymappers_ahk_view.Refresh();

                if (!keymappers_ahk_view.IsEmpty)
                {
                    grdAhkProfiles.SelectedIndex = 0;
                }
            }

            if (keymappers_jtk_view != null)
            {
                keymappers_jtk_view.Refresh();

                if (!keymappers_jtk_view.IsEmpty)
                {
                    grdJtKProfiles.SelectedIndex = 0;
                }
            }

            if (keymappers_xpd_view != null)
            {
                keymappers_xpd_view.Refresh();

                if (!keymappers_xpd_view.IsEmpty)
                {
                    grdXpDProfiles.SelectedIndex = 0;
                }
            }

            if (keymappers_vjoy_view != null)
            {
                keymappers_vjoy_view.Refresh();

                if (!keymappers_vjoy_view.IsEmpty)
                {
                    grdVjoyProfiles.SelectedIndex = 0;
                }
            }

            // winipac
            pnlWinIpac.setSystemName(systemName);

            // Ultramap
            pnlUltramap.setSystemName(systemName);

            // Pushes the advanced-mode checkbox's current value back to its binding source, so the
            // source matches what the checkbox shows after the switch.
            BindingExpressionBase bindingExpression = BindingOperations.GetBindingExpressionBase(chkAhkAdvancedMode, ToggleButton.IsCheckedProperty);
            bindingExpression.UpdateSource();
        }

        /// <summary>
        /// Keeps selected_ahk_filePath and the editor in step with the AHK grid. Without a selected
        /// KeymapperData both are cleared, which also blocks saving and key capture.
        /// </summary>
        private void grdAhkProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KeymapperData kmd = ((DataGrid)sender).SelectedItem as KeymapperData;
            if (kmd != null)
            {
                selected_ahk_filePath = kmd.filename;
                LoadFileIntoTextBox(kmd.filename);
            }
            else
            {
                selected_ahk_filePath = "";
                txtAhk.Document.Blocks.Clear();
            }
        }

        private void AhkTextChangedEventHandler(object sender, TextChangedEventArgs e)
        {
        }
        /// <summary>
        /// Save button handler. It saves the editor to the selected script and confirms with a
        /// message box.
        /// </summary>
        private void SaveAhkProfile(object sender, RoutedEventArgs e)
        {
            SaveCurrentAhkProfile(true);
        }

        /// <summary>
        /// Writes the editor's plain text over the selected script. It does nothing when no script
        /// is selected. showmessage is false when called from appendRemapText, so saving after a
        /// captured remap happens silently.
        /// </summary>
        private void SaveCurrentAhkProfile(bool showmessage)
        {
            if (selected_ahk_filePath != null && selected_ahk_filePath.Length > 0)
            {
                FileInfo fi = new FileInfo(selected_ahk_filePath);
                // The parent folder may have been removed since the profile was listed. It is
                // recreated first so opening the stream does not fail.
                if (!fi.Directory.Exists)
                {
                    Directory.CreateDirectory(fi.Directory.FullName);
                }

                // FileMode.Create truncates an existing file, so the whole file is replaced by the
                // editor content rather than appended to.
                FileStream outStream = new FileStream(selected_ahk_filePath, FileMode.Create);
                TextRange tr = new TextRange(txtAhk.Document.ContentStart, txtAhk.Document.ContentEnd);
                
                tr.Save(outStream, DataFormats.Text);
                outStream.Close();
                if (showmessage) MessageBox.Show("File " + fi.Name + " saved!", "Saved", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Clicking the main part of a split button uses its DefaultTag as the profile type. A null
        /// or empty tag does nothing. The other split-button handlers below follow the same
        /// pattern. Xpadder ones always pass player 1, and JoyToKey ones pass no custom name.
        /// </summary>
        private void SplitButtonAhkSystemExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitAhkSystem.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewAhkProfile(systemType);
            }
        }

        private void SplitButtonAhkGlobalExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitAhkGlobal.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewAhkProfile(systemType);
            }
        }

        private void SplitButtonJtkSystemExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitJtKSystem.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewJtkProfile(systemType, null);
            }
        }

        private void SplitButtonJtkGlobalExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitJtKGlobal.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewJtkProfile(systemType, null);
            }
        }

        private void SplitButtonXpdSystemExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitXpDSystem.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewXpdProfile(systemType, null, 1);
            }
        }

        private void SplitButtonXpdGlobalExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitXpDGlobal.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewXpdProfile(systemType, null, 1);
            }
        }

        private void SplitButtonVJoyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string systemType = btSplitVjoy.DefaultTag;
            if (systemType != null && systemType.Length > 0)
            {
                addNewVJoyProfile(systemType);
            }
        }

        /// <summary>
        /// All four split-button commands are always enabled. Level and type checks happen inside
        /// the add-profile methods, which show an error message instead.
        /// </summary>
        private void SplitButtonAhkCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SplitButtonJtkCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SplitButtonXpdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SplitButtonVJoyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Drop-down menu items carry the profile type as an XmlAttribute in their Tag. Clicks
        /// whose source is not a MenuItem, or whose Tag is not an XmlAttribute, are ignored. The
        /// JoyToKey, Xpadder and VJoy handlers below work the same way.
        /// </summary>
        private void OnAhkMenuItemClick(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.OriginalSource as MenuItem;
            if (mi == null) return;
            XmlAttribute xmla = mi.Tag as XmlAttribute;
            if (xmla != null)
            {
                addNewAhkProfile(xmla.Value);
            }
        }

        private void OnJtKMenuItemClick(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.OriginalSource as MenuItem;
            if (mi == null) return;
            XmlAttribute xmla = mi.Tag as XmlAttribute;
            if (xmla != null)
            {
                addNewJtkProfile(xmla.Value, null);
            }
        }

        private void OnXpDMenuItemClick(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.OriginalSource as MenuItem;
            if (mi == null) return;
            XmlAttribute xmla = mi.Tag as XmlAttribute;
            if (xmla != null)
            {
                addNewXpdProfile(xmla.Value, null, 1);
            }
        }
        private void OnVjoyMenuItemClick(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.OriginalSource as MenuItem;
            if (mi == null) return;
            XmlAttribute xmla = mi.Tag as XmlAttribute;
            if (xmla != null)
            {
                addNewVJoyProfile(xmla.Value);
            }
        }

        /// <summary>
        /// Adds another Xpadder profile next to the one selected in the main grid. It reuses that
        /// row's profile type and name, and takes the player number from the menu item's tag.
        /// </summary>
        private void OnXpDMenuDetailItemClick(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfiles != null && grdXpDProfiles.SelectedItems != null && grdXpDProfiles.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        MenuItem mi = e.OriginalSource as MenuItem;
                        if (mi == null) return;
                        XmlAttribute xmla = mi.Tag as XmlAttribute;
                        if (xmla != null)
                        {
                            int playercount = 0;
                            // TryParse leaves playercount at 0 when the tag is not a number.
                            // Player 0 makes addNewXpdProfile ask for a custom profile name, and
                            // negative numbers are skipped.
                            Int32.TryParse(xmla.Value, out playercount);
                            if (playercount >= 0)
                            {
                                addNewXpdProfile(kmd.profiletype, null, playercount, kmd.name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like OnXpDMenuDetailItemClick, but first asks the user to pick a joystick. Its name
        /// becomes an extra controller folder in the new profile's path. Blank profiles are refused
        /// because their path has no controller folder.
        /// </summary>
        private void OnXpDMenuDetailSpecificItemClick(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfiles != null && grdXpDProfiles.SelectedItems != null && grdXpDProfiles.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        MenuItem mi = e.OriginalSource as MenuItem;
                        if (mi == null) return;
                        XmlAttribute xmla = mi.Tag as XmlAttribute;
                        if (xmla != null)
                        {
                            if (kmd.profiletype.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                            {
                                MessageBox.Show("Blank profiles don't accept specific controller profiles", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // The lookup dialog is modal and owned by this panel's window.
                                // Nothing is created if the user cancels it.
                                JoystickLookupForm lookupForm = new JoystickLookupForm();
                                lookupForm.Owner = Window.GetWindow(this);
                                lookupForm.ShowDialog();
                                if (!lookupForm.cancelled)
                                {
                                    JoystickEntry joystick = lookupForm.selected_joystick;
                                    int playercount = 0;
                                    Int32.TryParse(xmla.Value, out playercount);
                                    if (playercount >= 0)
                                    {
                                        addNewXpdProfile(kmd.profiletype, joystick.name, playercount, kmd.name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty AHK script for the given profile type and registers it with the loader.
        /// Default, frontend and RocketLauncher scripts may only be created at the global level,
        /// and game, system and emulator scripts only for a real system. Any other type, blank
        /// included, matches no branch and nothing happens.
        /// </summary>
        private void addNewAhkProfile(string type)
        {
            string profilespath = BaseWindow.generalRLini.profilespath;
            if (FileUtils.isRelativePath(profilespath))
            {
                profilespath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilespath);
            }
            // The configured profiles path may be relative to the RocketLauncher folder and is
            // made absolute first. The AHK type's description is then added as a subfolder that
            // holds all AHK profiles.
            profilespath = profilespath + "\\" + KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
            if (type.Equals(KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // The file name follows the type: "_Default.ahk" for the default profile, the
                // frontend profile name from the base window for the frontend profile, and
                // "RocketLauncher.ahk" for the RocketLauncher profile.
                string fname = profilespath + "\\_Default.ahk";
                if (type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    fname = profilespath + "\\" + BaseWindow.instance.getFrontendProfileName() + ".ahk";
                else if (type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    fname = profilespath + "\\RocketLauncher.ahk";


                // The level check comes before the existence check, so at a system level the user
                // gets the level error even if the file already exists.
                if (!systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("Default profile can only be created at a global level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if(File.Exists(fname))
                {
                    MessageBox.Show("Default profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    FileInfo fi = new FileInfo(fname);
                    string simpleName = fi.Name;
                    // The display name is the file name without its last extension, for example
                    // "_Default.ahk" gives "_Default". Because the dot must be past position 0, a
                    // name that starts with a dot keeps it whole.
                    int lastIndexOfPoint = simpleName.LastIndexOf('.');
                    if (lastIndexOfPoint > 0)
                    {
                        simpleName = simpleName.Substring(0, lastIndexOfPoint);
                    }

                    Directory.CreateDirectory(fi.Directory.FullName);

                    // The file is created through the loader before the entry is added, so a
                    // registered entry always has a file at its path. The new entry then appears
                    // in the bound grid through the loader's collection.
                    KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.AHK_TYPE, fname);

                    KeymapperData kmd = new KeymapperData();
                    kmd.filename = fname;
                    kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                    kmd.name = simpleName;
                    kmd.profiletype = type;
                    kmd.systemName = systemName;
                    kmd.specificName = "";
                    KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // Game scripts live in a per-system subfolder named after the game chosen through
                // findGame. For example, system "SysA" and game "GameA" give ...\SysA\GameA.ahk. A
                // null game name, such as a cancelled choice, creates nothing.
                if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("Game profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    string gameName = findGame();
                    if (gameName != null)
                    {
                        string fname = profilespath + "\\" + systemName + "\\" + gameName + ".ahk";
                        if (File.Exists(fname))
                        {
                            MessageBox.Show("Selected game profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(fname);
                            string simpleName = fi.Name;
                            int lastIndexOfPoint = simpleName.LastIndexOf('.');
                            if (lastIndexOfPoint > 0)
                            {
                                simpleName = simpleName.Substring(0, lastIndexOfPoint);
                            }

                            Directory.CreateDirectory(fi.Directory.FullName);

                            KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.AHK_TYPE, fname);

                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = fname;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                            kmd.name = simpleName;
                            kmd.profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                            kmd.systemName = systemName;
                            kmd.specificName = "";
                            KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);
                        }
                    }
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // System scripts sit directly in the AHK folder and are named after the system,
                // such as ...\SysA.ahk. Unlike game and emulator scripts, they do not get their
                // own subfolder.
                string fname = profilespath + "\\" + systemName + ".ahk";
                if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("System profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (File.Exists(fname))
                {
                    MessageBox.Show("System profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    FileInfo fi = new FileInfo(fname);
                    string simpleName = fi.Name;
                    int lastIndexOfPoint = simpleName.LastIndexOf('.');
                    if (lastIndexOfPoint > 0)
                    {
                        simpleName = simpleName.Substring(0, lastIndexOfPoint);
                    }

                    Directory.CreateDirectory(fi.Directory.FullName);

                    KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.AHK_TYPE, fname);

                    KeymapperData kmd = new KeymapperData();
                    kmd.filename = fname;
                    kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                    kmd.name = simpleName;
                    kmd.profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                    kmd.systemName = systemName;
                    kmd.specificName = "";
                    KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("Emulator profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The emulator name comes from the base window's picker. Null means no choice
                    // was made, and then nothing is created.
                    string emulatorName = baseWindow.findEmulatorName(false, false);
                    if (emulatorName != null)
                    {
                        string fname = profilespath + "\\" + systemName + "\\" + emulatorName + ".ahk";
                        if (File.Exists(fname))
                        {
                            MessageBox.Show("Selected emulator profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(fname);
                            string simpleName = fi.Name;
                            int lastIndexOfPoint = simpleName.LastIndexOf('.');
                            if (lastIndexOfPoint > 0)
                            {
                                simpleName = simpleName.Substring(0, lastIndexOfPoint);
                            }

                            Directory.CreateDirectory(fi.Directory.FullName);

                            KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.AHK_TYPE, fname);

                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = fname;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.AHK_TYPE.ToDescription();
                            kmd.name = simpleName;
                            kmd.profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                            kmd.systemName = systemName;
                            kmd.specificName = "";
                            KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);
                        }
                    }
                }
            } 
        }

        private string findGame()
        {
            return baseWindow.findGameName(systemName);
        }

        /// <summary>
        /// Deletes the selected AHK script after a Yes confirmation. The loader entry is removed
        /// even when the file is already gone, so the list no longer shows a profile that has no
        /// file.
        /// </summary>
        private void RemoveAhkProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdAhkProfiles != null && grdAhkProfiles.SelectedItems != null && grdAhkProfiles.SelectedItems.Count == 1)
                {
                    object item = grdAhkProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        string fname = kmd.filename;
                        string displayName = kmd.name;
                        MessageBoxResult result = MessageBox.Show("Are you sure you want to delete the " + displayName + " AHK profile?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }

                            KeymapperLoader.getInstance().removeKeyMapperEntry(kmd);
                        }
                    }
                }
            }
        }

        #region VJOY Region

        /// <summary>
        /// VJoy supports only system, emulator and game profiles, and only for a real system. Each
        /// new file goes into a per-system folder under the VJoy profiles folder, is registered
        /// with the loader and is then opened with RunVJoy.
        /// </summary>
        private void addNewVJoyProfile(string type, string profileName = null)
        {
            string profilespath = BaseWindow.generalRLini.profilespath;
            if (FileUtils.isRelativePath(profilespath))
            {
                profilespath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilespath);
            }

            profilespath = profilespath + "\\" + KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription();

            // Global-level VJoy profile types are rejected by name before any path is built, and
            // the method returns.
            if (type.Equals(KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show(type + " profiles aren't supported by VJoy", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (type.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(type + " profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if (type.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                {
                    // The system profile is the file "_Default.ini" inside the system's folder,
                    // such as ...\SysA\_Default.ini. Emulator and game profiles sit beside it,
                    // named after the emulator or game.
                    string fname = profilespath + "\\" + systemName + "\\_Default.ini";
                    if (File.Exists(fname))
                    {
                        MessageBox.Show("System profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        FileInfo fi = new FileInfo(fname);
                        string simpleName = fi.Name;
                        int lastIndexOfPoint = simpleName.LastIndexOf('.');
                        if (lastIndexOfPoint > 0)
                        {
                            simpleName = simpleName.Substring(0, lastIndexOfPoint);
                        }

                        Directory.CreateDirectory(fi.Directory.FullName);

                        KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.VJOY_TYPE, fname);

                        KeymapperData kmd = new KeymapperData();
                        kmd.filename = fname;
                        kmd.keymappertype = KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription();
                        // For the system profile the displayed name is the system name and the
                        // specific name is the file stem "_Default". For emulator and game
                        // profiles both fields are the file stem.
                        kmd.name = systemName;
                        kmd.profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription();
                        kmd.systemName = systemName;
                        kmd.specificName = simpleName;
                        KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);

                        // The VJoy program is only opened after the file has been created and
                        // registered, so it always gets an existing file.
                        RunVJoy(fname);
                    }
                }
                else if (type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                {
                    string emulatorName = baseWindow.findEmulatorName(false, false);
                    if (emulatorName != null)
                    {
                        string fname = profilespath + "\\" + systemName + "\\" + emulatorName + ".ini";
                        if (File.Exists(fname))
                        {
                            MessageBox.Show("Selected emulator profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(fname);
                            string simpleName = fi.Name;
                            int lastIndexOfPoint = simpleName.LastIndexOf('.');
                            if (lastIndexOfPoint > 0)
                            {
                                simpleName = simpleName.Substring(0, lastIndexOfPoint);
                            }

                            Directory.CreateDirectory(fi.Directory.FullName);

                            KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.VJOY_TYPE, fname);

                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = fname;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription();
                            kmd.name = simpleName;
                            kmd.profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription();
                            kmd.systemName = systemName;
                            kmd.specificName = simpleName;
                            KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);

                            RunVJoy(fname);
                        }
                    }
                }
                else if (type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                {
                    string gameName = findGame();
                    if (gameName != null)
                    {
                        string fname = profilespath + "\\" + systemName + "\\" + gameName + ".ini";
                        if (File.Exists(fname))
                        {
                            MessageBox.Show("Selected game profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(fname);
                            string simpleName = fi.Name;
                            int lastIndexOfPoint = simpleName.LastIndexOf('.');
                            if (lastIndexOfPoint > 0)
                            {
                                simpleName = simpleName.Substring(0, lastIndexOfPoint);
                            }

                            Directory.CreateDirectory(fi.Directory.FullName);

                            KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.VJOY_TYPE, fname);

                            KeymapperData kmd = new KeymapperData();
                            kmd.filename = fname;
                            kmd.keymappertype = KeymapperData.KeymapperTypes.VJOY_TYPE.ToDescription();
                            kmd.name = simpleName;
                            kmd.profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription();
                            kmd.systemName = systemName;
                            kmd.specificName = simpleName;
                            KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);

                            RunVJoy(fname);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens Explorer on the folder of the selected VJoy profile. With nothing selected it
        /// shows a warning. With more than one row selected, neither branch matches and nothing
        /// happens.
        /// </summary>
        private void OpenVJoyFolder(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdVjoyProfiles != null && grdVjoyProfiles.SelectedItems != null && grdVjoyProfiles.SelectedItems.Count == 1)
                {
                    object item = grdVjoyProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        OpenFolder(kmd);
                    }
                }
                else if (grdVjoyProfiles == null || grdVjoyProfiles.SelectedItems == null || grdVjoyProfiles.SelectedItems.Count == 0)
                {
                    MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Deletes the selected VJoy profile file after confirmation. It also removes the folder
        /// that held it when the folder is now empty, then drops the entry from the loader.
        /// </summary>
        private void DeleteVJoyProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdVjoyProfiles != null && grdVjoyProfiles.SelectedItems != null && grdVjoyProfiles.SelectedItems.Count == 1)
                {
                    object item = grdVjoyProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        string fname = kmd.filename;
                        string displayName = kmd.name;
                        MessageBoxResult result = MessageBox.Show("Are you sure you want to delete the " + displayName + " VJoy profile?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            if (File.Exists(fname))
                            {
                                FileInfo fi = new FileInfo(fname);
                                DirectoryInfo di = fi.Directory;

                                File.Delete(fname);
                                // Only a folder with no files and no subfolders is deleted,
                                // because Directory.Delete without the recursive flag would fail
                                // on a non-empty folder. Folders still holding other profiles are
                                // kept.
                                if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                {
                                    Directory.Delete(di.FullName);
                                }
                            }
                            KeymapperLoader.getInstance().removeKeyMapperEntry(kmd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the selected VJoy profile in the VJoy program through RunVJoy.
        /// </summary>
        private void EditVJoyProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdVjoyProfiles != null && grdVjoyProfiles.SelectedItems != null && grdVjoyProfiles.SelectedItems.Count == 1)
                {
                    object item = grdVjoyProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        RunVJoy(kmd.filename);
                    }
                }
            }
        }
        #endregion

        #region JoyToKey Region
        private void FindJtKProfiles(object sender, RoutedEventArgs e)
        {
            loadData(false, false, true, false);
        }

        private void grdJtKProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Adds another JoyToKey config to the profile selected in the main grid, reusing that
        /// row's profile type and name. No custom name is passed, so the file is named after the
        /// profile.
        /// </summary>
        private void AddNewJtKProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfiles != null && grdJtKProfiles.SelectedItems != null && grdJtKProfiles.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        addNewJtkProfile(kmd.profiletype, null, kmd.name);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a custom name and adds a JoyToKey config with that file name inside the
        /// selected profile's folder. Blank profiles are refused.
        /// </summary>
        private void AddNewJtKCustomProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfiles != null && grdJtKProfiles.SelectedItems != null && grdJtKProfiles.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        if (kmd.profiletype.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                        {
                            MessageBox.Show("Blank profiles don't accept custom named profiles", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            InputDialog dialog = new InputDialog("Type a name for your custom profile", "This will create a custom profile. A custom profile can be loaded from the controllers menu within Pause after starting your game.");
                            dialog.Owner = Window.GetWindow(this);
                            dialog.ShowDialog();
                            if (!dialog.cancelled)
                            {
                                string customProfileName = dialog.input;
                                // The name becomes part of a file path, so it is checked with
                                // FileUtils.validateFileName before any path is built.
                                if (!FileUtils.validateFileName(customProfileName))
                                {
                                    MessageBox.Show("Path contains invalid characters", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                                addNewJtkProfile(kmd.profiletype, customProfileName, kmd.name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edit works on the detail grid, which lists the single config files of a profile, and
        /// opens the selected one in JoyToKey without minimizing.
        /// </summary>
        private void EditJtKProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfilesDetail != null && grdJtKProfilesDetail.SelectedItems != null && grdJtKProfilesDetail.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfilesDetail.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        RunJoyToKey(kmd.filename, false);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes one config file, taken from the detail grid, of the profile selected in the main
        /// grid. When that was the profile's last config, the whole profile entry is removed from
        /// the loader.
        /// </summary>
        private void DeleteJtKProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfiles != null && grdJtKProfiles.SelectedItems != null && grdJtKProfiles.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        //get detail
                        if (grdJtKProfilesDetail != null && grdJtKProfilesDetail.SelectedItems != null && grdJtKProfilesDetail.SelectedItems.Count == 1)
                        {
                            object item2 = grdJtKProfilesDetail.SelectedItem;
                            if (item2 is KeymapperData)
                            {
                                KeymapperData kmdDetail = (KeymapperData)item2;
                                string fname = kmdDetail.filename;
                                string displayName = kmdDetail.name;
                                MessageBoxResult result = MessageBox.Show("Are you sure you want to delete the " + displayName + " JoyToKey profile?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                if (result == MessageBoxResult.Yes)
                                {
                                    if (File.Exists(fname))
                                    {
                                        FileInfo fi = new FileInfo(fname);
                                        DirectoryInfo di = fi.Directory;

                                        File.Delete(fname);
                                        // JoyToKey may leave a JoyToKey.log beside the config. It
                                        // is deleted as well so the folder can become empty and be
                                        // removed by the next check.
                                        string joyToKeyLogFile = di.FullName + "\\JoyToKey.log";
                                        if (File.Exists(joyToKeyLogFile))
                                        {
                                            File.Delete(joyToKeyLogFile);
                                        }

                                        if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                        {
                                            Directory.Delete(di.FullName);
                                        }
                                    }
                                    // The detail entry is removed from its parent's
                                    // specific_profiles even if its file was already missing. That
                                    // keeps the detail grid and the parent entry in step.
                                    kmd.specific_profiles.Remove(kmdDetail);
                                    if (kmd.specific_profiles.Count == 0)
                                    {
                                        KeymapperLoader.getInstance().removeKeyMapperEntry(kmd);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every config file of the selected JoyToKey profile, together with the
        /// JoyToKey.log beside each one, removes folders that end up empty and finally removes the
        /// whole entry from the loader.
        /// </summary>
        private void DeleteJtKAllProfiles(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfiles != null && grdJtKProfiles.SelectedItems != null && grdJtKProfiles.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        MessageBoxResult result = MessageBox.Show("Are you sure you want to delete ALL existing JoyToKey profiles for " + kmd.name + "?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            List<string> remainingFolders = new List<string>();
                            foreach (KeymapperData kmdDetail in kmd.specific_profiles)
                            {
                                string fname = kmdDetail.filename;
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                    FileInfo fi = new FileInfo(fname);
                                    DirectoryInfo di = fi.Directory;
                                    string joyToKeyLogFile = di.FullName + "\\JoyToKey.log";
                                    if (File.Exists(joyToKeyLogFile))
                                    {
                                        File.Delete(joyToKeyLogFile);
                                    }

                                    if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                    {
                                        Directory.Delete(di.FullName);
                                    }
                                    else
                                    {
                                        remainingFolders.Add(di.FullName);
                                    }
                                }
                            }

                            // A second pass catches folders that only became empty later in the
                            // loop. Example: config A sits in folder F and config B in its
                            // subfolder F\G. Deleting A leaves F holding G, so F is remembered.
                            // Deleting B empties G, which is removed. The second pass then finds F
                            // empty and deletes it too.
                            foreach (string folder in remainingFolders)
                            {
                                if (Directory.Exists(folder))
                                {
                                    DirectoryInfo di = new DirectoryInfo(folder);
                                    if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                    {
                                        Directory.Delete(di.FullName);
                                    }
                                }
                            }
                            KeymapperLoader.getInstance().removeKeyMapperEntry(kmd);
                        }
                    }
                }
            }
        }

        #region JoyToKey Region

        /// <summary>
        /// Creates a JoyToKey config and opens it in JoyToKey. customProfileName, when not null,
        /// replaces the file stem. profileName, when given, skips asking for an emulator or game.
        /// Default, frontend, RocketLauncher and blank profiles are global-only, and the others
        /// need a real system.
        /// </summary>
        private void addNewJtkProfile(string type, string customProfileName, string profileName = null)
        {
            bool isCustomProfile = customProfileName != null;
            string profilespath = BaseWindow.generalRLini.profilespath;
            if (FileUtils.isRelativePath(profilespath))
            {
                profilespath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilespath);
            }
            profilespath = profilespath + "\\" + KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription();

            if (type.Equals(KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // The folder name follows the type: "_Default" for default and blank, the frontend
                // profile name for frontend, and "RocketLauncher" for the RocketLauncher profile.
                string typeName = "_Default";
                if (type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    typeName = BaseWindow.instance.getFrontendProfileName();
                else if (type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    typeName = "RocketLauncher";

                string joyToKeyProfileFolder = profilespath + "\\" + typeName;
                // The config is named after its folder unless a custom name is given. For example,
                // default gives ...\_Default\_Default.cfg, and custom name "Alt" gives
                // ...\_Default\Alt.cfg.
                string joyToKeyProfilePath = joyToKeyProfileFolder + "\\" + (isCustomProfile ? customProfileName : typeName) + ".cfg";
                if (!systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(type + " profile can only be created at a global level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (File.Exists(joyToKeyProfilePath))
                {
                    MessageBox.Show(type + " profile already exists at " + joyToKeyProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    createJoyToKeyProfileAndRun(joyToKeyProfilePath, type, typeName, isCustomProfile);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                
                string joyToKeyProfileFolder = profilespath + "\\" + systemName;
                string joyToKeyProfilePath = joyToKeyProfileFolder + "\\" + (isCustomProfile ? customProfileName : systemName) + ".cfg";
                if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("System profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (File.Exists(joyToKeyProfilePath))
                {
                    MessageBox.Show(systemName + " system profile already exists at " + joyToKeyProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    createJoyToKeyProfileAndRun(joyToKeyProfilePath, type, systemName, isCustomProfile);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // A name passed in from the selected row is used as is. Otherwise the user is
                // asked for an emulator or game, and a cancelled choice leaves profileName null so
                // nothing is created.
                if (profileName == null)
                {
                    if (type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    {
                        string emulatorName = baseWindow.findEmulatorName(false, false);
                        if (emulatorName != null)
                        {
                            profileName = emulatorName;
                        }
                    } 
                    else if (type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    {
                        string gameName = findGame();
                        if (gameName != null)
                        {
                            profileName = gameName;
                        }
                    }
                }

                if (profileName != null)
                {
                    // Emulator and game configs sit in system\name\name.cfg. For example, system
                    // "SysA" and emulator "EmuA" give ...\SysA\EmuA\EmuA.cfg, or
                    // ...\SysA\EmuA\Alt.cfg with custom name "Alt".
                    string joyToKeyProfileFolder = profilespath + "\\" + systemName + "\\" + profileName;
                    string joyToKeyProfilePath = joyToKeyProfileFolder + "\\" + (isCustomProfile ? customProfileName : profileName) + ".cfg";

                    if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show(type + " profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else if (File.Exists(joyToKeyProfilePath))
                    {
                        MessageBox.Show(profileName + " profile already exists at " + joyToKeyProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        createJoyToKeyProfileAndRun(joyToKeyProfilePath, type, profileName, isCustomProfile);
                    }
                }
            }
            
        }

        /// <summary>
        /// Shared by all JoyToKey create paths. It creates the folder and the file, registers the
        /// entry with the current system, not joystick-specific and with the custom flag, then
        /// opens JoyToKey on the new file.
        /// </summary>
        private void createJoyToKeyProfileAndRun(string fname, string profiletype, string profileName, bool isCustomProfile)
        {
            FileInfo fi = new FileInfo(fname);
            string simpleName = fi.Name;
            int lastIndexOfPoint = simpleName.LastIndexOf('.');
            if (lastIndexOfPoint > 0)
            {
                simpleName = simpleName.Substring(0, lastIndexOfPoint);
            }

            // Creating the folder sits outside the try, so a failure here is not turned into the
            // "Couldn't create file" message. Failures in creating the file, registering it or
            // launching are.
            Directory.CreateDirectory(fi.Directory.FullName);

            try
            {
                KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE, fname);

                KeymapperData kmd = new KeymapperData();
                kmd.filename = fname;
                kmd.keymappertype = KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription();
                kmd.name = profileName;
                kmd.profiletype = profiletype;
                kmd.systemName = systemName;
                kmd.isJoystickSpecific = false;
                kmd.isCustomProfile = isCustomProfile;
                kmd.specificName = simpleName;
                KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);

                RunJoyToKey(fname, false);
            }
            catch (Exception)
            {
                MessageBox.Show("Couldn't create file at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Xpadder Region
        /// <summary>
        /// Creates an Xpadder profile for one player, with an optional per-controller subfolder,
        /// and opens it in Xpadder. Default, frontend, RocketLauncher and blank profiles are
        /// global-only, and system, emulator and game profiles need a real system.
        /// </summary>
        private void addNewXpdProfile(string type, string specificControllerName, int playerNumber, string profileName = null)
        {
            bool isJoystickSpecific = specificControllerName != null;
            string profilespath = BaseWindow.generalRLini.profilespath;
            if (FileUtils.isRelativePath(profilespath))
            {
                profilespath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilespath);
            }
            profilespath = profilespath + "\\" + KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();

            // Profile files are named by player, for example player 2 gives "p2.xpadderprofile".
            string playerName = "p" + playerNumber;
            // Player 0 stands for a custom profile: the user types the file name instead of "pN".
            // Blank profiles skip this because their file name is fixed. The dialog comes before
            // the level check, so it can appear even when the level check will then refuse the
            // type.
            if (playerNumber == 0 && !type.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                InputDialog dialog = new InputDialog("Type a name for your custom profile", "This will create a custom profile. A custom profile can be loaded from the controllers menu within Pause after starting your game.");
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                if (dialog.cancelled)
                {
                    return;
                }
                playerName = dialog.input;
                if (!FileUtils.validateFileName(playerName))
                {
                    MessageBox.Show("Path contains invalid characters", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            // A joystick-specific profile gets one more folder named after the controller. For
            // example, "PadA" makes ...\GameA\PadA\p1.xpadderprofile instead of
            // ...\GameA\p1.xpadderprofile.
            string controllerFolder = isJoystickSpecific ? specificControllerName + "\\" : "";

            if ( type.Equals(KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                string typeName = "_Default";
                if (type.Equals(KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    typeName = BaseWindow.instance.getFrontendProfileName();
                else if (type.Equals(KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    typeName = "RocketLauncher";

                // Global profiles go under a folder named after the type, for example
                // ...\_Default\p1.xpadderprofile, or ...\RocketLauncher\PadA\p1.xpadderprofile for
                // a joystick-specific RocketLauncher profile.
                string fname = profilespath + "\\" + typeName + "\\" + controllerFolder + playerName + ".xpadderprofile";
                if (!systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(type + " profile can only be created at a global level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (File.Exists(fname))
                {
                    MessageBox.Show(type + " profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    createXpadderProfileAndRun(fname, type, typeName, playerNumber, isJoystickSpecific);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                //create the blank profile
                string fname = profilespath + "\\_Default\\Blank.xpadderprofile";
                // The blank profile always sits at ...\_Default\Blank.xpadderprofile. The
                // controller folder and the player name are ignored, so at most one blank profile
                // can exist.
                if (!systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("Blank profile can only be created at a global level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (File.Exists(fname))
                {
                    MessageBox.Show(type + " profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    createXpadderProfileAndRun(fname, type, "Blank", playerNumber, isJoystickSpecific);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                // System profiles use a "_Default" folder inside the system folder, for example
                // ...\SysA\_Default\p1.xpadderprofile.
                string fname = profilespath + "\\" + systemName + "\\_Default\\" + controllerFolder + playerName + ".xpadderprofile";
                if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("system profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (File.Exists(fname))
                {
                    MessageBox.Show(profileName + " profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    createXpadderProfileAndRun(fname, type, systemName, playerNumber, isJoystickSpecific);
                }
            }
            else if (type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)
                || type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                if (profileName == null)
                {
                    if (type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    {
                        string emulatorName = baseWindow.findEmulatorName(false, false);
                        if (emulatorName != null)
                        {
                            profileName = emulatorName;
                        }
                    }
                    else if (type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    {
                        string gameName = findGame();
                        if (gameName != null)
                        {
                            profileName = gameName;
                        }
                    }
                }

                if (profileName != null)
                {
                    // Emulator and game profiles use system\name\[controller\]pN. For example,
                    // system "SysA", game "GameA" and player 3 give
                    // ...\SysA\GameA\p3.xpadderprofile.
                    string fname = profilespath + "\\" + systemName + "\\" + profileName + "\\" + controllerFolder + playerName + ".xpadderprofile";
                    if (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show(type + " profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else if (File.Exists(fname))
                    {
                        MessageBox.Show(profileName + " profile already exists at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        createXpadderProfileAndRun(fname, type, profileName, playerNumber, isJoystickSpecific);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the Xpadder file, works out the entry's display name and specific name from the
        /// path, registers the entry and opens Xpadder on the file.
        /// </summary>
        private void createXpadderProfileAndRun(string fname, string profiletype, string profileName, int playerNumber, bool isJoystickSpecific)
        {
            FileInfo fi = new FileInfo(fname);
            string directoryName = fi.Directory.Name;

            Directory.CreateDirectory(fi.Directory.FullName);

            // By default the folder holding the file names the entry. Blank profiles use "Blank"
            // instead of "_Default", and system profiles without a controller folder use the
            // system name instead of their "_Default" folder.
            if (profiletype.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                directoryName = "Blank";
            }
            else if (!isJoystickSpecific && profiletype.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                directoryName = systemName;
            }

            try
            {
                KeymapperLoader.getInstance().createKeyMapperProfile(KeymapperData.KeymapperTypes.XPADDER_TYPE, fname);

                // Custom profiles (player 0) use their typed file name as the specific name, and
                // numbered players use the folder name. Example:
                // ...\SysA\GameA\PadA\p1.xpadderprofile gives directoryName "PadA", so the
                // specific name is "PadA".
                string specificName = playerNumber == 0 ? Path.GetFileNameWithoutExtension(fname) : directoryName;

                KeymapperData kmd = new KeymapperData();
                kmd.filename = fname;
                kmd.keymappertype = KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription();
                // Joystick-specific entries keep the profile name, since their folder is the
                // controller. In the example above the name is "GameA". Without a controller
                // folder, the folder name is used, which is again "GameA".
                kmd.name = isJoystickSpecific ? profileName : directoryName;
                kmd.profiletype = profiletype;
                kmd.systemName = systemName;
                kmd.isJoystickSpecific = isJoystickSpecific;
                kmd.specificName = specificName;
                kmd.playerNumber = playerNumber;
                KeymapperLoader.getInstance().addNewKeyMapperFile(kmd);

                // Opened without minimizing and with port -1, so RunXpadder takes the port from
                // the controller combo box. Player 0 is passed as a custom profile.
                RunXpadder(fname, false, -1, playerNumber == 0);
            }
            catch (Exception)
            {
                MessageBox.Show("Couldn't create file at " + fname, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        
        #region XPADDER Region

        /// <summary>
        /// Does nothing unless the configured Xpadder path exists and at least one process named
        /// "xpadder" is running. In that case it starts the executable with the /C argument and
        /// waits at most 2000 ms for that started process to exit.
        /// </summary>
        public static void CloseXpadder()
        {
            string xpadderExecutablePath = BaseWindow.generalRLini.xpadderPath;
            if (xpadderExecutablePath != null && xpadderExecutablePath.Length > 0)
            {
                if (FileUtils.isRelativePath(xpadderExecutablePath)) xpadderExecutablePath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, xpadderExecutablePath);
                if (File.Exists(xpadderExecutablePath))
                {
                    // The check by process name avoids starting the executable when no Xpadder
                    // instance is running.
                    if (Process.GetProcessesByName("xpadder").Count() > 0)
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.FileName = xpadderExecutablePath;
                        startInfo.Arguments = "/C";
                        startInfo.WorkingDirectory = Path.GetDirectoryName(xpadderExecutablePath);
                        Process myProcess = Process.Start(startInfo);
                        myProcess.WaitForExit(2000);
                    }
                }
            }
        }

        /// <summary>
        /// Builds Xpadder's command line from the profile and the controller port, sets Xpadder's
        /// StartMinimized option, closes any running instance and starts Xpadder. It returns
        /// without launching when controllers are listed but no port can be determined.
        /// </summary>
        private void RunXpadder(string profilePath, bool minimize, int profilePort, bool isCustomProfile)
        {
            string xpadderExecutablePath = BaseWindow.generalRLini.xpadderPath;
            if(xpadderExecutablePath != null && xpadderExecutablePath.Length > 0)
            {
                if (FileUtils.isRelativePath(xpadderExecutablePath)) xpadderExecutablePath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, xpadderExecutablePath);
                if (File.Exists(xpadderExecutablePath))
                {
                    string arguments = "";
                    if (cboControllers.Items.Count > 0)
                    {
                        // A negative profilePort means "use the combo box". Every caller in this
                        // panel passes -1. If the combo box has no selection the port stays -1,
                        // and the method returns.
                        int selectedPort = profilePort;
                        if (profilePort < 0)
                        {
                            selectedPort = getSelectedControllerPort();
                        }
                        if(selectedPort < 0)
                        {
                            return;
                        }

                        // For a custom profile, the same quoted path is listed once per entry in
                        // the controller combo box. With three controllers, the argument string
                        // holds the path three times.
                        if (isCustomProfile)
                        {
                            foreach (ComboBoxItemString item in cboControllers.Items)
                            {
                                arguments = arguments + "\"" + profilePath + "\" ";
                            }
                        }
                        else
                        {
                            // Xpadder receives one profile per controller in order, so the real
                            // profile is preceded by selectedPort copies of a dummy profile
                            // written from the embedded resource to the temp folder. For example,
                            // port 2 gives "DUMMY" "DUMMY" "profile", and port 0 passes only the
                            // profile.
                            if (selectedPort > 0)
                            {
                                //need to add a dummy profile for the connected controllers.
                                string dummyFile = FileUtils.getTempDirectory() + "DUMMY.xpadderprofile";
                                byte[] fileToWrite = RocketLauncher.Properties.Resources.Xpadder;
                                FileStream dummyStream = new FileStream(dummyFile, FileMode.Create);
                                dummyStream.Write(fileToWrite, 0, fileToWrite.Length);
                                dummyStream.Flush();
                                dummyStream.Close();
                                for (int i = 0; i < selectedPort; i++)
                                {
                                    arguments = arguments + "\"" + dummyFile + "\" ";
                                }
                                arguments = arguments + "\"" + profilePath + "\"";
                            }
                            else
                            {
                                arguments = "\"" + profilePath + "\"";
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("You don't have any controllers connected to your system", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    try
                    {
                        // The running instance is closed before Xpadder.ini is edited and the new
                        // instance started. The new StartMinimized value is therefore what the new
                        // instance reads.
                        CloseXpadder();
                        string configFilePath = new FileInfo(xpadderExecutablePath).DirectoryName + "\\Xpadder.ini";
                        if (File.Exists(configFilePath))
                        {
                            string newValue = minimize ? "1" : "0";
                            IniFile ini = new IniFile(configFilePath);
                            string currentValue = ini.IniReadValue("Options", "StartMinimized");
                            // Only the first value ever read is remembered on the base window,
                            // because the field is filled only while it is null. Later launches
                            // that change the option do not overwrite the remembered original.
                            if (baseWindow.xpadder_minimize_original == null)
                            {
                                baseWindow.xpadder_minimize_original = currentValue;
                            }
                            if (!currentValue.Trim().Equals(newValue))
                            {
                                ini.IniWriteValue("Options", "StartMinimized", newValue);
                            }
                        }

                        Process myProcess = Process.Start(new ProcessStartInfo
                        {
                            FileName = xpadderExecutablePath,
                            Arguments = arguments,
                            WorkingDirectory = Path.GetDirectoryName(xpadderExecutablePath)
                        });                         

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error launching Xpadder - " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }
        #endregion

        #region JoyToKey Region

        /// <summary>
        /// Kills every process named "joytokey". Nothing happens when none is running.
        /// </summary>
        public static void CloseJoyToKey()
        {
            foreach (Process process in Process.GetProcessesByName("joytokey"))
            {
                process.Kill();
            }
        }

        /// <summary>
        /// Sets JoyToKey's StartIconified option in the LastStatus section of JoyToKey.ini to "1"
        /// when minimized, otherwise "0". It remembers the first value read on the base window,
        /// closes any running JoyToKey and starts it with the quoted profile path. Any exception
        /// becomes an error message box.
        /// </summary>
        private void RunJoyToKey(string profilePath, bool minimized)
        {
            string joyToKeyExecutablePath = BaseWindow.generalRLini.joytokeyPath;
            if (joyToKeyExecutablePath != null && joyToKeyExecutablePath.Length > 0)
            {
                if (FileUtils.isRelativePath(joyToKeyExecutablePath)) joyToKeyExecutablePath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, joyToKeyExecutablePath);
                if (File.Exists(joyToKeyExecutablePath))
                {
                    try
                    {
                        string configFilePath = new FileInfo(joyToKeyExecutablePath).DirectoryName + "\\JoyToKey.ini";
                        if (File.Exists(configFilePath))
                        {
                            string newValue = minimized ? "1" : "0";
                            IniFile ini = new IniFile(configFilePath);
                            string currentValue = ini.IniReadValue("LastStatus", "StartIconified");
                            if (baseWindow.joytokey_minimize_original == null)
                            {
                                baseWindow.joytokey_minimize_original = currentValue;
                            }
                            if (!currentValue.Trim().Equals(newValue))
                            {
                                ini.IniWriteValue("LastStatus", "StartIconified", newValue);
                            }
                        }
                        // Unlike RunXpadder, the ini file is written before the running instance
                        // is closed. The new instance is still started only after the old one has
                        // been killed.
                        CloseJoyToKey();
                        Process myProcess = Process.Start(new ProcessStartInfo
                        {
                            FileName = joyToKeyExecutablePath,
                            Arguments = "\"" + profilePath + "\"",
                            WorkingDirectory = Path.GetDirectoryName(joyToKeyExecutablePath)
                        });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error launching JoyToKey - " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }            
        }
        #endregion
        /// <summary>
        /// VJoy is launched through the shared KeymapperLauncher, not started directly like
        /// JoyToKey and Xpadder, and it is never minimized.
        /// </summary>
        private void RunVJoy(string profilePath)
        {
            kmLauncher.launchKeymapper(KeymapperData.KeymapperTypes.VJOY_TYPE, profilePath, false);
        }
        #region AHK Region

        /// <summary>
        /// Starts capturing a two-key remap for the selected AHK script. It needs a selected script
        /// and advanced (free edit) mode turned off.
        /// </summary>
        private void AddNewAhkMap(object sender, RoutedEventArgs e)
        {
            if(selected_ahk_filePath != null && selected_ahk_filePath.Length > 0)
            {
                if (chkAhkAdvancedMode.IsChecked.Value)
                {
                    MessageBox.Show("This feature doesn't work with free edit mode activated", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    CaptureKey(true, null);
                }
            }
            else
            {
                MessageBox.Show("Please select a profile from the list", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

     
        /// <summary>
        /// Runs one capture step. It starts the key capture script, shows the waiting form on the
        /// first step only, and starts an STA thread that polls the clipboard. The second step
        /// passes the same form in, so the user sees one window for both keys.
        /// </summary>
        private void CaptureKey(bool firstKey, WaitingForm basewform)
        {
            try
            {
                //start the ahk script
                if (ahk_script_runner == null) ahk_script_runner = new AhkScriptRunner("KeyCapture.ahk");
                // The runner is created once and reused for every later capture. The 500 ms sleep
                // runs on the calling UI thread before the polling thread starts.
                ahk_script_runner.runScript(true);
                System.Threading.Thread.Sleep(500);

                //display form
                WaitingForm wform = (basewform == null) ? new WaitingForm() : basewform;
                // The same form shows the prompt for the original key on the first step and for
                // the new key on the second.
                wform.main_message = firstKey ? "Please press the original key" : "Please press the new key";
                // Only the first step opens the form. The helper thread marshals ShowDialog onto
                // the UI thread through Dispatcher.Invoke and stays blocked until the dialog
                // closes. The UI thread runs the modal loop, so dispatcher work from the polling
                // thread still gets processed.
                if (basewform == null)
                {
                    wform.Owner = Window.GetWindow(this);

                    //Show the window
                    ThreadStart showWindow = delegate { showWaitingWindow(wform); };
                    Thread windowThread = new Thread(showWindow);
                    windowThread.SetApartmentState(ApartmentState.MTA);
                    windowThread.Start();
                }

                // The Clipboard class needs a single-threaded apartment, so the polling thread is
                // set to STA before it starts.
                Thread waitForClipboardThread = new Thread(delegate() { WaitForClipBoardValue(wform, firstKey); });
                waitForClipboardThread.SetApartmentState(ApartmentState.STA);
                waitForClipboardThread.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Called on the helper thread. Invoke blocks that thread until the modal form closes,
        /// while the form itself runs on the UI thread.
        /// </summary>
        private void showWaitingWindow(WaitingForm wform)
        {
            this.Dispatcher.Invoke(
                (Action)delegate
                {
                    wform.ShowDialog();
                }
            );
        }


        /// <summary>
        /// Polls the clipboard up to 10 times, 500 ms apart, for about 5 seconds in all. It stores
        /// the first non-empty text as the first or second key. It then closes the form, starts the
        /// second step, or appends the finished remap to the script.
        /// </summary>
        [STAThread]
        private void WaitForClipBoardValue(WaitingForm wform, bool firstKey)
        {
            // count drives the countdown shown while the clipboard has no text. At count 10 the
            // form says "5 seconds" and at 9 it says "4", because integer division halves it.
            int count = 10;
            for (int i = 0; i < 10; i++)
            {
                if (Clipboard.ContainsText(TextDataFormat.Text))
                {
                    string Cliptxt = Clipboard.GetText(TextDataFormat.Text);
                    if (Cliptxt.Trim().Length > 0)
                    {
                        this.Dispatcher.Invoke(
                            (Action)delegate
                            {
                                string keyValue = Cliptxt.Trim();
                                // Text is cut at the first "&" when that is not at position 0, and
                                // a single character is lower-cased. For example, "LButton & X"
                                // becomes "LButton", and "A" becomes "a".
                                int ampersandposition = keyValue.IndexOf("&");
                                if (ampersandposition > 0)
                                {
                                    keyValue = keyValue.Substring(0, ampersandposition);
                                }
                                if (keyValue.Trim().Length == 1)
                                {
                                    keyValue = keyValue.Trim().ToLower();
                                }

                                if (firstKey)
                                    firstAhkKey = keyValue.Trim();
                                else
                                    secondAhkKey = keyValue.Trim();
                            }
                        );
                        break;
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(
                     (Action)delegate
                     {
                         wform.detail_message = "This window will close in " + (count / 2) + " seconds";
                     }
                    );
                }

                System.Threading.Thread.Sleep(500);
                count--;
            }
            // The form stays open only when this was the first step and a key was captured,
            // because the second step reuses it. A timeout on either step, or the end of the
            // second step, closes it.
            if (!firstKey || firstAhkKey.Length == 0)
            {
                this.Dispatcher.Invoke(
                 (Action)delegate
                 {
                     wform.Close();
                 }
                );
            }
            System.Threading.Thread.Sleep(20);
            // The second step is started on the UI thread through the dispatcher, since CaptureKey
            // runs the script and starts a new polling thread from there.
            if (firstKey && firstAhkKey.Length > 0)
            {
                this.Dispatcher.Invoke(
                  (Action)delegate
                  {
                      CaptureKey(false, wform);
                  }
                  );
            }
            else
            {
                if (firstAhkKey.Trim().Length > 0 && secondAhkKey.Trim().Length > 0)
                {
                    // Both keys form one AHK remap line, for example "a::b". If either capture
                    // timed out nothing is written, and both fields are reset for the next
                    // capture.
                    string remapText = firstAhkKey.Trim() + "::" + secondAhkKey.Trim();
                    this.Dispatcher.Invoke(
                        (Action)delegate
                        {
                            appendRemapText(remapText, true);
                        }
                    );
                }
                firstAhkKey = "";
                secondAhkKey = "";
            }
        }

        /// <summary>
        /// Adds the line as a new paragraph at the end of the editor and saves the whole script
        /// silently. Empty or whitespace-only text is ignored.
        /// </summary>
        private void appendRemapText(string text, bool savefile)
        {
            if (text.Trim().Length > 0)
            {
                if (txtAhk.Document != null)
                {
                    Paragraph para = new Paragraph();
                    para.Inlines.Add(text);
                    txtAhk.Document.Blocks.Add(para);
                    SaveCurrentAhkProfile(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens Explorer on the folder that holds the profile file. If that folder no longer
        /// exists, an error naming the folder is shown instead.
        /// </summary>
        private void OpenFolder(KeymapperData kmd)
        {
            string fname = kmd.filename;
            FileInfo fi = new FileInfo(fname);
            string folder = fi.DirectoryName;
            if (Directory.Exists(folder))
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = "Explorer.exe",
                    Arguments = "\"" + folder + "\"",
                });
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("Folder " + folder + " doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same selection rules as OpenVJoyFolder, for the AHK grid.
        /// </summary>
        private void OpenAhKFolder(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdAhkProfiles != null && grdAhkProfiles.SelectedItems != null && grdAhkProfiles.SelectedItems.Count == 1)
                {
                    object item = grdAhkProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        OpenFolder(kmd);
                    }
                }
                else if (grdAhkProfiles == null || grdAhkProfiles.SelectedItems == null || grdAhkProfiles.SelectedItems.Count == 0)
                {
                    MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Uses the JoyToKey detail grid, so the folder opened is that of the selected config file
        /// rather than of the grouped profile.
        /// </summary>
        private void OpenJtKFolder(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfilesDetail != null && grdJtKProfilesDetail.SelectedItems != null && grdJtKProfilesDetail.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfilesDetail.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        OpenFolder(kmd);
                    }
                }
                else if (grdJtKProfilesDetail == null || grdJtKProfilesDetail.SelectedItems == null || grdJtKProfilesDetail.SelectedItems.Count == 0)
                {
                    MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Uses the Xpadder detail grid, so the folder opened is that of the selected player or
        /// controller file.
        /// </summary>
        private void OpenXpDFolder(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfilesDetail != null && grdXpDProfilesDetail.SelectedItems != null && grdXpDProfilesDetail.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfilesDetail.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        OpenFolder(kmd);
                    }
                }
                else if (grdXpDProfilesDetail == null || grdXpDProfilesDetail.SelectedItems == null || grdXpDProfilesDetail.SelectedItems.Count == 0)
                {
                    MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Rescans and rebinds only the Xpadder list.
        /// </summary>
        private void FindXpDProfiles(object sender, RoutedEventArgs e)
        {
            loadData(false, true, false, false);
        }

        /// <summary>
        /// Rescans and rebinds only the VJoy list.
        /// </summary>
        private void FindVjoyProfiles(object sender, RoutedEventArgs e)
        {
            loadData(false, false, false, true);
        }

        /// <summary>
        /// Opens the selected Xpadder file without minimizing. The port comes from the controller
        /// combo box, and player 0 files are launched as custom profiles.
        /// </summary>
        private void EditXpDProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfilesDetail != null && grdXpDProfilesDetail.SelectedItems != null && grdXpDProfilesDetail.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfilesDetail.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        RunXpadder(kmd.filename, false,-1, (kmd.playerNumber == 0));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes one Xpadder file chosen in the detail grid. It removes its folder when that
        /// folder is now empty, and drops the whole profile entry once its last file is gone. It
        /// works like DeleteJtKProfile, but there is no log file to clear.
        /// </summary>
        private void DeleteXpDProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfiles != null && grdXpDProfiles.SelectedItems != null && grdXpDProfiles.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        //get detail
                        if (grdXpDProfilesDetail != null && grdXpDProfilesDetail.SelectedItems != null && grdXpDProfilesDetail.SelectedItems.Count == 1)
                        {
                            object item2 = grdXpDProfilesDetail.SelectedItem;
                            if (item2 is KeymapperData)
                            {
                                KeymapperData kmdDetail = (KeymapperData)item2;
                                string fname = kmdDetail.filename;
                                string displayName = kmdDetail.name;
                                MessageBoxResult result = MessageBox.Show("Are you sure you want to delete the " + displayName + " Xpadder profile?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                if (result == MessageBoxResult.Yes)
                                {
                                    if (File.Exists(fname))
                                    {
                                        FileInfo fi = new FileInfo(fname);
                                        DirectoryInfo di = fi.Directory;

                                        File.Delete(fname);
                                        if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                        {
                                            Directory.Delete(di.FullName);
                                        }
                                    }
                                    kmd.specific_profiles.Remove(kmdDetail);
                                    if (kmd.specific_profiles.Count == 0)
                                    {
                                        KeymapperLoader.getInstance().removeKeyMapperEntry(kmd);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every file of the selected Xpadder profile and removes the whole entry. It uses
        /// the same two-pass folder cleanup as DeleteJtKAllProfiles, where the second pass removes
        /// parent folders that only became empty after their subfolders were deleted.
        /// </summary>
        private void DeleteXpDAllProfiles(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfiles != null && grdXpDProfiles.SelectedItems != null && grdXpDProfiles.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        MessageBoxResult result = MessageBox.Show("Are you sure you want to delete ALL existing Xpadder profiles for " + kmd.name + "?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            List<string> remainingFolders = new List<string>();
                            foreach (KeymapperData kmdDetail in kmd.specific_profiles)
                            {
                                string fname = kmdDetail.filename;
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                    FileInfo fi = new FileInfo(fname);
                                    DirectoryInfo di = fi.Directory;
                                    if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                    {
                                        Directory.Delete(di.FullName);
                                    }
                                    else
                                    {
                                        remainingFolders.Add(di.FullName);
                                    }
                                }
                            }

                            foreach (string folder in remainingFolders)
                            {
                                if (Directory.Exists(folder))
                                {
                                    DirectoryInfo di = new DirectoryInfo(folder);
                                    if (di.EnumerateFiles().Count() == 0 && di.EnumerateDirectories().Count() == 0)
                                    {
                                        Directory.Delete(di.FullName);
                                    }
                                }
                            }
                            KeymapperLoader.getInstance().removeKeyMapperEntry(kmd);
                        }
                    }
                }
            }
        }

        private void grdXpDProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens a modal test window for the selected AHK script. The script file must exist, and
        /// AhkLauncher.exe must be present in the folder that FileUtils.findDllFolder returns for
        /// the AHK dll name.
        /// </summary>
        private void TestAhkProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdAhkProfiles != null && grdAhkProfiles.SelectedItems != null && grdAhkProfiles.SelectedItems.Count == 1)
                {
                    object item = grdAhkProfiles.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        if (File.Exists(kmd.filename))
                        {
                            bool runneradminloaded = false;
                            bool dllLocationlFound = true;
                            if (!runneradminloaded)
                            {
                                // If AhkLauncher.exe is missing, an error naming the path it
                                // looked for is shown and no test window opens.
                                string dllFolder = FileUtils.findDllFolder(AhkScriptRunner.Ahk_Dll_Name);
                                string exeLauncher = dllFolder + "\\AhkLauncher.exe";
                                if (!File.Exists(exeLauncher))
                                {
                                    dllLocationlFound = false;
                                    MessageBox.Show("Could not find " + exeLauncher, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                            if (dllLocationlFound)
                            {
                                KeymapperTestForm testwindow = new KeymapperTestForm(kmd.filename, kmd.keymappertype, false);
                                testwindow.Owner = Window.GetWindow(this);
                                testwindow.ShowDialog();
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Picks the starting tab for a keymapper type. "use_global" is first replaced by the
        /// global keymapper setting. JoyToKey maps to tab 1 and Xpadder to tab 2, but only while
        /// that keymapper is marked valid, and everything else maps to tab 0.
        /// </summary>
        public void selectTab(string keymappertype)
        {
            if (keymappertype.Equals("use_global", StringComparison.OrdinalIgnoreCase))
            {
                keymappertype = BaseWindow.global_keymapper;
            }
            
            int index = 0;
            if (keymappertype.Equals("joytokey", StringComparison.OrdinalIgnoreCase)
                && BaseWindow.generalRLini.joytokeyvalid)
            {
                index = 1;
            }
            else if (keymappertype.Equals("xpadder", StringComparison.OrdinalIgnoreCase)
                && BaseWindow.generalRLini.xpaddervalid)
            {
                index = 2;
            }

            // The tab is only changed when none has been chosen yet, none is selected, or the
            // selected one is disabled. A tab the user has switched to is kept on later calls.
            if (selectedTab < 0 || tabKeymapper.SelectedItem == null || !((TabItem)tabKeymapper.SelectedItem).IsEnabled)
            {
                tabKeymapper.SelectedIndex = index;
                selectedTab = index;
            }
        }

        /// <summary>
        /// Returns -1 when no controller is selected. A selected value that does not parse as a
        /// number gives 0, because TryParse writes 0 on failure.
        /// </summary>
        private int getSelectedControllerPort()
        {
            int selectedPort = -1;
            if (cboControllers.SelectedValue != null)
            {
                string port = (string)cboControllers.SelectedValue;
                // SelectedValue is cast to string, so the combo box's value path must point at a
                // string port.
                bool success = Int32.TryParse(port, out selectedPort);
            }
            return selectedPort;
        }

        /// <summary>
        /// Asks the base window to reload the connected joysticks. Whatever that changes in the
        /// controller list is what RunXpadder later reads.
        /// </summary>
        private void RefreshXpDControllers(object sender, RoutedEventArgs e)
        {
            logger.Debug("RefreshXpDControllers called");
            baseWindow.LoadConnectedJoysticks(true);
        }

        /// <summary>
        /// Starts JoyToKey minimized on the selected config, then shows the modal test window with
        /// no file, since the mapping is already active in JoyToKey.
        /// </summary>
        private void TestJtKProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdJtKProfilesDetail != null && grdJtKProfilesDetail.SelectedItems != null && grdJtKProfilesDetail.SelectedItems.Count == 1)
                {
                    object item = grdJtKProfilesDetail.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        RunJoyToKey(kmd.filename, true);
                        KeymapperTestForm testwindow = new KeymapperTestForm(null, kmd.keymappertype,false);
                        testwindow.Owner = Window.GetWindow(this);
                        testwindow.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Starts Xpadder minimized on the selected file, using the port from the controller combo
        /// box. It then shows the modal test window with no file, since the mapping is already
        /// active in Xpadder.
        /// </summary>
        private void TestXpDProfile(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdXpDProfilesDetail != null && grdXpDProfilesDetail.SelectedItems != null && grdXpDProfilesDetail.SelectedItems.Count == 1)
                {
                    object item = grdXpDProfilesDetail.SelectedItem;
                    if (item is KeymapperData)
                    {
                        KeymapperData kmd = (KeymapperData)item;
                        RunXpadder(kmd.filename, true, -1, (kmd.playerNumber == 0));
                        KeymapperTestForm testwindow = new KeymapperTestForm(null, kmd.keymappertype,false);
                        testwindow.Owner = Window.GetWindow(this);
                        testwindow.ShowDialog();
                    }
                }
            }
        }
    }
}
