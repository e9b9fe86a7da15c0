/*
 * Reads a 3D Arcade frontend's pipe-delimited files without ever writing to them. loadSystems
 * scans feemulators.cfg, takes the third field of each line as the raw system name, optionally
 * replaces it from the [Remapping] section of 3DArcade_SystemMapping.ini, and records the
 * displayed name against the raw one. loadGames depends on that record, so it must run after
 * loadSystems. It looks up the raw name, expands it into one or more list tags through
 * 3DArcade_SystemLists.ini, and reads each tag's .atf file using per-tag field positions. Renaming
 * and creating databases do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Database {

  /// <summary>
  /// Implementation class for the 3D Arcade Frontend
  /// </summary>
  [DisplayName("3D Arcade"),
  PluginVersion("1.0.0"), 
  FrontendExecutable("fe3darcade.exe"),
  PluginDescription("Loads from 3D Arcade atf databases"),
  RocketLauncherPluginName("")]
  public class _3DArcadePlugin : DefaultDatabasePlugin {
    public _3DArcadePlugin(String RLpath) : base(RLpath) { }
    /// <summary>
    /// Maps each displayed system name to the raw name from feemulators.cfg. It is filled by
    /// loadSystems and never cleared, so entries from earlier loads stay until a later load
    /// overwrites the same key.
    /// </summary>
    Dictionary<String, String> new_to_old_system_names = new Dictionary<String, String>();

    protected override string getMainDBsubPath()  { return "\\cfg\\feemulators.cfg"; }
    /// <summary>
    /// The tag is used directly as a file name, so the tag "MAME" reads FEpath +
    /// "\cfg\lists\MAME.atf".
    /// </summary>
    protected override string getSystemDBsubPath(string system) { return "\\cfg\\lists\\" + system + ".atf"; }
    #region not implemented, read only frontend
    public override void renameFrontendSystem(string old_system_name, string new_system_name, string new_system_description) { }
    public override void createSystemDatabase(string system, List<GameXml> games, bool overwrite) { }
    #endregion

    public override List<string> loadSystems() {
      List<String> systems = new List<String>();
      String emulatorsFile = getMainDBFullPath();
      String pluginSystemMappingFile = getPluginFolder() + "\\3DArcade_SystemMapping.ini";
      IniLoader systemMappingLoader = new IniLoader(pluginSystemMappingFile);
      // Ok lets load the emulators file that should exist
      if(File.Exists(emulatorsFile)) {
        StreamReader reader = new StreamReader(emulatorsFile);
        String line;
        while((line = reader.ReadLine()) != null) {
          if(line.Trim().Length > 0) {
            String[] splitLine = line.Split(new char[] { '|' });
            // A line needs at least three fields; for example, "x|y|Arcade" yields the raw name
            // "Arcade".
            if(splitLine.Length > 2) {
              String system = splitLine[2];
              String remapping = systemMappingLoader.GetIniValue("Remapping", system, "");
              // An empty or whitespace-only remapping keeps the raw name.
              system = remapping.Trim().Length == 0 ? system : remapping;
              // Duplicates are checked after remapping, so if two raw names map to one name, the
              // first raw name is kept and a warning is raised.
              if(!systems.Contains(system)) {
                systems.Add(system);
                new_to_old_system_names[system] = splitLine[2];
              }
              else duplicateSystemFound(system);
            }
          }
        }
        reader.Close();
      }
      return systems;
    }

    public override ObservableCollection<GameXml> loadGames(String system, out bool loaded) {
      ObservableCollection<GameXml> games = new ObservableCollection<GameXml>(); 
      // A name that loadSystems did not map (a global system, say) has no raw name and no games.
      String old_system_name;
      new_to_old_system_names.TryGetValue(system, out old_system_name);
      // Unlike loadGamesDefault, nothing is cached: each call parses the files again into a new
      // collection, and loaded is always true.
      loaded = true;
      if(!isGlobalSystem(system)) {
        String systemListsFile = getPluginFolder() + "\\3DArcade_SystemLists.ini";
        IniLoader listsLoader = new IniLoader(systemListsFile);
        // Ok lets load the atf database for the given system
        if(old_system_name != null) {

          String fieldMappings = listsLoader.GetIniValue("Remapping", old_system_name, "");
          // With no remapping, the raw name itself is the only tag; a value such as "MAME|MAME2"
          // reads two list files in turn.
          fieldMappings = fieldMappings.Trim().Length == 0 ? old_system_name : fieldMappings;
          String[] formatsArray = fieldMappings.Split(new char[] { '|' });
          foreach(String entry in formatsArray) {
            String formatTag = entry.Trim();
            if(formatTag.Length > 0) {
              // If an ini value does not parse, TryParse sets the field to 0 rather than keeping
              // the default.
              int descriptionField = 1; int.TryParse(listsLoader.GetIniValue(formatTag, "DescriptionField", "1"), out descriptionField);
              int yearField = 3; int.TryParse(listsLoader.GetIniValue(formatTag, "YearField", "3"), out yearField);
              int manufacturerField = 4; int.TryParse(listsLoader.GetIniValue(formatTag, "ManufacturerField", "4"), out manufacturerField);
              int cloneField = 5; int.TryParse(listsLoader.GetIniValue(formatTag, "CloneField", "5"), out cloneField);
              int genreField = 7; int.TryParse(listsLoader.GetIniValue(formatTag, "GenreField", "7"), out genreField);
              String systemDatabase = getSystemDBFullPath(formatTag);
              if(File.Exists(systemDatabase)) {
                StreamReader reader = new StreamReader(systemDatabase);
                String line;
                while((line = reader.ReadLine()) != null) {
                  if(line.Trim().Length > 0) {
                    String[] splitLine = line.Split(new char[] { '|' });
                    // Only lines with at least eleven fields are used: index 10 names the owning
                    // system and index 2 the ROM file.
                    if(splitLine.Length > 10) {
                      String system_name = splitLine[10];
                      String rom_name = splitLine[2];
                      String description = splitLine[descriptionField];
                      String year = splitLine[yearField];
                      String manufacturer = splitLine[manufacturerField];
                      String genre = splitLine[genreField];
                      String cloneof = splitLine[cloneField];
                      if(system_name.Trim().Equals(old_system_name, StringComparison.InvariantCultureIgnoreCase)) {
                        // The extension is stripped, so "pacman.zip" becomes "pacman"; a name
                        // whose only dot is at position 0 is kept whole.
                        if(rom_name.LastIndexOf('.') > 0) rom_name = rom_name.Substring(0, rom_name.LastIndexOf('.'));
                        GameXml game = new GameXml(rom_name, description, genre, manufacturer, cloneof, system, "");
                        // Because the collection is shared across all tags, a game that appears in
                        // two list files is reported as a duplicate.
                        if(!games.Contains(game)) games.Add(game);
                        else duplicateGameFound(rom_name, system);
                      }
                    }
                  }
                }
                reader.Close();
              }
            }
          }
        }
      }
      return games;
    }
  }
}
