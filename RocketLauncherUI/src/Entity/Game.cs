/*
 * Represents one game row with its emulator and system names, plus three flags marking references
 * that could not be found. The caller sets those flags; nothing here computes them. The indexer
 * turns each set flag into a message, Error joins those messages, and reference_errors combines
 * the flags into one value. Each flag setter notifies reference_errors as well as itself, so a
 * binding on the combined state stays current. Equality is by name only.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace RocketLauncher.UI.Entity
{
    public class Game : INotifyPropertyChanged, IDataErrorInfo, IEquatable<Game>
    {
        private string _name;
        private string _description;
        private string _emulator;
        private string _system;
        /// <summary>
        /// All three start false and are set from outside. The indexer only reports on them and
        /// never checks the database itself.
        /// </summary>
        private bool _invalid_name = false;
        private bool _invalid_emulator = false;
        private bool _invalid_system = false;
        /// <summary>
        /// Starts as "" and its setter ignores null, so this value is never null.
        /// </summary>
        private string _joyidspreferredcontrollers = "";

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
        public string description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("description");
                }
            }
        }
        public string emulator
        {
            get { return _emulator; }
            set
            {
                if (_emulator != value)
                {
                    _emulator = value;
                    NotifyPropertyChanged("emulator");
                }
            }
        }
        public string system
        {
            get { return _system; }
            set
            {
                if (_system != value)
                {
                    _system = value;
                    NotifyPropertyChanged("system");
                }
            }
        }
        public bool invalid_name
        {
            get { return _invalid_name; }
            set
            {
                if (_invalid_name != value)
                {
                    _invalid_name = value;
                    NotifyPropertyChanged("invalid_name");
                    // reference_errors has no field and is computed from the flags, so it must be
                    // notified whenever any of them changes.
                    NotifyPropertyChanged("reference_errors");
                }
            }
        }
        public bool invalid_emulator
        {
            get { return _invalid_emulator; }
            set
            {
                if (_invalid_emulator != value)
                {
                    _invalid_emulator = value;
                    NotifyPropertyChanged("invalid_emulator");
                    NotifyPropertyChanged("reference_errors");
                }
            }
        }
        public bool invalid_system
        {
            get { return _invalid_system; }
            set
            {
                if (_invalid_system != value)
                {
                    _invalid_system = value;
                    NotifyPropertyChanged("invalid_system");
                    NotifyPropertyChanged("reference_errors");
                }
            }
        }

        public string joyidspreferredcontrollers
        {
            get { return _joyidspreferredcontrollers; }
            set
            {
                // A null assignment is silently ignored, which keeps the non-null invariant.
                if (value != null && _joyidspreferredcontrollers != value)
                {
                    _joyidspreferredcontrollers = value;
                    NotifyPropertyChanged("joyidspreferredcontrollers");
                }
            }
        }

        /// <summary>
        /// description stays null and all flags stay false. The setters fire here, but nothing can
        /// be subscribed yet.
        /// </summary>
        public Game(string name, string emulator, string system)
		{
			this.name = name;
            this.emulator = emulator;
            this.system = system;
            
		}

        /// <summary>
        /// Compares name only, case-sensitively. ("Pac","A","S1") equals ("Pac","B","S2") although
        /// emulator and system differ.
        /// </summary>
        public bool Equals(Game p)
        {
            if (p == null)
            {
                return false;
            }
            return (this.name.Equals(p.name));
        }

        /// <summary>
        /// Joins the messages for every set flag with ", ". For example, with invalid_name and
        /// invalid_system set for game "G" and system "S", the result holds both the "Game G ..."
        /// and "System S ..." messages.
        /// </summary>
        public string Error { 
            get {
                StringBuilder errorStringBuilder = new StringBuilder();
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
        
        /// <summary>
        /// Returns a message only when the column is one of the three flag names and that flag is
        /// set. Every other column, and a cleared flag, gives "".
        /// </summary>
        public string this[string columnName]{
            get{
                if (columnName == "invalid_name" && this.invalid_name)
                {
                    return "Game " + this.name + " doesn't exist on the database";
                }
                else if (columnName == "invalid_emulator" && this.invalid_emulator)
                {
                    return "Emulator " + this.emulator + " doesn't exist on the database or isn't accessible to the selected system";
                }
                else if (columnName == "invalid_system" && this.invalid_system)
                {
                    return "System " + this.system + " doesn't exist on the database";
                }
                return "";
            }
        }

        /// <summary>
        /// True when at least one of the three references failed, and false only when all are
        /// valid.
        /// </summary>
        public bool reference_errors {
            get {
                return invalid_name || invalid_emulator || invalid_system;
            }
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
