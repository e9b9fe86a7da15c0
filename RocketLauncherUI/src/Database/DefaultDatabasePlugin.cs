using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Default implementation of the DatabasePlugin interface. Not all methods are
  /// implemented, but a generic way of implementing those methods is provided. If
  /// any of those methods is to be overriden simply override them in your derived 
  /// class and they will automatically be used.
  /// 
  /// Offers several utility methods to make the developer life easier
  /// </summary>
  public abstract class DefaultDatabasePlugin : DatabasePlugin {

    /// <summary>
    /// One logger is shared by every plugin class, named after DefaultDatabasePlugin rather than
    /// the derived type.
    /// </summary>
    protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Path and length of the system database file that last filled currentGamesList;
    /// loadGamesDefault re-parses only when either differs or the cached list is empty.
    /// </summary>
    private long filesize = 0;
    private String filepath = null;

    /// <summary>
    /// Cache returned by loadGamesDefault; it is replaced as a whole, never edited in place.
    /// </summary>
    private ObservableCollection<GameXml> currentGamesList = new ObservableCollection<GameXml>();

    protected String RLpath;
    /// <summary>
    /// Set only by setFrontendFilePath and has no trailing separator, so every sub path must begin
    /// with "\\", e.g. "C:\FE" + "\\cfg\\feemulators.cfg".
    /// </summary>
    protected String FEpath;
    protected String EXEname;

    protected List<ArtworkLabel> logoFolders = new List<ArtworkLabel>();
    protected List<ArtworkLabel> artworkFolders = new List<ArtworkLabel>();
    protected List<ArtworkLabel> backgroundFolders = new List<ArtworkLabel>();
    protected List<ArtworkLabel> controllerFolders = new List<ArtworkLabel>();
    protected List<ArtworkLabel> guideFolders = new List<ArtworkLabel>();
    protected List<ArtworkLabel> manualFolders = new List<ArtworkLabel>();
    protected List<ArtworkLabel> videoFolders = new List<ArtworkLabel>();

    public DefaultDatabasePlugin(String RLpath) { this.RLpath = RLpath; }

    public void setFrontendFilePath(String FrontendFilePath) {
      // For a path that does not exist, FEpath and EXEname keep their earlier values, which are
      // null before the first successful call.
      if(File.Exists(FrontendFilePath)) {
        FileInfo FrontendFile = new FileInfo(FrontendFilePath);
        FEpath = FrontendFile.DirectoryName;
        EXEname = FrontendFile.Name;
      }
    }

    protected String getMainDBFullPath() { return FEpath + getMainDBsubPath(); }

    protected String getSystemDBFullPath(String system) { return FEpath + getSystemDBsubPath(system); }

    /// <summary>
    /// Gets the folder where all database plugins are stored
    /// </summary>
    protected String getPluginFolder() { return FileUtils.getPluginsDatabaseFolder(); }

    protected abstract String getMainDBsubPath();

    protected abstract String getSystemDBsubPath(String system);

    public abstract List<String> loadSystems();

    public abstract ObservableCollection<GameXml> loadGames(String system, out bool loaded);

    public abstract void renameFrontendSystem(String old_system_name, String new_system_name, String new_system_description);

    public abstract void createSystemDatabase(String system, List<GameXml> games, bool overwrite);

    /// <summary>
    /// Utility method to determine if the system is the Global system
    /// </summary>
    protected bool isGlobalSystem(String system) { 
      // Trimmed and case-insensitive, so " global " and "Global" both match.
      return system.ToUpper().Trim().CompareTo("GLOBAL") == 0 ? true : false; 
    }

    /// <summary>
    /// Called when a duplicate entry of a game in the Frontend database
    /// is found. It checks also if a warning was already inserted in the
    /// bucket with the respective warning message.
    /// </summary>
    protected void duplicateGameFound(String name, String system) {
      // Warnings are deduplicated by exact message text, so the same game and system pair is
      // reported once however often it repeats.
      String warningMessage = "Game " + name + " has a duplicate entry in the database for " + system;
      if(!WarningBucket.getInstance().containsWarning(warningMessage)) WarningBucket.getInstance().addWarning(warningMessage);
    }

    /// <summary>
    /// Called when a duplicate entry of a system in the Frontend database
    /// is found. It checks also if a warning was already inserted in the
    /// bucket with the respective warning message.
    /// </summary>
    protected void duplicateSystemFound(String name) {
      String warningMessage = "System " + name + " has a duplicate entry in the main database";
      if(!WarningBucket.getInstance().containsWarning(warningMessage)) WarningBucket.getInstance().addWarning(warningMessage);
    }

    /// <summary>
    /// Returns the Plugin name. The DisplayName attribute will be used.
    /// </summary>
    public String getPluginName() {
      // Null when the class has no DisplayName attribute; callers get whatever string the
      // attribute was given.
      Attribute attribute = Attribute.GetCustomAttribute(this.GetType(), typeof(DisplayName));
      if(attribute != null) {
        return ((DisplayName)attribute).ToString();
      }
      return null;
    }
    /// <summary>
    /// Returns the RocketLauncher Plugin name. The RocketLauncherPluginName attribute will be used.
    /// </summary>
    public String getRocketLauncherPluginName() {
      Attribute attribute = Attribute.GetCustomAttribute(this.GetType(), typeof(RocketLauncherPluginName));
      if(attribute != null) {
        return ((RocketLauncherPluginName)attribute).ToString();
      }
      return null;
    }

    /// <summary>
    /// Returns the Plugin version. The PluginVersion attribute will be used.
    /// If it is not present, this method will return null
    /// </summary>
    public String getPluginVersion() {
      Attribute attribute = Attribute.GetCustomAttribute(this.GetType(), typeof(PluginVersion));
      if(attribute != null) {
        return ((PluginVersion)attribute).ToString();
      }
      return null;
    }

    /// <summary>
    /// If the getSystemLogoSubPath() method is not null, simply combines
    /// the FEpath the getSystemLogoSubPath() to obtain the full path
    /// that should be used in the Theme Engine
    /// </summary>
    public String getSystemLogoFullPath(String system) { 
      String logoPath = getSystemLogoSubPath(system);
      // Null or blank sub paths give null, which the theme engine takes as "no logo".
      if(logoPath == null || logoPath.Trim().Length == 0) return null;
      else return FEpath + getSystemLogoSubPath(system); 
    }

    public String getArtworkLabelInStringFormat(ArtworkType type) {
      List<ArtworkLabel> folders = getArtworkLabels(type);
      StringBuilder sb = new StringBuilder();
      foreach(ArtworkLabel folder in folders) {
        // Joins the default labels with "|"; e.g. "Logos" and "Wheel" become "Logos|Wheel|", then
        // the last "|" is cut off.
        sb.Append(folder.defaultLabelValue + "|");
      }
      String foldersInString = sb.ToString().Trim();
      // An empty label list gives "" and nothing is cut off.
      if(foldersInString.Length > 0) {
        foldersInString = foldersInString.Substring(0, foldersInString.Length - 1);
      }
      return foldersInString;
    }

    public List<ArtworkLabel> getArtworkLabels(ArtworkType type) {
      // These are the plugin's own lists, not copies, so changes by a caller reach the plugin. An
      // unknown type gets a new empty list.
      if(type == ArtworkType.Logo) return logoFolders;
      else if(type == ArtworkType.Artwork) return artworkFolders;
      else if(type == ArtworkType.Background) return backgroundFolders;
      else if(type == ArtworkType.Controller) return controllerFolders;
      else if(type == ArtworkType.Guide) return guideFolders;
      else if(type == ArtworkType.Manual) return manualFolders;
      else if(type == ArtworkType.Video) return videoFolders;
      else return new List<ArtworkLabel>();
    }

    /// <summary>
    /// Default method that retrieves the name of the main database file
    /// </summary>
    public virtual String getMainDBFileName() {
      FileInfo fi = new FileInfo(getMainDBFullPath());
      return fi.Name;
    }

    /// <summary>
    /// Default implementation that checks if the main database exists
    /// </summary>
    public virtual bool checkIfMainDatabaseExists() {
      String file = getMainDBFullPath();
      bool exists = File.Exists(file);
      return exists;
    }

    /// <summary>
    /// Default implementation that checks if the a system database exists
    /// </summary>
    public virtual bool checkIfSystemDatabaseExists(String system) {
      String file = getSystemDBFullPath(system);
      bool exists = File.Exists(file);
      return exists;
    }

    /// <summary>
    /// By default the Frontend can not rename systems
    /// </summary>
    public virtual bool canRenameSystem() { return false; }

    /// <summary>
    /// By default the Frontend can not create new systems
    /// </summary>
    public virtual bool canCreateSystem() { return false; }

    /// <summary>
    /// By default the Frontend can not create system databases
    /// </summary>
    public virtual bool canCreateSystemDatabase() { return false; }

    /// <summary>
    /// By default the Frontend can not delete systems
    /// </summary>
    public virtual bool canDeleteSystem() { return false; }

    /// <summary>
    /// By default the Frontend can not upload a system database
    /// </summary>
    public virtual bool canUploadSystemDatabase() { return false; }

    /// <summary>
    /// By default RocketLauncher to create new systems creates a new
    /// well formed system entry in the XML main database file. This default behavior can be overwriten
    /// and implemented differently.
    /// </summary>
    public virtual void createSystem(String systemName, String systemDescription, String addBeforeSystem, bool clearOldData) { if(canCreateSystem()) { createSystemDefault(systemName, systemDescription, addBeforeSystem); } }

    /// <summary>
    /// By default RocketLauncher deletes systems with deleteSystemDefault if the Frontend allows it
    /// </summary>
    public virtual void deleteSystem(String systemName, bool deleteFullContent) { if(canDeleteSystem()) { deleteSystemDefault(systemName, deleteFullContent); } }


    /// <summary>
    /// Performs a quick upload by copying the uploaded system database content to 
    /// the system database file
    /// </summary>
    public virtual void uploadSystemDatabase(String system, String databaseFilePath) { if(canUploadSystemDatabase()) { uploadSystemDatabaseDefault(system, databaseFilePath); } }

    public virtual List<String> getValidSystemDatabaseUploadExtensions() { return new List<String>(); }

    /// <summary>
    /// The default behavior is to return empty
    /// </summary>
    public virtual String getDefaultDiscChangeArtworkLabel() { return ""; }


    /// <summary>
    /// By default RocketLauncher to rename systems performs the following steps:
    /// 
    /// 1. All RocketLauncher files of the system are renamed, for instance
    ///    Media, Data, Profiles, Settings, Notes
    /// 2. renameFrontendSystem() is called to rename the system in the Frontend
    /// </summary>
    public virtual void renameSystem(String old_system_name, String new_system_name, String new_system_description) {
      // Launcher files are renamed before the frontend entry. If the first step throws, the
      // frontend keeps the old name.
      renameRocketLauncherSystem(old_system_name, new_system_name, new_system_description);
      renameFrontendSystem(old_system_name, new_system_name, new_system_description);
    }

    /// <summary>
    /// By default, the Frontend can not edit the custom format database
    /// </summary>
    public virtual bool canEditSystemDatabase() { return false; }

    /// <summary>
    /// The default method for edition is quite simple: the configured module editor is used to edit the file
    /// </summary>
    public virtual void editSystemDatabase(String system) {
      // The Global system is skipped, so no editor is opened for it.
      if(!isGlobalSystem(system)) {
        String filePath = getSystemDBFullPath(system);
        String moduleEditor = BaseWindow.RLUIini.moduleeditorpath;
        String currentDirectory = FileUtils.getApplicationDirectory();
        FileUtils.editFile(moduleEditor, filePath, currentDirectory);
      }
    }

    /// <summary>
    /// By default this method returns null, which is preferred if no logo usage is planned,
    /// although it can also be overwritten and still return null
    /// </summary>
    public virtual String getSystemLogoSubPath(String system) { return null; }

    /// <summary>
    /// The default method to createa a system performs a simple injection into
    /// the main database, which uses a simple system element in an XML file.
    /// </summary>
    protected void createSystemDefault(String systemName, String systemDescription, String addBeforeSystem) {
      String mainDatabaseFile = getMainDBFullPath();
      // A missing main database is left alone and no system is created.
      if(File.Exists(mainDatabaseFile)) {
        XmlDocument doc = new XmlDocument();
        doc.Load(mainDatabaseFile);
        XmlNode systems = doc.DocumentElement;
        XmlElement newSystem = doc.CreateElement("system");
        newSystem.SetAttribute("name", systemName);
        newSystem.SetAttribute("type", "");
        newSystem.SetAttribute("year", "");
        newSystem.SetAttribute("manufacturer", "");
        newSystem.SetAttribute("enabled", "true");
        if(addBeforeSystem != null) {
          // The name is put inside double quotes in the XPath, and only the first matching entry
          // is used as the insert point.
          XmlNodeList systemEntries = doc.SelectNodes(String.Format("/systems/system[@name=\"{0}\"]", addBeforeSystem));
          if(systemEntries.Count > 0) {
            XmlNode systemEntry = systemEntries[0];
            systems.InsertBefore(newSystem, systemEntry);
          }
        }
        else {
          // Without addBeforeSystem the new system goes last, after all existing entries.
          systems.AppendChild(newSystem);
        }
        // Saving rewrites the whole main database file from the loaded document.
        doc.Save(mainDatabaseFile);
      }      
    }


    /// <summary>
    /// This method can be overriden to extend additional functionality to remove a system
    /// Several steps are executed:
    /// 1. If deleteFullContent is true, the <FrontendPath>/Databases/<system> folder is deleted
    /// 2. Method deleteRocketLauncherSystem(systemName) deletes all the RocketLauncher configurations
    ///    for the specified system
    /// 3. The entry in the main database file is also removed
    /// </summary>
    protected void deleteSystemDefault(String systemName, bool deleteFullContent) {
      // Frontend database folder and launcher artifacts are deleted only when deleteFullContent is
      // true. The main database entry is removed either way.
      if(deleteFullContent) {
        String system_database_dir = FEpath + "\\Databases\\" + systemName;
        if(Directory.Exists(system_database_dir)) {
          // Recursive delete: everything under Databases\<system> goes, not only the database
          // file.
          Directory.Delete(system_database_dir, true);
        }
        deleteRocketLauncherSystem(systemName);
      }
      
      String mainDatabaseFile = getMainDBFullPath();
      if(File.Exists(mainDatabaseFile)) {
        XmlDocument doc = new XmlDocument();
        doc.Load(mainDatabaseFile);
        XmlNode systems = doc.DocumentElement;
        XmlNodeList systemEntries = doc.SelectNodes(String.Format("/systems/system[@name=\"{0}\"]", systemName));
        // Only the first entry with that name is removed. The file is saved only if one was found.
        if(systemEntries.Count > 0) {
          XmlNode systemEntry = systemEntries[0];
          systems.RemoveChild(systemEntry);
          doc.Save(mainDatabaseFile);
        }
      }      
    }

    /// <summary>
    /// Performs a quick upload by copying the uploaded system database content to 
    /// the system database file
    /// </summary>
    protected void uploadSystemDatabaseDefault(String system, String databaseFilePath) {
      String system_db_directory = FEpath + "\\Databases\\" + system;
      // The target is always FEpath\Databases\<system>\<system>.xml, e.g. "MAME" gives
      // Databases\MAME\MAME.xml, whatever getSystemDBsubPath returns.
      String system_db = system_db_directory + "\\" + system + ".xml";
      // File.Copy without the overwrite flag throws when the target exists, so the old file is
      // deleted first.
      if(File.Exists(system_db)) File.Delete(system_db);
      if(!Directory.Exists(system_db_directory)) Directory.CreateDirectory(system_db_directory);
      File.Copy(databaseFilePath, system_db);
    }

    /// <summary>
    /// This method deletes all the RocketLauncher artifacts for the given
    /// system. These artifacts are:
    /// 1. The system folder in every media folder
    /// 2. The Game Info, Moves List and Statistics files in the Data folder
    /// 3. The Xpadder, JoyToKey, AHK and VJoy profiles in /RocketLauncher/Profiles
    /// 4. The settings folder for the system
    /// 5. The notes file for the system
    /// </summary>
    protected void deleteRocketLauncherSystem(String systemName) {
      // START DELETE THE MEDIA FOLDERS
      String media_root = RLpath + "\\Media";
      // Every subfolder of Media is checked for a folder named after the system. Each is deleted
      // recursively only if present, because Directory.Delete throws for a missing folder.
      if(Directory.Exists(media_root)) {
        String[] all_dirs = Directory.GetDirectories(media_root);
        foreach(String dir in all_dirs) {
          if(Directory.Exists(dir + "\\" + systemName)) { 
            Directory.Delete(dir + "\\" + systemName, true);
          }
        }
      }
      // END
      // START DATA FOLDER
      String data = RLpath + "\\Data";
      String ahkInfoSubFolder = "Game Info";
      // The Game Info and Statistics files are .ini and the Moves List file is .dat, each named
      // after the system.
      if(File.Exists(data + "\\" + ahkInfoSubFolder + "\\" + systemName + ".ini")) File.Delete(data + "\\" + ahkInfoSubFolder + "\\" + systemName + ".ini");
      if(File.Exists(data + "\\Moves List\\" + systemName + ".dat")) File.Delete(data + "\\Moves List\\" + systemName + ".dat");
      if(File.Exists(data + "\\Statistics\\" + systemName + ".ini")) File.Delete(data + "\\Statistics\\" + systemName + ".ini");
      // END
      // START PROFILES
      String profiles = RLpath + "\\Profiles";
      if(Directory.Exists(profiles + "\\Xpadder\\" + systemName)) Directory.Delete(profiles + "\\Xpadder\\" + systemName, true);     // Xpadder Profile is a folder
      if(Directory.Exists(profiles + "\\JoyToKey\\" + systemName)) Directory.Delete(profiles + "\\JoyToKey\\" + systemName, true);      // JoyToKey Profile is a folder
      if(File.Exists(profiles + "\\JoyToKey\\" + systemName + "\\" + systemName + ".cfg")) File.Delete(profiles + "\\JoyToKey\\" + systemName + "\\" + systemName + ".cfg"); // The joytokey profile
      if(Directory.Exists(profiles + "\\AHK\\" + systemName)) Directory.Delete(profiles + "\\AHK\\" + systemName, true);             // AHK Profile is a folder
      if(File.Exists(profiles + "\\AHK\\" + systemName + ".ahk")) File.Delete(profiles + "\\AHK\\" + systemName + ".ahk"); // Actual AHK profile
      if(Directory.Exists(profiles + "\\VJoy\\" + systemName)) Directory.Delete(profiles + "\\VJoy\\" + systemName, true);            // VJoy Profile is a folder
      // END
      // START SETTINGS
      String settings = RLpath + "\\Settings";
      if(Directory.Exists(settings + "\\" + systemName)) Directory.Delete(settings + "\\" + systemName, true);
      // END
      // START NOTES
      String notes = FileUtils.getApplicationDirectory() + "\\Notes";
      // Notes live under the application directory, not under RLpath.
      if(File.Exists(notes + "\\" + systemName + ".txt")) File.Delete(notes + "\\" + systemName + ".txt");
      // END
    }

    /// <summary>
    /// This function renames all the RocketLauncher artifacts of the old_system_name
    /// to the new_system_name: the system folders in the media folders (except fonts,
    /// Keymapper, Menu Images and Moves List), the Data files, the profiles,
    /// the settings folder and the notes file
    /// </summary>
    protected void renameRocketLauncherSystem(String old_system_name, String new_system_name, String new_system_description) {
      // START ROCKETLAUNCHER MEDIA RENAME
      String media_root = RLpath + "\\Media";
      if(Directory.Exists(media_root)) {
        String[] all_dirs = Directory.GetDirectories(media_root);
        foreach(String dir in all_dirs) {
          // Matched on the end of the full path, case-insensitive, so any media folder whose path
          // ends with one of these names is not renamed.
          if(!dir.EndsWith("fonts", StringComparison.InvariantCultureIgnoreCase) && 
              !dir.EndsWith("Keymapper", StringComparison.InvariantCultureIgnoreCase) && 
              !dir.EndsWith("Menu Images", StringComparison.InvariantCultureIgnoreCase) && 
              !dir.EndsWith("Moves List", StringComparison.InvariantCultureIgnoreCase)) {
            FileUtils.renameFolder(dir + "\\" + old_system_name, dir + "\\" + new_system_name);
          }
        }
      }
      // END
      // START DATA RENAME
      String data = RLpath + "\\Data";
      String ahkInfoSubFolder = "Game Info";
      // Data, profile, settings and notes paths mirror those removed by
      // deleteRocketLauncherSystem, keyed by the system name.
      FileUtils.renameFile(data + "\\" + ahkInfoSubFolder + "\\" + old_system_name + ".ini", data + "\\" + ahkInfoSubFolder + "\\" + new_system_name + ".ini");
      FileUtils.renameFile(data + "\\Moves List\\" + old_system_name + ".dat", data + "\\Moves List\\" + new_system_name + ".dat");
      FileUtils.renameFile(data + "\\Statistics\\" + old_system_name + ".ini", data + "\\Statistics\\" + new_system_name + ".ini");
      // END
      // START PROFILES
      String profiles = RLpath + "\\Profiles";
      FileUtils.renameFolder(profiles + "\\Xpadder\\" + old_system_name, profiles + "\\Xpadder\\" + new_system_name);     // Xpadder Profile is a folder
      FileUtils.renameFolder(profiles + "\\JoyToKey\\" + old_system_name, profiles + "\\JoyToKey\\" + new_system_name);      // JoyToKey Profile is a folder
      FileUtils.renameFile(profiles + "\\JoyToKey\\" + new_system_name + "\\" + old_system_name + ".cfg", profiles + "\\JoyToKey\\" + new_system_name + "\\" + new_system_name + ".cfg"); // The joytokey profile
      FileUtils.renameFolder(profiles + "\\AHK\\" + old_system_name, profiles + "\\AHK\\" + new_system_name);             // AHK Profile is a folder
      FileUtils.renameFile(profiles + "\\AHK\\" + old_system_name + ".ahk", profiles + "\\AHK\\" + new_system_name + ".ahk"); // Actual AHK profile
      FileUtils.renameFolder(profiles + "\\VJoy\\" + old_system_name, profiles + "\\VJoy\\" + new_system_name);            // VJoy Profile is a folder
      // END
      // START SETTINGS
      String settings = RLpath + "\\Settings";
      FileUtils.renameFolder(settings + "\\" + old_system_name, settings + "\\" + new_system_name);
      // END
      // START NOTES
      String notes = FileUtils.getApplicationDirectory() + "\\Notes";
      FileUtils.renameFile(notes + "\\" + old_system_name + ".txt", notes + "\\" + new_system_name + ".txt");
      // END
    }
    /// <summary>
    /// By default, this method 
    /// loads all systems from the main database using XmlReader 
    /// </summary>
    protected List<String> loadSystemsDefault() {
      List<String> systems = new List<String>();
      // XmlReader.Create throws when the main database file is missing; there is no existence
      // check here.
      using(XmlReader reader = XmlReader.Create(getMainDBFullPath())) {
        // Find systems node
        Boolean ready = reader.ReadToFollowing("systems");
        while(ready) {
          // SYSTEM NODE
          ready = reader.ReadToFollowing("system");
          if(ready) {
            String system = reader.GetAttribute("name");
            // The first occurrence keeps its place in the list. Later ones only raise a duplicate
            // warning.
            if(!systems.Contains(system)) systems.Add(system);
            else duplicateSystemFound(system);
          }
          else {
            ready = false;
          }
        }
      }
      return systems;
    }

    /// <summary>
    /// By default, this method
    /// loads all the database from the database file
    /// that matches the system param
    /// </summary>
    protected ObservableCollection<GameXml> loadGamesDefault(String system, out bool loaded) {
      ObservableCollection<GameXml> games = new ObservableCollection<GameXml>();
      loaded = true;
      String system_database_filepath = getSystemDBFullPath(system);
      if(File.Exists(system_database_filepath)) {
        FileInfo fi = new FileInfo(system_database_filepath);
        // The cached list is returned when it is non-empty and the file and its length are
        // unchanged.
        if(currentGamesList.Count == 0 || filesize != fi.Length || filepath != system_database_filepath) {
          List<GameXml> gameXml = new List<GameXml>();
          filesize = fi.Length;
          filepath = system_database_filepath;
          XmlReaderSettings settings = new XmlReaderSettings();
          settings.IgnoreWhitespace = true;
          settings.IgnoreComments = true;
          using(XmlReader reader = XmlReader.Create(system_database_filepath, settings)) {
            GameXml game = null;

            String name = "";
            String description = "";
            String genre = "";
            String manufacturer = "";
            String cloneof = "";
            String steamAppId = "";
            Boolean notSet = true;

            int numGames = 0;
            // A game's fields are collected while reading and emitted only when the next <game>
            // starts. The last game is added after the loop.
            while(reader.Read()) {
              if(reader.IsStartElement()) {
                switch(reader.Name) {
                  case "game":
                    if(!notSet) {
                      game = new GameXml(name, description, genre, manufacturer, cloneof, system, steamAppId);
                      gameXml.Add(game);
                    }
                    name = reader["name"];
                    // Games without a SteamAppId attribute get "".
                    steamAppId = reader["SteamAppId"] == null ? "" : reader["SteamAppId"];
                    description = "";
                    genre = "";
                    manufacturer = "";
                    cloneof = "";
                    // After the first <game>, each later <game> start adds the game read before
                    // it.
                    notSet = false;
                    numGames++;
                    break;
                  case "description":
                    // Text elements are read by stepping to the next node and trimming its value.
                    if(reader.Read()) {
                      description = reader.Value.Trim();
                    }
                    break;
                  case "cloneof":
                    if(reader.Read()) {
                      cloneof = reader.Value.Trim();
                    }
                    break;
                  case "genre":
                    if(reader.Read()) {
                      genre = reader.Value.Trim();
                    }
                    break;
                  case "manufacturer":
                    if(reader.Read()) {
                      manufacturer = reader.Value.Trim();
                    }
                    break;
                }
              }
            }
            // With N ≥ 2 games, N−1 are added inside the loop and game is non-null, so the last is
            // added here. With exactly one game, game is still null, so numGames == 1 covers it.
            // With zero games nothing is added.
            if(game != null || numGames == 1) {
              game = new GameXml(name, description, genre, manufacturer, cloneof, system, steamAppId);
              gameXml.Add(game);
            }
          }
          // Sorting comes before deduplication, so the copy kept is the first in sorted order.
          // Equality is GameXml's own.
          gameXml.Sort();
          foreach(GameXml game in gameXml) {
            if(!games.Contains(game)) {
              games.Add(game);
            }
            else {
              duplicateGameFound(game.name, system);
            }
          }
          currentGamesList = games;
          loaded = true;
        }
      }
      else {
        // A missing database gives an empty list, which also clears the cache, and still reports
        // loaded = true.
        currentGamesList = games;
        loaded = true;
      }
      return currentGamesList;
    }

    /// <summary>
    /// By default, this method creates a new database using the format of the Frontend.
    /// 
    /// XmlTextWriter does not appear to support to specify the standalone="no" in the header,
    /// so this default method uses a stream writer and hardcodes values for the database.
    /// NOTE:
    /// The structure is:
    /// <?xml version="1.0" encoding="UTF-8" standalone="no"?>
    /// <menu>
    ///   <game name="aquakids">
    ///     <description>Aqua Kids (set 1, 2.2, Dec. 1996)</description>
    ///     <cloneof>aquakidsa</cloneof>
    ///     <emulator>default</emulator>
    ///     <genre>Gambling / Slot Machine</genre>
    ///     <manufacturer>Barcrest</manufacturer>
    ///   </game>
    /// </menu>
    /// </summary>
    protected void createSystemDatabaseDefault(String system, List<GameXml> games, bool overwrite) {
      String system_database_filepath = getSystemDBFullPath(system);
      // An existing file is kept unless overwrite is true.
      if(overwrite || !File.Exists(system_database_filepath)) {
        if(!File.Exists(system_database_filepath)) {
          // Creates the folder only when the file is new; an existing file implies its folder
          // exists.
          Directory.CreateDirectory(Path.GetDirectoryName(system_database_filepath));
        }
        // StreamWriter(path) writes UTF-8 without a byte order mark, which matches the encoding in
        // the header.
        StreamWriter sw = new StreamWriter(system_database_filepath);
        sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>");
        sw.WriteLine("<menu>");
        foreach(GameXml gameXml in games) {
          // Each game writes its own complete <game> element; no separator is added between them.
          sw.Write(gameXml.getDefaultStringRepresentation());
        }
        sw.WriteLine("</menu>");
        sw.Flush();
        sw.Close();
      }
    }
  }
}
