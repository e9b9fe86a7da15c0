using System;
using System.Windows.Input;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Command that relays Execute to the action given at construction, with the command
    /// parameter passed on unchanged. It can always execute, so CanExecuteChanged is never raised.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> _execute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
        {
            // Execute calls the delegate without a null check, so a missing action is rejected
            // here.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
        }

        #endregion // Constructors

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion // ICommand Members
    }
}
