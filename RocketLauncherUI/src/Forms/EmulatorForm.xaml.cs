using log4net;
using Microsoft.Win32;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Util;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using RocketLauncher.UI.Controls;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for EmulatorForm.xaml
    /// </summary>
    public partial class EmulatorForm : Window, INotifyPropertyChanged
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool cancelled { get; set; }
        public Emulator emu { get; set; }
        /// <summary>
        /// Getter joins the modules path with the emulator name, e.g. "Modules" and "MAME" give
        /// "Modules\MAME". The result goes through getFullPathFromRelative with main_folder as base
        /// only when FileUtils reports it relative.
        /// </summary>
        public string BaseModulesPath {
            get {
                string tmp = BaseWindow.generalRLini.modulespath;
                // emu.name is read on every get, so the path follows the current emulator; emu
                // must be non-null here.
                string moduleBasePath = tmp + "\\" + emu.name;
                string baseModulesPath = moduleBasePath;
                if (FileUtils.isRelativePath(baseModulesPath))
                {
                    baseModulesPath = FileUtils.getFullPathFromRelative(main_folder, baseModulesPath);
                }
                return baseModulesPath;
            }
            set {
                if (BaseModulesPath != value)
                {
                    NotifyPropertyChanged("BaseModulesPath");
                }
            }
        }
        /// <summary>
        /// Bound to IsEnabled of the path, module and GUI path boxes; read straight from RLUIini on
        /// every get.
        /// </summary>
        public bool editablepaths
        {
            get {
                return BaseWindow.RLUIini.editablepaths;
            }
        }
        /// <summary>
        /// Bound OneWay to txtName, so typing never changes emu.name; btOk_Click reads txtName.Text
        /// and sets it.
        /// </summary>
        public string emulatorName { get {
                return emu.name;
            } }
        public string main_folder { get; set; }
        private bool relativePaths;
        private bool filterModules;
        private string selectedSystem;
        private bool newEmu;
        /// <summary>
        /// Holds the trimmed name only after OK passes validation; stays "" otherwise.
        /// </summary>
        public string emuname = "";
        public event PropertyChangedEventHandler PropertyChanged;


        public EmulatorForm(Emulator emu, string main_folder, bool relativePaths, bool filterModules, string selectedSystem, bool newEmu)
        {
            this.emu = emu;
            this.main_folder = main_folder;
            this.relativePaths = relativePaths;
            this.filterModules = filterModules;
            this.selectedSystem = selectedSystem;
            this.newEmu = newEmu;
            // Starts true so that any close other than a valid OK reports cancellation to the
            // caller.
            this.cancelled = true;
            DataContext = this;

            // Must run before initInfoPanel and setupLookupButtons, which use the named controls
            // pnlInfo, btPath, btModule and btGuiPath.
            InitializeComponent();
            initInfoPanel();
            setupLookupButtons();
            // When editing, OK is hidden and disabled and the name is locked; edits reach emu
            // directly through the two-way bindings.
            btOk.Visibility = (newEmu ? Visibility.Visible : Visibility.Hidden);
            btOk.IsEnabled = newEmu;
            txtName.IsEnabled = newEmu;
            if (!newEmu) Title = "Edit " + this.emu.name + " Emulator";
        }

        /**
         * Used to check if the system we are adding an emulator for was selected through the Global option.
         **/
        private Boolean isGlobalSystem()
        {
            // Exact, case-sensitive match with "GLOBAL"; selectedSystem must not be null.
            return (selectedSystem.CompareTo("GLOBAL") == 0);
        }


        

        /**
         * Setup required lookup buttons for this form.
         **/
        private void setupLookupButtons() {
            // All three buttons share one handler; each button's Command, SearchMode, TargetObject
            // and TargetProperty decide what it does.
            btPath.setClickHander(new EventHandler(LookupClick));
            btModule.setClickHander(new EventHandler(LookupClick));
            btGuiPath.setClickHander(new EventHandler(LookupClick));
        
        }

        /*
         * Handler when the OK button is clicked
         **/
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult res;
            // Trimmed first. An empty name or one containing [, ] or \ leaves the form open with
            // cancelled still true.
            emuname = txtName.Text.Trim();
            if (emuname.Length == 0)
            {
                // Emu names cannot be empty! Warn user.
                res = MessageBox.Show("You must fill the emulator name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (emuname.Contains("]") || emuname.Contains("["))
            {
                // Emu names cannot contain brackets, show warning to user
                res = MessageBox.Show("Emulator name cannot contain the [ or ] characters", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            } else if (emuname.Contains("\\")) {
                // Emu names cannot contain backslashes, show warning to users
                res = MessageBox.Show("Emulator name cannot contain the \\ character", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Emu name should be ok for saving, make sure we set cancelled to false.
                cancelled = false;
                emu.name = emuname;
                // Only new emulators get their module made relative to the modules folder plus
                // emu.name here; existing emulators are converted in findModule instead.
                if (newEmu)
                {
                    //remove full modules path in the emulator module path
                    if (relativePaths)
                    {
                        string baseModulePath = BaseWindow.generalRLini.modulespath + "\\" + emu.name;
                        if (FileUtils.isRelativePath(baseModulePath))
                        {
                            baseModulePath = FileUtils.getFullPathFromRelative(main_folder, baseModulePath);
                        }
                        // Guarantees a trailing backslash on the base before
                        // getRelativePathFromFull, e.g. "Modules\MAME" becomes "Modules\MAME\".
                        if (!baseModulePath.EndsWith("\\"))
                        {
                            baseModulePath += "\\";
                        }
                        emu.module = FileUtils.getRelativePathFromFull(baseModulePath, emu.module, false);
                    }
                }

                // The typed name is the emulator's name and description.
                emu.description = emuname;
                // cancelled is already false, so Window_Closing_1 shows no confirmation.
                this.Close();
            }
        }

        /**
         * Default "help text" that shows up in the info panel of this form.
         **/
        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("Configure the emulator through this panel, select a name, the path to the emulator executable file that will be used by RocketLauncher" +
                            " as well as supported rom extensions and finally select the module you want to use to launch it."));
            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("You can name the emulator whatever you want, make sure you don't use any invalid windows filesystem characters or the [ and ] characters."));
            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);
            pnlInfo.setFlowDoc(doc);

        }

        /**
         * Executed whenever a lookup button is clicked. The button has to define the target object and the target property, this is
         * necessary so that I can use the PropertyInfo object to automatically update the fields. Based on the button clicked
         * use different logic on finding items.
         **/
        protected void LookupClick(object sender, EventArgs e)
        {
            if (sender is LookupButton)
            {
                LookupButton button = (LookupButton)sender;
                string lookupCommand = button.Command;
                string targetObject = button.TargetObject;
                string targetProperty = button.TargetProperty;
                object targetObjectReference = null;
                PropertyInfo targetPropertyReference = null;

                string relativePathsBaseMainPath = main_folder;
                string relativePathsBasePath = main_folder;
                // Every file lookup, including the GUI path, is limited to .exe.
                string forcedExtension = ".exe";
                string filePath = null;

                logger.Debug("Button Clicked in EmulatorForm");

                //get the object that holds the property (when custom object is being used)
                //otherwise current object is used
                targetObjectReference = this;
                // TargetObject must match a public property of this form exactly (e.g. "emu"); it
                // is resolved by reflection, so a rename breaks only at click time. Empty means
                // the form itself.
                if (targetObject != null && targetObject.Length > 0)
                {
                    PropertyInfo objectPropertyInfo = this.GetType().GetProperty(targetObject);
                    targetObjectReference = objectPropertyInfo.GetValue(this, null);
                }

                //get reference of the property that will be changed upon button selection
                if (targetObjectReference != null)
                {
                    Type type = targetObjectReference.GetType();
                    // Same rule for TargetProperty on the target object's type; a null result
                    // makes the click do nothing.
                    targetPropertyReference = type.GetProperty(targetProperty);
                }

                //special case - module lookups are based on the modules path of this emulator
                if (lookupCommand.CompareTo("ModulePath") == 0)
                {
                    string tmp = BaseWindow.generalRLini.modulespath + "\\" + emu.name;
                    relativePathsBaseMainPath = BaseModulesPath;
                    relativePathsBasePath = tmp;
                }

                //if property reference is not null then we have a valid lookup, let's proceed.
                if (targetPropertyReference != null)
                {
                    bool valueUpdated = false;

                    //file lookup
                    if (button.SearchMode.CompareTo("FILE") == 0)
                    {
                        logger.Debug("Looking up for a file...");
                        string currentValue = (string)targetPropertyReference.GetValue(targetObjectReference, null);

                        //if current value is empty or directory doesn't exist use base path, otherwise use directory 
                        //from property value so that I can enable OpenFileDialog to set on that directory.
                        if (currentValue != null && currentValue.Length > 0)
                        {
                            if (FileUtils.isRelativePath(currentValue))
                            {
                                currentValue = FileUtils.getFullPathFromRelative(relativePathsBasePath, currentValue);
                            }
                         
                            if (!File.Exists(currentValue))
                            {
                                currentValue = relativePathsBaseMainPath;
                            }
                            else
                            {
                                FileInfo fi = new FileInfo(currentValue);
                                currentValue = fi.DirectoryName;
                            }
                        }
                        else
                        {
                            currentValue = relativePathsBaseMainPath;
                        }

                        logger.Debug("Current selection is : " + (currentValue == null ? "" : currentValue));
                        // A null or empty result means nothing was chosen, and the property is
                        // left untouched.
                        string file = BaseWindow.findFile(currentValue, forcedExtension, filePath, relativePathsBasePath, relativePaths);
                        //file valid, update target property.
                        if (file != null && file.Length > 0)
                        {
                            logger.Debug("Setting property value to : " + file);
                            targetPropertyReference.SetValue(targetObjectReference, file, null);
                            valueUpdated = true;
                        }
                    }
                    else if (button.SearchMode.CompareTo("MODULE") == 0)
                    {     
                        logger.Debug("Looking up for a module...");
                        // Receives the relative base path, which for the module button is the
                        // unresolved modules path plus emulator name.
                        string module = findModule(relativePathsBasePath);
                        //module valid, update target property.
                        if (module != null && module.Length > 0)
                        {
                            logger.Debug("Selected module : " + module);
                            targetPropertyReference.SetValue(targetObjectReference, module, null);
                            valueUpdated = true;
                        }
                    }

                }

            }
        }

        /**
         * This is a special method that only takes care of showing the ModuleLookupForm window and returning
         * the selected module.
         **/
        private string findModule(string moduleBasePath)
        {
            // Stays null when the modules folder does not exist or the picker is cancelled.
            string module = null;

            string modulesPath = BaseWindow.generalRLini.modulespath;
            if (FileUtils.isRelativePath(modulesPath))
            {
                modulesPath = FileUtils.getFullPathFromRelative(main_folder, modulesPath);
            }

            // For new emulators the base stays unresolved, because their relative conversion waits
            // until btOk_Click.
            if (!newEmu && FileUtils.isRelativePath(moduleBasePath))
            {
                moduleBasePath = FileUtils.getFullPathFromRelative(main_folder, moduleBasePath);
            }

            if (Directory.Exists(modulesPath))
            {
                // The picker is given the whole modules folder, not the emulator's subfolder.
                ModuleLookupForm lf = new ModuleLookupForm(modulesPath, filterModules, selectedSystem, BaseWindow.RLUIini.hideincompletemodules);
                lf.Owner = this;
                lf.ShowDialog();
                if (!lf.cancelled)
                {
                    module = lf.selected_module;
                    //remove full modules path in the emulator module path
                    if (relativePaths && !newEmu)
                    {
                        if (!moduleBasePath.EndsWith("\\"))
                        {
                            moduleBasePath += "\\";
                        }
                        module = FileUtils.getRelativePathFromFull(moduleBasePath, module, false);
                    }
                
                }
            }

            return module;
        }

        /// <summary>
        /// To be called from within properties that you want to notify that changes have occurred
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void refreshValidators() {
            
            // Pushes the current text into the bound properties so that ValidatesOnDataErrors
            // checks them again.
            txtPath.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtRomExtensions.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only new emulators closed without a valid OK ask for confirmation; answering No
            // keeps the window open. Edits are already in emu, so they close without a prompt.
            if (newEmu)
            {
                if (cancelled)
                {
                    if (MessageBox.Show("You are closing this form without saving, emulator won't be created. Are you sure you want to continue?",
                                    "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

    }
}
