using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
namespace RocketLauncher.UI.Database {
  /// <summary>
  /// Very loose DatabasePlugin interface to allow Database lookup. The implementing
  /// classes provide this functionality.
  /// </summary>
  public interface DatabasePlugin {

    /// <summary>
    /// The Database needs to know the Frontend file path, so this method is called
    /// at the beginning. It contains both the FE path and the FE executable name
    /// </summary>
    void setFrontendFilePath(String FrontendFilePath);

    #region General Plugin functionality
    /// <summary>
    /// Gets the plugin name. This is an important parameter because it is used
    /// to identify the Frontend database in the ComboBox Settings
    /// </summary>
    String getPluginName();
    /// <summary>
    /// Gets the RocketLauncher Plugin Name (emulators.cfg frontend=string). This is an important parameter because it is used
    /// to identify the Frontend database in the Emulator settings of the RocketLauncher to identify the theme the UI should use
    /// </summary>
    String getRocketLauncherPluginName();
    /// <summary>
    /// Gets the Frontend plugin version
    /// </summary>
    String getPluginVersion();
    /// <summary>
    /// Checks if the main frontend database exists
    /// </summary>
    bool checkIfMainDatabaseExists();
    /// <summary>
    /// Checks if a corresponding system database exists
    /// </summary>
    bool checkIfSystemDatabaseExists(String system);
    /// <summary>
    /// Loads the names of all systems of the main frontend database
    /// </summary>
    List<String> loadSystems();
    /// <summary>
    /// Loads the games of a system database. loaded tells the caller whether the returned list
    /// must replace the one it holds
    /// </summary>
    ObservableCollection<GameXml> loadGames(String system, out bool loaded);
    #endregion
    #region EXE and Backdrop
    /// <summary>
    /// Gets the main Frontend database filename, which must match the getMainDatabasePath() method 
    /// and what the Frontend uses. If the frontends exe is called coolfrontend.exe and the database coolfrontend.dat, then
    /// this method is used mainly to find the executable path as a combintation of the RocketLauncher 
    /// path + the Databe text returned
    /// </summary>
    String getMainDBFileName();
    #endregion
    #region Plugin actions
    /// <summary>
    /// Should rename the frontend path. If an implementing class doesn't need it, just return
    /// </summary>
    void renameFrontendSystem(String old_system_name, String new_system_name, String new_system_description);
    /// <summary>
    /// Creates a complete database searching in the frontend or main database for the system entries.
    /// </summary>
    void createSystemDatabase(String system, List<GameXml> games, bool overwrite);
    /// <summary>
    /// Checks if the database allows renaming a system or not
    /// </summary>
    bool canRenameSystem();
    /// <summary>
    /// Renames a given system name in a way where the frontend loads it in the Main Theme Engine display
    /// </summary>
    void renameSystem(String old_system_name, String new_system_name, String new_system_description);
    /// <summary>
    /// Checks if the database allows creates new systems or not
    /// </summary>
    bool canCreateSystem();
    /// <summary>
    /// Checks if the database allows creates new system databases or not
    /// </summary>
    bool canCreateSystemDatabase();
    /// <summary>
    /// Adds a system given the system name and the description, usually for the main database file
    /// </summary>
    void createSystem(String systemName, String systemDescription, String addBeforeSystem, bool clearOldData);
    /// <summary>
    /// Checks if the database allows deleting systems or not
    /// </summary>
    bool canDeleteSystem();
    /// <summary>
    /// Deletes a system given the system name
    /// </summary>
    void deleteSystem(String systemName, bool deleteFullContent);
    /// <summary>
    /// Checks if the database allows editing systems or not
    /// </summary>
    bool canEditSystemDatabase();
    /// <summary>
    /// Allows to edit a system given the system name
    /// </summary>
    void editSystemDatabase(String system);
    /// <summary>
    /// Checks if the database allows uploading systems or not
    /// </summary>
    bool canUploadSystemDatabase();
    /// <summary>
    /// Returns a list with allowed upload extensions or an empty list if not
    /// </summary>
    List<String> getValidSystemDatabaseUploadExtensions();
    /// <summary>
    /// Uploads a new system database file based on an existing file
    /// </summary>
    void uploadSystemDatabase(String system, String databaseFilePath);
    /// <summary>
    /// Default Disc Change artwork label. Empty if the artwork default is the system name,
    /// however if the artwork default labels are static, for example "Dvd_-_HD_Game" set it here.
    /// </summary>
    String getDefaultDiscChangeArtworkLabel();
    #endregion
    #region Artwork
    /// <summary>
    /// Used by the RocketLauncher presentation layer to obtain the exact
    /// artworks folder structures for logo, artwork, background, controller, guide, manual, video
    /// </summary>
    String getArtworkLabelInStringFormat(ArtworkType type);
    /// <summary>
    /// Almost not used. Used to initially create the Theme XaML files for a theme. If a theme already exists,
    /// this method is never called.
    /// </summary>
    List<ArtworkLabel> getArtworkLabels(ArtworkType type);
    #endregion
    #region Logo and Wheel Images
    /// <summary>
    /// Used to describe which logo image to use for the system. If this
    /// method returns null or doesn't find the given logo image, the default
    /// theme engine behavior is used simply displaying the system name in a textblock
    /// </summary>
    String getSystemLogoFullPath(String system);
    #endregion
  }
}
