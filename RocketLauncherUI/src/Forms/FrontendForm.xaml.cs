/*
 * A WPF dialog that creates or edits a Frontend entry and binds its fields to the form's own
 * properties. Lookup buttons route through LookupClick. LookupClick uses reflection to find the
 * property the button targets, opens a file search, and writes the chosen executable path back.
 * The cancelled flag starts true and turns false only when the OK checks pass. Closing a new
 * frontend while it is still cancelled asks the user to confirm first.
 */
using log4net;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
namespace RocketLauncher.UI.Forms
{
    public partial class FrontendForm : Window
    {
        /// <summary>
        /// Passed to BaseWindow.findFile in LookupClick.
        /// </summary>
        private bool relativePaths;
        /// <summary>
        /// Controls whether OK is shown, whether the name can be edited, and whether closing asks
        /// for confirmation.
        /// </summary>
        private bool newFrontend;

        public bool cancelled
        {
            get;
            set;
        }
        public Frontend frontend
        {
            get;
            set;
        }
        /// <summary>
        /// Read from the shared BaseWindow.RLUIini settings on every get, so changes there show
        /// here without resetting the form.
        /// </summary>
        public bool editablepaths
        {
            get
            {
                return BaseWindow.RLUIini.editablepaths;
            }
        }
        public String frontendName
        {
            get
            {
                return frontend.name;
            }
        }
        public FrontendIni frontendIni
        {
            get
            {
                return BaseWindow.frontendsini;
            }
        }
        public String rlfolder
        {
            get;
            set;
        }
        public String frontendname = "";

        public FrontendForm(Frontend frontend, String rlfolder, Boolean relativePaths, Boolean newFrontend)
        {
            this.frontend = frontend;
            this.rlfolder = rlfolder;
            this.relativePaths = relativePaths;
            this.newFrontend = newFrontend;
            // Starts true so that any close other than an accepted OK counts as a cancel.
            cancelled = true;
            // XAML bindings resolve against this form's properties, such as frontend and
            // editablepaths.
            this.DataContext = this;
            InitializeComponent();
            initInfoPanel();
            setupLookupButtons();
            // In edit mode OK is hidden and disabled, and the name can't be changed.
            btOk.Visibility = newFrontend ? Visibility.Visible : Visibility.Hidden;
            btOk.IsEnabled = newFrontend;
            txtName.IsEnabled = newFrontend;
            if (!newFrontend)
                this.Title = "Edit " + frontend.name + " Frontend";
        }

        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph para1 = new Paragraph();
            para1.Inlines.Add(new Run("Configure all your frontends on this panel. RocketLauncher and RocketLauncherUI rely on plugins in order to be able to run with different frontends, these plugins will be responsible to load the game and system lists as well as sharing information relative to the frontend media folders."));
            Paragraph para2 = new Paragraph();
            para2.Inlines.Add(new Run("The plugin for default frontend will be the one RLUI will load on startup. You can see what plugin you have active by looking at the title of RLUI's window."));
            doc.Blocks.Add(para1);
            doc.Blocks.Add(para2);
            pnlInfo.setFlowDoc(doc);
        }

        private void setupLookupButtons()
        {
            btPath.setClickHander(LookupClick);
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order, and only the first failure is reported. The path is read
            // from frontend.path, not from a text box, so it reflects whatever the binding has
            // pushed into the entity.
            String name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("You must fill the frontend name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (name.Contains("]") || name.Contains("["))
            {
                MessageBox.Show("Frontend name cannot contain the [ or ] characters", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (name.Contains("\\"))
            {
                MessageBox.Show("Frontend name cannot contain the \\ character", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (frontend.path == null || frontend.path.Trim().Length == 0)
            {
                MessageBox.Show("A valid frontend path is mandatory", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Cleared before Close so that Window_Closing_1 skips its confirmation prompt.
                this.cancelled = false;
                this.Close();
            }
        }

        /// <summary>
        /// An empty TargetObject looks up TargetProperty on the form itself. Otherwise TargetObject
        /// names a property of this form whose value holds TargetProperty. For example,
        /// TargetObject "frontend" with TargetProperty "path" resolves to frontend.path.
        /// </summary>
        protected void LookupClick(Object sender, EventArgs e)
        {
            if (sender is LookupButton)
            {
                LookupButton lsb = (LookupButton)sender;
                String command = lsb.Command;
                String targetObject = lsb.TargetObject;
                String targetProperty = lsb.TargetProperty;
                Object obj = null;
                PropertyInfo propInfo = null;
                // Both the search fallback and the base for relative paths are the application
                // directory.
                String basepath = FileUtils.getApplicationDirectory();
                String emupath = FileUtils.getApplicationDirectory();
                String ext = ".exe";
                String tipext = null;

                obj = this;
                if (targetObject != null && targetObject.Length > 0)
                {
                    PropertyInfo pi = this.GetType().GetProperty(targetObject);
                    obj = pi.GetValue(this, null);
                }

                if (obj != null)
                {
                    Type type = obj.GetType();
                    propInfo = type.GetProperty(targetProperty);
                }

                if (propInfo != null)
                {
                    Boolean changed = false;
                    // Only FILE mode is handled here; any other search mode does nothing.
                    if (lsb.SearchMode.CompareTo("FILE") == 0)
                    {
                        String newValue = (String)propInfo.GetValue(obj, null);
                        // Picks the folder the search starts in. A relative value such as
                        // "..\fe\fe.exe" is first resolved against emupath. If that file exists,
                        // its directory is used; otherwise, or when the value is empty, the
                        // application directory is used.
                        if (newValue != null && newValue.Length > 0)
                        {
                            if (FileUtils.isRelativePath(newValue))
                            {
                                newValue = FileUtils.getFullPathFromRelative(emupath, newValue);
                            }
                            if (!File.Exists(newValue))
                            {
                                newValue = basepath;
                            }
                            else
                            {
                                FileInfo file = new FileInfo(newValue);
                                newValue = file.DirectoryName;
                            }
                        }
                        else
                        {
                            newValue = basepath;
                        }
                        // Searches for ".exe" files. A null or empty result leaves the property
                        // unchanged.
                        String file_path = BaseWindow.findFile(newValue, ext, tipext, emupath, relativePaths);
                        if (file_path != null && file_path.Length > 0)
                        {
                            propInfo.SetValue(obj, file_path, null);
                            changed = true;
                        }
                    }
                }
            }
        }

        private void Window_Closing_1(object sender, CancelEventArgs e)
        {
            // Asks only for a new frontend that was not accepted. Answering No sets e.Cancel,
            // which keeps the window open.
            if (newFrontend && cancelled)
            {
                if (MessageBox.Show("You are closing this form without saving, frontend won't be created. Are you sure you want to continue?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
