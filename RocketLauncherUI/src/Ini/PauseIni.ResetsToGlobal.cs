/*
 * Loads one group of pause sub-menu layout strings from the INI behind inif and resets three other
 * groups of pause options to their global state, as part of the PauseIni class.
 * loadAppearance5Options copies raw values for the controller, moves list, manuals and guides
 * sub-menus into backing fields, then announces every field by name. The three reset methods share
 * one shape. Each asks isGlobalSystem once and parses the bundled Global_Pause resource only on a
 * global system. Each option then becomes either its bundled default or USE_GLOBAL, written
 * through its property only when it differs. The reset methods assign disjoint sets of properties.
 */
using RocketLauncher.UI.Util;
using System.Xml.Serialization;
using System.ComponentModel;

namespace RocketLauncher.UI.Ini
{
    public partial class PauseIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the controller, moves list, manuals and guides layout keys from inif. When
        /// fileexists is false nothing is read and every field becomes an empty string, not
        /// USE_GLOBAL, so these options end up blank rather than marked to inherit. The backing
        /// fields are written directly, so no property setter runs; the notifications below are the
        /// only thing that tells listeners the values changed.
        /// </summary>
        private void loadAppearance5Options(bool fileexists)
        {
            // fileexists is tested on every line, so inif is only touched when it is true and
            // callers may pass false without a readable file behind inif. Key names such as
            // Vertical_Margin, Selected_Brush and Show_Item_Labels repeat in all four sections, so
            // the section string alone ties each field to its own sub-menu; a line copied between
            // blocks needs its section changed too.
            _controllerverticalmargin = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Vertical_Margin") : "";
            // Whatever IniReadValue returns is stored as is. Nothing trims, parses or falls back
            // to USE_GLOBAL, so a key absent from an existing file is not replaced by any default
            // here.
            _controllerhorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Horizontal_Margin") : "";
            // Brush and color values stay raw text at this point. Nothing in this method checks
            // their format, so a malformed entry reaches the field, and later its listeners,
            // unchanged.
            _controllerselectedbrush = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Selected_Brush") : "";
            // The manuals block spells this same key's field out as verticaldistancebetweenlabels,
            // while this one and guides use dist; each field keeps its own spelling and must be
            // matched exactly by its notification below.
            _controllerverticaldistbetweenlabels = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Labels") : "";
            // Horizontal_Distance_Between_Labels_and_Pages and the next key differ only by the
            // _Labels_and part of the name. Both targets are strings, so reading one into the
            // other's field would compile without complaint.
            _controllerhorizontaldistbetweenlabelspages = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : "";
            _controllerhorizontaldistbetweenpages = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Pages") : "";
            // The same key is read in the manuals and guides blocks. There it feeds
            // _manualspagefontcolor and _guidespagenrfontcolor, so the three fields for one key
            // carry three different names.
            _controllerpagenumberfontcolor = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Page_Number_Font_Color") : "";
            // The banner keys from here through Selected_Controller_Banner_Displacement appear
            // only in the controller block. The manuals and guides blocks have no banner fields to
            // load.
            _controllerbannerheight = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Controller_Banner_Height") : "";
            _controllerverticaldistancebetweenbuttons = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Buttons") : "";
            _controllerverticaldistancebetweenbanners = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Banners") : "";
            // The field name shortens the key
            // Horizontal_Distance_Between_Controller_Banner_Elements to horizdistcontrollerbanner.
            // Searching for the key text will not find the field, and the reverse is also true.
            _controllerhorizdistcontrollerbanner = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Controller_Banner_Elements") : "";
            _controllerselectedcontbannerdisplacement = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Selected_Controller_Banner_Displacement") : "";
            // Stored with the spelling the file uses. Code that later compares this field as a
            // flag must accept whatever form the INI holds, or an empty string when fileexists was
            // false.
            _controllershowitemslabels = fileexists ? inif.IniReadValue("SubMenu Controller Appearance Options", "Show_Item_Labels") : "";

            // The moves list block has its own key set with no brush, page-number color or
            // item-label key, so it does not mirror the other three blocks one for one.
            _movesverticalmargin = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Vertical_Margin") : "";
            // The moves list block, like the others, reads from its own section only. A shared key
            // such as Horizontal_Margin in another section has no effect on this field.
            _moveshorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Horizontal_Margin") : "";
            // Secondary_Font_Size is read only for the moves list. No other sub-menu block in this
            // method loads a secondary font size.
            _movessecondaryfontsize = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Secondary_Font_Size") : "";
            _movesverticalmoveimagesize = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Vertical_Move_Image_Size") : "";
            _movesverticaldistancebetweenlabels = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Vertical_Distance_Between_Labels") : "";
            // The controller, manuals and guides blocks use a Labels_and_Pages key; this one ends
            // in Labels_and_MovesList instead. Its field keeps the shortened suffix labelslist.
            _moveshorizontaldistbetweenlabelslist = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Horizontal_Distance_Between_Labels_and_MovesList") : "";
            // The key names moves lines, while the field shortens it to
            // verticaldistancebetweenlines. Its notification string further down uses the field
            // form.
            _movesverticaldistancebetweenlines = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Vertical_Distance_Between_Moves_Lines") : "";
            // The last two moves keys concern full screen display. Both are plain strings here,
            // and any numeric meaning is left to whatever reads the fields.
            _movesfullscreenwidth = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Full_Screen_Width") : "";
            _moveshorizontalfullscreenmargin = fileexists ? inif.IniReadValue("SubMenu Moves List Appearance Options", "Horizontal_Full_Screen_Moves_Margin") : "";

            // The manuals block has the same key order as the controller block's first seven keys
            // plus Show_Item_Labels, leaving out the five banner and button keys in between.
            _manualsverticalmargin = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Vertical_Margin") : "";
            _manualshorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Horizontal_Margin") : "";
            _manualsselectedbrush = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Selected_Brush") : "";
            // Unlike the controller and guides fields for this key, the name spells out distance.
            // Its notification string repeats that longer spelling.
            _manualsverticaldistancebetweenlabels = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Vertical_Distance_Between_Labels") : "";
            _manualshorizontaldistbetweenlabelspages = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : "";
            _manualshorizontaldistbetweenpages = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Horizontal_Distance_Between_Pages") : "";
            // The field name says page font color, but the key is the same Page_Number_Font_Color
            // used by the controller and guides sections; the key decides what is read.
            _manualspagefontcolor = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Page_Number_Font_Color") : "";
            // Show_Item_Labels is read in three of the four blocks. The moves list block has no
            // item-label field.
            _manualsshowitemslabels = fileexists ? inif.IniReadValue("SubMenu Manuals Appearance Options", "Show_Item_Labels") : "";

            // The guides block reads the same eight keys, in the same order, as the manuals block.
            // Only the section string and the field names differ.
            _guidesverticalmargin = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Vertical_Margin") : "";
            _guideshorizontalmargin = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Horizontal_Margin") : "";
            _guidesselectedbrush = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Selected_Brush") : "";
            // The field uses dist, matching the controller field rather than the manuals one, for
            // the same Vertical_Distance_Between_Labels key.
            _guidesverticaldistbetweenlabels = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Vertical_Distance_Between_Labels") : "";
            _guideshorizontaldistbetweenlabelspages = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : "";
            _guideshorizontaldistbetweenpages = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Horizontal_Distance_Between_Pages") : "";
            // The field shortens page number to pagenr, while the key is the full
            // Page_Number_Font_Color shared with the controller and manuals blocks.
            _guidespagenrfontcolor = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Page_Number_Font_Color") : "";
            // This is the last field assigned. Every one of the 38 fields now holds its new value,
            // or an empty string, before the first notification below is raised.
            _guidesshowitemslabels = fileexists ? inif.IniReadValue("SubMenu Guides Appearance Options", "Show_Item_Labels") : "";

            // Notifications are raised only after every field in all four groups is set, so a
            // handler that reacts to one name already sees the whole group loaded. Each string has
            // to equal the property name listeners match on; the compiler does not check these
            // strings, so renaming a property without updating its string stops that property from
            // refreshing.
            NotifyPropertyChanged("controllerverticalmargin");
            // Handlers run one after another as each name is raised. A handler reacting to
            // controllerhorizontalmargin can already read every other field, including those whose
            // names have not yet been announced.
            NotifyPropertyChanged("controllerhorizontalmargin");
            NotifyPropertyChanged("controllerselectedbrush");
            NotifyPropertyChanged("controllerverticaldistbetweenlabels");
            NotifyPropertyChanged("controllerhorizontaldistbetweenlabelspages");
            // Each notification string is its field name without the leading underscore. That
            // pattern holds for all 38 strings in this method and gives a quick check when adding
            // a key.
            NotifyPropertyChanged("controllerhorizontaldistbetweenpages");
            NotifyPropertyChanged("controllerpagenumberfontcolor");
            NotifyPropertyChanged("controllerbannerheight");
            NotifyPropertyChanged("controllerverticaldistancebetweenbuttons");
            NotifyPropertyChanged("controllerverticaldistancebetweenbanners");
            NotifyPropertyChanged("controllerhorizdistcontrollerbanner");
            NotifyPropertyChanged("controllerselectedcontbannerdisplacement");
            // Notifications are raised even when fileexists was false. Listeners then learn that
            // these thirteen controller values are now empty strings.
            NotifyPropertyChanged("controllershowitemslabels");

            // The moves list strings follow the same order as the moves list assignments above.
            // Nothing in the method depends on that order beyond readability.
            NotifyPropertyChanged("movesverticalmargin");
            NotifyPropertyChanged("moveshorizontalmargin");
            NotifyPropertyChanged("movessecondaryfontsize");
            NotifyPropertyChanged("movesverticalmoveimagesize");
            NotifyPropertyChanged("movesverticaldistancebetweenlabels");
            // The string ends in labelslist, matching the field, not the MovesList wording of the
            // INI key.
            NotifyPropertyChanged("moveshorizontaldistbetweenlabelslist");
            NotifyPropertyChanged("movesverticaldistancebetweenlines");
            NotifyPropertyChanged("movesfullscreenwidth");
            NotifyPropertyChanged("moveshorizontalfullscreenmargin");

            // No comparison precedes these calls. Each manuals name is announced on every load,
            // whether or not the value read differs from what the field held before.
            NotifyPropertyChanged("manualsverticalmargin");
            NotifyPropertyChanged("manualshorizontalmargin");
            NotifyPropertyChanged("manualsselectedbrush");
            // The long distancebetweenlabels spelling must be kept here. Shortening it to match
            // the controller and guides strings would announce a name that differs from this
            // field's.
            NotifyPropertyChanged("manualsverticaldistancebetweenlabels");
            NotifyPropertyChanged("manualshorizontaldistbetweenlabelspages");
            NotifyPropertyChanged("manualshorizontaldistbetweenpages");
            // The string follows the field name pagefontcolor, not the key Page_Number_Font_Color.
            // Listeners bound to the key's wording would not match it.
            NotifyPropertyChanged("manualspagefontcolor");
            NotifyPropertyChanged("manualsshowitemslabels");

            // The guides strings mirror the manuals strings one for one, apart from the prefix and
            // the dist and pagenr spellings on two of them.
            NotifyPropertyChanged("guidesverticalmargin");
            NotifyPropertyChanged("guideshorizontalmargin");
            NotifyPropertyChanged("guidesselectedbrush");
            NotifyPropertyChanged("guidesverticaldistbetweenlabels");
            NotifyPropertyChanged("guideshorizontaldistbetweenlabelspages");
            NotifyPropertyChanged("guideshorizontaldistbetweenpages");
            // The pagenr spelling here differs from both the controller and manuals strings for
            // the same key, so each of the three must be matched separately.
            NotifyPropertyChanged("guidespagenrfontcolor");
            // This is the last of 38 notifications, one per field assigned above. Adding a field
            // without adding its string leaves that field updated but unannounced.
            NotifyPropertyChanged("guidesshowitemslabels");
        }

