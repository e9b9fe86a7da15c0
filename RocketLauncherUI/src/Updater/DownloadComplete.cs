namespace RocketLauncher.UI.Updater
{
    /// <summary>
    /// Told how an asynchronous AutoUpdater download ended.
    /// </summary>
    public interface DownloadComplete
    {
        void downloadComplete();
        void downloadCancelled();
        void errorDuringDownload(string error);
    }
}
