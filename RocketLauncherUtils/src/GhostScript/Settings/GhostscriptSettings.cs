namespace RocketLauncher.Utils.GhostScript.Settings
{
    /// <summary>
    /// What GhostscriptWrapper.GenerateOutput renders: the output device, the pages, the resolution
    /// in DPI, an optional size in pixels and whether the crop box is used instead of the media box.
    /// </summary>
    public class GhostscriptSettings
    {
        public GhostscriptSettings()
        {
            Page = new GhostscriptPages();
            Size = new GhostscriptPageSize();
        }

        public GhostscriptDevices Device { get; set; }

        public GhostscriptPages Page { get; set; }

        public System.Drawing.Size Resolution { get; set; }

        public GhostscriptPageSize Size { get; set; }

        public bool useCropBox { get; set; }
    }

    /// <summary>
    /// Ghostscript output devices (the -sDEVICE name).
    /// </summary>
    public enum GhostscriptDevices
    {
        png16m
    }

    /// <summary>
    /// First and last page to render, counted from 1. An End lower than Start renders to the last page.
    /// </summary>
    public class GhostscriptPages
    {
        public int Start { get; set; }

        public int End { get; set; }
    }

    /// <summary>
    /// Output size in pixels. An empty Manual size keeps the page's own size at the resolution.
    /// </summary>
    public class GhostscriptPageSize
    {
        public System.Drawing.Size Manual { get; set; }
    }
}
