namespace RocketLauncher.UI.Updater
{
    /// <summary>
    /// Receives the progress of an AutoUpdater: its message log, the message for the current
    /// step, the overall and per-file progress and the download speed. Calls may come from a
    /// worker thread.
    /// </summary>
    public interface AutoUpdaterListener
    {
        void setCurrentMessage(string message);
        void addNewMessage(string message);
        void clearMessages();
        /// <summary>
        /// Overall progress, 0 to 100.
        /// </summary>
        void setProgress(double progress);
        /// <summary>
        /// Progress of the file being downloaded, 0 to 100.
        /// </summary>
        void setInnerProgress(double progress);
        /// <summary>
        /// Bytes per second.
        /// </summary>
        void setDownloadSpeed(long downloadSpeed);
    }
}
