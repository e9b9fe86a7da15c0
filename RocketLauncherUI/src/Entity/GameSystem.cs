/*
 * Describes one game system for binding in the UI: name, description, icon and wheel paths and its
 * position in the database, each change raising PropertyChanged. Equality is by name ignoring
 * case, the default sort order is by name, and getDatabaseIndexComparer supplies an alternate
 * order by databaseIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace RocketLauncher.UI.Entity {
    public class GameSystem : INotifyPropertyChanged, IEquatable<GameSystem>, IComparable<GameSystem> {
        private string _name;
        private string _description;
        private string _iconpath;
        private string _wheelpath;
        private int _databaseIndex;

        public string name {
            get { return _name; }
            set {
                if (_name != value) {
                    _name = value;
                    NotifyPropertyChanged("name");
                }
            }
        }

        public string description {
            get { return _description; }
            set {
                if (_description != value) {
                    _description = value;
                    NotifyPropertyChanged("description");
                }
            }
        }

        public string iconpath {
            get { return _iconpath; }
            set {
                if (_iconpath != value) {
                    _iconpath = value;
                    NotifyPropertyChanged("iconpath");
                }
            }
        }

        public string wheelpath {
            get { return _wheelpath; }
            set {
                if (_wheelpath != value) {
                    _wheelpath = value;
                    NotifyPropertyChanged("wheelpath");
                }
            }
        }

        public int databaseIndex {
            get { return _databaseIndex; }
            // Unlike the other setters, this raises PropertyChanged on every assignment, even when
            // the value is unchanged.
            set { _databaseIndex = value;
                  NotifyPropertyChanged("databaseIndex");
            }
        }

        public GameSystem(string name, string description) {
            // Goes through the setters, but no handler can be attached yet, so these events reach
            // no one.
            this.name = name;
            this.description = description;
        }

        /** interface IEquatable **/
        public bool Equals(GameSystem other) {
            // Case-insensitive with the invariant culture, so "Mame" and "MAME" are equal.
            return this.name.Equals(other.name, StringComparison.InvariantCultureIgnoreCase);
        }

        /** interface IComparable **/
        int IComparable<GameSystem>.CompareTo(GameSystem other) {
            // The implementation is explicit, so it is reached only through
            // IComparable<GameSystem>, as List<GameSystem>.Sort() does; ordering uses
            // string.CompareTo on the names.
            return this.name.CompareTo(other.name);
        }

        public static IComparer<GameSystem> getDatabaseIndexComparer() {
            return new GameSystem_CompareByDatabaseIndex();
        }

        private class GameSystem_CompareByDatabaseIndex : IComparer<GameSystem> {
            public int Compare(GameSystem x, GameSystem y) {
                // Ascending by databaseIndex: indexes 3 and 5 give -1, so 3 sorts first. Comparing
                // instead of subtracting avoids overflow with extreme values.
                if (x.databaseIndex > y.databaseIndex)
                    return 1; //move x down
                else if (x.databaseIndex < y.databaseIndex)
                    return -1; //move y down
                else
                    return 0;
            }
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
