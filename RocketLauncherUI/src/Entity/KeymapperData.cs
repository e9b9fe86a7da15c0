/*
 * Holds one keymapper profile entry as a bindable object. Each settable property keeps its value
 * in a private field and raises PropertyChanged only when the value really changes. The read-only
 * properties playerNumberDesc, isCustomProfile and profileImageSource are worked out on every read
 * from the stored fields, so a setter whose field feeds them must also announce them by name.
 * keymappertype and profiletype are compared against the text ToDescription returns for an enum
 * member, so they are expected to hold that text rather than enum numbers.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System;
using RocketLauncher.UI.ExtensionMethods;

// Help
// http://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.propertychanged(v=vs.71).aspx
// http://www.codeproject.com/Articles/310324/A-ViewModel-Applied-Data-Validation-in-WPF
// http://blogs.msdn.com/b/bencon/archive/2006/01/05/509991.aspx
// http://social.msdn.microsoft.com/Forums/vstudio/en-US/344f9df4-87ad-4595-939c-4f784ef28700/wpf-datatemplate-bind-to-a-value-in-a-generic-dictionary-using-only-the-key

namespace RocketLauncher.UI.Entity
{
    public class KeymapperData : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Wherever this class compares keymappertype, it matches members by their Description
        /// text, not by their numeric values.
        /// </summary>
        public enum KeymapperTypes
        {
            [Description("AHK")]
            AHK_TYPE = 1,
            [Description("Xpadder")]
            XPADDER_TYPE = 2,
            [Description("JoyToKey")]
            JOYTOKEY_TYPE = 3,
            [Description("VJoy")]
            VJOY_TYPE = 4,
            [Description("WinIPAC")]
            WINIPAC_TYPE = 10,
            [Description("Ultramap")]
            ULTRAMAP_TYPE = 100
        }

        /// <summary>
        /// The BLANK_PROFILE description is the one case playerNumberDesc checks for. profiletype
        /// also names the image chosen by profileImageSource, so a profiletype of "Game" gives
        /// ...\profiles\Game.png.
        /// </summary>
        public enum ProfileTypes
        {
            [Description("Game")]
            GAME_PROFILE = 1,
            [Description("Emulator")]
            EMULATOR_PROFILE = 2,
            [Description("System")]
            SYSTEM_PROFILE = 3,
            [Description("Default")]
            DEFAULT_PROFILE = 4,
            [Description("Blank")]
            BLANK_PROFILE = 5,
            [Description("Frontend")]
            FRONTEND_PROFILE = 6,
            [Description("RocketLauncher")]
            ROCKETLAUNCHER_PROFILE = 7
        }

        #region Public Properties

        public string filename
        {
            get
            {
                return _filename;
            }

            set
            {
                // Skipping equal values means no PropertyChanged is raised, and nothing rebinds,
                // when a view writes back the same text; every setter in this class follows this
                // pattern.
                if (_filename != value)
                {
                    _filename = value;
                    this.NotifyPropertyChanged("filename");
                }
            }
        }
        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.NotifyPropertyChanged("name");
                }
            }
        }

        public string specificName
        {
            get
            {
                return _specificName;
            }

            set
            {
                if (_specificName != value)
                {
                    _specificName = value;
                    this.NotifyPropertyChanged("specificName");
                }
            }
        }

        public string systemName
        {
            get
            {
                return _systemName;
            }

            set
            {
                if (_systemName != value)
                {
                    _systemName = value;
                    this.NotifyPropertyChanged("systemName");
                }
            }
        }

        /// <summary>
        /// Holds description text, not an enum value; isCustomProfile compares it, ignoring case,
        /// with the XPADDER_TYPE description.
        /// </summary>
        public string keymappertype
        {
            get
            {
                return _keymappertype;
            }

            set
            {
                if (_keymappertype != value)
                {
                    _keymappertype = value;
                    this.NotifyPropertyChanged("keymappertype");
                }
            }
        }

        public string profiletype
        {
            get
            {
                return _profiletype;
            }

            set
            {
                if (_profiletype != value)
                {
                    _profiletype = value;
                    this.NotifyPropertyChanged("profiletype");
                }
            }
        }

        public int playerNumber
        {
            get
            {
                return _playerNumber;
            }

            set
            {
                if (_playerNumber != value)
                {
                    _playerNumber = value;
                    this.NotifyPropertyChanged("playerNumber");
                    // playerNumberDesc has no setter and is derived from playerNumber, so its
                    // change has to be announced here or bound labels keep showing the old text.
                    this.NotifyPropertyChanged("playerNumberDesc");
                }
            }
        }

        public string playerNumberDesc
        {
            get
            {
                // Player 0 shows as "CUS" unless profiletype equals the blank profile's
                // description, ignoring case. For example, 0 with "Game" gives "CUS", 0 with
                // "blank" gives "0", and 2 gives "2". Because of the short-circuit, profiletype is
                // only read when playerNumber is 0, and it must not be null then.
                if (playerNumber == 0 && !profiletype.Equals(KeymapperData.ProfileTypes.BLANK_PROFILE.ToDescription(), StringComparison.OrdinalIgnoreCase))
                    return "CUS";
                else
                    return playerNumber + "";
            }
        }

        public bool isJoystickSpecific
        {
            get
            {
                return _isJoystickSpecific;
            }

            set
            {
                if (_isJoystickSpecific != value)
                {
                    _isJoystickSpecific = value;
                    this.NotifyPropertyChanged("isJoystickSpecific");
                }
            }
        }

        public bool isCustomProfile
        {
            get
            {
                // Xpadder files do not always use Custom# to indicate a custom file
                if (keymappertype.Equals(KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription(), StringComparison.InvariantCultureIgnoreCase))
                {
                    // For this type the stored flag is not consulted: the profile counts as custom
                    // exactly when playerNumberDesc is "CUS", that is player 0 on a non-blank
                    // profile. The setter still stores the flag. keymappertype must not be null
                    // when this is read.
                    return (playerNumberDesc.CompareTo("CUS") == 0);
                }
                else
                {
                    return _isCustomProfile;
                }
            }

            set
            {
                if (_isCustomProfile != value)
                {
                    _isCustomProfile = value;
                    this.NotifyPropertyChanged("isCustomProfile");
                }
            }
        }

        public string profileImageSource
        {
            get
            {
                // Joystick-specific profiles always get the shared joystick image whatever their
                // profiletype. Otherwise the profiletype text becomes the file name, so it must
                // match an image in the relative profiles folder.
                if (isJoystickSpecific)
                    return "..\\forms\\resources\\png\\profiles\\Joystick.png";
                else
                    return "..\\forms\\resources\\png\\profiles\\" + profiletype + ".png";
            }
            private set
            { }
        }

        /// <summary>
        /// Created empty in the constructor. The private setter means code outside this class can
        /// only add to or remove from this one instance, so bound lists see those changes.
        /// </summary>
        public ObservableCollection<KeymapperData> specific_profiles
        {
            get;
            private set;
        }

        #endregion


        #region Private Variables

        private string _filename;
        private string _name;
        private string _specificName;
        private string _systemName;
        private string _keymappertype;
        private string _profiletype;
        private int _playerNumber;
        private bool _isJoystickSpecific;
        private bool _isCustomProfile;

        #endregion


        #region Constructor

        public KeymapperData()
        {
            specific_profiles = new ObservableCollection<KeymapperData>();
        }

        #endregion


        /// <summary>
        /// MemberwiseClone copies fields only, so the copy shares the same specific_profiles
        /// collection and also the PropertyChanged subscribers. Adding a child profile to one
        /// object shows up in the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }


        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
