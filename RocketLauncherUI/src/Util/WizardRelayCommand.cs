using System;
using System.Diagnostics;
using System.Windows.Input;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    ///     A command whose sole purpose is to 
    ///     relay its functionality to other
    ///     objects by invoking delegates. The
    ///     default return value for the CanExecute
    ///     method is 'true'.
    /// </summary>
    internal class WizardRelayCommand<T> : ICommand
    {
        #region Constructors

        /// <summary>
        /// Creates a command with no CanExecute predicate, so CanExecute always returns true.
        /// </summary>
        public WizardRelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public WizardRelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // Execute calls the delegate without a null check, so a missing action is rejected
            // here.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region Fields

        private readonly Action<T> _execute = null;
        private readonly Predicate<T> _canExecute = null;

        #endregion // Fields

        #region ICommand Members

        /// <summary>
        /// The parameter must be a T. With a value-type T, a null parameter fails the cast and
        /// throws.
        /// </summary>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute((T)parameter);
        }

        /// <summary>
        /// Only commands with a predicate subscribe to RequerySuggested. Without one, CanExecute
        /// never changes, so there is nothing to re-query.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // Uses the same cast as CanExecute, so the parameter must also be a T here.
            _execute((T)parameter);
        }
        #endregion // ICommand Members
    }
    /// <summary>
    /// Parameterless form: the command parameter is ignored by both CanExecute and Execute.
    /// </summary>
    internal class WizardRelayCommand : ICommand
    {
        #region Fields

        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor, forwards the Action call to the action with CanExecute set as null
        /// </summary>
        /// <param name="execute">The Action to execute</param>
        public WizardRelayCommand(Action execute) : this(execute, null) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute">The Action to execute</param>
        /// <param name="canExecute">The Func to determine if the method can be executed, null means it's always true</param>
        public WizardRelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute();
        }

        public event EventHandler CanExecuteChanged
        {
            // As in the generic form, handlers are only forwarded to RequerySuggested when a
            // predicate exists.
            add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute();
        }
        #endregion // ICommand Members
    }
}
