namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Told by PausePanel when its popups must be hidden or their visibility looked at again.
    /// </summary>
    public interface PopupListener
    {
        /// <summary>
        /// Shows or hides the listener's popups. PausePanel passes false.
        /// </summary>
        void setPopupVisibility(bool onlyOpenPopups);

        /// <summary>
        /// Asks the listener to work out again which of its popups should be open.
        /// </summary>
        void popupVisibilityUpdate();
    }
}
