/*
 * Each test builds a frontend folder under Dir with Write, which returns the full path of the file
 * it writes, and checks a database plugin against it. The plugin is made current through
 * DatabasePluginManager, except in one test that constructs RocketLauncherUIPlugin directly. The
 * tests cover loading systems and games, creating, renaming and deleting systems (with their
 * launcher files), and generating and uploading system databases. Results are read back through
 * GameXmlList, or as the raw main database XML when order and duplicate entries matter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RocketLauncher.Tests.Utils;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using Xunit;

namespace RocketLauncher.Tests.Frontends
{
    /// <summary>
    /// A frontend folder made by each test, used through DatabasePluginManager as the program does.
    /// </summary>
    public class FrontendDatabaseTests : TempDir
    {
        /// <summary>
        /// Path relative to Dir. MainDbSystems reads this file as plain XML rather than through the
        /// plugin.
        /// </summary>
        private const string MainDb = "Databases/RocketLauncherUI.xml";

        /// <summary>
        /// Builds a game database with one game element per name. The description is the
        /// upper-cased name plus " game", so "pacman" gives "PACMAN game", and every genre is Maze.
        /// </summary>
        private static string Games(params string[] names)
        {
            return "<?xml version=\"1.0\"?>\n<menu>\n" + string.Concat(names.Select(n =>
                "<game name=\"" + n + "\">\n\t<description>" + n.ToUpper() + " game</description>\n\t<genre>Maze</genre>\n</game>\n")) + "</menu>\n";
        }

        /// <summary>
        /// The main database lists MAME twice. Sega Genesis has an entry but no game file. Returns
        /// the path of an empty executable to use as the frontend path.
        /// </summary>
        private string RocketLauncherUIFrontend()
        {
            Write(MainDb, "<?xml version=\"1.0\"?>\n<systems>\n<system name=\"Sega Genesis\"/>\n<system name=\"MAME\"/>\n"
                + "<system name=\"Atari 2600\"/>\n<system name=\"MAME\"/>\n</systems>\n");
            // Both game files hold four game elements, one of them repeated, so GameNames should
            // show three.
            Write("Databases/MAME/MAME.xml", Games("pacman", "dkong2", "galaga", "dkong2"));
            Write("Databases/Atari 2600/Atari 2600.xml", Games("pitfal", "advent", "combat", "advent"));
            return Write("RocketLauncherUI.exe", "");
        }

        /// <summary>
        /// What FrontendIni does for the active frontend: the plugin by name, or for "Auto" by the
        /// frontend executable, gets the frontend path and becomes the current one.
        /// </summary>
        private static DatabasePlugin Activate(string rluiPlugin, string frontendPath)
        {
            // "Auto" looks the plugin up by the executable's file name alone, not its folder.
            // Otherwise the lookup is by plugin name. Either lookup gives null for an unknown
            // value (see the end of AutoPicksThe3DArcadePluginByItsExecutable), so callers pass
            // only known ones.
            DatabasePlugin plugin = rluiPlugin == "Auto" ? DatabasePluginManager.getPlugin(Path.GetFileName(frontendPath)) : DatabasePluginManager.getPluginByName(rluiPlugin);
            plugin.setFrontendFilePath(frontendPath);
            DatabasePluginManager.setCurrentDatabasePlugin(plugin);
            // Returns what the manager reports as current, so the setter and getter are exercised
            // together.
            return DatabasePluginManager.getCurrentDatabasePlugin();
        }

        private static List<string> GameNames(string system)
        {
            return new GameXmlList("", system).getGameList(true).Select(g => g.name).ToList();
        }

        private List<string> MainDbSystems()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Dir, MainDb));
            // Keeps every system element in file order, duplicates included.
            return doc.SelectNodes("/systems/system").Cast<XmlElement>().Select(e => e.GetAttribute("name")).ToList();
        }

        [Fact]
        public void ActiveFrontendLoadsItsSystemsAndGames()
        {
            DatabasePlugin plugin = Activate("RocketLauncherUI", RocketLauncherUIFrontend());

            // Three names, not four: the second MAME entry is dropped and file order is kept.
            Assert.Equal(new[] { "Sega Genesis", "MAME", "Atari 2600" }, plugin.loadSystems());
            // Sorted by name, a repeated game is listed once.
            Assert.Equal(new[] { "dkong2", "galaga", "pacman" }, GameNames("MAME"));
            // Index 2 is pacman in the sorted list dkong2, galaga, pacman.
            GameXml pacman = new GameXmlList("", "MAME").getGameList(true)[2];
            // The game XML has no system element, so "MAME" comes from the list's system.
            Assert.Equal(new[] { "PACMAN game", "Maze", "MAME" }, new[] { pacman.description, pacman.genre, pacman.system });
            // The Atari database has the same length as MAME's, its own games still load.
            Assert.Equal(new[] { "advent", "combat", "pitfal" }, GameNames("Atari 2600"));
            // A system without a database file has no games.
            GameXmlList genesis = new GameXmlList("", "Sega Genesis");
            // There is no Databases/Sega Genesis/Sega Genesis.xml, so databaseexists is false.
            Assert.False(genesis.databaseexists);
            Assert.Empty(genesis.getGameList(true));
        }

        [Fact]
        public void AutoPicksThe3DArcadePluginByItsExecutable()
        {
            // The third pipe field names the system. The blank line and "bad line" are expected to
            // be skipped, leaving NES and MAME.
            Write("cfg/feemulators.cfg", "0|Nintendo|NES|x\n\n1|Arcade|MAME|x\nbad line\n");
            // Fields are zero-based. Field 1 is the description, field 2 the file name, whose
            // extension is dropped to give the game name, and field 5 the clone. The NES row is
            // left out and the "mame" row is kept, so the last field is matched without regard to
            // case.
            Write("cfg/lists/MAME.atf", "0|Pac-Man|pacman.zip|1980|Namco|puckman|6|Maze|8|9|MAME\n"
                + "0|Mario|smb.nes|1985|4|5|6|Nintendo|8|9|NES\n0|Galaga|galaga.zip|1981|4|5|6|Namco|8|9|mame\n");
            // Only "fe3darcade.exe" reaches getPlugin; the folder part is ignored.
            DatabasePlugin plugin = Activate("Auto", Write("fe3darcade.exe", ""));

            Assert.Equal("3D Arcade", plugin.getPluginName());
            // This plugin allows no system changes and no database upload.
            Assert.False(plugin.canCreateSystem() || plugin.canRenameSystem() || plugin.canDeleteSystem() || plugin.canUploadSystemDatabase());
            Assert.Equal(new[] { "NES", "MAME" }, plugin.loadSystems());
            // Refresh Systems loads them again.
            Assert.Equal(new[] { "NES", "MAME" }, plugin.loadSystems());
            bool loaded;
            List<GameXml> games = plugin.loadGames("MAME", out loaded).ToList();
            Assert.Equal(new[] { "pacman", "galaga" }, games.Select(g => g.name));
            // Without field settings: manufacturer field 4, genre field 7.
            Assert.Equal(new[] { "Pac-Man", "Namco", "Maze", "puckman" }, new[] { games[0].description, games[0].manufacturer, games[0].genre, games[0].cloneof });
            // The global system, or one the frontend doesn't list, has no games.
            Assert.Empty(plugin.loadGames("Global", out loaded));
            // An unknown plugin name or executable finds no plugin, so the frontend can't be made active.
            Assert.Null(DatabasePluginManager.getPluginByName("NoSuchPlugin"));
            Assert.Null(DatabasePluginManager.getPlugin("NoSuchFrontend.exe"));
        }

        [Fact]
        public void CreateRenameAndDeleteChangeTheMainDatabase()
        {
            // Here the third argument of createSystem places the new entry: "MAME" inserts it
            // before the first MAME entry (index 1), and null appends it.
            DatabasePlugin plugin = Activate("RocketLauncherUI", RocketLauncherUIFrontend());

            plugin.createSystem("rltest New", "rltest New", "MAME", true);
            plugin.createSystem("rltest Last", "rltest Last", null, true);
            Assert.Equal(new[] { "Sega Genesis", "rltest New", "MAME", "Atari 2600", "MAME", "rltest Last" }, MainDbSystems());

            // Gives the new system a database, so the rename can be seen to carry it along.
            Write("Databases/rltest New/rltest New.xml", Games("joust"));
            // The entry keeps its position, the old Databases folder is gone and the games are
            // readable under the new name.
            plugin.renameSystem("rltest New", "rltest Renamed", "rltest Renamed");
            Assert.Equal("rltest Renamed", MainDbSystems()[1]);
            Assert.False(Directory.Exists(Path.Combine(Dir, "Databases/rltest New")));
            Assert.Equal(new[] { "joust" }, GameNames("rltest Renamed"));

            // Without full content only the entry goes; with it the system's databases go too.
            plugin.deleteSystem("rltest Renamed", false);
            // Removes only the first MAME entry, together with Databases/MAME. The earlier call
            // with false leaves rltest Renamed.xml on disk.
            plugin.deleteSystem("MAME", true);
            // Six entries minus rltest Renamed and the first MAME leave these four.
            Assert.Equal(new[] { "Sega Genesis", "Atari 2600", "MAME", "rltest Last" }, MainDbSystems());
            Assert.True(File.Exists(Path.Combine(Dir, "Databases/rltest Renamed/rltest Renamed.xml")));
            Assert.False(Directory.Exists(Path.Combine(Dir, "Databases/MAME")));
        }

        [Fact]
        public void RenameDeleteAndCreateCarryTheLauncherFiles()
        {
            // The plugin as DatabasePluginManager makes it, on a RocketLauncher folder of the test.
            DatabasePlugin plugin = new RocketLauncherUIPlugin(Path.Combine(Dir, "RL"));
            plugin.setFrontendFilePath(RocketLauncherUIFrontend());
            // {0} is filled with the system name; the JoyToKey profile path uses it twice.
            string[] files = { "Settings/{0}/Emulators.ini", "Media/Artwork/{0}/a.png", "Data/Statistics/{0}.ini", "Profiles/JoyToKey/{0}/{0}.cfg", "Profiles/AHK/{0}.ahk" };
            foreach (string f in files) Write("RL/" + string.Format(f, "MAME"), "");
            // Fonts are kept under the system name and are expected to be untouched by both rename
            // and delete.
            Write("RL/Media/Fonts/MAME/f.ttf", "");

            plugin.renameSystem("MAME", "Arcade", "Arcade");
            Assert.All(files, f => Assert.True(File.Exists(Path.Combine(Dir, "RL", string.Format(f, "Arcade"))), f));
            Assert.True(File.Exists(Path.Combine(Dir, "RL/Media/Fonts/MAME/f.ttf")));
            plugin.deleteSystem("Arcade", true);
            Assert.All(files, f => Assert.False(File.Exists(Path.Combine(Dir, "RL", string.Format(f, "Arcade"))), f));
            Assert.True(File.Exists(Path.Combine(Dir, "RL/Media/Fonts/MAME/f.ttf")));

            // A new system of an old name starts without the old settings when asked to.
            Write("RL/Settings/Old/Emulators.ini", "");
            plugin.createSystem("Old", "Old", null, false);
            Assert.True(Directory.Exists(Path.Combine(Dir, "RL/Settings/Old")));
            plugin.createSystem("Old", "Old", null, true);
            Assert.False(Directory.Exists(Path.Combine(Dir, "RL/Settings/Old")));
        }

        [Fact]
        public void GeneratedAndUploadedDatabasesHoldTheirGames()
        {
            DatabasePlugin plugin = Activate("RocketLauncherUI", RocketLauncherUIFrontend());
            // "Tom & Jerry" contains an ampersand, which the written XML has to escape for
            // GameNames to read the name back.
            List<GameXml> generated = new[] { "asteroid", "Tom & Jerry", "berzerk" }.Select(n => new GameXml(n, n, "", "", "", "MAME", "")).ToList();
            generated.Sort();
            GameXml.updateIndexAndImageTags(generated);

            // With overwrite, MAME's four-entry database is replaced by the three generated games.
            plugin.createSystemDatabase("MAME", generated, true);
            Assert.Equal(new[] { "asteroid", "berzerk", "Tom & Jerry" }, GameNames("MAME"));
            // Without overwrite an existing database is kept.
            plugin.createSystemDatabase("MAME", generated.Take(1).ToList(), false);
            Assert.Equal(3, GameNames("MAME").Count);

            // Sega Genesis had no database; the uploaded file becomes its database.
            plugin.uploadSystemDatabase("Sega Genesis", Write("upload.xml", Games("sonic", "ecco")));
            Assert.Equal(new[] { "ecco", "sonic" }, GameNames("Sega Genesis"));
        }

        [Fact]
        public void MissingMainDatabaseIsMadeByTheFirstSystem()
        {
            // Only the executable exists; no Databases folder is written.
            DatabasePlugin plugin = Activate("RocketLauncherUI", Write("RocketLauncherUI.exe", ""));

            Assert.False(plugin.checkIfMainDatabaseExists());
            // With the main database missing, loading systems fails with an IOException or a
            // subclass, and the first createSystem then creates the file.
            Assert.ThrowsAny<IOException>(() => plugin.loadSystems());
            plugin.createSystem("rltest First", "rltest First", null, true);
            Assert.Equal(new[] { "rltest First" }, plugin.loadSystems());
        }
    }
}
