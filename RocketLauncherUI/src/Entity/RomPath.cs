/*
 * Wraps one ROM folder path for editing in a bound view. Changing path raises PropertyChanged, and
 * IDataErrorInfo lets the view ask for validation messages. The indexer checks path against the
 * file system each time it is asked, and Error gathers the messages of all properties.
 */
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

using System;
using System.IO;
using System.ComponentModel;
using System.Text;

namespace RocketLauncher.UI.Entity
{
    public class RomPath : INotifyPropertyChanged, IDataErrorInfo
    {
        private string _path;

        public string path
        {
            get { return _path; }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    this.NotifyPropertyChanged("path");
                }
            }
        }

        public RomPath(string path) {
            this.path = path;
        }

        #region IDataErrorInfo Interface
        /// <summary>
        /// TypeDescriptor lists path and Error itself. Any name other than path yields "", so only
        /// path can contribute, and asking the indexer about Error does not recurse.
        /// </summary>
        public string Error
        {
            get
            {
                StringBuilder error = new StringBuilder();

                // iterate over all of the properties of this object
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
                {
                    // use the indexer we've defined
                    string result = this[descriptor.Name];

                    // if we have an error ...
                    if (result != string.Empty)
                    {
                        // add a comma if we've already got one or more errors
                        error.Append((error.Length != 0 ? ", " : "") + result);
                    }
                }

                // return the concatenated string ...
                return error.ToString();
            }
        }

        public string this[string columnName]
        {
            get
            {
                // check the property being validated
                // against the list of supported properties

                if (columnName == "path")
                {
                    string aux_path = this.path;
                    // A trailing backslash is rejected before any resolving, so "C:\Roms\" fails
                    // even if that folder exists.
                    if (aux_path != null && aux_path.EndsWith("\\"))
                    {
                        return "Path cannot end with a backslash";
                    }
                    // Relative paths are resolved against the launcher folder from
                    // BaseWindow.RLUIini before the existence check.
                    if (aux_path != null && aux_path.Length > 0 && FileUtils.isRelativePath(this.path))
                    {
                        aux_path = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, this.path);
                    }
                    // A null path, an empty path and a folder that Directory.Exists cannot find
                    // all give the same "Invalid Path" message.
                    if (aux_path == null || aux_path.Length == 0 || !Directory.Exists(aux_path))
                    {
                        return "Invalid Path";
                    }
                }

                // An empty string means the path is valid, or that the property is not validated.
                return "";
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
