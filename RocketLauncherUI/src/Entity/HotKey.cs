/*
 * Holds one hotkey as the key string passed to the constructor.
 */
namespace RocketLauncher.UI.Entity {
    public class HotKey {
        public string key { get; set; }

        public HotKey(string key) {
            this.key = key;
        }
    }
}
