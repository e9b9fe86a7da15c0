/*
 * Loads the fade-screen settings of a RocketLauncher ini from its "Fade" section and can reset the
 * base RocketLauncher settings to their global values. The three private loaders each take a flag
 * saying whether the ini file exists. When it does, every backing field is read from the "Fade"
 * section through inif; otherwise each field gets a fixed default. Each loader then raises one
 * change notification per property name so bound views refresh. resetRLBaseToGlobal works through
 * the public properties instead: for the global system it copies values from an embedded defaults
 * resource, for any other ini it writes USE_GLOBAL, and it assigns a property only when the new
 * value differs from the current one.
 */
using System;
using System.ComponentModel;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
		#region Private Methods

		/// <summary>
		/// Loads the rom-info and statistics text settings shown on the fade screen. With
		/// fileexists false every field becomes an empty string, so no value from a previously
		/// loaded file survives a reload. The method does not check the file itself; the caller's
		/// flag has to match whether inif can actually be read.
		/// </summary>
		private void loadFadeInfoOptions(bool fileexists)
		{
			// Extra Screen Rom Info
			_faderomdescription = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Description") : "";
			// Every read uses the same "Fade" section and stores the value exactly as returned. No
			// parsing, trimming or range check happens here, so numbers and option strings stay
			// raw text.
			_faderomsysname = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_System_Name") : "";
			_faderomyear = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Year") : "";
			_faderomdeveloper = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Developer") : "";
			_faderompublisher = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Publisher") : "";
			_faderomgenre = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Genre") : "";
			_faderomrating = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Rating") : "";
			_faderomtextplacement = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_Placement") : "";
			_faderomtextmargin = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_Margin") : "";
			_faderomtext1options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_1_Options") : "";
			_faderomtext2options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_2_Options") : "";
			_faderomtext3options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_3_Options") : "";
			_faderomtext4options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_4_Options") : "";
			_faderomtext5options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_5_Options") : "";
			_faderomtext6options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_6_Options") : "";
			_faderomtext7options = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Text_7_Options") : "";
			// The order key is read as a single string like the rest; how it is split or applied
			// is left to whatever consumes the field.
			_faderominfoorder = fileexists ? inif.IniReadValue("Fade", "Fade_Rom_Info_Order") : "";
			// Fade_Font is loaded with the rom-info block, and its notification is raised
			// separately after the rom-info names below.
			_fadefont = fileexists ? inif.IniReadValue("Fade", "Fade_Font") : "";

			// Extra Screen Stats
			_fadestatsnrtimesplayed = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Number_of_Times_Played") : "";
			// The statistics block follows the same pattern: one key per field and an empty-string
			// default when there is no file.
			_fadestatslasttimesplayed = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Last_Time_Played") : "";
			_fadestatsaveragetimesplayed = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Average_Time_Played") : "";
			_fadestatstotaltimesplayed = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Total_Time_Played") : "";
			_fadestatssystemtotalplayedtime = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_System_Total_Played_Time") : "";
			_fadestatstotalglobalplayedtime = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Total_Global_Played_Time") : "";
			_fadestatsinfoorder = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Order") : "";
			_fadestatsinfotextplacement = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_Placement") : "";
			_fadestatsinfotextmargin = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_Margin") : "";
			// The numbered option keys (1 to 6 for stats, 1 to 7 for rom info above) are separate
			// fields. A new slot needs a read here and a matching notification below.
			_fadestatsinfotext1options = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_1_Options") : "";
			_fadestatsinfotext2options = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_2_Options") : "";
			_fadestatsinfotext3options = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_3_Options") : "";
			_fadestatsinfotext4options = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_4_Options") : "";
			_fadestatsinfotext5options = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_5_Options") : "";
			_fadestatsinfotext6options = fileexists ? inif.IniReadValue("Fade", "Fade_Stats_Info_Text_6_Options") : "";

			// The fields above are written directly rather than through properties, so nothing is
			// announced while the values are read. This block then raises PropertyChanged once per
			// field, so bindings re-read all of them together. A name left out here would leave
			// its binding showing the old value after a reload.
			NotifyPropertyChanged("faderomdescription");
			NotifyPropertyChanged("faderomsysname");
			NotifyPropertyChanged("faderomyear");
			NotifyPropertyChanged("faderomdeveloper");
			NotifyPropertyChanged("faderompublisher");
			NotifyPropertyChanged("faderomgenre");
			NotifyPropertyChanged("faderomrating");
			NotifyPropertyChanged("faderomtextplacement");
			NotifyPropertyChanged("faderomtextmargin");
			NotifyPropertyChanged("faderomtext1options");
			NotifyPropertyChanged("faderomtext2options");
			NotifyPropertyChanged("faderomtext3options");
			NotifyPropertyChanged("faderomtext4options");
			NotifyPropertyChanged("faderomtext5options");
			NotifyPropertyChanged("faderomtext6options");
			NotifyPropertyChanged("faderomtext7options");
			NotifyPropertyChanged("faderominfoorder");

			// The font has its own notification, placed between the rom-info and stats groups.
			NotifyPropertyChanged("fadefont");

			// Statistics notifications match the statistics reads one for one, in the same order.
			NotifyPropertyChanged("fadestatsnrtimesplayed");
			NotifyPropertyChanged("fadestatslasttimesplayed");
			NotifyPropertyChanged("fadestatsaveragetimesplayed");
			NotifyPropertyChanged("fadestatstotaltimesplayed");
			NotifyPropertyChanged("fadestatssystemtotalplayedtime");
			NotifyPropertyChanged("fadestatstotalglobalplayedtime");
			NotifyPropertyChanged("fadestatsinfoorder");
			NotifyPropertyChanged("fadestatsinfotextplacement");
			NotifyPropertyChanged("fadestatsinfotextmargin");
			NotifyPropertyChanged("fadestatsinfotext1options");
			NotifyPropertyChanged("fadestatsinfotext2options");
			NotifyPropertyChanged("fadestatsinfotext3options");
			NotifyPropertyChanged("fadestatsinfotext4options");
			NotifyPropertyChanged("fadestatsinfotext5options");
			// The last notification of this method; every field has been assigned before the first
			// one fired.
			NotifyPropertyChanged("fadestatsinfotext6options");
		}

		/// <summary>
		/// Loads fade timing, layer placement and behaviour switches. When fileexists is false,
		/// defaults depend on the kind of key. Fade in, fade out, fade out extra screen,
		/// system-and-rom-layers-only, mute emulator, use backgrounds and click through become
		/// "false". Fade sounds becomes "true". Every other key becomes an empty string.
		/// </summary>
		private void loadFadeOptions(bool fileexists)
		{
			// Example: with fileexists false, _fadein ends as "false" and _fadeinduration as "".
			// With it true, both hold whatever text the file has for those keys.
			_fadein = fileexists ? inif.IniReadValue("Fade", "Fade_In") : "false";
			_fadeout = fileexists ? inif.IniReadValue("Fade", "Fade_Out") : "false";
			_fadeoutextrascreen = fileexists ? inif.IniReadValue("Fade", "Fade_Out_Extra_Screen") : "false";
			// Durations and delays have no default number here; an empty string is what a caller
			// sees when there is no file.
			_fadeinduration = fileexists ? inif.IniReadValue("Fade", "Fade_In_Duration") : "";
			_fadeoutduration = fileexists ? inif.IniReadValue("Fade", "Fade_Out_Duration") : "";
			_fadeindelay = fileexists ? inif.IniReadValue("Fade", "Fade_In_Delay") : "";
			_fadeinexitdelay = fileexists ? inif.IniReadValue("Fade", "Fade_In_Exit_Delay") : "";
			_fadeoutexitdelay = fileexists ? inif.IniReadValue("Fade", "Fade_Out_Exit_Delay") : "";
			_fadeoutdelay = fileexists ? inif.IniReadValue("Fade", "Fade_Out_Delay") : "";
			_fadeintransanimation = fileexists ? inif.IniReadValue("Fade", "Fade_In_Transition_Animation") : "";
			_fadeouttransanimation = fileexists ? inif.IniReadValue("Fade", "Fade_Out_Transition_Animation") : "";
			_fadelayer1color = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_1_Color") : "";
			// The stretch field is filled from the Fade_Layer_1_Align_Image key. Field name and
			// key differ, so search by the key when tracing where this value comes from.
			_fadelayer1stretch = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_1_Align_Image") : "";
			_fadelayer2aligment = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_Alignment") : "";
			_fadelayer2x = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_X") : "";
			_fadelayer2y = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_Y") : "";			
			_fadelayer2adjust = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_Adjust") : "";
			_fadelayer2padding = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_Padding") : "";
			_fadelayer2prefix = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_Prefix") : "";
			// Layer 4 keys are read before the layer 3 static keys. The read order does not affect
			// the result because each read is independent.
			_fadelayer4adjust = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_Adjust") : "";
			_fadelayer4X = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_X") : "";
			_fadelayer4Y = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_Y") : "";			
			_fadelayer4pos = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_Pos") : "";
			_fadelayer4fps = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_FPS") : "";
			_fadelayer4padding = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_Padding") : "";
			_fadeanimatedgiftranspcolor = fileexists ? inif.IniReadValue("Fade", "Fade_Animated_Gif_Transparent_Color") : "";
			// This switch defaults to "false" like the fade in and fade out switches, unlike the
			// empty-string defaults around it.
			_fadesysromlayersonly = fileexists ? inif.IniReadValue("Fade", "Fade_System_And_Rom_Layers_Only") : "false";
			_fadelayerinterpolation = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_Interpolation") : "";
			_fadebaseresolutionwidth = fileexists ? inif.IniReadValue("Fade", "Fade_Base_Resolution_Width") : "";
			_fadebaseresolutionheight = fileexists ? inif.IniReadValue("Fade", "Fade_Base_Resolution_Height") : "";
			// Mute emulator and use backgrounds are switches as well, so both also fall back to
			// "false".
			_fademuteemulator = fileexists ? inif.IniReadValue("Fade", "Fade_Mute_Emulator") : "false";
			_fadeusebackgrounds = fileexists ? inif.IniReadValue("Fade", "Fade_Use_Backgrounds") : "false";
			_fadelayer3staticalignment = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_Alignment") : "";
			_fadelayer3staticx = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_X") : "";
			_fadelayer3staticy = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_Y") : "";
			_fadelayer3staticadjust = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_Adjust") : "";
			_fadelayer3staticpadding = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_Padding") : "";
			_fadelayer3staticprefix = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_Prefix") : "";
			// The width and height keys are read from the file like any other key. They are
			// grouped under "Fade Hardcoded" only in the notifications below.
			_fadelayer2W = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_W") : "";
			_fadelayer2H = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_2_H") : "";
			_fadelayer3staticW = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_W") : "";
			_fadelayer3staticH = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Static_H") : "";
			_fadelayer4W = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_W") : "";
			_fadelayer4H = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_4_H") : "";
			_fadeclickthrough = fileexists ? inif.IniReadValue("Fade", "Fade_Click_Through") : "false";
			// Fade sounds is the one switch here that defaults to "true", so sounds stay on when
			// no file exists.
			_fadesounds = fileexists ? inif.IniReadValue("Fade", "Fade_Sounds") : "true";

			// Fade Layer 1
			NotifyPropertyChanged("fadein");
			// All fields are already assigned before the first notification, so a listener
			// reacting to any single name sees the complete new set. The notification order need
			// not follow the read order.
			NotifyPropertyChanged("fadeout");
			NotifyPropertyChanged("fadeoutextrascreen");
			NotifyPropertyChanged("fadeinduration");
			NotifyPropertyChanged("fadeoutduration");
			NotifyPropertyChanged("fadeindelay");
			NotifyPropertyChanged("fadeoutdelay");
			NotifyPropertyChanged("fadeinexitdelay");
			NotifyPropertyChanged("fadeoutexitdelay");
			NotifyPropertyChanged("fadeintransanimation");
			NotifyPropertyChanged("fadeouttransanimation");
			NotifyPropertyChanged("fadelayer1color");
			NotifyPropertyChanged("fadelayer1stretch");

			// Fade Layer 2
			NotifyPropertyChanged("fadelayer2aligment");
			// Layer 2 notifications cover position, adjust, padding and prefix; the layer 2 width
			// and height are announced later in the hardcoded group.
			NotifyPropertyChanged("fadelayer2x");
			NotifyPropertyChanged("fadelayer2y");
			NotifyPropertyChanged("fadelayer2adjust");
			NotifyPropertyChanged("fadelayer2padding");
			NotifyPropertyChanged("fadelayer2prefix");

			// Fade Layer 4
			NotifyPropertyChanged("fadelayer4adjust");
			// The layer 4 group also announces the animated GIF transparent colour, which is read
			// together with the layer 4 keys.
			NotifyPropertyChanged("fadelayer4X");
			NotifyPropertyChanged("fadelayer4Y");
			NotifyPropertyChanged("fadelayer4pos");
			NotifyPropertyChanged("fadelayer4fps");
			NotifyPropertyChanged("fadelayer4padding");
			NotifyPropertyChanged("fadeanimatedgiftranspcolor");

			// These general switches and base resolution values are announced outside any layer
			// group, but they were loaded in the same pass.
			NotifyPropertyChanged("fadesysromlayersonly");
			NotifyPropertyChanged("fadelayerinterpolation");
			NotifyPropertyChanged("fadebaseresolutionwidth");
			NotifyPropertyChanged("fadebaseresolutionheight");
			NotifyPropertyChanged("fademuteemulator");
			NotifyPropertyChanged("fadeusebackgrounds");

			// Fade Layer 3
			NotifyPropertyChanged("fadelayer3staticalignment");
			// The static layer 3 names belong to this method. The animated layer 3 fields are
			// loaded and announced by loadFadeBarOptions.
			NotifyPropertyChanged("fadelayer3staticx");
			NotifyPropertyChanged("fadelayer3staticy");
			NotifyPropertyChanged("fadelayer3staticadjust");
			NotifyPropertyChanged("fadelayer3staticpadding");
			NotifyPropertyChanged("fadelayer3staticprefix");
			
			// Fade Hardcoded
			NotifyPropertyChanged("fadelayer2W");
			// Width and height for layers 2, 3 static and 4, plus click through and sounds, are
			// announced last. They still come from the file when it exists.
			NotifyPropertyChanged("fadelayer2H");
			NotifyPropertyChanged("fadelayer3staticW");
			NotifyPropertyChanged("fadelayer3staticH");
			NotifyPropertyChanged("fadelayer4W");
			NotifyPropertyChanged("fadelayer4H");
			NotifyPropertyChanged("fadeclickthrough");
			NotifyPropertyChanged("fadesounds");
		}

		/// <summary>
		/// Loads animated layer 3, progress bar, bar window, free text lines, extraction-time text
		/// and progress-mode settings of the fade screen. Unlike loadFadeOptions, every field here
		/// defaults to an empty string when fileexists is false; none defaults to "false" or
		/// "true".
		/// </summary>
		private void loadFadeBarOptions(bool fileexists)
		{
			// Fade Extra Screen 3
			_fadelayer3aligment = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Alignment") : "";
			_fadelayer3x = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_X") : "";
			_fadelayer3y = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Y") : "";
			_fadelayer3adjust = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Adjust") : "";
			_fadelayer3animation = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Animation") : "";
			// The 7z animation and the image-follow-progress flag are separate keys.
			// _fadelayer3show7zprog comes from Fade_Layer_3_Image_Follow_7z_Progress.
			_fadelayer37zanimation = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_7z_Animation") : "";
			_fadelayer3show7zprog = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Image_Follow_7z_Progress") : "";
			_fadelayer3repeat = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Repeat") : "";
			_fadelayer3speed = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Speed") : "";
			// _fadelayer37ztype is read from the plain Fade_Layer_3_Type key, which has no 7z in
			// its name.
			_fadelayer37ztype = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Type") : "";
			_fadelayer3padding = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Padding") : "";

			_fadebar = fileexists ? inif.IniReadValue("Fade", "Fade_Bar") : "";

			// The bar window keys describe the window around the bar, kept apart from the bar's
			// own size and colour keys read further down.
			_fadebarwindow = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window") : "";
			_fadebarwindowwidth = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_Width") : "";
			_fadebarwindowheight = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_Height") : "";
			_fadebarwindowradius = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_Radius") : "";
			_fadebarwindowmargin = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_Margin") : "";			
			_fadebarwindowhatchstyle = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_Hatch_Style") : "";
			_fadebarwindowX = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_X") : "";
			_fadebarwindowY = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Window_Y") : "";

			// Bar back, colour, radius and hatch style are all stored as raw strings; no colour or
			// number parsing happens at load time.
			_fadebarback = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Back") : "";
			_fadebarbackcolor = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Back_Color") : "";
			_fadebarheight = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Height") : "";
			_fadebarradius = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Radius") : "";
			_fadebarcolor = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Color") : "";
			_fadebarhatchstyle = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Hatch_Style") : "";
			_fadebarpercentagetext = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Percentage_Text") : "";
			_fadebarinfotext = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Info_Text") : "";
			// The bar offsets are separate from the bar window X and Y above, and both pairs are
			// loaded independently.
			_fadebarXoffset = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_X_Offset") : "";
			_fadebarYoffset = fileexists ? inif.IniReadValue("Fade", "Fade_Bar_Y_Offset") : "";

			// Fade Extra Screen Texts
			_fadetxt1x = fileexists ? inif.IniReadValue("Fade", "Fade_Text_1_X") : "";
			// Text 1 and text 2 each have position, options and content keys. Text 3 and text 4
			// below only have their content read.
			_fadetxt1y = fileexists ? inif.IniReadValue("Fade", "Fade_Text_1_Y") : "";
			_fadetxt1options = fileexists ? inif.IniReadValue("Fade", "Fade_Text_1_Options") : "";
			_fadetxt1 = fileexists ? inif.IniReadValue("Fade", "Fade_Text_1") : "";
			_fadetxt2x = fileexists ? inif.IniReadValue("Fade", "Fade_Text_2_X") : "";
			_fadetxt2y = fileexists ? inif.IniReadValue("Fade", "Fade_Text_2_Y") : "";			
			_fadetxt2options = fileexists ? inif.IniReadValue("Fade", "Fade_Text_2_Options") : "";
			_fadetxt2 = fileexists ? inif.IniReadValue("Fade", "Fade_Text_2") : "";
			_fadetext3 = fileexists ? inif.IniReadValue("Fade", "Fade_Text_3") : "";
			_fadetext4 = fileexists ? inif.IniReadValue("Fade", "Fade_Text_4") : "";

			// The extraction-time display has its own position and options keys next to its main
			// value.
			_fadeextractiontime = fileexists ? inif.IniReadValue("Fade", "Fade_Extraction_Time") : "";
			_fadeextractiontimetextX = fileexists ? inif.IniReadValue("Fade", "Fade_Extraction_Time_Text_X") : "";
			_fadeextractiontimetextY = fileexists ? inif.IniReadValue("Fade", "Fade_Extraction_Time_Text_Y") : "";
			_fadeextractiontimetextoptions = fileexists ? inif.IniReadValue("Fade", "Fade_Extraction_Time_Text_Options") : "";

			// Fade Extra Screen (Fade, 7zExtraction)
			_fadeprogressduration = fileexists ? inif.IniReadValue("Fade", "Fade_Progress_Duration") : "";
			// Progress duration and 7z progress mode apply to the fade and extraction progress
			// display and default to empty strings like everything else in this method.
			_fade7zprogressmode = fileexists ? inif.IniReadValue("Fade", "Fade_7z_Progress_Mode") : "";

			// Fade Layer 3
			_fadelayer3shadowimgtransparency = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_Shadow_Image_Transparency") : "";
			
			// Fade Hardcoded
			_fadelayer3W = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_W") : "";
			// Layer 3 width and height are read here rather than in loadFadeOptions, which handles
			// the other layer width and height keys.
			_fadelayer3H = fileexists ? inif.IniReadValue("Fade", "Fade_Layer_3_H") : "";

			// Fade Extra Screen 3
			NotifyPropertyChanged("fadelayer3aligment");
			// As in the other loaders, notifications start only after every field has been set, so
			// listeners never see a half-loaded mix of old and new values.
			NotifyPropertyChanged("fadelayer3x");
			NotifyPropertyChanged("fadelayer3y");
			NotifyPropertyChanged("fadelayer3adjust");
			NotifyPropertyChanged("fadelayer3animation");
			NotifyPropertyChanged("fadelayer37zanimation");
			NotifyPropertyChanged("fadelayer3show7zprog");
			NotifyPropertyChanged("fadelayer3repeat");
			NotifyPropertyChanged("fadelayer3speed");
			NotifyPropertyChanged("fadelayer37ztype");
			NotifyPropertyChanged("fadelayer3padding");

			NotifyPropertyChanged("fadebar");

			NotifyPropertyChanged("fadebarwindow");
			NotifyPropertyChanged("fadebarwindowwidth");
			NotifyPropertyChanged("fadebarwindowheight");
			NotifyPropertyChanged("fadebarwindowradius");
			NotifyPropertyChanged("fadebarwindowmargin");
			NotifyPropertyChanged("fadebarwindowhatchstyle");
			NotifyPropertyChanged("fadebarwindowX");
			NotifyPropertyChanged("fadebarwindowY");

			// Bar notifications cover every bar field read above, in the same order.
			NotifyPropertyChanged("fadebarback");
			NotifyPropertyChanged("fadebarbackcolor");
			NotifyPropertyChanged("fadebarheight");
			NotifyPropertyChanged("fadebarradius");
			NotifyPropertyChanged("fadebarcolor");
			NotifyPropertyChanged("fadebarhatchstyle");
			NotifyPropertyChanged("fadebarpercentagetext");
			NotifyPropertyChanged("fadebarinfotext");
			NotifyPropertyChanged("fadebarXoffset");
			NotifyPropertyChanged("fadebarYoffset");

			// Fade Extra Screen Texts
			NotifyPropertyChanged("fadetxt1x");
			NotifyPropertyChanged("fadetxt1y");
			NotifyPropertyChanged("fadetxt1width");
			NotifyPropertyChanged("fadetxt1height");
			NotifyPropertyChanged("fadetxt1options");
			NotifyPropertyChanged("fadetxt1");			
			NotifyPropertyChanged("fadetxt2x");
			NotifyPropertyChanged("fadetxt2y");
			NotifyPropertyChanged("fadetxt2width");
			NotifyPropertyChanged("fadetxt2height");			
			NotifyPropertyChanged("fadetxt2options");
			NotifyPropertyChanged("fadetxt2");			
			NotifyPropertyChanged("fadetext3");
			NotifyPropertyChanged("fadetext4");

			// Extraction-time notifications pair one for one with the four extraction-time reads.
			NotifyPropertyChanged("fadeextractiontime");
			NotifyPropertyChanged("fadeextractiontimetextX");
			NotifyPropertyChanged("fadeextractiontimetextY");
			NotifyPropertyChanged("fadeextractiontimetextoptions");

			// Fade Extra Screen (Fade, 7zExtraction)
			NotifyPropertyChanged("fadeprogressduration");
			NotifyPropertyChanged("fade7zprogressmode");

			// Fade layer 3
			NotifyPropertyChanged("fadelayer3shadowimgtransparency");		

			// Fade Hardcoded
			NotifyPropertyChanged("fadelayer3W");
			// This is the final notification of the bar loader; the layer 3 width and height are
			// announced last, matching the order in which they were read.
			NotifyPropertyChanged("fadelayer3H");
		}

        #endregion
        #region Public Methods

        /// <summary>
        /// Resets the RocketLauncher settings of the current ini to what the global level supplies.
        /// For the global system, each setting takes its value from the embedded
        /// Global_RocketLauncher resource. For any other ini, each becomes USE_GLOBAL. Platform and
        /// emulator settings are not touched.
        /// </summary>
        public void resetRLBaseToGlobal()
        {
            // RocketLauncher
            bool issys = isGlobalSystem();
            // The resource is parsed only for the global system; otherwise the parser stays null.
            // Every later read of it sits behind the same issys test, so a setting added below
            // must keep that guard or it will call GetSetting on a null reference.
            IniParser rlginiparser = issys ? new IniParser(FileUtils.ToStream(Properties.Resources.Global_RocketLauncher)) : null;
            #region Settings
            // Each setting follows three steps: keep the current property value, pick the
            // replacement, and assign only if the two differ. Example: a system ini whose
            // rommatchextension already equals USE_GLOBAL is left untouched, while one holding any
            // other value is set to USE_GLOBAL.
            string curval = rommatchextension;
            string newval = issys ? rlginiparser.GetSetting("Settings", "Rom_Match_Extension") : USE_GLOBAL;
            // CompareTo is called on the current value, so a null current value throws
            // NullReferenceException. A null new value compares as greater than zero and is
            // therefore assigned.
            if (curval.CompareTo(newval) != 0) rommatchextension = newval;
            curval = blockinput;
            newval = issys ? rlginiparser.GetSetting("Settings", "Block_Input") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) blockinput = newval;
            curval = errorlevelreporting;
            newval = issys ? rlginiparser.GetSetting("Settings", "Error_Level_Reporting") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) errorlevelreporting = newval;
            curval = launchlock;
            newval = issys ? rlginiparser.GetSetting("Settings", "Lock_Launch") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) launchlock = newval;
            curval = screenrotationangle;
            newval = issys ? rlginiparser.GetSetting("Settings", "Screen_Rotation_Angle") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) screenrotationangle = newval;
            curval = setresolution;
            newval = issys ? rlginiparser.GetSetting("Settings", "Set_Resolution") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) setresolution = newval;
            #endregion
            #region Exit Emulator
            curval = exitemulatorkey;
            newval = issys ? rlginiparser.GetSetting("Exit", "Exit_Emulator_Key") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) exitemulatorkey = newval;
            curval = moderotationangle;
            // Mode_Rotation_Angle is read from the Settings section of the defaults, even though
            // it is grouped with the Exit Emulator settings here.
            newval = issys ? rlginiparser.GetSetting("Settings", "Mode_Rotation_Angle") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) moderotationangle = newval;
            #endregion
            #region Desktop
            // The Desktop settings use the same compare-then-assign pattern, one property per key
            // in the Desktop section.
            curval = hidecursor;
            newval = issys ? rlginiparser.GetSetting("Desktop", "Hide_Cursor") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) hidecursor = newval;
            curval = hidedesktop;
            newval = issys ? rlginiparser.GetSetting("Desktop", "Hide_Desktop") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) hidedesktop = newval;
            curval = hidetaskbar;
            newval = issys ? rlginiparser.GetSetting("Desktop", "Hide_Taskbar") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) hidetaskbar = newval;
            curval = hideemu;
            newval = issys ? rlginiparser.GetSetting("Desktop", "Hide_Emu") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) hideemu = newval;
            curval = hidefrontend;
            newval = issys ? rlginiparser.GetSetting("Desktop", "Hide_Front_End") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) hidefrontend = newval;
            curval = suspendfrontend;
            newval = issys ? rlginiparser.GetSetting("Desktop", "Suspend_Front_End") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) suspendfrontend = newval;
            #endregion
            #region Exit
            // The Exit section supplies both restore settings for the global system; other inis
            // get USE_GLOBAL for both.
            curval = restorefeonexit;
            newval = issys ? rlginiparser.GetSetting("Exit", "Restore_Front_End_On_Exit") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) restorefeonexit = newval;
            curval = restoreresolutiononexit;
            newval = issys ? rlginiparser.GetSetting("Exit", "Restore_Resolution_On_Exit") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) restoreresolutiononexit = newval;
            #endregion
            #region Virtual Drive
            curval = vdenabled;
            // Section and key names are passed as literal strings, so the section name "Virtual
            // Drive" includes its space.
            newval = issys ? rlginiparser.GetSetting("Virtual Drive", "Virtual_Drive_Enabled") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) vdenabled = newval;
            curval = vdusescsi;
            newval = issys ? rlginiparser.GetSetting("Virtual Drive", "Virtual_Drive_Use_SCSI") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) vdusescsi = newval;
            #endregion
            #region LEDBlinky
            curval = ledblinkyenabled;
            newval = issys ? rlginiparser.GetSetting("LEDBlinky", "LEDBlinky_Enabled") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) ledblinkyenabled = newval;
            curval = ledblinkysystemname;
            newval = issys ? rlginiparser.GetSetting("LEDBlinky", "LEDBlinky_System_Name") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) ledblinkysystemname = newval;
            #endregion
            #region 7z
            curval = sevenzdeletetemp;
            newval = issys ? rlginiparser.GetSetting("7z", "7z_Delete_Temp") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) sevenzdeletetemp = newval;
            curval = sevenzenabled;
            newval = issys ? rlginiparser.GetSetting("7z", "7z_Enabled") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) sevenzenabled = newval;
            curval = sevenzpath;
            // The 7z path is not taken from the resource. It is computed by
            // getDefault7zExtractPath, and only for the global system; other inis get USE_GLOBAL
            // like every other setting.
            newval = issys ? getDefault7zExtractPath() : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) sevenzpath = newval;
            curval = sevenzattachsystem;
            newval = issys ? rlginiparser.GetSetting("7z", "7z_Attach_System_Name") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) sevenzattachsystem = newval;
            #endregion
            #region CP Wizard
            // The CPWizard settings come from the CPWizard section of the defaults; all four use
            // the compare-then-assign step.
            curval = cpwizardcloseonexit;
            newval = issys ? rlginiparser.GetSetting("CPWizard", "CPWizard_Close_On_Exit") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) cpwizardcloseonexit = newval;
            curval = cpwizarddelay;
            newval = issys ? rlginiparser.GetSetting("CPWizard", "CPWizard_Delay") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) cpwizarddelay = newval;
            curval = cpwizardenabled;
            newval = issys ? rlginiparser.GetSetting("CPWizard", "CPWizard_Enabled") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) cpwizardenabled = newval;
            curval = cpwizardparams;
            newval = issys ? rlginiparser.GetSetting("CPWizard", "CPWizard_Params") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) cpwizardparams = newval;
            #endregion
            #region Statistics
            // Statistics is the last setting shared by both branches; only the non-global branch
            // continues after it.
            curval = statisticsenabled;
            newval = issys ? rlginiparser.GetSetting("Statistics", "Statistics_Enabled") : USE_GLOBAL;
            if (curval.CompareTo(newval) != 0) statisticsenabled = newval;
            #endregion

            // Don't bother with Platforms and Emulators for Default System

            if (!issys)
            {
                // RocketLauncher Hard Coded
                IniParser rlhciniparser = new IniParser(FileUtils.ToStream(Properties.Resources.RocketLauncher));
                #region Settings
                // Only non-global inis reach this line. skipchecks comes from the embedded
                // hard-coded RocketLauncher resource and is assigned without the differs check
                // used above, so its setter runs on every reset. For the global system, skipchecks
                // keeps whatever value it already had.
                skipchecks = rlhciniparser.GetSetting("Settings", "Skipchecks");
                #endregion
            }
        }
        #endregion
    }
}
