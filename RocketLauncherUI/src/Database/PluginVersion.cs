using System;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Custom attribute for DatabasePlugin implementing classes holding the plugin version,
  /// read through getPluginVersion.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class PluginVersion : Attribute {
    private String _pluginVersion;

    public PluginVersion(String PluginVersion) { _pluginVersion = PluginVersion; }

    /// <summary>
    /// Returns the String representation of its attribute
    /// </summary>
    public override String ToString() { return _pluginVersion; }
  }
}
