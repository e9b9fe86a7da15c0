/*
 * Hosts a grid of standard keymapper profiles for one mapper type and lets the user create, edit,
 * delete and browse them. The host sets mapperType and baseWindow, then calls loadData to bind the
 * grid to the loader's shared collection for that type, and setSystemName to choose which system's
 * rows pass the filter. The system name also decides which split button is shown and which profile
 * kinds addNewProfile accepts. Creating or removing a profile changes both the file system and the
 * KeymapperLoader singleton's list, and a new or edited profile is opened through
 * KeymapperLauncher.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using log4net;
using RocketLauncher.UI.Controls.SplitButton;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Controls
{
    public partial class StandardKeymapperPanel : UserControl, INotifyPropertyChanged
    {
        #region Interface INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by the command property setters so that XAML bindings to them pick up a replaced
        /// command.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) { if (PropertyChanged != null) PropertyChanged(this, e); }
        #endregion INotifyPropertyChanged members

        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Override RoutedUICommand to make CommandBinding easier to understand
        public RoutedUICommand SplitButtonSystemCommand {
            get { return _SplitButtonSystemCommand; }
            set {
                _SplitButtonSystemCommand = value;
                OnPropertyChanged (new PropertyChangedEventArgs ("SplitButtonSystemCommand"));
            }
        }
        /// <summary>
        /// Command bound to the system-level split button; its handler goes through baseWindow,
        /// which registers it with the host window.
        /// </summary>
        private RoutedUICommand _SplitButtonSystemCommand = new RoutedUICommand
            ("System Split Button", "SplitButtonSystemCommand", typeof(StandardKeymapperPanel));

        public RoutedUICommand SplitButtonGlobalCommand {
            get { return _SplitButtonGlobalCommand; }
            set {
                _SplitButtonGlobalCommand = value;
                OnPropertyChanged (new PropertyChangedEventArgs ("SplitButtonGlobalCommand"));
            }
        }
        /// <summary>
        /// Same as the system command, but for the split button that is shown only when the panel
        /// is at the GLOBAL level.
        /// </summary>
        private RoutedUICommand _SplitButtonGlobalCommand = new RoutedUICommand
            ("Global Split Button", "SplitButtonGlobalCommand", typeof(StandardKeymapperPanel));

        private BaseWindow _baseWindow;
        public BaseWindow baseWindow {
            // Each assignment adds two more CommandBindings to the given window, so both split
            // buttons route their commands to this panel's handlers through that window.
            set {
                _baseWindow = value;
                _baseWindow.CommandBindings.Add (new CommandBinding (this.SplitButtonSystemCommand, this.SplitButtonSystemExecuted, this.SplitButtonCanExecute));
                _baseWindow.CommandBindings.Add (new CommandBinding (this.SplitButtonGlobalCommand, this.SplitButtonGlobalExecuted, this.SplitButtonCanExecute));
            }
            get {
                return _baseWindow;
            }
        }

        /// <summary>
        /// Shared by editing and creation, so every profile opened from this panel starts through
        /// the same launcher instance.
        /// </summary>
        private KeymapperLauncher kmLauncher = new KeymapperLauncher();
        /// <summary>
        /// Starts empty until setSystemName runs; the filter, the split-button choice and every
        /// path built in addNewProfile read it.
        /// </summary>
        private String systemName = "";
        /// <summary>
        /// Null until loadData runs, which is why setSystemName checks it before refreshing.
        /// </summary>
        private ICollectionView profile_view;

        private KeymapperData.KeymapperTypes _mapperType;
        /// <summary>
        /// Must be set before loadData or addNewProfile, since its description picks the loader's
        /// collection key, the profiles subfolder and the file extension.
        /// </summary>
        public KeymapperData.KeymapperTypes mapperType {
            get {
                return _mapperType;
            }
            set {
                this._mapperType = value;
            }
        }

        public StandardKeymapperPanel() {
            // Set before InitializeComponent so bindings declared in XAML, such as the
            // split-button commands, resolve against this instance.
            this.DataContext = this;

            // The InitializeComponent() call is required to initialize the wpf application code
            InitializeComponent();
        }

        public void loadData() {
            // Asks the loader to build its list for this mapper type, then reads that list back
            // from standardmaps_list by the type's description.
            KeymapperLoader.getInstance().listStandardKeymapperProfiles(mapperType);
            ObservableCollection<KeymapperData> keymapData = KeymapperLoader.getInstance().standardmaps_list[mapperType.ToDescription()];
            // GetDefaultView returns the collection's shared default view, so the filter set here
            // also applies to any other control bound to the same view.
            profile_view = CollectionViewSource.GetDefaultView(keymapData);
            grdProfiles.ItemsSource = profile_view;
            profile_view.Filter = new Predicate<Object>(profileFilter);
            // Refresh re-applies profileFilter so only rows for the current systemName and mapper
            // type are shown.
            profile_view.Refresh();
            grdProfiles.UpdateLayout();
        }

        private bool profileFilter(object item) {
            // The decision is delegated to KeymapperPanel.filterByType, which gets the panel's
            // current system name and this type's description on every evaluation, so changing
            // systemName only takes effect after a Refresh.
            return KeymapperPanel.filterByType(item, systemName, mapperType.ToDescription());
        }
        
        public void setSystemName(String systemName) {
            this.systemName = systemName;
            // GLOBAL is matched without regard to case, so "global" or "Global" also switch the
            // panel to the global split button.
            if (this.systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase)) {
                btSplitSystem.Visibility = Visibility.Collapsed;
                btSplitGlobal.Visibility = Visibility.Visible;
            }
            else {
                btSplitSystem.Visibility = Visibility.Visible;
                btSplitGlobal.Visibility = Visibility.Collapsed;
            }
            // When loadData has already run, the rows are re-filtered for the new system and the
            // first row is selected. When it has not, only the button visibility changes.
            if (profile_view != null) {
                profile_view.Refresh();
                if (!profile_view.IsEmpty) {
                    grdProfiles.SelectedIndex = 0;
                }
            }
        }

        #region Private Methods

        private void launchProfile(String profilePath) {
            // Passes the current mapper type and the profile file path to the launcher, with a
            // true flag.
            kmLauncher.launchKeymapper(mapperType, profilePath, true);
        }

        #endregion Private Methods

        #region Event Handling Methods
        private void EditProfile(Object sender, RoutedEventArgs e) {
            if (sender != null) {
                // Acts only when exactly one row is selected; with none or several selected the
                // click does nothing.
                if (grdProfiles != null && grdProfiles.SelectedItems != null && grdProfiles.SelectedItems.Count == 1) {
                    Object selectedProfile = grdProfiles.SelectedItem;
                    if (selectedProfile is KeymapperData) {
                        KeymapperData rowview = (KeymapperData)selectedProfile;
                        launchProfile(rowview.filename);
                    }
                }
            }
        }

        private void RemoveProfile(Object sender, RoutedEventArgs e) {
            if (sender != null) {
                if (grdProfiles != null && grdProfiles.SelectedItems != null && grdProfiles.SelectedItems.Count == 1) {
                    Object selectedProfile = grdProfiles.SelectedItem;
                    if (selectedProfile is KeymapperData) {
                        KeymapperData rowview = (KeymapperData)selectedProfile;
                        String profilePath = rowview.filename;
                        String profileName = rowview.name;
                        // Nothing is deleted unless the user answers Yes; the message names the
                        // profile and the mapper type.
                        if (MessageBox.Show("Are you sure you want to delete the " + profileName + " " + mapperType.ToDescription() + " profile?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes) {
                            if (File.Exists(profilePath)) {
                                FileInfo selectedFileInfo = new FileInfo(profilePath);
                                // The parent folder is read before the delete so that it can be
                                // checked for emptiness afterwards.
                                DirectoryInfo systemFolder = selectedFileInfo.Directory;
                                File.Delete(profilePath);
                                // Check if the folder is now empty, if so then delete it.
                                if ((systemFolder.EnumerateFiles().Count() == 0) && (systemFolder.EnumerateDirectories().Count() == 0)) {
                                    Directory.Delete(systemFolder.FullName);
                                }
                            }
                            // Runs whether or not the file was found on disk, so a row whose file
                            // is already gone is still dropped from the loader's list.
                            KeymapperLoader.getInstance().removeKeyMapperEntry(rowview);
                        }
                    }
                }
            }
        }

        private void RefreshProfiles(Object sender, RoutedEventArgs e) {
            // Rebuilds the loader's list and the view from scratch, which also re-applies the
            // filter.
            loadData();
        }

        private void OpenProfileFolder(Object sender, RoutedEventArgs e) {
            if (sender != null) {
                if (grdProfiles != null && grdProfiles.SelectedItems != null && grdProfiles.SelectedItems.Count == 1) {
                    Object selectedProfile = grdProfiles.SelectedItem;
                    if (selectedProfile is KeymapperData) {
                        KeymapperData row = (KeymapperData)selectedProfile;
                        OpenFolder(row);
                    }
                }
                else if (grdProfiles == null || grdProfiles.SelectedItems == null || grdProfiles.SelectedItems.Count == 0) {
                    MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else {
                MessageBoxResult result = MessageBox.Show("No Profile selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void OpenFolder(KeymapperData kmd) {
            String profilePath = kmd.filename;
            FileInfo profileFile = new FileInfo(profilePath);
            String profileDir = profileFile.DirectoryName;
            if (Directory.Exists(profileDir)) {
                // The folder path is wrapped in double quotes so Explorer receives it as one
                // argument even when it contains spaces.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = "Explorer.exe", Arguments = @"""" + profileDir + @"""" });
            }
            else {
                MessageBoxResult result = MessageBox.Show("Folder " + profileDir + " doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void grdProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        }

        #endregion Event Handling Methods

        #region SplitButton Event Handling
        /// <summary>
        /// OriginalSource is used because the routed Click can reach this handler from a nested
        /// MenuItem, while sender would be the element the handler is attached to.
        /// </summary>
        private void OnMenuItemClick (object sender, RoutedEventArgs e) {
            MenuItem menuItem = e.OriginalSource as MenuItem;
            if (menuItem != null) {
                // The menu item's Tag is expected to carry an XmlAttribute whose Value is a
                // profile type description; items without one are ignored.
                XmlAttribute xmlattribute = menuItem.Tag as XmlAttribute;
                if (xmlattribute != null) {
                    addNewProfile (xmlattribute.Value);
                }
            }
        }

        private void addNewProfile(String type) {
            // Target folder is the configured profiles path, resolved against the launcher folder
            // when relative, plus a subfolder named after the mapper type's description. For
            // example "Profiles" under launcher folder R with a type description D becomes
            // R\Profiles\D, built by plain string concatenation.
            String profilesFolder = BaseWindow.generalRLini.profilespath;
            if (FileUtils.isRelativePath(profilesFolder)) {
                profilesFolder = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, profilesFolder);
            }
            profilesFolder = profilesFolder + "\\" + mapperType.ToDescription();
            String fileExtension = KeymapperLoader.getFileExtensionForProfileType(mapperType);
            String newProfilePath;
            // The three kinds in this branch share one GLOBAL-only creation flow and differ only
            // in file name: _Default for the default kind, the frontend profile name from the base
            // window, or RocketLauncher.
            if (type.Equals (KeymapperData.ProfileTypes.DEFAULT_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase) ||
                type.Equals (KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase) ||
                type.Equals (KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)) {
                newProfilePath = profilesFolder + "\\_Default." + fileExtension;
                if (type.Equals (KeymapperData.ProfileTypes.FRONTEND_PROFILE.ToDescription (), StringComparison.OrdinalIgnoreCase)) {
                    newProfilePath = profilesFolder + "\\" + BaseWindow.instance.getFrontendProfileName() + "." + fileExtension;
                }
                else if (type.Equals (KeymapperData.ProfileTypes.ROCKETLAUNCHER_PROFILE.ToDescription (), StringComparison.OrdinalIgnoreCase)) {
                    newProfilePath = profilesFolder + "\\RocketLauncher." + fileExtension;
                }
                // These three kinds may be created only at the GLOBAL level. An existing file with
                // the same name stops creation, so it is never overwritten.
                if (systemName.Equals ("GLOBAL", StringComparison.OrdinalIgnoreCase)) {
                    if (File.Exists (newProfilePath)) {
                        MessageBox.Show ("Default profile already exists at " + newProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    FileInfo newProfileFile = new FileInfo (newProfilePath);
                    String newProfileName = newProfileFile.Name;
                    // Drops the extension to form the display name: "Name.ext" gives index 4 and
                    // name "Name". A name such as ".ext" gives index 0, which fails the check, so
                    // the whole name is kept.
                    int index = newProfileName.LastIndexOf ('.');
                    if (index > 0) {
                        newProfileName = newProfileName.Substring (0, index);
                    }
                    // Makes sure the mapper-type folder exists before the loader writes the file;
                    // CreateDirectory does nothing if it is already there.
                    Directory.CreateDirectory (newProfileFile.Directory.FullName);
                    // Only a true result adds the new entry to the loader's list and opens it in
                    // the mapper. On false, nothing is added or launched, and any folder just
                    // created stays.
                    bool created = KeymapperLoader.getInstance().createKeyMapperProfile (mapperType, newProfilePath);
                    if (created) {
                        KeymapperData newKmd = new KeymapperData ();
                        newKmd.filename = newProfilePath;
                        newKmd.keymappertype = mapperType.ToDescription().ToString();
                        newKmd.name = newProfileName;
                        // Records the type string exactly as passed in, unlike the other kinds,
                        // which store the enum's description.
                        newKmd.profiletype = type;
                        newKmd.systemName = systemName;
                        newKmd.specificName = "";
                        KeymapperLoader.getInstance().addNewKeyMapperFile (newKmd);
                        launchProfile (newKmd.filename);
                    }
                }
                else  {
                    MessageBox.Show ("Default profile can only be created at a global level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if(type.Equals(KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)) {
                if (systemName.Equals ("GLOBAL", StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show ("Game profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // A null game name ends creation silently, with no file or entry made.
                String gameName = _baseWindow.findGameName(systemName);
                if (gameName != null) {
                    // Game profiles are placed in a subfolder named after the system:
                    // <profiles>\<type>\<system>\<game>.<ext>.
                    newProfilePath = profilesFolder + "\\" + systemName + "\\" + gameName + "." + fileExtension;
                    if (File.Exists(newProfilePath)) {
                        MessageBox.Show("Selected game profile already exists at " + newProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    FileInfo newProfileFile = new FileInfo(newProfilePath);
                    String newProfileName = newProfileFile.Name;
                    int index = newProfileName.LastIndexOf('.');
                    if (index > 0) {
                        newProfileName = newProfileName.Substring(0, index);
                    }
                    Directory.CreateDirectory (newProfileFile.Directory.FullName);
                    bool created = KeymapperLoader.getInstance().createKeyMapperProfile(mapperType, newProfilePath);
                    if (created) {
                        KeymapperData newKmd = new KeymapperData();
                        newKmd.filename = newProfilePath;
                        newKmd.keymappertype = mapperType.ToDescription().ToString();
                        newKmd.name = newProfileName;
                        newKmd.profiletype = KeymapperData.ProfileTypes.GAME_PROFILE.ToDescription ();
                        newKmd.systemName = systemName;
                        newKmd.specificName = "";
                        KeymapperLoader.getInstance().addNewKeyMapperFile(newKmd);
                        launchProfile (newKmd.filename);
                    }
                }
            }
            else if(type.Equals(KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)) {
                newProfilePath = profilesFolder + "\\" + systemName + "." + fileExtension;
                // The path is built before this check, but nothing is written when the level is
                // GLOBAL.
                if (systemName.Equals ("GLOBAL", StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show ("System profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (File.Exists (newProfilePath)) {
                    MessageBox.Show ("System profile already exists at " + newProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                FileInfo newProfileFile = new FileInfo (newProfilePath);
                String newProfileName = newProfileFile.Name;
                int index = newProfileName.LastIndexOf ('.');
                if (index > 0) {
                    newProfileName = newProfileName.Substring (0, index);
                }
                Directory.CreateDirectory (newProfileFile.Directory.FullName);
                bool created = KeymapperLoader.getInstance().createKeyMapperProfile (mapperType, newProfilePath);
                if (created) {
                    KeymapperData newKmd = new KeymapperData ();
                    newKmd.filename = newProfilePath;
                    newKmd.keymappertype = mapperType.ToDescription().ToString();
                    newKmd.name = newProfileName;
                    newKmd.profiletype = KeymapperData.ProfileTypes.SYSTEM_PROFILE.ToDescription ();
                    newKmd.systemName = systemName;
                    newKmd.specificName = "";
                    KeymapperLoader.getInstance().addNewKeyMapperFile (newKmd);
                    launchProfile (newKmd.filename);
                }
            }
            else if(type.Equals(KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase)) {
                if (systemName.Equals ("GLOBAL", StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show ("Emulator profiles can only be created at a system level", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
               String emulatorName = _baseWindow.findEmulatorName (false, false);
                // A null emulator name ends creation silently. A type string that matches none of
                // the branches also makes addNewProfile do nothing.
                if (emulatorName != null) {
                    newProfilePath = profilesFolder + "\\" + systemName + "\\" + emulatorName + "." + fileExtension;
                    if (File.Exists (newProfilePath)) {
                        MessageBox.Show ("Selected emulator profile already exists at " + newProfilePath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    FileInfo newProfileFile = new FileInfo (newProfilePath);
                    String newProfileName = newProfileFile.Name;
                    int index = newProfileName.LastIndexOf ('.');
                    if (index > 0) {
                        newProfileName = newProfileName.Substring (0, index);
                    }
                    Directory.CreateDirectory (newProfileFile.Directory.FullName);
                    bool created = KeymapperLoader.getInstance().createKeyMapperProfile (mapperType, newProfilePath);
                    if (created) {
                        KeymapperData newKmd = new KeymapperData ();
                        newKmd.filename = newProfilePath;
                        newKmd.keymappertype = mapperType.ToDescription().ToString();
                        newKmd.name = newProfileName;
                        newKmd.profiletype = KeymapperData.ProfileTypes.EMULATOR_PROFILE.ToDescription ();
                        newKmd.systemName = systemName;
                        newKmd.specificName = "";
                        KeymapperLoader.getInstance().addNewKeyMapperFile (newKmd);
                        launchProfile (newKmd.filename);
                    }
                }
            }
        }

        private void SplitButtonSystemExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Pressing the main part of the split button creates a profile of the button's default
            // type; a null or empty DefaultTag is ignored.
            String defaultTag = btSplitSystem.DefaultTag;
            if (defaultTag != null && defaultTag.Length > 0) {
                addNewProfile(defaultTag);
            }           
        }

        private void SplitButtonGlobalExecuted (object sender, ExecutedRoutedEventArgs e) {
            // Same as the system handler, but reads the default of the button shown at the GLOBAL
            // level.
            String defaultTag = btSplitGlobal.DefaultTag;
            if (defaultTag != null && defaultTag.Length > 0) {
                addNewProfile (defaultTag);
            }
        }

        private void SplitButtonCanExecute (object sender, CanExecuteRoutedEventArgs e) {
            // Both split-button commands are always enabled; the level and type rules are enforced
            // inside addNewProfile instead.
            e.CanExecute = true;
        }

        #endregion

    }
}
