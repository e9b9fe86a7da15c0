using System.ComponentModel;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Util;
using log4net;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// A system pause config file
    /// </summary> 
    public partial class PauseIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Every option setter writes through this object, so it must refer to the current system's
        /// file before any option property is assigned.
        /// </summary>
        private IniFile inif;
        /// <summary>
        /// Holds the constructor argument as given. No check is made for null, empty text or a
        /// trailing separator.
        /// </summary>
        private string basefolder
        {
            get { return _basefolder; }
            set { _basefolder = value; }
        }
        private string _basefolder;
        /// <summary>
        /// The constructor leaves this unset, so it stays null until something in this class
        /// assigns it.
        /// </summary>
        private string filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
        private string _filename;

        private const string USE_GLOBAL = "use_global";

        /// <summary>
        /// The setters are private, so each collection is created once in the constructor and only
        /// its contents change afterwards. Anything holding a reference keeps seeing the same
        /// instance.
        /// </summary>
        public ObservableCollection<string> boolean_options
        {
            get;
            private set;
        }
        public ObservableCollection<ComboBoxItemString> bgimagealignment_options
        {
            get;
            private set;
        }
        public ObservableCollection<ComboBoxItemString> screenshotextension_options
        {
            get;
            private set;
        }
        public ObservableCollection<ComboBoxItemString> pdfpagelayout_options
        {
            get;
            private set;
        }
        public ObservableCollection<ComboBoxItemString> screenrotationangle_options
        {
            get;
            private set;
        }

        /// <summary>
        /// Created by its field initializer, which runs before the constructor body, so
        /// buildPauseMenuItemsList always finds an existing list.
        /// </summary>
        private List<string> pause_menu_items_list = new List<string>();
        private ComboBoxItemString use_global_object = new ComboBoxItemString(USE_GLOBAL, USE_GLOBAL);

        private string _artworkshowitemslabels;
        private string _controllershowitemslabels;
        private string _movesverticalmargin;
        private string _moveshorizontalmargin;
        private string _movessecondaryfontsize;
        private string _movesverticalmoveimagesize;
        private string _movesverticaldistancebetweenlabels;
        private string _moveshorizontaldistbetweenlabelslist;
        private string _movesverticaldistancebetweenlines;
        private string _movesfullscreenwidth;
        private string _moveshorizontalfullscreenmargin;
        private string _manualsverticalmargin;
        private string _manualshorizontalmargin;
        private string _manualsselectedbrush;
        private string _manualsverticaldistancebetweenlabels;
        private string _manualshorizontaldistbetweenlabelspages;
        private string _manualshorizontaldistbetweenpages;
        private string _manualspagefontcolor;
        private string _manualsshowitemslabels;
        private string _guidesshowitemslabels;

        // Constructor (same name as the class name)
        public PauseIni(string basefolder)
        {
            // The constructor only stores the folder and builds the preset lists. No file is
            // written here, and every option keeps its field initial value.
            this.basefolder = basefolder;

            boolean_options = new ObservableCollection<string>();
            bgimagealignment_options = new ObservableCollection<ComboBoxItemString>();
            screenshotextension_options = new ObservableCollection<ComboBoxItemString>();
            pdfpagelayout_options = new ObservableCollection<ComboBoxItemString>();
            screenrotationangle_options = new ObservableCollection<ComboBoxItemString>();

            // Runs after all five choice collections exist but before any of them is filled.
            buildPauseMenuItemsList();

            // These are plain lowercase strings, not ComboBoxItemString. Because the setters
            // compare case-sensitively, 'True' would count as a different value from 'true'.
            boolean_options.Add("true");
            boolean_options.Add("false");

            // Each entry passes the same text as both constructor arguments, spaces and case
            // included.
            bgimagealignment_options.Add(new ComboBoxItemString("Stretch and Lose Aspect", "Stretch and Lose Aspect"));
            bgimagealignment_options.Add(new ComboBoxItemString("Stretch and Keep Aspect", "Stretch and Keep Aspect"));
            bgimagealignment_options.Add(new ComboBoxItemString("Center", "Center"));
            bgimagealignment_options.Add(new ComboBoxItemString("Center Width", "Center Width"));
            bgimagealignment_options.Add(new ComboBoxItemString("Center Height", "Center Height"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Bottom Left", "Align to Bottom Left"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Bottom Right", "Align to Bottom Right"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Top Right", "Align to Top Right"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Top Left", "Align to Top Left"));

            // Extensions are listed without a leading dot. 'jpg', 'jpeg', 'jpe' and 'jfif' are
            // separate choices, as are 'tif' and 'tiff'.
            screenshotextension_options.Add(new ComboBoxItemString("bmp", "bmp"));
            screenshotextension_options.Add(new ComboBoxItemString("dib", "dib"));
            screenshotextension_options.Add(new ComboBoxItemString("gif", "gif"));
            screenshotextension_options.Add(new ComboBoxItemString("jfif", "jfif"));
            screenshotextension_options.Add(new ComboBoxItemString("jpe", "jpe"));
            screenshotextension_options.Add(new ComboBoxItemString("jpeg", "jpeg"));
            screenshotextension_options.Add(new ComboBoxItemString("jpg", "jpg"));
            screenshotextension_options.Add(new ComboBoxItemString("png", "png"));
            screenshotextension_options.Add(new ComboBoxItemString("rle", "rle"));
            screenshotextension_options.Add(new ComboBoxItemString("tif", "tif"));
            screenshotextension_options.Add(new ComboBoxItemString("tiff", "tiff"));

            // Four layout choices, added in the order the collection will keep them.
            pdfpagelayout_options.Add(new ComboBoxItemString("1page", "1page"));
            pdfpagelayout_options.Add(new ComboBoxItemString("2pages", "2pages"));
            pdfpagelayout_options.Add(new ComboBoxItemString("coverup", "coverup"));
            pdfpagelayout_options.Add(new ComboBoxItemString("frompdf", "frompdf"));

            // Quarter-turn steps only: 0, 90, 180 and 270.
            screenrotationangle_options.Add(new ComboBoxItemString("0", "0"));
            screenrotationangle_options.Add(new ComboBoxItemString("90", "90"));
            screenrotationangle_options.Add(new ComboBoxItemString("180", "180"));
            screenrotationangle_options.Add(new ComboBoxItemString("270", "270"));
        }

        private string _systemname = "";
        public string systemname
        {
            get { return _systemname; }
            set
            {
                // A null name is ignored, and assigning the current name again skips the reload,
                // so setting the same system twice neither rereads nor notifies.
                if (value == null) return;
                if (_systemname != value)
                {
                    // The field is updated first, so setFilename and readIniValues, which run
                    // afterwards, can read the new systemname.
                    _systemname = value;
                    // The change is announced before setFilename and readIniValues run, so
                    // handlers of this event still see every option holding the previous system's
                    // values.
                    NotifyPropertyChanged("systemname");
                    setFilename();
                    readIniValues();
                }
            }
        }

        #region General Options

        /// <summary>
        /// Flags are plain text, not bool. Whatever string arrives is written, so 'yes' or 'TRUE'
        /// is stored as given.
        /// </summary>
        private string _controllermenu_enabled = "";
        public string controllermenu_enabled
        {
            get { return _controllermenu_enabled; }
            set
            {
                // Null is dropped with no write and no event. An empty string is not null and goes
                // to the file like any other value.
                if (value == null) return;
                // Strings are compared as ordinal, case-sensitive text. Re-assigning the same
                // string writes nothing and raises nothing, while 'True' after 'true' does both.
                if (_controllermenu_enabled != value)
                {
                    // The field changes before the file write and the event. If IniWriteValue
                    // throws, the new value is already held but no change is announced. Every
                    // option setter below follows this same order.
                    _controllermenu_enabled = value;
                    // The value passed here is read back through the getter, which now returns the
                    // field set just above.
                    inif.IniWriteValue("General Options", "Controller_Menu_Enabled", controllermenu_enabled);
                    NotifyPropertyChanged("controllermenu_enabled");
                }
            }
        }

        /// <summary>
        /// The key spells Disc while the property spells disk. The key string alone decides which
        /// entry is written.
        /// </summary>
        private string _changediskmenu_enabled = "";
        public string changediskmenu_enabled
        {
            get { return _changediskmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_changediskmenu_enabled != value)
                {
                    _changediskmenu_enabled = value;
                    inif.IniWriteValue("General Options", "ChangeDisc_Menu_Enabled", changediskmenu_enabled);
                    NotifyPropertyChanged("changediskmenu_enabled");
                }
            }
        }

        /// <summary>
        /// Key text must match exactly, including the lowercase 'and' in SaveandLoad.
        /// </summary>
        private string _saveandloadmenu_enabled = "";
        public string saveandloadmenu_enabled
        {
            get { return _saveandloadmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_saveandloadmenu_enabled != value)
                {
                    _saveandloadmenu_enabled = value;
                    inif.IniWriteValue("General Options", "SaveandLoad_Menu_Enabled", saveandloadmenu_enabled);
                    NotifyPropertyChanged("saveandloadmenu_enabled");
                }
            }
        }

        /// <summary>
        /// The section argument must match the file's section header exactly, as with every setter
        /// in this region.
        /// </summary>
        private string _highscoremenu_enabled = "";
        public string highscoremenu_enabled
        {
            get { return _highscoremenu_enabled; }
            set
            {
                if (value == null) return;
                if (_highscoremenu_enabled != value)
                {
                    _highscoremenu_enabled = value;
                    inif.IniWriteValue("General Options", "HighScore_Menu_Enabled", highscoremenu_enabled);
                    NotifyPropertyChanged("highscoremenu_enabled");
                }
            }
        }

        /// <summary>
        /// Any non-null text is accepted. Nothing ties it to the boolean_options choices.
        /// </summary>
        private string _artworkmenu_enabled = "";
        public string artworkmenu_enabled
        {
            get { return _artworkmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_artworkmenu_enabled != value)
                {
                    _artworkmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Artwork_Menu_Enabled", artworkmenu_enabled);
                    NotifyPropertyChanged("artworkmenu_enabled");
                }
            }
        }

        /// <summary>
        /// This is a flag in General Options. The Guides Menu Options section further down holds
        /// only layout values.
        /// </summary>
        private string _guidesmenu_enabled = "";
        public string guidesmenu_enabled
        {
            get { return _guidesmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_guidesmenu_enabled != value)
                {
                    _guidesmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Guides_Menu_Enabled", guidesmenu_enabled);
                    NotifyPropertyChanged("guidesmenu_enabled");
                }
            }
        }

        /// <summary>
        /// Any non-null text is written under General Options unchanged.
        /// </summary>
        private string _manualsmenu_enabled = "";
        public string manualsmenu_enabled
        {
            get { return _manualsmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_manualsmenu_enabled != value)
                {
                    _manualsmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Manuals_Menu_Enabled", manualsmenu_enabled);
                    NotifyPropertyChanged("manualsmenu_enabled");
                }
            }
        }

        /// <summary>
        /// This is a menu flag only. The sound menu layout keys are written to Background Music
        /// Player Options.
        /// </summary>
        private string _soundmenu_enabled = "";
        public string soundmenu_enabled
        {
            get { return _soundmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_soundmenu_enabled != value)
                {
                    _soundmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Sound_Menu_Enabled", soundmenu_enabled);
                    NotifyPropertyChanged("soundmenu_enabled");
                }
            }
        }

        /// <summary>
        /// The key is plural, Videos_Menu_Enabled, unlike the property name.
        /// </summary>
        private string _videomenu_enabled = "";
        public string videomenu_enabled
        {
            get { return _videomenu_enabled; }
            set
            {
                if (value == null) return;
                if (_videomenu_enabled != value)
                {
                    _videomenu_enabled = value;
                    inif.IniWriteValue("General Options", "Videos_Menu_Enabled", videomenu_enabled);
                    NotifyPropertyChanged("videomenu_enabled");
                }
            }
        }

        /// <summary>
        /// The statistics layout values go to Statistics Menu Options, not here.
        /// </summary>
        private string _statisticsmenu_enabled = "";
        public string statisticsmenu_enabled
        {
            get { return _statisticsmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_statisticsmenu_enabled != value)
                {
                    _statisticsmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Statistics_Menu_Enabled", statisticsmenu_enabled);
                    NotifyPropertyChanged("statisticsmenu_enabled");
                }
            }
        }

        /// <summary>
        /// The key is MovesList_Menu_Enabled with a capital L, and that exact spelling is what gets
        /// written.
        /// </summary>
        private string _moveslistmenu_enabled = "";
        public string moveslistmenu_enabled
        {
            get { return _moveslistmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_moveslistmenu_enabled != value)
                {
                    _moveslistmenu_enabled = value;
                    inif.IniWriteValue("General Options", "MovesList_Menu_Enabled", moveslistmenu_enabled);
                    NotifyPropertyChanged("moveslistmenu_enabled");
                }
            }
        }

        /// <summary>
        /// The history layout keys live under History Menu Options.
        /// </summary>
        private string _historymenu_enabled = "";
        public string historymenu_enabled
        {
            get { return _historymenu_enabled; }
            set
            {
                if (value == null) return;
                if (_historymenu_enabled != value)
                {
                    _historymenu_enabled = value;
                    inif.IniWriteValue("General Options", "History_Menu_Enabled", historymenu_enabled);
                    NotifyPropertyChanged("historymenu_enabled");
                }
            }
        }

        /// <summary>
        /// This is a label, not a menu, yet it is kept in the same section and handled like the
        /// menu flags.
        /// </summary>
        private string _shutdownlabel_enabled = "";
        public string shutdownlabel_enabled
        {
            get { return _shutdownlabel_enabled; }
            set
            {
                if (value == null) return;
                if (_shutdownlabel_enabled != value)
                {
                    _shutdownlabel_enabled = value;
                    inif.IniWriteValue("General Options", "Shutdown_Label_Enabled", shutdownlabel_enabled);
                    NotifyPropertyChanged("shutdownlabel_enabled");
                }
            }
        }

        /// <summary>
        /// The settings layout uses two other sections, Settings Menu Options and Settings
        /// Appearance Options.
        /// </summary>
        private string _settingsmenu_enabled = "";
        public string settingsmenu_enabled
        {
            get { return _settingsmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_settingsmenu_enabled != value)
                {
                    _settingsmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Settings_Menu_Enabled", settingsmenu_enabled);
                    NotifyPropertyChanged("settingsmenu_enabled");
                }
            }
        }

        /// <summary>
        /// This key is separate from Mute_Sound, so setting one never changes the other.
        /// </summary>
        private string _mutewhenloading = "";
        public string mutewhenloading
        {
            get { return _mutewhenloading; }
            set
            {
                if (value == null) return;
                if (_mutewhenloading != value)
                {
                    _mutewhenloading = value;
                    inif.IniWriteValue("General Options", "Mute_when_Loading_Pause", mutewhenloading);
                    NotifyPropertyChanged("mutewhenloading");
                }
            }
        }

        /// <summary>
        /// The long key is one literal. Changing its spelling makes the setter write a different
        /// key.
        /// </summary>
        private string _loadpdfandcompressed_firststart = "";
        public string loadpdfandcompressed_firststart
        {
            get { return _loadpdfandcompressed_firststart; }
            set
            {
                if (value == null) return;
                if (_loadpdfandcompressed_firststart != value)
                {
                    _loadpdfandcompressed_firststart = value;
                    inif.IniWriteValue("General Options", "Load_PDF_and_Compressed_Files_at_Pause_First_Start", loadpdfandcompressed_firststart);
                    NotifyPropertyChanged("loadpdfandcompressed_firststart");
                }
            }
        }

        /// <summary>
        /// Numeric in meaning but kept as text. Nothing here parses it, so '300' and 'abc' are
        /// written alike.
        /// </summary>
        private string _pdfdpi_resolution = "";
        public string pdfdpi_resolution
        {
            get { return _pdfdpi_resolution; }
            set
            {
                if (value == null) return;
                if (_pdfdpi_resolution != value)
                {
                    _pdfdpi_resolution = value;
                    inif.IniWriteValue("General Options", "Pdf_Dpi_Resolution", pdfdpi_resolution);
                    NotifyPropertyChanged("pdfdpi_resolution");
                }
            }
        }

        /// <summary>
        /// Null leaves both the field and the file as they were.
        /// </summary>
        private string _disablepausemenu = "";
        public string disablepausemenu
        {
            get { return _disablepausemenu; }
            set
            {
                if (value == null) return;
                if (_disablepausemenu != value)
                {
                    _disablepausemenu = value;
                    inif.IniWriteValue("General Options", "Disable_Pause_Menu", disablepausemenu);
                    NotifyPropertyChanged("disablepausemenu");
                }
            }
        }

        /// <summary>
        /// This key and Mouse_Control_Overlay_Transparency in the main menu section are written
        /// independently.
        /// </summary>
        private string _enablemousecontrol = "";
        public string enablemousecontrol
        {
            get { return _enablemousecontrol; }
            set
            {
                if (value == null) return;
                if (_enablemousecontrol != value)
                {
                    _enablemousecontrol = value;
                    inif.IniWriteValue("General Options", "Enable_Mouse_Control", enablemousecontrol);
                    NotifyPropertyChanged("enablemousecontrol");
                }
            }
        }

        /// <summary>
        /// This is independent of Mute_when_Loading_Pause above.
        /// </summary>
        private string _mutesound = "";
        public string mutesound
        {
            get { return _mutesound; }
            set
            {
                if (value == null) return;
                if (_mutesound != value)
                {
                    _mutesound = value;
                    inif.IniWriteValue("General Options", "Mute_Sound", mutesound);
                    NotifyPropertyChanged("mutesound");
                }
            }
        }

        /// <summary>
        /// Written verbatim whenever it differs from the held value.
        /// </summary>
        private string _supportadditionalimages = "";
        public string supportadditionalimages
        {
            get { return _supportadditionalimages; }
            set
            {
                if (value == null) return;
                if (_supportadditionalimages != value)
                {
                    _supportadditionalimages = value;
                    inif.IniWriteValue("General Options", "Support_Additional_Image_Files", supportadditionalimages);
                    NotifyPropertyChanged("supportadditionalimages");
                }
            }
        }

        /// <summary>
        /// No check against boolean_options is made before writing.
        /// </summary>
        private string _forceresolutionchange = "";
        public string forceresolutionchange
        {
            get { return _forceresolutionchange; }
            set
            {
                if (value == null) return;
                if (_forceresolutionchange != value)
                {
                    _forceresolutionchange = value;
                    inif.IniWriteValue("General Options", "Force_Resolution_Change", forceresolutionchange);
                    NotifyPropertyChanged("forceresolutionchange");
                }
            }
        }

        /// <summary>
        /// The preset choices are in screenshotextension_options. The setter itself accepts any
        /// text, in or out of that list.
        /// </summary>
        private string _screenshotextension = "";
        public string screenshotextension
        {
            get { return _screenshotextension; }
            set
            {
                if (value == null) return;
                if (_screenshotextension != value)
                {
                    _screenshotextension = value;
                    inif.IniWriteValue("General Options", "Screenshot_Extension", screenshotextension);
                    NotifyPropertyChanged("screenshotextension");
                }
            }
        }

        /// <summary>
        /// No range check happens here, so out-of-range or non-numeric text is written too.
        /// </summary>
        private string _screenshotjpgquality = "";
        public string screenshotjpgquality
        {
            get { return _screenshotjpgquality; }
            set
            {
                if (value == null) return;
                if (_screenshotjpgquality != value)
                {
                    _screenshotjpgquality = value;
                    inif.IniWriteValue("General Options", "Screenshot_JPG_Quality", screenshotjpgquality);
                    NotifyPropertyChanged("screenshotjpgquality");
                }
            }
        }

        private string _pauseuseparentgamemediaassets = "";
        public string pauseuseparentgamemediaassets
        {
            get { return _pauseuseparentgamemediaassets; }
            set
            {
                if (value == null) return;
                if (_pauseuseparentgamemediaassets != value)
                {
                    _pauseuseparentgamemediaassets = value;
                    inif.IniWriteValue("General Options", "Pause_Use_Parent_Game_Media_Assets", pauseuseparentgamemediaassets);
                    NotifyPropertyChanged("pauseuseparentgamemediaassets");
                }
            }
        }

        /// <summary>
        /// Only null is rejected; any other text is written.
        /// </summary>
        private string _pauseloadpdfonlabel = "";
        public string pauseloadpdfonlabel
        {
            get { return _pauseloadpdfonlabel; }
            set
            {
                if (value == null) return;
                if (_pauseloadpdfonlabel != value)
                {
                    _pauseloadpdfonlabel = value;
                    inif.IniWriteValue("General Options", "Pause_Load_PDF_On_Label", pauseloadpdfonlabel);
                    NotifyPropertyChanged("pauseloadpdfonlabel");
                }
            }
        }

        /// <summary>
        /// Kept as text and not parsed. An empty string is written as-is.
        /// </summary>
        private string _pdfmaxheight = "";
        public string pdfmaxheight
        {
            get { return _pdfmaxheight; }
            set
            {
                if (value == null) return;
                if (_pdfmaxheight != value)
                {
                    _pdfmaxheight = value;
                    inif.IniWriteValue("General Options", "PDF_Max_Height", pdfmaxheight);
                    NotifyPropertyChanged("pdfmaxheight");
                }
            }
        }

        /// <summary>
        /// The preset layouts are in pdfpagelayout_options. Values outside that list are still
        /// accepted and written.
        /// </summary>
        private string _pdfpagelayout = "";
        public string pdfpagelayout
        {
            get { return _pdfpagelayout; }
            set
            {
                if (value == null) return;
                if (_pdfpagelayout != value)
                {
                    _pdfpagelayout = value;
                    inif.IniWriteValue("General Options", "PDF_Page_Layout", pdfpagelayout);
                    NotifyPropertyChanged("pdfpagelayout");
                }
            }
        }

        /// <summary>
        /// Stored as text. Nothing here checks it against the monitors present.
        /// </summary>
        private string _pausemonitor = "";
        public string pausemonitor
        {
            get { return _pausemonitor; }
            set
            {
                if (value == null) return;
                if (_pausemonitor != value)
                {
                    _pausemonitor = value;
                    inif.IniWriteValue("General Options", "Pause_Monitor", pausemonitor);
                    NotifyPropertyChanged("pausemonitor");
                }
            }
        }

        /// <summary>
        /// The presets 0, 90, 180 and 270 are in screenrotationangle_options, but the setter
        /// accepts any other text as well.
        /// </summary>
        private string _pausescreenrotationangle = "";
        public string pausescreenrotationangle
        {
            get { return _pausescreenrotationangle; }
            set
            {
                if (value == null) return;
                if (_pausescreenrotationangle != value)
                {
                    _pausescreenrotationangle = value;
                    inif.IniWriteValue("General Options", "Pause_Screen_Rotation_Angle", pausescreenrotationangle);
                    NotifyPropertyChanged("pausescreenrotationangle");
                }
            }
        }

        #endregion

        #region Main Menu Appearance Options

        /// <summary>
        /// First key of Main Menu Appearance Options. This section name is repeated literally in
        /// every setter of the region.
        /// </summary>
        private string _enableglobalbackground = "";
        public string enableglobalbackground
        {
            get { return _enableglobalbackground; }
            set
            {
                if (value == null) return;
                if (_enableglobalbackground != value)
                {
                    _enableglobalbackground = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Enable_Global_Background", enableglobalbackground);
                    NotifyPropertyChanged("enableglobalbackground");
                }
            }
        }

        /// <summary>
        /// Independent of Enable_Global_Background; neither setter changes the other.
        /// </summary>
        private string _usescreenshotasbackground = "";
        public string usescreenshotasbackground
        {
            get { return _usescreenshotasbackground; }
            set
            {
                if (value == null) return;
                if (_usescreenshotasbackground != value)
                {
                    _usescreenshotasbackground = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Use_Screenshot_As_Background", usescreenshotasbackground);
                    NotifyPropertyChanged("usescreenshotasbackground");
                }
            }
        }

        /// <summary>
        /// Width and height are written by separate assignments, so between them the file holds the
        /// new width with the old height.
        /// </summary>
        private string _pausebaseresolutionwidth = "";
        public string pausebaseresolutionwidth
        {
            get { return _pausebaseresolutionwidth; }
            set
            {
                if (value == null) return;
                if (_pausebaseresolutionwidth != value)
                {
                    _pausebaseresolutionwidth = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Pause_Base_Resolution_Width", pausebaseresolutionwidth);
                    NotifyPropertyChanged("pausebaseresolutionwidth");
                }
            }
        }

        /// <summary>
        /// Written on its own, as described for the width above.
        /// </summary>
        private string _pausebaseresolutionheight = "";
        public string pausebaseresolutionheight
        {
            get { return _pausebaseresolutionheight; }
            set
            {
                if (value == null) return;
                if (_pausebaseresolutionheight != value)
                {
                    _pausebaseresolutionheight = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Pause_Base_Resolution_Height", pausebaseresolutionheight);
                    NotifyPropertyChanged("pausebaseresolutionheight");
                }
            }
        }

        /// <summary>
        /// The key uses an underscore, Background_Brush, unlike the BackgroundBrush keys in other
        /// sections.
        /// </summary>
        private string _backgroundbrush = "";
        public string backgroundbrush
        {
            get { return _backgroundbrush; }
            set
            {
                if (value == null) return;
                if (_backgroundbrush != value)
                {
                    _backgroundbrush = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Background_Brush", backgroundbrush);
                    NotifyPropertyChanged("backgroundbrush");
                }
            }
        }

        /// <summary>
        /// The preset alignments are in bgimagealignment_options, spaces and case included. The
        /// setter accepts any text.
        /// </summary>
        private string _backgroundalignimage = "";
        public string backgroundalignimage
        {
            get { return _backgroundalignimage; }
            set
            {
                if (value == null) return;
                if (_backgroundalignimage != value)
                {
                    _backgroundalignimage = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Background_Align_Image", backgroundalignimage);
                    NotifyPropertyChanged("backgroundalignimage");
                }
            }
        }

        private string _enableclock = "";
        public string enableclock
        {
            get { return _enableclock; }
            set
            {
                if (value == null) return;
                if (_enableclock != value)
                {
                    _enableclock = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Enable_Clock", enableclock);
                    NotifyPropertyChanged("enableclock");
                }
            }
        }

        /// <summary>
        /// Stored as one string. Nothing here splits it or checks it against pause_menu_items_list.
        /// </summary>
        private string _mainmenuitems = "";
        public string mainmenuitems
        {
            get { return _mainmenuitems; }
            set
            {
                if (value == null) return;
                if (_mainmenuitems != value)
                {
                    _mainmenuitems = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Menu_Items", mainmenuitems);
                    NotifyPropertyChanged("mainmenuitems");
                }
            }
        }

        /// <summary>
        /// Written whole as one string, with no parsing or validation.
        /// </summary>
        private string _gameinfoitems = "";
        public string gameinfoitems
        {
            get { return _gameinfoitems; }
            set
            {
                if (value == null) return;
                if (_gameinfoitems != value)
                {
                    _gameinfoitems = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Items", gameinfoitems);
                    NotifyPropertyChanged("gameinfoitems");
                }
            }
        }

        /// <summary>
        /// The font name is not checked here against installed fonts.
        /// </summary>
        private string _clockfont = "";
        public string clockfont
        {
            get { return _clockfont; }
            set
            {
                if (value == null) return;
                if (_clockfont != value)
                {
                    _clockfont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Clock_Font", clockfont);
                    NotifyPropertyChanged("clockfont");
                }
            }
        }

        private string _clockfontsize = "";
        public string clockfontsize
        {
            get { return _clockfontsize; }
            set
            {
                if (value == null) return;
                if (_clockfontsize != value)
                {
                    _clockfontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Clock_Font_Size", clockfontsize);
                    NotifyPropertyChanged("clockfontsize");
                }
            }
        }

        private string _mainbartextfont = "";
        public string mainbartextfont
        {
            get { return _mainbartextfont; }
            set
            {
                if (value == null) return;
                if (_mainbartextfont != value)
                {
                    _mainbartextfont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Text_Font", mainbartextfont);
                    NotifyPropertyChanged("mainbartextfont");
                }
            }
        }

        /// <summary>
        /// A value of '0' or a negative number is written like any other text.
        /// </summary>
        private string _mainbartextfontsize = "";
        public string mainbartextfontsize
        {
            get { return _mainbartextfontsize; }
            set
            {
                if (value == null) return;
                if (_mainbartextfontsize != value)
                {
                    _mainbartextfontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Text_Font_Size", mainbartextfontsize);
                    NotifyPropertyChanged("mainbartextfontsize");
                }
            }
        }

        /// <summary>
        /// Colour text is written verbatim with no format check.
        /// </summary>
        private string _mainbartextselectedcolor = "";
        public string mainbartextselectedcolor
        {
            get { return _mainbartextselectedcolor; }
            set
            {
                if (value == null) return;
                if (_mainbartextselectedcolor != value)
                {
                    _mainbartextselectedcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Text_Selected_Color", mainbartextselectedcolor);
                    NotifyPropertyChanged("mainbartextselectedcolor");
                }
            }
        }

        /// <summary>
        /// Independent of the selected colour above.
        /// </summary>
        private string _mainbartextdisabledcolor = "";
        public string mainbartextdisabledcolor
        {
            get { return _mainbartextdisabledcolor; }
            set
            {
                if (value == null) return;
                if (_mainbartextdisabledcolor != value)
                {
                    _mainbartextdisabledcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Text_Disabled_Color", mainbartextdisabledcolor);
                    NotifyPropertyChanged("mainbartextdisabledcolor");
                }
            }
        }

        private string _mainbarheight = "";
        public string mainbarheight
        {
            get { return _mainbarheight; }
            set
            {
                if (value == null) return;
                if (_mainbarheight != value)
                {
                    _mainbarheight = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Height", mainbarheight);
                    NotifyPropertyChanged("mainbarheight");
                }
            }
        }

        private string _mainbarhorizontallabeldistance = "";
        public string mainbarhorizontallabeldistance
        {
            get { return _mainbarhorizontallabeldistance; }
            set
            {
                if (value == null) return;
                if (_mainbarhorizontallabeldistance != value)
                {
                    _mainbarhorizontallabeldistance = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Horizontal_Label_Distance", mainbarhorizontallabeldistance);
                    NotifyPropertyChanged("mainbarhorizontallabeldistance");
                }
            }
        }

        /// <summary>
        /// This is the first of two gradient brushes. Each is written by its own assignment, so the
        /// pair can be briefly mismatched in the file.
        /// </summary>
        private string _mainbargradientbrush1 = "";
        public string mainbargradientbrush1
        {
            get { return _mainbargradientbrush1; }
            set
            {
                if (value == null) return;
                if (_mainbargradientbrush1 != value)
                {
                    _mainbargradientbrush1 = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Gradient_Brush1", mainbargradientbrush1);
                    NotifyPropertyChanged("mainbargradientbrush1");
                }
            }
        }

        /// <summary>
        /// Written separately from Brush1.
        /// </summary>
        private string _mainbargradientbrush2 = "";
        public string mainbargradientbrush2
        {
            get { return _mainbargradientbrush2; }
            set
            {
                if (value == null) return;
                if (_mainbargradientbrush2 != value)
                {
                    _mainbargradientbrush2 = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainBar_Gradient_Brush2", mainbargradientbrush2);
                    NotifyPropertyChanged("mainbargradientbrush2");
                }
            }
        }

        private string _gameinfofont = "";
        public string gameinfofont
        {
            get { return _gameinfofont; }
            set
            {
                if (value == null) return;
                if (_gameinfofont != value)
                {
                    _gameinfofont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Font", gameinfofont);
                    NotifyPropertyChanged("gameinfofont");
                }
            }
        }

        private string _gameinfofontsize = "";
        public string gameinfofontsize
        {
            get { return _gameinfofontsize; }
            set
            {
                if (value == null) return;
                if (_gameinfofontsize != value)
                {
                    _gameinfofontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Font_Size", gameinfofontsize);
                    NotifyPropertyChanged("gameinfofontsize");
                }
            }
        }

        private string _gameinfofontcolor = "";
        public string gameinfofontcolor
        {
            get { return _gameinfofontcolor; }
            set
            {
                if (value == null) return;
                if (_gameinfofontcolor != value)
                {
                    _gameinfofontcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Font_Color", gameinfofontcolor);
                    NotifyPropertyChanged("gameinfofontcolor");
                }
            }
        }

        /// <summary>
        /// The description has its own font, size and colour keys, separate from the Game_Info ones
        /// above.
        /// </summary>
        private string _gameinfodescfont = "";
        public string gameinfodescfont
        {
            get { return _gameinfodescfont; }
            set
            {
                if (value == null) return;
                if (_gameinfodescfont != value)
                {
                    _gameinfodescfont = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Desc_Font", gameinfodescfont);
                    NotifyPropertyChanged("gameinfodescfont");
                }
            }
        }

        /// <summary>
        /// Independent of Game_Info_Font_Size.
        /// </summary>
        private string _gameinfodescfontsize = "";
        public string gameinfodescfontsize
        {
            get { return _gameinfodescfontsize; }
            set
            {
                if (value == null) return;
                if (_gameinfodescfontsize != value)
                {
                    _gameinfodescfontsize = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Desc_Font_Size", gameinfodescfontsize);
                    NotifyPropertyChanged("gameinfodescfontsize");
                }
            }
        }

        private string _gameinfodescfontcolor = "";
        public string gameinfodescfontcolor
        {
            get { return _gameinfodescfontcolor; }
            set
            {
                if (value == null) return;
                if (_gameinfodescfontcolor != value)
                {
                    _gameinfodescfontcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Desc_Font_Color", gameinfodescfontcolor);
                    NotifyPropertyChanged("gameinfodescfontcolor");
                }
            }
        }

        /// <summary>
        /// Kept as text with no numeric check.
        /// </summary>
        private string _gameinfodescvelocity = "";
        public string gameinfodescvelocity
        {
            get { return _gameinfodescvelocity; }
            set
            {
                if (value == null) return;
                if (_gameinfodescvelocity != value)
                {
                    _gameinfodescvelocity = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Game_Info_Desc_Velocity", gameinfodescvelocity);
                    NotifyPropertyChanged("gameinfodescvelocity");
                }
            }
        }

        /// <summary>
        /// The property name shortens the word, while the key spells Transparency in full.
        /// </summary>
        private string _mousecontroloverlaytransp = "";
        public string mousecontroloverlaytransp
        {
            get { return _mousecontroloverlaytransp; }
            set
            {
                if (value == null) return;
                if (_mousecontroloverlaytransp != value)
                {
                    _mousecontroloverlaytransp = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Mouse_Control_Overlay_Transparency", mousecontroloverlaytransp);
                    NotifyPropertyChanged("mousecontroloverlaytransp");
                }
            }
        }

        /// <summary>
        /// The key is MainMenuBar_Vertical_Offset, which differs from the MainBar_ prefix used
        /// above.
        /// </summary>
        private string _mainmenubarverticaloffset = "";
        public string mainmenubarverticaloffset
        {
            get { return _mainmenubarverticaloffset; }
            set
            {
                if (value == null) return;
                if (_mainmenubarverticaloffset != value)
                {
                    _mainmenubarverticaloffset = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "MainMenuBar_Vertical_Offset", mainmenubarverticaloffset);
                    NotifyPropertyChanged("mainmenubarverticaloffset");
                }
            }
        }

        private string _mainmenubackgroundcolor = "";
        public string mainmenubackgroundcolor
        {
            get { return _mainmenubackgroundcolor; }
            set
            {
                if (value == null) return;
                if (_mainmenubackgroundcolor != value)
                {
                    _mainmenubackgroundcolor = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Menu_Background_Color", mainmenubackgroundcolor);
                    NotifyPropertyChanged("mainmenubackgroundcolor");
                }
            }
        }

        #endregion

        #region Background Music Player Options

        /// <summary>
        /// Background Music Player Options starts here. The sound menu keys further down are
        /// written to this same section.
        /// </summary>
        private string _enablemusicplayer = "";
        public string enablemusicplayer
        {
            get { return _enablemusicplayer; }
            set
            {
                if (value == null) return;
                if (_enablemusicplayer != value)
                {
                    _enablemusicplayer = value;
                    inif.IniWriteValue("Background Music Player Options", "Enable_Music_Player", enablemusicplayer);
                    NotifyPropertyChanged("enablemusicplayer");
                }
            }
        }

        /// <summary>
        /// Independent of Enable_Music_Player; neither setter changes the other.
        /// </summary>
        private string _enablemusiconpausestartup = "";
        public string enablemusiconpausestartup
        {
            get { return _enablemusiconpausestartup; }
            set
            {
                if (value == null) return;
                if (_enablemusiconpausestartup != value)
                {
                    _enablemusiconpausestartup = value;
                    inif.IniWriteValue("Background Music Player Options", "Enable_Music_On_Pause_Startup", enablemusiconpausestartup);
                    NotifyPropertyChanged("enablemusiconpausestartup");
                }
            }
        }

        private string _enableshuffle = "";
        public string enableshuffle
        {
            get { return _enableshuffle; }
            set
            {
                if (value == null) return;
                if (_enableshuffle != value)
                {
                    _enableshuffle = value;
                    inif.IniWriteValue("Background Music Player Options", "Enable_Shuffle", enableshuffle);
                    NotifyPropertyChanged("enableshuffle");
                }
            }
        }

        /// <summary>
        /// Enable_Loop also exists in Video Player Options. The section argument keeps this one
        /// separate from videosenableloop.
        /// </summary>
        private string _enableloop = "";
        public string enableloop
        {
            get { return _enableloop; }
            set
            {
                if (value == null) return;
                if (_enableloop != value)
                {
                    _enableloop = value;
                    inif.IniWriteValue("Background Music Player Options", "Enable_Loop", enableloop);
                    NotifyPropertyChanged("enableloop");
                }
            }
        }

        private string _keepplayingafterexitpause = "";
        public string keepplayingafterexitpause
        {
            get { return _keepplayingafterexitpause; }
            set
            {
                if (value == null) return;
                if (_keepplayingafterexitpause != value)
                {
                    _keepplayingafterexitpause = value;
                    inif.IniWriteValue("Background Music Player Options", "Keep_Playing_After_Exit_Pause", keepplayingafterexitpause);
                    NotifyPropertyChanged("keepplayingafterexitpause");
                }
            }
        }

        /// <summary>
        /// Stored as given. Nothing adds or strips a leading dot.
        /// </summary>
        private string _playlistextension = "";
        public string playlistextension
        {
            get { return _playlistextension; }
            set
            {
                if (value == null) return;
                if (_playlistextension != value)
                {
                    _playlistextension = value;
                    inif.IniWriteValue("Background Music Player Options", "Playlist_Extension", playlistextension);
                    NotifyPropertyChanged("playlistextension");
                }
            }
        }

        /// <summary>
        /// Written as one string without splitting or checking.
        /// </summary>
        private string _musicfilesextension = "";
        public string musicfilesextension
        {
            get { return _musicfilesextension; }
            set
            {
                if (value == null) return;
                if (_musicfilesextension != value)
                {
                    _musicfilesextension = value;
                    inif.IniWriteValue("Background Music Player Options", "Music_Files_Extension", musicfilesextension);
                    NotifyPropertyChanged("musicfilesextension");
                }
            }
        }

        /// <summary>
        /// The path is stored as given. There is no existence check, and relative paths are not
        /// resolved.
        /// </summary>
        private string _externalplaylistpath = "";
        public string externalplaylistpath
        {
            get { return _externalplaylistpath; }
            set
            {
                if (value == null) return;
                if (_externalplaylistpath != value)
                {
                    _externalplaylistpath = value;
                    inif.IniWriteValue("Background Music Player Options", "External_Playlist_Path", externalplaylistpath);
                    NotifyPropertyChanged("externalplaylistpath");
                }
            }
        }

        // Sound Menu Music Player

        private string _soundmusicplayervertdistance = "";
        /// <summary>
        /// Though grouped as sound menu settings, this key and the ones after it go to Background
        /// Music Player Options.
        /// </summary>
        public string soundmusicplayervertdistance
        {
            get { return _soundmusicplayervertdistance; }
            set
            {
                if (value == null) return;
                if (_soundmusicplayervertdistance != value)
                {
                    _soundmusicplayervertdistance = value;
                    inif.IniWriteValue("Background Music Player Options", "Music_Player_Vertical_Distance", soundmusicplayervertdistance);
                    NotifyPropertyChanged("soundmusicplayervertdistance");
                }
            }
        }

        private string _soundspacebetweenbuttons = "";
        public string soundspacebetweenbuttons
        {
            get { return _soundspacebetweenbuttons; }
            set
            {
                if (value == null) return;
                if (_soundspacebetweenbuttons != value)
                {
                    _soundspacebetweenbuttons = value;
                    inif.IniWriteValue("Background Music Player Options", "Space_Between_Buttons", soundspacebetweenbuttons);
                    NotifyPropertyChanged("soundspacebetweenbuttons");
                }
            }
        }

        /// <summary>
        /// Size_of_Player_Buttons is distinct from the video player's Size_of_Video_Player_Buttons.
        /// </summary>
        private string _soundsizeofplayerbuttons = "";
        public string soundsizeofplayerbuttons
        {
            get { return _soundsizeofplayerbuttons; }
            set
            {
                if (value == null) return;
                if (_soundsizeofplayerbuttons != value)
                {
                    _soundsizeofplayerbuttons = value;
                    inif.IniWriteValue("Background Music Player Options", "Size_of_Player_Buttons", soundsizeofplayerbuttons);
                    NotifyPropertyChanged("soundsizeofplayerbuttons");
                }
            }
        }

        /// <summary>
        /// Button_Growing_Velocity also exists in Video Player Options, and the section keeps the
        /// two apart.
        /// </summary>
        private string _soundbuttongrowingvelocity = "";
        public string soundbuttongrowingvelocity
        {
            get { return _soundbuttongrowingvelocity; }
            set
            {
                if (value == null) return;
                if (_soundbuttongrowingvelocity != value)
                {
                    _soundbuttongrowingvelocity = value;
                    inif.IniWriteValue("Background Music Player Options", "Button_Growing_Velocity", soundbuttongrowingvelocity);
                    NotifyPropertyChanged("soundbuttongrowingvelocity");
                }
            }
        }

        private string _soundmutebuttonfontsize = "";
        public string soundmutebuttonfontsize
        {
            get { return _soundmutebuttonfontsize; }
            set
            {
                if (value == null) return;
                if (_soundmutebuttonfontsize != value)
                {
                    _soundmutebuttonfontsize = value;
                    inif.IniWriteValue("Background Music Player Options", "Mute_Button_Font_Size", soundmutebuttonfontsize);
                    NotifyPropertyChanged("soundmutebuttonfontsize");
                }
            }
        }

        /// <summary>
        /// Independent of Music_Player_Vertical_Distance.
        /// </summary>
        private string _soundmutebuttonvertdistance = "";
        public string soundmutebuttonvertdistance
        {
            get { return _soundmutebuttonvertdistance; }
            set
            {
                if (value == null) return;
                if (_soundmutebuttonvertdistance != value)
                {
                    _soundmutebuttonvertdistance = value;
                    inif.IniWriteValue("Background Music Player Options", "Mute_Button_Vertical_Distance", soundmutebuttonvertdistance);
                    NotifyPropertyChanged("soundmutebuttonvertdistance");
                }
            }
        }

        /// <summary>
        /// Zero or negative text is written unchanged.
        /// </summary>
        private string _soundvolumesteps = "";
        public string soundvolumesteps
        {
            get { return _soundvolumesteps; }
            set
            {
                if (value == null) return;
                if (_soundvolumesteps != value)
                {
                    _soundvolumesteps = value;
                    inif.IniWriteValue("Background Music Player Options", "Volume_Steps", soundvolumesteps);
                    NotifyPropertyChanged("soundvolumesteps");
                }
            }
        }

        private string _soundsinglebarwidth = "";
        public string soundsinglebarwidth
        {
            get { return _soundsinglebarwidth; }
            set
            {
                if (value == null) return;
                if (_soundsinglebarwidth != value)
                {
                    _soundsinglebarwidth = value;
                    inif.IniWriteValue("Background Music Player Options", "Single_Bar_Width", soundsinglebarwidth);
                    NotifyPropertyChanged("soundsinglebarwidth");
                }
            }
        }

        private string _soundsinglebarheight = "";
        public string soundsinglebarheight
        {
            get { return _soundsinglebarheight; }
            set
            {
                if (value == null) return;
                if (_soundsinglebarheight != value)
                {
                    _soundsinglebarheight = value;
                    inif.IniWriteValue("Background Music Player Options", "Single_Bar_Height", soundsinglebarheight);
                    NotifyPropertyChanged("soundsinglebarheight");
                }
            }
        }

        private string _soundsinglebarspacing = "";
        public string soundsinglebarspacing
        {
            get { return _soundsinglebarspacing; }
            set
            {
                if (value == null) return;
                if (_soundsinglebarspacing != value)
                {
                    _soundsinglebarspacing = value;
                    inif.IniWriteValue("Background Music Player Options", "Single_Bar_Spacing", soundsinglebarspacing);
                    NotifyPropertyChanged("soundsinglebarspacing");
                }
            }
        }

        /// <summary>
        /// Not checked against the single bar height.
        /// </summary>
        private string _soundheightdiffbetweenbars = "";
        public string soundheightdiffbetweenbars
        {
            get { return _soundheightdiffbetweenbars; }
            set
            {
                if (value == null) return;
                if (_soundheightdiffbetweenbars != value)
                {
                    _soundheightdiffbetweenbars = value;
                    inif.IniWriteValue("Background Music Player Options", "Height_Diff_Between_Bars", soundheightdiffbetweenbars);
                    NotifyPropertyChanged("soundheightdiffbetweenbars");
                }
            }
        }

        /// <summary>
        /// This Selected_Color differs from MainBar_Text_Selected_Color in Main Menu Appearance
        /// Options.
        /// </summary>
        private string _soundselectedcolor = "";
        public string soundselectedcolor
        {
            get { return _soundselectedcolor; }
            set
            {
                if (value == null) return;
                if (_soundselectedcolor != value)
                {
                    _soundselectedcolor = value;
                    inif.IniWriteValue("Background Music Player Options", "Selected_Color", soundselectedcolor);
                    NotifyPropertyChanged("soundselectedcolor");
                }
            }
        }

        /// <summary>
        /// Disabled_Color exists only in this section.
        /// </summary>
        private string _sounddisabledcolor = "";
        public string sounddisabledcolor
        {
            get { return _sounddisabledcolor; }
            set
            {
                if (value == null) return;
                if (_sounddisabledcolor != value)
                {
                    _sounddisabledcolor = value;
                    inif.IniWriteValue("Background Music Player Options", "Disabled_Color", sounddisabledcolor);
                    NotifyPropertyChanged("sounddisabledcolor");
                }
            }
        }

        // Sound Menu Music Player

        private string _soundspacebetweenbarbitmap = "";
        /// <summary>
        /// Still written to Background Music Player Options, like the block above.
        /// </summary>
        public string soundspacebetweenbarbitmap
        {
            get { return _soundspacebetweenbarbitmap; }
            set
            {
                if (value == null) return;
                if (_soundspacebetweenbarbitmap != value)
                {
                    _soundspacebetweenbarbitmap = value;
                    inif.IniWriteValue("Background Music Player Options", "Space_Between_Bar_Bitmap", soundspacebetweenbarbitmap);
                    NotifyPropertyChanged("soundspacebetweenbarbitmap");
                }
            }
        }

        private string _sounddistancetosoundlevel = "";
        public string sounddistancetosoundlevel
        {
            get { return _sounddistancetosoundlevel; }
            set
            {
                if (value == null) return;
                if (_sounddistancetosoundlevel != value)
                {
                    _sounddistancetosoundlevel = value;
                    inif.IniWriteValue("Background Music Player Options", "Distance_to_Sound_Level", sounddistancetosoundlevel);
                    NotifyPropertyChanged("sounddistancetosoundlevel");
                }
            }
        }

        /// <summary>
        /// Volume_Level also exists in Video Player Options; this one belongs to the music player.
        /// </summary>
        private string _soundmusicplayervolumelevel = "";
        public string soundmusicplayervolumelevel
        {
            get { return _soundmusicplayervolumelevel; }
            set
            {
                if (value == null) return;
                if (_soundmusicplayervolumelevel != value)
                {
                    _soundmusicplayervolumelevel = value;
                    inif.IniWriteValue("Background Music Player Options", "Volume_Level", soundmusicplayervolumelevel);
                    NotifyPropertyChanged("soundmusicplayervolumelevel");
                }
            }
        }

        #endregion

        #region Fullscreen Player Options

        /// <summary>
        /// The step count is kept as text and not parsed here.
        /// </summary>
        private string _zoomsteps = "";
        public string zoomsteps
        {
            get { return _zoomsteps; }
            set
            {
                if (value == null) return;
                if (_zoomsteps != value)
                {
                    _zoomsteps = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Zoom_Steps", zoomsteps);
                    NotifyPropertyChanged("zoomsteps");
                }
            }
        }

        private string _pansteps = "";
        public string pansteps
        {
            get { return _pansteps; }
            set
            {
                if (value == null) return;
                if (_pansteps != value)
                {
                    _pansteps = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Pan_Steps", pansteps);
                    NotifyPropertyChanged("pansteps");
                }
            }
        }

        /// <summary>
        /// The key is just Margin within Fullscreen Player Options.
        /// </summary>
        private string _fullscreenmargin = "";
        public string fullscreenmargin
        {
            get { return _fullscreenmargin; }
            set
            {
                if (value == null) return;
                if (_fullscreenmargin != value)
                {
                    _fullscreenmargin = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Margin", fullscreenmargin);
                    NotifyPropertyChanged("fullscreenmargin");
                }
            }
        }

        /// <summary>
        /// The BackgroundBrush key also appears in Settings Appearance Options, and the section
        /// decides which one is written.
        /// </summary>
        private string _fullscreenbgbrush = "";
        public string fullscreenbgbrush
        {
            get { return _fullscreenbgbrush; }
            set
            {
                if (value == null) return;
                if (_fullscreenbgbrush != value)
                {
                    _fullscreenbgbrush = value;
                    inif.IniWriteValue("Fullscreen Player Options", "BackgroundBrush", fullscreenbgbrush);
                    NotifyPropertyChanged("fullscreenbgbrush");
                }
            }
        }

        /// <summary>
        /// Radius_from_Rounded_Corners also appears in Settings Appearance Options; this one
        /// belongs to the fullscreen player.
        /// </summary>
        private string _fullscreenradiusroundedcorners = "";
        public string fullscreenradiusroundedcorners
        {
            get { return _fullscreenradiusroundedcorners; }
            set
            {
                if (value == null) return;
                if (_fullscreenradiusroundedcorners != value)
                {
                    _fullscreenradiusroundedcorners = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Radius_from_Rounded_Corners", fullscreenradiusroundedcorners);
                    NotifyPropertyChanged("fullscreenradiusroundedcorners");
                }
            }
        }

        private string _fullscreenlegendtextfontsize = "";
        public string fullscreenlegendtextfontsize
        {
            get { return _fullscreenlegendtextfontsize; }
            set
            {
                if (value == null) return;
                if (_fullscreenlegendtextfontsize != value)
                {
                    _fullscreenlegendtextfontsize = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Legend_Text_Font_Size", fullscreenlegendtextfontsize);
                    NotifyPropertyChanged("fullscreenlegendtextfontsize");
                }
            }
        }

        private string _fullscreenlegendtextfontcolor = "";
        public string fullscreenlegendtextfontcolor
        {
            get { return _fullscreenlegendtextfontcolor; }
            set
            {
                if (value == null) return;
                if (_fullscreenlegendtextfontcolor != value)
                {
                    _fullscreenlegendtextfontcolor = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Legend_Text_Font_Color", fullscreenlegendtextfontcolor);
                    NotifyPropertyChanged("fullscreenlegendtextfontcolor");
                }
            }
        }

        /// <summary>
        /// The key is plural, Legend_Text_Brushes, unlike the property name.
        /// </summary>
        private string _fullscreenlegendtextbrush = "";
        public string fullscreenlegendtextbrush
        {
            get { return _fullscreenlegendtextbrush; }
            set
            {
                if (value == null) return;
                if (_fullscreenlegendtextbrush != value)
                {
                    _fullscreenlegendtextbrush = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Legend_Text_Brushes", fullscreenlegendtextbrush);
                    NotifyPropertyChanged("fullscreenlegendtextbrush");
                }
            }
        }

        /// <summary>
        /// No unit or range is enforced here.
        /// </summary>
        private string _fullscreenhelptexttimer = "";
        public string fullscreenhelptexttimer
        {
            get { return _fullscreenhelptexttimer; }
            set
            {
                if (value == null) return;
                if (_fullscreenhelptexttimer != value)
                {
                    _fullscreenhelptexttimer = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Help_Text_Timer", fullscreenhelptexttimer);
                    NotifyPropertyChanged("fullscreenhelptexttimer");
                }
            }
        }

        private string _delaytosendkeys = "";
        public string delaytosendkeys
        {
            get { return _delaytosendkeys; }
            set
            {
                if (value == null) return;
                if (_delaytosendkeys != value)
                {
                    _delaytosendkeys = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Delay_to_Send_Keys", delaytosendkeys);
                    NotifyPropertyChanged("delaytosendkeys");
                }
            }
        }

        /// <summary>
        /// A separate key from Delay_to_Send_Keys; each is written on its own.
        /// </summary>
        private string _setkeydelay = "";
        public string setkeydelay
        {
            get { return _setkeydelay; }
            set
            {
                if (value == null) return;
                if (_setkeydelay != value)
                {
                    _setkeydelay = value;
                    inif.IniWriteValue("Fullscreen Player Options", "Set_Key_Delay", setkeydelay);
                    NotifyPropertyChanged("setkeydelay");
                }
            }
        }

        #endregion

        #region Save and Load Menu Options

        /// <summary>
        /// The key reads Vertical_Label_Dist here, unlike Vertical_Distance_Between_Labels in other
        /// sections.
        /// </summary>
        private string _saveloadVerticalLabelDist = "";
        public string saveloadVerticalLabelDist
        {
            get { return _saveloadVerticalLabelDist; }
            set
            {
                if (value == null) return;
                if (_saveloadVerticalLabelDist != value)
                {
                    _saveloadVerticalLabelDist = value;
                    inif.IniWriteValue("Save and Load Menu Options", "Vertical_Label_Dist", saveloadVerticalLabelDist);
                    NotifyPropertyChanged("saveloadVerticalLabelDist");
                }
            }
        }

        /// <summary>
        /// Horizontal_Margin appears in several sections, and only the section name keeps them
        /// apart.
        /// </summary>
        private string _saveloadHorizontalMargin = "";
        public string saveloadHorizontalMargin
        {
            get { return _saveloadHorizontalMargin; }
            set
            {
                if (value == null) return;
                if (_saveloadHorizontalMargin != value)
                {
                    _saveloadHorizontalMargin = value;
                    inif.IniWriteValue("Save and Load Menu Options", "Horizontal_Margin", saveloadHorizontalMargin);
                    NotifyPropertyChanged("saveloadHorizontalMargin");
                }
            }
        }

        /// <summary>
        /// Vertical_Margin is shared by name with many sections; this one belongs to Save and Load.
        /// </summary>
        private string _saveloadVerticalMargin = "";
        public string saveloadVerticalMargin
        {
            get { return _saveloadVerticalMargin; }
            set
            {
                if (value == null) return;
                if (_saveloadVerticalMargin != value)
                {
                    _saveloadVerticalMargin = value;
                    inif.IniWriteValue("Save and Load Menu Options", "Vertical_Margin", saveloadVerticalMargin);
                    NotifyPropertyChanged("saveloadVerticalMargin");
                }
            }
        }

        private string _saveloadenablescreenshot = "";
        public string saveloadenablescreenshot
        {
            get { return _saveloadenablescreenshot; }
            set
            {
                if (value == null) return;
                if (_saveloadenablescreenshot != value)
                {
                    _saveloadenablescreenshot = value;
                    inif.IniWriteValue("Save and Load Menu Options", "Enable_Screenshot", saveloadenablescreenshot);
                    NotifyPropertyChanged("saveloadenablescreenshot");
                }
            }
        }

        #endregion

        #region Change Disc Menu Options

        /// <summary>
        /// No preset list exists for this value, so any text is written.
        /// </summary>
        private string _selecteddisceffect = "";
        public string selecteddisceffect
        {
            get { return _selecteddisceffect; }
            set
            {
                if (value == null) return;
                if (_selecteddisceffect != value)
                {
                    _selecteddisceffect = value;
                    inif.IniWriteValue("Change Disc Menu Options", "Selected_Disc_Effect", selecteddisceffect);
                    NotifyPropertyChanged("selecteddisceffect");
                }
            }
        }

        private string _usegameartfordisc = "";
        public string usegameartfordisc
        {
            get { return _usegameartfordisc; }
            set
            {
                if (value == null) return;
                if (_usegameartfordisc != value)
                {
                    _usegameartfordisc = value;
                    inif.IniWriteValue("Change Disc Menu Options", "Use_Game_Art_For_Disc", usegameartfordisc);
                    NotifyPropertyChanged("usegameartfordisc");
                }
            }
        }

        private string _changediscverticalmargin = "";
        public string changediscverticalmargin
        {
            get { return _changediscverticalmargin; }
            set
            {
                if (value == null) return;
                if (_changediscverticalmargin != value)
                {
                    _changediscverticalmargin = value;
                    inif.IniWriteValue("Change Disc Menu Options", "Vertical_Margin", changediscverticalmargin);
                    NotifyPropertyChanged("changediscverticalmargin");
                }
            }
        }

        /// <summary>
        /// The property says text-to-image distance, while the key is the shorter Dist_Text_Image.
        /// </summary>
        private string _changedisctextdisttoimage = "";
        public string changedisctextdisttoimage
        {
            get { return _changedisctextdisttoimage; }
            set
            {
                if (value == null) return;
                if (_changedisctextdisttoimage != value)
                {
                    _changedisctextdisttoimage = value;
                    inif.IniWriteValue("Change Disc Menu Options", "Dist_Text_Image", changedisctextdisttoimage);
                    NotifyPropertyChanged("changedisctextdisttoimage");
                }
            }
        }

        private string _changediscsidepadding = "";
        public string changediscsidepadding
        {
            get { return _changediscsidepadding; }
            set
            {
                if (value == null) return;
                if (_changediscsidepadding != value)
                {
                    _changediscsidepadding = value;
                    inif.IniWriteValue("Change Disc Menu Options", "Side_Padding", changediscsidepadding);
                    NotifyPropertyChanged("changediscsidepadding");
                }
            }
        }

        #endregion

        #region Video Player Options

        /// <summary>
        /// Written whole as one string, with no splitting or checking.
        /// </summary>
        private string _supportedvideos = "";
        public string supportedvideos
        {
            get { return _supportedvideos; }
            set
            {
                if (value == null) return;
                if (_supportedvideos != value)
                {
                    _supportedvideos = value;
                    inif.IniWriteValue("Video Player Options", "Supported_Videos", supportedvideos);
                    NotifyPropertyChanged("supportedvideos");
                }
            }
        }

        /// <summary>
        /// This is the video Enable_Loop, kept separate from the music player's by section.
        /// </summary>
        private string _videosenableloop = "";
        public string videosenableloop
        {
            get { return _videosenableloop; }
            set
            {
                if (value == null) return;
                if (_videosenableloop != value)
                {
                    _videosenableloop = value;
                    inif.IniWriteValue("Video Player Options", "Enable_Loop", videosenableloop);
                    NotifyPropertyChanged("videosenableloop");
                }
            }
        }

        /// <summary>
        /// Seconds are kept as text and not parsed.
        /// </summary>
        private string _videosecstofforrwd = "";
        public string videosecstofforrwd
        {
            get { return _videosecstofforrwd; }
            set
            {
                if (value == null) return;
                if (_videosecstofforrwd != value)
                {
                    _videosecstofforrwd = value;
                    inif.IniWriteValue("Video Player Options", "Seconds_to_FF_or_RWD", videosecstofforrwd);
                    NotifyPropertyChanged("videosecstofforrwd");
                }
            }
        }

        /// <summary>
        /// The key carries a Video_ prefix, unlike the plain Vertical_Margin keys of other
        /// sections.
        /// </summary>
        private string _videoverticalmargin = "";
        public string videoverticalmargin
        {
            get { return _videoverticalmargin; }
            set
            {
                if (value == null) return;
                if (_videoverticalmargin != value)
                {
                    _videoverticalmargin = value;
                    inif.IniWriteValue("Video Player Options", "Video_Vertical_Margin", videoverticalmargin);
                    NotifyPropertyChanged("videoverticalmargin");
                }
            }
        }

        /// <summary>
        /// Likewise prefixed, as Video_Horizontal_Margin.
        /// </summary>
        private string _videohorizontalmargin = "";
        public string videohorizontalmargin
        {
            get { return _videohorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_videohorizontalmargin != value)
                {
                    _videohorizontalmargin = value;
                    inif.IniWriteValue("Video Player Options", "Video_Horizontal_Margin", videohorizontalmargin);
                    NotifyPropertyChanged("videohorizontalmargin");
                }
            }
        }

        /// <summary>
        /// Vertical_Distance_Between_Labels also appears in other menu sections.
        /// </summary>
        private string _videovertdistancebetweenlabels = "";
        public string videovertdistancebetweenlabels
        {
            get { return _videovertdistancebetweenlabels; }
            set
            {
                if (value == null) return;
                if (_videovertdistancebetweenlabels != value)
                {
                    _videovertdistancebetweenlabels = value;
                    inif.IniWriteValue("Video Player Options", "Vertical_Distance_Between_Labels", videovertdistancebetweenlabels);
                    NotifyPropertyChanged("videovertdistancebetweenlabels");
                }
            }
        }

        /// <summary>
        /// This is the video player's Button_Growing_Velocity, separate from the sound menu one.
        /// </summary>
        private string _videobuttongrowvelocity = "";
        public string videobuttongrowvelocity
        {
            get { return _videobuttongrowvelocity; }
            set
            {
                if (value == null) return;
                if (_videobuttongrowvelocity != value)
                {
                    _videobuttongrowvelocity = value;
                    inif.IniWriteValue("Video Player Options", "Button_Growing_Velocity", videobuttongrowvelocity);
                    NotifyPropertyChanged("videobuttongrowvelocity");
                }
            }
        }

        private string _videosizeofvideoplayerbuttons = "";
        public string videosizeofvideoplayerbuttons
        {
            get { return _videosizeofvideoplayerbuttons; }
            set
            {
                if (value == null) return;
                if (_videosizeofvideoplayerbuttons != value)
                {
                    _videosizeofvideoplayerbuttons = value;
                    inif.IniWriteValue("Video Player Options", "Size_of_Video_Player_Buttons", videosizeofvideoplayerbuttons);
                    NotifyPropertyChanged("videosizeofvideoplayerbuttons");
                }
            }
        }

        private string _videospacebetweenvideoplayerbuttons = "";
        public string videospacebetweenvideoplayerbuttons
        {
            get { return _videospacebetweenvideoplayerbuttons; }
            set
            {
                if (value == null) return;
                if (_videospacebetweenvideoplayerbuttons != value)
                {
                    _videospacebetweenvideoplayerbuttons = value;
                    inif.IniWriteValue("Video Player Options", "Space_Between_Video_Player_Buttons", videospacebetweenvideoplayerbuttons);
                    NotifyPropertyChanged("videospacebetweenvideoplayerbuttons");
                }
            }
        }

        private string _videospacebetweenlabelandbuttons = "";
        public string videospacebetweenlabelandbuttons
        {
            get { return _videospacebetweenlabelandbuttons; }
            set
            {
                if (value == null) return;
                if (_videospacebetweenlabelandbuttons != value)
                {
                    _videospacebetweenlabelandbuttons = value;
                    inif.IniWriteValue("Video Player Options", "Space_Between_Label_and_Buttons", videospacebetweenlabelandbuttons);
                    NotifyPropertyChanged("videospacebetweenlabelandbuttons");
                }
            }
        }

        /// <summary>
        /// This is the video Volume_Level, separate from the music player's by section.
        /// </summary>
        private string _videosplayervolumelevel = "";
        public string videosplayervolumelevel
        {
            get { return _videosplayervolumelevel; }
            set
            {
                if (value == null) return;
                if (_videosplayervolumelevel != value)
                {
                    _videosplayervolumelevel = value;
                    inif.IniWriteValue("Video Player Options", "Volume_Level", videosplayervolumelevel);
                    NotifyPropertyChanged("videosplayervolumelevel");
                }
            }
        }

        #endregion

        #region High Score Menu Options

        /// <summary>
        /// Free text written as given; only null is refused.
        /// </summary>
        private string _highlightedplayername = "";
        public string highlightedplayername
        {
            get { return _highlightedplayername; }
            set
            {
                if (value == null) return;
                if (_highlightedplayername != value)
                {
                    _highlightedplayername = value;
                    inif.IniWriteValue("High Score Menu Options", "Highlighted_Player_Name", highlightedplayername);
                    NotifyPropertyChanged("highlightedplayername");
                }
            }
        }

        private string _highscorehlplayerfontcolor = "";
        public string highscorehlplayerfontcolor
        {
            get { return _highscorehlplayerfontcolor; }
            set
            {
                if (value == null) return;
                if (_highscorehlplayerfontcolor != value)
                {
                    _highscorehlplayerfontcolor = value;
                    inif.IniWriteValue("High Score Menu Options", "Highlighted_Player_Font_Color", highscorehlplayerfontcolor);
                    NotifyPropertyChanged("highscorehlplayerfontcolor");
                }
            }
        }

        /// <summary>
        /// The Font_Size key is shared by name with Start/Exit Menu Options.
        /// </summary>
        private string _highscorefontsize = "";
        public string highscorefontsize
        {
            get { return _highscorefontsize; }
            set
            {
                if (value == null) return;
                if (_highscorefontsize != value)
                {
                    _highscorefontsize = value;
                    inif.IniWriteValue("High Score Menu Options", "Font_Size", highscorefontsize);
                    NotifyPropertyChanged("highscorefontsize");
                }
            }
        }

        /// <summary>
        /// Font_Color is also a Start/Exit Menu Options key.
        /// </summary>
        private string _highscorefontcolor = "";
        public string highscorefontcolor
        {
            get { return _highscorefontcolor; }
            set
            {
                if (value == null) return;
                if (_highscorefontcolor != value)
                {
                    _highscorefontcolor = value;
                    inif.IniWriteValue("High Score Menu Options", "Font_Color", highscorefontcolor);
                    NotifyPropertyChanged("highscorefontcolor");
                }
            }
        }

        /// <summary>
        /// Title_Font_Color also exists in Statistics Menu Options.
        /// </summary>
        private string _highscoretitlefontcolor = "";
        public string highscoretitlefontcolor
        {
            get { return _highscoretitlefontcolor; }
            set
            {
                if (value == null) return;
                if (_highscoretitlefontcolor != value)
                {
                    _highscoretitlefontcolor = value;
                    inif.IniWriteValue("High Score Menu Options", "Title_Font_Color", highscoretitlefontcolor);
                    NotifyPropertyChanged("highscoretitlefontcolor");
                }
            }
        }

        /// <summary>
        /// Title_Font_Size also exists in Statistics Menu Options.
        /// </summary>
        private string _highscoretitlefontsize = "";
        public string highscoretitlefontsize
        {
            get { return _highscoretitlefontsize; }
            set
            {
                if (value == null) return;
                if (_highscoretitlefontsize != value)
                {
                    _highscoretitlefontsize = value;
                    inif.IniWriteValue("High Score Menu Options", "Title_Font_Size", highscoretitlefontsize);
                    NotifyPropertyChanged("highscoretitlefontsize");
                }
            }
        }

        private string _highscoreselectedfontcolor = "";
        public string highscoreselectedfontcolor
        {
            get { return _highscoreselectedfontcolor; }
            set
            {
                if (value == null) return;
                if (_highscoreselectedfontcolor != value)
                {
                    _highscoreselectedfontcolor = value;
                    inif.IniWriteValue("High Score Menu Options", "Selected_Font_Color", highscoreselectedfontcolor);
                    NotifyPropertyChanged("highscoreselectedfontcolor");
                }
            }
        }

        private string _highscoresuperiormargin = "";
        public string highscoresuperiormargin
        {
            get { return _highscoresuperiormargin; }
            set
            {
                if (value == null) return;
                if (_highscoresuperiormargin != value)
                {
                    _highscoresuperiormargin = value;
                    inif.IniWriteValue("High Score Menu Options", "Superior_Margin", highscoresuperiormargin);
                    NotifyPropertyChanged("highscoresuperiormargin");
                }
            }
        }

        /// <summary>
        /// Fullscreen_Width also exists in Statistics Menu Options.
        /// </summary>
        private string _highscorefullscreenwidth = "";
        public string highscorefullscreenwidth
        {
            get { return _highscorefullscreenwidth; }
            set
            {
                if (value == null) return;
                if (_highscorefullscreenwidth != value)
                {
                    _highscorefullscreenwidth = value;
                    inif.IniWriteValue("High Score Menu Options", "Fullscreen_Width", highscorefullscreenwidth);
                    NotifyPropertyChanged("highscorefullscreenwidth");
                }
            }
        }

        #endregion

        #region Start/Exit Menu Options

        /// <summary>
        /// Display text is written as given. Empty text is written too; only null is ignored.
        /// </summary>
        private string _loadingtext = "";
        public string loadingtext
        {
            get { return _loadingtext; }
            set
            {
                if (value == null) return;
                if (_loadingtext != value)
                {
                    _loadingtext = value;
                    inif.IniWriteValue("Start/Exit Menu Options", "Loading_Text", loadingtext);
                    NotifyPropertyChanged("loadingtext");
                }
            }
        }

        /// <summary>
        /// Follows the same rule as the loading text.
        /// </summary>
        private string _exitingtext = "";
        public string exitingtext
        {
            get { return _exitingtext; }
            set
            {
                if (value == null) return;
                if (_exitingtext != value)
                {
                    _exitingtext = value;
                    inif.IniWriteValue("Start/Exit Menu Options", "Exiting_Text", exitingtext);
                    NotifyPropertyChanged("exitingtext");
                }
            }
        }

        private string _textmargin = "";
        public string textmargin
        {
            get { return _textmargin; }
            set
            {
                if (value == null) return;
                if (_textmargin != value)
                {
                    _textmargin = value;
                    inif.IniWriteValue("Start/Exit Menu Options", "Text_Margin", textmargin);
                    NotifyPropertyChanged("textmargin");
                }
            }
        }

        /// <summary>
        /// The section name includes a slash and is written exactly as Start/Exit Menu Options.
        /// </summary>
        private string _startexitfont = "";
        public string startexitfont
        {
            get { return _startexitfont; }
            set
            {
                if (value == null) return;
                if (_startexitfont != value)
                {
                    _startexitfont = value;
                    inif.IniWriteValue("Start/Exit Menu Options", "Font", startexitfont);
                    NotifyPropertyChanged("startexitfont");
                }
            }
        }

        /// <summary>
        /// This Font_Size belongs to Start/Exit, not the High Score section.
        /// </summary>
        private string _startexitfontsize = "";
        public string startexitfontsize
        {
            get { return _startexitfontsize; }
            set
            {
                if (value == null) return;
                if (_startexitfontsize != value)
                {
                    _startexitfontsize = value;
                    inif.IniWriteValue("Start/Exit Menu Options", "Font_Size", startexitfontsize);
                    NotifyPropertyChanged("startexitfontsize");
                }
            }
        }

        /// <summary>
        /// This Font_Color belongs to Start/Exit, not the High Score section.
        /// </summary>
        private string _startexitfontcolor = "";
        public string startexitfontcolor
        {
            get { return _startexitfontcolor; }
            set
            {
                if (value == null) return;
                if (_startexitfontcolor != value)
                {
                    _startexitfontcolor = value;
                    inif.IniWriteValue("Start/Exit Menu Options", "Font_Color", startexitfontcolor);
                    NotifyPropertyChanged("startexitfontcolor");
                }
            }
        }

        #endregion

        #region Settings Appearance Options

        /// <summary>
        /// A plain Width key, scoped only by the Settings Appearance Options section.
        /// </summary>
        private string _appearancewidth = "";
        public string appearancewidth
        {
            get { return _appearancewidth; }
            set
            {
                if (value == null) return;
                if (_appearancewidth != value)
                {
                    _appearancewidth = value;
                    inif.IniWriteValue("Settings Appearance Options", "Width", appearancewidth);
                    NotifyPropertyChanged("appearancewidth");
                }
            }
        }

        /// <summary>
        /// A plain Height key, written independently of Width.
        /// </summary>
        private string _appearanceheight = "";
        public string appearanceheight
        {
            get { return _appearanceheight; }
            set
            {
                if (value == null) return;
                if (_appearanceheight != value)
                {
                    _appearanceheight = value;
                    inif.IniWriteValue("Settings Appearance Options", "Height", appearanceheight);
                    NotifyPropertyChanged("appearanceheight");
                }
            }
        }

        /// <summary>
        /// The BackgroundBrush key is shared by name with Fullscreen Player Options.
        /// </summary>
        private string _appearancebgbrush = "";
        public string appearancebgbrush
        {
            get { return _appearancebgbrush; }
            set
            {
                if (value == null) return;
                if (_appearancebgbrush != value)
                {
                    _appearancebgbrush = value;
                    inif.IniWriteValue("Settings Appearance Options", "BackgroundBrush", appearancebgbrush);
                    NotifyPropertyChanged("appearancebgbrush");
                }
            }
        }

        /// <summary>
        /// Appearance_Delay and Appearance_Duration are separate keys.
        /// </summary>
        private string _appearancedelay = "";
        public string appearancedelay
        {
            get { return _appearancedelay; }
            set
            {
                if (value == null) return;
                if (_appearancedelay != value)
                {
                    _appearancedelay = value;
                    inif.IniWriteValue("Settings Appearance Options", "Appearance_Delay", appearancedelay);
                    NotifyPropertyChanged("appearancedelay");
                }
            }
        }

        /// <summary>
        /// The key Chamfer_TopRight_Corner_Size orders its words differently from the property
        /// name.
        /// </summary>
        private string _appearancetoprightchamfersize = "";
        public string appearancetoprightchamfersize
        {
            get { return _appearancetoprightchamfersize; }
            set
            {
                if (value == null) return;
                if (_appearancetoprightchamfersize != value)
                {
                    _appearancetoprightchamfersize = value;
                    inif.IniWriteValue("Settings Appearance Options", "Chamfer_TopRight_Corner_Size", appearancetoprightchamfersize);
                    NotifyPropertyChanged("appearancetoprightchamfersize");
                }
            }
        }

        /// <summary>
        /// Selected_Brush also appears in several menu sections.
        /// </summary>
        private string _appearanceselectedbrush = "";
        public string appearanceselectedbrush
        {
            get { return _appearanceselectedbrush; }
            set
            {
                if (value == null) return;
                if (_appearanceselectedbrush != value)
                {
                    _appearanceselectedbrush = value;
                    inif.IniWriteValue("Settings Appearance Options", "Selected_Brush", appearanceselectedbrush);
                    NotifyPropertyChanged("appearanceselectedbrush");
                }
            }
        }

        private string _appearancedisabledbrush = "";
        public string appearancedisabledbrush
        {
            get { return _appearancedisabledbrush; }
            set
            {
                if (value == null) return;
                if (_appearancedisabledbrush != value)
                {
                    _appearancedisabledbrush = value;
                    inif.IniWriteValue("Settings Appearance Options", "Disabled_Brush", appearancedisabledbrush);
                    NotifyPropertyChanged("appearancedisabledbrush");
                }
            }
        }

        private string _appearancecontentfont = "";
        public string appearancecontentfont
        {
            get { return _appearancecontentfont; }
            set
            {
                if (value == null) return;
                if (_appearancecontentfont != value)
                {
                    _appearancecontentfont = value;
                    inif.IniWriteValue("Settings Appearance Options", "Content_Font", appearancecontentfont);
                    NotifyPropertyChanged("appearancecontentfont");
                }
            }
        }

        private string _appearancecontentfontsize = "";
        public string appearancecontentfontsize
        {
            get { return _appearancecontentfontsize; }
            set
            {
                if (value == null) return;
                if (_appearancecontentfontsize != value)
                {
                    _appearancecontentfontsize = value;
                    inif.IniWriteValue("Settings Appearance Options", "Content_Font_Size", appearancecontentfontsize);
                    NotifyPropertyChanged("appearancecontentfontsize");
                }
            }
        }

        /// <summary>
        /// A separate key from Content_Font_Size; setting one does not change the other.
        /// </summary>
        private string _appearancecontentsmallfontsize = "";
        public string appearancecontentsmallfontsize
        {
            get { return _appearancecontentsmallfontsize; }
            set
            {
                if (value == null) return;
                if (_appearancecontentsmallfontsize != value)
                {
                    _appearancecontentsmallfontsize = value;
                    inif.IniWriteValue("Settings Appearance Options", "Content_Small_Font_Size", appearancecontentsmallfontsize);
                    NotifyPropertyChanged("appearancecontentsmallfontsize");
                }
            }
        }

        private string _appearancemintextboxwidth = "";
        public string appearancemintextboxwidth
        {
            get { return _appearancemintextboxwidth; }
            set
            {
                if (value == null) return;
                if (_appearancemintextboxwidth != value)
                {
                    _appearancemintextboxwidth = value;
                    inif.IniWriteValue("Settings Appearance Options", "Min_TextBox_Width", appearancemintextboxwidth);
                    NotifyPropertyChanged("appearancemintextboxwidth");
                }
            }
        }

        /// <summary>
        /// Radius_from_Rounded_Corners is shared by name with Fullscreen Player Options.
        /// </summary>
        private string _appearanceradiusroundedcorners = "";
        public string appearanceradiusroundedcorners
        {
            get { return _appearanceradiusroundedcorners; }
            set
            {
                if (value == null) return;
                if (_appearanceradiusroundedcorners != value)
                {
                    _appearanceradiusroundedcorners = value;
                    inif.IniWriteValue("Settings Appearance Options", "Radius_from_Rounded_Corners", appearanceradiusroundedcorners);
                    NotifyPropertyChanged("appearanceradiusroundedcorners");
                }
            }
        }

        private string _appearancelabelfont = "";
        public string appearancelabelfont
        {
            get { return _appearancelabelfont; }
            set
            {
                if (value == null) return;
                if (_appearancelabelfont != value)
                {
                    _appearancelabelfont = value;
                    inif.IniWriteValue("Settings Appearance Options", "Label_Font", appearancelabelfont);
                    NotifyPropertyChanged("appearancelabelfont");
                }
            }
        }

        private string _appearancelabelfontsize = "";
        public string appearancelabelfontsize
        {
            get { return _appearancelabelfontsize; }
            set
            {
                if (value == null) return;
                if (_appearancelabelfontsize != value)
                {
                    _appearancelabelfontsize = value;
                    inif.IniWriteValue("Settings Appearance Options", "Label_Font_Size", appearancelabelfontsize);
                    NotifyPropertyChanged("appearancelabelfontsize");
                }
            }
        }

        private string _appearanceadditionaltextmargincontour = "";
        public string appearanceadditionaltextmargincontour
        {
            get { return _appearanceadditionaltextmargincontour; }
            set
            {
                if (value == null) return;
                if (_appearanceadditionaltextmargincontour != value)
                {
                    _appearanceadditionaltextmargincontour = value;
                    inif.IniWriteValue("Settings Appearance Options", "Additional_Text_Margin_Contour", appearanceadditionaltextmargincontour);
                    NotifyPropertyChanged("appearanceadditionaltextmargincontour");
                }
            }
        }

        private string _appearancehelpfont = "";
        public string appearancehelpfont
        {
            get { return _appearancehelpfont; }
            set
            {
                if (value == null) return;
                if (_appearancehelpfont != value)
                {
                    _appearancehelpfont = value;
                    inif.IniWriteValue("Settings Appearance Options", "Help_Font", appearancehelpfont);
                    NotifyPropertyChanged("appearancehelpfont");
                }
            }
        }

        private string _appearancehelpfontsize = "";
        public string appearancehelpfontsize
        {
            get { return _appearancehelpfontsize; }
            set
            {
                if (value == null) return;
                if (_appearancehelpfontsize != value)
                {
                    _appearancehelpfontsize = value;
                    inif.IniWriteValue("Settings Appearance Options", "Help_Font_Size", appearancehelpfontsize);
                    NotifyPropertyChanged("appearancehelpfontsize");
                }
            }
        }

        /// <summary>
        /// No unit is enforced here.
        /// </summary>
        private string _appearanceduration = "";
        public string appearanceduration
        {
            get { return _appearanceduration; }
            set
            {
                if (value == null) return;
                if (_appearanceduration != value)
                {
                    _appearanceduration = value;
                    inif.IniWriteValue("Settings Appearance Options", "Appearance_Duration", appearanceduration);
                    NotifyPropertyChanged("appearanceduration");
                }
            }
        }

        #endregion

        #region Artwork Menu Options

        /// <summary>
        /// The margin, brush and distance keys in this section repeat by name in the Guides,
        /// History and Controller sections.
        /// </summary>
        private string _artworkverticalmargin = "";
        public string artworkverticalmargin
        {
            get { return _artworkverticalmargin; }
            set
            {
                if (value == null) return;
                if (_artworkverticalmargin != value)
                {
                    _artworkverticalmargin = value;
                    inif.IniWriteValue("Artwork Menu Options", "Vertical_Margin", artworkverticalmargin);
                    NotifyPropertyChanged("artworkverticalmargin");
                }
            }
        }

        private string _artworkhorizontalmargin = "";
        public string artworkhorizontalmargin
        {
            get { return _artworkhorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_artworkhorizontalmargin != value)
                {
                    _artworkhorizontalmargin = value;
                    inif.IniWriteValue("Artwork Menu Options", "Horizontal_Margin", artworkhorizontalmargin);
                    NotifyPropertyChanged("artworkhorizontalmargin");
                }
            }
        }

        private string _artworkselectedbrush = "";
        public string artworkselectedbrush
        {
            get { return _artworkselectedbrush; }
            set
            {
                if (value == null) return;
                if (_artworkselectedbrush != value)
                {
                    _artworkselectedbrush = value;
                    inif.IniWriteValue("Artwork Menu Options", "Selected_Brush", artworkselectedbrush);
                    NotifyPropertyChanged("artworkselectedbrush");
                }
            }
        }

        private string _artworkvertdistancebetweenlabels = "";
        public string artworkvertdistancebetweenlabels
        {
            get { return _artworkvertdistancebetweenlabels; }
            set
            {
                if (value == null) return;
                if (_artworkvertdistancebetweenlabels != value)
                {
                    _artworkvertdistancebetweenlabels = value;
                    inif.IniWriteValue("Artwork Menu Options", "Vertical_Distance_Between_Labels", artworkvertdistancebetweenlabels);
                    NotifyPropertyChanged("artworkvertdistancebetweenlabels");
                }
            }
        }

        /// <summary>
        /// Horizontal_Distance_Between_Labels_Pages is also used by Guides and Controller.
        /// </summary>
        private string _artworkhorizdistbetweenlabelspages = "";
        public string artworkhorizdistbetweenlabelspages
        {
            get { return _artworkhorizdistbetweenlabelspages; }
            set
            {
                if (value == null) return;
                if (_artworkhorizdistbetweenlabelspages != value)
                {
                    _artworkhorizdistbetweenlabelspages = value;
                    inif.IniWriteValue("Artwork Menu Options", "Horizontal_Distance_Between_Labels_Pages", artworkhorizdistbetweenlabelspages);
                    NotifyPropertyChanged("artworkhorizdistbetweenlabelspages");
                }
            }
        }

        /// <summary>
        /// Horizontal_Distance_Between_Pages is also used by Guides, History and Controller.
        /// </summary>
        private string _artworkhorizdistbetweenpages = "";
        public string artworkhorizdistbetweenpages
        {
            get { return _artworkhorizdistbetweenpages; }
            set
            {
                if (value == null) return;
                if (_artworkhorizdistbetweenpages != value)
                {
                    _artworkhorizdistbetweenpages = value;
                    inif.IniWriteValue("Artwork Menu Options", "Horizontal_Distance_Between_Pages", artworkhorizdistbetweenpages);
                    NotifyPropertyChanged("artworkhorizdistbetweenpages");
                }
            }
        }

        /// <summary>
        /// Page_Number_Font_Color repeats in Guides, History and Controller.
        /// </summary>
        private string _artworkpagenumberfontcolor = "";
        public string artworkpagenumberfontcolor
        {
            get { return _artworkpagenumberfontcolor; }
            set
            {
                if (value == null) return;
                if (_artworkpagenumberfontcolor != value)
                {
                    _artworkpagenumberfontcolor = value;
                    inif.IniWriteValue("Artwork Menu Options", "Page_Number_Font_Color", artworkpagenumberfontcolor);
                    NotifyPropertyChanged("artworkpagenumberfontcolor");
                }
            }
        }

        #endregion

        #region Guides Menu Options

        /// <summary>
        /// Unlike most options, the Guides fields start as null rather than empty text, so their
        /// getters return null until a non-null value is assigned.
        /// </summary>
        private string _guidesverticalmargin;
        public string guidesverticalmargin
        {
            get { return _guidesverticalmargin; }
            set
            {
                if (value == null) return;
                if (_guidesverticalmargin != value)
                {
                    _guidesverticalmargin = value;
                    inif.IniWriteValue("Guides Menu Options", "Vertical_Margin", guidesverticalmargin);
                    NotifyPropertyChanged("guidesverticalmargin");
                }
            }
        }

        private string _guideshorizontalmargin;
        public string guideshorizontalmargin
        {
            get { return _guideshorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_guideshorizontalmargin != value)
                {
                    _guideshorizontalmargin = value;
                    inif.IniWriteValue("Guides Menu Options", "Horizontal_Margin", guideshorizontalmargin);
                    NotifyPropertyChanged("guideshorizontalmargin");
                }
            }
        }

        /// <summary>
        /// Selected_Brush scoped to Guides Menu Options.
        /// </summary>
        private string _guidesselectedbrush;
        public string guidesselectedbrush
        {
            get { return _guidesselectedbrush; }
            set
            {
                if (value == null) return;
                if (_guidesselectedbrush != value)
                {
                    _guidesselectedbrush = value;
                    inif.IniWriteValue("Guides Menu Options", "Selected_Brush", guidesselectedbrush);
                    NotifyPropertyChanged("guidesselectedbrush");
                }
            }
        }

        private string _guidesverticaldistbetweenlabels;
        public string guidesverticaldistbetweenlabels
        {
            get { return _guidesverticaldistbetweenlabels; }
            set
            {
                if (value == null) return;
                if (_guidesverticaldistbetweenlabels != value)
                {
                    _guidesverticaldistbetweenlabels = value;
                    inif.IniWriteValue("Guides Menu Options", "Vertical_Distance_Between_Labels", guidesverticaldistbetweenlabels);
                    NotifyPropertyChanged("guidesverticaldistbetweenlabels");
                }
            }
        }

        private string _guideshorizontaldistbetweenlabelspages;
        public string guideshorizontaldistbetweenlabelspages
        {
            get { return _guideshorizontaldistbetweenlabelspages; }
            set
            {
                if (value == null) return;
                if (_guideshorizontaldistbetweenlabelspages != value)
                {
                    _guideshorizontaldistbetweenlabelspages = value;
                    inif.IniWriteValue("Guides Menu Options", "Horizontal_Distance_Between_Labels_Pages", guideshorizontaldistbetweenlabelspages);
                    NotifyPropertyChanged("guideshorizontaldistbetweenlabelspages");
                }
            }
        }

        private string _guideshorizontaldistbetweenpages;
        public string guideshorizontaldistbetweenpages
        {
            get { return _guideshorizontaldistbetweenpages; }
            set
            {
                if (value == null) return;
                if (_guideshorizontaldistbetweenpages != value)
                {
                    _guideshorizontaldistbetweenpages = value;
                    inif.IniWriteValue("Guides Menu Options", "Horizontal_Distance_Between_Pages", guideshorizontaldistbetweenpages);
                    NotifyPropertyChanged("guideshorizontaldistbetweenpages");
                }
            }
        }

        /// <summary>
        /// The property shortens number to nr, but the key is Page_Number_Font_Color as in other
        /// sections.
        /// </summary>
        private string _guidespagenrfontcolor;
        public string guidespagenrfontcolor
        {
            get { return _guidespagenrfontcolor; }
            set
            {
                if (value == null) return;
                if (_guidespagenrfontcolor != value)
                {
                    _guidespagenrfontcolor = value;
                    inif.IniWriteValue("Guides Menu Options", "Page_Number_Font_Color", guidespagenrfontcolor);
                    NotifyPropertyChanged("guidespagenrfontcolor");
                }
            }
        }

        #endregion

        #region History Menu Options

        /// <summary>
        /// The History fields also start as null, not empty text. A getter returns null until its
        /// setter runs with a non-null value.
        /// </summary>
        private string _historyverticalmargin;
        public string historyverticalmargin
        {
            get { return _historyverticalmargin; }
            set
            {
                if (value == null) return;
                if (_historyverticalmargin != value)
                {
                    _historyverticalmargin = value;
                    inif.IniWriteValue("History Menu Options", "Vertical_Margin", historyverticalmargin);
                    NotifyPropertyChanged("historyverticalmargin");
                }
            }
        }

        private string _historyhorizontalmargin;
        public string historyhorizontalmargin
        {
            get { return _historyhorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_historyhorizontalmargin != value)
                {
                    _historyhorizontalmargin = value;
                    inif.IniWriteValue("History Menu Options", "Horizontal_Margin", historyhorizontalmargin);
                    NotifyPropertyChanged("historyhorizontalmargin");
                }
            }
        }

        /// <summary>
        /// History has no Horizontal_Distance_Between_Labels_Pages key; only this pages distance is
        /// written.
        /// </summary>
        private string _historyhorizontaldistancebetweenpages;
        public string historyhorizontaldistancebetweenpages
        {
            get { return _historyhorizontaldistancebetweenpages; }
            set
            {
                if (value == null) return;
                if (_historyhorizontaldistancebetweenpages != value)
                {
                    _historyhorizontaldistancebetweenpages = value;
                    inif.IniWriteValue("History Menu Options", "Horizontal_Distance_Between_Pages", historyhorizontaldistancebetweenpages);
                    NotifyPropertyChanged("historyhorizontaldistancebetweenpages");
                }
            }
        }

        private string _historyselectedbrush;
        public string historyselectedbrush
        {
            get { return _historyselectedbrush; }
            set
            {
                if (value == null) return;
                if (_historyselectedbrush != value)
                {
                    _historyselectedbrush = value;
                    inif.IniWriteValue("History Menu Options", "Selected_Brush", historyselectedbrush);
                    NotifyPropertyChanged("historyselectedbrush");
                }
            }
        }

        private string _historyverticaldistancebetweenlabels;
        public string historyverticaldistancebetweenlabels
        {
            get { return _historyverticaldistancebetweenlabels; }
            set
            {
                if (value == null) return;
                if (_historyverticaldistancebetweenlabels != value)
                {
                    _historyverticaldistancebetweenlabels = value;
                    inif.IniWriteValue("History Menu Options", "Vertical_Distance_Between_Labels", historyverticaldistancebetweenlabels);
                    NotifyPropertyChanged("historyverticaldistancebetweenlabels");
                }
            }
        }

        /// <summary>
        /// The key Vertical_Distance_Between_Labels_Pages is vertical here, where other sections
        /// use a horizontal key of that shape.
        /// </summary>
        private string _historyverticaldistancebetweenlabelsandpages;
        public string historyverticaldistancebetweenlabelsandpages
        {
            get { return _historyverticaldistancebetweenlabelsandpages; }
            set
            {
                if (value == null) return;
                if (_historyverticaldistancebetweenlabelsandpages != value)
                {
                    _historyverticaldistancebetweenlabelsandpages = value;
                    inif.IniWriteValue("History Menu Options", "Vertical_Distance_Between_Labels_Pages", historyverticaldistancebetweenlabelsandpages);
                    NotifyPropertyChanged("historyverticaldistancebetweenlabelsandpages");
                }
            }
        }

        private string _historypagenumberfontcolor;
        public string historypagenumberfontcolor
        {
            get { return _historypagenumberfontcolor; }
            set
            {
                if (value == null) return;
                if (_historypagenumberfontcolor != value)
                {
                    _historypagenumberfontcolor = value;
                    inif.IniWriteValue("History Menu Options", "Page_Number_Font_Color", historypagenumberfontcolor);
                    NotifyPropertyChanged("historypagenumberfontcolor");
                }
            }
        }

        #endregion

        #region Statistics Menu Options

        /// <summary>
        /// Statistics Menu Options shares Vertical_Margin and Horizontal_Margin names with other
        /// sections.
        /// </summary>
        private string _statsverticalmargin = "";
        public string statsverticalmargin
        {
            get { return _statsverticalmargin; }
            set
            {
                if (value == null) return;
                if (_statsverticalmargin != value)
                {
                    _statsverticalmargin = value;
                    inif.IniWriteValue("Statistics Menu Options", "Vertical_Margin", statsverticalmargin);
                    NotifyPropertyChanged("statsverticalmargin");
                }
            }
        }

        private string _statshorizontalmargin = "";
        public string statshorizontalmargin
        {
            get { return _statshorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_statshorizontalmargin != value)
                {
                    _statshorizontalmargin = value;
                    inif.IniWriteValue("Statistics Menu Options", "Horizontal_Margin", statshorizontalmargin);
                    NotifyPropertyChanged("statshorizontalmargin");
                }
            }
        }

        /// <summary>
        /// Title_Font_Size also exists in High Score Menu Options.
        /// </summary>
        private string _statstitlefontsize = "";
        public string statstitlefontsize
        {
            get { return _statstitlefontsize; }
            set
            {
                if (value == null) return;
                if (_statstitlefontsize != value)
                {
                    _statstitlefontsize = value;
                    inif.IniWriteValue("Statistics Menu Options", "Title_Font_Size", statstitlefontsize);
                    NotifyPropertyChanged("statstitlefontsize");
                }
            }
        }

        /// <summary>
        /// Title_Font_Color also exists in High Score Menu Options.
        /// </summary>
        private string _statstitlefontcolor = "";
        public string statstitlefontcolor
        {
            get { return _statstitlefontcolor; }
            set
            {
                if (value == null) return;
                if (_statstitlefontcolor != value)
                {
                    _statstitlefontcolor = value;
                    inif.IniWriteValue("Statistics Menu Options", "Title_Font_Color", statstitlefontcolor);
                    NotifyPropertyChanged("statstitlefontcolor");
                }
            }
        }

        private string _statstablefontsize = "";
        public string statstablefontsize
        {
            get { return _statstablefontsize; }
            set
            {
                if (value == null) return;
                if (_statstablefontsize != value)
                {
                    _statstablefontsize = value;
                    inif.IniWriteValue("Statistics Menu Options", "Table_Font_Size", statstablefontsize);
                    NotifyPropertyChanged("statstablefontsize");
                }
            }
        }

        private string _statsverticaldistbetweenlabels = "";
        public string statsverticaldistbetweenlabels
        {
            get { return _statsverticaldistbetweenlabels; }
            set
            {
                if (value == null) return;
                if (_statsverticaldistbetweenlabels != value)
                {
                    _statsverticaldistbetweenlabels = value;
                    inif.IniWriteValue("Statistics Menu Options", "Vertical_Distance_Between_Labels", statsverticaldistbetweenlabels);
                    NotifyPropertyChanged("statsverticaldistbetweenlabels");
                }
            }
        }

        /// <summary>
        /// Separate from Vertical_Distance_Between_Labels; each is written on its own.
        /// </summary>
        private string _statsverticaldistbetweentablelines = "";
        public string statsverticaldistbetweentablelines
        {
            get { return _statsverticaldistbetweentablelines; }
            set
            {
                if (value == null) return;
                if (_statsverticaldistbetweentablelines != value)
                {
                    _statsverticaldistbetweentablelines = value;
                    inif.IniWriteValue("Statistics Menu Options", "Vertical_Distance_Between_Table_Lines", statsverticaldistbetweentablelines);
                    NotifyPropertyChanged("statsverticaldistbetweentablelines");
                }
            }
        }

        private string _statsdistbetweenlabelsandtable = "";
        public string statsdistbetweenlabelsandtable
        {
            get { return _statsdistbetweenlabelsandtable; }
            set
            {
                if (value == null) return;
                if (_statsdistbetweenlabelsandtable != value)
                {
                    _statsdistbetweenlabelsandtable = value;
                    inif.IniWriteValue("Statistics Menu Options", "Distance_Between_Labels_and_Table", statsdistbetweenlabelsandtable);
                    NotifyPropertyChanged("statsdistbetweenlabelsandtable");
                }
            }
        }

        /// <summary>
        /// Fullscreen_Width also exists in High Score Menu Options.
        /// </summary>
        private string _statsfullscreenwidth = "";
        public string statsfullscreenwidth
        {
            get { return _statsfullscreenwidth; }
            set
            {
                if (value == null) return;
                if (_statsfullscreenwidth != value)
                {
                    _statsfullscreenwidth = value;
                    inif.IniWriteValue("Statistics Menu Options", "Fullscreen_Width", statsfullscreenwidth);
                    NotifyPropertyChanged("statsfullscreenwidth");
                }
            }
        }

        #endregion

        #region Controller Menu Options

        /// <summary>
        /// The first four Controller keys repeat names used by the Artwork, Guides and History
        /// sections.
        /// </summary>
        private string _controllerverticalmargin = "";
        public string controllerverticalmargin
        {
            get { return _controllerverticalmargin; }
            set
            {
                if (value == null) return;
                if (_controllerverticalmargin != value)
                {
                    _controllerverticalmargin = value;
                    inif.IniWriteValue("Controller Menu Options", "Vertical_Margin", controllerverticalmargin);
                    NotifyPropertyChanged("controllerverticalmargin");
                }
            }
        }

        private string _controllerhorizontalmargin = "";
        public string controllerhorizontalmargin
        {
            get { return _controllerhorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_controllerhorizontalmargin != value)
                {
                    _controllerhorizontalmargin = value;
                    inif.IniWriteValue("Controller Menu Options", "Horizontal_Margin", controllerhorizontalmargin);
                    NotifyPropertyChanged("controllerhorizontalmargin");
                }
            }
        }

        private string _controllerselectedbrush = "";
        public string controllerselectedbrush
        {
            get { return _controllerselectedbrush; }
            set
            {
                if (value == null) return;
                if (_controllerselectedbrush != value)
                {
                    _controllerselectedbrush = value;
                    inif.IniWriteValue("Controller Menu Options", "Selected_Brush", controllerselectedbrush);
                    NotifyPropertyChanged("controllerselectedbrush");
                }
            }
        }

        private string _controllerverticaldistbetweenlabels = "";
        public string controllerverticaldistbetweenlabels
        {
            get { return _controllerverticaldistbetweenlabels; }
            set
            {
                if (value == null) return;
                if (_controllerverticaldistbetweenlabels != value)
                {
                    _controllerverticaldistbetweenlabels = value;
                    inif.IniWriteValue("Controller Menu Options", "Vertical_Distance_Between_Labels", controllerverticaldistbetweenlabels);
                    NotifyPropertyChanged("controllerverticaldistbetweenlabels");
                }
            }
        }

        private string _controllerhorizontaldistbetweenlabelspages = "";
        public string controllerhorizontaldistbetweenlabelspages
        {
            get { return _controllerhorizontaldistbetweenlabelspages; }
            set
            {
                if (value == null) return;
                if (_controllerhorizontaldistbetweenlabelspages != value)
                {
                    _controllerhorizontaldistbetweenlabelspages = value;
                    inif.IniWriteValue("Controller Menu Options", "Horizontal_Distance_Between_Labels_Pages", controllerhorizontaldistbetweenlabelspages);
                    NotifyPropertyChanged("controllerhorizontaldistbetweenlabelspages");
                }
            }
        }

        private string _controllerhorizontaldistbetweenpages = "";
        public string controllerhorizontaldistbetweenpages
        {
            get { return _controllerhorizontaldistbetweenpages; }
            set
            {
                if (value == null) return;
                if (_controllerhorizontaldistbetweenpages != value)
                {
                    _controllerhorizontaldistbetweenpages = value;
                    inif.IniWriteValue("Controller Menu Options", "Horizontal_Distance_Between_Pages", controllerhorizontaldistbetweenpages);
                    NotifyPropertyChanged("controllerhorizontaldistbetweenpages");
                }
            }
        }

        private string _controllerpagenumberfontcolor = "";
        public string controllerpagenumberfontcolor
        {
            get { return _controllerpagenumberfontcolor; }
            set
            {
                if (value == null) return;
                if (_controllerpagenumberfontcolor != value)
                {
                    _controllerpagenumberfontcolor = value;
                    inif.IniWriteValue("Controller Menu Options", "Page_Number_Font_Color", controllerpagenumberfontcolor);
                    NotifyPropertyChanged("controllerpagenumberfontcolor");
                }
            }
        }

        /// <summary>
        /// The keys from here on carry a Controller_ prefix inside an already Controller-named
        /// section.
        /// </summary>
        private string _controllerbannerheight = "";
        public string controllerbannerheight
        {
            get { return _controllerbannerheight; }
            set
            {
                if (value == null) return;
                if (_controllerbannerheight != value)
                {
                    _controllerbannerheight = value;
                    inif.IniWriteValue("Controller Menu Options", "Controller_Banner_Height", controllerbannerheight);
                    NotifyPropertyChanged("controllerbannerheight");
                }
            }
        }

        private string _controllerverticaldistancebetweenbuttons = "";
        public string controllerverticaldistancebetweenbuttons
        {
            get { return _controllerverticaldistancebetweenbuttons; }
            set
            {
                if (value == null) return;
                if (_controllerverticaldistancebetweenbuttons != value)
                {
                    _controllerverticaldistancebetweenbuttons = value;
                    inif.IniWriteValue("Controller Menu Options", "Controller_Vertical_Distance_Between_Buttons", controllerverticaldistancebetweenbuttons);
                    NotifyPropertyChanged("controllerverticaldistancebetweenbuttons");
                }
            }
        }

        private string _controllerverticaldistancebetweenbanners = "";
        public string controllerverticaldistancebetweenbanners
        {
            get { return _controllerverticaldistancebetweenbanners; }
            set
            {
                if (value == null) return;
                if (_controllerverticaldistancebetweenbanners != value)
                {
                    _controllerverticaldistancebetweenbanners = value;
                    inif.IniWriteValue("Controller Menu Options", "Controller_Vertical_Distance_Between_Banners", controllerverticaldistancebetweenbanners);
                    NotifyPropertyChanged("controllerverticaldistancebetweenbanners");
                }
            }
        }

        /// <summary>
        /// The property abbreviates the key Controller_Horizontal_Distance_Controller_Banner.
        /// </summary>
        private string _controllerhorizdistcontrollerbanner = "";
        public string controllerhorizdistcontrollerbanner
        {
            get { return _controllerhorizdistcontrollerbanner; }
            set
            {
                if (value == null) return;
                if (_controllerhorizdistcontrollerbanner != value)
                {
                    _controllerhorizdistcontrollerbanner = value;
                    inif.IniWriteValue("Controller Menu Options", "Controller_Horizontal_Distance_Controller_Banner", controllerhorizdistcontrollerbanner);
                    NotifyPropertyChanged("controllerhorizdistcontrollerbanner");
                }
            }
        }

        /// <summary>
        /// The key spells out Controller_Selected_Controller_Banner_Displacement in full.
        /// </summary>
        private string _controllerselectedcontbannerdisplacement = "";
        public string controllerselectedcontbannerdisplacement
        {
            get { return _controllerselectedcontbannerdisplacement; }
            set
            {
                if (value == null) return;
                if (_controllerselectedcontbannerdisplacement != value)
                {
                    _controllerselectedcontbannerdisplacement = value;
                    inif.IniWriteValue("Controller Menu Options", "Controller_Selected_Controller_Banner_Displacement", controllerselectedcontbannerdisplacement);
                    NotifyPropertyChanged("controllerselectedcontbannerdisplacement");
                }
            }
        }

        #endregion

        #region Settings Menu Options

        /// <summary>
        /// The key is Vertical_Dist_Labels, shorter than the form used in other menu sections.
        /// </summary>
        private string _settingsverticaldistancelabels = "";
        public string settingsverticaldistancelabels
        {
            get { return _settingsverticaldistancelabels; }
            set
            {
                if (value == null) return;
                if (_settingsverticaldistancelabels != value)
                {
                    _settingsverticaldistancelabels = value;
                    inif.IniWriteValue("Settings Menu Options", "Vertical_Dist_Labels", settingsverticaldistancelabels);
                    NotifyPropertyChanged("settingsverticaldistancelabels");
                }
            }
        }

        private string _settingshorizontalmargin = "";
        public string settingshorizontalmargin
        {
            get { return _settingshorizontalmargin; }
            set
            {
                if (value == null) return;
                if (_settingshorizontalmargin != value)
                {
                    _settingshorizontalmargin = value;
                    inif.IniWriteValue("Settings Menu Options", "Horizontal_Margin", settingshorizontalmargin);
                    NotifyPropertyChanged("settingshorizontalmargin");
                }
            }
        }

        private string _settingsverticalmargin = "";
        public string settingsverticalmargin
        {
            get { return _settingsverticalmargin; }
            set
            {
                if (value == null) return;
                if (_settingsverticalmargin != value)
                {
                    _settingsverticalmargin = value;
                    inif.IniWriteValue("Settings Menu Options", "Vertical_Margin", settingsverticalmargin);
                    NotifyPropertyChanged("settingsverticalmargin");
                }
            }
        }

        /// <summary>
        /// The only font size key in Settings Menu Options. The appearance font sizes are in
        /// Settings Appearance Options.
        /// </summary>
        private string _settingsoptionfontsize = "";
        public string settingsoptionfontsize
        {
            get { return _settingsoptionfontsize; }
            set
            {
                if (value == null) return;
                if (_settingsoptionfontsize != value)
                {
                    _settingsoptionfontsize = value;
                    inif.IniWriteValue("Settings Menu Options", "Option_Font_Size", settingsoptionfontsize);
                    NotifyPropertyChanged("settingsoptionfontsize");
                }
            }
        }

        #endregion

        /// <summary>
        /// Raised once per option whose text actually changed, and once when systemname changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this after writing, passing its own property name as a string
        /// literal. If a property is renamed without changing that literal, its updates stop
        /// reaching bindings.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, and raising it unchecked would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                // Handlers run synchronously inside the setter that changed the value, before that
                // setter returns.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }

}
