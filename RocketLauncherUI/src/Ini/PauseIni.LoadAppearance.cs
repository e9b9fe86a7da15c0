/*
 * Loads the pause menu's appearance settings into PauseIni's backing fields, in four batches that
 * each cover a fixed group of INI sections. Each batch method takes a fileexists flag. When it is
 * true, every field is read through inif.IniReadValue(section, key); when it is false, every field
 * is set to the empty string. Values are stored as raw strings, with no parsing, trimming or range
 * checks here. Once all of a batch's fields are assigned, the method raises NotifyPropertyChanged
 * once per field so bound views pick up the new values, and the four methods write disjoint sets
 * of fields.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Drawing;
using RocketLauncher.UI;

namespace RocketLauncher.UI.Ini
{
    public partial class PauseIni : INotifyPropertyChanged
    {

        /// <summary>
        /// Loads the main menu bar, clock, game info and start/exit screen settings. It reads 19
        /// keys from "Main Menu Appearance Options" and 6 from "Start and Exit Screen", then sends
        /// 25 change notifications, one per field.
        /// </summary>
        private void loadAppearance1Options(Boolean fileexists)
        {
            // Each line follows the same pattern: a present file gives the stored string, and an
            // absent file gives "". For example, with fileexists false, _clockfont becomes ""
            // whatever it held before, so a missing file clears earlier values instead of keeping
            // them.
            _clockfont = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Clock_Font") : "";
            _clockfontsize = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Clock_Font_Size") : "";
            _mainbartextfont = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_Text_Font") : "";
            _mainbartextfontsize = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_Text_Font_Size") : "";
            _mainbartextselectedcolor = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_Text_Selected_Color") : "";
            _mainbartextdisabledcolor = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_Text_Disabled_Color") : "";
            _mainbarheight = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_Height") : "";
            _mainbarhorizontallabeldistance = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_Horizontal_Distance_Between_Labels") : "";
            // The two gradient brush values are kept as two separate strings; nothing here
            // combines them or checks that both are present.
            _mainbargradientbrush1 = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_GradientBrush1") : "";
            _mainbargradientbrush2 = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Main_Bar_GradientBrush2") : "";
            _gameinfofont = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Font") : "";
            _gameinfofontsize = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Font_Size") : "";
            _gameinfofontcolor = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Font_Color") : "";
            _gameinfodescfont = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Description_Font") : "";
            _gameinfodescfontsize = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Description_Font_Size") : "";
            _gameinfodescfontcolor = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Description_Font_Color") : "";
            // Velocity and transparency values are stored exactly as written in the file, so text
            // like "fast" would be kept as is. Any numeric conversion must handle non-numeric and
            // empty strings.
            _gameinfodescvelocity = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Description_Scrolling_Velocity") : "";
            _mousecontroloverlaytransp = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Mouse_Control_Overlay_Transparency") : "";
            // This key is named Bar_Vertical_Offset, without the Main_Bar_ prefix the neighbouring
            // keys use. Lookups go by this exact string, not by the field name.
            _mainmenubarverticaloffset = fileexists ? inif.IniReadValue("Main Menu Appearance Options", "Bar_Vertical_Offset") : "";
            // From here the section changes, so the same key text under another section name would
            // yield a different value.
            _loadingtext = fileexists ? inif.IniReadValue("Start and Exit Screen", "Loading_Text") : "";
            _exitingtext = fileexists ? inif.IniReadValue("Start and Exit Screen", "Exiting_Text") : "";
            _textmargin = fileexists ? inif.IniReadValue("Start and Exit Screen", "Text_Margin") : "";
            // The keys Font, Font_Size and Font_Color are generic names, and Font_Size and
            // Font_Color also appear under the HighScore section. The section string is what
            // selects this screen's copy.
            _startexitfont = fileexists ? inif.IniReadValue("Start and Exit Screen", "Font") : "";
            _startexitfontsize = fileexists ? inif.IniReadValue("Start and Exit Screen", "Font_Size") : "";
            _startexitfontcolor = fileexists ? inif.IniReadValue("Start and Exit Screen", "Font_Color") : "";

            // Notifications start only after every field above is set, so a listener that reacts
            // to one change and reads a neighbouring property sees the whole batch already loaded.
            // Each string has to match the bound property's name exactly; because these are plain
            // literals, a renamed property is not caught at compile time and its binding would
            // stop refreshing.
            NotifyPropertyChanged("clockfont");
            NotifyPropertyChanged("clockfontsize");
            NotifyPropertyChanged("mainbartextfont");
            NotifyPropertyChanged("mainbartextfontsize");
            NotifyPropertyChanged("mainbartextselectedcolor");
            NotifyPropertyChanged("mainbartextdisabledcolor");
            NotifyPropertyChanged("mainbarheight");
            NotifyPropertyChanged("mainbarhorizontallabeldistance");
            NotifyPropertyChanged("mainbargradientbrush1");
            NotifyPropertyChanged("mainbargradientbrush2");
            NotifyPropertyChanged("gameinfofont");
            NotifyPropertyChanged("gameinfofontsize");
            NotifyPropertyChanged("gameinfofontcolor");
            NotifyPropertyChanged("gameinfodescfont");
            NotifyPropertyChanged("gameinfodescfontsize");
            NotifyPropertyChanged("gameinfodescfontcolor");
            NotifyPropertyChanged("gameinfodescvelocity");
            NotifyPropertyChanged("mousecontroloverlaytransp");
            NotifyPropertyChanged("mainmenubarverticaloffset");
            NotifyPropertyChanged("loadingtext");
            NotifyPropertyChanged("exitingtext");
            NotifyPropertyChanged("textmargin");
            NotifyPropertyChanged("startexitfont");
            NotifyPropertyChanged("startexitfontsize");
            // Listeners are notified even when fileexists is false, so views show the cleared
            // empty values as well.
            NotifyPropertyChanged("startexitfontcolor");
        }

        /// <summary>
        /// Loads the general submenu settings (17 keys from "SubMenu Appearance Options") and the
        /// full-screen submenu settings (7 keys from "SubMenu FullScreen Appearance Options"). It
        /// follows the same read-all-then-notify order as the main menu batch, with 24
        /// notifications.
        /// </summary>
        private void loadAppearance2Options(Boolean fileexists)
        {
            // Width and Height stay strings, so "" on a missing file reaches bindings as an empty
            // value rather than 0.
            _appearancewidth = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Width") : "";
            _appearanceheight = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Height") : "";
            // Background_Brush is read again below under the FullScreen section into a different
            // field. The two share a key name but are independent values.
            _appearancebgbrush = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Background_Brush") : "";
            _appearancetoprightchamfersize = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Top_Right_Chamfer_Size") : "";
            _appearanceselectedbrush = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Selected_Brush") : "";
            _appearancedisabledbrush = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Disabled_Brush") : "";
            _appearancecontentfont = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Content_Font") : "";
            _appearancecontentfontsize = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Content_Font_Size") : "";
            _appearancecontentsmallfontsize = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Content_Small_Font_Size") : "";
            _appearancemintextboxwidth = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Minimum_Text_Box_Width") : "";
            _appearanceradiusroundedcorners = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Radius_of_Rounded_Corners") : "";
            _appearancelabelfont = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Label_Font") : "";
            _appearancelabelfontsize = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Label_Font_Size") : "";
            _appearanceadditionaltextmargincontour = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Additional_Text_Margin_Contour") : "";
            _appearancehelpfont = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Help_Font") : "";
            _appearancehelpfontsize = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Help_Font_Size") : "";
            // Appearance_Duration is read after the help font keys here, but it is notified before
            // them below. The order of notifications does not have to follow the order of reads,
            // since every field is already assigned when the first notification is sent.
            _appearanceduration = fileexists ? inif.IniReadValue("SubMenu Appearance Options", "Appearance_Duration") : "";
            // The remaining keys of this batch come from the full-screen variant of the submenu. A
            // maintainer adding a key must pick the section that matches the file.
            _fullscreenmargin = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Margin") : "";
            _fullscreenbgbrush = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Background_Brush") : "";
            _fullscreenradiusroundedcorners = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Radius_of_Rounded_Corners") : "";
            _fullscreenlegendtextfontsize = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Legend_Text_Font_Size") : "";
            _fullscreenlegendtextfontcolor = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Legend_Text_Font_Color") : "";
            _fullscreenlegendtextbrush = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Legend_Text_Brush") : "";
            // This timer value is a string like the rest; no conversion into a time span happens
            // here.
            _fullscreenhelptexttimer = fileexists ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Full_Screen_Help_Text_Timer") : "";

            // There is one notification per field read above, 24 in all. A field added to the
            // reads needs a matching line here, or bindings to it will not refresh on reload.
            NotifyPropertyChanged("appearancewidth");
            NotifyPropertyChanged("appearanceheight");
            NotifyPropertyChanged("appearancebgbrush");
            NotifyPropertyChanged("appearancetoprightchamfersize");
            NotifyPropertyChanged("appearanceselectedbrush");
            NotifyPropertyChanged("appearancedisabledbrush");
            NotifyPropertyChanged("appearancecontentfont");
            NotifyPropertyChanged("appearancecontentfontsize");
            NotifyPropertyChanged("appearancecontentsmallfontsize");
            NotifyPropertyChanged("appearancemintextboxwidth");
            NotifyPropertyChanged("appearanceradiusroundedcorners");
            NotifyPropertyChanged("appearancelabelfont");
            NotifyPropertyChanged("appearancelabelfontsize");
            // Notified ahead of appearanceadditionaltextmargincontour, which reverses the order of
            // the reads. This is harmless because all assignments are complete by this point.
            NotifyPropertyChanged("appearanceduration");
            NotifyPropertyChanged("appearanceadditionaltextmargincontour");
            NotifyPropertyChanged("appearancehelpfont");
            NotifyPropertyChanged("appearancehelpfontsize");
            NotifyPropertyChanged("fullscreenmargin");
            NotifyPropertyChanged("fullscreenbgbrush");
            NotifyPropertyChanged("fullscreenradiusroundedcorners");
            NotifyPropertyChanged("fullscreenlegendtextfontsize");
            NotifyPropertyChanged("fullscreenlegendtextfontcolor");
            NotifyPropertyChanged("fullscreenlegendtextbrush");
            // Notifying the full-screen timer last closes the batch. Nothing here depends on
            // listeners having handled earlier notifications.
            NotifyPropertyChanged("fullscreenhelptexttimer");
        }

        /// <summary>
        /// Loads the layout of six individual submenus: save/load state (3 keys), change disc (3),
        /// artwork (8), high score (8), history (7) and settings (4). That makes 33 fields,
        /// followed by 33 notifications.
        /// </summary>
        private void loadAppearance3Options(Boolean fileexists)
        {
            // Keys such as Vertical_Margin and Horizontal_Margin repeat across the submenu
            // sections, so each line's section string is what keeps their values apart.
            _saveloadVerticalLabelDist = fileexists ? inif.IniReadValue("SubMenu Save and Load State Appearance Options", "Vertical_Distance_Between_Labels") : "";
            _saveloadHorizontalMargin = fileexists ? inif.IniReadValue("SubMenu Save and Load State Appearance Options", "Horizontal_Margin") : "";
            _saveloadVerticalMargin = fileexists ? inif.IniReadValue("SubMenu Save and Load State Appearance Options", "Vertical_Margin") : "";
            // The change disc section starts here and shares the Vertical_Margin key name with
            // save/load, artwork, history and settings.
            _changediscverticalmargin = fileexists ? inif.IniReadValue("SubMenu Change Disc Appearance Options", "Vertical_Margin") : "";
            _changedisctextdisttoimage = fileexists ? inif.IniReadValue("SubMenu Change Disc Appearance Options", "Text_Distance_to_Image") : "";
            _changediscsidepadding = fileexists ? inif.IniReadValue("SubMenu Change Disc Appearance Options", "Side_Padding") : "";
            // The artwork section has 8 keys, including its own Selected_Brush, which is stored
            // separately from the submenu-wide Selected_Brush read in the previous method.
            _artworkverticalmargin = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Vertical_Margin") : "";
            _artworkhorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Horizontal_Margin") : "";
            _artworkselectedbrush = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Selected_Brush") : "";
            _artworkvertdistancebetweenlabels = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Vertical_Distance_Between_Labels") : "";
            // The artwork section has two horizontal distances, one between labels and pages and
            // one between pages. Both are kept as separate raw strings.
            _artworkhorizdistbetweenlabelspages = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : "";
            _artworkhorizdistbetweenpages = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Horizontal_Distance_Between_Pages") : "";
            _artworkpagenumberfontcolor = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Page_Number_Font_Color") : "";
            // Show_Item_Labels reads like a yes/no setting but is stored as text. Any boolean
            // interpretation has to cope with "" when the file is absent.
            _artworkshowitemslabels = fileexists ? inif.IniReadValue("SubMenu Artwork Appearance Options", "Show_Item_Labels") : "";
            // The high score section has 8 keys, including colours for highlighted, selected and
            // title text and a full-screen width.
            _highscorehlplayerfontcolor = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Highlighted_Player_Font_Color") : "";
            _highscorefontsize = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Font_Size") : "";
            _highscorefontcolor = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Font_Color") : "";
            _highscoretitlefontcolor = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Title_Font_Color") : "";
            _highscoretitlefontsize = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Title_Font_Size") : "";
            _highscoreselectedfontcolor = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Selected_Font_Color") : "";
            // The key name Superior_Margin is kept verbatim; the lookup depends on that exact
            // spelling.
            _highscoresuperiormargin = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Superior_Margin") : "";
            _highscorefullscreenwidth = fileexists ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Full_Screen_Width") : "";
            // The history section reuses the margin, page distance and brush key names used by
            // artwork.
            _historyverticalmargin = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Vertical_Margin") : "";
            _historyhorizontalmargin = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Horizontal_Margin") : "";
            _historyhorizontaldistancebetweenpages = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Horizontal_Distance_Between_Pages") : "";
            _historyselectedbrush = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Selected_Brush") : "";
            _historyverticaldistancebetweenlabels = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Vertical_Distance_Between_Labels") : "";
            _historyverticaldistancebetweenlabelsandpages = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : "";
            _historypagenumberfontcolor = fileexists ? inif.IniReadValue("SubMenu History Appearance Options", "Page_Number_Font_Color") : "";
            // The settings section reads 4 keys; Option_Font_Size is the only font value in this
            // batch outside the high score keys.
            _settingsverticaldistancelabels = fileexists ? inif.IniReadValue("SubMenu Settings Appearance Options", "Vertical_Distance_Between_Labels") : "";
            _settingshorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Settings Appearance Options", "Horizontal_Margin") : "";
            _settingsverticalmargin = fileexists ? inif.IniReadValue("SubMenu Settings Appearance Options", "Vertical_Margin") : "";
            _settingsoptionfontsize = fileexists ? inif.IniReadValue("SubMenu Settings Appearance Options", "Option_Font_Size") : "";

            // Each name here is the field name without its leading underscore and with the same
            // casing, for example _saveloadVerticalLabelDist becomes "saveloadVerticalLabelDist".
            // Mixed casing must be copied exactly.
            NotifyPropertyChanged("saveloadVerticalLabelDist");
            NotifyPropertyChanged("saveloadHorizontalMargin");
            NotifyPropertyChanged("saveloadVerticalMargin");
            NotifyPropertyChanged("changediscverticalmargin");
            NotifyPropertyChanged("changedisctextdisttoimage");
            NotifyPropertyChanged("changediscsidepadding");
            NotifyPropertyChanged("artworkverticalmargin");
            NotifyPropertyChanged("artworkhorizontalmargin");
            NotifyPropertyChanged("artworkselectedbrush");
            NotifyPropertyChanged("artworkvertdistancebetweenlabels");
            NotifyPropertyChanged("artworkhorizdistbetweenlabelspages");
            NotifyPropertyChanged("artworkhorizdistbetweenpages");
            NotifyPropertyChanged("artworkpagenumberfontcolor");
            // The Show_Item_Labels value is announced here like any other string property, so a
            // view bound to it refreshes even when the value is "".
            NotifyPropertyChanged("artworkshowitemslabels");
            NotifyPropertyChanged("highscorehlplayerfontcolor");
            NotifyPropertyChanged("highscorefontsize");
            NotifyPropertyChanged("highscorefontcolor");
            NotifyPropertyChanged("highscoretitlefontcolor");
            NotifyPropertyChanged("highscoretitlefontsize");
            NotifyPropertyChanged("highscoreselectedfontcolor");
            NotifyPropertyChanged("highscoresuperiormargin");
            NotifyPropertyChanged("highscorefullscreenwidth");
            NotifyPropertyChanged("historyverticalmargin");
            NotifyPropertyChanged("historyhorizontalmargin");
            NotifyPropertyChanged("historyhorizontaldistancebetweenpages");
            NotifyPropertyChanged("historyselectedbrush");
            NotifyPropertyChanged("historyverticaldistancebetweenlabels");
            NotifyPropertyChanged("historyverticaldistancebetweenlabelsandpages");
            NotifyPropertyChanged("historypagenumberfontcolor");
            NotifyPropertyChanged("settingsverticaldistancelabels");
            NotifyPropertyChanged("settingshorizontalmargin");
            NotifyPropertyChanged("settingsverticalmargin");
            // This completes the 33 notifications and matches the field count read above one to
            // one.
            NotifyPropertyChanged("settingsoptionfontsize");
        }

        /// <summary>
        /// Loads the sound control (15 keys), videos (7 keys) and statistics (9 keys) submenu
        /// settings. The 31 fields are assigned first and then notified in the same grouping.
        /// </summary>
        private void loadAppearance4Options(Boolean fileexists)
        {
            // The sound control section holds spacing, button sizes and volume bar geometry, all
            // kept as raw strings.
            _soundmusicplayervertdistance = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Music_Player_Vertical_Distance") : "";
            _soundspacebetweenbuttons = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Space_Between_Music_Player_Buttons") : "";
            _soundsizeofplayerbuttons = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Size_of_Music_Player_Buttons") : "";
            _soundbuttongrowingvelocity = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Sound_Button_Growing_Velocity") : "";
            _soundmutebuttonfontsize = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Mute_Button_Font_Size") : "";
            _soundmutebuttonvertdistance = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Sound_Mute_Button_Vertical_Distance") : "";
            // Volume_Steps is stored as text like every other value, so counting or dividing by it
            // needs a numeric conversion that also deals with "" and "0".
            _soundvolumesteps = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Volume_Steps") : "";
            _soundsinglebarwidth = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Single_Bar_Width") : "";
            _soundsinglebarheight = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Single_Bar_Height") : "";
            _soundsinglebarspacing = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Single_Bar_Spacing") : "";
            // Height_Difference_Between_Bars is kept alongside the single bar width, height and
            // spacing as an independent string; nothing here derives one from another.
            _soundheightdiffbetweenbars = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Height_Difference_Between_Bars") : "";
            // Selected_Color and Disabled_Color here belong to the sound section and are separate
            // from the main bar colours loaded in the first batch.
            _soundselectedcolor = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Selected_Color") : "";
            _sounddisabledcolor = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Disabled_Color") : "";
            _soundspacebetweenbarbitmap = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Space_Between_Sound_Bar_and_Sound_Bitmap") : "";
            _sounddistancetosoundlevel = fileexists ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Sound_Distance_to_Sound_Level") : "";
            // The videos section starts here and reuses the margin and label distance key names of
            // other submenus under its own section name.
            _videoverticalmargin = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Vertical_Margin") : "";
            _videohorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Horizontal_Margin") : "";
            _videovertdistancebetweenlabels = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Vertical_Distance_Between_Labels") : "";
            // Growing velocity and button size keys mirror the sound section's
            // Sound_Button_Growing_Velocity and Size_of_Music_Player_Buttons, but each is looked
            // up under its own section and field.
            _videobuttongrowvelocity = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Video_Button_Growing_Velocity") : "";
            _videosizeofvideoplayerbuttons = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Size_of_Video_Player_Buttons") : "";
            _videospacebetweenvideoplayerbuttons = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Space_Between_Video_Player_Buttons") : "";
            _videospacebetweenlabelandbuttons = fileexists ? inif.IniReadValue("SubMenu Videos Appearance Options", "Space_Between_Label_and_Video_Player_Buttons") : "";
            // The statistics section has 9 keys. Like the high score section it has its own
            // Full_Screen_Width, read into a different field.
            _statsverticalmargin = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Vertical_Margin") : "";
            _statshorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Horizontal_Margin") : "";
            _statstitlefontsize = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Title_Font_Size") : "";
            _statstitlefontcolor = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Title_Font_Color") : "";
            _statstablefontsize = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Table_Font_Size") : "";
            _statsverticaldistbetweenlabels = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Vertical_Distance_Between_Labels") : "";
            // Distances between labels, between table lines, and between labels and table are
            // three separate values with no relationship enforced here.
            _statsverticaldistbetweentablelines = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Vertical_Distance_Between_Table_Lines") : "";
            _statsdistbetweenlabelsandtable = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Distance_Between_Labels_and_Table") : "";
            _statsfullscreenwidth = fileexists ? inif.IniReadValue("SubMenu Statistics Appearance Options", "Full_Screen_Width") : "";

            // All 31 fields are set before this first notification. Each name must match its
            // property exactly for bindings to refresh.
            NotifyPropertyChanged("soundmusicplayervertdistance");
            NotifyPropertyChanged("soundspacebetweenbuttons");
            NotifyPropertyChanged("soundsizeofplayerbuttons");
            NotifyPropertyChanged("soundbuttongrowingvelocity");
            NotifyPropertyChanged("soundmutebuttonfontsize");
            NotifyPropertyChanged("soundmutebuttonvertdistance");
            NotifyPropertyChanged("soundvolumesteps");
            NotifyPropertyChanged("soundsinglebarwidth");
            NotifyPropertyChanged("soundsinglebarheight");
            NotifyPropertyChanged("soundsinglebarspacing");
            NotifyPropertyChanged("soundheightdiffbetweenbars");
            NotifyPropertyChanged("soundselectedcolor");
            NotifyPropertyChanged("sounddisabledcolor");
            NotifyPropertyChanged("soundspacebetweenbarbitmap");
            NotifyPropertyChanged("sounddistancetosoundlevel");
            // The video notifications follow the sound ones in the same order as the reads. No
            // listener may depend on a sound property notification arriving before a video field
            // is set, since all fields are already assigned.
            NotifyPropertyChanged("videoverticalmargin");
            NotifyPropertyChanged("videohorizontalmargin");
            NotifyPropertyChanged("videovertdistancebetweenlabels");
            NotifyPropertyChanged("videobuttongrowvelocity");
            NotifyPropertyChanged("videosizeofvideoplayerbuttons");
            NotifyPropertyChanged("videospacebetweenvideoplayerbuttons");
            NotifyPropertyChanged("videospacebetweenlabelandbuttons");
            // The statistics notifications close the batch. A field added to the statistics reads
            // needs a matching line in this group.
            NotifyPropertyChanged("statsverticalmargin");
            NotifyPropertyChanged("statshorizontalmargin");
            NotifyPropertyChanged("statstitlefontsize");
            NotifyPropertyChanged("statstitlefontcolor");
            NotifyPropertyChanged("statstablefontsize");
            NotifyPropertyChanged("statsverticaldistbetweenlabels");
            NotifyPropertyChanged("statsverticaldistbetweentablelines");
            NotifyPropertyChanged("statsdistbetweenlabelsandtable");
            // This is the last of the 31 notifications. When fileexists is false it announces ""
            // for statsfullscreenwidth like every other cleared field.
            NotifyPropertyChanged("statsfullscreenwidth");
        }
    }

}