        /// <summary>
        /// Resets the General Options group. On a global system each option takes its value from
        /// the bundled Global_Pause defaults; on any other system each option is set to USE_GLOBAL,
        /// so it defers to the global setting instead of holding its own value.
        /// </summary>
        public void resetPauseBaseToGlobal()
        {
            // Evaluated once, so every option in this call takes the same branch.
            var isgmGlobal = isGlobalSystem();

            // The bundled INI is parsed only on a global system. Otherwise resources stays null,
            // which holds only because every GetSetting call below sits behind the same isgmGlobal
            // test; any option added here needs that guard as well.
            var resources = isgmGlobal ? new IniParser(RocketLauncher.Properties.Resources.Global_Pause.ToStream()) : null;

            // Every option follows one pattern: capture the current value, compute the target,
            // assign only when they differ. Skipping equal values means the setter, and whatever
            // it does on assignment, runs only for options that actually change, so resetting an
            // already reset system assigns nothing.
            var settingmenu_enabledCurrent = controllermenu_enabled;
            // Worked example: on a global system, if the current value is USE_GLOBAL and the
            // bundled default is, say, true, CompareTo is nonzero and the property takes true. On
            // any other system, a current true is replaced by USE_GLOBAL.
            var settingmenu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Controller_Menu_Enabled") : USE_GLOBAL;
            // CompareTo returns 0 for equal strings; a nonzero result in either direction counts
            // as a change.
            if (settingmenu_enabledCurrent.CompareTo(settingmenu_enabled) != 0)
                controllermenu_enabled = settingmenu_enabled;

            // Options are applied one at a time with no rollback. If a later GetSetting call
            // threw, the options already assigned above would keep their new values while the rest
            // stayed as they were.
            var settingchangedisk_menu_enabledCurrent = changediskmenu_enabled;
            var settingchangedisk_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "ChangeDisc_Menu_Enabled") : USE_GLOBAL;
            if (settingchangedisk_menu_enabledCurrent.CompareTo(settingchangedisk_menu_enabled) != 0)
                changediskmenu_enabled = settingchangedisk_menu_enabled;

