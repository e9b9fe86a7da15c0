using System;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Custom attribute for DatabasePlugin implementing classes holding the RocketLauncher
  /// Plugin name, read through getRocketLauncherPluginName.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class RocketLauncherPluginName : Attribute {
    private String _rocketLauncherPluginName;

    public RocketLauncherPluginName(String RocketLauncherPluginName) { _rocketLauncherPluginName = RocketLauncherPluginName; }

    /// <summary>
    /// Returns the String representation of its attribute
    /// </summary>
    public override String ToString() { return _rocketLauncherPluginName; }
  }
}
