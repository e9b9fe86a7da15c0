using System;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    /// <summary>
    /// Carries the message of an error a wizard page reports.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