            // Each comparison calls CompareTo on the current value, so every property read here
            // needs a non-null current value. A null would throw before the reset reached this
            // option.
            var settingsaveandload_menu_enabledCurrent = saveandloadmenu_enabled;
            var settingsaveandload_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "SaveandLoad_Menu_Enabled") : USE_GLOBAL;
            if (settingsaveandload_menu_enabledCurrent.CompareTo(settingsaveandload_menu_enabled) != 0)
                saveandloadmenu_enabled = settingsaveandload_menu_enabled;

            var settinghighscore_menu_enabledCurrent = highscoremenu_enabled;
            // The comparison is case-sensitive: a current True against a target true counts as a
            // change, so the property is assigned even though the two differ only in letter case.
            var settinghighscore_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "HighScore_Menu_Enabled") : USE_GLOBAL;
            if (settinghighscore_menu_enabledCurrent.CompareTo(settinghighscore_menu_enabled) != 0)
                highscoremenu_enabled = settinghighscore_menu_enabled;

            var settingartwork_menu_enabledCurrent = artworkmenu_enabled;
            var settingartwork_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Artwork_Menu_Enabled") : USE_GLOBAL;
            if (settingartwork_menu_enabledCurrent.CompareTo(settingartwork_menu_enabled) != 0)
                artworkmenu_enabled = settingartwork_menu_enabled;

            var settingguides_menu_enabledCurrent = guidesmenu_enabled;
            // This flag decides only whether the guides menu is enabled. Guides layout values are
            // loaded by loadAppearance5Options and are not touched by any reset in this class
            // part.
            var settingguides_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Guides_Menu_Enabled") : USE_GLOBAL;
            if (settingguides_menu_enabledCurrent.CompareTo(settingguides_menu_enabled) != 0)
                guidesmenu_enabled = settingguides_menu_enabled;

            var settingmanuals_menu_enabledCurrent = manualsmenu_enabled;
            // As with guides, only the enabled flag of the manuals menu is reset here. The manuals
            // layout fields loaded earlier keep their values.
            var settingmanuals_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Manuals_Menu_Enabled") : USE_GLOBAL;
            if (settingmanuals_menu_enabledCurrent.CompareTo(settingmanuals_menu_enabled) != 0)
                manualsmenu_enabled = settingmanuals_menu_enabled;

            var settingsound_menu_enabledCurrent = soundmenu_enabled;
            var settingsound_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Sound_Menu_Enabled") : USE_GLOBAL;
            if (settingsound_menu_enabledCurrent.CompareTo(settingsound_menu_enabled) != 0)
                soundmenu_enabled = settingsound_menu_enabled;

            var settingvideos_menu_enabledCurrent = videomenu_enabled;
            // The key says Videos while the property is videomenu_enabled, singular. The key
            // string alone decides which bundled default is read.
            var settingvideos_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Videos_Menu_Enabled") : USE_GLOBAL;
            if (settingvideos_menu_enabledCurrent.CompareTo(settingvideos_menu_enabled) != 0)
                videomenu_enabled = settingvideos_menu_enabled;

            var settingstatistics_menu_enabledCurrent = statisticsmenu_enabled;
            var settingstatistics_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Statistics_Menu_Enabled") : USE_GLOBAL;
            if (settingstatistics_menu_enabledCurrent.CompareTo(settingstatistics_menu_enabled) != 0)
                statisticsmenu_enabled = settingstatistics_menu_enabled;

            var settingmoveslist_menu_enabledCurrent = moveslistmenu_enabled;
            var settingmoveslist_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "MovesList_Menu_Enabled") : USE_GLOBAL;
            // The key is MovesList_Menu_Enabled. The moves list layout keys live in their own
            // SubMenu section and are not reset by this method.
            if (settingmoveslist_menu_enabledCurrent.CompareTo(settingmoveslist_menu_enabled) != 0)
                moveslistmenu_enabled = settingmoveslist_menu_enabled;

            var settinghistory_menu_enabledCurrent = historymenu_enabled;
            var settinghistory_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "History_Menu_Enabled") : USE_GLOBAL;
            if (settinghistory_menu_enabledCurrent.CompareTo(settinghistory_menu_enabled) != 0)
                historymenu_enabled = settinghistory_menu_enabled;

            var settingshutdownlabel_enabledCurrent = shutdownlabel_enabled;
            // Shutdown_Label_Enabled controls a label rather than a menu. It still follows the
            // same compare-then-assign pattern and the same global or USE_GLOBAL choice.
            var settingshutdownlabel_enabled = isgmGlobal ? resources.GetSetting("General Options", "Shutdown_Label_Enabled") : USE_GLOBAL;
            if (settingshutdownlabel_enabledCurrent.CompareTo(settingshutdownlabel_enabled) != 0)
                shutdownlabel_enabled = settingshutdownlabel_enabled;

            var settingsettings_menu_enabledCurrent = settingsmenu_enabled;
            var settingsettings_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Settings_Menu_Enabled") : USE_GLOBAL;
            // The property is settingsmenu_enabled, not settings_menu_enabled. Only the locals
            // carry the extra underscore.
            if (settingsettings_menu_enabledCurrent.CompareTo(settingsettings_menu_enabled) != 0)
                settingsmenu_enabled = settingsettings_menu_enabled;

            // The INI key is Mute_when_Loading_Pause while the property is mutewhenloading; the
            // key, not the local variable name, decides which default is read.
            var settingmutewhenlading_menu_enabledCurrent = mutewhenloading;
            var settingmutewhenlading_menu_enabled = isgmGlobal ? resources.GetSetting("General Options", "Mute_when_Loading_Pause") : USE_GLOBAL;
            if (settingmutewhenlading_menu_enabledCurrent.CompareTo(settingmutewhenlading_menu_enabled) != 0)
                mutewhenloading = settingmutewhenlading_menu_enabled;

            var settingloadpdfandcompressed_firststartCurrent = loadpdfandcompressed_firststart;
            // The long key must match the bundled INI text character for character as passed to
            // GetSetting. The property name shortens it to loadpdfandcompressed_firststart.
            var settingloadpdfandcompressed_firststart = isgmGlobal ? resources.GetSetting("General Options", "Load_PDF_and_Compressed_Files_at_Pause_First_Start") : USE_GLOBAL;
            if (settingloadpdfandcompressed_firststartCurrent.CompareTo(settingloadpdfandcompressed_firststart) != 0)
                loadpdfandcompressed_firststart = settingloadpdfandcompressed_firststart;

            var settingpdfdpi_resolutionCurrent = pdfdpi_resolution;
            // The DPI value is handled as text, like every option here. A bundled default is
            // assigned exactly as read, with no numeric parsing or range check in this method.
            var settingpdfdpi_resolution = isgmGlobal ? resources.GetSetting("General Options", "Pdf_Dpi_Resolution") : USE_GLOBAL;
            if (settingpdfdpi_resolutionCurrent.CompareTo(settingpdfdpi_resolution) != 0)
                pdfdpi_resolution = settingpdfdpi_resolution;

            var settingdisablepausemenuCurrent = disablepausemenu;
            // On a non-global system this option becomes USE_GLOBAL rather than a definite on or
            // off, so whether pause is disabled then depends on the global setting.
            var settingdisablepausemenu = isgmGlobal ? resources.GetSetting("General Options", "Disable_Pause_Menu") : USE_GLOBAL;
            if (settingdisablepausemenuCurrent.CompareTo(settingdisablepausemenu) != 0)
                disablepausemenu = settingdisablepausemenu;

            var settingenablemousecontrolCurrent = enablemousecontrol;
            var settingenablemousecontrol = isgmGlobal ? resources.GetSetting("General Options", "Enable_Mouse_Control") : USE_GLOBAL;
            if (settingenablemousecontrolCurrent.CompareTo(settingenablemousecontrol) != 0)
                enablemousecontrol = settingenablemousecontrol;

            var settingmutesoundCurrent = mutesound;
            // Mute_Sound is a separate key from Mute_when_Loading_Pause above. Resetting one never
            // skips or overwrites the other.
            var settingmutesound = isgmGlobal ? resources.GetSetting("General Options", "Mute_Sound") : USE_GLOBAL;
            if (settingmutesoundCurrent.CompareTo(settingmutesound) != 0)
                mutesound = settingmutesound;

            var settingsupportadditionalimagesCurrent = supportadditionalimages;
            var settingsupportadditionalimages = isgmGlobal ? resources.GetSetting("General Options", "Support_Additional_Image_Files") : USE_GLOBAL;
            if (settingsupportadditionalimagesCurrent.CompareTo(settingsupportadditionalimages) != 0)
                supportadditionalimages = settingsupportadditionalimages;

            var settingforceresolutionchangeCurrent = forceresolutionchange;
            // Each option is fetched by its own GetSetting call. A missing key for this option
            // affects only forceresolutionchange and none of its neighbours.
            var settingforceresolutionchange = isgmGlobal ? resources.GetSetting("General Options", "Force_Resolution_Change") : USE_GLOBAL;
            if (settingforceresolutionchangeCurrent.CompareTo(settingforceresolutionchange) != 0)
                forceresolutionchange = settingforceresolutionchange;

            var settingscreenshotextensionCurrent = screenshotextension;
            // The screenshot extension and JPG quality keys are reset independently. On a
            // non-global system both become USE_GLOBAL together, since they share the single
            // isgmGlobal decision.
            var settingscreenshotextension = isgmGlobal ? resources.GetSetting("General Options", "Screenshot_Extension") : USE_GLOBAL;
            if (settingscreenshotextensionCurrent.CompareTo(settingscreenshotextension) != 0)
                screenshotextension = settingscreenshotextension;

            var settingscreenshotjpgqualityCurrent = screenshotjpgquality;
            // Because values are compared as text, a current 090 and a target 90 count as
            // different and trigger an assignment, even if whatever consumes the value treats them
            // alike.
            var settingscreenshotjpgquality = isgmGlobal ? resources.GetSetting("General Options", "Screenshot_JPG_Quality") : USE_GLOBAL;
            if (settingscreenshotjpgqualityCurrent.CompareTo(settingscreenshotjpgquality) != 0)
                screenshotjpgquality = settingscreenshotjpgquality;

            var settingpauseuseparentgamemediaassetsCurrent = pauseuseparentgamemediaassets;
            var settingpauseuseparentgamemediaassets = isgmGlobal ? resources.GetSetting("General Options", "Pause_Use_Parent_Game_Media_Assets") : USE_GLOBAL;
            if (settingpauseuseparentgamemediaassetsCurrent.CompareTo(settingpauseuseparentgamemediaassets) != 0)
                pauseuseparentgamemediaassets = settingpauseuseparentgamemediaassets;

            var settingpauseloadpdfonlabelCurrent = pauseloadpdfonlabel;
            // This option, Pdf_Dpi_Resolution, PDF_Max_Height and PDF_Page_Layout all concern PDFs
            // but are reset as separate options. No value is derived from another.
            var settingpauseloadpdfonlabel = isgmGlobal ? resources.GetSetting("General Options", "Pause_Load_PDF_On_Label") : USE_GLOBAL;
            if (settingpauseloadpdfonlabelCurrent.CompareTo(settingpauseloadpdfonlabel) != 0)
                pauseloadpdfonlabel = settingpauseloadpdfonlabel;

            var settingpdfmaxheightCurrent = pdfmaxheight;
            var settingpdfmaxheight = isgmGlobal ? resources.GetSetting("General Options", "PDF_Max_Height") : USE_GLOBAL;
            if (settingpdfmaxheightCurrent.CompareTo(settingpdfmaxheight) != 0)
                pdfmaxheight = settingpdfmaxheight;

            var settingpdfpagelayoutCurrent = pdfpagelayout;
            // PDF_Page_Layout is passed through as a single text value. Any list or enum form it
            // has is left for its consumers to interpret.
            var settingpdfpagelayout = isgmGlobal ? resources.GetSetting("General Options", "PDF_Page_Layout") : USE_GLOBAL;
            if (settingpdfpagelayoutCurrent.CompareTo(settingpdfpagelayout) != 0)
                pdfpagelayout = settingpdfpagelayout;

            var settingmonitorCurrent = pausemonitor;
            // The property carries a pause prefix, pausemonitor, while the locals drop it. The key
            // Pause_Monitor is what selects the default.
            var settingmonitor = isgmGlobal ? resources.GetSetting("General Options", "Pause_Monitor") : USE_GLOBAL;
            if (settingmonitorCurrent.CompareTo(settingmonitor) != 0)
                pausemonitor = settingmonitor;

            var settingscreenrotationangleCurrent = pausescreenrotationangle;
            // This is the last General Options entry. After it the method returns with no
            // notification of its own; any change notice comes only from the property setters that
            // were actually invoked.
            var settingscreenrotationangle = isgmGlobal ? resources.GetSetting("General Options", "Pause_Screen_Rotation_Angle") : USE_GLOBAL;
            if (settingscreenrotationangleCurrent.CompareTo(settingscreenrotationangle) != 0)
                pausescreenrotationangle = settingscreenrotationangle;
        }

        /// <summary>
        /// Resets main menu and sub-menu options with the same compare-then-assign pattern and the
        /// same global versus USE_GLOBAL split. Despite the name, the options come from several INI
        /// sections: Main Menu, SubMenu Appearance, Sound Control, FullScreen, Save and Load State,
        /// Change Disc, Videos and HighScore.
        /// </summary>
        public void resetPauseMenuToGlobal()
        {
            // As in resetPauseBaseToGlobal, the single decision means a call on a global system
            // never writes USE_GLOBAL here, and a call on any other system never opens the bundled
            // resource.
            var isgmGlobal = isGlobalSystem();

            // A fresh parse of the same resource used by resetPauseBaseToGlobal; each reset method
            // stands alone and re-reads the bundled file on every call. As there, resources is
            // null on a non-global system and is only used behind isgmGlobal.
            var resources = isgmGlobal ? new IniParser(RocketLauncher.Properties.Resources.Global_Pause.ToStream()) : null;

            var settingenableglobalbackgroundCurrent = enableglobalbackground;
            // The first ten options, through Background_Color, come from the Main Menu Appearance
            // Options section. The next method reads other keys from that same section.
            var settingenableglobalbackground = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Enable_Global_Background") : USE_GLOBAL;
            if (settingenableglobalbackgroundCurrent.CompareTo(settingenableglobalbackground) != 0)
                enableglobalbackground = settingenableglobalbackground;

            var settingusescreenshotasbackgroundCurrent = usescreenshotasbackground;
            var settingusescreenshotasbackground = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Use_Screenshot_As_Background") : USE_GLOBAL;
            if (settingusescreenshotasbackgroundCurrent.CompareTo(settingusescreenshotasbackground) != 0)
                usescreenshotasbackground = settingusescreenshotasbackground;

            var settingbaseresolutionwidthCurrent = pausebaseresolutionwidth;
            // Width and height are reset as two separate options, each compared as text. On a
            // non-global system both become USE_GLOBAL, so they cannot end up split between the
            // bundled default and USE_GLOBAL.
            var settingbaseresolutionwidth = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Pause_Base_Resolution_Width") : USE_GLOBAL;
            if (settingbaseresolutionwidthCurrent.CompareTo(settingbaseresolutionwidth) != 0)
                pausebaseresolutionwidth = settingbaseresolutionwidth;

            var settingbaseresolutionheightCurrent = pausebaseresolutionheight;
            var settingbaseresolutionheight = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Pause_Base_Resolution_Height") : USE_GLOBAL;
            if (settingbaseresolutionheightCurrent.CompareTo(settingbaseresolutionheight) != 0)
                pausebaseresolutionheight = settingbaseresolutionheight;

            var settingbackgroundbrushCurrent = backgroundbrush;
            // Background_Brush and Background_Color further down are different keys in the same
            // section, feeding backgroundbrush and mainmenubackgroundcolor respectively.
            var settingbackgroundbrush = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Background_Brush") : USE_GLOBAL;
            if (settingbackgroundbrushCurrent.CompareTo(settingbackgroundbrush) != 0)
                backgroundbrush = settingbackgroundbrush;

            var settingbackgroundalignimageCurrent = backgroundalignimage;
            var settingbackgroundalignimage = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Background_Align_Image") : USE_GLOBAL;
            if (settingbackgroundalignimageCurrent.CompareTo(settingbackgroundalignimage) != 0)
                backgroundalignimage = settingbackgroundalignimage;

            var settingenableclockCurrent = enableclock;
            // Only the clock's enabled flag is reset here. Its font and font size are handled by
            // resetPauseAppearance1ToGlobal, so a full clock reset needs both methods.
            var settingenableclock = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Enable_Clock") : USE_GLOBAL;
            if (settingenableclockCurrent.CompareTo(settingenableclock) != 0)
                enableclock = settingenableclock;

            var settingmainmenuitemsCurrent = mainmenuitems;
            // Main_Menu_Items is read as one value. Whatever list format it holds is compared and
            // assigned whole, so reordering items in the current value counts as a change.
            var settingmainmenuitems = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Menu_Items") : USE_GLOBAL;
            if (settingmainmenuitemsCurrent.CompareTo(settingmainmenuitems) != 0)
                mainmenuitems = settingmainmenuitems;

            var settinggameinfoitemsCurrent = gameinfoitems;
            // Game_Info_Items is reset here, while the game info fonts and colors are reset in
            // resetPauseAppearance1ToGlobal.
            var settinggameinfoitems = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Items") : USE_GLOBAL;
            if (settinggameinfoitemsCurrent.CompareTo(settinggameinfoitems) != 0)
                gameinfoitems = settinggameinfoitems;

            var settingmainmenubackgroundcolorCurrent = mainmenubackgroundcolor;
            // The property name adds mainmenu to the plain key Background_Color. The section
            // argument is what ties it to the main menu.
            var settingmainmenubackgroundcolor = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Background_Color") : USE_GLOBAL;
            if (settingmainmenubackgroundcolorCurrent.CompareTo(settingmainmenubackgroundcolor) != 0)
                mainmenubackgroundcolor = settingmainmenubackgroundcolor;
  
            // From here the section changes between options, so each section argument has to be
            // checked line by line rather than assumed from the block above it.
            var settingappearancedelayCurrent = appearancedelay;
            // The delay is read from the general SubMenu Appearance Options section, not from any
            // single sub-menu. The key names its unit, milliseconds, and the value stays unparsed
            // text.
            var settingappearancedelay = isgmGlobal ? resources.GetSetting("SubMenu Appearance Options", "Appearance_Delay_in_Milliseconds") : USE_GLOBAL;
            if (settingappearancedelayCurrent.CompareTo(settingappearancedelay) != 0)
                appearancedelay = settingappearancedelay;

            var settingmusicplayerCurrent = enablemusicplayer;
            // The local drops enable from the name; the property is enablemusicplayer and the key
            // is Enable_Music_Player.
            var settingmusicplayer = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Enable_Music_Player") : USE_GLOBAL;
            if (settingmusicplayerCurrent.CompareTo(settingmusicplayer) != 0)
                enablemusicplayer = settingmusicplayer;

            var settingenablemusiconpausestartupCurrent = enablemusiconpausestartup;
            // Music on pause startup is a separate option from Enable_Music_Player, so a reset can
            // leave the player enabled by default while this one defers to USE_GLOBAL only on
            // non-global systems.
            var settingenablemusiconpausestartup = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Enable_Music_on_Pause_Startup") : USE_GLOBAL;
            if (settingenablemusiconpausestartupCurrent.CompareTo(settingenablemusiconpausestartup) != 0)
                enablemusiconpausestartup = settingenablemusiconpausestartup;

            var settingenableshuffleCurrent = enableshuffle;
            var settingenableshuffle = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Enable_Shuffle") : USE_GLOBAL;
            if (settingenableshuffleCurrent.CompareTo(settingenableshuffle) != 0)
                enableshuffle = settingenableshuffle;

            // Enable_Loop exists in both the Sound Control and the Videos sections. This one feeds
            // enableloop; the Videos one further down feeds videosenableloop, and swapping the
            // section would cross the two.
            var settingenableloopCurrent = enableloop;
            var settingenableloop = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Enable_Loop") : USE_GLOBAL;
            if (settingenableloopCurrent.CompareTo(settingenableloop) != 0)
                enableloop = settingenableloop;

            var settingkeepplayingafterexitpauseCurrent = keepplayingafterexitpause;
            // The key spells after Exiting Pause while the property shortens it to
            // keepplayingafterexitpause.
            var settingkeepplayingafterexitpause = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Keep_Playing_after_Exiting_Pause") : USE_GLOBAL;
            if (settingkeepplayingafterexitpauseCurrent.CompareTo(settingkeepplayingafterexitpause) != 0)
                keepplayingafterexitpause = settingkeepplayingafterexitpause;

            var settingplaylistextensionCurrent = playlistextension;
            // The playlist and music file extensions are separate keys and reset independently.
            // Neither value is checked against the other here.
            var settingplaylistextension = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Playlist_Extension") : USE_GLOBAL;
            if (settingplaylistextensionCurrent.CompareTo(settingplaylistextension) != 0)
                playlistextension = settingplaylistextension;

            var settingmusicfilesextensionCurrent = musicfilesextension;
            var settingmusicfilesextension = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Music_Files_Extension") : USE_GLOBAL;
            if (settingmusicfilesextensionCurrent.CompareTo(settingmusicfilesextension) != 0)
                musicfilesextension = settingmusicfilesextension;

            var settingexternalplaylistpathCurrent = externalplaylistpath;
            // On a global system the bundled default path is assigned as text. Nothing here checks
            // that the path exists.
            var settingexternalplaylistpath = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "External_Playlist_Path") : USE_GLOBAL;
            if (settingexternalplaylistpathCurrent.CompareTo(settingexternalplaylistpath) != 0)
                externalplaylistpath = settingexternalplaylistpath;

            var settingzoomstepsCurrent = zoomsteps;
            // Zoom and pan steps come from the FullScreen section. They are the only options in
            // this method read from it.
            var settingzoomsteps = isgmGlobal ? resources.GetSetting("SubMenu FullScreen Appearance Options", "Zoom_Steps") : USE_GLOBAL;
            if (settingzoomstepsCurrent.CompareTo(settingzoomsteps) != 0)
                zoomsteps = settingzoomsteps;

            var settingpanstepsCurrent = pansteps;
            var settingpansteps = isgmGlobal ? resources.GetSetting("SubMenu FullScreen Appearance Options", "Pan_Steps") : USE_GLOBAL;
            if (settingpanstepsCurrent.CompareTo(settingpansteps) != 0)
                pansteps = settingpansteps;

            var settingdelaytosendkeysCurrent = delaytosendkeys;
            // Delay_to_Send_Keys and Set_Key_Delay are two keys in the Save and Load section. The
            // third key from that section, the screenshot flag, is reset at the very end of the
            // method.
            var settingdelaytosendkeys = isgmGlobal ? resources.GetSetting("SubMenu Save and Load State Appearance Options", "Delay_to_Send_Keys") : USE_GLOBAL;
            if (settingdelaytosendkeysCurrent.CompareTo(settingdelaytosendkeys) != 0)
                delaytosendkeys = settingdelaytosendkeys;

            var settingsetkeydelayCurrent = setkeydelay;
            var settingsetkeydelay = isgmGlobal ? resources.GetSetting("SubMenu Save and Load State Appearance Options", "Set_Key_Delay") : USE_GLOBAL;
            if (settingsetkeydelayCurrent.CompareTo(settingsetkeydelay) != 0)
                setkeydelay = settingsetkeydelay;

            var settingselecteddisceffectCurrent = selecteddisceffect;
            // Both Change Disc options reset here are appearance choices. The Change Disc menu's
            // enabled flag is reset by resetPauseBaseToGlobal instead.
            var settingselecteddisceffect = isgmGlobal ? resources.GetSetting("SubMenu Change Disc Appearance Options", "Selected_Disc_Effect") : USE_GLOBAL;
            if (settingselecteddisceffectCurrent.CompareTo(settingselecteddisceffect) != 0)
                selecteddisceffect = settingselecteddisceffect;

            var settingusegameartfordiscCurrent = usegameartfordisc;
            var settingusegameartfordisc = isgmGlobal ? resources.GetSetting("SubMenu Change Disc Appearance Options", "Use_Game_Art_for_Disc_Image") : USE_GLOBAL;
            if (settingusegameartfordiscCurrent.CompareTo(settingusegameartfordisc) != 0)
                usegameartfordisc = settingusegameartfordisc;

            var settingsupportedvideosCurrent = supportedvideos;
            // Supported_Videos is one text value assigned whole. Its format, list or otherwise, is
            // not examined here.
            var settingsupportedvideos = isgmGlobal ? resources.GetSetting("SubMenu Videos Appearance Options", "Supported_Videos") : USE_GLOBAL;
            if (settingsupportedvideosCurrent.CompareTo(settingsupportedvideos) != 0)
                supportedvideos = settingsupportedvideos;

            var settingvideosenableloopCurrent = videosenableloop;
            // videosenableloop is compared against its own current value, separately from
            // enableloop. Resetting one never skips the other, even if both hold the same text.
            var settingvideosenableloop = isgmGlobal ? resources.GetSetting("SubMenu Videos Appearance Options", "Enable_Loop") : USE_GLOBAL;
            if (settingvideosenableloopCurrent.CompareTo(settingvideosenableloop) != 0)
                videosenableloop = settingvideosenableloop;

            // One key covers the jump for both the rewind and the fast forward buttons, so both
            // use a single value.
            var settingvideosecstoffsetforwardCurrent = videosecstofforrwd;
            // The property name videosecstofforrwd is an abbreviation of the long key. The key
            // text is what GetSetting needs to find the default.
            var settingvideosecstoffsetforward = isgmGlobal ? resources.GetSetting("SubMenu Videos Appearance Options", "Video_Seconds_to_Jump_in_Rewind_and_Fast_Forward_Buttons") : USE_GLOBAL;
            if (settingvideosecstoffsetforwardCurrent.CompareTo(settingvideosecstoffsetforward) != 0)
                videosecstofforrwd = settingvideosecstoffsetforward;

            var settingsettinghighlightedplayernameCurrent = highlightedplayername;
            // The locals repeat setting twice in their names. Only the property
            // highlightedplayername and the HighScore section key matter to the result.
            var settingsettinghighlightedplayername = isgmGlobal ? resources.GetSetting("SubMenu HighScore Appearance Options", "Highlighted_Player_Name") : USE_GLOBAL;
            if (settingsettinghighlightedplayernameCurrent.CompareTo(settingsettinghighlightedplayername) != 0)
                highlightedplayername = settingsettinghighlightedplayername;

            // This Sound Control option sits apart from the other Sound Control entries, but each
            // option here is read and compared on its own, so its position does not change which
            // value it resolves to.
            var settingsettingsoundcontrollervolumelevelCurrent = soundmusicplayervolumelevel;
            var settingsettingsoundcontrollervolumelevel = isgmGlobal ? resources.GetSetting("SubMenu Sound Control Appearance Options", "Music_Player_Volume_Level") : USE_GLOBAL;
            if (settingsettingsoundcontrollervolumelevelCurrent.CompareTo(settingsettingsoundcontrollervolumelevel) != 0)
                soundmusicplayervolumelevel = settingsettingsoundcontrollervolumelevel;

            var settingvideosvolumelevelCurrent = videosplayervolumelevel;
            // The video player volume is separate from the music player volume above. Each reads
            // from its own section and is compared on its own.
            var settingvideosvolumelevel = isgmGlobal ? resources.GetSetting("SubMenu Videos Appearance Options", "Video_Player_Volume_Level") : USE_GLOBAL;
            if (settingvideosvolumelevelCurrent.CompareTo(settingvideosvolumelevel) != 0)
                videosplayervolumelevel = settingvideosvolumelevel;

            var settingsaveloadenablescreenshotCurrent = saveloadenablescreenshot;
            // This is the last option in the method. As with the others, an equal value is left
            // untouched, so running the reset twice in a row assigns nothing the second time.
            var settingsaveloadenablescreenshot = isgmGlobal ? resources.GetSetting("SubMenu Save and Load State Appearance Options", "Enable_Save_State_Screenshot") : USE_GLOBAL;
            if (settingsaveloadenablescreenshotCurrent.CompareTo(settingsaveloadenablescreenshot) != 0)
                saveloadenablescreenshot = settingsaveloadenablescreenshot;
        }

        /// <summary>
        /// Resets the clock, main bar, game info, mouse overlay and start/exit screen appearance
        /// options, following the same pattern: bundled defaults on a global system, USE_GLOBAL
        /// everywhere else, and assignment only when the value differs.
        /// </summary>
        public void resetPauseAppearance1ToGlobal()
        {
            // The decision is made once per call, so all options this method resets take the same
            // branch.
            var isgmGlobal = isGlobalSystem();

            // Parsed only on a global system; resources is null otherwise and every use below is
            // guarded by isgmGlobal.
            var resources = isgmGlobal ? new IniParser(RocketLauncher.Properties.Resources.Global_Pause.ToStream()) : null;

            var settingclockfontCurrent = clockfont;
            // Clock_Font comes from the Main Menu Appearance Options section, the same section as
            // the Enable_Clock flag reset by resetPauseMenuToGlobal.
            var settingclockfont = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Clock_Font") : USE_GLOBAL;
            if (settingclockfontCurrent.CompareTo(settingclockfont) != 0)
                clockfont = settingclockfont;

            var settingclockfontsizeCurrent = clockfontsize;
            // Font sizes are compared and stored as text, so a size written with a different
            // number of digits counts as a change.
            var settingclockfontsize = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Clock_Font_Size") : USE_GLOBAL;
            if (settingclockfontsizeCurrent.CompareTo(settingclockfontsize) != 0)
                clockfontsize = settingclockfontsize;

            var settingmainbartextfontCurrent = mainbartextfont;
            var settingmainbartextfont = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_Text_Font") : USE_GLOBAL;
            if (settingmainbartextfontCurrent.CompareTo(settingmainbartextfont) != 0)
                mainbartextfont = settingmainbartextfont;

            var settingmainbartextfontsizeCurrent = mainbartextfontsize;
            var settingmainbartextfontsize = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_Text_Font_Size") : USE_GLOBAL;
            if (settingmainbartextfontsizeCurrent.CompareTo(settingmainbartextfontsize) != 0)
                mainbartextfontsize = settingmainbartextfontsize;

            var settingmainbartextselectedcolorCurrent = mainbartextselectedcolor;
            // The selected and disabled text colors are separate options. On a non-global system
            // both become USE_GLOBAL, while a global system takes each from its own bundled key.
            var settingmainbartextselectedcolor = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_Text_Selected_Color") : USE_GLOBAL;
            if (settingmainbartextselectedcolorCurrent.CompareTo(settingmainbartextselectedcolor) != 0)
                mainbartextselectedcolor = settingmainbartextselectedcolor;

            var settingmainbartextdisabledcolorCurrent = mainbartextdisabledcolor;
            var settingmainbartextdisabledcolor = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_Text_Disabled_Color") : USE_GLOBAL;
            if (settingmainbartextdisabledcolorCurrent.CompareTo(settingmainbartextdisabledcolor) != 0)
                mainbartextdisabledcolor = settingmainbartextdisabledcolor;

            var settingmainbarheightCurrent = mainbarheight;
            // Main_Bar_Height is independent of Bar_Vertical_Offset near the end of this method;
            // neither value is adjusted to fit the other.
            var settingmainbarheight = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_Height") : USE_GLOBAL;
            if (settingmainbarheightCurrent.CompareTo(settingmainbarheight) != 0)
                mainbarheight = settingmainbarheight;

            var settingmainbarhorizontallabeldistanceCurrent = mainbarhorizontallabeldistance;
            // The key spells out Horizontal_Distance_Between_Labels, while the property shortens
            // it to mainbarhorizontallabeldistance.
            var settingmainbarhorizontallabeldistance = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_Horizontal_Distance_Between_Labels") : USE_GLOBAL;
            if (settingmainbarhorizontallabeldistanceCurrent.CompareTo(settingmainbarhorizontallabeldistance) != 0)
                mainbarhorizontallabeldistance = settingmainbarhorizontallabeldistance;

            // The two gradient brush keys are reset independently. Both always take the same
            // branch, so a reset never leaves one from the defaults and the other set to
            // USE_GLOBAL.
            var settingmainbargradientbrush1Current = mainbargradientbrush1;
            var settingmainbargradientbrush1 = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_GradientBrush1") : USE_GLOBAL;
            if (settingmainbargradientbrush1Current.CompareTo(settingmainbargradientbrush1) != 0)
                mainbargradientbrush1 = settingmainbargradientbrush1;

            var settingmainbargradientbrush2Current = mainbargradientbrush2;
            var settingmainbargradientbrush2 = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Main_Bar_GradientBrush2") : USE_GLOBAL;
            if (settingmainbargradientbrush2Current.CompareTo(settingmainbargradientbrush2) != 0)
                mainbargradientbrush2 = settingmainbargradientbrush2;

            var settinggameinfofontCurrent = gameinfofont;
            // The game info fonts and colors are reset here, while the list of game info items is
            // reset by resetPauseMenuToGlobal. Both belong to the same INI section.
            var settinggameinfofont = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Font") : USE_GLOBAL;
            if (settinggameinfofontCurrent.CompareTo(settinggameinfofont) != 0)
                gameinfofont = settinggameinfofont;

            var settinggameinfofontsizeCurrent = gameinfofontsize;
            var settinggameinfofontsize = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Font_Size") : USE_GLOBAL;
            if (settinggameinfofontsizeCurrent.CompareTo(settinggameinfofontsize) != 0)
                gameinfofontsize = settinggameinfofontsize;

            var settinggameinfofontcolorCurrent = gameinfofontcolor;
            var settinggameinfofontcolor = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Font_Color") : USE_GLOBAL;
            if (settinggameinfofontcolorCurrent.CompareTo(settinggameinfofontcolor) != 0)
                gameinfofontcolor = settinggameinfofontcolor;

            var settinggameinfodescfontCurrent = gameinfodescfont;
            // The description has its own font, size and color keys, separate from the Game_Info
            // ones above, so changing one set leaves the other as it is.
            var settinggameinfodescfont = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Description_Font") : USE_GLOBAL;
            if (settinggameinfodescfontCurrent.CompareTo(settinggameinfodescfont) != 0)
                gameinfodescfont = settinggameinfodescfont;

            var settinggameinfodescfontsizeCurrent = gameinfodescfontsize;
            var settinggameinfodescfontsize = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Description_Font_Size") : USE_GLOBAL;
            if (settinggameinfodescfontsizeCurrent.CompareTo(settinggameinfodescfontsize) != 0)
                gameinfodescfontsize = settinggameinfodescfontsize;

            var settinggameinfodescfontcolorCurrent = gameinfodescfontcolor;
            var settinggameinfodescfontcolor = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Description_Font_Color") : USE_GLOBAL;
            if (settinggameinfodescfontcolorCurrent.CompareTo(settinggameinfodescfontcolor) != 0)
                gameinfodescfontcolor = settinggameinfodescfontcolor;

            var settinggameinfodescvelocityCurrent = gameinfodescvelocity;
            // The property shortens Scrolling_Velocity to velocity. The value is text, and any
            // numeric meaning is left to its consumers.
            var settinggameinfodescvelocity = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Game_Info_Description_Scrolling_Velocity") : USE_GLOBAL;
            if (settinggameinfodescvelocityCurrent.CompareTo(settinggameinfodescvelocity) != 0)
                gameinfodescvelocity = settinggameinfodescvelocity;

            var settingmousecontroloverlaytranspCurrent = mousecontroloverlaytransp;
            // The transparency value is assigned as read, with no range check, and compared as
            // text like every other option.
            var settingmousecontroloverlaytransp = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Mouse_Control_Overlay_Transparency") : USE_GLOBAL;
            if (settingmousecontroloverlaytranspCurrent.CompareTo(settingmousecontroloverlaytransp) != 0)
                mousecontroloverlaytransp = settingmousecontroloverlaytransp;

            var settingmainmenubarverticaloffsetCurrent = mainmenubarverticaloffset;
            // The key Bar_Vertical_Offset carries no Main prefix, while the property
            // mainmenubarverticaloffset does. The section still limits the lookup to the main
            // menu.
            var settingmainmenubarverticaloffset = isgmGlobal ? resources.GetSetting("Main Menu Appearance Options", "Bar_Vertical_Offset") : USE_GLOBAL;
            if (settingmainmenubarverticaloffsetCurrent.CompareTo(settingmainmenubarverticaloffset) != 0)
                mainmenubarverticaloffset = settingmainmenubarverticaloffset;

            // The last group reads the Start and Exit Screen section. Its keys Font, Font_Size and
            // Font_Color are generic, so only the section keeps them apart from the other font
            // settings in this method.
            var settingloadingtextCurrent = loadingtext;
            var settingloadingtext = isgmGlobal ? resources.GetSetting("Start and Exit Screen", "Loading_Text") : USE_GLOBAL;
            // The loading text is compared case-sensitively, so a current value that differs from
            // the target only in letter case is still replaced.
            if (settingloadingtextCurrent.CompareTo(settingloadingtext) != 0)
                loadingtext = settingloadingtext;

            var settingexitingtextCurrent = exitingtext;
            // The exiting text is reset independently of the loading text. Neither defaults to the
            // other.
            var settingexitingtext = isgmGlobal ? resources.GetSetting("Start and Exit Screen", "Exiting_Text") : USE_GLOBAL;
            if (settingexitingtextCurrent.CompareTo(settingexitingtext) != 0)
                exitingtext = settingexitingtext;

            var settingtextmarginCurrent = textmargin;
            // Text_Margin belongs to the Start and Exit Screen section. It is distinct from the
            // margin keys of the sub-menu blocks loaded by loadAppearance5Options.
            var settingtextmargin = isgmGlobal ? resources.GetSetting("Start and Exit Screen", "Text_Margin") : USE_GLOBAL;
            if (settingtextmarginCurrent.CompareTo(settingtextmargin) != 0)
                textmargin = settingtextmargin;

            var settingstartexitfontCurrent = startexitfont;
            var settingstartexitfont = isgmGlobal ? resources.GetSetting("Start and Exit Screen", "Font") : USE_GLOBAL;
            if (settingstartexitfontCurrent.CompareTo(settingstartexitfont) != 0)
                startexitfont = settingstartexitfont;

            var settingstartexitfontsizeCurrent = startexitfontsize;
            // Font_Size here feeds startexitfontsize. The section argument keeps it apart from the
            // Clock, Main_Bar and Game_Info font sizes reset above.
            var settingstartexitfontsize = isgmGlobal ? resources.GetSetting("Start and Exit Screen", "Font_Size") : USE_GLOBAL;
            if (settingstartexitfontsizeCurrent.CompareTo(settingstartexitfontsize) != 0)
                startexitfontsize = settingstartexitfontsize;

            var settingstartexitfontcolorCurrent = startexitfontcolor;
            // This is the last option in the method. An equal current value is left untouched, so
            // a repeated reset assigns nothing.
            var settingstartexitfontcolor = isgmGlobal ? resources.GetSetting("Start and Exit Screen", "Font_Color") : USE_GLOBAL;
            if (settingstartexitfontcolorCurrent.CompareTo(settingstartexitfontcolor) != 0)
                startexitfontcolor = settingstartexitfontcolor;
        }
    }
}
