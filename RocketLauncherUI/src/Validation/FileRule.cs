using System;
using System.Linq;
using System.Windows.Controls;
using System.IO;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Validation
{
    /// <summary>
    /// Checks a path typed into a settings field. The steps run in order and the first failure
    /// wins: use_global, empty handling, bad characters, URI prefix, trailing backslash, relative
    /// or absolute, then existence on disk.
    /// </summary>
    public class FileRule : ValidationRule
    {
        private string _basepath;
        private bool _isfolder;
        private bool _isfileorfolder;
        private bool _ismandatory;
        private bool _globalSystem;
        private string _moduleName;

        private bool _allowAbsolutePaths;
        private bool _allowRelativePaths;
        
        private bool _allowURI;

        /// <summary>
        /// Can be the path used to calculate relative paths.
        /// </summary>
        public string basepath
        {
            get
            {
                return _basepath;
            }
            set
            {
                _basepath = value;
            }
        }

        /// <summary>
        /// If the path is a folder or is a file
        /// </summary>
        public bool isfolder
        {
            get
            {
                return _isfolder;
            }
            set
            {
                _isfolder = value;
            }
        }

        /// <summary>
        /// If the path can represent a folder or a file
        ///  at the same time - for example for rom for TeknoParrot
        /// </summary>
        public bool isfileorfolder
        {
            get
            {
                return _isfileorfolder;
            }
            set
            {
                _isfileorfolder = value;
            }
        }

        /// <summary>
        /// If the files are mandatory
        /// </summary>
        public bool ismandatory
        {
            get
            {
                return _ismandatory;
            }
            set
            {
                _ismandatory = value;
            }
        }

        /// <summary>
        /// Flag set to true if we are in the global config 
        /// and 'use_global' is allowed.
        /// </summary>
        public bool globalSystem
        {
            get
            {
                return _globalSystem;
            }
            set
            {
                _globalSystem = value;
            }
        }

        /// <summary>
        /// Name of the Module to use as the default filename
        /// if empty
        /// </summary>
        public string moduleName
        {
            get
            {
                return _moduleName;
            }
            set
            {
                _moduleName = value;
            }
        }

        /// <summary>
        /// Allow Absolute paths such as C:/...
        /// </summary>
        public bool allowAbsolutePaths
        {
            get
            {
                return _allowAbsolutePaths;
            }
            set
            {
                _allowAbsolutePaths = value;
            }
        }

        /// <summary>
        /// Allow Relative paths such as ../...
        /// </summary>
        public bool allowRelativePaths
        {
            get
            {
                return _allowRelativePaths;
            }
            set
            {
                _allowRelativePaths = value;
            }
        }

        /// <summary>
        /// Allow URI for Steam Games
        /// </summary>
        public bool allowURI
        {
            get
            {
                return _allowURI;
            }
            set
            {
                _allowURI = value;
            }
        }

        /// <summary>
        /// globalSystem starts true and both path kinds are allowed. allowURI, ismandatory,
        /// isfolder and isfileorfolder start false, so the XAML must set any of them that a field
        /// needs.
        /// </summary>
        public FileRule()
        {
            globalSystem = true;
            allowRelativePaths = true;
            allowAbsolutePaths = true;
        }

        /// <summary>
        /// value must be a string or null, because any other type throws at the casts below.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            /////
            // If it is being used in the global config 
            // 'use_global' is allowed and we are using it - this validation should pass
            if (!globalSystem && value!=null &&
                            ((String)value).Trim().CompareTo("use_global")==0)
            {
                return new ValidationResult(true, null);
            }
            /////

            //Get Value to validate
            string path = (String)value;
            // An empty field falls back to the module script name. For example, moduleName
            // "Arcade" gives "Arcade.ahk", which is then checked like a typed relative path.
            if ((path == null || path.Length == 0) && moduleName != null && moduleName.Length > 0)
            {
                path = moduleName + ".ahk";
            }

            //An empty path is only invalid if it is mandatory
            if ((path == null || path.Length == 0) && ismandatory)
            {
                // This is only reached when there is no moduleName. An empty path that is not
                // mandatory skips every later check and passes.
                return new ValidationResult(false, (isfolder ? "Folder " : "File ") + "path must be defined");
            }

                //Test we have a string
                if (path!=null && path.Length > 0)
                {
                //////
                // If we are support URI and they are either
                // http:// or https:// or steam:// -
                // then we don't need to do any more validation as it is a
                // valid URL
                if (allowURI && (path.ToUpper().StartsWith("HTTP://")
                    || path.ToUpper().StartsWith("HTTPS://")
                    || path.ToUpper().StartsWith("STEAM://")))
                {
                    return new ValidationResult(true, null);
                }
                //////

                //Test we don't have invalid characters 
                //that break the validation
                if (path.Contains("<") || path.Contains(">") ||
                    path.Contains("\"") || path.Contains("/") ||
                    path.Contains("|") || path.Contains("?") ||
                    path.Contains("*"))
                {
                    // Forward slashes are refused here, so an accepted path (other than a
                    // URI above) uses backslashes only.
                    return new ValidationResult(false, "Path contains invalid characters");
                }

                //A folder path cannot end
                //with a backslash
                if (isfolder && path.EndsWith("\\"))
                {
                    // Only folders are refused a trailing backslash. For example,
                    // "Emulators\Arcade\" fails while "Emulators\Arcade" goes on to the existence
                    // check.
                    return new ValidationResult(false, "Path cannot end with a backslash");
                }
                
                //////
                // Verify if the path defined is relative or absolute
                bool isRelative = FileUtils.isRelativePath(path);

                // Which of the two allow flags applies depends only on the result of
                // FileUtils.isRelativePath.
                if (isRelative && !allowRelativePaths)
                {
                    return new ValidationResult(false, "Relative Paths are not accepted");
                }
                if (!isRelative && !allowAbsolutePaths)
                {
                    return new ValidationResult(false, "Absolute Paths are not accepted");
                }

                //////
                // If the Path is a Relative path start converting it
                // into a full path, using the base path
                // also defined in the Validation
                if (isRelative && basepath != null)
                {
                    // When basepath is null the path stays relative, and File.Exists and
                    // Directory.Exists then resolve it against the process's current directory.
                    path = FileUtils.getFullPathFromRelative(basepath, path);
                }
                /////

                //Flags if file or Directory doesn't exist
                bool file_doesnt_exist=true;

                //Test depending on what is mandatory and 
                //verify what can exist:
                //File and/or Folder
                //or only ONE OF THEM (Exclusive)
                if (isfileorfolder)
                {
                    // isfileorfolder takes precedence over isfolder, and an existing file or
                    // folder both pass.
                    file_doesnt_exist = !(Directory.Exists(path) || File.Exists(path));
                }
                else
                {
                    // With isfileorfolder off, a folder where a file is expected, or the reverse,
                    // counts as missing.
                    file_doesnt_exist = isfolder ? !Directory.Exists(path) : !File.Exists(path);
                }

                //Returns result if file or path doesn't exist...
                if (file_doesnt_exist)
                    {
                        // The message shows the path after resolving, so a relative entry appears
                        // in full when basepath is set. The wording still follows isfolder even
                        // when isfileorfolder is on.
                        return new ValidationResult(false, (isfolder ? "Folder " : "File ")+ path + " doesn't exist");
                    }
                }
                return new ValidationResult(true, null);
        }
    }
}
