using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Database {

  /// <summary>
  /// Implementation class for RocketLauncherUI used as the Frontend itself, the default frontend
  /// of Frontends.ini. It works on the XML databases that DefaultDatabasePlugin reads and writes:
  /// the main database Databases\RocketLauncherUI.xml (&lt;systems&gt;&lt;system name=""/&gt;) and one
  /// Databases\&lt;system&gt;\&lt;system&gt;.xml (&lt;menu&gt;&lt;game name=""/&gt;) per system, both under the
  /// Frontend folder.
  /// </summary>
  [DisplayName("RocketLauncherUI"),
  PluginVersion("1.0.0"),
  FrontendExecutable("RocketLauncherUI.exe"),
  PluginDescription("Loads from the RocketLauncherUI xml databases"),
  RocketLauncherPluginName("")]
  public class RocketLauncherUIPlugin : DefaultDatabasePlugin {
    public RocketLauncherUIPlugin(String RLpath) : base(RLpath) {
      // The Frontend is RocketLauncherUI itself, so until setFrontendFilePath is called the
      // databases are looked up under the application directory.
      FEpath = FileUtils.getApplicationDirectory();
    }

    protected override string getMainDBsubPath() { return "\\Databases\\RocketLauncherUI.xml"; }
    // The same path uploadSystemDatabaseDefault writes to and deleteSystemDefault removes.
    protected override string getSystemDBsubPath(string system) { return "\\Databases\\" + system + "\\" + system + ".xml"; }

    public override bool canRenameSystem() { return true; }
    public override bool canCreateSystem() { return true; }
    public override bool canCreateSystemDatabase() { return true; }
    public override bool canDeleteSystem() { return true; }
    public override bool canEditSystemDatabase() { return true; }
    public override bool canUploadSystemDatabase() { return true; }

    public override List<String> getValidSystemDatabaseUploadExtensions() { return new List<String>() { "xml" }; }

    public override List<string> loadSystems() { return loadSystemsDefault(); }

    public override ObservableCollection<GameXml> loadGames(String system, out bool loaded) { return loadGamesDefault(system, out loaded); }

    public override void createSystemDatabase(string system, List<GameXml> games, bool overwrite) { createSystemDatabaseDefault(system, games, overwrite); }

    /// <summary>
    /// The main database is created empty when the first system is added, since
    /// createSystemDefault only adds to an existing file. clearOldData removes the launcher files
    /// an earlier system of the same name left (settings, media, data, profiles, notes).
    /// </summary>
    public override void createSystem(String systemName, String systemDescription, String addBeforeSystem, bool clearOldData) {
      if(clearOldData) deleteRocketLauncherSystem(systemName);
      String mainDatabaseFile = getMainDBFullPath();
      if(!File.Exists(mainDatabaseFile)) {
        Directory.CreateDirectory(Path.GetDirectoryName(mainDatabaseFile));
        XmlDocument doc = new XmlDocument();
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
        doc.AppendChild(doc.CreateElement("systems"));
        doc.Save(mainDatabaseFile);
      }
      base.createSystem(systemName, systemDescription, addBeforeSystem, clearOldData);
    }

    /// <summary>
    /// Renames the system entry in the main database, then its database folder and file. The
    /// main database keeps no description, so new_system_description is not stored.
    /// </summary>
    public override void renameFrontendSystem(string old_system_name, string new_system_name, string new_system_description) {
      String mainDatabaseFile = getMainDBFullPath();
      if(File.Exists(mainDatabaseFile)) {
        XmlDocument doc = new XmlDocument();
        doc.Load(mainDatabaseFile);
        XmlNodeList systemEntries = doc.SelectNodes(String.Format("/systems/system[@name=\"{0}\"]", old_system_name));
        // Only the first entry with that name is renamed, as deleteSystemDefault removes only the
        // first one.
        if(systemEntries.Count > 0) {
          ((XmlElement)systemEntries[0]).SetAttribute("name", new_system_name);
          doc.Save(mainDatabaseFile);
        }
      }
      String old_system_database_dir = FEpath + "\\Databases\\" + old_system_name;
      String new_system_database_dir = FEpath + "\\Databases\\" + new_system_name;
      FileUtils.renameFolder(old_system_database_dir, new_system_database_dir);
      FileUtils.renameFile(new_system_database_dir + "\\" + old_system_name + ".xml", new_system_database_dir + "\\" + new_system_name + ".xml");
    }
  }
}
