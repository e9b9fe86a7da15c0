using System;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Custom attribute for DatabasePlugin implementing classes
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class DisplayName : Attribute {
    /// <summary>
    /// Returned by ToString and read through getPluginName to identify the plugin.
    /// </summary>
    private String _displayName;

    public DisplayName(String DisplayName) { _displayName = DisplayName; }

    /// <summary>
    /// Returns the String representation of its attribute
    /// </summary>
    public override String ToString() { return _displayName; }
  }
}
