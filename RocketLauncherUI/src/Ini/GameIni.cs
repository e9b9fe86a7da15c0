/*
 * Keeps one system's game list in step with that system's Games.ini and exposes it as an
 * observable list plus a name map. Setting systemname rebuilds the path and reloads the lists. A
 * missing file is created from the bundled Games resource, and the lists then start empty. AddGame
 * and DeleteGame change the lists and write the game's section straight away, and updateGameData
 * rewrites a game's keys. The GLOBAL system (in any case) has no game file: its lists are empty
 * and adding or deleting does nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using RocketLauncher.UI.Entity;
using System.Collections.Generic;
using System.IO;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public class GameIni : INotifyPropertyChanged
    {
        string _systemname = "";
        /// <summary>
        /// Created only when a non-empty, non-global system is loaded; switching to GLOBAL leaves
        /// it as it was.
        /// </summary>
        private IniFile ini;

        public GameIni(string basefolder)
        {
            this.basefolder = basefolder;
            games = new ObservableCollection<Game>();
            games_hashed = new Dictionary<string,Game>();
        }

        private string basefolder { get; set; }
        private string filename { get; set; }
        public string systemname
        {
            get { return _systemname; }
            set
            {
                // Null and unchanged names are ignored; listeners hear of the new name before
                // setFilename reloads the games.
                if (value != null && _systemname != value)
                {
                    _systemname = value;
                    NotifyPropertyChanged("systemname");
                    setFilename();
                }
            }
        }

        public ObservableCollection<Game> games { get; private set; }
        /// <summary>
        /// Keyed by the exact name, so lookups are case-sensitive even though AddGame rejects
        /// duplicates ignoring case.
        /// </summary>
        public Dictionary<string, Game> games_hashed { get; private set; }

        public void AddGame(Game game)
        {
            // For GLOBAL nothing happens and no error is raised.
            if (!isGlobalSystem())
            {
                if (checkIfGameExists(game))
                    throw new Exception("Game " + game.name + " is already on the list");

                games.Add(game);
                games_hashed.Add(game.name, game);

                updateGameData(game);
            }
        }

        public void DeleteGame(Game game)
        {
            if (!isGlobalSystem())
            {
                // The game's section is written with a null key before the game leaves both
                // collections.
                ini.IniWriteValue(game.name, null, "");
                games.Remove(game);
                games_hashed.Remove(game.name);
            }
        }

        private bool checkIfGameExists(Game game)
        {
            foreach (Game g in games)
            {
                if (g.name.ToUpper().CompareTo(game.name.ToUpper()) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Exact-case lookup: with "Sonic" stored, getGame("sonic") returns null, yet AddGame of
        /// "SONIC" throws.
        /// </summary>
        public Game getGame(string name)
        {
            if (games_hashed.ContainsKey(name))
            {
                return games_hashed[name];
            }
            else
            {
                return null;
            }
        }

        private bool isGlobalSystem()
        {
            return systemname.ToUpper().CompareTo("GLOBAL") == 0;
        }


        private void setFilename()
        {
            // GLOBAL gets an empty path, which readIniValues never opens.
            filename = (isGlobalSystem() ? "" : basefolder + "\\" + systemname + "\\Games.ini");

            readIniValues();
        }

        private void readIniValues()
        {
            if (systemname.Length > 0 && !isGlobalSystem())
            {
                //File exists?
                if (File.Exists(filename))
                {
                    //Read the file
                    ini = new IniFile(filename);
                    // IniParser lists the sections, while IniFile reads each value.
                    IniParser ip = new IniParser(filename);
                    
                    //Games
                    string[] game_list = ip.EnumSections();
                    games.Clear();
                    games_hashed.Clear();

                    // Every section becomes a game, with no Roms exception, and games keep file
                    // order without sorting.
                    foreach(string game in game_list)
                    {
                        string emu= ini.IniReadValue(game, "Emulator");
                        string sys= ini.IniReadValue(game, "System");

                        Game g = new Game(game, emu, sys);
                        games.Add(g);

                        games_hashed.Add(game, g);
                    }

                }
                else
                {
                    //Create the directory
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));

                    //File doesnt exist? Copies the default file 
                    if (!isGlobalSystem())
                    {
                        //Copy the default games file
                        string configcontents = Properties.Resources.Games;
                        FileUtils.WriteStringToFile(configcontents, filename);
                    }
                    // The lists are cleared rather than read, so the default contents just written
                    // do not appear in them on this load.
                    ini = new IniFile(filename);
                    games.Clear();
                    games_hashed.Clear();
                }

            }
            else
            {
                // An empty or GLOBAL system empties the lists without touching any file.
                games.Clear();
                games_hashed.Clear();
            }
        }


        public void updateGameData(Game game)
        {
            if (game.name != null)
            {
                // A null emulator or system is written as an empty string; a null name skips both
                // writes.
                ini.IniWriteValue(game.name, "Emulator", (game.emulator == null) ? "" : game.emulator);
                ini.IniWriteValue(game.name, "System", (game.system == null) ? "" : game.system);
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
