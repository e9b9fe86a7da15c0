/*
 * Resets the pause-menu appearance settings held by PauseIni in three batches, one method per
 * batch, each walking a fixed list of string properties. Every method first asks isGlobalSystem().
 * When that is true, it parses the embedded Global_Pause resource and gives each property the
 * value stored under its section and key there. When it is false, each property gets the
 * USE_GLOBAL marker instead. A property is written only when its current text compares unequal to
 * the new text, and the three methods share no state beyond the properties themselves, each
 * parsing the resource on its own.
 */
using System.ComponentModel;
using RocketLauncher.UI.Util;
using RocketLauncher.Properties;

namespace RocketLauncher.UI.Ini
{
    using Resources = RocketLauncher.Properties.Resources;

    public partial class PauseIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Covers the 17 general submenu appearance keys, Width through Appearance_Duration, plus
        /// the 7 keys of the full-screen submenu section, 24 properties in all. The choice between
        /// resource values and USE_GLOBAL is made once for the whole call, so all 24 end up on the
        /// same side; one call never produces a mix of the two.
        /// </summary>
        public void resetPauseAppearance2ToGlobal()
        {
            // The flag is read once and reused by every ternary below, so the resource load and
            // every GetSetting call are gated by the same value.
            bool use_all_keys_from_global = isGlobalSystem();
            // Stays null on the non-global path; no GetSetting call is reached in that case,
            // because every call sits behind the same flag that decides whether the parser is
            // built.
            IniParser globalSettings = null;

            // Scratch holder for the property's current text, overwritten before each comparison;
            // the empty initial value is never compared against anything.
            var value = "";
            if (use_all_keys_from_global)
            {
                // Parses the Global_Pause resource text, through a stream, into a fresh IniParser.
                // This happens on every call, and the two sibling methods do the same, so
                // resetting all three batches parses the resource three times. If building the
                // parser throws, no property has been touched yet, since all assignments come
                // after this point.
                globalSettings = new IniParser(FileUtils.ToStream(Resources.Global_Pause));
            }
            // Each key follows the same three steps: copy the current property into value, compute
            // new_value from the resource section and key or from USE_GLOBAL, and write back only
            // when they differ. Example: with the flag false and appearancewidth already equal to
            // USE_GLOBAL, CompareTo returns 0 and the setter is not called; with any other current
            // text, the property is replaced.
            value = appearancewidth;
            // Section and key strings must match the resource text exactly as IniParser looks them
            // up; whatever GetSetting returns for an absent key is what gets stored.
            string new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Width") : USE_GLOBAL;
            // CompareTo is called on the current value, so the property must be non-null before
            // the call. String.CompareTo is culture-sensitive, so texts the current culture ranks
            // as equal count as unchanged. A null new_value compares as smaller, gives a nonzero
            // result, and is assigned.
            if (value.CompareTo(new_value) != 0) { appearancewidth = new_value; }
            value = appearanceheight;
            // Example on the global path: if appearanceheight already holds the text the resource
            // stores for Height, CompareTo returns 0 and nothing is written. Text differing in
            // letter case, which the culture comparison does not ignore, is overwritten.
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Height") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearanceheight = new_value; }
            value = appearancebgbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Background_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancebgbrush = new_value; }
            value = appearancetoprightchamfersize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Top_Right_Chamfer_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancetoprightchamfersize = new_value; }
            value = appearanceselectedbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Selected_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearanceselectedbrush = new_value; }
            value = appearancedisabledbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Disabled_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancedisabledbrush = new_value; }
            // Font name and font size are separate keys, so each is restored on its own; the font
            // name taken from the resource is copied as text and not checked here.
            value = appearancecontentfont;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Content_Font") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancecontentfont = new_value; }
            value = appearancecontentfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Content_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancecontentfontsize = new_value; }
            value = appearancecontentsmallfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Content_Small_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancecontentsmallfontsize = new_value; }
            value = appearancemintextboxwidth;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Minimum_Text_Box_Width") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancemintextboxwidth = new_value; }
            value = appearanceradiusroundedcorners;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Radius_of_Rounded_Corners") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearanceradiusroundedcorners = new_value; }
            value = appearancelabelfont;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Label_Font") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancelabelfont = new_value; }
            value = appearancelabelfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Label_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancelabelfontsize = new_value; }
            value = appearanceadditionaltextmargincontour;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Additional_Text_Margin_Contour") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearanceadditionaltextmargincontour = new_value; }

            // Help font and help font size belong to the same SubMenu Appearance Options section
            // as the keys above; the blank line only separates them visually.
            value = appearancehelpfont;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Help_Font") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancehelpfont = new_value; }
            value = appearancehelpfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Help_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearancehelpfontsize = new_value; }

            // Appearance_Duration is the last key of the general section; from here the section
            // argument switches to the full-screen one.
            value = appearanceduration;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Appearance Options", "Appearance_Duration") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { appearanceduration = new_value; }

            // The full-screen section reuses key names from the general section, such as
            // Background_Brush and Radius_of_Rounded_Corners. Only the section argument keeps them
            // apart, so each property must stay paired with its own section string.
            value = fullscreenmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenmargin = new_value; }
            value = fullscreenbgbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Background_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenbgbrush = new_value; }
            value = fullscreenradiusroundedcorners;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Radius_of_Rounded_Corners") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenradiusroundedcorners = new_value; }
            // Legend text has three separate keys (font size, font color and brush), each compared
            // and reset on its own.
            value = fullscreenlegendtextfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Legend_Text_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenlegendtextfontsize = new_value; }
            value = fullscreenlegendtextfontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Legend_Text_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenlegendtextfontcolor = new_value; }
            value = fullscreenlegendtextbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Legend_Text_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenlegendtextbrush = new_value; }
            // Full_Screen_Help_Text_Timer closes this batch; any key added here needs the same
            // read, compute and conditional-write triple.
            value = fullscreenhelptexttimer;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu FullScreen Appearance Options", "Full_Screen_Help_Text_Timer") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { fullscreenhelptexttimer = new_value; }
        }

        /// <summary>
        /// Second batch: 33 properties across six submenu sections, in order save and load state
        /// (3), change disc (3), artwork (8), high score (8), history (7) and settings (4). Setup
        /// matches the first batch: one flag check, an optional fresh parse of Global_Pause, then
        /// one conditional assignment per key.
        /// </summary>
        public void resetPauseAppearance3ToGlobal()
        {
            // Read once into a local; the flag is not re-read while the keys below are processed.
            bool use_all_keys_from_global = isGlobalSystem();
            IniParser globalSettings = null;

            var value = "";
            // The parser is created only on the global path and dropped at the end of the call;
            // nothing is kept between calls.
            if (use_all_keys_from_global)
            {
                globalSettings = new IniParser(FileUtils.ToStream(Resources.Global_Pause));
            }

            // Save and load state keys. Each of these properties must hold a non-null string
            // before the call, because CompareTo is invoked on it.
            value = saveloadVerticalLabelDist;
            string new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Save and Load State Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { saveloadVerticalLabelDist = new_value; }
            value = saveloadHorizontalMargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Save and Load State Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { saveloadHorizontalMargin = new_value; }
            value = saveloadVerticalMargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Save and Load State Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { saveloadVerticalMargin = new_value; }

            // Change disc keys; Vertical_Margin appears again in several later sections, so the
            // section string is what selects the right entry.
            value = changediscverticalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Change Disc Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { changediscverticalmargin = new_value; }
            value = changedisctextdisttoimage;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Change Disc Appearance Options", "Text_Distance_to_Image") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { changedisctextdisttoimage = new_value; }
            value = changediscsidepadding;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Change Disc Appearance Options", "Side_Padding") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { changediscsidepadding = new_value; }

            // Artwork keys, eight in all, from the margins through item-label visibility.
            value = artworkverticalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkverticalmargin = new_value; }
            value = artworkhorizontalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkhorizontalmargin = new_value; }
            value = artworkselectedbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Selected_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkselectedbrush = new_value; }
            value = artworkvertdistancebetweenlabels;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkvertdistancebetweenlabels = new_value; }
            value = artworkhorizdistbetweenlabelspages;
            // Two horizontal distance keys sit side by side, one between labels and pages and one
            // between pages; each property must keep its exact key string.
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkhorizdistbetweenlabelspages = new_value; }
            value = artworkhorizdistbetweenpages;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Horizontal_Distance_Between_Pages") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkhorizdistbetweenpages = new_value; }
            value = artworkpagenumberfontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Page_Number_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkpagenumberfontcolor = new_value; }
            // Show_Item_Labels is handled as plain text like every other value here; this method
            // does not convert it to a boolean, so the resource text is copied unchanged.
            value = artworkshowitemslabels;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Artwork Appearance Options", "Show_Item_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { artworkshowitemslabels = new_value; }

            // High score keys. Full_Screen_Width in this section is a separate entry from the
            // statistics key of the same name in the third batch, because the section differs.
            value = highscorehlplayerfontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Highlighted_Player_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscorehlplayerfontcolor = new_value; }
            value = highscorefontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscorefontsize = new_value; }
            value = highscorefontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscorefontcolor = new_value; }
            value = highscoretitlefontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Title_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscoretitlefontcolor = new_value; }
            // Title font size and title font color are separate keys, next to the plain Font_Size
            // and Font_Color entries above.
            value = highscoretitlefontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Title_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscoretitlefontsize = new_value; }
            value = highscoreselectedfontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Selected_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscoreselectedfontcolor = new_value; }
            value = highscoresuperiormargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Superior_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscoresuperiormargin = new_value; }
            value = highscorefullscreenwidth;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu HighScore Appearance Options", "Full_Screen_Width") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { highscorefullscreenwidth = new_value; }

            // History keys, seven properties.
            value = historyverticalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historyverticalmargin = new_value; }
            value = historyhorizontalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historyhorizontalmargin = new_value; }
            value = historyhorizontaldistancebetweenpages;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Horizontal_Distance_Between_Pages") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historyhorizontaldistancebetweenpages = new_value; }
            value = historyselectedbrush;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Selected_Brush") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historyselectedbrush = new_value; }
            value = historyverticaldistancebetweenlabels;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historyverticaldistancebetweenlabels = new_value; }
            // This property is filled from the history section's
            // Horizontal_Distance_Between_Labels_and_Pages key, the same key name the artwork
            // section uses.
            value = historyverticaldistancebetweenlabelsandpages;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historyverticaldistancebetweenlabelsandpages = new_value; }
            value = historypagenumberfontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu History Appearance Options", "Page_Number_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { historypagenumberfontcolor = new_value; }

            // Settings section keys close this batch; Option_Font_Size is the only font key among
            // its four.
            value = settingsverticaldistancelabels;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Settings Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { settingsverticaldistancelabels = new_value; }
            value = settingshorizontalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Settings Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { settingshorizontalmargin = new_value; }
            value = settingsverticalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Settings Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { settingsverticalmargin = new_value; }
            value = settingsoptionfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Settings Appearance Options", "Option_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { settingsoptionfontsize = new_value; }
        }

        /// <summary>
        /// Third batch: 31 properties over three sections, sound control (15), videos (7) and
        /// statistics (9). It uses the same flag check, optional parse and conditional writes as
        /// the other two methods. None of the three calls the others, so a caller that wants every
        /// appearance key reset must call each one.
        /// </summary>
        public void resetPauseAppearance4ToGlobal()
        {
            // Same single read of the flag, gating both the parse and every lookup below.
            bool use_all_keys_from_global = isGlobalSystem();
            IniParser globalSettings = null;

            var value = "";
            if (use_all_keys_from_global)
            {
                // Another fresh parse; the parsers built in the other reset methods are local to
                // those calls and cannot be reused here.
                globalSettings = new IniParser(FileUtils.ToStream(Resources.Global_Pause));
            }

            // Sound control keys. Sound_Button_Growing_Velocity here, like
            // Video_Button_Growing_Velocity below, is read as text and stored without conversion.
            value = soundmusicplayervertdistance;
            string new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Music_Player_Vertical_Distance") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundmusicplayervertdistance = new_value; }
            value = soundspacebetweenbuttons;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Space_Between_Music_Player_Buttons") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundspacebetweenbuttons = new_value; }
            // Size and spacing of the music player buttons; as with every key in this file, the
            // value is a string and no range check is applied.
            value = soundsizeofplayerbuttons;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Size_of_Music_Player_Buttons") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundsizeofplayerbuttons = new_value; }
            value = soundbuttongrowingvelocity;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Sound_Button_Growing_Velocity") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundbuttongrowingvelocity = new_value; }
            value = soundmutebuttonfontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Mute_Button_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundmutebuttonfontsize = new_value; }
            value = soundmutebuttonvertdistance;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Sound_Mute_Button_Vertical_Distance") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundmutebuttonvertdistance = new_value; }
            // Volume_Steps and the bar width, height, spacing and height-difference keys that
            // follow are each copied independently; no consistency between them is checked here.
            value = soundvolumesteps;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Volume_Steps") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundvolumesteps = new_value; }
            value = soundsinglebarwidth;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Single_Bar_Width") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundsinglebarwidth = new_value; }
            value = soundsinglebarheight;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Single_Bar_Height") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundsinglebarheight = new_value; }
            value = soundsinglebarspacing;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Single_Bar_Spacing") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundsinglebarspacing = new_value; }
            value = soundheightdiffbetweenbars;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Height_Difference_Between_Bars") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundheightdiffbetweenbars = new_value; }
            // The selected and disabled colors come from the sound section, not from the general
            // Selected_Brush and Disabled_Brush keys reset in the first batch.
            value = soundselectedcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Selected_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundselectedcolor = new_value; }
            value = sounddisabledcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Disabled_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { sounddisabledcolor = new_value; }
            value = soundspacebetweenbarbitmap;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Space_Between_Sound_Bar_and_Sound_Bitmap") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { soundspacebetweenbarbitmap = new_value; }
            value = sounddistancetosoundlevel;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Sound Control Appearance Options", "Sound_Distance_to_Sound_Level") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { sounddistancetosoundlevel = new_value; }


            // Videos section keys; the blank lines above only separate sections.
            value = videoverticalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videoverticalmargin = new_value; }
            value = videohorizontalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videohorizontalmargin = new_value; }
            value = videovertdistancebetweenlabels;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videovertdistancebetweenlabels = new_value; }
            value = videobuttongrowvelocity;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Video_Button_Growing_Velocity") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videobuttongrowvelocity = new_value; }
            value = videosizeofvideoplayerbuttons;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Size_of_Video_Player_Buttons") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videosizeofvideoplayerbuttons = new_value; }
            value = videospacebetweenvideoplayerbuttons;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Space_Between_Video_Player_Buttons") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videospacebetweenvideoplayerbuttons = new_value; }
            value = videospacebetweenlabelandbuttons;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Videos Appearance Options", "Space_Between_Label_and_Video_Player_Buttons") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { videospacebetweenlabelandbuttons = new_value; }

            // Statistics section keys, nine in all.
            value = statsverticalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statsverticalmargin = new_value; }
            value = statshorizontalmargin;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statshorizontalmargin = new_value; }
            value = statstitlefontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Title_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statstitlefontsize = new_value; }
            value = statstitlefontcolor;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Title_Font_Color") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statstitlefontcolor = new_value; }
            value = statstablefontsize;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Table_Font_Size") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statstablefontsize = new_value; }
            // Two vertical distance keys follow, one between labels and one between table lines,
            // then the gap between the labels and the table.
            value = statsverticaldistbetweenlabels;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statsverticaldistbetweenlabels = new_value; }
            value = statsverticaldistbetweentablelines;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Vertical_Distance_Between_Table_Lines") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statsverticaldistbetweentablelines = new_value; }
            value = statsdistbetweenlabelsandtable;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Distance_Between_Labels_and_Table") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statsdistbetweenlabelsandtable = new_value; }
            // Full_Screen_Width under the statistics section ends this batch. When the flag was
            // false, every property handled in this method now holds USE_GLOBAL, or held it
            // already.
            value = statsfullscreenwidth;
            new_value = use_all_keys_from_global ? globalSettings.GetSetting("SubMenu Statistics Appearance Options", "Full_Screen_Width") : USE_GLOBAL;
            if (value.CompareTo(new_value) != 0) { statsfullscreenwidth = new_value; }
        }
    }
}
