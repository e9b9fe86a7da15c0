namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// The kinds of frontend artwork a database plugin can list labels for.
    /// </summary>
    public enum ArtworkType
    {
        Logo,
        Artwork,
        Background,
        Controller,
        Guide,
        Manual,
        Video
    }
}
