using System;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Custom attribute for DatabasePlugin implementing classes holding the file name of the
  /// Frontend executable, e.g. "fe3darcade.exe". DatabasePluginManager.getPlugin looks plugins up by it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class FrontendExecutable : Attribute {
    private String _frontendExecutable;

    public FrontendExecutable(String FrontendExecutable) { _frontendExecutable = FrontendExecutable; }

    /// <summary>
    /// Returns the String representation of its attribute
    /// </summary>
    public override String ToString() { return _frontendExecutable; }
  }
}
