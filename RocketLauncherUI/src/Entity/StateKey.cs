namespace RocketLauncher.UI.Entity {

    /* Entity class describing a save/load state key */
    public class StateKey {

        public string save_state_key { get; set; } //RocketLauncher "save state key" parameter e.g. F5
        public string load_state_key { get; set; } //RocketLauncher "load state key" parameter e.g. F6

        /// <summary>
        /// Both keys are stored as given, with no check that they are non-empty or differ.
        /// </summary>
        public StateKey(string save_state_key, string load_state_key) {
            this.save_state_key = save_state_key;
            this.load_state_key = load_state_key;
        }
    }
}
