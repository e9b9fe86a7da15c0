namespace RocketLauncher.UI.Util.Framework
{
    /// <summary>
    /// .NET Framework versions FrameworkVersionDetection can look for.
    /// </summary>
    public enum FrameworkVersion
    {
        /// <summary>
        /// .NET Framework 2.0 (RocketLauncher itself needs it).
        /// </summary>
        Fx20
    }
}
