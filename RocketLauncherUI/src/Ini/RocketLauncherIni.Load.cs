/*
 * Reads the settings file into the object's private backing fields and raises a change event for
 * each property it refreshes. reloadIni calls readIniValues, which first makes sure the file
 * exists, creating it from a built-in template when needed. It then passes a single exists flag
 * down a fixed chain of section loaders. Each loader copies its keys through inif into fields,
 * using a blank or "false" when there is no file, and then raises change events so listeners can
 * reread the values through the public properties. fillListOptions separately adds or removes the
 * use-global choice in the option lists, and getDefault7zExtractPath builds a machine-dependent
 * folder path.
 */
using System.IO;
using System.ComponentModel;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Setters save each change immediately, so rereading the file loses no pending edits. It
        /// only picks up changes made outside this object.
        /// </summary>
        public void reloadIni()
        {
            // Goes through the whole load path again, template creation included, so a file
            // deleted outside the program is recreated from the template rather than leaving every
            // field blank.
            readIniValues();
        }

        /// <summary>
        /// Loads every group of settings from the current file. A missing file is first created
        /// from the built-in template, the global one for the global system and the per-system one
        /// otherwise.
        /// </summary>
        private void readIniValues()
        {
            // File.Exists also returns false when the path cannot be checked, for example without
            // permission. That case also takes the template branch below.
            bool fileexists = File.Exists(filename);

            // Only a missing file is written. An existing file, even an empty one, is read as it
            // stands and is never overwritten with the template.
            if (!fileexists)
            {
                // A per-system file sits in its own subfolder, which may not exist yet.
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                // isGlobalSystem is checked here, so the template choice follows whatever system
                // is current when this runs.
                string def = isGlobalSystem() ? Properties.Resources.Global_RocketLauncher : Properties.Resources.RocketLauncher;
                // The template is a whole file's worth of text, so the loaders that follow read
                // its values just as they would read a hand-edited file.
                FileUtils.WriteStringToFile(def, filename);
                // If the file still is not there, the loaders fall back to their defaults.
                fileexists = File.Exists(filename);
            }

            // Every loader gets the same flag and, in the code shown, sets only its own group of
            // fields. Each loader raises its events right after its own fields are set, so a
            // listener reacting to a base option may still see the pause, bezel and later groups
            // holding the previous file's values until their loaders run.
            loadBaseOptions(fileexists);
            loadPauseEnabledOption(fileexists);
            loadBezelEnabledOption(fileexists);
            loadBezelICEnabledOption(fileexists);
            loadFullFadeOptions(fileexists);
            loadMultiGameOptions(fileexists);
            loadRomMappingOptions(fileexists);
            loadControlMappingOptions(fileexists);
            loadShaderOptions(fileexists);
        }

        /// <summary>
        /// Keeps use_global offered only where a global file exists to fall back on. Skipchecks is
        /// never taken from the global file, so its list is left as it is.
        /// </summary>
        private void fillListOptions()
        {
            // Example: on a per-system file keymapper_options might be [a, b]. It becomes [a, b,
            // use_global], and calling again leaves it unchanged. Switching to the global system
            // turns it back into [a, b].
            if (isGlobalSystem())
            {
                // The boolean list holds plain strings and uses USE_GLOBAL; the other lists use the
                // single use_global_object instance.
                if (boolean_options.Contains(USE_GLOBAL)) { boolean_options.Remove(USE_GLOBAL); }
                // Each list gains the entry only through the guarded Add in the other branch, so
                // it holds at most one copy and one removal clears it.
                if (keymapper_options.Contains(use_global_object)) { keymapper_options.Remove(use_global_object); }
                if (keymapper_ahk_method_options.Contains(use_global_object)) { keymapper_ahk_method_options.Remove(use_global_object); }
                if (layer37ztype_options.Contains(use_global_object)) { layer37ztype_options.Remove(use_global_object); }
                if (font_options.Contains(use_global_object)) { font_options.Remove(use_global_object); }
                if (mg_exiteffect_options.Contains(use_global_object)) { mg_exiteffect_options.Remove(use_global_object); }
                if (mg_selectedeffect_options.Contains(use_global_object)) { mg_selectedeffect_options.Remove(use_global_object); }
                if (layer1alignment_options.Contains(use_global_object)) { layer1alignment_options.Remove(use_global_object); }
                if (layer2alignment_options.Contains(use_global_object)) { layer2alignment_options.Remove(use_global_object); }
                if (layer3alignment_options.Contains(use_global_object)) { layer3alignment_options.Remove(use_global_object); }
                if (layer3staticalignment_options.Contains(use_global_object)) { layer3staticalignment_options.Remove(use_global_object); }
                if (layer4position_options.Contains(use_global_object)) { layer4position_options.Remove(use_global_object); }
                if (layerinterpolation_options.Contains(use_global_object)) { layerinterpolation_options.Remove(use_global_object); }
                if (faderomtextplacement_options.Contains(use_global_object)) { faderomtextplacement_options.Remove(use_global_object); }
                if (faderominfo_options.Contains(use_global_object)) { faderominfo_options.Remove(use_global_object); }
                if (fadestatsinfo_options.Contains(use_global_object)) { fadestatsinfo_options.Remove(use_global_object); }
                if (rommapping_defaultmenu_options.Contains(use_global_object)) { rommapping_defaultmenu_options.Remove(use_global_object); }
                if (restore_fe_on_exit_options.Contains(use_global_object)) { restore_fe_on_exit_options.Remove(use_global_object); }
                if (hidecursor_options.Contains(use_global_object)) { hidecursor_options.Remove(use_global_object); }
                if (hidetaskbar_options.Contains(use_global_object)) { hidetaskbar_options.Remove(use_global_object); }
                if (fadeBar_options.Contains(use_global_object)) { fadeBar_options.Remove(use_global_object); }
                if (fadebar_window_options.Contains(use_global_object)) { fadebar_window_options.Remove(use_global_object); }
                if (fade7z_progressmode_options.Contains(use_global_object)) { fade7z_progressmode_options.Remove(use_global_object); }
                if (launchlock_options.Contains(use_global_object)) { launchlock_options.Remove(use_global_object); }
                if (screenrotationangle_options.Contains(use_global_object)) { screenrotationangle_options.Remove(use_global_object); }
                if (moderotationangle_options.Contains(use_global_object)) { moderotationangle_options.Remove(use_global_object); }
                if (fadeextractiontime_options.Contains(use_global_object)) { fadeextractiontime_options.Remove(use_global_object); }
                if (servostikenabled_options.Contains(use_global_object)) { servostikenabled_options.Remove(use_global_object); }
                if (servostikexitmode_options.Contains(use_global_object)) { servostikexitmode_options.Remove(use_global_object); }
                if (ledblinkyenabled_options.Contains(use_global_object)) { ledblinkyenabled_options.Remove(use_global_object); }
                if (keyboardencoder_options.Contains(use_global_object)) { keyboardencoder_options.Remove(use_global_object); }
                // This branch and the else branch cover the same 32 lists in the same order. A new
                // list that offers use_global has to be added to both, or it will keep the choice
                // on the global system or never get it on a per-system file.
                if (shadernames_options.Contains(use_global_object)) { shadernames_options.Remove(use_global_object); }
            }
            else
            {
                // Appended once at the end of each list; the Contains checks keep repeated system
                // switches from adding it twice.
                if (!boolean_options.Contains(USE_GLOBAL)) { boolean_options.Add(USE_GLOBAL); }
                if (!keymapper_options.Contains(use_global_object)) { keymapper_options.Add(use_global_object); }
                if (!keymapper_ahk_method_options.Contains(use_global_object)) { keymapper_ahk_method_options.Add(use_global_object); }
                if (!layer37ztype_options.Contains(use_global_object)) { layer37ztype_options.Add(use_global_object); }
                if (!font_options.Contains(use_global_object)) { font_options.Add(use_global_object); }
                if (!mg_exiteffect_options.Contains(use_global_object)) { mg_exiteffect_options.Add(use_global_object); }
                if (!mg_selectedeffect_options.Contains(use_global_object)) { mg_selectedeffect_options.Add(use_global_object); }
                if (!layer1alignment_options.Contains(use_global_object)) { layer1alignment_options.Add(use_global_object); }
                if (!layer2alignment_options.Contains(use_global_object)) { layer2alignment_options.Add(use_global_object); }
                if (!layer3alignment_options.Contains(use_global_object)) { layer3alignment_options.Add(use_global_object); }
                if (!layer3staticalignment_options.Contains(use_global_object)) { layer3staticalignment_options.Add(use_global_object); }
                if (!layer4position_options.Contains(use_global_object)) { layer4position_options.Add(use_global_object); }
                if (!layerinterpolation_options.Contains(use_global_object)) { layerinterpolation_options.Add(use_global_object); }
                if (!faderomtextplacement_options.Contains(use_global_object)) { faderomtextplacement_options.Add(use_global_object); }
                if (!faderominfo_options.Contains(use_global_object)) { faderominfo_options.Add(use_global_object); }
                if (!fadestatsinfo_options.Contains(use_global_object)) { fadestatsinfo_options.Add(use_global_object); }
                if (!rommapping_defaultmenu_options.Contains(use_global_object)) { rommapping_defaultmenu_options.Add(use_global_object); }
                if (!restore_fe_on_exit_options.Contains(use_global_object)) { restore_fe_on_exit_options.Add(use_global_object); }
                if (!hidecursor_options.Contains(use_global_object)) { hidecursor_options.Add(use_global_object); }
                if (!hidetaskbar_options.Contains(use_global_object)) { hidetaskbar_options.Add(use_global_object); }
                if (!fadeBar_options.Contains(use_global_object)) { fadeBar_options.Add(use_global_object); }
                if (!fadebar_window_options.Contains(use_global_object)) { fadebar_window_options.Add(use_global_object); }
                if (!fade7z_progressmode_options.Contains(use_global_object)) { fade7z_progressmode_options.Add(use_global_object); }
                if (!launchlock_options.Contains(use_global_object)) { launchlock_options.Add(use_global_object); }
                if (!screenrotationangle_options.Contains(use_global_object)) { screenrotationangle_options.Add(use_global_object); }
                if (!moderotationangle_options.Contains(use_global_object)) { moderotationangle_options.Add(use_global_object); }
                if (!fadeextractiontime_options.Contains(use_global_object)) { fadeextractiontime_options.Add(use_global_object); }
                if (!servostikenabled_options.Contains(use_global_object)) { servostikenabled_options.Add(use_global_object); }
                if (!servostikexitmode_options.Contains(use_global_object)) { servostikexitmode_options.Add(use_global_object); }
                if (!ledblinkyenabled_options.Contains(use_global_object)) { ledblinkyenabled_options.Add(use_global_object); }
                if (!keyboardencoder_options.Contains(use_global_object)) { keyboardencoder_options.Add(use_global_object); }
                // Because the entry is appended, use_global is always the last choice in each list
                // on a per-system file, after whatever the list already held.
                if (!shadernames_options.Contains(use_global_object)) { shadernames_options.Add(use_global_object); }
            }
        }

        /// <summary>
        /// The default 7z extract folder of the global system: a RocketLauncher folder inside the
        /// user's temporary folder. It depends on the machine, so it is computed when asked for.
        /// </summary>
        private string getDefault7zExtractPath()
        {
            // Example: if getTempDirectory returns C:\Temp, the result is C:\Temp\RocketLauncher.
            // Nothing here creates that folder.
            return Path.Combine(FileUtils.getTempDirectory(), "RocketLauncher");
        }

        /// <summary>
        /// Loads the whole Fade section: the general, bar and info keys.
        /// </summary>
        private void loadFullFadeOptions(bool fileexists)
        {
            // Each of the three Fade loaders gets the same exists flag, so an absent file gives
            // them all their fallback values together.
            loadFadeOptions(fileexists);
            loadFadeBarOptions(fileexists);
            loadFadeInfoOptions(fileexists);
        }

        /// <summary>
        /// Loads the base launch settings, the same ones resetRLBaseToGlobal puts back. Like the
        /// other loaders it fills the backing fields, so nothing is written back to the file, and
        /// raises the change events once every field holds its new value.
        /// </summary>
        private void loadBaseOptions(bool fileexists)
        {
            // Settings
            _skipchecks = fileexists ? inif.IniReadValue("Settings", "Skipchecks") : "";
            // In this method, a missing file leaves every key as an empty string except five
            // on/off flags: Virtual_Drive_Enabled, LEDBlinky_Enabled, 7z_Enabled, CPWizard_Enabled
            // and Statistics_Enabled. Those five read "false", so the features show as off rather
            // than unset.
            _rommatchextension = fileexists ? inif.IniReadValue("Settings", "Rom_Match_Extension") : "";
            _blockinput = fileexists ? inif.IniReadValue("Settings", "Block_Input") : "";
            _errorlevelreporting = fileexists ? inif.IniReadValue("Settings", "Error_Level_Reporting") : "";
            _launchlock = fileexists ? inif.IniReadValue("Settings", "Lock_Launch") : "";
            _screenrotationangle = fileexists ? inif.IniReadValue("Settings", "Screen_Rotation_Angle") : "";
            _moderotationangle = fileexists ? inif.IniReadValue("Settings", "Mode_Rotation_Angle") : "";
            // Set_Resolution closes the Settings section. The remaining fields come from their own
            // sections, named by the first argument to IniReadValue.
            _setresolution = fileexists ? inif.IniReadValue("Settings", "Set_Resolution") : "";
            // Exit
            _restorefeonexit = fileexists ? inif.IniReadValue("Exit", "Restore_Front_End_On_Exit") : "";
            // Fields are assigned directly, not through the property setters, so loading never
            // writes values back into the file it is reading.
            _restoreresolutiononexit = fileexists ? inif.IniReadValue("Exit", "Restore_Resolution_On_Exit") : "";
            _exitemulatorkey = fileexists ? inif.IniReadValue("Exit", "Exit_Emulator_Key") : "";
            // Desktop
            _hidecursor = fileexists ? inif.IniReadValue("Desktop", "Hide_Cursor") : "";
            _hidedesktop = fileexists ? inif.IniReadValue("Desktop", "Hide_Desktop") : "";
            _hidetaskbar = fileexists ? inif.IniReadValue("Desktop", "Hide_Taskbar") : "";
            _hideemu = fileexists ? inif.IniReadValue("Desktop", "Hide_Emu") : "";
            _hidefrontend = fileexists ? inif.IniReadValue("Desktop", "Hide_Front_End") : "";
            _suspendfrontend = fileexists ? inif.IniReadValue("Desktop", "Suspend_Front_End") : "";
            // Virtual Drive
            _vdenabled = fileexists ? inif.IniReadValue("Virtual Drive", "Virtual_Drive_Enabled") : "false";
            // Virtual_Drive_Enabled, above, falls back to "false" when there is no file.
            // Virtual_Drive_Use_SCSI falls back to an empty string.
            _vdusescsi = fileexists ? inif.IniReadValue("Virtual Drive", "Virtual_Drive_Use_SCSI") : "";
            // LEDBlinky
            _ledblinkyenabled = fileexists ? inif.IniReadValue("LEDBlinky", "LEDBlinky_Enabled") : "false";
            _ledblinkysystemname = fileexists ? inif.IniReadValue("LEDBlinky", "LEDBlinky_System_Name") : "";
            // 7z
            _sevenzenabled = fileexists ? inif.IniReadValue("7z", "7z_Enabled") : "false";
            // With no file this is blank. The machine-dependent default from
            // getDefault7zExtractPath is not filled in here.
            _sevenzpath = fileexists ? inif.IniReadValue("7z", "7z_Extract_Path") : "";
            _sevenzdeletetemp = fileexists ? inif.IniReadValue("7z", "7z_Delete_Temp") : "";
            _sevenzattachsystem = fileexists ? inif.IniReadValue("7z", "7z_Attach_System_Name") : "";
            // CPWizard
            _cpwizardenabled = fileexists ? inif.IniReadValue("CPWizard", "CPWizard_Enabled") : "false";
            // Delay and the other CPWizard values stay as the raw strings from the file. No number
            // is parsed or range-checked during loading.
            _cpwizarddelay = fileexists ? inif.IniReadValue("CPWizard", "CPWizard_Delay") : "";
            _cpwizardparams = fileexists ? inif.IniReadValue("CPWizard", "CPWizard_Params") : "";
            _cpwizardcloseonexit = fileexists ? inif.IniReadValue("CPWizard", "CPWizard_Close_On_Exit") : "";
            // Statistics
            _statisticsenabled = fileexists ? inif.IniReadValue("Statistics", "Statistics_Enabled") : "false";

            // There are 30 events for the 30 fields set above, in the same order. Each string is
            // the property name without the leading underscore of its field, so renaming a
            // property means changing its string here too, or listeners will never hear about the
            // new value.
            NotifyPropertyChanged("skipchecks");
            NotifyPropertyChanged("rommatchextension");
            NotifyPropertyChanged("blockinput");
            NotifyPropertyChanged("errorlevelreporting");
            NotifyPropertyChanged("launchlock");
            NotifyPropertyChanged("screenrotationangle");
            NotifyPropertyChanged("moderotationangle");
            NotifyPropertyChanged("setresolution");
            NotifyPropertyChanged("restorefeonexit");
            NotifyPropertyChanged("restoreresolutiononexit");
            NotifyPropertyChanged("exitemulatorkey");
            NotifyPropertyChanged("hidecursor");
            NotifyPropertyChanged("hidedesktop");
            NotifyPropertyChanged("hidetaskbar");
            NotifyPropertyChanged("hideemu");
            NotifyPropertyChanged("hidefrontend");
            NotifyPropertyChanged("suspendfrontend");
            NotifyPropertyChanged("vdenabled");
            NotifyPropertyChanged("vdusescsi");
            NotifyPropertyChanged("ledblinkyenabled");
            NotifyPropertyChanged("ledblinkysystemname");
            NotifyPropertyChanged("sevenzenabled");
            NotifyPropertyChanged("sevenzpath");
            NotifyPropertyChanged("sevenzdeletetemp");
            NotifyPropertyChanged("sevenzattachsystem");
            NotifyPropertyChanged("cpwizardenabled");
            NotifyPropertyChanged("cpwizarddelay");
            NotifyPropertyChanged("cpwizardparams");
            NotifyPropertyChanged("cpwizardcloseonexit");
            NotifyPropertyChanged("statisticsenabled");
        }

        /// <summary>
        /// Loads only Pause_Enabled, the one Pause key kept in this file.
        /// </summary>
        private void loadPauseEnabledOption(bool fileexists)
        {
            // Pause
            _pauseenabled = fileexists ? inif.IniReadValue("Pause", "Pause_Enabled") : "false";

            // This loader reads only the Pause_Enabled key and raises only its event. With no
            // file, Pause_Enabled reads "false".
            NotifyPropertyChanged("pauseenabled");
        }

        /// <summary>
        /// Loads only Bezel_Enabled.
        /// </summary>
        private void loadBezelEnabledOption(bool fileexists)
        {
            // This key and Bezel_Instruction_Cards_Enabled share the Bezel section but load in
            // separate methods, each raising only its own event.
            _bezelenabled = fileexists ? inif.IniReadValue("Bezel", "Bezel_Enabled") : "false";

            // The event name keeps the same spelling as the property, so it has to be matched
            // exactly.
            NotifyPropertyChanged("bezelenabled");
        }

        /// <summary>
        /// Loads only Bezel_Instruction_Cards_Enabled.
        /// </summary>
        private void loadBezelICEnabledOption(bool fileexists)
        {
            // Like Bezel_Enabled, this falls back to "false" when there is no file.
            _bezelICenabled = fileexists ? inif.IniReadValue("Bezel", "Bezel_Instruction_Cards_Enabled") : "false";

            // The mixed case in bezelICenabled is part of the property name and has to match
            // exactly.
            NotifyPropertyChanged("bezelICenabled");
        }

        /// <summary>
        /// Loads the MultiGame section.
        /// </summary>
        private void loadMultiGameOptions(bool fileexists)
        {
            // MultiGame
            _mgenabled = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Enabled") : "false";
            // Only MultiGame_Enabled, above, falls back to "false". The other sixteen MultiGame
            // keys read an empty string when there is no file.
            _mgbackgroundcolor = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Background_Color") : "";
            _mgsidepadding = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Side_Padding") : "";
            _mgYoffset = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Y_Offset") : "";
            _mgfont = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Font") : "";
            _mgtext1options = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Text_1_Options") : "";
            _mgtext1text = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Text_1_Text") : "";
            _mgtext2options = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Text_2_Options") : "";
            // Text_2 has an offset key but Text_1 does not. The two text groups do not have
            // matching key sets.
            _mgtext2offset = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Text_2_Offset") : "";
            _mgusesound = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Use_Sound") : "";
            _mgsoundfrequency = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Sound_Frequency") : "";
            _mgexiteffect = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Exit_Effect") : "";
            _mgselectedeffect = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Selected_Effect") : "";
            _mgusegameart = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Use_Game_Art") : "";
            _mgonlaunch = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_On_Launch") : "";
            // Width and height are kept as raw strings and are not checked against each other or
            // against the screen.
            _mgbaseresolutionwidth = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Base_Resolution_Width") : "";
            _mgbaseresolutionheight = fileexists ? inif.IniReadValue("MultiGame", "MultiGame_Base_Resolution_Height") : "";

            // There are 17 events, one for each field above, in the same order. The property name
            // mgYoffset is case-sensitive, like every other name here.
            NotifyPropertyChanged("mgenabled");
            NotifyPropertyChanged("mgbackgroundcolor");
            NotifyPropertyChanged("mgsidepadding");
            NotifyPropertyChanged("mgYoffset");
            NotifyPropertyChanged("mgfont");
            NotifyPropertyChanged("mgtext1options");
            NotifyPropertyChanged("mgtext1text");
            NotifyPropertyChanged("mgtext2options");
            NotifyPropertyChanged("mgtext2offset");
            NotifyPropertyChanged("mgusesound");
            NotifyPropertyChanged("mgsoundfrequency");
            NotifyPropertyChanged("mgexiteffect");
            NotifyPropertyChanged("mgselectedeffect");
            NotifyPropertyChanged("mgusegameart");
            NotifyPropertyChanged("mgonlaunch");
            NotifyPropertyChanged("mgbaseresolutionwidth");
            NotifyPropertyChanged("mgbaseresolutionheight");
        }

        /// <summary>
        /// Loads the "Rom Mapping" section.
        /// </summary>
        private void loadRomMappingOptions(bool fileexists)
        {
            // Rom Mapping
            _rommappingenabled = fileexists ? inif.IniReadValue("Rom Mapping", "Rom_Mapping_Enabled") : "false";
            // Rom_Mapping_Enabled and Rom_Mapping_Launch_Menu_Enabled are the only two of the
            // thirty keys here that fall back to "false". The rest read an empty string.
            _rommappinglaunchmenuenabled = fileexists ? inif.IniReadValue("Rom Mapping", "Rom_Mapping_Launch_Menu_Enabled") : "false";
            // From here on the key names drop the Rom_Mapping_ prefix, so they are only unique
            // within the "Rom Mapping" section.
            _rommappingfirstmatchingext = fileexists ? inif.IniReadValue("Rom Mapping", "First_Matching_Ext") : "";
            _rommappingshowallromsinarchive = fileexists ? inif.IniReadValue("Rom Mapping", "Show_All_Roms_In_Archive") : "";
            _rommappingdefaultmenulist = fileexists ? inif.IniReadValue("Rom Mapping", "Default_Menu_List") : "";
            _rommappingsinglefilteredautomaticlaunch = fileexists ? inif.IniReadValue("Rom Mapping", "Single_Filtered_Rom_Automatic_Launch") : "";
            _rommappingnrofgamesbyscreen = fileexists ? inif.IniReadValue("Rom Mapping", "Number_of_Games_by_Screen") : "";
            _rommappingmenuwidth = fileexists ? inif.IniReadValue("Rom Mapping", "Menu_Width") : "";
            _rommappingmenumargin = fileexists ? inif.IniReadValue("Rom Mapping", "Menu_Margin") : "";
            _rommappingtextfont = fileexists ? inif.IniReadValue("Rom Mapping", "Text_Font") : "";
            _rommappingtextoptions = fileexists ? inif.IniReadValue("Rom Mapping", "Text_Options") : "";
            _rommappingdisabledtextcolor = fileexists ? inif.IniReadValue("Rom Mapping", "Disabled_Text_Color") : "";
            _rommappingtextsizedifference = fileexists ? inif.IniReadValue("Rom Mapping", "Text_Size_Difference") : "";
            _rommappingtextmargin = fileexists ? inif.IniReadValue("Rom Mapping", "Text_Margin") : "";
            _rommappingtitletextfont = fileexists ? inif.IniReadValue("Rom Mapping", "Title_Text_Font") : "";
            _rommappingtitletextoptions = fileexists ? inif.IniReadValue("Rom Mapping", "Title_Text_Options") : "";
            // Title2 has its own font and options keys, next to the plain Title pair above.
            _rommappingtitle2textfont = fileexists ? inif.IniReadValue("Rom Mapping", "Title2_Text_Font") : "";
            _rommappingtitle2textoptions = fileexists ? inif.IniReadValue("Rom Mapping", "Title2_Text_Options") : "";
            _rommappinggameinfotextfont = fileexists ? inif.IniReadValue("Rom Mapping", "Game_Info_Text_Font") : "";
            _rommappinggameinfotextoptions = fileexists ? inif.IniReadValue("Rom Mapping", "Game_Info_Text_Options") : "";
            _rommappingbackgroundbrush = fileexists ? inif.IniReadValue("Rom Mapping", "Background_Brush") : "";
            _rommappingcolumnbrush = fileexists ? inif.IniReadValue("Rom Mapping", "Column_Brush") : "";
            // The two button brushes are separate keys, Button_Brush1 and Button_Brush2, read one
            // after the other.
            _rommappingbuttonbrush1 = fileexists ? inif.IniReadValue("Rom Mapping", "Button_Brush1") : "";
            _rommappingbuttonbrush2 = fileexists ? inif.IniReadValue("Rom Mapping", "Button_Brush2") : "";
            _rommappingbackgroundalign = fileexists ? inif.IniReadValue("Rom Mapping", "Background_Align") : "";
            _rommappinglanguageflagwidth = fileexists ? inif.IniReadValue("Rom Mapping", "Language_Flag_Width") : "";
            _rommappinglanguageflagseparation = fileexists ? inif.IniReadValue("Rom Mapping", "Language_Flag_Separation") : "";
            _rommappinghideparent = fileexists ? inif.IniReadValue("Rom Mapping", "Hide_Parent") : "";
            _rommappinggamenametextfont = fileexists ? inif.IniReadValue("Rom Mapping", "Game_Name_Text_Font") : "";
            _rommappinggamenametextoptions = fileexists ? inif.IniReadValue("Rom Mapping", "Game_Name_Text_Options") : "";

            // There are thirty events, matching the thirty fields above one to one.
            NotifyPropertyChanged("rommappingenabled");
            NotifyPropertyChanged("rommappinglaunchmenuenabled");
            NotifyPropertyChanged("rommappingfirstmatchingext");
            NotifyPropertyChanged("rommappingshowallromsinarchive");
            NotifyPropertyChanged("rommappingdefaultmenulist");
            NotifyPropertyChanged("rommappingsinglefilteredautomaticlaunch");
            NotifyPropertyChanged("rommappingnrofgamesbyscreen");
            NotifyPropertyChanged("rommappingmenuwidth");
            NotifyPropertyChanged("rommappingmenumargin");
            NotifyPropertyChanged("rommappingtextfont");
            NotifyPropertyChanged("rommappingtextoptions");
            NotifyPropertyChanged("rommappingdisabledtextcolor");
            NotifyPropertyChanged("rommappingtextsizedifference");
            NotifyPropertyChanged("rommappingtextmargin");
            NotifyPropertyChanged("rommappingtitletextfont");
            NotifyPropertyChanged("rommappingtitletextoptions");
            NotifyPropertyChanged("rommappingtitle2textfont");
            NotifyPropertyChanged("rommappingtitle2textoptions");
            NotifyPropertyChanged("rommappinggameinfotextfont");
            NotifyPropertyChanged("rommappinggameinfotextoptions");
            NotifyPropertyChanged("rommappingbackgroundbrush");
            NotifyPropertyChanged("rommappingcolumnbrush");
            NotifyPropertyChanged("rommappingbuttonbrush1");
            NotifyPropertyChanged("rommappingbuttonbrush2");
            NotifyPropertyChanged("rommappingbackgroundalign");
            NotifyPropertyChanged("rommappinglanguageflagwidth");
            NotifyPropertyChanged("rommappinglanguageflagseparation");
            NotifyPropertyChanged("rommappinghideparent");
            NotifyPropertyChanged("rommappinggamenametextfont");
            NotifyPropertyChanged("rommappinggamenametextoptions");
        }

        /// <summary>
        /// Loads the control mapping group: the Keymapper, VJoy, Keyboard Encoder and Ultimarc
        /// sections, the same four that resetControlMappingBaseToGlobal resets.
        /// </summary>
        private void loadControlMappingOptions(bool fileexists)
        {
            // Keymapper
            _keymapperenabled = fileexists ? inif.IniReadValue("Keymapper", "Keymapper_Enabled") : "false";
            // When there is no file, the on/off flags in this group (Keymapper, JoyIDs, VJoy,
            // Keyboard Encoder, ServoStik and UltraMap enabled) read "false". The remaining keys
            // read an empty string.
            _keymapper = fileexists ? inif.IniReadValue("Keymapper", "Keymapper") : "";
            _keymapper_ahk_method = fileexists ? inif.IniReadValue("Keymapper", "Keymapper_AHK_Method") : "";
            _joyidsenabled = fileexists ? inif.IniReadValue("Keymapper", "JoyIDs_Enabled") : "false";
            _joyidspreferredcontrollers = fileexists ? inif.IniReadValue("Keymapper", "JoyIDs_Preferred_Controllers") : "";
            // The preferred-controller lists are kept separately for launch and for exit, each as
            // the raw string from the file.
            _joyidspreferredcontrollersonexit = fileexists ? inif.IniReadValue("Keymapper", "JoyIDs_Preferred_Controllers_On_Exit") : "";
            // VJoy
            _vjoyenabled = fileexists ? inif.IniReadValue("VJoy", "VJoy_Enabled") : "false";
            // Keyboard Encoder
            _keyboardencoderenabled = fileexists ? inif.IniReadValue("Keyboard Encoder", "Keyboard_Encoder_Enabled") : "false";
            // Keyboard_Encoder is read from the Keyboard Encoder section, so its field shares a
            // section with Keyboard_Encoder_Enabled and with nothing else.
            _keyboardencoder = fileexists ? inif.IniReadValue("Keyboard Encoder", "Keyboard_Encoder") : "";
            // Ultimarc
            _servostikenabled = fileexists ? inif.IniReadValue("Ultimarc", "ServoStik_Enabled") : "false";
            // Both ServoStik keys and UltraMap_Enabled come from the Ultimarc section, even though
            // the fields do not carry that name.
            _servostikexitmode = fileexists ? inif.IniReadValue("Ultimarc", "ServoStik_Exit_Mode") : "";
            _ultramapenabled = fileexists ? inif.IniReadValue("Ultimarc", "UltraMap_Enabled") : "false";

            // There are twelve events for the twelve fields above. The property
            // keymapper_ahk_method keeps its underscores, unlike most of the other names.
            NotifyPropertyChanged("keymapperenabled");
            NotifyPropertyChanged("keymapper");
            NotifyPropertyChanged("keymapper_ahk_method");
            NotifyPropertyChanged("joyidsenabled");
            NotifyPropertyChanged("joyidspreferredcontrollers");
            NotifyPropertyChanged("joyidspreferredcontrollersonexit");
            NotifyPropertyChanged("vjoyenabled");
            NotifyPropertyChanged("keyboardencoderenabled");
            NotifyPropertyChanged("keyboardencoder");
            NotifyPropertyChanged("servostikenabled");
            NotifyPropertyChanged("servostikexitmode");
            NotifyPropertyChanged("ultramapenabled");
        }

        /// <summary>
        /// Loads the Shader section.
        /// </summary>
        private void loadShaderOptions(bool fileexists)
        {
            // Shader
            _shadername = fileexists ? inif.IniReadValue("Shader", "Shader_Name") : "";
            // All four Shader keys read an empty string when there is no file. This section has no
            // enabled flag that falls back to "false".
            _shadertransparency = fileexists ? inif.IniReadValue("Shader", "Shader_Transparency") : "";
            _shadercolor = fileexists ? inif.IniReadValue("Shader", "Shader_Color") : "";
            _shaderchangekey = fileexists ? inif.IniReadValue("Shader", "Shader_Change_Key") : "";

            // The Shader events come last in the chain started by readIniValues, so once they fire
            // every group has been reloaded.
            NotifyPropertyChanged("shadername");
            NotifyPropertyChanged("shadertransparency");
            NotifyPropertyChanged("shadercolor");
            NotifyPropertyChanged("shaderchangekey");
        }
    }
}
