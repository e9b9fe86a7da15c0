using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Holds the database plugins of the program and the one of the active frontend. FrontendIni
  /// picks a plugin by its name (DisplayName) or, for "Auto", by the frontend executable
  /// (FrontendExecutable), hands it the frontend path and makes it the current one.
  /// </summary>
  public static class DatabasePluginManager {

    private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Name of the plugin used until a frontend is activated, the same default frontend
    /// FrontendIni falls back to.
    /// </summary>
    private const String DEFAULT_PLUGIN = "RocketLauncherUI";

    /// <summary>
    /// Created on the first request, without locking, and kept for the life of the program, so
    /// every caller gets the same plugin objects.
    /// </summary>
    private static List<DatabasePlugin> plugins;

    private static DatabasePlugin currentPlugin;

    /// <summary>
    /// Returns the plugins the program holds, in a fixed order.
    /// </summary>
    public static List<DatabasePlugin> getPlugins() {
      if(plugins == null) {
        String RLpath = getRocketLauncherFolder();
        logger.Debug("Loading database plugins with RocketLauncher folder " + RLpath);
        plugins = new List<DatabasePlugin>();
        plugins.Add(new RocketLauncherUIPlugin(RLpath));
        plugins.Add(new _3DArcadePlugin(RLpath));
      }
      return plugins;
    }

    /// <summary>
    /// Returns the plugin whose name matches, ignoring case, or null when none does.
    /// </summary>
    public static DatabasePlugin getPluginByName(String name) {
      foreach(DatabasePlugin plugin in getPlugins()) {
        if(plugin.getPluginName().Equals(name, StringComparison.InvariantCultureIgnoreCase)) return plugin;
      }
      return null;
    }

    /// <summary>
    /// Returns the plugin made for the given frontend executable file name, e.g.
    /// "fe3darcade.exe", ignoring case, or null when none is.
    /// </summary>
    public static DatabasePlugin getPlugin(String frontendExecutable) {
      foreach(DatabasePlugin plugin in getPlugins()) {
        Attribute attribute = Attribute.GetCustomAttribute(plugin.GetType(), typeof(FrontendExecutable));
        if(attribute != null && attribute.ToString().Equals(frontendExecutable, StringComparison.InvariantCultureIgnoreCase)) return plugin;
      }
      return null;
    }

    /// <summary>
    /// Until a frontend is activated the default RocketLauncherUI plugin is current, so callers
    /// that run while the settings load always get a plugin.
    /// </summary>
    public static DatabasePlugin getCurrentDatabasePlugin() {
      if(currentPlugin == null) currentPlugin = getPluginByName(DEFAULT_PLUGIN);
      return currentPlugin;
    }

    public static void setCurrentDatabasePlugin(DatabasePlugin plugin) {
      logger.Debug("Current database plugin is now " + plugin.getPluginName());
      currentPlugin = plugin;
    }

    /// <summary>
    /// The RocketLauncher folder as RocketLauncherUI.ini holds it (Paths/RL_Folder), ".." when
    /// it is not set, the same value RocketLauncherUIIni.rlfolder reads. A relative folder is
    /// resolved against the application directory.
    /// </summary>
    private static String getRocketLauncherFolder() {
      IniLoader rluiIni = new IniLoader(FileUtils.getApplicationDirectory() + "\\Settings\\RocketLauncherUI.ini");
      String rlFolder = rluiIni.GetIniValue("Paths", "RL_Folder", "");
      if(rlFolder.Trim().Length == 0) rlFolder = "..";
      if(FileUtils.isRelativePath(rlFolder)) rlFolder = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), rlFolder);
      return rlFolder;
    }
  }
}
