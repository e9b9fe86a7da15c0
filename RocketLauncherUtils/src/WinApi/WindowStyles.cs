namespace RocketLauncher.Utils.WinApi
{
    /// <summary>
    /// Window style bits (GWL_STYLE) that WindowUtil removes.
    /// </summary>
    public enum WindowStyles : int
    {
        WS_BORDER = 0x00800000,
        WS_DLGFRAME = 0x00400000,
        WS_CAPTION = WS_BORDER | WS_DLGFRAME,
        WS_SYSMENU = 0x00080000,
        WS_SIZEBOX = 0x00040000
    }
}
