using System.Collections.Generic;
using System.ComponentModel;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Single list of the warnings shown to the user. The message text is the warning's key, so
    /// each message is held once. Warnings are added from worker threads too (module listing), so
    /// changes are announced through PropertyChanged, which WPF bindings take from any thread.
    /// </summary>
    public class WarningBucket : INotifyPropertyChanged
    {
        /// <summary>
        /// Created on the first getInstance call, without locking.
        /// </summary>
        private static WarningBucket instance;

        private List<string> _warnings = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        private WarningBucket()
        {
        }

        public static WarningBucket getInstance()
        {
            if (instance == null)
                instance = new WarningBucket();
            return instance;
        }

        /// <summary>
        /// A new copy on every read, so a binding refreshed by the "warnings" notification shows
        /// the current list.
        /// </summary>
        public List<string> warnings
        {
            get { return getWarnings(); }
        }

        /// <summary>
        /// A message already in the bucket is not added again.
        /// </summary>
        public void addWarning(string warning)
        {
            if (!_warnings.Contains(warning))
            {
                _warnings.Add(warning);
                NotifyPropertyChanged("warnings");
            }
        }

        public bool containsWarning(string warning)
        {
            return _warnings.Contains(warning);
        }

        public void removeWarning(string warning)
        {
            if (_warnings.Remove(warning))
                NotifyPropertyChanged("warnings");
        }

        /// <summary>
        /// Returns a copy, so the caller may remove warnings while going through it.
        /// </summary>
        public List<string> getWarnings()
        {
            return new List<string>(_warnings);
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
