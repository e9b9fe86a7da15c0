using System;
using System.Windows.Input;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Shows the wait cursor over the whole application for the life of a using block. Dispose
    /// puts back the override cursor that was set before.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private Cursor _previousCursor;

        public WaitCursor()
        {
            _previousCursor = Mouse.OverrideCursor;

            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }

        #endregion
    }
}
