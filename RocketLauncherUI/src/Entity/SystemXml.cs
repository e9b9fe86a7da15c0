/*
 * Holds one system's games and its audit results for display. A caller fills games and calls
 * updateAuditFields. That method counts all games and those marked found, then stores both counts.
 * complete and status are derived from those counts and errorMessage. Only the gamesFound and
 * errorMessage setters raise change notifications for complete and status. Two instances are equal
 * when their names match.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RocketLauncher.UI.Entity
{
    public class SystemXml : IEquatable<SystemXml>, INotifyPropertyChanged
    {
        private bool _selected;
        private int _gameCount;
        private int _gamesFound;
        private string _errorMessage;

        /// <summary>
        /// Public field filled directly by callers; changes here do not update the counts until
        /// updateAuditFields runs.
        /// </summary>
        public ObservableCollection<GameXml> games = new ObservableCollection<GameXml>();
        public string name { get; set; }
        public bool auditRan { get; set; }
        public bool selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnPropertyChanged("selected");
            }
        }
        public int gameCount
        {
            get { return _gameCount; }
            set
            {
                // No notification here; the derived texts refresh only when gamesFound or
                // errorMessage is set afterwards.
                _gameCount = value;
            }
        }
        public int gamesFound
        {
            get { return _gamesFound; }
            set
            {
                _gamesFound = value;
                OnPropertyChanged("complete");
                OnPropertyChanged("status");
            }
        }
        public string errorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("complete");
                OnPropertyChanged("status");
            }
        }

        public string complete {
            get {
                // A non-empty errorMessage takes precedence over the counts; otherwise 7 found of
                // 10 reads "Found 7 / 10".
                if (errorMessage != null && errorMessage.Length > 0) {
                    return errorMessage;
                } else {
                    return "Found " + gamesFound + " / " + gameCount;
                }
            }
        }

        public string status
        {
            get {
                if (errorMessage != null && errorMessage.Length > 0) {
                    return "Error";
                } else if (gameCount == 0) {
                    return "Empty";
                } else if (gamesFound == 0) {
                    return "None";
                } else if (gamesFound == gameCount) {
                    return "Complete";
                } else {
                    return "Incomplete";
                }
            }
        }

        public SystemXml(string name)
        {
            this.name = name;
        }

        /* Update the auditing fields to be used in the View */
        public void updateAuditFields() {
            //Update the gameCount field
            int gameCount = games.Count;

            //Update Games Found field
            int gamesFound = 0;
            foreach (GameXml g in games)
            {
                // Only found text equal to "yes", ignoring case, is counted.
                if (g.found.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                {
                    gamesFound++;
                }
            }

            // gameCount is set first so the notifications raised by the gamesFound setter report
            // both new counts.
            this.gameCount = gameCount;
            this.gamesFound = gamesFound;
        }

        /* IEquatable implementation to compare SystemXml class */
        public bool Equals(SystemXml other)
        {
            // Names are compared with ordinal, case-sensitive equality; List lookups such as
            // Contains use this method.
            return this.name == other.name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
