/*
 * Exposes the pause screen's appearance and media settings as string properties on PauseIni, with
 * each property tied to one key in a named INI section. Every setter follows the same path. It
 * drops null or unchanged values, stores the new value in its backing field, and passes the
 * section, key and the property's current value to inif.IniWriteValue. It then raises
 * NotifyPropertyChanged with the property's name. Getters only return the backing field, so reads
 * never touch the file. The properties come in six groups: the main menu, then the sound control,
 * full screen, save and load state, change disc and videos submenus.
 */
using RocketLauncher.UI.Ini;
using System.Windows;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace RocketLauncher.UI.Ini
{
    public partial class PauseIni : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Maps to Game_Info_Items in the main menu section. The string is written exactly as
        /// given, with no parsing or trimming, so leading or trailing spaces reach the key
        /// unchanged.
        /// </summary>
        public string gameinfoitems
        {
            // Returns the cached field only. This getter never rereads the INI file, so it
            // reflects the last value set through this object, not any later edit to the file.
            get { return _gameinfoitems; }

            set
            {
                // The null test makes null a no-op: the field keeps its old value and nothing is
                // written or announced. An empty string is not null and passes, so clearing a
                // setting writes an empty value. String inequality is ordinal and case-sensitive,
                // so changing "Arial" to "arial" counts as a change and is written.
                if (value != null && _gameinfoitems != value)
                {
                    // The field has to be assigned before the write, because the write reads the
                    // value back through the property's getter. With the two lines swapped, the
                    // previous value would be written instead of the new one.
                    _gameinfoitems = value;
                    // Arguments are section name, key and value, in that order. Each setter
                    // repeats its section as a literal, so a typo in the section would place the
                    // key under a different section.
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Items", gameinfoitems);
                    // Raised only after the write, so a listener sees the new value in the
                    // property once the INI writer has received it. If the write throws, the field
                    // already holds the new value and this notification is skipped.
                    NotifyPropertyChanged("gameinfoitems");
                }
            }
        }
        /// <summary>
        /// Font names are plain strings. Nothing here checks that a font exists; any non-null text
        /// different from the current value is stored and written.
        /// </summary>
        public string clockfont
        {
            get { return _clockfont; }

            set
            {
                if (value != null && _clockfont != value)
                {
                    _clockfont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Clock_Font", clockfont);
                    // The literal passed here must equal the property name. A rename that misses
                    // this string leaves bindings listening for a name that is never raised.
                    NotifyPropertyChanged("clockfont");
                }
            }
        }
        /// <summary>
        /// Sizes are kept as strings, not numbers. For example, going from "12" to "12.0" compares
        /// unequal and triggers a write even though the size is the same. A non-numeric value such
        /// as "big" is accepted just as readily.
        /// </summary>
        public string clockfontsize
        {
            get { return _clockfontsize; }

            set
            {
                // As in every setter here, assigning the value it already holds does nothing, so
                // repeated assignments from a binding cause no extra writes or events.
                if (value != null && _clockfontsize != value)
                {
                    _clockfontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Clock_Font_Size", clockfontsize);
                    NotifyPropertyChanged("clockfontsize");
                }
            }
        }
        /// <summary>
        /// Maps to Main_Bar_Text_Font. The font name is stored without validation, like the clock
        /// font.
        /// </summary>
        public string mainbartextfont
        {
            get { return _mainbartextfont; }

            set
            {
                if (value != null && _mainbartextfont != value)
                {
                    _mainbartextfont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_Text_Font", mainbartextfont);
                    NotifyPropertyChanged("mainbartextfont");
                }
            }
        }
        /// <summary>
        /// Maps to Main_Bar_Text_Font_Size. Like the other sizes, it is text, so equality is
        /// textual rather than numeric.
        /// </summary>
        public string mainbartextfontsize
        {
            get { return _mainbartextfontsize; }

            set
            {
                if (value != null && _mainbartextfontsize != value)
                {
                    _mainbartextfontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_Text_Font_Size", mainbartextfontsize);
                    NotifyPropertyChanged("mainbartextfontsize");
                }
            }
        }
        /// <summary>
        /// Colors are kept as text in whatever notation the caller supplies. No format check
        /// happens here, so any non-null string is written.
        /// </summary>
        public string mainbartextselectedcolor
        {
            get { return _mainbartextselectedcolor; }

            set
            {
                if (value != null && _mainbartextselectedcolor != value)
                {
                    _mainbartextselectedcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_Text_Selected_Color", mainbartextselectedcolor);
                    NotifyPropertyChanged("mainbartextselectedcolor");
                }
            }
        }
        /// <summary>
        /// Maps to Main_Bar_Text_Disabled_Color in the main menu section, alongside the selected
        /// color above.
        /// </summary>
        public string mainbartextdisabledcolor
        {
            get { return _mainbartextdisabledcolor; }

            set
            {
                if (value != null && _mainbartextdisabledcolor != value)
                {
                    _mainbartextdisabledcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_Text_Disabled_Color", mainbartextdisabledcolor);
                    NotifyPropertyChanged("mainbartextdisabledcolor");
                }
            }
        }
        /// <summary>
        /// Maps to Main_Bar_Height. The height is a string, so "40" and " 40" are different values
        /// and both would be written.
        /// </summary>
        public string mainbarheight
        {
            get { return _mainbarheight; }

            set
            {
                if (value != null && _mainbarheight != value)
                {
                    _mainbarheight = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_Height", mainbarheight);
                    NotifyPropertyChanged("mainbarheight");
                }
            }
        }
        /// <summary>
        /// The property name and key differ: this property writes
        /// Main_Bar_Horizontal_Distance_Between_Labels.
        /// </summary>
        public string mainbarhorizontallabeldistance
        {
            get { return _mainbarhorizontallabeldistance; }

            set
            {
                if (value != null && _mainbarhorizontallabeldistance != value)
                {
                    _mainbarhorizontallabeldistance = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_Horizontal_Distance_Between_Labels", mainbarhorizontallabeldistance);
                    NotifyPropertyChanged("mainbarhorizontallabeldistance");
                }
            }
        }
        /// <summary>
        /// The two gradient brushes are separate keys with separate events. Setting both causes two
        /// writes and two notifications, and a listener reacting to the first sees the new first
        /// brush paired with the old second one.
        /// </summary>
        public string mainbargradientbrush1
        {
            get { return _mainbargradientbrush1; }

            set
            {
                if (value != null && _mainbargradientbrush1 != value)
                {
                    _mainbargradientbrush1 = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_GradientBrush1", mainbargradientbrush1);
                    NotifyPropertyChanged("mainbargradientbrush1");
                }
            }
        }
        /// <summary>
        /// Second gradient brush, key Main_Bar_GradientBrush2. It is updated independently of
        /// mainbargradientbrush1.
        /// </summary>
        public string mainbargradientbrush2
        {
            get { return _mainbargradientbrush2; }

            set
            {
                if (value != null && _mainbargradientbrush2 != value)
                {
                    _mainbargradientbrush2 = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Bar_GradientBrush2", mainbargradientbrush2);
                    NotifyPropertyChanged("mainbargradientbrush2");
                }
            }
        }
        /// <summary>
        /// Game info font, key Game_Info_Font. It is a separate setting from the description font
        /// further down.
        /// </summary>
        public string gameinfofont
        {
            get { return _gameinfofont; }

            set
            {
                if (value != null && _gameinfofont != value)
                {
                    _gameinfofont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Font", gameinfofont);
                    NotifyPropertyChanged("gameinfofont");
                }
            }
        }
        public string gameinfofontsize
        {
            get { return _gameinfofontsize; }

            set
            {
                if (value != null && _gameinfofontsize != value)
                {
                    _gameinfofontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Font_Size", gameinfofontsize);
                    NotifyPropertyChanged("gameinfofontsize");
                }
            }
        }
        /// <summary>
        /// Maps to Game_Info_Font_Color. Like all colors here, it is stored as raw text.
        /// </summary>
        public string gameinfofontcolor
        {
            get { return _gameinfofontcolor; }

            set
            {
                if (value != null && _gameinfofontcolor != value)
                {
                    _gameinfofontcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Font_Color", gameinfofontcolor);
                    NotifyPropertyChanged("gameinfofontcolor");
                }
            }
        }
        /// <summary>
        /// The description text has its own font, size and color keys, with the prefix
        /// Game_Info_Description_.
        /// </summary>
        public string gameinfodescfont
        {
            get { return _gameinfodescfont; }

            set
            {
                if (value != null && _gameinfodescfont != value)
                {
                    _gameinfodescfont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Description_Font", gameinfodescfont);
                    NotifyPropertyChanged("gameinfodescfont");
                }
            }
        }
        public string gameinfodescfontsize
        {
            get { return _gameinfodescfontsize; }

            set
            {
                if (value != null && _gameinfodescfontsize != value)
                {
                    _gameinfodescfontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Description_Font_Size", gameinfodescfontsize);
                    NotifyPropertyChanged("gameinfodescfontsize");
                }
            }
        }
        public string gameinfodescfontcolor
        {
            get { return _gameinfodescfontcolor; }

            set
            {
                if (value != null && _gameinfodescfontcolor != value)
                {
                    _gameinfodescfontcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Description_Font_Color", gameinfodescfontcolor);
                    NotifyPropertyChanged("gameinfodescfontcolor");
                }
            }
        }
        /// <summary>
        /// The property name shortens the key: it writes Game_Info_Description_Scrolling_Velocity.
        /// The value is text and is not range-checked.
        /// </summary>
        public string gameinfodescvelocity
        {
            get { return _gameinfodescvelocity; }

            set
            {
                if (value != null && _gameinfodescvelocity != value)
                {
                    _gameinfodescvelocity = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Description_Scrolling_Velocity", gameinfodescvelocity);
                    NotifyPropertyChanged("gameinfodescvelocity");
                }
            }
        }
        /// <summary>
        /// Maps to Mouse_Control_Overlay_Transparency. The value is written as given; no numeric
        /// range is enforced here.
        /// </summary>
        public string mousecontroloverlaytransp
        {
            get { return _mousecontroloverlaytransp; }

            set
            {
                if (value != null && _mousecontroloverlaytransp != value)
                {
                    _mousecontroloverlaytransp = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Mouse_Control_Overlay_Transparency", mousecontroloverlaytransp);
                    NotifyPropertyChanged("mousecontroloverlaytransp");
                }
            }
        }
        /// <summary>
        /// The property name and key differ: the key is Bar_Vertical_Offset in the main menu
        /// section.
        /// </summary>
        public string mainmenubarverticaloffset
        {
            get { return _mainmenubarverticaloffset; }

            set
            {
                if (value != null && _mainmenubarverticaloffset != value)
                {
                    _mainmenubarverticaloffset = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Bar_Vertical_Offset", mainmenubarverticaloffset);
                    NotifyPropertyChanged("mainmenubarverticaloffset");
                }
            }
        }
        /// <summary>
        /// Maps to Background_Color. It is the last property written to the main menu section.
        /// </summary>
        public string mainmenubackgroundcolor
        {
            get { return _mainmenubackgroundcolor; }

            set
            {
                if (value != null && _mainmenubackgroundcolor != value)
                {
                    _mainmenubackgroundcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Background_Color", mainmenubackgroundcolor);
                    NotifyPropertyChanged("mainmenubackgroundcolor");
                }
            }
        }
        /// <summary>
        /// The section changes here to SubMenu Sound Control Appearance Options. The music player
        /// switches that follow are written there, not to a section of their own.
        /// </summary>
        public string enablemusicplayer
        {
            get { return _enablemusicplayer; }

            set
            {
                // Switches are strings, not booleans. "true", "True" and "1" are all distinct
                // values, and each change between them is written.
                if (value != null && _enablemusicplayer != value)
                {
                    _enablemusicplayer = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Enable_Music_Player", enablemusicplayer);
                    NotifyPropertyChanged("enablemusicplayer");
                }
            }
        }
        /// <summary>
        /// Maps to Enable_Music_on_Pause_Startup. The key is mixed case, and it must match exactly
        /// what the INI reader looks up.
        /// </summary>
        public string enablemusiconpausestartup
        {
            get { return _enablemusiconpausestartup; }

            set
            {
                if (value != null && _enablemusiconpausestartup != value)
                {
                    _enablemusiconpausestartup = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Enable_Music_on_Pause_Startup", enablemusiconpausestartup);
                    NotifyPropertyChanged("enablemusiconpausestartup");
                }
            }
        }
        /// <summary>
        /// Shuffle switch, key Enable_Shuffle, in the sound control section.
        /// </summary>
        public string enableshuffle
        {
            get { return _enableshuffle; }

            set
            {
                if (value != null && _enableshuffle != value)
                {
                    _enableshuffle = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Enable_Shuffle", enableshuffle);
                    NotifyPropertyChanged("enableshuffle");
                }
            }
        }
        /// <summary>
        /// The key Enable_Loop also exists in the videos section. Only the section argument keeps
        /// this setter from writing videosenableloop's entry.
        /// </summary>
        public string enableloop
        {
            get { return _enableloop; }

            set
            {
                if (value != null && _enableloop != value)
                {
                    _enableloop = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Enable_Loop", enableloop);
                    NotifyPropertyChanged("enableloop");
                }
            }
        }
        /// <summary>
        /// Maps to Keep_Playing_after_Exiting_Pause, in the sound control section.
        /// </summary>
        public string keepplayingafterexitpause
        {
            get { return _keepplayingafterexitpause; }

            set
            {
                if (value != null && _keepplayingafterexitpause != value)
                {
                    _keepplayingafterexitpause = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Keep_Playing_after_Exiting_Pause", keepplayingafterexitpause);
                    NotifyPropertyChanged("keepplayingafterexitpause");
                }
            }
        }
        /// <summary>
        /// The extension is stored as typed. Whether it includes a leading dot is not normalized
        /// here, so "m3u" and ".m3u" are different values.
        /// </summary>
        public string playlistextension
        {
            get { return _playlistextension; }

            set
            {
                if (value != null && _playlistextension != value)
                {
                    _playlistextension = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Playlist_Extension", playlistextension);
                    NotifyPropertyChanged("playlistextension");
                }
            }
        }
        /// <summary>
        /// Maps to Music_Files_Extension. As with the playlist extension, no normalization or list
        /// splitting happens here.
        /// </summary>
        public string musicfilesextension
        {
            get { return _musicfilesextension; }

            set
            {
                if (value != null && _musicfilesextension != value)
                {
                    _musicfilesextension = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Music_Files_Extension", musicfilesextension);
                    NotifyPropertyChanged("musicfilesextension");
                }
            }
        }
        /// <summary>
        /// The path is written as given. This setter does not check whether the path exists or is
        /// well formed.
        /// </summary>
        public string externalplaylistpath
        {
            get { return _externalplaylistpath; }

            set
            {
                if (value != null && _externalplaylistpath != value)
                {
                    _externalplaylistpath = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "External_Playlist_Path", externalplaylistpath);
                    NotifyPropertyChanged("externalplaylistpath");
                }
            }
        }
        /// <summary>
        /// Maps to Music_Player_Vertical_Distance. The sound prefix in the property name does not
        /// appear in the key.
        /// </summary>
        public string soundmusicplayervertdistance
        {
            get { return _soundmusicplayervertdistance; }

            set
            {
                if (value != null && _soundmusicplayervertdistance != value)
                {
                    _soundmusicplayervertdistance = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Music_Player_Vertical_Distance", soundmusicplayervertdistance);
                    NotifyPropertyChanged("soundmusicplayervertdistance");
                }
            }
        }
        /// <summary>
        /// Maps to Space_Between_Music_Player_Buttons, in the sound control section.
        /// </summary>
        public string soundspacebetweenbuttons
        {
            get { return _soundspacebetweenbuttons; }

            set
            {
                if (value != null && _soundspacebetweenbuttons != value)
                {
                    _soundspacebetweenbuttons = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Space_Between_Music_Player_Buttons", soundspacebetweenbuttons);
                    NotifyPropertyChanged("soundspacebetweenbuttons");
                }
            }
        }
        /// <summary>
        /// Maps to Size_of_Music_Player_Buttons. The size is text and is not range-checked.
        /// </summary>
        public string soundsizeofplayerbuttons
        {
            get { return _soundsizeofplayerbuttons; }

            set
            {
                if (value != null && _soundsizeofplayerbuttons != value)
                {
                    _soundsizeofplayerbuttons = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Size_of_Music_Player_Buttons", soundsizeofplayerbuttons);
                    NotifyPropertyChanged("soundsizeofplayerbuttons");
                }
            }
        }
        /// <summary>
        /// Maps to Sound_Button_Growing_Velocity, a separate setting from the video button velocity
        /// in the videos section.
        /// </summary>
        public string soundbuttongrowingvelocity
        {
            get { return _soundbuttongrowingvelocity; }

            set
            {
                if (value != null && _soundbuttongrowingvelocity != value)
                {
                    _soundbuttongrowingvelocity = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Sound_Button_Growing_Velocity", soundbuttongrowingvelocity);
                    NotifyPropertyChanged("soundbuttongrowingvelocity");
                }
            }
        }
        /// <summary>
        /// Maps to Mute_Button_Font_Size. The sound prefix in the property name does not appear in
        /// this key.
        /// </summary>
        public string soundmutebuttonfontsize
        {
            get { return _soundmutebuttonfontsize; }

            set
            {
                if (value != null && _soundmutebuttonfontsize != value)
                {
                    _soundmutebuttonfontsize = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Mute_Button_Font_Size", soundmutebuttonfontsize);
                    NotifyPropertyChanged("soundmutebuttonfontsize");
                }
            }
        }
        /// <summary>
        /// Here the key keeps the prefix: Sound_Mute_Button_Vertical_Distance.
        /// </summary>
        public string soundmutebuttonvertdistance
        {
            get { return _soundmutebuttonvertdistance; }

            set
            {
                if (value != null && _soundmutebuttonvertdistance != value)
                {
                    _soundmutebuttonvertdistance = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Sound_Mute_Button_Vertical_Distance", soundmutebuttonvertdistance);
                    NotifyPropertyChanged("soundmutebuttonvertdistance");
                }
            }
        }
        /// <summary>
        /// Maps to Volume_Steps. The count stays text, so "10" and "010" compare unequal and
        /// trigger a write.
        /// </summary>
        public string soundvolumesteps
        {
            get { return _soundvolumesteps; }

            set
            {
                if (value != null && _soundvolumesteps != value)
                {
                    _soundvolumesteps = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Volume_Steps", soundvolumesteps);
                    NotifyPropertyChanged("soundvolumesteps");
                }
            }
        }
        /// <summary>
        /// The single bar width, height and spacing are three separate keys, each written
        /// independently when its own property changes.
        /// </summary>
        public string soundsinglebarwidth
        {
            get { return _soundsinglebarwidth; }

            set
            {
                if (value != null && _soundsinglebarwidth != value)
                {
                    _soundsinglebarwidth = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Single_Bar_Width", soundsinglebarwidth);
                    NotifyPropertyChanged("soundsinglebarwidth");
                }
            }
        }
        public string soundsinglebarheight
        {
            get { return _soundsinglebarheight; }

            set
            {
                if (value != null && _soundsinglebarheight != value)
                {
                    _soundsinglebarheight = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Single_Bar_Height", soundsinglebarheight);
                    NotifyPropertyChanged("soundsinglebarheight");
                }
            }
        }
        public string soundsinglebarspacing
        {
            get { return _soundsinglebarspacing; }

            set
            {
                if (value != null && _soundsinglebarspacing != value)
                {
                    _soundsinglebarspacing = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Single_Bar_Spacing", soundsinglebarspacing);
                    NotifyPropertyChanged("soundsinglebarspacing");
                }
            }
        }
        /// <summary>
        /// Maps to Height_Difference_Between_Bars, in the sound control section.
        /// </summary>
        public string soundheightdiffbetweenbars
        {
            get { return _soundheightdiffbetweenbars; }

            set
            {
                if (value != null && _soundheightdiffbetweenbars != value)
                {
                    _soundheightdiffbetweenbars = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Height_Difference_Between_Bars", soundheightdiffbetweenbars);
                    NotifyPropertyChanged("soundheightdiffbetweenbars");
                }
            }
        }
        /// <summary>
        /// The key is just Selected_Color, so the section name is what separates it from the main
        /// menu's Main_Bar_Text_Selected_Color.
        /// </summary>
        public string soundselectedcolor
        {
            get { return _soundselectedcolor; }

            set
            {
                if (value != null && _soundselectedcolor != value)
                {
                    _soundselectedcolor = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Selected_Color", soundselectedcolor);
                    NotifyPropertyChanged("soundselectedcolor");
                }
            }
        }
        /// <summary>
        /// The key is just Disabled_Color, scoped by the sound control section.
        /// </summary>
        public string sounddisabledcolor
        {
            get { return _sounddisabledcolor; }

            set
            {
                if (value != null && _sounddisabledcolor != value)
                {
                    _sounddisabledcolor = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Disabled_Color", sounddisabledcolor);
                    NotifyPropertyChanged("sounddisabledcolor");
                }
            }
        }
        /// <summary>
        /// The property name shortens the key, which is Space_Between_Sound_Bar_and_Sound_Bitmap.
        /// </summary>
        public string soundspacebetweenbarbitmap
        {
            get { return _soundspacebetweenbarbitmap; }

            set
            {
                if (value != null && _soundspacebetweenbarbitmap != value)
                {
                    _soundspacebetweenbarbitmap = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Space_Between_Sound_Bar_and_Sound_Bitmap", soundspacebetweenbarbitmap);
                    NotifyPropertyChanged("soundspacebetweenbarbitmap");
                }
            }
        }
        /// <summary>
        /// Maps to Sound_Distance_to_Sound_Level, in the sound control section.
        /// </summary>
        public string sounddistancetosoundlevel
        {
            get { return _sounddistancetosoundlevel; }

            set
            {
                if (value != null && _sounddistancetosoundlevel != value)
                {
                    _sounddistancetosoundlevel = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Sound_Distance_to_Sound_Level", sounddistancetosoundlevel);
                    NotifyPropertyChanged("sounddistancetosoundlevel");
                }
            }
        }
        /// <summary>
        /// Maps to Music_Player_Volume_Level. It is the last key in the sound control section and
        /// separate from the video player's volume level.
        /// </summary>
        public string soundmusicplayervolumelevel
        {
            get { return _soundmusicplayervolumelevel; }

            set
            {
                if (value != null && _soundmusicplayervolumelevel != value)
                {
                    _soundmusicplayervolumelevel = value;
                    inif.IniWriteValue("SubMenu Sound Control Appearance Options", "Music_Player_Volume_Level", soundmusicplayervolumelevel);
                    NotifyPropertyChanged("soundmusicplayervolumelevel");
                }
            }
        }
        /// <summary>
        /// The section changes here to SubMenu FullScreen Appearance Options. The zoom and pan
        /// steps are text and are not range-checked.
        /// </summary>
        public string zoomsteps
        {
            get { return _zoomsteps; }

            set
            {
                if (value != null && _zoomsteps != value)
                {
                    _zoomsteps = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Zoom_Steps", zoomsteps);
                    NotifyPropertyChanged("zoomsteps");
                }
            }
        }
        public string pansteps
        {
            get { return _pansteps; }

            set
            {
                if (value != null && _pansteps != value)
                {
                    _pansteps = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Pan_Steps", pansteps);
                    NotifyPropertyChanged("pansteps");
                }
            }
        }
        /// <summary>
        /// The key is just Margin. It is unique only because of the FullScreen section name passed
        /// with it.
        /// </summary>
        public string fullscreenmargin
        {
            get { return _fullscreenmargin; }

            set
            {
                if (value != null && _fullscreenmargin != value)
                {
                    _fullscreenmargin = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Margin", fullscreenmargin);
                    NotifyPropertyChanged("fullscreenmargin");
                }
            }
        }
        /// <summary>
        /// Maps to Background_Brush. The brush is stored as text, like the main menu gradient
        /// brushes.
        /// </summary>
        public string fullscreenbgbrush
        {
            get { return _fullscreenbgbrush; }

            set
            {
                if (value != null && _fullscreenbgbrush != value)
                {
                    _fullscreenbgbrush = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Background_Brush", fullscreenbgbrush);
                    NotifyPropertyChanged("fullscreenbgbrush");
                }
            }
        }
        /// <summary>
        /// Maps to Radius_of_Rounded_Corners, in the full screen section.
        /// </summary>
        public string fullscreenradiusroundedcorners
        {
            get { return _fullscreenradiusroundedcorners; }

            set
            {
                if (value != null && _fullscreenradiusroundedcorners != value)
                {
                    _fullscreenradiusroundedcorners = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Radius_of_Rounded_Corners", fullscreenradiusroundedcorners);
                    NotifyPropertyChanged("fullscreenradiusroundedcorners");
                }
            }
        }
        /// <summary>
        /// The legend text has separate keys for font size, font color and brush, each written only
        /// when its own property changes.
        /// </summary>
        public string fullscreenlegendtextfontsize
        {
            get { return _fullscreenlegendtextfontsize; }

            set
            {
                if (value != null && _fullscreenlegendtextfontsize != value)
                {
                    _fullscreenlegendtextfontsize = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Legend_Text_Font_Size", fullscreenlegendtextfontsize);
                    NotifyPropertyChanged("fullscreenlegendtextfontsize");
                }
            }
        }
        public string fullscreenlegendtextfontcolor
        {
            get { return _fullscreenlegendtextfontcolor; }

            set
            {
                if (value != null && _fullscreenlegendtextfontcolor != value)
                {
                    _fullscreenlegendtextfontcolor = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Legend_Text_Font_Color", fullscreenlegendtextfontcolor);
                    NotifyPropertyChanged("fullscreenlegendtextfontcolor");
                }
            }
        }
        public string fullscreenlegendtextbrush
        {
            get { return _fullscreenlegendtextbrush; }

            set
            {
                if (value != null && _fullscreenlegendtextbrush != value)
                {
                    _fullscreenlegendtextbrush = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Legend_Text_Brush", fullscreenlegendtextbrush);
                    NotifyPropertyChanged("fullscreenlegendtextbrush");
                }
            }
        }
        /// <summary>
        /// The property name and key differ: it writes Full_Screen_Help_Text_Timer, even though the
        /// section already names the full screen menu.
        /// </summary>
        public string fullscreenhelptexttimer
        {
            get { return _fullscreenhelptexttimer; }

            set
            {
                if (value != null && _fullscreenhelptexttimer != value)
                {
                    _fullscreenhelptexttimer = value;
                    inif.IniWriteValue("SubMenu FullScreen Appearance Options", "Full_Screen_Help_Text_Timer", fullscreenhelptexttimer);
                    NotifyPropertyChanged("fullscreenhelptexttimer");
                }
            }
        }
        /// <summary>
        /// The section changes here to SubMenu Save and Load State Appearance Options. The delay is
        /// stored as text, and no units or range are applied here.
        /// </summary>
        public string delaytosendkeys
        {
            get { return _delaytosendkeys; }

            set
            {
                if (value != null && _delaytosendkeys != value)
                {
                    _delaytosendkeys = value;
                    inif.IniWriteValue("SubMenu Save and Load State Appearance Options", "Delay_to_Send_Keys", delaytosendkeys);
                    NotifyPropertyChanged("delaytosendkeys");
                }
            }
        }
        /// <summary>
        /// Maps to Set_Key_Delay, a separate key from Delay_to_Send_Keys in the same section.
        /// </summary>
        public string setkeydelay
        {
            get { return _setkeydelay; }

            set
            {
                if (value != null && _setkeydelay != value)
                {
                    _setkeydelay = value;
                    inif.IniWriteValue("SubMenu Save and Load State Appearance Options", "Set_Key_Delay", setkeydelay);
                    NotifyPropertyChanged("setkeydelay");
                }
            }
        }
        /// <summary>
        /// The key Vertical_Distance_Between_Labels also exists in the videos section. The section
        /// literal keeps the two apart.
        /// </summary>
        public string saveloadVerticalLabelDist
        {
            get { return _saveloadVerticalLabelDist; }

            set
            {
                if (value != null && _saveloadVerticalLabelDist != value)
                {
                    _saveloadVerticalLabelDist = value;
                    inif.IniWriteValue("SubMenu Save and Load State Appearance Options", "Vertical_Distance_Between_Labels", saveloadVerticalLabelDist);
                    NotifyPropertyChanged("saveloadVerticalLabelDist");
                }
            }
        }
        /// <summary>
        /// The key Horizontal_Margin also exists in the videos section. This setter writes only the
        /// save and load copy.
        /// </summary>
        public string saveloadHorizontalMargin
        {
            get { return _saveloadHorizontalMargin; }

            set
            {
                if (value != null && _saveloadHorizontalMargin != value)
                {
                    _saveloadHorizontalMargin = value;
                    inif.IniWriteValue("SubMenu Save and Load State Appearance Options", "Horizontal_Margin", saveloadHorizontalMargin);
                    NotifyPropertyChanged("saveloadHorizontalMargin");
                }
            }
        }
        /// <summary>
        /// The key Vertical_Margin appears in three sections: here, change disc and videos. Each of
        /// the three properties writes only its own section's entry.
        /// </summary>
        public string saveloadVerticalMargin
        {
            get { return _saveloadVerticalMargin; }

            set
            {
                if (value != null && _saveloadVerticalMargin != value)
                {
                    _saveloadVerticalMargin = value;
                    inif.IniWriteValue("SubMenu Save and Load State Appearance Options", "Vertical_Margin", saveloadVerticalMargin);
                    NotifyPropertyChanged("saveloadVerticalMargin");
                }
            }
        }
        /// <summary>
        /// Maps to Enable_Save_State_Screenshot. The switch is a string, so any casing change is
        /// written as a new value.
        /// </summary>
        public string saveloadenablescreenshot
        {
            get { return _saveloadenablescreenshot; }

            set
            {
                if (value != null && _saveloadenablescreenshot != value)
                {
                    _saveloadenablescreenshot = value;
                    inif.IniWriteValue("SubMenu Save and Load State Appearance Options", "Enable_Save_State_Screenshot", saveloadenablescreenshot);
                    NotifyPropertyChanged("saveloadenablescreenshot");
                }
            }
        }
        /// <summary>
        /// The section changes here to SubMenu Change Disc Appearance Options. The effect name is
        /// stored as given, without checking it against any list.
        /// </summary>
        public string selecteddisceffect
        {
            get { return _selecteddisceffect; }

            set
            {
                if (value != null && _selecteddisceffect != value)
                {
                    _selecteddisceffect = value;
                    inif.IniWriteValue("SubMenu Change Disc Appearance Options", "Selected_Disc_Effect", selecteddisceffect);
                    NotifyPropertyChanged("selecteddisceffect");
                }
            }
        }
        /// <summary>
        /// Maps to Use_Game_Art_for_Disc_Image. The switch is stored as text, not as a boolean.
        /// </summary>
        public string usegameartfordisc
        {
            get { return _usegameartfordisc; }

            set
            {
                if (value != null && _usegameartfordisc != value)
                {
                    _usegameartfordisc = value;
                    inif.IniWriteValue("SubMenu Change Disc Appearance Options", "Use_Game_Art_for_Disc_Image", usegameartfordisc);
                    NotifyPropertyChanged("usegameartfordisc");
                }
            }
        }
        /// <summary>
        /// Shares the key Vertical_Margin with the save and load and videos sections. This setter
        /// writes only the change disc copy.
        /// </summary>
        public string changediscverticalmargin
        {
            get { return _changediscverticalmargin; }

            set
            {
                if (value != null && _changediscverticalmargin != value)
                {
                    _changediscverticalmargin = value;
                    inif.IniWriteValue("SubMenu Change Disc Appearance Options", "Vertical_Margin", changediscverticalmargin);
                    NotifyPropertyChanged("changediscverticalmargin");
                }
            }
        }
        /// <summary>
        /// Maps to Text_Distance_to_Image, in the change disc section.
        /// </summary>
        public string changedisctextdisttoimage
        {
            get { return _changedisctextdisttoimage; }

            set
            {
                if (value != null && _changedisctextdisttoimage != value)
                {
                    _changedisctextdisttoimage = value;
                    inif.IniWriteValue("SubMenu Change Disc Appearance Options", "Text_Distance_to_Image", changedisctextdisttoimage);
                    NotifyPropertyChanged("changedisctextdisttoimage");
                }
            }
        }
        /// <summary>
        /// Maps to Side_Padding, the last key in the change disc section.
        /// </summary>
        public string changediscsidepadding
        {
            get { return _changediscsidepadding; }

            set
            {
                if (value != null && _changediscsidepadding != value)
                {
                    _changediscsidepadding = value;
                    inif.IniWriteValue("SubMenu Change Disc Appearance Options", "Side_Padding", changediscsidepadding);
                    NotifyPropertyChanged("changediscsidepadding");
                }
            }
        }
        /// <summary>
        /// The section changes here to SubMenu Videos Appearance Options. The supported video list
        /// is one string, written without splitting or validation.
        /// </summary>
        public string supportedvideos
        {
            get { return _supportedvideos; }

            set
            {
                if (value != null && _supportedvideos != value)
                {
                    _supportedvideos = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Supported_Videos", supportedvideos);
                    NotifyPropertyChanged("supportedvideos");
                }
            }
        }
        /// <summary>
        /// Shares the key Enable_Loop with the sound control section. Setting this property leaves
        /// the music player's loop switch untouched.
        /// </summary>
        public string videosenableloop
        {
            get { return _videosenableloop; }

            set
            {
                if (value != null && _videosenableloop != value)
                {
                    _videosenableloop = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Enable_Loop", videosenableloop);
                    NotifyPropertyChanged("videosenableloop");
                }
            }
        }
        /// <summary>
        /// The property name heavily shortens the key, which is
        /// Video_Seconds_to_Jump_in_Rewind_and_Fast_Forward_Buttons. The seconds are stored as
        /// text.
        /// </summary>
        public string videosecstofforrwd
        {
            get { return _videosecstofforrwd; }

            set
            {
                if (value != null && _videosecstofforrwd != value)
                {
                    _videosecstofforrwd = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Video_Seconds_to_Jump_in_Rewind_and_Fast_Forward_Buttons", videosecstofforrwd);
                    NotifyPropertyChanged("videosecstofforrwd");
                }
            }
        }
        /// <summary>
        /// Vertical_Margin for the videos section, the third section using this key name.
        /// </summary>
        public string videoverticalmargin
        {
            get { return _videoverticalmargin; }

            set
            {
                if (value != null && _videoverticalmargin != value)
                {
                    _videoverticalmargin = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Vertical_Margin", videoverticalmargin);
                    NotifyPropertyChanged("videoverticalmargin");
                }
            }
        }
        /// <summary>
        /// Shares the key Horizontal_Margin with the save and load section. This setter writes only
        /// the videos copy.
        /// </summary>
        public string videohorizontalmargin
        {
            get { return _videohorizontalmargin; }

            set
            {
                if (value != null && _videohorizontalmargin != value)
                {
                    _videohorizontalmargin = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Horizontal_Margin", videohorizontalmargin);
                    NotifyPropertyChanged("videohorizontalmargin");
                }
            }
        }
        /// <summary>
        /// Shares the key Vertical_Distance_Between_Labels with the save and load section, scoped
        /// here by the videos section.
        /// </summary>
        public string videovertdistancebetweenlabels
        {
            get { return _videovertdistancebetweenlabels; }

            set
            {
                if (value != null && _videovertdistancebetweenlabels != value)
                {
                    _videovertdistancebetweenlabels = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Vertical_Distance_Between_Labels", videovertdistancebetweenlabels);
                    NotifyPropertyChanged("videovertdistancebetweenlabels");
                }
            }
        }
        /// <summary>
        /// Maps to Video_Button_Growing_Velocity, separate from the sound control section's
        /// Sound_Button_Growing_Velocity.
        /// </summary>
        public string videobuttongrowvelocity
        {
            get { return _videobuttongrowvelocity; }

            set
            {
                if (value != null && _videobuttongrowvelocity != value)
                {
                    _videobuttongrowvelocity = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Video_Button_Growing_Velocity", videobuttongrowvelocity);
                    NotifyPropertyChanged("videobuttongrowvelocity");
                }
            }
        }
        /// <summary>
        /// Maps to Size_of_Video_Player_Buttons, the video counterpart of the music player button
        /// size.
        /// </summary>
        public string videosizeofvideoplayerbuttons
        {
            get { return _videosizeofvideoplayerbuttons; }

            set
            {
                if (value != null && _videosizeofvideoplayerbuttons != value)
                {
                    _videosizeofvideoplayerbuttons = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Size_of_Video_Player_Buttons", videosizeofvideoplayerbuttons);
                    NotifyPropertyChanged("videosizeofvideoplayerbuttons");
                }
            }
        }
        public string videospacebetweenvideoplayerbuttons
        {
            get { return _videospacebetweenvideoplayerbuttons; }

            set
            {
                if (value != null && _videospacebetweenvideoplayerbuttons != value)
                {
                    _videospacebetweenvideoplayerbuttons = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Space_Between_Video_Player_Buttons", videospacebetweenvideoplayerbuttons);
                    NotifyPropertyChanged("videospacebetweenvideoplayerbuttons");
                }
            }
        }
        /// <summary>
        /// Maps to Space_Between_Label_and_Video_Player_Buttons, in the videos section.
        /// </summary>
        public string videospacebetweenlabelandbuttons
        {
            get { return _videospacebetweenlabelandbuttons; }

            set
            {
                if (value != null && _videospacebetweenlabelandbuttons != value)
                {
                    _videospacebetweenlabelandbuttons = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Space_Between_Label_and_Video_Player_Buttons", videospacebetweenlabelandbuttons);
                    NotifyPropertyChanged("videospacebetweenlabelandbuttons");
                }
            }
        }
        /// <summary>
        /// Maps to Video_Player_Volume_Level. It is the last property in this part of PauseIni and
        /// is independent of the music player's volume level.
        /// </summary>
        public string videosplayervolumelevel
        {
            get { return _videosplayervolumelevel; }

            set
            {
                if (value != null && _videosplayervolumelevel != value)
                {
                    _videosplayervolumelevel = value;
                    inif.IniWriteValue("SubMenu Videos Appearance Options", "Video_Player_Volume_Level", videosplayervolumelevel);
                    NotifyPropertyChanged("videosplayervolumelevel");
                }
            }
        }
    }
}
