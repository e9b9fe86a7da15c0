/*
 * Describes one module file for list and detail views: checksum fields, emulator and author
 * details, support flags, and the systems the module supports. Setters raise PropertyChanged only
 * on real changes, and they also announce derived values, such as errorType after mcrc, icrc or
 * errors change and iniImageSource after iniFileCount changes. Callers fill supported_systems
 * through addSupportedSystem and then call updateSupportedSystemStrings to split the list into
 * three display columns, because those column strings are plain properties and are not recomputed
 * on their own. Validation goes through IDataErrorInfo, where only errors can report a message.
 * The dates and notes are read from the file on disk each time they are requested.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;

// Help
// http://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.propertychanged(v=vs.71).aspx
// http://www.codeproject.com/Articles/310324/A-ViewModel-Applied-Data-Validation-in-WPF
// http://blogs.msdn.com/b/bencon/archive/2006/01/05/509991.aspx
// http://social.msdn.microsoft.com/Forums/vstudio/en-US/344f9df4-87ad-4595-939c-4f784ef28700/wpf-datatemplate-bind-to-a-value-in-a-generic-dictionary-using-only-the-key

namespace RocketLauncher.UI.Entity
{
    public class Module : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Public Properties

        /// <summary>
        /// name, filename and the three flags below are plain auto-properties, so changing them
        /// raises no PropertyChanged.
        /// </summary>
        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// This path is what creationDate, lastupdateDate and getModuleNotes read from.
        /// </summary>
        public string filename
        {
            get;
            set;
        }

        public bool testModule
        {
            get;
            set;
        }

        public bool notFound
        {
            get;
            set;
        }

        public bool processed
        {
            get;
            set;
        }

        public string mcrc
        {
            get
            {
                return _mcrc;
            }

            set
            {
                if (_mcrc == value) return;
                _mcrc = value;
                OnPropertyChanged("mcrc");
                // errorType is computed partly from mcrc, so bound views are told to read it again
                // as well.
                OnPropertyChanged("errorType");
            }
        }

        public string realcrc
        {
            get
            {
                return _realcrc;
            }

            set
            {
                if (_realcrc == value) return;
                _realcrc = value;
                OnPropertyChanged("realcrc");
            }
        }

        public string emu
        {
            get
            {
                return _emu;
            }

            set
            {
                if (_emu == value) return;
                _emu = value;
                OnPropertyChanged("emu");
            }
        }

        public string emuV
        {
            get
            {
                return _emuV;
            }

            set
            {
                if (_emuV == value) return;
                _emuV = value;
                OnPropertyChanged("emuV");
            }
        }

        public string author
        {
            get
            {
                return _author;
            }

            set
            {
                if (_author == value) return;
                _author = value;
                OnPropertyChanged("author");
            }
        }

        public string mversion
        {
            get
            {
                return _mversion;
            }

            set
            {
                if (_mversion == value) return;
                _mversion = value;
                OnPropertyChanged("mversion");
            }
        }

        public string icrc
        {
            get
            {
                return _icrc;
            }

            set
            {
                if (_icrc == value) return;
                _icrc = value;
                OnPropertyChanged("icrc");
                OnPropertyChanged("errorType");
            }
        }

        public string emuURL
        {
            get
            {
                return _emuURL;
            }

            set
            {
                if (_emuURL == value) return;
                _emuURL = value;
                // The pipe-separated list becomes one entry per line, each ending in "\r\n"; for
                // example, "a|b" gives "a\r\nb\r\n". A null value throws at the Split call.
                string[] split = _emuURL.Split('|');
                string splitLines = "";
                foreach (string s in split)
                {
                    splitLines += s + "\r\n";
                }
                // Going through the emuURLSplit setter raises that property's own change event
                // before the one for emuURL.
                this.emuURLSplit = splitLines;
                OnPropertyChanged("emuURL");
            }
        }

        public string emuURLSplit
        {
            get
            {
                return _emuURLSplit;
            }

            set
            {
                if (_emuURLSplit == value) return;
                _emuURLSplit = value;
                OnPropertyChanged("emuURLSplit");
            }
        }

        public string errors
        {
            get
            {
                return _errors;
            }

            set
            {
                if (_errors == value) return;
                _errors = value;
                OnPropertyChanged("errors");
                OnPropertyChanged("errorType");
            }
        }

        public string id
        {
            get
            {
                return _id;
            }

            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("id");
            }
        }

        public bool bezelSupport
        {
            get
            {
                return _bezelSupport;
            }

            set
            {
                if (_bezelSupport == value) return;
                _bezelSupport = value;
                OnPropertyChanged("bezelSupport");
            }
        }

        public string bezelSupportStr
        {
            get
            {
                string retVal;
                if (this.bezelSupport == true)
                    retVal = "Yes";
                else
                    retVal = "No";

                return retVal;
            }
        }

        public bool multigameSupport
        {
            get
            {
                return _multigameSupport;
            }

            set
            {
                if (_multigameSupport == value) return;
                _multigameSupport = value;
                OnPropertyChanged("multigameSupport");
            }
        }

        public string multigameSupportStr
        {
            get
            {
                string retVal;
                if (this.multigameSupport == true)
                    retVal = "Yes";
                else
                    retVal = "No";

                return retVal;
            }
        }

        public int iniFileCount
        {
            get
            {
                return _iniFileCount;
            }

            set
            {
                if (_iniFileCount == value) return;
                _iniFileCount = value;
                OnPropertyChanged("iniFileCount");
                OnPropertyChanged("iniImageSource");
            }
        }

        public string iniImageSource
        {
            get
            {
                // Zero or fewer ini files give the transparent icon, exactly 1 gives the
                // single-document icon, and 2 or more give the multi-document icon.
                if (this.iniFileCount < 1)
                    return @"..\forms\resources\png\Transparent_24x24.png";
                else if (this.iniFileCount == 1)
                    return @"..\forms\resources\png\Document.png";
                else
                    return @"..\forms\resources\png\Documents.png";
            }
            private set
            { }
        }


        public ObservableCollection<string> supported_systems
        {
            get;
            private set;
        }

        public string supported_systems_str
        {
            get
            {
                string retVal = "";
                // Built fresh on every read, with each system followed by a newline, so it always
                // reflects the current list.
                foreach (string sys in this.supported_systems)
                {
                    retVal += sys + Environment.NewLine;
                }
                return retVal;
            }
        }

        public string supported_systems_str1
        {
            get;
            set;
        }

        public string supported_systems_str2
        {
            get;
            set;
        }

        public string supported_systems_str3
        {
            get;
            set;
        }


        public string errorType
        {
            get
            {
                // Returns string codes: "1" when errors holds text, otherwise "2" when mcrc is
                // empty, otherwise "0". Errors take priority over an empty mcrc, and mcrc must not
                // be null when errors is empty.
                if (this.errors != null && this.errors.Length > 0)
                {
                    return "1";
                }
                else
                {
                    if (this.mcrc.Length == 0)
                    {
                        return "2";
                    }
                    else
                    {
                        return "0";
                    }
                }
            }
            private set
            { }
        }

        public DateTime creationDate
        {
            get
            {
                // A missing file, or a null or empty path, gives DateTime.MinValue instead of
                // throwing; the same holds for lastupdateDate.
                DateTime retVal = DateTime.MinValue;
                if (File.Exists(this.filename))
                    retVal = File.GetCreationTime(this.filename);

                return retVal;
            }
        }

        public DateTime lastupdateDate
        {
            get
            {
                DateTime retVal = DateTime.MinValue;
                if (File.Exists(this.filename))
                    retVal = File.GetLastWriteTime(this.filename);

                return retVal;
            }
        }

        #endregion


        #region Private Variables

        private string _mcrc;
        private string _realcrc;
        private string _emu;
        private string _emuV;
        private string _author;
        private string _mversion;
        private string _icrc;
        private string _emuURL;
        private string _emuURLSplit;
        private string _errors;
        private string _id;
        private bool _bezelSupport;
        private bool _multigameSupport;
        private int _iniFileCount;

        #endregion


        #region Constructor

        public Module(string name, string filename, string mcrc, string realcrc)
        {
            this.name = name;
            this.filename = filename;
            this.mcrc = mcrc;
            this.realcrc = realcrc;
            // errors starts as empty text rather than null, so errorType and the indexer treat a
            // new module as error-free.
            this.errors = "";

            supported_systems = new ObservableCollection<string>();
        }

        #endregion

        public void addSupportedSystem(string system)
        {
            supported_systems.Add(system);
        }

        public void updateSupportedSystemStrings()
        {
            // Only want 12 supported systems (or game names) per column on the modules page, 36 on the module info page
            // This is the max I could find that wouldn't cause vertical scrollbars
            int maxSupportedSystemsPerLine = 12;

            int supportedSystemCount = supported_systems.Count;
            int colCountRemainder = supportedSystemCount % 3;
            string label = "";
            // Column 1 takes up to 12 entries. Above 36 systems it takes a third, and above 24 a
            // half, plus one whenever the count is not divisible by 3. For 40 systems: 40/3 = 13
            // with remainder 1, so column 1 holds 14. For 20 systems it holds 12.
            int end = supportedSystemCount > maxSupportedSystemsPerLine ? maxSupportedSystemsPerLine : supportedSystemCount;
            if (supportedSystemCount > (3 * maxSupportedSystemsPerLine))
            {
                // When the # of supported systems > max for 3 cols divide equally across 3 cols
                end = supportedSystemCount / 3;
                if (colCountRemainder > 0) end++;
            }
            else if (supportedSystemCount > (2 * maxSupportedSystemsPerLine))
            {
                // When the # of supported systems > max for 2 cols divide equally across 2 cols
                end = supportedSystemCount / 2;
                if (colCountRemainder > 0) end++;
            }


            // first 12 or 36 supported systems
            for (int i = 0; i < end; i++)
            {
                label += supported_systems[i] + Environment.NewLine;
            }
            this.supported_systems_str1 = label;

            // Next 12 or 36...
            label = "";
            int start = end;
            // Column 2 runs from where column 1 stopped up to index 24 or the end of the list.
            // Above 36 systems it instead takes another third, plus one only when the remainder is
            // 2. For 40 systems: start 14, end 14 + 13 = 27; for 20 systems it holds indices 12 to
            // 19. Fewer than 12 systems leave it empty.
            end = supportedSystemCount > (2 * maxSupportedSystemsPerLine) ? (2 * maxSupportedSystemsPerLine) : supportedSystemCount;
            if (supportedSystemCount >= maxSupportedSystemsPerLine)
            {
                if (supportedSystemCount > (3 * maxSupportedSystemsPerLine))
                {
                    end = start + supportedSystemCount / 3; // The max for 2 cols could be larger than 36 so recalculate
                    if (colCountRemainder > 1) end++;
                }

                for (int i = start; i < end; i++)
                {
                    label += supported_systems[i] + Environment.NewLine;
                }
            }
            this.supported_systems_str2 = label;

            // Last 12 or 36 systems
            label = "";
            // Column 3 gets everything from the end of column 2 onward, but only when there are at
            // least 24 systems; for 40 systems that is indices 27 to 39, 13 entries. Below 24, the
            // first two columns already hold the whole list.
            start = end;
            end = supportedSystemCount;
            if (supportedSystemCount >= (2 * maxSupportedSystemsPerLine))
            {
                for (int i = start; i < end; i++)
                {
                    label += supported_systems[i] + Environment.NewLine;
                }
            }
            this.supported_systems_str3 = label;
        }

        public bool supportsSystem(string system)
        {
            // "GLOBAL", in any case, counts as supported by every module. Other names are matched
            // against the list ignoring case.
            if (string.Equals(system, "GLOBAL", StringComparison.OrdinalIgnoreCase)
                || supported_systems.Contains(system, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public string getModuleNotes()
        {
            string moduleNotes = "";
            // Reads the file from the top, looking for a line that starts with the dashed marker.
            // Comment lines after it, up to the next marker, become the notes. Only lines before
            // the first marker are counted, and 21 of them end the search with no notes. A missing
            // file gives empty text.
            if (File.Exists(this.filename))
            {
                StringBuilder sb = new StringBuilder();
                System.IO.StreamReader file = new System.IO.StreamReader(this.filename);
                string dataRead;
                int lineNumber = 0;
                bool startOfNotes = false;
                string startNotes = ";-----------------------------------";

                while ((dataRead = file.ReadLine()) != null)
                {
                    // The line is trimmed before the test, so an indented marker still counts, and
                    // longer dash lines match too because only the start is compared.
                    bool foundStartNotes = dataRead.ToUpper().Trim().StartsWith(startNotes);
                    if (foundStartNotes || startOfNotes)
                    {
                        // If line starts w/ ";------------------------------------------"
                        // this should mark the end of the module notes
                        if (startOfNotes && foundStartNotes)
                        {
                            break;
                        }
                        else
                        {
                            startOfNotes = true;
                        }

                        // Within the notes only lines beginning with ';' are kept, with that
                        // character and the surrounding spaces removed, so ";  text" becomes
                        // "text". Blank or uncommented lines are dropped but do not end the notes.
                        if (!foundStartNotes && dataRead.Trim().StartsWith(";"))
                        {
                            string line = dataRead.Trim();
                            line = line.Substring(1, line.Length - 1).Trim();
                            sb.AppendLine(line);
                        }
                    }
                    else
                    {
                        lineNumber++;
                    }

                    if (lineNumber > 20)
                    {
                        break;
                    }
                }
                file.Close();

                moduleNotes = sb.ToString();
            }

            return moduleNotes;
        }

        public string Error
        {
            get
            {
                // Joins, with ", ", the message the indexer reports for each property. Since only
                // errors can report one, the result is either empty or the errors text.
                StringBuilder error = new StringBuilder();
                // iterate over the properties
                foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this))
                {
                    // ask the item to validate the property that maps to the
                    // current column and save the error (if it exists)
                    string err = this[prop.Name];
                    if (err != string.Empty)
                        error.Append((error.Length != 0 ? ", " : "") + err);
                }
                return error.ToString();
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Only the "errors" column can fail, and only when it holds text. Every other
                // column, and a null or empty errors value, returns "", which IDataErrorInfo
                // treats as no error.
                if (columnName == "errors")
                {
                    if (this.errors != null && this.errors.Length > 0)
                    {
                        return errors;
                    }
                }

                return "";
            }
        }



        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;


        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
