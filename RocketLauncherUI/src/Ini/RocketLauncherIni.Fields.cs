/*
 * Holds the editable state and the fixed choice lists for a RocketLauncher settings editor. There
 * is one string field per setting, grouped by feature, plus ObservableCollections of choices that
 * suit data binding in a class that implements INotifyPropertyChanged. The constructor records the
 * base folder and creates every choice collection. It fills each collection with fixed
 * ComboBoxItemString entries, adds one entry per installed system font, and seeds the shader list
 * with "false" before calling loadShaderNames. Every setting field begins as an empty string, and
 * nothing here reads values into them. Two string arrays group underscore-style key names for the
 * fade bar and fade info areas.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Underscore-style key names filed under the fade bar heading. Besides fade_bar_* keys,
        /// the array also lists the fade_layer_3_* keys, the fade_text_1 to fade_text_4 keys, the
        /// fade_extraction_time keys, fade_progress_duration and fade_7z_progress_mode. Anything
        /// that groups keys by this array therefore takes in all of those. The entries are not
        /// sorted; fade_layer_3_w and fade_layer_3_h sit at the end. A lookup in this array must
        /// scan it rather than rely on order.
        /// </summary>
        private string[] fadebar_options = {"fade_bar","fade_bar_back","fade_bar_back_color","fade_bar_color",
                                            "fade_bar_hatch_style","fade_bar_height","fade_bar_radius",
                                            "fade_bar_window","fade_bar_x_offset","fade_bar_y_offset",
                                            "fade_bar_window_x","fade_bar_window_y","fade_bar_window_width",
                                            "fade_bar_window_height","fade_bar_window_radius","fade_bar_window_margin",
                                            "fade_bar_window_hatch_style","fade_layer_3_animation","fade_layer_3_type",
                                            "fade_layer_3_padding","fade_layer_3_image_follow_7z_progress","fade_layer_3_x",
                                            "fade_layer_3_y","fade_layer_3_7z_animation","fade_layer_3_alignment",
                                            "fade_layer_3_adjust","fade_layer_3_speed","fade_layer_3_repeat",
                                            "fade_layer_3_shadow_image_transparency","fade_bar_percentage_text",
                                            "fade_text_1","fade_text_1_x","fade_text_1_y","fade_text_1_options","fade_bar_info_text",
                                            "fade_text_2","fade_text_2_x","fade_text_2_y","fade_text_2_options",
                                            "fade_text_3","fade_text_4","fade_extraction_time","fade_extraction_time_text_x",
                                            "fade_extraction_time_text_y","fade_extraction_time_text_options",
                                            "fade_progress_duration","fade_7z_progress_mode","fade_layer_3_w","fade_layer_3_h"};

        /// <summary>
        /// Key names filed under fade info: the fade_rom_info_* keys, fade_font and the
        /// fade_stats_* keys. fade_font appears here and not in fadebar_options, so regrouping font
        /// keys means editing this array.
        /// </summary>
        private string[] fadeinfo_options =  {"fade_rom_info_description","fade_rom_info_system_name",
                                              "fade_rom_info_year","fade_rom_info_developer","fade_rom_info_publisher",
                                              "fade_rom_info_genre","fade_rom_info_rating","fade_rom_info_order",
                                              "fade_rom_info_text_placement","fade_rom_info_text_margin",
                                              "fade_rom_info_text_1_options","fade_rom_info_text_2_options",
                                              "fade_rom_info_text_3_options","fade_rom_info_text_4_options",
                                              "fade_rom_info_text_5_options","fade_rom_info_text_6_options",
                                              "fade_rom_info_text_7_options","fade_font","fade_stats_number_of_times_played",
                                              "fade_stats_last_time_played","fade_stats_average_time_played",
                                              "fade_stats_total_time_played","fade_stats_system_total_played_time",
                                              "fade_stats_total_global_played_time","fade_stats_info_order","fade_stats_info_text_placement",
                                              "fade_stats_info_text_margin","fade_stats_info_text_1_options",
                                              "fade_stats_info_text_2_options","fade_stats_info_text_3_options",
                                              "fade_stats_info_text_4_options","fade_stats_info_text_5_options","fade_stats_info_text_6_options"};

        /// <summary>
        /// Built by a field initializer, so it exists before the constructor body runs. Both of its
        /// ComboBoxItemString arguments are "use_global". Each instance has one such object, and a
        /// new ComboBoxItemString with the same text is a different object, so a reference
        /// comparison only matches this field.
        /// </summary>
        private ComboBoxItemString use_global_object = new ComboBoxItemString("use_global", "use_global");

        // Main Settings
        private string _systemname = "";
        /// <summary>
        /// Like every settings field in this class, it starts as an empty string. Right after
        /// construction no setting is null, and each read returns "" until a value is stored. The
        /// constructor offers four skip-check choices in skipchecks_options.
        /// </summary>
        private string _skipchecks = "";
        private string _rommatchextension = "";
        private string _blockinput = "";
        private string _errorlevelreporting = "";
        private string _launchlock = "";
        /// <summary>
        /// The two rotation choice lists built in the constructor differ.
        /// screenrotationangle_options holds only 0, 90, 180 and 270. moderotationangle_options
        /// adds a blank first entry, so an empty mode rotation has a matching choice while an empty
        /// screen rotation does not.
        /// </summary>
        private string _screenrotationangle = "";
        private string _moderotationangle = "";
        private string _setresolution = "";
        /// <summary>
        /// hidecursor_options offers five choices, among them two custom variants and
        /// do_not_restore, so this field is not limited to true or false.
        /// </summary>
        private string _hidecursor = "";
        private string _hidedesktop = "";
        /// <summary>
        /// hidetaskbar_options also has five choices, adding "kill" and a combined
        /// kill-and-do-not-restore entry next to true, false and do_not_restore.
        /// </summary>
        private string _hidetaskbar = "";
        private string _hideemu = "";
        private string _hidefrontend = "";
        private string _suspendfrontend = "";
        /// <summary>
        /// restore_fe_on_exit_options pairs "false" with two restore modes, "Restore" and "Restore
        /// and Click".
        /// </summary>
        private string _restorefeonexit = "";
        private string _restoreresolutiononexit = "";
        private string _exitemulatorkey = "";

        // Virtual Drive Settings
        private string _vdenabled = "";
        private string _vdusescsi = "";

        // CloseProcess Wizard Settings
        private string _cpwizardenabled = "";
        private string _cpwizarddelay = "";
        private string _cpwizardparams = "";
        private string _cpwizardcloseonexit = "";

        // 7z Settings
        private string _sevenzenabled = "";
        private string _sevenzpath = "";
        private string _sevenzdeletetemp = "";
        private string _sevenzattachsystem = "";

        // Bezel Settings
        private string _bezelenabled = "";
        private string _bezelICenabled = "";

        // ROM Mapping Settings
        private string _rommappingenabled = "";
        private string _rommappinglaunchmenuenabled = "";
        private string _rommappingfirstmatchingext = "";
        private string _rommappingshowallromsinarchive = "";
        private string _rommappingdefaultmenulist = "";
        private string _rommappingsinglefilteredautomaticlaunch = "";
        private string _rommappingnrofgamesbyscreen = "";
        private string _rommappingmenuwidth = "";
        private string _rommappingmenumargin = "";
        private string _rommappingtextfont = "";
        private string _rommappingtextoptions = "";
        private string _rommappingdisabledtextcolor = "";
        private string _rommappingtextsizedifference = "";
        private string _rommappingtextmargin = "";
        private string _rommappingtitletextfont = "";
        private string _rommappingtitletextoptions = "";
        private string _rommappingtitle2textfont = "";
        private string _rommappingtitle2textoptions = "";
        private string _rommappinggameinfotextfont = "";
        private string _rommappinggameinfotextoptions = "";
        private string _rommappingbackgroundbrush = "";
        private string _rommappingcolumnbrush = "";
        private string _rommappingbuttonbrush1 = "";
        private string _rommappingbuttonbrush2 = "";
        private string _rommappingbackgroundalign = "";
        private string _rommappinglanguageflagwidth = "";
        private string _rommappinglanguageflagseparation = "";
        private string _rommappinghideparent = "";
        private string _rommappinggamenametextfont = "";
        private string _rommappinggamenametextoptions = "";

        // Statistics Settings
        private string _statisticsenabled = "";

        // FADE Settings
        private string _fadein = "";
        private string _fadeout = "";
        private string _fadeoutextrascreen = "";
        private string _fadeinduration = "";
        private string _fadeoutduration = "";
        private string _fadeindelay = "";
        private string _fadeoutdelay = "";
        private string _fadeinexitdelay = "";
        private string _fadeoutexitdelay = "";
        private string _fadeintransanimation = "";
        private string _fadeouttransanimation = "";
        private string _fadefont = "";

        /// <summary>
        /// These four fields for fade text 1 (x, y, options, text) match by name the keys
        /// fade_text_1_x, fade_text_1_y, fade_text_1_options and fade_text_1 in fadebar_options.
        /// The fade text 2 fields below follow the same pattern.
        /// </summary>
        private string _fadetxt1x = "";
        private string _fadetxt1y = "";
        private string _fadetxt1options = "";
        private string _fadetxt1 = "";

        private string _fadetxt2x = "";
        private string _fadetxt2y = "";
        private string _fadetxt2options = "";
        private string _fadetxt2 = "";

        /// <summary>
        /// Layer 1 has only a color field and a stretch field. Layers 2, 3 and 4 also carry
        /// position, adjust, padding and size fields.
        /// </summary>
        private string _fadelayer1color = "";
        private string _fadelayer1stretch = "";

        private string _fadelayer2aligment = "";
        private string _fadelayer2x = "";
        private string _fadelayer2y = "";
        private string _fadelayer2adjust = "";
        private string _fadelayer2padding = "";
        private string _fadelayer2prefix = "";

        /// <summary>
        /// Animated layer 3 fields. The constructor gives layer3alignment_options ten choices,
        /// without the two stretch entries that the layer 2 and static layer 3 lists have.
        /// </summary>
        private string _fadelayer3aligment = "";
        private string _fadelayer3x = "";
        private string _fadelayer3y = "";
        private string _fadelayer3adjust = "";
        private string _fadelayer3animation = "";
        /// <summary>
        /// Its name matches the fade_layer_3_7z_animation key in fadebar_options. The neighbouring
        /// 7z type field has three choices in layer37ztype_options: bar, image and imageandbar.
        /// </summary>
        private string _fadelayer37zanimation = "";
        private string _fadelayer3show7zprog = "";
        private string _fadelayer3repeat = "";
        private string _fadelayer3speed = "";
        private string _fadelayer37ztype = "";
        private string _fadelayer3padding = "";
        private string _fadelayer3shadowimgtransparency = "";

        /// <summary>
        /// The static layer 3 fields repeat the layer 2 set: alignment, x, y, adjust, padding and
        /// prefix. The constructor gives the two alignment lists the same twelve choices in the
        /// same order.
        /// </summary>
        private string _fadelayer3staticalignment = "";
        private string _fadelayer3staticx = "";
        private string _fadelayer3staticy = "";
        private string _fadelayer3staticadjust = "";
        private string _fadelayer3staticpadding = "";
        private string _fadelayer3staticprefix = "";

        /// <summary>
        /// Layer 4 uses a position field instead of an alignment field and adds an fps field. Its
        /// position list has thirteen choices, three of which place it above layer 3.
        /// </summary>
        private string _fadelayer4adjust = "";
        private string _fadelayer4X = "";
        private string _fadelayer4Y = "";
        private string _fadelayer4pos = "";
        private string _fadelayer4fps = "";
        private string _fadelayer4padding = "";

        private string _fadeanimatedgiftranspcolor = "";
        private string _fadesysromlayersonly = "";

        private string _fadelayerinterpolation = "";

        /// <summary>
        /// Fade bar fields run from _fadebar down to _fadebarYoffset. Most have a key with matching
        /// words in fadebar_options; for example, _fadebarwindowhatchstyle matches
        /// fade_bar_window_hatch_style. _fadebar has the choices true, 7zOnly and false.
        /// _fadebarwindow has false, GDI and Image.
        /// </summary>
        private string _fadebar = "";
        private string _fadebarwindow = "";
        private string _fadebarwindowwidth = "";
        private string _fadebarwindowheight = "";
        private string _fadebarwindowradius = "";
        private string _fadebarwindowmargin = "";
        private string _fadebarwindowhatchstyle = "";
        private string _fadebarwindowX = "";
        private string _fadebarwindowY = "";
        private string _fadebarback = "";
        private string _fadebarbackcolor = "";
        private string _fadebarheight = "";
        private string _fadebarradius = "";
        private string _fadebarcolor = "";
        private string _fadebarhatchstyle = "";
        private string _fadebarpercentagetext = "";
        private string _fadebarinfotext = "";
        private string _fadebarXoffset = "";
        private string _fadebarYoffset = "";

        /// <summary>
        /// ROM info fields, whose names follow the fade_rom_info_* keys in fadeinfo_options. The
        /// choices for _faderomtextplacement come from faderomtextplacement_options, and the
        /// per-item display modes come from the six entries of faderominfo_options.
        /// </summary>
        private string _faderomdescription = "";
        private string _faderomsysname = "";
        private string _faderomyear = "";
        private string _faderomdeveloper = "";
        private string _faderompublisher = "";
        private string _faderomgenre = "";
        private string _faderomrating = "";
        private string _faderomtextplacement = "";
        private string _faderomtextmargin = "";
        private string _faderomtext1options = "";
        private string _faderomtext2options = "";
        private string _faderomtext3options = "";
        private string _faderomtext4options = "";
        private string _faderomtext5options = "";
        private string _faderomtext6options = "";
        private string _faderomtext7options = "";
        private string _faderominfoorder = "";

        /// <summary>
        /// Statistics display fields, which follow the fade_stats_* keys in fadeinfo_options. The
        /// per-item display modes come from fadestatsinfo_options, which has only three entries:
        /// text, text with label and disabled.
        /// </summary>
        private string _fadestatsnrtimesplayed = "";
        private string _fadestatslasttimesplayed = "";
        private string _fadestatsaveragetimesplayed = "";
        private string _fadestatstotaltimesplayed = "";
        private string _fadestatssystemtotalplayedtime = "";
        private string _fadestatstotalglobalplayedtime = "";
        private string _fadestatsinfoorder = "";
        private string _fadestatsinfotextplacement = "";
        private string _fadestatsinfotextmargin = "";
        private string _fadestatsinfotext1options = "";
        private string _fadestatsinfotext2options = "";
        private string _fadestatsinfotext3options = "";
        private string _fadestatsinfotext4options = "";
        private string _fadestatsinfotext5options = "";
        private string _fadestatsinfotext6options = "";

        /// <summary>
        /// A base resolution pair for the fade screen. The menu graphics section keeps its own
        /// separate pair, _mgbaseresolutionwidth and _mgbaseresolutionheight, so the two are set
        /// independently.
        /// </summary>
        private string _fadebaseresolutionwidth = "";
        private string _fadebaseresolutionheight = "";

        private string _fadetext3 = "";
        private string _fadetext4 = "";
        private string _fadeextractiontime = "";
        private string _fadeextractiontimetextX = "";
        private string _fadeextractiontimetextY = "";
        private string _fadeextractiontimetextoptions = "";
        private string _fadeprogressduration = "";

        private string _fademuteemulator = "";
        private string _fadeusebackgrounds = "";

        /// <summary>
        /// Width and height fields for layers 2, 3, static 3 and 4 sit apart from the x and y
        /// fields above. Changing one layer's geometry therefore touches both groups of fields.
        /// </summary>
        private string _fadelayer2W = "";
        private string _fadelayer2H = "";

        private string _fadelayer3W = "";
        private string _fadelayer3H = "";

        private string _fadelayer3staticW = "";
        private string _fadelayer3staticH = "";

        private string _fadelayer4W = "";
        private string _fadelayer4H = "";

        private string _fadeclickthrough = "";
        private string _fadesounds = "";

        /// <summary>
        /// fade7z_progressmode_options offers "extraction" and "custom". The key
        /// fade_7z_progress_mode is listed in fadebar_options.
        /// </summary>
        private string _fade7zprogressmode = "";

        // KeyMapper Settings
        private string _keymapperenabled = "";
        /// <summary>
        /// keymapper_options begins with a blank entry, so the initial empty value of this field
        /// has a matching choice next to joytokey and xpadder.
        /// </summary>
        private string _keymapper = "";
        /// <summary>
        /// keymapper_ahk_method_options lists "false" first, then the method names "Internal" and
        /// "External".
        /// </summary>
        private string _keymapper_ahk_method = "";

        // Joystick IDs Settings
        private string _joyidsenabled = "";
        private string _joyidspreferredcontrollers = "";
        private string _joyidspreferredcontrollersonexit = "";

        // VJoy Settings
        private string _vjoyenabled = "";

        // Pause Settings
        private string _pauseenabled = "";

        // Menu Graphics Settings
        private string _mgenabled = "";
        /// <summary>
        /// Menu graphics fields. The effect lists differ: exit effects are none, grow and pixelate,
        /// while selected effects are grow and rotate, with no "none".
        /// </summary>
        private string _mgbackgroundcolor = "";
        private string _mgsidepadding = "";
        private string _mgYoffset = "";
        private string _mgfont = "";
        private string _mgtext1options = "";
        private string _mgtext1text = "";
        private string _mgtext2options = "";
        private string _mgtext2offset = "";
        private string _mgusesound = "";
        private string _mgsoundfrequency = "";
        private string _mgexiteffect = "";
        private string _mgselectedeffect = "";
        private string _mgusegameart = "";
        private string _mgonlaunch = "";
        private string _mgbaseresolutionwidth = "";
        private string _mgbaseresolutionheight = "";

        // LEDBlinky Settings
        private string _ledblinkyenabled = "";
        private string _ledblinkysystemname = "";

        // Servo Stik Settings
        private string _servostikenabled = "";
        /// <summary>
        /// The exit mode choices are false, 4 and 8. Unlike servostikenabled_options, this list has
        /// no "auto".
        /// </summary>
        private string _servostikexitmode = "";

        // UltraMAME Settings
        private string _ultramapenabled = "";

        // Keyboard Encoder Settings
        private string _keyboardencoderenabled = "";
        /// <summary>
        /// keyboardencoder_options holds a blank entry and WinIPAC, so an empty value here has a
        /// matching choice.
        /// </summary>
        private string _keyboardencoder = "";

        // RocketLauncher Shader
        private string _shadername = "";
        /// <summary>
        /// Shader fields. shadernames_options starts with a "false" entry before loadShaderNames
        /// adds to it.
        /// </summary>
        private string _shadertransparency = "";
        private string _shadercolor = "";
        private string _shaderchangekey = "";

        /// <summary>
        /// Leaves every setting field at its initial empty string. Its work is to create and fill
        /// the choice collections, and it ends by calling loadShaderNames.
        /// </summary>
        public RocketLauncherIni(string basefolder)
        {
            // Stored first, so the folder is already set when loadShaderNames runs at the end of
            // the constructor.
            this.basefolder = basefolder;
            // boolean_options is the only collection of plain strings; every other choice list
            // holds ComboBoxItemString entries. Each instance gets its own new collections, so
            // editing one instance's lists does not affect another's.
            this.boolean_options = new ObservableCollection<string>();
            this.keymapper_options = new ObservableCollection<ComboBoxItemString>();
            this.keymapper_ahk_method_options = new ObservableCollection<ComboBoxItemString>();
            this.layer37ztype_options = new ObservableCollection<ComboBoxItemString>();
            // Created empty here and filled only by the system font loop near the end of the
            // constructor.
            this.font_options = new ObservableCollection<ComboBoxItemString>();
            this.mg_exiteffect_options = new ObservableCollection<ComboBoxItemString>();
            this.mg_selectedeffect_options = new ObservableCollection<ComboBoxItemString>();
            this.layer1alignment_options = new ObservableCollection<ComboBoxItemString>();
            this.layer2alignment_options = new ObservableCollection<ComboBoxItemString>();
            this.layer3alignment_options = new ObservableCollection<ComboBoxItemString>();
            this.layer3staticalignment_options = new ObservableCollection<ComboBoxItemString>();
            this.layer4position_options = new ObservableCollection<ComboBoxItemString>();
            this.layerinterpolation_options = new ObservableCollection<ComboBoxItemString>();
            this.faderomtextplacement_options = new ObservableCollection<ComboBoxItemString>();
            this.faderominfo_options = new ObservableCollection<ComboBoxItemString>();
            this.fadestatsinfo_options = new ObservableCollection<ComboBoxItemString>();
            this.skipchecks_options = new ObservableCollection<ComboBoxItemString>();
            this.rommapping_defaultmenu_options = new ObservableCollection<ComboBoxItemString>();
            this.restore_fe_on_exit_options = new ObservableCollection<ComboBoxItemString>();
            this.hidecursor_options = new ObservableCollection<ComboBoxItemString>();
            this.hidetaskbar_options = new ObservableCollection<ComboBoxItemString>();
            this.fadeBar_options = new ObservableCollection<ComboBoxItemString>();
            this.fadebar_window_options = new ObservableCollection<ComboBoxItemString>();
            this.fade7z_progressmode_options = new ObservableCollection<ComboBoxItemString>();
            this.launchlock_options = new ObservableCollection<ComboBoxItemString>();
            this.fadeextractiontime_options = new ObservableCollection<ComboBoxItemString>();
            this.screenrotationangle_options = new ObservableCollection<ComboBoxItemString>();
            this.moderotationangle_options = new ObservableCollection<ComboBoxItemString>();
            this.servostikenabled_options = new ObservableCollection<ComboBoxItemString>();
            this.servostikexitmode_options = new ObservableCollection<ComboBoxItemString>();
            this.ledblinkyenabled_options = new ObservableCollection<ComboBoxItemString>();
            this.keyboardencoder_options = new ObservableCollection<ComboBoxItemString>();
            // Created here and seeded with "false" after the font loop, just before
            // loadShaderNames.
            this.shadernames_options = new ObservableCollection<ComboBoxItemString>();

            // Collections keep insertion order, so "true" comes before "false".
            this.boolean_options.Add("true");
            this.boolean_options.Add("false");

            // A blank first entry matches the empty initial value of _keymapper.
            this.keymapper_options.Add(new ComboBoxItemString("", ""));
            this.keymapper_options.Add(new ComboBoxItemString("joytokey", "joytokey"));
            this.keymapper_options.Add(new ComboBoxItemString("xpadder", "xpadder"));

            // "false" is listed together with the two method names, so this choice also switches
            // the feature off.
            this.keymapper_ahk_method_options.Add(new ComboBoxItemString("false", "false"));
            this.keymapper_ahk_method_options.Add(new ComboBoxItemString("Internal", "Internal"));
            this.keymapper_ahk_method_options.Add(new ComboBoxItemString("External", "External"));

            // Three 7z types; "imageandbar" is written as a single word.
            this.layer37ztype_options.Add(new ComboBoxItemString("bar", "bar"));
            this.layer37ztype_options.Add(new ComboBoxItemString("image", "image"));
            this.layer37ztype_options.Add(new ComboBoxItemString("imageandbar", "imageandbar"));

            // The exit effect list includes "none". The selected effect list below has only grow
            // and rotate, so it offers no way to choose no effect.
            this.mg_exiteffect_options.Add(new ComboBoxItemString("none", "none"));
            this.mg_exiteffect_options.Add(new ComboBoxItemString("grow", "grow"));
            this.mg_exiteffect_options.Add(new ComboBoxItemString("pixelate", "pixelate"));

            this.mg_selectedeffect_options.Add(new ComboBoxItemString("grow", "grow"));
            this.mg_selectedeffect_options.Add(new ComboBoxItemString("rotate", "rotate"));

            // Nine entries. The list opens with the two stretch choices and, unlike the layer 2 to
            // 4 lists, has no "No Alignment".
            this.layer1alignment_options.Add(new ComboBoxItemString("Stretch and Keep Aspect", "Stretch and Keep Aspect"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Stretch and Lose Aspect", "Stretch and Lose Aspect"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Center", "Center"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Center Width", "Center Width"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Center Height", "Center Height"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Align to Bottom Left", "Align to Bottom Left"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Align to Bottom Right", "Align to Bottom Right"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Align to Top Right", "Align to Top Right"));
            this.layer1alignment_options.Add(new ComboBoxItemString("Align to Top Left", "Align to Top Left"));

            // Twelve entries: No Alignment, Center, the four corners, the four edge centers and
            // the two stretch choices.
            this.layer2alignment_options.Add(new ComboBoxItemString("No Alignment", "No Alignment"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Center", "Center"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Top Left Corner", "Top Left Corner"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Top Right Corner", "Top Right Corner"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Bottom Left Corner", "Bottom Left Corner"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Bottom Right Corner", "Bottom Right Corner"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Top Center", "Top Center"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Bottom Center", "Bottom Center"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Left Center", "Left Center"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Right Center", "Right Center"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Stretch and Lose Aspect", "Stretch and Lose Aspect"));
            this.layer2alignment_options.Add(new ComboBoxItemString("Stretch and Keep Aspect", "Stretch and Keep Aspect"));

            // The same twelve entries in the same order as layer2alignment_options, but in a
            // separate collection. Both must be edited to keep the two lists equal.
            this.layer3staticalignment_options.Add(new ComboBoxItemString("No Alignment", "No Alignment"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Center", "Center"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Top Left Corner", "Top Left Corner"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Top Right Corner", "Top Right Corner"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Bottom Left Corner", "Bottom Left Corner"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Bottom Right Corner", "Bottom Right Corner"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Top Center", "Top Center"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Bottom Center", "Bottom Center"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Left Center", "Left Center"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Right Center", "Right Center"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Stretch and Lose Aspect", "Stretch and Lose Aspect"));
            this.layer3staticalignment_options.Add(new ComboBoxItemString("Stretch and Keep Aspect", "Stretch and Keep Aspect"));

            // Ten entries: the layer 2 list without its two stretch choices.
            this.layer3alignment_options.Add(new ComboBoxItemString("No Alignment", "No Alignment"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Center", "Center"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Top Left Corner", "Top Left Corner"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Top Right Corner", "Top Right Corner"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Bottom Left Corner", "Bottom Left Corner"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Bottom Right Corner", "Bottom Right Corner"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Top Center", "Top Center"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Bottom Center", "Bottom Center"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Left Center", "Left Center"));
            this.layer3alignment_options.Add(new ComboBoxItemString("Right Center", "Right Center"));

            // Six entries. "User Defined" comes first, followed by "corners" and the four
            // camel-case corner names.
            this.faderomtextplacement_options.Add(new ComboBoxItemString("User Defined", "User Defined"));
            this.faderomtextplacement_options.Add(new ComboBoxItemString("corners", "corners"));
            this.faderomtextplacement_options.Add(new ComboBoxItemString("topRight", "topRight"));
            this.faderomtextplacement_options.Add(new ComboBoxItemString("topLeft", "topLeft"));
            this.faderomtextplacement_options.Add(new ComboBoxItemString("bottomRight", "bottomRight"));
            this.faderomtextplacement_options.Add(new ComboBoxItemString("bottomLeft", "bottomLeft"));

            // Six display modes, ending with "image" and "disabled". fadestatsinfo_options below
            // is a three-entry subset without the filtered and image modes.
            this.faderominfo_options.Add(new ComboBoxItemString("text", "text"));
            this.faderominfo_options.Add(new ComboBoxItemString("filtered text", "filtered text"));
            this.faderominfo_options.Add(new ComboBoxItemString("text with label", "text with label"));
            this.faderominfo_options.Add(new ComboBoxItemString("filtered text with label", "filtered text with label"));
            this.faderominfo_options.Add(new ComboBoxItemString("image", "image"));
            this.faderominfo_options.Add(new ComboBoxItemString("disabled", "disabled"));

            // Thirteen entries: the ten of layer3alignment_options followed by the three "Above
            // Layer 3" positions.
            this.layer4position_options.Add(new ComboBoxItemString("No Alignment", "No Alignment"));
            this.layer4position_options.Add(new ComboBoxItemString("Center", "Center"));
            this.layer4position_options.Add(new ComboBoxItemString("Top Left Corner", "Top Left Corner"));
            this.layer4position_options.Add(new ComboBoxItemString("Top Right Corner", "Top Right Corner"));
            this.layer4position_options.Add(new ComboBoxItemString("Bottom Left Corner", "Bottom Left Corner"));
            this.layer4position_options.Add(new ComboBoxItemString("Bottom Right Corner", "Bottom Right Corner"));
            this.layer4position_options.Add(new ComboBoxItemString("Top Center", "Top Center"));
            this.layer4position_options.Add(new ComboBoxItemString("Bottom Center", "Bottom Center"));
            this.layer4position_options.Add(new ComboBoxItemString("Left Center", "Left Center"));
            this.layer4position_options.Add(new ComboBoxItemString("Right Center", "Right Center"));
            this.layer4position_options.Add(new ComboBoxItemString("Above Layer 3 - Left", "Above Layer 3 - Left"));
            this.layer4position_options.Add(new ComboBoxItemString("Above Layer 3 - Center", "Above Layer 3 - Center"));
            this.layer4position_options.Add(new ComboBoxItemString("Above Layer 3 - Right", "Above Layer 3 - Right"));

            // In this list the first argument is a numeric code and the second is a name. The
            // codes run from "0" to "7" in insertion order, so an entry's index equals its code;
            // for example, index 4 holds "4" and "Bicubic".
            this.layerinterpolation_options.Add(new ComboBoxItemString("0", "Off"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("1", "LowQuality"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("2", "HighQuality"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("3", "Bilinear"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("4", "Bicubic"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("5", "NearestNeighbor"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("6", "HighQualityBilinear"));
            this.layerinterpolation_options.Add(new ComboBoxItemString("7", "HighQualityBicubic "));

            this.fadestatsinfo_options.Add(new ComboBoxItemString("text", "text"));
            this.fadestatsinfo_options.Add(new ComboBoxItemString("text with label", "text with label"));
            this.fadestatsinfo_options.Add(new ComboBoxItemString("disabled", "disabled"));

            // The last entry's two arguments differ only in case: "false" first, then "False".
            this.skipchecks_options.Add(new ComboBoxItemString("Rom Only", "Rom Only"));
            this.skipchecks_options.Add(new ComboBoxItemString("Rom and Emu", "Rom and Emu"));
            this.skipchecks_options.Add(new ComboBoxItemString("Rom Extension", "Rom Extension"));
            this.skipchecks_options.Add(new ComboBoxItemString("false", "False"));
            
            // Two menu list choices, FullList and FilteredList.
            this.rommapping_defaultmenu_options.Add(new ComboBoxItemString("FullList", "FullList"));
            this.rommapping_defaultmenu_options.Add(new ComboBoxItemString("FilteredList", "FilteredList"));
            
            // Three entries, "false" first.
            this.restore_fe_on_exit_options.Add(new ComboBoxItemString("false", "false"));
            this.restore_fe_on_exit_options.Add(new ComboBoxItemString("Restore", "Restore"));
            this.restore_fe_on_exit_options.Add(new ComboBoxItemString("Restore and Click", "Restore and Click"));
            
            // Five entries. The custom and do_not_restore options can be combined, as in
            // custom_and_do_not_restore.
            this.hidecursor_options.Add(new ComboBoxItemString("true", "true"));
            this.hidecursor_options.Add(new ComboBoxItemString("false", "false"));
            this.hidecursor_options.Add(new ComboBoxItemString("do_not_restore", "do_not_restore"));
            this.hidecursor_options.Add(new ComboBoxItemString("custom", "custom"));
            this.hidecursor_options.Add(new ComboBoxItemString("custom_and_do_not_restore", "custom_and_do_not_restore"));
            
            // Five entries. "kill_&_do_not_restore" contains a literal ampersand.
            this.hidetaskbar_options.Add(new ComboBoxItemString("true", "true"));
            this.hidetaskbar_options.Add(new ComboBoxItemString("false", "false"));
            this.hidetaskbar_options.Add(new ComboBoxItemString("kill", "kill"));
            this.hidetaskbar_options.Add(new ComboBoxItemString("do_not_restore", "do_not_restore"));
            this.hidetaskbar_options.Add(new ComboBoxItemString("kill_&_do_not_restore", "kill_&_do_not_restore"));

            // Three entries: true, 7zOnly and false.
            this.fadeBar_options.Add(new ComboBoxItemString("true", "true"));
            this.fadeBar_options.Add(new ComboBoxItemString("7zOnly", "7zOnly"));
            this.fadeBar_options.Add(new ComboBoxItemString("false", "false"));

            // "false" comes first, ahead of the two window kinds GDI and Image.
            this.fadebar_window_options.Add(new ComboBoxItemString("false", "false"));
            this.fadebar_window_options.Add(new ComboBoxItemString("GDI", "GDI"));
            this.fadebar_window_options.Add(new ComboBoxItemString("Image", "Image"));

            // Two modes: extraction and custom.
            this.fade7z_progressmode_options.Add(new ComboBoxItemString("extraction", "extraction"));
            this.fade7z_progressmode_options.Add(new ComboBoxItemString("custom", "custom"));

            // Four entries: false, true, password and directonly.
            this.launchlock_options.Add(new ComboBoxItemString("false", "false"));
            this.launchlock_options.Add(new ComboBoxItemString("true", "true"));
            this.launchlock_options.Add(new ComboBoxItemString("password", "password"));
            this.launchlock_options.Add(new ComboBoxItemString("directonly", "directonly"));

            // Four angles in steps of 90, with no blank entry.
            this.screenrotationangle_options.Add(new ComboBoxItemString("0", "0"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("90", "90"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("180", "180"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("270", "270"));

            // A blank first entry, then the same four angles as the screen rotation list.
            this.moderotationangle_options.Add(new ComboBoxItemString("", ""));
            this.moderotationangle_options.Add(new ComboBoxItemString("0", "0"));
            this.moderotationangle_options.Add(new ComboBoxItemString("90", "90"));
            this.moderotationangle_options.Add(new ComboBoxItemString("180", "180"));
            this.moderotationangle_options.Add(new ComboBoxItemString("270", "270"));

            // Four time formats, each with a labeled variant, followed by "disabled".
            this.fadeextractiontime_options.Add(new ComboBoxItemString("Remaining Time", "Remaining Time"));
            this.fadeextractiontime_options.Add(new ComboBoxItemString("Labeled Remaining Time", "Labeled Remaining Time"));
            this.fadeextractiontime_options.Add(new ComboBoxItemString("Elapsed Time", "Elapsed Time"));
            this.fadeextractiontime_options.Add(new ComboBoxItemString("Labeled Elapsed Time", "Labeled Elapsed Time"));
            this.fadeextractiontime_options.Add(new ComboBoxItemString("disabled", "disabled"));

            // The first arguments are "false", "4", "8" and "auto". For 4 and 8 the second
            // argument adds "-way", giving "4-way" and "8-way".
            this.servostikenabled_options.Add(new ComboBoxItemString("false", "false"));
            this.servostikenabled_options.Add(new ComboBoxItemString("4", "4-way"));
            this.servostikenabled_options.Add(new ComboBoxItemString("8", "8-way"));
            this.servostikenabled_options.Add(new ComboBoxItemString("auto", "auto"));
            
            // The same entries as the list above without "auto", so it has three.
            this.servostikexitmode_options.Add(new ComboBoxItemString("false", "false"));
            this.servostikexitmode_options.Add(new ComboBoxItemString("4", "4-way"));
            this.servostikexitmode_options.Add(new ComboBoxItemString("8", "8-way"));

            // Three entries; "All" is capitalised, unlike true and false.
            this.ledblinkyenabled_options.Add(new ComboBoxItemString("true", "true"));
            this.ledblinkyenabled_options.Add(new ComboBoxItemString("false", "false"));
            this.ledblinkyenabled_options.Add(new ComboBoxItemString("All", "All"));

            // A blank entry and WinIPAC.
            this.keyboardencoder_options.Add(new ComboBoxItemString("", ""));
            this.keyboardencoder_options.Add(new ComboBoxItemString("WinIPAC", "WinIPAC"));

            // Fonts.SystemFontFamilies enumerates the font families installed on the machine. The
            // length of the list therefore varies by machine and is fixed at construction; fonts
            // installed later do not appear.
            foreach (FontFamily font in System.Windows.Media.Fonts.SystemFontFamilies)
            {
                // Both arguments are the family's ToString text, and the FontFamily object is
                // attached as well, so each item carries the family itself and not only its name.
                ComboBoxItemString fontItem = new ComboBoxItemString(font.ToString(), font.ToString());
                fontItem.FontFamily = font;
                this.font_options.Add(fontItem);
            }

            // Added before loadShaderNames runs, so "false" comes ahead of anything that call
            // adds, unless the call clears or reorders the list.
            this.shadernames_options.Add(new ComboBoxItemString("false", "false"));
            // The last step, which runs once basefolder and every other choice list are set up.
            loadShaderNames();
        }
    }
}
