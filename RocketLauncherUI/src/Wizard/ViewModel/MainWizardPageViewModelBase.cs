/*
 * Serves as the base for wizard page view models. It holds the data object passed in at
 * construction, tracks whether the page is current and exposes an error message. Subclasses supply
 * the display name, the validity check and optional initialisation and completion hooks.
 */
using System.ComponentModel;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    public abstract class MainWizardPageViewModelBase : INotifyPropertyChanged
    {

        protected MainWizardPageViewModelBase(object data)
        {
            _data = data;
        }

        readonly object _data;
        public object Data
        {
            get
            {
                return _data;
            }
        }

        bool _isCurrentPage;
        public bool IsCurrentPage
        {
            get
            {
                return _isCurrentPage;
            }
            set
            {
                // PropertyChanged is raised only on a real change, so setting the same value again
                // causes no notification.
                if (value == _isCurrentPage) return;

                _isCurrentPage = value;
                OnPropertyChanged("IsCurrentPage");
            }
        }

        string _errorMessage;
        public string ErrorMessage {
            get
            {
                return _errorMessage;
            }
            // Unlike IsCurrentPage, setting this raises no PropertyChanged.
            protected set
            {
                _errorMessage=value;
            }
        }

        public abstract string DisplayName
        {
            get;
        }

        internal abstract bool IsValid();

        public virtual void initPage() { }

        public virtual bool wizardCompleted()
        {
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that one removed between the null check and the
            // call cannot cause a null invocation.
            var ev = PropertyChanged;
            if (ev != null)
                ev(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
