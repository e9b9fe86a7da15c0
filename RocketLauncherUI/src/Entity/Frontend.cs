/*
 * Represents a frontend entry for binding and validation: a name, an executable path, two plugin
 * names and two flags. Setting path extracts the executable's icon right away and notifies both
 * path and icon, so the displayed icon follows the path. IDataErrorInfo checks that the path
 * exists on disk and that each plugin name is blank, a keyword, or known to its lookup. Relative
 * paths here are resolved against the application directory.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Entity
{
    public class Frontend : INotifyPropertyChanged, IDataErrorInfo
    {
        private string _name;
        private string _path;
        private string _rluiPlugin;
        private string _rlPlugin;
        private bool _isDefault;
        private bool _isActive;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set only by updateIcon. Constructing with a null path leaves _path unchanged, so
        /// updateIcon never runs and icon stays null.
        /// </summary>
        public ImageSource icon { get; private set; }

        public string name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("name");
                }
            }
        }
        public string path
        {
            get { return _path; }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    // The icon is refreshed before the notifications, so listeners reading icon on
                    // the "icon" event already see the new image.
                    updateIcon();
                    NotifyPropertyChanged("path");
                    NotifyPropertyChanged("icon");
                }
            }
        }
        public string rluiPlugin
        {
            get { return _rluiPlugin; }
            set
            {
                if (_rluiPlugin != value)
                {
                    _rluiPlugin = value;
                    NotifyPropertyChanged("rluiPlugin");
                }
            }
        }
        public string rlPlugin
        {
            get { return _rlPlugin; }
            set
            {
                if (_rlPlugin != value)
                {
                    _rlPlugin = value;
                    NotifyPropertyChanged("rlPlugin");
                }
            }
        }
        public bool isDefault
        {
            get { return _isDefault; }
            set
            {
                if (_isDefault != value)
                {
                    _isDefault = value;
                    NotifyPropertyChanged("isDefault");
                }
            }
        }
        public bool isActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    NotifyPropertyChanged("isActive");
                }
            }
        }

        public Frontend(string name, string path, string rluiPlugin, string rlPlugin)
		{
			this.name = name;
			this.path = path;
            this.rluiPlugin = rluiPlugin;
            this.rlPlugin = rlPlugin;
            // Both flags are already false, so these assignments raise no events.
            this.isDefault = false;
            this.isActive = false;
		}

        /// <summary>
        /// Any exception, such as a null path or a missing or unreadable file, falls back to a
        /// transparent image loaded from a relative URI. A bad path therefore never throws out of
        /// the path setter.
        /// </summary>
        private void updateIcon() {
             try {
                var exePath = this.path;
                // exePath.Length throws on a null path, and the catch below turns that into the
                // transparent image.
                if (exePath.Length > 0 && FileUtils.isRelativePath(exePath)) {
                    exePath = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), exePath);
                }
                // The System.Drawing icon is disposed once converted, because only the WPF
                // ImageSource is kept.
                using (System.Drawing.Icon sysicon = System.Drawing.Icon.ExtractAssociatedIcon(exePath))
                {
                    this.icon = ToImageSource(sysicon);
                }
            }
            catch (Exception)
            {
                BitmapImage transparentimg = new BitmapImage();
                transparentimg.BeginInit();
                transparentimg.UriSource = new Uri(@"..\forms\resources\png\Transparent_24x24.png", UriKind.RelativeOrAbsolute);
                transparentimg.EndInit();
                this.icon = transparentimg;
            }
        }

        /// <summary>
        /// Converts a Win32 icon handle into a WPF image. Int32Rect.Empty takes the whole icon, and
        /// the empty size options keep its own size.
        /// </summary>
        public static ImageSource ToImageSource(System.Drawing.Icon icon)
        {
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(
                                      icon.Handle,
                                      System.Windows.Int32Rect.Empty,
                                      BitmapSizeOptions.FromEmptyOptions());
 
            return imageSource;
        }
        
        /// <summary>
        /// Runs the indexer for every property TypeDescriptor reports and joins the non-empty
        /// messages with ", ".
        /// </summary>
        public string Error { 
            get {
                System.Text.StringBuilder errorStringBuilder = new System.Text.StringBuilder();
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this);

                foreach (PropertyDescriptor property in properties)
                {
                    var propertyErrorResult = this[property.Name];
                    if (propertyErrorResult != string.Empty)
                    {
                        errorStringBuilder.Append((errorStringBuilder.Length == 0 ? "" : ", ") + propertyErrorResult);
                    }
                }

                return errorStringBuilder.ToString();
            }
        }
        
        public string this[string columnName]
        {
            get
            {
                // A path is required, even for an entry with no plugins. A relative path is
                // resolved against the application directory, and the file must exist.
                if (columnName == "path")
                {
                    var frontendPath = this.path;
                    if (frontendPath == null || frontendPath.Length == 0)
                    {
                        return "Frontend Path must be filled";
                    }
                    else
                    {
                        if (frontendPath != null && frontendPath.Length > 0 && FileUtils.isRelativePath(path))
                        {
                            frontendPath = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), path);
                        }
                        if (!System.IO.File.Exists(frontendPath))
                        {
                            return "Frontend Path is invalid";
                        }
                    }
                }
                else if (columnName == "rluiPlugin")
                {
                    // A blank value or "Auto" in any case, ignoring surrounding spaces, passes
                    // without a lookup. Any other value must be found by
                    // DatabasePluginManager.getPluginByName, which is passed the untrimmed name.
                    if ((this.rluiPlugin.Trim().Length > 0 && !this.rluiPlugin.Trim().Equals("Auto", StringComparison.InvariantCultureIgnoreCase)) &&
                         DatabasePluginManager.getPluginByName(this.rluiPlugin) == null)
                    {
                        return "RocketLauncherUI Plugin isn't valid";
                    }
                }
                else if (columnName == "rlPlugin")
                {
                    // A blank value or "Default" in any case passes. Any other value must be
                    // confirmed by BaseWindow.frontendsini.checkIfRLPluginExists.
                    if ((this.rlPlugin.Trim().Length > 0 && !this.rlPlugin.Trim().Equals("Default", StringComparison.InvariantCultureIgnoreCase)) &&
                         !BaseWindow.frontendsini.checkIfRLPluginExists(this.rlPlugin))
                    {
                        return "RocketLauncher Plugin isn't valid";
                    }
                }
                return "";
            }
        }
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
