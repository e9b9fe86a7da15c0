namespace RocketLauncher.UI.Entity
{
    /// <summary>
    /// How the new system's game database is made when a system is created.
    /// </summary>
    public enum DatabaseUploadType
    {
        /// <summary>
        /// No database is made.
        /// </summary>
        NoUpload,
        /// <summary>
        /// Generated from the roms found in the system's rom paths.
        /// </summary>
        Generated,
        /// <summary>
        /// A database file chosen by the user is imported.
        /// </summary>
        UploadFile
    }
}
