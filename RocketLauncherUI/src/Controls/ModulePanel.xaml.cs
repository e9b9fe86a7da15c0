/*
 * A WPF user control that lists the module files found under a configured folder in a DataGrid,
 * filters them by a search box and the currently selected system, and offers actions on one
 * selected module. GenerateModuleList resolves the module folder against MainPath and fetches a
 * collection from the ModuleLister singleton. It wraps that collection in a filtered view bound to
 * the grid, then runs listModules either synchronously or on a BackgroundWorker, and
 * listingModulesFinished refreshes the view afterwards. The filter reads staticValidModules, which
 * updateAssignedEmulators rebuilds from the system's emulator and game ini settings, so that
 * rebuild has to happen before a refresh. The rlUIini, auditResult and baseWindow fields are
 * assigned from outside the control, and most actions read them.
 */
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using RocketLauncher.Utils.Module;
using Module = RocketLauncher.UI.Entity.Module;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for ModulePanel.xaml
    /// </summary>
    public partial class ModulePanel : UserControl
    {
        /// <summary>
        /// Logger named after the declaring type, ModulePanel.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Root folder against which a relative ModulePath is resolved in GenerateModuleList.
        /// </summary>
        public static readonly DependencyProperty MainPathProperty = DependencyProperty.Register("MainPath", typeof(string), typeof(ModulePanel), new PropertyMetadata(OnMainPathChanged));
        public string MainPath
        {
            get { return (string)GetValue(MainPathProperty); }
            set { SetValue(MainPathProperty, value); }
        }

        /// <summary>
        /// Folder scanned for modules; it may be relative, in which case it is combined with
        /// MainPath before use.
        /// </summary>
        public static readonly DependencyProperty ModulePathProperty = DependencyProperty.Register("ModulePath", typeof(string), typeof(ModulePanel), new PropertyMetadata(OnModulePathChanged));
        public string ModulePath
        {
            get { return (string)GetValue(ModulePathProperty); }
            set { SetValue(ModulePathProperty, value); }
        }

        public static readonly DependencyProperty IsAdminProperty = DependencyProperty.Register("IsAdmin", typeof(bool), typeof(ModulePanel), new PropertyMetadata(OnIsAdminChanged));
        public bool IsAdmin
        {
            get { return (bool)GetValue(IsAdminProperty); }
            set { SetValue(IsAdminProperty, value); }
        }

        /// <summary>
        /// Supplied through setRocketLauncherUIini and read for hideincompletemodules and
        /// moduleeditorpath, so it must be set before listing, CRC or edit actions run.
        /// </summary>
        private RocketLauncherUIIni rlUIini;
        /// <summary>
        /// Collection behind the grid; GenerateModuleList replaces it on each call and listModules
        /// prunes it.
        /// </summary>
        private ObservableCollection<Module> modules_list;
        /// <summary>
        /// Filtered view over modules_list; it stays null until the first GenerateModuleList call,
        /// which is why updateView and the filter KeyUp handler check it.
        /// </summary>
        private ICollectionView modules_view;
        private BaseWindow _baseWindow;
        /// <summary>
        /// Receives progress and result messages; clearModulesList and GenerateModuleList
        /// dereference it, so it must be assigned before either runs.
        /// </summary>
        private AuditResult _auditResult;

        public BaseWindow baseWindow { get { return _baseWindow; } set { _baseWindow = value; } }
        public AuditResult auditResult { get { return _auditResult; } set { _auditResult = value; } }

        /// <summary>
        /// With no owning window the panel behaves as the "GLOBAL" system, where ModuleFilter
        /// applies no system restriction.
        /// </summary>
        private string systemName { get { return (baseWindow == null ? "GLOBAL" : baseWindow.selectedSystemName); } }
        /// <summary>
        /// Module file paths of the emulators that count as valid for the current system; filled by
        /// updateAssignedEmulators and checked by ModuleFilter alongside supportsSystem.
        /// </summary>
        private List<string> staticValidModules = new List<string>();

        /// <summary>
        /// One notes window is created lazily and reused by every later ViewModuleNotes call.
        /// </summary>
        private ModuleNotesForm notesFrm = null;

        public ModulePanel()
        {
            // Initialized before InitializeComponent so the field holds an empty collection from
            // construction on.
            modules_list = new ObservableCollection<Module>();
            InitializeComponent();

            // The context menu stays hidden until grdModules_SelectionChanged sees a selection.
            ModulesContextMenu.Visibility = Visibility.Hidden;
        }

        public void setRocketLauncherUIini(RocketLauncherUIIni rlUIini)
        {
            this.rlUIini = rlUIini;
        }

        private void clearModulesList()
        {
            // Binds the grid to the default view of a fresh empty collection; modules_list and
            // modules_view keep their current values.
            grdModules.ItemsSource = (IEnumerable)CollectionViewSource.GetDefaultView(new ObservableCollection<Module>());
            auditResult.clear();
        }

        private void FindModules(object sender, RoutedEventArgs e)
        {
            // staticValidModules is rebuilt first so that the filter applied after listing
            // reflects the current system's emulator assignments.
            updateAssignedEmulators();
            GenerateModuleList(false, true);
        }

        /// <summary>
        /// Set by GenerateModuleList and read by listModules, which may run on the worker thread,
        /// so the mode travels between threads through this field.
        /// </summary>
        private bool updateCRC = false;
        private void UpdateCRC(object sender, RoutedEventArgs e)
        {
            // Acts only when exactly one Module row is selected and the user confirms the dialog.
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        if (MessageBox.Show("This will update the MCRC, iCRC and mId tags on the selected module, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                        {
                            Module mod = (Module)item;
                            // Reloads just this module with true as the second argument, without
                            // regenerating the whole list.
                            ModuleLister.getInstance().LoadModule(mod, true, rlUIini.hideincompletemodules);

                            // Redraws the rows so the reloaded module's values show up in the
                            // grid.
                            grdModules.Items.Refresh();
                            grdModules.UpdateLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies the filter, for example after the selected system changes; it does nothing
        /// before a list has been generated.
        /// </summary>
        public void updateView()
        {
            if (modules_view != null)
            {
                updateAssignedEmulators();
                modules_view.Refresh();
            }
        }

        /// <summary>
        /// Predicate for modules_view. A module is hidden if it is a test module or not yet
        /// processed. Otherwise its name must contain the filter text, and unless the system is
        /// GLOBAL the module must support the system or be listed in staticValidModules.
        /// </summary>
        private bool ModuleFilter(object item)
        {
            Module mod = item as Module;

            if (mod.testModule || !mod.processed)
                return false;

            // Only trailing whitespace is trimmed, so a filter of "mame  " searches for "mame",
            // while " mame" keeps its leading space.
            string filterText = txtFilterModules.Text.TrimEnd();
            // An empty filter matches every name; otherwise the match is a case-insensitive
            // substring test, e.g. "ame" matches "MAME" at index 1.
            bool nameMatching = (filterText.Length == 0 || !(mod.name.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) < 0));

            if (!nameMatching)
                return false;
            else if (systemName.CompareTo("GLOBAL") == 0)
                return true;
            else
                return (mod.supportsSystem(systemName) || staticValidModules.Contains(mod.filename, StringComparer.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Hooked to each row's module in Modules_LoadingRow; a change to the module's "emu"
        /// property re-runs the whole view's filter.
        /// </summary>
        private void Module_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "emu")
                modules_view.Refresh();
        }

        /// <summary>
        /// Reloads without CRC updates; threaded chooses between background and synchronous
        /// listing.
        /// </summary>
        public void refreshModulesList(bool threaded)
        {
            GenerateModuleList(false, threaded);
        }

        /// <summary>
        /// Fetches a fresh collection, binds a filtered view to the grid, then processes the
        /// modules either on a worker thread or inline; updateCRC is passed on to ModuleLister
        /// through the field.
        /// </summary>
        private void GenerateModuleList(bool updateCRC, bool threaded)
        {
            this.updateCRC = updateCRC;
            String modulepath = ModulePath;

            // Reset up front, so if the folder is missing or an exception is thrown the field no
            // longer holds the previous listing.
            modules_list = new ObservableCollection<Module>();

            try
            {
                // A relative ModulePath is resolved against MainPath; an absolute one is used as
                // is.
                if (FileUtils.isRelativePath(ModulePath))
                {
                    modulepath = FileUtils.getFullPathFromRelative(MainPath, ModulePath);
                }
                // A missing folder ends the call with no message and no change to the grid's
                // binding.
                if (Directory.Exists(modulepath))
                {
                    logger.Debug("Loading modules from " + modulepath);
                    auditResult.mainmessage = "Running Module Search...";
                    // The returned collection is the one the grid shows, and listModules later
                    // removes entries from this same collection.
                    modules_list = ModuleLister.getInstance().getModuleListing(modulepath, false, true, false, BaseWindow.RLUIini.hideincompletemodules, auditResult);

                    // The grid is rebound only when modules were found; with zero modules the view
                    // is built over a separate empty collection and ItemsSource is left as it was.
                    if (modules_list.Count > 0)
                    {
                        modules_view = CollectionViewSource.GetDefaultView(modules_list);
                        modules_view.Filter = new Predicate<object>(ModuleFilter);

                        grdModules.ItemsSource = (IEnumerable)modules_view;
                    }
                    else
                    {
                        modules_view = CollectionViewSource.GetDefaultView(new ObservableCollection<Module>());
                    }
                    // The search and CRC buttons and the owner window's controls are disabled
                    // until workerThread_RunWorkerCompleted re-enables them, so a second run
                    // cannot start meanwhile.
                    if (threaded)
                    {
                        btSearchModules.IsEnabled = false;
                        btFillCRC.IsEnabled = false;
                        btFillCRCAll.IsEnabled = false;

                        if (baseWindow != null) baseWindow.setWindowComponentsEnabled(false);
                        BackgroundWorker workerThread = new BackgroundWorker();
                        workerThread.DoWork += new DoWorkEventHandler(workerThread_DoWork);
                        workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerThread_RunWorkerCompleted);
                        workerThread.RunWorkerAsync();
                    }
                    else
                    {
                        // The synchronous path lists and then refreshes on the calling thread.
                        listModules();
                        listingModulesFinished();
                    }
                }
            }
            catch (System.Exception e)
            {
                // Catches exceptions from resolving, fetching and synchronous listing; an
                // exception on the worker thread arrives instead as e.Error in
                // workerThread_RunWorkerCompleted.
                logger.Error("Error loading modules list", e);
                WarningBucket.getInstance().addWarning("Error loading modules list, please check your log file!");
            }
        }
        /// <summary>
        /// A BackgroundWorker started from the UI thread raises this event back on that thread, so
        /// the controls and the view can be touched directly here.
        /// </summary>
        private void workerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // One of three status messages is chosen; the steps after it run in every case.
            if (e.Cancelled)
            {
                auditResult.mainmessage = "Module Search Cancelled";
            }
            else if (e.Error != null)
            {
                auditResult.mainmessage = "Error thrown during Module Search";
                logger.Error("Error thrown during Module Audit", e.Error);
            }
            else
            {
                auditResult.mainmessage = "Modules Search Finished";
                // Counted after listModules has pruned the collection, so 40 fetched modules with
                // 3 test or not-found ones report "Found 37 modules".
                auditResult.detail_message = "Found " + modules_list.Count + " modules";
            }

            if (baseWindow != null) baseWindow.setWindowComponentsEnabled(true);
            btSearchModules.IsEnabled = true;
            btFillCRC.IsEnabled = true;
            btFillCRCAll.IsEnabled = true;

            // The view is refreshed even after an error, so whatever modules were processed become
            // visible.
            listingModulesFinished();
        }

        /// <summary>
        /// Runs on a thread-pool thread; listModules sends its removals back through the
        /// Dispatcher.
        /// </summary>
        private void workerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            listModules();
        }

        /// <summary>
        /// ModuleFilter hides modules whose processed flag is false, so the view has to be
        /// refreshed once listing ends.
        /// </summary>
        private void listingModulesFinished()
        {
            modules_view.Refresh();
            grdModules.UpdateLayout();
        }

        /// <summary>
        /// Runs the ModuleLister singleton over the listing with the current updateCRC mode, then
        /// drops test and not-found modules from modules_list.
        /// </summary>
        private void listModules()
        {
            ModuleLister.getInstance().listModules(updateCRC, auditResult, rlUIini.hideincompletemodules);

            // Matches are collected first and removed afterwards, because removing items inside a
            // foreach over modules_list would invalidate its enumerator.
            List<Module> erroneous_modules = new List<Module>();
            foreach (Module mod in modules_list)
            {
                if (mod.testModule || mod.notFound)
                {
                    erroneous_modules.Add(mod);
                }
            }

            foreach (Module mod in erroneous_modules)
            {
                Module moduleToRemove = mod;
                // The collection is bound to the grid, so removal is marshalled to the UI thread;
                // Invoke blocks the worker until each removal is done.
                this.Dispatcher.Invoke((Action)(() => { modules_list.Remove(moduleToRemove); }));
            }
        }

        /// <summary>
        /// The three change callbacks have empty bodies, so setting a path alone does not reload
        /// the list; GenerateModuleList has to run again.
        /// </summary>
        private static void OnMainPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }

        private static void OnModulePathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }

        private static void OnIsAdminChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }

        private void Modules_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows are recycled, so a module can load a row more than once; the handler is
            // removed before it is added so each module notifies Module_PropertyChanged once.
            Module mod = (Module)e.Row.Item;
            // Removing first avoids a duplicate subscription when a recycled row loads the same
            // module again.
            mod.PropertyChanged -= Module_PropertyChanged;
            mod.PropertyChanged += Module_PropertyChanged;
        }

        /// <summary>
        /// A null sender shows a message; otherwise BrowseToFolder does nothing unless exactly one
        /// Module is selected.
        /// </summary>
        private void OpenModuleFolder(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                BrowseToFolder();
            }
            else
            {
                MessageBoxResult res = MessageBox.Show("No Module selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// For each existing dropped file, computes the module CRC with ModuleUtil, copies it to
        /// the clipboard and shows it; folders and missing paths are skipped.
        /// </summary>
        private void btFillCRC_Drop(object sender, DragEventArgs e)
        {
            if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList())
            {
                ModuleUtil mutil = new ModuleUtil();
                foreach (string filePath in ((DataObject)e.Data).GetFileDropList())
                {
                    if (File.Exists(filePath))
                    {
                        FileInfo fi = new FileInfo(filePath);
                        String fileName = fi.Name;
                        // Cleared before each calculation, so a file that yields null leaves the
                        // clipboard empty; after several files the clipboard holds only the last
                        // file's value, if it was valid.
                        Clipboard.Clear();
                        // A null result means the file could not be used and is reported as
                        // "Invalid File".
                        String value = mutil.calculateModuleCRC(filePath, false);
                        if (value != null) Clipboard.SetText(value);

                        MessageBoxResult res = MessageBox.Show(Window.GetWindow(this), value == null ? "Invalid File"
                                                                                                    : "CRC of " + fileName + " is " + value + "\nValue was copied to Clipboard.",
                                                                                                      "CRC Calculation", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the selected module's notes in the shared notes window, or a message when the file
        /// is missing or has no notes.
        /// </summary>
        private void ViewModuleNotes(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        Module mod = (Module)item;
                        String fullpath = mod.filename;
                        FileInfo fi = new FileInfo(fullpath);
                        String parent = fi.DirectoryName;

                        if (File.Exists(mod.filename))
                        {
                            string notes = mod.getModuleNotes();

                            // Empty notes produce an information box instead of opening the
                            // window.
                            if (notes.Length > 0)
                            {
                                // The first call creates the form and sets its owner; later calls
                                // only replace the text of the same instance.
                                if (notesFrm == null)
                                {
                                    notesFrm = new ModuleNotesForm(notes);
                                    notesFrm.Owner = Window.GetWindow(this);
                                }
                                else
                                {
                                    notesFrm.updateNotes(notes);
                                }

                                notesFrm.Title = mod.name;
                                notesFrm.Show();
                            }
                            else
                            {
                                MessageBoxResult res = MessageBox.Show("Module has no notes", mod.name, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                        else
                        {
                            MessageBoxResult res = MessageBox.Show("File " + mod.filename + " doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }
            else
            {
                MessageBoxResult res = MessageBox.Show("No Module selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Shows the message box on a new thread so the caller is not blocked while it is open.
        /// </summary>
        private void ShowNonModalMessageBox(string text, string caption)
        {
            Thread t = new Thread(() => NonModalMessageBox(text, caption));
            t.Start();
        }

        /// <summary>
        /// Parameters are typed object and cast back to string; the lambda in
        /// ShowNonModalMessageBox passes the strings through.
        /// </summary>
        private void NonModalMessageBox(object text, object caption)
        {
            System.Windows.MessageBox.Show((string)text, (string)caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Validates the selected module's inis for the current system through IsdValidator and
        /// lists any errors one per line.
        /// </summary>
        private void ValidateInis(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        Module mod = (Module)item;
                        List<String> errors = new List<String>();
                        try
                        {
                            IsdValidator validator = new IsdValidator(mod);
                            // Without an ISD file nothing is validated and an error box is shown
                            // instead.
                            if (validator.IsdExists())
                            {
                                bool valid = validator.validateInis(systemName, out errors);

                                if (!valid)
                                {
                                    StringBuilder message = new StringBuilder();
                                    foreach (string error in errors)
                                    {
                                        message.AppendLine(error);
                                    }
                                    MessageBoxResult res = MessageBox.Show(message.ToString(), "Validation Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                                else
                                {
                                    MessageBoxResult res = MessageBox.Show("No errors found!", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            }
                            else
                            {
                                MessageBoxResult res = MessageBox.Show("Module doesn't have an associated ISD file", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        catch (Exception exception)
                        {
                            string errorMessage = exception.Message;
                            // The inner exception's message is shown when there is one, otherwise
                            // the outer exception's message.
                            if (exception.InnerException != null) errorMessage = exception.InnerException.Message;
                            MessageBoxResult res = MessageBox.Show(errorMessage, "Unknown Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands the selected module to the owner window for global ini editing; baseWindow must be
        /// set.
        /// </summary>
        private void EditGlobalInis(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        Module mod = (Module)item;

                        baseWindow.StartEditingGlobalInis(mod);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the selected module to the owner window for system ini editing; baseWindow must be
        /// set.
        /// </summary>
        private void EditSystemInis(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        Module mod = (Module)item;

                        baseWindow.StartEditingSystemInis(mod);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the names in systemList that exactly match an installed system's name
        /// (case-sensitive) in systemList's order, and builds a GameSystem for each with the name
        /// as both constructor arguments; e.g. installed {A, B} and list {B, C, A} give [B, A].
        /// </summary>
        private List<GameSystem> filterUninstalledSystems(List<string> systemList)
        {
            List<string> validSystemNames = new List<string>();
            List<GameSystem> validSystems = new List<GameSystem>();

            foreach (GameSystem system in baseWindow.systems_list)
            {
                GameSystem show_sys = system as GameSystem;
                validSystemNames.Add(show_sys.name);
            }

            foreach (string systemName in systemList)
            {
                if (validSystemNames.Contains(systemName))
                {
                    GameSystem show_sys = new GameSystem(systemName, systemName);
                    validSystems.Add(show_sys);
                }
            }

            validSystemNames.Sort();
            return validSystems;
        }

        /// <summary>
        /// Opens the selected module's file with the editor configured in rlUIini, passing the
        /// owner window's RLUI_folder as the third argument.
        /// </summary>
        private void EditModule(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        Module mod = (Module)item;
                        String fullpath = mod.filename;
                        String editor = rlUIini.moduleeditorpath;
                        String emulatorfolder = baseWindow.RLUI_folder;

                        FileUtils.editFile(editor, fullpath, emulatorfolder);
                    }
                }
            }
        }

        /// <summary>
        /// Each key release re-runs the filter, so the list narrows as the user types.
        /// </summary>
        private void txtFilterModules_KeyUp(object sender, KeyEventArgs e)
        {
            if (modules_view != null)
                modules_view.Refresh();
        }

        /// <summary>
        /// Opens the info form modally, owned by the window containing this panel and titled with
        /// the module's name.
        /// </summary>
        private void ViewModuleInfo(Module mod)
        {
            ModuleInfoForm audits = new ModuleInfoForm(mod);
            audits.Owner = Window.GetWindow(this);
            audits.Title = mod.name;

            audits.ShowDialog();
        }

        private void ViewModuleInfo(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        ViewModuleInfo((Module)item);
                    }
                }
            }
        }

        /// <summary>
        /// Opens module info only when the element under the mouse is a grid cell or a direct child
        /// of one, so clicks on headers or empty space are ignored.
        /// </summary>
        private void ViewSelectedModuleInfo(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = e.MouseDevice.DirectlyOver;
            if (element != null && element is FrameworkElement)
            {
                if (element is DataGridCell || ((FrameworkElement)element).Parent is DataGridCell)
                {
                    DataGrid grid = sender as DataGrid;
                    if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1)
                    {
                        Module mod = grid.SelectedItem as Module;
                        if (mod != null)
                        {
                            ViewModuleInfo(mod);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After confirmation, regenerates the whole list on a worker thread with CRC updating
        /// turned on.
        /// </summary>
        private void UpdateCRCAll(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("This will update the MCRC, iCRC and mId tags on all your modules that require it, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                GenerateModuleList(true, true);
            }
        }

        /// <summary>
        /// Rebuilds staticValidModules for the current system from the emulators found by
        /// findEmulators and from the emulators the system's settings assign by default or per
        /// game.
        /// </summary>
        private void updateAssignedEmulators()
        {
            staticValidModules.Clear();
            // For GLOBAL the list stays empty, since ModuleFilter does not consult it there.
            if (!systemName.Equals("GLOBAL"))
            {
                ObservableCollection<Emulator> emulatorlist = findEmulators();
                EmulatorIni sysemuinis = new EmulatorIni(BaseWindow.settings_folder);
                sysemuinis.systemname = systemName;
                string systemdefaultemulator = sysemuinis.defaultemulator;

                List<String> assignedEmulators = new List<String>();
                // A non-blank default emulator counts as assigned.
                if (systemdefaultemulator != null && systemdefaultemulator.Trim().Length > 0) 
                { 
                    assignedEmulators.Add(systemdefaultemulator);
                }

                GameIni sysgameinis = new GameIni(BaseWindow.settings_folder);
                sysgameinis.systemname = systemName;
                foreach (Game game in sysgameinis.games) 
                {
                    // A game entry counts when its system is blank or equals the current one
                    // case-insensitively, and it names a non-blank emulator.
                    if ((game.system == null || game.system.Trim().Length == 0 || game.system.Equals(systemName, StringComparison.InvariantCultureIgnoreCase)) 
                        && (game.emulator != null && game.emulator.Trim().Length > 0)) 
                    {
                        assignedEmulators.Add(game.emulator);
                    }
                }

                foreach (Emulator emu in emulatorlist)
                {
                    // Modules of system-specific emulators are always valid; a global emulator's
                    // module is valid only if its plain name (not the "[GLOBAL]" uniquename) is
                    // assigned, compared case-sensitively.
                    if (!emu.isGlobalEmu || assignedEmulators.Contains(emu.name))
                    {
                        staticValidModules.Add(emu.getModuleFullPath());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current system's emulators followed, for a non-GLOBAL system, by the GLOBAL
        /// ones; when mod is given, only emulators whose module path equals mod.filename
        /// case-insensitively are kept.
        /// </summary>
        private ObservableCollection<Emulator> findEmulators(Module mod = null)
        {
            ObservableCollection<Emulator> emulatorlist = new ObservableCollection<Emulator>();

            EmulatorIni glbemuinis = null;
            EmulatorIni sysemuinis = new EmulatorIni(BaseWindow.settings_folder);
            sysemuinis.systemname = systemName;

            // For GLOBAL the system reader already reads the global emulators, so a second reader
            // would list them twice.
            if (systemName.CompareTo("GLOBAL") != 0)
            {
                glbemuinis = new EmulatorIni(BaseWindow.settings_folder);
                glbemuinis.systemname = "GLOBAL";
            }

            foreach (Emulator emu in sysemuinis.emulators)
            {
                if (mod == null || emu.getModuleFullPath().Equals(mod.filename, StringComparison.InvariantCultureIgnoreCase)) emulatorlist.Add(emu);
            }

            if (glbemuinis != null)
            {
                foreach (Emulator emu in glbemuinis.emulators)
                {
                    if (mod == null || emu.getModuleFullPath().Equals(mod.filename, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The suffix tells global entries apart from a system emulator of the same
                        // name in the combined list.
                        emu.uniquename = emu.name + " [GLOBAL]";
                        emulatorlist.Add(emu);
                    }
                }
            }
            return emulatorlist;
        }

        /// <summary>
        /// Zero matching emulators gives an error, one is launched directly, and several open a
        /// modal chooser.
        /// </summary>
        private void LaunchEmulator(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
                {
                    object item = grdModules.SelectedItem;
                    if (item is Module)
                    {
                        Module mod = (Module)item;
                        ObservableCollection<Emulator> emulatorlist = findEmulators(mod);

                        if (emulatorlist.Count == 0)
                        {
                            MessageBoxResult res = MessageBox.Show("This module isn't attached to any emulator", "Error",
                                                                   MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        else if (emulatorlist.Count == 1)
                        {
                            Emulator emu = emulatorlist[0];
                            BaseWindow.LaunchEmulator(emu);
                        }
                        else
                        {
                            EmulatorLaunchingForm audits = new EmulatorLaunchingForm(emulatorlist);
                            audits.Owner = Window.GetWindow(this);
                            audits.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                MessageBoxResult res = MessageBox.Show("No Module selected", "Confirmation",
                                                       MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Opens Explorer on the folder that contains the selected module's file, or reports that
        /// folder as missing.
        /// </summary>
        public void BrowseToFolder()
        {
            if (grdModules != null && grdModules.SelectedItems != null && grdModules.SelectedItems.Count == 1)
            {
                object item = grdModules.SelectedItem;
                if (item is Module)
                {
                    Module mod = (Module)item;
                    String fullpath = mod.filename;
                    FileInfo fi = new FileInfo(fullpath);
                    String parent = fi.DirectoryName;
                    if (Directory.Exists(parent))
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo
                        {
                            FileName = "Explorer.exe",
                            Arguments = "\"" + parent + "\""
                        };

                        System.Diagnostics.Process.Start(startInfo);
                    }
                    else
                    {
                        MessageBoxResult res = MessageBox.Show("Folder " + parent + " doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        private void grdModules_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any open menu is closed, and the menu is hidden while nothing is selected so its
            // actions cannot target an empty selection.
            ModulesContextMenu.IsOpen = false;
            if (grdModules.SelectedItems.Count == 0) ModulesContextMenu.Visibility = Visibility.Hidden;
            else ModulesContextMenu.Visibility = Visibility.Visible;
        }
    }
}
