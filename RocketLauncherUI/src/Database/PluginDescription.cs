using System;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Custom attribute for DatabasePlugin implementing classes holding a short description
  /// of what the plugin reads.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class PluginDescription : Attribute {
    private String _pluginDescription;

    public PluginDescription(String PluginDescription) { _pluginDescription = PluginDescription; }

    /// <summary>
    /// Returns the String representation of its attribute
    /// </summary>
    public override String ToString() { return _pluginDescription; }
  }
}
