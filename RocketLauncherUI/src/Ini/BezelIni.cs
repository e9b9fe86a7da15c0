/*
 * Keeps the bezel and instruction card settings of one named system, or of the global system, in
 * step with a Bezel.ini file, and raises PropertyChanged so bound controls follow. Nothing is read
 * until systemname is assigned. Its setter builds the file path from the base folder, opens an
 * IniFile on it, adjusts the choice lists for use_global, and loads every value, creating the file
 * from a built-in template when it is missing. After that each property setter writes its own key
 * at once, so the file on disk follows each change without a separate save step. The reset methods
 * assign template values or use_global through those setters. The load and copy methods move whole
 * sections between this file and another one, split into the four bezel sections and everything
 * else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Util;
using RocketLauncher.Properties;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Ini
{
    using Resources = RocketLauncher.Properties.Resources;

    /// <summary>
    /// Settings for bezels and instruction cards of one system, or of the global system, backed by
    /// an INI file. Each property mirrors one key, and setting it writes the key at once.
    /// </summary>
    public class BezelIni : INotifyPropertyChanged
    {
        /// <summary>
        /// These four sections form the bezel part of the file. Every other section is treated as
        /// instruction card settings by the IC load and copy methods.
        /// </summary>
        private string[] bezelSections = new string[] { "Settings", "Bezel Change", "Background", "Bezel Change Keys" };

        /// <summary>
        /// Root folder passed to the constructor. Only setFilename uses it, to build the path of
        /// the backing file.
        /// </summary>
        private string basefolder { get; set; }
        /// <summary>
        /// Full path of the backing file, set only by setFilename. readIniValues and copyICOptions
        /// use this path directly, while every other read and write goes through inif, which is
        /// opened on the same path.
        /// </summary>
        private string filename { get; set; }
        /// <summary>
        /// The value stored in a per-system file for a setting that defers to the global file.
        /// </summary>
        private const string USE_GLOBAL = "use_global";
        /// <summary>
        /// The same value wrapped for the ComboBoxItemString lists. This single instance is what
        /// fillListOptions adds and removes.
        /// </summary>
        private ComboBoxItemString use_global_object = new ComboBoxItemString("use_global", "use_global");

        /// <summary>
        /// Choice lists for the UI. The constructor fills the fixed choices, and fillListOptions
        /// adds or removes use_global depending on the system.
        /// </summary>
        public ObservableCollection<string> boolean_options { get; private set; }
        /// <summary>
        /// Starts with fade and none. For a per-system file, fillListOptions appends
        /// use_global_object at the end.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> bgtransitionanimation_options { get; private set; }
        /// <summary>
        /// Eight position choices: the four corners first, then the four edge centres.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> positions_options { get; private set; }
        /// <summary>
        /// Four animation choices starting with none, kept apart from
        /// bgtransitionanimation_options, which starts with fade. Each list is its own instance, so
        /// adding use_global to one has no effect on the others.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> transitionanimation_options { get; private set; }
        /// <summary>
        /// Six screen-relative scale choices: height and width at full, half and one third.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> scalefactor_options { get; private set; }
        /// <summary>
        /// Holds true, Random and false, with use_global appended for per-system files.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> bezelICdisplayrandomonstartup_options { get; private set; }

        /// <summary>
        /// Reader and writer for the current backing file. It stays null until systemname is first
        /// set to a new value, so any setter, reset or copy call needs a system selected first to
        /// have a file to work on.
        /// </summary>
        private IniFile inif;

        /// <summary>
        /// Only fills the choice lists and opens no file. Right after construction every list holds
        /// only its fixed choices, because use_global is added later by fillListOptions once a
        /// system is chosen.
        /// </summary>
        public BezelIni(string basefolder)
        {
            this.basefolder = basefolder;
            // Only this constructor assigns the collections, since their setters are private.
            // Anything bound to them keeps seeing the later additions and removals made by
            // fillListOptions.
            boolean_options = new ObservableCollection<string>();
            bgtransitionanimation_options = new ObservableCollection<ComboBoxItemString>();
            positions_options = new ObservableCollection<ComboBoxItemString>();
            transitionanimation_options = new ObservableCollection<ComboBoxItemString>();
            scalefactor_options = new ObservableCollection<ComboBoxItemString>();
            bezelICdisplayrandomonstartup_options = new ObservableCollection<ComboBoxItemString>();

            // boolean_options holds plain strings rather than ComboBoxItemString items, which is
            // why fillListOptions adds and removes the USE_GLOBAL string for it instead of
            // use_global_object.
            boolean_options.Add("true");
            boolean_options.Add("false");

            bgtransitionanimation_options.Add(new ComboBoxItemString("fade", "fade"));
            bgtransitionanimation_options.Add(new ComboBoxItemString("none", "none"));

            positions_options.Add(new ComboBoxItemString("topLeft", "topLeft"));
            positions_options.Add(new ComboBoxItemString("topRight", "topRight"));
            positions_options.Add(new ComboBoxItemString("bottomLeft", "bottomLeft"));
            positions_options.Add(new ComboBoxItemString("bottomRight", "bottomRight"));
            positions_options.Add(new ComboBoxItemString("topCenter", "topCenter"));
            positions_options.Add(new ComboBoxItemString("leftCenter", "leftCenter"));
            positions_options.Add(new ComboBoxItemString("rightCenter", "rightCenter"));
            positions_options.Add(new ComboBoxItemString("bottomCenter", "bottomCenter"));

            transitionanimation_options.Add(new ComboBoxItemString("none", "none"));
            transitionanimation_options.Add(new ComboBoxItemString("fade", "fade"));
            transitionanimation_options.Add(new ComboBoxItemString("slideIn", "slideIn"));
            transitionanimation_options.Add(new ComboBoxItemString("slideOutandIn", "slideOutandIn"));

            // These strings are exactly what gets stored in IC_Scale_Factor when one of them is
            // chosen. The setter does no mapping.
            scalefactor_options.Add(new ComboBoxItemString("ScreenHeight", "ScreenHeight"));
            scalefactor_options.Add(new ComboBoxItemString("ScreenWidth", "ScreenWidth"));
            scalefactor_options.Add(new ComboBoxItemString("HalfScreenHeight", "HalfScreenHeight"));
            scalefactor_options.Add(new ComboBoxItemString("HalfScreenWidth", "HalfScreenWidth"));
            scalefactor_options.Add(new ComboBoxItemString("OneThirdScreenHeight", "OneThirdScreenHeight"));
            scalefactor_options.Add(new ComboBoxItemString("OneThirdScreenWidth", "OneThirdScreenWidth"));

            // The stored values are exactly these strings, including the capitalised "Random",
            // written as they are to IC_Display_Card_on_Startup.
            bezelICdisplayrandomonstartup_options.Add(new ComboBoxItemString("true", "true"));
            bezelICdisplayrandomonstartup_options.Add(new ComboBoxItemString("Random", "Random"));
            bezelICdisplayrandomonstartup_options.Add(new ComboBoxItemString("false", "false"));
        }

        /// <summary>
        /// setFilename, readIniValues, both reset methods and fillListOptions all call this. All of
        /// them therefore agree on which file path, template and list contents apply to the current
        /// name.
        /// </summary>
        private bool isGlobalSystem()
        {
            // The match ignores case, so "global", "Global" and "GLOBAL" all select the global
            // file.
            return (systemname.ToUpper().CompareTo("GLOBAL") == 0);
        }

        /// <summary>
        /// The setter compares new names against this field. The first name assigned that differs
        /// from it triggers the first file load.
        /// </summary>
        private string _systemname = "";
        /// <summary>
        /// Selecting a system is the only way this class opens a file. The setter stores the name,
        /// notifies, then calls setFilename, which rebuilds inif and reloads every value.
        /// </summary>
        public string systemname
        {
            get
            {
                return _systemname;
            }
            set
            {
                // Null and unchanged names are ignored, so assigning the same system again does
                // not reload the file.
                if (value != null && _systemname != value)
                {
                    _systemname = value;
                    // The systemname notification goes out before setFilename runs. A handler
                    // reacting to it still sees the previous system's values, and the value
                    // notifications arrive afterwards from readIniValues.
                    NotifyPropertyChanged("systemname");
                    // Changing the system switches the backing file and reloads every value.
                    setFilename();
                }
            }
        }

        private void setFilename()
        {
            // Example: with basefolder "Settings", system "MAME" gives "Settings\MAME\Bezel.ini",
            // and system "Global" gives "Settings\Global Bezel.ini".
            filename = (isGlobalSystem()) ? (basefolder + "\\Global Bezel.ini") : basefolder + "\\" + systemname + "\\Bezel.ini";
            // The splash message is shown only while the main window is still starting.
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename);
            // inif must point at the new file before it is read or written. Every setter and
            // loader uses it.
            inif = new IniFile(filename);
            // The lists are adjusted before the values are read, so a stored use_global value
            // already has a matching item when the bindings receive the new values.
            fillListOptions();
            // readIniValues runs last, once inif and the lists are ready. It may create the file,
            // so choosing a new system can write a fresh Bezel.ini to disk during the name change
            // itself.
            readIniValues();
        }

        /// <summary>
        /// Setters save each change immediately, so rereading the file loses no pending edits. It
        /// only picks up changes made outside this object.
        /// </summary>
        public void reloadIni()
        {
            // Rereads from filename and raises a change notification for every value. If the file
            // was deleted since the last load, readIniValues first recreates it from the template.
            readIniValues();
        }

        private void readIniValues()
        {
            // The existence check decides between reading real values and loading empty strings.
            // It is passed down to both load helpers, so they never open a file that is absent.
            bool fileexists = File.Exists(filename);
            // A missing file is created from the built-in defaults, so a new system starts with a
            // full set of keys.
            if (!fileexists)
            {
                // A per-system folder may not exist yet, so it is created before the template is
                // written. CreateDirectory does nothing when the folder is already there.
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                // The global file and per-system files start from different built-in templates.
                String file_content = (isGlobalSystem()) ? Resources.Global_Bezel : Resources.Bezel;
                // No method in this class catches exceptions. If CreateDirectory or this write
                // throws during a system change, the new name and inif are already in place, but
                // the old values stay loaded.
                FileUtils.WriteStringToFile(file_content, filename);
                // The file is checked again after writing. If it still is not there, every value
                // loads as an empty string instead of being read from a missing file.
                fileexists = File.Exists(filename);
            }

            // Bezel values load before instruction card values. Each helper raises its own
            // notifications, so bindings get the bezel group first.
            loadBezelOptions(fileexists);
            loadICOptions(fileexists);
        }

        /// <summary>
        /// This private overload serves both a full reload and the refresh after
        /// loadBezelOptions(string, bool) has written keys. With fileexists false, every bezel
        /// field becomes an empty string.
        /// </summary>
        private void loadBezelOptions(bool fileexists)
        {

            // Backing fields are assigned directly, not through the setters, so loading never
            // writes the values back to the INI.
            _bezelsupportedimagefiles = (fileexists) ? inif.IniReadValue("Settings", "Bezel_Supported_Image_Files") : "";
            _gamemonitor = (fileexists) ? inif.IniReadValue("Settings", "Game_Monitor") : "";
            _bezeltransitionduration = (fileexists) ? inif.IniReadValue("Bezel Change", "Bezel_Transition_Duration") : "";
            _bezelsaveselected = (fileexists) ? inif.IniReadValue("Bezel Change", "Bezel_Save_Selected") : "";
            _bezelextraFSbezel = (fileexists) ? inif.IniReadValue("Bezel Change", "Extra_FullScreen_Bezel") : "";
            _bezelbgchangetimer = (fileexists) ? inif.IniReadValue("Background", "Background_Change_Timer") : "";
            _bezelbgtransitionanimation = (fileexists) ? inif.IniReadValue("Background", "Background_Transition_Animation") : "";
            _bezelbgtransitionduration = (fileexists) ? inif.IniReadValue("Background", "Background_Transition_Duration") : "";
            _bezelusebackgrounds = (fileexists) ? inif.IniReadValue("Background", "Use_Backgrounds") : "";
            _bezelnextbezelkey = (fileexists) ? inif.IniReadValue("Bezel Change Keys", "Next_Bezel_Key") : "";
            _bezelpreviousbezelkey = (fileexists) ? inif.IniReadValue("Bezel Change Keys", "Previous_Bezel_Key") : "";

            // The names must match the public property names exactly, since bindings match on the
            // string.
            NotifyPropertyChanged("bezelsupportedimagefiles");
            // One notification is raised per field even when the value did not change, so a reload
            // always refreshes every bound control.
            NotifyPropertyChanged("gamemonitor");
            NotifyPropertyChanged("bezeltransitionduration");
            NotifyPropertyChanged("bezelsaveselected");
            NotifyPropertyChanged("bezelextraFSbezel");
            NotifyPropertyChanged("bezelbgchangetimer");
            NotifyPropertyChanged("bezelbgtransitionanimation");
            NotifyPropertyChanged("bezelbgtransitionduration");
            NotifyPropertyChanged("bezelusebackgrounds");
            NotifyPropertyChanged("bezelnextbezelkey");
            NotifyPropertyChanged("bezelpreviousbezelkey");
        }

        /// <summary>
        /// Reads a fixed set of 34 keys across six sections: Instruction Cards General Settings,
        /// Menu, Visibility, and Keys Change Mode 1 to 3. Keys in other sections are not loaded
        /// into properties, though the IC copy methods still carry them.
        /// </summary>
        private void loadICOptions(bool fileexists)
        {

            // Every section other than the four bezel sections is read here as instruction card
            // settings.
            _bezelICpositions = (fileexists) ? inif.IniReadValue("Instruction Cards General Settings", "IC_Positions") : "";
            _bezelICtransitionanimation = (fileexists) ? inif.IniReadValue("Instruction Cards General Settings", "IC_Transition_Animation") : "";
            _bezelICtransitionduration = (fileexists) ? inif.IniReadValue("Instruction Cards General Settings", "IC_Transition_Duration") : "";
            _bezelICenabletransitionsound = (fileexists) ? inif.IniReadValue("Instruction Cards General Settings", "IC_Enable_Transition_Sound") : "";
            _bezelICscalefactor = (fileexists) ? inif.IniReadValue("Instruction Cards General Settings", "IC_Scale_Factor") : "";
            _bezelICsaveselected = (fileexists) ? inif.IniReadValue("Instruction Cards General Settings", "IC_Save_Selected") : "";
            _bezelICleftmenupositions = (fileexists) ? inif.IniReadValue("Instruction Cards Menu", "IC_Left_Menu_Positions") : "";
            _bezelICleftmenunumberoflistitems = (fileexists) ? inif.IniReadValue("Instruction Cards Menu", "IC_Left_Menu_Number_of_List_Items") : "";
            _bezelICrightmenupositions = (fileexists) ? inif.IniReadValue("Instruction Cards Menu", "IC_Right_Menu_Positions") : "";
            _bezelICrightmenunumberoflistitems = (fileexists) ? inif.IniReadValue("Instruction Cards Menu", "IC_Right_Menu_Number_of_List_Items") : "";
            _bezelICtogglevisibilitykey = (fileexists) ? inif.IniReadValue("Instruction Cards Visibility", "IC_Toggle_Visibility_Key") : "";
            _bezelICdisplayrandomonstartup = (fileexists) ? inif.IniReadValue("Instruction Cards Visibility", "IC_Display_Card_on_Startup") : "";
            _bezelICrandomslideshowtimer = (fileexists) ? inif.IniReadValue("Instruction Cards Visibility", "IC_Random_Slide_Show_Timer") : "";
            _bezelICleftmenukey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 1", "IC_Left_Menu_Key") : "";
            _bezelICrightmenukey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 1", "IC_Right_Menu_Key") : "";
            _bezelICchangeactiveICkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 2", "IC_Change_Active_Instruction_Card_Key") : "";
            _bezelICpreviousICkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 2", "IC_Previous_Instruction_Card_Key") : "";
            _bezelICnextICkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 2", "IC_Next_Instruction_Card_Key") : "";
            // Mode 3 holds a previous key and a next key for each of eight cards, numbered 1 to 8
            // in the key names. The previous keys are read first, then the next keys.
            _bezelIC1previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_1_Previous_Key") : "";
            _bezelIC2previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_2_Previous_Key") : "";
            _bezelIC3previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_3_Previous_Key") : "";
            _bezelIC4previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_4_Previous_Key") : "";
            _bezelIC5previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_5_Previous_Key") : "";
            _bezelIC6previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_6_Previous_Key") : "";
            _bezelIC7previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_7_Previous_Key") : "";
            _bezelIC8previouskey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_8_Previous_Key") : "";
            _bezelIC1nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_1_Next_Key") : "";
            _bezelIC2nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_2_Next_Key") : "";
            _bezelIC3nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_3_Next_Key") : "";
            _bezelIC4nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_4_Next_Key") : "";
            _bezelIC5nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_5_Next_Key") : "";
            _bezelIC6nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_6_Next_Key") : "";
            _bezelIC7nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_7_Next_Key") : "";
            _bezelIC8nextkey = (fileexists) ? inif.IniReadValue("Instruction Cards Keys Change Mode 3", "IC_8_Next_Key") : "";

            // The notifications follow the same order as the reads above. Each string must match
            // its public property name for bindings to pick it up.
            NotifyPropertyChanged("bezelICpositions");
            NotifyPropertyChanged("bezelICtransitionanimation");
            NotifyPropertyChanged("bezelICtransitionduration");
            NotifyPropertyChanged("bezelICenabletransitionsound");
            NotifyPropertyChanged("bezelICscalefactor");
            NotifyPropertyChanged("bezelICsaveselected");
            NotifyPropertyChanged("bezelICleftmenupositions");
            NotifyPropertyChanged("bezelICleftmenunumberoflistitems");
            NotifyPropertyChanged("bezelICrightmenupositions");
            NotifyPropertyChanged("bezelICrightmenunumberoflistitems");
            NotifyPropertyChanged("bezelICtogglevisibilitykey");
            NotifyPropertyChanged("bezelICdisplayrandomonstartup");
            NotifyPropertyChanged("bezelICrandomslideshowtimer");
            NotifyPropertyChanged("bezelICleftmenukey");
            NotifyPropertyChanged("bezelICrightmenukey");
            NotifyPropertyChanged("bezelICchangeactiveICkey");
            NotifyPropertyChanged("bezelICpreviousICkey");
            NotifyPropertyChanged("bezelICnextICkey");
            NotifyPropertyChanged("bezelIC1previouskey");
            NotifyPropertyChanged("bezelIC2previouskey");
            NotifyPropertyChanged("bezelIC3previouskey");
            NotifyPropertyChanged("bezelIC4previouskey");
            NotifyPropertyChanged("bezelIC5previouskey");
            NotifyPropertyChanged("bezelIC6previouskey");
            NotifyPropertyChanged("bezelIC7previouskey");
            NotifyPropertyChanged("bezelIC8previouskey");
            NotifyPropertyChanged("bezelIC1nextkey");
            NotifyPropertyChanged("bezelIC2nextkey");
            NotifyPropertyChanged("bezelIC3nextkey");
            NotifyPropertyChanged("bezelIC4nextkey");
            NotifyPropertyChanged("bezelIC5nextkey");
            NotifyPropertyChanged("bezelIC6nextkey");
            NotifyPropertyChanged("bezelIC7nextkey");
            NotifyPropertyChanged("bezelIC8nextkey");
        }

        /// <summary>
        /// Resets every bezel setting: the global system gets the built-in defaults, and other
        /// systems get use_global.
        /// </summary>
        public void resetBezelToGlobal()
        {
            // A property is assigned only when its value differs, so a reset on a file already at
            // its defaults writes nothing and raises no notifications. All eleven bezel properties
            // loaded by loadBezelOptions(bool) are covered below.
            bool isGlobal = (isGlobalSystem());
            // For the global system the defaults come from the built-in Global_Bezel template, not
            // from the file on disk. For any other system the parser stays null, and every ternary
            // below takes the USE_GLOBAL branch, so GetSetting is never called on null.
            IniParser global = (isGlobal) ? new IniParser(FileUtils.ToStream(Resources.Global_Bezel)) : null;

            // Each assignment goes through the property setter, so a reset writes every changed
            // key to the INI and raises PropertyChanged. For a system such as "MAME" the result is
            // Bezel_Transition_Duration=use_global in that system's Bezel.ini.
            if (bezeltransitionduration.CompareTo((isGlobal) ? global.GetSetting("Bezel Change", "Bezel_Transition_Duration") : USE_GLOBAL) != 0) bezeltransitionduration = (isGlobal) ? global.GetSetting("Bezel Change", "Bezel_Transition_Duration") : USE_GLOBAL;
            if (bezelsupportedimagefiles.CompareTo((isGlobal) ? global.GetSetting("Settings", "Bezel_Supported_Image_Files") : USE_GLOBAL) != 0) bezelsupportedimagefiles = (isGlobal) ? global.GetSetting("Settings", "Bezel_Supported_Image_Files") : USE_GLOBAL;
            // If GetSetting gives null for a key, CompareTo(null) returns a positive value and the
            // assignment runs. The setter then drops the null, so that key keeps its current
            // value.
            if (gamemonitor.CompareTo((isGlobal) ? global.GetSetting("Settings", "Game_Monitor") : USE_GLOBAL) != 0) gamemonitor = (isGlobal) ? global.GetSetting("Settings", "Game_Monitor") : USE_GLOBAL;

            // Example for the global system: the file holds Bezel_Save_Selected=true and the
            // template holds false. CompareTo is nonzero, the setter runs, and the file gets false
            // along with a bezelsaveselected notification.
            if (bezelsaveselected.CompareTo((isGlobal) ? global.GetSetting("Bezel Change", "Bezel_Save_Selected") : USE_GLOBAL) != 0) bezelsaveselected = (isGlobal) ? global.GetSetting("Bezel Change", "Bezel_Save_Selected") : USE_GLOBAL;
            if (bezelextraFSbezel.CompareTo((isGlobal) ? global.GetSetting("Bezel Change", "Extra_FullScreen_Bezel") : USE_GLOBAL) != 0) bezelextraFSbezel = (isGlobal) ? global.GetSetting("Bezel Change", "Extra_FullScreen_Bezel") : USE_GLOBAL;
            if (bezelbgchangetimer.CompareTo((isGlobal) ? global.GetSetting("Background", "Background_Change_Timer") : USE_GLOBAL) != 0) bezelbgchangetimer = (isGlobal) ? global.GetSetting("Background", "Background_Change_Timer") : USE_GLOBAL;
            if (bezelbgtransitionanimation.CompareTo((isGlobal) ? global.GetSetting("Background", "Background_Transition_Animation") : USE_GLOBAL) != 0) bezelbgtransitionanimation = (isGlobal) ? global.GetSetting("Background", "Background_Transition_Animation") : USE_GLOBAL;
            if (bezelbgtransitionduration.CompareTo((isGlobal) ? global.GetSetting("Background", "Background_Transition_Duration") : USE_GLOBAL) != 0) bezelbgtransitionduration = (isGlobal) ? global.GetSetting("Background", "Background_Transition_Duration") : USE_GLOBAL;

            // For a per-system file that already reads use_global here, the comparison is zero and
            // the line does nothing. Only keys holding their own value are rewritten.
            if (bezelusebackgrounds.CompareTo((isGlobal) ? global.GetSetting("Background", "Use_Backgrounds") : USE_GLOBAL) != 0) bezelusebackgrounds = (isGlobal) ? global.GetSetting("Background", "Use_Backgrounds") : USE_GLOBAL;
            if (bezelnextbezelkey.CompareTo((isGlobal) ? global.GetSetting("Bezel Change Keys", "Next_Bezel_Key") : USE_GLOBAL) != 0) bezelnextbezelkey = (isGlobal) ? global.GetSetting("Bezel Change Keys", "Next_Bezel_Key") : USE_GLOBAL;
            if (bezelpreviousbezelkey.CompareTo((isGlobal) ? global.GetSetting("Bezel Change Keys", "Previous_Bezel_Key") : USE_GLOBAL) != 0) bezelpreviousbezelkey = (isGlobal) ? global.GetSetting("Bezel Change Keys", "Previous_Bezel_Key") : USE_GLOBAL;
        }

        /// <summary>
        /// Resets every instruction card setting with the same rule as resetBezelToGlobal.
        /// </summary>
        public void resetICToGlobal()
        {
            // All 34 instruction card properties loaded by loadICOptions(bool) are handled below,
            // each compared and then assigned only when it differs.
            bool isGlobal = (isGlobalSystem());
            // Same rule as the bezel reset. The global system gets the template values and every
            // other system gets use_global. Only the instruction card sections are touched here.
            IniParser global = (isGlobal) ? new IniParser(FileUtils.ToStream(Resources.Global_Bezel)) : null;

            // Example for a per-system file: if IC_Positions holds topLeft, it differs from
            // use_global. The setter writes IC_Positions=use_global and raises bezelICpositions.
            if (bezelICpositions.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Positions") : USE_GLOBAL) != 0) bezelICpositions = (isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Positions") : USE_GLOBAL;
            if (bezelICtransitionanimation.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Transition_Animation") : USE_GLOBAL) != 0) bezelICtransitionanimation = (isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Transition_Animation") : USE_GLOBAL;
            if (bezelICtransitionduration.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Transition_Duration") : USE_GLOBAL) != 0) bezelICtransitionduration = (isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Transition_Duration") : USE_GLOBAL;
            if (bezelICenabletransitionsound.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Enable_Transition_Sound") : USE_GLOBAL) != 0) bezelICenabletransitionsound = (isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Enable_Transition_Sound") : USE_GLOBAL;
            // bezelICscalefactor and bezelICsaveselected ignore empty strings. For the global
            // system, an empty template value for either key leaves that key as it was.
            if (bezelICscalefactor.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Scale_Factor") : USE_GLOBAL) != 0) bezelICscalefactor = (isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Scale_Factor") : USE_GLOBAL;
            if (bezelICsaveselected.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Save_Selected") : USE_GLOBAL) != 0) bezelICsaveselected = (isGlobal) ? global.GetSetting("Instruction Cards General Settings", "IC_Save_Selected") : USE_GLOBAL;
            if (bezelICleftmenupositions.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Left_Menu_Positions") : USE_GLOBAL) != 0) bezelICleftmenupositions = (isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Left_Menu_Positions") : USE_GLOBAL;
            if (bezelICleftmenunumberoflistitems.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Left_Menu_Number_of_List_Items") : USE_GLOBAL) != 0) bezelICleftmenunumberoflistitems = (isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Left_Menu_Number_of_List_Items") : USE_GLOBAL;
            if (bezelICrightmenupositions.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Right_Menu_Positions") : USE_GLOBAL) != 0) bezelICrightmenupositions = (isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Right_Menu_Positions") : USE_GLOBAL;
            if (bezelICrightmenunumberoflistitems.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Right_Menu_Number_of_List_Items") : USE_GLOBAL) != 0) bezelICrightmenunumberoflistitems = (isGlobal) ? global.GetSetting("Instruction Cards Menu", "IC_Right_Menu_Number_of_List_Items") : USE_GLOBAL;
            if (bezelICtogglevisibilitykey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Visibility", "IC_Toggle_Visibility_Key") : USE_GLOBAL) != 0) bezelICtogglevisibilitykey = (isGlobal) ? global.GetSetting("Instruction Cards Visibility", "IC_Toggle_Visibility_Key") : USE_GLOBAL;
            // For a per-system file this stores use_global, the same text as the item
            // fillListOptions appends to bezelICdisplayrandomonstartup_options for such systems.
            if (bezelICdisplayrandomonstartup.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Visibility", "IC_Display_Card_on_Startup") : USE_GLOBAL) != 0) bezelICdisplayrandomonstartup = (isGlobal) ? global.GetSetting("Instruction Cards Visibility", "IC_Display_Card_on_Startup") : USE_GLOBAL;
            if (bezelICrandomslideshowtimer.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Visibility", "IC_Random_Slide_Show_Timer") : USE_GLOBAL) != 0) bezelICrandomslideshowtimer = (isGlobal) ? global.GetSetting("Instruction Cards Visibility", "IC_Random_Slide_Show_Timer") : USE_GLOBAL;
            if (bezelICleftmenukey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 1", "IC_Left_Menu_Key") : USE_GLOBAL) != 0) bezelICleftmenukey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 1", "IC_Left_Menu_Key") : USE_GLOBAL;
            if (bezelICrightmenukey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 1", "IC_Right_Menu_Key") : USE_GLOBAL) != 0) bezelICrightmenukey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 1", "IC_Right_Menu_Key") : USE_GLOBAL;
            if (bezelICchangeactiveICkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 2", "IC_Change_Active_Instruction_Card_Key") : USE_GLOBAL) != 0) bezelICchangeactiveICkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 2", "IC_Change_Active_Instruction_Card_Key") : USE_GLOBAL;
            if (bezelICpreviousICkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 2", "IC_Previous_Instruction_Card_Key") : USE_GLOBAL) != 0) bezelICpreviousICkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 2", "IC_Previous_Instruction_Card_Key") : USE_GLOBAL;
            if (bezelICnextICkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 2", "IC_Next_Instruction_Card_Key") : USE_GLOBAL) != 0) bezelICnextICkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 2", "IC_Next_Instruction_Card_Key") : USE_GLOBAL;
            // The sixteen Mode 3 keys follow: previous keys 1 to 8, then next keys 1 to 8, each
            // compared and reset on its own.
            if (bezelIC1previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_1_Previous_Key") : USE_GLOBAL) != 0) bezelIC1previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_1_Previous_Key") : USE_GLOBAL;
            if (bezelIC2previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_2_Previous_Key") : USE_GLOBAL) != 0) bezelIC2previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_2_Previous_Key") : USE_GLOBAL;
            if (bezelIC3previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_3_Previous_Key") : USE_GLOBAL) != 0) bezelIC3previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_3_Previous_Key") : USE_GLOBAL;
            if (bezelIC4previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_4_Previous_Key") : USE_GLOBAL) != 0) bezelIC4previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_4_Previous_Key") : USE_GLOBAL;
            if (bezelIC5previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_5_Previous_Key") : USE_GLOBAL) != 0) bezelIC5previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_5_Previous_Key") : USE_GLOBAL;
            if (bezelIC6previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_6_Previous_Key") : USE_GLOBAL) != 0) bezelIC6previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_6_Previous_Key") : USE_GLOBAL;
            if (bezelIC7previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_7_Previous_Key") : USE_GLOBAL) != 0) bezelIC7previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_7_Previous_Key") : USE_GLOBAL;
            if (bezelIC8previouskey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_8_Previous_Key") : USE_GLOBAL) != 0) bezelIC8previouskey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_8_Previous_Key") : USE_GLOBAL;
            if (bezelIC1nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_1_Next_Key") : USE_GLOBAL) != 0) bezelIC1nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_1_Next_Key") : USE_GLOBAL;
            if (bezelIC2nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_2_Next_Key") : USE_GLOBAL) != 0) bezelIC2nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_2_Next_Key") : USE_GLOBAL;
            if (bezelIC3nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_3_Next_Key") : USE_GLOBAL) != 0) bezelIC3nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_3_Next_Key") : USE_GLOBAL;
            if (bezelIC4nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_4_Next_Key") : USE_GLOBAL) != 0) bezelIC4nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_4_Next_Key") : USE_GLOBAL;
            if (bezelIC5nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_5_Next_Key") : USE_GLOBAL) != 0) bezelIC5nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_5_Next_Key") : USE_GLOBAL;
            if (bezelIC6nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_6_Next_Key") : USE_GLOBAL) != 0) bezelIC6nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_6_Next_Key") : USE_GLOBAL;
            if (bezelIC7nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_7_Next_Key") : USE_GLOBAL) != 0) bezelIC7nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_7_Next_Key") : USE_GLOBAL;
            if (bezelIC8nextkey.CompareTo((isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_8_Next_Key") : USE_GLOBAL) != 0) bezelIC8nextkey = (isGlobal) ? global.GetSetting("Instruction Cards Keys Change Mode 3", "IC_8_Next_Key") : USE_GLOBAL;
        }

        /// <summary>
        /// Copies bezel section keys from another INI file into this one.
        /// </summary>
        public void loadBezelOptions(string sourceFileName, bool onlycopymatching)
        {
            // A missing source file is ignored silently. Nothing is written and nothing is
            // reloaded.
            if (File.Exists(sourceFileName))
            {
                // Records whether any key was written, so the bezel fields are reloaded only when
                // the file was touched.
                bool changed = false;
                // The source file gets its own IniFile and is only read from. This object's inif
                // is only written to.
                IniFile source = new IniFile(sourceFileName);
                List<string> keyssource;
                List<string> keystarget;
                // Only the four bezelSections are visited, in array order. Source sections outside
                // them are ignored here and are the business of loadICOptions(string, bool).
                foreach (string section in bezelSections)
                {
                    keyssource = source.GetKeys(section);
                    keystarget = inif.GetKeys(section);
                    // Example: source Settings has Game_Monitor and Foo, this file has only
                    // Game_Monitor. With onlycopymatching true just Game_Monitor is copied; with
                    // false both are, and Foo is added. List.Contains compares strings exactly, so
                    // Game_monitor and Game_Monitor count as different keys.
                    foreach (string key in keyssource)
                    {
                        // With onlycopymatching set, only keys already present in the same section
                        // of this file are copied. Otherwise every source key is written, which
                        // adds keys this file did not have.
                        if (keystarget.Contains(key) || !onlycopymatching)
                        {
                            changed = true;
                            // This writes straight to the file and bypasses the property setters.
                            // The backing fields are stale until the reload below.
                            inif.IniWriteValue(section, key, source.IniReadValue(section, key));
                        }
                    }
                }
                if (changed)
                {
                    // The reload runs only when at least one key was written. It refreshes every
                    // bezel field from disk and notifies bindings. A key counts as written even if
                    // its value was already equal.
                    loadBezelOptions(true);
                }
            }
        }

        /// <summary>
        /// Copies instruction card section keys from another INI file into this one.
        /// </summary>
        public void loadICOptions(string sourceFileName, bool onlycopymatching)
        {
            // As in the bezel overload, a missing source file makes this call do nothing.
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile source = new IniFile(sourceFileName);
                // Two readers open the same source file. The parser lists its sections, and the
                // IniFile reads each section's keys and values.
                IniParser sourceparser = new IniParser(sourceFileName);
                List<string> keyssource;
                List<string> keystarget;
                // Sections are taken from the source only. An instruction card section present in
                // this file but absent from the source is left untouched.
                string[] sectionsICSource = sourceparser.EnumSections();
                foreach (string section in sectionsICSource)
                {
                    // Any section that is not one of the four bezel sections counts as an
                    // instruction card section. The match ignores case, so "settings" is skipped
                    // like "Settings".
                    if (!bezelSections.Contains(section, StringComparer.InvariantCultureIgnoreCase))
                    {
                        keyssource = source.GetKeys(section);
                        keystarget = inif.GetKeys(section);
                        foreach (string key in keyssource)
                        {
                            // Same rule as the bezel overload. With onlycopymatching set, a
                            // section this file lacks has no keys to match, so nothing from it is
                            // copied.
                            if (keystarget.Contains(key) || !onlycopymatching)
                            {
                                changed = true;
                                inif.IniWriteValue(section, key, source.IniReadValue(section, key));
                            }
                        }
                    }
                }
                if (changed)
                {
                    // Only the instruction card fields are reread, since no bezel section was
                    // written by this method.
                    loadICOptions(true);
                }
            }
        }

        /// <summary>
        /// Writes this file's bezel settings into another INI file.
        /// </summary>
        public void copyBezelOptions(string targetFileName)
        {
            // Only keys present in this file's bezel sections are written to the target. Keys the
            // target has and this file lacks are left in place.
            IniFile target = new IniFile(targetFileName);
            // Values come from this object's inif, so what gets copied is the current system's
            // file on disk. It matches the properties because every setter writes immediately.
            foreach (string section in bezelSections)
            {
                List<string> keyssource = inif.GetKeys(section);
                // There is no onlycopymatching choice here. Every bezel key of this file is
                // written, whether or not the target already has it.
                foreach (string key in keyssource)
                {
                    // Each key costs one read from this file and one write to the target, both at
                    // the moment of copying.
                    target.IniWriteValue(section,key,inif.IniReadValue(section,key));
                }
            }
        }

        /// <summary>
        /// Writes this file's instruction card settings into another INI file.
        /// </summary>
        public void copyICOptions(string targetFileName)
        {
            // IC options are every section outside bezelSections, compared without regard to case.
            // As in copyBezelOptions, keys are added or overwritten and none are removed.
            IniFile target = new IniFile(targetFileName);
            // Sections are listed by parsing the file at filename, the same file inif is bound to.
            IniParser sourceparser = new IniParser(filename);
            string[] sectionsICSource = sourceparser.EnumSections();
            // As in copyBezelOptions, every key of every instruction card section is written, with
            // no matching option.
            foreach (string section in sectionsICSource)
            {
                if (!bezelSections.Contains(section, StringComparer.InvariantCultureIgnoreCase))
                {
                    // Keys and values for each listed section come from inif, so section names
                    // from the parser are used to address the same file again.
                    List<string> keyssource = inif.GetKeys(section);
                    foreach (string key in keyssource)
                    {
                        target.IniWriteValue(section, key, inif.IniReadValue(section, key));                       
                    }
                }
            }
        }

        /// <summary>
        /// Keeps use_global offered only where a global file exists to fall back on.
        /// </summary>
        private void fillListOptions()
        {
            // Runs on every system change. Switching from a per-system file to the global one
            // removes use_global, and switching back appends it again at the end of each list.
            if (isGlobalSystem())
            {
                // The global file has nothing to fall back on, so use_global is taken out of every
                // choice list.
                if (boolean_options.Contains(USE_GLOBAL)) { boolean_options.Remove(USE_GLOBAL); }
                // The same use_global_object instance is always added and removed. Contains and
                // Remove therefore find it even if ComboBoxItemString compares by reference.
                if (bgtransitionanimation_options.Contains(use_global_object)) { bgtransitionanimation_options.Remove(use_global_object); }
                if (positions_options.Contains(use_global_object)) { positions_options.Remove(use_global_object); }
                if (transitionanimation_options.Contains(use_global_object)) { transitionanimation_options.Remove(use_global_object); }
                if (scalefactor_options.Contains(use_global_object)) { scalefactor_options.Remove(use_global_object); }
                if (bezelICdisplayrandomonstartup_options.Contains(use_global_object)) { bezelICdisplayrandomonstartup_options.Remove(use_global_object); }
}
            else
            {
                // For a per-system file use_global is appended once at the end of each list. The
                // Contains checks keep repeated system switches from adding it twice.
                if (!boolean_options.Contains(USE_GLOBAL)) { boolean_options.Add(USE_GLOBAL); }
                // The ComboBoxItemString lists use the use_global_object instance, while
                // boolean_options uses the USE_GLOBAL string. Both carry the text use_global.
                if (!bgtransitionanimation_options.Contains(use_global_object)) { bgtransitionanimation_options.Add(use_global_object); }
                if (!positions_options.Contains(use_global_object)) { positions_options.Add(use_global_object); }
                if (!transitionanimation_options.Contains(use_global_object)) { transitionanimation_options.Add(use_global_object); }
                if (!scalefactor_options.Contains(use_global_object)) { scalefactor_options.Add(use_global_object); }
                if (!bezelICdisplayrandomonstartup_options.Contains(use_global_object)) { bezelICdisplayrandomonstartup_options.Add(use_global_object); }
            }
        }

        /// <summary>
        /// Raised by the load helpers for every value, by the setters for each real change, and by
        /// systemname when the system changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised for loads and for setter changes alike.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            // With no handler attached, nothing is raised, but loads and setters still update the
            // fields and the file.
            if (PropertyChanged != null)
            {
                // Handlers run synchronously. A handler that assigns another property here gets
                // that write done before the calling setter returns.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _bezelsupportedimagefiles = "";
        /// <summary>
        /// Mirrors Bezel_Supported_Image_Files in the Settings section. Settings is one of the
        /// bezelSections, so this key is carried by copyBezelOptions and loadBezelOptions(string,
        /// bool) and reset by resetBezelToGlobal. The value is stored as raw text, and no list
        /// format is checked.
        /// </summary>
        public string bezelsupportedimagefiles
        {
            get
            {
                return _bezelsupportedimagefiles;
            }
            set
            {
                // Setter pattern used by every property below: null is ignored, and an equal value
                // skips both the write and the notification. The field is updated first, so the
                // INI write sends the new value. The change is saved to disk at once.
                if (value != null && _bezelsupportedimagefiles != value)
                {
                    _bezelsupportedimagefiles = value;
                    inif.IniWriteValue("Settings", "Bezel_Supported_Image_Files", bezelsupportedimagefiles);
                    NotifyPropertyChanged("bezelsupportedimagefiles");
                }
            }
        }

        private string _gamemonitor = "";
        /// <summary>
        /// Mirrors Game_Monitor in Settings. Like every property here it is a string, so whatever
        /// is assigned, use_global included, is written without parsing.
        /// </summary>
        public string gamemonitor
        {
            get
            {
                return _gamemonitor;
            }
            set
            {
                if (value != null && _gamemonitor != value)
                {
                    _gamemonitor = value;
                    inif.IniWriteValue("Settings", "Game_Monitor", gamemonitor);
                    NotifyPropertyChanged("gamemonitor");
                }
            }
        }

        private string _bezeltransitionduration = "";
        /// <summary>
        /// Mirrors Bezel_Transition_Duration in Bezel Change. The text is stored as it is, and
        /// nothing converts it to a number, so 500 and use_global are written alike.
        /// </summary>
        public string bezeltransitionduration
        {
            get
            {
                return _bezeltransitionduration;
            }
            set
            {
                if (value != null && _bezeltransitionduration != value)
                {
                    _bezeltransitionduration = value;
                    inif.IniWriteValue("Bezel Change", "Bezel_Transition_Duration", bezeltransitionduration);
                    NotifyPropertyChanged("bezeltransitionduration");
                }
            }
        }

        private string _bezelsaveselected = "";
        /// <summary>
        /// Mirrors Bezel_Save_Selected in Bezel Change. Unlike bezelICsaveselected, this setter
        /// accepts an empty string, so clearing it writes an empty key.
        /// </summary>
        public string bezelsaveselected
        {
            get
            {
                return _bezelsaveselected;
            }
            set
            {
                if (value != null && _bezelsaveselected != value)
                {
                    _bezelsaveselected = value;
                    inif.IniWriteValue("Bezel Change", "Bezel_Save_Selected", bezelsaveselected);
                    NotifyPropertyChanged("bezelsaveselected");
                }
            }
        }

        private string _bezelextraFSbezel = "";
        /// <summary>
        /// Mirrors Extra_FullScreen_Bezel in the Bezel Change section, covered by the bezel reset,
        /// load and copy methods.
        /// </summary>
        public string bezelextraFSbezel
        {
            get
            {
                return _bezelextraFSbezel;
            }
            set
            {
                if (value != null && _bezelextraFSbezel != value)
                {
                    _bezelextraFSbezel = value;
                    inif.IniWriteValue("Bezel Change", "Extra_FullScreen_Bezel", bezelextraFSbezel);
                    NotifyPropertyChanged("bezelextraFSbezel");
                }
            }
        }

        private string _bezelbgchangetimer = "";
        /// <summary>
        /// Mirrors Background_Change_Timer in Background. resetBezelToGlobal sets it to use_global
        /// for a per-system file, or to the Global_Bezel template value for the global file.
        /// </summary>
        public string bezelbgchangetimer
        {
            get
            {
                return _bezelbgchangetimer;
            }
            set
            {
                if (value != null && _bezelbgchangetimer != value)
                {
                    _bezelbgchangetimer = value;
                    inif.IniWriteValue("Background", "Background_Change_Timer", bezelbgchangetimer);
                    NotifyPropertyChanged("bezelbgchangetimer");
                }
            }
        }

        private string _bezelbgtransitionanimation = "";
        /// <summary>
        /// Mirrors Background_Transition_Animation. bgtransitionanimation_options offers fade and
        /// none, plus use_global for per-system files, but the setter itself accepts any text.
        /// </summary>
        public string bezelbgtransitionanimation
        {
            get
            {
                return _bezelbgtransitionanimation;
            }
            set
            {
                if (value != null && _bezelbgtransitionanimation != value)
                {
                    _bezelbgtransitionanimation = value;
                    inif.IniWriteValue("Background", "Background_Transition_Animation", bezelbgtransitionanimation);
                    NotifyPropertyChanged("bezelbgtransitionanimation");
                }
            }
        }

        private string _bezelbgtransitionduration = "";
        /// <summary>
        /// Mirrors Background_Transition_Duration in Background. It is separate from
        /// Bezel_Transition_Duration, which lives in Bezel Change and has its own property.
        /// </summary>
        public string bezelbgtransitionduration
        {
            get
            {
                return _bezelbgtransitionduration;
            }
            set
            {
                if (value != null && _bezelbgtransitionduration != value)
                {
                    _bezelbgtransitionduration = value;
                    inif.IniWriteValue("Background", "Background_Transition_Duration", bezelbgtransitionduration);
                    NotifyPropertyChanged("bezelbgtransitionduration");
                }
            }
        }

        private string _bezelusebackgrounds = "";
        /// <summary>
        /// Mirrors Use_Backgrounds in Background. The setter does not limit it to the values in
        /// boolean_options.
        /// </summary>
        public string bezelusebackgrounds
        {
            get
            {
                return _bezelusebackgrounds;
            }
            set
            {
                if (value != null && _bezelusebackgrounds != value)
                {
                    _bezelusebackgrounds = value;
                    inif.IniWriteValue("Background", "Use_Backgrounds", bezelusebackgrounds);
                    NotifyPropertyChanged("bezelusebackgrounds");
                }
            }
        }

        private string _bezelnextbezelkey = "";
        /// <summary>
        /// Mirrors Next_Bezel_Key in Bezel Change Keys, the last of the four bezelSections. The key
        /// text is stored exactly as given.
        /// </summary>
        public string bezelnextbezelkey
        {
            get
            {
                return _bezelnextbezelkey;
            }
            set
            {
                if (value != null && _bezelnextbezelkey != value)
                {
                    _bezelnextbezelkey = value;
                    inif.IniWriteValue("Bezel Change Keys", "Next_Bezel_Key", bezelnextbezelkey);
                    NotifyPropertyChanged("bezelnextbezelkey");
                }
            }
        }

        private string _bezelpreviousbezelkey = "";
        /// <summary>
        /// Mirrors Previous_Bezel_Key. It and Next_Bezel_Key are the only keys
        /// loadBezelOptions(bool) reads from Bezel Change Keys, but the bezel copy methods also
        /// carry any other keys in that section.
        /// </summary>
        public string bezelpreviousbezelkey
        {
            get
            {
                return _bezelpreviousbezelkey;
            }
            set
            {
                if (value != null && _bezelpreviousbezelkey != value)
                {
                    _bezelpreviousbezelkey = value;
                    inif.IniWriteValue("Bezel Change Keys", "Previous_Bezel_Key", bezelpreviousbezelkey);
                    NotifyPropertyChanged("bezelpreviousbezelkey");
                }
            }
        }

        private string _bezelICpositions = "";
        /// <summary>
        /// First of the instruction card properties. Instruction Cards General Settings is outside
        /// bezelSections, so this key is carried by copyICOptions and loadICOptions(string, bool)
        /// and reset by resetICToGlobal.
        /// </summary>
        public string bezelICpositions
        {
            get
            {
                return _bezelICpositions;
            }
            set
            {
                if (value != null && _bezelICpositions != value)
                {
                    _bezelICpositions = value;
                    inif.IniWriteValue("Instruction Cards General Settings", "IC_Positions", bezelICpositions);
                    NotifyPropertyChanged("bezelICpositions");
                }
            }
        }

        private string _bezelICtransitionanimation = "";
        /// <summary>
        /// Mirrors IC_Transition_Animation. transitionanimation_options holds none, fade, slideIn
        /// and slideOutandIn, plus use_global for a per-system file, but the setter accepts any
        /// text.
        /// </summary>
        public string bezelICtransitionanimation
        {
            get
            {
                return _bezelICtransitionanimation;
            }
            set
            {
                if (value != null && _bezelICtransitionanimation != value)
                {
                    _bezelICtransitionanimation = value;
                    inif.IniWriteValue("Instruction Cards General Settings", "IC_Transition_Animation", bezelICtransitionanimation);
                    NotifyPropertyChanged("bezelICtransitionanimation");
                }
            }
        }

        private string _bezelICtransitionduration = "";
        /// <summary>
        /// Mirrors IC_Transition_Duration in Instruction Cards General Settings, stored as text
        /// with no number check.
        /// </summary>
        public string bezelICtransitionduration
        {
            get
            {
                return _bezelICtransitionduration;
            }
            set
            {
                if (value != null && _bezelICtransitionduration != value)
                {
                    _bezelICtransitionduration = value;
                    inif.IniWriteValue("Instruction Cards General Settings", "IC_Transition_Duration", bezelICtransitionduration);
                    NotifyPropertyChanged("bezelICtransitionduration");
                }
            }
        }

        private string _bezelICenabletransitionsound = "";
        /// <summary>
        /// Mirrors IC_Enable_Transition_Sound. It is a string rather than a bool, so a per-system
        /// file can hold use_global here.
        /// </summary>
        public string bezelICenabletransitionsound
        {
            get
            {
                return _bezelICenabletransitionsound;
            }
            set
            {
                if (value != null && _bezelICenabletransitionsound != value)
                {
                    _bezelICenabletransitionsound = value;
                    inif.IniWriteValue("Instruction Cards General Settings", "IC_Enable_Transition_Sound", bezelICenabletransitionsound);
                    NotifyPropertyChanged("bezelICenabletransitionsound");
                }
            }
        }

        private string _bezelICscalefactor = "";
        /// <summary>
        /// Mirrors IC_Scale_Factor. scalefactor_options lists the six screen-relative choices, plus
        /// use_global for a per-system file.
        /// </summary>
        public string bezelICscalefactor
        {
            get
            {
                return _bezelICscalefactor;
            }
            set
            {
                // Unlike most setters, this one also ignores an empty string. Clearing the
                // selection leaves both the field and the INI unchanged.
                if (value != null && value.Length > 0 && _bezelICscalefactor != value)
                {
                    _bezelICscalefactor = value;
                    inif.IniWriteValue("Instruction Cards General Settings", "IC_Scale_Factor", bezelICscalefactor);
                    NotifyPropertyChanged("bezelICscalefactor");
                }
            }
        }

        private string _bezelICsaveselected = "";
        /// <summary>
        /// A load can still leave this field empty, because loadICOptions(bool) assigns the field
        /// directly. Only assignments made through the property skip empty text.
        /// </summary>
        public string bezelICsaveselected
        {
            get
            {
                return _bezelICsaveselected;
            }
            set
            {
                // Empty strings are ignored here too, as in bezelICscalefactor, so an empty
                // selection never reaches IC_Save_Selected.
                if (value != null && value.Length > 0 && _bezelICsaveselected != value)
                {
                    _bezelICsaveselected = value;
                    inif.IniWriteValue("Instruction Cards General Settings", "IC_Save_Selected", bezelICsaveselected);
                    NotifyPropertyChanged("bezelICsaveselected");
                }
            }
        }

        private string _bezelICleftmenupositions = "";
        /// <summary>
        /// Mirrors IC_Left_Menu_Positions in Instruction Cards Menu. The left and right menus each
        /// have a positions key and a list item count.
        /// </summary>
        public string bezelICleftmenupositions
        {
            get
            {
                return _bezelICleftmenupositions;
            }
            set
            {
                if (value != null && _bezelICleftmenupositions != value)
                {
                    _bezelICleftmenupositions = value;
                    inif.IniWriteValue("Instruction Cards Menu", "IC_Left_Menu_Positions", bezelICleftmenupositions);
                    NotifyPropertyChanged("bezelICleftmenupositions");
                }
            }
        }

        private string _bezelICleftmenunumberoflistitems = "";
        /// <summary>
        /// Mirrors IC_Left_Menu_Number_of_List_Items. The count is kept as text, so 5 is written as
        /// the character 5 with no range check.
        /// </summary>
        public string bezelICleftmenunumberoflistitems
        {
            get
            {
                return _bezelICleftmenunumberoflistitems;
            }
            set
            {
                if (value != null && _bezelICleftmenunumberoflistitems != value)
                {
                    _bezelICleftmenunumberoflistitems = value;
                    inif.IniWriteValue("Instruction Cards Menu", "IC_Left_Menu_Number_of_List_Items", bezelICleftmenunumberoflistitems);
                    NotifyPropertyChanged("bezelICleftmenunumberoflistitems");
                }
            }
        }

        private string _bezelICrightmenupositions = "";
        /// <summary>
        /// Mirrors IC_Right_Menu_Positions, the right-hand counterpart of bezelICleftmenupositions,
        /// in the same section.
        /// </summary>
        public string bezelICrightmenupositions
        {
            get
            {
                return _bezelICrightmenupositions;
            }
            set
            {
                if (value != null && _bezelICrightmenupositions != value)
                {
                    _bezelICrightmenupositions = value;
                    inif.IniWriteValue("Instruction Cards Menu", "IC_Right_Menu_Positions", bezelICrightmenupositions);
                    NotifyPropertyChanged("bezelICrightmenupositions");
                }
            }
        }

        private string _bezelICrightmenunumberoflistitems = "";
        /// <summary>
        /// Mirrors IC_Right_Menu_Number_of_List_Items. As on the left, there is no number parsing
        /// or range check.
        /// </summary>
        public string bezelICrightmenunumberoflistitems
        {
            get
            {
                return _bezelICrightmenunumberoflistitems;
            }
            set
            {
                if (value != null && _bezelICrightmenunumberoflistitems != value)
                {
                    _bezelICrightmenunumberoflistitems = value;
                    inif.IniWriteValue("Instruction Cards Menu", "IC_Right_Menu_Number_of_List_Items", bezelICrightmenunumberoflistitems);
                    NotifyPropertyChanged("bezelICrightmenunumberoflistitems");
                }
            }
        }

        private string _bezelICtogglevisibilitykey = "";
        /// <summary>
        /// Mirrors IC_Toggle_Visibility_Key, the first of three keys loaded from Instruction Cards
        /// Visibility.
        /// </summary>
        public string bezelICtogglevisibilitykey
        {
            get
            {
                return _bezelICtogglevisibilitykey;
            }
            set
            {
                if (value != null && _bezelICtogglevisibilitykey != value)
                {
                    _bezelICtogglevisibilitykey = value;
                    inif.IniWriteValue("Instruction Cards Visibility", "IC_Toggle_Visibility_Key", bezelICtogglevisibilitykey);
                    NotifyPropertyChanged("bezelICtogglevisibilitykey");
                }
            }
        }

        private string _bezelICdisplayrandomonstartup = "";
        /// <summary>
        /// Mirrors IC_Display_Card_on_Startup. The choice list offers true, Random and false, with
        /// use_global for per-system files, and the setter writes whichever text it receives.
        /// </summary>
        public string bezelICdisplayrandomonstartup
        {
            get
            {
                return _bezelICdisplayrandomonstartup;
            }
            set
            {
                if (value != null && _bezelICdisplayrandomonstartup != value)
                {
                    _bezelICdisplayrandomonstartup = value;
                    inif.IniWriteValue("Instruction Cards Visibility", "IC_Display_Card_on_Startup", bezelICdisplayrandomonstartup);
                    NotifyPropertyChanged("bezelICdisplayrandomonstartup");
                }
            }
        }

        private string _bezelICrandomslideshowtimer = "";
        /// <summary>
        /// Mirrors IC_Random_Slide_Show_Timer in Instruction Cards Visibility, kept as text.
        /// </summary>
        public string bezelICrandomslideshowtimer
        {
            get
            {
                return _bezelICrandomslideshowtimer;
            }
            set
            {
                if (value != null && _bezelICrandomslideshowtimer != value)
                {
                    _bezelICrandomslideshowtimer = value;
                    inif.IniWriteValue("Instruction Cards Visibility", "IC_Random_Slide_Show_Timer", bezelICrandomslideshowtimer);
                    NotifyPropertyChanged("bezelICrandomslideshowtimer");
                }
            }
        }

        private string _bezelICleftmenukey = "";
        /// <summary>
        /// Mirrors IC_Left_Menu_Key in Instruction Cards Keys Change Mode 1. That section supplies
        /// two loaded keys, this one and IC_Right_Menu_Key.
        /// </summary>
        public string bezelICleftmenukey
        {
            get
            {
                return _bezelICleftmenukey;
            }
            set
            {
                if (value != null && _bezelICleftmenukey != value)
                {
                    _bezelICleftmenukey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 1", "IC_Left_Menu_Key", bezelICleftmenukey);
                    NotifyPropertyChanged("bezelICleftmenukey");
                }
            }
        }

        private string _bezelICrightmenukey = "";
        /// <summary>
        /// Mirrors IC_Right_Menu_Key, the second Mode 1 key.
        /// </summary>
        public string bezelICrightmenukey
        {
            get
            {
                return _bezelICrightmenukey;
            }
            set
            {
                if (value != null && _bezelICrightmenukey != value)
                {
                    _bezelICrightmenukey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 1", "IC_Right_Menu_Key", bezelICrightmenukey);
                    NotifyPropertyChanged("bezelICrightmenukey");
                }
            }
        }

        private string _bezelICchangeactiveICkey = "";
        /// <summary>
        /// Mirrors IC_Change_Active_Instruction_Card_Key, the first of three keys loaded from
        /// Instruction Cards Keys Change Mode 2.
        /// </summary>
        public string bezelICchangeactiveICkey
        {
            get
            {
                return _bezelICchangeactiveICkey;
            }
            set
            {
                if (value != null && _bezelICchangeactiveICkey != value)
                {
                    _bezelICchangeactiveICkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 2", "IC_Change_Active_Instruction_Card_Key", bezelICchangeactiveICkey);
                    NotifyPropertyChanged("bezelICchangeactiveICkey");
                }
            }
        }

        private string _bezelICpreviousICkey = "";
        /// <summary>
        /// Mirrors IC_Previous_Instruction_Card_Key in Mode 2.
        /// </summary>
        public string bezelICpreviousICkey
        {
            get
            {
                return _bezelICpreviousICkey;
            }
            set
            {
                if (value != null && _bezelICpreviousICkey != value)
                {
                    _bezelICpreviousICkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 2", "IC_Previous_Instruction_Card_Key", bezelICpreviousICkey);
                    NotifyPropertyChanged("bezelICpreviousICkey");
                }
            }
        }

        private string _bezelICnextICkey = "";
        /// <summary>
        /// Mirrors IC_Next_Instruction_Card_Key, the last of the Mode 2 keys.
        /// </summary>
        public string bezelICnextICkey
        {
            get
            {
                return _bezelICnextICkey;
            }
            set
            {
                if (value != null && _bezelICnextICkey != value)
                {
                    _bezelICnextICkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 2", "IC_Next_Instruction_Card_Key", bezelICnextICkey);
                    NotifyPropertyChanged("bezelICnextICkey");
                }
            }
        }

        private string _bezelIC1previouskey = "";
        /// <summary>
        /// First of eight numbered previous keys in Instruction Cards Keys Change Mode 3. Property
        /// N maps to IC_N_Previous_Key, so bezelIC1previouskey writes IC_1_Previous_Key.
        /// </summary>
        public string bezelIC1previouskey
        {
            get
            {
                return _bezelIC1previouskey;
            }
            set
            {
                if (value != null && _bezelIC1previouskey != value)
                {
                    _bezelIC1previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_1_Previous_Key", bezelIC1previouskey);
                    NotifyPropertyChanged("bezelIC1previouskey");
                }
            }
        }

        private string _bezelIC2previouskey = "";
        public string bezelIC2previouskey
        {
            get
            {
                return _bezelIC2previouskey;
            }
            set
            {
                if (value != null && _bezelIC2previouskey != value)
                {
                    _bezelIC2previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_2_Previous_Key", bezelIC2previouskey);
                    NotifyPropertyChanged("bezelIC2previouskey");
                }
            }
        }

        private string _bezelIC3previouskey = "";
        public string bezelIC3previouskey
        {
            get
            {
                return _bezelIC3previouskey;
            }
            set
            {
                if (value != null && _bezelIC3previouskey != value)
                {
                    _bezelIC3previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_3_Previous_Key", bezelIC3previouskey);
                    NotifyPropertyChanged("bezelIC3previouskey");
                }
            }
        }

        private string _bezelIC4previouskey = "";
        /// <summary>
        /// Mirrors IC_4_Previous_Key. Like every Mode 3 key, it is reset by resetICToGlobal and
        /// copied by the IC copy methods.
        /// </summary>
        public string bezelIC4previouskey
        {
            get
            {
                return _bezelIC4previouskey;
            }
            set
            {
                if (value != null && _bezelIC4previouskey != value)
                {
                    _bezelIC4previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_4_Previous_Key", bezelIC4previouskey);
                    NotifyPropertyChanged("bezelIC4previouskey");
                }
            }
        }

        private string _bezelIC5previouskey = "";
        public string bezelIC5previouskey
        {
            get
            {
                return _bezelIC5previouskey;
            }
            set
            {
                if (value != null && _bezelIC5previouskey != value)
                {
                    _bezelIC5previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_5_Previous_Key", bezelIC5previouskey);
                    NotifyPropertyChanged("bezelIC5previouskey");
                }
            }
        }

        private string _bezelIC6previouskey = "";
        public string bezelIC6previouskey
        {
            get
            {
                return _bezelIC6previouskey;
            }
            set
            {
                if (value != null && _bezelIC6previouskey != value)
                {
                    _bezelIC6previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_6_Previous_Key", bezelIC6previouskey);
                    NotifyPropertyChanged("bezelIC6previouskey");
                }
            }
        }

        private string _bezelIC7previouskey = "";
        public string bezelIC7previouskey
        {
            get
            {
                return _bezelIC7previouskey;
            }
            set
            {
                if (value != null && _bezelIC7previouskey != value)
                {
                    _bezelIC7previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_7_Previous_Key", bezelIC7previouskey);
                    NotifyPropertyChanged("bezelIC7previouskey");
                }
            }
        }

        private string _bezelIC8previouskey = "";
        /// <summary>
        /// Last of the numbered previous keys. The numbered next keys follow with the same
        /// numbering from 1 to 8.
        /// </summary>
        public string bezelIC8previouskey
        {
            get
            {
                return _bezelIC8previouskey;
            }
            set
            {
                if (value != null && _bezelIC8previouskey != value)
                {
                    _bezelIC8previouskey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_8_Previous_Key", bezelIC8previouskey);
                    NotifyPropertyChanged("bezelIC8previouskey");
                }
            }
        }

        private string _bezelIC1nextkey = "";
        /// <summary>
        /// Numbered next keys mirror IC_N_Next_Key in Mode 3 and pair with the previous key of the
        /// same number, so this one goes with bezelIC1previouskey.
        /// </summary>
        public string bezelIC1nextkey
        {
            get
            {
                return _bezelIC1nextkey;
            }
            set
            {
                if (value != null && _bezelIC1nextkey != value)
                {
                    _bezelIC1nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_1_Next_Key", bezelIC1nextkey);
                    NotifyPropertyChanged("bezelIC1nextkey");
                }
            }
        }

        private string _bezelIC2nextkey = "";
        public string bezelIC2nextkey
        {
            get
            {
                return _bezelIC2nextkey;
            }
            set
            {
                if (value != null && _bezelIC2nextkey != value)
                {
                    _bezelIC2nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_2_Next_Key", bezelIC2nextkey);
                    NotifyPropertyChanged("bezelIC2nextkey");
                }
            }
        }

        private string _bezelIC3nextkey = "";
        public string bezelIC3nextkey
        {
            get
            {
                return _bezelIC3nextkey;
            }
            set
            {
                if (value != null && _bezelIC3nextkey != value)
                {
                    _bezelIC3nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_3_Next_Key", bezelIC3nextkey);
                    NotifyPropertyChanged("bezelIC3nextkey");
                }
            }
        }

        private string _bezelIC4nextkey = "";
        public string bezelIC4nextkey
        {
            get
            {
                return _bezelIC4nextkey;
            }
            set
            {
                if (value != null && _bezelIC4nextkey != value)
                {
                    _bezelIC4nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_4_Next_Key", bezelIC4nextkey);
                    NotifyPropertyChanged("bezelIC4nextkey");
                }
            }
        }

        private string _bezelIC5nextkey = "";
        public string bezelIC5nextkey
        {
            get
            {
                return _bezelIC5nextkey;
            }
            set
            {
                if (value != null && _bezelIC5nextkey != value)
                {
                    _bezelIC5nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_5_Next_Key", bezelIC5nextkey);
                    NotifyPropertyChanged("bezelIC5nextkey");
                }
            }
        }

        private string _bezelIC6nextkey = "";
        public string bezelIC6nextkey
        {
            get
            {
                return _bezelIC6nextkey;
            }
            set
            {
                if (value != null && _bezelIC6nextkey != value)
                {
                    _bezelIC6nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_6_Next_Key", bezelIC6nextkey);
                    NotifyPropertyChanged("bezelIC6nextkey");
                }
            }
        }

        private string _bezelIC7nextkey = "";
        public string bezelIC7nextkey
        {
            get
            {
                return _bezelIC7nextkey;
            }
            set
            {
                if (value != null && _bezelIC7nextkey != value)
                {
                    _bezelIC7nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_7_Next_Key", bezelIC7nextkey);
                    NotifyPropertyChanged("bezelIC7nextkey");
                }
            }
        }

        private string _bezelIC8nextkey = "";
        /// <summary>
        /// Last property of the class. A new setting needs a field and property here, a read and a
        /// notification in the matching load helper, and a line in the matching reset method. The
        /// copy methods need no change, because they walk sections and keys.
        /// </summary>
        public string bezelIC8nextkey
        {
            get
            {
                return _bezelIC8nextkey;
            }
            set
            {
                if (value != null && _bezelIC8nextkey != value)
                {
                    _bezelIC8nextkey = value;
                    inif.IniWriteValue("Instruction Cards Keys Change Mode 3", "IC_8_Next_Key", bezelIC8nextkey);
                    NotifyPropertyChanged("bezelIC8nextkey");
                }
            }
        }
    }
}
