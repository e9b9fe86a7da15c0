/*
 * Describes one joystick for binding in the UI: its name, an optional custom name, an OEM name and
 * a count of active devices, each raising PropertyChanged on change. iscustom and isconnected are
 * computed from customname and activecount on each read, and entries sort by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RocketLauncher.UI.Entity {
    public class JoystickEntry : INotifyPropertyChanged, IComparable<JoystickEntry> {
        private string _name;
        private string _customname;
        private string _oemname;
        private int _activecount;
        /// <summary>
        /// Appended to by addOEMNames, which keeps duplicates and order.
        /// </summary>
        private List<string> oemnames = new List<string>();

        public string name {
            get { return _name; }
            set {
                if (_name != value) {
                    _name = value;
                    NotifyPropertyChanged("name");
                }
            }
        }

        public string customname {
            get { return _customname; }
            set {
                if (_customname != value) {
                    _customname = value;
                    NotifyPropertyChanged("customname");
                }
            }
        }

        public string oemname {
            get { return _oemname; }
            set {
                if (_oemname != value) {
                    _oemname = value;
                    NotifyPropertyChanged("oemname");
                }
            }
        }

        public int activecount {
            get { return _activecount; }
            set {
                if (_activecount != value) {
                    _activecount = value;
                    NotifyPropertyChanged("activecount");
                }

            }
        }

        public bool iscustom {
            // True for any non-empty custom name; a change to customname raises only customname,
            // not iscustom.
            get { bool backvalue = customname != null && customname.Length > 0; return backvalue; }
            private set { }
        }

        public bool isconnected {
            // Connected means at least one active device, so an activecount of 0 gives false.
            get { bool backvalue = activecount > 0; return backvalue; }
            private set { }
        }

        public JoystickEntry(string name) {
            this.name = name;
            // New entries start not custom and not connected.
            this.customname = "";
            this.oemname = "";
            this.activecount = 0;
        }

        public void addOEMNames(List<string> oem_names) {
            oemnames.AddRange(oem_names);
        }

        /** interface IComparable **/
        public int CompareTo(JoystickEntry other) {
            // A null entry sorts before this one; names compare with string.CompareTo.
            if (other == null) return 1;
            return this.name.CompareTo(other.name);
        }

        /** INotifyPropertyChanged Support **/
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
