/*
 * Holds the per-game launch options of one game as strings and writes each change straight back to
 * the game options INI through GameOptionsIni. Every option setter follows one path: turn null
 * into empty, skip unchanged values, store the field, call updateIni, then raise change events for
 * the option and for imageSource. imageSource and updateIni both rely on hasEmptyOptions, so an
 * all-blank set picks the transparent icon and triggers an extra INI call. The constructor fills
 * the fields directly, so loading values neither writes the INI nor raises events. The is-style
 * methods turn the raw strings into flags.
 */
using RocketLauncher.UI.Ini;
using System;
using System.ComponentModel;
using System.Linq;

namespace RocketLauncher.UI.Entity {
    /// <summary>
    /// Raises PropertyChanged for option names and for imageSource; allowsSettings and the public
    /// fields raise none.
    /// </summary>
    public class GameOptions : INotifyPropertyChanged {

        /// <summary>
        /// Backing fields start empty, but the constructor may replace them with null, which is why
        /// the readers below test for null before use.
        /// </summary>
        private string _sevenzdeletetemp = "";
        private string _launchlock = "";
        private string _screenrotationangle = "";
        private string _hidecursor = "";
        private string _pauseenabled = "";
        private string _bezelenabled = "";
        private string _fadeinenabled = "";
        private string _fadeoutenabled = "";
        private string _servostickenabled = "";
        private string _fadeclickthrough = "";
        private string _restoreresolutiononexit = "";
        private string _setresolution = "";

