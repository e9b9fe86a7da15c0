/*
 * Resets groups of launcher settings on the RocketLauncherIni object to a baseline, with one
 * public method per group: control mapping, shader, MultiGame, rom mapping and fade. Each method
 * calls isGlobalSystem() once. When it returns true, the method parses the Global_RocketLauncher
 * resource with IniParser and copies each key into its matching member; otherwise every member of
 * the group gets USE_GLOBAL. A member is written only when CompareTo reports that its current
 * value differs from the new one. The methods do not call each other and can run in any order.
 */
using System.ComponentModel;
using RocketLauncher.Properties;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    using Resources = RocketLauncher.Properties.Resources;

    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Restores the key mapper, joystick ID, VJoy, Ultimarc and keyboard encoder members from
        /// the Keymapper, VJoy, Ultimarc and Keyboard Encoder sections, or sets all twelve to
        /// USE_GLOBAL. CompareTo is called on each current value, so every member must be non-null
        /// before the call. Otherwise a NullReferenceException stops the reset part way, with the
        /// earlier members already changed.
        /// </summary>
        public void resetControlMappingBaseToGlobal()
        {
            // Read once, so every member below takes its value from the same branch, even if
            // isGlobalSystem() would answer differently later in the call.
            bool isGlobal = isGlobalSystem();
            // The resource is parsed only on the branch that reads it. On the other branch setting
            // stays null, which every conditional below tolerates because each one touches setting
            // only on its true side, under the same isGlobal flag.
            IniParser setting = isGlobal ? new IniParser(FileUtils.ToStream(Resources.Global_RocketLauncher)) : null;

            var tempString = keymapper;
            // Chooses this member's value: the Keymapper key of the Keymapper section on a global
            // system, USE_GLOBAL on any other. The same pattern repeats for every member in this
            // method and the ones below; only the section and key strings change.
            tempString = isGlobal ? setting.GetSetting("Keymapper", "Keymapper") : USE_GLOBAL;
            // String.CompareTo compares using the current culture, and a result of zero skips the
            // write. Example: on a non-global system where keymapper already holds USE_GLOBAL, the
            // comparison returns 0 and nothing is assigned. If keymapper held any other text, it
            // is replaced with USE_GLOBAL.
            if (keymapper.CompareTo(tempString) != 0) this.keymapper = tempString;

            tempString = keymapper_ahk_method;
            // The key string passed to GetSetting is the only link between this member and the
            // resource. Renaming the key in the resource without changing it here leaves the
            // member reading the old key.
            tempString = isGlobal ? setting.GetSetting("Keymapper", "Keymapper_AHK_Method") : USE_GLOBAL;
            if (keymapper_ahk_method.CompareTo(tempString) != 0) this.keymapper_ahk_method = tempString;

            tempString = keymapperenabled;
            tempString = isGlobal ? setting.GetSetting("Keymapper", "Keymapper_Enabled") : USE_GLOBAL;
            if (keymapperenabled.CompareTo(tempString) != 0) this.keymapperenabled = tempString;

            tempString = joyidsenabled;
            // The joystick ID members live in the Keymapper section too, so they share the section
            // name with the key mapper members above them.
            tempString = isGlobal ? setting.GetSetting("Keymapper", "JoyIDs_Enabled") : USE_GLOBAL;
            if (joyidsenabled.CompareTo(tempString) != 0) this.joyidsenabled = tempString;

            tempString = joyidspreferredcontrollers;
            // Values are copied as plain strings, so a list of preferred controllers is stored
            // exactly as the source holds it, with no splitting or validation here.
            tempString = isGlobal ? setting.GetSetting("Keymapper", "JoyIDs_Preferred_Controllers") : USE_GLOBAL;
            if (joyidspreferredcontrollers.CompareTo(tempString) != 0) this.joyidspreferredcontrollers = tempString;

            tempString = joyidspreferredcontrollersonexit;
            tempString = isGlobal ? setting.GetSetting("Keymapper", "JoyIDs_Preferred_Controllers_On_Exit") : USE_GLOBAL;
            if (joyidspreferredcontrollersonexit.CompareTo(tempString) != 0) this.joyidspreferredcontrollersonexit = tempString;

            tempString = vjoyenabled;
            // This is the only member read from the VJoy section. It is independent of the key
            // mapper values above, so reordering these blocks would not change the result.
            tempString = isGlobal ? setting.GetSetting("VJoy", "VJoy_Enabled") : USE_GLOBAL;
            if (vjoyenabled.CompareTo(tempString) != 0) this.vjoyenabled = tempString;

            tempString = servostikenabled;
            // The three members that follow are read from the Ultimarc section. The section and
            // key strings are passed to GetSetting exactly as written, underscores included.
            tempString = isGlobal ? setting.GetSetting("Ultimarc", "ServoStik_Enabled") : USE_GLOBAL;
            if (servostikenabled.CompareTo(tempString) != 0) this.servostikenabled = tempString;

            tempString = servostikexitmode;
            tempString = isGlobal ? setting.GetSetting("Ultimarc", "ServoStik_Exit_Mode") : USE_GLOBAL;
            if (servostikexitmode.CompareTo(tempString) != 0) this.servostikexitmode = tempString;

            tempString = ultramapenabled;
            tempString = isGlobal ? setting.GetSetting("Ultimarc", "UltraMap_Enabled") : USE_GLOBAL;
            if (ultramapenabled.CompareTo(tempString) != 0) this.ultramapenabled = tempString;

            tempString = keyboardencoderenabled;
            // This section name contains a space, Keyboard Encoder. It is passed to GetSetting
            // unchanged, so any change to that section header in the resource needs the same
            // change here and on the next block.
            tempString = isGlobal ? setting.GetSetting("Keyboard Encoder", "Keyboard_Encoder_Enabled") : USE_GLOBAL;
            if (keyboardencoderenabled.CompareTo(tempString) != 0) this.keyboardencoderenabled = tempString;

            tempString = keyboardencoder;
            tempString = isGlobal ? setting.GetSetting("Keyboard Encoder", "Keyboard_Encoder") : USE_GLOBAL;
            if (keyboardencoder.CompareTo(tempString) != 0) this.keyboardencoder = tempString;
        }

        /// <summary>
        /// Restores the shader name, transparency, color and change key from the Shader section, or
        /// sets all four to USE_GLOBAL. Because it builds its own IniParser, calling it alone
        /// resets just the shader group and leaves every other member untouched.
        /// </summary>
        public void resetShaderBaseToGlobal()
        {
            bool isGlobal = isGlobalSystem();
            // The resource is parsed afresh on each call, so values written to members by earlier
            // resets do not affect what is read here.
            IniParser setting = isGlobal ? new IniParser(FileUtils.ToStream(Resources.Global_RocketLauncher)) : null;

            var tempString = shadername;
            tempString = isGlobal ? setting.GetSetting("Shader", "Shader_Name") : USE_GLOBAL;
            // Every member in this method follows the same read, compare, write steps. Calling the
            // method twice in a row writes nothing the second time, provided isGlobalSystem() and
            // the resource give the same results both times.
            if (shadername.CompareTo(tempString) != 0) this.shadername = tempString;

            tempString = shadertransparency;
            tempString = isGlobal ? setting.GetSetting("Shader", "Shader_Transparency") : USE_GLOBAL;
            if (shadertransparency.CompareTo(tempString) != 0) this.shadertransparency = tempString;

            tempString = shadercolor;
            // The color is kept as a string. Its format is whatever the source provides; no
            // conversion happens before the assignment.
            tempString = isGlobal ? setting.GetSetting("Shader", "Shader_Color") : USE_GLOBAL;
            if (shadercolor.CompareTo(tempString) != 0) this.shadercolor = tempString;

            tempString = shaderchangekey;
            tempString = isGlobal ? setting.GetSetting("Shader", "Shader_Change_Key") : USE_GLOBAL;
            if (shaderchangekey.CompareTo(tempString) != 0) this.shaderchangekey = tempString;
        }

        /// <summary>
        /// Restores the MultiGame group from the MultiGame section: on/off switch, background
        /// color, padding and Y offset, font, the two text lines, sound, exit and selected effects,
        /// game art, launch behaviour and base resolution. When the system is not global, each of
        /// them becomes USE_GLOBAL.
        /// </summary>
        public void resetMGBaseToGlobal()
        {
            bool isGlobal = isGlobalSystem();
            // Parsed exactly as in the other reset methods. setting is dereferenced only when
            // isGlobal is true.
            IniParser setting = isGlobal ? new IniParser(FileUtils.ToStream(Resources.Global_RocketLauncher)) : null;

            var tempString = mgenabled;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Enabled") : USE_GLOBAL;
            if (mgenabled.CompareTo(tempString) != 0) this.mgenabled = tempString;

            tempString = mgbackgroundcolor;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Background_Color") : USE_GLOBAL;
            if (mgbackgroundcolor.CompareTo(tempString) != 0) this.mgbackgroundcolor = tempString;

            tempString = mgsidepadding;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Side_Padding") : USE_GLOBAL;
            if (mgsidepadding.CompareTo(tempString) != 0) this.mgsidepadding = tempString;

            // Offsets and paddings stay strings throughout, so a numeric value is copied as text
            // and is never parsed or range-checked here.
            tempString = mgYoffset;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Y_Offset") : USE_GLOBAL;
            if (mgYoffset.CompareTo(tempString) != 0) this.mgYoffset = tempString;

            tempString = mgfont;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Font") : USE_GLOBAL;
            if (mgfont.CompareTo(tempString) != 0) this.mgfont = tempString;

            tempString = mgtext1options;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Text_1_Options") : USE_GLOBAL;
            if (mgtext1options.CompareTo(tempString) != 0) this.mgtext1options = tempString;

            // Copied unchanged as a string, so any spaces or symbols in the source value pass
            // straight into mgtext1text.
            tempString = mgtext1text;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Text_1_Text") : USE_GLOBAL;
            if (mgtext1text.CompareTo(tempString) != 0) this.mgtext1text = tempString;

            tempString = mgtext2options;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Text_2_Options") : USE_GLOBAL;
            if (mgtext2options.CompareTo(tempString) != 0) this.mgtext2options = tempString;

            tempString = mgtext2offset;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Text_2_Offset") : USE_GLOBAL;
            if (mgtext2offset.CompareTo(tempString) != 0) this.mgtext2offset = tempString;

            // Use_Sound and Sound_Frequency are separate keys with no link in this code. Resetting
            // one never depends on the other's value.
            tempString = mgusesound;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Use_Sound") : USE_GLOBAL;
            if (mgusesound.CompareTo(tempString) != 0) this.mgusesound = tempString;

            tempString = mgsoundfrequency;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Sound_Frequency") : USE_GLOBAL;
            if (mgsoundfrequency.CompareTo(tempString) != 0) this.mgsoundfrequency = tempString;

            tempString = mgexiteffect;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Exit_Effect") : USE_GLOBAL;
            if (mgexiteffect.CompareTo(tempString) != 0) this.mgexiteffect = tempString;

            // The exit and selected effects are reset one after the other. Each comparison looks
            // only at its own member, so skipping one write never skips the next.
            tempString = mgselectedeffect;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Selected_Effect") : USE_GLOBAL;
            if (mgselectedeffect.CompareTo(tempString) != 0) this.mgselectedeffect = tempString;

            tempString = mgusegameart;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Use_Game_Art") : USE_GLOBAL;
            if (mgusegameart.CompareTo(tempString) != 0) this.mgusegameart = tempString;

            tempString = mgonlaunch;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_On_Launch") : USE_GLOBAL;
            if (mgonlaunch.CompareTo(tempString) != 0) this.mgonlaunch = tempString;

            // Width and height are reset from two separate keys, and nothing here ties them
            // together. The pair is consistent only if the source holds a consistent pair.
            tempString = mgbaseresolutionwidth;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Base_Resolution_Width") : USE_GLOBAL;
            if (mgbaseresolutionwidth.CompareTo(tempString) != 0) this.mgbaseresolutionwidth = tempString;

            tempString = mgbaseresolutionheight;
            tempString = isGlobal ? setting.GetSetting("MultiGame", "MultiGame_Base_Resolution_Height") : USE_GLOBAL;
            if (mgbaseresolutionheight.CompareTo(tempString) != 0) this.mgbaseresolutionheight = tempString;

        }

        /// <summary>
        /// Restores every rom mapping member from the Rom Mapping section, whose name contains a
        /// space, or sets each to USE_GLOBAL. Members are handled one at a time, so an exception on
        /// one leaves all earlier members in the group already reset.
        /// </summary>
        public void resetRomMappingBaseToGlobal()
        {
            bool isGlobal = isGlobalSystem();
            // Parsed the same way as elsewhere; the null setting on the non-global branch is never
            // read.
            IniParser setting = isGlobal ? new IniParser(FileUtils.ToStream(Resources.Global_RocketLauncher)) : null;

            var tempString = rommappingenabled;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Rom_Mapping_Enabled") : USE_GLOBAL;
            if (rommappingenabled.CompareTo(tempString) != 0) this.rommappingenabled = tempString;

            tempString = rommappinglaunchmenuenabled;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Rom_Mapping_Launch_Menu_Enabled") : USE_GLOBAL;
            if (rommappinglaunchmenuenabled.CompareTo(tempString) != 0) this.rommappinglaunchmenuenabled = tempString;

            // Only the first two keys in this section carry the Rom_Mapping_ prefix; the rest,
            // such as First_Matching_Ext, do not. The member name alone does not give the key, so
            // check the GetSetting argument before editing a block.
            tempString = rommappingfirstmatchingext;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "First_Matching_Ext") : USE_GLOBAL;
            if (rommappingfirstmatchingext.CompareTo(tempString) != 0) this.rommappingfirstmatchingext = tempString;

            // Like the other switches in this group, Show_All_Roms_In_Archive is stored as text,
            // not as a boolean, so its spelling in the source is what ends up in the member.
            tempString = rommappingshowallromsinarchive;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Show_All_Roms_In_Archive") : USE_GLOBAL;
            if (rommappingshowallromsinarchive.CompareTo(tempString) != 0) this.rommappingshowallromsinarchive = tempString;

            tempString = rommappingdefaultmenulist;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Default_Menu_List") : USE_GLOBAL;
            if (rommappingdefaultmenulist.CompareTo(tempString) != 0) this.rommappingdefaultmenulist = tempString;

            // rommappingsinglefilteredautomaticlaunch is filled from
            // Single_Filtered_Rom_Automatic_Launch, whose word order differs from the member name.
            tempString = rommappingsinglefilteredautomaticlaunch;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Single_Filtered_Rom_Automatic_Launch") : USE_GLOBAL;
            if (rommappingsinglefilteredautomaticlaunch.CompareTo(tempString) != 0) this.rommappingsinglefilteredautomaticlaunch = tempString;

            // rommappingnrofgamesbyscreen reads the Number_of_Games_by_Screen key. The count stays
            // a string and is not checked for range here.
            tempString = rommappingnrofgamesbyscreen;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Number_of_Games_by_Screen") : USE_GLOBAL;
            if (rommappingnrofgamesbyscreen.CompareTo(tempString) != 0) this.rommappingnrofgamesbyscreen = tempString;

            tempString = rommappingmenuwidth;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Menu_Width") : USE_GLOBAL;
            if (rommappingmenuwidth.CompareTo(tempString) != 0) this.rommappingmenuwidth = tempString;

            tempString = rommappingmenumargin;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Menu_Margin") : USE_GLOBAL;
            if (rommappingmenumargin.CompareTo(tempString) != 0) this.rommappingmenumargin = tempString;

            // The fonts and text options that follow come in font/options pairs for several kinds
            // of text. Each member of a pair is reset on its own, so one half can be written while
            // the other is skipped because it already matched.
            tempString = rommappingtextfont;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Text_Font") : USE_GLOBAL;
            if (rommappingtextfont.CompareTo(tempString) != 0) this.rommappingtextfont = tempString;

            tempString = rommappingtextoptions;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Text_Options") : USE_GLOBAL;
            if (rommappingtextoptions.CompareTo(tempString) != 0) this.rommappingtextoptions = tempString;

            tempString = rommappingdisabledtextcolor;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Disabled_Text_Color") : USE_GLOBAL;
            if (rommappingdisabledtextcolor.CompareTo(tempString) != 0) this.rommappingdisabledtextcolor = tempString;

            tempString = rommappingtextsizedifference;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Text_Size_Difference") : USE_GLOBAL;
            if (rommappingtextsizedifference.CompareTo(tempString) != 0) this.rommappingtextsizedifference = tempString;

            tempString = rommappingtextmargin;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Text_Margin") : USE_GLOBAL;
            if (rommappingtextmargin.CompareTo(tempString) != 0) this.rommappingtextmargin = tempString;

            tempString = rommappingtitletextfont;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Title_Text_Font") : USE_GLOBAL;
            if (rommappingtitletextfont.CompareTo(tempString) != 0) this.rommappingtitletextfont = tempString;

            tempString = rommappingtitletextoptions;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Title_Text_Options") : USE_GLOBAL;
            if (rommappingtitletextoptions.CompareTo(tempString) != 0) this.rommappingtitletextoptions = tempString;

            tempString = rommappingtitle2textfont;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Title2_Text_Font") : USE_GLOBAL;
            if (rommappingtitle2textfont.CompareTo(tempString) != 0) this.rommappingtitle2textfont = tempString;

            // The title and title2 pairs use separate keys. Resetting one pair never touches the
            // other.
            tempString = rommappingtitle2textoptions;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Title2_Text_Options") : USE_GLOBAL;
            if (rommappingtitle2textoptions.CompareTo(tempString) != 0) this.rommappingtitle2textoptions = tempString;

            tempString = rommappinggameinfotextfont;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Game_Info_Text_Font") : USE_GLOBAL;
            if (rommappinggameinfotextfont.CompareTo(tempString) != 0) this.rommappinggameinfotextfont = tempString;

            tempString = rommappinggameinfotextoptions;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Game_Info_Text_Options") : USE_GLOBAL;
            if (rommappinggameinfotextoptions.CompareTo(tempString) != 0) this.rommappinggameinfotextoptions = tempString;

            tempString = rommappingbackgroundbrush;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Background_Brush") : USE_GLOBAL;
            if (rommappingbackgroundbrush.CompareTo(tempString) != 0) this.rommappingbackgroundbrush = tempString;

            tempString = rommappingcolumnbrush;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Column_Brush") : USE_GLOBAL;
            if (rommappingcolumnbrush.CompareTo(tempString) != 0) this.rommappingcolumnbrush = tempString;

            // The two button brushes come from separate keys, Button_Brush1 and Button_Brush2, and
            // are reset in that order.
            tempString = rommappingbuttonbrush1;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Button_Brush1") : USE_GLOBAL;
            if (rommappingbuttonbrush1.CompareTo(tempString) != 0) this.rommappingbuttonbrush1 = tempString;

            tempString = rommappingbuttonbrush2;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Button_Brush2") : USE_GLOBAL;
            if (rommappingbuttonbrush2.CompareTo(tempString) != 0) this.rommappingbuttonbrush2 = tempString;

            tempString = rommappingbackgroundalign;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Background_Align") : USE_GLOBAL;
            if (rommappingbackgroundalign.CompareTo(tempString) != 0) this.rommappingbackgroundalign = tempString;

            // Flag width and separation are independent strings. Neither is derived from the other
            // or from the menu width above.
            tempString = rommappinglanguageflagwidth;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Language_Flag_Width") : USE_GLOBAL;
            if (rommappinglanguageflagwidth.CompareTo(tempString) != 0) this.rommappinglanguageflagwidth = tempString;

            tempString = rommappinglanguageflagseparation;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Language_Flag_Separation") : USE_GLOBAL;
            if (rommappinglanguageflagseparation.CompareTo(tempString) != 0) this.rommappinglanguageflagseparation = tempString;

            // Hide_Parent is reset between the language flag members and the game name text pair.
            // Its position has no effect, because no member's value depends on another.
            tempString = rommappinghideparent;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Hide_Parent") : USE_GLOBAL;
            if (rommappinghideparent.CompareTo(tempString) != 0) this.rommappinghideparent = tempString;

            tempString = rommappinggamenametextfont;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Game_Name_Text_Font") : USE_GLOBAL;
            if (rommappinggamenametextfont.CompareTo(tempString) != 0) this.rommappinggamenametextfont = tempString;

            tempString = rommappinggamenametextoptions;
            tempString = isGlobal ? setting.GetSetting("Rom Mapping", "Game_Name_Text_Options") : USE_GLOBAL;
            if (rommappinggamenametextoptions.CompareTo(tempString) != 0) this.rommappinggamenametextoptions = tempString;

        }

        /// <summary>
        /// Restores the fade group from the Fade section: on/off flags, durations and delays,
        /// transition animations, settings for layers 1 through 4 including the static layer 3
        /// block, base resolution, muting, backgrounds, click-through and sounds. When the system
        /// is not global, every one of them becomes USE_GLOBAL.
        /// </summary>
        public void resetFadeBaseToGlobal()
        {
            bool isGlobal = isGlobalSystem();
            // The resource is parsed once for the whole fade group and then read key by key below.
            IniParser setting = isGlobal ? new IniParser(FileUtils.ToStream(Resources.Global_RocketLauncher)) : null;

            var tempString = fadein;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_In") : USE_GLOBAL;
            if (fadein.CompareTo(tempString) != 0) this.fadein = tempString;

            tempString = fadeout;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Out") : USE_GLOBAL;
            if (fadeout.CompareTo(tempString) != 0) this.fadeout = tempString;

            // Fade_Out_Extra_Screen is read between the on/off flags and the durations. The order
            // of these blocks does not affect the outcome.
            tempString = fadeoutextrascreen;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Out_Extra_Screen") : USE_GLOBAL;
            if (fadeoutextrascreen.CompareTo(tempString) != 0) this.fadeoutextrascreen = tempString;

            tempString = fadeinduration;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_In_Duration") : USE_GLOBAL;
            if (fadeinduration.CompareTo(tempString) != 0) this.fadeinduration = tempString;

            tempString = fadeoutduration;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Out_Duration") : USE_GLOBAL;
            if (fadeoutduration.CompareTo(tempString) != 0) this.fadeoutduration = tempString;

            // Four separate delay members are read here and in the blocks below: Fade_In_Delay,
            // Fade_In_Exit_Delay, Fade_Out_Exit_Delay and Fade_Out_Delay. Each is copied as a
            // string without any numeric check.
            tempString = fadeindelay;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_In_Delay") : USE_GLOBAL;
            if (fadeindelay.CompareTo(tempString) != 0) this.fadeindelay = tempString;

            tempString = fadeinexitdelay;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_In_Exit_Delay") : USE_GLOBAL;
            if (fadeinexitdelay.CompareTo(tempString) != 0) this.fadeinexitdelay = tempString;

            tempString = fadeoutexitdelay;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Out_Exit_Delay") : USE_GLOBAL;
            if (fadeoutexitdelay.CompareTo(tempString) != 0) this.fadeoutexitdelay = tempString;

            tempString = fadeoutdelay;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Out_Delay") : USE_GLOBAL;
            if (fadeoutdelay.CompareTo(tempString) != 0) this.fadeoutdelay = tempString;

            // The in and out transition animations are separate keys and are reset independently.
            tempString = fadeintransanimation;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_In_Transition_Animation") : USE_GLOBAL;
            if (fadeintransanimation.CompareTo(tempString) != 0) this.fadeintransanimation = tempString;

            tempString = fadeouttransanimation;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Out_Transition_Animation") : USE_GLOBAL;
            if (fadeouttransanimation.CompareTo(tempString) != 0) this.fadeouttransanimation = tempString;

            tempString = fadelayer1color;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_1_Color") : USE_GLOBAL;
            if (fadelayer1color.CompareTo(tempString) != 0) this.fadelayer1color = tempString;

            // fadelayer1stretch is filled from the Fade_Layer_1_Align_Image key, so that is the
            // key to look for when tracing this member's value.
            tempString = fadelayer1stretch;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_1_Align_Image") : USE_GLOBAL;
            if (fadelayer1stretch.CompareTo(tempString) != 0) this.fadelayer1stretch = tempString;

            tempString = fadelayer2aligment;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_Alignment") : USE_GLOBAL;
            if (fadelayer2aligment.CompareTo(tempString) != 0) this.fadelayer2aligment = tempString;

            tempString = fadelayer2x;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_X") : USE_GLOBAL;
            if (fadelayer2x.CompareTo(tempString) != 0) this.fadelayer2x = tempString;

            // The position members of each layer, X and Y, are reset separately. A skipped write
            // on X does not affect whether Y is written.
            tempString = fadelayer2y;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_Y") : USE_GLOBAL;
            if (fadelayer2y.CompareTo(tempString) != 0) this.fadelayer2y = tempString;

            tempString = fadelayer2adjust;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_Adjust") : USE_GLOBAL;
            if (fadelayer2adjust.CompareTo(tempString) != 0) this.fadelayer2adjust = tempString;

            tempString = fadelayer2padding;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_Padding") : USE_GLOBAL;
            if (fadelayer2padding.CompareTo(tempString) != 0) this.fadelayer2padding = tempString;

            tempString = fadelayer2prefix;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_Prefix") : USE_GLOBAL;
            if (fadelayer2prefix.CompareTo(tempString) != 0) this.fadelayer2prefix = tempString;

            // Layer 4 members are reset here, before the layer 3 static block further down, and
            // the layer 2 width and height come after that block. This scattered order is
            // harmless, since each member is set independently.
            tempString = fadelayer4adjust;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_Adjust") : USE_GLOBAL;
            if (fadelayer4adjust.CompareTo(tempString) != 0) this.fadelayer4adjust = tempString;

            tempString = fadelayer4X;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_X") : USE_GLOBAL;
            if (fadelayer4X.CompareTo(tempString) != 0) this.fadelayer4X = tempString;

            tempString = fadelayer4Y;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_Y") : USE_GLOBAL;
            if (fadelayer4Y.CompareTo(tempString) != 0) this.fadelayer4Y = tempString;

            tempString = fadelayer4pos;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_Pos") : USE_GLOBAL;
            if (fadelayer4pos.CompareTo(tempString) != 0) this.fadelayer4pos = tempString;

            tempString = fadelayer4fps;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_FPS") : USE_GLOBAL;
            if (fadelayer4fps.CompareTo(tempString) != 0) this.fadelayer4fps = tempString;

            tempString = fadelayer4padding;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_Padding") : USE_GLOBAL;
            if (fadelayer4padding.CompareTo(tempString) != 0) this.fadelayer4padding = tempString;

            // The animated GIF transparent color is a single string key. It is copied in whatever
            // form the source holds, without parsing.
            tempString = fadeanimatedgiftranspcolor;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Animated_Gif_Transparent_Color") : USE_GLOBAL;
            if (fadeanimatedgiftranspcolor.CompareTo(tempString) != 0) this.fadeanimatedgiftranspcolor = tempString;

            tempString = fadesysromlayersonly;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_System_And_Rom_Layers_Only") : USE_GLOBAL;
            if (fadesysromlayersonly.CompareTo(tempString) != 0) this.fadesysromlayersonly = tempString;

            tempString = fadelayerinterpolation;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_Interpolation") : USE_GLOBAL;
            if (fadelayerinterpolation.CompareTo(tempString) != 0) this.fadelayerinterpolation = tempString;

            // The fade base resolution is reset through its own keys in the Fade section,
            // separately from the MultiGame base resolution.
            tempString = fadebaseresolutionwidth;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Base_Resolution_Width") : USE_GLOBAL;
            if (fadebaseresolutionwidth.CompareTo(tempString) != 0) this.fadebaseresolutionwidth = tempString;

            tempString = fadebaseresolutionheight;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Base_Resolution_Height") : USE_GLOBAL;
            if (fadebaseresolutionheight.CompareTo(tempString) != 0) this.fadebaseresolutionheight = tempString;

            // Muting, backgrounds, click-through and sounds are simple switches, each reset from
            // its own key with the same compare-before-write step.
            tempString = fademuteemulator;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Mute_Emulator") : USE_GLOBAL;
            if (fademuteemulator.CompareTo(tempString) != 0) this.fademuteemulator = tempString;

            tempString = fadeusebackgrounds;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Use_Backgrounds") : USE_GLOBAL;
            if (fadeusebackgrounds.CompareTo(tempString) != 0) this.fadeusebackgrounds = tempString;

            // The static layer 3 block mirrors layer 2 with alignment, X, Y, adjust, padding and
            // prefix. It uses its own Static keys, so editing one layer never changes the other.
            tempString = fadelayer3staticalignment;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_Alignment") : USE_GLOBAL;
            if (fadelayer3staticalignment.CompareTo(tempString) != 0) this.fadelayer3staticalignment = tempString;

            tempString = fadelayer3staticx;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_X") : USE_GLOBAL;
            if (fadelayer3staticx.CompareTo(tempString) != 0) this.fadelayer3staticx = tempString;

            tempString = fadelayer3staticy;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_Y") : USE_GLOBAL;
            if (fadelayer3staticy.CompareTo(tempString) != 0) this.fadelayer3staticy = tempString;

            tempString = fadelayer3staticadjust;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_Adjust") : USE_GLOBAL;
            if (fadelayer3staticadjust.CompareTo(tempString) != 0) this.fadelayer3staticadjust = tempString;

            tempString = fadelayer3staticpadding;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_Padding") : USE_GLOBAL;
            if (fadelayer3staticpadding.CompareTo(tempString) != 0) this.fadelayer3staticpadding = tempString;

            tempString = fadelayer3staticprefix;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_Prefix") : USE_GLOBAL;
            if (fadelayer3staticprefix.CompareTo(tempString) != 0) this.fadelayer3staticprefix = tempString;

            // Widths and heights for layer 2, static layer 3 and layer 4 come last, after the
            // positions set above.
            tempString = fadelayer2W;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_W") : USE_GLOBAL;
            if (fadelayer2W.CompareTo(tempString) != 0) this.fadelayer2W = tempString;

            tempString = fadelayer2H;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_2_H") : USE_GLOBAL;
            if (fadelayer2H.CompareTo(tempString) != 0) this.fadelayer2H = tempString;

            tempString = fadelayer3staticW;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_W") : USE_GLOBAL;
            if (fadelayer3staticW.CompareTo(tempString) != 0) this.fadelayer3staticW = tempString;

            tempString = fadelayer3staticH;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_3_Static_H") : USE_GLOBAL;
            if (fadelayer3staticH.CompareTo(tempString) != 0) this.fadelayer3staticH = tempString;

            tempString = fadelayer4W;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_W") : USE_GLOBAL;
            if (fadelayer4W.CompareTo(tempString) != 0) this.fadelayer4W = tempString;

            tempString = fadelayer4H;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Layer_4_H") : USE_GLOBAL;
            if (fadelayer4H.CompareTo(tempString) != 0) this.fadelayer4H = tempString;

            tempString = fadeclickthrough;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Click_Through") : USE_GLOBAL;
            if (fadeclickthrough.CompareTo(tempString) != 0) this.fadeclickthrough = tempString;

            // The last member reset. Once the method returns without an exception, every fade
            // member equals either its Fade section value or USE_GLOBAL, whether it was written or
            // already held that value.
            tempString = fadesounds;
            tempString = isGlobal ? setting.GetSetting("Fade", "Fade_Sounds") : USE_GLOBAL;
            if (fadesounds.CompareTo(tempString) != 0) this.fadesounds = tempString;
        }
    }
}
