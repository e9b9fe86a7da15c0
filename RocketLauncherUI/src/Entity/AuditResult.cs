/*
 * Holds the state of one audit run as bindable values: a folder, two message strings, a decimal
 * progress value and two pairs of counters. Each setter stores the value and raises
 * PropertyChanged only when the value actually differs, so a binding refreshes just on real
 * changes. The integer percentage has no field of its own. It is always derived from
 * realpercentage, and that setter raises notifications for both names. clear() resets everything
 * except fefolder back to its empty or zero start state.
 */
using System;
using System.ComponentModel;

namespace RocketLauncher.UI.Entity
{
    public class AuditResult : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised through NotifyPropertyChanged with the property name as a string, so each name
        /// passed there must match a public property for a binding to pick it up.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string _fefolder = "";
        private string _mainmessage = "";
        private string _detail_message = "";
        /// <summary>
        /// The exact progress value; percentage is read from it and rounded up.
        /// </summary>
        private decimal _realpercentage = 0;
        private int _nrfound = 0;
        private int _totalnr = 0;
        /// <summary>
        /// Kept separately from _nrfound and _totalnr, and clear() zeroes both pairs.
        /// </summary>
        private int _nrfoundFull = 0;
        private int _totalnrFull = 0;

        public AuditResult() { }

        public string fefolder
        {
            get { return _fefolder; }
            set
            {
                if (_fefolder != value)
                {
                    _fefolder = value;
                    NotifyPropertyChanged("fefolder");
                }
            }
        }
        public string mainmessage
        {
            get { return _mainmessage; }
            set
            {
                if (_mainmessage != value)
                {
                    _mainmessage = value;
                    NotifyPropertyChanged("mainmessage");
                }
            }
        }
        public string detail_message
        {
            get { return _detail_message; }
            set
            {
                if (_detail_message != value)
                {
                    _detail_message = value;
                    NotifyPropertyChanged("detail_message");
                }
            }
        }
        /// <summary>
        /// Read-only and rounded up, not to nearest: 42.1 gives 43, 99.01 gives 100, and 0 stays 0
        /// so an empty run shows nothing done.
        /// </summary>
        public int percentage
        {
            get
            {
                // Math.Ceiling on the decimal keeps full precision before the int cast, so a value
                // like 12.0000001 still becomes 13.
                var realpercentage = (int)Math.Ceiling(this.realpercentage);
                return realpercentage;
            }
        }
        public decimal realpercentage
        {
            get { return _realpercentage; }
            set
            {
                if (_realpercentage != value)
                {
                    _realpercentage = value;
                    // percentage has no setter or field, so this second notification is the only
                    // way a binding on it learns that the rounded value may have moved.
                    NotifyPropertyChanged("realpercentage");
                    NotifyPropertyChanged("percentage");
                }
            }
        }
        public int nrfound
        {
            get { return _nrfound; }
            set
            {
                if (_nrfound != value)
                {
                    _nrfound = value;
                    NotifyPropertyChanged("nrfound");
                }
            }
        }
        public int totalnr
        {
            get { return _totalnr; }
            set
            {
                if (_totalnr != value)
                {
                    _totalnr = value;
                    NotifyPropertyChanged("totalnr");
                }
            }
        }
        public int nrfoundFull
        {
            get { return _nrfoundFull; }
            set
            {
                if (_nrfoundFull != value)
                {
                    _nrfoundFull = value;
                    NotifyPropertyChanged("nrfoundFull");
                }
            }
        }
        public int totalnrFull
        {
            get { return _totalnrFull; }
            set
            {
                if (_totalnrFull != value)
                {
                    _totalnrFull = value;
                    NotifyPropertyChanged("totalnrFull");
                }
            }
        }

        /// <summary>
        /// Every reset goes through a setter, so only values that were not already empty or zero
        /// raise events. fefolder is left as it was, so the folder survives a clear between runs.
        /// </summary>
        public void clear()
        {
            mainmessage = "";
            detail_message = "";
            realpercentage = 0;
            totalnr = 0;
            nrfound = 0;
            totalnrFull = 0;
            nrfoundFull = 0;
        }

        /// <summary>
        /// Checks for subscribers first, because invoking a null event would throw when nothing is
        /// bound yet.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
