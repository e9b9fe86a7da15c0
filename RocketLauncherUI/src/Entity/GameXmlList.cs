/*
 * Caches the game list of one system and refreshes it from the current database plugin on request.
 * getGameList keeps one ObservableCollection and refills it in place, so bindings to the returned
 * collection see the Clear and Add notifications. Without a refresh the collection is returned as
 * is, empty until the first refresh fills it.
 */
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Ini;
using System.Collections.ObjectModel;

namespace RocketLauncher.UI.Entity {
    public class GameXmlList {
        public string system { get; set; }
        private ObservableCollection<GameXml> games { get; set; }
        public bool databaseexists { get; set; }

        public GameXmlList(string basefolder, string system) {
            this.system = system;
            // Database existence is checked once at construction.
            this.databaseexists = DatabasePluginManager.getCurrentDatabasePlugin().checkIfSystemDatabaseExists(system);
            this.games = new ObservableCollection<GameXml>();
        }

        public bool containsGame(string name) {
            foreach (GameXml gamexml in this.games) {
                // A name matches when string.CompareTo returns 0.
                if (gamexml.name.CompareTo(name) == 0) return true;
            }
            return false;
        }

        public ObservableCollection<GameXml> getGameList(bool refresh_if_needed) {
            if (refresh_if_needed) {
                bool needsRefreshed;
                ObservableCollection<GameXml> newList = DatabasePluginManager.getCurrentDatabasePlugin().loadGames(this.system, out needsRefreshed);
                // When the plugin reports no refresh is needed, the current contents are kept and
                // newList is dropped.
                if (needsRefreshed) {
                    this.games.Clear();
                    foreach (GameXml gameXml in newList) {
                        this.games.Add(gameXml);
                    }
                }
            }
            return this.games;
        }
    }
}
