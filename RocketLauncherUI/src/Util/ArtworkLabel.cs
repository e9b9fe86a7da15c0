namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// One artwork folder of a frontend and the label shown for it when no other is configured.
    /// </summary>
    public class ArtworkLabel
    {
        public string folderName { get; set; }

        public string defaultLabelValue { get; set; }
    }
}
