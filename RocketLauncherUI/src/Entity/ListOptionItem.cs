/*
 * Wraps one name string as a bindable list entry that raises PropertyChanged when the name changes
 * and sorts by that name.
 */
using System;
using System.ComponentModel;

// Help
// http://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.propertychanged(v=vs.71).aspx
// http://www.codeproject.com/Articles/310324/A-ViewModel-Applied-Data-Validation-in-WPF
// http://blogs.msdn.com/b/bencon/archive/2006/01/05/509991.aspx
// http://social.msdn.microsoft.com/Forums/vstudio/en-US/344f9df4-87ad-4595-939c-4f784ef28700/wpf-datatemplate-bind-to-a-value-in-a-generic-dictionary-using-only-the-key

namespace RocketLauncher.UI.Entity
{
    public class ListOptionItem : INotifyPropertyChanged, IComparable<ListOptionItem>
    {
        #region Public Properties

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.NotifyPropertyChanged("name");
                }
            }
        }

        #endregion


        #region Private Variables

        private string _name;

        #endregion


        #region Constructor

        public ListOptionItem(string name)
        {
          // This goes through the property setter, but no handler can be attached yet, so nothing
          // receives an event during construction.
          this.name = name;
        }

        #endregion


        /// <summary>
        /// Delegates to String.CompareTo, which compares by the current culture. A null name on
        /// this item throws, while a null name on the other item makes this one sort after it.
        /// </summary>
        public int CompareTo(ListOptionItem other)
        {
            // If other is not a valid object return 1
            if (other == null) return 1;

            // http://msdn.microsoft.com/en-us/library/system.string.compareto(v=vs.110).aspx
            return this.name.CompareTo(other.name);
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
