/*
 * Exposes pause-menu appearance settings as string properties that a data-bound UI can read and
 * edit, each backed by a private field and tied to one key in one named INI section. Every setter
 * follows the same path: it drops null and unchanged values, stores the new string in its field,
 * hands section, key and value to inif.IniWriteValue, and then raises PropertyChanged with the
 * property's own name. The backing fields, the inif writer and NotifyPropertyChanged are shared
 * with the rest of the partial class, so a getter returns only what was last stored in its field.
 * No value is parsed or range-checked here; sizes, margins, colors, brushes and flags all travel
 * as raw text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Dynamic;
using System.ComponentModel;

namespace RocketLauncher.UI.Ini
{
    public partial class PauseIni : INotifyPropertyChanged
    {
		#region Sub Menu High Score Appearance Options
		
		/// <summary>
		/// The getter returns the backing field and never reads the INI, so it shows whatever was
		/// last stored in _highlightedplayername, whether by this setter or by other code of the
		/// class.
		/// </summary>
		public string highlightedplayername
		{
			get => _highlightedplayername;
            // The guard compares with string !=, which is ordinal and case-sensitive, so changing
            // "Player1" to "player1" counts as a change and is written, while assigning the same
            // text again does nothing: no write and no event. Null is dropped silently and the old
            // value stays. An empty string is not null, so it passes the guard and is written as
            // an empty value. The field is assigned before the write because the call passes the
            // property getter, which must already return the new value.
            set { if (value != null && _highlightedplayername != value) { _highlightedplayername = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Highlighted_Player_Name", highlightedplayername); NotifyPropertyChanged("highlightedplayername"); } }
		}
		
		/// <summary>
		/// Writes the key Highlighted_Player_Font_Color; the property name does not contain that
		/// key text, so the pairing can only be found by reading the setter.
		/// </summary>
		public string highscorehlplayerfontcolor
		{
			get => _highscorehlplayerfontcolor;
            set { if (value != null && _highscorehlplayerfontcolor != value) { _highscorehlplayerfontcolor = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Highlighted_Player_Font_Color", highscorehlplayerfontcolor); NotifyPropertyChanged("highscorehlplayerfontcolor"); } }
		}	
		
		/// <summary>
		/// Shares the key name Font_Size with startexitfontsize; only the section string keeps the
		/// two apart, so section and key must both be changed together when one of these setters is
		/// copied.
		/// </summary>
		public string highscorefontsize
		{
			get => _highscorefontsize;
            // Example: with the field at "18", assigning "20" stores "20", hands section SubMenu
            // HighScore Appearance Options, key Font_Size and "20" to IniWriteValue, then raises
            // PropertyChanged for "highscorefontsize"; assigning "20" a second time stops at the
            // guard.
            set { if (value != null && _highscorefontsize != value) { _highscorefontsize = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Font_Size", highscorefontsize); NotifyPropertyChanged("highscorefontsize"); } }
		}
		
		public string highscorefontcolor
		{
			get => _highscorefontcolor;
            set { if (value != null && _highscorefontcolor != value) { _highscorefontcolor = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Font_Color", highscorefontcolor); NotifyPropertyChanged("highscorefontcolor"); } }
		}

		/// <summary>
		/// Title_Font_Color and Title_Font_Size also exist with the same key text in the Statistics
		/// section; these two properties write only to the high-score section and never affect the
		/// Statistics ones.
		/// </summary>
		public string highscoretitlefontcolor
		{
			get => _highscoretitlefontcolor;
            set { if (value != null && _highscoretitlefontcolor != value) { _highscoretitlefontcolor = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Title_Font_Color", highscoretitlefontcolor); NotifyPropertyChanged("highscoretitlefontcolor"); } }
		}	
				
		public string highscoretitlefontsize
		{
			get => _highscoretitlefontsize;
            set { if (value != null && _highscoretitlefontsize != value) { _highscoretitlefontsize = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Title_Font_Size", highscoretitlefontsize); NotifyPropertyChanged("highscoretitlefontsize"); } }
		}
		
		public string highscoreselectedfontcolor
		{
			get => _highscoreselectedfontcolor;
            set { if (value != null && _highscoreselectedfontcolor != value) { _highscoreselectedfontcolor = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Selected_Font_Color", highscoreselectedfontcolor); NotifyPropertyChanged("highscoreselectedfontcolor"); } }
		}
		
		/// <summary>
		/// Superior_Margin is taken as plain text: nothing checks that it is numeric, so "abc"
		/// would be stored, written and announced exactly like "12".
		/// </summary>
		public string highscoresuperiormargin
		{
			get => _highscoresuperiormargin;
            set { if (value != null && _highscoresuperiormargin != value) { _highscoresuperiormargin = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Superior_Margin", highscoresuperiormargin); NotifyPropertyChanged("highscoresuperiormargin"); } }
		}

		/// <summary>
		/// Full_Screen_Width appears with the same key in the high-score, Statistics and Moves List
		/// sections, as three separate properties with separate fields; setting one leaves the
		/// other two untouched.
		/// </summary>
		public string highscorefullscreenwidth
		{
			get => _highscorefullscreenwidth;
            set { if (value != null && _highscorefullscreenwidth != value) { _highscorefullscreenwidth = value; inif.IniWriteValue("SubMenu HighScore Appearance Options", "Full_Screen_Width", highscorefullscreenwidth); NotifyPropertyChanged("highscorefullscreenwidth"); } }
		}
		#endregion
		
		#region Start and Exit Screen
		
		/// <summary>
		/// The six properties in this region write to the Start and Exit Screen section, the only
		/// section in this file whose name has no SubMenu prefix.
		/// </summary>
		public string loadingtext
		{
			get => _loadingtext;
            // Loading text may contain spaces or be empty; only null is rejected, so clearing it
            // to "" is written through and raises the event, while a null from a binding leaves
            // the previous text in place.
            set { if (value != null && _loadingtext != value) { _loadingtext = value; inif.IniWriteValue("Start and Exit Screen", "Loading_Text", loadingtext); NotifyPropertyChanged("loadingtext"); } }
		}		
				
		public string exitingtext
		{
			get => _exitingtext;
            set { if (value != null && _exitingtext != value) { _exitingtext = value; inif.IniWriteValue("Start and Exit Screen", "Exiting_Text", exitingtext); NotifyPropertyChanged("exitingtext"); } }
		}
		
		public string textmargin
		{
			get => _textmargin;
            set { if (value != null && _textmargin != value) { _textmargin = value; inif.IniWriteValue("Start and Exit Screen", "Text_Margin", textmargin); NotifyPropertyChanged("textmargin"); } }
		}
		
		/// <summary>
		/// Maps to the bare key Font, which stays distinct from the other font keys only because of
		/// its section name.
		/// </summary>
		public string startexitfont
		{
			get => _startexitfont;
            set { if (value != null && _startexitfont != value) { _startexitfont = value; inif.IniWriteValue("Start and Exit Screen", "Font", startexitfont); NotifyPropertyChanged("startexitfont"); } }
		}
		
		/// <summary>
		/// Font_Size here and Font_Size in the high-score section are separate entries; this setter
		/// notifies "startexitfontsize" only.
		/// </summary>
		public string startexitfontsize
		{
			get => _startexitfontsize;
            set { if (value != null && _startexitfontsize != value) { _startexitfontsize = value; inif.IniWriteValue("Start and Exit Screen", "Font_Size", startexitfontsize); NotifyPropertyChanged("startexitfontsize"); } }
		}
		
		public string startexitfontcolor
		{
			get => _startexitfontcolor;
            set { if (value != null && _startexitfontcolor != value) { _startexitfontcolor = value; inif.IniWriteValue("Start and Exit Screen", "Font_Color", startexitfontcolor); NotifyPropertyChanged("startexitfontcolor"); } }
		}
		#endregion
					
		#region SubMenu Appearance Options
		
		/// <summary>
		/// In this region width, height and brush strings are stored untouched; no conversion to a
		/// number or to a WPF brush happens in this file, so an invalid text is accepted, written
		/// and announced.
		/// </summary>
		public string appearancewidth
		{
			get => _appearancewidth;
            set { if (value != null && _appearancewidth != value) { _appearancewidth = value; inif.IniWriteValue("SubMenu Appearance Options", "Width", appearancewidth); NotifyPropertyChanged("appearancewidth"); } }
		}
		
		public string appearanceheight
		{
			get => _appearanceheight;
            set { if (value != null && _appearanceheight != value) { _appearanceheight = value; inif.IniWriteValue("SubMenu Appearance Options", "Height", appearanceheight); NotifyPropertyChanged("appearanceheight"); } }
		}
		
		/// <summary>
		/// Background_Brush, Selected_Brush and Disabled_Brush are three independent keys in this
		/// section; changing one never writes or notifies the others.
		/// </summary>
		public string appearancebgbrush
		{
			get => _appearancebgbrush;
            set { if (value != null && _appearancebgbrush != value) { _appearancebgbrush = value; inif.IniWriteValue("SubMenu Appearance Options", "Background_Brush", appearancebgbrush); NotifyPropertyChanged("appearancebgbrush"); } }
		}
		
		/// <summary>
		/// The key name states milliseconds, but the setter stores the text unchanged: "250" is
		/// handed over as "250", with no unit added and no check that it parses.
		/// </summary>
		public string appearancedelay
		{
			get => _appearancedelay;
            set { if (value != null && _appearancedelay != value) { _appearancedelay = value; inif.IniWriteValue("SubMenu Appearance Options", "Appearance_Delay_in_Milliseconds", appearancedelay); NotifyPropertyChanged("appearancedelay"); } }
		}
		
		/// <summary>
		/// Top_Right_Chamfer_Size and Radius_of_Rounded_Corners are independent keys; setting one
		/// never changes or notifies the other.
		/// </summary>
		public string appearancetoprightchamfersize
		{
			get => _appearancetoprightchamfersize;
            set { if (value != null && _appearancetoprightchamfersize != value) { _appearancetoprightchamfersize = value; inif.IniWriteValue("SubMenu Appearance Options", "Top_Right_Chamfer_Size", appearancetoprightchamfersize); NotifyPropertyChanged("appearancetoprightchamfersize"); } }
		}
		
		public string appearanceselectedbrush
		{
			get => _appearanceselectedbrush;
            set { if (value != null && _appearanceselectedbrush != value) { _appearanceselectedbrush = value; inif.IniWriteValue("SubMenu Appearance Options", "Selected_Brush", appearanceselectedbrush); NotifyPropertyChanged("appearanceselectedbrush"); } }
		}
		
		public string appearancedisabledbrush
		{
			get => _appearancedisabledbrush;
            set { if (value != null && _appearancedisabledbrush != value) { _appearancedisabledbrush = value; inif.IniWriteValue("SubMenu Appearance Options", "Disabled_Brush", appearancedisabledbrush); NotifyPropertyChanged("appearancedisabledbrush"); } }
		}
		
		/// <summary>
		/// Content_Font, Label_Font and Help_Font each hold their own font text with a matching
		/// size key, and each pair is set and written separately.
		/// </summary>
		public string appearancecontentfont
		{
			get => _appearancecontentfont;
            set { if (value != null && _appearancecontentfont != value) { _appearancecontentfont = value; inif.IniWriteValue("SubMenu Appearance Options", "Content_Font", appearancecontentfont); NotifyPropertyChanged("appearancecontentfont"); } }
		}
		
		public string appearancecontentfontsize
		{
			get => _appearancecontentfontsize;
            set { if (value != null && _appearancecontentfontsize != value) { _appearancecontentfontsize = value; inif.IniWriteValue("SubMenu Appearance Options", "Content_Font_Size", appearancecontentfontsize); NotifyPropertyChanged("appearancecontentfontsize"); } }
		}
		
		/// <summary>
		/// Content_Font_Size and Content_Small_Font_Size are separate keys with no check that the
		/// small size is below the regular one, so "40" for the small size and "30" for the regular
		/// size are both accepted.
		/// </summary>
		public string appearancecontentsmallfontsize
		{
			get => _appearancecontentsmallfontsize;
            set { if (value != null && _appearancecontentsmallfontsize != value) { _appearancecontentsmallfontsize = value; inif.IniWriteValue("SubMenu Appearance Options", "Content_Small_Font_Size", appearancecontentsmallfontsize); NotifyPropertyChanged("appearancecontentsmallfontsize"); } }
		}
		
		public string appearancemintextboxwidth
		{
			get => _appearancemintextboxwidth;
            set { if (value != null && _appearancemintextboxwidth != value) { _appearancemintextboxwidth = value; inif.IniWriteValue("SubMenu Appearance Options", "Minimum_Text_Box_Width", appearancemintextboxwidth); NotifyPropertyChanged("appearancemintextboxwidth"); } }
		}		

		/// <summary>
		/// Key Radius_of_Rounded_Corners; a value of "0" is not null and differs from any other
		/// text, so it is written like any other size.
		/// </summary>
		public string appearanceradiusroundedcorners
		{
			get => _appearanceradiusroundedcorners;
            set { if (value != null && _appearanceradiusroundedcorners != value) { _appearanceradiusroundedcorners = value; inif.IniWriteValue("SubMenu Appearance Options", "Radius_of_Rounded_Corners", appearanceradiusroundedcorners); NotifyPropertyChanged("appearanceradiusroundedcorners"); } }
		}
		
		public string appearancelabelfont
		{
			get => _appearancelabelfont;
            set { if (value != null && _appearancelabelfont != value) { _appearancelabelfont = value; inif.IniWriteValue("SubMenu Appearance Options", "Label_Font", appearancelabelfont); NotifyPropertyChanged("appearancelabelfont"); } }
		}
		
		public string appearancelabelfontsize
		{
			get => _appearancelabelfontsize;
            set { if (value != null && _appearancelabelfontsize != value) { _appearancelabelfontsize = value; inif.IniWriteValue("SubMenu Appearance Options", "Label_Font_Size", appearancelabelfontsize); NotifyPropertyChanged("appearancelabelfontsize"); } }
		}

		public string appearanceadditionaltextmargincontour
		{
			get => _appearanceadditionaltextmargincontour;
            set { if (value != null && _appearanceadditionaltextmargincontour != value) { _appearanceadditionaltextmargincontour = value; inif.IniWriteValue("SubMenu Appearance Options", "Additional_Text_Margin_Contour", appearanceadditionaltextmargincontour); NotifyPropertyChanged("appearanceadditionaltextmargincontour"); } }
		}
		
		public string appearancehelpfont
		{
			get => _appearancehelpfont;
            set { if (value != null && _appearancehelpfont != value) { _appearancehelpfont = value; inif.IniWriteValue("SubMenu Appearance Options", "Help_Font", appearancehelpfont); NotifyPropertyChanged("appearancehelpfont"); } }
		}
		
		public string appearancehelpfontsize
		{
			get => _appearancehelpfontsize;
            set { if (value != null && _appearancehelpfontsize != value) { _appearancehelpfontsize = value; inif.IniWriteValue("SubMenu Appearance Options", "Help_Font_Size", appearancehelpfontsize); NotifyPropertyChanged("appearancehelpfontsize"); } }
		}

		/// <summary>
		/// Appearance_Duration sits in the same section as Appearance_Delay_in_Milliseconds, but
		/// its key names no unit; the value is passed through as text like the others.
		/// </summary>
		public string appearanceduration
		{
			get => _appearanceduration;
            set { if (value != null && _appearanceduration != value) { _appearanceduration = value; inif.IniWriteValue("SubMenu Appearance Options", "Appearance_Duration", appearanceduration); NotifyPropertyChanged("appearanceduration"); } }
		}
		#endregion	

		#region Sub Menu Artwork Appearance Options		
		
		/// <summary>
		/// Key names in this region such as Vertical_Margin, Horizontal_Margin and Selected_Brush
		/// repeat in several other SubMenu sections, so each property differs from its twins only
		/// by its section string, field and notified name.
		/// </summary>
		public string artworkverticalmargin
		{
			get => _artworkverticalmargin;
            set { if (value != null && _artworkverticalmargin != value) { _artworkverticalmargin = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Vertical_Margin", artworkverticalmargin); NotifyPropertyChanged("artworkverticalmargin"); } }
		}
		
		public string artworkhorizontalmargin
		{
			get => _artworkhorizontalmargin;
            set { if (value != null && _artworkhorizontalmargin != value) { _artworkhorizontalmargin = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Horizontal_Margin", artworkhorizontalmargin); NotifyPropertyChanged("artworkhorizontalmargin"); } }
		}
		
		/// <summary>
		/// Selected_Brush is also used in the SubMenu Appearance, Controller and Manuals sections;
		/// this setter writes only to SubMenu Artwork Appearance Options.
		/// </summary>
		public string artworkselectedbrush
		{
			get => _artworkselectedbrush;
            set { if (value != null && _artworkselectedbrush != value) { _artworkselectedbrush = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Selected_Brush", artworkselectedbrush); NotifyPropertyChanged("artworkselectedbrush"); } }
		}
		
		public string artworkvertdistancebetweenlabels
		{
			get => _artworkvertdistancebetweenlabels;
            set { if (value != null && _artworkvertdistancebetweenlabels != value) { _artworkvertdistancebetweenlabels = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Vertical_Distance_Between_Labels", artworkvertdistancebetweenlabels); NotifyPropertyChanged("artworkvertdistancebetweenlabels"); } }
		}
		
		/// <summary>
		/// Key Horizontal_Distance_Between_Labels_and_Pages; the Controller section has the same
		/// key under controllerhorizontaldistbetweenlabelspages, whose property name spells the
		/// word out in full.
		/// </summary>
		public string artworkhorizdistbetweenlabelspages
		{
			get => _artworkhorizdistbetweenlabelspages;
            set { if (value != null && _artworkhorizdistbetweenlabelspages != value) { _artworkhorizdistbetweenlabelspages = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages", artworkhorizdistbetweenlabelspages); NotifyPropertyChanged("artworkhorizdistbetweenlabelspages"); } }
		}
		
		public string artworkhorizdistbetweenpages
		{
			get => _artworkhorizdistbetweenpages;
            set { if (value != null && _artworkhorizdistbetweenpages != value) { _artworkhorizdistbetweenpages = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Horizontal_Distance_Between_Pages", artworkhorizdistbetweenpages); NotifyPropertyChanged("artworkhorizdistbetweenpages"); } }
		}
		
		public string artworkpagenumberfontcolor
		{
			get => _artworkpagenumberfontcolor;
            set { if (value != null && _artworkpagenumberfontcolor != value) { _artworkpagenumberfontcolor = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Page_Number_Font_Color", artworkpagenumberfontcolor); NotifyPropertyChanged("artworkpagenumberfontcolor"); } }
		}

		/// <summary>
		/// The property name says items labels while the key is Show_Item_Labels; the value is a
		/// string, so whatever text the UI passes is written, with no conversion to a bool.
		/// </summary>
		public string artworkshowitemslabels
		{
			get => _artworkshowitemslabels;
            set { if (value != null && _artworkshowitemslabels != value) { _artworkshowitemslabels = value; inif.IniWriteValue("SubMenu Artwork Appearance Options", "Show_Item_Labels", artworkshowitemslabels); NotifyPropertyChanged("artworkshowitemslabels"); } }
		}
		#endregion

		#region Sub Menu Statistics Appearance Options
		
		/// <summary>
		/// The nine properties in this region all write to SubMenu Statistics Appearance Options;
		/// unlike the Artwork and Controller regions it has no Selected_Brush or page keys, and
		/// instead carries title, table and line-spacing keys.
		/// </summary>
		public string statsverticalmargin
		{
			get => _statsverticalmargin;
            set { if (value != null && _statsverticalmargin != value) { _statsverticalmargin = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Vertical_Margin", statsverticalmargin); NotifyPropertyChanged("statsverticalmargin"); } }
		}
		
		public string statshorizontalmargin
		{
			get => _statshorizontalmargin;
            set { if (value != null && _statshorizontalmargin != value) { _statshorizontalmargin = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Horizontal_Margin", statshorizontalmargin); NotifyPropertyChanged("statshorizontalmargin"); } }
		}		

		public string statstitlefontsize
		{
			get => _statstitlefontsize;
            set { if (value != null && _statstitlefontsize != value) { _statstitlefontsize = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Title_Font_Size", statstitlefontsize); NotifyPropertyChanged("statstitlefontsize"); } }
		}
		
		public string statstitlefontcolor
		{
			get => _statstitlefontcolor;
            set { if (value != null && _statstitlefontcolor != value) { _statstitlefontcolor = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Title_Font_Color", statstitlefontcolor); NotifyPropertyChanged("statstitlefontcolor"); } }
		}

		/// <summary>
		/// Table_Font_Size is separate from Title_Font_Size in the same section; the two sizes are
		/// never compared.
		/// </summary>
		public string statstablefontsize
		{
			get => _statstablefontsize;
            set { if (value != null && _statstablefontsize != value) { _statstablefontsize = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Table_Font_Size", statstablefontsize); NotifyPropertyChanged("statstablefontsize"); } }
		}
		
		public string statsverticaldistbetweenlabels
		{
			get => _statsverticaldistbetweenlabels;
            set { if (value != null && _statsverticaldistbetweenlabels != value) { _statsverticaldistbetweenlabels = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Vertical_Distance_Between_Labels", statsverticaldistbetweenlabels); NotifyPropertyChanged("statsverticaldistbetweenlabels"); } }
		}
		
		/// <summary>
		/// Vertical_Distance_Between_Table_Lines and Vertical_Distance_Between_Labels are different
		/// keys in this section even though their property names differ only in the ending.
		/// </summary>
		public string statsverticaldistbetweentablelines
		{
			get => _statsverticaldistbetweentablelines;
            set { if (value != null && _statsverticaldistbetweentablelines != value) { _statsverticaldistbetweentablelines = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Vertical_Distance_Between_Table_Lines", statsverticaldistbetweentablelines); NotifyPropertyChanged("statsverticaldistbetweentablelines"); } }
		}

		public string statsdistbetweenlabelsandtable
		{
			get => _statsdistbetweenlabelsandtable;
            set { if (value != null && _statsdistbetweenlabelsandtable != value) { _statsdistbetweenlabelsandtable = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Distance_Between_Labels_and_Table", statsdistbetweenlabelsandtable); NotifyPropertyChanged("statsdistbetweenlabelsandtable"); } }
		}			
				
		/// <summary>
		/// Same key text as highscorefullscreenwidth and movesfullscreenwidth, but stored in its
		/// own field and announced as "statsfullscreenwidth" only.
		/// </summary>
		public string statsfullscreenwidth
		{
			get => _statsfullscreenwidth;
            set { if (value != null && _statsfullscreenwidth != value) { _statsfullscreenwidth = value; inif.IniWriteValue("SubMenu Statistics Appearance Options", "Full_Screen_Width", statsfullscreenwidth); NotifyPropertyChanged("statsfullscreenwidth"); } }
		}		
		#endregion				
		
		#region Sub Menu Controller Appearance Options
		
		/// <summary>
		/// The first seven keys of this region and Show_Item_Labels mirror the Artwork section's
		/// keys one for one; the banner and button keys that follow exist only in the Controller
		/// section.
		/// </summary>
		public string controllerverticalmargin
		{
			get => _controllerverticalmargin;
            set { if (value != null && _controllerverticalmargin != value) { _controllerverticalmargin = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Vertical_Margin", controllerverticalmargin); NotifyPropertyChanged("controllerverticalmargin"); } }
		}

		public string controllerhorizontalmargin
		{
			get => _controllerhorizontalmargin;
            set { if (value != null && _controllerhorizontalmargin != value) { _controllerhorizontalmargin = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Horizontal_Margin", controllerhorizontalmargin); NotifyPropertyChanged("controllerhorizontalmargin"); } }
		}

		public string controllerselectedbrush
		{
			get => _controllerselectedbrush;
            set { if (value != null && _controllerselectedbrush != value) { _controllerselectedbrush = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Selected_Brush", controllerselectedbrush); NotifyPropertyChanged("controllerselectedbrush"); } }
		}

		public string controllerverticaldistbetweenlabels
		{
			get => _controllerverticaldistbetweenlabels;
            set { if (value != null && _controllerverticaldistbetweenlabels != value) { _controllerverticaldistbetweenlabels = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Labels", controllerverticaldistbetweenlabels); NotifyPropertyChanged("controllerverticaldistbetweenlabels"); } }
		}

		public string controllerhorizontaldistbetweenlabelspages
		{
			get => _controllerhorizontaldistbetweenlabelspages;
            set { if (value != null && _controllerhorizontaldistbetweenlabelspages != value) { _controllerhorizontaldistbetweenlabelspages = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages", controllerhorizontaldistbetweenlabelspages); NotifyPropertyChanged("controllerhorizontaldistbetweenlabelspages"); } }
		}

		public string controllerhorizontaldistbetweenpages
		{
			get => _controllerhorizontaldistbetweenpages;
            set { if (value != null && _controllerhorizontaldistbetweenpages != value) { _controllerhorizontaldistbetweenpages = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Pages", controllerhorizontaldistbetweenpages); NotifyPropertyChanged("controllerhorizontaldistbetweenpages"); } }
		}

		public string controllerpagenumberfontcolor
		{
			get => _controllerpagenumberfontcolor;
            set { if (value != null && _controllerpagenumberfontcolor != value) { _controllerpagenumberfontcolor = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Page_Number_Font_Color", controllerpagenumberfontcolor); NotifyPropertyChanged("controllerpagenumberfontcolor"); } }
		}

		/// <summary>
		/// From Controller_Banner_Height down to Selected_Controller_Banner_Displacement the keys
		/// have no counterpart in the Artwork section, so there is no twin property to keep in
		/// step.
		/// </summary>
		public string controllerbannerheight
		{
			get => _controllerbannerheight;
            set { if (value != null && _controllerbannerheight != value) { _controllerbannerheight = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Controller_Banner_Height", controllerbannerheight); NotifyPropertyChanged("controllerbannerheight"); } }
		}

		public string controllerverticaldistancebetweenbuttons
		{
			get => _controllerverticaldistancebetweenbuttons;
            set { if (value != null && _controllerverticaldistancebetweenbuttons != value) { _controllerverticaldistancebetweenbuttons = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Buttons", controllerverticaldistancebetweenbuttons); NotifyPropertyChanged("controllerverticaldistancebetweenbuttons"); } }
		}

		public string controllerverticaldistancebetweenbanners
		{
			get => _controllerverticaldistancebetweenbanners;
            set { if (value != null && _controllerverticaldistancebetweenbanners != value) { _controllerverticaldistancebetweenbanners = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Banners", controllerverticaldistancebetweenbanners); NotifyPropertyChanged("controllerverticaldistancebetweenbanners"); } }
		}

		/// <summary>
		/// The property name is abbreviated while the key is
		/// Horizontal_Distance_Between_Controller_Banner_Elements; the two can only be matched by
		/// reading the setter.
		/// </summary>
		public string controllerhorizdistcontrollerbanner
		{
			get => _controllerhorizdistcontrollerbanner;
            set { if (value != null && _controllerhorizdistcontrollerbanner != value) { _controllerhorizdistcontrollerbanner = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Controller_Banner_Elements", controllerhorizdistcontrollerbanner); NotifyPropertyChanged("controllerhorizdistcontrollerbanner"); } }
		}
		
		/// <summary>
		/// A displacement text such as "-5" is not null and is not range-checked, so it is stored
		/// and written like any other value.
		/// </summary>
		public string controllerselectedcontbannerdisplacement
		{
			get => _controllerselectedcontbannerdisplacement;
            set { if (value != null && _controllerselectedcontbannerdisplacement != value) { _controllerselectedcontbannerdisplacement = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Selected_Controller_Banner_Displacement", controllerselectedcontbannerdisplacement); NotifyPropertyChanged("controllerselectedcontbannerdisplacement"); } }
		}

		/// <summary>
		/// Same key text as artworkshowitemslabels but a different section and field; changing one
		/// never raises PropertyChanged for the other.
		/// </summary>
		public string controllershowitemslabels
		{
			get => _controllershowitemslabels;
            set { if (value != null && _controllershowitemslabels != value) { _controllershowitemslabels = value; inif.IniWriteValue("SubMenu Controller Appearance Options", "Show_Item_Labels", controllershowitemslabels); NotifyPropertyChanged("controllershowitemslabels"); } }
		}			
		#endregion
		
		#region Sub Menu Moves List Appearance Options

		/// <summary>
		/// The nine properties in this region write to SubMenu Moves List Appearance Options;
		/// several keys here reword the property name, so the setter, not the name, shows which
		/// entry is written.
		/// </summary>
		public string movesverticalmargin
		{
			get => _movesverticalmargin;
            set { if (value != null && _movesverticalmargin != value) { _movesverticalmargin = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Vertical_Margin", movesverticalmargin); NotifyPropertyChanged("movesverticalmargin"); } }
		}

		public string moveshorizontalmargin
		{
			get => _moveshorizontalmargin;
            set { if (value != null && _moveshorizontalmargin != value) { _moveshorizontalmargin = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Horizontal_Margin", moveshorizontalmargin); NotifyPropertyChanged("moveshorizontalmargin"); } }
		}

		public string movessecondaryfontsize
		{
			get => _movessecondaryfontsize;
            set { if (value != null && _movessecondaryfontsize != value) { _movessecondaryfontsize = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Secondary_Font_Size", movessecondaryfontsize); NotifyPropertyChanged("movessecondaryfontsize"); } }
		}	

		/// <summary>
		/// Vertical_Move_Image_Size is stored as text; nothing ties it to Secondary_Font_Size or to
		/// the line spacing keys below.
		/// </summary>
		public string movesverticalmoveimagesize
		{
			get => _movesverticalmoveimagesize;
            set { if (value != null && _movesverticalmoveimagesize != value) { _movesverticalmoveimagesize = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Vertical_Move_Image_Size", movesverticalmoveimagesize); NotifyPropertyChanged("movesverticalmoveimagesize"); } }
		}

		public string movesverticaldistancebetweenlabels
		{
			get => _movesverticaldistancebetweenlabels;
            set { if (value != null && _movesverticaldistancebetweenlabels != value) { _movesverticaldistancebetweenlabels = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Vertical_Distance_Between_Labels", movesverticaldistancebetweenlabels); NotifyPropertyChanged("movesverticaldistancebetweenlabels"); } }
		}
		
		/// <summary>
		/// Key Horizontal_Distance_Between_Labels_and_MovesList ends in MovesList, while the
		/// property name ends in list.
		/// </summary>
		public string moveshorizontaldistbetweenlabelslist
		{
			get => _moveshorizontaldistbetweenlabelslist;
            set { if (value != null && _moveshorizontaldistbetweenlabelslist != value) { _moveshorizontaldistbetweenlabelslist = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Horizontal_Distance_Between_Labels_and_MovesList", moveshorizontaldistbetweenlabelslist); NotifyPropertyChanged("moveshorizontaldistbetweenlabelslist"); } }
		}

		/// <summary>
		/// The property says lines but the key is Vertical_Distance_Between_Moves_Lines.
		/// </summary>
		public string movesverticaldistancebetweenlines
		{
			get => _movesverticaldistancebetweenlines;
            set { if (value != null && _movesverticaldistancebetweenlines != value) { _movesverticaldistancebetweenlines = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Vertical_Distance_Between_Moves_Lines", movesverticaldistancebetweenlines); NotifyPropertyChanged("movesverticaldistancebetweenlines"); } }
		}
		
		public string movesfullscreenwidth
		{
			get => _movesfullscreenwidth;
            set { if (value != null && _movesfullscreenwidth != value) { _movesfullscreenwidth = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Full_Screen_Width", movesfullscreenwidth); NotifyPropertyChanged("movesfullscreenwidth"); } }
		}

		/// <summary>
		/// Key Horizontal_Full_Screen_Moves_Margin puts its words in a different order from the
		/// property name.
		/// </summary>
		public string moveshorizontalfullscreenmargin
		{
			get => _moveshorizontalfullscreenmargin;
            set { if (value != null && _moveshorizontalfullscreenmargin != value) { _moveshorizontalfullscreenmargin = value; inif.IniWriteValue("SubMenu Moves List Appearance Options", "Horizontal_Full_Screen_Moves_Margin", moveshorizontalfullscreenmargin); NotifyPropertyChanged("moveshorizontalfullscreenmargin"); } }
		}		
		#endregion		
		
		#region Sub Menu Manuals Appearance Options
		
		/// <summary>
		/// The three properties in this region reuse the margin and brush key names of the other
		/// SubMenu sections under SubMenu Manuals Appearance Options.
		/// </summary>
		public string manualsverticalmargin
		{
			get => _manualsverticalmargin;
            set { if (value != null && _manualsverticalmargin != value) { _manualsverticalmargin = value; inif.IniWriteValue("SubMenu Manuals Appearance Options", "Vertical_Margin", manualsverticalmargin); NotifyPropertyChanged("manualsverticalmargin"); } }
		}
		
		public string manualshorizontalmargin
		{
			get => _manualshorizontalmargin;
            set { if (value != null && _manualshorizontalmargin != value) { _manualshorizontalmargin = value; inif.IniWriteValue("SubMenu Manuals Appearance Options", "Horizontal_Margin", manualshorizontalmargin); NotifyPropertyChanged("manualshorizontalmargin"); } }
		}		

		/// <summary>
		/// NotifyPropertyChanged receives a literal name; if this property were renamed without
		/// changing that string, the write would still happen, but bindings listening for the new
		/// name would get no update.
		/// </summary>
		public string manualsselectedbrush
		{
			get => _manualsselectedbrush;
            set { if (value != null && _manualsselectedbrush != value) { _manualsselectedbrush = value; inif.IniWriteValue("SubMenu Manuals Appearance Options", "Selected_Brush", manualsselectedbrush); NotifyPropertyChanged("manualsselectedbrush"); } }
		}
		#endregion				
    }
}
