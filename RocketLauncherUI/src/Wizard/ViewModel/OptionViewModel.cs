using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    /// <summary>
    /// One choice of a wizard option group (a radio button): the text shown, the value it stands
    /// for, and whether it is selected and can be chosen. Options sort by their value.
    /// </summary>
    public class OptionViewModel<TValue> : INotifyPropertyChanged, IComparable<OptionViewModel<TValue>>
    {
        #region Fields

        readonly string _displayName;
        readonly TValue _value;
        bool _isSelected;
        bool _isEnabled = true;

        #endregion // Fields

        #region Constructor

        public OptionViewModel(string displayName, TValue value)
        {
            _displayName = displayName;
            _value = value;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Returns the user-friendly name of this option.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Gets/sets whether this option is in the selected state.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == _isSelected)
                    return;

                _isSelected = value;

                this.OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets/sets whether this option can be chosen.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (value == _isEnabled)
                    return;

                _isEnabled = value;

                this.OnPropertyChanged("IsEnabled");
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Returns the underlying value of this option.
        /// </summary>
        public TValue GetValue()
        {
            return _value;
        }

        #endregion // Methods

        #region IComparable<OptionViewModel<TValue>> Members

        public int CompareTo(OptionViewModel<TValue> other)
        {
            return Comparer<TValue>.Default.Compare(_value, other._value);
        }

        #endregion // IComparable<OptionViewModel<TValue>> Members

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion // INotifyPropertyChanged Members
    }
}