        /// <summary>
        /// is7zCleanupDisabled reads this value.
        /// </summary>
        public string sevenzdeletetemp {
            get { return _sevenzdeletetemp;  }
            set {
                // Null is turned into an empty string, so once a value is set through here the
                // field is never null.
                if (value == null) value = "";
                // An equal value stops here, so assigning the same text again causes no INI write
                // and no events.
                if(value != null && _sevenzdeletetemp != value) {
                    // The field is stored before updateIni because updateIni calls
                    // hasEmptyOptions, which must see the new value; in the other order, clearing
                    // the last non-blank option would not be detected.
                    _sevenzdeletetemp = value;
                    updateIni("7z_Delete_Temp", sevenzdeletetemp);
                    NotifyPropertyChanged("sevenzdeletetemp");
                    // imageSource is derived from all options, so every option change announces it
                    // too; a view bound to the icon would otherwise keep showing the old picture.
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern as sevenzdeletetemp; isLocked reads this value.
        /// </summary>
        public string launchlock {
            get { return _launchlock; }
            set {
                if (value == null) value = "";
                if (value != null && _launchlock != value) {
                    _launchlock = value;
                    updateIni("Lock_Launch", launchlock);
                    NotifyPropertyChanged("launchlock");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isScreenRotated reads this value.
        /// </summary>
        public string screenrotationangle {
            get { return _screenrotationangle; }
            set {
                if (value == null) value = "";
                if (value != null && _screenrotationangle != value) {
                    _screenrotationangle = value;
                    updateIni("Screen_Rotation_Angle", screenrotationangle);
                    NotifyPropertyChanged("screenrotationangle");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isHideCursorSet reads this value.
        /// </summary>
        public string hidecursor {
            get { return _hidecursor; }
            set {
                if (value == null) value = "";
                if (value != null && _hidecursor != value) {
                    _hidecursor = value;
                    updateIni("Hide_Cursor", hidecursor);
                    NotifyPropertyChanged("hidecursor");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isPauseEnabled reads this value.
        /// </summary>
        public string pauseenabled {
            get { return _pauseenabled; }
            set {
                if (value == null) value = "";
                if (value != null && _pauseenabled != value) {
                    _pauseenabled = value;
                    updateIni("Pause_Enabled", pauseenabled);
                    NotifyPropertyChanged("pauseenabled");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isBezelEnabled reads this value.
        /// </summary>
        public string bezelenabled {
            get { return _bezelenabled; }
            set {
                if (value == null) value = "";
                if (value != null && _bezelenabled != value) {
                    _bezelenabled = value;
                    updateIni("Bezel_Enabled", bezelenabled);
                    NotifyPropertyChanged("bezelenabled");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isFadeInEnabled reads this value.
        /// </summary>
        public string fadeinenabled {
            get { return _fadeinenabled; }
            set {
                if (value == null) value = "";
                if (value != null && _fadeinenabled != value) {
                    _fadeinenabled = value;
                    updateIni("Fade_In", fadeinenabled);
                    NotifyPropertyChanged("fadeinenabled");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isFadeOutEnabled reads this value.
        /// </summary>
        public string fadeoutenabled {
            get { return _fadeoutenabled; }
            set {
                if (value == null) value = "";
                if (value != null && _fadeoutenabled != value) {
                    _fadeoutenabled = value;
                    updateIni("Fade_Out", fadeoutenabled);
                    NotifyPropertyChanged("fadeoutenabled");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; hasServostickSettings reads this value.
        /// </summary>
        public string servostickenabled {
            get { return _servostickenabled; }
            set {
                if (value == null) value = "";
                if (value != null && _servostickenabled != value) {
                    _servostickenabled = value;
                    updateIni("ServoStik_Enabled", servostickenabled);
                    NotifyPropertyChanged("servostickenabled");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isFadeClickThroughEnabled reads this value.
        /// </summary>
        public string fadeclickthrough {
            get { return _fadeclickthrough; }
            set {
                if (value == null) value = "";
                if (value != null && _fadeclickthrough != value) {
                    _fadeclickthrough = value;
                    updateIni("Fade_Click_Through", fadeclickthrough);
                    NotifyPropertyChanged("fadeclickthrough");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isRestoreresolutiononexit reads this value.
        /// </summary>
        public string restoreresolutiononexit {
            get { return _restoreresolutiononexit; }
            set {
                if (value == null) value = "";
                if (value != null && _restoreresolutiononexit != value) {
                    _restoreresolutiononexit = value;
                    updateIni("Restore_Resolution_On_Exit", restoreresolutiononexit);
                    NotifyPropertyChanged("restoreresolutiononexit");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Same setter pattern; isSetResolution reads this value.
        /// </summary>
        public string setresolution {
            get { return _setresolution; }
            set {
                if (value == null) value = "";
                if (value != null && _setresolution != value) {
                    _setresolution = value;
                    updateIni("Set_Resolution", setresolution);
                    NotifyPropertyChanged("setresolution");
                    NotifyPropertyChanged("imageSource");
                }
            }
        }

        /// <summary>
        /// Starts true and is cleared by the constructor for bracketed game names; the setter
        /// stores the value without raising PropertyChanged and without touching the INI.
        /// </summary>
        private bool _allowsSettings = true;
        public bool allowsSettings {
            get { return _allowsSettings; }
            set {
                if (_allowsSettings != value) {
                    _allowsSettings = value;
                }
            }
        }

        /// <summary>
        /// Target of every write from updateIni, so it must be set before any option setter runs.
        /// </summary>
        public GameOptionsIni gameoptionsIni;
        public string gamename;

        /// <summary>
        /// Takes the INI handle, the game name and the twelve option strings in parameter order;
        /// llock goes to launchlock and sevzdeltemp to sevenzdeletetemp.
        /// </summary>
        public GameOptions(GameOptionsIni gameoptionsIni, string gamename, string sevzdeltemp, string llock,string screenrotationangle, string hidecursor, string pauseenabled,
            string bezelenabled, string fadeinenabled, string fadeoutenabled, string servostickenabled, string fadeclickthrough, string restoreresolutiononexit, string setresolution) {

            this.gameoptionsIni = gameoptionsIni;
            this.gamename = gamename;
            // Fields are assigned directly rather than through the setters, so nothing is written
            // to the INI and no events fire while the object is built; null arguments stay null
            // here.
            this._sevenzdeletetemp = sevzdeltemp;
            this._screenrotationangle = screenrotationangle;
            this._launchlock = llock;
            this._hidecursor = hidecursor;
            this._pauseenabled = pauseenabled;
            this._bezelenabled = bezelenabled;
            this._fadeinenabled = fadeinenabled;
            this._fadeoutenabled = fadeoutenabled;
            this._servostickenabled = servostickenabled;
            this._fadeclickthrough = fadeclickthrough;
            this._restoreresolutiononexit = restoreresolutiononexit;
            this._setresolution = setresolution;
            
            // gamename must not be null here. A name holding a square bracket, such as "Game
            // [Beta]", turns allowsSettings off.
            if(gamename.Contains("[") || gamename.Contains("]")) {
                this._allowsSettings = false;
            }
        }

        /// <summary>
        /// Every option setter funnels through here with its INI key and new value.
        /// </summary>
        private void updateIni(string key, string value) {
            gameoptionsIni.updateGameOption(gamename, key, value);
            // When every option is now blank, a second call follows with a null key and value for
            // the same game, after the key itself was written with its blank value.
            if (hasEmptyOptions()) gameoptionsIni.updateGameOption(gamename, null, null);
        }

        /// <summary>
        /// Recomputed on each read: with only launchlock set to "true", hasEmptyOptions is false
        /// and the GameOptions icon path is returned; with all twelve options blank the transparent
        /// one is. The relative paths are returned as text and not checked for existence.
        /// </summary>
        public string imageSource { get {
                return hasEmptyOptions()?"..\\forms\\resources\\png\\Transparent_24x24.png": "..\\forms\\resources\\png\\GameOptions.png";
                }
            // The empty private setter makes assignments do nothing.
            private set { } }

        /// <summary>
        /// Blank means null, empty or whitespace only, so an option of "  " counts as empty; the
        /// result is true only when all twelve options are blank.
        /// </summary>
        public bool hasEmptyOptions() {
            return ((this.launchlock == null || this.launchlock.Trim().Length == 0) && 
                (this.sevenzdeletetemp == null || this.sevenzdeletetemp.Trim().Length == 0) &&
                (this.screenrotationangle == null || this.screenrotationangle.Trim().Length == 0) &&
                (this.hidecursor == null || this.hidecursor.Trim().Length == 0) &&
                (this.pauseenabled == null || this.pauseenabled.Trim().Length == 0) &&
                (this.bezelenabled == null || this.bezelenabled.Trim().Length == 0) &&
                (this.fadeinenabled == null || this.fadeinenabled.Trim().Length == 0) &&
                (this.fadeoutenabled == null || this.fadeoutenabled.Trim().Length == 0) &&
                (this.servostickenabled == null || this.servostickenabled.Trim().Length == 0) &&
                (this.fadeclickthrough == null || this.fadeclickthrough.Trim().Length == 0) &&
                (this.restoreresolutiononexit == null || this.restoreresolutiononexit.Trim().Length == 0) &&
                (this.setresolution == null || this.setresolution.Trim().Length == 0));
        }

        /// <summary>
        /// Any non-empty value other than "false" in any letter case counts as locked: "true" or
        /// "1" give true, while "FALSE" and "" give false.
        /// </summary>
        public bool isLocked() {
            return (this.launchlock != null && this.launchlock.Length>0 && !this.launchlock.Equals("false", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Only the word "false" in any case gives true; an empty or any other value gives false.
        /// </summary>
        public bool is7zCleanupDisabled() {
            return (this.sevenzdeletetemp != null && this.sevenzdeletetemp.Equals("false", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Everything other than "0" or empty counts as rotated, so "90" or "180" give true; the
        /// value is not trimmed, so " 0" with a space also gives true.
        /// </summary>
        public bool isScreenRotated() {
            return (this.screenrotationangle != null && !this.screenrotationangle.Equals("0", StringComparison.InvariantCultureIgnoreCase) &&
                                                        !this.screenrotationangle.Equals("", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Anything other than "false" in any case or empty counts as set, so "true" and "1" both
        /// give true.
        /// </summary>
        public bool isHideCursorSet() {
            return (this.hidecursor != null && !this.hidecursor.Equals("false", StringComparison.InvariantCultureIgnoreCase) &&
                                                        !this.hidecursor.Equals("", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Only "true" in any case counts; "1", "yes" or empty give false. The same rule holds for
        /// the bezel, fade in, fade out, fade click-through and restore resolution checks below.
        /// </summary>
        public bool isPauseEnabled() {
            return (this.pauseenabled != null && this.pauseenabled.Equals("true", StringComparison.InvariantCultureIgnoreCase));
        }

        public bool isBezelEnabled() {
            return (this.bezelenabled != null && this.bezelenabled.Equals("true", StringComparison.InvariantCultureIgnoreCase));
        }

        public bool isFadeInEnabled() {
            return (this.fadeinenabled != null && this.fadeinenabled.Equals("true", StringComparison.InvariantCultureIgnoreCase));
        }

        public bool isFadeOutEnabled() {
            return (this.fadeoutenabled != null && this.fadeoutenabled.Equals("true", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Any non-empty value counts, including "false", so this tells whether a servostick
        /// setting exists rather than whether it is on.
        /// </summary>
        public bool hasServostickSettings() {
            return (this.servostickenabled != null && !this.servostickenabled.Equals("", StringComparison.InvariantCultureIgnoreCase));
        }

        public bool isFadeClickThroughEnabled() {
            return (this.fadeclickthrough != null && this.fadeclickthrough.Equals("true", StringComparison.InvariantCultureIgnoreCase));
        }

        public bool isRestoreresolutiononexit() {
            return (this.restoreresolutiononexit != null && this.restoreresolutiononexit.Equals("true", StringComparison.InvariantCultureIgnoreCase));
        }
        /// <summary>
        /// Unlike the true/false checks, any text that is non-blank after trimming gives true.
        /// </summary>
        public bool isSetResolution() {
            return (this.setresolution != null && this.setresolution.Trim().Length>0);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    
        /// <summary>
        /// With no subscribers the event is null and the call does nothing.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
