/*
 * Base wizard controller that holds an ordered list of page view models over one shared data
 * object and drives navigation through bound commands. Pages are created lazily by the subclass's
 * CreatePages on first read of Pages, which happens in the constructor when the first page is made
 * current. Moving forward requires the page to report IsValid and to have no ErrorMessage. On the
 * last page it asks for confirmation, runs the page's completion and raises RequestClose on
 * success. Errors and close requests reach the view through events.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Wizard.ViewModel
{


    public abstract class MainWizardPageViewModel : INotifyPropertyChanged
    {

        #region Private Variables

        private WizardRelayCommand _cancelCommand;
        private Object _data;
        private string wizardFinishConfirmationMessage;
        private MainWizardPageViewModelBase _currentPage;
        private WizardRelayCommand _moveNextCommand, _movePreviousCommand;
        /// <summary>
        /// Internal so subclasses can fill it in CreatePages; it stays null until then.
        /// </summary>
        internal ReadOnlyCollection<MainWizardPageViewModelBase> _pages = null;
        #endregion

        #region Constructor
        public MainWizardPageViewModel(Object data, string wizardFinishConfirmationMessage)
        {
            _data = data;
            this.wizardFinishConfirmationMessage =  wizardFinishConfirmationMessage; 
            // Reading Pages here triggers CreatePages, so subclasses must be able to build their
            // pages from the passed data during base construction. The first page is made current
            // without calling initPage, unlike later moves.
            CurrentPage = Pages[0];
        }
        #endregion

        #region Wizard Events Handler

        #region CancelCommand

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new WizardRelayCommand(() => this.CancelWizard());
                return _cancelCommand;
            }
        }

        /// <summary>
        /// Lets the subclass record the cancellation before the view is asked to close.
        /// </summary>
        private void CancelWizard()
        {
            CancelWizardRequested();

            OnRequestClose();
        }
        #endregion

        #region MovePreviousCommand

        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                    _movePreviousCommand = new WizardRelayCommand(() => this.MoveToPreviousPage(), () => this.CanMoveToPreviousPage);
                return _movePreviousCommand;
            }
        }

        private Boolean CanMoveToPreviousPage
        {
            get
            {
                return 0 < CurrentPageIndex;
            }
        }
        /// <summary>
        /// Going back re-runs initPage on the page shown, so it can refresh from the shared data.
        /// </summary>
        private void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage)
            {
                CurrentPage = Pages[CurrentPageIndex - 1];
                CurrentPage.initPage();
            }
        }


        #endregion


        #region MoveNextCommand

        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                    _moveNextCommand = new WizardRelayCommand(() => MoveToNextPage(), () => CanMoveToNextPage);
                return _moveNextCommand;
            }
        }

        private Boolean CanMoveToNextPage
        {
            get
            {
                return CurrentPage != null && CurrentPage.IsValid();
            }
        }
        /// <summary>
        /// Validity and errors are two separate gates: IsValid decides whether the command is
        /// enabled, while a set ErrorMessage stops the move and is raised through ErrorDetected
        /// instead. For example, with five pages and the current index at 3, the overview at index
        /// 4 becomes current; from index 4 the confirmation box is shown.
        /// </summary>
        private void MoveToNextPage()
        {
            if (CanMoveToNextPage)
            {
                if (CurrentPage.ErrorMessage == null)
                {
                    if (CurrentPageIndex < Pages.Count - 1)
                    {
                        CurrentPage = Pages[CurrentPageIndex + 1];
                        CurrentPage.initPage();
                    }
                    else
                    {
                        if (MessageBox.Show(wizardFinishConfirmationMessage, "Confirmation",
                                       MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                            MessageBoxResult.Yes)
                        {
                            //We call the class that will implement the wizard completion
                            if (CurrentPage.wizardCompleted())
                                OnRequestClose();
                        }
                    }
                }
                else
                {
                    OnErrorDetected(CurrentPage.ErrorMessage);
                }
            }
        }
        #endregion

        #endregion

        #region Properties

        public Object Data
        {
            get { return _data; }
        }

        public MainWizardPageViewModelBase CurrentPage
        {
            get
            {
                return _currentPage;
            }
            // Keeps the IsCurrentPage flag in step on the old and new page, and also notifies
            // IsOnLastPage because it depends on the current page.
            private set
            {
                if (value == _currentPage)
                    return;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;

                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                OnPropertyChanged("CurrentPage");
                OnPropertyChanged("IsOnLastPage");
            }
        }

        public Boolean IsOnLastPage
        {
            get { return CurrentPageIndex == Pages.Count - 1; }
        }

        public ReadOnlyCollection<MainWizardPageViewModelBase> Pages
        {
            get
            {
                if (_pages == null)
                    CreatePages();

                return _pages;
            }
        }

        #region Abstract Methods
        internal abstract void CreatePages();
         
        internal abstract void CancelWizardRequested();
        #endregion

        #endregion


        #region Events Handling
        public event EventHandler RequestClose;
        public event EventHandler<ErrorEventArgs> ErrorDetected;

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns -1 before any page is current, so moving back is disabled then.
        /// </summary>
        private int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                {
                    return -1;
                }
                return Pages.IndexOf(CurrentPage);
            }
        }

        /// <summary>
        /// Without a subscriber the error is silently dropped, so the view must subscribe to learn
        /// why the next step did nothing.
        /// </summary>
        void OnErrorDetected(string message)
        {
            EventHandler<ErrorEventArgs> handler = ErrorDetected;
            var argument = new ErrorEventArgs(message);

            if (handler != null)
            {
                handler(this, argument); 
            }
        }

        void OnRequestClose()
        {
            EventHandler handler = RequestClose;
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }


        #endregion

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler first so a subscriber removed between the check and the call does not
        /// lead to a null call.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion

    }
}
